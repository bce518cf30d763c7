using System;
using C1.Win.C1Thesaurus;

namespace C1.Win.C1Thesaurus.Example
{
    /// <summary>
    /// Looks up the first word of the first argument and prints the result; a second argument
    /// names the thesaurus file.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            C1Thesaurus thesaurus = new C1Thesaurus();
            if (args.Length > 1)
                thesaurus.MainThesFile = args[1];
            thesaurus.AutomaticDialog = AutomaticDialogEnum.EnglishDialog;
            Console.WriteLine(thesaurus.CheckWord(args.Length > 0 ? args[0] : "fast car"));
        }
    }
}
