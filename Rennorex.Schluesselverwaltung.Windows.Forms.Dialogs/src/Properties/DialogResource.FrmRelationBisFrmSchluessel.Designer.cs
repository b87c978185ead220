namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties {
    internal partial class DialogResource {
        
        internal static string FrmRelationHelpAssignKeysToKeyBox {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignKeysToKeyBox", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignKeysToMasterKeySystem {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignKeysToMasterKeySystem", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignPersonToObject {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignPersonToObject", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignPropertyToObject {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignPropertyToObject", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignSchliessanlageToObject {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignSchliessanlageToObject", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignSchluesselkastenToObject {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignSchluesselkastenToObject", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignToRealEstate {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignToRealEstate", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignZylinderToDoor {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignZylinderToDoor", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpAssignZylinderToMasterKeySystem {
            get {
                return ResourceManager.GetString("FrmRelationHelpAssignZylinderToMasterKeySystem", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessagAbgangSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessagAbgangSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageAbgangZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageAbgangZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageAnlageObjektZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageAnlageObjektZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageBelegAusgabeSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageBelegAusgabeSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageBelegAusgabeZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageBelegAusgabeZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageBelegRueckgabeSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageBelegRueckgabeSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageBelegRueckgabeZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageBelegRueckgabeZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageDeleteFiles {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageDeleteFiles", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageEditKeyPlan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageEditKeyPlan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageFilesExport {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageFilesExport", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageFreigabeSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageFreigabeSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertCylinderLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertCylinderLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertDoorLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertDoorLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertFloorplanLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertFloorplanLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertKeyBoxLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertKeyBoxLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertKeyGroupLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertKeyGroupLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertKeyLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertKeyLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertMasterKeyLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertMasterKeyLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertObjectLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertObjectLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertPropertiesLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertPropertiesLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageInsertRealEstateLageplan {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageInsertRealEstateLageplan", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageKeyReturn {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageKeyReturn", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageLageplanAnzeigen {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageLageplanAnzeigen", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageLiegenschaftZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageLiegenschaftZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageListeSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageListeSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageListeZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageListeZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageObjektSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageObjektSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessagePersonObjektZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessagePersonObjektZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageRueckgabeAlleZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageRueckgabeAlleZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageRueckgabedatumSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageRueckgabedatumSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageRueckgabedatumZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageRueckgabedatumZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageRueckgabeSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageRueckgabeSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageRueckgabeZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageRueckgabeZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchliessanlageObjektZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchliessanlageObjektZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselkastenObjektZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselkastenObjektZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselLeihe {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselLeihe", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselLeihePerson {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselLeihePerson", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselLiegenschaft {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselLiegenschaft", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselObjektZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselObjektZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselRueckgabeAlle {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselRueckgabeAlle", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselSchliessanlage {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselSchliessanlage", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselSchliessanlageZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselSchliessanlageZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselSchluesselkasten {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselSchluesselkasten", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselSchluesselkastenHaken {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselSchluesselkastenHaken", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselSchluesselkastenZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselSchluesselkastenZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselsperren {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselsperren", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselUmbuchungAn {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselUmbuchungAn", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselUmbuchungVon {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselUmbuchungVon", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSchluesselZylinderZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSchluesselZylinderZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageStandard {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageStandard", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageSucheBeleg {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageSucheBeleg", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageTuer {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageTuer", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageTuerenObjektZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageTuerenObjektZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageTuerZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageTuerZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageUmbuchungSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageUmbuchungSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageUmbuchungZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageUmbuchungZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZugangSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZugangSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZugangZylinder {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZugangZylinder", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderAnlage {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderAnlage", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderFreigeben {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderFreigeben", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderLeihe {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderLeihe", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderLeihePerson {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderLeihePerson", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderLiegenschaft {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderLiegenschaft", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderObjekt {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderObjekt", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderSchliessanlage {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderSchliessanlage", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderSchliessanlageZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderSchliessanlageZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderSchluessel {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderSchluessel", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderSperren {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderSperren", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderTuerZuordnung {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderTuerZuordnung", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderUmbuchungAn {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderUmbuchungAn", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpMessageZylinderUmbuchungVon {
            get {
                return ResourceManager.GetString("FrmRelationHelpMessageZylinderUmbuchungVon", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpSchluesselAnlage {
            get {
                return ResourceManager.GetString("FrmRelationHelpSchluesselAnlage", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpWelcheZylinderSchliesstSchluesselX {
            get {
                return ResourceManager.GetString("FrmRelationHelpWelcheZylinderSchliesstSchluesselX", resourceCulture);
            }
        }
        
        internal static string FrmRelationHelpWerHatSChluesselX {
            get {
                return ResourceManager.GetString("FrmRelationHelpWerHatSChluesselX", resourceCulture);
            }
        }
        
        internal static string FrmRelationKastenDefinieren {
            get {
                return ResourceManager.GetString("FrmRelationKastenDefinieren", resourceCulture);
            }
        }
        
        internal static string frmRelationLblAnzahl {
            get {
                return ResourceManager.GetString("frmRelationLblAnzahl", resourceCulture);
            }
        }
        
        internal static string frmRelationlblFilterbox {
            get {
                return ResourceManager.GetString("frmRelationlblFilterbox", resourceCulture);
            }
        }
        
        internal static string frmRelationtbAnzahlTooltipText {
            get {
                return ResourceManager.GetString("frmRelationtbAnzahlTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationtbAnzahlTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationtbAnzahlTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationTbSucheTooltipText {
            get {
                return ResourceManager.GetString("frmRelationTbSucheTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRelationTbSucheTooltipTitle {
            get {
                return ResourceManager.GetString("frmRelationTbSucheTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRelationWaitMessage {
            get {
                return ResourceManager.GetString("frmRelationWaitMessage", resourceCulture);
            }
        }
        
        internal static string FrmRelationWerHatZylinderX {
            get {
                return ResourceManager.GetString("FrmRelationWerHatZylinderX", resourceCulture);
            }
        }
        
        internal static string frmRelationWindowTitle {
            get {
                return ResourceManager.GetString("frmRelationWindowTitle", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeBtnCancel {
            get {
                return ResourceManager.GetString("frmRueckgabeBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmRueckgabeBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmRueckgabeBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeBtnOk {
            get {
                return ResourceManager.GetString("frmRueckgabeBtnOk", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmRueckgabeBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmRueckgabeBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeDuRueckgabeTooltipText {
            get {
                return ResourceManager.GetString("frmRueckgabeDuRueckgabeTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeDuRueckgabeTooltipTitle {
            get {
                return ResourceManager.GetString("frmRueckgabeDuRueckgabeTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRueckgabelblBemerkungen {
            get {
                return ResourceManager.GetString("frmRueckgabelblBemerkungen", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeLblRueckgabe {
            get {
                return ResourceManager.GetString("frmRueckgabeLblRueckgabe", resourceCulture);
            }
        }
        
        internal static string frmRueckgabelblVerfuegbar {
            get {
                return ResourceManager.GetString("frmRueckgabelblVerfuegbar", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeTbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmRueckgabeTbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeTbBemerkungTooltipTitle {
            get {
                return ResourceManager.GetString("frmRueckgabeTbBemerkungTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRueckgabetbVerfuegbarTooltipText {
            get {
                return ResourceManager.GetString("frmRueckgabetbVerfuegbarTooltipText", resourceCulture);
            }
        }
        
        internal static string frmRueckgabetbVerfuegbarTooltipTitle {
            get {
                return ResourceManager.GetString("frmRueckgabetbVerfuegbarTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmRueckgabeTitle {
            get {
                return ResourceManager.GetString("frmRueckgabeTitle", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageAdresseTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchliessanlageAdresseTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageBtnCancel {
            get {
                return ResourceManager.GetString("frmSchliessanlageBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlageBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchliessanlageBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageBtnOk {
            get {
                return ResourceManager.GetString("frmSchliessanlageBtnOk", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageBtnOkTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlageBtnOkTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageBtnOkTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchliessanlageBtnOkTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageDatenTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchliessanlageDatenTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageHerstellerTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchliessanlageHerstellerTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblAdresse1 {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblAdresse1", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblAdresse2 {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblAdresse2", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageLblAnlagenNummer {
            get {
                return ResourceManager.GetString("frmSchliessanlageLblAnlagenNummer", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageLblBemerkung {
            get {
                return ResourceManager.GetString("frmSchliessanlageLblBemerkung", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageLblBezeichnung {
            get {
                return ResourceManager.GetString("frmSchliessanlageLblBezeichnung", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageLblKundennummer {
            get {
                return ResourceManager.GetString("frmSchliessanlageLblKundennummer", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblLand {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblLand", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblName1 {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblName1", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblName2 {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblName2", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblOrt {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblOrt", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblPostleitzahl {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblPostleitzahl", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblStandortAdresse1 {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblStandortAdresse1", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblStandortAdresse2 {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblStandortAdresse2", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblStandortLand {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblStandortLand", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblStandortName1 {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblStandortName1", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblStandortName2 {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblStandortName2", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblStandortOrt {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblStandortOrt", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagelblStandortPostleitzahl {
            get {
                return ResourceManager.GetString("frmSchliessanlagelblStandortPostleitzahl", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageTabItemDaten {
            get {
                return ResourceManager.GetString("frmSchliessanlageTabItemDaten", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetabItemHersteller {
            get {
                return ResourceManager.GetString("frmSchliessanlagetabItemHersteller", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetabItemStandort {
            get {
                return ResourceManager.GetString("frmSchliessanlagetabItemStandort", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbAdresseAdresse1TooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbAdresseAdresse1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbAdresseAdresse2TooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbAdresseAdresse2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbAdresseLandTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbAdresseLandTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbAdresseName1TooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbAdresseName1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbAdresseName2TooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbAdresseName2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbAdresseOrtTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbAdresseOrtTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbAdressePostleitzahlTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbAdressePostleitzahlTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbAnlagenNummerTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbAnlagenNummerTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbBemerkungTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbBemerkungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbBezeichnungTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbBezeichnungTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbKundennummerTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbKundennummerTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbStandortAdresseAdresse1TooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbStandortAdresseAdresse1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbStandortAdresseAdresse2TooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbStandortAdresseAdresse2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbStandortAdresseLandTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbStandortAdresseLandTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbStandortAdresseName1TooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbStandortAdresseName1TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbStandortAdresseName2TooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbStandortAdresseName2TooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbStandortAdresseOrtTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbStandortAdresseOrtTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlagetbStandortAdressePostleitzahlTooltipText {
            get {
                return ResourceManager.GetString("frmSchliessanlagetbStandortAdressePostleitzahlTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchliessanlageWindowTitle {
            get {
                return ResourceManager.GetString("frmSchliessanlageWindowTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselBtnCancel {
            get {
                return ResourceManager.GetString("frmSchluesselBtnCancel", resourceCulture);
            }
        }
        
        internal static string frmSchluesselBtnCancelTooltipText {
            get {
                return ResourceManager.GetString("frmSchluesselBtnCancelTooltipText", resourceCulture);
            }
        }
        
        internal static string frmSchluesselBtnCancelTooltipTitle {
            get {
                return ResourceManager.GetString("frmSchluesselBtnCancelTooltipTitle", resourceCulture);
            }
        }
        
        internal static string frmSchluesselBtnOk {
            get {
                return ResourceManager.GetString("frmSchluesselBtnOk", resourceCulture);
            }
        }
    }
}
