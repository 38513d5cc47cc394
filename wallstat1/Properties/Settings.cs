/*
 * Keeps the last element sizes and parameter IDs the user chose, as user-scoped settings reached
 * through the single shared instance Settings.Default. Each property reads and writes the settings
 * store under a key equal to its own name and casts the stored object to its declared type. Until
 * a user value is stored, the value comes from the DefaultSettingValue string, which is converted
 * to the property type. Assigning a property changes only the in-memory value;
 * ApplicationSettingsBase writes user values to disk only when Save is called.
 */
namespace wallstat1.Properties
{
	/// <summary>
	/// 最後に使った部材の大きさと部材番号（既定値は mw の last_* と同じ）
	/// </summary>
	internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the instance so that its property access is thread-safe; every caller
		/// shares this one wrapper.
		/// </summary>
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default { get { return defaultInstance; } }

		/// <summary>
		/// The key string in the getter and setter must match the property name and type, or the
		/// cast fails at run time.
		/// </summary>
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0.105")]
		public double c_b { get { return (double)this["c_b"]; } set { this["c_b"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0.105")]
		public double c_h { get { return (double)this["c_h"]; } set { this["c_h"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0.105")]
		public double f_b { get { return (double)this["f_b"]; } set { this["f_b"] = value; } }
		/// <summary>
		/// The default height 0.21 is twice the default width 0.105 of the same pair.
		/// </summary>
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0.21")]
		public double f_h { get { return (double)this["f_h"]; } set { this["f_h"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0.12")]
		public double cc_b { get { return (double)this["cc_b"]; } set { this["cc_b"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0.12")]
		public double cc_h { get { return (double)this["cc_h"]; } set { this["cc_h"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0.105")]
		public double s_b { get { return (double)this["s_b"]; } set { this["s_b"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("0.105")]
		public double s_h { get { return (double)this["s_h"]; } set { this["s_h"] = value; } }
		/// <summary>
		/// The ParmID settings store parameter IDs as integers. The f_ default of 102 differs from
		/// the 101 used by the other three.
		/// </summary>
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("101")]
		public int c_ParmID { get { return (int)this["c_ParmID"]; } set { this["c_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("101")]
		public int cc_ParmID { get { return (int)this["cc_ParmID"]; } set { this["cc_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("101")]
		public int s_ParmID { get { return (int)this["s_ParmID"]; } set { this["s_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("102")]
		public int f_ParmID { get { return (int)this["f_ParmID"]; } set { this["f_ParmID"] = value; } }
		/// <summary>
		/// The 1 and 2 suffixes form a pair, like mw.f_SParmID1 and mw.f_SParmID2, which dialog1
		/// shows as the joints at end 1 and end 2.
		/// </summary>
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("201")]
		public int c_SParmID1 { get { return (int)this["c_SParmID1"]; } set { this["c_SParmID1"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("201")]
		public int c_SParmID2 { get { return (int)this["c_SParmID2"]; } set { this["c_SParmID2"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("201")]
		public int f_SParmID1 { get { return (int)this["f_SParmID1"]; } set { this["f_SParmID1"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("201")]
		public int f_SParmID2 { get { return (int)this["f_SParmID2"]; } set { this["f_SParmID2"] = value; } }
		/// <summary>
		/// All three wall kinds start from the same default ID, 525.
		/// </summary>
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("525")]
		public int w_ParmID { get { return (int)this["w_ParmID"]; } set { this["w_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("525")]
		public int w2_ParmID { get { return (int)this["w2_ParmID"]; } set { this["w2_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("525")]
		public int w3_ParmID { get { return (int)this["w3_ParmID"]; } set { this["w3_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("602")]
		public int b_ParmID { get { return (int)this["b_ParmID"]; } set { this["b_ParmID"] = value; } }
		/// <summary>
		/// Both floor kinds start from the same default ID, 500.
		/// </summary>
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("500")]
		public int fl_ParmID { get { return (int)this["fl_ParmID"]; } set { this["fl_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("500")]
		public int fl2_ParmID { get { return (int)this["fl2_ParmID"]; } set { this["fl2_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("4001")]
		public int d_ParmID { get { return (int)this["d_ParmID"]; } set { this["d_ParmID"] = value; } }
		/// <summary>
		/// w_ex_ParmID and w_in_ParmID are separate settings, defaulting to 5901 and 5903.
		/// </summary>
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("5901")]
		public int w_ex_ParmID { get { return (int)this["w_ex_ParmID"]; } set { this["w_ex_ParmID"] = value; } }
		[System.Configuration.UserScopedSetting, System.Configuration.DefaultSettingValue("5903")]
		public int w_in_ParmID { get { return (int)this["w_in_ParmID"]; } set { this["w_in_ParmID"] = value; } }
	}
}
