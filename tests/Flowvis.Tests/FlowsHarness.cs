using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.DirectX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Flowvis.Tests
{
    /// <summary>
    /// Runs a real Flows window on the test's thread, with its own renderer, legends and load
    /// worker, and drives it through its own handlers (by reflection where they are private).
    /// </summary>
    public class FlowsHarness : IDisposable
    {
        private const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "flowvis-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly string programFolder = Path.GetDirectoryName(new Uri(typeof(Flows).Assembly.CodeBase).LocalPath);
        protected Flows flows;

        public FlowsHarness()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Environment.CurrentDirectory = programFolder;
            Directory.CreateDirectory(dataFolder);
        }

        public void Dispose()
        {
            if (flows != null && !flows.IsDisposed)
                flows.Close();
            Directory.Delete(dataFolder, true);
        }

        #region Reflection

        public static object Get(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, ANY | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, ANY | BindingFlags.DeclaredOnly);
                if (property != null)
                    return property.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static T Get<T>(object target, string name)
        {
            return (T)Get(target, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(ANY | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    try
                    {
                        return method.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        #endregion

        #region Flow files

        /// <summary>
        /// Writes a .gri/.dat pair as Flows.LoadFile reads it: a 40-byte text header (with runs of
        /// spaces, which the reader collapses, and NUL padding), then little-endian floats, x
        /// fastest: x, y, z per point, and velocity x, y, z, pressure, vorticity per point.
        /// </summary>
        public string[] WriteFlow(string name, float[] xs, float[] ys, Func<float, float, float[]> valuesAt)
        {
            string[] files = { Path.Combine(dataFolder, name + ".gri"), Path.Combine(dataFolder, name + ".dat") };
            byte[] header = new byte[40];
            Encoding.ASCII.GetBytes("SN4DB  " + xs.Length + "   " + ys.Length + " 1 5 1 0.0").CopyTo(header, 0);
            using (BinaryWriter grid = new BinaryWriter(File.Create(files[0])))
            using (BinaryWriter data = new BinaryWriter(File.Create(files[1])))
            {
                grid.Write(header);
                foreach (float y in ys)
                {
                    foreach (float x in xs)
                    {
                        grid.Write(x);
                        grid.Write(y);
                        grid.Write(0f);
                        foreach (float value in valuesAt(x, y))
                            data.Write(value);
                    }
                }
            }
            return files;
        }

        public static float[] Range(int count, float max)
        {
            return Enumerable.Range(0, count).Select(i => max * i / (count - 1)).ToArray();
        }

        /// <summary>
        /// A wave over 2 x 2 with no closed orbits: velocity (1, 0.6 sin 3x), pressure x + y and
        /// vorticity cos 3x.
        /// </summary>
        public string[] WriteWave(string name, int points)
        {
            return WriteFlow(name, Range(points, 2), Range(points, 2),
                (x, y) => new float[] { 1, 0.6f * (float)Math.Sin(3 * x), 0, x + y, (float)Math.Cos(3 * x) });
        }

        #endregion

        #region Driving the window

        /// <summary>
        /// Pumps the window's messages until the condition holds, and fails if it does not in time.
        /// </summary>
        public static void PumpUntil(Func<bool> condition, int milliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(condition(), "timed out");
        }

        /// <summary>
        /// Answers the next dialogs beside the Flows window in turn, the way a user would: a path
        /// is typed into a file dialog's name box and opened, null presses Cancel, and any other
        /// text presses the button of that text. A timer on the test's thread does it, as it ticks
        /// in the dialogs' own loops too; each dialog is answered once it has been up a while, as
        /// Mono's dialogs drop what reaches them sooner. Each dialog's caption, the status bar's
        /// text and the dialog's strings are kept in seen.
        /// </summary>
        public void Answer(List<string> seen, params string[] answers)
        {
            Queue<string> queue = new Queue<string>(answers);
            Form current = null;
            string caption = null;
            DateTime since = DateTime.MaxValue;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                try
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is Flows) && f.Visible);
                    if (dialog == null)
                        return;
                    // A file dialog shown twice is the same form, with another caption.
                    if (dialog != current || dialog.Text != caption)
                    {
                        current = dialog;
                        caption = dialog.Text;
                        since = DateTime.Now;
                        return;
                    }
                    if (DateTime.Now - since < TimeSpan.FromMilliseconds(400))
                        return;
                    string answer = queue.Dequeue();
                    if (queue.Count == 0)
                        timer.Dispose();
                    current = null;
                    if (seen != null)
                        seen.Add(caption + "|" + (flows == null ? "" : StatusText) + "|" + Texts(dialog));
                    if (dialog.InvokeRequired)
                        dialog.BeginInvoke(new Action(() => Press(dialog, answer)));
                    else
                        Press(dialog, answer);
                }
                catch (InvalidOperationException)
                {
                    // Another thread opened a form meanwhile; the next tick looks again.
                }
            };
            timer.Start();
        }

        private static void Press(Form dialog, string answer)
        {
            List<Control> controls = All(dialog).ToList();
            if (answer != null && answer.Contains(Path.DirectorySeparatorChar))
            {
                controls.OfType<ComboBox>().First(c => c.Text.StartsWith("*.")).Text = answer;
                answer = "Open";
            }
            controls.OfType<Button>().First(b => b.Text == (answer ?? "Cancel")).PerformClick();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// The strings a dialog holds, such as a message box's message.
        /// </summary>
        private static string Texts(Form dialog)
        {
            return string.Join("|", dialog.GetType().GetFields(ANY).Where(f => f.FieldType == typeof(string))
                                          .Select(f => f.GetValue(dialog) as string));
        }

        public Flows NewFlows()
        {
            flows = new Flows();
            flows.Show();
            Application.DoEvents();
            return flows;
        }

        /// <summary>
        /// Opens a flow as a user does: Open, then the grid file and the data file in the dialogs,
        /// and waits for the load worker.
        /// </summary>
        public void Open(string[] files, List<string> seen = null)
        {
            Answer(seen, files);
            Call(flows, "buttonOpenFile_Click", null, EventArgs.Empty);
            PumpUntil(() => !LoadWorker.IsBusy);
            PumpUntil(() => StatusText != "Loading ...");
        }

        public void WaitForStreamlines()
        {
            PumpUntil(() => !Get<System.ComponentModel.BackgroundWorker>(Renderer, "bwRenderStreamlines").IsBusy, 60000);
            Application.DoEvents();
        }

        public T Control<T>(string name)
        {
            return Get<T>(flows, name);
        }

        internal Renderer Renderer
        {
            get { return Control<Renderer>("renderer"); }
        }

        public System.ComponentModel.BackgroundWorker LoadWorker
        {
            get { return Control<System.ComponentModel.BackgroundWorker>("backgroundWorkerLoad"); }
        }

        public string StatusText
        {
            get { return Control<ToolStripStatusLabel>("statusBar").Text; }
        }

        /// <summary>
        /// The value last set on the effect under a parameter name.
        /// </summary>
        public object EffectValue(string parameter)
        {
            return Get<IDictionary>(Renderer.effect, "values")[parameter];
        }

        /// <summary>
        /// The sample points of each streamline, in the field's view space.
        /// </summary>
        public List<List<Vector2>> Streamlines
        {
            get
            {
                return Get<IList>(Renderer, "streamlines").Cast<object>()
                    .Select(s => Get<List<Vector2>>(s, "streamlineSamplepoints")).ToList();
            }
        }

        public List<int> StreamlineVertexCounts
        {
            get { return Get<IList>(Renderer, "streamlines").Cast<object>().Select(s => Get<int>(s, "numVerts")).ToList(); }
        }

        /// <summary>
        /// Raises a mouse event on the render panel, which the renderer listens to.
        /// </summary>
        public void RenderPanelMouse(string what, MouseButtons button, int x, int y, int delta = 0, int clicks = 1)
        {
            Panel panel = Control<Panel>("panelRenderer");
            Call(panel, "On" + what, what == "MouseEnter" ? (object)EventArgs.Empty : new MouseEventArgs(button, clicks, x, y, delta));
        }

        #endregion
    }
}
