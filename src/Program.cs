/*
 * Shows the entry edit dialog, filled from the entry keyed by the first argument; on OK adds a new
 * entry and saves the dictionary, then always saves settings.
 */
using System;
using System.Windows.Forms;

namespace CHTutor
{
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Config config = Config.Inst;
			DictDB db = DictDB.Inst;

			DictEditForm form = new DictEditForm();
			if(args.Length > 0)
				form.Item = db.GetItemByKey(int.Parse(args[0]));

			if(form.ShowDialog() == DialogResult.OK)
			{
				if(!db.Items.Contains(form.Item))
					db.Items.Add(form.Item);
				db.save();
			}

			config.save();
		}
	}
}
