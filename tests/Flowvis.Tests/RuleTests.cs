/*
 * These xUnit tests build on FlowsHarness and drive the Flows form much as a user would. Private
 * event handlers and methods are invoked by name, queued answers stand in for the dialogs those
 * handlers open, and the tests pump until background work settles. They cover the load error paths
 * and cancellation, the resampling of uneven grids into normalized vectors and textures, and
 * streamline stepping, spacing, sinks, vertex counts and click seeding. They also cover
 * transfer-function stops and their textures. Most tests start with NewFlows and Open a generated
 * file; the streamline tests then switch the layer on and wait for the lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace Flowvis.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : FlowsHarness
    {
        #region Loading

        /// <summary>
        /// Each broken pair expects three recorded dialogs: the grid file, the data file, then the
        /// error box answered "OK". Loading the intact pair at the end shows the form can still
        /// open files afterwards.
        /// </summary>
        [Fact]
        public void BrokenOrShortFilesTakeTheErrorPathAndKeepTheFormUsable()
        {
            NewFlows();
            string[] wave = WriteWave("wave", 8);

            // Only upper-case letters survive the header filter, so a lower-case name drops out
            // and the values shift by one field.
            string[] lowerCaseName = { Path.Combine(dataFolder, "lower.gri"), wave[1] };
            // The good grid file is copied with its first five bytes replaced by a lower-case
            // name, so only the name differs from a file that loads.
            byte[] grid = File.ReadAllBytes(wave[0]);
            System.Text.Encoding.ASCII.GetBytes("snxdb").CopyTo(grid, 0);
            File.WriteAllBytes(lowerCaseName[0], grid);
            string[] shortData = { wave[0], Path.Combine(dataFolder, "short.dat") };
            // The data file keeps only its first 100 bytes, so reading it ends early.
            File.WriteAllBytes(shortData[1], File.ReadAllBytes(wave[1]).Take(100).ToArray());

            foreach (string[] files in new[] { lowerCaseName, shortData })
            {
                // A fresh list for each case means seen.Count == 3 counts only this attempt's
                // dialogs.
                List<string> seen = new List<string>();
                Answer(seen, files[0], files[1], "OK");
                Call(flows, "buttonOpenFile_Click", null, EventArgs.Empty);
                // The worker may finish before the error box is shown, and the status may reset
                // after that, so the test waits for each separately.
                PumpUntil(() => !LoadWorker.IsBusy && seen.Count == 3);
                PumpUntil(() => StatusText == "Please open a flow.");

                // The error box is recorded as "Error: " followed by its text between bars.
                Assert.StartsWith("Error: ", seen[2]);
                Assert.Contains("|Error opening the selected file.|", seen[2]);
                // After a failed load the open button is enabled again, while the settings panel
                // stays disabled.
                Assert.True(Control<Button>("buttonOpenFile").Enabled);
                Assert.False(Control<Panel>("panelVisualizationSettings").Enabled);
            }

            Open(wave);
            Assert.Equal("\"wave.gri\" loaded.", StatusText);
        }

        [Fact]
        public void CancellingADialogStartsNothing()
        {
            NewFlows();
            string[] wave = WriteWave("wave", 8);
            // The first case cancels the grid dialog; the second picks the grid file and then
            // cancels the data dialog.
            foreach (string[] answers in new[] { new string[] { null }, new string[] { wave[0], null } })
            {
                List<string> seen = new List<string>();
                Answer(seen, answers);
                Call(flows, "buttonOpenFile_Click", null, EventArgs.Empty);
                // One record per answer shows that no further dialog opened after the cancel.
                Assert.Equal(answers.Length, seen.Count);
                Assert.False(LoadWorker.IsBusy);
                Assert.Equal("Please open a flow.", StatusText);
                Assert.True(Control<Button>("buttonOpenFile").Enabled);
            }
        }

        #endregion

        #region Resampling

        [Fact]
        public void FlowdataInterpolatesByPositionOnUnevenGrids()
        {
            // Three columns at x = 0, 1 and 4 and two rows at y = 0 and 2; the velocity is (x, 0),
            // the pressure y and the vorticity 10 x. The grid keeps the 4 : 2 aspect with 3 x 2
            // cells, whose centres lie at x = 2/3, 2 and 10/3 and y = 0.5 and 1.5.
            float[] xs = { 0, 1, 4 }, ys = { 0, 2 };
            // Samples are indexed [layer, row, column], so j runs over y and i over x.
            Flows.GridSamplePoint[,,] samples = new Flows.GridSamplePoint[1, 2, 3];
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < 3; i++)
                {
                    samples[0, j, i].position = new Vector3(xs[i], ys[j], 0);
                    samples[0, j, i].velocity = new Vector3(xs[i], 0, 0);
                    samples[0, j, i].pressure = ys[j];
                    samples[0, j, i].vorticity = 10 * xs[i];
                }
            }
            Flows.GridHeaderData header = new Flows.GridHeaderData(3, 2, 1, 5, 1, 0, new Vector3(0, 0, 0),
                                                                   new Vector3(4, 2, 0), new Vector3(4, 2, 0), new Vector3());
            // The ranges match the sample extremes exactly, so each scaled value falls within
            // 0..1.
            Flows.DataExtension extension = new Flows.DataExtension
            {
                minVelocity = 0, maxVelocity = 4, minPressure = 0, maxPressure = 2, minVorticity = 0, maxVorticity = 40
            };

            Flowdata flowdata = new Flowdata(samples, header, extension, null);

            // The resampled size is the 3 x 2 cell grid described in the comment above.
            Assert.Equal(new Vector3(3, 2, 0), flowdata.GridHeaderData.resampledSize);
            // The vectors are divided by the largest length, 10/3, so the fastest cell moves one
            // cell a step.
            float[] cellX = { 2 / 3f, 2, 10 / 3f };
            for (int x = 0; x < 3; x++)
            {
                for (int y = 0; y < 2; y++)
                {
                    // At the cell centres the expected values are 0.2, 0.6 and 1, since (2/3) /
                    // (10/3) = 0.2 and 2 / (10/3) = 0.6.
                    Assert.Equal(cellX[x] / (10 / 3f), flowdata.ResampledStreamvectors[x, y].X, 4);
                    Assert.Equal(0, flowdata.ResampledStreamvectors[x, y].Y, 4);
                }
            }

            // The values are scaled into 0..1 by the ranges: velocity, pressure, vorticity.
            float[,,] values = (float[,,])flowdata.DataTexture32F.LockRectangle(typeof(float), 0, LockFlags.None, 2, 3, 4);
            // Cell column 1 and row 1 has its centre at x = 2, y = 1.5, so the velocity is 2/4 and
            // the pressure 1.5/2.
            Assert.Equal(2 / 4f, values[1, 1, 0], 4);
            Assert.Equal(1.5f / 2, values[1, 1, 1], 4);
            Assert.Equal(10 * cellX[2] / 40, values[0, 2, 2], 4);
            ushort[,,] values16 = (ushort[,,])flowdata.DataTexture16.LockRectangle(typeof(ushort), 0, LockFlags.None, 2, 3, 4);
            // Row 0, column 1, channel 1 is the pressure at y = 0.5, which is 0.5/2 = 0.25 of the
            // 16-bit range.
            Assert.Equal((ushort)Math.Round(0.25 * ushort.MaxValue), values16[0, 1, 1]);
            float[,,] vectors = (float[,,])flowdata.StreamvectorTexture.LockRectangle(typeof(float), 0, LockFlags.None, 2, 3, 4);
            // The stream vector array is indexed [x, y], while the texture is indexed [row,
            // column], so [0, 1] maps to [1, 0].
            Assert.Equal(flowdata.ResampledStreamvectors[0, 1].X, vectors[1, 0, 0]);
        }

        #endregion

        #region Streamlines

        [Fact]
        public void RungeKuttaLooksHalfAStepAheadWhereEulerDoesNot()
        {
            NewFlows();
            Open(WriteWave("wave", 8));
            // Flow (1, 0) left of column 5 and (0, 1) from it on, on a 10 x 4 grid.
            Vector3[,] field = new Vector3[10, 4];
            for (int x = 0; x < 10; x++)
                for (int y = 0; y < 4; y++)
                    field[x, y] = x < 5 ? new Vector3(1, 0, 0) : new Vector3(0, 1, 0);
            // The field is written straight into the renderer and replaces whatever the open file
            // produced.
            Renderer.ResampledStreamvectors = field;
            // The header is read, changed and written back so that the renderer's resampled size
            // matches the 10 x 4 field.
            Flows.GridHeaderData header = Renderer.GridHeaderData;
            header.resampledSize = new Vector3(10, 4, 0);
            Renderer.GridHeaderData = header;

            Func<float, bool, int, float[]> step = (x, forward, method) =>
            {
                // IntegrateStreamline is called with step length 2; the asserts show it returns a
                // displacement rather than a new position.
                Vector3 v = (Vector3)Call(Renderer, "IntegrateStreamline", new Vector3(x, 1, 0), forward, 2f, method);
                return new[] { v.X, v.Y };
            };
            // Euler reads cell 4 at the start, giving (1, 0) * 2 = (2, 0). Runge-Kutta samples
            // half a step ahead at x = 5.6, in cell 5, giving (0, 1) * 2 = (0, 2).
            Assert.Equal(new[] { 0f, 2f }, step(4.6f, true, Flows.RungeKutta));
            Assert.Equal(new[] { 2f, 0f }, step(4.6f, true, Flows.Euler));
            Assert.Equal(new[] { -2f, 0f }, step(4.6f, false, Flows.Euler));
            // Outside the grid the border cell is read.
            Assert.Equal(new[] { 0f, 2f }, step(12f, true, Flows.Euler));
            // Method 2 yields a zero step.
            Assert.Equal(new[] { 0f, 0f }, step(4.6f, true, 2));
        }

        [Fact]
        public void NoSampleOfAStreamlineLiesWithinDTestTimesDSepOfAnother()
        {
            NewFlows();
            Open(WriteWave("wave", 24));
            // A left click on the layer checkbox switches streamlines on, and WaitForStreamlines
            // blocks until they are placed.
            Call(flows, "checkBoxStreamlinesLayer_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            WaitForStreamlines();

            List<List<Vector2>> lines = Streamlines;
            Assert.True(lines.Count > 5);
            float closest = float.MaxValue;
            // Every point is compared with every point of each other line, using squared
            // distances; points on the same line are never compared.
            for (int i = 0; i < lines.Count; i++)
                for (int j = i + 1; j < lines.Count; j++)
                    foreach (Vector2 p in lines[i])
                        foreach (Vector2 q in lines[j])
                            closest = Math.Min(closest, (p - q).X * (p - q).X + (p - q).Y * (p - q).Y);
            // The minimum separation must exceed the fraction DTest of DSep.
            Assert.True(Math.Sqrt(closest) > Renderer.DTest * Renderer.DSep);
        }

        [Fact]
        public void StreamlinesStopAtTheSinkAndMarkItAsASingularity()
        {
            // A sink at (0.625, 0.7083), the centre of cell (7, 8) of the 24 x 24 cells over
            // 2 x 2; in view space (-0.375, -0.2917).
            NewFlows();
            // Every velocity points at the sink, so lines from all sides converge on it.
            Open(WriteFlow("sink", Range(24, 2), Range(24, 2),
                (x, y) => new float[] { 0.625f - x, 8.5f / 12 - y, 0, 0, 0 }));
            Call(flows, "checkBoxStreamlinesLayer_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            WaitForStreamlines();

            List<Vector2> singularities = Get<List<Vector2>>(Renderer, "singularities");
            Assert.NotEmpty(singularities);
            // View space here is the 0..2 grid shifted by -1: 0.625 - 1 = -0.375 and 0.7083 - 1 =
            // -0.2917, within 0.1.
            Assert.All(singularities, s => Assert.True(Math.Abs(s.X + 0.375f) < 0.1f && Math.Abs(s.Y + 0.2917f) < 0.1f));
        }

        [Fact]
        public void TaperingAndGlyphsReshapeTheVertices()
        {
            // A uniform flow (1, 0) over 40 x 40 cells: from the centre, 22 samples forward
            // (x = 20..41) and 22 backward (x = 20..-1).
            NewFlows();
            Open(WriteFlow("uniform", Range(40, 2), Range(40, 2), (x, y) => new float[] { 1, 0, 0, 0, 0 }));
            Call(flows, "checkBoxStreamlinesLayer_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            WaitForStreamlines();
            // Manual seeding keeps automatic seeding from adding lines, so clearing and seeding
            // once leaves exactly one line.
            Control<RadioButton>("radioButtonManualSeeding").Checked = true;
            Action seed = () =>
            {
                Call(flows, "buttonClearStreamlines_Click", null, EventArgs.Empty);
                Call(Renderer, "CreateStreamline", new Vector2(0.5f, 0.5f), null, null);
                Assert.Equal(44, Streamlines.Single().Count);
            };

            // Tapering (on by default) doubles each sample after the second of each half, and
            // drops the vertex where the halves meet: 2 * 44 - 5.
            seed();
            Assert.Equal(83, StreamlineVertexCounts.Single());

            // Glyphs of 15 samples take 3 vertices each, a half's leftover 1, and the start 2
            // more: 3 + 1 + 2 forward, 3 + 1 backward.
            Control<CheckBox>("checkBoxGlyphMapping").Checked = true;
            // Switching glyph mapping on also unchecks tapering.
            Assert.False(Control<CheckBox>("checkBoxTapering").Checked);
            seed();
            Assert.Equal(10, StreamlineVertexCounts.Single());

            Control<CheckBox>("checkBoxGlyphMapping").Checked = false;
            seed();
            // With both off, each sample becomes one vertex.
            Assert.Equal(44, StreamlineVertexCounts.Single());
        }

        [Fact]
        public void AClickOnATallFieldSeedsAtTheClickedPoint()
        {
            // A field twice as tall as wide spans x in -0.5..0.5; this click hits the quad's first
            // triangle, the one whose barycentric coordinates are flipped.
            NewFlows();
            // 12 columns over width 1 and 24 rows over height 2 give the 0.5 ratio.
            Open(WriteFlow("tall", Range(12, 1), Range(24, 2), (x, y) => new float[] { 0, 1, 0, 0, 0 }));
            Assert.Equal(0.5f, Renderer.Ratio2D);
            Control<RadioButton>("radioButtonManualSeeding").Checked = true;
            Call(flows, "checkBoxStreamlinesLayer_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

            Panel panel = Control<Panel>("panelRenderer");
            // In view coordinates this click maps to about x = 0.25 and y = 0.3. For x, (2px / W -
            // 1) * W / H reduces to 0.25H / H.
            int px = (int)((0.25f * panel.Height + panel.Width) / 2), py = (int)(1.3f * panel.Height / 2);
            RenderPanelMouse("MouseDown", MouseButtons.Left, px, py);
            RenderPanelMouse("MouseUp", MouseButtons.Left, px, py);
            Vector2 expected = new Vector2((2f * px / panel.Width - 1) * panel.Width / panel.Height, 2f * py / panel.Height - 1);
            // The flow is (0, 1), so a line seeded at the click passes within 1e-3 of the expected
            // point.
            Assert.Contains(Streamlines.Single(), p => Math.Abs(p.X - expected.X) < 1e-3 && Math.Abs(p.Y - expected.Y) < 1e-3);

            // A drag places no seed.
            RenderPanelMouse("MouseDown", MouseButtons.Left, px, py);
            // Releasing 5 pixels away from the press counts as a drag.
            RenderPanelMouse("MouseUp", MouseButtons.Left, px + 5, py);
            Assert.Single(Streamlines);
        }

        #endregion

        #region Transfer functions

        private static TransferDisplay NewDisplay()
        {
            TransferDisplay display = new TransferDisplay();
            // A width of 101 gives positions 0..100, with stops at both ends from transparent
            // black to opaque colour.
            display.Width = 101;
            display.Clear(Color.FromArgb(0, 0, 0, 0), Color.FromArgb(255, 200, 100, 50));
            return display;
        }

        [Fact]
        public void ColourAreasStopsAndTheirBounds()
        {
            // An area laid right to left is the same as one laid left to right.
            TransferDisplay display = NewDisplay(), mirrored = NewDisplay();
            // Marking 20..60 adds stops at 20 and 60, giving 0, 20, 60 and 100.
            display.SetMarkingArea(60, 20, Color.Red);
            display.CreateColorArea(20, 60);
            mirrored.SetMarkingArea(20, 60, Color.Red);
            mirrored.CreateColorArea(60, 20);
            int[] bounds = new int[2];
            foreach (TransferDisplay d in new[] { display, mirrored })
            {
                Assert.Equal(4, d.GradientBorderCount);
                // Position 21 still hits stop 1, and bounds receive that stop's neighbours, 0 and
                // 60.
                Assert.Equal(1, d.MouseOverGradientBorder(21, bounds));
                Assert.Equal(new[] { 0, 60 }, bounds);
                Assert.Equal(Color.Red.ToArgb(), d.GetColorOf(1).ToArgb());
                Assert.Equal(2, d.MouseOverGradientBorder(60, bounds));
            }
            // Position 40 is not near any stop.
            Assert.Equal(-1, display.MouseOverGradientBorder(40, bounds));

            // A middle stop moves only between its neighbours; an end stop stays.
            display.RepositionGradientBorder(1, 70);
            Assert.Equal(1, display.MouseOverGradientBorder(20, bounds));
            display.RepositionGradientBorder(1, 40);
            Assert.Equal(1, display.MouseOverGradientBorder(40, bounds));
            display.RepositionGradientBorder(0, 10);
            // An end stop reports itself as its own neighbours, so bounds read 0, 0.
            Assert.Equal(0, display.MouseOverGradientBorder(0, bounds));
            Assert.Equal(new[] { 0, 0 }, bounds);

            // An area over an end takes the end stop's colour and the stops in it.
            display.SetMarkingArea(90, 30, Color.Blue);
            // The area 30..100 swallows the stops at 40 and 60, leaving 0, 30 and 100, with 100
            // now blue.
            display.CreateColorArea(30, 100);
            Assert.Equal(3, display.GradientBorderCount);
            Assert.Equal(Color.Blue.ToArgb(), display.GetColorOf(2).ToArgb());

            // Only middle stops are removed.
            display.RemoveGradientBorder(0);
            display.RemoveGradientBorder(2);
            Assert.Equal(3, display.GradientBorderCount);
            display.RemoveGradientBorder(1);
            Assert.Equal(2, display.GradientBorderCount);
        }

        [Fact]
        public void TheTextureSamplesTheGradientWithItsAlpha()
        {
            // The shader is loaded by a relative name, so the working directory must be the
            // program folder.
            Environment.CurrentDirectory = programFolder;
            Effect effect = Effect.FromFile(null, "shader.fx", null, "", ShaderFlags.None, null);
            TransferDisplay display = NewDisplay();
            display.GenerateTexture(effect, "texTransferArrows");

            // The texture is read back from the effect's values under the name given to
            // GenerateTexture.
            Texture texture = (Texture)Get<IDictionary>(effect, "values")["texTransferArrows"];
            int[,] texels = (int[,])texture.LockRectangle(typeof(int), 0, LockFlags.None, 1, 256);
            Assert.Equal(Color.FromArgb(0, 0, 0, 0).ToArgb(), texels[0, 0]);
            // Texel 128 of 256 is about halfway, so both alpha and colour are about half: 128 and
            // 200 / 2 = 100.
            Assert.Equal(Color.FromArgb(128, 100, 50, 25).ToArgb(), texels[0, 128]);
            Assert.Equal(Color.FromArgb(255, 200, 100, 50).ToArgb(), texels[0, 255]);
        }

        [Fact]
        public void FixedColoursAndTheColourDialog()
        {
            NewFlows();
            Open(WriteWave("wave", 8));

            // "Fixed" (the default) hands the button's colour with the slider's opacity to the
            // streamlines.
            Transfer streamlines = Control<Transfer>("transferStreamlines");
            Assert.True(streamlines.ConstantColorMode);
            Get<TrackBar>(streamlines, "trackBarOpacity").Value = 100;
            // The scroll handler is invoked by hand, because setting Value does not run it here.
            Call(streamlines, "trackBarOpacity_Scroll", null, EventArgs.Empty);
            Assert.Equal(Color.FromArgb(100, Color.LightGreen).ToArgb(), Renderer.StreamlineFixedColor.ToArgb());
            // The shader parameter carries the same opacity, 100 / 255.
            Assert.Equal(100 / 255f, ((ColorValue)EffectValue("streamlineFixedColor")).Alpha, 4);

            // A double click on the first stop opens the colour dialog, whose colour it takes with
            // the brush's opacity.
            Transfer background = Control<Transfer>("transferBg");
            TransferDisplay display = Get<TransferDisplay>(background, "transferDisplay");
            object texture = EffectValue("texTransferBg");
            // Hovering at x = 0 first selects the first stop, so the double click opens its colour
            // dialog.
            Call(display, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 5, 0));
            List<string> seen = new List<string>();
            Answer(seen, "OK");
            Call(display, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 5, 0));
            Assert.Single(seen);
            Assert.Equal(Color.White.ToArgb(), display.GetColorOf(0).ToArgb());
            // A changed colour installs a new texture object in the effect.
            Assert.NotSame(texture, EffectValue("texTransferBg"));
        }

        #endregion
    }
}
