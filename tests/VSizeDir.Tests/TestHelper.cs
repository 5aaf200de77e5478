/*
 * Helpers shared by the test classes: temporary trees, reflection access to private members,
 * hosting controls in a shown form and closing message boxes. Tests run one at a time because they
 * share process-wide state: environment variables, the working directory, Console.Out and the open
 * forms.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using nsSELTALIADirectoryControl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VSizeDir.Tests
{
	// 一時フォルダと非公開メンバーの読み書き
	public static class TestHelper
	{
		// 一時フォルダを作り、"a/b" の形のフォルダと "a/x.bin=100" の形のファイルを置く
		public static string MakeTree(params string[] aszEntries)
		{
			string szRoot = Path.Combine(Path.GetTempPath(), "vsizedir-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(szRoot);
			foreach (string szEntry in aszEntries)
			{
				// An entry without = is a folder; "a/x.bin=100" splits into the path a/x.bin and
				// 100 zero bytes, with the parent folder created first.
				string[] aszParts = szEntry.Split('=');
				string szPath = Path.Combine(szRoot, aszParts[0]);
				if (aszParts.Length == 1)
				{
					Directory.CreateDirectory(szPath);
				}
				else
				{
					Directory.CreateDirectory(Path.GetDirectoryName(szPath));
					File.WriteAllBytes(szPath, new byte[int.Parse(aszParts[1])]);
				}
			}
			return szRoot;
		}

		public static T Get<T>(object obj, string szName)
		{
			// Reads a private instance field by name; a misspelled name gives a null FieldInfo and
			// so a NullReferenceException.
			return (T)obj.GetType().GetField(szName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
		}

		public static object Call(object obj, string szName, params object[] aobjArgs)
		{
			return obj.GetType().GetMethod(szName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(obj, aobjArgs);
		}

		// フォルダツリーの中の TreeView
		public static TreeView TreeOf(SELTALIATreeDirectory treeDirectory)
		{
			return Get<TreeView>(treeDirectory, "treeData");
		}

		// コントロールを表示中のフォームに載せる
		public static Form Host(Control control)
		{
			Form form = new Form();
			form.Size = new System.Drawing.Size(600, 500);
			control.Size = new System.Drawing.Size(400, 300);
			form.Controls.Add(control);
			form.Show();
			Application.DoEvents();
			return form;
		}

		// 表示されたメッセージボックスを閉じて、その文を返す ( action の実行中に閉じる )
		public static string CloseMessageBox(Action action)
		{
			string szText = null;
			// The timer ticks inside the modal loop of a box that action shows, records its text
			// and closes it; if no box appears, the result stays null.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.GetType().Name.Contains("MessageBox"))
					{
						szText = TextOf(form);
						timer.Stop();
						form.Close();
						return;
					}
				}
			};
			timer.Start();
			action();
			timer.Stop();
			timer.Dispose();
			return szText;
		}

		// Mono のメッセージボックスは本文をコントロールでなく自分で描く
		private static string TextOf(Form form)
		{
			FieldInfo fiText = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return (fiText != null) ? (string)fiText.GetValue(form) : form.Text;
		}
	}
}
