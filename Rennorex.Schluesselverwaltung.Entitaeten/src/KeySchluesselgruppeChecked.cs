/*
 * Adds a checked flag, default false, to a key group so it can be marked in a list.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeySchluesselgruppeChecked : KeySchluesselgruppe
    {
        private bool myIsChecked;


        public KeySchluesselgruppeChecked()
        {
        }

        public bool IsChecked
        {
            get { return this.myIsChecked; }

            set { this.myIsChecked = value; }
        }
    }
}
