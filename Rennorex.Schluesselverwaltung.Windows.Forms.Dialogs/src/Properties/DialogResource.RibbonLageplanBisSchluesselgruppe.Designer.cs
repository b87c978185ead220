namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties
{


    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    internal partial class DialogResource {
        

        /// <summary>
        ///   Description for tooltip lagepaln_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanEditTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip lagepaln_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanEditTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip lagepaln_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanEditTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Loeschen für Ribbon-Button lageplan_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanLoeschen", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip lageplan_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanLoeschenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip lageplan_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanLoeschenTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip lageplan_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanLoeschenTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Neu für Ribbon-Button lageplan_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanNeu", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip lageplan_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanNeuTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip lageplan_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanNeuTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip lageplan_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanNeuTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Zeichnen für Ribbon-Button lageplan_zeichnen.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanZeichnen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanZeichnen", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip lageplan_zeichnen.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanZeichnenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanZeichnenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip lageplan_zeichnen.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanZeichnenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanZeichnenTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip lageplan_zeichnen.
        /// </summary>
        internal static string HauptFensterRibbonButtonLageplanZeichnenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLageplanZeichnenTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Bearbeiten für Ribbon-Button liegenschaft_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftBearbeiten", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip liegnschaft_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftEditTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip liegnschaft_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftEditTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip liegnschaft_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftEditTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Löschen für Ribbon-Button liegenschaft_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftLoeschen", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip liegnschaft_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftLoeschenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip liegnschaft_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftLoeschenTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip liegnschaft_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftLoeschenTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Neu für Ribbon-Button liegenschaft_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftNeu", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip liegnschaft_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftNeuTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip liegnschaft_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftNeuTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip liegnschaft_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonLiegenschaftNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonLiegenschaftNeuTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Bearbeiten für Ribbon-Button objekt_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektBearbeiten", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip objekt_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektEditTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip objekt_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektEditTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip objekt_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektEditTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Löschen für Ribbon-Button objekt_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektLoeschen", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip objekt_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektLoeschenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip objekt_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektLoeschenTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip objekt_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektLoeschenTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Neu für Ribbon-Button objekt_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektNeu", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip objekt_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektNeuTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip objekt_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektNeuTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip objekt_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektNeuTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Anlagen-Zuordnung für Ribbon-Button objekt_zuordnung_anlage.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungAnlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungAnlage", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip zuordnung_anlage.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungAnlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungAnlageTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip zuordnung_anlage.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungAnlageTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungAnlageTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip zuordnung_anlage.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungAnlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungAnlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonObjektZuordnunglSplitTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnunglSplitTooltipTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Personen-Zuordnung für Ribbon-Button objekt_zuordnung_person.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungPerson {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungPerson", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip zuordnung_person.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungPersonTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungPersonTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip zuordnung_person.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungPersonTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungPersonTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip zuordnung_person.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungPersonTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungPersonTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Schließanlagen-Zuordnung für Ribbon-Button objekt_zuordnung_schliessanlage.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchliessanlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchliessanlage", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip zuordnung_schliessanlage.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchliessanlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchliessanlageTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip zuordnung_schliessanlage.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchliessanlageTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchliessanlageTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip zuordnung_schliessanlage.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchliessanlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchliessanlageTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Schlösselzuordnung für Ribbon-Button objekt_zuordnung_schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchluessel", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Schlüsselkasten-Zuordnung für Ribbon-Button objekt_zuordnung_schluesselkasten.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchluesselkasten", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip zuordnung_schluesselkasten.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchluesselkastenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchluesselkastenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip zuordnung_schluesselkasten.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchluesselkastenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchluesselkastenTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip zuordnung_schluesselkasten.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchluesselkastenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchluesselkastenTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip zuordnung_schlössel.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchluesselTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip zuordnung_schlössel.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSchluesselTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Abspalten für Ribbon-Button objekt_zuordnung_split.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSplit {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSplit", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip objekt_zuordnung_split.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSplitTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSplitTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip objekt_zuordnung_split.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungSplitTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungSplitTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Türen-Zuordnung für Ribbon-Button objekt_zuordnung_tuer.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungTuer {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungTuer", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip zuordung_tuer.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungTuerTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungTuerTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip zuordung_tuer.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungTuerTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungTuerTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip zuordung_tuer.
        /// </summary>
        internal static string HauptFensterRibbonButtonObjektZuordnungTuerTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonObjektZuordnungTuerTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Online-FAQ für Ribbon-Button FAQ.
        /// </summary>
        internal static string HauptFensterRibbonButtonOnlineFAQ {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonOnlineFAQ", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip faq.
        /// </summary>
        internal static string HauptFensterRibbonButtonOnlineFAQTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonOnlineFAQTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip faq.
        /// </summary>
        internal static string HauptFensterRibbonButtonOnlineFAQtooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonOnlineFAQtooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip faq.
        /// </summary>
        internal static string HauptFensterRibbonButtonOnlineFAQTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonOnlineFAQTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Bearbeiten für Ribbon-Button person_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonBearbeiten", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description für tooltip person_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonEditTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip person_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonEditTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip person_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonEditTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Löschen für Ribbon-Button person_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonLoeschen", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip person_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonLoeschenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip person_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonLoeschenTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip person_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonLoeschenTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Neu für Ribbon-Button person_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonNeu", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip person_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonNeuTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip person_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonNeuTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip person_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonPersonNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonPersonNeuTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Programdetails für Button programm_details.
        /// </summary>
        internal static string HauptFensterRibbonButtonProgramDetails {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonProgramDetails", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip program_details.
        /// </summary>
        internal static string HauptFensterRibbonButtonProgramDetailsTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonProgramDetailsTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip program_details.
        /// </summary>
        internal static string HauptFensterRibbonButtonProgramDetailstooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonProgramDetailstooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip program_details.
        /// </summary>
        internal static string HauptFensterRibbonButtonProgramDetailsTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonProgramDetailsTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   All keys für Ribbon-Button rueckgabe_liste_schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeAlleSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeAlleSchluessel", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeAlleSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeAlleSchluesselTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Explanation for tooltip schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeAlleSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeAlleSchluesselTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeAlleSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeAlleSchluesselTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   All cylinders für Ribbon-Button rueckgabe_liste_zylinder.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeAlleZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeAlleZylinder", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip zylinder.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeAlleZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeAlleZylinderTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip zylinder.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeAlleZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeAlleZylinderTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip zylinder.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeAlleZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeAlleZylinderTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip rueckgabe_schluessel_beleg.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeBelegSchluesselDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeBelegSchluesselDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Format for tooltip rueckgabe_schluessel_beleg.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeBelegSchluesselFormat {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeBelegSchluesselFormat", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip rueckgabe_schluessel_beleg.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeBelegSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeBelegSchluesselTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip rueckgabe_schluessel_beleg.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeBelegSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeBelegSchluesselTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip rueckgabe_zylinder_beleg.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeBelegZylinderDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeBelegZylinderDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Format for tooltip rueckgabe_zylinder_beleg.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeBelegZylinderFormat {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeBelegZylinderFormat", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip rueckgabe_zylinder_beleg.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeBelegZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeBelegZylinderTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip rueckgabe_zylinder_beleg.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeBelegZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeBelegZylinderTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Schlüssel für Ribbon-Button rueckgabe_liste_schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeSchluessel", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeSchluesselTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Explanation for tooltip schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeSchluesselTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip schluessel.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeSchluesselTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Zylinder für Ribbon-Button rueckgabe_liste_zylinder.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeZylinder", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip zylinder.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeZylinderTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip zylinder.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeZylinderTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip zylinder.
        /// </summary>
        internal static string HauptFensterRibbonButtonRueckgabeZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonRueckgabeZylinderTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Bearbeiten für Ribbon-Button schliessanlage_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageBearbeiten", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schliessanlage_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageEditTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip schliessanlage_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageEditTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip schliessanlage_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageEditTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Löschen für Ribbon-Button schliessanlage_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageLoeschen", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schliessanlage_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageLoeschenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip schliessanlage_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageLoeschenTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip schliessanlage_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageLoeschenTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Neu für Ribbon-Button schliessanlage_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageNeu", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schliessanlage_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageNeuTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip schliessanlage_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageNeuTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip schliessanlage_new.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessanlageNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessanlageNeuTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Bearbeiten für Ribbon-Button schliessplan_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessPlanBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessPlanBearbeiten", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schliessplan_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessPlanBearbeitenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessPlanBearbeitenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip schliessplan_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchliessPlanBearbeitenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchliessPlanBearbeitenTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Bearbeiten für Ribbon-Button schluessel_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselBearbeiten", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schlössel_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselEditTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip schlössel_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselEditTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip schlössel_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselEditTooltipTitle", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Bearbeiten für Ribbon-Button schluesselgruppe_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselgruppeBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeBearbeiten", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schluesselgruppe_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselgruppeEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeEditTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip schluesselgruppe_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselgruppeEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeEditTooltipFooter", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Title for tooltip schluesselgruppe_edit.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselgruppeEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeEditTooltipTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Löschen für Ribbon-Button] schluesselgruppe_delete.
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselgruppeLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeLoeschen", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Description for tooltip schluesselgruppe_delete
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselgruppeLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeLoeschenTooltipDescription", resourceCulture);
            }
        }
        

        /// <summary>
        ///   Footer for tooltip schluesselgruppe_delete
        /// </summary>
        internal static string HauptFensterRibbonButtonSchluesselgruppeLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeLoeschenTooltipFooter", resourceCulture);
            }
        }
    }
}
