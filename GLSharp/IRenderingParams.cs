namespace GLSharp
{
    /// <summary>
    /// Parameters handed to a model when it is drawn.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IRenderingParams
    {
    }
}
