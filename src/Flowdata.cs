using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Flowvis
{
    /// <summary>
    /// A loaded flow resampled onto the regular 2D grid the renderer works on: the stream vectors
    /// for the streamline integration, and the textures that shader.fx reads.
    /// </summary>
    class Flowdata
    {
        private Flows.GridHeaderData gridHeaderData;
        private Flows.DataExtension dataExtension;
        private Vector3[,] resampledStreamvectors;
        private Texture dataTexture16;
        private Texture dataTexture32F;
        private Texture streamvectorTexture;

        #region Constructors

        /// <summary>
        /// Resamples the first z slice of the samples. The longer side of the field gets as many
        /// cells as the larger point count, and the other side follows the field's aspect, so the
        /// cells are square. Each cell takes the bilinear blend of the four grid points around its
        /// centre, found by their positions, so the grid spacing need not be even.
        /// </summary>
        public Flowdata(Flows.GridSamplePoint[,,] dataSamples, Flows.GridHeaderData gridHeaderData,
                        Flows.DataExtension dataExtension, Device device)
        {
            this.gridHeaderData = gridHeaderData;
            this.dataExtension = dataExtension;

            Vector3 size = gridHeaderData.gridSize;
            int cells = Math.Max(gridHeaderData.dataCountX, gridHeaderData.dataCountY);
            int sizeX = size.X >= size.Y ? cells : Math.Max(1, (int)Math.Round(cells * size.X / size.Y));
            int sizeY = size.X >= size.Y ? Math.Max(1, (int)Math.Round(cells * size.Y / size.X)) : cells;
            this.gridHeaderData.resampledSize = new Vector3(sizeX, sizeY, 0);

            float[] columns = new float[gridHeaderData.dataCountX];
            for (int i = 0; i < columns.Length; i++)
                columns[i] = dataSamples[0, 0, i].position.X;
            float[] rows = new float[gridHeaderData.dataCountY];
            for (int j = 0; j < rows.Length; j++)
                rows[j] = dataSamples[0, j, 0].position.Y;

            int[] firstColumn = new int[sizeX], secondColumn = new int[sizeX];
            float[] columnFraction = new float[sizeX];
            for (int x = 0; x < sizeX; x++)
                columnFraction[x] = Locate(columns, gridHeaderData.gridMinPos.X + (x + 0.5f) * size.X / sizeX,
                                           out firstColumn[x], out secondColumn[x]);

            resampledStreamvectors = new Vector3[sizeX, sizeY];
            float[,,] values = new float[sizeY, sizeX, 4];
            float maxLength = 0;
            for (int y = 0; y < sizeY; y++)
            {
                int j0, j1;
                float fy = Locate(rows, gridHeaderData.gridMinPos.Y + (y + 0.5f) * size.Y / sizeY, out j0, out j1);
                for (int x = 0; x < sizeX; x++)
                {
                    int i0 = firstColumn[x], i1 = secondColumn[x];
                    Flows.GridSamplePoint bottom = Blend(dataSamples[0, j0, i0], dataSamples[0, j0, i1], columnFraction[x]);
                    Flows.GridSamplePoint top = Blend(dataSamples[0, j1, i0], dataSamples[0, j1, i1], columnFraction[x]);
                    Flows.GridSamplePoint sample = Blend(bottom, top, fy);

                    resampledStreamvectors[x, y] = new Vector3(sample.velocity.X, sample.velocity.Y, 0);
                    maxLength = Math.Max(maxLength, resampledStreamvectors[x, y].Length());
                    values[y, x, 0] = Scale(sample.velocity.Length(), dataExtension.minVelocity, dataExtension.maxVelocity);
                    values[y, x, 1] = Scale(sample.pressure, dataExtension.minPressure, dataExtension.maxPressure);
                    values[y, x, 2] = Scale(sample.vorticity, dataExtension.minVorticity, dataExtension.maxVorticity);
                    values[y, x, 3] = 1;
                }
            }

            // The fastest cell moves one cell for each step at dT = 1; slower cells keep their
            // share of that.
            float[,,] vectors = new float[sizeY, sizeX, 4];
            for (int y = 0; y < sizeY; y++)
            {
                for (int x = 0; x < sizeX; x++)
                {
                    if (maxLength > 0)
                        resampledStreamvectors[x, y] = resampledStreamvectors[x, y] * (1 / maxLength);
                    vectors[y, x, 0] = resampledStreamvectors[x, y].X;
                    vectors[y, x, 1] = resampledStreamvectors[x, y].Y;
                    vectors[y, x, 3] = 1;
                }
            }

            // The pixel shaders read the values as 16-bit fractions, the vertex shaders need 32-bit
            // floats.
            dataTexture16 = new Texture(device, sizeX, sizeY, 1, Usage.None, Format.A16B16G16R16, Pool.Managed);
            ushort[,,] texels16 = (ushort[,,])dataTexture16.LockRectangle(typeof(ushort), 0, LockFlags.None, sizeY, sizeX, 4);
            for (int y = 0; y < sizeY; y++)
                for (int x = 0; x < sizeX; x++)
                    for (int c = 0; c < 4; c++)
                        texels16[y, x, c] = (ushort)Math.Round(values[y, x, c] * ushort.MaxValue);
            dataTexture16.UnlockRectangle(0);

            dataTexture32F = CreateFloatTexture(device, values);
            streamvectorTexture = CreateFloatTexture(device, vectors);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the neighbouring coordinates around p in the ascending coordinates and returns the
        /// fraction of the way from the first to the second; outside the range it clamps to the end.
        /// </summary>
        private static float Locate(float[] coordinates, float p, out int first, out int second)
        {
            first = 0;
            while (first < coordinates.Length - 2 && coordinates[first + 1] < p)
                first++;
            second = Math.Min(first + 1, coordinates.Length - 1);
            float span = coordinates[second] - coordinates[first];
            return span > 0 ? Math.Max(0, Math.Min(1, (p - coordinates[first]) / span)) : 0;
        }

        private static Flows.GridSamplePoint Blend(Flows.GridSamplePoint a, Flows.GridSamplePoint b, float f)
        {
            Flows.GridSamplePoint result = new Flows.GridSamplePoint();
            result.velocity = a.velocity + f * (b.velocity - a.velocity);
            result.pressure = a.pressure + f * (b.pressure - a.pressure);
            result.vorticity = a.vorticity + f * (b.vorticity - a.vorticity);
            return result;
        }

        /// <summary>
        /// Maps value into 0..1 over the range; an empty range gives 0.
        /// </summary>
        private static float Scale(float value, float min, float max)
        {
            return max > min ? (value - min) / (max - min) : 0;
        }

        private static Texture CreateFloatTexture(Device device, float[,,] texels)
        {
            Texture texture = new Texture(device, texels.GetLength(1), texels.GetLength(0), 1, Usage.None, Format.A32B32G32R32F, Pool.Managed);
            float[,,] target = (float[,,])texture.LockRectangle(typeof(float), 0, LockFlags.None, texels.GetLength(0), texels.GetLength(1), 4);
            Array.Copy(texels, target, texels.Length);
            texture.UnlockRectangle(0);
            return texture;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The header of the loaded grid, with resampledSize set to the size of the regular grid.
        /// </summary>
        public Flows.GridHeaderData GridHeaderData
        {
            get { return gridHeaderData; }
        }

        public Flows.DataExtension DataExtension
        {
            get { return dataExtension; }
        }

        /// <summary>
        /// The velocity of each cell, indexed [x, y], in cells for each step at dT = 1.
        /// </summary>
        public Vector3[,] ResampledStreamvectors
        {
            get { return resampledStreamvectors; }
        }

        /// <summary>
        /// Velocity magnitude, pressure and vorticity, each scaled into 0..1, as red, green and blue.
        /// </summary>
        public Texture DataTexture16
        {
            get { return dataTexture16; }
        }

        public Texture DataTexture32F
        {
            get { return dataTexture32F; }
        }

        /// <summary>
        /// The stream vectors as red and green.
        /// </summary>
        public Texture StreamvectorTexture
        {
            get { return streamvectorTexture; }
        }

        #endregion
    }
}
