/*
 * Operations on persons: load, write and delete reach DatenbankKeyPerson only for non-null input,
 * history goes to DatenbankHistorieHelper without a check, linking a person to an object goes
 * through BusinessZuordnungenPerson, and checked person rows become assignment entries.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Datenbank;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    public static class BusinessPerson
    {
		/// <summary>
		/// Returns false as soon as either argument is null. Otherwise a new
		/// BusinessZuordnungenPerson is made for this one call, and its PersonZuObjektZuordnen
		/// result is returned.
		/// </summary>
		public static bool EinemObjektZuordnen(KeyPerson person, KeyObjekt objekt)
		{
			if (person == null) return false;
			if (objekt == null) return false;
			var zuo = new BusinessZuordnungenPerson();
			return zuo.PersonZuObjektZuordnen(person, objekt);
		}

		public static bool ErstelleDatensatzHistorie(KeyPerson alt, KeyPerson neu, KeyEintragstyp mode)
		{
			return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
		}

		public static bool LoescheDatensatz(KeyCompound person)
		{
			if (person == null) return false;
			return DatenbankKeyPerson.LoeschePerson(person.Id);
		}

		public static KeyPerson LadeDatensatz(string id)
		{
			if (id == null) return null;
			return DatenbankKeyPerson.LesePerson(id);
		}

		public static KeyPerson NeuePerson()
		{
			return new KeyPerson();
		}

		public static bool SchreibeDatensatz(KeyPerson person, bool create)
		{
			if (person == null) return false;
			return DatenbankKeyPerson.SchreibePerson(person, create);
		}

		/// <summary>
		/// Unchecked rows are skipped. For checked persons "P1" and "P3" and assignTo "O", the
		/// result holds O-P1 and O-P3, each of kind typ. A null daten gives null, and a list with
		/// nothing checked gives an empty collection.
		/// </summary>
		public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeyPersonChecked>daten, string assignTo, KeyMatrix typ)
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
