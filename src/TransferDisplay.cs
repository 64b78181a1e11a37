using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace Flowvis
{
    /// <summary>
    /// The strip of a legend that shows and edits a transfer function: a colour gradient held as
    /// ordered stops ("gradient borders"), each an x position, kept as a fraction of the width so
    /// that a resize keeps them, and an ARGB colour. The two end stops stay at the ends.
    /// </summary>
    class TransferDisplay : Panel
    {
        /// <summary>
        /// A stop counts as hovered while the pointer is this many pixels from it or closer.
        /// </summary>
        private const int GRAB_DISTANCE = 3;
        private const int TEXTURE_SIZE = 256;

        private List<float> borderPositions = new List<float>();
        private List<Color> borderColors = new List<Color>();
        private int hoveredGradientBorderIndex = -1;
        private int selectedGradientBorderIndex = -1;
        // The marked area in pixels, from the press point to the pointer; -1 for none.
        private int markingStartX = -1;
        private int markingEndX = -1;
        private bool showMarkingArea = false;
        private Color markingColor = Color.White;
        private bool isFileLoaded = false;
        private bool constantColorMode = false;
        private string legendTitle = "";
        private string legendStart = "";
        private string legendEnd = "";
        private Device device;
        private Texture texture;

        #region Constructors

        public TransferDisplay()
        {
            DoubleBuffered = true;
            Height = 29;
            Clear(Color.Black, Color.White);
        }

        #endregion

        #region Gradient

        /// <summary>
        /// Resets the gradient to the two end stops and drops any marking.
        /// </summary>
        public void Clear(Color startColor, Color endColor)
        {
            borderPositions = new List<float>(new float[] { 0, 1 });
            borderColors = new List<Color>(new Color[] { startColor, endColor });
            hoveredGradientBorderIndex = selectedGradientBorderIndex = -1;
            DisableMarkingBorders();
        }

        public int GradientBorderCount
        {
            get { return borderPositions.Count; }
        }

        public Color GetColorOf(int index)
        {
            return borderColors[index];
        }

        public void UpdateGradientBorder(int index, Color color)
        {
            borderColors[index] = color;
        }

        /// <summary>
        /// Only a middle stop is removed; the end stops stay.
        /// </summary>
        public void RemoveGradientBorder(int index)
        {
            if (index > 0 && index < borderPositions.Count - 1)
            {
                borderPositions.RemoveAt(index);
                borderColors.RemoveAt(index);
            }
        }

        /// <summary>
        /// Moves a middle stop to x, kept strictly between its neighbours; the end stops stay.
        /// </summary>
        public void RepositionGradientBorder(int index, int x)
        {
            if (index > 0 && index < borderPositions.Count - 1)
            {
                float position = ToPosition(x);
                if (position > borderPositions[index - 1] && position < borderPositions[index + 1])
                    borderPositions[index] = position;
            }
        }

        /// <summary>
        /// Returns the index of the stop nearest to x within GRAB_DISTANCE pixels, or -1, and fills
        /// bounds with the x range that stop may move in: its neighbours for a middle stop, its own
        /// x for an end stop.
        /// </summary>
        public int MouseOverGradientBorder(int x, int[] bounds)
        {
            int index = -1;
            for (int i = 0; i < borderPositions.Count; i++)
            {
                int distance = Math.Abs(ToX(borderPositions[i]) - x);
                if (distance <= GRAB_DISTANCE && (index == -1 || distance < Math.Abs(ToX(borderPositions[index]) - x)))
                    index = i;
            }
            if (index != -1)
            {
                bool end = index == 0 || index == borderPositions.Count - 1;
                bounds[0] = ToX(borderPositions[end ? index : index - 1]);
                bounds[1] = ToX(borderPositions[end ? index : index + 1]);
            }
            return index;
        }

        /// <summary>
        /// Lays the colour of the marked area over [startX, endX], in either order, as two stops;
        /// the middle stops in between go, and an end stop in it takes the colour.
        /// </summary>
        public void CreateColorArea(int startX, int endX)
        {
            if (startX < 0)
                return;
            float from = ToPosition(Math.Min(startX, endX));
            float to = ToPosition(Math.Max(startX, endX));
            for (int i = borderPositions.Count - 1; i >= 0; i--)
            {
                if (borderPositions[i] < from || borderPositions[i] > to)
                    continue;
                if (i == 0 || i == borderPositions.Count - 1)
                {
                    borderColors[i] = markingColor;
                }
                else
                {
                    borderPositions.RemoveAt(i);
                    borderColors.RemoveAt(i);
                }
            }
            foreach (float position in new float[] { from, to })
            {
                if (position <= 0 || position >= 1 || borderPositions.Contains(position))
                    continue;
                int index = borderPositions.FindIndex(p => p > position);
                borderPositions.Insert(index, position);
                borderColors.Insert(index, markingColor);
            }
            selectedGradientBorderIndex = -1;
        }

        /// <summary>
        /// The gradient's colour at a fraction of the width, blended between the stops around it.
        /// </summary>
        private Color ColorAt(float position)
        {
            int next = borderPositions.FindIndex(p => p >= position);
            if (next <= 0)
                return borderColors[0];
            float f = (position - borderPositions[next - 1]) / (borderPositions[next] - borderPositions[next - 1]);
            Color a = borderColors[next - 1], b = borderColors[next];
            return Color.FromArgb((int)Math.Round(a.A + f * (b.A - a.A)), (int)Math.Round(a.R + f * (b.R - a.R)),
                                  (int)Math.Round(a.G + f * (b.G - a.G)), (int)Math.Round(a.B + f * (b.B - a.B)));
        }

        private float ToPosition(int x)
        {
            return Width > 1 ? Math.Max(0, Math.Min(1, x / (float)(Width - 1))) : 0;
        }

        private int ToX(float position)
        {
            return (int)Math.Round(position * (Width - 1));
        }

        /// <summary>
        /// Samples the gradient, alpha kept, into a one-row texture on Device and sets it on the
        /// effect under textureTarget, where the shader reads it with the 0..1 data value.
        /// </summary>
        public void GenerateTexture(Effect effect, string textureTarget)
        {
            Texture newTexture = new Texture(device, TEXTURE_SIZE, 1, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
            int[,] texels = (int[,])newTexture.LockRectangle(typeof(int), 0, LockFlags.None, 1, TEXTURE_SIZE);
            for (int i = 0; i < TEXTURE_SIZE; i++)
                texels[0, i] = ColorAt(i / (float)(TEXTURE_SIZE - 1)).ToArgb();
            newTexture.UnlockRectangle(0);
            effect.SetValue(textureTarget, newTexture);

            if (texture != null)
                texture.Dispose();
            texture = newTexture;
        }

        #endregion

        #region Marking

        /// <summary>
        /// Marks the area from startX to x with a frame; startX = -1 drops the frame.
        /// </summary>
        public void SetMarkingBorders(int x, int startX)
        {
            markingStartX = startX;
            markingEndX = x;
        }

        public void DisableMarkingBorders()
        {
            markingStartX = markingEndX = -1;
            showMarkingArea = false;
        }

        /// <summary>
        /// Fills the marked area with the colour that CreateColorArea will lay.
        /// </summary>
        public void SetMarkingArea(int x, int startX, Color color)
        {
            SetMarkingBorders(x, startX);
            markingColor = color;
            showMarkingArea = startX != -1;
        }

        public void DisableColorArea()
        {
            showMarkingArea = false;
        }

        #endregion

        #region Painting

        /// <summary>
        /// Before a flow is loaded and in constant colour mode only the plain strip shows.
        /// Otherwise the gradient is drawn over a checkerboard on which its alpha shows, then the
        /// marking, the stops (the hovered one yellow, the selected one red) and the legend.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!isFileLoaded || constantColorMode)
                return;

            Graphics g = e.Graphics;
            for (int x = 0; x < Width; x += 8)
                for (int y = 0; y < Height; y += 8)
                    g.FillRectangle((x + y) % 16 == 0 ? Brushes.Gray : Brushes.DimGray, x, y, 8, 8);
            for (int x = 0; x < Width; x++)
                using (Pen pen = new Pen(ColorAt(ToPosition(x))))
                    g.DrawLine(pen, x, 0, x, Height);

            if (markingStartX != -1)
            {
                Rectangle area = new Rectangle(Math.Min(markingStartX, markingEndX), 0,
                                               Math.Abs(markingEndX - markingStartX), Height - 1);
                if (showMarkingArea)
                    using (Brush brush = new SolidBrush(markingColor))
                        g.FillRectangle(brush, area);
                g.DrawRectangle(Pens.White, area);
            }

            for (int i = 0; i < borderPositions.Count; i++)
            {
                Pen pen = i == selectedGradientBorderIndex ? Pens.Red : (i == hoveredGradientBorderIndex ? Pens.Yellow : Pens.Black);
                g.DrawLine(pen, ToX(borderPositions[i]), 0, ToX(borderPositions[i]), Height);
            }

            using (Font font = new Font(Font, FontStyle.Bold))
            {
                DrawLegendText(g, font, legendStart, 2);
                DrawLegendText(g, font, legendEnd, Width - g.MeasureString(legendEnd, font).Width - 2);
                DrawLegendText(g, font, legendTitle, (Width - g.MeasureString(legendTitle, font).Width) / 2);
            }
        }

        /// <summary>
        /// White text with a black shadow, readable on any part of the gradient.
        /// </summary>
        private void DrawLegendText(Graphics g, Font font, string text, float x)
        {
            g.DrawString(text, font, Brushes.Black, x + 1, 9);
            g.DrawString(text, font, Brushes.White, x, 8);
        }

        public void SetLegend(string legendTitle, string legendStart, string legendEnd)
        {
            this.legendTitle = legendTitle;
            this.legendStart = legendStart;
            this.legendEnd = legendEnd;
            Refresh();
        }

        #endregion

        #region Properties

        public Device Device
        {
            get { return device; }
            set { device = value; }
        }

        public bool IsFileLoaded
        {
            get { return isFileLoaded; }
            set { isFileLoaded = value; }
        }

        /// <summary>
        /// In constant colour mode the strip shows no gradient to edit.
        /// </summary>
        public bool ConstantColorMode
        {
            get { return constantColorMode; }
            set { constantColorMode = value; }
        }

        public int HoveredGradientBorderIndex
        {
            get { return hoveredGradientBorderIndex; }
            set { hoveredGradientBorderIndex = value; }
        }

        public int SelectedGradientBorderIndex
        {
            get { return selectedGradientBorderIndex; }
            set { selectedGradientBorderIndex = value; }
        }

        #endregion
    }
}
