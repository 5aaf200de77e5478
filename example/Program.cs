/*
 * The dialog needs the STA thread; ShowDialog blocks until the dialog closes, and any result other
 * than OK writes nothing to the console.
 */
using System;
using System.Windows.Forms;
using nsSELTALIADirectoryControl;

namespace SelectDirectoryExample
{
	// FrmSelectDirectory をコマンドラインのフォルダで開き、OK で選んだフォルダを表示する
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			FrmSelectDirectory frmSelect = new FrmSelectDirectory();
			frmSelect.InitDirectory = (args.Length > 0) ? args[0] : Environment.CurrentDirectory;
			if (frmSelect.ShowDialog() == DialogResult.OK)
			{
				Console.WriteLine(frmSelect.SelectDirectory);
			}
		}
	}
}
