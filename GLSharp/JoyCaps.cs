/*
 * Sequential-layout struct that mirrors WinMM's JOYCAPS so that joyGetDevCaps can fill it. Its
 * string fields are marshalled as fixed-size inline character buffers, so field order and the
 * SizeConst values decide the unmanaged layout.
 */
using System;
using System.Runtime.InteropServices;

namespace GLSharp
{
    /// <summary>
    /// Maps to WinMM JOYCAPS - describes the capabilities of a particular joystick. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [ComVisibleAttribute(false)]
    public struct JoyCaps
    {
        /// <summary>
        /// Marshal.SizeOf of this struct, looked up by its full type name, gives the unmanaged size
        /// in bytes, which is the value JOYCAPS size parameters expect.
        /// </summary>
        public static int Size = Marshal.SizeOf(Type.GetType("GLSharp.JoyCaps"));
        public ushort manufacturerID;
        public ushort productID;
        /// <summary>
        /// ByValTStr with SizeConst 32 embeds a 32-character buffer in the struct; longer text is
        /// truncated when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string productName;

        public int xMin;
        public int xMax;
        public int yMin;
        public int yMax;
        public int zMin;
        public int zMax;

        public int numButtons;
        public int periodMin;
        public int periodMax;
        public int rMin;
        public int rMax;
        public int uMin;
        public int uMax;
        public int vMin;
        public int vMax;

        /// <summary>
        /// Bit flags describing which optional capabilities the device reports.
        /// </summary>
        public JoyCapsFlag caps;
        public int maxAxes;
        public int numAxes;
        public int maxButtons;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string regKey;
        /// <summary>
        /// Inline buffer of 260 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string oemVxD;
    }
}
