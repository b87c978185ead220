namespace Rennorex.Schluesselverwaltung.Gui
{
	/// <summary>
	/// Übersicht der von einer Person entliehenen Schlüssel
	/// </summary>
	public class FrmListenUebersichtEntlieheneSchluesselPerson : FrmListenUebersichtMaster
	{
		public FrmListenUebersichtEntlieheneSchluesselPerson()
		{

		}
	}
}
