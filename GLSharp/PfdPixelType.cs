namespace GLSharp
{
    /// <summary>
    /// Kind of pixel of a pixel format (PIXELFORMATDESCRIPTOR.iPixelType).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum PfdPixelType
    {
        /// <summary>PFD_TYPE_RGBA</summary>
        RGBA = 0
    }
}
