/*
 * A timed job: Execute gets current and elapsed time; two status flags.
 */
namespace GLSharp {
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IFrameTask {
		void Execute( double currentTime, double elapsedFromLastInvoke );
		bool Finished { get; }
		bool ToBeSkipped { get; }
	}
}
