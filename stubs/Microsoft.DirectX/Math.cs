// Stands in for Managed DirectX (Microsoft.DirectX), which no registry serves and which cannot run
// here: the vector and matrix math, computed for real with Direct3D's left-handed, row-vector
// conventions (a point p is transformed as p * M).
using System;
using Microsoft.DirectX.Direct3D;

namespace Microsoft.DirectX
{
    /// <summary>
    /// Error raised by the graphics layer; ErrorString tells what went wrong.
    /// </summary>
    public class DirectXException : Exception
    {
        public DirectXException(string message) : base(message)
        {
        }

        public string ErrorString
        {
            get { return Message; }
        }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        /// <summary>
        /// Scales this vector to length 1; a zero vector stays zero.
        /// </summary>
        public void Normalize()
        {
            float length = (float)Math.Sqrt(X * X + Y * Y);
            if (length > 0)
                Multiply(1 / length);
        }

        public void Multiply(float s)
        {
            X *= s;
            Y *= s;
        }

        public void Add(Vector2 v)
        {
            X += v.X;
            Y += v.Y;
        }

        /// <summary>
        /// Transforms the point (X, Y, 0, 1) by m and divides by the resulting w.
        /// </summary>
        public void TransformCoordinate(Matrix m)
        {
            Vector4 r = m.Transform(new Vector4(X, Y, 0, 1));
            X = r.X / r.W;
            Y = r.Y / r.W;
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator *(float s, Vector3 v)
        {
            return new Vector3(s * v.X, s * v.Y, s * v.Z);
        }

        public static Vector3 operator *(Vector3 v, float s)
        {
            return s * v;
        }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        public void Subtract(Vector3 v)
        {
            X -= v.X;
            Y -= v.Y;
            Z -= v.Z;
        }

        /// <summary>
        /// Turns this point from viewport coordinates (pixels, depth) back into object space:
        /// the viewport mapping is undone, then the point goes through the inverse of
        /// world * view * projection.
        /// </summary>
        public void Unproject(Viewport viewport, Matrix projection, Matrix view, Matrix world)
        {
            Vector4 clip = new Vector4(
                (X - viewport.X) / viewport.Width * 2 - 1,
                1 - (Y - viewport.Y) / viewport.Height * 2,
                (Z - viewport.MinZ) / (viewport.MaxZ - viewport.MinZ),
                1);
            Vector4 r = Matrix.Invert(world * view * projection).Transform(clip);
            X = r.X / r.W;
            Y = r.Y / r.W;
            Z = r.Z / r.W;
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        internal static float Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        internal Vector3 Normalized()
        {
            return (1 / Length()) * this;
        }
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }

    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        private Matrix(float[,] m)
        {
            M11 = m[0, 0]; M12 = m[0, 1]; M13 = m[0, 2]; M14 = m[0, 3];
            M21 = m[1, 0]; M22 = m[1, 1]; M23 = m[1, 2]; M24 = m[1, 3];
            M31 = m[2, 0]; M32 = m[2, 1]; M33 = m[2, 2]; M34 = m[2, 3];
            M41 = m[3, 0]; M42 = m[3, 1]; M43 = m[3, 2]; M44 = m[3, 3];
        }

        private float[,] ToArray()
        {
            return new float[,] { { M11, M12, M13, M14 }, { M21, M22, M23, M24 },
                                  { M31, M32, M33, M34 }, { M41, M42, M43, M44 } };
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[,] x = a.ToArray(), y = b.ToArray(), r = new float[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i, j] += x[i, k] * y[k, j];
            return new Matrix(r);
        }

        /// <summary>
        /// The row vector v times this matrix.
        /// </summary>
        internal Vector4 Transform(Vector4 v)
        {
            return new Vector4(
                v.X * M11 + v.Y * M21 + v.Z * M31 + v.W * M41,
                v.X * M12 + v.Y * M22 + v.Z * M32 + v.W * M42,
                v.X * M13 + v.Y * M23 + v.Z * M33 + v.W * M43,
                v.X * M14 + v.Y * M24 + v.Z * M34 + v.W * M44);
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting.
        /// </summary>
        internal static Matrix Invert(Matrix m)
        {
            float[,] a = m.ToArray();
            float[,] r = Scaling(1, 1, 1).ToArray();
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++)
                    if (Math.Abs(a[i, c]) > Math.Abs(a[p, c]))
                        p = i;
                for (int j = 0; j < 4; j++)
                {
                    float t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t;
                    t = r[c, j]; r[c, j] = r[p, j]; r[p, j] = t;
                }
                float d = a[c, c];
                for (int j = 0; j < 4; j++)
                {
                    a[c, j] /= d;
                    r[c, j] /= d;
                }
                for (int i = 0; i < 4; i++)
                {
                    float f = a[i, c];
                    if (i == c || f == 0)
                        continue;
                    for (int j = 0; j < 4; j++)
                    {
                        a[i, j] -= f * a[c, j];
                        r[i, j] -= f * r[c, j];
                    }
                }
            }
            return new Matrix(r);
        }

        public static Matrix Scaling(float x, float y, float z)
        {
            return new Matrix(new float[,] { { x, 0, 0, 0 }, { 0, y, 0, 0 }, { 0, 0, z, 0 }, { 0, 0, 0, 1 } });
        }

        public static Matrix Translation(float x, float y, float z)
        {
            return new Matrix(new float[,] { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { x, y, z, 1 } });
        }

        public static Matrix RotationX(float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return new Matrix(new float[,] { { 1, 0, 0, 0 }, { 0, c, s, 0 }, { 0, -s, c, 0 }, { 0, 0, 0, 1 } });
        }

        public static Matrix RotationY(float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return new Matrix(new float[,] { { c, 0, -s, 0 }, { 0, 1, 0, 0 }, { s, 0, c, 0 }, { 0, 0, 0, 1 } });
        }

        public static Matrix RotationZ(float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return new Matrix(new float[,] { { c, s, 0, 0 }, { -s, c, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } });
        }

        /// <summary>
        /// Left-handed perspective projection for a view volume of the given width and height at
        /// the near plane; depth maps to 0..1 between the near and the far plane.
        /// </summary>
        public static Matrix PerspectiveLH(float width, float height, float zNear, float zFar)
        {
            float q = zFar / (zFar - zNear);
            return new Matrix(new float[,] { { 2 * zNear / width, 0, 0, 0 }, { 0, 2 * zNear / height, 0, 0 },
                                             { 0, 0, q, 1 }, { 0, 0, -zNear * q, 0 } });
        }

        /// <summary>
        /// Left-handed view matrix of a camera at eye looking at target.
        /// </summary>
        public static Matrix LookAtLH(Vector3 eye, Vector3 target, Vector3 up)
        {
            Vector3 z = (target - eye).Normalized();
            Vector3 x = Vector3.Cross(up, z).Normalized();
            Vector3 y = Vector3.Cross(z, x);
            return new Matrix(new float[,] { { x.X, y.X, z.X, 0 }, { x.Y, y.Y, z.Y, 0 }, { x.Z, y.Z, z.Z, 0 },
                                             { -Vector3.Dot(x, eye), -Vector3.Dot(y, eye), -Vector3.Dot(z, eye), 1 } });
        }
    }
}
