using System;

namespace GLSharp
{
    /// <summary>
    /// What JoyInfoEx asks for (WinMM JOY_RETURN* flags).
    /// </summary>
    [Flags]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum JoyInfoFlag
    {
        /// <summary>JOY_RETURNALL</summary>
        ReturnAll = 0xFF
    }
}
