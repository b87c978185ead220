using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties {

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal partial class DialogResource {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal DialogResource() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties.DialogResource", typeof(DialogResource).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AboutFensterTitle => ResourceManager.GetString("AboutFensterTitle", resourceCulture);
        internal static string ABOUTLINKGROUPKEY => ResourceManager.GetString("ABOUTLINKGROUPKEY", resourceCulture);
        internal static string ABOUTLINKKEYKEY => ResourceManager.GetString("ABOUTLINKKEYKEY", resourceCulture);
        internal static string ABOUTLINKOBJECTGROUPKEY => ResourceManager.GetString("ABOUTLINKOBJECTGROUPKEY", resourceCulture);
        internal static string ABOUTLINKOBJECTKEY => ResourceManager.GetString("ABOUTLINKOBJECTKEY", resourceCulture);
        internal static string ABOUTTITLEGROUPKEY => ResourceManager.GetString("ABOUTTITLEGROUPKEY", resourceCulture);
        internal static string ABOUTTITLEKEYKEY => ResourceManager.GetString("ABOUTTITLEKEYKEY", resourceCulture);
        internal static string ABOUTTITLEOBJECTGROUPKEY => ResourceManager.GetString("ABOUTTITLEOBJECTGROUPKEY", resourceCulture);
        internal static string ABOUTTITLEOBJECTKEY => ResourceManager.GetString("ABOUTTITLEOBJECTKEY", resourceCulture);
        internal static string AnzahlTextTooltipDescription => ResourceManager.GetString("AnzahlTextTooltipDescription", resourceCulture);
        internal static string AnzahlTextTooltipTitle => ResourceManager.GetString("AnzahlTextTooltipTitle", resourceCulture);
        internal static string AnzahlZylinderTextTooltipDescription => ResourceManager.GetString("AnzahlZylinderTextTooltipDescription", resourceCulture);
        internal static string AnzahlZylinderTextTooltipTitle => ResourceManager.GetString("AnzahlZylinderTextTooltipTitle", resourceCulture);
        internal static string AusleihDatumTextTextTooltipDescription => ResourceManager.GetString("AusleihDatumTextTextTooltipDescription", resourceCulture);
        internal static string AusleihDatumTextTextTooltipTitle => ResourceManager.GetString("AusleihDatumTextTextTooltipTitle", resourceCulture);
        internal static string BARCODEFUERSCHLUESSEL => ResourceManager.GetString("BARCODEFUERSCHLUESSEL", resourceCulture);
        internal static string DateConverterContinousLoan => ResourceManager.GetString("DateConverterContinousLoan", resourceCulture);
        internal static string EVENTERRORUNKNOWN => ResourceManager.GetString("EVENTERRORUNKNOWN", resourceCulture);
        internal static string EVENTFEHLERHASHWRONG => ResourceManager.GetString("EVENTFEHLERHASHWRONG", resourceCulture);
        internal static string EVENTTESTFEHLER => ResourceManager.GetString("EVENTTESTFEHLER", resourceCulture);
        internal static string EventXlsxMaster => ResourceManager.GetString("EventXlsxMaster", resourceCulture);
        internal static string FehlerKannSchluesselNichtAufSichSelbstUmbuchen => ResourceManager.GetString("FehlerKannSchluesselNichtAufSichSelbstUmbuchen", resourceCulture);
        internal static string FehlerKannZylinderNichtAufSichSelbstUmbuchen => ResourceManager.GetString("FehlerKannZylinderNichtAufSichSelbstUmbuchen", resourceCulture);
        internal static string FilesExportFolderSelect => ResourceManager.GetString("FilesExportFolderSelect", resourceCulture);
        internal static string FormInputaltWindowCheckImport => ResourceManager.GetString("FormInputaltWindowCheckImport", resourceCulture);
        internal static string FormInputaltWindowCheckImportTooltipText => ResourceManager.GetString("FormInputaltWindowCheckImportTooltipText", resourceCulture);
        internal static string FormInputaltWindowCheckImportTooltipTitle => ResourceManager.GetString("FormInputaltWindowCheckImportTooltipTitle", resourceCulture);
        internal static string FormInputaltWindowCheckOverwrite => ResourceManager.GetString("FormInputaltWindowCheckOverwrite", resourceCulture);
        internal static string FormInputaltWindowCheckOverwriteTooltipText => ResourceManager.GetString("FormInputaltWindowCheckOverwriteTooltipText", resourceCulture);
        internal static string FormInputaltWindowCheckOverwriteTooltipTitle => ResourceManager.GetString("FormInputaltWindowCheckOverwriteTooltipTitle", resourceCulture);
        internal static string FormInputaltWindowHelpText => ResourceManager.GetString("FormInputaltWindowHelpText", resourceCulture);
        internal static string FormInputaltWindowTitle => ResourceManager.GetString("FormInputaltWindowTitle", resourceCulture);
        internal static string FrageAlleSchluesselRueckgabe => ResourceManager.GetString("FrageAlleSchluesselRueckgabe", resourceCulture);
        internal static string FrageAlleZylinderRueckgabe => ResourceManager.GetString("FrageAlleZylinderRueckgabe", resourceCulture);
        internal static string FrageSchluesselUmbuchen => ResourceManager.GetString("FrageSchluesselUmbuchen", resourceCulture);
        internal static string FrageZylinderUmbuchen => ResourceManager.GetString("FrageZylinderUmbuchen", resourceCulture);
        internal static string FrmAbgangbtnAbgang => ResourceManager.GetString("FrmAbgangbtnAbgang", resourceCulture);
        internal static string FrmAbgangbtnAbgangTooltipText => ResourceManager.GetString("FrmAbgangbtnAbgangTooltipText", resourceCulture);
        internal static string FrmAbgangbtnCancel => ResourceManager.GetString("FrmAbgangbtnCancel", resourceCulture);
        internal static string FrmAbgangbtnCancelTooltipText => ResourceManager.GetString("FrmAbgangbtnCancelTooltipText", resourceCulture);
        internal static string FrmAbgangduAnzahlAbgangTooltipText => ResourceManager.GetString("FrmAbgangduAnzahlAbgangTooltipText", resourceCulture);
        internal static string FrmAbganglblAnzahlAbgang => ResourceManager.GetString("FrmAbganglblAnzahlAbgang", resourceCulture);
        internal static string FrmAbganglblBemerkung => ResourceManager.GetString("FrmAbganglblBemerkung", resourceCulture);
        internal static string FrmAbganglblBezeichnung => ResourceManager.GetString("FrmAbganglblBezeichnung", resourceCulture);
        internal static string FrmAbganglblGrundAbgang => ResourceManager.GetString("FrmAbganglblGrundAbgang", resourceCulture);
        internal static string FrmAbganglblVerfuegbar => ResourceManager.GetString("FrmAbganglblVerfuegbar", resourceCulture);
        internal static string FrmAbgangRadioOption1 => ResourceManager.GetString("FrmAbgangRadioOption1", resourceCulture);
        internal static string FrmAbgangRadioOption2 => ResourceManager.GetString("FrmAbgangRadioOption2", resourceCulture);
        internal static string FrmAbgangRadioOption3 => ResourceManager.GetString("FrmAbgangRadioOption3", resourceCulture);
        internal static string FrmAbgangTabItemDaten => ResourceManager.GetString("FrmAbgangTabItemDaten", resourceCulture);
        internal static string FrmAbgangtbBemerkungen => ResourceManager.GetString("FrmAbgangtbBemerkungen", resourceCulture);
        internal static string FrmAbgangtbBemerkungTooltipText => ResourceManager.GetString("FrmAbgangtbBemerkungTooltipText", resourceCulture);
        internal static string FrmAbgangtbVerfuegbarTooltipText => ResourceManager.GetString("FrmAbgangtbVerfuegbarTooltipText", resourceCulture);
        internal static string FrmAbgangTooltipTitle => ResourceManager.GetString("FrmAbgangTooltipTitle", resourceCulture);
        internal static string FrmAbgangWindowTitle => ResourceManager.GetString("FrmAbgangWindowTitle", resourceCulture);
        internal static string frmAnlageAdresseTooltipTitle => ResourceManager.GetString("frmAnlageAdresseTooltipTitle", resourceCulture);
        internal static string frmAnlageBtnCancel => ResourceManager.GetString("frmAnlageBtnCancel", resourceCulture);
        internal static string frmAnlageBtnCancelTooltipText => ResourceManager.GetString("frmAnlageBtnCancelTooltipText", resourceCulture);
        internal static string frmAnlageBtnCancelTooltipTitle => ResourceManager.GetString("frmAnlageBtnCancelTooltipTitle", resourceCulture);
        internal static string frmAnlageBtnOk => ResourceManager.GetString("frmAnlageBtnOk", resourceCulture);
        internal static string frmAnlageBtnOkTooltipText => ResourceManager.GetString("frmAnlageBtnOkTooltipText", resourceCulture);
        internal static string frmAnlageBtnOkTooltipTitle => ResourceManager.GetString("frmAnlageBtnOkTooltipTitle", resourceCulture);
        internal static string frmAnlageDatenTooltipTitle => ResourceManager.GetString("frmAnlageDatenTooltipTitle", resourceCulture);
        internal static string frmAnlagelblAdresse1 => ResourceManager.GetString("frmAnlagelblAdresse1", resourceCulture);
        internal static string frmAnlagelblAdresse2 => ResourceManager.GetString("frmAnlagelblAdresse2", resourceCulture);
        internal static string frmAnlageLblBemerkung => ResourceManager.GetString("frmAnlageLblBemerkung", resourceCulture);
        internal static string frmAnlageLblBezeichnung => ResourceManager.GetString("frmAnlageLblBezeichnung", resourceCulture);
        internal static string frmAnlageLblKurzBezeichnung => ResourceManager.GetString("frmAnlageLblKurzBezeichnung", resourceCulture);
        internal static string frmAnlageLblLaenge1 => ResourceManager.GetString("frmAnlageLblLaenge1", resourceCulture);
        internal static string frmAnlagelblLand => ResourceManager.GetString("frmAnlagelblLand", resourceCulture);
        internal static string frmAnlagelblName1 => ResourceManager.GetString("frmAnlagelblName1", resourceCulture);
        internal static string frmAnlagelblName2 => ResourceManager.GetString("frmAnlagelblName2", resourceCulture);
        internal static string frmAnlagelblOrt => ResourceManager.GetString("frmAnlagelblOrt", resourceCulture);
        internal static string frmAnlagelblPostleitzahl => ResourceManager.GetString("frmAnlagelblPostleitzahl", resourceCulture);
        internal static string frmAnlagetabItemAdresse => ResourceManager.GetString("frmAnlagetabItemAdresse", resourceCulture);
        internal static string frmAnlageTabItemDaten => ResourceManager.GetString("frmAnlageTabItemDaten", resourceCulture);
        internal static string frmAnlagetbAdresseAdresse1TooltipText => ResourceManager.GetString("frmAnlagetbAdresseAdresse1TooltipText", resourceCulture);
        internal static string frmAnlagetbAdresseAdresse2TooltipText => ResourceManager.GetString("frmAnlagetbAdresseAdresse2TooltipText", resourceCulture);
        internal static string frmAnlagetbAdresseLandTooltipText => ResourceManager.GetString("frmAnlagetbAdresseLandTooltipText", resourceCulture);
        internal static string frmAnlagetbAdresseName1TooltipText => ResourceManager.GetString("frmAnlagetbAdresseName1TooltipText", resourceCulture);
        internal static string frmAnlagetbAdresseName2TooltipText => ResourceManager.GetString("frmAnlagetbAdresseName2TooltipText", resourceCulture);
        internal static string frmAnlagetbAdresseOrtTooltipText => ResourceManager.GetString("frmAnlagetbAdresseOrtTooltipText", resourceCulture);
        internal static string frmAnlagetbAdressePostleitzahlTooltipText => ResourceManager.GetString("frmAnlagetbAdressePostleitzahlTooltipText", resourceCulture);
        internal static string frmAnlagetbBemerkungTooltipText => ResourceManager.GetString("frmAnlagetbBemerkungTooltipText", resourceCulture);
        internal static string frmAnlagetbBezeichnungTooltipText => ResourceManager.GetString("frmAnlagetbBezeichnungTooltipText", resourceCulture);
        internal static string frmAnlagetbKurzbezeichnungTooltipText => ResourceManager.GetString("frmAnlagetbKurzbezeichnungTooltipText", resourceCulture);
        internal static string frmAnlageWindowTitle => ResourceManager.GetString("frmAnlageWindowTitle", resourceCulture);
        internal static string FrmAusgabeDatenbtnAusgabe => ResourceManager.GetString("FrmAusgabeDatenbtnAusgabe", resourceCulture);
        internal static string frmAusgabeDatenbtnAusgabeTooltipText => ResourceManager.GetString("frmAusgabeDatenbtnAusgabeTooltipText", resourceCulture);
        internal static string FrmAusgabeDatenbtnCancel => ResourceManager.GetString("FrmAusgabeDatenbtnCancel", resourceCulture);
        internal static string frmAusgabeDatenbtnCancelTooltipText => ResourceManager.GetString("frmAusgabeDatenbtnCancelTooltipText", resourceCulture);
        internal static string FrmAusgabeDatencbDauerleihe => ResourceManager.GetString("FrmAusgabeDatencbDauerleihe", resourceCulture);
        internal static string frmAusgabeDatencbDauerleiheTooltipText => ResourceManager.GetString("frmAusgabeDatencbDauerleiheTooltipText", resourceCulture);
        internal static string frmAusgabeDatenDatenTooltipTitle => ResourceManager.GetString("frmAusgabeDatenDatenTooltipTitle", resourceCulture);
        internal static string frmAusgabeDatendpAusgabeDatumTooltipText => ResourceManager.GetString("frmAusgabeDatendpAusgabeDatumTooltipText", resourceCulture);
        internal static string frmAusgabeDatendpRueckgabeDatumTooltipText => ResourceManager.GetString("frmAusgabeDatendpRueckgabeDatumTooltipText", resourceCulture);
        internal static string frmAusgabeDatenduAnzahlAusleiheTooltipText => ResourceManager.GetString("frmAusgabeDatenduAnzahlAusleiheTooltipText", resourceCulture);
        internal static string FrmAusgabeDatenlblAnzahlLeihe => ResourceManager.GetString("FrmAusgabeDatenlblAnzahlLeihe", resourceCulture);
        internal static string FrmAusgabeDatenlblAusgabeAn => ResourceManager.GetString("FrmAusgabeDatenlblAusgabeAn", resourceCulture);
        internal static string FrmAusgabeDatenlblAusgabeDatum => ResourceManager.GetString("FrmAusgabeDatenlblAusgabeDatum", resourceCulture);
        internal static string FrmAusgabeDatenlblBemerkung => ResourceManager.GetString("FrmAusgabeDatenlblBemerkung", resourceCulture);
        internal static string FrmAusgabeDatenlblBezeichnung => ResourceManager.GetString("FrmAusgabeDatenlblBezeichnung", resourceCulture);
        internal static string FrmAusgabeDatenlblRueckgabeDatum => ResourceManager.GetString("FrmAusgabeDatenlblRueckgabeDatum", resourceCulture);
        internal static string FrmAusgabeDatenlblVerfuegbar => ResourceManager.GetString("FrmAusgabeDatenlblVerfuegbar", resourceCulture);
        internal static string FrmAusgabeDatenTabItemDaten => ResourceManager.GetString("FrmAusgabeDatenTabItemDaten", resourceCulture);
        internal static string FrmAusgabeDatentbBemerkungen => ResourceManager.GetString("FrmAusgabeDatentbBemerkungen", resourceCulture);
        internal static string frmAusgabeDatentbBemerkungTooltipText => ResourceManager.GetString("frmAusgabeDatentbBemerkungTooltipText", resourceCulture);
        internal static string frmAusgabeDatentbVerfuegbarTooltipText => ResourceManager.GetString("frmAusgabeDatentbVerfuegbarTooltipText", resourceCulture);
        internal static string FrmAusgabeDatenWindowTitle => ResourceManager.GetString("FrmAusgabeDatenWindowTitle", resourceCulture);
        internal static string frmAZylinderLblFaerbung => ResourceManager.GetString("frmAZylinderLblFaerbung", resourceCulture);
        internal static string FrmBarcodeButtonEdit => ResourceManager.GetString("FrmBarcodeButtonEdit", resourceCulture);
        internal static string FrmBarcodeButtonPrint => ResourceManager.GetString("FrmBarcodeButtonPrint", resourceCulture);
        internal static string FrmBarcodeButtonRandom => ResourceManager.GetString("FrmBarcodeButtonRandom", resourceCulture);
        internal static string FrmBarcodeNewBarcodeLabel => ResourceManager.GetString("FrmBarcodeNewBarcodeLabel", resourceCulture);
        internal static string FrmBarcodeNewButtonSave => ResourceManager.GetString("FrmBarcodeNewButtonSave", resourceCulture);
        internal static string FrmBarcodeNewTitle => ResourceManager.GetString("FrmBarcodeNewTitle", resourceCulture);
        internal static string FrmDropAusgabeTitle => ResourceManager.GetString("FrmDropAusgabeTitle", resourceCulture);
        internal static string FrmFileExplorerDeleteFileMenu => ResourceManager.GetString("FrmFileExplorerDeleteFileMenu", resourceCulture);
        internal static string FrmFileExplorerDownladFileMenu => ResourceManager.GetString("FrmFileExplorerDownladFileMenu", resourceCulture);
        internal static string FrmFileExplorerExecuteFileMenu => ResourceManager.GetString("FrmFileExplorerExecuteFileMenu", resourceCulture);
        internal static string FrmFileExplorerItemFilename => ResourceManager.GetString("FrmFileExplorerItemFilename", resourceCulture);
        internal static string FrmFileExplorerItemFileSize => ResourceManager.GetString("FrmFileExplorerItemFileSize", resourceCulture);
        internal static string FrmFileExplorerItemFileTime => ResourceManager.GetString("FrmFileExplorerItemFileTime", resourceCulture);
        internal static string FrmFileExplorerItemTags => ResourceManager.GetString("FrmFileExplorerItemTags", resourceCulture);
        internal static string FrmFileExplorerNeuFileMenu => ResourceManager.GetString("FrmFileExplorerNeuFileMenu", resourceCulture);
        internal static string FrmFileExplorerTagFileMenu => ResourceManager.GetString("FrmFileExplorerTagFileMenu", resourceCulture);
        internal static string frmLageplanBtnCancel => ResourceManager.GetString("frmLageplanBtnCancel", resourceCulture);
        internal static string frmLageplanBtnCancelTooltipText => ResourceManager.GetString("frmLageplanBtnCancelTooltipText", resourceCulture);
        internal static string frmLageplanBtnCancelTooltipTitle => ResourceManager.GetString("frmLageplanBtnCancelTooltipTitle", resourceCulture);
        internal static string frmLageplanBtnOk => ResourceManager.GetString("frmLageplanBtnOk", resourceCulture);
        internal static string frmLageplanBtnOkTooltipText => ResourceManager.GetString("frmLageplanBtnOkTooltipText", resourceCulture);
        internal static string frmLageplanBtnOkTooltipTitle => ResourceManager.GetString("frmLageplanBtnOkTooltipTitle", resourceCulture);
        internal static string frmLageplanDatenTooltipTitle => ResourceManager.GetString("frmLageplanDatenTooltipTitle", resourceCulture);
        internal static string FrmLageplanElementLoeschen => ResourceManager.GetString("FrmLageplanElementLoeschen", resourceCulture);
        internal static string FrmLageplanHintergrundEinfuegen => ResourceManager.GetString("FrmLageplanHintergrundEinfuegen", resourceCulture);
        internal static string frmLageplanLblBemerkung => ResourceManager.GetString("frmLageplanLblBemerkung", resourceCulture);
        internal static string frmLageplanLblBezeichnung => ResourceManager.GetString("frmLageplanLblBezeichnung", resourceCulture);
        internal static string frmLageplanLblDateiname => ResourceManager.GetString("frmLageplanLblDateiname", resourceCulture);
        internal static string frmLageplanTabItemDaten => ResourceManager.GetString("frmLageplanTabItemDaten", resourceCulture);
        internal static string frmLageplanTabItemLageplan => ResourceManager.GetString("frmLageplanTabItemLageplan", resourceCulture);
        internal static string frmLageplantbBemerkungTooltipText => ResourceManager.GetString("frmLageplantbBemerkungTooltipText", resourceCulture);
        internal static string frmLageplantbBezeichnungTooltipText => ResourceManager.GetString("frmLageplantbBezeichnungTooltipText", resourceCulture);
        internal static string frmLageplantbDateinameTooltipText => ResourceManager.GetString("frmLageplantbDateinameTooltipText", resourceCulture);
        internal static string frmLageplanWindowTitle => ResourceManager.GetString("frmLageplanWindowTitle", resourceCulture);
        internal static string FrmLageplanZeichnungApplicationMenu => ResourceManager.GetString("FrmLageplanZeichnungApplicationMenu", resourceCulture);
        internal static string FrmLageplanZeichnungEinfuegen => ResourceManager.GetString("FrmLageplanZeichnungEinfuegen", resourceCulture);
        internal static string FrmLageplanZeichnungElemente => ResourceManager.GetString("FrmLageplanZeichnungElemente", resourceCulture);
        internal static string FrmLageplanZeichnungEnde => ResourceManager.GetString("FrmLageplanZeichnungEnde", resourceCulture);
        internal static string FrmLageplanZeichnungEndeTooltipDescription => ResourceManager.GetString("FrmLageplanZeichnungEndeTooltipDescription", resourceCulture);
        internal static string FrmLageplanZeichnungEndeTooltipFooter => ResourceManager.GetString("FrmLageplanZeichnungEndeTooltipFooter", resourceCulture);
        internal static string FrmLageplanZeichnungEndeTooltipTitle => ResourceManager.GetString("FrmLageplanZeichnungEndeTooltipTitle", resourceCulture);
        internal static string FrmLageplanZeichnungHintergrund => ResourceManager.GetString("FrmLageplanZeichnungHintergrund", resourceCulture);
        internal static string FrmLageplanZeichnungInsertAnlage => ResourceManager.GetString("FrmLageplanZeichnungInsertAnlage", resourceCulture);
        internal static string FrmLageplanZeichnungInsertAnlageTooltipDescription => ResourceManager.GetString("FrmLageplanZeichnungInsertAnlageTooltipDescription", resourceCulture);
        internal static string FrmLageplanZeichnungInsertAnlageTooltipFooter => ResourceManager.GetString("FrmLageplanZeichnungInsertAnlageTooltipFooter", resourceCulture);
        internal static string FrmLageplanZeichnungInsertAnlageTooltipTitle => ResourceManager.GetString("FrmLageplanZeichnungInsertAnlageTooltipTitle", resourceCulture);
        internal static string FrmLageplanZeichnungInsertBackground => ResourceManager.GetString("FrmLageplanZeichnungInsertBackground", resourceCulture);
        internal static string FrmLageplanZeichnungInsertBackgroundTooltipDescription => ResourceManager.GetString("FrmLageplanZeichnungInsertBackgroundTooltipDescription", resourceCulture);
        internal static string FrmLageplanZeichnungInsertBackgroundTooltipFooter => ResourceManager.GetString("FrmLageplanZeichnungInsertBackgroundTooltipFooter", resourceCulture);
        internal static string FrmLageplanZeichnungInsertBackgroundTooltipTitle => ResourceManager.GetString("FrmLageplanZeichnungInsertBackgroundTooltipTitle", resourceCulture);
        internal static string FrmLageplanZeichnungInsertLageplan => ResourceManager.GetString("FrmLageplanZeichnungInsertLageplan", resourceCulture);
        internal static string FrmLageplanZeichnungInsertLageplanTooltipDescription => ResourceManager.GetString("FrmLageplanZeichnungInsertLageplanTooltipDescription", resourceCulture);
        internal static string FrmLageplanZeichnungInsertLageplanTooltipFooter => ResourceManager.GetString("FrmLageplanZeichnungInsertLageplanTooltipFooter", resourceCulture);
        internal static string FrmLageplanZeichnungInsertLageplanTooltipTitle => ResourceManager.GetString("FrmLageplanZeichnungInsertLageplanTooltipTitle", resourceCulture);
        internal static string FrmLageplanZeichnungInsertLiegenschaft => ResourceManager.GetString("FrmLageplanZeichnungInsertLiegenschaft", resourceCulture);
        internal static string FrmLageplanZeichnungInsertLiegenschaftTooltipDescription => ResourceManager.GetString("FrmLageplanZeichnungInsertLiegenschaftTooltipDescription", resourceCulture);
        internal static string FrmLageplanZeichnungInsertLiegenschaftTooltipFooter => ResourceManager.GetString("FrmLageplanZeichnungInsertLiegenschaftTooltipFooter", resourceCulture);
        internal static string FrmLageplanZeichnungInsertLiegenschaftTooltipTitle => ResourceManager.GetString("FrmLageplanZeichnungInsertLiegenschaftTooltipTitle", resourceCulture);
        internal static string FrmLageplanZeichnungInsertObjekt => ResourceManager.GetString("FrmLageplanZeichnungInsertObjekt", resourceCulture);
        internal static string FrmLageplanZeichnungInsertObjektTooltipDescription => ResourceManager.GetString("FrmLageplanZeichnungInsertObjektTooltipDescription", resourceCulture);
        internal static string FrmLageplanZeichnungInsertObjektTooltipFooter => ResourceManager.GetString("FrmLageplanZeichnungInsertObjektTooltipFooter", resourceCulture);
        internal static string FrmLageplanZeichnungInsertObjektTooltipTitle => ResourceManager.GetString("FrmLageplanZeichnungInsertObjektTooltipTitle", resourceCulture);
    }
}
