/*
 * Output format codes 0–6, with GLYPH_INDEX and UNHINTED as separate bits combinable with one.
 */
namespace GLSharp {
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum GetGlyphOutlineFormat : uint
	{
		METRICS = 0x0,
		BITMAP = 0x1,
		NATIVE = 0x2,
		BEZIER = 0x3,
		GRAY2_BITMAP = 0x4,
		GRAY4_BITMAP = 0x5,
		GRAY8_BITMAP = 0x6,
		GLYPH_INDEX = 0x80,
		UNHINTED = 0x100
	};

}
