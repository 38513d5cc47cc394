using System;

namespace GLSharp
{
    /// <summary>
    /// JoyCaps.wCaps: the optional axes and POV a device has (WinMM JOYCAPS_* flags).
    /// </summary>
    [Flags]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum JoyCapsFlag
    {
    }
}
