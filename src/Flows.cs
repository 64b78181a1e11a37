/*
 * Main window of a flow visualizer. It reads a grid file and a data file on a background worker,
 * builds a Flowdata object from the samples, and then drives the renderer and the three Transfer
 * legend controls from the settings controls. LoadFile runs on the worker and fills the
 * dataSamples, gridHeaderData and dataExtension fields. It reports progress in two halves and
 * checks for cancellation at every sample. RunWorkerCompleted then either restores the idle GUI or
 * calls InitNewFlowvis, which hands the flow to the renderer and resets every control by setting
 * it and calling its handler directly. After that, each handler maps one control value onto one
 * renderer property, and the layer check boxes double as tabs that pick the settings panel shown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Device = Microsoft.DirectX.Direct3D.Device;
using Microsoft.DirectX;

namespace Flowvis
{
    public partial class Flows : Form
    {
        #region Public Structs

        /// <summary>
        /// Header of a loaded flow. The three counts, scalarCount, timeStepCount and timeStepDur
        /// come from the grid file's text header. gridMinPos, gridMaxPos and gridSize are computed
        /// from the sample positions. LoadFile always passes a zero resampledSize, and
        /// InitNewFlowvis reads the value back from the Flowdata object.
        /// </summary>
        public struct GridHeaderData
        {
            public ushort dataCountX;
            public ushort dataCountY;
            public ushort dataCountZ;
            public int scalarCount;
            public int timeStepCount;
            public float timeStepDur;
            public Vector3 gridMinPos;
            public Vector3 gridMaxPos;
            public Vector3 gridSize;
            public Vector3 resampledSize;

            /// <summary>
            /// setsAmount is stored as scalarCount and timeStepAmount as timeStepCount; the other
            /// arguments go to the fields of the same name.
            /// </summary>
            public GridHeaderData(ushort dataCountX, ushort dataCountY, ushort dataCountZ, int setsAmount, int timeStepAmount,
                                  float timeStepDur, Vector3 gridMinPos, Vector3 gridMaxPos, Vector3 gridSize, Vector3 resampledSize)
            {
                this.dataCountX = dataCountX;
                this.dataCountY = dataCountY;
                this.dataCountZ = dataCountZ;
                this.scalarCount = setsAmount;
                this.timeStepCount = timeStepAmount;
                this.timeStepDur = timeStepDur;
                this.gridMinPos = gridMinPos;
                this.gridMaxPos = gridMaxPos;
                this.gridSize = gridSize;
                this.resampledSize = resampledSize;
            }
        }

        /// <summary>
        /// Value ranges over all samples of a flow, filled by LoadFile and shown by SetLegend. The
        /// velocity pair holds vector magnitudes, not components.
        /// </summary>
        public struct DataExtension
        {
            public float minVelocity;
            public float maxVelocity;
            public float minPressure;
            public float maxPressure;
            public float minVorticity;
            public float maxVorticity;
        }

        /// <summary>
        /// One grid node: position comes from the grid file, and velocity, pressure and vorticity
        /// come from the data file. LoadFile stores these in dataSamples indexed [z, y, x].
        /// </summary>
        public struct GridSamplePoint
        {
            public Vector3 position;
            public Vector3 velocity;
            public float pressure;
            public float vorticity;
        }

        #endregion

        /// <summary>
        /// Attribute codes. A combo box that starts with "Fixed" maps onto them as SelectedIndex -
        /// 1, so "Fixed" (0) gives Constant (-1) and "Pressure" (2) gives Pressure (1).
        /// comboBoxBgColor has no "Fixed" entry, so its index is used unchanged.
        /// </summary>
        public const int Constant = -1;
        public const int Velocity = 0;
        public const int Pressure = 1;
        public const int Vorticity = 2;

        /// <summary>
        /// Equal to the item indices of comboBoxIntegrationMethod ("Runge-Kutta", "Euler"), which
        /// is passed through unchanged.
        /// </summary>
        public const int RungeKutta = 0;
        public const int Euler = 1;

        /// <summary>
        /// comboBoxTextureGenerationMode lists "None", "Smooth", "Discontinuous", and its handler
        /// subtracts 1, so index 0 gives NoTexture.
        /// </summary>
        public const int NoTexture = -1;
        public const int SmoothTexture = 0;
        public const int DiscontinuousTexture = 1;

        /// <summary>
        /// Anchoring panelRenderer to all four edges lets it follow the form; OnResize swaps this
        /// with AnchorStyles.None while the form is minimized.
        /// </summary>
        private const AnchorStyles ALL_ANCHOR = AnchorStyles.Top | AnchorStyles.Bottom |
                                                AnchorStyles.Left | AnchorStyles.Right;


        /// <summary>
        /// Created in the constructor after InitializeComponent. It is still null during
        /// InitializeComponent, which is why Flows_SizeChanged checks it.
        /// </summary>
        private Renderer renderer;
        /// <summary>
        /// Set only when a load completes successfully; SetLegend reads its DataExtension for the
        /// legend bounds.
        /// </summary>
        private Flowdata flowdata;
        /// <summary>
        /// Becomes true after the first successful load and is never reset. A later cancelled or
        /// failed load therefore leaves the settings of the previous flow enabled.
        /// </summary>
        private bool fileLoaded = false;
        /// <summary>
        /// True between ResizeBegin and ResizeEnd, so Flows_SizeChanged can skip rendering while
        /// the edge is being dragged.
        /// </summary>
        private bool isResizing = false;
        /// <summary>
        /// Last window state seen by OnResize. It starts at the enum default, Normal, so the
        /// anchors are only touched on a real change.
        /// </summary>
        private FormWindowState formWindowState;
        /// <summary>
        /// These three fields are written by LoadFile on the worker thread and then passed into the
        /// Flowdata constructor.
        /// </summary>
        private GridSamplePoint[,,] dataSamples;
        private GridHeaderData gridHeaderData;
        private DataExtension dataExtension;

        /// <summary>
        /// Attaches the work, completion and progress handlers. The constructor calls it once, so
        /// each handler is attached only once.
        /// </summary>
        private void InitializeBackgoundWorker()
        {
            backgroundWorkerLoad.DoWork
                += new DoWorkEventHandler(backgroundWorkerLoad_DoWork);
            backgroundWorkerLoad.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorkerLoad_RunWorkerCompleted);
            backgroundWorkerLoad.ProgressChanged +=
                new ProgressChangedEventHandler(backgroundWorkerLoad_ProgressChanged);
        }

        /// <summary>
        /// Path of the grid file of the last successful load, shown in the status bar by
        /// InitNewFlowvis.
        /// </summary>
        private string filename = "";

        #region Constructors

        public Flows()
        {
            // The designer controls must exist before the worker handlers are attached and before
            // the renderer and Transfer controls are linked below.
            InitializeComponent();
            InitializeBackgoundWorker();

            // DoubleBuffered and ResizeRedraw make the form paint into an off-screen buffer and
            // repaint completely on every resize, so the Transfer legends are redrawn through
            // OnPaint.
            DoubleBuffered = true;
            ResizeRedraw = true;

            try
            {
                renderer = new Renderer(this);
            }
            catch (Exception e)
            {
                // The new exception carries only text: the base exception and the stack trace go
                // into its message, and the caught exception is not attached as InnerException.
                throw new Exception("Fehler: " + e.GetBaseException() + "\n\n" + e.StackTrace);
            }

            // Each legend control draws with the renderer's device. ShaderTextureTarget names the
            // shader texture it writes its colour ramp into, one name per layer.
            transferBg.Renderer = renderer;
            transferBg.Device = renderer.Device;
            transferArrows.Renderer = renderer;
            transferArrows.Device = renderer.Device;
            // Colours used when an arrows or streamlines combo box is on "Fixed"; the colour
            // handlers read them back through Transfer.Color.
            transferArrows.FixedColor = Color.LightBlue;
            transferStreamlines.Renderer = renderer;
            transferStreamlines.Device = renderer.Device;
            transferStreamlines.FixedColor = Color.LightGreen;

            transferBg.ShaderTextureTarget = "texTransferBg";
            transferArrows.ShaderTextureTarget = "texTransferArrows";
            transferStreamlines.ShaderTextureTarget = "texTransferStreamlines";

        }

        /// <summary>
        /// Puts the stack trace in the message body and the exception message in the caption.
        /// </summary>
        public static void ShowErrorMsg(Exception e)
        {
            MessageBox.Show(e.StackTrace, "Error: " + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region GUI Events

        /// <summary>
        /// The legend controls are refreshed on every form paint; with ResizeRedraw this includes
        /// every resize.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            transferBg.Refresh();
            transferArrows.Refresh();
            transferStreamlines.Refresh();
        }

        protected override void OnResize(EventArgs e)
        {

            // The anchors are only changed when the window state changes. While minimized,
            // panelRenderer is detached from the form edges so it is not resized along with the
            // collapsed form; on restore the full anchoring returns.
            if (formWindowState != WindowState)
            {
                panelRenderer.Anchor = WindowState == FormWindowState.Minimized ?
                    AnchorStyles.None : ALL_ANCHOR;
                formWindowState = WindowState;
            }

            base.OnResize(e);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs on the worker thread and reads filenames[0] as the grid file and filenames[1] as
        /// the data file. Both files store X fastest, then Y, then Z. It returns the new Flowdata,
        /// or null with e.Cancel set when the user cancels or anything throws. fileLoaded and
        /// filename change only on success.
        /// </summary>
        private Flowdata LoadFile(string[] filenames, BackgroundWorker worker, DoWorkEventArgs e)
        {
            BinaryReader reader = null;
            try
            {
                #region Open GRI-File

                reader = new BinaryReader(File.OpenRead(filenames[0]));
                // The grid file starts with a 40-byte text header; the positions follow right
                // after it. Bytes are kept only if they are ASCII digits, '.', ',', uppercase
                // letters, or a space that follows a kept character other than a space. Lowercase
                // letters and byte 79 are dropped. Leading spaces and runs of spaces therefore
                // collapse to single separators.
                byte[] buffer = reader.ReadBytes(40);
                string tmpGridHeader = "";
                char tmpChar = ' ';
                for (int i = 0; i < buffer.Length; i++)
                {
                    if ((buffer[i] >= 48 && buffer[i] <= 57) || (buffer[i] == 46) || (buffer[i] == 44) ||
                        (buffer[i] == 32 && tmpChar != ' ') || (buffer[i] >= 65 && buffer[i] <= 90))
                    {
                        // A skipped byte leaves tmpChar unchanged, so a space after it is judged
                        // by the last kept character.
                        if (buffer[i] != 79)
                        {
                            tmpChar = Convert.ToChar(buffer[i]);
                            tmpGridHeader += tmpChar;
                        }
                    }
                }
                // Token 0 is ignored and tokens 1 to 6 are parsed. For example, kept text "X 64 32
                // 1 3 10 0.5" gives a 64 x 32 x 1 grid, scalarCount 3, timeStepCount 10 and
                // timeStepDur 0.5. Fewer tokens or a non-numeric token throws and ends in the
                // catch block.
                string[] gridHeader = tmpGridHeader.Split(' ');

                // Min starts at float.MaxValue and max at float.MinValue, so the first position
                // read replaces both on each axis.
                gridHeaderData = new GridHeaderData(ushort.Parse(gridHeader[1]), ushort.Parse(gridHeader[2]),
                                                    ushort.Parse(gridHeader[3]), int.Parse(gridHeader[4]),
                                                    int.Parse(gridHeader[5]), float.Parse(gridHeader[6]),
                                                    new Vector3(float.MaxValue, float.MaxValue, float.MaxValue),
                                                    new Vector3(float.MinValue, float.MinValue, float.MinValue),
                                                    new Vector3(), new Vector3());

                // The dimensions are ordered [Z, Y, X] to match the file order, in which i (X)
                // runs fastest.
                dataSamples = new GridSamplePoint[gridHeaderData.dataCountZ, gridHeaderData.dataCountY,
                                                  gridHeaderData.dataCountX];

                #region Read the positions of the data-points in 3d-space
                // Each node holds three floats: x, y, z.
                for (int k = 0; k < gridHeaderData.dataCountZ; k++)
                {
                    for (int j = 0; j < gridHeaderData.dataCountY; j++)
                    {
                        for (int i = 0; i < gridHeaderData.dataCountX; i++)
                        {
                            // Cancellation is checked before every sample, so CancelAsync takes
                            // effect within one sample.
                            if (worker.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return null;
                            }

                            // Read positions of the data-points in 3d-space
                            dataSamples[k, j, i].position.X = reader.ReadSingle();
                            // Running bounds per axis; after the loop, gridMinPos and gridMaxPos
                            // enclose every position.
                            if (dataSamples[k, j, i].position.X > gridHeaderData.gridMaxPos.X)
                                gridHeaderData.gridMaxPos.X = dataSamples[k, j, i].position.X;
                            if (dataSamples[k, j, i].position.X < gridHeaderData.gridMinPos.X)
                                gridHeaderData.gridMinPos.X = dataSamples[k, j, i].position.X;

                            dataSamples[k, j, i].position.Y = reader.ReadSingle();
                            if (dataSamples[k, j, i].position.Y > gridHeaderData.gridMaxPos.Y)
                                gridHeaderData.gridMaxPos.Y = dataSamples[k, j, i].position.Y;
                            if (dataSamples[k, j, i].position.Y < gridHeaderData.gridMinPos.Y)
                                gridHeaderData.gridMinPos.Y = dataSamples[k, j, i].position.Y;

                            dataSamples[k, j, i].position.Z = reader.ReadSingle();
                            if (dataSamples[k, j, i].position.Z > gridHeaderData.gridMaxPos.Z)
                                gridHeaderData.gridMaxPos.Z = dataSamples[k, j, i].position.Z;
                            if (dataSamples[k, j, i].position.Z < gridHeaderData.gridMinPos.Z)
                                gridHeaderData.gridMinPos.Z = dataSamples[k, j, i].position.Z;
                        }

                        // Grid reading fills 0 to 49 percent, but only by the row index j, so the
                        // bar restarts for each Z slice. For example, with dataCountY 80, row 40
                        // reports 25.
                        worker.ReportProgress((int)(((float)j / gridHeaderData.dataCountY) * 50f));
                    }
                }
                #endregion

                // compute the Size of the Grid
                gridHeaderData.gridSize = gridHeaderData.gridMaxPos - gridHeaderData.gridMinPos;

                // After the bounds loop, gridSize is gridMaxPos - gridMinPos; for example, min (0,
                // 0, 0) and max (10, 5, 0) give (10, 5, 0).
                reader.Close();
                #endregion

                #region Open DAT-File

                Flowdata returnValue = null;

                // The data file has no header that this code reads. Each node holds five floats:
                // velocity x, y, z, then pressure, then vorticity.
                reader = new BinaryReader(File.OpenRead(filenames[1]));

                // dataExtension is a field that survives earlier loads, so its bounds are reset
                // here before the data is scanned.
                dataExtension.minVelocity = float.MaxValue;
                dataExtension.maxVelocity = float.MinValue;
                dataExtension.minPressure = float.MaxValue;
                dataExtension.maxPressure = float.MinValue;
                dataExtension.minVorticity = float.MaxValue;
                dataExtension.maxVorticity = float.MinValue;

                #region Read the velocity, pressure and vorticity at the grid-points
                for (int k = 0; k < gridHeaderData.dataCountZ; k++)
                {
                    for (int j = 0; j < gridHeaderData.dataCountY; j++)
                    {
                        for (int i = 0; i < gridHeaderData.dataCountX; i++)
                        {
                            if (worker.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return null;
                            }

                            // Read the velocity at grid-point [i][j][k]
                            dataSamples[k, j, i].velocity.X = reader.ReadSingle();
                            dataSamples[k, j, i].velocity.Y = reader.ReadSingle();
                            dataSamples[k, j, i].velocity.Z = reader.ReadSingle();
                            // The velocity range is kept as vector length; for example, (3, 4, 0)
                            // has length 5.
                            if (dataSamples[k, j, i].velocity.Length() > dataExtension.maxVelocity)
                                dataExtension.maxVelocity = dataSamples[k, j, i].velocity.Length();
                            if (dataSamples[k, j, i].velocity.Length() < dataExtension.minVelocity)
                                dataExtension.minVelocity = dataSamples[k, j, i].velocity.Length();

                            // Read the pressure at grid-point [i][j][k]
                            dataSamples[k, j, i].pressure = reader.ReadSingle();
                            if (dataSamples[k, j, i].pressure > dataExtension.maxPressure)
                                dataExtension.maxPressure = dataSamples[k, j, i].pressure;
                            if (dataSamples[k, j, i].pressure < dataExtension.minPressure)
                                dataExtension.minPressure = dataSamples[k, j, i].pressure;

                            // Read the vorticity at grid-point [i][j][k]
                            dataSamples[k, j, i].vorticity = reader.ReadSingle();
                            if (dataSamples[k, j, i].vorticity > dataExtension.maxVorticity)
                                dataExtension.maxVorticity = dataSamples[k, j, i].vorticity;
                            if (dataSamples[k, j, i].vorticity < dataExtension.minVorticity)
                                dataExtension.minVorticity = dataSamples[k, j, i].vorticity;
                        }
                        // The data half maps each row to 50 to 99 percent, restarting per Z slice
                        // like the grid half.
                        worker.ReportProgress((int)(((float)j / gridHeaderData.dataCountY) * 50f) + 50);
                    }
                }

                #endregion

                reader.Close();

                // Flowdata is built from the three fields just filled and the renderer's device.
                returnValue = new Flowdata(dataSamples, gridHeaderData, dataExtension, renderer.Device);
                #endregion

                // These two are set only at this point, so a cancelled or failed load keeps the
                // previous filename and fileLoaded.
                this.filename = filenames[0];
                fileLoaded = true;
                return returnValue;
            }
            catch (Exception ex)
            {
                // The status bar belongs to the UI thread, so the text is posted with BeginInvoke
                // instead of being set from the worker.
                this.BeginInvoke(new MethodInvoker(delegate { this.statusBar.Text = "Error opening the selected file."; }));

                ShowErrorMsg(ex);
                // Setting Cancel makes RunWorkerCompleted take its cancelled branch, which
                // restores the idle GUI.
                e.Cancel = true;
                return null;
            }
            finally
            {
                // closes the file that is open when a load is cancelled or fails
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Enables or disables the whole settings panel and all three legends together; the
        /// transfer controls start disabled in the designer.
        /// </summary>
        private void ActivateInteractionGui(bool enable)
        {
            panelVisualizationSettings.Enabled = enable;
            transferBg.Enabled = enable;
            transferArrows.Enabled = enable;
            transferStreamlines.Enabled = enable;
        }

        /// <summary>
        /// true restores the idle state. false is the loading state: the open button is disabled so
        /// RunWorkerAsync cannot be called again while the worker is busy, and the cancel button,
        /// placed over the Quit button, and the progress bar are shown.
        /// </summary>
        private void ResetGui(bool enable)
        {
            buttonOpenFile.Enabled = enable;
            buttonCancelLoading.Visible = !enable;
            progressBar.Visible = !enable;

            if (enable)
                this.Cursor = Cursors.Arrow;
            else
                this.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Picks the range of the chosen attribute from flowdata for the legend. "Fixed" matches no
        /// case, so the legend gets empty strings. "#.##" rounds to two decimals and drops a zero
        /// integer part: 3.14159 gives "3.14", 0.5 gives ".5", and 0 gives an empty string.
        /// </summary>
        private void SetLegend(string selectedItem, Transfer transfer)
        {
            string label = "";
            string minStr = "";
            string maxStr = "";

            switch (selectedItem)
            {
                case "Velocity":
                    label = "Velocity";
                    minStr = flowdata.DataExtension.minVelocity.ToString("#.##");
                    maxStr = flowdata.DataExtension.maxVelocity.ToString("#.##");
                    break;
                case "Pressure":
                    label = "Pressure";
                    minStr = flowdata.DataExtension.minPressure.ToString("#.##");
                    maxStr = flowdata.DataExtension.maxPressure.ToString("#.##");
                    break;
                case "Vorticity":
                    label = "Vorticity";
                    minStr = flowdata.DataExtension.minVorticity.ToString("#.##");
                    maxStr = flowdata.DataExtension.maxVorticity.ToString("#.##");
                    break;
            }

            transfer.SetLegend(label, minStr, maxStr);
        }

        /// <summary>
        /// Called after data manipulation.
        /// </summary>
        /// <param name="flowdata"></param>
        private void InitNewFlowvis(Flowdata flowdata)
        {
            // Runs on the UI thread from RunWorkerCompleted, only after a successful load.
            // flowdata must be set first, since the handlers called below read it through
            // SetLegend.
            statusBar.Text = "\"" + Path.GetFileName(filename) + "\" loaded.";

            // fileLoaded is always true when this method runs.
            transferBg.Reset(fileLoaded);
            transferArrows.Reset(fileLoaded);
            transferStreamlines.Reset(fileLoaded);

            ResetGui(true);
            ActivateInteractionGui(true);

            // The renderer takes the flow's textures and header before any handler below sends
            // settings to it.
            renderer.DataTexture16 = flowdata.DataTexture16;
            renderer.DataTexture32F = flowdata.DataTexture32F;
            renderer.StreamvectorTexture = flowdata.StreamvectorTexture;
            renderer.ResampledStreamvectors = flowdata.ResampledStreamvectors;
            renderer.GridHeaderData = flowdata.GridHeaderData;

            // Aspect ratio of the resampled grid; for example, a resampled size of 200 x 100 gives
            // 2.
            renderer.Ratio2D = flowdata.GridHeaderData.resampledSize.X /
                               flowdata.GridHeaderData.resampledSize.Y;

            // Guide Layer
            checkBoxStreamlinesLayer.Checked = false;
            // Each control is set to its default and its handler is called directly. Setting the
            // same value raises no change event, and a track-bar Scroll or MouseUp is never raised
            // by code, yet the renderer must receive every default. MouseClick with a null
            // argument selects the layer panel without toggling it.
            checkBoxStreamlinesLayer_MouseClick(null, null);
            checkBoxStreamlinesLayer_CheckedChanged(null, null);

            comboBoxIntegrationMethod.SelectedIndex = 0;
            comboBoxIntegrationMethod_SelectedIndexChanged(null, null);

            radioButtonAutomaticSeeding.Checked = true;
            radioButtonAutomaticSeeding_CheckedChanged(null, null);

            comboBoxStreamlineColorAcc.SelectedIndex = 0;
            comboBoxStreamlineColorAcc_SelectedIndexChanged(null, null);

            trackBarDSep.Value = 500;
            trackBarDSep_MouseUp(null, null);
            trackBarDSep_Scroll(null, null);
            trackBarDTest.Value = 50;
            trackBarDTest_MouseUp(null, null);
            trackBarDTest_Scroll(null, null);
            trackBarDT.Value = 15000;
            trackBarDT_MouseUp(null, null);
            trackBarDT_Scroll(null, null);

            // Checking tapering unchecks glyph mapping through its handler; glyph mapping is then
            // set to false again below.
            checkBoxTapering.Checked = true;
            checkBoxTapering_CheckedChanged(null, null);
            checkBoxEmboss.Checked = false;
            checkBoxEmboss_CheckedChanged(null, null);

            trackBarStreamlineWidth.Value = 200;
            trackBarStreamlineWidth_MouseUp(null, null);
            trackBarStreamlineWidth_Scroll(null, null);

            checkBoxShowSeedpontLookup.Checked = false;
            checkBoxShowSeedpontLookup_CheckedChanged(null, null);

            comboBoxTextureGenerationMode.SelectedIndex = 0;
            comboBoxTextureGenerationMode_SelectedIndexChanged(null, null);

            trackBarTextureWidth.Value = 200;
            trackBarTextureWidth_MouseUp(null, null);
            trackBarTextureWidth_Scroll(null, null);

            checkBoxGlyphMapping.Checked = false;
            checkBoxGlyphMapping_CheckedChanged(null, null);

            trackBarGlyphSize.Value = 15;
            trackBarGlyphSize_MouseUp(null, null);
            trackBarGlyphSize_Scroll(null, null);

            checkBoxRenderSingularities.Checked = true;
            checkBoxRenderSingularities_CheckedChanged(null, null);

            trackBarSingularityThreshold.Value = 50;
            trackBarSingularityThreshold_MouseUp(null, null);
            trackBarSingularityThreshold_Scroll(null, null);

            // Arrow Layer
            checkBoxArrowsLayer.Checked = false;
            // The layers are selected in the order streamlines, arrows, LIC, background. The
            // background is selected last, so its panel and legend stay visible after a load.
            checkBoxArrowsLayer_MouseClick(null, null);
            checkBoxArrowsLayer_CheckedChanged(null, null);

            trackBarArrowsDistance.Value = 100;
            trackBarArrowsDistance_Scroll(null, null);
            trackBarArrowsSize.Value = 100;
            trackBarArrowsSize_Scroll(null, null);
            comboBoxArrowsColorAcc.SelectedIndex = 0;
            comboBoxArrowsColorAcc_SelectedIndexChanged(null, null);
            comboBoxArrowsSizeAcc.SelectedIndex = 0;
            comboBoxArrowsSizeAcc_SelectedIndexChanged(null, null);

            // LIC Layer
            checkBoxLicLayer.Checked = false;
            checkBoxLicLayer_MouseClick(null, null);
            checkBoxLicLayer_CheckedChanged(null, null);

            trackBarStepSize.Value = 5000;
            trackBarStepSize_Scroll(null, null);
            trackBarStepCount.Value = 125;
            trackBarStepCount_Scroll(null, null);
            trackBarLicPosition.Value = 50;
            trackBarLicPosition_Scroll(null, null);
            trackBarLicOpacity.Value = 50;
            trackBarLicOpacity_Scroll(null, null);

            // Base Layer
            checkBoxBgLayer.Checked = true;
            checkBoxBgLayer_MouseClick(null, null);
            checkBoxBgLayer_CheckedChanged(null, null);

            comboBoxBgColor.SelectedIndex = 0;
            comboBoxBgColor_SelectedIndexChanged(null, null);

            // After all settings have been pushed, the renderer is reset and draws the first
            // frame.
            renderer.Reset();
            renderer.Render();
        }

        #endregion

        #region Event Handler

        private void backgroundWorkerLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // e.Argument is the two-path array passed to RunWorkerAsync. The result is null when
            // LoadFile cancelled.
            e.Result = LoadFile((string[])e.Argument, worker, e);
        }

        private void backgroundWorkerLoad_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised on the UI thread; LoadFile reports values from 0 to 99.
            progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Raised on the UI thread. A cancelled load drops the partly filled samples, while keeping
        /// any previous flow's settings enabled through fileLoaded. A successful one hands the
        /// result to InitNewFlowvis.
        /// </summary>
        private void backgroundWorkerLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //Cleans up after all: finally
            GC.Collect();

            if (e.Cancelled)
            {
                statusBar.Text = "Please open a flow.";

                ActivateInteractionGui(fileLoaded);
                ResetGui(true);
                dataSamples = null;
            }
            else if (e.Error != null)
            {
                // LoadFile catches its own exceptions and cancels, so this branch only sees
                // exceptions raised outside it in DoWork.
                ShowErrorMsg(e.Error);
            }
            else
            {
                if (!fileLoaded)
                {
                    backgroundWorkerLoad.CancelAsync();
                    statusBar.Text = "Please open a flow.";

                    ActivateInteractionGui(fileLoaded);
                    ResetGui(true);
                }
                else
                {
                    flowdata = (Flowdata)e.Result;
                    InitNewFlowvis(flowdata);
                }
            }
        }

        /// <summary>
        /// Asks for the grid file and then the data file, in the order LoadFile reads them.
        /// Cancelling either dialog starts nothing and leaves the GUI unchanged.
        /// </summary>
        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            // GRI-File loading dialog
            openFileDialog.FileName = "*.gri";
            openFileDialog.Title = "At First, please open the Grid-file of the flow.";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string[] filenames = new string[2];
                filenames[0] = openFileDialog.FileName;

                // DAT-File loading dialog
                openFileDialog.FileName = "*.dat";
                openFileDialog.Title = "Now, please open the Data-file of the flow.";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filenames[1] = openFileDialog.FileName;

                    ResetGui(false);
                    statusBar.Text = "Loading ...";

                    backgroundWorkerLoad.RunWorkerAsync(filenames);
                }
            }
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending; LoadFile notices it at its next sample, and
        /// the GUI is restored in RunWorkerCompleted.
        /// </summary>
        private void buttonCancelLoading_Click(object sender, EventArgs e)
        {
            // cancel loading process
            backgroundWorkerLoad.CancelAsync();
            buttonCancelLoading.Visible = false;
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // quit application
            Application.Exit();
        }

        #region GUI Events

        private void panelRenderer_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void panelRenderer_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The four layer handlers copy the check state into the renderer and redraw at once. The
        /// designer sets AutoCheck off, so the state changes only through the MouseClick handlers
        /// or code.
        /// </summary>
        private void checkBoxBgLayer_CheckedChanged(object sender, EventArgs e)
        {
            renderer.RenderBackground = checkBoxBgLayer.Checked;
            renderer.Render();
        }

        private void checkBoxLicLayer_CheckedChanged(object sender, EventArgs e)
        {
            renderer.RenderLic = checkBoxLicLayer.Checked;
            renderer.Render();
        }

        private void checkBoxArrowsLayer_CheckedChanged(object sender, EventArgs e)
        {
            renderer.RenderArrows = checkBoxArrowsLayer.Checked;
            renderer.Render();
        }

        private void checkBoxStreamlinesLayer_CheckedChanged(object sender, EventArgs e)
        {
            renderer.RenderStreamlines = checkBoxStreamlinesLayer.Checked;
            renderer.Render();
        }

        /// <summary>
        /// A click on a layer row selects it for editing: its settings panel and legend are shown,
        /// the others are hidden, and the row is highlighted. Only a click within 20 pixels of the
        /// left edge, where the box is, also toggles the layer. A null argument, as passed by
        /// InitNewFlowvis, never toggles.
        /// </summary>
        private void checkBoxBgLayer_MouseClick(object sender, MouseEventArgs e)
        {
            panelBgSettings.Visible = true;
            panelLicSettings.Visible = false;
            panelArrowsSettings.Visible = false;
            panelStreamlineSettings.Visible = false;

            transferBg.Visible = true;
            transferArrows.Visible = false;
            transferStreamlines.Visible = false;

            checkBoxBgLayer.BackColor = Color.SteelBlue;
            checkBoxBgLayer.ForeColor = Color.White;
            checkBoxLicLayer.BackColor = Color.White;
            checkBoxLicLayer.ForeColor = Color.Black;
            checkBoxArrowsLayer.BackColor = Color.White;
            checkBoxArrowsLayer.ForeColor = Color.Black;
            checkBoxStreamlinesLayer.BackColor = Color.White;
            checkBoxStreamlinesLayer.ForeColor = Color.Black;

            if (e != null && e.X < 20)
            {
                checkBoxBgLayer.Checked = !checkBoxBgLayer.Checked;
                checkBoxBgLayer_CheckedChanged(null, null);
            }
        }

        private void checkBoxLicLayer_MouseClick(object sender, MouseEventArgs e)
        {
            panelBgSettings.Visible = false;
            panelLicSettings.Visible = true;
            panelArrowsSettings.Visible = false;
            panelStreamlineSettings.Visible = false;

            // The LIC layer has no legend, so all three transfer controls are hidden.
            transferBg.Visible = false;
            transferArrows.Visible = false;
            transferStreamlines.Visible = false;

            checkBoxBgLayer.BackColor = Color.White;
            checkBoxBgLayer.ForeColor = Color.Black;
            checkBoxLicLayer.BackColor = Color.SteelBlue;
            checkBoxLicLayer.ForeColor = Color.White;
            checkBoxArrowsLayer.BackColor = Color.White;
            checkBoxArrowsLayer.ForeColor = Color.Black;
            checkBoxStreamlinesLayer.BackColor = Color.White;
            checkBoxStreamlinesLayer.ForeColor = Color.Black;

            if (e != null && e.X < 20)
            {
                checkBoxLicLayer.Checked = !checkBoxLicLayer.Checked;
                checkBoxLicLayer_CheckedChanged(null, null);
            }
        }

        private void checkBoxArrowsLayer_MouseClick(object sender, MouseEventArgs e)
        {
            panelBgSettings.Visible = false;
            panelLicSettings.Visible = false;
            panelArrowsSettings.Visible = true;
            panelStreamlineSettings.Visible = false;

            transferBg.Visible = false;
            transferArrows.Visible = true;
            transferStreamlines.Visible = false;

            checkBoxBgLayer.BackColor = Color.White;
            checkBoxBgLayer.ForeColor = Color.Black;
            checkBoxLicLayer.BackColor = Color.White;
            checkBoxLicLayer.ForeColor = Color.Black;
            checkBoxArrowsLayer.BackColor = Color.SteelBlue;
            checkBoxArrowsLayer.ForeColor = Color.White;
            checkBoxStreamlinesLayer.BackColor = Color.White;
            checkBoxStreamlinesLayer.ForeColor = Color.Black;

            if (e != null && e.X < 20)
            {
                checkBoxArrowsLayer.Checked = !checkBoxArrowsLayer.Checked;
                checkBoxArrowsLayer_CheckedChanged(null, null);
            }
        }

        private void checkBoxStreamlinesLayer_MouseClick(object sender, MouseEventArgs e)
        {
            panelBgSettings.Visible = false;
            panelLicSettings.Visible = false;
            panelArrowsSettings.Visible = false;
            panelStreamlineSettings.Visible = true;

            transferBg.Visible = false;
            transferArrows.Visible = false;
            transferStreamlines.Visible = true;

            checkBoxBgLayer.BackColor = Color.White;
            checkBoxBgLayer.ForeColor = Color.Black;
            checkBoxLicLayer.BackColor = Color.White;
            checkBoxLicLayer.ForeColor = Color.Black;
            checkBoxArrowsLayer.BackColor = Color.White;
            checkBoxArrowsLayer.ForeColor = Color.Black;
            checkBoxStreamlinesLayer.BackColor = Color.SteelBlue;
            checkBoxStreamlinesLayer.ForeColor = Color.White;

            if (e != null && e.X < 20)
            {
                checkBoxStreamlinesLayer.Checked = !checkBoxStreamlinesLayer.Checked;
                checkBoxStreamlinesLayer_CheckedChanged(null, null);
            }
        }

        /// <summary>
        /// The background list has no "Fixed" entry, so SelectedIndex 0 to 2 is Velocity to
        /// Vorticity unchanged.
        /// </summary>
        private void comboBoxBgColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetLegend((string)comboBoxBgColor.SelectedItem, transferBg);

            renderer.BackgroundType = comboBoxBgColor.SelectedIndex;
            renderer.Render();
        }

        /// <summary>
        /// The renderer gets the raw value, and the tooltip shows it as a reciprocal; for example,
        /// 5000 shows "1/5000". The four LIC handlers do not redraw; the change shows at the next
        /// Render.
        /// </summary>
        private void trackBarStepSize_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarStepSize, "1/" + trackBarStepSize.Value);
            renderer.LicStepSize = trackBarStepSize.Value;
        }

        private void trackBarStepCount_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarStepCount, "" + trackBarStepCount.Value);
            renderer.LicStepCount = trackBarStepCount.Value;
        }

        private void trackBarLicPosition_Scroll(object sender, EventArgs e)
        {
            // The track bar's 0 to 100 is centred, giving -50 to 50; the default 50 gives 0.
            toolTipInstant.SetToolTip(trackBarLicPosition, "" + (trackBarLicPosition.Value - 50));
            renderer.LicPosition = trackBarLicPosition.Value - 50;
        }

        private void trackBarLicOpacity_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarLicOpacity, trackBarLicOpacity.Value + "%");
            // A percentage scaled to 0 to 1; for example, 50 gives 0.5.
            renderer.LicOpacity = (float)trackBarLicOpacity.Value / 100f;
        }

        private void trackBarArrowsDistance_Scroll(object sender, EventArgs e)
        {
            // Track range 20 to 500 becomes 0.02 to 0.5; the default 100 gives 0.1.
            renderer.ArrowDist = (float)trackBarArrowsDistance.Value / 1000f;
            renderer.Render();
        }

        private void trackBarArrowsSize_Scroll(object sender, EventArgs e)
        {
            // Track range 1 to 200 becomes 0.01 to 2; the default 100 gives 1.
            renderer.ArrowSize = (float)trackBarArrowsSize.Value / 100f;
            renderer.Render();
        }

        private void comboBoxArrowsColorAcc_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetLegend((string)comboBoxArrowsColorAcc.SelectedItem, transferArrows);

            // "Fixed" (index 0) switches the legend to one constant colour and sends that colour
            // to the renderer. The index minus 1 then selects Constant, Velocity, Pressure or
            // Vorticity; for example, "Vorticity" (3) gives 2.
            transferArrows.ConstantColorMode = comboBoxArrowsColorAcc.SelectedIndex == 0;
            transferArrows.Refresh();

            if (comboBoxArrowsColorAcc.SelectedIndex == 0)
            {
                renderer.ArrowFixedColor = transferArrows.Color;
            }

            renderer.ArrowColorAccordingTo = (short)(comboBoxArrowsColorAcc.SelectedIndex - 1);
            renderer.Render();
        }

        private void comboBoxArrowsSizeAcc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same index - 1 mapping as the colour list, with no legend involved.
            renderer.ArrowSizeAccordingTo = (short)(comboBoxArrowsSizeAcc.SelectedIndex - 1);
            renderer.Render();
        }

        private void comboBoxIntegrationMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets only the method, without redrawing.
            renderer.IntegrationMethod = comboBoxIntegrationMethod.SelectedIndex;
        }

        /// <summary>
        /// Automatic seeding disables the clear button and allows showing the seedpoint search;
        /// manual seeding does the opposite. Neither handler reads its button's Checked state.
        /// </summary>
        private void radioButtonAutomaticSeeding_CheckedChanged(object sender, EventArgs e)
        {
            renderer.ManualSeeding = false;
            buttonClearStreamlines.Enabled = false;
            checkBoxShowSeedpontLookup.Enabled = true;
        }

        private void radioButtonManualSeeding_CheckedChanged(object sender, EventArgs e)
        {
            renderer.ManualSeeding = true;
            buttonClearStreamlines.Enabled = true;
            checkBoxShowSeedpontLookup.Enabled = false;
        }

        private void buttonClearStreamlines_Click(object sender, EventArgs e)
        {
            renderer.ClearStreamlines(true);
            renderer.Render();
        }

        /// <summary>
        /// Same scheme as the arrow colours: "Fixed" uses transferStreamlines' constant colour, and
        /// other entries map to attribute codes by index - 1.
        /// </summary>
        private void comboBoxStreamlineColorAcc_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetLegend((string)comboBoxStreamlineColorAcc.SelectedItem, transferStreamlines);

            transferStreamlines.ConstantColorMode = comboBoxStreamlineColorAcc.SelectedIndex == 0;
            transferStreamlines.Refresh();

            if (comboBoxStreamlineColorAcc.SelectedIndex == 0)
            {
                renderer.StreamlineFixedColor = transferStreamlines.Color;
            }

            renderer.StreamlineColorAccordingTo = (short)(comboBoxStreamlineColorAcc.SelectedIndex - 1);
            renderer.Render();
        }

        /// <summary>
        /// For the streamline sliders, Scroll only updates the tooltip; the renderer receives the
        /// value in the MouseUp handler once the drag ends. dSep is value / 10000, so 10 to 1000
        /// gives 0.001 to 0.1 and the default 500 gives 0.05.
        /// </summary>
        private void trackBarDSep_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarDSep, "" + (trackBarDSep.Value / 10000f));
        }

        private void trackBarDSep_MouseUp(object sender, MouseEventArgs e)
        {
            renderer.DSep = trackBarDSep.Value / 10000f;
        }

        private void trackBarDTest_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarDTest, (float)trackBarDTest.Value + "% of dSep");
        }

        private void trackBarDTest_MouseUp(object sender, MouseEventArgs e)
        {
            // dTest is a fraction of dSep, as the tooltip says; for example, 50 gives 0.5.
            renderer.DTest = (float)trackBarDTest.Value / 100f;
        }

        private void trackBarDT_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarDT, "" + (trackBarDT.Value / 15000f));
        }

        private void trackBarDT_MouseUp(object sender, MouseEventArgs e)
        {
            // dT is value / 15000, so the default 15000 gives 1 and the maximum 30000 gives 2.
            renderer.DT = trackBarDT.Value / 15000f;
        }

        /// <summary>
        /// Tapering and glyph mapping exclude each other: checking one clears the other and runs
        /// its handler. The width slider is enabled only while tapering is on.
        /// </summary>
        private void checkBoxTapering_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTapering.Checked)
            {
                checkBoxGlyphMapping.Checked = false;
                checkBoxGlyphMapping_CheckedChanged(null, null);
            }

            renderer.DoStreamlineTapering = checkBoxTapering.Checked;

            labelStreamlineWidth.Enabled = trackBarStreamlineWidth.Enabled = checkBoxTapering.Checked;
            // Emboss stays available while tapering or glyph mapping is checked.
            checkBoxEmboss.Enabled = checkBoxTapering.Checked || checkBoxGlyphMapping.Checked;
        }

        private void checkBoxEmboss_CheckedChanged(object sender, EventArgs e)
        {
            renderer.DoStreamlineEmboss = checkBoxEmboss.Checked;
        }

        private void trackBarStreamlineWidth_Scroll(object sender, EventArgs e)
        {
            // The designer sets this track bar right-to-left. The tooltip shows the reciprocal of
            // the raw value (200 shows 0.005), while the renderer gets the raw value.
            toolTipInstant.SetToolTip(trackBarStreamlineWidth, "" + (1f / trackBarStreamlineWidth.Value));
        }

        private void trackBarStreamlineWidth_MouseUp(object sender, MouseEventArgs e)
        {
            renderer.StreamlineWidth = trackBarStreamlineWidth.Value;
        }

        private void comboBoxTextureGenerationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "None", "Smooth", "Discontinuous" become -1, 0, 1, matching NoTexture, SmoothTexture
            // and DiscontinuousTexture. The size slider is used only by the two texture modes.
            renderer.TextureGenerationMode = comboBoxTextureGenerationMode.SelectedIndex - 1;
            labelTextureSize.Enabled = trackBarTextureWidth.Enabled = comboBoxTextureGenerationMode.SelectedIndex > 0;
        }

        private void trackBarTextureWidth_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarTextureWidth, "" + (float)trackBarTextureWidth.Value);
        }

        private void trackBarTextureWidth_MouseUp(object sender, MouseEventArgs e)
        {
            renderer.TextureWidth = trackBarTextureWidth.Value;
        }

        /// <summary>
        /// Mirrors the tapering handler. After the other box has been cleared, emboss is enabled
        /// while either box is still checked.
        /// </summary>
        private void checkBoxGlyphMapping_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxGlyphMapping.Checked)
            {
                checkBoxTapering.Checked = false;
                checkBoxTapering_CheckedChanged(null, null);
            }

            renderer.DoGlyphMapping = checkBoxGlyphMapping.Checked;
            labelGlyphSize.Enabled = trackBarGlyphSize.Enabled = checkBoxGlyphMapping.Checked;
            checkBoxEmboss.Enabled = checkBoxTapering.Checked || checkBoxGlyphMapping.Checked;
        }

        private void trackBarGlyphSize_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarGlyphSize, "" + trackBarGlyphSize.Value);
        }

        private void trackBarGlyphSize_MouseUp(object sender, MouseEventArgs e)
        {
            renderer.GlyphSize = trackBarGlyphSize.Value;
        }

        private void checkBoxRenderSingularities_CheckedChanged(object sender, EventArgs e)
        {
            // The threshold controls are enabled only while singularities are shown, and the
            // change is drawn at once.
            renderer.RenderSingularities = checkBoxRenderSingularities.Checked;
            labelSingularityThreshold.Enabled = checkBoxRenderSingularities.Checked;
            trackBarSingularityThreshold.Enabled = checkBoxRenderSingularities.Checked;
            renderer.Render();
        }

        private void trackBarSingularityThreshold_Scroll(object sender, EventArgs e)
        {
            toolTipInstant.SetToolTip(trackBarSingularityThreshold, "" + (trackBarSingularityThreshold.Value / 50000f));
        }

        private void trackBarSingularityThreshold_MouseUp(object sender, MouseEventArgs e)
        {
            // The value is divided by 50000, so 1 to 200 gives 0.00002 to 0.004 and the default 50
            // gives 0.001.
            renderer.SingularityThreshold = trackBarSingularityThreshold.Value / 50000f;
        }

        private void checkBoxShowSeedpontLookup_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws at once, unlike the other streamline settings.
            renderer.ShowSeedpointLookup = checkBoxShowSeedpontLookup.Checked;
            renderer.Render();
        }

        #endregion

        #region Miscellaneous

        private void Flows_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cleaning up and shutting down
            renderer.CleanUpAndShutdown();
        }

        private void Flows_ResizeBegin(object sender, EventArgs e)
        {
            isResizing = true;
        }

        private void Flows_ResizeEnd(object sender, EventArgs e)
        {
            isResizing = false;

            // Sets the streamlines flag again from the check box before the legends are resized
            // and the frame is redrawn once.
            if (checkBoxStreamlinesLayer.Checked)
                renderer.RenderStreamlines = true;

            transferBg.UpdateSize();
            transferArrows.UpdateSize();
            transferStreamlines.UpdateSize();
            renderer.Render();
        }

        private void Flows_Activated(object sender, EventArgs e)
        {
            // Mono raises no Resize when a minimized window is restored, only Activated, so the
            // anchors are checked here too.
            OnResize(e);
            renderer.Render();
        }

        private void Flows_SizeChanged(object sender, EventArgs e)
        {
            // Rendering is skipped while the window edge is dragged. Flows_ResizeEnd renders once
            // the drag has finished. Mono's auto-scaling resizes the form inside
            // InitializeComponent, before the renderer exists.
            if (!isResizing && renderer != null)
                renderer.Render();

            // The legends are resized on every size change, even while dragging, when rendering is
            // skipped.
            transferBg.UpdateSize();
            transferArrows.UpdateSize();
            transferStreamlines.UpdateSize();
        }

        #endregion

        #endregion
    }
}
