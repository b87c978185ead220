/*
 * Operations on locking systems: reads, writes and deletes go to DatenbankKeySchliessanlage after
 * a null guard, change history goes to DatenbankHistorieHelper, assigning a system to an object
 * goes through BusinessZuordnungenSchliessanlage, and ConvertToZuordnung turns checked rows into
 * assignments.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Datenbank;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    public static class BusinessSchliessanlage
    {
		/// <summary>
		/// Null checks come first, so no assignment object is built for missing input. The bool
		/// comes from SchliessanlageZuObjektZuordnen.
		/// </summary>
		public static bool EinemObjektZuordnen(KeySchliessanlage schliessanlage, KeyObjekt objekt)
		{
			if (schliessanlage == null) return false;
			if (objekt == null) return false;
			var zuo = new BusinessZuordnungenSchliessanlage();
			return zuo.SchliessanlageZuObjektZuordnen(schliessanlage, objekt);
		}

		public static bool ErstelleDatensatzHistorie(KeySchliessanlage alt, KeySchliessanlage neu, KeyEintragstyp mode)
		{
			return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
		}

		public static KeySchliessanlage LadeDatensatz(string id)
		{
			if (id == null) return null;
			return DatenbankKeySchliessanlage.LeseSchliessanlage(id);
		}

		/// <summary>
		/// Only the Id of the given KeyCompound is passed to the database layer.
		/// </summary>
		public static bool LoescheDatensatz(KeyCompound schliessanlage)
		{
			if (schliessanlage == null) return false;
			return DatenbankKeySchliessanlage.LoescheSchliessanlage(schliessanlage.Id);
		}

		public static KeySchliessanlage NeueSchliessanlage()
		{
			return new KeySchliessanlage();
		}

		public static bool SchreibeDatensatz(KeySchliessanlage schliessanlage, bool create)
		{
			if (schliessanlage == null) return false;
			return DatenbankKeySchliessanlage.SchreibeSchliessanlage(schliessanlage, create);
		}

		/// <summary>
		/// Each checked row adds an entry with assignTo on the left and the row Id on the right, in
		/// enumeration order. Rows S1 (checked) and S2 (unchecked) with assignTo "K" give the
		/// single entry K-S1. A null daten returns null.
		/// </summary>
		public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeySchliessanlageChecked> daten, string assignTo, KeyMatrix typ)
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
