/*
 * Holds a list of strings split from one text and keeps a Display string, rebuilt after every
 * change, that joins them with "; ". For pinyin, Display also turns trailing tone digits into
 * marked vowels.
 */
using System;
using System.Collections;

namespace CHTutor
{
	public class StringList
	{
		static char[] vowels = {'a', 'e', 'i', 'o', 'u'};
		/// <summary>
		/// Five vowels times four tones: the mark for vowel index h and tone t is at h + 5 * (t -
		/// 1).
		/// </summary>
		static char[] tones = {'ā', 'ē', 'ī', 'ō', 'ū',
							  'á', 'é', 'í', 'ó', 'ú',
							  'ă', 'ĕ', 'ĭ', 'ŏ', 'ŭ',
							  'à', 'è', 'ì', 'ò', 'ù'};
		public string Display
		{
			get { return display; }
		}

		protected ArrayList list = new ArrayList();
		protected string display = "";

		protected bool pinyin = false;
		public bool Pinyin
		{
			get { return pinyin; }
			set { pinyin = value; }
		}

		public StringList()
		{
		}

		public StringList(string items,char sep,bool pinyin)
		{
			Pinyin = pinyin;

			// Split always returns at least one part, so an empty text gives one empty entry and
			// Count 1.
			foreach(string s in items.Split(sep))
				list.Add(s.Trim());

			RefreshDisplay();
		}

		public void AddString(string s)
		{
			list.Add(s);

			RefreshDisplay();
		}

		public void RemoveString(int index)
		{
			list.RemoveAt(index);

			RefreshDisplay();
		}

		public string this[int index]
		{
			get { return (string)list[index]; }
		}

		public int Count
		{
			get { return list.Count; }
		}

		protected virtual void RefreshDisplay()
		{
			display = "";
			for(int i = 0;i < Count;i++)
			{
				string s = this[i];
				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				if(pinyin)
				{
					string[] items = s.Split(' ');
					foreach(string item in items)
					{
						if(item.Length == 0)
							continue;
						char last = item[item.Length-1];
						if(last >= '1' && last <= '4')
						{
							int pos = -1, ind = -1;
							for(int c = 0;c < item.Length-1;c++)
							{
								for(int h = 0;h < vowels.Length;h++)
								{
									if(item[c] == vowels[h])
									{
										pos = c;
										ind = h;
										break;
									}
								}
								// a, e and o take the mark, else the last of i and u
								if(pos != -1 && vowels[ind] != 'i' && vowels[ind] != 'u')
									break;
							}
							if(pos != -1)
							{
								// Trace: in "hao3" the a at position 1 gives index 0 + 5 * 2 = 10,
								// so the digit is dropped and position 1 is replaced; in "ni3" the
								// i at position 1 gives index 12.
								System.Text.StringBuilder sb2 = new System.Text.StringBuilder(item.Substring(0,item.Length-1));
								// magic formula for tone selection
								sb2[pos] = tones[ind + vowels.Length * (last - '1')];

								sb.Append(sb2.ToString() + " ");
							}
							else
							{
								// A digit with no lowercase a, e, i, o or u before it is kept as
								// written.
								sb.Append(item + " ");
							}
						}
						else
						{
							sb.Append(item + " ");
						}
					}

					s = sb.ToString();
				}

				display += s.Trim();
				if(i != Count-1)
					display += "; ";
			}
		}
	}
}
