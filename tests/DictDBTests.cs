/*
 * Exercises the shared DictDB instance: loading tab-separated entry and category lines, saving and
 * reloading, importing without replacing, and adding, removing and clearing categories. Each test
 * first calls Clear because every test uses the same instance.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

namespace CHTutor
{
	public class DictDBTests
	{
		private DictDB db = DictDB.Inst;

		/// <summary>
		/// Writes the text to a file, loads it and returns what load printed to the console; the
		/// finally restores the console writer even if load throws.
		/// </summary>
		private string Load(string name, string text, bool replace)
		{
			File.WriteAllText(name, text);
			StringWriter output = new StringWriter();
			TextWriter stdout = Console.Out;
			Console.SetOut(output);
			try
			{
				db.load(name, replace);
			}
			finally
			{
				Console.SetOut(stdout);
			}
			return output.ToString();
		}

		[Fact]
		public void LoadReadsEntriesAndCategoriesAndStopsAtABadLine()
		{
			db.Clear();
			string output = Load("load.dat", "500\t好\thao3\tgood\r\n人\tren2\tperson\r\n\r\nWords\r\nWords\t500\r\na\tb\tc\td\te\r\n501\t大\tda4\tbig\r\n", true);

			Assert.Contains("ERR: Bad Line: 6", output);
			Assert.Equal(2, db.Items.Count);
			DictItem good = db.GetItemByKey(500);
			Assert.Equal("hăo", good.Pinyin.Display);
			DictItem person = (DictItem)db.Items[1];
			Assert.Equal("人", person.Characters);
			Assert.True(person.Key > 500);
			Assert.Null(db.GetItemByKey(501));
			Assert.Equal(new ArrayList { "Words" }, db.GetCategoryNames());
			Assert.Same(good, Assert.Single(db.GetCategoryItems("Words")));
		}

		[Fact]
		public void SavedFileLoadsBackAndImportAddsToTheEntries()
		{
			db.Clear();
			// Pinyin and definition hold ';'-separated items, which survive the save and the
			// reload with replace on.
			Load("save.dat", "600\t好\thao3; hao4\tgood; well\r\nWords\r\nWords\t600\r\n", true);
			db.save("save.dat");
			db.Clear();
			db.load("save.dat", true);

			DictItem di = (DictItem)Assert.Single(db.Items);
			Assert.Equal(600, di.Key);
			Assert.Equal("好", di.Characters);
			Assert.Equal("hăo; hào", di.Pinyin.Display);
			Assert.Equal("good; well", di.Def.Display);
			Assert.Same(di, Assert.Single(db.GetCategoryItems("Words")));

			// With replace off, the existing entry stays first and the imported one is appended.
			Load("import.dat", "人\tren2\tperson\r\n", false);
			Assert.Equal(2, db.Items.Count);
			Assert.Same(di, db.Items[0]);
			Assert.Equal("person", ((DictItem)db.Items[1]).Def.Display);
		}

		[Fact]
		public void CategoriesAreAddedOnceRemovedAndCleared()
		{
			db.Clear();
			DictItem di = new DictItem(700);
			db.Items.Add(di);
			db.AddCategory("Food");
			// Adding an existing name again does not duplicate it.
			db.AddCategory("Food");
			db.AddCategory("Colours");
			db.AddCategoryItem("Food", di);
			Assert.Equal(new ArrayList { "Food", "Colours" }, db.GetCategoryNames());
			Assert.Same(di, Assert.Single(db.GetCategoryItems("Food")));
			Assert.Empty(db.GetCategoryItems("Colours"));

			db.RemoveCategory("Food");
			Assert.Equal(new ArrayList { "Colours" }, db.GetCategoryNames());
			// A removed category has no item list, so null rather than an empty list.
			Assert.Null(db.GetCategoryItems("Food"));

			// Cleared first so the final assert shows that Clear itself marks the configuration
			// dirty.
			Config.Inst.Dirty = false;
			db.Clear();
			Assert.Empty(db.Items);
			Assert.Empty(db.GetCategoryNames());
			Assert.True(Config.Inst.Dirty);
		}
	}
}
