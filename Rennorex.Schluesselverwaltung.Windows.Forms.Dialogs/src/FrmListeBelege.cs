/*
 * Dialog listing KeyDocumentReadable items in three columns bound to DocumentName, Entitaet and
 * Empfaenger. A double-click returns the item only when it is a KeyDocumentReadable.
 */
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;
using Xceed.Wpf.Toolkit;
using Syncfusion.UI.Xaml.Grid;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeBelege : FrmRelations
	{
		#region constructors

		public FrmListeBelege()
		{
		}
		#endregion

		#region public override functions
		public override void GetDblClickData()
		{
			if (DblData != null && (DblData is Entitaeten.KeyDocumentReadable))
			{
				// The result is set before Close, so it is in place by the time the window shuts.
				this.SetRueckgabe();
				this.Close();
			}
		}

		public override void CreateHeaderColumns()
		{
			// Clearing first keeps repeated calls from stacking duplicate columns.
			DatenListe.Columns.Clear();

			// The headers show the raw property names.
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "DocumentName", MappingName = "DocumentName" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Entitaet", MappingName = "Entitaet" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Empfaenger", MappingName = "Empfaenger" });
		}
		#endregion

	}
}
