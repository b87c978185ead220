namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties {
    internal partial class DialogResource {
        
        internal static string HauptFensterRibbonButtonSchluesselgruppeLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeLoeschenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselgruppeNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeNeu", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselgruppeNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeNeuTooltipDescription", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselgruppeNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeNeuTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselgruppeNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselgruppeNeuTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenBearbeiten", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselkastenEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenEditTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenEditTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenEditTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenLoeschen", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselkastenLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenLoeschenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenLoeschenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenLoeschenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenNeu", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselkastenNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenNeuTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenNeuTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenNeuTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenZuordnen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenZuordnen", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenZuordnenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenZuordnenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenZuordnenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenZuordnenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselkastenZuordnenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselkastenZuordnenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselLoeschen", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselLoeschenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselLoeschenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselLoeschenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselNeu", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselNeuTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselNeuTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselNeuTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselRueckgabedatum {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselRueckgabedatum", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselRueckgabedatumTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselRueckgabedatumTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselRueckgabedatumTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselRueckgabedatumTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselRueckgabedatumTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselRueckgabedatumTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSchliessanlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSchliessanlage", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselZuordnungSchliessanlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSchliessanlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSchliessanlageTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSchliessanlageTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSchliessanlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSchliessanlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSchluesselkasten", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselZuordnungSchluesselkastenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSchluesselkastenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSchluesselkastenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSchluesselkastenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSchluesselkastenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSchluesselkastenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSplit {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSplit", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselZuordnungSplitTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSplitTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSplitTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSplitTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungSplitTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungSplitTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungZylinder", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSchluesselZuordnungZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungZylinderTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSchluesselZuordnungZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSchluesselZuordnungZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSperrungSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSperrungSchluessel", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSperrungSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSperrungSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSperrungSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSperrungSchluesselTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSperrungSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSperrungSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSperrungZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSperrungZylinder", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonSperrungZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSperrungZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSperrungZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSperrungZylinderTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonSperrungZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonSperrungZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeDatensaetze {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeDatensaetze", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonStatistikSummeDatensaetzeTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeDatensaetzeTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeDatensaetzeTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeDatensaetzeTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeDatensaetzeTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeDatensaetzeTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeSchluessel", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonStatistikSummeSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeSchluesselTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeZylinder", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonStatistikSummeZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeZylinderTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonStatistikSummeZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonStatistikSummeZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerBearbeiten", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonTuerEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerEditTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerEditTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerEditTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerLoeschen", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonTuerLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerLoeschenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerLoeschenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerLoeschenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerNeu", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonTuerNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerNeuTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerNeuTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonTuerNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonTuerNeuTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonUmbuchungAlleSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUmbuchungAlleSchluessel", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonUmbuchungAlleSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUmbuchungAlleSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonUmbuchungAlleSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUmbuchungAlleSchluesselTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonUmbuchungAlleSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUmbuchungAlleSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonUmbuchungAlleZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUmbuchungAlleZylinder", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonUmbuchungAlleZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUmbuchungAlleZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonUmbuchungAlleZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUmbuchungAlleZylinderTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonUmbuchungAlleZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUmbuchungAlleZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonUsTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUsTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonUsTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonUsTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonWerHatSchluesselX {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonWerHatSchluesselX", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZugangSchluessel {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZugangSchluessel", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZugangSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZugangSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZugangSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZugangSchluesselTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZugangSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZugangSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZugangZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZugangZylinder", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZugangZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZugangZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderBearbeiten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderBearbeiten", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZylinderEditTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderEditTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderEditTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderEditTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderEditTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderEditTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderLoeschen {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderLoeschen", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZylinderLoeschenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderLoeschenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderLoeschenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderLoeschenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderLoeschenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderLoeschenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderNeu {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderNeu", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZylinderNeuTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderNeuTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderNeuTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderNeuTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderNeuTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderNeuTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderRueckgabedatum {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderRueckgabedatum", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZylinderRueckgabedatumTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderRueckgabedatumTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderRueckgabedatumTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderRueckgabedatumTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderRueckgabedatumTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderRueckgabedatumTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderSchluesselZylinder {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderSchluesselZylinder", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSchliessanlage {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSchliessanlage", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZylinderZuordnungSchliessanlageTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSchliessanlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSchliessanlageTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSchliessanlageTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSchliessanlageTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSchliessanlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSchluesselkasten {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSchluesselkasten", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZylinderZuordnungSchluesselkastenTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSchluesselkastenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSchluesselkastenTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSchluesselkastenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSchluesselkastenTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSchluesselkastenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSplit {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSplit", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZylinderZuordnungSplitTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSplitTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSplitTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSplitTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungSplitTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungSplitTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungTuer {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungTuer", resourceCulture);
            }
        }

        internal static string HauptFensterRibbonButtonZylinderZuordnungTuerTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungTuerTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungTuerTooltipFooter {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungTuerTooltipFooter", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtonZylinderZuordnungTuerTooltipTitle {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtonZylinderZuordnungTuerTooltipTitle", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtoRueckgabeBelegSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtoRueckgabeBelegSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonButtoRueckgabeBelegZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("HauptFensterRibbonButtoRueckgabeBelegZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string HauptFensterRibbonGroupAbgang {
            get {
                return ResourceManager.GetString("HauptFensterRibbonGroupAbgang", resourceCulture);
            }
        }
    }
}
