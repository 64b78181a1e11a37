/*
 * Draws a 2D flow field with Direct3D into a panel borrowed from the Flows form. The layers are a
 * background quad, a line-integral-convolution image rendered into a texture, a grid of arrows,
 * evenly spaced streamlines and torus markers at slow points, each drawn with a named technique of
 * the effect loaded from shader.fx. Streamlines are traced on a BackgroundWorker that seeds each
 * new line at a fixed distance beside an older one and checks spacing against a dictionary of
 * sample points bucketed by cell. Each finished line is passed through Invoke to the UI thread,
 * which creates its vertex buffer, stores it in the shared list and redraws. Property setters
 * forward values to the effect, and those that change streamline parameters cancel the worker,
 * wait for it, and restart it when automatic seeding is on. Mouse handlers move target camera
 * values, and Render keeps drawing frames until the current values have eased onto those targets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.ComponentModel;

namespace Flowvis
{
    /// <summary>
    /// Although this class derives from Panel, the device draws into the panel handed over by the
    /// Flows form, and every mouse handler is attached to that panel, not to this control.
    /// </summary>
    class Renderer : Panel
    {
        #region members

        #region graphics
        /// <summary>
        /// Window the device presents into; its Width and Height also size the LIC render target
        /// and give the aspect ratio used for the projection.
        /// </summary>
        private Panel d3dPanel = null;
        /// <summary>
        /// Created once in InitializeGraphics on adapter 0, with hardware vertex processing on a
        /// pure device.
        /// </summary>
        private Device device = null;
        /// <summary>
        /// Four-vertex quad shaped by ratio2D; the background and the finished LIC image are drawn
        /// on it as a two-triangle strip.
        /// </summary>
        private VertexBuffer vertexBufferBg = null;
        /// <summary>
        /// Fixed quad from -1 to 1 on both axes, drawn while the LIC image is generated into
        /// licTexture; unlike vertexBufferBg it ignores ratio2D.
        /// </summary>
        private VertexBuffer vertexBufferLic = null;
        /// <summary>
        /// Nine vertices forming three triangles, one arrow; the same buffer is drawn once at every
        /// grid position with a different arrowPos value.
        /// </summary>
        private VertexBuffer vertexBufferArrow = null;
        /// <summary>
        /// Two-vertex line that shows the latest seed-point search; it is recreated on the UI
        /// thread on every tenth sample while showSeedpointLookup is set.
        /// </summary>
        private VertexBuffer vertexBufferDebug = null;
        /// <summary>
        /// Every drawing step selects a technique on this effect by name, and all shader inputs
        /// reach it through SetValue calls in this class.
        /// </summary>
        public Effect effect;
        /// <summary>
        /// Render returns at once while this is null, so assigning DataTexture16 is what enables
        /// drawing.
        /// </summary>
        private Texture dataTexture16 = null;
        private Texture dataTexture32F = null;
        private Texture streamvectorTexture = null;
        private Texture whiteNoise = null;
        /// <summary>
        /// Render target the size of the panel, created in Pool.Default inside OnResetDevice;
        /// isLicCreated tells whether it holds an image made with the current LIC parameters.
        /// </summary>
        private Texture licTexture = null;
        private PresentParameters presentParams = new PresentParameters();
        #endregion

        #region user interface
        private ProgressBar progressBarStreamlines;
        private Label labelCurrentlyAnalyzingNo;
        private Label labelStreamlineStatus;
        /// <summary>
        /// Runs CreateEvenlyspacedStreamlines off the UI thread; it supports cancellation, and
        /// callers wait for IsBusy to clear before changing the shared lists or starting it again.
        /// </summary>
        private BackgroundWorker bwRenderStreamlines = new BackgroundWorker();
        #endregion

        #region data
        /// <summary>
        /// Rebuilt on every frame in SetupMatrices; their product goes to the effect as
        /// xViewProjectionM.
        /// </summary>
        private Matrix matView, matProjection;
        /// <summary>
        /// cameraPos eases toward cameraTargetPos; only X and Y are eased, and Z keeps the value
        /// ResetView gave it.
        /// </summary>
        private Vector3 cameraPos = new Vector3(), cameraTargetPos = new Vector3();
        /// <summary>
        /// Angle, in radians, of the rotation about the X axis; beta below rotates about Y and is
        /// applied negated.
        /// </summary>
        private float alpha = 0.0f, targetAlpha = 0.0f;
        private float beta = 0.0f, targetBeta = 0.0f;
        /// <summary>
        /// Passed as the width and height of the view volume in Matrix.PerspectiveLH, so a larger
        /// value shows more of the scene and a smaller one zooms in.
        /// </summary>
        private float zoom = 0.0f, targetZoom = 0.0f;
        /// <summary>
        /// Aspect ratio of the data. Below 1 the quad spans x in -ratio2D..ratio2D and y in -1..1;
        /// otherwise x in -1..1 and y in -1/ratio2D..1/ratio2D. Example: 0.5 gives a quad 1 wide
        /// and 2 high.
        /// </summary>
        private float ratio2D = 1.0f;
        #endregion

        #region meta
        /// <summary>
        /// Read only in OnResetDevice, so a change takes effect the next time the device is reset.
        /// </summary>
        private bool wireframe = false;
        private bool renderBackground = false, renderArrows = false, renderStreamlines = false, renderLic = false;
        private int backgroundType = 0;
        /// <summary>
        /// Cleared whenever the LIC texture is recreated or an LIC parameter changes; Render and
        /// the RenderLic setter regenerate the image while it is false.
        /// </summary>
        private bool isLicCreated = false;
        /// <summary>
        /// arrowDist is a spacing in the normalized 0..1 range of the quad and must be positive
        /// while arrows are drawn, or the arrow loops in Render never advance.
        /// </summary>
        private float arrowDist = 0.0f, arrowSize = 0.0f;
        private int arrowColorAccordingTo = 0, arrowSizeAccordingTo = 0;
        private Color arrowFixedColor = new Color();
        /// <summary>
        /// One finished streamline. vb holds the GPU copy, verts the CPU copy that
        /// OnCreateStreamline writes back when the buffer is recreated, and the sample points are
        /// the view-space positions used for seed searching. Because it is a struct, List.Find
        /// returns a copy, and a failed search yields one whose vb is null.
        /// </summary>
        struct Streamline
        {
            public VertexBuffer vb;
            public List<Vector2> streamlineSamplepoints;
            public int numVerts;
            public CustomVertex.PositionColored[] verts;
            public Streamline(VertexBuffer vb, List<Vector2> streamlineSamplepoints, int numVerts, CustomVertex.PositionColored[] verts)
            {
                this.vb = vb;
                this.streamlineSamplepoints = streamlineSamplepoints;
                this.numVerts = numVerts;
                this.verts = verts;
            }
        }
        /// <summary>
        /// Items are added only through Invoke on the UI thread; the worker reads the list while it
        /// searches for seed points.
        /// </summary>
        List<Streamline> streamlines = new List<Streamline>();
        /// <summary>
        /// Scratch vertex list for the streamline being traced; CreateStreamline clears it first,
        /// and tapering and glyph mapping rewrite its tail in place.
        /// </summary>
        List<CustomVertex.PositionColored> streamlineVerts = new List<CustomVertex.PositionColored>();
        /// <summary>
        /// View-space positions where a trace moved too little; the worker appends them while
        /// Render enumerates them on the UI thread.
        /// </summary>
        List<Vector2> singularities = new List<Vector2>();
        /// <summary>
        /// 0 samples the vector field again half a step ahead before stepping; 1 takes a plain step
        /// with the vector at the current cell; any other value yields a zero step.
        /// </summary>
        int integrationMethod = 0;
        /// <summary>
        /// dSep is the wanted gap between lines in view-space units and also the cell size of
        /// samplePointGrid; dTest is the fraction of dSep at which a growing line stops near
        /// another.
        /// </summary>
        float dSep = 0.0f, dTest = 0.0f;
        float dT = 0.0f;
        /// <summary>
        /// When true, left clicks seed streamlines and ClearStreamlines(false) keeps the existing
        /// lines.
        /// </summary>
        bool manualSeeding = false;
        bool renderSingularities = false;
        /// <summary>
        /// Per-axis distance under which a line counts as stalled; RunAlongStreamline compares
        /// against the position stored at steps 0, 2000 and 4000.
        /// </summary>
        float singularityThreshold = 0.0f;
        /// <summary>
        /// Torus made in OnCreateDevice and drawn once per entry in singularities.
        /// </summary>
        Mesh singularityIconMesh = null;
        bool doStreamlineTapering = false, doStreamlineEmboss = false;
        /// <summary>
        /// TaperStreamline offsets by thicknessCoef / streamlineWidth, so a larger width value
        /// gives a thinner strip; textureGenerationMode picks the alpha pattern in
        /// GetTextureCoefAtPos.
        /// </summary>
        float streamlineWidth = 0.0f; int textureGenerationMode = 0;
        /// <summary>
        /// Period, in integration steps, of the alpha pattern written into streamline vertices.
        /// </summary>
        float textureWidth = 0.0f;
        bool doGlyphMapping = false;
        /// <summary>
        /// Integration steps per glyph; it is used as an integer modulus, so it must be positive
        /// whenever doGlyphMapping is on.
        /// </summary>
        int glyphSize = 0;
        /// <summary>
        /// Spatial index of all stored sample points keyed by ((int)(x/dSep), (int)(y/dSep));
        /// IsFarEnoughAway reads only a point's own cell and its eight neighbours.
        /// </summary>
        Dictionary<Point, List<Vector2>> samplePointGrid = new Dictionary<Point, List<Vector2>>();
        int streamlineColorAccordingTo = 0;
        /// <summary>
        /// Its RGB is baked into each streamline vertex when the vertex is made, and the alpha
        /// channel carries the texture coefficient.
        /// </summary>
        Color streamlineFixedColor = Color.LightGreen;
        #endregion

        /// <summary>
        /// resampledSize gives the extent of the vector grid in cells; positions in
        /// RunAlongStreamline and IntegrateStreamline are in these cell units.
        /// </summary>
        Flows.GridHeaderData ghd;
        /// <summary>
        /// Indexed [x, y] by grid cell; only the X and Y components are used as the step direction.
        /// </summary>
        Vector3[,] resampledStreamvectors;

        #endregion

        #region mouse data
        /// <summary>
        /// mouseDown holds where the button went down, so MouseUp can tell a click from a drag;
        /// mouseMove holds the last position, for drag deltas.
        /// </summary>
        private bool isMouseDown = false;
        private float mouseDownX = 0.0f, mouseDownY = 0.0f;
        private float mouseMoveX = 0.0f, mouseMoveY = 0.0f;
        #endregion

        /// <summary>
        /// Guards Render against re-entry from event handlers that run during its own
        /// Application.DoEvents calls.
        /// </summary>
        private bool isRendering = false;
        /// <summary>
        /// Set by CleanUpAndShutdown and cleared by Reset; while set, Render draws nothing and
        /// CreateStreamline stores no new lines.
        /// </summary>
        private bool shuttingDown = false;

        #region constructors

        /// <summary>
        /// The labels and progress bar are taken before anything else because Reset ends with
        /// FinalizeStreamlineIntegration, which writes to them.
        /// </summary>
        public Renderer(Flows flows)
        {
            d3dPanel = flows.panelRenderer;
            progressBarStreamlines = flows.progressBarStreamlines;
            labelCurrentlyAnalyzingNo = flows.labelCurrentlyAnalyzingNo;
            labelStreamlineStatus = flows.labelStreamlineStatus;

            // DirectXException is caught first so its ErrorString can be reported; both paths
            // rethrow a plain Exception that carries only the message text.
            try
            {
                InitializeGraphics();
            }
            catch (DirectXException directXException)
            {
                throw new Exception("Could not start the rendering-engine.\n\nDetails: " + directXException.ErrorString);
            }
            catch (Exception e)
            {
                throw new Exception("Could not start the rendering-engine.\n\nDetails: " + e.GetBaseException().Message);
            }

            // The worker's handlers must be attached before any RunWorkerAsync call, which the
            // streamline setters can make as soon as construction ends.
            InitializeBwRenderStreamlines();

            d3dPanel.Focus();
            // Focus and MouseEnter keep the panel focused so it receives MouseWheel events without
            // a click.
            d3dPanel.MouseEnter += new EventHandler(this_MouseEnter);
            d3dPanel.MouseDown += new MouseEventHandler(this_MouseDown);
            d3dPanel.MouseMove += new MouseEventHandler(this_MouseMove);
            d3dPanel.MouseUp += new MouseEventHandler(this_MouseUp);
            d3dPanel.MouseWheel += new MouseEventHandler(this_MouseWheel);
            d3dPanel.MouseDoubleClick += new MouseEventHandler(this_MouseDoubleClick);

            // Leaves the renderer with no streamlines, the camera snapped to its home values, idle
            // labels and a stale LIC image.
            Reset();
        }
        #endregion

        #region forwarded visible methods

        /// <summary>
        /// CleanUpAndShutdown sets shuttingDown, which is cleared again right after, so a reset
        /// stops the worker and frees the buffers without leaving drawing blocked.
        /// </summary>
        public void Reset()
        {
            CleanUpAndShutdown();
            ResetView(true);

            shuttingDown = false;
            FinalizeStreamlineIntegration(false);
            isLicCreated = false;
        }

        /// <summary>
        /// Messages are pumped while waiting because the worker blocks in d3dPanel.Invoke calls
        /// that only the UI thread's message loop can complete; waiting without pumping would stall
        /// both threads.
        /// </summary>
        public void CleanUpAndShutdown()
        {
            bwRenderStreamlines.CancelAsync();
            while (bwRenderStreamlines.IsBusy)
            {
                Application.DoEvents();
            }

            // force is true so lines seeded by hand are removed as well.
            ClearStreamlines(true);
            shuttingDown = true;
        }

        /// <summary>
        /// With manual seeding on and force false nothing is removed, so hand-placed lines survive
        /// a worker restart. The grid and the singularity list are cleared with the lines, so
        /// spacing checks and markers never refer to lines that are gone.
        /// </summary>
        public void ClearStreamlines(bool force)
        {
            if (!manualSeeding || force)
            {
                // Each line's vertex buffer is disposed before the list forgets it.
                streamlines.ForEach(this.DisposeStreamline);
                streamlines.Clear();
                samplePointGrid.Clear();
                singularities.Clear();
            }
        }

        /// <summary>
        /// Targets are always reset; nonSmooth also snaps the current values, so Render's easing
        /// loop finishes in one frame, while false lets the view glide home over several frames.
        /// </summary>
        public void ResetView(bool nonSmooth)
        {
            targetAlpha = targetBeta = 0.0f;
            cameraTargetPos.X = cameraTargetPos.Y = 0.0f;
            cameraTargetPos.Z = 5.0f;
            targetZoom = 0.4f;

            if (nonSmooth)
            {
                alpha = beta = 0.0f;
                cameraPos.X = cameraPos.Y = 0.0f;
                cameraPos.Z = 5.0f;
                zoom = 0.4f;
            }
        }

        /// <summary>
        /// true shows how many lines were made, false shows the idle text; both stop the marquee
        /// and empty the bar. It runs on the UI thread, from Reset or RunWorkerCompleted.
        /// </summary>
        public void FinalizeStreamlineIntegration(bool hasFinished)
        {
            if (hasFinished)
            {
                labelStreamlineStatus.Text = "Generated Streamlines: ";
                labelCurrentlyAnalyzingNo.Text = "" + streamlines.Count;
            }
            else
            {
                labelStreamlineStatus.Text = "Integration status: Idle";
                labelCurrentlyAnalyzingNo.Text = "";
            }
            progressBarStreamlines.MarqueeAnimationSpeed = 0;
            progressBarStreamlines.Style = ProgressBarStyle.Continuous;
            progressBarStreamlines.Value = 0;
        }
        #endregion

        #region visible methods

        /// <summary>
        /// isRendering stops re-entry. Render is called from mouse handlers, from property setters
        /// and, through Invoke, for the worker thread, and Application.DoEvents inside the loop can
        /// dispatch more events. The loop repeats frames until the eased camera values reach their
        /// targets. Nothing is drawn before a data texture is set.
        /// </summary>
        public void Render()
        {
            // A null device or data texture means initialization or data loading has not finished,
            // so nothing is drawn.
            if (device == null || shuttingDown || isRendering || dataTexture16 == null)
                return;

            isRendering = true;

            do
            {
                // Pumping messages here lets mouse moves change the targets during the loop; those
                // handlers call Render, which returns at once because isRendering is set, and this
                // loop then eases toward the new targets.
                Application.DoEvents();
                // Regenerated here, before BeginScene, because GenerateLicTexture opens its own
                // scene on another render target.
                if (renderLic && !isLicCreated)
                    GenerateLicTexture();

                SetupMatrices();

                effect.SetValue("xViewProjectionM", matView * matProjection);
                // The same rotation SetupMatrices puts into the world transform, handed to the
                // shader separately.
                effect.SetValue("viewRotationM", Matrix.RotationX(alpha) * Matrix.RotationY(-beta));

                device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);

                device.BeginScene();
                
                #region Background
                if (renderBackground)
                {
                    effect.Technique = "Background";
                    device.VertexFormat = CustomVertex.PositionTextured.Format;
                    device.SetStreamSource(0, vertexBufferBg, 0);
                    int passesCount = effect.Begin(0);
                    for (int i = 0; i < passesCount; i++)
                    {
                        effect.BeginPass(i);
                        {
                            device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
                        }
                        effect.EndPass();
                    }
                    effect.End();
                }
                #endregion
                #region LIC
                // The destination blend is switched so the LIC image mixes with what the
                // background pass left in the target, then switched back to the InvSourceAlpha
                // default that later passes and OnResetDevice use.
                if (renderLic && licTexture != null)
                {
                    effect.Technique = "Lic";
                    device.RenderState.DestinationBlend = Blend.DestinationColor;
                    device.SetStreamSource(0, vertexBufferBg, 0);
                    device.VertexFormat = CustomVertex.PositionTextured.Format;
                    int passesCount = effect.Begin(0);
                    for (int i = 0; i < passesCount; i++)
                    {
                        effect.BeginPass(i);
                        {
                            device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
                        }
                        effect.EndPass();
                    }
                    effect.End();
                    device.RenderState.DestinationBlend = Blend.InvSourceAlpha;
                }
                #endregion
                #region Arrows
                // The step along the longer side of the quad is halved relative to the other,
                // keeping arrow spacing even. Example: arrowDist 0.1 with ratio2D 0.5 gives an
                // outer step of 0.1 and an inner step of 0.05, 10 by 20 positions; with ratio2D 2
                // the steps swap.
                if (renderArrows)
                {
                    effect.Technique = "Arrows";
                    device.VertexFormat = CustomVertex.PositionColored.Format;
                    device.SetStreamSource(0, vertexBufferArrow, 0);
                    for (float y = 0.0f; y < 1.0f; y += (ratio2D < 1 ? arrowDist / ratio2D / 2 : arrowDist / 2))
                    {
                        for (float x = 0.0f; x < 1.0f; x += (ratio2D < 1 ? arrowDist / 2 : arrowDist * ratio2D / 2))
                        {
                            // The outer loop variable goes into the first component of arrowPos;
                            // it is set before Begin so each pass sees the new position.
                            effect.SetValue("arrowPos", new Vector4(y, x, 0.0f, 0.0f));
                            int passesCount = effect.Begin(0);
                            for (int i = 0; i < passesCount; i++)
                            {
                                effect.BeginPass(i);
                                {
                                    // Three triangles, the arrowhead and the two halves of the
                                    // shaft.
                                    device.DrawPrimitives(PrimitiveType.TriangleList, 0, 3);
                                }
                                effect.EndPass();
                            }
                            effect.End();
                        }
                    }
                }
                #endregion
                #region Streamlines
                if (renderStreamlines)
                {
                    effect.Technique = "Streamlines";
                    device.VertexFormat = CustomVertex.PositionColored.Format;
                    // The technique and vertex format are set once here; RenderStreamline only
                    // swaps the stream source per line.
                    streamlines.ForEach(RenderStreamline);
                }
                #endregion
                #region singularities
                if (renderSingularities)
                {
                    try
                    {
                        singularities.ForEach(RenderSingularityIcons);
                    }
                    catch (InvalidOperationException) { }   //the worker has changed the collection, but better chance next frame
                }
                #endregion
                #region DEBUG
                // Drawn outside any effect pass, with the world transform set to the scene
                // rotation so the line stays on the quad.
                if (showSeedpointLookup && vertexBufferDebug != null)
                {
                    device.VertexFormat = CustomVertex.PositionColored.Format;
                    device.SetStreamSource(0, vertexBufferDebug, 0);
                    device.Transform.World = Matrix.RotationX(this.alpha) * Matrix.RotationY(-this.beta);
                    device.DrawPrimitives(PrimitiveType.LineStrip, 0, 1);
                }
                #endregion
                
                device.EndScene();
                device.Present();
            } while (Math.Abs(cameraTargetPos.X - cameraPos.X) > 0.005f ||
                Math.Abs(cameraTargetPos.Y - cameraPos.Y) > 0.005f ||
                Math.Abs(targetAlpha - alpha) > 0.005f || Math.Abs(targetBeta - beta) > 0.005f ||
                Math.Abs(targetZoom - zoom) > 0.005f || Math.Abs(cameraTargetPos.X - cameraPos.X) > 0.005f ||
                Math.Abs(cameraTargetPos.Y - cameraPos.Y) > 0.005f);
            isRendering = false;
        }

        /// <summary>
        /// Requires shader model 3.0 on adapter 0. OnCreateDevice and OnResetDevice are called
        /// directly because the device already exists when the handler is attached; the DeviceReset
        /// hook makes OnResetDevice run on every later reset too.
        /// </summary>
        void InitializeGraphics()
        {
            try
            {
                #region init device
                presentParams.Windowed = true;
                presentParams.SwapEffect = SwapEffect.Discard;
                presentParams.EnableAutoDepthStencil = true;
                presentParams.AutoDepthStencilFormat = DepthFormat.D16;

                // Checked before device creation so an old card fails with a readable message
                // rather than a device error.
                Caps caps = Manager.GetDeviceCaps(0, DeviceType.Hardware);
                if (caps.VertexShaderVersion < new Version(3, 0) || caps.PixelShaderVersion < new Version(3, 0))
                    throw new Exception("You need at least a pixel/vertexshader 3.0 graphics card.");

                CreateFlags flags = CreateFlags.HardwareVertexProcessing;
                flags |= CreateFlags.PureDevice;
                device = new Device(0, DeviceType.Hardware, d3dPanel, flags, presentParams);
                #endregion

                #region init effects
                device.DeviceReset += new EventHandler(this.OnResetDevice);
                // shader.fx is opened relative to the current working directory, as is
                // whitenoise.png in OnResetDevice.
                effect = Effect.FromFile(device, "shader.fx", null, "", ShaderFlags.None, null);
                #endregion

                OnCreateDevice(device, null);
                OnResetDevice(device, null);
                device.Reset(new PresentParameters[] { presentParams });
            }
            catch (DirectXException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Invoked when the device is first created.  Create all device dependent objects here.
        /// </summary>
        private void OnCreateDevice(object sender, EventArgs e)
        {
            // The three buffers live in Pool.Managed, so they survive device resets; the Created
            // hooks refill them whenever the runtime creates them again.
            Device device = (Device)sender;

            #region Create vertex buffers

            // buffer for full screen quad
            if (vertexBufferBg != null)
                vertexBufferBg.Dispose();
            // Filled at once through a direct call, since Created has already fired for this
            // buffer.
            vertexBufferBg = new VertexBuffer(typeof(CustomVertex.PositionTextured), 4, device, Usage.WriteOnly, CustomVertex.PositionTextured.Format, Pool.Managed);
            vertexBufferBg.Created += new EventHandler(this.OnCreateVertexBufferBg);
            OnCreateVertexBufferBg(vertexBufferBg, null);

            // vertex buffer for LIC
            if (vertexBufferLic != null)
                vertexBufferLic.Dispose();
            vertexBufferLic = new VertexBuffer(typeof(CustomVertex.PositionTextured), 4, device, Usage.WriteOnly, CustomVertex.PositionTextured.Format, Pool.Managed);
            vertexBufferLic.Created += new EventHandler(this.OnCreateVertexBufferLic);
            OnCreateVertexBufferLic(vertexBufferLic, null);

            // vertex buffer form arrow
            if (vertexBufferArrow != null)
                vertexBufferArrow.Dispose();
            // Nine PositionColored vertices, three per triangle.
            vertexBufferArrow = new VertexBuffer(typeof(CustomVertex.PositionColored), 3 * 3, device, Usage.WriteOnly, CustomVertex.PositionColored.Format, Pool.Managed);
            vertexBufferArrow.Created += new EventHandler(this.OnCreateVertexBufferArrow);
            OnCreateVertexBufferArrow(vertexBufferArrow, null);

            // mesh for singularity icons
            singularityIconMesh = Mesh.Torus(device, 0.003f, 0.015f, 20, 30);
            #endregion
        }

        /// <summary>
        /// Invoked when the device is reset.  Set default render states.
        /// </summary>
        private void OnResetDevice(object sender, EventArgs e)
        {
            #region Render states
            // Culling is off because rotating the view shows the quads and arrows from behind.
            device.RenderState.CullMode = Cull.None;
            device.RenderState.SourceBlend = Blend.SourceAlpha; //SourceAlpha
            device.RenderState.DestinationBlend = Blend.InvSourceAlpha; //InvSourceAlpha
            device.RenderState.AlphaBlendEnable = true;
            device.RenderState.ZBufferEnable = true;
            // FillMode is only ever set to WireFrame here, never back to Solid.
            if (this.wireframe)
                device.RenderState.FillMode = FillMode.WireFrame;
            #endregion

            #region Sampler states
            device.SamplerState[0].MinFilter = TextureFilter.Linear;
            device.SamplerState[0].MagFilter = TextureFilter.Linear;
            #endregion

            #region Lights
            // The light and material affect fixed-function drawing, such as the torus meshes and
            // the debug line, not the effect passes.
            device.Lights[0].Type = LightType.Directional;
            device.Lights[0].Diffuse = Color.White;
            device.Lights[0].Direction = new Vector3(0.0f, 0.0f, -1.0f);
            device.Lights[0].Enabled = true;
            device.RenderState.Lighting = true;
            #endregion

            #region Material
            Material material = new Material();
            material.Ambient = material.Diffuse = Color.FromArgb(200, Color.White);
            material.SpecularSharpness = 0.1f;
            device.Material = material;
            #endregion

            #region LIC
            #region texture
            // Pool.Default resources do not survive a reset, so the LIC target is made again here
            // at the current panel size and the image is marked stale.
            licTexture = new Texture(device, d3dPanel.Width, d3dPanel.Height, 1, Usage.RenderTarget, Format.A16B16G16R16F, Pool.Default);
            isLicCreated = false;
            #endregion

            #region white noise
            // The noise image is the input that the LicGeneration pass smears along the flow,
            // bound to the effect as texWhiteNoise.
            using (FileStream whiteNoiseFile = File.OpenRead("whitenoise.png"))
                whiteNoise = Texture.FromStream(device, whiteNoiseFile, Usage.None, Pool.Managed);
            effect.SetValue("texWhiteNoise", whiteNoise);
            #endregion
            #endregion
        }

        #region vertex buffer methods

        /// <summary>
        /// Invoked when the vertex buffer is created.  Fill it here.
        /// </summary>
        private void OnCreateVertexBufferBg(object sender, EventArgs e)
        {
            // Lock(0, 0) locks the whole buffer and returns it as an array of the buffer's vertex
            // type. Also called from the Ratio2D setter, so the quad reshapes without recreating
            // the buffer.
            VertexBuffer vb = (VertexBuffer)sender;
            CustomVertex.PositionTextured[] verts = (CustomVertex.PositionTextured[])(vb.Lock(0, 0));

            // create a full screen quad... depending on the ratio, it might have x or y as longer side
            if (ratio2D < 1)
            {
                verts[0] = new CustomVertex.PositionTextured(-1 * ratio2D, -1, 0, 0, 0);
                verts[1] = new CustomVertex.PositionTextured(1 * ratio2D, -1, 0, 1, 0);
                verts[2] = new CustomVertex.PositionTextured(-1 * ratio2D, 1, 0, 0, 1);
                verts[3] = new CustomVertex.PositionTextured(1 * ratio2D, 1, 0, 1, 1);
            }
            else
            {
                verts[0] = new CustomVertex.PositionTextured(-1, -1 / ratio2D, 0, 0, 0);
                verts[1] = new CustomVertex.PositionTextured(1, -1 / ratio2D, 0, 1, 0);
                verts[2] = new CustomVertex.PositionTextured(-1, 1 / ratio2D, 0, 0, 1);
                verts[3] = new CustomVertex.PositionTextured(1, 1 / ratio2D, 0, 1, 1);
            }
            vb.Unlock();
        }

        /// <summary>
        /// Invoked when the vertex buffer is created.  Fill it here.
        /// </summary>
        private void OnCreateVertexBufferLic(object sender, EventArgs e)
        {
            VertexBuffer vb = (VertexBuffer)sender;
            CustomVertex.PositionTextured[] verts = (CustomVertex.PositionTextured[])(vb.Lock(0, 0));

            verts[0] = new CustomVertex.PositionTextured(-1, -1, 0, 0, 0);
            verts[1] = new CustomVertex.PositionTextured(1, -1, 0, 1, 0);
            verts[2] = new CustomVertex.PositionTextured(-1, 1, 0, 0, 1);
            verts[3] = new CustomVertex.PositionTextured(1, 1, 0, 1, 1);
            vb.Unlock();
        }

        /// <summary>
        /// Invoked when the vertex buffer is created.  Fill it here.
        /// </summary>
        private void OnCreateVertexBufferArrow(object sender, EventArgs e)
        {
            // The tip sits at x = 0.030 and the head is 0.024 wide; the shaft is a 0.008-wide
            // rectangle from x = 0 to -0.030 built from the last two triangles.
            VertexBuffer vb = (VertexBuffer)sender;
            CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])(vb.Lock(0, 0));

            verts[0] = new CustomVertex.PositionColored(0.030f, 0.000f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());
            verts[1] = new CustomVertex.PositionColored(0.000f, -0.012f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());
            verts[2] = new CustomVertex.PositionColored(0.000f, 0.012f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());
            verts[3] = new CustomVertex.PositionColored(0.000f, -0.004f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());
            verts[4] = new CustomVertex.PositionColored(0.000f, 0.004f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());
            verts[5] = new CustomVertex.PositionColored(-0.030f, 0.004f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());
            verts[6] = new CustomVertex.PositionColored(-0.030f, -0.004f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());
            verts[7] = new CustomVertex.PositionColored(-0.030f, 0.004f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());
            verts[8] = new CustomVertex.PositionColored(0.000f, -0.004f, 0, Color.FromArgb(100, 0, 200, 0).ToArgb());

            vb.Unlock();
        }

        /// <summary>
        /// Invoked when the vertex buffer is created.  Fill it here.
        /// </summary>
        private void OnCreateStreamline(object sender, EventArgs e)
        {
            // The buffer is filled from the stored streamline that owns it; before that line is
            // added to the list, Find returns a default struct with a null vb, and the shared
            // streamlineVerts is copied. CreateStreamline depends on this by filling the buffer
            // before the Add call.
            VertexBuffer vb = (VertexBuffer)sender;
            try
            {
                //copy streamlineList into vb; a buffer that is created again after a device reset
                //gets its own streamline's vertices back
                CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])(vb.Lock(0, 0));
                Streamline streamline = streamlines.Find(delegate(Streamline s) { return s.vb == vb; });
                (streamline.vb == vb ? streamline.verts : this.streamlineVerts.ToArray()).CopyTo(verts, 0);
                vb.Unlock();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Invoked when the vertex buffer is created.  Fill it here.
        /// </summary>
        private void OnCreateDebug(object sender, EventArgs e)
        {
            // Both ends come from the debugDraw fields that FindSeedpointCandidate sets just
            // before it invokes the rebuild.
            if (sender != null)
            {
                VertexBuffer vb = (VertexBuffer)sender;
                CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])(vb.Lock(0, 0));

                verts[0] = new CustomVertex.PositionColored(debugDrawStart.X, debugDrawStart.Y, 0, Color.FromArgb(200, 0, 255, 0).ToArgb());
                verts[1] = new CustomVertex.PositionColored(debugDrawEnd.X, debugDrawEnd.Y, 0, Color.FromArgb(200, 0, 255, 0).ToArgb());
                vb.Unlock();
            }
        }
        #endregion

        #region lic

        /// <summary>
        /// The back buffer surface is saved and restored so only this pass lands in licTexture.
        /// Render calls this before its own BeginScene, so the two scenes never nest.
        /// </summary>
        void GenerateLicTexture()
        {
            // set render target to texture
            Surface backBuffer = device.GetRenderTarget(0);
            // The auto depth buffer is shared; it is as large as the panel, like the texture.
            device.SetRenderTarget(0, licTexture.GetSurfaceLevel(0));

            // clear it
            device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, Color.Black, 1.0f, 0);
            device.BeginScene();

            // generate LIC
            effect.Technique = "LicGeneration";
            device.VertexFormat = CustomVertex.PositionTextured.Format;
            device.SetStreamSource(0, vertexBufferLic, 0);
            int passesCount = effect.Begin(0);
            for (int i = 0; i < passesCount; i++)
            {
                effect.BeginPass(i);
                {
                    device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
                }
                effect.EndPass();
            }
            effect.End();

            device.EndScene();

            // reset render target
            device.SetRenderTarget(0, backBuffer);

            // set texture for shader
            effect.SetValue("texLic", licTexture);
            isLicCreated = true;
        }

        #endregion lic

        /// <summary>
        /// Progress reports are switched on because the worker calls ReportProgress, which throws
        /// when reporting is off.
        /// </summary>
        void InitializeBwRenderStreamlines()
        {
            this.bwRenderStreamlines.DoWork += new DoWorkEventHandler(bwRenderStreamlines_DoWork);
            this.bwRenderStreamlines.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwRenderStreamlines_RunWorkerCompleted);
            this.bwRenderStreamlines.ProgressChanged += new ProgressChangedEventHandler(bwRenderStreamlines_ProgressChanged);
            this.bwRenderStreamlines.WorkerReportsProgress = true;
            this.bwRenderStreamlines.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread; every device call it leads to goes through
        /// d3dPanel.Invoke.
        /// </summary>
        void bwRenderStreamlines_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            CreateEvenlyspacedStreamlines(worker, e);
        }

        /// <summary>
        /// Runs on the UI thread. The label shows the number of the line being traced, one past the
        /// stored count; progress 0, reported while searching, sets marquee speed 25, and 1, after
        /// a line is added, sets 50.
        /// </summary>
        void bwRenderStreamlines_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            labelCurrentlyAnalyzingNo.Text = "" + (streamlines.Count + 1);
            progressBarStreamlines.MarqueeAnimationSpeed = (e.ProgressPercentage == 0 ? 25 : 50);
        }

        /// <summary>
        /// An error is written to the console and then treated like a cancellation, so the labels
        /// return to idle.
        /// </summary>
        void bwRenderStreamlines_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Console.WriteLine(e.Error.Message);
                FinalizeStreamlineIntegration(false);
            }
            else if (e.Cancelled)
            {
                FinalizeStreamlineIntegration(false);
            }
            else
            {
                FinalizeStreamlineIntegration(true);
            }
        }

        /// <summary>
        /// Works like a queue: the line at currentIndex is searched for a free seed beside it, each
        /// new line is appended and gets its turn later, and the index moves on only when a line
        /// has no free spot left. The run ends once every line has been searched.
        /// </summary>
        void CreateEvenlyspacedStreamlines(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // With manual seeding on, this keeps the lines placed by hand and the new lines are
            // spaced around them.
            ClearStreamlines(false); //remove old ones

            // The first seed is the centre of the quad in normalized 0..1 coordinates; if that
            // line gets no vertices the list stays empty and the loop below never runs.
            CreateStreamline(new Vector2(0.5f, 0.5f), worker, e);

            int currentIndex = 0;
            // Carries the sample index where the last successful search stopped, so the next
            // search on the same line resumes there instead of at its start.
            int startPositionInCurrentStreamline = 0;
            Vector2 newSeedPoint = new Vector2();
            while (currentIndex < streamlines.Count)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                worker.ReportProgress(0);

                // Once shuttingDown is set, no search is made and the index simply runs to the end
                // of the list.
                if (!shuttingDown && FindSeedpointCandidate(streamlines[currentIndex], ref startPositionInCurrentStreamline, ref newSeedPoint, worker, e))
                {
                    CreateStreamline(newSeedPoint, worker, e);
                    // Invoke blocks until the UI thread has drawn, so each new line appears as
                    // soon as it is stored.
                    d3dPanel.Invoke(new MethodInvoker(Render));
                    worker.ReportProgress(1);
                }
                else
                {
                    currentIndex++;
                }
            }
        }

        /// <summary>
        /// Walks consecutive sample pairs from the saved position and tries a point dSep away,
        /// perpendicular to the pair, on one side and then the other. A point is accepted when no
        /// stored sample lies within dSep of it, and it is returned in the normalized coordinates
        /// CreateStreamline expects.
        /// </summary>
        private bool FindSeedpointCandidate(Streamline streamline, ref int currentPositionWithinStreamline, ref Vector2 newSeedPoint, BackgroundWorker worker, DoWorkEventArgs e)
        {
            bool found = false;
            try
            {
                List<Vector2> streamlineSamplepoints = streamline.streamlineSamplepoints;
                // i is recorded before the loop's increment stops it, so the next call starts on
                // the same pair again; that spot is now taken by the new line, so the search moves
                // past it.
                for (int i = currentPositionWithinStreamline;
                    i + 1 < streamlineSamplepoints.Count && !found;
                    i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return false;
                    }

                    // seedpoint to the "right" of streamline
                    newSeedPoint = streamlineSamplepoints[i] + GetNormalDistance(streamlineSamplepoints[i], streamlineSamplepoints[i + 1], (float)Math.PI / 2, dSep);
                    // IsFarEnoughAway returns 0 when a sample lies within the given distance.
                    found = IsFarEnoughAway(newSeedPoint, dSep) != 0;
                    if (!found)
                    {
                        // seedpoint to the "left" of streamline
                        newSeedPoint = streamlineSamplepoints[i] + GetNormalDistance(streamlineSamplepoints[i], streamlineSamplepoints[i + 1], -(float)Math.PI / 2, dSep);
                        found = IsFarEnoughAway(newSeedPoint, dSep) != 0;
                    }
                    if (found)
                    {
                        // Inverts the mapping RunAlongStreamline uses from grid to view space.
                        // Example with ratio2D 0.5: X 0.25 becomes 0.25 / 2 / 0.5 + 0.5 = 0.75,
                        // and Y -0.5 becomes -0.25 + 0.5 = 0.25.
                        newSeedPoint.X = (ratio2D < 1 ? newSeedPoint.X / 2 / ratio2D + 0.5f : newSeedPoint.X / 2 + 0.5f);
                        newSeedPoint.Y = (ratio2D < 1 ? newSeedPoint.Y / 2 + 0.5f : newSeedPoint.Y / 2 * ratio2D + 0.5f);
                        currentPositionWithinStreamline = i;
                    }

                    // The line is centred on the sample and reaches the candidate on one side,
                    // mirrored on the other.
                    if (showSeedpointLookup && i % 10 == 0)
                    {
                        // visualize integrationlookupline for debugging purposes
                        debugDrawStart = streamlineSamplepoints[i] - (newSeedPoint - streamlineSamplepoints[i]);
                        debugDrawEnd = streamlineSamplepoints[i] + (newSeedPoint - streamlineSamplepoints[i]);
                        // the UI thread, which draws with the device, rebuilds the buffer and renders
                        d3dPanel.Invoke(new MethodInvoker(delegate
                        {
                            if (vertexBufferDebug != null)
                                vertexBufferDebug.Dispose();
                            // Right after the Dispose above, the old buffer reports Disposed, so a
                            // fresh buffer is built on every call.
                            if (vertexBufferDebug == null || (vertexBufferDebug != null && vertexBufferDebug.Disposed))
                            {
                                vertexBufferDebug = new VertexBuffer(typeof(CustomVertex.PositionColored), 2, device, Usage.WriteOnly, CustomVertex.PositionColored.Format, Pool.Default);
                                vertexBufferDebug.Created += new EventHandler(this.OnCreateDebug);
                                OnCreateDebug(vertexBufferDebug, null);
                            }
                            Render();
                        }));
                    }
                }
                // An exhausted line resets the position to 0 for the next line the caller moves on
                // to.
                if (!found)
                    currentPositionWithinStreamline = 0;
            }
            catch (Exception)
            {
                // Any exception counts as no candidate, so the caller moves on to the next line.
                return false;//collection has been changed, but better chance next time
            }
            return found;
        }

        /// <summary>
        /// Streamline-Generation through LvD integration
        /// </summary>
        /// <param name="pos"></param>
        void CreateStreamline(Vector2 pos, BackgroundWorker worker, DoWorkEventArgs e)
        {
            // worker and e are null when a click seeds a line from the UI thread; each
            // cancellation check tests worker first.
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // streamlineVerts is a shared field. It is reused per streamline and is read by
            // OnCreateStreamline when the buffer is first filled; the streamline keeps a copy.
            streamlineVerts.Clear();
            List<Vector2> streamlineSamplepoints = new List<Vector2>();

            #region calculate streamline
            #region calculate data for streamline from startingpoint to end
            // pos is normalized 0..1 and is scaled to grid cells. Example: 0.5 on a grid 256 cells
            // wide gives 128.
            Vector3 startPointAndDir = new Vector3(pos.X * ghd.resampledSize.X, pos.Y * ghd.resampledSize.Y, 0);
            // Each trace adds the seed itself as its first sample, since the check and the append
            // come before the first step.
            RunAlongStreamline(startPointAndDir, ref streamlineSamplepoints, true, worker, e);
            #endregion

            #region do stuff to beginning of streamline
            int endOfForwardTakePart = 0;
            if (doStreamlineTapering)
            {
                //take care for tapering at the beginning of streamline
                if (streamlineVerts.Count > 2)
                {
                    //first vertex (+ multiplicated second/last..) will be rendered as line, taper at second point
                    streamlineVerts.RemoveAt(0);
                    streamlineVerts.Insert(0, new CustomVertex.PositionColored(streamlineVerts[1].Position, streamlineVerts[1].Color));
                }
                // The count at this point is the index the backward trace's first vertex will
                // take, since reversing does not change it.
                endOfForwardTakePart = streamlineVerts.Count;
            }
            if (doGlyphMapping)
            {
                if (streamlineVerts.Count > 3)
                {
                    // The two copies sit one vertex spacing before vertex 0, extrapolated from the
                    // vector between vertices 2 and 3. Example: vertex 0 at (0,0), 2 at (0.1,0)
                    // and 3 at (0.2,0) give (-0.1, 0).
                    Vector3 extension = streamlineVerts[0].Position - (streamlineVerts[3].Position - streamlineVerts[2].Position);
                    streamlineVerts.Insert(0, new CustomVertex.PositionColored(extension, streamlineFixedColor.ToArgb()));
                    streamlineVerts.Insert(0, new CustomVertex.PositionColored(extension, streamlineFixedColor.ToArgb()));
                }
            }
            #endregion
            // Reversing makes the forward part run from its far end back to the seed, so the
            // backward trace appends in order and the final list runs from one end of the line to
            // the other.
            streamlineVerts.Reverse();
            streamlineSamplepoints.Reverse();
            #region calculate data for streamline from startingpoint to beginning
            RunAlongStreamline(startPointAndDir, ref streamlineSamplepoints, false, worker, e);
            #endregion
            #region do stuff to end of streamline
            // Removes the backward trace's first vertex, which repeats the seed.
            if (doStreamlineTapering && endOfForwardTakePart > 0 && endOfForwardTakePart < streamlineVerts.Count)
            {
                // remove connecting vertex
                streamlineVerts.RemoveAt(endOfForwardTakePart);
            }
            #endregion
            #endregion

            // A line whose first sample already lay too close to another line has no vertices and
            // is dropped; shuttingDown stops lines from being stored during shutdown.
            if (streamlineVerts.Count > 0 && !shuttingDown)
            {
                // add sample points to "list of lists" which will be used when checking if distance between seedpoint is far enough away
                streamlineSamplepoints.ForEach(AddToGrid);

                // save streamline in vertexbuffer to be used for rendering; the UI thread, which
                // draws with the device, makes the buffer and adds the line for the worker
                d3dPanel.Invoke(new MethodInvoker(delegate
                {
                    // The buffer is filled before it goes into the list, which makes
                    // OnCreateStreamline copy streamlineVerts. The stored struct keeps its own
                    // array, so reusing streamlineVerts for the next line leaves it untouched.
                    // Invoke is synchronous, so the worker does not clear the list before the copy
                    // is made.
                    VertexBuffer vb = new VertexBuffer(typeof(CustomVertex.PositionColored), streamlineVerts.Count, device, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                    OnCreateStreamline(vb, null);
                    vb.Created += new EventHandler(this.OnCreateStreamline);
                    streamlines.Add(new Streamline(vb, streamlineSamplepoints, streamlineVerts.Count, streamlineVerts.ToArray()));
                }));
            }
        }

        #region private drawing functions
        /// <summary>
        /// The unit direction from p1 to p2 is rotated about Z and scaled. Example: p1 (0,0), p2
        /// (0.5,0), angle pi/2 and distance 0.1 give (0, 0.1) under the row-vector RotationZ
        /// convention.
        /// </summary>
        Vector2 GetNormalDistance(Vector2 p1, Vector2 p2, float angle, float distance)
        {
            Vector2 dir = p2 - p1;
            dir.Normalize();
            dir.TransformCoordinate(Matrix.RotationZ(angle));
            dir.Multiply(distance);

            return dir;
        }

        /// <summary>
        /// Steps a particle from startPoint, which is in grid cells, for at most 5000 steps. It
        /// stops when the particle comes within dSep*dTest of an existing
        /// streamline, leaves the grid, or moves less than singularityThreshold over a check
        /// interval. Each accepted step appends one vertex and one sample in view space. Tapering
        /// and glyph mapping then rewrite the tail of the vertex list in place.
        /// </summary>
        void RunAlongStreamline(Vector3 startPoint, ref List<Vector2> streamlineSamplepoints, bool forward, BackgroundWorker worker, DoWorkEventArgs e)
        {
            Vector3 currPoint = new Vector3(startPoint.X, startPoint.Y, startPoint.Z);
            // Starting at float.MaxValue makes the stall test fail on step 0, after which oldPos
            // holds the first position until step 2000.
            Vector2 oldPos = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 currPos2D = new Vector2();
            bool runTillCondition = true;
            // Counts accepted samples; it drives the alpha pattern and marks where glyphs end.
            int distanceTravelled = 0;
            for (int streamlineCount = 0; streamlineCount < 5000 && runTillCondition != false; streamlineCount++)
            {
                if (worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Grid cells map to -1..1 and then to the quad's aspect. Example: X 192 on a grid
                // 256 wide gives (0.75 - 0.5) * 2 = 0.5, and ratio2D 0.5 scales that to 0.25.
                currPos2D.X = ((currPoint.X / (float)ghd.resampledSize.X) - 0.5f) * 2;
                currPos2D.Y = ((currPoint.Y / (float)ghd.resampledSize.Y) - 0.5f) * 2;

                // aspect ratio needs to be taken into account
                if (ratio2D < 1)
                {
                    currPos2D.X = currPos2D.X * ratio2D;
                }
                else
                {
                    currPos2D.Y = currPos2D.Y / ratio2D;
                }

                // check if we are far enough away from other streamlines
                float distToOtherStreamlines = IsFarEnoughAway(currPos2D, dSep * dTest);
                if (distToOtherStreamlines != 0)
                {
                    distanceTravelled++;
                    // The coefficient is written into vertex alpha, scaled to 0..255.
                    float textureCoef = GetTextureCoefAtPos(distanceTravelled, TextureWidth, forward);
                    int textureCoefAsColor = Color.FromArgb((int)(textureCoef * 255), streamlineFixedColor).ToArgb();
                    streamlineVerts.Add(new CustomVertex.PositionColored(currPos2D.X, currPos2D.Y, 0, textureCoefAsColor));
                    streamlineSamplepoints.Add(currPos2D);

                    #region doStreamlineTapering
                    if (doStreamlineTapering && distanceTravelled > 2)
                    {
                        // 1 at dSep or more, falling linearly to 0 at dTest*dSep. Example: dSep
                        // 0.05, dTest 0.5 and a distance of 0.0375 give (0.0375 - 0.025) / 0.025 =
                        // 0.5. With no samples nearby the distance is float.MaxValue, so the
                        // result is 1.
                        float thicknessCoef = (distToOtherStreamlines >= dSep ? 1 : (distToOtherStreamlines - dTest * dSep) / (dSep - dTest * dSep));
                        TaperStreamline(streamlineSamplepoints, currPos2D, forward, thicknessCoef, textureCoef, doStreamlineEmboss, streamlineVerts);
                    }
                    #endregion

                    #region doGlyphMapping
                    // A glyph closes after every glyphSize accepted samples.
                    if (doGlyphMapping && distanceTravelled % glyphSize == 0)
                    {
                        CreateGlyph(streamlineSamplepoints, streamlineVerts, currPos2D, forward, doStreamlineEmboss);
                    }
                    #endregion

                    // check for singularities (low velocity found)
                    bool foundSingularity = (Math.Abs(oldPos.X - currPos2D.X) < singularityThreshold &&
                        Math.Abs(oldPos.Y - currPos2D.Y) < singularityThreshold);
                    if (foundSingularity)
                    {
                        singularities.Add(currPos2D);
                    }

                    // stop streamline-generation if we reached borders or we attained some singularity (zero-vector)
                    if (currPoint.X > ghd.resampledSize.X || currPoint.X < 0 || currPoint.Y > ghd.resampledSize.Y || currPoint.Y < 0 ||
                        foundSingularity)
                    {
                        runTillCondition = false;
                    }
                    else
                    {
                        // integrate way of current particle
                        currPoint += IntegrateStreamline(currPoint, forward, dT, integrationMethod);
                    }

                    // The reference position is taken at steps 0, 2000 and 4000, so a line that
                    // keeps moving, such as one on a closed orbit, still ends after 5000 steps.
                    if (streamlineCount % 2000 == 0)   //check for singularities every x integration steps
                    {
                        oldPos.X = currPos2D.X;
                        oldPos.Y = currPos2D.Y;
                    }

                }
                else
                {
                    runTillCondition = false;
                }
            }
            #region glyph-mapping
            // Leftover samples after the last full glyph are trimmed except the last one. Example:
            // glyphSize 10 and 23 samples leave 3, so 2 vertices are removed starting three from
            // the end.
            if (doGlyphMapping && distanceTravelled % glyphSize != 0)
            {
                //after the runtime of this method, there might be some vertices left over, which don't fit into another arrow
                streamlineVerts.RemoveRange(streamlineVerts.Count - distanceTravelled % glyphSize, distanceTravelled % glyphSize - 1);
            }
            #endregion
        }

        /// <summary>
        /// Positions are in grid cells and are truncated to the cell that holds them; every index
        /// is clamped into the grid. Example: (10.7, 5.2) reads cell (10, 5).
        /// </summary>
        Vector3 IntegrateStreamline(Vector3 currPoint, bool forward, float dT, int integrationMethod)
        {
            Vector3 retVal = new Vector3();
            Vector3 vecFwd = new Vector3();

            int currPointOnGridX = ValidateOutOfBounds((int)currPoint.X, 0, (int)GridHeaderData.resampledSize.X - 1);
            int currPointOnGridY = ValidateOutOfBounds((int)currPoint.Y, 0, (int)GridHeaderData.resampledSize.Y - 1);
            switch (integrationMethod)
            {
                case 0:
                    // Method 0 looks half a step ahead along the local vector, reads the vector in
                    // that cell, and takes the full step with it.
                    int x = ValidateOutOfBounds((int)(currPoint.X + (forward ? 1 : -1) * resampledStreamvectors[currPointOnGridX, currPointOnGridY].X * dT / 2), 0, (int)GridHeaderData.resampledSize.X - 1);
                    int y = ValidateOutOfBounds((int)(currPoint.Y + (forward ? 1 : -1) * resampledStreamvectors[currPointOnGridX, currPointOnGridY].Y * dT / 2), 0, (int)GridHeaderData.resampledSize.Y - 1);
                    vecFwd = resampledStreamvectors[x, y];
                    retVal = (float)(forward ? 1 : -1) * vecFwd * dT;
                    break;
                case 1:
                    vecFwd = resampledStreamvectors[currPointOnGridX, currPointOnGridY];
                    retVal = (float)(forward ? 1 : -1) * vecFwd * dT;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Replaces the vertex of the previous sample with two points on either side of it, offset
        /// along the normal of the direction from three samples back to the new one. The strip
        /// grows by one vertex per call. Example: streamlineWidth 100 and thicknessCoef 0.5 give an
        /// offset of 0.005.
        /// </summary>
        void TaperStreamline(List<Vector2> streamlineSamplepoints, Vector2 newSamplePoint, bool forward, float thicknessCoef, float textureCoef, bool doStreamlineEmboss, List<CustomVertex.PositionColored> streamlineVerts)
        {
            Vector2 taperDir = GetNormalDistance(streamlineSamplepoints[streamlineSamplepoints.Count - 3],
                newSamplePoint,
                forward ? (float)(Math.PI / 2) : (float)(-Math.PI / 2),
                thicknessCoef * 1.0f / streamlineWidth);
            // This copy keeps the old vertex's colour; the opposite point gets the current
            // coefficient, halved when embossing.
            CustomVertex.PositionColored fractionBehindLastVertex = new CustomVertex.PositionColored(streamlineVerts[streamlineVerts.Count - 2].Position,
                streamlineVerts[streamlineVerts.Count - 2].Color);
            fractionBehindLastVertex.X -= taperDir.X;
            fractionBehindLastVertex.Y -= taperDir.Y;
            taperDir.Add(streamlineSamplepoints[streamlineSamplepoints.Count - 2]);
            float embossCoef = (doStreamlineEmboss ? 0.5f : 1.0f);
            streamlineVerts.RemoveAt(streamlineVerts.Count - 2);
            streamlineVerts.Insert(streamlineVerts.Count - 1, fractionBehindLastVertex);
            streamlineVerts.Insert(streamlineVerts.Count - 1, new CustomVertex.PositionColored(taperDir.X, taperDir.Y, 0, Color.FromArgb((int)(textureCoef * 255 * embossCoef), streamlineFixedColor).ToArgb()));
        }

        /// <summary>
        /// Turns the last glyphSize vertices into one wedge: a wide point offset glyphSize * 0.0007
        /// sideways, then the last vertex twice. Example with glyphSize 4: v1, v2, v3, v4 becomes
        /// sep, v4, v4.
        /// </summary>
        private void CreateGlyph(List<Vector2> streamlineSamplepoints, List<CustomVertex.PositionColored> streamlineVerts, Vector2 newSamplePoint, bool forward, bool doStreamlineEmboss)
        {
            // The wide point sits forward at the glyph's first sample and backward at the newest
            // sample; both are the upstream end of the glyph in the flow.
            Vector2 separation = GetNormalDistance(streamlineSamplepoints[streamlineSamplepoints.Count - glyphSize],
                newSamplePoint,
                forward ? (float)(-Math.PI / 2) : (float)(Math.PI / 2),
                glyphSize * 0.0007f);
            // The index is clamped because the first glyph of a line has no sample before its
            // start.
            separation.Add(forward ? streamlineSamplepoints[ValidateOutOfBounds(streamlineSamplepoints.Count - glyphSize - 1, 0, streamlineSamplepoints.Count - 1)] : newSamplePoint);
            streamlineVerts.RemoveRange(streamlineVerts.Count - glyphSize, glyphSize - 1);
            streamlineVerts.Add(streamlineVerts[streamlineVerts.Count - 1]); //Insert connecting vertex
            float embossCoef = (doStreamlineEmboss ? 0.5f : 1.0f);
            CustomVertex.PositionColored colorVertexAtSeparation = new CustomVertex.PositionColored(
                new Vector3(separation.X, separation.Y, 0),
                Color.FromArgb((int)(Color.FromArgb(streamlineVerts[streamlineVerts.Count - (forward ? 1 : 2)].Color).A * embossCoef), streamlineFixedColor).ToArgb());
            streamlineVerts.Insert(streamlineVerts.Count - 2, colorVertexAtSeparation);
        }

        /// <summary>
        /// Mode 0 is a sine wave, mode 1 a sawtooth, and other modes a constant 1; forward traces
        /// are inverted unless the mode is -1. Example: mode 0, width 20 and pos 5 give (1 +
        /// sin(pi/2)) / 2 = 1, inverted to 0 going forward; mode 1 gives 5 / 19, about 0.26.
        /// </summary>
        private float GetTextureCoefAtPos(float pos, float textureWidth, bool forward)
        {
            float texCoef = 1.0f;
            switch (textureGenerationMode)
            {
                case 0:
                    texCoef = (float)((1 + Math.Sin(2 * Math.PI * pos / textureWidth)) / 2);
                    break;
                case 1:
                    texCoef = (float)(pos % textureWidth) / ((float)textureWidth - 1);
                    break;
            }
            if (forward && textureGenerationMode != -1) //HACK: mode -1 is the texture mapping of the arrows...
                texCoef = 1.0f - texCoef;
            return texCoef;
        }

        /// <summary>
        /// Clamps value into min..max, and when min is above max the result is min. Example: (300,
        /// 0, 255) gives 255 and (-2, 0, 255) gives 0.
        /// </summary>
        private int ValidateOutOfBounds(int value, int min, int max)
        {
            value = (value > max ? max : value);
            value = (value < min ? min : value);
            return value;
        }

        // look in neighboring grid tiles to see if we are far enough away from them
        float IsFarEnoughAway(Vector2 p, float distance)
        {
            // Same cell keys as AddToGrid; truncation toward zero sends small negative and small
            // positive values to cell 0. Example: dSep 0.05 and p (0.12, -0.03) give cell (2, 0).
            Point gridPoint = new Point((int)(p.X / dSep), (int)(p.Y / dSep));
            Point[] adjacentAndSelfGridpoints = new Point[] { 
                new Point(gridPoint.X, gridPoint.Y),
                new Point(gridPoint.X+1, gridPoint.Y+1),
                new Point(gridPoint.X+1, gridPoint.Y),
                new Point(gridPoint.X+1, gridPoint.Y-1),
                new Point(gridPoint.X, gridPoint.Y+1),
                new Point(gridPoint.X, gridPoint.Y-1),
                new Point(gridPoint.X-1, gridPoint.Y+1),
                new Point(gridPoint.X-1, gridPoint.Y),
                new Point(gridPoint.X-1, gridPoint.Y-1)
            };
            // The result is 0 once any sample lies within distance, otherwise the smallest
            // distance found, or float.MaxValue when the nine cells are empty; callers treat any
            // nonzero value as far enough.
            float currMinDistance = float.MaxValue;
            for (int i = 0; i < adjacentAndSelfGridpoints.Length && currMinDistance != 0; i++)
            {
                if (samplePointGrid.ContainsKey(adjacentAndSelfGridpoints[i]))
                {
                    try
                    {
                        List<Vector2> testPoints = samplePointGrid[adjacentAndSelfGridpoints[i]];
                        foreach (Vector2 v in testPoints)
                        {
                            if (currMinDistance == 0)
                                break;

                            float testDistance = Distance(p, v);
                            if (testDistance < currMinDistance)
                            {
                                currMinDistance = testDistance;
                            }
                            if (testDistance <= distance)
                            {
                                currMinDistance = 0;
                            }
                        }
                    }
                    catch (KeyNotFoundException) { }   //collection has been changed, but better chance next time
                }
            }
            return currMinDistance;
        }

        float Distance(Vector2 p1, Vector2 p2)
        {
            // Plain Euclidean distance between two view-space points.
            return (float)Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));
        }

        void AddToGrid(Vector2 v)
        {
            // Copies each point into the list of its dSep-sized cell, creating the list on first
            // use.
            Point gridPoint = new Point((int)(v.X / dSep), (int)(v.Y / dSep));
            if (samplePointGrid.ContainsKey(gridPoint))
            {
                samplePointGrid[gridPoint].Add(new Vector2(v.X, v.Y));
            }
            else
            {
                List<Vector2> pointList = new List<Vector2>();
                pointList.Add(new Vector2(v.X, v.Y));
                samplePointGrid.Add(gridPoint, pointList);
            }
        }

        #endregion private drawing functions

        #region private rendering functions

        void SetupMatrices()
        {
            // Float division, so a 800 by 600 panel gives 1.333.
            float ratio = d3dPanel.Width / (float)d3dPanel.Height;

            // Moving a tenth of the gap per frame gives an easing that slows near the target;
            // Render keeps calling this until every gap is under 0.005.
            alpha += (targetAlpha - alpha) / 10.0f;
            beta += (targetBeta - beta) / 10.0f;
            zoom += (targetZoom - zoom) / 10.0f;
            cameraPos.X += (cameraTargetPos.X - cameraPos.X) / 10.0f;
            cameraPos.Y += (cameraTargetPos.Y - cameraPos.Y) / 10.0f;

            #region set projection matrix

            // The branches fit the view volume to both the panel and the quad. Example: ratio2D 1,
            // a 800 by 600 panel and zoom 0.4 take the branch giving width 0.533 and height 0.4,
            // matching the panel's aspect.
            if (ratio2D < 1)
            {
                if (ratio / ratio2D < 1)
                {
                    if (d3dPanel.Width / ratio2D > d3dPanel.Height)
                    {
                        matProjection = Matrix.PerspectiveLH(zoom * ratio * ratio2D, zoom * ratio2D, 1.0f, 100.0f);
                    }
                    else
                    {
                        matProjection = Matrix.PerspectiveLH(zoom * ratio2D, zoom / ratio * ratio2D, 1.0f, 100.0f);
                    }
                }
                else
                {
                    if (d3dPanel.Width > d3dPanel.Height * ratio2D)
                    {
                        matProjection = Matrix.PerspectiveLH(zoom * ratio, zoom, 1.0f, 100.0f);
                    }
                    else
                    {
                        matProjection = Matrix.PerspectiveLH(zoom, zoom / ratio, 1.0f, 100.0f);
                    }
                }
            }
            else
            {
                if (ratio / ratio2D > 1)
                {
                    if (d3dPanel.Width > d3dPanel.Height * ratio2D)
                    {
                        matProjection = Matrix.PerspectiveLH(zoom * ratio / ratio2D, zoom / ratio2D, 1.0f, 100.0f);
                    }
                    else
                    {
                        matProjection = Matrix.PerspectiveLH(zoom / ratio2D, zoom / ratio / ratio2D, 1.0f, 100.0f);
                    }
                }
                else
                {
                    if (d3dPanel.Width / ratio2D > d3dPanel.Height)
                    {
                        matProjection = Matrix.PerspectiveLH(zoom * ratio, zoom, 1.0f, 100.0f);
                    }
                    else
                    {
                        matProjection = Matrix.PerspectiveLH(zoom, zoom / ratio, 1.0f, 100.0f);
                    }
                }
            }
            #endregion

            // The camera always looks straight down -Z at the point below it, and the up vector
            // along -Y makes larger view-space Y appear lower on screen.
            matView = Matrix.LookAtLH(cameraPos,
                new Vector3(cameraPos.X, cameraPos.Y, 0),
                new Vector3(0, -1, 0)
            );
            device.Transform.View = matView;
            device.Transform.Projection = matProjection;
            // The fixed-function draws use this world rotation; the effect receives the same
            // rotation as viewRotationM.
            device.Transform.World = Matrix.RotationX(alpha) * Matrix.RotationY(-beta);
        }

        /// <summary>
        /// A triangle strip of n vertices holds n - 2 triangles and a line strip n - 1 segments;
        /// tapering and glyph mapping both build strips.
        /// </summary>
        void RenderStreamline(Streamline streamline)
        {
            device.SetStreamSource(0, streamline.vb, 0);
            int passesCount = effect.Begin(0);
            for (int i = 0; i < passesCount; i++)
            {
                effect.BeginPass(i);
                try
                {
                    if (doStreamlineTapering || doGlyphMapping)
                        device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, streamline.numVerts - 2);
                    else
                        device.DrawPrimitives(PrimitiveType.LineStrip, 0, streamline.numVerts - 1);
                }
                catch (AccessViolationException) { }
                effect.EndPass();
            }
            effect.End();
        }

        void RenderSingularityIcons(Vector2 position)
        {
            // The torus is flattened to 40 percent in Z, moved to the marker's position on the
            // quad, then rotated with the scene; it is drawn with fixed-function lighting and the
            // material set in OnResetDevice.
            device.Transform.World = Matrix.Scaling(1, 1, 0.4f) * Matrix.Translation(position.X, position.Y, 0.0f) * Matrix.RotationX(alpha) * Matrix.RotationY(-beta);
            singularityIconMesh.DrawSubset(0);
        }

        void DisposeStreamline(Streamline streamline)
        {
            streamline.vb.Dispose();
        }

        /// <summary>
        /// Waits with the same message pumping as CleanUpAndShutdown, keeps hand-placed lines
        /// through ClearStreamlines(false), and redraws.
        /// </summary>
        void CancelStreamlineGeneration()
        {
            bwRenderStreamlines.CancelAsync();
            while (this.bwRenderStreamlines.IsBusy)
            {
                Application.DoEvents();
            }
            ClearStreamlines(false);
            Render();
        }

        /// <summary>
        /// Starts the worker only for automatic seeding with streamlines shown. Every caller
        /// cancels first and waits, so RunWorkerAsync never finds the worker busy.
        /// </summary>
        void RestartStreamlineGeneration()
        {
            Render();
            if (!manualSeeding && renderStreamlines)
            {
                labelStreamlineStatus.Text = "Integrating Streamline #";
                progressBarStreamlines.Style = ProgressBarStyle.Marquee;
                progressBarStreamlines.MarqueeAnimationSpeed = 50;
                progressBarStreamlines.Visible = true;
                bwRenderStreamlines.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Draws the texture as a screen-space sprite, taking a panel-sized source rectangle from
        /// it.
        /// </summary>
        void ShowTexture(Texture texture)
        {
            using (Sprite sprite = new Sprite(device))
            {
                sprite.Begin(0);
                sprite.Draw(
                    texture,
                    new Rectangle(0, 0, d3dPanel.Width, d3dPanel.Height),
                    new Vector3(0, 0, 0),
                    new Vector3(0, 0, 1),
                    Color.White);
                sprite.End();
            }
        }
        #endregion

        #region mouse events
        private void this_MouseDown(object sender, MouseEventArgs e)
        {
            isMouseDown = true;
            // The down position is kept for the click test in MouseUp, and the same values start
            // the drag deltas.
            mouseMoveX = mouseDownX = e.X;
            mouseMoveY = mouseDownY = e.Y;
        }

        void this_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
            // Only a left click that did not move while held seeds a line.
            if (renderStreamlines && manualSeeding && e.Button == MouseButtons.Left && mouseDownX == e.X && mouseDownY == e.Y)
            { //only do it if streamlines are rendered and on a left-click that did not move the mouse
                // Freezing the targets at the current values stops the view from moving, so the
                // ray is cast through the scene as it is on screen.
                targetAlpha = alpha;
                targetBeta = beta;
                cameraTargetPos.X = cameraPos.X;
                cameraTargetPos.Y = cameraPos.Y;
                cameraTargetPos.Z = cameraPos.Z;
                targetZoom = zoom;

                Vector3 ray0 = new Vector3(e.X, e.Y, 1);
                Vector3 ray1 = new Vector3(e.X, e.Y, 100);
                SetupMatrices();
                // Passing the world rotation to Unproject puts the ray in the quad's own unrotated
                // coordinates, so the quad triangles can be given without rotation.
                ray0.Unproject(device.Viewport, device.Transform.Projection, device.Transform.View, device.Transform.World);
                ray1.Unproject(device.Viewport, device.Transform.Projection, device.Transform.View, device.Transform.World);
                // ray1 turns from a second point into the ray's direction, as IntersectTri
                // expects.
                ray1.Subtract(ray0);
                bool isFrontFace = true;
                IntersectInformation intersectInformation = new IntersectInformation();
                if (ratio2D < 1)
                {
                    // The first triangle is the top-right half of the quad; if it is missed, the
                    // bottom-left half is tried and isFrontFace is cleared.
                    if (!Geometry.IntersectTri(new Vector3(1 * ratio2D, 1, 0), new Vector3(-1 * ratio2D, 1, 0), new Vector3(1 * ratio2D, -1, 0), ray0, ray1, out intersectInformation))
                    {
                        isFrontFace = false;
                        Geometry.IntersectTri(new Vector3(-1 * ratio2D, -1, 0), new Vector3(1 * ratio2D, -1, 0), new Vector3(-1 * ratio2D, 1, 0), ray0, ray1, out intersectInformation);
                    }
                }
                else
                {
                    if (!Geometry.IntersectTri(new Vector3(1, 1 / ratio2D, 0), new Vector3(-1, 1 / ratio2D, 0), new Vector3(1, -1 / ratio2D, 0), ray0, ray1, out intersectInformation))
                    {
                        isFrontFace = false;
                        Geometry.IntersectTri(new Vector3(-1, -1 / ratio2D, 0), new Vector3(1, -1 / ratio2D, 0), new Vector3(-1, 1 / ratio2D, 0), ray0, ray1, out intersectInformation);
                    }
                }
                // U and V are barycentric weights on the hit triangle; for the second triangle
                // they equal the normalized 0..1 coordinates directly.
                Vector2 seedPoint = new Vector2(intersectInformation.U, intersectInformation.V);
                if (isFrontFace)
                {
                    // For the first triangle the axes run from the opposite corner, so both are
                    // flipped. Example: a click at the centre of a square quad hits at U = V = 0.5
                    // and seeds (0.5, 0.5).
                    seedPoint.X = 1 - seedPoint.X;
                    seedPoint.Y = 1 - seedPoint.Y;
                }
                // Traced on the UI thread with no worker, so it cannot be cancelled, and its
                // Invoke runs synchronously.
                CreateStreamline(seedPoint, null, null);
                Render();
            }
        }

        private void this_MouseMove(object sender, MouseEventArgs e)
        {
            // rotate view
            if (isMouseDown && e.Button == MouseButtons.Right)
            {
                // One pixel turns the view by 0.01 radian.
                targetAlpha += (mouseMoveY - e.Y) * 0.01f;
                targetBeta += (mouseMoveX - e.X) * 0.01f;
                mouseMoveX = e.X;
                mouseMoveY = e.Y;
                Render();
            } // move camera up down left right
            else if (isMouseDown && e.Button == MouseButtons.Left)
            {
                // The pan is scaled by zoom so it keeps pace with the view. Example: at zoom 0.4,
                // a 100-pixel drag moves the target by 100 * 0.03 * 0.4 / 10 = 0.12.
                cameraTargetPos.X += (mouseMoveX - e.X) * 0.03f * zoom / 10;
                cameraTargetPos.Y += (mouseMoveY - e.Y) * 0.03f * zoom / 10;
                mouseMoveX = e.X;
                mouseMoveY = e.Y;
                Render();
            }
        }

        private void this_MouseEnter(object sender, EventArgs e)
        {
            d3dPanel.Focus(); //needed so that mouse-wheel works on panel even if there is no click somewhere
        }

        private void this_MouseWheel(object sender, MouseEventArgs e)
        {
            // One wheel notch of 120 lowers targetZoom by 0.024, zooming in.
            targetZoom -= (e.Delta / 5000.0f);
            Render();
        }

        private void this_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // false lets the view glide back to its home position over several frames.
                ResetView(false);
                Render();
            }
        }
        #endregion

        #endregion

        #region properties

        public Device Device
        {
            get
            {
                return device;
            }
            set
            {
                // Only the field is replaced; no buffers or effect are rebuilt for the new device.
                device = value;
            }
        }
        public float Zoom
        {
            get { return zoom; }
            // Sets only the current value; targetZoom stays, so the next Render eases back toward
            // it.
            set { zoom = value; }
        }
        public float Ratio2D
        {
            // ArrowSize and DSep read ratio2D when they are set, so ratio2D needs setting before
            // them.
            set
            {
                ratio2D = value;
                effect.SetValue("ratio2D", ratio2D);
                // Rewrites the managed background quad in place for the new aspect.
                OnCreateVertexBufferBg(vertexBufferBg, null);
            }
            get { return ratio2D; }
        }

        public Vector3[,] ResampledStreamvectors
        {
            get { return resampledStreamvectors; }
            // Read by IntegrateStreamline on the worker thread; its size must match
            // GridHeaderData.resampledSize.
            set { resampledStreamvectors = value; }
        }

        public Flows.GridHeaderData GridHeaderData
        {
            get { return ghd; }
            set { ghd = value; }
        }

        public Texture DataTexture16
        {
            get { return dataTexture16; }
            set
            {
                // The first non-null value lets Render draw.
                dataTexture16 = value;
                effect.SetValue("texData16", dataTexture16);
            }
        }
        public Texture DataTexture32F
        {
            get { return dataTexture32F; }
            set
            {
                dataTexture32F = value;
                effect.SetValue("texData32F", dataTexture32F);
            }
        }
        public Texture StreamvectorTexture
        {
            get { return streamvectorTexture; }
            set
            {
                streamvectorTexture = value;
                effect.SetValue("texStreamvector", streamvectorTexture); 
            }
        }

        public bool RenderBackground
        {
            get { return renderBackground; }
            set
            {
                // Only the flag changes; the next Render call shows the result.
                renderBackground = value;
            }
        }
        public int BackgroundType
        {
            get { return backgroundType; }
            set
            {
                backgroundType = value;
                effect.SetValue("backgroundType", backgroundType); 
            }
        }

        public bool RenderLic
        {
            get { return renderLic; }
            set
            {
                // Generating here runs outside Render, so GenerateLicTexture opens and closes its
                // own scene.
                renderLic = value;
                if (renderLic && !isLicCreated)
                    GenerateLicTexture();
            }
        }
        public float LicStepSize
        {
            set
            {
                effect.SetValue("stepSize", value);
                // Marks the image stale so the Render call below generates it again with the new
                // value.
                isLicCreated = false;
                this.Render();
            }
        }
        public float LicStepCount
        {
            set
            {
                effect.SetValue("stepCount", value);
                isLicCreated = false;
                this.Render();
            }
        }
        public float LicPosition
        {
            set
            {
                effect.SetValue("licPosition", value);
                isLicCreated = false;
                this.Render();
            }
        }
        public float LicOpacity
        {
            set
            {
                // isLicCreated is left as it is, so the stored LIC image is not generated again.
                effect.SetValue("licOpacity", value);
                this.Render();
            }
        }

        #region render arrows
        public bool RenderArrows
        {
            get { return renderArrows; }
            set
            {
                renderArrows = value;
            }
        }
        public float ArrowDist
        {
            get { return arrowDist; }
            set
            {
                // Only stored; the next frame's arrow loops use it.
                arrowDist = value;
            }
        }
        public float ArrowSize
        {
            get { return arrowSize; }
            set
            {
                arrowSize = value;
                effect.SetValue("arrowSize", ratio2D < 1 ? arrowSize * ratio2D : arrowSize / ratio2D); //the division is needed so that the arrows don't get too big for square textures (remains for beauty-reasons)
            }
        }
        public System.Drawing.Color ArrowFixedColor
        {
            get { return arrowFixedColor; }
            set
            {
                arrowFixedColor = value;
                // The 0-255 byte components are passed to the effect unchanged.
                effect.SetValue("arrowFixedColor", new ColorValue(arrowFixedColor.R, arrowFixedColor.G, arrowFixedColor.B, arrowFixedColor.A));
            }
        }
        public int ArrowColorAccordingTo
        {
            get { return arrowColorAccordingTo; }
            set
            {
                arrowColorAccordingTo = value;
                effect.SetValue("arrowColorAccordingTo", arrowColorAccordingTo);
            }
        }
        public int ArrowSizeAccordingTo
        {
            get { return arrowSizeAccordingTo; }
            set
            {
                arrowSizeAccordingTo = value;
                effect.SetValue("arrowSizeAccordingTo", arrowSizeAccordingTo);
            }
        }
        #endregion

        #region render streamlines
        public bool RenderStreamlines
        {
            get { return renderStreamlines; }
            set
            {
                // Clears even hand-placed lines before the flag changes.
                CancelStreamlineGeneration();
                ClearStreamlines(true);

                renderStreamlines = value;

                RestartStreamlineGeneration();
            }
        }
        public Color StreamlineFixedColor
        {
            get { return streamlineFixedColor; }
            set
            {
                // Existing streamlines keep the colour baked into their vertices; new lines take
                // the new one.
                streamlineFixedColor = value;
                effect.SetValue("streamlineFixedColor", new ColorValue(streamlineFixedColor.R, streamlineFixedColor.G, streamlineFixedColor.B, streamlineFixedColor.A));
            }
        }
        public int StreamlineColorAccordingTo
        {
            get { return streamlineColorAccordingTo; }
            set
            {
                streamlineColorAccordingTo = value;
                effect.SetValue("streamlineColorAccordingTo", streamlineColorAccordingTo);
            }
        }
        public int IntegrationMethod
        {
            get { return integrationMethod; }
            set
            {
                // Cancel, store, then restart, so the worker never reads a value changing
                // mid-trace.
                CancelStreamlineGeneration();

                this.integrationMethod = value;

                RestartStreamlineGeneration();
            }
        }

        public bool ManualSeeding
        {
            get { return manualSeeding; }
            set
            {
                // Cancelling under the old value decides whether lines are cleared; restarting
                // under the new one decides whether the worker runs.
                CancelStreamlineGeneration();

                manualSeeding = value;

                RestartStreamlineGeneration();
            }
        }
        public float DSep {
            get { return dSep; }
            set
            {
                CancelStreamlineGeneration();

                dSep = value;
                // Replaces the grid with one sized for the expected number of cells. Example:
                // ratio2D 1 and dSep 0.05 give 40 * 40 = 1600, and ratio2D 0.5 gives 20 * 40 =
                // 800.
                if (ratio2D < 1)
                    samplePointGrid = new Dictionary<Point, List<Vector2>>((int)(2 * ratio2D / dSep * (int)(2 / dSep)));
                else
                    samplePointGrid = new Dictionary<Point, List<Vector2>>((int)(2 / dSep * (int)(2 / ratio2D / dSep)));

                RestartStreamlineGeneration();
            }
        }
        public float DTest
        {
            get { return dTest; }
            set
            {
                CancelStreamlineGeneration();
                // A new stopping fraction only matters for lines traced after the restart.
                dTest = value;
                RestartStreamlineGeneration();
            }
        }
        public float DT
        {
            get { return dT; }
            set
            {
                CancelStreamlineGeneration();
                // A new step size only changes lines traced after the restart.
                dT = value;
                RestartStreamlineGeneration();
            }
        }
        public bool DoStreamlineTapering
        {
            get { return doStreamlineTapering; }
            set
            {
                CancelStreamlineGeneration();
                // Tapering changes how vertices are built, so lines are traced again.
                doStreamlineTapering = value;
                RestartStreamlineGeneration();
            }
        }
        public bool DoStreamlineEmboss
        {
            get { return doStreamlineEmboss; }
            set
            {
                CancelStreamlineGeneration();
                doStreamlineEmboss = value;
                RestartStreamlineGeneration();
            }
        }
        public float StreamlineWidth
        {
            get { return streamlineWidth; }
            set
            {
                CancelStreamlineGeneration();
                // The width enters the taper offset when vertices are built, so lines are traced
                // again.
                streamlineWidth = value;
                RestartStreamlineGeneration();
            }
        }

        public int TextureGenerationMode
        {
            get { return textureGenerationMode; }
            set
            {
                CancelStreamlineGeneration();
                // The alpha pattern is baked into vertices, so lines are traced again.
                textureGenerationMode = value;
                RestartStreamlineGeneration();
            }
        }
        public float TextureWidth
        {
            get { return textureWidth; }
            set
            {
                CancelStreamlineGeneration();
                textureWidth = value;
                RestartStreamlineGeneration();
            }
        }

        public bool DoGlyphMapping
        {
            get { return doGlyphMapping; }
            set
            {
                CancelStreamlineGeneration();
                // Glyph mapping changes how vertices are built, so lines are traced again.
                doGlyphMapping = value;
                RestartStreamlineGeneration();
            }
        }

        public int GlyphSize
        {
            get { return glyphSize; }
            set
            {
                CancelStreamlineGeneration();
                // Must stay positive while glyph mapping is on.
                glyphSize = value;
                RestartStreamlineGeneration();
            }
        }
        #endregion

        #region singularities
        public bool RenderSingularities
        {
            get { return renderSingularities; }
            set
            {
                // Only the flag changes; the markers appear on the next frame.
                renderSingularities = value;
            }
        }

        public float SingularityThreshold
        {
            get
            {
                return singularityThreshold;
            }


            set
            {
                CancelStreamlineGeneration();

                // The threshold is read at each stall test, so lines are traced again.
                singularityThreshold = value;

                RestartStreamlineGeneration();
            }
        }

        /// <summary>
        /// While true, FindSeedpointCandidate rebuilds the debug line and draws a frame on every
        /// tenth sample it tries, and Render draws that line.
        /// </summary>
        bool showSeedpointLookup = true;
        public bool ShowSeedpointLookup
        {
            get { return showSeedpointLookup; }
            set { showSeedpointLookup = value; }
        }

        // just debugging
        Vector2 debugDrawStart = new Vector2();
        /// <summary>
        /// Written by the worker just before it invokes OnCreateDebug on the UI thread, which reads
        /// it.
        /// </summary>
        Vector2 debugDrawEnd = new Vector2();

        #endregion

        #endregion
    }
}
