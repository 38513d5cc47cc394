using System;

namespace GLSharp
{
	/// <summary>
	/// GLUクアドリックオブジェクト（gluNewQuadric）。複数のQuadricで共有できる。
	/// </summary>
	public class QuadricObject : IDisposable
	{
		public QuadricObject()
		{
			handle = OpenTK.Graphics.OpenGL.Glu.NewQuadric();
		}
		
		/// <summary>
		/// GLUクアドリックのハンドル。
		/// </summary>
		public IntPtr Handle
		{
			get { return handle; }
		}
		
		public void Dispose()
		{
			// Repeated Dispose calls delete the quadric only once.
			if( handle == IntPtr.Zero ) return;
			OpenTK.Graphics.OpenGL.Glu.DeleteQuadric( handle );
			handle = IntPtr.Zero;
		}
		
		private IntPtr handle;
	}
}
