/*
 * Keeps the dictionary in memory as a list of entries plus named categories whose members refer to
 * entries, and reads and writes it as the tab-separated dict.dat in the working directory. The one
 * instance is created and loaded on the first access to Inst. load handles each line by its field
 * count, so entry lines must come before the category lines that refer to them; save writes all
 * entries first and then the categories to keep that order. Changes set Config.Inst.Dirty, and the
 * parameterless load and save clear it.
 */
using System;
using System.Collections;
using System.IO;

namespace CHTutor
{
	public class DictDB
	{
		private static DictDB inst = null;
		private string currDir;
		private ArrayList items = new ArrayList();

		/// <summary>
		/// Maps a category name to its ArrayList of DictItem; cats holds the same names in the
		/// order they were added, which is the order save writes them.
		/// </summary>
		private Hashtable categories = new Hashtable();
		private ArrayList cats = new ArrayList();
		/// <summary>
		/// Holds a file whose load failed after it had opened; save refuses to write over that
		/// file.
		/// </summary>
		private string badFile = null;

		private DictDB()
		{
			currDir = Directory.GetCurrentDirectory();
		}
		
		public static DictDB Inst
		{
			get
			{
				if(inst == null)
				{
					inst = new DictDB();
					inst.load();
				}

				return inst;
			}
		}

		public ArrayList Items
		{
			get { return items; }
		}

		public void Clear()
		{
			this.items.Clear();
			this.categories.Clear();
			this.cats.Clear();

			Config.Inst.Dirty = true;
		}

		public void RemoveCategory(string name)
		{
			cats.Remove(name);
			categories.Remove(name);
		}

		public ArrayList GetCategoryNames()
		{
			return this.cats;
		}

		public ArrayList GetCategoryItems(string name)
		{
			return (ArrayList)categories[name];
		}

		public void AddCategory(string name)
		{
			ArrayList cat = (ArrayList)categories[name];
			if(cat == null)
			{
				cat = new ArrayList();
				categories.Add(name,cat);
				cats.Add(name);

				Config.Inst.Dirty = true;
			}
		}

		/// <summary>
		/// The category must already exist; for an unknown name the lookup gives null and Add
		/// throws.
		/// </summary>
		public void AddCategoryItem(string cat,DictItem di)
		{
			ArrayList c = (ArrayList)categories[cat];
			c.Add(di);

			Config.Inst.Dirty = true;
		}

		public DictItem GetItemByKey(int key)
		{
			foreach(DictItem di in items)
			{
				if(di.Key == key)
				{
					return di;
				}
			}

			return null;
		}

		public void load()
		{
			load(currDir + "\\dict.dat",true);
			
			Config.Inst.Dirty = false;
		}

		public void load(string filename, bool replace)
		{
			// Set first so that a merge with replace false stays marked; the parameterless load
			// clears the flag afterwards.
			Config.Inst.Dirty = true;

			StreamReader sr = null;	

			try
			{
				sr = new StreamReader(filename);

				// Clearing waits until the file has opened, so a missing file leaves the current
				// data in place.
				if(replace)
					Clear();

				string line = null; int pos = 0;
				while((line = sr.ReadLine()) != null)
				{
					pos++;
					string[] fields = line.Split('\t');
					if(fields.Length == 1)
					{
						// new category
						if(fields[0].Trim() != "")
							AddCategory(fields[0]);
					}
					else if(fields.Length == 2)
					{
						loadCat(fields);
					}
					else if(fields.Length == 3)
					{
						loadUnindexedDictItem(fields);
					}
					else if(fields.Length == 4)
					{
						loadDictItem(fields);
					}
					else
					{
						throw new Exception("Bad Line: " + pos);
					}
				}
			}
			catch(Exception ex)
			{
				if(sr != null)
					badFile = filename;
				Console.WriteLine("ERR: " + ex.Message);
				Console.WriteLine(ex.StackTrace);
			}
			finally
			{
				try
				{

					// When the file never opened, sr is null and the empty catch absorbs the
					// resulting exception.
					sr.Close();
				}
				catch(Exception){}
			}
		}
			
		private void loadCat(string[] fields)
		{
			int key = Int32.Parse(fields[1]);
			string name = fields[0];

			// A key with no loaded entry gives a null member.
			DictItem di = GetItemByKey(key);

			AddCategoryItem(name,di);
		}

		private void loadUnindexedDictItem(string[] fields)
		{
			DictItem di = new DictItem();
			di.Characters = fields[0];
			di.Pinyin = new StringList(fields[1],';',true);
			di.Def = new StringList(fields[2],';',false);

			items.Add(di);
		}

		private void loadDictItem(string[] fields)
		{
			int key = Int32.Parse(fields[0]);
			DictItem di = new DictItem(key);
			di.Characters = fields[1];
			di.Pinyin = new StringList(fields[2],';',true);
			di.Def = new StringList(fields[3],';',false);
			items.Add(di);
		}

		public void save()
		{
			save(currDir + "\\dict.dat");

			Config.Inst.Dirty = false;
		}

		/// <summary>
		/// Each entry is written with its key, so a reload takes the four-field path and keeps the
		/// keys; lists are joined with "; ", which load splits on ';' and trims back.
		/// </summary>
		public void save(string filename)
		{
			if(filename == badFile)
			{
				Console.WriteLine("ERR: Not saved, " + filename + " did not load whole");
				return;
			}
			StreamWriter sw = new StreamWriter(filename);

			foreach(DictItem di in items)
			{
				sw.Write(di.Key);
				sw.Write("\t");
				sw.Write(di.Characters);
				sw.Write("\t");
				for(int c = 0;c < di.Pinyin.Count;c++)
				{
					sw.Write(di.Pinyin[c]);
					if(c != di.Pinyin.Count-1)
						sw.Write("; ");
				}
				sw.Write("\t");
				for(int c = 0;c < di.Def.Count;c++)
				{
					sw.Write(di.Def[c]);
					if(c != di.Def.Count-1)
						sw.Write("; ");
				}
				sw.WriteLine();
			}

			ArrayList catList = GetCategoryNames();
			foreach(string cat in catList)
			{
				sw.WriteLine(cat);
				ArrayList cl = GetCategoryItems(cat);
				foreach(DictItem di in cl)
				{
					sw.Write(cat);
					sw.Write("\t");
					sw.WriteLine(di.Key);
				}
			}

			sw.Flush();
			sw.Close();
		}
	}
}
