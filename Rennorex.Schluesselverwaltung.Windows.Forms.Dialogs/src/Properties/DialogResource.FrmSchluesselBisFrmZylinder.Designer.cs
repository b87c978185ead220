#pragma warning disable 1591
namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties {
    internal partial class DialogResource {
        
        internal static string frmSchluesselBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselBtnOkTooltipText", resourceCulture);
            }
        }

        internal static string frmSchluesselBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselcbAusleihbar {
            get {
                return ResourceManager.GetString("frmSchluesselcbAusleihbar", resourceCulture);
            }
        }
        
        internal static string frmSchluesselcbAusleihbarTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselcbAusleihbarTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselDatenTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesseldcBestandTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseldcBestandTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesseldcLeihfristTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseldcLeihfristTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselFrmTitle {
            get {
                return ResourceManager.GetString("frmSchluesselFrmTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeBtnCancel {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeBtnOk {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeBtnOk", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeDatenTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeLblBemerkung {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeLblBemerkung", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeLblBezeichnung {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeLblBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeTabItemDaten {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeTabItemDaten", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppetbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselgruppetbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppetbBezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselgruppetbBezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselgruppeWindowTitle {
            get {
                return ResourceManager.GetString("frmSchluesselgruppeWindowTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenAdresseTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselkastenAdresseTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenBtnCancel {
            get {
                return ResourceManager.GetString("frmSchluesselkastenBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastenBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselkastenBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenBtnOk {
            get {
                return ResourceManager.GetString("frmSchluesselkastenBtnOk", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastenBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselkastenBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenDatenTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselkastenDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenlblAdresse1 {
            get {
                return ResourceManager.GetString("frmSchluesselkastenlblAdresse1", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenlblAdresse2 {
            get {
                return ResourceManager.GetString("frmSchluesselkastenlblAdresse2", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenLblBemerkung {
            get {
                return ResourceManager.GetString("frmSchluesselkastenLblBemerkung", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenLblBezeichnung {
            get {
                return ResourceManager.GetString("frmSchluesselkastenLblBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenLblKurzVerantwortlich {
            get {
                return ResourceManager.GetString("frmSchluesselkastenLblKurzVerantwortlich", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenlblLand {
            get {
                return ResourceManager.GetString("frmSchluesselkastenlblLand", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenlblName1 {
            get {
                return ResourceManager.GetString("frmSchluesselkastenlblName1", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenlblName2 {
            get {
                return ResourceManager.GetString("frmSchluesselkastenlblName2", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenlblOrt {
            get {
                return ResourceManager.GetString("frmSchluesselkastenlblOrt", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenlblPostleitzahl {
            get {
                return ResourceManager.GetString("frmSchluesselkastenlblPostleitzahl", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenTabItemDaten {
            get {
                return ResourceManager.GetString("frmSchluesselkastenTabItemDaten", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentabItemStandort {
            get {
                return ResourceManager.GetString("frmSchluesselkastentabItemStandort", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbAdresseAdresse1TooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbAdresseAdresse1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbAdresseAdresse2TooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbAdresseAdresse2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbAdresseLandTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbAdresseLandTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbAdresseName1TooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbAdresseName1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbAdresseName2TooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbAdresseName2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbAdresseOrtTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbAdresseOrtTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbAdressePostleitzahlTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbAdressePostleitzahlTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbBezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbBezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastentbVerantwortlichTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselkastentbVerantwortlichTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselkastenWindowTitle {
            get {
                return ResourceManager.GetString("frmSchluesselkastenWindowTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblArt {
            get {
                return ResourceManager.GetString("frmSchluesselLblArt", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblBemerkung {
            get {
                return ResourceManager.GetString("frmSchluesselLblBemerkung", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblBestand {
            get {
                return ResourceManager.GetString("frmSchluesselLblBestand", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblBezeichnung {
            get {
                return ResourceManager.GetString("frmSchluesselLblBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblHaken {
            get {
                return ResourceManager.GetString("frmSchluesselLblHaken", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblLeihfrist {
            get {
                return ResourceManager.GetString("frmSchluesselLblLeihfrist", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblNummer {
            get {
                return ResourceManager.GetString("frmSchluesselLblNummer", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblPraegung {
            get {
                return ResourceManager.GetString("frmSchluesselLblPraegung", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblSuffix {
            get {
                return ResourceManager.GetString("frmSchluesselLblSuffix", resourceCulture);
            }
        }
        
        internal static string frmSchluesselLblTyp {
            get {
                return ResourceManager.GetString("frmSchluesselLblTyp", resourceCulture);
            }
        }
        
        internal static string frmSchluesselTabItemDaten {
            get {
                return ResourceManager.GetString("frmSchluesselTabItemDaten", resourceCulture);
            }
        }
        
        internal static string frmSchluesseltbArtTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseltbArtTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesseltbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseltbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesseltbBezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseltbBezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesseltbHakenTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseltbHakenTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesseltbNummerTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseltbNummerTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesseltbPraegungTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseltbPraegungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesseltbSuffixTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseltbSuffixTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesseltbTypTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesseltbTypTooltipText", resourceCulture);
            }
        }

        internal static string FrmTaggingNewTag {
            get {
                return ResourceManager.GetString("FrmTaggingNewTag", resourceCulture);
            }
        }

        internal static string FRMTITLEHATSCHLUESSEL {
            get {
                return ResourceManager.GetString("FRMTITLEHATSCHLUESSEL", resourceCulture);
            }
        }
        
        internal static string FRMTITLEHATSCHLUESSELX {
            get {
                return ResourceManager.GetString("FRMTITLEHATSCHLUESSELX", resourceCulture);
            }
        }
        
        internal static string FRMTITLEHATZYLINDER {
            get {
                return ResourceManager.GetString("FRMTITLEHATZYLINDER", resourceCulture);
            }
        }
        
        internal static string FRMTITLESCHLIESSTZYLINDER {
            get {
                return ResourceManager.GetString("FRMTITLESCHLIESSTZYLINDER", resourceCulture);
            }
        }
        
        internal static string frmToolbarLageplanViewTooltipText {
            get {
                return ResourceManager.GetString("frmToolbarLageplanViewTooltipText", resourceCulture);
            }
        }
        
        internal static string frmToolbarLageplanViewTooltipTitle {
            get {
                return ResourceManager.GetString("frmToolbarLageplanViewTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmTuerAdresseTooltipTitle {
            get {
                return ResourceManager.GetString("frmTuerAdresseTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmTuerBtnCancel {
            get {
                return ResourceManager.GetString("frmTuerBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmTuerBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmTuerBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuerBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmTuerBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmTuerBtnOk {
            get {
                return ResourceManager.GetString("frmTuerBtnOk", resourceCulture);
            }
        }
        
        internal static string frmTuerBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmTuerBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuerBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmTuerBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmTuerDatenTooltipTitle {
            get {
                return ResourceManager.GetString("frmTuerDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmTuerlblAdresse1 {
            get {
                return ResourceManager.GetString("frmTuerlblAdresse1", resourceCulture);
            }
        }
        
        internal static string frmTuerlblAdresse2 {
            get {
                return ResourceManager.GetString("frmTuerlblAdresse2", resourceCulture);
            }
        }
        
        internal static string frmTuerLblBemerkung {
            get {
                return ResourceManager.GetString("frmTuerLblBemerkung", resourceCulture);
            }
        }
        
        internal static string frmTuerLblBezeichnung {
            get {
                return ResourceManager.GetString("frmTuerLblBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmTuerLblKurzBezeichnung {
            get {
                return ResourceManager.GetString("frmTuerLblKurzBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmTuerlblLand {
            get {
                return ResourceManager.GetString("frmTuerlblLand", resourceCulture);
            }
        }
        
        internal static string frmTuerlblName1 {
            get {
                return ResourceManager.GetString("frmTuerlblName1", resourceCulture);
            }
        }
        
        internal static string frmTuerlblName2 {
            get {
                return ResourceManager.GetString("frmTuerlblName2", resourceCulture);
            }
        }
        
        internal static string frmTuerlblOrt {
            get {
                return ResourceManager.GetString("frmTuerlblOrt", resourceCulture);
            }
        }
        
        internal static string frmTuerlblPostleitzahl {
            get {
                return ResourceManager.GetString("frmTuerlblPostleitzahl", resourceCulture);
            }
        }
        
        internal static string frmTuertabItemAdresse {
            get {
                return ResourceManager.GetString("frmTuertabItemAdresse", resourceCulture);
            }
        }
        
        internal static string frmTuerTabItemDaten {
            get {
                return ResourceManager.GetString("frmTuerTabItemDaten", resourceCulture);
            }
        }
        
        internal static string frmTuertbAdresseAdresse1TooltipText {
            get {
                return ResourceManager.GetString("frmTuertbAdresseAdresse1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbAdresseAdresse2TooltipText {
            get {
                return ResourceManager.GetString("frmTuertbAdresseAdresse2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbAdresseLandTooltipText {
            get {
                return ResourceManager.GetString("frmTuertbAdresseLandTooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbAdresseName1TooltipText {
            get {
                return ResourceManager.GetString("frmTuertbAdresseName1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbAdresseName2TooltipText {
            get {
                return ResourceManager.GetString("frmTuertbAdresseName2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbAdresseOrtTooltipText {
            get {
                return ResourceManager.GetString("frmTuertbAdresseOrtTooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbAdressePostleitzahlTooltipText {
            get {
                return ResourceManager.GetString("frmTuertbAdressePostleitzahlTooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmTuertbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbBezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmTuertbBezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuertbKurzbezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmTuertbKurzbezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmTuerWindowTitle {
            get {
                return ResourceManager.GetString("frmTuerWindowTitle", resourceCulture);
            }
        }

        internal static string FrmUebersichtApplicationMenu {
            get {
                return ResourceManager.GetString("FrmUebersichtApplicationMenu", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtEmpty {
            get {
                return ResourceManager.GetString("FrmUebersichtEmpty", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtEnde {
            get {
                return ResourceManager.GetString("FrmUebersichtEnde", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtEndeTooltipDescription {
            get {
                return ResourceManager.GetString("FrmUebersichtEndeTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtEndeTooltipTitle {
            get {
                return ResourceManager.GetString("FrmUebersichtEndeTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtExit {
            get {
                return ResourceManager.GetString("FrmUebersichtExit", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtExport {
            get {
                return ResourceManager.GetString("FrmUebersichtExport", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtExportExcel {
            get {
                return ResourceManager.GetString("FrmUebersichtExportExcel", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtExportListExcel {
            get {
                return ResourceManager.GetString("FrmUebersichtExportListExcel", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtExportListExcelTooltipDescription {
            get {
                return ResourceManager.GetString("FrmUebersichtExportListExcelTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtExportListExcelTooltipTitle {
            get {
                return ResourceManager.GetString("FrmUebersichtExportListExcelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtFilterHeader {
            get {
                return ResourceManager.GetString("FrmUebersichtFilterHeader", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtFilterLabel {
            get {
                return ResourceManager.GetString("FrmUebersichtFilterLabel", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtFilterTooltipDescription {
            get {
                return ResourceManager.GetString("FrmUebersichtFilterTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtFilterTooltipTitle {
            get {
                return ResourceManager.GetString("FrmUebersichtFilterTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtSettingsExportExcel {
            get {
                return ResourceManager.GetString("FrmUebersichtSettingsExportExcel", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtSort {
            get {
                return ResourceManager.GetString("FrmUebersichtSort", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtSortAscending {
            get {
                return ResourceManager.GetString("FrmUebersichtSortAscending", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtSortAscendingTooltipDescription {
            get {
                return ResourceManager.GetString("FrmUebersichtSortAscendingTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtSortAscendingTooltipTitle {
            get {
                return ResourceManager.GetString("FrmUebersichtSortAscendingTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtSortDescending {
            get {
                return ResourceManager.GetString("FrmUebersichtSortDescending", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtSortDescendingTooltipDescription {
            get {
                return ResourceManager.GetString("FrmUebersichtSortDescendingTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtSortDescendingTooltipTitle {
            get {
                return ResourceManager.GetString("FrmUebersichtSortDescendingTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtStandard {
            get {
                return ResourceManager.GetString("FrmUebersichtStandard", resourceCulture);
            }
        }
        
        internal static string FrmUebersichtWindowTitle {
            get {
                return ResourceManager.GetString("FrmUebersichtWindowTitle", resourceCulture);
            }
        }

        internal static string FrmZugangbtnAusgabe {
            get {
                return ResourceManager.GetString("FrmZugangbtnAusgabe", resourceCulture);
            }
        }
        
        internal static string FrmZugangbtnAusgabeTooltipText {
            get {
                return ResourceManager.GetString("FrmZugangbtnAusgabeTooltipText", resourceCulture);
            }
        }
        
        internal static string FrmZugangbtnCancel {
            get {
                return ResourceManager.GetString("FrmZugangbtnCancel", resourceCulture);
            }
        }
        
        internal static string FrmZugangbtnCancelTooltipText {
            get {
                return ResourceManager.GetString("FrmZugangbtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string FrmZugangduAnzahlZugangTooltipText {
            get {
                return ResourceManager.GetString("FrmZugangduAnzahlZugangTooltipText", resourceCulture);
            }
        }
        
        internal static string FrmZuganglblAnzahlZugang {
            get {
                return ResourceManager.GetString("FrmZuganglblAnzahlZugang", resourceCulture);
            }
        }
        
        internal static string FrmZuganglblBemerkung {
            get {
                return ResourceManager.GetString("FrmZuganglblBemerkung", resourceCulture);
            }
        }
        
        internal static string FrmZuganglblVerfuegbar {
            get {
                return ResourceManager.GetString("FrmZuganglblVerfuegbar", resourceCulture);
            }
        }
        
        internal static string FrmZugangTabItemDaten {
            get {
                return ResourceManager.GetString("FrmZugangTabItemDaten", resourceCulture);
            }
        }
        
        internal static string FrmZugangtbBemerkungen {
            get {
                return ResourceManager.GetString("FrmZugangtbBemerkungen", resourceCulture);
            }
        }
        
        internal static string FrmZugangtbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("FrmZugangtbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string FrmZugangtbVerfuegbarTooltipText {
            get {
                return ResourceManager.GetString("FrmZugangtbVerfuegbarTooltipText", resourceCulture);
            }
        }
        
        internal static string FrmZugangTooltipTitle {
            get {
                return ResourceManager.GetString("FrmZugangTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmZugangWindowTitle {
            get {
                return ResourceManager.GetString("FrmZugangWindowTitle", resourceCulture);
            }
        }

        internal static string frmZuordnungBtnCancel {
            get {
                return ResourceManager.GetString("frmZuordnungBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmZuordnungBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmZuordnungBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnOk {
            get {
                return ResourceManager.GetString("frmZuordnungBtnOk", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmZuordnungBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmZuordnungBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnungbtnSelect {
            get {
                return ResourceManager.GetString("frmZuordnungbtnSelect", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnSelectTooltipText {
            get {
                return ResourceManager.GetString("frmZuordnungBtnSelectTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnSelectTooltipTitle {
            get {
                return ResourceManager.GetString("frmZuordnungBtnSelectTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnungbtnUnselect {
            get {
                return ResourceManager.GetString("frmZuordnungbtnUnselect", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnUnselectTooltipText {
            get {
                return ResourceManager.GetString("frmZuordnungBtnUnselectTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZuordnungBtnUnselectTooltipTitle {
            get {
                return ResourceManager.GetString("frmZuordnungBtnUnselectTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnungExpanderEinstellungenLinks {
            get {
                return ResourceManager.GetString("frmZuordnungExpanderEinstellungenLinks", resourceCulture);
            }
        }
        
        internal static string frmZuordnungExpanderEinstellungenRechts {
            get {
                return ResourceManager.GetString("frmZuordnungExpanderEinstellungenRechts", resourceCulture);
            }
        }
        
        internal static string frmZuordnungExpanderLinksTooltipText {
            get {
                return ResourceManager.GetString("frmZuordnungExpanderLinksTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZuordnungExpanderLinksTooltipTitle {
            get {
                return ResourceManager.GetString("frmZuordnungExpanderLinksTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnungExpanderRechtsTooltipText {
            get {
                return ResourceManager.GetString("frmZuordnungExpanderRechtsTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZuordnungExpanderRechtsTooltipTitle {
            get {
                return ResourceManager.GetString("frmZuordnungExpanderRechtsTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnungfrmTitle {
            get {
                return ResourceManager.GetString("frmZuordnungfrmTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnunglblFilterboxLinks {
            get {
                return ResourceManager.GetString("frmZuordnunglblFilterboxLinks", resourceCulture);
            }
        }
        
        internal static string frmZuordnunglblFilterboxRechts {
            get {
                return ResourceManager.GetString("frmZuordnunglblFilterboxRechts", resourceCulture);
            }
        }
        
        internal static string frmZuordnungTbSucheLinksTooltipText {
            get {
                return ResourceManager.GetString("frmZuordnungTbSucheLinksTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZuordnungTbSucheLinksTooltipTitle {
            get {
                return ResourceManager.GetString("frmZuordnungTbSucheLinksTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnungTbSucheRechtsTooltipText {
            get {
                return ResourceManager.GetString("frmZuordnungTbSucheRechtsTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZuordnungTbSucheRechtsTooltipTitle {
            get {
                return ResourceManager.GetString("frmZuordnungTbSucheRechtsTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZuordnungWaitMessage {
            get {
                return ResourceManager.GetString("frmZuordnungWaitMessage", resourceCulture);
            }
        }

        internal static string frmZylinderAdresseTooltipTitle {
            get {
                return ResourceManager.GetString("frmZylinderAdresseTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZylinderBtnCancel {
            get {
                return ResourceManager.GetString("frmZylinderBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmZylinderBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmZylinderBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmZylinderBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmZylinderBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmZylinderBtnOk {
            get {
                return ResourceManager.GetString("frmZylinderBtnOk", resourceCulture);
            }
        }
        
        internal static string frmZylinderBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmZylinderBtnOkTooltipText", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
