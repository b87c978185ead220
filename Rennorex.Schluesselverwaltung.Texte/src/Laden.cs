using System;
using System.Resources;

namespace Rennorex.Schluesselverwaltung.Texte
{
    /// <summary>
    /// Diese Klasse kümmert sich um die Zugriffe auf die resourcen.
    /// </summary>
    public class Laden
    {
        //hier wird der Schlüssel festgelegt, der genutzt wird wenn die Methode LokalisierterText aufgerufen wird, aber kein Wert für resourcename übergeben wird.
        //Ziel ist es damit den Rückgabewert schnell zuordnen zu können und schnell zu sehen, dass der Wert falsch übergeben wird. 
        const string DefaultString = "DUMMYWERT";

        /// <summary>
        /// Dieser ResManager hält das zu übersetzende File.
        /// </summary>
        private ResourceManager resManager;

        public Laden()
        {
            // The base name must match the embedded resource's full name in this assembly,
            // otherwise every lookup fails and returns "Fehler".
            resManager = new ResourceManager(
                "Rennorex.Schluesselverwaltung.Texte.MyResource", GetType().Assembly);
        }

        /// <summary>
        /// Eigener propertygetter für den ResManager
        /// </summary>
        public ResourceManager ResManager
        {
            // Exposes the same instance used for lookups, so callers share its culture fallback.
            get { return resManager; }
        }

        /// <summary>
        /// Diese Methode nutzt eine Hilfsmethode um einen Text zurückzugeben.
        /// Zu einem übergebenen Schlüssel kommt so der Text aus der resourcen Datei zurück.
        /// </summary>
        /// <param name="resourcename">Er optimalerweise anonyme Schlüssel.</param>
        /// <returns>Der Wert hinter dem Schlüssel.</returns>
        public string LokalisierterText(string resourcename)
        {
            if (String.IsNullOrEmpty(resourcename))
            {
                // A null or empty key is replaced so the lookup never receives null; the
                // placeholder key makes a wrong call easy to recognise in the returned text.
                resourcename = DefaultString;
            }

            return GetResText(resourcename);
        }

        /// <summary>
        /// Diese Methode prüft bei einer Anfrage eines Strings, ob er einen Wert in der Resource
        /// hat und gibt ihn zurück oder, falls keiner da ist, einen Fehlerstring zurück.
        /// Von der Suche nach dem String kann auch eine Excaption geworfen werden (InvalidOperationException)
        /// und eine Ausnahme des Types MissingManifestResourceException.
        /// </summary>
        /// <param name="resourcenname">Der Schlüssel zu dem der Übersetzungstext gesucht wird</param>
        /// <returns>Übersetzungstext</returns>
        private string GetResText(string resourcenname)
        {
            string zurückgabewert = String.Empty;
            try
            {
                // InvalidOperationException (the value is not a string) and
                // MissingManifestResourceException (no table found for the base name) are
                // swallowed so callers never see a failure.
                zurückgabewert = resManager.GetString(resourcenname);
            }
            catch (InvalidOperationException) { }
            catch (MissingManifestResourceException) { }
            // GetString returns null for a key absent from the table, and the caught exceptions
            // leave the initial empty string, so null, empty and failed lookups all end here with
            // the same "Fehler" text.
            if (String.IsNullOrEmpty(zurückgabewert))
            {
                zurückgabewert = "Fehler"; //entweder ist resourcename leer, oder der KEy den es in der Resource nicht gefunden wurde
            }

            return zurückgabewert;
        }
    }
}
