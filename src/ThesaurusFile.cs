using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using C1.Win.C1Spell;

namespace C1.Win.C1Thesaurus
{
    /// <summary>
    /// Reads a thesaurus file: a first line "C1TH version language", then one entry a line,
    /// "word: synonym, synonym, ...", blank lines skipped.
    /// </summary>
    internal class ThesaurusFile
    {
        private string m_FileName;
        private C1SpellStateEnum m_State;
        private int m_Version;
        private LanguageEnum m_Language;
        private Dictionary<string, int> m_Index = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private List<string[]> m_Synonyms = new List<string[]>();

        /// <summary>
        /// Occurs when the file can't be found, opened or read.
        /// </summary>
        public event ThesErrorEventHandler ThesError;

        /// <summary>
        /// Records the file name; Open reads the file.
        /// </summary>
        public ThesaurusFile(string fileName)
        {
            m_FileName = fileName;
            m_State = C1SpellStateEnum.Running;
        }

        /// <summary>
        /// Running until Open ends, then Ready, or Break after an error.
        /// </summary>
        public C1SpellStateEnum ThesState
        {
            get
            {
                return m_State;
            }
        }

        /// <summary>
        /// Returns the version given in the file's first line.
        /// </summary>
        public int ThesaurusVersion
        {
            get
            {
                return m_Version;
            }
        }

        /// <summary>
        /// Returns the language given in the file's first line.
        /// </summary>
        public LanguageEnum ThesaurusLanguage
        {
            get
            {
                return m_Language;
            }
        }

        /// <summary>
        /// Reads the whole file, raising ThesError when it can't.
        /// </summary>
        public void Open()
        {
            ErrorTypeEnum error = Read();
            if (error == ErrorTypeEnum.NoErrors)
            {
                m_State = C1SpellStateEnum.Ready;
                return;
            }
            Close();
            m_State = C1SpellStateEnum.Break;
            if (ThesError != null)
                ThesError(this, new ThesErrorEventArgs(error, ""));
        }

        private ErrorTypeEnum Read()
        {
            if (!File.Exists(m_FileName))
                return ErrorTypeEnum.CanNotFindFile;
            string[] lines;
            try
            {
                lines = File.ReadAllLines(m_FileName, Encoding.UTF8);
            }
            catch (IOException)
            {
                return ErrorTypeEnum.CanNotOpenFile;
            }
            catch (UnauthorizedAccessException)
            {
                return ErrorTypeEnum.CanNotOpenFile;
            }
            string[] header = (lines.Length > 0) ? lines[0].Trim().Split(' ') : new string[0];
            if (header.Length != 3 || header[0] != "C1TH" || !int.TryParse(header[1], out m_Version) ||
                !Enum.IsDefined(typeof(LanguageEnum), header[2]))
                return ErrorTypeEnum.InvalidFile;
            if (m_Version != 1)
                return ErrorTypeEnum.WrongFileVersion;
            m_Language = (LanguageEnum)Enum.Parse(typeof(LanguageEnum), header[2]);
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                    continue;
                int colon = lines[i].IndexOf(':');
                List<string> synonyms = new List<string>();
                foreach (string synonym in lines[i].Substring(colon + 1).Split(','))
                {
                    if (synonym.Trim().Length > 0)
                        synonyms.Add(synonym.Trim());
                }
                string word = (colon > 0) ? lines[i].Substring(0, colon).Trim() : "";
                if (word.Length == 0 || synonyms.Count == 0)
                    return ErrorTypeEnum.InvalidFile;
                m_Index[word] = m_Synonyms.Count;
                m_Synonyms.Add(synonyms.ToArray());
            }
            return ErrorTypeEnum.NoErrors;
        }

        /// <summary>
        /// Returns the entry's index, or a negative number when the word is not in the file;
        /// case is ignored.
        /// </summary>
        public int ThesaurusLookupWord(string word)
        {
            int index;
            return m_Index.TryGetValue(word, out index) ? index : -1;
        }

        /// <summary>
        /// Returns a new collection of the word's synonyms in file order.
        /// </summary>
        public StringCollection GetThesaurusSuggestions(string word)
        {
            StringCollection synonyms = new StringCollection();
            synonyms.AddRange(m_Synonyms[ThesaurusLookupWord(word)]);
            return synonyms;
        }

        /// <summary>
        /// Drops the loaded entries.
        /// </summary>
        public void Close()
        {
            m_Index.Clear();
            m_Synonyms.Clear();
        }
    }
}
