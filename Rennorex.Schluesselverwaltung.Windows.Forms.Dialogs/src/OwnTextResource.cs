/*
 * Resolves localized texts from the same DialogResource resources and with the same rules as
 * LanguageSupport. Null or empty keys become DefaultString, and InvalidOperationException,
 * MissingManifestResourceException or a null or empty lookup result all yield "Fehler". Callers
 * therefore always receive non-empty text.
 */
using System;
using System.Resources;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    #region Using directives

    #endregion

    public class OwnTextResource
    {
        private const string DefaultString = "DUMMYWERT";

        #region Private Fields

        private System.Resources.ResourceManager resManager;

        #endregion Private Fields

        #region Public Constructors

        public OwnTextResource()
        {
            // The base name must match the embedded resource; if it does not, every lookup ends in
            // the fallback text instead of failing visibly.
            resManager = new System.Resources.ResourceManager(
              "Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties.DialogResource", this.GetType().Assembly);
        }

        #endregion Public Constructors

        public ResourceManager ResManager
        {
            get { return resManager; }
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
        /// GetString returns null for a key missing from the resources, which the empty check below
        /// turns into the fallback.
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
                resultstring = resManager.GetString(resourcenname);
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
