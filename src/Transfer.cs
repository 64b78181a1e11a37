using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace Flowvis
{
    class Transfer : System.Windows.Forms.Panel
    {
        // When the dragging of a gradient border is allowed, the bounds in between 
        // the dragging is permitted is saved in this array
        private int[] mouseBorderDraggingBounds = new int[2];
        // On mouse button down, mouse X is saved here to differentiate a mouse click from a mouse drag (to create a color area).
        private int mouseStartX = -1;

        // Initalize index of gradient border, over which the mouse is hovering, with -1
        private int hoveredGradientBorderIndex = -1;
        // Initalize index of the selected gradient border with -1
        private int selectedGradientBorderIndex = -1;
        // The currently active or selected color of a gradient border
        private Color gradientColor = Color.White;

        // Saved when mouse button is down, used to distinct between dragging the mouse to create
        // a color area and mouse hovering
        private bool mouseDown;
        // Is the mouse over a gradient border?
        private bool mouseOverGradientBorder;
        // For the Direct3D implementation
        private string shaderTextureTarget;
        private Renderer renderer;

        private TransferDisplay transferDisplay;
        private Panel panelTransferColor;
        private Button buttonColor;
        private TrackBar trackBarOpacity;
        private Label label100Proz;
        private Label label0Proz;
        private ColorDialog colorDialog;

        public Transfer()
        {
            transferDisplay = new TransferDisplay();
            panelTransferColor = new Panel();
            buttonColor = new Button();
            trackBarOpacity = new TrackBar();
            label0Proz = new Label();
            label100Proz = new Label();
            colorDialog = new ColorDialog();

            this.transferDisplay.SuspendLayout();
            this.panelTransferColor.SuspendLayout();
            this.SuspendLayout();

            ((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).BeginInit();

            // 
            // colorDialog
            // 
            this.colorDialog.Color = System.Drawing.Color.White;
            // 
            // transferDisplay
            // 
            this.transferDisplay.BackColor = System.Drawing.Color.Black;
            this.transferDisplay.Location = new System.Drawing.Point(190, 0);
            this.transferDisplay.MouseLeave += new System.EventHandler(this.transfer_MouseLeave);
            this.transferDisplay.MouseMove += new System.Windows.Forms.MouseEventHandler(this.transfer_MouseMove);
            this.transferDisplay.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.transfer_MouseDoubleClick);
            this.transferDisplay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.transfer_MouseDown);
            this.transferDisplay.MouseUp += new System.Windows.Forms.MouseEventHandler(this.transfer_MouseUp);
            this.transferDisplay.MouseEnter += new System.EventHandler(this.transfer_MouseEnter);
            //
            // panelTransferColor
            //
            this.panelTransferColor.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.panelTransferColor.Controls.Add(this.buttonColor);
            this.panelTransferColor.Controls.Add(this.trackBarOpacity);
            this.panelTransferColor.Controls.Add(this.label100Proz);
            this.panelTransferColor.Controls.Add(this.label0Proz);
            this.panelTransferColor.Location = new System.Drawing.Point(0, 0);
            this.panelTransferColor.Size = new System.Drawing.Size(190, 29);
            this.panelTransferColor.TabIndex = 29;
            // 
            // buttonColor
            // 
            this.buttonColor.BackColor = System.Drawing.Color.DimGray;
            this.buttonColor.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonColor.Location = new System.Drawing.Point(4, 3);
            this.buttonColor.Size = new System.Drawing.Size(55, 23);
            this.buttonColor.TabIndex = 28;
            this.buttonColor.UseVisualStyleBackColor = false;
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // trackBarOpacity
            // 
            this.trackBarOpacity.AutoSize = false;
            this.trackBarOpacity.Location = new System.Drawing.Point(77, 6);
            this.trackBarOpacity.Maximum = 255;
            this.trackBarOpacity.Size = new System.Drawing.Size(80, 20);
            this.trackBarOpacity.TabIndex = 27;
            this.trackBarOpacity.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarOpacity.Value = 200;
            this.trackBarOpacity.Scroll += new System.EventHandler(this.trackBarOpacity_Scroll);
            // 
            // label0Proz
            // 
            this.label0Proz.AutoSize = true;
            this.label0Proz.ForeColor = System.Drawing.Color.Gray;
            this.label0Proz.Location = new System.Drawing.Point(61, 8);
            this.label0Proz.Size = new System.Drawing.Size(21, 13);
            this.label0Proz.Text = "0%";
            // 
            // label100Proz
            // 
            this.label100Proz.AutoSize = true;
            this.label100Proz.ForeColor = System.Drawing.Color.Gray;
            this.label100Proz.Location = new System.Drawing.Point(154, 8);
            this.label100Proz.Size = new System.Drawing.Size(33, 13);
            this.label100Proz.Text = "100%";
            // 
            // this
            // 
            this.Controls.Add(this.panelTransferColor);
            this.Controls.Add(this.transferDisplay);

            ((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).EndInit();

            this.panelTransferColor.ResumeLayout(false);
            this.transferDisplay.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            transferDisplay.Width = this.Width - transferDisplay.Left;
            transferDisplay.Refresh();
            base.OnPaint(e);
        }

        /// <summary>
        /// Clears the gradient to two stops, from fully transparent white to opaque white, and
        /// rebuilds the texture, so renderer and ShaderTextureTarget must already be set before
        /// this is called.
        /// </summary>
        public void Reset(bool fileLoaded)
        {
            selectedGradientBorderIndex = -1;
            hoveredGradientBorderIndex = -1;
            mouseStartX = -1;
            transferDisplay.Clear(Color.FromArgb(0, 255, 255, 255), Color.FromArgb(255, 255, 255, 255));
            transferDisplay.IsFileLoaded = fileLoaded;
            transferDisplay.GenerateTexture(renderer.effect, shaderTextureTarget);
            buttonColor.BackColor = Color.FromArgb(255, gradientColor);
            // Both indices are set to -1 a second time after the texture is rebuilt, so they end
            // up cleared whatever happened in between.
            hoveredGradientBorderIndex = -1;
            selectedGradientBorderIndex = -1;
        }

        public void UpdateSize()
        {
            transferDisplay.Width = this.Width - transferDisplay.Left;
            transferDisplay.Refresh();
        }

        /// <summary>
        /// Loads the hovered stop's colour into the controls. The button always shows it opaque,
        /// and the slider takes its alpha, which fits the slider's 0 to 255 range.
        /// </summary>
        private void UpdateBrushSettingsBg()
        {
            gradientColor = transferDisplay.GetColorOf(hoveredGradientBorderIndex);
            buttonColor.BackColor = Color.FromArgb(255, gradientColor);
            trackBarOpacity.Value = gradientColor.A;
        }

        public Device Device
        {
            set { transferDisplay.Device = value; }
            get { return transferDisplay.Device; }
        }

        public Renderer Renderer
        {
            set { renderer = value; }
            get { return renderer; }
        }

        public string ShaderTextureTarget
        {
            set { shaderTextureTarget = value; }
            get { return shaderTextureTarget; }
        }

        /// <summary>
        /// In constant colour mode the gradient strip is disabled, so the mouse cannot edit the
        /// stops, while the colour button and slider drive a single fixed colour instead.
        /// </summary>
        public bool ConstantColorMode
        {
            set 
            { 
                transferDisplay.ConstantColorMode = value;
                transferDisplay.Enabled = !value;
            }
            get { return transferDisplay.ConstantColorMode; }
        }

        /// <summary>
        /// Combines the slider's opacity with the button's RGB. For example, slider 200 and a red
        /// button give ARGB (200, 255, 0, 0).
        /// </summary>
        public Color Color
        {
            get { return Color.FromArgb(trackBarOpacity.Value, buttonColor.BackColor); }
        }

        public Color FixedColor
        {
            // Sets only RGB as far as the controls show it, because the button ignores alpha and
            // the slider is left unchanged.
            set { buttonColor.BackColor = gradientColor = value; }
        }

        /// <summary>
        /// An empty start or end label is shown as "0".
        /// </summary>
        public void SetLegend(string legendTitle, string legendStart, string legendEnd)
        {
            transferDisplay.SetLegend(legendTitle, legendStart == "" ? "0" : legendStart, legendEnd == "" ? "0" : legendEnd);
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            colorDialog.FullOpen = true;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // Keeps the current alpha and takes only RGB from the dialog, so opacity stays
                // under the slider's control.
                gradientColor = Color.FromArgb(gradientColor.A, colorDialog.Color);
                buttonColor.BackColor = Color.FromArgb(255, gradientColor);

                if (selectedGradientBorderIndex != -1)
                {
                    transferDisplay.UpdateGradientBorder(selectedGradientBorderIndex, gradientColor);
                    transferDisplay.Refresh();
                    transferDisplay.GenerateTexture(renderer.effect, shaderTextureTarget);
                    renderer.Render();
                }

                if (ConstantColorMode)
                {
                    // The fixed colour goes to the arrows when the texture target name contains
                    // "arrow" in any case, and to the streamlines otherwise.
                    if (shaderTextureTarget.ToLower().Contains("arrow"))
                    {
                        renderer.ArrowFixedColor = Color;
                    } else { 
                        renderer.StreamlineFixedColor = Color;
                    }
                    renderer.Render();
                }
            }
            // Focus goes back to the slider after the dialog, which matches what happens when the
            // mouse enters the strip.
            trackBarOpacity.Focus();
        }

        private void trackBarOpacity_Scroll(object sender, EventArgs e)
        {
            // Keeps the RGB and replaces only the alpha with the slider value.
            gradientColor = Color.FromArgb(trackBarOpacity.Value, gradientColor);
            buttonColor.BackColor = Color.FromArgb(255, gradientColor);
            
            if (selectedGradientBorderIndex != -1)
            {
                transferDisplay.UpdateGradientBorder(selectedGradientBorderIndex, gradientColor);
                transferDisplay.Refresh();
                transferDisplay.GenerateTexture(renderer.effect, shaderTextureTarget);
                renderer.Render();

            }

            if (ConstantColorMode)
            {
                if (shaderTextureTarget.ToLower().Contains("arrow"))
                {
                    renderer.ArrowFixedColor = Color;
                }
                else
                {
                    renderer.StreamlineFixedColor = Color;
                }
                renderer.Render();
            }
        }

        /// <summary>
        /// The hovered stop is only worked out again while no button is pressed. During a drag the
        /// index stays fixed, so the stop being dragged does not change even if the pointer passes
        /// over another stop.
        /// </summary>
        private void transfer_MouseMove(object sender, MouseEventArgs e)
        {
            // Get index of the gradient border positioned at mouse x
            if (!mouseDown)
            {
                // Also fills mouseBorderDraggingBounds with the x range the hovered stop may move
                // within. The drag step below only moves the stop while e.X lies strictly inside
                // that range.
                hoveredGradientBorderIndex = transferDisplay.MouseOverGradientBorder(e.X, mouseBorderDraggingBounds);
            }

            // Draw a small line from top to bottom of the gradient border which
            // will be highlighted
            transferDisplay.HoveredGradientBorderIndex = hoveredGradientBorderIndex;

            // If currently over a gradient border
            if (hoveredGradientBorderIndex != -1)
            {                
                // Border at position 0 can not be dragged as well as position n-1,
                // where n is last index of the border
                if (hoveredGradientBorderIndex != 0 && hoveredGradientBorderIndex != (transferDisplay.GradientBorderCount - 1))
                {
                    // Stops in between can be dragged, so they get a sizing cursor.
                    this.Cursor = Cursors.SizeWE;   // Drag-cursor
                }
                else
                {
                    // The first and last stops get a hand cursor instead.
                    this.Cursor = Cursors.Hand;   // Hand-cursor
                }
                // Disable marking of transfer area that is currently selected on the width of transfferDisplay
                transferDisplay.DisableMarkingBorders();

                // Currently mouse over a gradient border
                mouseOverGradientBorder = true;
            }
            else if (!mouseDown)  // If not, reset currently hovered gradient border index
            {
                mouseOverGradientBorder = false;
            }

            // If process of dragging a gradient border
            if (mouseDown && mouseOverGradientBorder && e.X > mouseBorderDraggingBounds[0] && e.X < mouseBorderDraggingBounds[1]
                && e.Button == MouseButtons.Left)
            {
                // Change the position of the dragged gradient border to mouse X position
                transferDisplay.RepositionGradientBorder(hoveredGradientBorderIndex, e.X);
            }

            // If dragging the mouse in transfer function (creating a color area)
            if (mouseDown && !mouseOverGradientBorder && e.Button == MouseButtons.Left)
            {
                // Draw a box around the currently selected transfer area
                transferDisplay.SetMarkingBorders(e.X, mouseStartX);
                // Shows a preview of the area between the press point and the pointer, filled with
                // the current colour, before it is committed on mouse up.
                transferDisplay.SetMarkingArea(e.X, mouseStartX, gradientColor);
            }

            // If not over a gradient border and mouseDown is false,
            // disable marking of gradient border which is hovered and
            // disable marking which can be set when user selects an area
            if (!mouseDown && !mouseOverGradientBorder)
            {
                transferDisplay.SetMarkingBorders(e.X, -1);
                // Set normal cursor (when not mouse over a gradient border)
                this.Cursor = Cursors.Arrow;
            }

            // Redraw panel and gradient texture and rerender Direct3D model
            transferDisplay.Refresh();
            // Rebuilding the texture and re-rendering on every move keeps the 3D view in step
            // while dragging. It also means each pointer move costs one texture rebuild and one
            // render.
            transferDisplay.GenerateTexture(renderer.effect, shaderTextureTarget);
            renderer.Render();

        }

        /// <summary>
        /// A left double-click selects the hovered stop, which may be -1, and opens the colour
        /// dialog. If no stop is hovered, the chosen colour changes only the current brush colour.
        /// </summary>
        private void transfer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                selectedGradientBorderIndex = hoveredGradientBorderIndex;
                // Show color selection dialog
                buttonColor_Click(null, null);
            }
        }

        /// <summary>
        /// mouseStartX is stored on press so that mouse up can tell a click from a drag. A release
        /// at the same x creates no colour area.
        /// </summary>
        private void transfer_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse is pressed down
            mouseDown = true;
            // Save mouse X
            mouseStartX = e.X;

            // On click on a gradient border (mouse down & up without moving mouse inbetween)
            // select the border
            if (mouseOverGradientBorder && mouseStartX == e.X && e.Button == MouseButtons.Left)
            {
                // Save currently hovered (and selected border) to transfer display and save it
                // as the currently selected border which was clicked
                transferDisplay.SelectedGradientBorderIndex = selectedGradientBorderIndex = hoveredGradientBorderIndex;

                // Update the settings that apply on the gradient background selection,
                // i.e. the button color and the color opacity
                UpdateBrushSettingsBg();

                // Redraw gradient
                transferDisplay.Refresh();
            }
            else // User selects are where no gradient border has been clicked, so select
                 // no gradient border
            {
                transferDisplay.SelectedGradientBorderIndex = selectedGradientBorderIndex = selectedGradientBorderIndex = -1;
            }

            // Pressing on empty space clears any earlier area marking before a new drag starts.
            if (!mouseOverGradientBorder && e.Button == MouseButtons.Left)
            {
                // Disable marking the currently selected transfer area
                transferDisplay.SetMarkingBorders(e.X, -1);
            }
        }

        /// <summary>
        /// A left drag over empty space commits a colour area from the press x to the release x. A
        /// right click on a stop removes that stop. A left release on a stop makes the texture be
        /// rebuilt after a drag.
        /// </summary>
        private void transfer_MouseUp(object sender, MouseEventArgs e)
        { 
            if (!mouseOverGradientBorder && mouseStartX != e.X && e.Button == MouseButtons.Left)
            {
                transferDisplay.CreateColorArea(mouseStartX, e.X);
                transferDisplay.DisableColorArea();

                // Draw new gradient
                transferDisplay.GenerateTexture(renderer.effect, shaderTextureTarget);
                renderer.Render();

            } // If over a gradient border right click happened (=Delete gradient border)
            else if (mouseOverGradientBorder && e.Button == MouseButtons.Right)
            {
                // Remove gradient border at hovered index
                transferDisplay.RemoveGradientBorder(hoveredGradientBorderIndex);
                
                // Draw new gradient
                transferDisplay.GenerateTexture(renderer.effect, shaderTextureTarget);
                renderer.Render();

            } // If left mouse button release happens over a gradient border
            else if (mouseOverGradientBorder && e.Button == MouseButtons.Left)
            {
                // Draw new gradient
                transferDisplay.GenerateTexture(renderer.effect, shaderTextureTarget);
                renderer.Render();
            }
            
            transferDisplay.Refresh();

            // Both flags are cleared only after the branches above have read them, so the next
            // mouse move works out the hovered stop again.
            mouseDown = false;
            mouseOverGradientBorder = false;
           
        }

        /// <summary>
        /// When the pointer leaves the strip, keyboard focus moves to the renderer.
        /// </summary>
        private void transfer_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            transferDisplay.DisableMarkingBorders();
            transferDisplay.Refresh();
            renderer.Focus();
        }

        private void transfer_MouseEnter(object sender, EventArgs e)
        {
            trackBarOpacity.Focus();
        }


    }
}
