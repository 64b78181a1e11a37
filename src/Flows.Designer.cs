namespace Flowvis
{
    partial class Flows
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Flows));
            this.buttonOpenFile = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorkerLoad = new System.ComponentModel.BackgroundWorker();
            this.buttonCancelLoading = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.panelLayers = new System.Windows.Forms.Panel();
            this.checkBoxLicLayer = new System.Windows.Forms.CheckBox();
            this.checkBoxStreamlinesLayer = new System.Windows.Forms.CheckBox();
            this.checkBoxBgLayer = new System.Windows.Forms.CheckBox();
            this.checkBoxArrowsLayer = new System.Windows.Forms.CheckBox();
            this.panelArrowsSettings = new System.Windows.Forms.Panel();
            this.labelArrowsSize = new System.Windows.Forms.Label();
            this.trackBarArrowsSize = new System.Windows.Forms.TrackBar();
            this.labelArrowsDistance = new System.Windows.Forms.Label();
            this.labelArrowsSizeAcc = new System.Windows.Forms.Label();
            this.trackBarArrowsDistance = new System.Windows.Forms.TrackBar();
            this.comboBoxArrowsSizeAcc = new System.Windows.Forms.ComboBox();
            this.comboBoxArrowsColorAcc = new System.Windows.Forms.ComboBox();
            this.labelArrowsColorAcc = new System.Windows.Forms.Label();
            this.labelLayers = new System.Windows.Forms.Label();
            this.panelStreamlineSettings = new System.Windows.Forms.Panel();
            this.comboBoxStreamlineColorAcc = new System.Windows.Forms.ComboBox();
            this.labelStreamlinesColoredAcc = new System.Windows.Forms.Label();
            this.labelGlyphSize = new System.Windows.Forms.Label();
            this.trackBarGlyphSize = new System.Windows.Forms.TrackBar();
            this.checkBoxEmboss = new System.Windows.Forms.CheckBox();
            this.checkBoxTapering = new System.Windows.Forms.CheckBox();
            this.checkBoxGlyphMapping = new System.Windows.Forms.CheckBox();
            this.trackBarStreamlineWidth = new System.Windows.Forms.TrackBar();
            this.labelStreamlineWidth = new System.Windows.Forms.Label();
            this.trackBarTextureWidth = new System.Windows.Forms.TrackBar();
            this.labelTextureSize = new System.Windows.Forms.Label();
            this.labelTextureGenerationMode = new System.Windows.Forms.Label();
            this.comboBoxTextureGenerationMode = new System.Windows.Forms.ComboBox();
            this.checkBoxShowSeedpontLookup = new System.Windows.Forms.CheckBox();
            this.labelCurrentlyAnalyzingNo = new System.Windows.Forms.Label();
            this.labelStreamlineStatus = new System.Windows.Forms.Label();
            this.progressBarStreamlines = new System.Windows.Forms.ProgressBar();
            this.comboBoxIntegrationMethod = new System.Windows.Forms.ComboBox();
            this.checkBoxRenderSingularities = new System.Windows.Forms.CheckBox();
            this.labelSingularityThreshold = new System.Windows.Forms.Label();
            this.trackBarSingularityThreshold = new System.Windows.Forms.TrackBar();
            this.labelDT = new System.Windows.Forms.Label();
            this.trackBarDT = new System.Windows.Forms.TrackBar();
            this.labelDTest = new System.Windows.Forms.Label();
            this.trackBarDTest = new System.Windows.Forms.TrackBar();
            this.buttonClearStreamlines = new System.Windows.Forms.Button();
            this.radioButtonManualSeeding = new System.Windows.Forms.RadioButton();
            this.radioButtonAutomaticSeeding = new System.Windows.Forms.RadioButton();
            this.labelDSep = new System.Windows.Forms.Label();
            this.trackBarDSep = new System.Windows.Forms.TrackBar();
            this.panelBgSettings = new System.Windows.Forms.Panel();
            this.comboBoxBgColor = new System.Windows.Forms.ComboBox();
            this.labelBgColor = new System.Windows.Forms.Label();
            this.panelRenderer = new System.Windows.Forms.Panel();
            this.toolTipInstant = new System.Windows.Forms.ToolTip(this.components);
            this.gp15 = new System.Windows.Forms.Panel();
            this.gp16 = new System.Windows.Forms.Panel();
            this.gp12 = new System.Windows.Forms.Panel();
            this.gp13 = new System.Windows.Forms.Panel();
            this.gp14 = new System.Windows.Forms.Panel();
            this.gp9 = new System.Windows.Forms.Panel();
            this.gp10 = new System.Windows.Forms.Panel();
            this.gp11 = new System.Windows.Forms.Panel();
            this.gp8 = new System.Windows.Forms.Panel();
            this.gp7 = new System.Windows.Forms.Panel();
            this.gp6 = new System.Windows.Forms.Panel();
            this.gp5 = new System.Windows.Forms.Panel();
            this.gp4 = new System.Windows.Forms.Panel();
            this.gp3 = new System.Windows.Forms.Panel();
            this.gp2 = new System.Windows.Forms.Panel();
            this.gp1 = new System.Windows.Forms.Panel();
            this.panelVisualizationSettings = new System.Windows.Forms.Panel();
            this.panelLicSettings = new System.Windows.Forms.Panel();
            this.trackBarLicPosition = new System.Windows.Forms.TrackBar();
            this.labelLicPosition = new System.Windows.Forms.Label();
            this.trackBarLicOpacity = new System.Windows.Forms.TrackBar();
            this.labelLicOpacity = new System.Windows.Forms.Label();
            this.trackBarStepCount = new System.Windows.Forms.TrackBar();
            this.trackBarStepSize = new System.Windows.Forms.TrackBar();
            this.labelStepCount = new System.Windows.Forms.Label();
            this.labelStepSize = new System.Windows.Forms.Label();
            this.transferBg = new Transfer();
            this.transferStreamlines = new Transfer();
            this.transferArrows = new Transfer();
            this.statusStrip.SuspendLayout();
            this.panelLayers.SuspendLayout();
            this.panelArrowsSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarArrowsSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarArrowsDistance)).BeginInit();
            this.panelStreamlineSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGlyphSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStreamlineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTextureWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSingularityThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDSep)).BeginInit();
            this.panelBgSettings.SuspendLayout();
            this.panelVisualizationSettings.SuspendLayout();
            this.panelLicSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarLicPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarLicOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStepCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStepSize)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOpenFile
            // 
            this.buttonOpenFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOpenFile.Location = new System.Drawing.Point(16, 17);
            this.buttonOpenFile.Name = "buttonOpenFile";
            this.buttonOpenFile.Size = new System.Drawing.Size(149, 39);
            this.buttonOpenFile.TabIndex = 0;
            this.buttonOpenFile.Text = "Open flow";
            this.buttonOpenFile.UseVisualStyleBackColor = true;
            this.buttonOpenFile.Click += new System.EventHandler(this.buttonOpenFile_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.buttonExit.Location = new System.Drawing.Point(171, 17);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(53, 39);
            this.buttonExit.TabIndex = 1;
            this.buttonExit.Text = "Quit";
            this.toolTipInstant.SetToolTip(this.buttonExit, "Quit Flows");
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "*.dat";
            // 
            // backgroundWorkerLoad
            // 
            this.backgroundWorkerLoad.WorkerReportsProgress = true;
            this.backgroundWorkerLoad.WorkerSupportsCancellation = true;
            // 
            // buttonCancelLoading
            // 
            this.buttonCancelLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancelLoading.Location = new System.Drawing.Point(171, 17);
            this.buttonCancelLoading.Name = "buttonCancelLoading";
            this.buttonCancelLoading.Size = new System.Drawing.Size(53, 39);
            this.buttonCancelLoading.TabIndex = 4;
            this.buttonCancelLoading.Text = "Cancel loading";
            this.buttonCancelLoading.UseVisualStyleBackColor = true;
            this.buttonCancelLoading.Visible = false;
            this.buttonCancelLoading.Click += new System.EventHandler(this.buttonCancelLoading_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.Color.FromArgb(234, 238, 244);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.statusBar,
                this.progressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 762);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip.Size = new System.Drawing.Size(1108, 22);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusBar
            // 
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1093, 17);
            this.statusBar.Spring = true;
            this.statusBar.Text = "Please open a flow.";
            this.statusBar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(130, 16);
            this.progressBar.Visible = false;
            // 
            // panelLayers
            // 
            this.panelLayers.BackColor = System.Drawing.Color.White;
            this.panelLayers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLayers.Controls.Add(this.checkBoxLicLayer);
            this.panelLayers.Controls.Add(this.checkBoxStreamlinesLayer);
            this.panelLayers.Controls.Add(this.checkBoxBgLayer);
            this.panelLayers.Controls.Add(this.checkBoxArrowsLayer);
            this.panelLayers.Location = new System.Drawing.Point(15, 26);
            this.panelLayers.Name = "panelLayers";
            this.panelLayers.Size = new System.Drawing.Size(161, 78);
            this.panelLayers.TabIndex = 38;
            // 
            // checkBoxLicLayer
            // 
            this.checkBoxLicLayer.AutoCheck = false;
            this.checkBoxLicLayer.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxLicLayer.Location = new System.Drawing.Point(0, 19);
            this.checkBoxLicLayer.Name = "checkBoxLicLayer";
            this.checkBoxLicLayer.Padding = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.checkBoxLicLayer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxLicLayer.Size = new System.Drawing.Size(160, 20);
            this.checkBoxLicLayer.TabIndex = 39;
            this.checkBoxLicLayer.Text = "LIC";
            this.checkBoxLicLayer.UseVisualStyleBackColor = false;
            this.checkBoxLicLayer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxLicLayer_MouseClick);
            this.checkBoxLicLayer.CheckedChanged += new System.EventHandler(this.checkBoxLicLayer_CheckedChanged);
            // 
            // checkBoxStreamlinesLayer
            // 
            this.checkBoxStreamlinesLayer.AutoCheck = false;
            this.checkBoxStreamlinesLayer.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxStreamlinesLayer.Location = new System.Drawing.Point(0, 57);
            this.checkBoxStreamlinesLayer.Name = "checkBoxStreamlinesLayer";
            this.checkBoxStreamlinesLayer.Padding = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.checkBoxStreamlinesLayer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxStreamlinesLayer.Size = new System.Drawing.Size(160, 20);
            this.checkBoxStreamlinesLayer.TabIndex = 38;
            this.checkBoxStreamlinesLayer.Text = "Streamlines";
            this.checkBoxStreamlinesLayer.UseVisualStyleBackColor = false;
            this.checkBoxStreamlinesLayer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxStreamlinesLayer_MouseClick);
            this.checkBoxStreamlinesLayer.CheckedChanged += new System.EventHandler(this.checkBoxStreamlinesLayer_CheckedChanged);
            // 
            // checkBoxBgLayer
            // 
            this.checkBoxBgLayer.AutoCheck = false;
            this.checkBoxBgLayer.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxBgLayer.Location = new System.Drawing.Point(0, 0);
            this.checkBoxBgLayer.Name = "checkBoxBgLayer";
            this.checkBoxBgLayer.Padding = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.checkBoxBgLayer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxBgLayer.Size = new System.Drawing.Size(160, 20);
            this.checkBoxBgLayer.TabIndex = 37;
            this.checkBoxBgLayer.Text = "Background";
            this.checkBoxBgLayer.UseVisualStyleBackColor = false;
            this.checkBoxBgLayer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxBgLayer_MouseClick);
            this.checkBoxBgLayer.CheckedChanged += new System.EventHandler(this.checkBoxBgLayer_CheckedChanged);
            // 
            // checkBoxArrowsLayer
            // 
            this.checkBoxArrowsLayer.AutoCheck = false;
            this.checkBoxArrowsLayer.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxArrowsLayer.Location = new System.Drawing.Point(0, 38);
            this.checkBoxArrowsLayer.Name = "checkBoxArrowsLayer";
            this.checkBoxArrowsLayer.Padding = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.checkBoxArrowsLayer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxArrowsLayer.Size = new System.Drawing.Size(160, 20);
            this.checkBoxArrowsLayer.TabIndex = 36;
            this.checkBoxArrowsLayer.Text = "Arrows";
            this.checkBoxArrowsLayer.UseVisualStyleBackColor = false;
            this.checkBoxArrowsLayer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxArrowsLayer_MouseClick);
            this.checkBoxArrowsLayer.CheckedChanged += new System.EventHandler(this.checkBoxArrowsLayer_CheckedChanged);
            // 
            // panelArrowsSettings
            // 
            this.panelArrowsSettings.Controls.Add(this.labelArrowsSize);
            this.panelArrowsSettings.Controls.Add(this.trackBarArrowsSize);
            this.panelArrowsSettings.Controls.Add(this.labelArrowsDistance);
            this.panelArrowsSettings.Controls.Add(this.labelArrowsSizeAcc);
            this.panelArrowsSettings.Controls.Add(this.trackBarArrowsDistance);
            this.panelArrowsSettings.Controls.Add(this.comboBoxArrowsSizeAcc);
            this.panelArrowsSettings.Controls.Add(this.comboBoxArrowsColorAcc);
            this.panelArrowsSettings.Controls.Add(this.labelArrowsColorAcc);
            this.panelArrowsSettings.Location = new System.Drawing.Point(5, 118);
            this.panelArrowsSettings.Name = "panelArrowsSettings";
            this.panelArrowsSettings.Size = new System.Drawing.Size(182, 183);
            this.panelArrowsSettings.TabIndex = 33;
            this.panelArrowsSettings.Visible = false;
            // 
            // labelArrowsSize
            // 
            this.labelArrowsSize.AutoSize = true;
            this.labelArrowsSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArrowsSize.Location = new System.Drawing.Point(9, 43);
            this.labelArrowsSize.Name = "labelArrowsSize";
            this.labelArrowsSize.Size = new System.Drawing.Size(31, 13);
            this.labelArrowsSize.TabIndex = 34;
            this.labelArrowsSize.Text = "Size";
            // 
            // trackBarArrowsSize
            // 
            this.trackBarArrowsSize.AutoSize = false;
            this.trackBarArrowsSize.Location = new System.Drawing.Point(12, 55);
            this.trackBarArrowsSize.Maximum = 200;
            this.trackBarArrowsSize.Minimum = 1;
            this.trackBarArrowsSize.Name = "trackBarArrowsSize";
            this.trackBarArrowsSize.Size = new System.Drawing.Size(158, 20);
            this.trackBarArrowsSize.TabIndex = 33;
            this.trackBarArrowsSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.toolTipInstant.SetToolTip(this.trackBarArrowsSize, "Distance between the arrows");
            this.trackBarArrowsSize.Value = 100;
            this.trackBarArrowsSize.Scroll += new System.EventHandler(this.trackBarArrowsSize_Scroll);
            // 
            // labelArrowsDistance
            // 
            this.labelArrowsDistance.AutoSize = true;
            this.labelArrowsDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArrowsDistance.Location = new System.Drawing.Point(9, 5);
            this.labelArrowsDistance.Name = "labelArrowsDistance";
            this.labelArrowsDistance.Size = new System.Drawing.Size(57, 13);
            this.labelArrowsDistance.TabIndex = 26;
            this.labelArrowsDistance.Text = "Distance";
            // 
            // labelArrowsSizeAcc
            // 
            this.labelArrowsSizeAcc.AutoSize = true;
            this.labelArrowsSizeAcc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArrowsSizeAcc.Location = new System.Drawing.Point(9, 117);
            this.labelArrowsSizeAcc.Name = "labelArrowsSizeAcc";
            this.labelArrowsSizeAcc.Size = new System.Drawing.Size(75, 13);
            this.labelArrowsSizeAcc.TabIndex = 32;
            this.labelArrowsSizeAcc.Text = "Size acc. to";
            // 
            // trackBarArrowsDistance
            // 
            this.trackBarArrowsDistance.AutoSize = false;
            this.trackBarArrowsDistance.Location = new System.Drawing.Point(10, 17);
            this.trackBarArrowsDistance.Maximum = 500;
            this.trackBarArrowsDistance.Minimum = 20;
            this.trackBarArrowsDistance.Name = "trackBarArrowsDistance";
            this.trackBarArrowsDistance.Size = new System.Drawing.Size(160, 20);
            this.trackBarArrowsDistance.TabIndex = 25;
            this.trackBarArrowsDistance.TickStyle = System.Windows.Forms.TickStyle.None;
            this.toolTipInstant.SetToolTip(this.trackBarArrowsDistance, "Distance between the arrows");
            this.trackBarArrowsDistance.Value = 100;
            this.trackBarArrowsDistance.Scroll += new System.EventHandler(this.trackBarArrowsDistance_Scroll);
            // 
            // comboBoxArrowsSizeAcc
            // 
            this.comboBoxArrowsSizeAcc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxArrowsSizeAcc.FormattingEnabled = true;
            this.comboBoxArrowsSizeAcc.Items.AddRange(new object[] {
                "Fixed",
                "Velocity",
                "Pressure",
                "Vorticity"});
            this.comboBoxArrowsSizeAcc.Location = new System.Drawing.Point(95, 114);
            this.comboBoxArrowsSizeAcc.Name = "comboBoxArrowsSizeAcc";
            this.comboBoxArrowsSizeAcc.Size = new System.Drawing.Size(75, 21);
            this.comboBoxArrowsSizeAcc.TabIndex = 31;
            this.toolTipInstant.SetToolTip(this.comboBoxArrowsSizeAcc, "Define to which attribute the size of the arrows correspond to");
            this.comboBoxArrowsSizeAcc.SelectedIndexChanged += new System.EventHandler(this.comboBoxArrowsSizeAcc_SelectedIndexChanged);
            // 
            // comboBoxArrowsColorAcc
            // 
            this.comboBoxArrowsColorAcc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxArrowsColorAcc.FormattingEnabled = true;
            this.comboBoxArrowsColorAcc.Items.AddRange(new object[] {
                "Fixed",
                "Velocity",
                "Pressure",
                "Vorticity"});
            this.comboBoxArrowsColorAcc.Location = new System.Drawing.Point(95, 84);
            this.comboBoxArrowsColorAcc.Name = "comboBoxArrowsColorAcc";
            this.comboBoxArrowsColorAcc.Size = new System.Drawing.Size(75, 21);
            this.comboBoxArrowsColorAcc.TabIndex = 29;
            this.toolTipInstant.SetToolTip(this.comboBoxArrowsColorAcc, "Define to which attribute the color of the arrows correspond to");
            this.comboBoxArrowsColorAcc.SelectedIndexChanged += new System.EventHandler(this.comboBoxArrowsColorAcc_SelectedIndexChanged);
            // 
            // labelArrowsColorAcc
            // 
            this.labelArrowsColorAcc.AutoSize = true;
            this.labelArrowsColorAcc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArrowsColorAcc.Location = new System.Drawing.Point(9, 87);
            this.labelArrowsColorAcc.Name = "labelArrowsColorAcc";
            this.labelArrowsColorAcc.Size = new System.Drawing.Size(80, 13);
            this.labelArrowsColorAcc.TabIndex = 30;
            this.labelArrowsColorAcc.Text = "Color acc. to";
            // 
            // labelLayers
            // 
            this.labelLayers.AutoSize = true;
            this.labelLayers.Location = new System.Drawing.Point(12, 7);
            this.labelLayers.Name = "labelLayers";
            this.labelLayers.Size = new System.Drawing.Size(38, 13);
            this.labelLayers.TabIndex = 28;
            this.labelLayers.Text = "Layers";
            // 
            // panelStreamlineSettings
            // 
            this.panelStreamlineSettings.Controls.Add(this.comboBoxStreamlineColorAcc);
            this.panelStreamlineSettings.Controls.Add(this.labelStreamlinesColoredAcc);
            this.panelStreamlineSettings.Controls.Add(this.labelGlyphSize);
            this.panelStreamlineSettings.Controls.Add(this.trackBarGlyphSize);
            this.panelStreamlineSettings.Controls.Add(this.checkBoxEmboss);
            this.panelStreamlineSettings.Controls.Add(this.checkBoxTapering);
            this.panelStreamlineSettings.Controls.Add(this.checkBoxGlyphMapping);
            this.panelStreamlineSettings.Controls.Add(this.trackBarStreamlineWidth);
            this.panelStreamlineSettings.Controls.Add(this.labelStreamlineWidth);
            this.panelStreamlineSettings.Controls.Add(this.trackBarTextureWidth);
            this.panelStreamlineSettings.Controls.Add(this.labelTextureSize);
            this.panelStreamlineSettings.Controls.Add(this.labelTextureGenerationMode);
            this.panelStreamlineSettings.Controls.Add(this.comboBoxTextureGenerationMode);
            this.panelStreamlineSettings.Controls.Add(this.checkBoxShowSeedpontLookup);
            this.panelStreamlineSettings.Controls.Add(this.labelCurrentlyAnalyzingNo);
            this.panelStreamlineSettings.Controls.Add(this.labelStreamlineStatus);
            this.panelStreamlineSettings.Controls.Add(this.progressBarStreamlines);
            this.panelStreamlineSettings.Controls.Add(this.comboBoxIntegrationMethod);
            this.panelStreamlineSettings.Controls.Add(this.checkBoxRenderSingularities);
            this.panelStreamlineSettings.Controls.Add(this.labelSingularityThreshold);
            this.panelStreamlineSettings.Controls.Add(this.trackBarSingularityThreshold);
            this.panelStreamlineSettings.Controls.Add(this.labelDT);
            this.panelStreamlineSettings.Controls.Add(this.trackBarDT);
            this.panelStreamlineSettings.Controls.Add(this.labelDTest);
            this.panelStreamlineSettings.Controls.Add(this.trackBarDTest);
            this.panelStreamlineSettings.Controls.Add(this.buttonClearStreamlines);
            this.panelStreamlineSettings.Controls.Add(this.radioButtonManualSeeding);
            this.panelStreamlineSettings.Controls.Add(this.radioButtonAutomaticSeeding);
            this.panelStreamlineSettings.Controls.Add(this.labelDSep);
            this.panelStreamlineSettings.Controls.Add(this.trackBarDSep);
            this.panelStreamlineSettings.Location = new System.Drawing.Point(5, 118);
            this.panelStreamlineSettings.Name = "panelStreamlineSettings";
            this.panelStreamlineSettings.Size = new System.Drawing.Size(182, 538);
            this.panelStreamlineSettings.TabIndex = 40;
            this.panelStreamlineSettings.Visible = false;
            // 
            // comboBoxStreamlineColorAcc
            // 
            this.comboBoxStreamlineColorAcc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStreamlineColorAcc.FormattingEnabled = true;
            this.comboBoxStreamlineColorAcc.Items.AddRange(new object[] {
                "Fixed",
                "Velocity",
                "Pressure",
                "Vorticity"});
            this.comboBoxStreamlineColorAcc.Location = new System.Drawing.Point(98, 112);
            this.comboBoxStreamlineColorAcc.Name = "comboBoxStreamlineColorAcc";
            this.comboBoxStreamlineColorAcc.Size = new System.Drawing.Size(70, 21);
            this.comboBoxStreamlineColorAcc.TabIndex = 62;
            this.toolTipInstant.SetToolTip(this.comboBoxStreamlineColorAcc, "Define to which attribute the color of the arrows correspond to");
            this.comboBoxStreamlineColorAcc.SelectedIndexChanged += new System.EventHandler(this.comboBoxStreamlineColorAcc_SelectedIndexChanged);
            // 
            // labelStreamlinesColoredAcc
            // 
            this.labelStreamlinesColoredAcc.AutoSize = true;
            this.labelStreamlinesColoredAcc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStreamlinesColoredAcc.Location = new System.Drawing.Point(9, 115);
            this.labelStreamlinesColoredAcc.Name = "labelStreamlinesColoredAcc";
            this.labelStreamlinesColoredAcc.Size = new System.Drawing.Size(80, 13);
            this.labelStreamlinesColoredAcc.TabIndex = 63;
            this.labelStreamlinesColoredAcc.Text = "Color acc. to";
            // 
            // labelGlyphSize
            // 
            this.labelGlyphSize.AutoSize = true;
            this.labelGlyphSize.Location = new System.Drawing.Point(9, 373);
            this.labelGlyphSize.Name = "labelGlyphSize";
            this.labelGlyphSize.Size = new System.Drawing.Size(27, 13);
            this.labelGlyphSize.TabIndex = 61;
            this.labelGlyphSize.Text = "Size";
            // 
            // trackBarGlyphSize
            // 
            this.trackBarGlyphSize.AutoSize = false;
            this.trackBarGlyphSize.Location = new System.Drawing.Point(70, 373);
            this.trackBarGlyphSize.Maximum = 30;
            this.trackBarGlyphSize.Minimum = 1;
            this.trackBarGlyphSize.Name = "trackBarGlyphSize";
            this.trackBarGlyphSize.Size = new System.Drawing.Size(100, 20);
            this.trackBarGlyphSize.TabIndex = 60;
            this.trackBarGlyphSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarGlyphSize.Value = 15;
            this.trackBarGlyphSize.Scroll += new System.EventHandler(this.trackBarGlyphSize_Scroll);
            this.trackBarGlyphSize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarGlyphSize_MouseUp);
            // 
            // checkBoxEmboss
            // 
            this.checkBoxEmboss.AutoSize = true;
            this.checkBoxEmboss.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxEmboss.Location = new System.Drawing.Point(98, 230);
            this.checkBoxEmboss.Name = "checkBoxEmboss";
            this.checkBoxEmboss.Size = new System.Drawing.Size(69, 17);
            this.checkBoxEmboss.TabIndex = 59;
            this.checkBoxEmboss.Text = "Emboss";
            this.checkBoxEmboss.UseVisualStyleBackColor = true;
            this.checkBoxEmboss.CheckedChanged += new System.EventHandler(this.checkBoxEmboss_CheckedChanged);
            // 
            // checkBoxTapering
            // 
            this.checkBoxTapering.AutoSize = true;
            this.checkBoxTapering.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxTapering.Location = new System.Drawing.Point(11, 230);
            this.checkBoxTapering.Name = "checkBoxTapering";
            this.checkBoxTapering.Size = new System.Drawing.Size(76, 17);
            this.checkBoxTapering.TabIndex = 58;
            this.checkBoxTapering.Text = "Tapering";
            this.checkBoxTapering.UseVisualStyleBackColor = true;
            this.checkBoxTapering.CheckedChanged += new System.EventHandler(this.checkBoxTapering_CheckedChanged);
            // 
            // checkBoxGlyphMapping
            // 
            this.checkBoxGlyphMapping.AutoSize = true;
            this.checkBoxGlyphMapping.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxGlyphMapping.Location = new System.Drawing.Point(11, 352);
            this.checkBoxGlyphMapping.Name = "checkBoxGlyphMapping";
            this.checkBoxGlyphMapping.Size = new System.Drawing.Size(97, 17);
            this.checkBoxGlyphMapping.TabIndex = 57;
            this.checkBoxGlyphMapping.Text = "Show glyphs";
            this.checkBoxGlyphMapping.UseVisualStyleBackColor = true;
            this.checkBoxGlyphMapping.CheckedChanged += new System.EventHandler(this.checkBoxGlyphMapping_CheckedChanged);
            // 
            // trackBarStreamlineWidth
            // 
            this.trackBarStreamlineWidth.AutoSize = false;
            this.trackBarStreamlineWidth.Location = new System.Drawing.Point(70, 251);
            this.trackBarStreamlineWidth.Maximum = 400;
            this.trackBarStreamlineWidth.Minimum = 1;
            this.trackBarStreamlineWidth.Name = "trackBarStreamlineWidth";
            this.trackBarStreamlineWidth.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.trackBarStreamlineWidth.Size = new System.Drawing.Size(100, 20);
            this.trackBarStreamlineWidth.TabIndex = 56;
            this.trackBarStreamlineWidth.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarStreamlineWidth.Value = 200;
            this.trackBarStreamlineWidth.Scroll += new System.EventHandler(this.trackBarStreamlineWidth_Scroll);
            this.trackBarStreamlineWidth.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarStreamlineWidth_MouseUp);
            // 
            // labelStreamlineWidth
            // 
            this.labelStreamlineWidth.AutoSize = true;
            this.labelStreamlineWidth.Location = new System.Drawing.Point(9, 251);
            this.labelStreamlineWidth.Name = "labelStreamlineWidth";
            this.labelStreamlineWidth.Size = new System.Drawing.Size(35, 13);
            this.labelStreamlineWidth.TabIndex = 55;
            this.labelStreamlineWidth.Text = "Width";
            // 
            // trackBarTextureWidth
            // 
            this.trackBarTextureWidth.AutoSize = false;
            this.trackBarTextureWidth.Location = new System.Drawing.Point(70, 315);
            this.trackBarTextureWidth.Maximum = 1000;
            this.trackBarTextureWidth.Minimum = 1;
            this.trackBarTextureWidth.Name = "trackBarTextureWidth";
            this.trackBarTextureWidth.Size = new System.Drawing.Size(100, 20);
            this.trackBarTextureWidth.TabIndex = 54;
            this.trackBarTextureWidth.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarTextureWidth.Value = 200;
            this.trackBarTextureWidth.Scroll += new System.EventHandler(this.trackBarTextureWidth_Scroll);
            this.trackBarTextureWidth.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarTextureWidth_MouseUp);
            // 
            // labelTextureSize
            // 
            this.labelTextureSize.AutoSize = true;
            this.labelTextureSize.Location = new System.Drawing.Point(9, 315);
            this.labelTextureSize.Name = "labelTextureSize";
            this.labelTextureSize.Size = new System.Drawing.Size(27, 13);
            this.labelTextureSize.TabIndex = 53;
            this.labelTextureSize.Text = "Size";
            // 
            // labelTextureGenerationMode
            // 
            this.labelTextureGenerationMode.AutoSize = true;
            this.labelTextureGenerationMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTextureGenerationMode.Location = new System.Drawing.Point(9, 294);
            this.labelTextureGenerationMode.Name = "labelTextureGenerationMode";
            this.labelTextureGenerationMode.Size = new System.Drawing.Size(50, 13);
            this.labelTextureGenerationMode.TabIndex = 52;
            this.labelTextureGenerationMode.Text = "Texture";
            // 
            // comboBoxTextureGenerationMode
            // 
            this.comboBoxTextureGenerationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTextureGenerationMode.FormattingEnabled = true;
            this.comboBoxTextureGenerationMode.Items.AddRange(new object[] {
                "None",
                "Smooth",
                "Discontinuous"});
            this.comboBoxTextureGenerationMode.Location = new System.Drawing.Point(70, 291);
            this.comboBoxTextureGenerationMode.MaxDropDownItems = 2;
            this.comboBoxTextureGenerationMode.Name = "comboBoxTextureGenerationMode";
            this.comboBoxTextureGenerationMode.Size = new System.Drawing.Size(98, 21);
            this.comboBoxTextureGenerationMode.TabIndex = 51;
            this.comboBoxTextureGenerationMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxTextureGenerationMode_SelectedIndexChanged);
            // 
            // checkBoxShowSeedpontLookup
            // 
            this.checkBoxShowSeedpontLookup.AutoSize = true;
            this.checkBoxShowSeedpontLookup.Location = new System.Drawing.Point(11, 463);
            this.checkBoxShowSeedpontLookup.Name = "checkBoxShowSeedpontLookup";
            this.checkBoxShowSeedpontLookup.Size = new System.Drawing.Size(137, 17);
            this.checkBoxShowSeedpontLookup.TabIndex = 50;
            this.checkBoxShowSeedpontLookup.Text = "Show seedpoint search";
            this.checkBoxShowSeedpontLookup.UseVisualStyleBackColor = true;
            this.checkBoxShowSeedpontLookup.CheckedChanged += new System.EventHandler(this.checkBoxShowSeedpontLookup_CheckedChanged);
            // 
            // labelCurrentlyAnalyzingNo
            // 
            this.labelCurrentlyAnalyzingNo.Location = new System.Drawing.Point(135, 495);
            this.labelCurrentlyAnalyzingNo.Name = "labelCurrentlyAnalyzingNo";
            this.labelCurrentlyAnalyzingNo.Size = new System.Drawing.Size(36, 13);
            this.labelCurrentlyAnalyzingNo.TabIndex = 49;
            this.labelCurrentlyAnalyzingNo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStreamlineStatus
            // 
            this.labelStreamlineStatus.Location = new System.Drawing.Point(9, 495);
            this.labelStreamlineStatus.Name = "labelStreamlineStatus";
            this.labelStreamlineStatus.Size = new System.Drawing.Size(119, 13);
            this.labelStreamlineStatus.TabIndex = 48;
            this.labelStreamlineStatus.Text = "Integration status: Idle";
            // 
            // progressBarStreamlines
            // 
            this.progressBarStreamlines.Location = new System.Drawing.Point(10, 513);
            this.progressBarStreamlines.MarqueeAnimationSpeed = 0;
            this.progressBarStreamlines.Name = "progressBarStreamlines";
            this.progressBarStreamlines.Size = new System.Drawing.Size(158, 14);
            this.progressBarStreamlines.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarStreamlines.TabIndex = 47;
            // 
            // comboBoxIntegrationMethod
            // 
            this.comboBoxIntegrationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIntegrationMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxIntegrationMethod.FormattingEnabled = true;
            this.comboBoxIntegrationMethod.Items.AddRange(new object[] {
                "Runge-Kutta",
                "Euler"});
            this.comboBoxIntegrationMethod.Location = new System.Drawing.Point(10, 5);
            this.comboBoxIntegrationMethod.MaxDropDownItems = 2;
            this.comboBoxIntegrationMethod.Name = "comboBoxIntegrationMethod";
            this.comboBoxIntegrationMethod.Size = new System.Drawing.Size(158, 21);
            this.comboBoxIntegrationMethod.TabIndex = 46;
            this.comboBoxIntegrationMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxIntegrationMethod_SelectedIndexChanged);
            // 
            // checkBoxRenderSingularities
            // 
            this.checkBoxRenderSingularities.AutoSize = true;
            this.checkBoxRenderSingularities.Checked = true;
            this.checkBoxRenderSingularities.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRenderSingularities.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxRenderSingularities.Location = new System.Drawing.Point(11, 408);
            this.checkBoxRenderSingularities.Name = "checkBoxRenderSingularities";
            this.checkBoxRenderSingularities.Size = new System.Drawing.Size(128, 17);
            this.checkBoxRenderSingularities.TabIndex = 45;
            this.checkBoxRenderSingularities.Text = "Show singularities";
            this.checkBoxRenderSingularities.UseVisualStyleBackColor = true;
            this.checkBoxRenderSingularities.CheckedChanged += new System.EventHandler(this.checkBoxRenderSingularities_CheckedChanged);
            // 
            // labelSingularityThreshold
            // 
            this.labelSingularityThreshold.AutoSize = true;
            this.labelSingularityThreshold.Location = new System.Drawing.Point(9, 429);
            this.labelSingularityThreshold.Name = "labelSingularityThreshold";
            this.labelSingularityThreshold.Size = new System.Drawing.Size(54, 13);
            this.labelSingularityThreshold.TabIndex = 44;
            this.labelSingularityThreshold.Text = "Threshold";
            // 
            // trackBarSingularityThreshold
            // 
            this.trackBarSingularityThreshold.AutoSize = false;
            this.trackBarSingularityThreshold.Location = new System.Drawing.Point(70, 429);
            this.trackBarSingularityThreshold.Maximum = 200;
            this.trackBarSingularityThreshold.Minimum = 1;
            this.trackBarSingularityThreshold.Name = "trackBarSingularityThreshold";
            this.trackBarSingularityThreshold.Size = new System.Drawing.Size(100, 20);
            this.trackBarSingularityThreshold.TabIndex = 43;
            this.trackBarSingularityThreshold.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarSingularityThreshold.Value = 50;
            this.trackBarSingularityThreshold.Scroll += new System.EventHandler(this.trackBarSingularityThreshold_Scroll);
            this.trackBarSingularityThreshold.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarSingularityThreshold_MouseUp);
            // 
            // labelDT
            // 
            this.labelDT.AutoSize = true;
            this.labelDT.Location = new System.Drawing.Point(9, 196);
            this.labelDT.Name = "labelDT";
            this.labelDT.Size = new System.Drawing.Size(20, 13);
            this.labelDT.TabIndex = 42;
            this.labelDT.Text = "dT";
            // 
            // trackBarDT
            // 
            this.trackBarDT.AutoSize = false;
            this.trackBarDT.Location = new System.Drawing.Point(46, 196);
            this.trackBarDT.Maximum = 30000;
            this.trackBarDT.Minimum = 1;
            this.trackBarDT.Name = "trackBarDT";
            this.trackBarDT.Size = new System.Drawing.Size(125, 20);
            this.trackBarDT.TabIndex = 41;
            this.trackBarDT.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarDT.Value = 15000;
            this.trackBarDT.Scroll += new System.EventHandler(this.trackBarDT_Scroll);
            this.trackBarDT.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarDT_MouseUp);
            // 
            // labelDTest
            // 
            this.labelDTest.AutoSize = true;
            this.labelDTest.Location = new System.Drawing.Point(9, 172);
            this.labelDTest.Name = "labelDTest";
            this.labelDTest.Size = new System.Drawing.Size(34, 13);
            this.labelDTest.TabIndex = 40;
            this.labelDTest.Text = "dTest";
            // 
            // trackBarDTest
            // 
            this.trackBarDTest.AutoSize = false;
            this.trackBarDTest.Location = new System.Drawing.Point(46, 172);
            this.trackBarDTest.Maximum = 100;
            this.trackBarDTest.Minimum = 1;
            this.trackBarDTest.Name = "trackBarDTest";
            this.trackBarDTest.Size = new System.Drawing.Size(125, 20);
            this.trackBarDTest.TabIndex = 39;
            this.trackBarDTest.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarDTest.Value = 50;
            this.trackBarDTest.Scroll += new System.EventHandler(this.trackBarDTest_Scroll);
            this.trackBarDTest.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarDTest_MouseUp);
            // 
            // buttonClearStreamlines
            // 
            this.buttonClearStreamlines.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClearStreamlines.Location = new System.Drawing.Point(10, 74);
            this.buttonClearStreamlines.Name = "buttonClearStreamlines";
            this.buttonClearStreamlines.Size = new System.Drawing.Size(107, 21);
            this.buttonClearStreamlines.TabIndex = 38;
            this.buttonClearStreamlines.Text = "Clear Streamlines";
            this.buttonClearStreamlines.UseVisualStyleBackColor = true;
            this.buttonClearStreamlines.Click += new System.EventHandler(this.buttonClearStreamlines_Click);
            // 
            // radioButtonManualSeeding
            // 
            this.radioButtonManualSeeding.AutoSize = true;
            this.radioButtonManualSeeding.Location = new System.Drawing.Point(11, 53);
            this.radioButtonManualSeeding.Name = "radioButtonManualSeeding";
            this.radioButtonManualSeeding.Size = new System.Drawing.Size(100, 17);
            this.radioButtonManualSeeding.TabIndex = 37;
            this.radioButtonManualSeeding.Text = "Manual seeding";
            this.radioButtonManualSeeding.UseVisualStyleBackColor = true;
            this.radioButtonManualSeeding.CheckedChanged += new System.EventHandler(this.radioButtonManualSeeding_CheckedChanged);
            // 
            // radioButtonAutomaticSeeding
            // 
            this.radioButtonAutomaticSeeding.AutoSize = true;
            this.radioButtonAutomaticSeeding.Checked = true;
            this.radioButtonAutomaticSeeding.Location = new System.Drawing.Point(11, 35);
            this.radioButtonAutomaticSeeding.Name = "radioButtonAutomaticSeeding";
            this.radioButtonAutomaticSeeding.Size = new System.Drawing.Size(112, 17);
            this.radioButtonAutomaticSeeding.TabIndex = 36;
            this.radioButtonAutomaticSeeding.TabStop = true;
            this.radioButtonAutomaticSeeding.Text = "Automatic seeding";
            this.radioButtonAutomaticSeeding.UseVisualStyleBackColor = true;
            this.radioButtonAutomaticSeeding.CheckedChanged += new System.EventHandler(this.radioButtonAutomaticSeeding_CheckedChanged);
            // 
            // labelDSep
            // 
            this.labelDSep.AutoSize = true;
            this.labelDSep.Location = new System.Drawing.Point(9, 148);
            this.labelDSep.Name = "labelDSep";
            this.labelDSep.Size = new System.Drawing.Size(32, 13);
            this.labelDSep.TabIndex = 35;
            this.labelDSep.Text = "dSep";
            // 
            // trackBarDSep
            // 
            this.trackBarDSep.AutoSize = false;
            this.trackBarDSep.Location = new System.Drawing.Point(46, 148);
            this.trackBarDSep.Maximum = 1000;
            this.trackBarDSep.Minimum = 10;
            this.trackBarDSep.Name = "trackBarDSep";
            this.trackBarDSep.Size = new System.Drawing.Size(125, 20);
            this.trackBarDSep.TabIndex = 34;
            this.trackBarDSep.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarDSep.Value = 500;
            this.trackBarDSep.Scroll += new System.EventHandler(this.trackBarDSep_Scroll);
            this.trackBarDSep.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBarDSep_MouseUp);
            // 
            // panelBgSettings
            // 
            this.panelBgSettings.Controls.Add(this.comboBoxBgColor);
            this.panelBgSettings.Controls.Add(this.labelBgColor);
            this.panelBgSettings.Location = new System.Drawing.Point(5, 118);
            this.panelBgSettings.Name = "panelBgSettings";
            this.panelBgSettings.Size = new System.Drawing.Size(182, 49);
            this.panelBgSettings.TabIndex = 34;
            this.panelBgSettings.Visible = false;
            // 
            // comboBoxBgColor
            // 
            this.comboBoxBgColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBgColor.FormattingEnabled = true;
            this.comboBoxBgColor.Items.AddRange(new object[] {
                "Velocity",
                "Pressure",
                "Vorticity"});
            this.comboBoxBgColor.Location = new System.Drawing.Point(10, 21);
            this.comboBoxBgColor.Name = "comboBoxBgColor";
            this.comboBoxBgColor.Size = new System.Drawing.Size(160, 21);
            this.comboBoxBgColor.TabIndex = 29;
            this.toolTipInstant.SetToolTip(this.comboBoxBgColor, "Define to which attribute the color of the arrows correspond to");
            this.comboBoxBgColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxBgColor_SelectedIndexChanged);
            // 
            // labelBgColor
            // 
            this.labelBgColor.AutoSize = true;
            this.labelBgColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBgColor.Location = new System.Drawing.Point(9, 5);
            this.labelBgColor.Name = "labelBgColor";
            this.labelBgColor.Size = new System.Drawing.Size(111, 13);
            this.labelBgColor.TabIndex = 30;
            this.labelBgColor.Text = "Color according to";
            // 
            // panelRenderer
            // 
            this.panelRenderer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRenderer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelRenderer.BackColor = System.Drawing.Color.Black;
            this.panelRenderer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelRenderer.Location = new System.Drawing.Point(246, 19);
            this.panelRenderer.Name = "panelRenderer";
            this.panelRenderer.Size = new System.Drawing.Size(844, 674);
            this.panelRenderer.TabIndex = 2;
            this.panelRenderer.MouseLeave += new System.EventHandler(this.panelRenderer_MouseLeave);
            this.panelRenderer.MouseEnter += new System.EventHandler(this.panelRenderer_MouseEnter);
            // 
            // toolTipInstant
            // 
            this.toolTipInstant.AutomaticDelay = 5;
            this.toolTipInstant.AutoPopDelay = 1500;
            this.toolTipInstant.BackColor = System.Drawing.Color.SlateGray;
            this.toolTipInstant.ForeColor = System.Drawing.Color.White;
            this.toolTipInstant.InitialDelay = 1;
            this.toolTipInstant.ReshowDelay = 1;
            // 
            // gp15
            // 
            this.gp15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gp15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp15.BackgroundImage")));
            this.gp15.Location = new System.Drawing.Point(1090, 723);
            this.gp15.Name = "gp15";
            this.gp15.Size = new System.Drawing.Size(7, 16);
            this.gp15.TabIndex = 23;
            // 
            // gp16
            // 
            this.gp16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gp16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp16.BackgroundImage")));
            this.gp16.Location = new System.Drawing.Point(239, 723);
            this.gp16.Name = "gp16";
            this.gp16.Size = new System.Drawing.Size(7, 16);
            this.gp16.TabIndex = 22;
            // 
            // gp12
            // 
            this.gp12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gp12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp12.BackgroundImage")));
            this.gp12.Location = new System.Drawing.Point(1085, 709);
            this.gp12.Name = "gp12";
            this.gp12.Size = new System.Drawing.Size(12, 14);
            this.gp12.TabIndex = 21;
            // 
            // gp13
            // 
            this.gp13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gp13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp13.BackgroundImage")));
            this.gp13.Location = new System.Drawing.Point(249, 709);
            this.gp13.Name = "gp13";
            this.gp13.Size = new System.Drawing.Size(837, 5);
            this.gp13.TabIndex = 19;
            // 
            // gp14
            // 
            this.gp14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gp14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp14.BackgroundImage")));
            this.gp14.Location = new System.Drawing.Point(239, 709);
            this.gp14.Name = "gp14";
            this.gp14.Size = new System.Drawing.Size(12, 14);
            this.gp14.TabIndex = 20;
            // 
            // gp9
            // 
            this.gp9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gp9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp9.BackgroundImage")));
            this.gp9.Location = new System.Drawing.Point(1084, 738);
            this.gp9.Name = "gp9";
            this.gp9.Size = new System.Drawing.Size(13, 13);
            this.gp9.TabIndex = 18;
            // 
            // gp10
            // 
            this.gp10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gp10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp10.BackgroundImage")));
            this.gp10.Location = new System.Drawing.Point(239, 738);
            this.gp10.Name = "gp10";
            this.gp10.Size = new System.Drawing.Size(13, 13);
            this.gp10.TabIndex = 17;
            // 
            // gp11
            // 
            this.gp11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gp11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp11.BackgroundImage")));
            this.gp11.Location = new System.Drawing.Point(249, 742);
            this.gp11.Name = "gp11";
            this.gp11.Size = new System.Drawing.Size(836, 9);
            this.gp11.TabIndex = 16;
            // 
            // gp8
            // 
            this.gp8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gp8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp8.BackgroundImage")));
            this.gp8.Location = new System.Drawing.Point(1084, 689);
            this.gp8.Name = "gp8";
            this.gp8.Size = new System.Drawing.Size(13, 13);
            this.gp8.TabIndex = 13;
            // 
            // gp7
            // 
            this.gp7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gp7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp7.BackgroundImage")));
            this.gp7.Location = new System.Drawing.Point(1085, 14);
            this.gp7.Name = "gp7";
            this.gp7.Size = new System.Drawing.Size(12, 14);
            this.gp7.TabIndex = 14;
            // 
            // gp6
            // 
            this.gp6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gp6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp6.BackgroundImage")));
            this.gp6.Location = new System.Drawing.Point(249, 14);
            this.gp6.Name = "gp6";
            this.gp6.Size = new System.Drawing.Size(836, 5);
            this.gp6.TabIndex = 12;
            // 
            // gp5
            // 
            this.gp5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp5.BackgroundImage")));
            this.gp5.Location = new System.Drawing.Point(239, 14);
            this.gp5.Name = "gp5";
            this.gp5.Size = new System.Drawing.Size(12, 14);
            this.gp5.TabIndex = 13;
            // 
            // gp4
            // 
            this.gp4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gp4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp4.BackgroundImage")));
            this.gp4.Location = new System.Drawing.Point(239, 689);
            this.gp4.Name = "gp4";
            this.gp4.Size = new System.Drawing.Size(13, 13);
            this.gp4.TabIndex = 12;
            // 
            // gp3
            // 
            this.gp3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gp3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp3.BackgroundImage")));
            this.gp3.Location = new System.Drawing.Point(249, 693);
            this.gp3.Name = "gp3";
            this.gp3.Size = new System.Drawing.Size(836, 9);
            this.gp3.TabIndex = 11;
            // 
            // gp2
            // 
            this.gp2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gp2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp2.BackgroundImage")));
            this.gp2.Location = new System.Drawing.Point(1090, 27);
            this.gp2.Name = "gp2";
            this.gp2.Size = new System.Drawing.Size(7, 662);
            this.gp2.TabIndex = 10;
            // 
            // gp1
            // 
            this.gp1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)));
            this.gp1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gp1.BackgroundImage")));
            this.gp1.Location = new System.Drawing.Point(239, 27);
            this.gp1.Name = "gp1";
            this.gp1.Size = new System.Drawing.Size(7, 662);
            this.gp1.TabIndex = 9;
            // 
            // panelVisualizationSettings
            // 
            this.panelVisualizationSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)));
            this.panelVisualizationSettings.AutoScroll = true;
            this.panelVisualizationSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelVisualizationSettings.BackColor = System.Drawing.Color.FromArgb(130, 160, 200);
            this.panelVisualizationSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelVisualizationSettings.Controls.Add(this.panelLayers);
            this.panelVisualizationSettings.Controls.Add(this.labelLayers);
            this.panelVisualizationSettings.Controls.Add(this.panelArrowsSettings);
            this.panelVisualizationSettings.Controls.Add(this.panelLicSettings);
            this.panelVisualizationSettings.Controls.Add(this.panelStreamlineSettings);
            this.panelVisualizationSettings.Controls.Add(this.panelBgSettings);
            this.panelVisualizationSettings.Enabled = false;
            this.panelVisualizationSettings.Location = new System.Drawing.Point(17, 78);
            this.panelVisualizationSettings.Name = "panelVisualizationSettings";
            this.panelVisualizationSettings.Size = new System.Drawing.Size(207, 665);
            this.panelVisualizationSettings.TabIndex = 41;
            // 
            // panelLicSettings
            // 
            this.panelLicSettings.Controls.Add(this.trackBarLicPosition);
            this.panelLicSettings.Controls.Add(this.labelLicPosition);
            this.panelLicSettings.Controls.Add(this.trackBarLicOpacity);
            this.panelLicSettings.Controls.Add(this.labelLicOpacity);
            this.panelLicSettings.Controls.Add(this.trackBarStepCount);
            this.panelLicSettings.Controls.Add(this.trackBarStepSize);
            this.panelLicSettings.Controls.Add(this.labelStepCount);
            this.panelLicSettings.Controls.Add(this.labelStepSize);
            this.panelLicSettings.Location = new System.Drawing.Point(5, 118);
            this.panelLicSettings.Name = "panelLicSettings";
            this.panelLicSettings.Size = new System.Drawing.Size(182, 166);
            this.panelLicSettings.TabIndex = 41;
            this.panelLicSettings.Visible = false;
            // 
            // trackBarLicPosition
            // 
            this.trackBarLicPosition.AutoSize = false;
            this.trackBarLicPosition.Location = new System.Drawing.Point(10, 86);
            this.trackBarLicPosition.Maximum = 100;
            this.trackBarLicPosition.Name = "trackBarLicPosition";
            this.trackBarLicPosition.Size = new System.Drawing.Size(160, 20);
            this.trackBarLicPosition.TabIndex = 62;
            this.trackBarLicPosition.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarLicPosition.Value = 50;
            this.trackBarLicPosition.Scroll += new System.EventHandler(this.trackBarLicPosition_Scroll);
            // 
            // labelLicPosition
            // 
            this.labelLicPosition.AutoSize = true;
            this.labelLicPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLicPosition.Location = new System.Drawing.Point(9, 68);
            this.labelLicPosition.Name = "labelLicPosition";
            this.labelLicPosition.Size = new System.Drawing.Size(52, 13);
            this.labelLicPosition.TabIndex = 61;
            this.labelLicPosition.Text = "Position";
            // 
            // trackBarLicOpacity
            // 
            this.trackBarLicOpacity.AutoSize = false;
            this.trackBarLicOpacity.Location = new System.Drawing.Point(66, 124);
            this.trackBarLicOpacity.Maximum = 100;
            this.trackBarLicOpacity.Name = "trackBarLicOpacity";
            this.trackBarLicOpacity.Size = new System.Drawing.Size(104, 20);
            this.trackBarLicOpacity.TabIndex = 60;
            this.trackBarLicOpacity.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarLicOpacity.Value = 50;
            this.trackBarLicOpacity.Scroll += new System.EventHandler(this.trackBarLicOpacity_Scroll);
            // 
            // labelLicOpacity
            // 
            this.labelLicOpacity.AutoSize = true;
            this.labelLicOpacity.Location = new System.Drawing.Point(10, 124);
            this.labelLicOpacity.Name = "labelLicOpacity";
            this.labelLicOpacity.Size = new System.Drawing.Size(43, 13);
            this.labelLicOpacity.TabIndex = 59;
            this.labelLicOpacity.Text = "Opacity";
            // 
            // trackBarStepCount
            // 
            this.trackBarStepCount.AutoSize = false;
            this.trackBarStepCount.Location = new System.Drawing.Point(66, 38);
            this.trackBarStepCount.Maximum = 250;
            this.trackBarStepCount.Minimum = 1;
            this.trackBarStepCount.Name = "trackBarStepCount";
            this.trackBarStepCount.Size = new System.Drawing.Size(104, 20);
            this.trackBarStepCount.TabIndex = 58;
            this.trackBarStepCount.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarStepCount.Value = 125;
            this.trackBarStepCount.Scroll += new System.EventHandler(this.trackBarStepCount_Scroll);
            // 
            // trackBarStepSize
            // 
            this.trackBarStepSize.AutoSize = false;
            this.trackBarStepSize.Location = new System.Drawing.Point(66, 12);
            this.trackBarStepSize.Maximum = 10000;
            this.trackBarStepSize.Minimum = 10;
            this.trackBarStepSize.Name = "trackBarStepSize";
            this.trackBarStepSize.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.trackBarStepSize.Size = new System.Drawing.Size(104, 20);
            this.trackBarStepSize.TabIndex = 57;
            this.trackBarStepSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarStepSize.Value = 5000;
            this.trackBarStepSize.Scroll += new System.EventHandler(this.trackBarStepSize_Scroll);
            // 
            // labelStepCount
            // 
            this.labelStepCount.AutoSize = true;
            this.labelStepCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStepCount.Location = new System.Drawing.Point(9, 38);
            this.labelStepCount.Name = "labelStepCount";
            this.labelStepCount.Size = new System.Drawing.Size(51, 13);
            this.labelStepCount.TabIndex = 1;
            this.labelStepCount.Text = "# Steps";
            // 
            // labelStepSize
            // 
            this.labelStepSize.AutoSize = true;
            this.labelStepSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStepSize.Location = new System.Drawing.Point(9, 12);
            this.labelStepSize.Name = "labelStepSize";
            this.labelStepSize.Size = new System.Drawing.Size(59, 13);
            this.labelStepSize.TabIndex = 0;
            this.labelStepSize.Text = "Step size";
            // 
            // transferBg
            // 
            this.transferBg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.transferBg.ConstantColorMode = false;
            this.transferBg.Device = null;
            this.transferBg.Enabled = false;
            this.transferBg.Location = new System.Drawing.Point(246, 714);
            this.transferBg.Name = "transferBg";
            this.transferBg.Renderer = null;
            this.transferBg.ShaderTextureTarget = null;
            this.transferBg.Size = new System.Drawing.Size(844, 29);
            this.transferBg.TabIndex = 42;
            // 
            // transferStreamlines
            // 
            this.transferStreamlines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.transferStreamlines.ConstantColorMode = false;
            this.transferStreamlines.Device = null;
            this.transferStreamlines.Enabled = false;
            this.transferStreamlines.Location = new System.Drawing.Point(246, 714);
            this.transferStreamlines.Name = "transferStreamlines";
            this.transferStreamlines.Renderer = null;
            this.transferStreamlines.ShaderTextureTarget = null;
            this.transferStreamlines.Size = new System.Drawing.Size(844, 29);
            this.transferStreamlines.TabIndex = 44;
            // 
            // transferArrows
            // 
            this.transferArrows.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.transferArrows.ConstantColorMode = false;
            this.transferArrows.Device = null;
            this.transferArrows.Enabled = false;
            this.transferArrows.Location = new System.Drawing.Point(246, 714);
            this.transferArrows.Name = "transferArrows";
            this.transferArrows.Renderer = null;
            this.transferArrows.ShaderTextureTarget = null;
            this.transferArrows.Size = new System.Drawing.Size(844, 29);
            this.transferArrows.TabIndex = 43;
            // 
            // Flows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(160, 190, 220);
            this.ClientSize = new System.Drawing.Size(1108, 784);
            this.Controls.Add(this.buttonOpenFile);
            this.Controls.Add(this.panelRenderer);
            this.Controls.Add(this.gp8);
            this.Controls.Add(this.gp7);
            this.Controls.Add(this.gp6);
            this.Controls.Add(this.gp5);
            this.Controls.Add(this.gp4);
            this.Controls.Add(this.gp3);
            this.Controls.Add(this.gp2);
            this.Controls.Add(this.gp1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.panelVisualizationSettings);
            this.Controls.Add(this.buttonCancelLoading);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.transferBg);
            this.Controls.Add(this.transferStreamlines);
            this.Controls.Add(this.transferArrows);
            this.Controls.Add(this.gp11);
            this.Controls.Add(this.gp16);
            this.Controls.Add(this.gp13);
            this.Controls.Add(this.gp15);
            this.Controls.Add(this.gp10);
            this.Controls.Add(this.gp14);
            this.Controls.Add(this.gp12);
            this.Controls.Add(this.gp9);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(404, 300);
            this.Name = "Flows";
            this.Text = "Flows";
            this.ResizeBegin += new System.EventHandler(this.Flows_ResizeBegin);
            this.SizeChanged += new System.EventHandler(this.Flows_SizeChanged);
            this.Activated += new System.EventHandler(this.Flows_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Flows_FormClosed);
            this.ResizeEnd += new System.EventHandler(this.Flows_ResizeEnd);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panelLayers.ResumeLayout(false);
            this.panelArrowsSettings.ResumeLayout(false);
            this.panelArrowsSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarArrowsSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarArrowsDistance)).EndInit();
            this.panelStreamlineSettings.ResumeLayout(false);
            this.panelStreamlineSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarGlyphSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStreamlineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTextureWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSingularityThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDSep)).EndInit();
            this.panelBgSettings.ResumeLayout(false);
            this.panelBgSettings.PerformLayout();
            this.panelVisualizationSettings.ResumeLayout(false);
            this.panelVisualizationSettings.PerformLayout();
            this.panelLicSettings.ResumeLayout(false);
            this.panelLicSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarLicPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarLicOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStepCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStepSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOpenFile;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoad;
        private System.Windows.Forms.Button buttonCancelLoading;
        private System.Windows.Forms.Panel gp2;
        private System.Windows.Forms.Panel gp3;
        private System.Windows.Forms.Panel gp6;
        private System.Windows.Forms.Panel gp7;
        private System.Windows.Forms.Panel gp8;
        private System.Windows.Forms.Panel gp9;
        private System.Windows.Forms.Panel gp11;
        private System.Windows.Forms.Panel gp12;
        private System.Windows.Forms.Panel gp13;
        private System.Windows.Forms.Panel gp15;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.Panel gp10;
        private System.Windows.Forms.Panel gp16;
        private System.Windows.Forms.Panel gp14;
        private System.Windows.Forms.Panel gp4;
        private System.Windows.Forms.Panel gp1;
        private System.Windows.Forms.Panel gp5;
        private System.Windows.Forms.ToolTip toolTipInstant;
        private System.Windows.Forms.ToolStripStatusLabel statusBar;
        private System.Windows.Forms.TrackBar trackBarArrowsDistance;
        private System.Windows.Forms.Label labelArrowsDistance;
        private System.Windows.Forms.Label labelLayers;
        private System.Windows.Forms.ComboBox comboBoxArrowsColorAcc;
        private System.Windows.Forms.Label labelArrowsSizeAcc;
        private System.Windows.Forms.ComboBox comboBoxArrowsSizeAcc;
        private System.Windows.Forms.Label labelArrowsColorAcc;
        private System.Windows.Forms.Panel panelArrowsSettings;
        private System.Windows.Forms.Panel panelBgSettings;
        private System.Windows.Forms.ComboBox comboBoxBgColor;
        private System.Windows.Forms.Label labelBgColor;
        private System.Windows.Forms.Label labelArrowsSize;
        private System.Windows.Forms.TrackBar trackBarArrowsSize;
        private System.Windows.Forms.Panel panelLayers;
        private System.Windows.Forms.CheckBox checkBoxArrowsLayer;
        private System.Windows.Forms.CheckBox checkBoxBgLayer;
        private System.Windows.Forms.CheckBox checkBoxStreamlinesLayer;
        private System.Windows.Forms.Panel panelStreamlineSettings;
        private System.Windows.Forms.Label labelDSep;
        private System.Windows.Forms.TrackBar trackBarDSep;
        private System.Windows.Forms.RadioButton radioButtonManualSeeding;
        private System.Windows.Forms.RadioButton radioButtonAutomaticSeeding;
        private System.Windows.Forms.Button buttonClearStreamlines;
        private System.Windows.Forms.Label labelDT;
        private System.Windows.Forms.TrackBar trackBarDT;
        private System.Windows.Forms.Label labelDTest;
        private System.Windows.Forms.TrackBar trackBarDTest;
        private System.Windows.Forms.Label labelSingularityThreshold;
        private System.Windows.Forms.TrackBar trackBarSingularityThreshold;
        private System.Windows.Forms.CheckBox checkBoxRenderSingularities;
        private System.Windows.Forms.ComboBox comboBoxIntegrationMethod;
        private System.Windows.Forms.Panel panelVisualizationSettings;
        internal System.Windows.Forms.Panel panelRenderer;
        internal System.Windows.Forms.ProgressBar progressBarStreamlines;
        internal System.Windows.Forms.Label labelCurrentlyAnalyzingNo;
        internal System.Windows.Forms.Label labelStreamlineStatus;
        private System.Windows.Forms.CheckBox checkBoxShowSeedpontLookup;
        private System.Windows.Forms.Label labelTextureGenerationMode;
        internal System.Windows.Forms.ComboBox comboBoxTextureGenerationMode;
        private System.Windows.Forms.TrackBar trackBarTextureWidth;
        private System.Windows.Forms.Label labelTextureSize;
        private System.Windows.Forms.TrackBar trackBarStreamlineWidth;
        private System.Windows.Forms.Label labelStreamlineWidth;
        private System.Windows.Forms.CheckBox checkBoxGlyphMapping;
        private System.Windows.Forms.CheckBox checkBoxTapering;
        private System.Windows.Forms.CheckBox checkBoxEmboss;
        private System.Windows.Forms.TrackBar trackBarGlyphSize;
        private System.Windows.Forms.Label labelGlyphSize;
        private Transfer transferBg;
        private Transfer transferArrows;
        private Transfer transferStreamlines;
        private System.Windows.Forms.ComboBox comboBoxStreamlineColorAcc;
        private System.Windows.Forms.Label labelStreamlinesColoredAcc;
        private System.Windows.Forms.CheckBox checkBoxLicLayer;
        private System.Windows.Forms.Panel panelLicSettings;
        private System.Windows.Forms.Label labelStepSize;
        private System.Windows.Forms.TrackBar trackBarStepCount;
        private System.Windows.Forms.TrackBar trackBarStepSize;
        private System.Windows.Forms.Label labelStepCount;
        private System.Windows.Forms.TrackBar trackBarLicOpacity;
        private System.Windows.Forms.Label labelLicOpacity;
        private System.Windows.Forms.TrackBar trackBarLicPosition;
        private System.Windows.Forms.Label labelLicPosition;
    }
}
