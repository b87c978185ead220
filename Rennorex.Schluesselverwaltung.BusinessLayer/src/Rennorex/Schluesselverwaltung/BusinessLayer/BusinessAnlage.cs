using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
   /// <summary>
   /// Stellt die Businesslogik für Anlagenobjekte zur Verfügung
   /// </summary>
   public static class BusinessAnlage
   {
      /// <summary>
      /// Löscht die angegebene Anlage
      /// </summary>
      /// <param name="anlage">Anlage die gelöscht werden soll</param>
      /// <returns>War das Löschen erfolgreich</returns>
      public static bool LoescheDatensatz(KeyCompound anlage)
      {
         // Null input returns false instead of throwing; only the Id is passed to the database
         // layer.
         if (anlage == null) return false;
         return DatenbankKeyAnlage.LoescheAnlage(anlage.Id);
      }

      /// <summary>
      /// Erstellt eine neue Datensatzinstanz
      /// </summary>
      /// <returns>Datensatzinstanz</returns>
      public static KeyAnlage NeueAnlage()
      {
         return new KeyAnlage();
      }

      /// <summary>
      /// Lädt ein Anlagenobjekt
      /// </summary>
      /// <param name="id">Id des Anlagenobjektes</param>
      /// <returns>Geladenes Anlagenobjekt</returns>
      public static KeyAnlage LadeDatensatz(string id)
      {
         // A null id returns null without querying the database.
         if (id == null) return null;
         return DatenbankKeyAnlage.LeseAnlage(id);
      }

      /// <summary>
      /// Schreibt das angegebene Anlagenobjekt in die Datenbank
      /// </summary>
      /// <param name="anlage">Anlage die geschrieben werden soll</param>
      /// <param name="create">Anlage erstellen</param>
      /// <returns>War das Schreiben erfolgreich</returns>
      public static bool SchreibeDatensatz(KeyAnlage anlage, bool create)
      {
         // Null input returns false without touching the database; create is passed through
         // unchanged.
         if (anlage == null) return false;
         return DatenbankKeyAnlage.SchreibeAnlage(anlage, create);
      }

      /// <summary>
      /// Erstellt für die angegebene Anlage einen Historieneintrag
      /// </summary>
      /// <param name="alt">Geänderte Anlage</param>
      /// <param name="neu">Neue Anlage</param>
      /// <param name="mode">Modus des Speicherns</param>
      /// <returns>War das Erstellen erfolgreich</returns>
      public static bool ErstelleDatensatzHistorie(KeyAnlage alt, KeyAnlage neu, KeyEintragstyp mode)
      {
         // alt, neu and mode are not checked here and go straight to the history helper for
         // KeyAnlage.
         return DatenbankHistorieHelper.ErstelleHistorie<KeyAnlage>(alt, neu, mode);
      }

      /// <summary>
      /// Fügt die angegebene Anlage der Liegenschaft hinzu
      /// </summary>
      /// <param name="anlage">Anlage, die zugeordnet werden soll</param>
      /// <param name="liegenschaft">Liegenschaft, welcher die Anlage hinzugefügt werden soll</param>
      /// <returns>War das Zuordnen erfolgreich</returns>
      public static bool EinerLiegenschaftZuordnen(KeyAnlage anlage, KeyLiegenschaft liegenschaft)
      {
         // Both arguments must be non-null; a new BusinessZuordnungenAnlage is created for every
         // call.
         if (anlage == null) return false;
         if (liegenschaft == null) return false;
         var zuo = new BusinessZuordnungenAnlage();
         return zuo.AnlageZuLiegenschaftZuordnen(anlage, liegenschaft);
      }

      /// <summary>
      /// Builds one KeyZuordnung of type typ per checked entry, with assignTo as the left value and
      /// the entry Id as the right value. For example, three entries with two checked give two
      /// records.
      /// </summary>
      public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeyAnlageChecked> daten, string assignTo, KeyMatrix typ)
      {
         var res = new KeyZuordnungCollection();
         // Null input returns null, but input with nothing checked returns an empty collection, so
         // callers must handle both cases.
         if (daten == null) return null;
         foreach (var an in daten)
            if (an.IsChecked)
            {
               var zuo = new KeyZuordnung(typ)
               {
                  LinkerWert = assignTo,
                  RechterWert = an.Id
               };
               res.Add(zuo);
            }
         return res;
      }
   }
}
