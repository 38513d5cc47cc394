using System.Windows.Forms;

namespace GLSharp
{
    /// <summary>
    /// A control that a scene renders to.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IGLSControl
    {
        /// <summary>
        /// The control drawn to.
        /// </summary>
        Control RenderingControl { get; }

        /// <summary>
        /// The OpenGL rendering context of the control; null while it has no handle.
        /// </summary>
        RenderingContext Context { get; }
    }
}
