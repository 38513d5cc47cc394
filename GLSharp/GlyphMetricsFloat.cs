/*
 * Float glyph size, origin and advance; field order matches Win32 GLYPHMETRICSFLOAT.
 */
namespace GLSharp {
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public struct GlyphMetricsFloat {
		public float blackBoxX;
		public float blackBoxY;
		public PointFloat glyphOrigin;
		public float cellIncX;
		public float cellIncY;
	}	
}
