// Stand-in for the GLU part of OpenTK 1.x (OpenTK.Graphics.OpenGL.Glu and its enums), which
// OpenTK 2.0 no longer has. Every call hands on to Mesa's libGLU.so.1 (Debian package libglu1-mesa).
using System;
using System.Runtime.InteropServices;
using GLSharp;

namespace OpenTK.Graphics.OpenGL
{
    public enum TessWinding
    {
        /// <summary>
        /// This stub defines only the odd winding rule, while OpenTK 1.x's TessWinding also has the
        /// nonzero, positive, negative and abs-geq-two rules.
        /// </summary>
        TessWindingOdd = 100130,
    }

    public enum TessParameter
    {
        TessWindingRule = 100140,
    }

    public enum TessCallback
    {
        Begin = 100100,
        Vertex = 100101,
        End = 100102,
        TessError = 100103,
        TessCombine = 100105,
    }

    public enum TessError
    {
        TessMissingBeginPolygon = 100151,
        TessMissingBeginContour = 100152,
        TessMissingEndPolygon = 100153,
        TessMissingEndContour = 100154,
        TessCoordTooLarge = 100155,
        TessNeedCombineCallback = 100156,
    }

    public enum GluErrorCode
    {
        InvalidEnum = 100900,
        InvalidValue = 100901,
        OutOfMemory = 100902,
        IncompatibleGlVersion = 100903,
        InvalidOperation = 100904,
    }

    public static class Glu
    {
        const string Lib = "libGLU.so.1";

        [DllImport(Lib, EntryPoint = "gluNewQuadric")]
        public static extern IntPtr NewQuadric();

        [DllImport(Lib, EntryPoint = "gluDeleteQuadric")]
        public static extern void DeleteQuadric(IntPtr quad);

        [DllImport(Lib, EntryPoint = "gluSphere")]
        public static extern void Sphere(IntPtr quad, double radius, int slices, int stacks);

        [DllImport(Lib, EntryPoint = "gluCylinder")]
        public static extern void Cylinder(IntPtr quad, double baseRadius, double topRadius, double height, int slices, int stacks);

        [DllImport(Lib, EntryPoint = "gluDisk")]
        public static extern void Disk(IntPtr quad, double inner, double outer, int slices, int loops);

        [DllImport(Lib, EntryPoint = "gluPartialDisk")]
        public static extern void PartialDisk(IntPtr quad, double inner, double outer, int slices, int loops, double start, double sweep);

        [DllImport(Lib, EntryPoint = "gluNewTess")]
        public static extern IntPtr NewTess();

        [DllImport(Lib, EntryPoint = "gluDeleteTess")]
        public static extern void DeleteTess(IntPtr tess);

        // The delegates are kept alive by the Tessellator's callback fields.
        [DllImport(Lib, EntryPoint = "gluTessCallback")]
        public static extern void TessCallback(IntPtr tess, TessCallback which, Tessellator.TessBeginCallback func);

        [DllImport(Lib, EntryPoint = "gluTessCallback")]
        public static extern void TessCallback(IntPtr tess, TessCallback which, Tessellator.TessEndCallback func);

        [DllImport(Lib, EntryPoint = "gluTessCallback")]
        public static extern void TessCallback(IntPtr tess, TessCallback which, Tessellator.TessVertexCallback func);

        [DllImport(Lib, EntryPoint = "gluTessCallback")]
        public static extern void TessCallback(IntPtr tess, TessCallback which, Tessellator.TessErrorCallback func);

        [DllImport(Lib, EntryPoint = "gluTessCallback")]
        public static extern void TessCallback(IntPtr tess, TessCallback which, Tessellator.TessCombineCallback func);

        [DllImport(Lib, EntryPoint = "gluTessBeginPolygon")]
        public static extern void TessBeginPolygon(IntPtr tess, IntPtr data);

        [DllImport(Lib, EntryPoint = "gluTessBeginContour")]
        public static extern void TessBeginContour(IntPtr tess);

        [DllImport(Lib, EntryPoint = "gluTessVertex")]
        public static extern void TessVertex(IntPtr tess, double[] location, double[] data);

        [DllImport(Lib, EntryPoint = "gluTessVertex")]
        public static extern void TessVertex(IntPtr tess, double[] location, IntPtr data);

        [DllImport(Lib, EntryPoint = "gluTessEndContour")]
        public static extern void TessEndContour(IntPtr tess);

        [DllImport(Lib, EntryPoint = "gluTessEndPolygon")]
        public static extern void TessEndPolygon(IntPtr tess);

        [DllImport(Lib, EntryPoint = "gluTessNormal")]
        public static extern void TessNormal(IntPtr tess, double x, double y, double z);

        [DllImport(Lib, EntryPoint = "gluTessProperty")]
        public static extern void TessProperty(IntPtr tess, TessParameter which, double data);

        [DllImport(Lib, EntryPoint = "gluGetTessProperty")]
        public static extern void GetTessProperty(IntPtr tess, TessParameter which, out double data);

        [DllImport(Lib, EntryPoint = "gluBuild2DMipmaps")]
        static extern int gluBuild2DMipmaps(TextureTarget target, int internalFormat, int width, int height, PixelFormat format, PixelType type, IntPtr data);

        [DllImport(Lib, EntryPoint = "gluScaleImage")]
        static extern int gluScaleImage(PixelFormat format, int wIn, int hIn, PixelType typeIn, IntPtr dataIn, int wOut, int hOut, PixelType typeOut, IntPtr dataOut);

        [DllImport(Lib, EntryPoint = "gluErrorString")]
        static extern IntPtr gluErrorString(ErrorCode error);

        public static int Build2DMipmap(TextureTarget target, int internalFormat, int width, int height, PixelFormat format, PixelType type, Array data)
        {
            GCHandle h = GCHandle.Alloc(data, GCHandleType.Pinned);
            try { return gluBuild2DMipmaps(target, internalFormat, width, height, format, type, h.AddrOfPinnedObject()); }
            finally { h.Free(); }
        }

        public static int ScaleImage(PixelFormat format, int wIn, int hIn, PixelType typeIn, Array dataIn, int wOut, int hOut, PixelType typeOut, Array dataOut)
        {
            GCHandle hIn2 = GCHandle.Alloc(dataIn, GCHandleType.Pinned);
            GCHandle hOut2 = GCHandle.Alloc(dataOut, GCHandleType.Pinned);
            try { return gluScaleImage(format, wIn, hIn, typeIn, hIn2.AddrOfPinnedObject(), wOut, hOut, typeOut, hOut2.AddrOfPinnedObject()); }
            finally { hIn2.Free(); hOut2.Free(); }
        }

        public static string ErrorString(ErrorCode error)
        {
            return Marshal.PtrToStringAnsi(gluErrorString(error));
        }
    }
}
