using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace C1.Win.C1Thesaurus
{
	/// <summary>
	/// Modal synonym dialog shown by C1Thesaurus.Check; SetThesaurus must be called before it is
	/// shown, since Load and Activated read the owner without a null check.
	/// </summary>
	internal class ThesaurusDialog : System.Windows.Forms.Form
	{
        private const string g_sp_lbl_Label1 = "&Buscar por:";
        private const string g_sp_lbl_Label2 = "Cambiar por:";
        private const string g_sp_lbl_Label3 = "Sinónimos:";
        private const string g_sp_lbl_Label4 = "(Sin Sugerencias)";
        private const string g_sp_but_Replace = "&Remplazar";
        private const string g_sp_but_Cancel = "Cancelar";
        private const string g_sp_but_Options = "&Opciones...";
        private const string g_sp_but_Help = "&Ayuda";
        private const string g_sp_dlg_Caption = "Tesoro";
        private const string Ger_lbl_label1 = "&Nachschlagen:";
        private const string Ger_lbl_label2 = "Ändern:";
        private const string Ger_lbl_label3 = "Synonym:";
        private const string Ger_lbl_label4 = "(Keine Synonyme)";
        private const string Ger_but_replace = "&Ersetzen";
        private const string Ger_but_cancel = "Abbrechen";
        private const string Ger_but_options = "&Optionen...";
        private const string Ger_but_help = "&Helfen";
        private const string Ger_dlg_caption = "Thesaurus";
        private const string Fn_lbl_label1 = "&Chercher:";
        private const string Fn_lbl_label2 = "Remplacer par:";
        private const string Fn_lbl_label3 = "Synonymes:";
        private const string Fn_lbl_label4 = "(Pas de synonyme)";
        private const string Fn_but_replace = "&Remplace";
        private const string Fn_but_cancel = "Annuler";
        private const string Fn_but_options = "&Options...";
        private const string Fn_but_help = "&Aide";
        private const string Fn_dlg_caption = "Thesaurus";

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_textWord;
		private System.Windows.Forms.Button m_buttOptions;
		private System.Windows.Forms.Button m_buttHelp;
		private System.Windows.Forms.Button m_buttReplace;
		private System.Windows.Forms.Button m_buttCancel;
		private C1Thesaurus m_C1Thesaurus;
		private bool m_isActive;
		private System.Windows.Forms.ListBox listBoxSyn;
		private System.Windows.Forms.TextBox textBoxCurrent;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// English "no synonyms" text goes through the localization table, while the Spanish,
        /// German and French strings above are fixed constants.
        /// </summary>
        private string eng_lbl_label4_local = C1.Util.Localization.Strings.GetString("(No Synonyms)");

		public ThesaurusDialog()
		{
			InitializeComponent();
			Init();
		}

		private void Init()
		{
			m_C1Thesaurus = null;
			m_isActive = false;
		}

		public C1Thesaurus GetThesaurus()
		{
			return m_C1Thesaurus;
		}

		public void SetThesaurus(C1Thesaurus value)
		{
			m_C1Thesaurus = value;
		}

		/// <summary>
		/// Clears the list and drops the owner reference before releasing designer components, so
		/// the dialog holds no link back to the thesaurus after it closes.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			m_isActive = false;
			listBoxSyn.Items.Clear();
			m_C1Thesaurus = null;

			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			label3 = new System.Windows.Forms.Label();
			m_textWord = new System.Windows.Forms.TextBox();
			m_buttOptions = new System.Windows.Forms.Button();
			m_buttCancel = new System.Windows.Forms.Button();
			m_buttReplace = new System.Windows.Forms.Button();
			m_buttHelp = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			textBoxCurrent = new System.Windows.Forms.TextBox();
			listBoxSyn = new System.Windows.Forms.ListBox();
			SuspendLayout();
			// 
			// label3
			// 
			label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label3.Location = new System.Drawing.Point(8, 80);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(80, 16);
			label3.TabIndex = 2;
			label3.Text = @"Synonyms:";
			// 
			// m_textWord
			// 
			m_textWord.Location = new System.Drawing.Point(88, 16);
			m_textWord.Name = "m_textWord";
			m_textWord.ReadOnly = true;
			m_textWord.Size = new System.Drawing.Size(200, 20);
			m_textWord.TabIndex = 3;
			m_textWord.Text = "textBox1";
			// 
			// m_buttOptions
			// 
			m_buttOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_buttOptions.Location = new System.Drawing.Point(304, 144);
			m_buttOptions.Name = "m_buttOptions";
			m_buttOptions.Size = new System.Drawing.Size(108, 24);
			m_buttOptions.TabIndex = 8;
			m_buttOptions.Text = Fn_but_options;
			m_buttOptions.Click += new System.EventHandler(this.m_buttOptions_Click);
			// 
			// m_buttCancel
			// 
			m_buttCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_buttCancel.Location = new System.Drawing.Point(304, 40);
			m_buttCancel.Name = "m_buttCancel";
			m_buttCancel.Size = new System.Drawing.Size(108, 24);
			m_buttCancel.TabIndex = 6;
			m_buttCancel.Text = @"&Cancel";
			m_buttCancel.Click += new System.EventHandler(this.m_buttCancel_Click);
			// 
			// m_buttReplace
			// 
			m_buttReplace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_buttReplace.Location = new System.Drawing.Point(304, 8);
			m_buttReplace.Name = "m_buttReplace";
			m_buttReplace.Size = new System.Drawing.Size(108, 24);
			m_buttReplace.TabIndex = 5;
			m_buttReplace.Text = @"&Replace";
			m_buttReplace.Click += new System.EventHandler(this.m_buttReplace_Click);
			// 
			// m_buttHelp
			// 
			m_buttHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			m_buttHelp.Location = new System.Drawing.Point(304, 72);
			m_buttHelp.Name = "m_buttHelp";
			m_buttHelp.Size = new System.Drawing.Size(108, 24);
			m_buttHelp.TabIndex = 7;
			m_buttHelp.Text = @"&Help";
			m_buttHelp.Click += new System.EventHandler(this.m_buttHelp_Click);
			// 
			// label1
			// 
			label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label1.Location = new System.Drawing.Point(8, 16);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(80, 16);
			label1.TabIndex = 0;
			label1.Text = @"Looked Up:";
			// 
			// label2
			// 
			label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label2.Location = new System.Drawing.Point(8, 56);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(88, 16);
			label2.TabIndex = 1;
			label2.Text = @"Change &To:";
			// 
			// textBoxCurrent
			// 
			textBoxCurrent.Location = new System.Drawing.Point(88, 56);
			textBoxCurrent.Name = "textBoxCurrent";
			textBoxCurrent.Size = new System.Drawing.Size(200, 20);
			textBoxCurrent.TabIndex = 9;
			textBoxCurrent.Text = "textBoxCurrent";
			// 
			// listBoxSyn
			// 
			listBoxSyn.Location = new System.Drawing.Point(88, 77);
			listBoxSyn.Name = "listBoxSyn";
			listBoxSyn.Size = new System.Drawing.Size(200, 95);
			listBoxSyn.TabIndex = 10;
			listBoxSyn.SelectedIndexChanged += new System.EventHandler(this.listBoxSyn_SelectedIndexChanged);
			// 
			// AutoDlg
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(426, 186);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  listBoxSyn,
																		  textBoxCurrent,
																		  m_buttOptions,
																		  m_buttHelp,
																		  m_buttCancel,
																		  m_buttReplace,
																		  m_textWord,
																		  label3,
																		  label2,
																		  label1});
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Name = "AutoDlg";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = @"Thesaurus";
			Load += new System.EventHandler(this.AutoDlg_Load);
			Activated += new System.EventHandler(this.AutoDlg_Activated);
			ResumeLayout(false);
		}

		private void AutoDlg_Load(object sender, System.EventArgs e)
		{
			InitDlg();
		}

		private void InitDlg()
		{
			// Centered and fixed here, since a runtime that centers after Load would undo a set location.
			if( m_C1Thesaurus.DialogProp.Location != Point.Empty )
			{
				CenterToScreen();
				StartPosition = FormStartPosition.Manual;
			}
			// A zero coordinate means "not set", so the form keeps its CenterScreen position on
			// that axis; a saved location at exactly X or Y of 0 cannot be restored.
			if( m_C1Thesaurus.DialogProp.Location.Y != 0 ) Top = m_C1Thesaurus.DialogProp.Location.Y;
			if( m_C1Thesaurus.DialogProp.Location.X != 0 ) Left = m_C1Thesaurus.DialogProp.Location.X; 
			Font = m_C1Thesaurus.DialogProp.Font;
		}

		private void AutoDlg_Activated(object sender, System.EventArgs e)
		{
			// Activated fires every time the form regains focus; the flag makes Run fill the list
			// only once, otherwise synonyms would be added again on each activation.
			if ( m_isActive == false )
			{
				m_isActive = true;
				Run();
			}
		}

		private void Run()
		{
			// Captions are set before the visibility and text of the buttons, so a custom Options
			// caption applied in SetDlgLang wins over the language default.
			SetDlgLang();
			if ( m_C1Thesaurus.OptionBtnVisible == true )
				m_buttOptions.Visible = true;
			else
				m_buttOptions.Visible = false;

			if ( m_C1Thesaurus.HelpBtnVisible == true )
				m_buttHelp.Visible = true;
			else
				m_buttHelp.Visible = false;

			m_textWord.Text = m_C1Thesaurus.lookedUpWord;
			// With no synonyms the edit box keeps the looked-up word and the list shows one
			// placeholder line; with NoDialog the dialog is never created, so no case is needed
			// for it.
			if(m_C1Thesaurus.synonymCollection == null) 
			{
				textBoxCurrent.Text = m_C1Thesaurus.lookedUpWord;
				switch(m_C1Thesaurus.AutomaticDialog)
				{
					case AutomaticDialogEnum.EnglishDialog:
						listBoxSyn.Items.Add(eng_lbl_label4_local);
						break;
					case AutomaticDialogEnum.SpanishDialog:
						listBoxSyn.Items.Add(g_sp_lbl_Label4);
						break;
					case AutomaticDialogEnum.GermanDialog:
						listBoxSyn.Items.Add(Ger_lbl_label4);
						break;
					case AutomaticDialogEnum.FrenchDialog:
						listBoxSyn.Items.Add(Fn_lbl_label4);
						break;
				}
			}
			else
			{
				// Each synonym is added before Suggestion is raised with its index, so a handler
				// sees the item already in the list; setting Cancel stops further items but keeps
				// those added.
				for(int i = 0; i < m_C1Thesaurus.Synonyms.Count; i++)
				{
					listBoxSyn.Items.Add(m_C1Thesaurus.Synonyms[i]);

					SuggestionEventArgs e = new SuggestionEventArgs(i, false);
					m_C1Thesaurus.OnSuggestion(e);
					if(e.Cancel) 
						break;
				}
				// Reached only when a collection exists; an empty collection would leave the list
				// empty and setting index 0 would throw.
				listBoxSyn.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// English needs no case: the designer texts are English, so only the other languages
		/// overwrite them; a title or Options caption from the owner then overrides any language.
		/// </summary>
		private void SetDlgLang()
		{
			switch(m_C1Thesaurus.AutomaticDialog)
			{
				case AutomaticDialogEnum.SpanishDialog:
					label1.Text = g_sp_lbl_Label1;
					label2.Text = g_sp_lbl_Label2;
					label3.Text = g_sp_lbl_Label3;
					m_buttReplace.Text = g_sp_but_Replace;
					m_buttCancel.Text = g_sp_but_Cancel;
					m_buttHelp.Text = g_sp_but_Help;
					m_buttOptions.Text = g_sp_but_Options;
					Text = g_sp_dlg_Caption;
					break;

				case AutomaticDialogEnum.GermanDialog:
					label1.Text = Ger_lbl_label1;
					label2.Text = Ger_lbl_label2;
					label3.Text = Ger_lbl_label3;
					m_buttReplace.Text = Ger_but_replace;
					m_buttCancel.Text = Ger_but_cancel;
					m_buttHelp.Text = Ger_but_help;
					m_buttOptions.Text = Ger_but_options;
					Text = Ger_dlg_caption;
					break;

				case AutomaticDialogEnum.FrenchDialog:
					label1.Text = Fn_lbl_label1;
					label2.Text = Fn_lbl_label2;
					label3.Text = Fn_lbl_label3;
					m_buttReplace.Text = Fn_but_replace;
					m_buttCancel.Text = Fn_but_cancel;
					m_buttHelp.Text = Fn_but_help;
					m_buttOptions.Text = Fn_but_options;
					Text = Fn_dlg_caption;
					break;
			}
			if ( m_C1Thesaurus.DialogProp.Title.Length > 0 )
				Text = m_C1Thesaurus.DialogProp.Title;

			if ( (m_C1Thesaurus.optionBtnCaption != null) && (m_C1Thesaurus.optionBtnCaption.Length > 0) )
				m_buttOptions.Text = m_C1Thesaurus.optionBtnCaption;
		}

		private void m_buttReplace_Click(object sender, System.EventArgs e)
		{
			// The trimmed edit-box text becomes the result, so the user may type a word that is
			// not in the list.
			m_C1Thesaurus.changedWord = textBoxCurrent.Text.Trim();
			m_C1Thesaurus.cancelled = false;
			m_C1Thesaurus.OnChanged(EventArgs.Empty);
			Close();
		}

		private void m_buttCancel_Click(object sender, System.EventArgs e)
		{
			// Closing through the window frame skips this handler, so cancelled keeps the false
			// set by PrepareCheck.
			m_C1Thesaurus.cancelled = true;
			Close();
		}

		private void m_buttHelp_Click(object sender, System.EventArgs e)
		{
			m_C1Thesaurus.OnHelpBtnClick(e);
		}

		private void m_buttOptions_Click(object sender, System.EventArgs e)
		{
			m_C1Thesaurus.OnOptionBtnClick(e);
		}

		private void listBoxSyn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Guards the placeholder case: when synonymCount is 0 the only item is the "no
			// synonyms" text, which must not be copied into the edit box.
			if(m_C1Thesaurus.synonymCount > 0)
				textBoxCurrent.Text = listBoxSyn.SelectedItem as string;
		}
	}
}
