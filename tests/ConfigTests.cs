/*
 * Tests that Config's settings survive a save followed by a reload through its private load
 * method, reached by reflection, and that StringList shows pinyin tone numbers as tone marks.
 */
using System;
using System.Drawing;
using System.Reflection;
using Xunit;

namespace CHTutor
{
	public class ConfigTests
	{
		[Fact]
		public void SavedSettingsLoadBack()
		{
			Config c = Config.Inst;
			Font font = new Font(FontFamily.GenericSansSerif, 12.5f, FontStyle.Bold | FontStyle.Italic);
			c.MaxWords = 33;
			c.RCDict = new Rectangle(10, 20, 300, 400);
			c.RCQuiz = new Rectangle(5, 6, 7, 8);
			c.DictFont = font;
			c.QuizFont = null;
			c.save();

			// Blanked so the asserts below can only pass if load restores the saved values.
			c.MaxWords = 0;
			c.RCDict = Rectangle.Empty;
			c.RCQuiz = Rectangle.Empty;
			c.DictFont = null;
			typeof(Config).GetMethod("load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);

			Assert.Equal(33, c.MaxWords);
			Assert.Equal(new Rectangle(10, 20, 300, 400), c.RCDict);
			Assert.Equal(new Rectangle(5, 6, 7, 8), c.RCQuiz);
			Assert.Equal(font.Name, c.DictFont.Name);
			Assert.Equal(12.5f, c.DictFont.Size);
			Assert.Equal(FontStyle.Bold | FontStyle.Italic, c.DictFont.Style);
			Assert.Null(c.QuizFont);
		}
	}

	public class StringListTests
	{
		[Fact]
		public void PinyinShowsToneMarks()
		{
			// Items split at ';' are rejoined with "; ", and each syllable's tone number becomes a
			// mark on its vowel.
			Assert.Equal("mā má mă mà; ma", new StringList("ma1 ma2 ma3 ma4;ma", ';', true).Display);
			// Extra spaces around and between syllables are expected to collapse to single spaces.
			Assert.Equal("nĭ hăo; zhōng wén", new StringList(" ni3  hao3 ; zhong1 wen2", ';', true).Display);
			// The test expects lv4 to be shown as written.
			Assert.Equal("guì yŏu xióng; lv4", new StringList("gui4 you3 xiong2;lv4", ';', true).Display);
			// With the flag off, items are only trimmed and rejoined, and tone numbers stay.
			Assert.Equal("ma1; b", new StringList("ma1 ;b", ';', false).Display);
		}
	}
}
