/*
 * Wraps a Hunspell word list loaded from files named after the current UI culture in the
 * configuration folder, and checks a tag before it is added. An unknown word is shown in a yes/no
 * message box, with suggestions when there are any, and the user's answer decides the result. If
 * either file is missing, checking is switched off and every text passes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using WeCantSpell.Hunspell;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class SpellingHelper
    {
        #region Felder

        private WordList dictionary;

        private bool myIsSpellCheckingEnabled;

        #endregion Felder

        #region Eigenschaften

        public bool IsSpellCheckingEnabled
        {
            get { return this.myIsSpellCheckingEnabled; }
        }

        #endregion Eigenschaften

        #region Konstruktor

        public SpellingHelper()
        {
            this.myIsSpellCheckingEnabled = true;
            // A culture name such as de-DE gives de-DE.dic and de-DE.aff; if either is missing,
            // dictionary stays null and only the flag keeps CheckSpelling from using it.
            string CultureName = Thread.CurrentThread.CurrentUICulture.Name;
            string path = Path.Combine(Rennorex.Schluesselverwaltung.Datenbank.PathAndFiles.ConfigFolderPath, CultureName + ".dic");
            string pfadAFF = Path.Combine(Rennorex.Schluesselverwaltung.Datenbank.PathAndFiles.ConfigFolderPath, CultureName + ".aff");

            if (!File.Exists(path))
            {
                this.myIsSpellCheckingEnabled = false;
            }

            if (!File.Exists(pfadAFF))
            {
                this.myIsSpellCheckingEnabled = false;
            }

            if (this.myIsSpellCheckingEnabled)
            {
                this.dictionary = WordList.CreateFromFiles(path, pfadAFF);
            }
        }

        #endregion Konstruktor

        #region Methoden

        /// <summary>
        /// Returns true when checking is off, when the word list accepts the text, or when the user
        /// answers Yes; it returns false when the user answers No.
        /// </summary>
        public bool CheckSpelling(string text)
        {
            if (!this.myIsSpellCheckingEnabled) { return true; }

            if (!this.dictionary.Check(text))
            {
                var items = this.dictionary.Suggest(text);

                if (items != null)
                {
                    StringBuilder sb = new StringBuilder();
                    MessageBoxResult result;
                    // With no suggestions the prompt only asks whether to take the text anyway;
                    // otherwise each suggestion is listed on its own line before that question.
                    if (items.Count() == 0)
                    {
                        sb.AppendLine("Ihr Text enthält unbekannte Begriffe.");
                        sb.AppendLine(text + " trotzdem übernehmen?");
                    }
                    else
                    {
                        sb.AppendLine("Ihr Text enthält unbekannte Begriffe. Hier eine Liste von Alternativen:");
                        foreach (var item in items)
                        {
                            sb.AppendLine(item.ToString());
                        }
                        sb.AppendLine(text + " trotzdem übernehmen?");
                    }

                    result = MessageBox.Show(sb.ToString(), "Unbekannte(r) Begriff(e)", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (MessageBoxResult.Yes != result)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }
            // Reached only when Suggest returned null; the text is then rejected without a prompt.
            return false;
        }

        #endregion Methoden
    }
}
