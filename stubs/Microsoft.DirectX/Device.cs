// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D), which no registry serves and which
// cannot run here: a device that keeps its window, transforms, viewport and states but draws
// nothing, and the ray-triangle test, which computes for real.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    #region Enums

    public enum DeviceType { Hardware, Reference, Software }
    [Flags]
    public enum CreateFlags { None = 0, HardwareVertexProcessing = 1, PureDevice = 2 }
    public enum SwapEffect { Discard, Flip, Copy }
    public enum DepthFormat { Unknown, D16 }
    [Flags]
    public enum ClearFlags { None = 0, Target = 1, ZBuffer = 2 }
    public enum PrimitiveType { LineStrip, TriangleList, TriangleStrip }
    public enum Blend { SourceAlpha, InvSourceAlpha, DestinationColor }
    public enum Cull { None, Clockwise, CounterClockwise }
    public enum FillMode { Solid, WireFrame }
    public enum TextureFilter { None, Linear }
    public enum LightType { Directional }
    public enum ShaderFlags { None }
    [Flags]
    public enum Usage { None = 0, RenderTarget = 1, WriteOnly = 2, Dynamic = 4 }
    public enum Pool { Default, Managed }
    [Flags]
    public enum LockFlags { None = 0 }
    [Flags]
    public enum VertexFormats { None = 0, Position = 1, Diffuse = 2, Texture1 = 4 }
    [Flags]
    public enum SpriteFlags { None = 0 }
    public enum FX { None }
    public enum Format { Unknown, A8R8G8B8, A16B16G16R16, A16B16G16R16F, A32B32G32R32F }

    #endregion

    public class Caps
    {
        private Version vertexShaderVersion;
        private Version pixelShaderVersion;

        internal Caps(Version vertexShaderVersion, Version pixelShaderVersion)
        {
            this.vertexShaderVersion = vertexShaderVersion;
            this.pixelShaderVersion = pixelShaderVersion;
        }

        public Version VertexShaderVersion
        {
            get { return vertexShaderVersion; }
        }

        public Version PixelShaderVersion
        {
            get { return pixelShaderVersion; }
        }
    }

    public static class Manager
    {
        /// <summary>
        /// The stand-in adapter offers vertex and pixel shader model 3.0.
        /// </summary>
        public static Caps GetDeviceCaps(int adapter, DeviceType deviceType)
        {
            // This stub always reports vertex and pixel shader model 3.0, ignoring the adapter and
            // device type, while the real Manager.GetDeviceCaps reports what the adapter supports.
            return new Caps(new Version(3, 0), new Version(3, 0));
        }
    }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
    }

    public struct Viewport
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public float MinZ;
        public float MaxZ;
    }

    public struct ColorValue
    {
        public float Red;
        public float Green;
        public float Blue;
        public float Alpha;

        /// <summary>
        /// Takes 0..255 channels and keeps them as 0..1.
        /// </summary>
        public ColorValue(int red, int green, int blue, int alpha)
        {
            Red = red / 255f;
            Green = green / 255f;
            Blue = blue / 255f;
            Alpha = alpha / 255f;
        }
    }

    public struct Material
    {
        public Color Ambient;
        public Color Diffuse;
        public float SpecularSharpness;
    }

    public class Light
    {
        public LightType Type;
        public Color Diffuse;
        public Vector3 Direction;
        public bool Enabled;
    }

    public class Sampler
    {
        public TextureFilter MinFilter;
        public TextureFilter MagFilter;
    }

    public class RenderStates
    {
        public Cull CullMode;
        public Blend SourceBlend;
        public Blend DestinationBlend;
        public bool AlphaBlendEnable;
        public bool ZBufferEnable;
        public FillMode FillMode;
        public bool Lighting;
    }

    public class Transforms
    {
        public Matrix World = Matrix.Scaling(1, 1, 1);
        public Matrix View = Matrix.Scaling(1, 1, 1);
        public Matrix Projection = Matrix.Scaling(1, 1, 1);
    }

    /// <summary>
    /// Lights and samplers by index, made on first use.
    /// </summary>
    public class IndexedStates<T> where T : new()
    {
        private System.Collections.Generic.Dictionary<int, T> states = new System.Collections.Generic.Dictionary<int, T>();

        public T this[int index]
        {
            get
            {
                if (!states.ContainsKey(index))
                    states[index] = new T();
                return states[index];
            }
        }
    }

    /// <summary>
    /// A device bound to its render window. It keeps what is set on it; the drawing calls draw
    /// nothing. A resize of the window resets it, and a reset loses the vertex buffers in the
    /// default pool, which are then created again, empty.
    /// </summary>
    public class Device
    {
        private Control renderWindow;
        private Surface renderTarget;
        internal System.Collections.Generic.List<VertexBuffer> defaultPoolBuffers = new System.Collections.Generic.List<VertexBuffer>();

        public RenderStates RenderState = new RenderStates();
        public IndexedStates<Sampler> SamplerState = new IndexedStates<Sampler>();
        public IndexedStates<Light> Lights = new IndexedStates<Light>();
        public Material Material;
        public Transforms Transform = new Transforms();
        public VertexFormats VertexFormat;

        public event EventHandler DeviceReset;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags,
                      params PresentParameters[] presentationParameters)
        {
            this.renderWindow = renderWindow;
            renderTarget = new Surface();
            renderWindow.Resize += delegate { Reset(presentationParameters); };
        }

        /// <summary>
        /// Covers the render window, with depth 0..1.
        /// </summary>
        public Viewport Viewport
        {
            get
            {
                Viewport viewport = new Viewport();
                viewport.Width = renderWindow.Width;
                viewport.Height = renderWindow.Height;
                viewport.MaxZ = 1;
                return viewport;
            }
        }

        public void Reset(params PresentParameters[] presentationParameters)
        {
            foreach (VertexBuffer buffer in defaultPoolBuffers.ToArray())
                buffer.CreateAgain();
            if (DeviceReset != null)
                DeviceReset(this, EventArgs.Empty);
        }

        public Surface GetRenderTarget(int index)
        {
            // The index is ignored and a single surface is kept here, whereas Direct3D keeps a
            // render target for each index.
            return renderTarget;
        }

        public void SetRenderTarget(int index, Surface target)
        {
            renderTarget = target;
        }

        /// <summary>
        /// The buffer is not bound in this stub; Direct3D binds it as the vertex source for later
        /// draw calls.
        /// </summary>
        public void SetStreamSource(int stream, VertexBuffer source, int offset)
        {
        }

        /// <summary>
        /// Clears nothing here, unlike Direct3D, which fills the targets named by flags with the
        /// given colour, depth and stencil values.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float z, int stencil)
        {
        }

        public void BeginScene()
        {
        }

        /// <summary>
        /// Draws nothing here; Direct3D renders primitiveCount primitives from the bound stream,
        /// starting at startVertex.
        /// </summary>
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
        }

        public void EndScene()
        {
        }

        /// <summary>
        /// Shows nothing here, unlike Direct3D, which presents the back buffer in the render
        /// window.
        /// </summary>
        public void Present()
        {
        }
    }

    public struct IntersectInformation
    {
        public float U;
        public float V;
        public float Dist;
    }

    public static class Geometry
    {
        /// <summary>
        /// Intersects the ray from rayPos along rayDir with the triangle p0, p1, p2. On a hit, the
        /// point is p0 + U(p1 - p0) + V(p2 - p0), at Dist times rayDir from rayPos.
        /// </summary>
        public static bool IntersectTri(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 rayPos, Vector3 rayDir,
                                        out IntersectInformation intersectInformation)
        {
            intersectInformation = new IntersectInformation();
            Vector3 edge1 = p1 - p0, edge2 = p2 - p0;
            Vector3 p = Vector3.Cross(rayDir, edge2);
            float det = Vector3.Dot(edge1, p);
            if (det == 0)
                return false;
            Vector3 t = rayPos - p0;
            Vector3 q = Vector3.Cross(t, edge1);
            intersectInformation.U = Vector3.Dot(t, p) / det;
            intersectInformation.V = Vector3.Dot(rayDir, q) / det;
            intersectInformation.Dist = Vector3.Dot(edge2, q) / det;
            return intersectInformation.U >= 0 && intersectInformation.V >= 0 &&
                   intersectInformation.U + intersectInformation.V <= 1 && intersectInformation.Dist >= 0;
        }
    }
}
