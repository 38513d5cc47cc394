/*
 * A read-write float array; length and meaning aren't constrained here.
 */
namespace GLSharp {
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface ICameraTarget {
		float[] CameraTarget { get; set; }
	}	
		
}
