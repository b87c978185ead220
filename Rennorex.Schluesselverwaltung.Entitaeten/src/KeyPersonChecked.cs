/*
 * Adds a settable IsChecked flag, false by default, to KeyPerson; everything else is inherited.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
	public class KeyPersonChecked : KeyPerson
	{
		private bool myIsChecked;

		public KeyPersonChecked()
		{
		}
		
		public bool IsChecked
		{
			get { return myIsChecked; }
			set { myIsChecked = value; }
		}
	}
}
