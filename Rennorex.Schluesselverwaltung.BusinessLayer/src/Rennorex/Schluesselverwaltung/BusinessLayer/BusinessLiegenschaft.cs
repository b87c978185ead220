/*
 * Thin static layer over DatenbankKeyLiegenschaft and DatenbankHistorieHelper. Load, write and
 * delete return null or false for a null argument, and NeueLiegenschaft only constructs an object
 * without storing it.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Datenbank;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    public static class BusinessLiegenschaft
    {
		/// <summary>
		/// Deletes by Id alone, so any KeyCompound that carries the record's Id will do.
		/// </summary>
		public static bool LoescheDatensatz(KeyCompound liegenschaft)
		{
			if (liegenschaft == null) return false;
			return DatenbankKeyLiegenschaft.LoescheLiegenschaft(liegenschaft.Id);
		}

		public static bool ErstelleDatensatzHistorie(KeyLiegenschaft alt, KeyLiegenschaft neu, KeyEintragstyp mode)
		{
			return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
		}

		public static KeyLiegenschaft NeueLiegenschaft()
		{
			return new KeyLiegenschaft();
		}

		public static KeyLiegenschaft LadeDatensatz(string id)
		{
			if (id == null) return null;
			return DatenbankKeyLiegenschaft.LeseLiegenschaft(id);
		}

		public static bool SchreibeDatensatz(KeyLiegenschaft liegenschaft, bool create)
		{
			if (liegenschaft == null) return false;
			return DatenbankKeyLiegenschaft.SchreibeLiegenschaft(liegenschaft, create);
		}


	}
}
