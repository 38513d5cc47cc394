using System.Drawing;
using System.Windows.Forms;

namespace GLSharp
{
    /// <summary>
    /// Switches a form between its window and full screen with Alt+Enter (the form needs
    /// KeyPreview to see the key while a child control has the focus).
    /// </summary>
    /// <remarks>
    /// FullScreenResolution and ChangeResolution are kept for the caller, but the display mode is
    /// never changed: Mono/X11 has no call for it, so full screen always covers the screen as it is.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FullScreenModeController
    {
        private Form form;
        private bool fullScreen;
        private FormBorderStyle windowBorderStyle;
        private FormWindowState windowState;
        private Rectangle windowBounds;

        public Size FullScreenResolution { get; set; }

        public bool ChangeResolution { get; set; }

        public FullScreenModeController(Form form)
        {
            this.form = form;
            form.KeyDown += new KeyEventHandler(form_KeyDown);
        }

        private void form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || !e.Alt)
                return;

            if (fullScreen)
            {
                form.FormBorderStyle = windowBorderStyle;
                form.Bounds = windowBounds;
                form.WindowState = windowState;
            }
            else
            {
                windowBorderStyle = form.FormBorderStyle;
                windowState = form.WindowState;
                windowBounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
                form.WindowState = FormWindowState.Normal;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Bounds = Screen.FromControl(form).Bounds;
            }
            fullScreen = !fullScreen;
            e.Handled = true;
        }
    }
}
