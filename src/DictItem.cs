/*
 * Holds one dictionary entry: its characters, pinyin and definition lists, and the integer key
 * that DictDB uses to link categories to entries.
 */
namespace CHTutor
{
	public class DictItem
	{
		private string characters;
		private StringList pinyin;
		private StringList def;
		private int key;

		public string Characters
		{
			get { return characters; }
			set { characters = value; }
		}
		public StringList Pinyin
		{
			get { return pinyin; }
			set { pinyin = value; }
		}
		public StringList Def
		{
			get { return def; }
			set { def = value; }
		}
		public int Key
		{
			get { return key; }
		}

		private static int keyHolder = 0;
		public DictItem()
		{
			key = ++keyHolder;
			Config.Inst.Dirty = true;
		}

		public DictItem(int keyId)
		{
			key = keyId;
			// Keeps keyHolder at the largest key seen, so after key 42 is loaded a new entry gets
			// 43.
			if(keyId > keyHolder)
				keyHolder = keyId;
		}
	}
}
