using System;
using System.Windows.Forms;
using OpenTK.Graphics;

namespace GLSharp
{
    /// <summary>
    /// A control that OpenGL draws on. Its rendering context is made with its handle, in the
    /// pixel format of PixelFormat and PixelFormatAttribute. Painting (so Refresh too) draws the
    /// frame of RenderingScene through the scene's frame controller; mouse and size changes are
    /// passed to the scene.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GLSControl : Control, IGLSControl
    {
        private PixelFormatDescriptor pixelFormat = new PixelFormatDescriptor();
        private PixelFormatAttribute pixelFormatAttribute = new PixelFormatAttribute();
        private RenderingContext context;
        private Scene renderingScene;

        public GLSControl()
        {
            // OpenGL paints all of it; WinForms must not erase it first.
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Set before the handle is created.
        /// </summary>
        public PixelFormatDescriptor PixelFormat
        {
            get { return pixelFormat; }
        }

        /// <summary>
        /// Set before the handle is created.
        /// </summary>
        public PixelFormatAttribute PixelFormatAttribute
        {
            get { return pixelFormatAttribute; }
        }

        public Control RenderingControl
        {
            get { return this; }
        }

        public RenderingContext Context
        {
            get { return context; }
        }

        /// <summary>
        /// The scene drawn here. Setting it detaches the previous scene and attaches the new one
        /// (Scene.RenderingGLSControl), which needs the handle to exist.
        /// </summary>
        public Scene RenderingScene
        {
            get { return renderingScene; }
            set
            {
                if (renderingScene == value)
                    return;
                if (renderingScene != null)
                    renderingScene.RenderingGLSControl = null;
                renderingScene = value;
                if (value != null)
                    value.RenderingGLSControl = this;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            context = new RenderingContext(this, new GraphicsMode(
                new ColorFormat(pixelFormat.ColorBits),
                pixelFormat.DepthBits,
                pixelFormat.StencilBits,
                pixelFormatAttribute.SampleBuffers != 0 ? pixelFormatAttribute.Samples : 0,
                new ColorFormat(pixelFormat.AccumBits),
                pixelFormat.DoubleBuffer ? 2 : 1,
                false));
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (renderingScene != null)
                renderingScene.OnPreRenderingContextDestruction(EventArgs.Empty);
            context.Dispose();
            context = null;
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (renderingScene != null)
                renderingScene.UpdateFrame();
            base.OnPaint(e);
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            if (renderingScene != null)
                renderingScene.OnClientSizeChanged();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (renderingScene != null)
                renderingScene.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (renderingScene != null)
                renderingScene.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (renderingScene != null)
                renderingScene.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (renderingScene != null)
                renderingScene.OnMouseWheel(e);
        }
    }
}
