/*
 * Loads and saves the program's settings in config.xml in the working directory: the maximum
 * number of quiz words, five window rectangles and five fonts. One instance is built when the
 * class is first used, and its constructor reads the file at once. Getters return the loaded
 * values, or the defaults where the file has no entry: 20 words, an empty Rectangle or a null
 * Font. load walks the XML start tags, gathers each tag's attributes into a Hashtable and passes
 * it to readRect or readFont according to its item attribute. save writes the same elements back
 * by building the text. Other classes set and clear Dirty; nothing in Config reads it.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Drawing;

namespace CHTutor
{
	public class Config
	{
		/// <summary>
		/// Created during type initialization, so the first access to Inst runs the constructor and
		/// load before it returns.
		/// </summary>
		private static Config inst = new Config();
		
		/// <summary>
		/// Captured once in the constructor, and both load and save build the config.xml path from
		/// it, so a later change of working directory does not move the file.
		/// </summary>
		private string currDir;

		private bool dirty = false;

		private int maxWords = 20;
		public int MaxWords
		{
			get { return maxWords; }
			set { maxWords = value; }
		}

		private Font dictFont, quizFont, catFont, catDictFont, fcFont;
		private Rectangle rcMain, rcDict, rcCat, rcQuiz, rcFC;

		public static Config Inst
		{
			get { return inst; }
		}

		public Rectangle RCMain
		{
			get { return rcMain; }
			set { rcMain = value; }
		}
		public Rectangle RCDict
		{
			get { return rcDict; }
			set { rcDict = value; }
		}
		public Rectangle RCCat
		{
			get { return rcCat; }
			set { rcCat = value; }
		}
		public Rectangle RCQuiz
		{
			get { return rcQuiz; }
			set { rcQuiz = value; }
		}
		public Rectangle RCFC
		{
			get { return rcFC; }
			set { rcFC = value; }
		}

		public Font FCFont
		{
			get	{ return fcFont; }
			set	{ fcFont = value; }
		}
		public Font DictFont
		{
			get { return dictFont; }
			set { dictFont = value; }
		}
		public Font QuizFont
		{
			get { return quizFont; }
			set { quizFont = value; }
		}
		public Font CatFont
		{
			get { return catFont; }
			set { catFont = value; }
		}
		public Font CatDictFont
		{
			get { return catDictFont; }
			set { catDictFont = value; }
		}

		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}

		private Config()
		{
			currDir = Directory.GetCurrentDirectory();
			load();
		}

		/// <summary>
		/// Builds a rectangle from the x, y, w and h attribute strings, e.g. x="10" y="20" w="300"
		/// h="200" gives a 300 by 200 rectangle at (10,20); a missing attribute makes int.Parse
		/// throw, which ends the read in load.
		/// </summary>
		Rectangle readRect(Hashtable att)
		{
			Rectangle rc = new Rectangle();
			rc.X = int.Parse((string)att["x"]);
			rc.Y = int.Parse((string)att["y"]);
			rc.Width = int.Parse((string)att["w"]);
			rc.Height = int.Parse((string)att["h"]);

			return rc;
		}
		/// <summary>
		/// style is parsed by name through Enum.Parse, which accepts the comma list that save
		/// writes through FontStyle.ToString, e.g. "Bold, Italic"; size is parsed with the current
		/// culture, the same culture save writes it in.
		/// </summary>
		Font readFont(Hashtable att)
		{
			string fontstyle = (string)att["style"];
			FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle),fontstyle);
			string name = (string)att["name"];
			float size = float.Parse((string)att["size"]);
			return new Font(name,size,style);
		}

		protected void load()
		{
			XmlTextReader xtr = null;
			try
			{
				// A missing file throws here and is caught below, so every setting keeps its
				// default.
				xtr = new XmlTextReader(new FileStream(currDir + "\\config.xml",FileMode.Open));
				xtr.XmlResolver = null;
		
				while(xtr.Read())
				{
					if(xtr.NodeType == XmlNodeType.Element)
					{
						string nname = xtr.Name;
						Hashtable atts = new Hashtable();

						if(xtr.HasAttributes)
						{
							for(int i = 0;i < xtr.AttributeCount;++i)
							{
								xtr.MoveToAttribute(i);
								atts.Add(xtr.Name,xtr.Value);
							}
						}

						// An item value not listed here changes nothing, and a later element with
						// the same item overwrites an earlier one.
						if(nname == "Window")
						{
							if((string)atts["item"]=="main")
							{
								rcMain = readRect(atts);
							}
							else if((string)atts["item"]=="cat")
							{
								rcCat = readRect(atts);
							}
							else if((string)atts["item"]=="dict")
							{
								rcDict = readRect(atts);
							}
							else if((string)atts["item"]=="fc")
							{
								rcFC = readRect(atts);
							}
							else if((string)atts["item"]=="quiz")
							{
								rcQuiz = readRect(atts);
							}
						}
						else if(nname == "Font")
						{
							if((string)atts["item"]=="cat")
							{
								catFont = readFont(atts);
							}
							else if((string)atts["item"]=="dict")
							{
								dictFont = readFont(atts);
							}
							else if((string)atts["item"]=="catdict")
							{
								catDictFont = readFont(atts);
							}
							else if((string)atts["item"]=="quiz")
							{
								quizFont = readFont(atts);
							}
							else if((string)atts["item"]=="fc")
							{
								fcFont = readFont(atts);
							}
						}
						else if(nname == "MaxQuizWords")
						{
							MaxWords = int.Parse((string)atts["value"]);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure stops the read at that point: fields set before it keep their values
				// and the rest keep their defaults.
				System.Console.WriteLine(ex.ToString());
			}
			finally
			{
				if(xtr != null)
					xtr.Close();
			}
		}
		/// <summary>
		/// Replaces the whole file; a null font is left out, so the next load leaves it null, while
		/// every rectangle is written even if it was never loaded.
		/// </summary>
		public void save()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("<config>\r\n");

			sb.Append("\t<MaxQuizWords value=\"" + MaxWords + "\"/>\r\n");

			sb.Append("\t<Windows>\r\n");
			sb.Append("\t\t<Window item=\"main\" x=\"" + rcMain.X + "\" y=\"" + rcMain.Y + "\" w=\"" + rcMain.Width + "\" h=\"" + rcMain.Height + "\"/>\r\n");
			sb.Append("\t\t<Window item=\"dict\" x=\"" + rcDict.X + "\" y=\"" + rcDict.Y + "\" w=\"" + rcDict.Width + "\" h=\"" + rcDict.Height + "\"/>\r\n");
			sb.Append("\t\t<Window item=\"cat\" x=\"" + rcCat.X + "\" y=\"" + rcCat.Y + "\" w=\"" + rcCat.Width + "\" h=\"" + rcCat.Height + "\"/>\r\n");
			sb.Append("\t\t<Window item=\"fc\" x=\"" + rcFC.X + "\" y=\"" + rcFC.Y + "\" w=\"" + rcFC.Width + "\" h=\"" + rcFC.Height + "\"/>\r\n");
			sb.Append("\t\t<Window item=\"quiz\" x=\"" + rcQuiz.X + "\" y=\"" + rcQuiz.Y + "\" w=\"" + rcQuiz.Width + "\" h=\"" + rcQuiz.Height + "\"/>\r\n");
			sb.Append("\t</Windows>\r\n\r\n");
			sb.Append("\t<Fonts>\r\n");
			if(CatFont != null)
				sb.Append("\t\t<Font item=\"cat\" name=\"" + CatFont.Name + "\" size=\"" + CatFont.Size + "\" style=\"" + CatFont.Style + "\"/>\r\n");
			if(CatDictFont != null)
				sb.Append("\t\t<Font item=\"catdict\" name=\"" + CatDictFont.Name + "\" size=\"" + CatDictFont.Size + "\" style=\"" + CatDictFont.Style + "\"/>\r\n");
			if(DictFont != null)
				sb.Append("\t\t<Font item=\"dict\" name=\"" + DictFont.Name + "\" size=\"" + DictFont.Size + "\" style=\"" + DictFont.Style + "\"/>\r\n");
			if(QuizFont != null)
				sb.Append("\t\t<Font item=\"quiz\" name=\"" + QuizFont.Name + "\" size=\"" + QuizFont.Size + "\" style=\"" + QuizFont.Style + "\"/>\r\n");
			if(FCFont != null)
				sb.Append("\t\t<Font item=\"fc\" name=\"" + FCFont.Name + "\" size=\"" + FCFont.Size + "\" style=\"" + FCFont.Style + "\"/>\r\n");
			sb.Append("\t</Fonts>\r\n");
			sb.Append("</config>\r\n");

			StreamWriter sw = new StreamWriter(currDir + "\\config.xml");
			sw.WriteLine(sb.ToString());
			sw.Flush(); sw.Close();
		}
	}
}
