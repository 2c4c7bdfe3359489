/*
 * Drives Program.Main end to end: a Windows Forms timer finds the modal DictEditForm once its
 * message loop runs, fills or reads its text boxes and presses its buttons, then the test checks
 * the entries and the dict.dat and config.xml files in the working directory. Parallel runs are
 * turned off because every test shares the DictDB and Config instances and these files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CHTutor
{
	public class ProgramTests
	{
		private string dictFile = Path.Combine(Directory.GetCurrentDirectory(), "dict.dat");
		private string configFile = Path.Combine(Directory.GetCurrentDirectory(), "config.xml");

		// calls act, from the running message loop, on the first open form that match accepts
		private static Timer WhenOpen(Predicate<Form> match, Action<Form> act)
		{
			// A Windows Forms timer ticks on the UI thread's message loop, so it still fires while
			// ShowDialog's modal loop is running.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach(Form f in Application.OpenForms)
				{
					if(match(f))
					{
						// Stopped before act so later ticks cannot call act again while act runs a
						// nested modal loop.
						timer.Stop();
						act(f);
						return;
					}
				}
			};
			return timer;
		}

		// runs the program's start and answers its dialog from the dialog's own message loop
		private static void Run(string[] args, Action<DictEditForm> answer)
		{
			Exception error = null;
			Timer timer = WhenOpen(delegate(Form f) { return f is DictEditForm; }, delegate(Form f)
			{
				try
				{
					answer((DictEditForm)f);
				}
				catch(Exception ex)
				{
					// An exception in the message loop is kept and the form closed so Main can
					// return; it is rethrown once Main is done.
					error = ex;
					f.Close();
				}
			});
			timer.Start();
			// Blocks until the dialog closes and Main has saved.
			Program.Main(args);
			timer.Dispose();
			if(error != null)
				throw error;
		}

		private static TextBox Field(Form form, string name)
		{
			return (TextBox)form.Controls.Find(name, true)[0];
		}

		private static void Press(Form form, string name)
		{
			((Button)form.Controls.Find(name, true)[0]).PerformClick();
		}

		[Fact]
		public void NewEntryIsSavedOnOKAndCancelLeavesTheFile()
		{
			DictDB.Inst.Clear();
			File.Delete(dictFile);
			File.Delete(configFile);
			Run(new string[0], delegate(DictEditForm form)
			{
				Field(form, "txtChars").Text = "你好";
				Field(form, "txtPinyin").Text = "ni3 hao3";
				Field(form, "txtDef").Text = "hello;hi";
				Press(form, "btnOK");
			});
			DictItem di = (DictItem)Assert.Single(DictDB.Inst.Items);
			// The definition typed as "hello;hi" is expected as "hello; hi", after the key and
			// tab-separated characters and pinyin.
			string[] saved = { di.Key + "\t你好\tni3 hao3\thello; hi" };
			Assert.Equal(saved, File.ReadAllLines(dictFile));
			Assert.True(File.Exists(configFile));

			// Passing the key makes the dialog edit the saved entry; Cancel must leave both the
			// entry and the file as they were.
			Run(new string[] { di.Key.ToString() }, delegate(DictEditForm form)
			{
				Field(form, "txtDef").Text = "bye";
				Press(form, "btnCancel");
			});
			Assert.Equal("hello; hi", di.Def.Display);
			Assert.Equal(saved, File.ReadAllLines(dictFile));
		}

		[Fact]
		public void EditShowsToneMarksAndOKWritesTheFieldsBack()
		{
			File.WriteAllText(dictFile, "70\t妈\tma1\tmother\r\n");
			DictDB.Inst.Clear();
			DictDB.Inst.load(dictFile, true);
			string shown = null;
			Run(new string[] { "70" }, delegate(DictEditForm form)
			{
				shown = Field(form, "txtChars").Text + "|" + Field(form, "txtPinyin").Text + "|" + Field(form, "txtDef").Text;
				Field(form, "txtDef").Text = "mum; mother";
				Press(form, "btnOK");
			});
			Assert.Equal("妈|mā|mother", shown);
			DictItem di = (DictItem)Assert.Single(DictDB.Inst.Items);
			Assert.Equal(2, di.Def.Count);
			// The file holds the pinyin as the field showed it, with the tone mark rather than
			// ma1.
			Assert.Equal(new string[] { "70\t妈\tmā\tmum; mother" }, File.ReadAllLines(dictFile));
		}

		[Fact]
		public void HelpShowsAMessageAndReturnsToTheDialog()
		{
			Form help = null;
			string def = null;
			// Started from inside the answer, this second timer closes the form titled Help, whose
			// own modal loop keeps PerformClick from returning until it closes.
			Timer closer = WhenOpen(delegate(Form f) { return f.Text == "Help"; }, delegate(Form f)
			{
				help = f;
				f.Close();
			});
			Run(new string[0], delegate(DictEditForm form)
			{
				Field(form, "txtDef").Text = "kept";
				closer.Start();
				Press(form, "btnHelp");
				def = Field(form, "txtDef").Text;
				Press(form, "btnCancel");
			});
			// The dialog is closed by now, so this timer has no more forms to wait for.
			closer.Dispose();
			Assert.NotNull(help);
			Assert.Equal("kept", def);
		}
	}
}
