using System;

using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;			// OpenGL

namespace GLSharp
{
	/// <summary>
	/// glFogCoordPointerメソッドによる描画を行うクラス。
    /// EnableCapはFogCoordArrayが指定されます。
	/// </summary>
	[ComVisible(false)]
	public class FogCoordArray : ArrayData<float[]>
	{
		/// <summary>
		/// FogCoordArrayクラスの新しいインスタンスを作成します。
		/// </summary>
		public FogCoordArray()
			: base( EnableCap.FogCoordArray )
		{}

		/// <summary>
		/// FogCoordArrayクラスの新しいインスタンスを作成します。
		/// </summary>
		/// <param name="data">データ配列。</param>
		/// <param name="stride">オフセット。</param>
		public FogCoordArray( float[] data, int stride )
			: base( EnableCap.FogCoordArray, data, stride )
		{}

		/// <summary>
		/// FogCoordArrayクラスの新しいインスタンスを作成します。
		/// </summary>
		/// <param name="buffer">バッファオブジェクト。</param>
		/// <param name="stride">オフセット。</param>
		public FogCoordArray( BufferObject buffer, int stride )
			: base( EnableCap.FogCoordArray, buffer, stride )
		{}


		#region メソッド
		/// <summary>
		/// ポインタからデータをセットします。
		/// </summary>
		public override void SetPointer()
		{
			// Client-memory path: the null check runs before the enabled check, so a disabled
			// array with no data still throws.
			if( data == null )
			{
				throw new InvalidOperationException("Dataプロパティがnullです。データが指定されていません。");
			}

			if( enabled )
			{
				// Stride is in bytes; 0 means the floats are tightly packed, one fog coordinate
				// per vertex.
				GL.FogCoordPointer<float>( FogPointerType.Float, dataStride, data );
			}
		}

		/// <summary>
		/// バッファオブジェクトを作成します。
		/// </summary>
		/// <param name="data">ロードするデータ。</param>
		/// <param name="usage">データの使用状況。</param>
		public override void CreateBufferObject( float[] data, BufferUsageHint usage )
		{
			if( data == null )
			{
				throw new InvalidOperationException("Dataプロパティがnullです。バッファデータが指定されていません。");
			}

			// An existing buffer object is reused, so calling this again replaces its contents
			// instead of allocating a new one.
			if( buffObj == null )
			{
				// 配列バッファオブジェクトをターゲットバッファにする
				buffObj = new BufferObject(BufferTarget.ArrayBuffer);
			}

			// バインド
			buffObj.Bind();

			// データをロード
			buffObj.Data<float>(data, 1, usage);
		}

		/// <summary>
		/// バッファオブジェクトからデータをセットします。
		/// </summary>
		public override void SetBuffer()
		{
			// Unlike SetPointer, a disabled array returns here before the buffer check, so no
			// exception is raised.
			if( !enabled )
			{
				return;
			}

			if( buffObj == null )
			{
				throw new InvalidOperationException("バッファオブジェクトが作成されていません。");
			}

			// バインド
			buffObj.Bind();

			// ポインタをセットする
			GL.FogCoordPointer( FogPointerType.Float, dataStride, IntPtr.Zero );
		}
		#endregion

	}	// end of FogCoordArray
}
