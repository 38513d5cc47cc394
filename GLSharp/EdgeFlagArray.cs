using System;

using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;			// OpenGL

namespace GLSharp
{
	/// <summary>
	/// glEdgeFlagPointerメソッドによる描画を行うクラス。
	/// </summary>
	[ComVisible(false)]
	public class EdgeFlagArray : ArrayData<byte[]>
	{
		/// <summary>
		/// EdgeFlagArrayクラスの新しいインスタンスを作成します。
		/// </summary>
		public EdgeFlagArray()
			: base( EnableCap.EdgeFlagArray )
		{}

		/// <summary>
		/// EdgeFlagArrayクラスの新しいインスタンスを作成します。
		/// </summary>
		/// <param name="data">データ配列。</param>
		/// <param name="stride">オフセット。</param>
		public EdgeFlagArray( byte[] data, int stride )
			: base( EnableCap.EdgeFlagArray, data, stride )
		{}

		/// <summary>
		/// EdgeFlagArrayクラスの新しいインスタンスを作成します。
		/// </summary>
		/// <param name="buffer">バッファオブジェクト。</param>
		/// <param name="stride">オフセット。</param>
		public EdgeFlagArray( BufferObject buffer, int stride )
			: base( EnableCap.EdgeFlagArray, buffer, stride )
		{}


		#region メソッド
		/// <summary>
		/// ポインタからデータをセットします。
		/// </summary>
		public override void SetPointer()
		{
			// The null check comes before the enabled check, so a disabled array with no data
			// still throws.
			if( data == null )
			{
				throw new InvalidOperationException("Dataプロパティがnullです。データが指定されていません。");
			}

			if( enabled )
			{
				// One byte per vertex; a nonzero byte marks the edge that starts at that vertex as
				// a boundary edge.
				GL.EdgeFlagPointer<byte>( dataStride, data );
			}
		}

		/// <summary>
		/// バッファオブジェクトを作成します。
		/// </summary>
		/// <param name="data">ロードするデータ。</param>
		/// <param name="usage">データの使用状況。</param>
		public override void CreateBufferObject( byte[] data, BufferUsageHint usage )
		{
			if( data == null )
			{
				throw new InvalidOperationException("Dataプロパティがnullです。バッファデータが指定されていません。");
			}

			// An existing buffer object is reused, so calling this again replaces the earlier
			// contents.
			if( buffObj == null )
			{
				// 配列バッファオブジェクトをターゲットバッファにする
				buffObj = new BufferObject(BufferTarget.ArrayBuffer);
			}

			// バインド
			buffObj.Bind();

			// データをロード
			buffObj.Data<byte>(data, 1, usage);
		}

		/// <summary>
		/// バッファオブジェクトからデータをセットします。
		/// </summary>
		public override void SetBuffer()
		{
			// A disabled array returns before the buffer check, so a missing buffer is not
			// reported.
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
			GL.EdgeFlagPointer( dataStride, IntPtr.Zero );
		}
		#endregion

	}	// end of EdgeFlagArray
}
