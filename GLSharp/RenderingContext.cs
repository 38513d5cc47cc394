using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;

namespace GLSharp
{
    /// <summary>
    /// An OpenGL rendering context on a control's own window. It is an OpenTK GraphicsContext on
    /// the X11 window of the control's handle, using the X display of Mono's WinForms.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RenderingContext : IDisposable
    {
        /// <summary>
        /// Living contexts by their native context handle, the value wgl.GetCurrentContext gives.
        /// </summary>
        private static Dictionary<IntPtr, RenderingContext> contexts = new Dictionary<IntPtr, RenderingContext>();

        /// <summary>
        /// Returns the context with the given native handle, or null if none of ours has it.
        /// </summary>
        public static RenderingContext GetContext(IntPtr handle)
        {
            RenderingContext context;
            contexts.TryGetValue(handle, out context);
            return context;
        }

        private Control control;
        private IntPtr hdc;
        private IWindowInfo windowInfo;
        private GraphicsContext context;
        private IntPtr handle;
        private Version version;
        private string[] extensions;

        /// <summary>
        /// Creates the context on the control's window, makes it current and loads the GL entry
        /// points. The control's handle must exist.
        /// </summary>
        internal RenderingContext(Control control, GraphicsMode mode)
        {
            this.control = control;
            hdc = control.Handle;
            Type x11 = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms");
            BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
            windowInfo = Utilities.CreateX11WindowInfo(
                (IntPtr)x11.GetField("DisplayHandle", flags).GetValue(null),
                (int)x11.GetField("ScreenNo", flags).GetValue(null),
                hdc,
                (IntPtr)x11.GetField("RootWindow", flags).GetValue(null),
                IntPtr.Zero);
            context = new GraphicsContext(mode, windowInfo);
            context.MakeCurrent(windowInfo);
            context.LoadAll();

            // "4.5 (Compatibility Profile) Mesa ..." or "2.1.2 NVIDIA ..." -> the leading number.
            version = new Version(GL.GetString(StringName.Version).Split(' ')[0]);
            extensions = GL.GetString(StringName.Extensions).Split(' ');

            handle = ((IGraphicsContextInternal)context).Context.Handle;
            contexts[handle] = this;
        }

        /// <summary>
        /// The device context key of the window drawn to: the control's window handle.
        /// </summary>
        public IntPtr HDC
        {
            get { return hdc; }
        }

        /// <summary>
        /// The OpenGL version of the context.
        /// </summary>
        public Version Version
        {
            get { return version; }
        }

        /// <summary>
        /// Frames SwapBuffers waits for (0: no vsync).
        /// </summary>
        public int SwapInterval
        {
            get { return context.SwapInterval; }
        }

        public bool SupportsExtension(string name)
        {
            return Array.IndexOf(extensions, name) >= 0;
        }

        public void MakeCurrent()
        {
            context.MakeCurrent(windowInfo);
        }

        /// <summary>
        /// Shows the back buffer. The frame is first copied to the front buffer: Mesa's software
        /// GLX does not keep the front buffer after a swap, and reading GL_FRONT must give the
        /// frame on screen, as it does on Windows.
        /// </summary>
        public void SwapBuffers()
        {
            if (context.GraphicsMode.Buffers > 1)
            {
                int readBuffer, drawBuffer;
                GL.GetInteger(GetPName.ReadBuffer, out readBuffer);
                GL.GetInteger(GetPName.DrawBuffer, out drawBuffer);
                GL.ReadBuffer(ReadBufferMode.Back);
                GL.DrawBuffer(DrawBufferMode.Front);
                int w = control.ClientSize.Width, h = control.ClientSize.Height;
                GL.BlitFramebuffer(0, 0, w, h, 0, 0, w, h, ClearBufferMask.ColorBufferBit, BlitFramebufferFilter.Nearest);
                GL.ReadBuffer((ReadBufferMode)readBuffer);
                GL.DrawBuffer((DrawBufferMode)drawBuffer);
            }
            context.SwapBuffers();
        }

        public void Dispose()
        {
            contexts.Remove(handle);
            context.Dispose();
        }
    }
}
