/// <summary>
/// 部材の種類のコード（mw.element）
/// </summary>
public static class Generic
{
	/// <summary>
	/// Each constant is a value of mw.element; the editor's radio buttons store these codes in Tag,
	/// where 0 means no element kind is chosen.
	/// </summary>
	public static class elem
	{
		public const int column = 1;
		public const int beam = 2;
		public const int wall = 3;
		public const int floor = 4;
		public const int brace = 5;
		public const int wall2 = 6;
		public const int post = 7;
		public const int damper = 8;
		public const int wall3 = 10;
		public const int floor2 = 11;
	}
}
