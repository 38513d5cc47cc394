namespace GLSharp
{
    /// <summary>
    /// The pixel format a GLSControl asks for (after PIXELFORMATDESCRIPTOR). Read when the
    /// control's context is created. Under X11 AlphaBits, AuxBuffers and PixelType have no
    /// effect: the alpha bits follow from ColorBits (32 is 8 bits each for RGBA).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PixelFormatDescriptor
    {
        public byte AccumBits { get; set; }
        public byte AlphaBits { get; set; } = 8;
        public byte AuxBuffers { get; set; }
        public byte ColorBits { get; set; } = 32;
        public byte DepthBits { get; set; } = 24;
        public bool DoubleBuffer { get; set; } = true;
        public PfdPixelType PixelType { get; set; } = PfdPixelType.RGBA;
        public byte StencilBits { get; set; }
    }
}
