using System.Drawing;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Resources;
using System.IO;
using C1.Win.C1Spell;
using C1.Util.Localization;


namespace C1.Win.C1Thesaurus
{
    /// <summary>
    /// Thesaurus component that looks up synonyms for a word.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [ToolboxBitmap(typeof(C1Thesaurus))]
    [ToolboxItem(true)]
    [Designer(typeof(C1ThesaurusDesigner))]
    [LicenseProvider(typeof(ProviderInfo))]
    public class C1Thesaurus : System.ComponentModel.Component, ICallingAssemblyProvider
    {
        private System.ComponentModel.Container components;
        private ThesaurusFile m_Thesaurus;
        private string mainThesFile;
        private string m_FileName;
        private bool m_IsOpen;
        internal StringCollection synonymCollection;
        internal int synonymCount;
        private LanguageEnum m_Language;
        private int m_Version;
        internal bool cancelled;
        internal ErrorTypeEnum lastError;
        private Font m_BaseFont;
        internal string optionBtnCaption;
        private bool m_ShowOptionBtn;
        private bool m_ShowHelpBtn;
        private AutomaticDialogEnum m_AutomaticDialog;
        private ThesaurusDialog m_AutoDlg;
        private C1Spell.DialogProperty m_SynonymDlgProp;
        private BadWordEventHandler m_evNotFoundEvent;
        private EventHandler m_evHelpBtnClick;
        private EventHandler m_evOptionBtnClick;
        private CompleteEventHandler m_evCompleteCheck;
        private EventHandler m_evChangedWord;
        private SuggestionEventHandler m_evGetSuggestion;
        private ThesErrorEventHandler m_evError;
        private License license;
        internal string lookedUpWord = string.Empty;
        internal string changedWord = string.Empty;
        /// <summary>
        /// Captured in the field initializer so it records the assembly that runs this constructor,
        /// which is what ICallingAssemblyProvider reports.
        /// </summary>
        private Assembly m_CallingAssembly = Assembly.GetCallingAssembly();
        /// <summary>
        /// Constructor
        /// </summary>
        public C1Thesaurus()
        {
            // Validated first so an unlicensed use throws before any state is built; the license
            // is disposed in Dispose.
            license = LicenseManager.Validate(typeof(C1Thesaurus), this);
            InitializeComponent();
            InitClass();
        }
        /// <summary>
        /// Initializes all the class properties
        /// </summary>
        private void InitClass()
        {
            m_Thesaurus = null;
            mainThesFile = "";
            m_FileName = "";
            m_BaseFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25f);
            m_ShowOptionBtn = false;
            m_ShowHelpBtn = false;
            m_AutomaticDialog = AutomaticDialogEnum.EnglishDialog;
            m_IsOpen = false;
            synonymCollection = null;
            synonymCount = 0;
            m_AutoDlg = null;
            lookedUpWord = string.Empty;
            changedWord = string.Empty;
            m_Language = LanguageEnum.LangEnglish;
            m_Version = 1;
            cancelled = false;
            m_SynonymDlgProp = new C1Spell.DialogProperty();
            lastError = ErrorTypeEnum.NoErrors;
        }

        #region ICallingAssemblyProvider Members

        ///<summary>
        ///Gets the callingAssembly object.
        ///</summary>
        ///<returns>
        ///Returns the calling assembly.
        ///</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Assembly GetCallingAssembly()
        {
            return m_CallingAssembly;
        }
        Assembly ICallingAssemblyProvider.GetAssembly()
        {
            return GetCallingAssembly();
        }
        #endregion

        [Browsable(true)]
        [C1.Util.Localization.C1Category("Misc")]
        [C1.Util.Localization.C1Description("Sets or returns the fully qualified filename of the main thesaurus file.")]
        public string MainThesFile
        {
            get
            {
                return mainThesFile;
            }
            set
            {
                // A null value throws here because Trim is called on it; surrounding spaces are
                // removed so path checks and File.Exists see the bare name.
                mainThesFile = value.Trim();
            }
        }

