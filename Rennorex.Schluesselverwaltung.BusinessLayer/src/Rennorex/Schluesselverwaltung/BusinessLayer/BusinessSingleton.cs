namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    using Rennorex.Schluesselverwaltung.Entitaeten;

    /// <summary>
    /// Daten für alle Presentationlayers verfügbar machen.
    /// </summary>
    internal static class BusinessSingleton
    {
        #region Felder

        #region ProgramDetails

        /// <summary>
        /// Feld für ProgramDetails Objekt.
        /// </summary>
        private static ProgramDetails myDetails;

        #endregion // ProgramDetails

        #region CurrentUser

        /// <summary>
        /// Feld für KeyUserContext Objekt.
        /// </summary>
        private static KeyUserContext myCurrentUser;
        
        #endregion // CurrentUser

        #endregion // Felder

        #region Eigenschaften

        #region ProgramDetails

        /// <summary>
        /// Holt die lokale ProgramDetails.
        /// </summary>
        public static ProgramDetails GetDetails
        {
            // Stays null until SetDetails has been called; readers must handle that.
            get
            {
                return myDetails;
            }
        }
        
        #endregion // ProgramDetails

        #region CurrentUser

        /// <summary>
        /// Holt aktuellen Anwendungsnutzerdaten.
        /// </summary>
        public static KeyUserContext GetCurrentUser
        {
            // Stays null until SetCurrentUser has been called; static, so one user is shared by
            // the whole process.
            get
            {
                return myCurrentUser;
            }
        }

        #endregion // CurrentUser

        #endregion // Eigenschaften

        #region Methoden

        #region ProgramDetails

        /// <summary>
        /// Setzt ProgramDetails.
        /// </summary>
        /// <param name="details">Programmdaten.</param>
        public static void SetDetails(ProgramDetails details)
        {
            // Plain static assignment without locking; later calls replace the earlier value.
            myDetails = details;
        }
        
        #endregion // ProgramDetails

        #region CurrentUser

        /// <summary>
        /// Informationen zum aktuellen Benutzer setzen.
        /// </summary>
        /// <param name="cont">Zugriffsdaten des Anwendungsnutzers.</param>
        public static void SetCurrentUser(KeyUserContext cont)
        {
            myCurrentUser = cont;
        }

        #endregion // CurrentUser

        #endregion // Methoden
    }
}
