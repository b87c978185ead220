/*
 * Adds a settable IsChecked flag, false by default, to KeyObjekt; everything else is inherited.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
	public class KeyObjektChecked: KeyObjekt
	{
		private bool myIsChecked;

		public KeyObjektChecked()
		{
		}
		
		public bool IsChecked
		{
			get { return myIsChecked; }
			set { myIsChecked = value; }
		}
	}
}
