using System;
using System.Runtime.InteropServices;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
	/// <summary>
	/// モデルの位置・回転・拡大を表します。
	/// 変換は 平行移動(PositionWorld) × RotationMatrixWorld × 平行移動(PositionLocal) × RotationMatrixLocal × 拡大(Scale) の順に掛けます。
	/// </summary>
	[ComVisible(false)]
	public class Position : ICloneable
	{
		// Public property -----
		/// <summary>
		/// ワールドでの位置{x,y,z}。
		/// </summary>
		public float[] PositionWorld { get; set; } = new float[3];

		/// <summary>
		/// ワールドでの回転後に加えるローカルの位置{x,y,z}。
		/// </summary>
		public float[] PositionLocal { get; set; } = new float[3];

		/// <summary>
		/// 拡大率{x,y,z}。
		/// </summary>
		public float[] Scale { get; set; } = new float[] { 1.0f, 1.0f, 1.0f };

		/// <summary>
		/// ワールドでの回転行列（列優先 float[16]）。
		/// </summary>
		public float[] RotationMatrixWorld { get; set; } = Matrix.IdentityF;

		/// <summary>
		/// ローカルの回転行列（列優先 float[16]）。
		/// </summary>
		public float[] RotationMatrixLocal { get; set; } = Matrix.IdentityF;

		// Public method -----
		/// <summary>
		/// ワールドでの位置を設定します。
		/// </summary>
		public void TranslateAtWorld(float x, float y, float z)
		{
			this.PositionWorld = new float[] { x, y, z };
		}

		/// <summary>
		/// ワールドの回転行列に回転を掛けます。
		/// </summary>
		/// <param name="matrix">回転行列。</param>
		/// <param name="multFromLeft">trueなら左から（固定軸で）、falseなら右から（回転済みの軸で）掛けます。</param>
		public void MultRotationOnWorld(float[] matrix, bool multFromLeft)
		{
			this.RotationMatrixWorld = multFromLeft ?
				Matrix.GetMultiplied(matrix, this.RotationMatrixWorld) : Matrix.GetMultiplied(this.RotationMatrixWorld, matrix);
		}

		/// <summary>
		/// ローカルの回転行列に回転を掛けます。
		/// </summary>
		/// <param name="matrix">回転行列。</param>
		/// <param name="multFromLeft">trueなら左から（固定軸で）、falseなら右から（回転済みの軸で）掛けます。</param>
		public void MultRotationOnLocal(float[] matrix, bool multFromLeft)
		{
			this.RotationMatrixLocal = multFromLeft ?
				Matrix.GetMultiplied(matrix, this.RotationMatrixLocal) : Matrix.GetMultiplied(this.RotationMatrixLocal, matrix);
		}

		/// <summary>
		/// 現在の行列にこの位置の変換を掛けます。
		/// </summary>
		public void ApplyPosition()
		{
			GL.Translate(this.PositionWorld[0], this.PositionWorld[1], this.PositionWorld[2]);
			GL.MultMatrix(this.RotationMatrixWorld);
			GL.Translate(this.PositionLocal[0], this.PositionLocal[1], this.PositionLocal[2]);
			GL.MultMatrix(this.RotationMatrixLocal);
			GL.Scale(this.Scale[0], this.Scale[1], this.Scale[2]);
		}

		/// <summary>
		/// 配列まで複製したコピーを返します。
		/// </summary>
		public object Clone()
		{
			Position position = (Position)MemberwiseClone();
			position.PositionWorld = (float[])this.PositionWorld.Clone();
			position.PositionLocal = (float[])this.PositionLocal.Clone();
			position.Scale = (float[])this.Scale.Clone();
			position.RotationMatrixWorld = (float[])this.RotationMatrixWorld.Clone();
			position.RotationMatrixLocal = (float[])this.RotationMatrixLocal.Clone();
			return position;
		}
	}
}
