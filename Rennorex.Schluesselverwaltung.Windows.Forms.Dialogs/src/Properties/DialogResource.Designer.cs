namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties
{
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    internal partial class DialogResource
    {
        internal static string FrmLageplanZeichnungInsertSchliessanlage {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchliessanlage", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchliessanlageTooltipDescription {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchliessanlageTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchliessanlageTooltipFooter {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchliessanlageTooltipFooter", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchliessanlageTooltipTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchliessanlageTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluessel {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselgruppe {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselgruppe", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselgruppeTooltipDescription {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselgruppeTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselgruppeTooltipFooter {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselgruppeTooltipFooter", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselgruppeTooltipTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselgruppeTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselkasten {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselkastenTooltipDescription {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselkastenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselkastenTooltipFooter {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselkastenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselkastenTooltipTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselkastenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselTooltipDescription {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselTooltipFooter {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselTooltipFooter", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertSchluesselTooltipTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertSchluesselTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertTuer {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertTuer", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertTuerTooltipDescription {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertTuerTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertTuerTooltipFooter {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertTuerTooltipFooter", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertTuerTooltipTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertTuerTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertZylinder {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertZylinder", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertZylinderTooltipDescription {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertZylinderTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertZylinderTooltipFooter {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertZylinderTooltipFooter", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungInsertZylinderTooltipTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungInsertZylinderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungOeffnen {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungOeffnen", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungOeffnenTooltipDescription {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungOeffnenTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungOeffnenTooltipFooter {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungOeffnenTooltipFooter", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungOeffnenTooltipTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungOeffnenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungSpeichern {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungSpeichern", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungSpeichernTooltipDescription {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungSpeichernTooltipDescription", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungSpeichernTooltipFooter {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungSpeichernTooltipFooter", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungSpeichernTooltipTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungSpeichernTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmLageplanZeichnungWindowTitle {
            get {
                return ResourceManager.GetString("FrmLageplanZeichnungWindowTitle", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftAdresseTooltipTitle {
            get {
                return ResourceManager.GetString("frmLiegenschaftAdresseTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftBtnCancel {
            get {
                return ResourceManager.GetString("frmLiegenschaftBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschaftBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmLiegenschaftBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftBtnOk {
            get {
                return ResourceManager.GetString("frmLiegenschaftBtnOk", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschaftBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmLiegenschaftBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftDatenTooltipTitle {
            get {
                return ResourceManager.GetString("frmLiegenschaftDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftlblAdresse1 {
            get {
                return ResourceManager.GetString("frmLiegenschaftlblAdresse1", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftlblAdresse2 {
            get {
                return ResourceManager.GetString("frmLiegenschaftlblAdresse2", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftLblBemerkung {
            get {
                return ResourceManager.GetString("frmLiegenschaftLblBemerkung", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftLblBezeichnung {
            get {
                return ResourceManager.GetString("frmLiegenschaftLblBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftLblKurzBezeichnung {
            get {
                return ResourceManager.GetString("frmLiegenschaftLblKurzBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftlblLand {
            get {
                return ResourceManager.GetString("frmLiegenschaftlblLand", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftlblName1 {
            get {
                return ResourceManager.GetString("frmLiegenschaftlblName1", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftlblName2 {
            get {
                return ResourceManager.GetString("frmLiegenschaftlblName2", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftlblOrt {
            get {
                return ResourceManager.GetString("frmLiegenschaftlblOrt", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftlblPostleitzahl {
            get {
                return ResourceManager.GetString("frmLiegenschaftlblPostleitzahl", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttabItemAdresse {
            get {
                return ResourceManager.GetString("frmLiegenschafttabItemAdresse", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftTabItemDaten {
            get {
                return ResourceManager.GetString("frmLiegenschaftTabItemDaten", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbAdresseAdresse1TooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbAdresseAdresse1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbAdresseAdresse2TooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbAdresseAdresse2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbAdresseLandTooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbAdresseLandTooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbAdresseName1TooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbAdresseName1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbAdresseName2TooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbAdresseName2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbAdresseOrtTooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbAdresseOrtTooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbAdressePostleitzahlTooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbAdressePostleitzahlTooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbBezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbBezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschafttbKurzbezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmLiegenschafttbKurzbezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmLiegenschaftWindowTitle {
            get {
                return ResourceManager.GetString("frmLiegenschaftWindowTitle", resourceCulture);
            }
        }
        
        internal static string FrmModifyDatenbtnBuchung {
            get {
                return ResourceManager.GetString("FrmModifyDatenbtnBuchung", resourceCulture);
            }
        }
        
        internal static string FrmModifyDatenbtnBuchungTooltipText {
            get {
                return ResourceManager.GetString("FrmModifyDatenbtnBuchungTooltipText", resourceCulture);
            }
        }
        
        internal static string FrmModifyDatenbtnBuchungTooltipTitle {
            get {
                return ResourceManager.GetString("FrmModifyDatenbtnBuchungTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmModifyDatenWindowTitle {
            get {
                return ResourceManager.GetString("FrmModifyDatenWindowTitle", resourceCulture);
            }
        }
        
        internal static string frmObjektAdresseTooltipTitle {
            get {
                return ResourceManager.GetString("frmObjektAdresseTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmObjektBtnCancel {
            get {
                return ResourceManager.GetString("frmObjektBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmObjektBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmObjektBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjektBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmObjektBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmObjektBtnOk {
            get {
                return ResourceManager.GetString("frmObjektBtnOk", resourceCulture);
            }
        }
        
        internal static string frmObjektBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmObjektBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjektBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmObjektBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmObjektDatenTooltipTitle {
            get {
                return ResourceManager.GetString("frmObjektDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmObjektlblAdresse1 {
            get {
                return ResourceManager.GetString("frmObjektlblAdresse1", resourceCulture);
            }
        }
        
        internal static string frmObjektlblAdresse2 {
            get {
                return ResourceManager.GetString("frmObjektlblAdresse2", resourceCulture);
            }
        }
        
        internal static string frmObjektLblBemerkung {
            get {
                return ResourceManager.GetString("frmObjektLblBemerkung", resourceCulture);
            }
        }
        
        internal static string frmObjektLblBezeichnung {
            get {
                return ResourceManager.GetString("frmObjektLblBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmObjektLblKurzBezeichnung {
            get {
                return ResourceManager.GetString("frmObjektLblKurzBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmObjektlblLand {
            get {
                return ResourceManager.GetString("frmObjektlblLand", resourceCulture);
            }
        }
        
        internal static string frmObjektlblName1 {
            get {
                return ResourceManager.GetString("frmObjektlblName1", resourceCulture);
            }
        }
        
        internal static string frmObjektlblName2 {
            get {
                return ResourceManager.GetString("frmObjektlblName2", resourceCulture);
            }
        }
        
        internal static string frmObjektlblOrt {
            get {
                return ResourceManager.GetString("frmObjektlblOrt", resourceCulture);
            }
        }
        
        internal static string frmObjektlblPostleitzahl {
            get {
                return ResourceManager.GetString("frmObjektlblPostleitzahl", resourceCulture);
            }
        }
        
        internal static string frmObjektLblTyp {
            get {
                return ResourceManager.GetString("frmObjektLblTyp", resourceCulture);
            }
        }
        
        internal static string frmObjekttabItemAdresse {
            get {
                return ResourceManager.GetString("frmObjekttabItemAdresse", resourceCulture);
            }
        }
        
        internal static string frmObjektTabItemDaten {
            get {
                return ResourceManager.GetString("frmObjektTabItemDaten", resourceCulture);
            }
        }
        
        internal static string frmObjekttbAdresseAdresse1TooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbAdresseAdresse1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbAdresseAdresse2TooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbAdresseAdresse2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbAdresseLandTooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbAdresseLandTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbAdresseName1TooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbAdresseName1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbAdresseName2TooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbAdresseName2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbAdresseOrtTooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbAdresseOrtTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbAdressePostleitzahlTooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbAdressePostleitzahlTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbBezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbBezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbKurzbezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbKurzbezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjekttbTypTooltipText {
            get {
                return ResourceManager.GetString("frmObjekttbTypTooltipText", resourceCulture);
            }
        }
        
        internal static string frmObjektWindowTitle {
            get {
                return ResourceManager.GetString("frmObjektWindowTitle", resourceCulture);
            }
        }
        
        internal static string frmPersonAdresseTooltipTitle {
            get {
                return ResourceManager.GetString("frmPersonAdresseTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmPersonBtnCancel {
            get {
                return ResourceManager.GetString("frmPersonBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmPersonBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmPersonBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersonBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmPersonBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmPersonBtnOk {
            get {
                return ResourceManager.GetString("frmPersonBtnOk", resourceCulture);
            }
        }
        
        internal static string frmPersonBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmPersonBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersonBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmPersonBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmPersoncbInaktiv {
            get {
                return ResourceManager.GetString("frmPersoncbInaktiv", resourceCulture);
            }
        }
        
        internal static string frmPersoncbInaktivTooltipText {
            get {
                return ResourceManager.GetString("frmPersoncbInaktivTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersonDatenTooltipTitle {
            get {
                return ResourceManager.GetString("frmPersonDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmPersondcInaktivTooltipText {
            get {
                return ResourceManager.GetString("frmPersondcInaktivTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersonFrmTitle {
            get {
                return ResourceManager.GetString("frmPersonFrmTitle", resourceCulture);
            }
        }
        
        internal static string frmPersonlblAdresse2 {
            get {
                return ResourceManager.GetString("frmPersonlblAdresse2", resourceCulture);
            }
        }
        
        internal static string frmPersonlblAdresseAdresse1 {
            get {
                return ResourceManager.GetString("frmPersonlblAdresseAdresse1", resourceCulture);
            }
        }
        
        internal static string frmPersonlblAdresseLand {
            get {
                return ResourceManager.GetString("frmPersonlblAdresseLand", resourceCulture);
            }
        }
        
        internal static string frmPersonlblAdresseName2 {
            get {
                return ResourceManager.GetString("frmPersonlblAdresseName2", resourceCulture);
            }
        }
        
        internal static string frmPersonlblAdresseOrt {
            get {
                return ResourceManager.GetString("frmPersonlblAdresseOrt", resourceCulture);
            }
        }
        
        internal static string frmPersonlblAdressePostleitzahl {
            get {
                return ResourceManager.GetString("frmPersonlblAdressePostleitzahl", resourceCulture);
            }
        }
        
        internal static string frmPersonLblAnrede {
            get {
                return ResourceManager.GetString("frmPersonLblAnrede", resourceCulture);
            }
        }
        
        internal static string frmPersonLblBemerkung {
            get {
                return ResourceManager.GetString("frmPersonLblBemerkung", resourceCulture);
            }
        }
        
        internal static string frmPersonLblEmail {
            get {
                return ResourceManager.GetString("frmPersonLblEmail", resourceCulture);
            }
        }
        
        internal static string frmPersonLblHandy {
            get {
                return ResourceManager.GetString("frmPersonLblHandy", resourceCulture);
            }
        }
        
        internal static string frmPersonLblKurzAbteilung {
            get {
                return ResourceManager.GetString("frmPersonLblKurzAbteilung", resourceCulture);
            }
        }
        
        internal static string frmPersonLblName {
            get {
                return ResourceManager.GetString("frmPersonLblName", resourceCulture);
            }
        }
        
        internal static string frmPersonLblPersonalnummer {
            get {
                return ResourceManager.GetString("frmPersonLblPersonalnummer", resourceCulture);
            }
        }
        
        internal static string frmPersonlblSeit {
            get {
                return ResourceManager.GetString("frmPersonlblSeit", resourceCulture);
            }
        }
        
        internal static string frmPersonLblTelefon {
            get {
                return ResourceManager.GetString("frmPersonLblTelefon", resourceCulture);
            }
        }
        
        internal static string frmPersontabItemAdresse {
            get {
                return ResourceManager.GetString("frmPersontabItemAdresse", resourceCulture);
            }
        }
        
        internal static string frmPersonTabItemDaten {
            get {
                return ResourceManager.GetString("frmPersonTabItemDaten", resourceCulture);
            }
        }
        
        internal static string frmPersontbAbteilungTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbAbteilungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbAdresse2TooltipText {
            get {
                return ResourceManager.GetString("frmPersontbAdresse2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbAdresseAdresseAdresse1TooltipText {
            get {
                return ResourceManager.GetString("frmPersontbAdresseAdresseAdresse1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbAdresseAdresseName2TooltipText {
            get {
                return ResourceManager.GetString("frmPersontbAdresseAdresseName2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbAnredeTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbAnredeTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbEmailTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbEmailTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbHandyTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbHandyTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbLandTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbLandTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbNameTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbNameTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbOrtTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbOrtTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbPersonalnummerTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbPersonalnummerTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbPostleitzahlTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbPostleitzahlTooltipText", resourceCulture);
            }
        }
        
        internal static string frmPersontbTelefonTooltipText {
            get {
                return ResourceManager.GetString("frmPersontbTelefonTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationbtnAscending {
            get {
                return ResourceManager.GetString("frmRelationbtnAscending", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnAscendingTooltipText {
            get {
                return ResourceManager.GetString("frmRelationBtnAscendingTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnAscendingTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationBtnAscendingTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnCancel {
            get {
                return ResourceManager.GetString("frmRelationBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmRelationBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationbtnDescending {
            get {
                return ResourceManager.GetString("frmRelationbtnDescending", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnDescendingTooltipText {
            get {
                return ResourceManager.GetString("frmRelationBtnDescendingTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnDescendingTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationBtnDescendingTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnImport {
            get {
                return ResourceManager.GetString("frmRelationBtnImport", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnImportTooltipText {
            get {
                return ResourceManager.GetString("frmRelationBtnImportTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnImportTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationBtnImportTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnOk {
            get {
                return ResourceManager.GetString("frmRelationBtnOk", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmRelationBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationbtnRefresh {
            get {
                return ResourceManager.GetString("frmRelationbtnRefresh", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnRefreshTooltipText {
            get {
                return ResourceManager.GetString("frmRelationBtnRefreshTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnRefreshTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationBtnRefreshTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnSearchClear {
            get {
                return ResourceManager.GetString("frmRelationBtnSearchClear", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnSearchNext {
            get {
                return ResourceManager.GetString("frmRelationBtnSearchNext", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnSearchStart {
            get {
                return ResourceManager.GetString("frmRelationBtnSearchStart", resourceCulture);
            }
        }
        
        internal static string frmRelationbtnSelect {
            get {
                return ResourceManager.GetString("frmRelationbtnSelect", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnSelectTooltipText {
            get {
                return ResourceManager.GetString("frmRelationBtnSelectTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnSelectTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationBtnSelectTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationbtnUnselect {
            get {
                return ResourceManager.GetString("frmRelationbtnUnselect", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnUnselectTooltipText {
            get {
                return ResourceManager.GetString("frmRelationBtnUnselectTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationBtnUnselectTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationBtnUnselectTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationContextBarCode {
            get {
                return ResourceManager.GetString("frmRelationContextBarCode", resourceCulture);
            }
        }
        
        internal static string frmRelationExpanderEinstellungen {
            get {
                return ResourceManager.GetString("frmRelationExpanderEinstellungen", resourceCulture);
            }
        }
        
        internal static string frmRelationExpanderTooltipText {
            get {
                return ResourceManager.GetString("frmRelationExpanderTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationExpanderTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationExpanderTooltipTitle", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignDoorsToObject {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignDoorsToObject", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignKeysToCylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignKeysToCylinder", resourceCulture);
            }
        }
    }
}
