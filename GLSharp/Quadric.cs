/*
 * Base class for GLU quadric shapes: the public Draw hands the shared QuadricObject's current
 * handle to the subclass's abstract Draw.
 */
using System;

namespace GLSharp
{
	/// <summary>
	/// 2次曲面の図形の基底クラス。描画にはQuadricObjectのGLUクアドリックを使う。
	/// </summary>
	public abstract class Quadric
	{
		protected Quadric( QuadricObject quadricObject )
		{
			this.quadricObject = quadricObject;
		}
		
		/// <summary>
		/// 図形を描画する。
		/// </summary>
		public void Draw()
		{
			Draw( quadricObject.Handle );
		}
		
		/// <summary>
		/// GLUクアドリックのハンドルを使って図形を描画する。
		/// </summary>
		protected abstract void Draw( IntPtr quadricObject );
		
		/// <summary>
		/// Quadric never disposes this object, and after the object is disposed its Handle is
		/// IntPtr.Zero, which Draw would then pass on.
		/// </summary>
		private QuadricObject quadricObject;
	}
}
