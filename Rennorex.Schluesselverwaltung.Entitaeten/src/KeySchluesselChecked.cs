/*
 * Adds a checked flag, default false, to a key so it can be marked in a list.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeySchluesselChecked : KeySchluessel
    {
        private bool myIsChecked;


        public KeySchluesselChecked()
        {
        }

        public bool IsChecked
        {
            get { return this.myIsChecked; }

            set { this.myIsChecked = value; }
        }
    }
}
