/*
 * Builds four lists of report entries a user may choose from: key reports, cylinder reports, other
 * reports and the locking plan. Each list method starts with a new empty collection and checks the
 * current user's rights one entry at a time through DatenbankKeyUser.UserHasRight. Only when a
 * right is granted does it add a KeyGalleryListItem, whose title, tooltip and tooltip description
 * are looked up by text key through the one Laden instance held by the object. Some entries also
 * need KeyMainVorgaben.HasObjektFeatures to be true. Entries keep the order in which they are
 * added, and a user holding none of the checked rights gets an empty list.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Wird für die Erzeugung des Reporting der Schlüsselverwaltung verwendet.
    /// </summary>
    public class DatenbankKeyReports
    {
        #region globale Klassenvariablen

        /// <summary>
        /// Text source used by every list method for titles, tooltips and descriptions; it is
        /// created once in the constructor and shared by all calls on the same instance.
        /// </summary>
        private Laden myTexte;

        #endregion

        #region Initialisierung

        /// <summary>
        /// Only prepares the text loader and reads no rights, so each list method checks the user's
        /// rights again at the moment it is called and a change in rights shows up on the next
        /// call.
        /// </summary>
        public DatenbankKeyReports()
        {
            myTexte = new Texte.Laden();
        }

        #endregion

        #region öffentliche Methoden

        /// <summary>
        /// Returns the key-report entries the current user may see: seven entries that depend on a
        /// right alone, followed by four more that also need object features.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> SchluesselListenWerte()
        {
            // A new collection is built on every call, so a caller may change or bind the result
            // without affecting later calls.
            ObservableCollection<KeyGalleryListItem> returnValue = new ObservableCollection<KeyGalleryListItem>();

            // Each block follows one pattern: check one right string and, only if it is granted,
            // add an item built from a text stem plus the suffixes TOOLTIP and TOOLTIPDESCRIPTION.
            // For example, a user holding only the first and third rights gets two items, the
            // first and third titles, in that order.
            if (DatenbankKeyUser.UserHasRight("{b0c6c63e-0a8e-4473-8bfe-4dcd90335a9e}"))
            {
                // The item's second argument is a different string from the right checked just
                // above; the two are kept apart in these first entries.
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLESCHLUESSEL"), "{14F36BAC-0BED-4473-B391-246CFA88A873}", myTexte.LokalisierterText("REPTITLEALLESCHLUESSELTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLESCHLUESSELTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{9906fd7e-ac40-40f7-b7c7-6b98991260ea}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEBESTANDSCHLUESSEL"), "{C6444E61-D6DB-4055-98F0-447867038FDE}", myTexte.LokalisierterText("REPTITLEBESTANDSCHLUESSELTOOLTIP"), myTexte.LokalisierterText("REPTITLEBESTANDSCHLUESSELTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{9d0c1ad9-b923-44b8-b991-7ee040ef705d}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEWERHATSCHLUESSEL"), "{924B5327-A2C1-4A41-B58C-D383BFA85856}", myTexte.LokalisierterText("REPTITLEWERHATSCHLUESSELTOOLTIP"), myTexte.LokalisierterText("REPTITLEWERHATSCHLUESSELTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{fa0cfeec-08d7-49c1-a663-49dac04118ed}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLEENTLSCHLUESSEL"), "{1206A282-8764-4F18-90E0-B823B6B37909}", myTexte.LokalisierterText("REPTITLEALLEENTLSCHLUESSELTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLEENTLSCHLUESSELTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{c3a07e0f-2e9b-47cf-b89d-c9ab432e6152}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEWELCHESCHLUESSEL"), "{E484BCB5-E3C3-4004-A5C1-4ED01200157A}", myTexte.LokalisierterText("REPTITLEALLEENTLSCHLUESSELTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLEENTLSCHLUESSELTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{3706B617-25E6-4E1F-9BC0-E84E5DCD6702}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESCHLUESSELANLAGE"), "{76BC459D-F1F6-4029-9BEC-AE8A7573E4AB}", myTexte.LokalisierterText("REPTITLESCHLUESSELANLAGETOOLTIP"), myTexte.LokalisierterText("REPTITLESCHLUESSELANLAGETOOLTIPDESCRIPTION"), 0));
            }

            // Here the same string is both checked as a right and passed into the item, unlike the
            // entries above.
            if (DatenbankKeyUser.UserHasRight("{1CB53757-E654-4245-B6D9-F34A62470A5B}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESCHLUESSELSKASTEN"), "{1CB53757-E654-4245-B6D9-F34A62470A5B}", myTexte.LokalisierterText("REPTITLESCHLUESSELSKASTENTOOLTIP"), myTexte.LokalisierterText("REPTITLESCHLUESSELSKASTENTOOLTIPDESCRIPTION"), 0));
            }

            // When object features are off, the four entries below are left out whatever rights
            // the user holds; when they are on, each entry still needs its own right.
            if (KeyMainVorgaben.HasObjektFeatures)
            {
                if (DatenbankKeyUser.UserHasRight("{4D596FF6-A8DF-442C-A927-35548E98496F}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESCHLUESSELANLAGEN"), "{4D596FF6-A8DF-442C-A927-35548E98496F}", myTexte.LokalisierterText("REPTITLESCHLUESSELANLAGENTOOLTIP"), myTexte.LokalisierterText("REPTITLESCHLUESSELANLAGENTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{41F01DF5-E038-4B32-A8CA-B63662B2930E}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESCHLUESSELLIEGENSCHAFT"), "{41F01DF5-E038-4B32-A8CA-B63662B2930E}", myTexte.LokalisierterText("REPTITLESCHLUESSELLIEGENSCHAFTTOOLTIP"), myTexte.LokalisierterText("REPTITLESCHLUESSELLIEGENSCHAFTTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{B7C467D7-9BC1-46BC-A152-FF024EBF1C18}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESCHLUESSELOBJEKT"), "{B7C467D7-9BC1-46BC-A152-FF024EBF1C18}", myTexte.LokalisierterText("REPTITLESCHLUESSELOBJEKTTOOLTIP"), myTexte.LokalisierterText("REPTITLESCHLUESSELOBJEKTTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{44CC83F2-BC8E-4E85-9DC3-3BD2ADD1A337}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESCHLUESSELTUER"), "{44CC83F2-BC8E-4E85-9DC3-3BD2ADD1A337}", myTexte.LokalisierterText("REPTITLESCHLUESSELTUERTOOLTIP"), myTexte.LokalisierterText("REPTITLESCHLUESSELTUERTOOLTIPDESCRIPTION"), 0));
                }
            }

            // The collection is empty when no checked right is granted, so callers must handle a
            // list with no entries.
            return returnValue;
        }

        /// <summary>
        /// Returns the cylinder-report entries in the same way as the key list: six entries that
        /// depend on a right alone, then four more that also need object features.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> ZylinderListenWerte()
        {
            ObservableCollection<KeyGalleryListItem> returnValue = new ObservableCollection<KeyGalleryListItem>();

            // As in the key list, each entry is added only when its right is granted, and the
            // order of the blocks is the order of the list.
            if (DatenbankKeyUser.UserHasRight("{94eb4f30-ae60-4d45-a12b-540ed205bc1e}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLEZYLINDER"), "{951115CD-2DF4-43E8-86B0-79E4781D6243}", myTexte.LokalisierterText("REPTITLEALLEZYLINDERTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLEZYLINDERTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{c7cfc4e7-46e9-4fb9-9b4c-2b400bd10dd6}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEBESTANDZYLINDER"), "{B131FF18-9C61-4E86-A777-A5A25B082551}", myTexte.LokalisierterText("REPTITLEBESTANDZYLINDERTOOLTIP"), myTexte.LokalisierterText("REPTITLEBESTANDZYLINDERTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{c453a7c8-02e6-4d07-8245-1be1856691be}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEWERHATZYLINDERX"), "{9EDCC5A3-E7A2-4D5B-B89C-94D099F4A329}", myTexte.LokalisierterText("REPTITLEWERHATZYLINDERXTOOLTIP"), myTexte.LokalisierterText("REPTITLEWERHATZYLINDERXTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{423b8877-4e5d-4398-8af2-b600db0bef59}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLESENTLZYLINDER"), "{F8616AC6-878A-4382-9D0C-D308F81E7256}", myTexte.LokalisierterText("REPTITLEALLESENTLZYLINDERTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLEENTLSCHLUESSELTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{7c2328d1-2c99-4dcb-94fb-63e3b4534cca}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEWELCHEZYLINDER"), "{1066CBCD-39B0-4181-B8CE-ADDCBBCC3443}", myTexte.LokalisierterText("REPTITLEWELCHEZYLINDERTOOLTIP"), myTexte.LokalisierterText("REPTITLEWELCHEZYLINDERTOOLTIPDESCRIPTION"), 0));
            }

            if (DatenbankKeyUser.UserHasRight("{543ACE1F-29FD-4C1C-94D8-7FA6C5860B5C}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEZYLINDERANLAGE"), "{28AD3521-4E5F-4CA3-B175-A3D2D7C181DC}", myTexte.LokalisierterText("REPTITLEZYLINDERANLAGETOOLTIP"), myTexte.LokalisierterText("REPTITLEZYLINDERANLAGETOOLTIPDESCRIPTION"), 0));
            }

            // Same gate as in the key list: with object features off, the list holds at most the
            // six entries above.
            if (KeyMainVorgaben.HasObjektFeatures)
            {
                // In these four gated entries the right string checked and the string passed into
                // the item are the same.
                if (DatenbankKeyUser.UserHasRight("{25B06231-D86C-484A-8282-1732924A6BE4}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEZYLINDERANLAGEN"), "{25B06231-D86C-484A-8282-1732924A6BE4}", myTexte.LokalisierterText("REPTITLEZYLINDERANLAGENTOOLTIP"), myTexte.LokalisierterText("REPTITLEZYLINDERANLAGENTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{151AC7B5-B920-44AD-BC8E-EDA69AF12F75}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESZYLINDERLIEGENSCHAFT"), "{151AC7B5-B920-44AD-BC8E-EDA69AF12F75}", myTexte.LokalisierterText("REPTITLEZYLINDERLIEGENSCHAFTTOOLTIP"), myTexte.LokalisierterText("REPTITLEZYLINDERLIEGENSCHAFTTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{D2171712-4C62-4842-B56A-276EA8F532DE}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESZYLINDEROBJEKT"), "{D2171712-4C62-4842-B56A-276EA8F532DE}", myTexte.LokalisierterText("REPTITLEZYLINDEROBJEKTTOOLTIP"), myTexte.LokalisierterText("REPTITLEZYLINDEROBJEKTTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{9DCAB532-EEE6-43C6-9CFF-4E4350982FD5}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESZYLINDERTUER"), "{9DCAB532-EEE6-43C6-9CFF-4E4350982FD5}", myTexte.LokalisierterText("REPTITLEZYLINDERTUERTOOLTIP"), myTexte.LokalisierterText("REPTITLEZYLINDERTUERTOOLTIPDESCRIPTION"), 0));
                }
            }

            // Returns a new collection that may be empty when the user holds none of the rights
            // checked above.
            return returnValue;
        }
        /// <summary>
        /// Returns the remaining report entries: the first three depend on a right alone and the
        /// last seven also need object features, so a user without object features sees at most
        /// three entries here.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> OtherListenWerte()
        {
            ObservableCollection<KeyGalleryListItem> returnValue = new ObservableCollection<KeyGalleryListItem>();

            // Each check adds at most one entry, so this method returns between zero and ten
            // entries depending on rights and the object-feature setting.
            if (DatenbankKeyUser.UserHasRight("{ce734ce6-a85d-4b39-b25c-c166428831f9}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLEPERSONEN"), "{69E4CF49-39A9-4725-9933-336253B3FD57}", myTexte.LokalisierterText("REPTITLEALLEPERSONENTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLEPERSONENTOOLTIPDESCRIPTION"), 0));
            }
            if (DatenbankKeyUser.UserHasRight("{8d0f3de6-cef7-436c-a029-2be9ef8cb835}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLESANLAGEN"), "{5EC56D5B-6F67-4A21-9F00-04B8A885010C}", myTexte.LokalisierterText("REPTITLEALLESANLAGENTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLESANLAGENTOOLTIPDESCRIPTION"), 0));
            }
            if (DatenbankKeyUser.UserHasRight("{cf961e40-6432-4168-99fb-7ce6fe428c4b}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLELAGEPLAENE"), "{10DF653E-B14A-4A5D-9FB5-F0B169B1E07C}", myTexte.LokalisierterText("REPTITLEALLELAGEPLAENETOOLTIP"), myTexte.LokalisierterText("REPTITLEALLELAGEPLAENETOOLTIPDESCRIPTION"), 0));
            }
            // Everything inside this block is skipped when object features are off, whatever
            // rights the user holds.
            if (KeyMainVorgaben.HasObjektFeatures)
            {
                if (DatenbankKeyUser.UserHasRight("{F0AD246C-815B-4E47-9A67-F1A78F67B41F}"))
                {
                    // The right checked here and the string passed into the item differ, unlike
                    // the gated entries in the key and cylinder lists.
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESPERSONENOBJEKT"), "{4C3375DD-1466-4502-9161-9FE0AFB89AEE}", myTexte.LokalisierterText("REPTITLEPERSONENOBJEKTTOOLTIP"), myTexte.LokalisierterText("REPTITLEPERSONENOBJEKTTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{506982ad-c0c7-40d6-9019-cc7ed5e1f495}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLETUEREN"), "{0F098C9F-DFA7-4557-BC45-10C7403195BC}", myTexte.LokalisierterText("REPTITLEALLETUERENTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLETUERENTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{709e1362-ec29-4d39-b567-4f58cc44fb63}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLEOBJEKTE"), "{40E4AD85-6D59-4B34-B22E-90ED48699C8A}", myTexte.LokalisierterText("REPTITLEALLEOBJEKTETOOLTIP"), myTexte.LokalisierterText("REPTITLEALLEOBJEKTETOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{de6d3d14-d9a4-4a0b-8f34-acda634aa44e}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLEANLAGEN"), "{B67E1B4F-89E0-4520-A136-10C4B94C6B8B}", myTexte.LokalisierterText("REPTITLEALLEANLAGENTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLEANLAGENTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{273b4208-3788-49bd-851a-d84fe83f9afe}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEALLELIEGENSCHAFTEN"), "{1ABE11B4-83D3-474A-AC03-4B182444CCC4}", myTexte.LokalisierterText("REPTITLEALLELIEGENSCHAFTENTOOLTIP"), myTexte.LokalisierterText("REPTITLEALLELIEGENSCHAFTENTOOLTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{920FDDCD-1E3B-4BED-B29F-0D806E444FD9}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEJOURNAL"), "{082859F6-937B-4818-BA06-AF8EB9ACCA78}", myTexte.LokalisierterText("REPTITLEJOURNALTOOLTIP"), myTexte.LokalisierterText("REPTITLEJOURNALTIPDESCRIPTION"), 0));
                }
                if (DatenbankKeyUser.UserHasRight("{A7440AA6-DDDE-4638-B306-47E722AA554F}"))
                {
                    returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLEHISTORIE"), "{167381A9-AB5A-4C00-88DC-8B870F63AEEC}", myTexte.LokalisierterText("REPTITLEHISTORIETOOLTIP"), myTexte.LokalisierterText("REPTITLEHISTORIETIPDESCRIPTION"), 0));
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the locking-plan list, which holds at most one entry; it is empty when the user
        /// lacks the right, so callers must handle an empty list.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> SchliessplanWerte()
        {
            ObservableCollection<KeyGalleryListItem> returnValue = new ObservableCollection<KeyGalleryListItem>();

            // The same string is checked as the right and passed into the item.
            if (DatenbankKeyUser.UserHasRight("{CB69B544-4345-450D-A2BF-86807412E264}"))
            {
                returnValue.Add(new KeyGalleryListItem(myTexte.LokalisierterText("REPTITLESCHLIESSPLAN"), "{CB69B544-4345-450D-A2BF-86807412E264}", myTexte.LokalisierterText("REPTITLESCHLIESSPLANTOOLTIP"), myTexte.LokalisierterText("REPTITLESCHLIESSPLANTOOLTIPDESCRIPTION"), 0));
            }

            return returnValue;
        }

        #endregion
    }
}
