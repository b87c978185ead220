/*
 * Opens a modal barcode dialog for one key, passing its Id as the element and a localized title
 * with the key's Bezeichnung inserted into the resource text.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Rennorex.Schluesselverwaltung.Gui
{
	public class FunktionenBarcode
	{
		#region Private Properties

		private Windows.Forms.Dialogs.OwnTextResource laden;

		#endregion Private Properties

		#region Constructor

		public FunktionenBarcode()
				{
			laden = new Windows.Forms.Dialogs.OwnTextResource();
		}

		#endregion Constructor

		public void GetBarcodeFuerElement(Entitaeten.KeySchluessel schluessel)
				{
			FrmBarcodeNew frmBarcode = new FrmBarcodeNew
					{
						ElementId = schluessel.Id,
						Title = String.Format(CultureInfo.CurrentCulture, laden.LokalisierterText("BARCODEFUERSCHLUESSEL"), schluessel.Bezeichnung)
					};
			frmBarcode.ShowDialog();
		}
	}
}
