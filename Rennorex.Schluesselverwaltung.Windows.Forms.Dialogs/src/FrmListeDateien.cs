/*
 * Dialog listing KeyFileInfo items by name, size and date, returning the double-clicked item when
 * it is a KeyFileInfo.
 */
using Rennorex.Schluesselverwaltung.Windows.Forms;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;
using Syncfusion.UI.Xaml.Grid;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeDateien : FrmRelations
	{

		public FrmListeDateien()
		{
		}

		public override void CreateHeaderColumns()
		{
			// The columns are rebuilt from scratch, so each call yields exactly these three.
			DatenListe.Columns.Clear();

			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Dateiname", MappingName = "Filename" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Größe", MappingName = "TxtLength" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Datum", MappingName = "FileTime" });

		}


		public override void GetDblClickData()
		{
			// Anything else, including null, keeps the dialog open.
			if (DblData != null && (DblData is Entitaeten.KeyFileInfo))
			{
				this.SetRueckgabe();
				this.Close();
			}
		}
	}
}
