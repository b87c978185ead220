namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Basisklasse für alle Schluesselverwaltung Klassen der insbesondere dazu dient, den
    /// Einsatz als Parameter zu beschleunigen
    /// </summary>
    public class KeyCompoundExtended : KeyCompound
    {
        #region Constructors

        /// <summary>
        /// Standralkonstruktor
        /// </summary>
        public KeyCompoundExtended() : base()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Links to the creating user, mandant and group; all of them stay null until set.
        /// </summary>
        public KeyUser AssignedCreator { get; set; }

        public KeyMandant AssignedMandant { get; set; }

        public KeyGroup AssignedGroup { get; set; }
        #endregion
    }
}
