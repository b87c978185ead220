namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties {
    internal partial class DialogResource {
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselZylinderTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammSchluesselZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammSchluesselZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammTuerenObjekt {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammTuerenObjekt", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammTuerenObjektTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammTuerenObjektTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammTuerenObjektTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammTuerenObjektTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammTuerenObjektTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammTuerenObjektTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammZylinderSchliessanlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammZylinderSchliessanlage", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammZylinderSchliessanlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammZylinderSchliessanlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammZylinderSchliessanlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammZylinderSchliessanlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammZylinderTuer {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammZylinderTuer", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammZylinderTuerTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammZylinderTuerTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagrammZylinderTuerTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagrammZylinderTuerTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagramObjekteAnlageTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagramObjekteAnlageTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagramZylinderSchliessanlageTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagramZylinderSchliessanlageTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDiagramZylinderTuerTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDiagramZylinderTuerTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDocxKonvertPdfTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDocxKonvertPdfTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonDocxKonvertPdfTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonDocxKonvertPdfTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleAnlagenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleAnlagenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleAnlagenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleAnlagenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleAnlagenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleAnlagenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleAnlagenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleAnlagenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleLageplaeneCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleLageplaeneCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleLageplaeneCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleLageplaeneCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleLageplaeneCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleLageplaeneCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleLageplaeneCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleLageplaeneCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleLiegenschaftenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleLiegenschaftenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleLiegenschaftenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleLiegenschaftenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleLiegenschaftenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleLiegenschaftenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleLiegenschaftenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleLiegenschaftenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleObjekteCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleObjekteCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleObjekteCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleObjekteCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleObjekteCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleObjekteCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleObjekteCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleObjekteCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAllePersonenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAllePersonenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAllePersonenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAllePersonenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAllePersonenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAllePersonenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAllePersonenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAllePersonenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchliessanlagenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchliessanlagenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchliessanlagenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchliessanlagenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchliessanlagenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchliessanlagenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchliessanlagenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchliessanlagenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselgruppenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselgruppenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselgruppenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselgruppenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselgruppenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselgruppenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselgruppenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselgruppenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselkastenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselkastenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselkastenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselkastenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselkastenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselkastenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleSchluesselkastenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleSchluesselkastenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleTuerenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleTuerenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleTuerenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleTuerenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleTuerenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleTuerenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleTuerenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleTuerenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleZylinderCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleZylinderCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleZylinderCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleZylinderCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleZylinderCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleZylinderCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonExportAlleZylinderCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonExportAlleZylinderCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonFreigabeSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonFreigabeSchluessel", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonFreigabeSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonFreigabeSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonFreigabeSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonFreigabeSchluesselTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonFreigabeSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonFreigabeSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonFreigabeZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonFreigabeZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonFreigabeZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonFreigabeZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonFreigabeZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonFreigabeZylinderTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonFreigabeZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonFreigabeZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonGerman {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonGerman", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonGermanTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonGermanTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonGermanTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonGermanTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleAnlagenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleAnlagenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleAnlagenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleAnlagenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleAnlagenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleAnlagenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleAnlagenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleAnlagenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleLageplaeneCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleLageplaeneCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleLageplaeneCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleLageplaeneCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleLageplaeneCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleLageplaeneCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleLageplaeneCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleLageplaeneCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleLiegenschaftenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleLiegenschaftenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleLiegenschaftenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleLiegenschaftenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleLiegenschaftenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleLiegenschaftenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleLiegenschaftenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleLiegenschaftenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleObjekteCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleObjekteCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleObjekteCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleObjekteCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleObjekteCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleObjekteCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleObjekteCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleObjekteCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAllePersonenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAllePersonenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAllePersonenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAllePersonenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAllePersonenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAllePersonenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAllePersonenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAllePersonenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchliessanlagenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchliessanlagenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchliessanlagenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchliessanlagenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchliessanlagenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchliessanlagenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchliessanlagenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchliessanlagenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselgruppenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselgruppenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselgruppenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselgruppenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselgruppenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselgruppenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselgruppenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselgruppenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselkastenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselkastenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselkastenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselkastenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselkastenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselkastenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleSchluesselkastenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleSchluesselkastenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleTuerenCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleTuerenCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleTuerenCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleTuerenCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleTuerenCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleTuerenCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleTuerenCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleTuerenCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleZylinderCsv {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleZylinderCsv", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleZylinderCsvTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleZylinderCsvTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleZylinderCsvTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleZylinderCsvTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportAlleZylinderCsvTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportAlleZylinderCsvTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportOldVersion {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportOldVersion", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportOldVersionTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportOldVersionTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportOldVersionTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportOldVersionTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonImportOldVersionTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonImportOldVersionTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonInfo {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonInfo", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonInfoTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonInfoTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonInfoTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonInfoTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonInfoTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonInfoTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonLageplanAnzeigen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanAnzeigen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonLageplanAnzeigenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanAnzeigenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonLageplanAnzeigenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanAnzeigenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonLageplanAnzeigenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanAnzeigenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonLageplanBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanBearbeiten", resourceCulture);
            }
        }
    }
}
