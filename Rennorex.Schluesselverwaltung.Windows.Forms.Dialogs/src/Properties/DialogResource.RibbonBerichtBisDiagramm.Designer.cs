namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties {
    internal partial class DialogResource {

        internal static string HauptFensterRibbonButtonBerichtAllePersonenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAllePersonenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAllePersonenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAllePersonenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAllePersonenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAllePersonenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchliessanlagen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchliessanlagen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchliessanlagenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchliessanlagenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchliessanlagenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchliessanlagenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchliessanlagenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchliessanlagenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluessel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselEntleihen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselEntleihen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselEntleihenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselEntleihenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselEntleihenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselEntleihenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselgruppen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselgruppen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselgruppenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselgruppenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselgruppenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselgruppenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselgruppenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselgruppenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselkastenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselkastenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselkastenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselkastenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselkastenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselkastenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselSchluesselkastenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselSchluesselkastenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselSchluesselkastenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselSchluesselkastenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleTueren {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleTueren", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleTuerenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleTuerenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleTuerenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleTuerenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleTuerenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleTuerenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleZylinderCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleZylinderCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleZylinderEntleihen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleZylinderEntleihen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleZylinderEntleihenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleZylinderEntleihenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleZylinderEntleihenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleZylinderEntleihenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtAlleZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtAlleZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtBerichtKonvertPdf {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtBerichtKonvertPdf", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtBerichtStartExcel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtBerichtStartExcel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtBestandslisteSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtBestandslisteSchluessel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtBestandslisteSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtBestandslisteSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtBestandslisteSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtBestandslisteSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtBestandslisteZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtBestandslisteZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtBestandslisteZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtBestandslisteZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtBestandslisteZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtBestandslisteZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtDocxKonvertPdf {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtDocxKonvertPdf", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtKonvertPdfTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtKonvertPdfTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtKonvertPdfTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtKonvertPdfTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselAnlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselAnlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselAnlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselAnlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselAnlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselAnlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselEntleihenVonPerson {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselEntleihenVonPerson", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselEntleihenVonPersonTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselEntleihenVonPersonTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselEntleihenVonPersonTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselEntleihenVonPersonTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselLiegenschaft {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselLiegenschaft", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselLiegenschaftTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselLiegenschaftTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselLiegenschaftTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselLiegenschaftTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselObjekt {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselObjekt", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselObjektTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselObjektTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselObjektTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselObjektTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselSchliessanlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselSchliessanlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselSchliessanlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselSchliessanlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselSchliessanlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselSchliessanlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselTuer {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselTuer", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselTuerTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselTuerTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselTuerTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselTuerTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtSchluesselZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtSchluesselZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtStartExcel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtStartExcel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtStartExcelTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtStartExcelTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtStartExcelTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtStartExcelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtVerwaltung {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtVerwaltung", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtVerwaltungTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtVerwaltungTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtVerwaltungTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtVerwaltungTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtWerHatSchluesselXTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtWerHatSchluesselXTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtWerHatSchluesselXTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtWerHatSchluesselXTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtWerHatZylinderX {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtWerHatZylinderX", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtWerHatZylinderXTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtWerHatZylinderXTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtWerHatZylinderXTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtWerHatZylinderXTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderAnlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderAnlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderAnlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderAnlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderAnlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderAnlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderEntleihenVonPerson {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderEntleihenVonPerson", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderEntleihenVonPersonTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderEntleihenVonPersonTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderEntleihenVonPersonTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderEntleihenVonPersonTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderLiegenschaft {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderLiegenschaft", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderLiegenschaftTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderLiegenschaftTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderLiegenschaftTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderLiegenschaftTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderObjekt {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderObjekt", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderObjektTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderObjektTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderObjektTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderObjektTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderSchliessanlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderSchliessanlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderSchliessanlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderSchliessanlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderSchliessanlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderSchliessanlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderTuer {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderTuer", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderTuerTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderTuerTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonBerichtZylinderTuerTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonBerichtZylinderTuerTooltipTitle", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonDiagramAnlagenLiegenschaftooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagramAnlagenLiegenschaftooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammAnlagenLiegenschaft {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammAnlagenLiegenschaft", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammAnlagenLiegenschaftTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammAnlagenLiegenschaftTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammAnlagenLiegenschaftTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammAnlagenLiegenschaftTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammObjekteAnlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammObjekteAnlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammObjekteAnlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammObjekteAnlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammObjekteAnlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammObjekteAnlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammPersonenObjekt {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammPersonenObjekt", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammPersonenObjektTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammPersonenObjektTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammPersonenObjektTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammPersonenObjektTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammPersonenObjektTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammPersonenObjektTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchliessanlagenObjekt {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchliessanlagenObjekt", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchliessanlagenObjektTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchliessanlagenObjektTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchliessanlagenObjektTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchliessanlagenObjektTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchliessanlagenObjektTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchliessanlagenObjektTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselkastenObjekt {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselkastenObjekt", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselkastenObjektTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselkastenObjektTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselkastenObjektTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselkastenObjektTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselkastenObjektTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselkastenObjektTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselkastenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselkastenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselkastenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselkastenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselkastenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselkastenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselSchliessanlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselSchliessanlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselSchliessanlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselSchliessanlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselSchliessanlageTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselSchliessanlageTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselSchliessanlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselSchliessanlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselZylinder", resourceCulture);
            }
        }
    }
}
