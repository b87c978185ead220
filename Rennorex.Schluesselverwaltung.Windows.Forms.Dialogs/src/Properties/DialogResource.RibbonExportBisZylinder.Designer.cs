namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class DialogResource {
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string RibbonExportKeyTip {
            get {
                return ResourceManager.GetString("RibbonExportKeyTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string RibbonExportTitle {
            get {
                return ResourceManager.GetString("RibbonExportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Description.
        /// </summary>
        internal static string RibbonExportToolTipDescription {
            get {
                return ResourceManager.GetString("RibbonExportToolTipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string RibbonExportToolTipTitle {
            get {
                return ResourceManager.GetString("RibbonExportToolTipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string RibbonGroupExport {
            get {
                return ResourceManager.GetString("RibbonGroupExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string RibbonGroupImport {
            get {
                return ResourceManager.GetString("RibbonGroupImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        internal static string RibbonGroupReports {
            get {
                return ResourceManager.GetString("RibbonGroupReports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string RibbonImport {
            get {
                return ResourceManager.GetString("RibbonImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string RibbonImportKeyTip {
            get {
                return ResourceManager.GetString("RibbonImportKeyTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string RibbonImportTitle {
            get {
                return ResourceManager.GetString("RibbonImportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Description.
        /// </summary>
        internal static string RibbonImportToolTipDescription {
            get {
                return ResourceManager.GetString("RibbonImportToolTipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string RibbonImportToolTipTitle {
            get {
                return ResourceManager.GetString("RibbonImportToolTipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel.
        /// </summary>
        internal static string RibbonReportExcel {
            get {
                return ResourceManager.GetString("RibbonReportExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Cylinders.
        /// </summary>
        internal static string RibbonReportExcelCylinder {
            get {
                return ResourceManager.GetString("RibbonReportExcelCylinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Keyss.
        /// </summary>
        internal static string RibbonReportExcelKey {
            get {
                return ResourceManager.GetString("RibbonReportExcelKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        internal static string RibbonReportExcelOther {
            get {
                return ResourceManager.GetString("RibbonReportExcelOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keyplan.
        /// </summary>
        internal static string RibbonReportExcelSchliessplan {
            get {
                return ResourceManager.GetString("RibbonReportExcelSchliessplan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel Description.
        /// </summary>
        internal static string RibbonReportExcelToolTipDescription {
            get {
                return ResourceManager.GetString("RibbonReportExcelToolTipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel.
        /// </summary>
        internal static string RibbonReportExcelToolTipTitle {
            get {
                return ResourceManager.GetString("RibbonReportExcelToolTipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  The date on which the commutation is agreed back. .
        /// </summary>
        internal static string RueckgabeDatumTextTooltipDescription {
            get {
                return ResourceManager.GetString("RueckgabeDatumTextTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Date.
        /// </summary>
        internal static string RueckgabeDatumTextTooltipTitle {
            get {
                return ResourceManager.GetString("RueckgabeDatumTextTooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The denominator of the key.
        /// </summary>
        internal static string SchluesselBezeichnungTooltipDescription {
            get {
                return ResourceManager.GetString("SchluesselBezeichnungTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key Denomination.
        /// </summary>
        internal static string SchluesselBezeichnungTooltipTitle {
            get {
                return ResourceManager.GetString("SchluesselBezeichnungTooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The identifier of the key.
        /// </summary>
        internal static string SchluesselNummerTooltipDescription {
            get {
                return ResourceManager.GetString("SchluesselNummerTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key Number.
        /// </summary>
        internal static string SchluesselNummerTooltipTitle {
            get {
                return ResourceManager.GetString("SchluesselNummerTooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string SKastenWindowClose {
            get {
                return ResourceManager.GetString("SKastenWindowClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hook Management.
        /// </summary>
        internal static string SkastenWindowHakenVerwaltung {
            get {
                return ResourceManager.GetString("SkastenWindowHakenVerwaltung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all Cylinders.
        /// </summary>
        internal static string StatistikSumAllCylinder {
            get {
                return ResourceManager.GetString("StatistikSumAllCylinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee with Zero Cylinders.
        /// </summary>
        internal static string StatistikSumAllCylinderNullBestand {
            get {
                return ResourceManager.GetString("StatistikSumAllCylinderNullBestand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Cylinder.
        /// </summary>
        internal static string StatistikSumAllDatasets {
            get {
                return ResourceManager.GetString("StatistikSumAllDatasets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all Keys in Other.
        /// </summary>
        internal static string StatistikSumAllKeyAnlagen {
            get {
                return ResourceManager.GetString("StatistikSumAllKeyAnlagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all keys on plan.
        /// </summary>
        internal static string StatistikSumAllKeyLageplan {
            get {
                return ResourceManager.GetString("StatistikSumAllKeyLageplan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all keys in building.
        /// </summary>
        internal static string StatistikSumAllKeyLiegenschaften {
            get {
                return ResourceManager.GetString("StatistikSumAllKeyLiegenschaften", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee with zero keys.
        /// </summary>
        internal static string StatistikSumAllKeyNullBestand {
            get {
                return ResourceManager.GetString("StatistikSumAllKeyNullBestand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all keys in object.
        /// </summary>
        internal static string StatistikSumAllKeyObjekte {
            get {
                return ResourceManager.GetString("StatistikSumAllKeyObjekte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All persons.
        /// </summary>
        internal static string StatistikSumAllKeyPersonen {
            get {
                return ResourceManager.GetString("StatistikSumAllKeyPersonen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all keys.
        /// </summary>
        internal static string StatistikSumAllKeys {
            get {
                return ResourceManager.GetString("StatistikSumAllKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all keys in Keyplan.
        /// </summary>
        internal static string StatistikSumAllKeySchliessanlagen {
            get {
                return ResourceManager.GetString("StatistikSumAllKeySchliessanlagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to employees with all the keys.
        /// </summary>
        internal static string StatistikSumAllKeySchluessel {
            get {
                return ResourceManager.GetString("StatistikSumAllKeySchluessel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all Keys in Mastergroups.
        /// </summary>
        internal static string StatistikSumAllKeySchluesselgruppen {
            get {
                return ResourceManager.GetString("StatistikSumAllKeySchluesselgruppen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all keys in keycabinet.
        /// </summary>
        internal static string StatistikSumAllKeySchluesselkasten {
            get {
                return ResourceManager.GetString("StatistikSumAllKeySchluesselkasten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all keys in Doors.
        /// </summary>
        internal static string StatistikSumAllKeyTueren {
            get {
                return ResourceManager.GetString("StatistikSumAllKeyTueren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee all Cylinders.
        /// </summary>
        internal static string StatistikSumAllKeyZylinder {
            get {
                return ResourceManager.GetString("StatistikSumAllKeyZylinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinder with 0 employees.
        /// </summary>
        internal static string StatistikSumCylinderCylinderNull {
            get {
                return ResourceManager.GetString("StatistikSumCylinderCylinderNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keys with 0 employees.
        /// </summary>
        internal static string StatistikSumKeysKeysNull {
            get {
                return ResourceManager.GetString("StatistikSumKeysKeysNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bardode.
        /// </summary>
        internal static string TabItemBarcode {
            get {
                return ResourceManager.GetString("TabItemBarcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tags.
        /// </summary>
        internal static string TabItemTags {
            get {
                return ResourceManager.GetString("TabItemTags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Objects.
        /// </summary>
        internal static string TitelXlsxBerichtAlleAnlagen {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleAnlagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All key borrowed person.
        /// </summary>
        internal static string TitelXlsxBerichtAlleEntliehenenSchluesselPerson {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleEntliehenenSchluesselPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle all borrowed in Cylinder person.
        /// </summary>
        internal static string TitelXlsxBerichtAlleEntliehenenZylinderPerson {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleEntliehenenZylinderPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All History.
        /// </summary>
        internal static string TitelXlsxBerichtAlleHistorie {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleHistorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle all Journals.
        /// </summary>
        internal static string TitelXlsxBerichtAlleJournal {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleJournal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Floorplans.
        /// </summary>
        internal static string TitelXlsxBerichtAlleLageplaene {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleLageplaene", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Properties.
        /// </summary>
        internal static string TitelXlsxBerichtAlleLiegenschaften {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleLiegenschaften", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All objects.
        /// </summary>
        internal static string TitelXlsxBerichtAlleObjekte {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleObjekte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All People.
        /// </summary>
        internal static string TitelXlsxBerichtAllePersonen {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAllePersonen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Keyplan.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchliessanlagen {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchliessanlagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All keys.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluessel {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluessel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All key outbuilding.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselAnlage {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselAnlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All borrowed keys.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselEntleihen {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselEntleihen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Keyholders.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselgruppen {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselgruppen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All keyboards.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselkasten {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselkasten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All key real estate.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselLiegenschaft {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselLiegenschaft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All key object.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselObjekt {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselObjekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All key Keyplan.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselSchliessanlage {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselSchliessanlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All key keyholders.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselSchluesselkasten {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselSchluesselkasten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All key doors.
        /// </summary>
        internal static string TitelXlsxBerichtAlleSchluesselTuer {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleSchluesselTuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Doors.
        /// </summary>
        internal static string TitelXlsxBerichtAlleTueren {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleTueren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Cylinders.
        /// </summary>
        internal static string TitelXlsxBerichtAlleZylinder {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleZylinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Cylinder in Premise.
        /// </summary>
        internal static string TitelXlsxBerichtAlleZylinderAnlage {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleZylinderAnlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All borrowed cylinder.
        /// </summary>
        internal static string TitelXlsxBerichtAlleZylinderEntleihen {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleZylinderEntleihen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Cylinder in property.
        /// </summary>
        internal static string TitelXlsxBerichtAlleZylinderLiegenschaft {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleZylinderLiegenschaft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Cylinders in Objects.
        /// </summary>
        internal static string TitelXlsxBerichtAlleZylinderObjekt {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleZylinderObjekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All cylinders in Keyplan.
        /// </summary>
        internal static string TitelXlsxBerichtAlleZylinderSchliessanlage {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleZylinderSchliessanlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle Cylinders in Doors.
        /// </summary>
        internal static string TitelXlsxBerichtAlleZylinderTuer {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtAlleZylinderTuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key-Inventory List.
        /// </summary>
        internal static string TitelXlsxBerichtBestandslisteSchluessel {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtBestandslisteSchluessel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinder-Inventory List.
        /// </summary>
        internal static string TitelXlsxBerichtBestandslisteZylinder {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtBestandslisteZylinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All History.
        /// </summary>
        internal static string TitelXlsxBerichtHistorieEntity {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtHistorieEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Journal.
        /// </summary>
        internal static string TitelXlsxBerichtJournalEntity {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtJournalEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Persons object.
        /// </summary>
        internal static string TitelXlsxBerichtPersonenObjekt {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtPersonenObjekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Keyplan in Keyplan.
        /// </summary>
        internal static string TitelXlsxBerichtSchliessplanSchliessanlage {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtSchliessplanSchliessanlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All keys in facility.
        /// </summary>
        internal static string TitelXlsxBerichtSchluesselAnlage {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtSchluesselAnlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All keys on property.
        /// </summary>
        internal static string TitelXlsxBerichtSchluesselLiegenschaft {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtSchluesselLiegenschaft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Alle Schlüssel in Objekten.
        /// </summary>
        internal static string TitelXlsxBerichtSchluesselObjekt {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtSchluesselObjekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All keys in Doors.
        /// </summary>
        internal static string TitelXlsxBerichtSchluesselTuer {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtSchluesselTuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All keys with cylinders.
        /// </summary>
        internal static string TitelXlsxBerichtSchluesselZylinder {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtSchluesselZylinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wich Cylinder works with ...X.
        /// </summary>
        internal static string TitelXlsxBerichtWelcheZylinderSchliesstX {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtWelcheZylinderSchliesstX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Who has key X.
        /// </summary>
        internal static string TitelXlsxBerichtWerHatSchluesselX {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtWerHatSchluesselX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Who has cylinder X.
        /// </summary>
        internal static string TitelXlsxBerichtWerHatZylinderX {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtWerHatZylinderX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinder in Facility.
        /// </summary>
        internal static string TitelXlsxBerichtZylinderAnlage {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtZylinderAnlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinder on property.
        /// </summary>
        internal static string TitelXlsxBerichtZylinderLiegenschaft {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtZylinderLiegenschaft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinder in Objects.
        /// </summary>
        internal static string TitelXlsxBerichtZylinderObjekt {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtZylinderObjekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Cylinders cylinders.
        /// </summary>
        internal static string TitelXlsxBerichtZylinderSchluessel {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtZylinderSchluessel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinder on Doors.
        /// </summary>
        internal static string TitelXlsxBerichtZylinderTuer {
            get {
                return ResourceManager.GetString("TitelXlsxBerichtZylinderTuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan facility.
        /// </summary>
        internal static string TitleGraphAnlagenEinerLiegenschaft {
            get {
                return ResourceManager.GetString("TitleGraphAnlagenEinerLiegenschaft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan property.
        /// </summary>
        internal static string TitleGraphObjekteEinerAnlage {
            get {
                return ResourceManager.GetString("TitleGraphObjekteEinerAnlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan persons.
        /// </summary>
        internal static string TitleGraphPersonenEinesObjekts {
            get {
                return ResourceManager.GetString("TitleGraphPersonenEinesObjekts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan Keyplan.
        /// </summary>
        internal static string TitleGraphSchliessanlagenEinesObjekts {
            get {
                return ResourceManager.GetString("TitleGraphSchliessanlagenEinesObjekts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan keys.
        /// </summary>
        internal static string TitleGraphSchluesselEinerSchliessanlage {
            get {
                return ResourceManager.GetString("TitleGraphSchluesselEinerSchliessanlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan keyboard.
        /// </summary>
        internal static string TitleGraphSchluesselEinesSchluesselkastens {
            get {
                return ResourceManager.GetString("TitleGraphSchluesselEinesSchluesselkastens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan Cylinders.
        /// </summary>
        internal static string TitleGraphSchluesselEinesZylinders {
            get {
                return ResourceManager.GetString("TitleGraphSchluesselEinesZylinders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan keyboards.
        /// </summary>
        internal static string TitleGraphSchluesselkastenEinesObjekts {
            get {
                return ResourceManager.GetString("TitleGraphSchluesselkastenEinesObjekts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan property doors.
        /// </summary>
        internal static string TitleGraphTuerenEinesObjekts {
            get {
                return ResourceManager.GetString("TitleGraphTuerenEinesObjekts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan Keyplan cylinders.
        /// </summary>
        internal static string TitleGraphZylinderEinerSchliessanlage {
            get {
                return ResourceManager.GetString("TitleGraphZylinderEinerSchliessanlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floorplan door cylinders.
        /// </summary>
        internal static string TitleGraphZylinderEinerTuer {
            get {
                return ResourceManager.GetString("TitleGraphZylinderEinerTuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Es sind nur Ziffern zulässig.
        /// </summary>
        internal static string ValidationErrorCountCharacter {
            get {
                return ResourceManager.GetString("ValidationErrorCountCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Datum muss in der vergangenheit liegen.
        /// </summary>
        internal static string ValidationErrorDateBeyondNow {
            get {
                return ResourceManager.GetString("ValidationErrorDateBeyondNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Datum muss nach HEUTE liegen.
        /// </summary>
        internal static string ValidationErrorDateMustBeFuture {
            get {
                return ResourceManager.GetString("ValidationErrorDateMustBeFuture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Das Datum ist nicht zulässig.
        /// </summary>
        internal static string ValidationErrorDateValidDate {
            get {
                return ResourceManager.GetString("ValidationErrorDateValidDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte geben Sie zwischen 3 und 10 Ziffern ein.
        /// </summary>
        internal static string ValidationErrorMinCount {
            get {
                return ResourceManager.GetString("ValidationErrorMinCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitte geben Sie zwischen 1 und 100 Ziffern ein.
        /// </summary>
        internal static string ValidationErrorNumCount {
            get {
                return ResourceManager.GetString("ValidationErrorNumCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Here can you enter the form color of the lock cylinder.
        /// 
        ///In Europe are cylinders usually in six colors for material(Chrome plated (DIN) Brass Matt nickel, Nickel, gold plated and silver plated Gold hand and Satin hand(Toilet cylinder) Brass.
        /// 
        ///The color coding is standardized with a two-digit key.
        /// 
        ///The key comprises four parts:
        ///
        ///-One digit, change the shape of the increments for the remaining three digits
        ///-Two digits, Surface treatment
        ///-One digits, Special colors for Pro [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string ZylinderFaerbungTooltipDescription {
            get {
                return ResourceManager.GetString("ZylinderFaerbungTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color-Key.
        /// </summary>
        internal static string ZylinderFaerbungTooltipTitle {
            get {
                return ResourceManager.GetString("ZylinderFaerbungTooltipTitle", resourceCulture);
            }
        }

        internal static string ZylinderBemerkungTooltipDescription {
            get {
                return ResourceManager.GetString("ZylinderBemerkungTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        internal static string ZylinderBemerkungTooltipTitle {
            get {
                return ResourceManager.GetString("ZylinderBemerkungTooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinder Denomination.
        /// </summary>
        internal static string ZylinderBezeichnungTooltipDescription {
            get {
                return ResourceManager.GetString("ZylinderBezeichnungTooltipDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinder Denomination.
        /// </summary>
        internal static string ZylinderBezeichnungTooltipTitle {
            get {
                return ResourceManager.GetString("ZylinderBezeichnungTooltipTitle", resourceCulture);
            }
        }
    }
}
