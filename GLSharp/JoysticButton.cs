using System;

namespace GLSharp
{
    /// <summary>
    /// Joystick button states as a bit field (WinMM dwButtons, 4 bytes).
    /// </summary>
    [Flags]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum JoysticButton
    {
        None = 0
    }
}
