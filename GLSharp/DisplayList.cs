/*
 * Wraps one OpenGL display list number with a display name and frees the list through Dispose. A
 * list can be adopted from an existing number. It can be compiled at construction by recording a
 * model's Draw call between GL.NewList and GL.EndList. It can also be allocated empty, so the
 * caller records commands with NewList, GL calls and EndList. ReGenList frees the current list and
 * swaps in a new one, and the disposed flag stops a second delete and blocks CallList after
 * disposal.
 */
using System;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
	/// <summary>
	/// ディスプレイリスト。
	/// </summary>
	public class DisplayList:IDisposable
	{
		/// <summary>
		/// 既存のディスプレイリスト番号からディスプレイリストを作る。
		/// </summary>
		/// <param name="displayListNumber"></param>
		/// <param name="name"></param>
		public DisplayList( UInt32 displayListNumber, String name )
		{
			// The number is adopted, not allocated: Dispose and ReGenList will delete it as if
			// this object had created it.
			this.displayListNumber = displayListNumber;
			this.name = name;
		}
		
		/// <summary>
		/// 引数のモデルに対応する新しいディスプレイリストを作る。
		/// </summary>
		/// <param name="model"></param>
		/// <param name="renderingParams"></param>
		public DisplayList( Model model, IRenderingParams renderingParams, ListMode listMode )
		{
			name = model.Name;
			displayListNumber = GenList( model, renderingParams, listMode );
		}
		
		public DisplayList( String name )
		{
			this.name = name;
			// Reserves one list number with nothing recorded yet; fill it with NewList, GL drawing
			// calls, then EndList.
			displayListNumber = (UInt32)GL.GenLists( 1 );
		}
		
		/// <summary>
		/// 新しいディスプレイリストを作る。
		/// </summary>
		/// <param name="model"></param>
		/// <param name="renderingParams"></param>
		/// <returns></returns>
		private static UInt32 GenList( Model model, IRenderingParams renderingParams, ListMode listMode )
		{
			UInt32 displayListNumber = (UInt32)GL.GenLists( 1 );
	
			// Every GL command model.Draw issues before EndList is recorded into the list; with
			// ListMode.CompileAndExecute the commands also run now.
			GL.NewList( displayListNumber, listMode );

			model.Draw( renderingParams );
			
			GL.EndList();
			
			return displayListNumber;
		}
		
		/// <summary>
		/// ディスプレイリスト策定開始
		/// </summary>
		/// <param name="mode">ディスプレイリストに入れられる命令の内容</param>
		public void NewList( ListMode mode )
		{
			GL.NewList( displayListNumber, mode );
		}
		
		/// <summary>
		/// ディスプレイリスト策定終了
		/// </summary>
		public void EndList()
		{
			GL.EndList();
		}
		
		/// <summary>
		/// このディスプレイリストのディスプレイリスト番号
		/// </summary>
		public UInt32 DisplayListNumber
		{
			get { return displayListNumber; }
		}
		
		/// <summary>
		/// 引数の情報をすべて破棄し、新しくディスプレイリストを作成する。
		/// </summary>
		/// <param name="model"></param>
		/// <param name="renderingParams"></param>
		public void ReGenList( Model model, IRenderingParams renderingParams, ListMode listMode )
		{
			// Skipped after Dispose, because that number was already deleted there.
			if( !disposed ) GL.DeleteLists( displayListNumber, 1 );
			displayListNumber = GenList( model, renderingParams, listMode );
			// Clearing the flag lets CallList run again and makes Dispose free the new list.
			disposed = false;
		}
		
		/// <summary>
		/// 現在のディスプレイリストを破棄し、引数のディスプレイリスト番号に置き換える。
		/// </summary>
		/// <param name="displayListNumber"></param>
		public void ReGenList( UInt32 displayListNumber )
		{
			// From here on this object owns the passed number and will delete it on Dispose or the
			// next ReGenList.
			if( !disposed ) GL.DeleteLists( this.displayListNumber, 1 );
			this.displayListNumber = displayListNumber;
			disposed = false;
		}
		
		/// <summary>
		/// ディスプレイリストを描画する。
		/// </summary>
		public void CallList()
		{
			// After Dispose the stored number no longer names a list this object owns, so the call
			// is refused with an exception.
			if( disposed ) throw new Exception( "ディスプレイリストが既に破棄されています。" );
			GL.CallList( displayListNumber );
		}
		
		public override string ToString()
		{
			return name+", DisplayListNumber="+displayListNumber;
		}
		
		public bool IsDisposed
		{
			get { return disposed; }
		}
		
		public void Dispose()
		{
			if( disposed ) return;
			GL.DeleteLists( displayListNumber, 1 );
			disposed = true;
		}
		
		/// <summary>
		/// Read only by ToString; all three constructors set it, the model constructor from
		/// Model.Name.
		/// </summary>
		public String name = "no name";
		
		private UInt32 displayListNumber;
		private bool disposed;
	}
}
