/*
 * Holds the file names of the Excel report templates as compile-time constants, one per report, in
 * the Xlsx region; the Docx region defines none. Each value is a lowercase name with the prefix
 * templatereport and the .xlsx extension but no folder, so the caller decides where the file is
 * looked up. Because they are const, the strings are copied into any assembly that uses them at
 * compile time, and changing a value needs those assemblies to be rebuilt.
 */
namespace Rennorex.Schluesselverwaltung.Abfragen
{
    /// <summary>
    ///     TemplateSettings class
    /// </summary>
    public static class TemplateSettings
    {
        #region Xlsx

        /// <summary>
        /// These verbatim @ strings contain no backslashes, so they equal ordinary literals; a
        /// renamed template file needs its matching string changed here too.
        /// </summary>
        public const string TemplateXlsxAlleLiegenschaften = @"templatereportliegenschaften.xlsx";
        public const string TemplateXlsxAllePersonenObjekt = @"templatereportpersonenobjekt.xlsx";
        public const string TemplateXlsxAlleAnlagen = @"templatereportanlagen.xlsx";
        public const string TemplateXlsxAlleObjekte =  @"templatereportobjekte.xlsx";
        public const string TemplateXlsxAlleTueren = @"templatereporttueren.xlsx";
        public const string TemplateXlsxAlleSchluesselkasten = @"templatereportschluesselkasten.xlsx";
        public const string TemplateXlsxAlleSchluesselgruppen = @"templatereportschluesselgruppen.xlsx";
        public const string TemplateXlsxAlleSchluessel = @"templatereportschluessel.xlsx";
        public const string TemplateXlsxJournal = @"templatereportjournal.xlsx";
        public const string TemplateXlsxHistorie = @"templatereporthistorie.xlsx";
        public const string TemplateXlsxAlleSchliessanlagen = @"templatereportschliessanlagen.xlsx";
        public const string TemplateXlsxAlleLageplaene = @"templatereportlageplaene.xlsx";
        public const string TemplateXlsxAlleZylinder = @"templatereportzylinder.xlsx";
        public const string TemplateXlsxAllePersonen = @"templatereportpersonen.xlsx";
        /// <summary>
        /// File names do not always mirror the constant names: this one shortens
        /// EntliehenenSchluesselEinerPerson to entlieheschluesselperson, so look up the string
        /// rather than deriving it from the name.
        /// </summary>
        public const string TemplateXlsxAlleEntliehenenSchluesselEinerPerson = @"templatereportentlieheschluesselperson.xlsx";
        public const string TemplateXlsxAlleEntliehenenZylinderEinerPerson = @"templatereportentliehezylinderperson.xlsx";
        public const string TemplateXlsxAlleEntliehenenSchluessel = @"templatereportentlieheschluessel.xlsx";
        public const string TemplateXlsxAlleEntliehenenZylinder = @"templatereportentliehezylinder.xlsx";
        public const string TemplateXlsxAlleEntleihen = @"templatereportentleihen.xlsx";
        public const string TemplateXlsxWerHatSchluesselX = @"templatereportwerhatschluesselx.xlsx";
        public const string TemplateXlsxWerHatZylinderX = @"templatereportwerhatzylinderx.xlsx";
        /// <summary>
        /// Bestandsliste becomes bestand in the file name, e.g. templatereportbestandzylinder.xlsx.
        /// </summary>
        public const string TemplateXlsxBestandslisteZylinder = @"templatereportbestandzylinder.xlsx";
        public const string TemplateXlsxBestandslisteSchluessel = @"templatereportbestandschluessel.xlsx";
        /// <summary>
        /// From here the Schluessel templates and then the Zylinder templates each have one
        /// workbook per scope, such as anlage, objekt or tuer.
        /// </summary>
        public const string TemplateXlsxAlleSchluesselAnlage = @"templatereportschluesselanlage.xlsx";
        public const string TemplateXlsxAlleSchluesselLiegenschaft = @"templatereportschluesselliegenschaft.xlsx";
        public const string TemplateXlsxAlleSchluesselObjekt = @"templatereportschluesselobjekt.xlsx";
        public const string TemplateXlsxAlleSchluesselSchliessanlage = @"templatereportschluesselschliessanlage.xlsx";
        public const string TemplateXlsxAlleSchluesselSchluesselkasten = @"templatereportschluesselschluesselkasten.xlsx";
        public const string TemplateXlsxAlleSchluesselTuer = @"templatereportschluesseltuer.xlsx";
        public const string TemplateXlsxAlleZylinderAnlage = @"templatereportzylinderanlage.xlsx";
        public const string TemplateXlsxAlleZylinderLiegenschaft = @"templatereportzylinderliegenschaft.xlsx";
        public const string TemplateXlsxAlleZylinderObjekt = @"templatereportzylinderobjekt.xlsx";
        public const string TemplateXlsxAlleZylinderSchliessanlage = @"templatereportzylinderschliessanlage.xlsx";
        public const string TemplateXlsxAlleZylinderTuer = @"templatereportzylindertuer.xlsx";
        /// <summary>
        /// The two directions of the locking relation use separate workbooks, so each needs its own
        /// template file present.
        /// </summary>
        public const string TemplateXlsxSchluesselSchliesstZylinder = @"templatereportschluesselschliesstzylinder.xlsx";
        public const string TemplateXlsxZylinderSchliesstSchluessel = @"templatereportzylinderschliesstschluessel.xlsx";

        #endregion

        #region Docx

        //Bisher keine

        #endregion
    }
}
