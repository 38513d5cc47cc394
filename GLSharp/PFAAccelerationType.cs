namespace GLSharp
{
    /// <summary>
    /// Hardware support asked of a pixel format (WGL_ACCELERATION_ARB values).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum PFAAccelerationType
    {
        /// <summary>WGL_FULL_ACCELERATION_ARB</summary>
        FullAcceleration = 0x2027
    }
}
