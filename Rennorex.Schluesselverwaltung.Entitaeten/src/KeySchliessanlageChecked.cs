/*
 * Adds a selectable checked flag, default false, to a locking system that keeps every base
 * default.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeySchliessanlageChecked : KeySchliessanlage
    {
        private bool myIsChecked;


        public KeySchliessanlageChecked()
        {
        }

        public bool IsChecked
        {
            get { return this.myIsChecked; }

            set { this.myIsChecked = value; }
        }
    }
}
