namespace GLSharp
{
    /// <summary>
    /// How precisely FpsTimer waits for the next frame.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum FpstAccuracy
    {
        /// <summary>Waits with Thread.Sleep only (milliseconds, at the mercy of the OS tick).</summary>
        Normal,
        /// <summary>Sleeps, then spins through the last millisecond or two (uses CPU, but is precise).</summary>
        High
    }
}
