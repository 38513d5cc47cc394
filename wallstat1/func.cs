/*
 * Holds only static 3D view settings and the walk flag; instances carry no state.
 */
namespace wallstat1
{
	/// <summary>
	/// 3D表示の視点（default.iniの2行目）と歩行モードの設定
	/// </summary>
	public class func
	{
		public static double thetaC, phaiC, nearZ, farZ, fov, Xmax, Xmin, Ymax, Ymin;
		public static double[] cnt = new double[3];
		public static bool walk;

		public func()
		{
		}
	}
}
