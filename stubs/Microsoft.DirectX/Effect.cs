// Stands in for Managed DirectX's effect framework (Microsoft.DirectX.Direct3D.Effect), which no
// registry serves and which cannot run here: it reads an effect file, knows the techniques and
// parameters that the file declares, keeps the values set on them and refuses any other name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.DirectX.Direct3D
{
    public class Include
    {
    }

    public class EffectPool
    {
    }

    public class Effect
    {
        private static readonly string[] qualifiers = { "uniform", "static", "const", "extern", "shared", "volatile" };

        // Pass count by technique name.
        private Dictionary<string, int> techniques = new Dictionary<string, int>();
        // Value by parameter name; null until set.
        private Dictionary<string, object> values = new Dictionary<string, object>();
        private string technique;

        /// <summary>
        /// Reads the techniques (with their passes) and the global parameters declared at the top
        /// level of the effect source. A missing file throws.
        /// </summary>
        public static Effect FromFile(Device device, string sourceDataFile, Include includeFile, string skipConstants,
                                      ShaderFlags flags, EffectPool pool)
        {
            Effect effect = new Effect();
            string source = Regex.Replace(File.ReadAllText(sourceDataFile), @"//[^\n]*|/\*.*?\*/", " ", RegexOptions.Singleline);
            StringBuilder head = new StringBuilder();
            string currentTechnique = null;
            int depth = 0;
            foreach (char c in source)
            {
                if (c == '{')
                {
                    if (depth == 0)
                    {
                        string[] words = Words(head.ToString());
                        if (words.Length == 2 && words[0] == "technique")
                            effect.techniques[currentTechnique = words[1]] = 0;
                        // An initializer ("= sampler_state { ... };") belongs to its declaration;
                        // a function, struct or technique body does not.
                        if (!head.ToString().Contains("="))
                            head.Clear();
                    }
                    else if (depth == 1 && currentTechnique != null)
                    {
                        effect.techniques[currentTechnique]++;
                    }
                    depth++;
                }
                else if (c == '}')
                {
                    if (--depth == 0)
                        currentTechnique = null;
                }
                else if (depth == 0 && c == ';')
                {
                    string[] words = Words(head.ToString().Split('=', ':')[0]);
                    if (words.Length >= 2)
                        effect.values[words[1].Split('[')[0]] = null;
                    head.Clear();
                }
                else if (depth == 0)
                {
                    head.Append(c);
                }
            }
            return effect;
        }

        private static string[] Words(string text)
        {
            List<string> words = new List<string>(text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            words.RemoveAll(word => Array.IndexOf(qualifiers, word) >= 0);
            return words.ToArray();
        }

        /// <summary>
        /// The technique that Begin runs; a name the file does not declare throws.
        /// </summary>
        public string Technique
        {
            get { return technique; }
            set
            {
                if (!techniques.ContainsKey(value))
                    throw new DirectXException("The effect declares no technique \"" + value + "\".");
                technique = value;
            }
        }

        public void SetValue(string parameter, Matrix value)
        {
            Set(parameter, value);
        }

        public void SetValue(string parameter, float value)
        {
            Set(parameter, value);
        }

        public void SetValue(string parameter, int value)
        {
            Set(parameter, value);
        }

        public void SetValue(string parameter, Vector4 value)
        {
            Set(parameter, value);
        }

        public void SetValue(string parameter, ColorValue value)
        {
            Set(parameter, value);
        }

        public void SetValue(string parameter, Texture value)
        {
            Set(parameter, value);
        }

        private void Set(string parameter, object value)
        {
            if (!values.ContainsKey(parameter))
                throw new DirectXException("The effect declares no parameter \"" + parameter + "\".");
            values[parameter] = value;
        }

        /// <summary>
        /// Starts the current technique and returns its number of passes.
        /// </summary>
        public int Begin(FX flags)
        {
            if (technique == null)
                throw new DirectXException("No technique is set.");
            return techniques[technique];
        }

        public void BeginPass(int pass)
        {
        }

        public void EndPass()
        {
        }

        public void End()
        {
        }
    }
}
