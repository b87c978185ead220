/*
 * Looks up localized texts by key in the assembly's DialogResource resources. A null or empty key
 * is replaced by the placeholder key DefaultString. A failed lookup, whether it throws
 * InvalidOperationException or MissingManifestResourceException or returns null or empty, yields
 * the fixed text "Fehler". As a result, LokalisierterText never returns null or an empty string.
 */
using System;
using System.Resources;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    #region Using directives

    #endregion

    public class LanguageSupport
    {
        private const string DefaultString = "DUMMYWERT";

        #region Private Fields

        private System.Resources.ResourceManager myResourceManager;

        #endregion Private Fields

        #region Public Constructors

        public LanguageSupport()
        {
            // The base name has to match the embedded resource name; a mismatch shows up only
            // during lookup as a MissingManifestResourceException, which GetResText swallows.
            myResourceManager = new System.Resources.ResourceManager(
               "Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties.DialogResource", this.GetType().Assembly);
        }

        #endregion Public Constructors

        public ResourceManager ResManager
        {
            get { return myResourceManager; }
        }

        #region Public Methods

        public string LokalisierterText(string resourcename)
        {
            if (String.IsNullOrEmpty(resourcename))
            {
                resourcename = DefaultString;
            }
            return GetResText(resourcename);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Repeats the empty-key check for direct callers. ResourceManager.GetString returns null
        /// for an unknown key, and that null ends in the same fallback as a caught exception.
        /// </summary>
        private string GetResText(string resourcenname)
        {
            if (String.IsNullOrEmpty(resourcenname))
            {
                resourcenname = DefaultString;
            }
            string resultstring = String.Empty;
            try
            {
                resultstring = myResourceManager.GetString(resourcenname);
            }
            catch (InvalidOperationException)
            {
            }
            catch (MissingManifestResourceException)
            {
            }
            if (String.IsNullOrEmpty(resultstring))
            {
                resultstring = "Fehler";
            }
            return resultstring;
        }

        #endregion Private Methods
    }
}
