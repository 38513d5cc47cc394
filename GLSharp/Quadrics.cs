/*
 * Four GLU quadric shapes, each holding its size and tessellation counts and passing a
 * QuadricObject up to the Quadric base. Each class overrides the protected Draw(IntPtr), which
 * receives the native quadric handle and forwards the stored values unchanged to the matching Glu
 * call, so property changes show on the next draw. Each constructor assigns every field, so the
 * field initializers are always overwritten. No setter checks its value.
 */
using System;

namespace GLSharp
{
	/// <summary>
	/// 球クラス
	/// </summary>
	public class Sphere:Quadric
	{
		public Sphere( QuadricObject quadricObject, double radius, int slices, int stacks ) : base( quadricObject )
		{
			this.radius = radius;
			this.slices = slices;
			this.stacks = stacks;
		}
		
		protected override void Draw( IntPtr quadricObject )
		{
			// GLU draws the sphere centered at the origin, with slices around the z axis and
			// stacks along it.
			OpenTK.Graphics.OpenGL.Glu.Sphere( quadricObject, radius, slices, stacks );
		}
		
		/// <summary>
		/// 半径
		/// </summary>
		public double Radius
		{
			get { return radius; }
			set { radius = value; }
		}
		
		/// <summary>
		/// 経線数
		/// </summary>
		public int Slices
		{
			get { return slices; }
			set { slices = value; }
		}
		
		/// <summary>
		/// 緯線数
		/// </summary>
		public int Stacks
		{
			get { return stacks; }
			set { stacks = value; }
		}
		
		private double radius = 1.0;
		private int slices = 10;
		private int stacks = 10;
	}
	
	/// <summary>
	/// 円柱クラス
	/// </summary>
	public class Cylinder:Quadric
	{
		public Cylinder( QuadricObject quadricObject, double baseRadius, double topRadius, double height, int slices, int stacks ) : base( quadricObject )
		{
			this.baseRadius = baseRadius;
			this.topRadius = topRadius;
			this.height = height;
			this.slices = slices;
			this.stacks = stacks;
		}
		
		protected override void Draw( IntPtr quadricObject )
		{
			// GLU builds the tube along +z from z = 0 with baseRadius to z = height with
			// topRadius, open at both ends; a topRadius of 0 gives a cone.
			OpenTK.Graphics.OpenGL.Glu.Cylinder( quadricObject, baseRadius, topRadius, height, slices, stacks );
		}
		
		/// <summary>
		/// 底面の半径
		/// </summary>
		public double BaseRadius
		{
			get { return baseRadius; }
			set { baseRadius = value; }
		}
		
		/// <summary>
		/// 上面の半径
		/// </summary>
		public double TopRadius
		{
			get { return topRadius; }
			set { topRadius = value; }
		}
		
		/// <summary>
		/// 高さ
		/// </summary>
		public double Height
		{
			get { return height; }
			set { height = value; }
		}
		
		/// <summary>
		/// z軸に平行な面の数
		/// </summary>
		public int Slices
		{
			get { return slices; }
			set { slices = value; }
		}
		
		/// <summary>
		/// z軸に垂直な面の数
		/// </summary>
		public int Stacks
		{
			get { return stacks; }
			set { stacks = value; }
		}
		
		private double baseRadius = 1.0;
		private double topRadius = 1.0;
		private double height = 1.0;
		private int slices = 10;
		private int stacks = 1;
	}
	
	/// <summary>
	/// 円盤クラス
	/// </summary>
	public class Disc:Quadric
	{
		public Disc( QuadricObject quadricObject, double innerRadius, double outerRadius, int slices, int rings ) : base( quadricObject )
		{
			this.innerRadius = innerRadius;
			this.outerRadius = outerRadius;
			this.slices = slices;
			this.rings = rings;
		}
		
		protected override void Draw( IntPtr quadricObject )
		{
			// GLU draws the disk in the z = 0 plane around the origin; an innerRadius of 0 fills
			// it to the center, any larger value leaves a hole.
			OpenTK.Graphics.OpenGL.Glu.Disk( quadricObject, innerRadius, outerRadius, slices, rings );
		}
		
		/// <summary>
		/// 内径
		/// </summary>
		public double InnerRadius
		{
			get { return innerRadius; }
			set { innerRadius = value; }
		}
		
		/// <summary>
		/// 外径
		/// </summary>
		public double OuterRadius
		{
			get { return outerRadius; }
			set { outerRadius = value; }
		}
		
		/// <summary>
		/// 周方向の分割数
		/// </summary>
		public int Slices
		{
			get { return slices; }
			set { slices = value; }
		}
		
		/// <summary>
		/// 径方向の分割数
		/// </summary>
		public int Rings
		{
			get { return rings; }
			set { rings = value; }
		}
		
		private double innerRadius = 1.0;
		private double outerRadius = 1.0;
		private int slices = 10;
		private int rings = 2;
	}
	
	/// <summary>
	/// 部分円盤クラス
	/// </summary>
	public class PartialDisc:Quadric
	{
		/// <summary>
		/// This constructor takes the angles before slices and rings, while Glu.PartialDisk in Draw
		/// takes them after, so keep both orders in mind when editing either call.
		/// </summary>
		public PartialDisc( QuadricObject quadricObject, double innerRadius, double outerRadius, double startAngle, double sweepAngle, int slices, int rings ) : base( quadricObject )
		{
			this.innerRadius = innerRadius;
			this.outerRadius = outerRadius;
			this.startAngle = startAngle;
			this.sweepAngle = sweepAngle;
			this.slices = slices;
			this.rings = rings;
		}
		
		protected override void Draw( IntPtr quadricObject )
		{
			// GLU measures both angles in degrees clockwise from the +y axis, so start 0 with
			// sweep 90 covers the quarter from +y to +x.
			OpenTK.Graphics.OpenGL.Glu.PartialDisk( quadricObject, innerRadius, outerRadius, slices, rings, startAngle, sweepAngle );
		}
		
		/// <summary>
		/// 内側半径
		/// </summary>
		public double InnerRadius
		{
			get { return innerRadius; }
			set { innerRadius = value; }
		}
		
		/// <summary>
		/// 外側半径
		/// </summary>
		public double OuterRadius
		{
			get { return outerRadius; }
			set { outerRadius = value; }
		}
		
		/// <summary>
		/// 周の分割数
		/// </summary>
		public int Slices
		{
			get { return slices; }
			set { slices = value; }
		}
		
		/// <summary>
		/// 径方向の分割数
		/// </summary>
		public int Rings
		{
			get { return rings; }
			set { rings = value; }
		}
		
		public double StartAngle
		{
			get { return startAngle; }
			set { startAngle = value; }
		}
		
		/// <summary>
		/// Degrees covered, counted from StartAngle in the same clockwise sense.
		/// </summary>
		public double SweepAngle
		{
			get { return sweepAngle; }
			set { sweepAngle = value; }
		}
		
		private double innerRadius = 1.0;
		private double outerRadius = 1.0;
		private int slices = 10;
		private int rings = 2;
		private double startAngle;
		private double sweepAngle = 90.0;
	}
}
