/*
 * Opens modal list overviews of key lending: who holds a given key or cylinder, which keys or
 * cylinders a person holds, and which cylinders a key locks. All five public methods follow one
 * path. Each asks the single BusinessDaten instance created in the constructor for a task and
 * blocks until it finishes. It then hands the task's OwnCollection to a list window, with a
 * localized title, sort field, item template and the queried object, and shows that window
 * modally. Errors reported by BusinessDaten during any query pass through Daten_ErrorFired into
 * the static LastError and the ErrorFired event.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Klasse FunktionenListenUebersicht.
    /// </summary>
    public class FunktionenListenUebersicht
    {
        /// <summary>
        /// The last error.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Objekt Daten.
        /// </summary>
        private readonly BusinessDaten daten;

        /// <summary>
        /// Objekt Laden.
        /// </summary>
        private readonly OwnTextResource laden;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FunktionenListenUebersicht"/> class.
        /// </summary>
        public FunktionenListenUebersicht()
        {
            daten = new BusinessDaten();
            // Subscribing once here covers every query made by the methods below, since they all
            // share this daten instance.
            daten.ErrorFired += Daten_ErrorFired;
            laden = new OwnTextResource();
        }

        /// <summary>
        /// Fehlermeldung.
        /// </summary>
        /// <param name="sender"><see cref="object"/> sender.</param>
        /// <param name="error"><see cref="KeyErrorEventArg"/> e.</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Ereignis ErrorFired.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Weres the hat schluessel x.
        /// </summary>
        /// <param name="schluessel">Schlüssel.</param>
        public void WerHatSchluesselX(KeySchluessel schluessel)
        {
            var task = daten.GetTaskDatenAlleEntleihenVonSchluesselX(schluessel);
            // Wait blocks the calling thread until the data is loaded, so the window is built only
            // once task.Result is available; if the task faulted, Wait throws an
            // AggregateException instead of continuing.
            task.Wait();

            // The "as" cast sets Liste to null, rather than throwing, when OwnCollection is not a
            // KeyEntleiheInformationenCollection. The key's Bezeichnung is passed as the format
            // argument of the localized title text.
            var frmListenUebersichtWerHatSchluessel = new FrmListenUebersichtWerHatSchluesselX
            {
                Title = string.Format(CultureInfo.CurrentCulture, laden.LokalisierterText("FRMTITLEHATSCHLUESSELX"), schluessel.Bezeichnung),
                Liste = task.Result.OwnCollection as KeyEntleiheInformationenCollection,
                SortField = "PersonAnredeName",
                ItemTemplate = "KeyPersonTemplate",
                InfoObject = schluessel,
            };
            // ShowDialog is modal, so this method returns only after the user closes the overview.
            frmListenUebersichtWerHatSchluessel.ShowDialog();
        }

        /// <summary>
        /// Weres the hat zylinder x.
        /// </summary>
        /// <param name="zylinder">Zylinder.</param>
        public void WerHatZylinderX(KeyZylinder zylinder)
        {
            var task = daten.GetTaskDatenAlleEntleihenVonZylinderX(zylinder);
            // Same pattern as WerHatSchluesselX, here for a cylinder: a blocking wait, then the
            // lending list with the cylinder as InfoObject.
            task.Wait();

            var frmListenUebersichtWerHatZylinderX = new FrmListenUebersichtWerHatZylinderX
            {
                Title = string.Format(CultureInfo.CurrentCulture, laden.LokalisierterText("FRMTITLEHATZYLINDERX"), zylinder.Bezeichnung),
                Liste = task.Result.OwnCollection as KeyEntleiheInformationenCollection,
                SortField = "PersonAnredeName",
                ItemTemplate = "KeyPersonTemplate",
                InfoObject = zylinder,
            };
            frmListenUebersichtWerHatZylinderX.ShowDialog();
        }

        /// <summary>
        /// Personens the hat welche schluessel.
        /// </summary>
        /// <param name="person">Person.</param>
        public void PersonHatWelcheSchluessel(KeyPerson person)
        {
            var task = daten.GetTaskDatenAlleSchluesselEntleiheInformationenEinerPerson(person);
            // Queries the opposite direction, the keys lent to this person, sorted by key name and
            // titled with the person's AnredeName.
            task.Wait();

            var frmListenUebersichtEntlieheneSchluessel = new FrmListenUebersichtEntlieheneSchluesselPerson
            {
                Title = string.Format(CultureInfo.CurrentCulture, laden.LokalisierterText("FRMTITLEHATSCHLUESSEL"), person.AnredeName),
                Liste = task.Result.OwnCollection as KeyEntleiheInformationenCollection,
                SortField = "SchluesselBezeichnung",
                ItemTemplate = "KeyEntleiheTemplate",
                InfoObject = person,
            };
            frmListenUebersichtEntlieheneSchluessel.ShowDialog();
        }

        /// <summary>
        /// Personens the hat welche zylinder.
        /// </summary>
        /// <param name="person">Person.</param>
        public void PersonHatWelcheZylinder(KeyPerson person)
        {
            var task = daten.GetTaskDatenAlleZylinderEntleiheInformationenEinerPerson(person);
            // Cylinder counterpart of PersonHatWelcheSchluessel, sorted by ZylinderBezeichnung and
            // shown with its own item template.
            task.Wait();

            var frmListenUebersichtEntlieheneZylinder = new FrmListenUebersichtEntlieheneZylinderPerson
            {
                Title = string.Format(CultureInfo.CurrentCulture, laden.LokalisierterText("FRMTITLEHATZYLINDER"), person.AnredeName),
                Liste = task.Result.OwnCollection as KeyEntleiheInformationenCollection,
                SortField = "ZylinderBezeichnung",
                ItemTemplate = "KeyZylinderEntleiheTemplate",
                InfoObject = person,
            };
            frmListenUebersichtEntlieheneZylinder.ShowDialog();
        }

        /// <summary>
        /// Schluessels the schliesst welche zylinder.
        /// </summary>
        /// <param name="schluessel">Schlüssel.</param>
        public void SchluesselSchliesstWelcheZylinder(KeySchluessel schluessel)
        {
            var task = daten.GetTaskDatenAlleZylinderEinesSchluessel(schluessel);
            task.Wait();

            // Unlike the four lending views, this window expects a KeyZylinderCollection, so Liste
            // is null if OwnCollection is of any other type.
            var frmListenUebersichtSchlliesstWelcheZylinder = new FrmListenUebersichtSchluesselSchliesstWelcheZylinder
            {
                Title = string.Format(CultureInfo.CurrentCulture, laden.LokalisierterText("FRMTITLESCHLIESSTZYLINDER"), schluessel.Bezeichnung),
                Liste = task.Result.OwnCollection as KeyZylinderCollection,
                SortField = "Bezeichnung",
                ItemTemplate = "KeyZylinderTemplate",
                InfoObject = schluessel,
            };
            frmListenUebersichtSchlliesstWelcheZylinder.ShowDialog();
        }

        /// <summary>
        /// Fired, wenn ein Fehler auftritt.
        /// </summary>
        /// <param name="sender">Das erzeugende Objekt.</param>
        /// <param name="e">Der Rückgabewert.</param>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // LastError is static, so the latest error from any FunktionenListenUebersicht
            // instance overwrites it. It is set before the event fires, so handlers that read it
            // see the current error.
            LastError = e;
            ErrorFired?.Invoke(this, e);
        }
    }
}
