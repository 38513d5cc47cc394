/*
 * Lets implementers produce a System.Drawing Bitmap of themselves.
 */
using System.Drawing;

namespace GLSharp {
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IConvertibleToBitmap {
		Bitmap ToBitmap();
	}
}
