using System;
using System.Windows.Forms;

namespace wallstat1
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイント。引数があればCEDXMファイルとして開く。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			mw.CEDXM_filename = args.Length > 0 ? args[0] : "";
			Application.Run(new mw());
		}
	}
}
