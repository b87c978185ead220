/*
 * Operations on objects: load, write and delete go to DatenbankKeyObjekt after a null check,
 * history goes to DatenbankHistorieHelper, assignment to a system goes through
 * BusinessZuordnungenObjekt, and checked list rows become KeyZuordnung entries.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Datenbank;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    public static class BusinessObjekt
    {
		/// <summary>
		/// Both arguments are checked before a BusinessZuordnungenObjekt is created, so a null
		/// gives false without any assignment attempt. Otherwise the result is whatever
		/// ObjektZuAnlageZuordnen reports.
		/// </summary>
		public static bool EinerAnlageZuordnen(KeyObjekt objekt, KeyAnlage anlage)
		{
			if (objekt == null) return false;
			if (anlage == null) return false;
			var zuo = new BusinessZuordnungenObjekt();
			return zuo.ObjektZuAnlageZuordnen(objekt, anlage);
		}

		public static bool ErstelleDatensatzHistorie(KeyObjekt alt, KeyObjekt neu, KeyEintragstyp mode)
		{
			return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
		}

		public static KeyObjekt LadeDatensatz(string id)
		{
			if (id == null) return null;
			return DatenbankKeyObjekt.LeseObjekt(id);
		}

		public static bool LoescheDatensatz(KeyCompound objekt)
		{
			if (objekt == null) return false;
			return DatenbankKeyObjekt.LoescheObjekt(objekt.Id);
		}

		public static KeyObjekt NeueObjekt()
		{
			return new KeyObjekt();
		}

		public static bool SchreibeDatensatz(KeyObjekt objekt, bool create)
		{
			if (objekt == null) return false;
			return DatenbankKeyObjekt.SchreibeObjekt(objekt, create);
		}

		/// <summary>
		/// Only checked rows produce an entry. Checked rows with Ids "4" and "7" and assignTo "A"
		/// give A-4 and A-7, in that order. A null daten returns null, not an empty collection.
		/// </summary>
		public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeyObjektChecked> daten, string assignTo, KeyMatrix typ)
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
