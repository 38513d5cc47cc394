/*
 * Declares the shared state of the mw form as public static fields: a Form1 instance, display
 * flags, file names, fixed-capacity arrays of coordinates, part IDs and analysis results, and
 * last-used sizes and IDs. Every member is static and initialized inline, so all arrays are
 * allocated once when the type initializes and never grow, and every mw instance and any code
 * naming mw shares them. No methods live here, so no call order is required. Array elements start
 * at 0, false or null until other code writes them.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Drawing.Drawing2D;

        
namespace wallstat1
{
	public partial class mw:System.Windows.Forms.Form
	{
		//共通して使う変数

        //変数

        /// <summary>		
        /// メインフォーム
        /// </summary>
        public static wallstat1.Form1 Form1=new wallstat1.Form1();

		/// <summary>
		/// 起動時かどうか
		/// </summary>
        public static bool first=true;

		/// <summary>
		/// OpenGL関係
		/// </summary>
        public static bool back_black = false;//背景を黒にするかどうか

		/// <summary>
		/// ファイル関係
		/// </summary>
        public static string CEDXM_filename = "";	//CEDXM_filenameはファイル名
		/// <summary>
		/// Starts as the empty string, like the file name above, so string members can be called on
		/// it before a file is chosen without throwing.
		/// </summary>
		public static string template = "";			//テンプレートファイル名

		/// <summary>
		/// 解析
		/// </summary>
		///
        public static double Max = 0;

        /*パーツ関係*/
		public static bool base_select=true;

		public static bool module_select=true;
		public static int resol=1;//パーツから参照される座印の分解能


        /// <summary>
        /// parm_name and parm_type hold one million slots each, and parm_type alone is 4 MB of
        /// Int32. The next three hold 10,000. parm_name elements are null, not empty, until
        /// assigned.
        /// </summary>
        public static string[] parm_name = new string[1000000];
        public static Int32[] parm_type = new Int32[1000000];
        public static Int32[] parm_id = new Int32[10000];
        public static Int32[] parm_hN = new Int32[10000];
        /// <summary>
        /// This is 10,000 rows by 10 columns, so each row index gets 10 slots. Column 10 or row
        /// 10000 throws IndexOutOfRangeException.
        /// </summary>
        public static Int32[,] parm_hid = new Int32[10000,10];



        /// <summary>
        /// br2 and br1 both hold 100,000 zero-initialized Int32 values, so any index valid in one
        /// is valid in the other.
        /// </summary>
        public static Int32[] br2 = new Int32[100000];				//2分法で使用　中間
        public static Int32[] br1 = new Int32[100000];

        //サポート
        public static double[,] t_M_x=new double[100,1000];//サポートの座標
        /// <summary>
        /// Each t_M_ array is 100 by 1,000: 100,000 doubles or 800,000 bytes. The three share that
        /// shape, so one [i, j] pair selects an x, y and z.
        /// </summary>
        public static double[,] t_M_y=new double[100,1000];
        public static double[,] t_M_z=new double[100,1000];

        /// <summary>
        /// These twelve one-dimensional arrays all have 10,000 entries, so the same index is valid
        /// for position and for every l, m and n range value.
        /// </summary>
        public static double[] M_x=new double[10000];//サポートの座標
        public static double[] M_y=new double[10000];
        public static double[] M_z=new double[10000];
        public static double[] M_lx0=new double[10000];//サポートの範囲
        public static double[] M_ly0=new double[10000];
        public static double[] M_lz0=new double[10000];
        public static double[] M_mx0=new double[10000];
        public static double[] M_my0=new double[10000];
        public static double[] M_mz0=new double[10000];
        public static double[] M_nx0=new double[10000];//サポートの範囲
        public static double[] M_ny0=new double[10000];
        public static double[] M_nz0=new double[10000];

        /// <summary>
        /// These three and the two M_line arrays stop at 100 entries, so an index such as 150 is
        /// valid for M_x but throws here.
        /// </summary>
        public static double[] M_x0=new double[100];
        public static double[] M_y0=new double[100];
        public static double[] M_z0=new double[100];

        public static Int32[] M_line1=new Int32[100];
        public static Int32[] M_line2=new Int32[100];

        //屋根
        public static int[] roof_number=new Int32[1000];//屋根の構成ポイント
        /// <summary>
        /// The roof coordinate and element arrays are all 1,000 by 40. Coordinates are float, so a
        /// double needs an explicit cast to be stored.
        /// </summary>
        public static float[,] roof_x=new float[1000,40];//屋根
        public static float[,] roof_y=new float[1000,40];//屋根
        public static float[,] roof_z=new float[1000,40];//屋根
        public static int[,] roof_EleID=new Int32[1000,40];//屋根
        public static int[,] roof_EleID2=new Int32[1000,40];//屋根

        /// <summary>
        /// Elements start as null, so no roof has a file name until one is assigned.
        /// </summary>
        public static string[] roof_file=new string[1000];//屋根のファイル名	

        //台形
        public static float Max_x=0;//台形（床板）
        /// <summary>
        /// These bounds are float and all start at 0, so before they are set they describe a single
        /// point at the origin.
        /// </summary>
        public static float Max_y=0;//台形（床板）
        public static float Max_z=0;//台形（床板）
        public static float Min_x=0;//台形（床板）
        public static float Min_y=0;//台形（床板）
        public static float Min_z=0;//台形（床板）

        public static Int32[] SprInc_models = new Int32[10];
        public static Int32 model_number = 0;
        public static bool joint_show = false;
        public static bool wall_show = false;
        public static bool beam_show = false;


		/*以下の変数ははやめに使わないほうがいい*/
		//default_varは、全ての形状クラスにおいて最後に入力した値を使う
		public static int default_line=0;
		public static double feq=0;
		/// <summary>
		/// Being static, these keep the last value written for the life of the process, across
		/// every mw instance. default1 to default4 start empty, while the 50 default5 elements
		/// start null.
		/// </summary>
		public static string default1="";
		public static string default2="";
		public static string default3="";
		public static string default4="";
		public static string[]default5=new string[50];
		/// <summary>
		/// A, Ax and Ay are 1,000 by 10. SA and A_N have 1,000 entries, so any row index of A is
		/// also valid for them.
		/// </summary>
		public static double[,] A=new double[1000,10];//柱脚引張応力度
		public static double[,] Ax=new double[1000,10];//柱脚圧縮耐力・・・横方向
		public static double[,] Ay=new double[1000,10];//柱脚圧縮耐力・・・縦方向
		public static double[] SA=new double[1000];//柱脚圧縮・引張のうち最大値
		public static Int32[] A_N=new Int32[1000];//柱脚N・・・データ結果

		public static double[,] Lx=new double[1000,10];//梁の応力度・・・長手方向
		public static double[,] Ly=new double[1000,10];//梁の応力度・・・小口方向
		public static double[,] Ly_X=new double[1000,10];//梁の応力度・・・小口・X
		public static double[,] Lx_Y=new double[1000,10];//梁の応力度・・Y
		/// <summary>
		/// SLx and SLy hold only 10 values, so only indices 0 to 9 are valid. That is the range of
		/// the second dimension of Lx and Ly, not of their 1,000 rows.
		/// </summary>
		public static double[] SLx=new double[10];//梁についてLx及びLyを比較した時の大きい方を入れる。
		public static double[] SLy=new double[10];//梁についてLx及びLyを比較した時の大きい方を入れる。
		public static Int32[] Lx_N=new Int32[1000];//梁の番号
		public static Int32[] Ly_N=new Int32[1000];//梁の番号
		//Multiplexについて
		public static double[] Multi=new double[100];
		/// <summary>
		/// Multi and Multi_ID both hold 100 entries, and Multi_N starts at 0.
		/// </summary>
		public static Int32[] Multi_ID=new Int32[100];
		public static Int32 Multi_N=0;


		//床板耐震計算
		public static double[] Gx=new double[10];//重量
		/// <summary>
		/// Every array in this group has 10 entries, so indices run 0 to 9. floor_number and
		/// layer_number below default to 2, inside that range.
		/// </summary>
		public static double[] Gy=new double[10];
		public static double[] Sx=new double[10];//最大初期せん断力
		public static double[] Sy=new double[10];
		public static double[] KR=new double[10];//耐震
		public static double[] Rex=new double[10];//壁量	
		public static double[] Rey=new double[10];	
		public static double[] Wx=new double[10];//耐力
		public static double[] Wy=new double[10];
		public static double[] Wxa=new double[10];//対角線の長さ
		public static double[] Wxb=new double[10];//対角線の長さ
		public static double[] Wya=new double[10];//対角線の長さ
		public static double[] Wyb=new double[10];//対角線の長さ

		public static double module=0.91;

		//現在の階数
		public static Int32 view_floor=0;
		public static Int32 view_size=50;
		public static Int32 view_mode=0;
		public static Int32 element=0;
        public static Int32 selected_N = 0;
		public static Int32 floor_number = 2;		//階数
		public static Int32 layer_number = 2;		//層数		

		/*描画関係*/
		public static float[] Ct_x=new float[20];//カーソル位置(回転中心）
		/// <summary>
		/// The Ct_ arrays hold 20 floats each, all starting at 0.
		/// </summary>
		public static float[] Ct_y=new float[20];
		public static float[] Ct_z=new float[20];

		//**底面領域****************************
		public static double[] f_x1=new double[5000];
		/// <summary>
		/// Each f_ coordinate and size array has 5,000 doubles, so indices run 0 to 4999.
		/// </summary>
		public static double[] f_y1=new double[5000];
		public static double[] f_z1=new double[5000];
		public static double[] f_x2=new double[5000];
		public static double[] f_y2=new double[5000];
		public static double[] f_z2=new double[5000];

		public static double[] f_b=new double[5000];
		public static double[] f_h=new double[5000];
		//**************************************************

		//**壁領域####################################
		public static double[] w_x1=new double[5000];
		public static double[] w_y1=new double[5000];
		public static double[] w_z1=new double[5000];
		public static double[] w_x2=new double[5000];
		public static double[] w_y2=new double[5000];
		public static double[] w_z2=new double[5000];
		public static double[] w_zm=new double[5000];//開口部のレンガ積厚さ

		/// <summary>
		/// w2_ and w3_ repeat the seven-array layout of w_ at the same length of 5,000, so the
		/// index range 0 to 4999 applies to all three groups.
		/// </summary>
		public static double[] w2_x1=new double[5000];
		public static double[] w2_y1=new double[5000];
		public static double[] w2_z1=new double[5000];
		public static double[] w2_x2=new double[5000];
		public static double[] w2_y2=new double[5000];
		public static double[] w2_z2=new double[5000];
		public static double[] w2_zm=new double[5000];//開口部のレンガ積厚さ

		public static double[] w3_x1=new double[5000];
		public static double[] w3_y1=new double[5000];
		public static double[] w3_z1=new double[5000];
		public static double[] w3_x2=new double[5000];
		public static double[] w3_y2=new double[5000];
		public static double[] w3_z2=new double[5000];
		public static double[] w3_zm=new double[5000];//開口部のレンガ積厚さ

		/// <summary>
		/// The b_ group has the six coordinate arrays but no zm thickness array.
		/// </summary>
		public static double[] b_x1=new double[5000];
		public static double[] b_y1=new double[5000];
		public static double[] b_z1=new double[5000];
		public static double[] b_x2=new double[5000];
		public static double[] b_y2=new double[5000];
		public static double[] b_z2=new double[5000];


		//**スペーサ
		public static double[] s_x1=new double[5000];
		/// <summary>
		/// The s_ arrays and the d_ arrays below share the six-array, 5,000-entry shape of the b_
		/// group.
		/// </summary>
		public static double[] s_y1=new double[5000];
		public static double[] s_z1=new double[5000];
		public static double[] s_x2=new double[5000];
		public static double[] s_y2=new double[5000];
		public static double[] s_z2=new double[5000];

		public static double[] d_x1=new double[5000];
		public static double[] d_y1=new double[5000];
		public static double[] d_z1=new double[5000];
		public static double[] d_x2=new double[5000];
		public static double[] d_y2=new double[5000];
		public static double[] d_z2=new double[5000];

		//###################################################


		//領域の指定
		//****************************************
		public static Int32[] f_ParmID=new Int32[100000]; //２次元の面要素（梁）のパーツID
		/// <summary>
		/// f_e1 and f_e2 match the 5,000-entry f_ coordinate arrays. f_ParmID and both f_SParmID
		/// arrays have 100,000 entries, so indices 5000 to 99999 exist only in the ID arrays.
		/// </summary>
		public static Int32[] f_e1=new Int32[5000];   //梁の両端のＩＤ
		public static Int32[] f_e2=new Int32[5000];
		public static Int32[] f_SParmID1=new Int32[100000];//梁の先端が継ぎ手の場合10000
		public static Int32[] f_SParmID2=new Int32[100000];

		//####################################
		public static Int32[] w_ParmID=new Int32[10000];//面要素（壁）のパーツID
		/// <summary>
		/// w_ParmID has 10,000 entries, while w2_ParmID and w3_ParmID have 100,000. Each is longer
		/// than the 5,000-entry coordinate arrays of its group.
		/// </summary>
		public static Int32[] w2_ParmID=new Int32[100000];//面要素（窓）
		public static Int32[] w3_ParmID=new Int32[100000];//面要素（窓梁）

		//	****************************		
		public static Int32[] b_ParmID = new Int32[100000];//２次元の面要素（基礎梁）のパーツID
		//****************************
		public static Int32[] f_ele = new Int32[50000];//要素の平等分割（ｘ・・・行（横）　ｙ・・・列（縦））

		public static Int32[] d_ParmID=new Int32[100000];//２次元の面要素（スペーサ）のパーツID


		//透視図のときの壁の長さ
		public static Int32[] w_diag=new Int32[5000];
		/// <summary>
		/// Lengths here are Int32, so a double needs an explicit cast, which truncates toward zero;
		/// for example, 2.7 becomes 2.
		/// </summary>
		public static Int32[] w2_diag=new Int32[5000];
		public static Int32[] w3_diag=new Int32[5000];

		//選択された領域
		public static bool[] f_exist=new bool[5000];//領域が存在するかしないか
		/// <summary>
		/// All existence flags start false, so every one of the 5,000 slots in each group counts as
		/// absent until set to true.
		/// </summary>
		public static bool[] w_exist=new bool[5000];//領域が存在するかしないか
		public static bool[] w2_exist=new bool[5000];//領域が存在するかしないか
		public static bool[] w3_exist=new bool[5000];//領域が存在するかしないか
		public static bool[] b_exist=new bool[5000];//領域が存在するかしないか

		public static bool[] d_exist=new bool[5000];//領域が存在するかしないか
		public static bool[] s_exist=new bool[5000];//領域が存在するかしないか


		//床面積・・・単位重量を記入する
		public static double[] w_floor=new double[100];
		/// <summary>
		/// Both arrays hold 100 zero-initialized values.
		/// </summary>
		public static double[] w_weight=new double[100];

		//寸法測定のための参考線
		public static double[] bx=new double[5000];
		public static double[] by=new double[5000];
		public static double[] bz=new double[5000];
		/// <summary>
		/// These three ints start at 0 alongside 5,000-entry bx, by and bz arrays, whose elements
		/// also start at 0.
		/// </summary>
		public static int bx_N=0;
		public static int by_N=0;
		public static int bz_N=0;

		public static double last_c_b=0.105;//柱の大きさ
		public static double last_c_h=0.105;
		public static double last_f_b=0.105;//梁の大きさ
		public static double last_f_h=0.21;
		public static double last_cc_b=0.12;//composite柱の大きさ
		public static double last_cc_h=0.12;
		public static double last_s_b=0.105;//スペーサの大きさ
		public static double last_s_h=0.105;


		public static int last_c_ParmID=101;
		public static int last_cc_ParmID=101;//composite柱
		public static int last_s_ParmID=101;

		public static int last_f_ParmID = 102;
		public static int last_c_SParmID1=201;//柱の先端（継手）
		public static int last_c_SParmID2=201;//柱の先端（継手）
		public static int last_f_SParmID1=201;
		public static int last_f_SParmID2=201;
		//****
		public static int last_w_ParmID=525;
		public static int last_w2_ParmID=525;
		public static int last_w3_ParmID=525;

		public static int last_b_ParmID=602;


		public static int last_fl_ParmID=500;
		public static int last_fl2_ParmID=500;//開口部下の腰壁
		public static int last_d_ParmID=4001;

		public static int w_ex_ParmID=5901;//1階１と立面図面１用
		public static int w_in_ParmID=5903;


		/// <summary>
		/// Each of these ints starts at 0 and, being static, keeps whatever value is last written
		/// to it.
		/// </summary>
		public static int f_Inc=0;
		public static int w_Inc=0;
		public static int w2_Inc=0;
		public static int w3_Inc=0;
		public static int b_Inc=0;
		public static int s_Inc=0;
		public static int d_Inc=0;

		public static int vm0=0;
		public static int vm1=0;
		public static int vm2=0;

		/// <summary>
		/// er_Inc starts at 0, and the three er_ arrays below hold 5,000 zero-initialized doubles
		/// each, sharing one index range.
		/// </summary>
		public static int er_Inc=0;
		public static double[] er_x=new double[5000];
		public static double[] er_y=new double[5000];
		public static double[] er_z=new double[5000];
	}
}
