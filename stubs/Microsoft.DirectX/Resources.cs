// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D), which no registry serves and which
// cannot run here: vertex buffers and textures that keep what is written to them (until a device
// reset loses a buffer in the default pool), and a mesh, sprite and surface that draw nothing.
using System;
using System.Drawing;
using System.IO;

namespace Microsoft.DirectX.Direct3D
{
    public class CustomVertex
    {
        public struct PositionColored
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
            public float X;
            public float Y;
            public float Z;
            public int Color;

            public PositionColored(float x, float y, float z, int color)
            {
                X = x;
                Y = y;
                Z = z;
                Color = color;
            }

            public PositionColored(Vector3 position, int color) : this(position.X, position.Y, position.Z, color)
            {
            }

            public Vector3 Position
            {
                get { return new Vector3(X, Y, Z); }
                set { X = value.X; Y = value.Y; Z = value.Z; }
            }
        }

        public struct PositionTextured
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Texture1;
            public float X;
            public float Y;
            public float Z;
            public float Tu;
            public float Tv;

            public PositionTextured(float x, float y, float z, float u, float v)
            {
                X = x;
                Y = y;
                Z = z;
                Tu = u;
                Tv = v;
            }
        }
    }

    /// <summary>
    /// Holds its vertices in an array of its vertex type; Lock hands out that same array.
    /// </summary>
    public class VertexBuffer : IDisposable
    {
        private Array vertices;
        private bool disposed;
        private Device device;

        /// <summary>
        /// Raised when a device reset has created the buffer again.
        /// </summary>
        public event EventHandler Created;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            vertices = Array.CreateInstance(typeVertexType, numVerts);
            if (pool == Pool.Default)
            {
                this.device = device;
                device.defaultPoolBuffers.Add(this);
            }
        }

        internal void CreateAgain()
        {
            vertices = Array.CreateInstance(vertices.GetType().GetElementType(), vertices.Length);
            if (Created != null)
                Created(this, EventArgs.Empty);
        }

        public Array Lock(int offsetToLock, LockFlags flags)
        {
            return vertices;
        }

        public void Unlock()
        {
        }

        public bool Disposed
        {
            get { return disposed; }
        }

        public void Dispose()
        {
            disposed = true;
            if (device != null)
                device.defaultPoolBuffers.Remove(this);
        }
    }

    public class Surface
    {
        internal Surface()
        {
        }
    }

    /// <summary>
    /// A texture of a size and format, whose texels are kept in the array that LockRectangle hands
    /// out.
    /// </summary>
    public class Texture : IDisposable
    {
        private int width;
        private int height;
        private Format format;
        private Array texels;

        public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        /// <summary>
        /// Decodes an image into an A8R8G8B8 texture; an unreadable image throws.
        /// </summary>
        public static Texture FromStream(Device device, Stream stream, Usage usage, Pool pool)
        {
            using (Bitmap bitmap = new Bitmap(stream))
            {
                Texture texture = new Texture(device, bitmap.Width, bitmap.Height, 1, usage, Format.A8R8G8B8, pool);
                int[,] argb = (int[,])texture.LockRectangle(typeof(int), 0, LockFlags.None, bitmap.Height, bitmap.Width);
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                        argb[y, x] = bitmap.GetPixel(x, y).ToArgb();
                texture.UnlockRectangle(0);
                return texture;
            }
        }

        /// <summary>
        /// Hands out the texels as an array of typeLock with the given ranks; the array stays the
        /// texture's own, so a later lock of the same shape sees what was written.
        /// </summary>
        public Array LockRectangle(Type typeLock, int level, LockFlags flags, params int[] ranks)
        {
            bool sameShape = texels != null && texels.GetType().GetElementType() == typeLock && texels.Rank == ranks.Length;
            for (int i = 0; sameShape && i < ranks.Length; i++)
                sameShape = texels.GetLength(i) == ranks[i];
            if (!sameShape)
                texels = Array.CreateInstance(typeLock, ranks);
            return texels;
        }

        public void UnlockRectangle(int level)
        {
        }

        public Surface GetSurfaceLevel(int level)
        {
            return new Surface();
        }

        public void Dispose()
        {
            texels = null;
        }
    }

    public class Mesh
    {
        public static Mesh Torus(Device device, float innerRadius, float outerRadius, int sides, int rings)
        {
            return new Mesh();
        }

        public void DrawSubset(int attributeId)
        {
        }
    }

    public class Sprite : IDisposable
    {
        public Sprite(Device device)
        {
        }

        public void Begin(SpriteFlags flags)
        {
        }

        public void Draw(Texture texture, Rectangle rectangle, Vector3 center, Vector3 position, Color color)
        {
        }

        public void End()
        {
        }

        public void Dispose()
        {
        }
    }
}
