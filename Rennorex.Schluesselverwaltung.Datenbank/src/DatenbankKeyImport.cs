/*
 * Builds the import menu for the current user as KeyGalleryListItem entries, one per import kind.
 * An entry is added only when DatenbankKeyUser.UserHasRight accepts its identifier string, and the
 * same string becomes the item's identifier. Label, tooltip and description come from the Laden
 * text source by key. The first four entries also require KeyMainVorgaben.HasObjektFeatures. It
 * mirrors the export list, but every entry passes 3 as the last argument where the export entries
 * pass 2, and the entries come in a different order.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Klasse von einfachem Zugriff auf die Datenbank
    /// </summary>
	public class DatenbankKeyImport
	{
		/// <summary>
		/// Created once in the constructor and shared by every text lookup in ImportListenWerte.
		/// </summary>
		private readonly Laden myTexte;

		public DatenbankKeyImport()
		{
			myTexte = new Laden();
		}

		/// <summary>
		/// Liefert eine Collection KeyGalleryListItem mit allen Menüeinträgen, die für den aktuellen Benutzer vorhanden sind.
		/// </summary>
		public ObservableCollection<KeyGalleryListItem> ImportListenWerte()
		{
			// A new collection is made on every call. With no matching rights it stays empty and
			// is returned as such, never as null.
			var importItems = new ObservableCollection<KeyGalleryListItem>();

			// Without object features, the four entries below are skipped whatever rights the user
			// holds.
			if (KeyMainVorgaben.HasObjektFeatures)
			{
				// In this block the description key is the text key plus TOOLTIPDESCRIPTION. The
				// entries after the block use the text key plus TIPDESCRIPTION.
				if (DatenbankKeyUser.UserHasRight("{8659290d-2d27-4c3b-94c7-eba7cd29d1c0}"))
				{
					importItems.Add(new KeyGalleryListItem(
						myTexte.LokalisierterText("CMDIMPORTLIEGENS"),
						"{8659290d-2d27-4c3b-94c7-eba7cd29d1c0}",
						myTexte.LokalisierterText("CMDIMPORTLIEGENSTOOLTIP"),
						myTexte.LokalisierterText("CMDIMPORTLIEGENSTOOLTIPDESCRIPTION"), 3));
				}

				if (DatenbankKeyUser.UserHasRight("{2db28b8b-a5a1-4969-81bc-a5e28108c753}"))
				{
					importItems.Add(new KeyGalleryListItem(
						myTexte.LokalisierterText("CMDIMPORTANLAGEN"),
						"{2db28b8b-a5a1-4969-81bc-a5e28108c753}",
						myTexte.LokalisierterText("CMDIMPORTANLAGENTOOLTIP"),
						myTexte.LokalisierterText("CMDIMPORTANLAGENTOOLTIPDESCRIPTION"), 3));
				}

				if (DatenbankKeyUser.UserHasRight("{7FBB65F5-9D38-4626-A5B1-617E89564651}"))
				{
					importItems.Add(new KeyGalleryListItem(
						myTexte.LokalisierterText("CMDIMPORTOBJEKTE"),
						"{7FBB65F5-9D38-4626-A5B1-617E89564651}",
						myTexte.LokalisierterText("CMDIMPORTOBJEKTETOOLTIP"),
						myTexte.LokalisierterText("CMDIMPORTOBJEKTETOOLTIPDESCRIPTION"), 3));
				}

				if (DatenbankKeyUser.UserHasRight("{BEDC6467-5EB4-4047-9F21-058EE892BBA1}"))
				{
					importItems.Add(new KeyGalleryListItem(
						myTexte.LokalisierterText("CMDIMPORTTUEREN"),
						"{BEDC6467-5EB4-4047-9F21-058EE892BBA1}",
						myTexte.LokalisierterText("CMDIMPORTTUERENTOOLTIP"),
						myTexte.LokalisierterText("CMDIMPORTTUERENTOOLTIPDESCRIPTION"), 3));
				}
			}

			// The following entries depend only on the user's rights.
			if (DatenbankKeyUser.UserHasRight("{A44ABA73-0C9D-43AB-848C-8B9E0A8AB72A}"))
			{
				importItems.Add(new KeyGalleryListItem(
					myTexte.LokalisierterText("CMDIMPORTSKASTEN"),
					"{A44ABA73-0C9D-43AB-848C-8B9E0A8AB72A}",
					myTexte.LokalisierterText("CMDIMPORTSKASTENTOOLTIP"),
					myTexte.LokalisierterText("CMDIMPORTSKASTENTIPDESCRIPTION"), 3));
			}

			if (DatenbankKeyUser.UserHasRight("{4DAE887C-491F-41EE-A583-0DDA87F57116}"))
			{
				importItems.Add(new KeyGalleryListItem(
					myTexte.LokalisierterText("CMDIMPORTLAGEPLAENE"),
					"{4DAE887C-491F-41EE-A583-0DDA87F57116}",
					myTexte.LokalisierterText("CMDIMPORTLAGEPLAENETOOLTIP"),
					myTexte.LokalisierterText("CMDIMPORTLAGEPLAENETIPDESCRIPTION"), 3));
			}

			if (DatenbankKeyUser.UserHasRight("{6018EEAE-9FD2-4DAB-A40F-C09CF1F5B279}"))
			{
				importItems.Add(new KeyGalleryListItem(
					myTexte.LokalisierterText("CMDIMPORTZYLINDER"),
					"{6018EEAE-9FD2-4DAB-A40F-C09CF1F5B279}",
					myTexte.LokalisierterText("CMDIMPORTZYLINDERTOOLTIP"),
					myTexte.LokalisierterText("CMDIMPORTZYLINDERTIPDESCRIPTION"), 3));
			}

			if (DatenbankKeyUser.UserHasRight("{05601529-42C9-4708-B4C8-8590557A9336}"))
			{
				importItems.Add(new KeyGalleryListItem(
					myTexte.LokalisierterText("CMDIMPORTPERSONEN"),
					"{05601529-42C9-4708-B4C8-8590557A9336}",
					myTexte.LokalisierterText("CMDIMPORTPERSONENTOOLTIP"),
					myTexte.LokalisierterText("CMDIMPORTPERSONENTIPDESCRIPTION"), 3));
			}

            // The string checked and the string stored as the identifier must match for the right
            // check to cover the item it shows.
            if (DatenbankKeyUser.UserHasRight("{D4CD0736-03EA-41B6-A306-772FD604E1D1}"))
            {
                importItems.Add(new KeyGalleryListItem(
                    myTexte.LokalisierterText("CMDIMPORTSCHLUESSEL"), 
                    "{D4CD0736-03EA-41B6-A306-772FD604E1D1}",
                    myTexte.LokalisierterText("CMDIMPORTSCHLUESSELTOOLTIP"),
                    myTexte.LokalisierterText("CMDIMPORTSCHLUESSELTIPDESCRIPTION"), 3));
            }

            if (DatenbankKeyUser.UserHasRight("{95D53C62-C2AF-4591-A3F3-289F8C032E82}"))
            {
                importItems.Add(new KeyGalleryListItem(
                    myTexte.LokalisierterText("CMDIMPORTSANLAGEN"), 
                    "{95D53C62-C2AF-4591-A3F3-289F8C032E82}",
                    myTexte.LokalisierterText("CMDIMPORTSANLAGENTOOLTIP"),
                    myTexte.LokalisierterText("CMDIMPORTSANLAGENTIPDESCRIPTION"), 3));
            }
			
			// This is the last check, so when it is granted it is always the final entry.
			if (DatenbankKeyUser.UserHasRight("{0CBA5644-8866-4C8B-A38D-70887E180B37}"))
            {
                importItems.Add(new KeyGalleryListItem(
                    myTexte.LokalisierterText("CMDIMPORTLASTVERSION"), 
                    "{0CBA5644-8866-4C8B-A38D-70887E180B37}",
                    myTexte.LokalisierterText("CMDIMPORTLASTVERSIONTOOLTIP"),
                    myTexte.LokalisierterText("CMDIMPORTLASTVERSIONTIPDESCRIPTION"), 3));
            }

            // Entry order follows the checks above and is the order the caller receives.
            return importItems;
        }
    }
}
