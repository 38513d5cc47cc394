namespace GLSharp
{
    /// <summary>
    /// How a camera projects.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ProjectionMode
    {
        /// <summary>Perspective projection.</summary>
        Perspective,
        /// <summary>Orthographic projection.</summary>
        Ortho
    }
}
