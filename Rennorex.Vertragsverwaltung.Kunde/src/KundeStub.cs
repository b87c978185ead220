/*
 * Declares an empty placeholder class with no state, built without arguments.
 */
namespace Rennorex.Vertragsverwaltung.Kunde
{
	public class KundeStub
	{
		#region Construction

		public KundeStub()
		{
		}

		#endregion
	}
}
