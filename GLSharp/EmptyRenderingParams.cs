namespace GLSharp
{
    /// <summary>
    /// Rendering parameters that specify nothing.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EmptyRenderingParams : IRenderingParams
    {
    }
}