        [Browsable(false)]
        [C1.Util.Localization.C1Description("Returns the synonym collection found for the word.")]
        public StringCollection Synonyms
        {
            get
            {
                // Null, not an empty collection, after a word that was not found or before any
                // lookup.
                return synonymCollection;
            }
        }

        [C1.Util.Localization.C1Description("Returns the synonym chosen as a replacement for the CheckWord method following a thesaurus check.")]
        [Browsable(false)]
        public string ChangedWord
        {
            get
            {
                return changedWord;
            }
        }

        [Browsable(false)]
        [C1.Util.Localization.C1Description("Returns the language of the words in the current main thesaurus file.")]
        public LanguageEnum ThesaurusLanguage
        {
            get
            {
                return m_Language;
            }
        }

        [C1.Util.Localization.C1Description("Returns the version the current main thesaurus file.")]
        [Browsable(false)]
        public int ThesaurusVersion
        {
            get
            {
                return m_Version;
            }
        }

        [Browsable(false)]
        [C1.Util.Localization.C1Description("Returns the code of the last error that occurred on the control.")]
        public ErrorTypeEnum LastThesError
        {
            get
            {
                return lastError;
            }
        }

        [C1Description("Sets or returns whether the synonym dialog box will be used and the language that should be used to display it.")]
        [Browsable(true)]
        [C1Category("Dialog")]
        [DefaultValue(AutomaticDialogEnum.EnglishDialog)]
        public AutomaticDialogEnum AutomaticDialog
        {
            get
            {
                return m_AutomaticDialog;
            }
            set
            {
                m_AutomaticDialog = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [C1Description("Sets or returns the title, font, and location of the synonym dialog box.")]
        [C1Category("Dialog")]
        [Browsable(true)]
        public C1Spell.DialogProperty DialogProp
        {
            get
            {
                return m_SynonymDlgProp;
            }
        }

        [C1Category("Dialog")]
        [DefaultValue("")]
        [Browsable(true)]
        [C1Description("Sets or returns the caption of the Options button on the synonym dialog box.")]
        public string OptionBtnCaption
        {
            get
            {
                return optionBtnCaption;
            }
            set
            {
                // Null is kept as null; the dialog treats both null and empty as "use the language
                // default caption".
                optionBtnCaption = (value != null) ? value.Trim() : value;
            }
        }

        [Browsable(true)]
        [C1Description("Sets or returns if the Options button is visible on the synonym dialog box.")]
        [DefaultValue(false)]
        [C1Category("Dialog")]
        public bool OptionBtnVisible
        {
            get
            {
                return m_ShowOptionBtn;
            }
            set
            {
                m_ShowOptionBtn = value;
            }
        }

        [C1Category("Dialog")]
        [C1Description("Sets or returns if the Help button is visible on the synonym dialog box.")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool HelpBtnVisible
        {
            get
            {
                return m_ShowHelpBtn;
            }
            set
            {
                m_ShowHelpBtn = value;
            }
        }

        [Browsable(false)]
        [C1Description("Sets a word to be looked up in the thesaurus.")]
        public string CheckWord(string word)
        {
            //word to check at this time
            lookedUpWord = C1SpellString.GetFirstWordFromString(word.Trim());
            // Only the first word of the input is looked up; the text after it is kept and
            // appended to the replacement. Example: word "fast car" gives lookedUpWord "fast" and
            // rest " car", so choosing "quick" returns "quick car".
            int firstPosition = word.IndexOf(lookedUpWord);
            // Assumes the first word occurs in the original string; IndexOf returning -1 would
            // shift the Remove start.
            string rest = word.Remove(0, firstPosition + lookedUpWord.Length);
            Check(lookedUpWord);
            // The input is returned unchanged when the user cancelled, the word was not found
            // without a replacement, or the file could not load.
            if (changedWord.Trim().Length == 0) return word;
            else return changedWord + rest;
        }
        /// <summary>
        /// Occurs when the word being checked is not found in the thesaurus.
        /// </summary>
        [C1.Util.Localization.C1Description("Fired when the word being checked is not found in the main thesaurus file.")]
        public event BadWordEventHandler NotFound
        {
            add
            {
                m_evNotFoundEvent += value;
            }
            remove
            {
                m_evNotFoundEvent -= value;
            }
        }
        // The event wrapper method.
        protected internal virtual void OnBadWord(NotFoundEventArgs e)
        {
            if (m_evNotFoundEvent != null)
                m_evNotFoundEvent(this, e);
        }
        /// <summary>
        /// Occurs when the Help button on the Synonym dialog box is clicked.
        /// </summary>
        [C1.Util.Localization.C1Description("Fired when the Help button on the synonym dialog box is clicked.")]
        public event EventHandler HelpBtnClick
        {
            add
            {
                m_evHelpBtnClick += value;
            }
            remove
            {
                m_evHelpBtnClick -= value;
            }
        }
        // The event wrapper method.
        protected internal virtual void OnHelpBtnClick(EventArgs e)
        {
            if (m_evHelpBtnClick != null)
                m_evHelpBtnClick(this, e);
        }
        /// <summary>
        /// Occurs when the Options button on the Synonym dialog box is clicked.
        /// </summary>
        [C1.Util.Localization.C1Description("Fired when the Options button on the synonym dialog box is clicked.")]
        public event EventHandler OptionBtnClick
        {
            add
            {
                m_evOptionBtnClick += value;
            }
            remove
            {
                m_evOptionBtnClick -= value;
            }
        }
        // The event wrapper method.
        protected internal virtual void OnOptionBtnClick(EventArgs e)
        {
            if (m_evOptionBtnClick != null)
                m_evOptionBtnClick(this, e);
        }
        /// <summary>
        /// Occurs after the thesaurus check is performed.
        /// </summary>
        [C1.Util.Localization.C1Description("Fired after the thesaurus check is performed.")]
        public event CompleteEventHandler Complete
        {
            add
            {
                m_evCompleteCheck += value;
            }
            remove
            {
                m_evCompleteCheck -= value;
            }
        }
        // The event wrapper method.
        protected internal virtual void OnComplete(CompleteEventArgs e)
        {
            if (m_evCompleteCheck != null)
                m_evCompleteCheck(this, e);
        }
        /// <summary>
        /// Occurs to indicate that the user pressed the Replace button on the Synonym dialog box.
        /// </summary>
        [C1.Util.Localization.C1Description("Fired to indicate that the user pressed the Replace button on the synonym dialog box.")]
        public event EventHandler Changed
        {
            add
            {
                m_evChangedWord += value;
            }
            remove
            {
                m_evChangedWord -= value;
            }
        }
        // The event wrapper method.
        protected internal virtual void OnChanged(EventArgs e)
        {
            if (m_evChangedWord != null)
                m_evChangedWord(this, e);
        }
        /// <summary>
        /// Occurs after each synonym is added to the Synonym collection.
        /// </summary>
        [C1.Util.Localization.C1Description("Fired after each synonym is added to the Synonym collection.")]
        public event SuggestionEventHandler Suggestion
        {
            add
            {
                m_evGetSuggestion += value;
            }
            remove
            {
                m_evGetSuggestion -= value;
            }
        }
        // The event wrapper method.
        protected internal virtual void OnSuggestion(SuggestionEventArgs e)
        {
            if (m_evGetSuggestion != null)
                m_evGetSuggestion(this, e);
        }
        /// <summary>
        /// Occurs when an error occurs.
        /// </summary>
        [C1.Util.Localization.C1Description("Fired when an error occurs.")]
        public event ThesErrorEventHandler ThesError
        {
            add
            {
                m_evError += value;
            }
            remove
            {
                m_evError -= value;
            }
        }
        // The event wrapper method.
        protected internal virtual void OnThesError(ThesErrorEventArgs e)
        {
            if (m_evError != null)
                m_evError(this, e);
        }

        /// <summary>
        /// Translates the file reader's error code into lastError and a localized description
        /// before passing it to ThesError subscribers; other codes pass through without changing
        /// lastError.
        /// </summary>
        void Thes_ThesError(object sender, ThesErrorEventArgs e)
        {
            switch (e.ErrorType)
            {
                case ErrorTypeEnum.CanNotFindFile:
                    lastError = ErrorTypeEnum.CanNotFindFile;
                    e.ErrorDesc = C1.Util.Localization.Strings.GetString("Thesaurus file not found.");
                    break;
                case ErrorTypeEnum.CanNotOpenFile:
                    lastError = ErrorTypeEnum.CanNotOpenFile;
                    e.ErrorDesc = C1.Util.Localization.Strings.GetString("Cannot open thesaurus file.");
                    break;
                case ErrorTypeEnum.WrongFileVersion:
                    lastError = ErrorTypeEnum.WrongFileVersion;
                    e.ErrorDesc = C1.Util.Localization.Strings.GetString("Wrong thesaurus version.");
                    break;
                case ErrorTypeEnum.InvalidFile:
                    lastError = ErrorTypeEnum.InvalidFile;
                    e.ErrorDesc = C1.Util.Localization.Strings.GetString("Invalid thesaurus file.");
                    break;
            };
            OnThesError(e);
        }

        /// <summary>
        /// Search order when no file is set: system directory, current directory, then this
        /// assembly's folder, each for c1th_ae.the. The last candidate is used even if it does not
        /// exist; a missing file is then reported through ThesError.
        /// </summary>
        private bool LoadThesaurus()
        {
            //Determine whether a thesaurus file path has been set
            if (mainThesFile != string.Empty)
            { //User has specified a file
                m_FileName = mainThesFile;
            }
            else
            {
                //first try the system path
                m_FileName = Environment.SystemDirectory + "\\c1th_ae.the";
                if (!System.IO.File.Exists(m_FileName))//Not there, try current directory
                {
                    m_FileName = System.Environment.CurrentDirectory +
                        "\\c1th_ae.the";
                    if (!System.IO.File.Exists(m_FileName))//no thesaurus where expected
                    {	//Try the assembly's directory
                        // Location is empty for assemblies loaded from memory, in which case the
                        // empty name is passed on and the file open fails.
                        m_FileName = Assembly.GetAssembly(GetType()).Location;
                        if (m_FileName != string.Empty)
                        {
                            m_FileName = m_FileName.Substring(0,
                                m_FileName.LastIndexOf(Path.DirectorySeparatorChar)) + "\\c1th_ae.the";
                        }
                    }
                }
            }
            m_Thesaurus = new ThesaurusFile(m_FileName);
            // The handler is attached before the file is opened, so load errors reach ThesError.
            m_Thesaurus.ThesError += new ThesErrorEventHandler(Thes_ThesError);
            m_Thesaurus.Open();
            // Running or Break state means the file did not open; m_IsOpen stays false so the next
            // lookup tries to load again.
            if ((m_Thesaurus.ThesState == C1SpellStateEnum.Running) ||
                (m_Thesaurus.ThesState == C1SpellStateEnum.Break))
            {
                m_IsOpen = false; return false;
            }
            m_Language = m_Thesaurus.ThesaurusLanguage;
            m_Version = m_Thesaurus.ThesaurusVersion;
            m_IsOpen = true; return true;
        }
        /// <summary>
        /// Prepares for check function of given string.
        /// </summary>
        private void PrepareCheck()
        {
            // Resets the results of any earlier lookup so a failed load leaves no stale synonyms
            // or replacement.
            synonymCollection = null; synonymCount = 0;
            changedWord = ""; cancelled = false;
        }

        private LookupResult SearchForErrors(string text)
        {
            PrepareCheck();
            if (!m_IsOpen)
            {
                if (!LoadThesaurus())
                    return LookupResult.LoadFailed;
            }
            // A negative lookup result means the word is not in the file.
            if (m_Thesaurus.ThesaurusLookupWord(text) < 0)
                return LookupResult.WordNotFound;
            else return LookupResult.Found;
        }

        /// <summary>
        /// Order matters: lookup, NotFound event, modal dialog, then Complete. A load failure
        /// returns before the dialog and Complete, so callers get only ThesError.
        /// </summary>
        private void Check(string text)
        {
            changedWord = "";

            LookupResult res = SearchForErrors(text);
            if (res == LookupResult.LoadFailed)
                return;
            else
                if (res == LookupResult.WordNotFound)
                {
                    synonymCollection = null;
                    synonymCount = 0;
                    OnBadWord(new NotFoundEventArgs(ProblemEnum.NotInThes));
                }
                else
                {
                    synonymCollection = m_Thesaurus.GetThesaurusSuggestions(text);
                    synonymCount = synonymCollection.Count;
                }
            // With NoDialog the caller reads Synonyms directly and Complete is never raised.
            if (m_AutomaticDialog == AutomaticDialogEnum.NoDialog)
                return;
            m_AutoDlg = new ThesaurusDialog();
            m_AutoDlg.SetThesaurus(this);
            m_AutoDlg.ShowDialog();
            m_AutoDlg.Dispose();

            // Complete is raised with Cancelled true only when the Cancel button was pressed.
            OnComplete(new CompleteEventArgs(cancelled));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_Thesaurus != null)
                {
                    m_Thesaurus.Close();
                    m_Thesaurus = null;
                }
            }
            // The license, when one was granted, is released on both the disposing and finalizer paths.
            if (license != null) license.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Outcome of SearchForErrors; LoadFailed stops Check before any dialog is shown.
        /// </summary>
        private enum LookupResult
        {
            Found = 0,
            LoadFailed = 1,
            WordNotFound = 2
        };
    }

    /// <summary>
    /// Class NotFoundEventArgs derived from EventArgs.
    /// </summary>
    public class NotFoundEventArgs : EventArgs
    {
        ProblemEnum m_Problem;
        /// <summary>
        /// Default constructor.
        /// </summary>
        public NotFoundEventArgs()
        {
            m_Problem = ProblemEnum.NotInThes;
        }

        /// <summary>
        /// Constructor, which uses parameters to set properties.
        /// </summary>
        /// <param name="problem">
        ///		A ProblemEnum representing the thesaurus problem that occurred.
        /// </param>
        public NotFoundEventArgs(ProblemEnum problem)
        {
            m_Problem = problem;
        }

        public ProblemEnum Problem
        {
            get
            {
                return m_Problem;
            }
            set
            {
                m_Problem = value;
            }
        }
    }

    /// <summary>
    /// Class CompleteEventArgs derived from EventArgs.
    /// </summary>
    public class CompleteEventArgs : System.EventArgs
    {
        bool m_WasCancel;
        /// <summary>
        /// Constructor, which uses the default property values.
        /// </summary>
        public CompleteEventArgs()
        {
            m_WasCancel = false;
        }

        /// <summary>
        /// Constructor, which uses parameters to set properties.
        /// </summary>
        /// <param name="status">
        ///		A Boolean indicating whether the thesaurus operation was cancelled.
        /// </param>
        public CompleteEventArgs(bool status)
        {
            m_WasCancel = status;
        }

        public bool Cancelled
        {
            get
            {
                return m_WasCancel;
            }
            set
            {
                m_WasCancel = value;
            }
        }
    }

    /// <summary>
    /// Class SuggestionEventArgs derived from EventArgs.
    /// </summary>
    public class SuggestionEventArgs : System.EventArgs
    {
        private int m_Index;
        private bool m_Cancel;

        /// <summary>
        /// Constructor, which uses the default property values.
        /// </summary>
        public SuggestionEventArgs()
        {
            m_Cancel = false;
            // -1 marks "no synonym index" for arguments built without parameters.
            m_Index = -1;
        }

        /// <summary>
        /// Constructor, which uses parameters to set properties.
        /// </summary>
        /// <param name="index">
        ///		An int value.
        /// </param>
        /// <param name="cancel">
        ///		A Boolean indicating whether processing should stop.
        /// </param>
        public SuggestionEventArgs(int index, bool cancel)
        {
            m_Index = index;
            m_Cancel = cancel;
        }

        public int Index
        {
            get
            {
                return m_Index;
            }
            set
            {
                m_Index = value;
            }
        }

        public bool Cancel
        {
            get
            {
                return m_Cancel;
            }
            set
            {
                m_Cancel = value;
            }
        }
    }

    /// <summary>
    /// Class ThesErrorEventArgs derived from EventArgs.
    /// </summary>
    public class ThesErrorEventArgs : System.EventArgs
    {
        ErrorTypeEnum m_ErrorType;
        string m_ErrorDesc;
        /// <summary>
        /// Constructor, which uses the default property values.
        /// </summary>
        public ThesErrorEventArgs()
        {
            m_ErrorDesc = "";
            m_ErrorType = ErrorTypeEnum.NoErrors;
        }

        /// <summary>
        /// Constructor, which uses parameters to set properties.
        /// </summary>
        /// <param name="errorType">
        ///		A ErrorTypeEnum value.
        /// </param>
        /// <param name="errorDesc">
        ///		A string value.
        /// </param>
        public ThesErrorEventArgs(ErrorTypeEnum errorType, string errorDesc)
        {
            m_ErrorType = errorType;
            m_ErrorDesc = errorDesc;
        }

        public ErrorTypeEnum ErrorType
        {
            get
            {
                return m_ErrorType;
            }
            set
            {
                m_ErrorType = value;
            }
        }

        public string ErrorDesc
        {
            get
            {
                return m_ErrorDesc;
            }
            set
            {
                m_ErrorDesc = value;
            }
        }
    }

    /// <summary>
    /// Language of the words in a thesaurus file.
    /// </summary>
    public enum LanguageEnum
    {
        LangEnglish
    }

    /// <summary>
    /// Error codes reported through ThesError and LastThesError.
    /// </summary>
    public enum ErrorTypeEnum
    {
        NoErrors,
        CanNotFindFile,
        CanNotOpenFile,
        WrongFileVersion,
        InvalidFile
    }

    /// <summary>
    /// Whether the synonym dialog box is shown, and in which language.
    /// </summary>
    public enum AutomaticDialogEnum
    {
        NoDialog,
        EnglishDialog,
        SpanishDialog,
        GermanDialog,
        FrenchDialog
    }

    /// <summary>
    /// Problem reported through NotFound.
    /// </summary>
    public enum ProblemEnum
    {
        NotInThes
    }

    /// <summary>
    /// Handles the NotFound event.
    /// </summary>
    public delegate void BadWordEventHandler(object sender, NotFoundEventArgs e);

    /// <summary>
    /// Handles the Complete event.
    /// </summary>
    public delegate void CompleteEventHandler(object sender, CompleteEventArgs e);

    /// <summary>
    /// Handles the Suggestion event.
    /// </summary>
    public delegate void SuggestionEventHandler(object sender, SuggestionEventArgs e);

    /// <summary>
    /// Handles the ThesError event.
    /// </summary>
    public delegate void ThesErrorEventHandler(object sender, ThesErrorEventArgs e);
}
