// Stand-in for the parts of the maker's spell-checker library that the thesaurus uses, which
// can't be had here.
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Spell
{
    /// <summary>
    /// Title, font and location of a dialog box.
    /// </summary>
    public class DialogProperty
    {
        private string m_Title = "";
        private Font m_Font = Control.DefaultFont;
        private Point m_Location = Point.Empty;

        /// <summary>
        /// Sets or returns the dialog title; empty keeps the language default.
        /// </summary>
        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }

        /// <summary>
        /// Sets or returns the dialog font.
        /// </summary>
        public Font Font
        {
            get
            {
                return m_Font;
            }
            set
            {
                m_Font = value;
            }
        }

        /// <summary>
        /// Sets or returns the dialog location; a zero coordinate is not applied.
        /// </summary>
        public Point Location
        {
            get
            {
                return m_Location;
            }
            set
            {
                m_Location = value;
            }
        }
    }

    /// <summary>
    /// String helpers for word checking.
    /// </summary>
    public static class C1SpellString
    {
        /// <summary>
        /// Returns the first word of the text: leading characters that are not letters or digits
        /// are skipped, then the letters, digits and apostrophes that follow; "" when none.
        /// </summary>
        public static string GetFirstWordFromString(string text)
        {
            int start = 0;
            while (start < text.Length && !char.IsLetterOrDigit(text[start]))
                start++;
            int end = start;
            while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '\''))
                end++;
            return text.Substring(start, end - start);
        }
    }

    /// <summary>
    /// State of a checker or of its file.
    /// </summary>
    public enum C1SpellStateEnum
    {
        Ready,
        Running,
        Break
    }
}
