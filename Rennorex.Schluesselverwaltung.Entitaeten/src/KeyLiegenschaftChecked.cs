namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Erweiterte Fassung der <see cref="KeyLiegenschaft"/>, damit eine Checkbox in der DataGrid angezeigt werden kann.
    /// </summary>
    public class KeyLiegenschaftChecked : KeyLiegenschaft
    {
        #region Felder

        private bool myIsChecked;

        #endregion

        #region Eigenschaften
        /// <summary>
        /// Zeigt an, ob das Objekt ausgewählt wurde
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return myIsChecked;
            }
            set
            {
                myIsChecked = value;
            }
        }
        #endregion

        #region Konstruktor

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KeyLiegenschaftChecked"/> Klasse.
        /// </summary>
        public KeyLiegenschaftChecked()
        {
        }

        #endregion
    }
}
