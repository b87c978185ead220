/*
 * Builds XLSX reports, and optionally PDFs, about the key management data. Each public method
 * creates a new report generator for one report kind, subscribes to its error event and calls
 * BerichtErstellen with a template from BusinessVoreinstellungen. The caller's file name, report
 * name and three flags are passed through unchanged. When BerichtErstellen returns false, the
 * generator's FehlerCode becomes its enum description and goes to the log through LogFehler. Error
 * events are re-raised in one of two ways: the Schliessplan generator's go out through OnError
 * with a null sender, and every other generator's go out through ErrorFired with this instance as
 * sender.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Abfragen;
using Rennorex.Schluesselverwaltung.Abfragen.Belege;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.BusinessLayer.Aktionen;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Logging;
using System.Windows;
using System.IO;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Keeps no report state between calls, because every method builds a new generator. Callers
    /// must subscribe to ErrorFired and OnError before starting a report, or that report's events
    /// are lost.
    /// </summary>
    public class BusinessAusgaben
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Raised for every generator except the Schliessplan one, and always with this
        /// BusinessAusgaben as sender. A handler therefore cannot tell which report kind failed
        /// from the sender alone and must use the event arguments.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Shared handler that the generators' ErrorFired events are attached to. It passes the
        /// KeyErrorEventArg on unchanged but puts this instance in place of the generator as
        /// sender. The null-conditional call means a generator error with no outside subscriber is
        /// silently dropped rather than throwing.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            ErrorFired?.Invoke(this, e);
        }

        #region AusgabeXlsx
        /// <summary>
        /// Only report that takes a KeySchliessanlage directly as a BerichtErstellen argument
        /// instead of through SuchKriterium or DataList. It is also the only one whose errors reach
        /// callers through OnError rather than ErrorFired.
        /// </summary>
        public void XlsxSchliessplanEinerSchließanlage(KeySchliessanlage anlage, string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxSchliessplan master = new XlsxSchliessplan();
            // XlsxSchliessplan exposes OnError with FehlerEventArgs instead of ErrorFired. It is
            // routed to XlsxError, so its errors come out of OnError and never out of ErrorFired.
            master.OnError += XlsxError;
            // A false return means the report failed; FehlerCode then holds the reason and is
            // logged. A true return logs nothing. The flags only pass through, so what mandatory,
            // startProcess and createPdf do is decided inside the generator.
            if (!master.BerichtErstellen(anlage, BusinessVoreinstellungen.GetStandardTemplateSchliessplan, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Whole-table export: there is no filter argument, so the generator chooses its own rows
        /// and the caller picks only the output file and the flags.
        /// </summary>
        public void XlsxAlleAnlagenAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleAnlagen master = new XlsxAusgabeAlleAnlagen();
            // Subscribing before BerichtErstellen matters, because any error raised during
            // generation goes only to handlers already attached at that point.
            master.ErrorFired += Daten_ErrorFired;

            // The template comes from a static BusinessVoreinstellungen member that is read at
            // call time, so a change to the default template takes effect on the next export
            // without recreating this object.
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleAnlagenTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow as XlsxAlleAnlagenAusgeben, with the all-Lageplaene generator and its own
        /// template.
        /// </summary>
        public void XlsxAlleLageplaeneAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleLageplaene master = new XlsxAusgabeAlleLageplaene();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleLageplaeneTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow as the other whole-table exports, with the Liegenschaften generator and
        /// template.
        /// </summary>
        public void XlsxAlleLiegenschaftenAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleLiegenschaften master = new XlsxAusgabeAlleLiegenschaften();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleLiegenschaftenTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow, with the all-Objekte generator and template.
        /// </summary>
        public void XlsxAlleObjekteAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleObjekte master = new XlsxAusgabeAlleObjekte();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleObjekteTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow, with the all-Personen generator and template.
        /// </summary>
        public void XlsxAllePersonenAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAllePersonen master = new XlsxAusgabeAllePersonen();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAllePersonenTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }

        /// <summary>
        /// Same flow, with the all-Schliessanlagen generator and template.
        /// </summary>
        public void XlsxAlleSchliessanlagenAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchliessanlagen master = new XlsxAusgabeAlleSchliessanlagen();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleSchliessanlagenTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow, with the Schluesselgruppen generator and template.
        /// </summary>
        public void XlsxAlleSchluesselgruppenAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluesselgruppen master = new XlsxAusgabeAlleSchluesselgruppen();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleSchluesselgruppenTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow, with the Schluesselkasten generator and template.
        /// </summary>
        public void XlsxAlleSchluesselkastenAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluesselkasten master = new XlsxAusgabeAlleSchluesselkasten();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleSchluesselkastenTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow, with the all-Schluessel generator and template.
        /// </summary>
        public void XlsxAlleSchluesselAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluessel master = new XlsxAusgabeAlleSchluessel();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleSchluesselTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow, with the all-Historie generator and template.
        /// </summary>
        public void XlsxAlleHistorieAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleHistorie master = new XlsxAusgabeAlleHistorie();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleHistorieTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Same flow, with the all-Journal generator and template.
        /// </summary>
        public void XlsxAlleJournalAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleJournal master = new XlsxAusgabeAlleJournal();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleJournalTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// The entity string is handed to the generator as SuchKriterium. It reuses the all-Journal
        /// template, so the filtered journal has the same layout as the full one. How the string is
        /// matched is left to the generator.
        /// </summary>
        public void XlsxJournalEntity(string entity, string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            // SuchKriterium is set in the object initializer, so it is in place before
            // BerichtErstellen runs.
            XlsxAusgabeJournalEntity master = new XlsxAusgabeJournalEntity { SuchKriterium = entity };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleJournalTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Historie counterpart of XlsxJournalEntity: it filters by the entity string and shares
        /// the all-Historie template.
        /// </summary>
        public void XlsxHistorieEntity(string entity, string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeHistorieEntity master = new XlsxAusgabeHistorieEntity { SuchKriterium = entity };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleHistorieTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Filters by a KeyPerson passed as SuchKriterium. An overload of the same name takes a
        /// prepared list of KeyEntleiheInformationen instead, and both use the same template.
        /// </summary>
        public void XlsxAlleEntliehenenSchluesselEinerPersonAusgeben(string fileName, string reportName, bool mandatory, KeyPerson person, bool startProcess, bool createPdf)
        {
            XlsxAusgabeEntlieheneSchluesselEinerPerson master = new XlsxAusgabeEntlieheneSchluesselEinerPerson { SuchKriterium = person };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleEntliehenenSchluesselPersonTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Filters by a KeyAnlage. The Schluessel and Zylinder methods that follow repeat this
        /// pattern for Liegenschaft, Objekt, Tuer, Schluesselkasten and Schliessanlage, each with
        /// its own generator and template.
        /// </summary>
        public void XlsxAlleSchluesselEinerAnlage(string fileName, string reportName, bool mandatory, KeyAnlage anlage, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluesselEinerAnlage master = new XlsxAusgabeAlleSchluesselEinerAnlage { SuchKriterium = anlage };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleSchluesselAnlage, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }

        /// <summary>
        /// Schluessel of one KeyLiegenschaft, passed as SuchKriterium.
        /// </summary>
        public void XlsxAlleSchluesselEinerLiegenschaft(string fileName, string reportName, bool mandatory, KeyLiegenschaft liegenschaft, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluesselEinerLiegenschaft master = new XlsxAusgabeAlleSchluesselEinerLiegenschaft { SuchKriterium = liegenschaft };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleSchluesselLiegenschaft, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }

        /// <summary>
        /// Schluessel of one KeyObjekt, passed as SuchKriterium.
        /// </summary>
        public void XlsxAlleSchluesselEinesObjekts(string fileName, string reportName, bool mandatory, KeyObjekt objekt, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluesselEinesObjekts master = new XlsxAusgabeAlleSchluesselEinesObjekts { SuchKriterium = objekt };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleSchluesselObjekt, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Lists Personen rather than Schluessel for one KeyObjekt, using the Personen-per-Objekt
        /// template.
        /// </summary>
        public void XlsxAllePersonenEinesObjekts(string fileName, string reportName, bool mandatory, KeyObjekt objekt, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAllePersonenEinesObjekts master = new XlsxAusgabeAllePersonenEinesObjekts { SuchKriterium = objekt };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAllePersonenObjekt, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }

        /// <summary>
        /// Schluessel of one KeyTuer, passed as SuchKriterium.
        /// </summary>
        public void XlsxAlleSchluesselEinerTuer(string fileName, string reportName, bool mandatory, KeyTuer tuer, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluesselEinerTuer master = new XlsxAusgabeAlleSchluesselEinerTuer { SuchKriterium = tuer };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleSchluesselTuer, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Schluessel of one KeySchluesselkasten, passed as SuchKriterium.
        /// </summary>
        public void XlsxAlleSchluesselEinesSchluesselkastens(string fileName, string reportName, bool mandatory, KeySchluesselkasten skasten, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluesselEinesSchluesselkastens master = new XlsxAusgabeAlleSchluesselEinesSchluesselkastens { SuchKriterium = skasten };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleSchluesselSchluesselkasten, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Schluessel of one KeySchliessanlage, passed as SuchKriterium.
        /// </summary>
        public void XlsxAlleSchluesselEinerSchliessanlage(string fileName, string reportName, bool mandatory, KeySchliessanlage sanlage, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleSchluesselEinerSchliessanlage master = new XlsxAusgabeAlleSchluesselEinerSchliessanlage { SuchKriterium = sanlage };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleSchluesselSchliessanlage, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Zylinder version of the per-Anlage report. Together with the next four methods it
        /// mirrors the Schluessel set, with Zylinder generators and templates.
        /// </summary>
        public void XlsxAlleZylinderEinerAnlage(string fileName, string reportName, bool mandatory, KeyAnlage anlage, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleZylinderEinerAnlage master = new XlsxAusgabeAlleZylinderEinerAnlage { SuchKriterium = anlage };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleZylinderAnlage, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Zylinder of one KeyLiegenschaft.
        /// </summary>
        public void XlsxAlleZylinderEinerLiegenschaft(string fileName, string reportName, bool mandatory, KeyLiegenschaft liegenschaft, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleZylinderEinerLiegenschaft master = new XlsxAusgabeAlleZylinderEinerLiegenschaft { SuchKriterium = liegenschaft };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleZylinderLiegenschaft, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Zylinder of one KeyObjekt.
        /// </summary>
        public void XlsxAlleZylinderEinesObjekts(string fileName, string reportName, bool mandatory, KeyObjekt objekt, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleZylinderEinesObjekts master = new XlsxAusgabeAlleZylinderEinesObjekts { SuchKriterium = objekt };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleZylinderObjekt, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Zylinder of one KeyTuer.
        /// </summary>
        public void XlsxAlleZylinderEinerTuer(string fileName, string reportName, bool mandatory, KeyTuer tuer, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleZylinderEinerTuer master = new XlsxAusgabeAlleZylinderEinerTuer { SuchKriterium = tuer };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleZylinderTuer, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Zylinder of one KeySchliessanlage.
        /// </summary>
        public void XlsxAlleZylinderEinerSchliessanlage(string fileName, string reportName, bool mandatory, KeySchliessanlage sanlage, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleZylinderEinerSchliessanlage master = new XlsxAusgabeAlleZylinderEinerSchliessanlage { SuchKriterium = sanlage };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxAlleZylinderSchliessanlage, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }

        /// <summary>
        /// Takes one KeyZylinder as SuchKriterium. Its template comes from
        /// TemplateXlsxZylinderSchliesstSchluessel, not from a GetStandard member like the other
        /// reports.
        /// </summary>
        public void XlsxWelcherSchluesselSchliesstZylinderX(string fileName, string reportName, bool mandatory, KeyZylinder zylinder, bool startProcess, bool createPdf)
        {
            XlsxAusgabeWelcherSchluesselSchliesstZylinderX master = new XlsxAusgabeWelcherSchluesselSchliesstZylinderX { SuchKriterium = zylinder };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.TemplateXlsxZylinderSchliesstSchluessel, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Query-driven overload: a single KeySchluessel is the SuchKriterium, and the generator
        /// loads the matching Zylinder itself.
        /// </summary>
        public void XlsxWelchenZylinderSchliesstSchluesselX(string fileName, string reportName, bool mandatory, KeySchluessel schluessel, bool startProcess, bool createPdf)
        {
            XlsxAusgabeWelchenZylinderSchliesstSchluesselX master = new XlsxAusgabeWelchenZylinderSchliesstSchluesselX { SuchKriterium = schluessel };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxSchluesselSchliesstZylinder, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// List-driven overload: the rows arrive ready-made as an ObservableCollection of
        /// KeyZylinder in DataList, and no SuchKriterium is set. It shares the
        /// Schluessel-schliesst-Zylinder template with the query overload, so both give the same
        /// layout.
        /// </summary>
        public void XlsxWelchenZylinderSchliesstSchluesselX(string fileName, string reportName, bool mandatory, ObservableCollection<KeyZylinder> liste, bool startProcess, bool createPdf)
        {
            XlsxAusgabeWelchenZylinderSchliesstSchluesselXFromList master = new XlsxAusgabeWelchenZylinderSchliesstSchluesselXFromList {  DataList = liste };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardTemplateXlsxSchluesselSchliesstZylinder, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        #region Entliehen
        /// <summary>
        /// Overload of the person-based method above, told apart only by the ObservableCollection
        /// parameter. The generator works on the supplied entries rather than on a person filter.
        /// </summary>
        public void XlsxAlleEntliehenenSchluesselEinerPersonAusgeben(string fileName, string reportName, bool mandatory, ObservableCollection<KeyEntleiheInformationen> liste, bool startProcess, bool createPdf)
        {
            XlsxAusgabeEntlieheneSchluesselFromList master = new XlsxAusgabeEntlieheneSchluesselFromList();
            master.ErrorFired += Daten_ErrorFired;
            // DataList is set after the event subscription but before BerichtErstellen. It must
            // stay before that call, since BerichtErstellen reads the rows from it.
            master.DataList = liste;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleEntliehenenSchluesselPersonTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Zylinder counterpart of the list-based Schluessel loan report. It uses the same DataList
        /// order and the per-person Zylinder template.
        /// </summary>
        public void XlsxAlleEntliehenenZylinderEinerPersonAusgeben(string fileName, string reportName, bool mandatory, ObservableCollection<KeyEntleiheInformationen> liste, bool startProcess, bool createPdf)
        {
            XlsxAusgabeEntlieheneZylinderFromList master = new XlsxAusgabeEntlieheneZylinderFromList();
            master.ErrorFired += Daten_ErrorFired;
            master.DataList = liste;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleEntliehenenZylinderPersonTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Query overload: one KeySchluessel as SuchKriterium, with the Wer-hat-Schluessel
        /// template.
        /// </summary>
        public void XlsxWerHatSchluesselX(string fileName, string reportName, bool mandatory, KeySchluessel schluessel, bool startProcess, bool createPdf)
        {
            XlsxAusgabeWerHatSchluesselX master = new XlsxAusgabeWerHatSchluesselX { SuchKriterium = schluessel };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxWerHatSchluesselX, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// List overload of XlsxWerHatSchluesselX, fed with KeyEntleiheInformationen through
        /// DataList and sharing the same template as the query form.
        /// </summary>
        public void XlsxWerHatSchluesselX(string fileName, string reportName, bool mandatory, ObservableCollection<KeyEntleiheInformationen> liste, bool startProcess, bool createPdf)
        {
            XlsxAusgabeWerHatSchluesselXFromList master = new XlsxAusgabeWerHatSchluesselXFromList { DataList = liste };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxWerHatSchluesselX, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Query overload for a KeyZylinder, mirroring XlsxWerHatSchluesselX.
        /// </summary>
        public void XlsxWerHatZylinderX(string fileName, string reportName, bool mandatory, KeyZylinder zylinder, bool startProcess, bool createPdf)
        {
            XlsxAusgabeWerHatZylinderX master = new XlsxAusgabeWerHatZylinderX { SuchKriterium = zylinder };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxWerHatZylinderX, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// List overload for Zylinder, with the same template as the KeyZylinder query form.
        /// </summary>
        public void XlsxWerHatZylinderX(string fileName, string reportName, bool mandatory, ObservableCollection<KeyEntleiheInformationen> liste, bool startProcess, bool createPdf)
        {
            XlsxAusgabeWerHatZylinderXFromList master = new XlsxAusgabeWerHatZylinderXFromList { DataList = liste };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxWerHatZylinderX, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Person-filtered Zylinder loans, given a KeyPerson as SuchKriterium. This is the query
        /// counterpart of the list overload of the same name.
        /// </summary>
        public void XlsxAlleEntliehenenZylinderEinerPersonAusgeben(string fileName, string reportName, bool mandatory, KeyPerson person, bool startProcess, bool createPdf)
        {
            XlsxAusgabeEntlieheneZylinderEinerPerson master = new XlsxAusgabeEntlieheneZylinderEinerPerson { SuchKriterium = person };
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleEntliehenenZylinderPersonTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Unfiltered report of all lent Schluessel, with no SuchKriterium or DataList.
        /// </summary>
        public void XlsxAlleEntliehenenSchluesselAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleEntliehenenSchluessel master = new XlsxAusgabeAlleEntliehenenSchluessel();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleEntliehenenSchluesselTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Unfiltered report of all lent Zylinder.
        /// </summary>
        public void XlsxAlleEntliehenenZylinderAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleEntliehenenZylinder master = new XlsxAusgabeAlleEntliehenenZylinder();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleEntliehenenZylinderTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        #endregion
        #region Bestandslisten
        /// <summary>
        /// Bestandsliste for Schluessel: no filter, with its own template and generator.
        /// </summary>
        public void XlsxBestandlisteSchluessel(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeBestandlisteSchluessel master = new XlsxAusgabeBestandlisteSchluessel();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxBestandslisteSchluessel, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Bestandsliste for Zylinder, built like the Schluessel one.
        /// </summary>
        public void XlsxBestandlisteZylinder(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeBestandlisteZylinder master = new XlsxAusgabeBestandlisteZylinder();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxBestandslisteZylinder, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }

        #endregion
        #region StatisitkTuerenGeraeteZylinder
        /// <summary>
        /// Unfiltered Tueren export, built the same way as the whole-table exports.
        /// </summary>
        public void XlsxAlleTuerenAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleTueren master = new XlsxAusgabeAlleTueren();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleTuerenTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        /// <summary>
        /// Unfiltered Zylinder export. It is separate from the per-Anlage and other filtered
        /// Zylinder reports above and uses its own template.
        /// </summary>
        public void XlsxAlleZylinderAusgeben(string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            XlsxAusgabeAlleZylinder master = new XlsxAusgabeAlleZylinder();
            master.ErrorFired += Daten_ErrorFired;
            if (!master.BerichtErstellen(BusinessVoreinstellungen.GetStandardXlsxAlleZylinderTemplate, fileName, reportName, mandatory, startProcess, createPdf))
                LogFehler(master.FehlerCode);
        }
        #endregion
        #endregion

        #region Methoden
        /// <summary>
        /// Turns a DokumentenFehlercode into readable text with EnumEx.GetEnumDescription and
        /// writes it as an error. It is reached only when BerichtErstellen returns false, so errors
        /// that a generator only raises as events are not logged here.
        /// </summary>
        private void LogFehler(DokumentenFehlercode fehler)
        {
            string msg = EnumEx.GetEnumDescription(fehler);
            // The log source is the declaring type of this method, so every entry from these
            // reports carries the BusinessAusgaben type name whichever export failed. Only the
            // message text tells them apart.
            LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), msg);
        }

        #region Events
        /// <summary>
        /// Adapter attached only to the Schliessplan generator's OnError. It drops the original
        /// sender and passes the FehlerEventArgs on to Error.
        /// </summary>
        private void XlsxError(object sender, FehlerEventArgs fehler)
        {
            Error(fehler);
        }
        /// <summary>
        /// Second error channel, separate from ErrorFired and using a different argument type. A
        /// caller that wants errors from every report must subscribe to both events.
        /// </summary>
        public event EventHandler<FehlerEventArgs> OnError;
        private void Error(FehlerEventArgs e)
        {
            // Raised with a null sender, unlike ErrorFired, so handlers must not read the sender.
            // With no subscribers the error is dropped without an exception.
            OnError?.Invoke(null, e);
        }
        #endregion
        #endregion
    }
}
