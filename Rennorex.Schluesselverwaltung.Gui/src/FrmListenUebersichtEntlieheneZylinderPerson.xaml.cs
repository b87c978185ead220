/*
 * Fits the shared list overview to cylinders lent to one person by supplying the search rule and
 * the Excel export for KeyEntleiheInformationen rows.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Gui
{
	/// <summary>
	/// Übersicht der von einer Person entliehenen Zylinder
	/// </summary>
	public class FrmListenUebersichtEntlieheneZylinderPerson : FrmListenUebersichtMaster
	{
		public FrmListenUebersichtEntlieheneZylinderPerson()
		{

		}

		public override bool FindeSuchbegriff(string suchText, object suchObjekt)
		{
			KeyEntleiheInformationen information = suchObjekt as KeyEntleiheInformationen;
			// Case-insensitive substring match in the current culture, for example "ab" matches
			// "Tür AB-12".
			return information.ZylinderBezeichnung.IndexOf(suchText, System.StringComparison.CurrentCultureIgnoreCase) != -1;
		}

		public override void ListViewToExcel()
		{
			ObservableCollection<KeyEntleiheInformationen> exportList = new ObservableCollection<KeyEntleiheInformationen>();

			// Copies the rows in the order the list view currently shows them.
			foreach (KeyEntleiheInformationen information in DatenListe.Items)
			{
				exportList.Add(information);
			}

			GetAusgabe.XlsxBerichtAlleEntliehenenZylinderListView(exportList, InfoObject as KeyPerson);
		}
	}
}
