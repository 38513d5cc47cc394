/*
 * Copies a jagged array into a new outer array of copied inner arrays, and a list into a new list
 * of each element's Clone result.
 */
using System;
using System.Collections.Generic;

namespace GLSharp
{
	/// <summary>
	/// 配列やリストの深いコピーを作るクラス。
	/// </summary>
	public static class ArrayCloner
	{
		/// <summary>
		/// ジャグ配列を、内側の配列まで複製して返す。nullならnullを返す。
		/// </summary>
		public static T[][] Clone<T>( T[][] array )
		{
			if( array == null ) return null;
			T[][] result = new T[array.Length][];
			for( int i = 0; i < array.Length; i++ )
			{
				// Array.Clone copies shallowly, so reference-type elements stay shared; every
				// inner array must be non-null.
				result[i] = (T[])array[i].Clone();
			}
			return result;
		}

		/// <summary>
		/// リストを、各要素をCloneして複製して返す。
		/// </summary>
		public static List<T> CloneCloneable<T>( List<T> list ) where T : ICloneable
		{
			List<T> result = new List<T>( list.Count );
			for( int i = 0; i < list.Count; i++ )
			{
				result.Add( (T)list[i].Clone() );
			}
			return result;
		}
	}
}
