using System;

namespace GLSharp {
	/// <summary>
	/// One vertex array, such as positions, texture coordinates or colours, that can be drawn from
	/// client memory or from a card buffer.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IArrayData {	
		/// <summary>
		/// The respective <code>ArrayData</code>.
		/// </summary>
		object Data { get; set; }

		/// <summary>
		/// Enabled by default.
		/// </summary>
		bool Enabled { get; set; }

		/// <summary>
		/// Byte distance between consecutive elements; zero means the elements are tightly packed.
		/// </summary>
		int DataStride { get; set; }
	
		/// <summary>
		/// be sure to create an BufferObject before ussage
		/// </summary>
		BufferObject Buffer { get; }

		/// <summary>
		/// Enable before SetPointer and drawing, disable afterwards, so the array does not leak
		/// into later draws.
		/// </summary>
		void EnableClientState();
		void DisableClientState();

		/// <summary>
		/// Calls glVertexPointer, glTexCoodPointer, etc.
		/// </summary>
		void SetPointer();

		/// <summary>
		/// Creates the BufferObject respectively to the associated ArrayData.
		/// </summary>
		/// <param name='usage'>
		/// read, modify, write <see cref="BufferUsageHint"/>
		/// </param>
		void CreateBufferObject(OpenTK.Graphics.OpenGL.BufferUsageHint usage);
		/// <summary>
		/// Sets the data of the buffer object.
		/// </summary>
		void SetBuffer();

		/// <summary>
		/// Frees the card buffer as well; Buffer is not usable after this.
		/// </summary>
		void Dispose();
	}

}
