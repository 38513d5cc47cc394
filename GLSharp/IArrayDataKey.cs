/*
 * Requires only a read-only name; no other member is demanded.
 */
namespace GLSharp {
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IArrayDataKey {		
		string Name { get; }
	}
}
