using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Thesaurus;
using Xunit;

namespace C1.Win.C1Thesaurus.Tests
{
    /// <summary>
    /// The synonym dialog that CheckWord shows, driven from a timer inside its modal loop, and the
    /// designer.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Calls CheckWord and, once the dialog has filled its list, hands the dialog to act, which
        /// must close it; a dialog that fills nothing within 20 seconds is closed and fails.
        /// </summary>
        private static string CheckInDialog(C1Thesaurus thesaurus, string input, Action<Form> act)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            DateTime deadline = DateTime.Now.AddSeconds(20);
            bool timedOut = false;
            timer.Tick += new EventHandler((sender, e) =>
            {
                Form form = Application.OpenForms["AutoDlg"];
                if (form == null || (Item<ListBox>(form, "listBoxSyn").Items.Count == 0 && DateTime.Now < deadline))
                    return;
                timer.Stop();
                timedOut = Item<ListBox>(form, "listBoxSyn").Items.Count == 0;
                if (timedOut)
                    form.Close();
                else
                    act(form);
            });
            timer.Start();
            string result = thesaurus.CheckWord(input);
            timer.Dispose();
            Assert.False(timedOut);
            return result;
        }

        private static T Item<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        private static C1Thesaurus Create(AutomaticDialogEnum dialog)
        {
            C1Thesaurus thesaurus = ThesaurusTests.Create(dialog);
            thesaurus.MainThesFile = ThesaurusTests.Shipped;
            return thesaurus;
        }

        [Fact]
        public void ReplaceReturnsTheChosenSynonym()
        {
            C1Thesaurus thesaurus = Create(AutomaticDialogEnum.EnglishDialog);
            List<int> indices = new List<int>();
            bool changed = false;
            CompleteEventArgs complete = null;
            thesaurus.Suggestion += new SuggestionEventHandler((sender, e) => indices.Add(e.Index));
            thesaurus.Changed += new EventHandler((sender, e) => changed = true);
            thesaurus.Complete += new CompleteEventHandler((sender, e) => complete = e);
            string looked = null, first = null, list = null;
            int selected = -1;
            Form dialog = null;
            string result = CheckInDialog(thesaurus, "fast car", form =>
            {
                dialog = form;
                looked = Item<TextBox>(form, "m_textWord").Text;
                first = Item<TextBox>(form, "textBoxCurrent").Text;
                selected = Item<ListBox>(form, "listBoxSyn").SelectedIndex;
                list = string.Join(",", Item<ListBox>(form, "listBoxSyn").Items.Cast<string>());
                Item<ListBox>(form, "listBoxSyn").SelectedIndex = 2;
                Item<Button>(form, "m_buttReplace").PerformClick();
            });
            Assert.Equal("fast", looked);
            Assert.Equal("quick,rapid,swift,speedy", list);
            Assert.Equal(0, selected);
            Assert.Equal("quick", first);
            Assert.Equal(new int[] { 0, 1, 2, 3 }, indices);
            Assert.Equal("swift car", result);
            Assert.True(changed);
            Assert.False(complete.Cancelled);
            Assert.Equal("swift", thesaurus.ChangedWord);
            Assert.True(dialog.IsDisposed);
        }

        [Fact]
        public void CancelReturnsTheInput()
        {
            C1Thesaurus thesaurus = Create(AutomaticDialogEnum.EnglishDialog);
            CompleteEventArgs complete = null;
            thesaurus.Complete += new CompleteEventHandler((sender, e) => complete = e);
            Assert.Equal("fast car", CheckInDialog(thesaurus, "fast car", form => Item<Button>(form, "m_buttCancel").PerformClick()));
            Assert.True(complete.Cancelled);
        }

        [Fact]
        public void WordNotInFileShowsNoSynonyms()
        {
            C1Thesaurus thesaurus = Create(AutomaticDialogEnum.EnglishDialog);
            bool notFound = false;
            thesaurus.NotFound += new BadWordEventHandler((sender, e) => notFound = true);
            string list = null, current = null;
            string result = CheckInDialog(thesaurus, "zzyzx car", form =>
            {
                list = string.Join(",", Item<ListBox>(form, "listBoxSyn").Items.Cast<string>());
                current = Item<TextBox>(form, "textBoxCurrent").Text;
                Item<Button>(form, "m_buttReplace").PerformClick();
            });
            Assert.Equal("(No Synonyms)", list);
            Assert.Equal("zzyzx", current);
            Assert.True(notFound);
            Assert.Equal("zzyzx car", result);
        }

        [Fact]
        public void CancelledSuggestionStopsTheList()
        {
            C1Thesaurus thesaurus = Create(AutomaticDialogEnum.EnglishDialog);
            thesaurus.Suggestion += new SuggestionEventHandler((sender, e) => e.Cancel = e.Index == 0);
            int count = 0;
            CheckInDialog(thesaurus, "fast", form =>
            {
                count = Item<ListBox>(form, "listBoxSyn").Items.Count;
                Item<Button>(form, "m_buttCancel").PerformClick();
            });
            Assert.Equal(1, count);
        }

        [Fact]
        public void DialogSettingsApply()
        {
            AutomaticDialogEnum[] languages = { AutomaticDialogEnum.SpanishDialog, AutomaticDialogEnum.GermanDialog, AutomaticDialogEnum.FrenchDialog };
            string[] expected = { "Tesoro|&Remplazar|False|False", "Thesaurus|&Ersetzen|False|False", "Thesaurus|&Remplace|False|False" };
            for (int i = 0; i < languages.Length; i++)
            {
                string captions = null;
                CheckInDialog(Create(languages[i]), "fast", form =>
                {
                    captions = form.Text + "|" + Item<Button>(form, "m_buttReplace").Text + "|" +
                        Item<Button>(form, "m_buttOptions").Visible + "|" + Item<Button>(form, "m_buttHelp").Visible;
                    Item<Button>(form, "m_buttCancel").PerformClick();
                });
                Assert.Equal(expected[i], captions);
            }

            C1Thesaurus thesaurus = Create(AutomaticDialogEnum.EnglishDialog);
            thesaurus.DialogProp.Title = "Pick a word";
            thesaurus.DialogProp.Location = new Point(40, 60);
            thesaurus.DialogProp.Font = new Font(FontFamily.GenericSerif, 12f);
            thesaurus.OptionBtnCaption = "More...";
            thesaurus.OptionBtnVisible = true;
            thesaurus.HelpBtnVisible = true;
            int clicks = 0;
            thesaurus.OptionBtnClick += new EventHandler((sender, e) => clicks += 1);
            thesaurus.HelpBtnClick += new EventHandler((sender, e) => clicks += 10);
            string settings = null;
            Font font = null;
            CheckInDialog(thesaurus, "fast", form =>
            {
                settings = form.Text + "|" + Item<Button>(form, "m_buttOptions").Text + "|" + form.Location;
                font = form.Font;
                Item<Button>(form, "m_buttOptions").PerformClick();
                Item<Button>(form, "m_buttHelp").PerformClick();
                Item<Button>(form, "m_buttCancel").PerformClick();
            });
            Assert.Equal("Pick a word|More...|" + new Point(40, 60), settings);
            Assert.Same(thesaurus.DialogProp.Font, font);
            Assert.Equal(11, clicks);
        }

        [Fact]
        public void DesignerAddsTheAboutVerb()
        {
            C1ThesaurusDesigner designer = new C1ThesaurusDesigner();
            designer.Initialize(ThesaurusTests.Create(AutomaticDialogEnum.NoDialog));
            Assert.Equal("About VelteNor C1Thesaurus...", Assert.Single(designer.Verbs.Cast<DesignerVerb>()).Text);
        }
    }
}
