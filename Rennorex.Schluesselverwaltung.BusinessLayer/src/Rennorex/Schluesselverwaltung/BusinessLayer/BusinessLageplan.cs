/*
 * Passes site plan records between callers and DatenbankKeyLageplan. Load, write and delete return
 * null or false for a null argument without touching the database, and history goes straight to
 * DatenbankHistorieHelper.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Datenbank;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
	public static class BusinessLageplan
    {
		public static bool LoescheDatensatz(KeyCompound lageplan)
		{
			if (lageplan == null) return false;
			return DatenbankKeyLageplan.LoescheLageplan(lageplan.Id);
		}

		public static KeyLageplan NeuerLageplan()
		{
			return new KeyLageplan();
		}

		public static bool SchreibeDatensatz(KeyLageplan lageplan, bool create)
		{
			if (lageplan == null) return false;
			return DatenbankKeyLageplan.SchreibeLageplan(lageplan, create);
		}

		public static KeyLageplan LadeDatensatz(string id)
		{
			if (id == null) return null;
			return DatenbankKeyLageplan.LeseLageplan(id);
		}

		public static bool ErstelleDatensatzHistorie(KeyLageplan alt, KeyLageplan neu, KeyEintragstyp mode)
		{
			return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
		}

		/// <summary>
		/// Makes one KeyZuordnung of kind typ for each checked row, with assignTo on the left and
		/// the row's Id on the right. For rows A (checked), B and C (checked) with assignTo X, the
		/// result is X-A, X-C. A null daten gives null, and no checked rows give an empty
		/// collection.
		/// </summary>
		public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeyLageplanChecked> daten, string assignTo, KeyMatrix typ)
		{
			KeyZuordnungCollection result = new KeyZuordnungCollection();
			if (daten == null) return null;
			foreach (var eintrag in daten)
			{
				if (eintrag.IsChecked)
				{
					KeyZuordnung entry = new KeyZuordnung(typ)
					{
						LinkerWert = assignTo,
						RechterWert = eintrag.Id
					};
					result.Add(entry);
				}
			}
			return result;
		}

    }
}
