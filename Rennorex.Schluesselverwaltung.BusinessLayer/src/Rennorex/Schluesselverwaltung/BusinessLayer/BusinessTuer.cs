using System;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Datenbank;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    public static partial class BusinessTuer
    {
		public static bool EinemSchliessanlageZuordnen(KeyTuer tuer, KeySchliessanlage schliessanlage)
		{
			if (tuer == null) return false;
			if (schliessanlage == null) return false;
			var zuo = new BusinessZuordnungenTuer();
			return zuo.TuerZuSchliessanlageZuordnen(tuer, schliessanlage);
		}

		public static bool EinemSchluesselkastenZuordnen(KeyTuer tuer, KeySchluesselkasten kasten)
		{
			if (tuer == null) return false;
			if (kasten == null) return false;
			var zuo = new BusinessZuordnungenTuer();
			return zuo.TuerZuSchluesselkastenZuordnen(tuer, kasten);
		}

#if TUERMASSE
		// Not built: these rest on door measures (Durchgangshoehe, TueranlageGegenueber, LengthString,
		// Length, DatenbankPruefungen, DatenbankKeyTuer.ZeitraeumeZeigen) that no entity, data layer,
		// dialog or import of the program holds, and nothing calls them.
		/// <summary>
		/// Clears the static ZeitraeumeZeigen flag before reading cylinders. The flag stays cleared
		/// for later reads as well. Returns 0 when no cylinder list comes back.
		/// </summary>
		public static decimal BerechneBreite(KeyTuer tuer)
		{
			DatenbankKeyTuer.ZeitraeumeZeigen = false;
			var liste = DatenbankKeyZylinder.GetByTuer(tuer);
			if (liste == null) return 0;
			return DatenbankPruefungen.PruefeTuerenbreite(liste, tuer.Durchgangshoehe);
		}

		/// <summary>
		/// Sets Length from LengthString. A numeric string gives 9. The yes-words ja, yes, y, j and
		/// true give 1, after trimming and ignoring case. Anything else gives 0.
		/// </summary>
		public static void ConvertStringToYesNo(KeyTuerChecked tuer)
		{
			if (tuer == null) return;
			decimal tmp = 0;
			if (decimal.TryParse(tuer.LengthString, out tmp))
			{
				tuer.Length = 9;
				return;
			}
			switch (tuer.LengthString.Trim().ToLower())
			{
				case "ja":
				case "yes":
				case "y":
				case "j":
				case "true":
				case "1":
					tuer.Length = 1;
					break;
				default:
					tuer.Length = 0;
					break;
			}
		}

		/// <summary>
		/// Fills in the passage height only when it is 0, taking it from the opposite door when
		/// that door exists and has a non-zero height. A height that is already set is never
		/// overwritten.
		/// </summary>
		public static void AuffuellenHoehe(KeyTuer tuer)
		{
			if (tuer == null) return;
			if (tuer.Durchgangshoehe == 0)
			{
				if (tuer.TueranlageGegenueber == null) return;
				if (tuer.TueranlageGegenueber == 0) return;
				DatenbankKeyTuer.ZeitraeumeZeigen = false;
				var gegenueber = DatenbankKeyTuer.LeseTuer(tuer.TueranlageGegenueber.Value);
				if (gegenueber == null) return;
				if (gegenueber.Durchgangshoehe != 0)
				{
					tuer.Durchgangshoehe = gegenueber.Durchgangshoehe;
					return;
				}
			}
		}
#endif

		public static KeyTuer LeseDatensatz(string id)
		{
			if (id == null) return null;
			return DatenbankKeyTuer.LeseTuer(id);
		}

	}
}
