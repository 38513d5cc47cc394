namespace GLSharp
{
    /// <summary>
    /// Further pixel format attributes a GLSControl asks for (after WGL_ARB_pixel_format). Samples
    /// count only when SampleBuffers is not 0. Under X11 Acceleration has no effect.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PixelFormatAttribute
    {
        public PFAAccelerationType Acceleration { get; set; } = PFAAccelerationType.FullAcceleration;
        public int SampleBuffers { get; set; }
        public int Samples { get; set; }
    }
}
