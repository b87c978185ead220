using System.IO;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Supplies absolute paths to the Word and Excel templates. Every path is rebuilt on each
    /// access from the application base directory plus the "vorlagen" subfolder. No property checks
    /// that the file exists, so a missing template only shows up when the caller opens the path.
    /// Renaming a file here must be matched by the file shipped in that folder.
    /// </summary>
    public static class BusinessVoreinstellungen
    {
        /// <summary>
        /// Vorlage Schlüsselausgabe
        /// </summary>
        static public string GetStandardSchluesselAusgabeBeleg => Path.Combine(GetTemplateFolder(), "templateausgabeschluessel.docx");
        /// <summary>
        /// Vorlage Schliessplan
        /// </summary>
        static public string GetStandardTemplateSchliessplan => Path.Combine(GetTemplateFolder(), "templateschliessplan.xlsx");
        /// <summary>
        /// Vorlage Schlüsselrückgabe
        /// </summary>
        static public string GetStandardSchluesselRueckgabeBeleg => Path.Combine(GetTemplateFolder(), "templaterueckgabeschluessel.docx");
        /// <summary>
        /// Vorlage für Excelreport Alle Liegenschaften
        /// </summary>
        static public string GetStandardXlsxAlleLiegenschaftenTemplate => Path.Combine(GetTemplateFolder(), "templatereportliegenschaften.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Alle Anlagen
        /// </summary>
        static public string GetStandardXlsxAlleAnlagenTemplate => Path.Combine(GetTemplateFolder(), "templatereportanlagen.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Alle Objekte
        /// </summary>
        static public string GetStandardXlsxAlleObjekteTemplate => Path.Combine(GetTemplateFolder(), "templatereportobjekte.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Alle Türen
        /// </summary>
        static public string GetStandardXlsxAlleTuerenTemplate => Path.Combine(GetTemplateFolder(), "templatereporttueren.xlsx");
        /// <summary>
        ///  Vorlage für Excelreport Alle Schliessanlagen
        /// </summary>
        static public string GetStandardXlsxAlleSchliessanlagenTemplate => Path.Combine(GetTemplateFolder(), "templatereportschliessanlagen.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Alle Schlüsselkasten
        /// </summary>
        static public string GetStandardXlsxAlleSchluesselkastenTemplate => Path.Combine(GetTemplateFolder(), "templatereportschluesselkasten.xlsx");
        /// <summary>
        /// Vorlage für Excelreport alle Schlüssel
        /// </summary>
        static public string GetStandardXlsxAlleSchluesselTemplate => Path.Combine(GetTemplateFolder(), "templatereportschluessel.xlsx");
        /// <summary>
        /// Vorlage für Excelreport alle Journaleinträge
        /// </summary>
        static public string GetStandardXlsxAlleJournalTemplate => Path.Combine(GetTemplateFolder(), "templatereportjournal.xlsx");
        /// <summary>
        /// Vorlage für Excelreport alle Historieneinträge
        /// </summary>
        static public string GetStandardXlsxAlleHistorieTemplate => Path.Combine(GetTemplateFolder(), "templatereporthistorie.xlsx");
        /// <summary>
        /// Vorlage für Excelreport alle Lageplaene
        /// </summary>
        static public string GetStandardXlsxAlleLageplaeneTemplate => Path.Combine(GetTemplateFolder(), "templatereportlageplaene.xlsx");
        /// <summary>
        /// Vorlage für Excelreport alle Schlüsselgruppen
        /// </summary>
        static public string GetStandardXlsxAlleSchluesselgruppenTemplate => Path.Combine(GetTemplateFolder(), "templatereportschluesselgruppen.xlsx");
        /// <summary>
        /// Vorlage für Excelreport alle Zylinder
        /// </summary>
        static public string GetStandardXlsxAlleZylinderTemplate => Path.Combine(GetTemplateFolder(), "templatereportzylinder.xlsx");
        /// <summary>
        /// Vorlage für Excelreport alle Personen
        /// </summary>
        static public string GetStandardXlsxAllePersonenTemplate => Path.Combine(GetTemplateFolder(), "templatereportpersonen.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Alle entliehenen Schlüssel einer Person
        /// </summary>
        static public string GetStandardXlsxAlleEntliehenenSchluesselPersonTemplate => Path.Combine(GetTemplateFolder(), "templatereportentlieheschluesselperson.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Alle entliehenen Zylinder einer Person
        /// </summary>
        static public string GetStandardXlsxAlleEntliehenenZylinderPersonTemplate => Path.Combine(GetTemplateFolder(), "templatereportentliehezylinderperson.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Alle entliehenen Schlüssel
        /// </summary>
        static public string GetStandardXlsxAlleEntliehenenSchluesselTemplate => Path.Combine(GetTemplateFolder(), "templatereportentlieheschluessel.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Alle entliehenen Zylinder
        /// </summary>
        static public string GetStandardXlsxAlleEntliehenenZylinderTemplate => Path.Combine(GetTemplateFolder(), "templatereportentliehezylinder.xlsx");
        /// <summary>
        ///  Vorlage für Excelreport Alle entliehenen Schlüssel/Zylinder
        /// </summary>
        static public string GetStandardXlsxAlleEntleihenTemplate => Path.Combine(GetTemplateFolder(), "templatereportentleihen.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Wer hat Schlüssel x?
        /// </summary>
        static public string GetStandardXlsxWerHatSchluesselX => Path.Combine(GetTemplateFolder(), "templatereportwerhatschluesselx.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Wer hat Zylinder x?
        /// </summary>
        static public string GetStandardXlsxWerHatZylinderX => Path.Combine(GetTemplateFolder(), "templatereportwerhatzylinderx.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Bestandsliste Zylinder
        /// </summary>
        static public string GetStandardXlsxBestandslisteZylinder => Path.Combine(GetTemplateFolder(), "templatereportbestandzylinder.xlsx");
        /// <summary>
        /// Vorlage für Excelreport Bestandsliste Schlüssel
        /// </summary>
        static public string GetStandardXlsxBestandslisteSchluessel => Path.Combine(GetTemplateFolder(), "templatereportbestandschluessel.xlsx");

        // Anlagen
        /// <summary>
        /// Template für Excelreport Alle Schlüssel zu einer Anlage
        /// </summary>
        static public string GetStandardTemplateXlsxAlleSchluesselAnlage => Path.Combine(GetTemplateFolder(), "templatereportschluesselanlage.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Schlüssel zu einer Liegenschaft
        /// </summary>
        static public string GetStandardTemplateXlsxAlleSchluesselLiegenschaft => Path.Combine(GetTemplateFolder(), "templatereportschluesselliegenschaft.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Schlüssel zu einem Objekt
        /// </summary>
        static public string GetStandardTemplateXlsxAlleSchluesselObjekt => Path.Combine(GetTemplateFolder(), "templatereportschluesselobjekt.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Personen zu einem Objekt
        /// </summary>
        static public string GetStandardTemplateXlsxAllePersonenObjekt => Path.Combine(GetTemplateFolder(), "templatereportpersonenobjekt.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Schlüssel zu einer Tür
        /// </summary>
        static public string GetStandardTemplateXlsxAlleSchluesselTuer => Path.Combine(GetTemplateFolder(), "templatereportschluesseltuer.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Schlüssel zu einer Schliessanlage
        /// </summary>
        static public string GetStandardTemplateXlsxAlleSchluesselSchliessanlage => Path.Combine(GetTemplateFolder(), "templatereportschluesselschliessanlage.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Schlüssel zu einem Schlüsselkasten
        /// </summary>
        static public string GetStandardTemplateXlsxAlleSchluesselSchluesselkasten => Path.Combine(GetTemplateFolder(), "templatereportschluesselschluesselkasten.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Zylinder zu einer Anlage
        /// </summary>
        static public string GetStandardTemplateXlsxAlleZylinderAnlage => Path.Combine(GetTemplateFolder(), "templatereportzylinderanlage.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Zylinder zu einer Liegenschaft
        /// </summary>
        static public string GetStandardTemplateXlsxAlleZylinderLiegenschaft => Path.Combine(GetTemplateFolder(), "templatereportzylinderliegenschaft.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Zylinder zu einem Objekt
        /// </summary>
        static public string GetStandardTemplateXlsxAlleZylinderObjekt => Path.Combine(GetTemplateFolder(), "templatereportzylinderobjekt.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Zylinder zu einer Tür
        /// </summary>
        static public string GetStandardTemplateXlsxAlleZylinderTuer => Path.Combine(GetTemplateFolder(), "templatereportzylindertuer.xlsx");
        /// <summary>
        /// Template für Excelreport Alle Zylinder zu einer Schliessanlage
        /// </summary>
        static public string GetStandardTemplateXlsxAlleZylinderSchliessanlage => Path.Combine(GetTemplateFolder(), "templatereportzylinderschliessanlage.xlsx");

        /// <summary>
        /// Template für Excelreport Alle Schlüssel, die einen Zylinder schliessen
        /// </summary>
        static public string GetStandardTemplateXlsxSchluesselSchliesstZylinder => Path.Combine(GetTemplateFolder(), "templatereportschluesselschliesstzylinder.xlsx");
        /// <summary>
        ///  Template für Excelreport Alle Zylinder, die ein Schlüssel schliesst
        /// </summary>
        static public string TemplateXlsxZylinderSchliesstSchluessel => Path.Combine(GetTemplateFolder(), "templatereportzylinderschliesstschluessel.xlsx");

        /// <summary>
        /// Vorlage Zylinderausgabe
        /// </summary>
        static public string GetStandardZylinderAusgabeBeleg => Path.Combine(GetTemplateFolder(), "templateausgabezylinder.docx");
        /// <summary>
        /// Vorlage Zylinderrückgabe
        /// </summary>
        static public string GetStandardZylinderRueckgabeBeleg => Path.Combine(GetTemplateFolder(), "templaterueckgabezylinder.docx");

        /// <summary>
        /// Same value as GetTemplateFolder(), offered as a property for callers that bind to or
        /// read properties.
        /// </summary>
        static public string TemplateFolder => GetTemplateFolder();

        /// <summary>
        /// Uses AppDomain.BaseDirectory rather than the current working directory. Template lookup
        /// therefore does not change when a file dialog or the process changes the working
        /// directory.
        /// </summary>
        static public string GetAppPath()
        {
            // BaseDirectory is the folder the application was started from and usually ends with a
            // separator. Path.Combine gives the same result with or without it.
            return System.AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Template folder below the application base directory. For example, a base of C:\App\
        /// gives C:\App\vorlagen, and the Schliessplan template then resolves to
        /// C:\App\vorlagen\templateschliessplan.xlsx.
        /// </summary>
        static public string GetTemplateFolder()
        {
            // Path.Combine inserts a separator only when needed. If the second part were rooted,
            // that part alone would be returned, so the folder name must stay relative.
            return Path.Combine(GetAppPath(), @"vorlagen");
        }
    }
}
