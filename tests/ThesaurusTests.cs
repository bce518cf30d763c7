using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using C1.Win.C1Thesaurus;
using Xunit;

namespace C1.Win.C1Thesaurus.Tests
{
    /// <summary>
    /// Lookups without the dialog, begun behind the license check.
    /// </summary>
    public class ThesaurusTests
    {
        /// <summary>
        /// The component as its constructor leaves it after the license check.
        /// </summary>
        internal static C1Thesaurus Create(AutomaticDialogEnum dialog)
        {
            C1Thesaurus thesaurus = (C1Thesaurus)FormatterServices.GetUninitializedObject(typeof(C1Thesaurus));
            typeof(C1Thesaurus).GetMethod("InitClass", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(thesaurus, null);
            thesaurus.AutomaticDialog = dialog;
            return thesaurus;
        }

        internal static string Shipped
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(typeof(C1Thesaurus).Assembly.Location), "c1th_ae.the");
            }
        }

        [Fact]
        public void LicenseCheckStaysInForce()
        {
            Assert.Throws<LicenseException>(() => new C1Thesaurus());
            // The test host survives exceptions in finalizers, so the refused component's Dispose,
            // which the finalizer runs with no license, is called here.
            Create(AutomaticDialogEnum.NoDialog).Dispose();
        }

        [Fact]
        public void LooksUpSynonymsOfTheFirstWord()
        {
            C1Thesaurus thesaurus = Create(AutomaticDialogEnum.NoDialog);
            thesaurus.MainThesFile = Shipped;
            bool completed = false;
            thesaurus.Complete += new CompleteEventHandler((sender, e) => completed = true);
            Assert.Equal("fast car", thesaurus.CheckWord("fast car"));
            Assert.Equal(new string[] { "quick", "rapid", "swift", "speedy" }, thesaurus.Synonyms.Cast<string>());
            Assert.Equal(LanguageEnum.LangEnglish, thesaurus.ThesaurusLanguage);
            Assert.Equal(1, thesaurus.ThesaurusVersion);
            Assert.False(completed);
        }

        [Fact]
        public void WordNotInFileRaisesNotFound()
        {
            C1Thesaurus thesaurus = Create(AutomaticDialogEnum.NoDialog);
            thesaurus.MainThesFile = Shipped;
            thesaurus.CheckWord("fast");
            ProblemEnum problem = (ProblemEnum)(-1);
            thesaurus.NotFound += new BadWordEventHandler((sender, e) => problem = e.Problem);
            Assert.Equal("zzyzx", thesaurus.CheckWord("zzyzx"));
            Assert.Equal(ProblemEnum.NotInThes, problem);
            Assert.Null(thesaurus.Synonyms);
        }

        [Fact]
        public void LoadErrorsAreReported()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "v2.the"), "C1TH 2 LangEnglish\nfast: quick\n");
            File.WriteAllText(Path.Combine(folder, "bare.the"), "fast: quick\n");
            File.WriteAllText(Path.Combine(folder, "empty.the"), "C1TH 1 LangEnglish\nfast:\n");
            string[] names = { "missing.the", "v2.the", "bare.the", "empty.the" };
            ErrorTypeEnum[] expected = { ErrorTypeEnum.CanNotFindFile, ErrorTypeEnum.WrongFileVersion,
                ErrorTypeEnum.InvalidFile, ErrorTypeEnum.InvalidFile };
            for (int i = 0; i < names.Length; i++)
            {
                C1Thesaurus thesaurus = Create(AutomaticDialogEnum.NoDialog);
                thesaurus.MainThesFile = Path.Combine(folder, names[i]);
                ThesErrorEventArgs error = null;
                thesaurus.ThesError += new ThesErrorEventHandler((sender, e) => error = e);
                Assert.Equal("fast car", thesaurus.CheckWord("fast car"));
                Assert.Equal(expected[i], error.ErrorType);
                Assert.Equal(expected[i], thesaurus.LastThesError);
                Assert.Null(thesaurus.Synonyms);
                if (i == 0)
                    Assert.Equal("Thesaurus file not found.", error.ErrorDesc);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DefaultSearchFindsTheFileBesideTheAssembly()
        {
            string current = Environment.CurrentDirectory;
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            try
            {
                C1Thesaurus thesaurus = Create(AutomaticDialogEnum.NoDialog);
                thesaurus.CheckWord("fast");
                Assert.Equal(ErrorTypeEnum.NoErrors, thesaurus.LastThesError);
                Assert.Equal(4, thesaurus.Synonyms.Count);
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(folder, true);
            }
        }
    }
}
