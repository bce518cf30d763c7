// Stand-in for the maker's localization library, which can't be had here. No translation
// tables ship: the English text is the key and is returned as given.
using System.ComponentModel;

namespace C1.Util.Localization
{
    /// <summary>
    /// Looks up the localized form of a text.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Returns the text as given.
        /// </summary>
        public static string GetString(string text)
        {
            return text;
        }
    }

    /// <summary>
    /// Category attribute whose name goes through Strings.GetString.
    /// </summary>
    public class C1CategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public C1CategoryAttribute(string category) : base(Strings.GetString(category))
        {
        }
    }

    /// <summary>
    /// Description attribute whose text goes through Strings.GetString.
    /// </summary>
    public class C1DescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public C1DescriptionAttribute(string description) : base(Strings.GetString(description))
        {
        }
    }
}
