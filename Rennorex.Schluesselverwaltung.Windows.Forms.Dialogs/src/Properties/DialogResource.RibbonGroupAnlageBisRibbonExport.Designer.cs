namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties {
    internal partial class DialogResource {
        
        internal static string HauptFensterRibbonGroupAnlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupAnlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupAusgabe {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupAusgabe", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupBelege {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupBelege", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupDiagramme {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupDiagramme", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportAnlagen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportAnlagen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportLageplaene {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportLageplaene", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportLiegenschaft {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportLiegenschaft", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportObjekte {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportObjekte", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportPersonen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportPersonen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportSchliessanlagen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportSchliessanlagen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportSchluessel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportSchluesselgruppen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportSchluesselgruppen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportTueren {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportTueren", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupExportZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupExportZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupFreigabe {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupFreigabe", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportAnlagen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportAnlagen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportLageplaene {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportLageplaene", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportLiegenschaft {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportLiegenschaft", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportObjekte {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportObjekte", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportOldVersion {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportOldVersion", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportPersonen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportPersonen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportSchliessanlagen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportSchliessanlagen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportSchluessel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportSchluesselgruppen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportSchluesselgruppen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportTueren {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportTueren", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupImportZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupImportZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupLageplan {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupLageplan", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupLiegenschaft {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupLiegenschaft", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupObjekt {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupObjekt", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupOnline {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupOnline", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupPerson {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupPerson", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportAnlagen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportAnlagen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportEntleihen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportEntleihen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportgObjekte {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportgObjekte", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportLageplaene {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportLageplaene", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportLiegenschaft {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportLiegenschaft", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportPersonen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportPersonen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportSchliessanlagen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportSchliessanlagen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportSchluessel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportSchluesselgruppen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportSchluesselgruppen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportSettings {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportSettings", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportTueren {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportTueren", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupReportZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupReportZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupRueckgabe {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupRueckgabe", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupRueckgabedatum {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupRueckgabedatum", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupSchliessanlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupSchliessanlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupSchluessel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupSchluesselgruppe {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupSchluesselgruppe", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupSperrung {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupSperrung", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupStatistikSummen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupStatistikSummen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupSupport {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupSupport", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupTuer {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupTuer", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupUmbuchung {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupUmbuchung", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupZugang {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupZugang", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabBuchung {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabBuchung", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabDaten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabDaten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabElemente {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabElemente", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabExport {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabExport", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabHilfe {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabHilfe", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabImport {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabImport", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabReport {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabReport", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabStatistik {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabStatistik", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabUebersichten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabUebersichten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonTabVerwaltung {
            get {
                return ResourceManager.GetString("HauptFensterRibbonTabVerwaltung", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonZugangFreigabeZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonZugangFreigabeZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonZugangFreigabeZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonZugangFreigabeZylinderTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFenstertabGraphSharp {
            get {
                return ResourceManager.GetString("HauptFenstertabGraphSharp", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbFloorplan {
            get {
                return ResourceManager.GetString("HauptFenstertbFloorplan", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbNachrichten {
            get {
                return ResourceManager.GetString("HauptFenstertbNachrichten", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbNullBestand {
            get {
                return ResourceManager.GetString("HauptFenstertbNullBestand", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbStatistik {
            get {
                return ResourceManager.GetString("HauptFenstertbStatistik", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminliste {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminliste", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteAktualisierenText {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteAktualisierenText", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteAktualisierenTooltipText {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteAktualisierenTooltipText", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteAktualisierenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteAktualisierenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlistecbStartText {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlistecbStartText", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteContextListViewReturnItem {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteContextListViewReturnItem", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteContextListViewRueckgabeDatum {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteContextListViewRueckgabeDatum", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteDatenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlistedbStartdatumTooltipText {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlistedbStartdatumTooltipText", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlistedpEndedatumTooltipText {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlistedpEndedatumTooltipText", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlistedpEndedatumTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlistedpEndedatumTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlistedpStartdatumTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlistedpStartdatumTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteLabelEndedatumTooltipText {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteLabelEndedatumTooltipText", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteLabelStartdatumText {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteLabelStartdatumText", resourceCulture);
            }
        }
        
        internal static string HauptFenstertbTerminlisteStartdatumTooltipText {
            get {
                return ResourceManager.GetString("HauptFenstertbTerminlisteStartdatumTooltipText", resourceCulture);
            }
        }
        
        internal static string HauptFensterWindowTitle {
            get {
                return ResourceManager.GetString("HauptFensterWindowTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterWindowTitlekey {
            get {
                return ResourceManager.GetString("HauptFensterWindowTitlekey", resourceCulture);
            }
        }
        
        internal static string HauptFensterWindowTitleObjektkey {
            get {
                return ResourceManager.GetString("HauptFensterWindowTitleObjektkey", resourceCulture);
            }
        }
        
        internal static string IMPORTFILESDATABASEFILTER {
            get {
                return ResourceManager.GetString("IMPORTFILESDATABASEFILTER", resourceCulture);
            }
        }
        
        internal static string IMPORTFILESDATABASETITLE {
            get {
                return ResourceManager.GetString("IMPORTFILESDATABASETITLE", resourceCulture);
            }
        }
        
        internal static string InfoTooltipFooter {
            get {
                return ResourceManager.GetString("InfoTooltipFooter", resourceCulture);
            }
        }
        
        internal static string KeyHauptFensterAppMenuProgrammEndeTooltipFooter {
            get {
                return ResourceManager.GetString("KeyHauptFensterAppMenuProgrammEndeTooltipFooter", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowBearbeiten {
            get {
                return ResourceManager.GetString("KeyPlanWindowBearbeiten", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowChange {
            get {
                return ResourceManager.GetString("KeyPlanWindowChange", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowChangeTooltipDescription {
            get {
                return ResourceManager.GetString("KeyPlanWindowChangeTooltipDescription", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowChangeTooltipTitle {
            get {
                return ResourceManager.GetString("KeyPlanWindowChangeTooltipTitle", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowCheckAll {
            get {
                return ResourceManager.GetString("KeyPlanWindowCheckAll", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowCheckNone {
            get {
                return ResourceManager.GetString("KeyPlanWindowCheckNone", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowEmpty {
            get {
                return ResourceManager.GetString("KeyPlanWindowEmpty", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowEnde {
            get {
                return ResourceManager.GetString("KeyPlanWindowEnde", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowEndeTooltipDescription {
            get {
                return ResourceManager.GetString("KeyPlanWindowEndeTooltipDescription", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowEndeTooltipTitle {
            get {
                return ResourceManager.GetString("KeyPlanWindowEndeTooltipTitle", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowExport {
            get {
                return ResourceManager.GetString("KeyPlanWindowExport", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowExportTooltipDescription {
            get {
                return ResourceManager.GetString("KeyPlanWindowExportTooltipDescription", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowExportTooltipTitle {
            get {
                return ResourceManager.GetString("KeyPlanWindowExportTooltipTitle", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowLabelExportExcel {
            get {
                return ResourceManager.GetString("KeyPlanWindowLabelExportExcel", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowLabelPrint {
            get {
                return ResourceManager.GetString("KeyPlanWindowLabelPrint", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowLabelSave {
            get {
                return ResourceManager.GetString("KeyPlanWindowLabelSave", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowPrint {
            get {
                return ResourceManager.GetString("KeyPlanWindowPrint", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowRotate {
            get {
                return ResourceManager.GetString("KeyPlanWindowRotate", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSave {
            get {
                return ResourceManager.GetString("KeyPlanWindowSave", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSaveTooltipDescription {
            get {
                return ResourceManager.GetString("KeyPlanWindowSaveTooltipDescription", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSaveTooltipTitle {
            get {
                return ResourceManager.GetString("KeyPlanWindowSaveTooltipTitle", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSaveXlsx {
            get {
                return ResourceManager.GetString("KeyPlanWindowSaveXlsx", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSelect {
            get {
                return ResourceManager.GetString("KeyPlanWindowSelect", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSelectAllTooltipDescription {
            get {
                return ResourceManager.GetString("KeyPlanWindowSelectAllTooltipDescription", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSelectAllTooltipTitle {
            get {
                return ResourceManager.GetString("KeyPlanWindowSelectAllTooltipTitle", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSelectNoneTooltipDescription {
            get {
                return ResourceManager.GetString("KeyPlanWindowSelectNoneTooltipDescription", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowSelectNoneTooltipTitle {
            get {
                return ResourceManager.GetString("KeyPlanWindowSelectNoneTooltipTitle", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowTitle {
            get {
                return ResourceManager.GetString("KeyPlanWindowTitle", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowTooltipDescription {
            get {
                return ResourceManager.GetString("KeyPlanWindowTooltipDescription", resourceCulture);
            }
        }
        
        internal static string KeyPlanWindowTooltipTitle {
            get {
                return ResourceManager.GetString("KeyPlanWindowTooltipTitle", resourceCulture);
            }
        }
        
        internal static string LageplanContextMenuDefault {
            get {
                return ResourceManager.GetString("LageplanContextMenuDefault", resourceCulture);
            }
        }
        
        internal static string LageplanContextMenuLageplanAnzeigen {
            get {
                return ResourceManager.GetString("LageplanContextMenuLageplanAnzeigen", resourceCulture);
            }
        }
        
        internal static string LageplanContextMenuSchluesselAusgeben {
            get {
                return ResourceManager.GetString("LageplanContextMenuSchluesselAusgeben", resourceCulture);
            }
        }
        
        internal static string LageplanContextMenuZylinderAusgeben {
            get {
                return ResourceManager.GetString("LageplanContextMenuZylinderAusgeben", resourceCulture);
            }
        }
        
        internal static string ListeAddAnlagen {
            get {
                return ResourceManager.GetString("ListeAddAnlagen", resourceCulture);
            }
        }
        
        internal static string ListeAnlagenAssign {
            get {
                return ResourceManager.GetString("ListeAnlagenAssign", resourceCulture);
            }
        }
        
        internal static string ListeAnlagenBericht {
            get {
                return ResourceManager.GetString("ListeAnlagenBericht", resourceCulture);
            }
        }
        
        internal static string ListeAnlagenDeleteData {
            get {
                return ResourceManager.GetString("ListeAnlagenDeleteData", resourceCulture);
            }
        }
        
        internal static string ListeAnlagenEditData {
            get {
                return ResourceManager.GetString("ListeAnlagenEditData", resourceCulture);
            }
        }
        
        internal static string ListeBerichte {
            get {
                return ResourceManager.GetString("ListeBerichte", resourceCulture);
            }
        }
        
        internal static string ListeDateiAlsHintergrund {
            get {
                return ResourceManager.GetString("ListeDateiAlsHintergrund", resourceCulture);
            }
        }
        
        internal static string ListeDateiExportieren {
            get {
                return ResourceManager.GetString("ListeDateiExportieren", resourceCulture);
            }
        }
        
        internal static string ListeDateiImportieren {
            get {
                return ResourceManager.GetString("ListeDateiImportieren", resourceCulture);
            }
        }
        
        internal static string ListeLageplanAdd {
            get {
                return ResourceManager.GetString("ListeLageplanAdd", resourceCulture);
            }
        }
        
        internal static string ListeLageplanAnzeigen {
            get {
                return ResourceManager.GetString("ListeLageplanAnzeigen", resourceCulture);
            }
        }
        
        internal static string ListeLageplanDelete {
            get {
                return ResourceManager.GetString("ListeLageplanDelete", resourceCulture);
            }
        }
        
        internal static string ListeLageplanEdit {
            get {
                return ResourceManager.GetString("ListeLageplanEdit", resourceCulture);
            }
        }
        
        internal static string ListeLiegenschaftAdd {
            get {
                return ResourceManager.GetString("ListeLiegenschaftAdd", resourceCulture);
            }
        }
        
        internal static string ListeLiegenschaftAnlagenZuordnen {
            get {
                return ResourceManager.GetString("ListeLiegenschaftAnlagenZuordnen", resourceCulture);
            }
        }
        
        internal static string ListeLiegenschaftBericht {
            get {
                return ResourceManager.GetString("ListeLiegenschaftBericht", resourceCulture);
            }
        }
        
        internal static string ListeLiegenschaftDelete {
            get {
                return ResourceManager.GetString("ListeLiegenschaftDelete", resourceCulture);
            }
        }
        
        internal static string ListeLiegenschaftEdit {
            get {
                return ResourceManager.GetString("ListeLiegenschaftEdit", resourceCulture);
            }
        }
        
        internal static string ListePersonenAusleihenZylinder {
            get {
                return ResourceManager.GetString("ListePersonenAusleihenZylinder", resourceCulture);
            }
        }
        
        internal static string ListePersonenBerichtZylinder {
            get {
                return ResourceManager.GetString("ListePersonenBerichtZylinder", resourceCulture);
            }
        }
        
        internal static string ListePersonenDeleteData {
            get {
                return ResourceManager.GetString("ListePersonenDeleteData", resourceCulture);
            }
        }
        
        internal static string ListePersonenEditData {
            get {
                return ResourceManager.GetString("ListePersonenEditData", resourceCulture);
            }
        }
        
        internal static string ListePersonenHandOutKey {
            get {
                return ResourceManager.GetString("ListePersonenHandOutKey", resourceCulture);
            }
        }
        
        internal static string ListePersonenUmbuchenSchluessel {
            get {
                return ResourceManager.GetString("ListePersonenUmbuchenSchluessel", resourceCulture);
            }
        }
        
        internal static string ListePersonenUmbuchenSchluessel2 {
            get {
                return ResourceManager.GetString("ListePersonenUmbuchenSchluessel2", resourceCulture);
            }
        }
        
        internal static string ListePersonenUmbuchenZylinder {
            get {
                return ResourceManager.GetString("ListePersonenUmbuchenZylinder", resourceCulture);
            }
        }
        
        internal static string ListePersonenUmbuchenZylinder2 {
            get {
                return ResourceManager.GetString("ListePersonenUmbuchenZylinder2", resourceCulture);
            }
        }
        
        internal static string ListePersonenWelcheRueckgabeZylinder {
            get {
                return ResourceManager.GetString("ListePersonenWelcheRueckgabeZylinder", resourceCulture);
            }
        }
        
        internal static string ListePersonenWelcheRueckgabeZylinder2 {
            get {
                return ResourceManager.GetString("ListePersonenWelcheRueckgabeZylinder2", resourceCulture);
            }
        }
        
        internal static string MainTitle {
            get {
                return ResourceManager.GetString("MainTitle", resourceCulture);
            }
        }
        
        internal static string MasterErrorTitle {
            get {
                return ResourceManager.GetString("MasterErrorTitle", resourceCulture);
            }
        }
        
        internal static string MessageFehlerImportAll {
            get {
                return ResourceManager.GetString("MessageFehlerImportAll", resourceCulture);
            }
        }
        
        internal static string MessageFehlerImportAllIgnored {
            get {
                return ResourceManager.GetString("MessageFehlerImportAllIgnored", resourceCulture);
            }
        }
        
        internal static string MessageFehlerImportNull {
            get {
                return ResourceManager.GetString("MessageFehlerImportNull", resourceCulture);
            }
        }
        
        internal static string MessageFehlerImportOne {
            get {
                return ResourceManager.GetString("MessageFehlerImportOne", resourceCulture);
            }
        }
        
        internal static string MessageFehlerImportSomeIgnored {
            get {
                return ResourceManager.GetString("MessageFehlerImportSomeIgnored", resourceCulture);
            }
        }
        
        internal static string MessageFehlerTitel {
            get {
                return ResourceManager.GetString("MessageFehlerTitel", resourceCulture);
            }
        }
        
        internal static string MessageFortschrittTitel {
            get {
                return ResourceManager.GetString("MessageFortschrittTitel", resourceCulture);
            }
        }
        
        internal static string MessageImportTitle {
            get {
                return ResourceManager.GetString("MessageImportTitle", resourceCulture);
            }
        }
        
        internal static string MessageSicherheitsfrageTitel {
            get {
                return ResourceManager.GetString("MessageSicherheitsfrageTitel", resourceCulture);
            }
        }
        
        internal static string NEWSPROGRESS {
            get {
                return ResourceManager.GetString("NEWSPROGRESS", resourceCulture);
            }
        }
        
        internal static string ProgramTitle {
            get {
                return ResourceManager.GetString("ProgramTitle", resourceCulture);
            }
        }
        
        internal static string REPTITLESCHLUESSELANLAGE {
            get {
                return ResourceManager.GetString("REPTITLESCHLUESSELANLAGE", resourceCulture);
            }
        }
        
        internal static string REPTITLESCHLUESSELANLAGETOOLTIP {
            get {
                return ResourceManager.GetString("REPTITLESCHLUESSELANLAGETOOLTIP", resourceCulture);
            }
        }
        
        internal static string RibbonButtonGermanTooltipDescription {
            get {
                return ResourceManager.GetString("RibbonButtonGermanTooltipDescription", resourceCulture);
            }
        }
        
        internal static string RibbonDeleteContactKeyTip {
            get {
                return ResourceManager.GetString("RibbonDeleteContactKeyTip", resourceCulture);
            }
        }
        
        internal static string RibbonExport {
            get {
                return ResourceManager.GetString("RibbonExport", resourceCulture);
            }
        }
    }
}
