/*
 * Each test builds a new Flows window through the inherited harness, usually writes a small
 * generated flow into the temporary folder and opens it through the real file dialogs, then calls
 * the window's private handlers by reflection and checks controls, the status text, the renderer's
 * state and the values recorded on its effect. Slow work (loading, streamline integration) is
 * waited for by pumping messages until the worker reports it is no longer busy. The tests share
 * the working folder and the message loop, so the harness turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace Flowvis.Tests
{
    /// <summary>
    /// One short test for each job in JOBS.md, through the Flows window as the program joins it.
    /// </summary>
    public class JobTests : FlowsHarness
    {
        /// <summary>
        /// A single press at (x, 5) with no wheel delta; the layer check boxes' click handlers are
        /// fed it at x = 5, and only the button and x can vary.
        /// </summary>
        private static MouseEventArgs Click(int x, MouseButtons button = MouseButtons.Left)
        {
            return new MouseEventArgs(button, 1, x, 5, 0);
        }

        /// <summary>
        /// Reads the display's three legend strings in the order title, start value, end value,
        /// which is the order the expected arrays below use.
        /// </summary>
        private string[] Legend(Transfer transfer)
        {
            object display = Get(transfer, "transferDisplay");
            return new[] { Get<string>(display, "legendTitle"), Get<string>(display, "legendStart"), Get<string>(display, "legendEnd") };
        }

        /// <summary>
        /// Checks the window before any flow is open: layer check boxes listed top to bottom,
        /// opening allowed, every visualization setting disabled.
        /// </summary>
        [Fact]
        public void Start()
        {
            NewFlows();
            Assert.Equal(new[] { "Background", "LIC", "Arrows", "Streamlines" },
                         Control<Panel>("panelLayers").Controls.OfType<CheckBox>().OrderBy(c => c.Top).Select(c => c.Text));
            Assert.True(Control<Button>("buttonOpenFile").Enabled);
            Assert.True(Control<Button>("buttonExit").Visible);
            Assert.True(Control<Transfer>("transferBg").Visible);
            Assert.False(Control<Panel>("panelVisualizationSettings").Enabled);
            Assert.False(Control<Transfer>("transferBg").Enabled);
            Assert.Equal("Please open a flow.", StatusText);

            // Without shader.fx in the working folder the renderer can't start: the error box.
            Directory.CreateDirectory(Path.Combine(dataFolder, "empty"));
            Environment.CurrentDirectory = Path.Combine(dataFolder, "empty");
            List<string> seen = new List<string>();
            // Answer must be armed before Main runs, because the error box is modal: only the
            // timer ticking inside that box's loop can press OK and let Invoke return. Single then
            // requires exactly one dialog to have come up.
            Answer(seen, "OK");
            // Program and its Main are not public, so both are reached by name; the null argument
            // list means Main takes no parameters.
            typeof(Flows).Assembly.GetType("Flowvis.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Assert.Contains("Could not start the rendering-engine", seen.Single());
        }

        [Fact]
        public void OpenAFlow()
        {
            NewFlows();
            // 24 points per axis over 0..2, so grid points are 2/23 apart.
            Open(WriteWave("wave", 24));

            Assert.Equal("\"wave.gri\" loaded.", StatusText);
            Assert.True(Control<Panel>("panelVisualizationSettings").Enabled);
            Assert.True(Control<Transfer>("transferBg").Enabled);
            Assert.True(Control<ToolStripProgressBar>("progressBar").Value >= 50);
            Assert.Equal("Velocity", Control<ComboBox>("comboBoxBgColor").SelectedItem);
            // The speed is sqrt(1 + (0.6 sin 3x)^2). At x = 0 it is exactly 1, the legend's start;
            // at the sample i = 6, x = 0.5217, sin 3x is about 0.99998, giving about 1.1662, which
            // "#.##" formats as "1.17".
            float maxVelocity = Range(24, 2).Max(x => (float)Math.Sqrt(1 + Math.Pow(0.6f * (float)Math.Sin(3 * x), 2)));
            Assert.Equal(new[] { "Velocity", "1", maxVelocity.ToString("#.##") }, Legend(Control<Transfer>("transferBg")));
            Assert.True(Renderer.RenderBackground);
            Assert.NotNull(EffectValue("texData16"));
            Assert.NotNull(EffectValue("texTransferBg"));
        }

        [Fact]
        public void CancelALoad()
        {
            NewFlows();
            Open(WriteWave("first", 24));
            // Kept so the check after cancelling can show the loaded flow was not replaced.
            object first = Get(flows, "flowdata");

            // 300 x 300 points makes the load long enough that the worker is still busy when the
            // cancel handler runs; no dialog texts are recorded.
            Answer(null, WriteWave("big", 300));
            Call(flows, "buttonOpenFile_Click", null, EventArgs.Empty);
            // The open handler returns only after both modal file dialogs were answered, by which
            // time the load worker has been started.
            Assert.True(LoadWorker.IsBusy);
            Call(flows, "buttonCancelLoading_Click", null, EventArgs.Empty);
            PumpUntil(() => !LoadWorker.IsBusy);

            // After a cancel the status falls back to the prompt, yet the earlier flow stays
            // loaded and its settings stay usable.
            Assert.Equal("Please open a flow.", StatusText);
            Assert.True(Control<Button>("buttonOpenFile").Enabled);
            Assert.True(Control<Panel>("panelVisualizationSettings").Enabled);
            Assert.Same(first, Get(flows, "flowdata"));
            Control<ComboBox>("comboBoxBgColor").SelectedIndex = 2;
            // Selecting index 2 still reaches the renderer, so the kept flow keeps driving the
            // drawing.
            Assert.Equal(2, EffectValue("backgroundType"));
        }

        [Fact]
        public void BaseLayer()
        {
            NewFlows();
            Open(WriteWave("wave", 24));

            // Each click toggles the layer, so two clicks restore the starting state.
            Call(flows, "checkBoxBgLayer_MouseClick", null, Click(5));
            Assert.False(Renderer.RenderBackground);
            Call(flows, "checkBoxBgLayer_MouseClick", null, Click(5));
            Assert.True(Renderer.RenderBackground);

            Control<ComboBox>("comboBoxBgColor").SelectedIndex = 1;
            Assert.Equal(1, EffectValue("backgroundType"));
            // Pressure x + y over 0..2 ranges from 0 at (0, 0) to 4 at (2, 2).
            Assert.Equal(new[] { "Pressure", "0", "4" }, Legend(Control<Transfer>("transferBg")));
        }

        [Fact]
        public void TransferFunctions()
        {
            NewFlows();
            Open(WriteWave("wave", 24));
            Transfer transfer = Control<Transfer>("transferBg");
            TransferDisplay display = Get<TransferDisplay>(transfer, "transferDisplay");
            // Calls the display's own protected mouse handlers directly, always at y = 5.
            Action<string, MouseButtons, int> mouse = (what, button, x) => Call(display, "On" + what, new MouseEventArgs(button, 1, x, 5, 0));

            // A drag over empty space lays a colour area: two more stops and a new texture.
            object texture = EffectValue("texTransferBg");
            // A buttonless move comes first, as it would from a real pointer.
            mouse("MouseMove", MouseButtons.None, 100);
            mouse("MouseDown", MouseButtons.Left, 100);
            mouse("MouseMove", MouseButtons.Left, 200);
            mouse("MouseUp", MouseButtons.Left, 200);
            Assert.Equal(4, display.GradientBorderCount);
            Assert.NotSame(texture, EffectValue("texTransferBg"));

            // The stop at 200 is hovered, dragged to 250, then clicked, which loads its colour.
            mouse("MouseMove", MouseButtons.None, 201);
            // x = 201 lies one pixel off the stop, so a hover is found within a small distance;
            // the stop laid at 200 has index 2.
            Assert.Equal(2, display.HoveredGradientBorderIndex);
            mouse("MouseDown", MouseButtons.Left, 201);
            mouse("MouseMove", MouseButtons.Left, 250);
            mouse("MouseUp", MouseButtons.Left, 250);
            // After the drag the stop is found at 250 under the same index.
            Assert.Equal(2, display.MouseOverGradientBorder(250, new int[2]));
            mouse("MouseMove", MouseButtons.None, 250);
            mouse("MouseDown", MouseButtons.Left, 250);
            mouse("MouseUp", MouseButtons.Left, 250);
            // The colour button shows the stop's colour with alpha forced to 255.
            Assert.Equal(Color.FromArgb(255, display.GetColorOf(2)), Get<Button>(transfer, "buttonColor").BackColor);

            // The opacity slider changes the selected stop and rebuilds the texture.
            texture = EffectValue("texTransferBg");
            TrackBar opacity = Get<TrackBar>(transfer, "trackBarOpacity");
            // Setting Value does not raise Scroll, which WinForms raises only for user input, so
            // each slider handler in these tests is called by hand.
            opacity.Value = 60;
            Call(transfer, "trackBarOpacity_Scroll", null, EventArgs.Empty);
            // The slider value is used as the alpha unchanged.
            Assert.Equal(60, display.GetColorOf(2).A);
            Assert.NotSame(texture, EffectValue("texTransferBg"));

            // A right click deletes the stop.
            mouse("MouseMove", MouseButtons.None, 250);
            mouse("MouseDown", MouseButtons.Right, 250);
            mouse("MouseUp", MouseButtons.Right, 250);
            // One of the four stops is gone.
            Assert.Equal(3, display.GradientBorderCount);
        }

        [Fact]
        public void LicLayer()
        {
            NewFlows();
            Open(WriteWave("wave", 24));

            Call(flows, "checkBoxLicLayer_MouseClick", null, Click(5));
            Assert.True(Renderer.RenderLic);
            Assert.NotNull(EffectValue("texLic"));

            // A generation setting regenerates the LIC texture; the opacity only redraws.
            Get<System.Collections.IDictionary>(Renderer.effect, "values")["texLic"] = null;
            Control<TrackBar>("trackBarStepSize").Value = 1000;
            Call(flows, "trackBarStepSize_Scroll", null, EventArgs.Empty);
            // Step size and step count reach the effect unscaled.
            Assert.Equal(1000f, EffectValue("stepSize"));
            Assert.NotNull(EffectValue("texLic"));
            Control<TrackBar>("trackBarStepCount").Value = 60;
            Call(flows, "trackBarStepCount_Scroll", null, EventArgs.Empty);
            Assert.Equal(60f, EffectValue("stepCount"));
            Control<TrackBar>("trackBarLicPosition").Value = 70;
            Call(flows, "trackBarLicPosition_Scroll", null, EventArgs.Empty);
            // A slider value of 70 reaches the effect as 20.
            Assert.Equal(20f, EffectValue("licPosition"));
            Control<TrackBar>("trackBarLicOpacity").Value = 80;
            Call(flows, "trackBarLicOpacity_Scroll", null, EventArgs.Empty);
            // The opacity slider is in percent, and the effect takes a fraction: 80 becomes 0.8.
            Assert.Equal(0.8f, EffectValue("licOpacity"));

            Call(flows, "checkBoxLicLayer_MouseClick", null, Click(5));
            Assert.False(Renderer.RenderLic);
        }

        [Fact]
        public void ArrowsLayer()
        {
            NewFlows();
            Open(WriteWave("wave", 24));

            Call(flows, "checkBoxArrowsLayer_MouseClick", null, Click(5));
            Assert.True(Renderer.RenderArrows);
            Control<TrackBar>("trackBarArrowsDistance").Value = 200;
            Call(flows, "trackBarArrowsDistance_Scroll", null, EventArgs.Empty);
            // The distance slider is in thousandths (200 gives 0.2) and the size slider in
            // hundredths (50 gives 0.5).
            Assert.Equal(0.2f, Renderer.ArrowDist);
            Control<TrackBar>("trackBarArrowsSize").Value = 50;
            Call(flows, "trackBarArrowsSize_Scroll", null, EventArgs.Empty);
            Assert.Equal(0.5f, EffectValue("arrowSize"));

            Control<ComboBox>("comboBoxArrowsColorAcc").SelectedIndex = 3;
            // Index 0 of the colour list is the constant colour, passed as -1, so index 3 arrives
            // as 2; the size list is shifted the same way (index 2 gives 1).
            Assert.Equal(2, EffectValue("arrowColorAccordingTo"));
            Assert.False(Control<Transfer>("transferArrows").ConstantColorMode);
            Assert.Equal("Vorticity", Legend(Control<Transfer>("transferArrows"))[0]);
            Control<ComboBox>("comboBoxArrowsColorAcc").SelectedIndex = 0;
            Assert.Equal(-1, EffectValue("arrowColorAccordingTo"));
            Assert.True(Control<Transfer>("transferArrows").ConstantColorMode);
            // In constant colour mode the renderer takes the transfer's single colour.
            Assert.Equal(Control<Transfer>("transferArrows").Color, Renderer.ArrowFixedColor);
            Control<ComboBox>("comboBoxArrowsSizeAcc").SelectedIndex = 2;
            Assert.Equal(1, EffectValue("arrowSizeAccordingTo"));

            Call(flows, "checkBoxArrowsLayer_MouseClick", null, Click(5));
            Assert.False(Renderer.RenderArrows);
        }

        [Fact]
        public void AutomaticStreamlines()
        {
            NewFlows();
            Open(WriteWave("wave", 24));

            // Turning the layer on starts the integration worker, which WaitForStreamlines waits
            // out.
            Call(flows, "checkBoxStreamlinesLayer_MouseClick", null, Click(5));
            WaitForStreamlines();
            List<List<Vector2>> lines = Streamlines;
            Assert.True(lines.Count > 5);
            Assert.Equal("Generated Streamlines: ", Control<Label>("labelStreamlineStatus").Text);
            // The count label shows the number of finished lines.
            Assert.Equal("" + lines.Count, Control<Label>("labelCurrentlyAnalyzingNo").Text);
            Assert.Equal(ProgressBarStyle.Continuous, Control<ProgressBar>("progressBarStreamlines").Style);

            // The first starts at the field's centre; each follows the flow's slope 0.6 sin 3x
            // (x in 0..2 is the view's -1..1).
            Assert.Contains(lines[0], p => Math.Abs(p.X) < 1e-5 && Math.Abs(p.Y) < 1e-5);
            foreach (List<Vector2> line in lines)
            {
                for (int i = 0; i + 1 < line.Count; i++)
                {
                    // Only steps whose x difference exceeds 0.01 are checked, which avoids
                    // dividing by a near-zero run. For example, at view x = -0.5 (field x = 0.5)
                    // the expected slope is 0.6 sin 1.5, about 0.598, and the measured ratio may
                    // differ by up to 0.3.
                    Vector2 step = line[i] - line[i + 1];
                    if (step.X > 0.01f)
                        Assert.InRange(step.Y / step.X - 0.6 * Math.Sin(3 * (line[i + 1].X + 1)), -0.3, 0.3);
                }
            }

            // A wider dSep restarts the integration with fewer lines.
            Control<TrackBar>("trackBarDSep").Value = 1000;
            // The integration sliders act on release, so the MouseUp handler is called; its
            // arguments are passed as null.
            Call(flows, "trackBarDSep_MouseUp", null, null);
            WaitForStreamlines();
            // At least one line remains, but fewer than before.
            Assert.InRange(Streamlines.Count, 1, lines.Count - 1);

            // Every other integration setting restarts it too, the seed point look-up showing.
            Control<CheckBox>("checkBoxShowSeedpontLookup").Checked = true;
            // Sets a slider, then calls its release handler, the way a drag would end.
            Action<string, int> slide = (name, value) =>
            {
                Control<TrackBar>("trackBar" + name).Value = value;
                Call(flows, "trackBar" + name + "_MouseUp", null, null);
            };
            Action[] settings =
            {
                () => Control<ComboBox>("comboBoxIntegrationMethod").SelectedIndex = 1,
                () => slide("DTest", 30),
                () => slide("DT", 10000),
                () => Control<CheckBox>("checkBoxEmboss").Checked = true,
                () => slide("StreamlineWidth", 100),
                () => Control<ComboBox>("comboBoxTextureGenerationMode").SelectedIndex = 2,
                () => slide("TextureWidth", 20),
                () => Control<CheckBox>("checkBoxGlyphMapping").Checked = true,
                () => slide("GlyphSize", 8),
                () => slide("SingularityThreshold", 100),
            };
            Label count = Control<Label>("labelCurrentlyAnalyzingNo");
            foreach (Action change in settings)
            {
                // The label is overwritten before each change, so equality after waiting proves
                // the restarted integration rewrote it.
                count.Text = "none";
                change();
                WaitForStreamlines();
                Assert.Equal("" + Streamlines.Count, count.Text);
            }
            // This buffer is left behind by the seed point look-up display turned on above.
            Assert.NotNull(Get(Renderer, "vertexBufferDebug"));

            Control<ComboBox>("comboBoxStreamlineColorAcc").SelectedIndex = 2;
            // The streamline colour list is shifted by one too: index 2 (pressure) arrives as 1.
            Assert.Equal(1, EffectValue("streamlineColorAccordingTo"));
            Assert.Equal("Pressure", Legend(Control<Transfer>("transferStreamlines"))[0]);
            Control<CheckBox>("checkBoxRenderSingularities").Checked = false;
            Assert.False(Renderer.RenderSingularities);

            // A line on a closed orbit, here a limit cycle of radius 0.6 taking about 3000 steps
            // round, still ends after 5000 steps each way.
            Open(WriteFlow("cycle", Range(24, 2), Range(24, 2), (x, y) =>
            {
                float dx = x - 1, dy = y - 1, r = (float)Math.Sqrt(dx * dx + dy * dy);
                // The tangential part (-dy, dx) / r circles the point (1, 1); the radial part (0.6
                // - r)(dx, dy) / r pushes inward beyond r = 0.6 and outward inside it, so the
                // circle attracts lines, and the speed on it is 1. With 23 intervals no grid point
                // lands exactly on (1, 1), so r is never 0.
                return new float[] { (-dy + (0.6f - r) * dx) / r, (dx + (0.6f - r) * dy) / r, 0, x + y, 1 };
            }));
            slide("DT", 300);
            slide("SingularityThreshold", 1);
            Call(flows, "checkBoxStreamlinesLayer_MouseClick", null, Click(5));
            WaitForStreamlines();
            // Each direction stops at 5000 steps, so a line is at most 10000 points, and at least
            // one reaching 5000 shows the step limit ended it.
            Assert.InRange(Streamlines.Max(line => line.Count), 5000, 10000);
        }

        [Fact]
        public void ManualStreamlines()
        {
            NewFlows();
            Open(WriteWave("wave", 24));
            Call(flows, "checkBoxStreamlinesLayer_MouseClick", null, Click(5));
            WaitForStreamlines();

            // Switching to manual seeding drops the automatic lines.
            Control<RadioButton>("radioButtonManualSeeding").Checked = true;
            Assert.True(Renderer.ManualSeeding);
            Assert.Empty(Streamlines);

            // The camera at zoom 0.4 shows the field's height across the panel, so a pixel maps to
            // ((2x / w - 1) w / h, 2y / h - 1); the view's up is -y.
            Panel panel = Control<Panel>("panelRenderer");
            int px = panel.Width / 3, py = panel.Height / 4;
            RenderPanelMouse("MouseDown", MouseButtons.Left, px, py);
            RenderPanelMouse("MouseUp", MouseButtons.Left, px, py);
            // For example, on a 600 x 400 panel the click lands at (200, 100), which gives x =
            // (400/600 - 1) * 600/400 = -0.5 and y = 200/400 - 1 = -0.5.
            Vector2 expected = new Vector2((2f * px / panel.Width - 1) * panel.Width / panel.Height, 2f * py / panel.Height - 1);
            // One click makes exactly one line, and it passes within 0.001 of the clicked point.
            Assert.Contains(Streamlines.Single(), p => Math.Abs(p.X - expected.X) < 1e-3 && Math.Abs(p.Y - expected.Y) < 1e-3);

            // A resize resets the device, which creates the lines' buffers again: each gets its
            // own line's vertices back.
            RenderPanelMouse("MouseDown", MouseButtons.Left, px * 2, py * 3);
            RenderPanelMouse("MouseUp", MouseButtons.Left, px * 2, py * 3);
            List<VertexBuffer> buffers = Get<System.Collections.IList>(Renderer, "streamlines").Cast<object>().Select(s => Get<VertexBuffer>(s, "vb")).ToList();
            // In the stub, Lock hands out the buffer's own array, so these arrays are the vertices
            // as drawn before the reset.
            List<Array> drawn = buffers.Select(b => b.Lock(0, 0)).ToList();
            // Narrowing the window resizes the render panel, which resets the device.
            flows.Width -= 50;
            Application.DoEvents();
            Assert.Equal(2, buffers.Count);
            for (int i = 0; i < buffers.Count; i++)
            {
                // A different array proves the buffer was created again; equal contents prove its
                // own line's vertices were written back.
                Assert.NotSame(drawn[i], buffers[i].Lock(0, 0));
                Assert.Equal(drawn[i], buffers[i].Lock(0, 0));
            }

            Call(flows, "buttonClearStreamlines_Click", null, EventArgs.Empty);
            Assert.Empty(Streamlines);
        }

        [Fact]
        public void View()
        {
            NewFlows();
            Open(WriteWave("wave", 24));
            Renderer renderer = Renderer;

            RenderPanelMouse("MouseEnter", MouseButtons.None, 0, 0);
            Assert.True(Control<Panel>("panelRenderer").Focused);

            // Each drag, the wheel and the reset ease the view to within 0.005 of its target.
            RenderPanelMouse("MouseDown", MouseButtons.Right, 100, 100);
            RenderPanelMouse("MouseMove", MouseButtons.Right, 120, 90);
            RenderPanelMouse("MouseUp", MouseButtons.Right, 120, 90);
            Assert.InRange(Get<float>(renderer, "alpha"), 0.094f, 0.106f);
            Assert.InRange(Get<float>(renderer, "beta"), -0.206f, -0.194f);

            RenderPanelMouse("MouseDown", MouseButtons.Left, 100, 100);
            RenderPanelMouse("MouseMove", MouseButtons.Left, 90, 100);
            RenderPanelMouse("MouseUp", MouseButtons.Left, 90, 100);
            // A left drag 10 pixels to the left moves the camera's x into 0.007..0.017.
            Assert.InRange(Get<Vector3>(renderer, "cameraPos").X, 0.007f, 0.017f);

            // A wheel delta of 500 takes the zoom from its starting 0.4 to about 0.3.
            RenderPanelMouse("MouseWheel", MouseButtons.None, 100, 100, 500);
            Assert.InRange(renderer.Zoom, 0.294f, 0.306f);

            // A right double-click resets rotation, position and zoom to their starting values.
            RenderPanelMouse("MouseDoubleClick", MouseButtons.Right, 100, 100, 0, 2);
            Assert.InRange(Get<float>(renderer, "alpha"), -0.006f, 0.006f);
            Assert.InRange(Get<Vector3>(renderer, "cameraPos").X, -0.006f, 0.006f);
            Assert.InRange(renderer.Zoom, 0.394f, 0.406f);
        }

        [Fact]
        public void Window()
        {
            NewFlows();
            Open(WriteWave("wave", 60));
            Transfer transfer = Control<Transfer>("transferBg");

            flows.Size = new Size(flows.Width - 200, flows.Height - 100);
            Application.DoEvents();
            // The transfer display still spans the whole transfer control after the resize.
            Assert.Equal(transfer.Width, Get<TransferDisplay>(transfer, "transferDisplay").Right);
            // After the resize the device's viewport matches the render panel's width.
            Assert.Equal(Renderer.Device.Viewport.Width, Control<Panel>("panelRenderer").Width);

            // Minimising needs a window manager, which openbox is for this part. Once restored, the
            // view follows the window's size again.
            Panel panel = Control<Panel>("panelRenderer");
            // The window manager process is killed in the finally block, so it does not outlive a
            // failed check.
            using (Process windowManager = Process.Start("openbox"))
            {
                try
                {
                    // Asked again each second until openbox has taken the window over.
                    Action<FormWindowState, AnchorStyles> reach = (state, anchor) =>
                    {
                        DateTime next = DateTime.Now;
                        PumpUntil(() =>
                        {
                            if (DateTime.Now >= next && panel.Anchor != anchor)
                            {
                                flows.WindowState = state;
                                next = DateTime.Now.AddSeconds(1);
                            }
                            return panel.Anchor == anchor;
                        });
                    };
                    reach(FormWindowState.Minimized, AnchorStyles.None);
                    reach(FormWindowState.Normal, AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                    int width = panel.Width;
                    flows.Width -= 100;
                    // With all four sides anchored again, narrowing the window by 100 narrows the
                    // panel by the same amount.
                    PumpUntil(() => panel.Width == width - 100);
                }
                finally
                {
                    windowManager.Kill();
                }
            }
            // Pumps messages for a further second before going on.
            DateTime settled = DateTime.Now.AddSeconds(1);
            PumpUntil(() => DateTime.Now > settled);

            // Closing while the streamline worker runs stops it and frees the streamlines.
            Call(flows, "checkBoxStreamlinesLayer_MouseClick", null, Click(5));
            // Waits only until the first line exists, so the worker is still running when the
            // window closes.
            PumpUntil(() => Get<System.Collections.IList>(Renderer, "streamlines").Count > 0);
            VertexBuffer first = Get<VertexBuffer>(Get<System.Collections.IList>(Renderer, "streamlines")[0], "vb");
            flows.Close();
            Assert.False(Get<System.ComponentModel.BackgroundWorker>(Renderer, "bwRenderStreamlines").IsBusy);
            Assert.Empty(Streamlines);
            // The line's vertex buffer is disposed at close.
            Assert.True(first.Disposed);

            // Exit quits.
            NewFlows();
            // The exit handler closes the window, which one pass of the message loop then
            // disposes.
            Call(flows, "buttonExit_Click", null, EventArgs.Empty);
            Application.DoEvents();
            Assert.True(flows.IsDisposed);
        }
    }
}
