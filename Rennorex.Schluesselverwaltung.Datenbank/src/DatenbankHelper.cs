using MongoDB.Driver;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Texte;
using System;
using System.Reflection;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankHelper
    {
        public static string ProgrammTitle
        {
            get
            {
                var laden = new Laden();
                // The title text key depends on whether object features are enabled.
                return KeyMainVorgaben.HasObjektFeatures ? laden.LokalisierterText("PrgNameObjekt") : laden.LokalisierterText("PrgNameKey");
            }
        }

        public static void GenerateLogFromWriteConcern(WriteConcernResult result)
        {
            if (null == result)
            {
                return;
            }

            // Only results with an error message are logged; null or clean results are ignored.
            if (!result.HasLastErrorMessage)
            {
                return;
            }

            LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), result.LastErrorMessage);
        }

        /// <summary>
        /// Methode nimmt 2 Collections mit Zuordnungen für bestimmte Matrxen und filtert alle
        /// Werte, die bereits in einer der Matrxen enthalten sind Die Vorgabe für die
        /// zusammenführung sind immer die linken Werte.
        /// </summary>
        /// <param name="links"></param>
        /// <param name="rechts"></param>
        /// <returns></returns>
        public static KeyZuordnungCollection MigriereZuordnungen(KeyZuordnungCollection links, KeyZuordnungCollection rechts, KeyMatrix neueMatrix)
        {
            if (null == links)
                return null;
            if (null == rechts)
                return null;
            var newlist = new KeyZuordnungCollection();
            // Chains two mappings: where a left value equals a right-hand right value, e.g. left
            // (A→B) and right (C→A), it yields (C→B).
            foreach (var zuordnungLeft in links)
            {
                foreach (var zuordnungRight in rechts)
                {
                    if (zuordnungLeft.LinkerWert == zuordnungRight.RechterWert)
                    {
                        // Every match gets a fresh Guid, so duplicates in the inputs give several
                        // entries with different ids.
                        var newzuordnung = new KeyZuordnung(neueMatrix) { LinkerWert = zuordnungRight.LinkerWert, RechterWert = zuordnungLeft.RechterWert, Id = Guid.NewGuid().ToString() };
                        newlist.Add(newzuordnung.CheckForEmpty());
                    }
                }
            }
            return newlist;
        }

        /// <summary>
        /// Zusammenstellung der verschieden Listen. Es wird eine neue Liste gebildet und alle
        /// Einträge werden gemappt.
        /// </summary>
        /// <param name="links"></param>
        /// <param name="rechts"></param>
        /// <returns></returns>
        public static KeyZuordnungCollection FuehreZuordnungenZusammen(KeyZuordnungCollection links, KeyZuordnungCollection rechts)
        {
            if (null == links)
                return null;
            if (null == rechts)
                return null;
            var newlist = new KeyZuordnungCollection();
            // Every left entry is kept, including duplicates among the left entries themselves.
            foreach (var item in links)
            {
                newlist.Add(item);
            }

            // A right entry is added only if no left entry has the same right value (the record
            // the lists read); left always wins.
            foreach (var item in rechts)
            {
                var found = false;
                foreach (var item2 in links)
                {
                    if (item2.RechterWert == item.RechterWert)
                        found = true;
                }
                if (!found)
                {
                    newlist.Add(item);
                }
            }
            return newlist;
        }

        /// <summary>
        /// Dreht links und rechts um. Links wird rechts und umgekehrt
        /// </summary>
        /// <param name="links"></param>
        /// <returns></returns>
        public static KeyZuordnungCollection SwapZuordnungen(KeyZuordnungCollection links)
        {
            if (null == links)
                return null;
            var newlist = new KeyZuordnungCollection();
            foreach (var item in links)
            {
                // The swapped entry keeps the original matrix and gets no Id, unlike the migrated
                // entries.
                var newitem = new KeyZuordnung((KeyMatrix)item.Zuordnung) { RechterWert = item.LinkerWert, LinkerWert = item.RechterWert };
                newlist.Add(newitem.CheckForEmpty());
            }
            return newlist;
        }
    }
}
