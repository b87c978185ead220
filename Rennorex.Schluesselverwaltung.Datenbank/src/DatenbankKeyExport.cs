/*
 * Builds the export menu for the current user as a list of KeyGalleryListItem entries, one per
 * export kind. An entry is added only when DatenbankKeyUser.UserHasRight accepts its identifier
 * string, and that same string becomes the item's identifier. The label, tooltip and description
 * texts come from the Laden text source by key. The first four entries also require
 * KeyMainVorgaben.HasObjektFeatures. The entries are appended in a fixed order, so the order of
 * the checks is the order the caller sees.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    ///     Klasse von einfachem Zugriff auf die Datenbank
    /// </summary>
    public class DatenbankKeyExport
    {
        /// <summary>
        /// Text source for every label. It is created once in the constructor and reused for each
        /// lookup, so one instance can build the list any number of times.
        /// </summary>
        private readonly Laden myTexte;

        public DatenbankKeyExport()
        {
            myTexte = new Laden();
        }

        /// <summary>
        ///     Liefert eine Collection KeyGalleryListItem mit allen Menüeinträgen, die für den aktuellen Benutzer vorhanden sind.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> ExportListenWerte()
        {
            // A new collection is made on every call, so entries never pile up between calls. If
            // the user holds none of the rights checked below, it stays empty and the caller gets
            // an empty list, not null.
            var exportItems = new ObservableCollection<KeyGalleryListItem>();

            // The four entries in this block are offered only when object features are switched
            // on. With the flag off they are skipped even if the user holds their rights.
            if (KeyMainVorgaben.HasObjektFeatures)
            {
                // Each block follows one pattern. The string given to UserHasRight is repeated as
                // the item's identifier, and text key X yields the label X, the tooltip XTOOLTIP
                // and the description XTIPDESCRIPTION. Adding an entry by copying a block means
                // changing the string in both places and the key in all three.
                if (DatenbankKeyUser.UserHasRight("{a9c72439-a68a-41f2-82c0-d6b14948280b}"))
                {
                    // The trailing 2 is passed unchanged to every export entry; the import list
                    // passes 3 in the same position.
                    exportItems.Add(new KeyGalleryListItem(	
                        myTexte.LokalisierterText("CMDEXPORTALLELIEGENS"), 
                        "{a9c72439-a68a-41f2-82c0-d6b14948280b}",
                        myTexte.LokalisierterText("CMDEXPORTALLELIEGENSTOOLTIP"),
                        myTexte.LokalisierterText("CMDEXPORTALLELIEGENSTIPDESCRIPTION"), 2));
                }

		        if (DatenbankKeyUser.UserHasRight("{50cca668-effc-4cb5-bf86-b725c25539b7}"))
		        {
			        exportItems.Add(new KeyGalleryListItem(
				        myTexte.LokalisierterText("CMDEXPORTALLEANLAGEN"),
				        "{50cca668-effc-4cb5-bf86-b725c25539b7}",
				        myTexte.LokalisierterText("CMDEXPORTALLEANLAGENTOOLTIP"),
				        myTexte.LokalisierterText("CMDEXPORTALLEANLAGENTIPDESCRIPTION"), 2));
		        }

                if (DatenbankKeyUser.UserHasRight("{fc35a38d-46f8-4ee2-af31-4f48cd9ff007}"))
                {
                    exportItems.Add(new KeyGalleryListItem(
                        myTexte.LokalisierterText("CMDEXPORTALLEOBJEKTE"),
                        "{fc35a38d-46f8-4ee2-af31-4f48cd9ff007}",
                        myTexte.LokalisierterText("CMDEXPORTALLEOBJEKTETOOLTIP"),
                        myTexte.LokalisierterText("CMDEXPORTALLEOBJEKTETIPDESCRIPTION"), 2));
                }

		        if (DatenbankKeyUser.UserHasRight("{ebda87d8-e7c0-4d54-8816-75742d737fe1}"))
		        {
			        exportItems.Add(new KeyGalleryListItem(
				        myTexte.LokalisierterText("CMDEXPORTALLETUEREN"),
				        "{ebda87d8-e7c0-4d54-8816-75742d737fe1}",
				        myTexte.LokalisierterText("CMDEXPORTALLETUERENTOOLTIP"),
				        myTexte.LokalisierterText("CMDEXPORTALLETUERENTIPDESCRIPTION"), 2));
		        }
			}

	        // From here on, entries depend only on the user's rights and not on the object-feature
	        // flag.
	        if (DatenbankKeyUser.UserHasRight("{ed30f79a-0c54-4f87-9020-7c0ca157868e}"))
	        {
		        exportItems.Add(new KeyGalleryListItem(
			        myTexte.LokalisierterText("CMDEXPORTALLESANLAGEN"),
			        "{ed30f79a-0c54-4f87-9020-7c0ca157868e}",
			        myTexte.LokalisierterText("CMDEXPORTALLESANLAGENTOOLTIP"),
			        myTexte.LokalisierterText("CMDEXPORTALLESANLAGENTIPDESCRIPTION"), 2));
	        }

	        if (DatenbankKeyUser.UserHasRight("{64f84bf8-a670-4418-9df8-d01797ccf7a1}"))
	        {
		        exportItems.Add(new KeyGalleryListItem(
			        myTexte.LokalisierterText("CMDEXPORTALLESKASTEN"),
			        "{64f84bf8-a670-4418-9df8-d01797ccf7a1}",
			        myTexte.LokalisierterText("CMDEXPORTALLESKASTENTOOLTIP"),
			        myTexte.LokalisierterText("CMDEXPORTALLESKASTENTIPDESCRIPTION"), 2));
	        }

	        if (DatenbankKeyUser.UserHasRight("{53c34cf6-2914-4e57-971b-049ef57ce5a4}"))
	        {
		        exportItems.Add(new KeyGalleryListItem(
			        myTexte.LokalisierterText("CMDEXPORTALLELAGEPLAENE"),
			        "{53c34cf6-2914-4e57-971b-049ef57ce5a4}",
			        myTexte.LokalisierterText("CMDEXPORTALLELAGEPLAENETOOLTIP"),
			        myTexte.LokalisierterText("CMDEXPORTALLELAGEPLAENETIPDESCRIPTION"), 2));
	        }

			if (DatenbankKeyUser.UserHasRight("{ce8ce379-cc7f-44e8-9fa7-7acded6357e2}"))
            {
                exportItems.Add(new KeyGalleryListItem(
                    myTexte.LokalisierterText("CMDEXPORTALLESCHLUESSEL"), 
                    "{ce8ce379-cc7f-44e8-9fa7-7acded6357e2}",
                    myTexte.LokalisierterText("CMDEXPORTALLESCHLUESSELTOOLTIP"),
                    myTexte.LokalisierterText("CMDEXPORTALLESCHLUESSELTIPDESCRIPTION"), 2));
            }

	        if (DatenbankKeyUser.UserHasRight("{d806587f-89b5-4886-b3f2-80a6b9b9a084}"))
	        {
		        exportItems.Add(new KeyGalleryListItem(
			        myTexte.LokalisierterText("CMDEXPORTALLELZYLINDER"),
			        "{d806587f-89b5-4886-b3f2-80a6b9b9a084}",
			        myTexte.LokalisierterText("CMDEXPORTALLELZYLINDERTOOLTIP"),
			        myTexte.LokalisierterText("CMDEXPORTALLELZYLINDERTIPDESCRIPTION"), 2));
	        }

	        if (DatenbankKeyUser.UserHasRight("{7345a308-8759-4a4e-bec6-573916cfa28e}"))
	        {
		        exportItems.Add(new KeyGalleryListItem(
			        myTexte.LokalisierterText("CMDEXPORTALLEPERSONEN"),
			        "{7345a308-8759-4a4e-bec6-573916cfa28e}",
			        myTexte.LokalisierterText("CMDEXPORTALLEPERSONENTOOLTIP"),
			        myTexte.LokalisierterText("CMDEXPORTALLEPERSONENTIPDESCRIPTION"), 2));
	        }


			// This is checked last, so when it is granted it is always the final entry in the
			// collection.
			if (DatenbankKeyUser.UserHasRight("{9DA23D3D-E0D4-4C6C-BF13-9CA2C4E59B8E}"))
            {
                exportItems.Add(new KeyGalleryListItem(
                    myTexte.LokalisierterText("CMDEXPORTNEXTVERSION"), 
                    "{9DA23D3D-E0D4-4C6C-BF13-9CA2C4E59B8E}",
                    myTexte.LokalisierterText("CMDEXPORTNEXTVERSIONTOOLTIP"),
                    myTexte.LokalisierterText("CMDEXPORTNEXTVERSIONTIPDESCRIPTION"), 2));
            }

            // Entries keep the order of the checks above. A missing right drops its entry without
            // leaving a gap or a placeholder.
            return exportItems;
        }
    }
}
