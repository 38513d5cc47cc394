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
			// Windows の WinForms と同じく，処理されない例外は通知して続ける（Mono は既定で終了する）
			Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message);
			Application.Run(new mw());
		}
	}
}
