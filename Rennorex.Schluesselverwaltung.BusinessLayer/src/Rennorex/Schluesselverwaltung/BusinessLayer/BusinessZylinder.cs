/*
 * Static entry points for cylinder records, each checking its arguments and then handing off to
 * the database classes or to BusinessZuordnungenZylinder. Single records are read, written,
 * deleted, locked and released directly. Bulk locking and releasing run on a background task that
 * goes through the cylinders one by one, using the same single-record Sperren and Freigeben
 * methods. ConvertToZuordnung turns checked list items into assignment entries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    public static class BusinessZylinder
    {
        public static Task<bool> CollectionFreigeben(IEnumerable<KeyZylinder> zylinder)
        {
            // A null sequence yields a null task rather than a task whose result is false, so
            // callers must check for null before awaiting.
            if (zylinder == null)
                return null;

            return Task<bool>.Factory.StartNew(() => LongCollectionFreigeben(zylinder));
        }

        /// <summary>
        /// Passes the old state, the new state and the entry type to the history helper unchanged;
        /// this method does no null checks of its own.
        /// </summary>
        public static bool ErstelleDatensatzHistorie(KeyZylinder alt, KeyZylinder neu, KeyEintragstyp mode)
        {
            return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
        }

        public static KeyZylinder LadeDatensatz(string id)
        {
            // A null id returns null without reaching the database.
            if (id == null)
                return null;

            return DatenbankKeyZylinder.LeseZylinder(id);
        }

        public static Task<bool> CollectionSperren(IEnumerable<KeyZylinder> zylinder)
        {
            if (zylinder == null)
                return null;

            return Task<bool>.Factory.StartNew(() => LongCollectionSperren(zylinder));
        }

        /// <summary>
        /// Returns false if either argument is null, before any assignment object is created.
        /// </summary>
        public static bool EinerSchliessanlageZuordnen(KeyZylinder zylinder, KeySchliessanlage schliessanlage)
        {
            if (zylinder == null)
                return false;

            if (schliessanlage == null)
                return false;

            BusinessZuordnungenZylinder zuordnen = new BusinessZuordnungenZylinder();
            return zuordnen.ZylinderZuSchliessanlageZuordnen(zylinder, schliessanlage);
        }

        public static bool EinerTuerZuordnen(KeyZylinder zylinder, KeyTuer tuer)
        {
            if (zylinder == null)
                return false;

            if (tuer == null)
                return false;

            BusinessZuordnungenZylinder zuordnen = new BusinessZuordnungenZylinder();
            return zuordnen.ZylinderZuTuerZuordnen(zylinder, tuer);
        }

        public static bool Freigeben(KeyCompound zylinder)
        {
            if (zylinder == null)
                return false;

            // Locking and releasing share one database call: true releases here and false locks in
            // Sperren.
            return DatenbankKeyZylinder.ZylinderSperrenFreigeben(zylinder, true);
        }

        public static bool LoescheDatensatz(KeyCompound zylinder)
        {
            if (zylinder == null)
                return false;

            // Only the Id of the compound is passed on to the delete.
            return DatenbankKeyZylinder.LoescheZylinder(zylinder.Id);
        }

        public static KeyZylinder NeueZylinder()
        {
            return new KeyZylinder();
        }

        public static bool SchreibeDatensatz(KeyZylinder zylinder, bool create)
        {
            if (zylinder == null)
                return false;

            return DatenbankKeyZylinder.SchreibeZylinder(zylinder, create);
        }

        public static bool Sperren(KeyCompound zylinder)
        {
            if (zylinder == null)
                return false;

            return DatenbankKeyZylinder.ZylinderSperrenFreigeben(zylinder, false);
        }

        /// <summary>
        /// Example: for three items where only the second is checked, the result holds one entry
        /// with assignTo on the left and that item's Id on the right. An empty sequence yields an
        /// empty collection.
        /// </summary>
        public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeyZylinderChecked> daten, string assignTo, KeyMatrix typ)
        {
            KeyZuordnungCollection zuordnungen = new KeyZuordnungCollection();

            // Null input returns null rather than the empty collection created above.
            if (daten == null)
                return null;

            foreach (KeyZylinderChecked item in daten)
            {
                if (item.IsChecked)
                {
                    KeyZuordnung add = new KeyZuordnung(typ)
                    {
                        LinkerWert = assignTo,
                        RechterWert = item.Id
                    };

                    zuordnungen.Add(add);
                }
            }
            return zuordnungen;
        }

        /// <summary>
        /// Cylinders are released in enumeration order, and the first failure returns false. Those
        /// already released stay released and later ones are not attempted. An empty sequence
        /// returns true.
        /// </summary>
        private static bool LongCollectionFreigeben(IEnumerable<KeyZylinder> zylinder)
        {
            foreach (var add in zylinder)
            {
                if (!Freigeben(add))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same early stop as LongCollectionFreigeben, but for locking: earlier locks stay in place
        /// after a failure.
        /// </summary>
        private static bool LongCollectionSperren(IEnumerable<KeyZylinder> zylinder)
        {
            foreach (var add in zylinder)
            {
                if (!Sperren(add))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
