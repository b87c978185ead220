/*
 * Builds KeyZuordnung links from CSV and writes them to the database; each link is a left and
 * right value tagged with a matrix type. ImportFromCsvAll reads the current layout, which carries
 * the matrix type in a column. ImportFromCsvOldVersion reads the older layout, whose matrix type
 * comes from the inherited PlanMatrix setting, so PlanMatrix must be set before records are fed
 * in. A SchliessanlageObjekt row can yield up to three links, and FindNotInListe keeps the derived
 * ones unique in the list. SaveToDatenbank clears existing links unless appending, then writes in
 * order and stops at the first failed write.
 */
using KBCsv;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyZuordnungCsv : ImportCsv
    {
        #region Constructor ************************************************************************************************************************************

        public ImportKeyZuordnungCsv()
        {
            SetListe(new ObservableCollection<KeyZuordnung>());
        }

        #endregion Constructor

        #region Methods ****************************************************************************************************************************************

        public override void ImportFromCsvAll(DataRecord record)
        {
            // Column layout: 0 id, 1 left value, 2 right value, 3 superior, 4 matrix type. A
            // non-numeric type leaves Zuordnung at its default.
            KeyZuordnung zuordnung = new KeyZuordnung {Id = record[0], LinkerWert = record[1], RechterWert = record[2],
                                                       Superior = record[3]};
            if (int.TryParse(record[4], out int result))
            {
                zuordnung.Zuordnung = result;
            }

            AddToDone();
            if (zuordnung.IsValid())
            {
                (Liste as ObservableCollection<KeyZuordnung>).Add(zuordnung);
            }
        }

        public override void ImportFromCsvOldVersion(DataRecord record)
        {
            // If PlanMatrix matches no case, this stays null and the record is neither counted nor
            // added.
            KeyZuordnung zuordnung = null;
            // Older exports wrote a separate file per matrix; ZylinderTuer and SchliessanlageObjekt
            // keep column order, the others swap columns 1 and 2 into left and right.
            switch (PlanMatrix)
            {
                case KeyMatrix.ZylinderTuer:
                    zuordnung = new KeyZuordnung {Id = record[0], LinkerWert = record[1], RechterWert = record[2],
                                                  Zuordnung = (int)PlanMatrix};
                    break;
                case KeyMatrix.ZylinderSchliessanlage:
                    // Example: the row "id1,A,B" gives left B and right A, tagged
                    // ZylinderSchliessanlage.
                    zuordnung = new KeyZuordnung {Id = record[0], LinkerWert = record[2], RechterWert = record[1],
                                                  Zuordnung = (int)PlanMatrix};
                    break;
                case KeyMatrix.ObjektAnlage:
                    zuordnung = new KeyZuordnung { Id = record[0], LinkerWert = record[2], RechterWert = record[1],
                                                   Zuordnung= (int) PlanMatrix};
                    break;
                case KeyMatrix.Schliessplan:
                    zuordnung = new KeyZuordnung { Id = record[0], LinkerWert = record[2], RechterWert = record[1],
                                                   Zuordnung= (int) PlanMatrix };
                    break;
                case KeyMatrix.SchluesselSchliessanlage:
                    zuordnung = new KeyZuordnung { Id = record[0], LinkerWert = record[2], RechterWert = record[1],
                                                   Zuordnung= (int) PlanMatrix };
                    break;
                case KeyMatrix.SchliessanlageObjekt:
                    {
                        zuordnung = new KeyZuordnung {Id = record[0], LinkerWert = record[1], RechterWert = record[2],
                                                      Zuordnung = (int)PlanMatrix};

                        // Example: the row "id1,anl,obj,top" yields the main link anl to obj, plus
                        // top to anl as SchliessanlageAnlage and top to obj as ObjektAnlage.
                        if (!string.IsNullOrEmpty(record[3]))   //  Oberobjekt, hat zwei Matrix Eintraege, wenn vorhanden
                        {
                            // The row's own id already belongs to the main link, so each derived
                            // link gets a fresh Guid.
                            KeyZuordnung zua = new KeyZuordnung { Id = Guid.NewGuid().ToString(), LinkerWert = record[3], RechterWert = record[1],
                                                                            Zuordnung= (int) KeyMatrix.SchliessanlageAnlage };
                            if (zua != null)
                            {
                                // Derived links are counted even when a duplicate check then skips
                                // them.
                                AddToDone();
                                // Many objects under the same parent and the same system would
                                // each produce the same top-to-anl link. The duplicate check keeps
                                // only the first one.
                                if (zua.IsValid() && FindNotInListe(zua))
                                {
                                    (Liste as ObservableCollection<KeyZuordnung>).Add(zua);
                                }
                            }

                            KeyZuordnung zuo = new KeyZuordnung { Id = Guid.NewGuid().ToString(), LinkerWert = record[3], RechterWert = record[2],
                                                                            Zuordnung= (int) KeyMatrix.ObjektAnlage };
                            if (zuo != null)
                            {
                                AddToDone();
                                if (zuo.IsValid() && FindNotInListe(zuo))
                                {
                                    (Liste as ObservableCollection<KeyZuordnung>).Add(zuo);
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // The main link is added without a duplicate check, unlike the derived links.
            if (zuordnung != null)
            {
                AddToDone();
                if (zuordnung.IsValid())
                {
                    (Liste as ObservableCollection<KeyZuordnung>).Add(zuordnung);
                }
            }
        }

        /// <summary>
        /// Returns true when the list is empty or no entry has the same left value, right value and
        /// type. Id is not compared, so two links that differ only in Id count as the same.
        /// </summary>
        private bool FindNotInListe(KeyZuordnung zuordnung)
        {
            return Liste is ObservableCollection<KeyZuordnung> l && l.Count > 0 && l.Where(x => (x.RechterWert == zuordnung.RechterWert) &&
                                                                                                     (x.LinkerWert == zuordnung.LinkerWert) &&
                                                                                                     (zuordnung.Zuordnung == x.Zuordnung)).Any()
                ? false
                : true;
        }

        /// <summary>
        /// Records passed here are ignored and not counted.
        /// </summary>
        public override void ImportFromSplan(DataRecord record)
        {
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeyZuordnung.RemoveAll();
            }

            if (Liste is ObservableCollection<KeyZuordnung> l && l.Count > 0)
            {
                foreach (KeyZuordnung zuordnung in l)
                {
                    // A false result ends the save, and entries written before it stay in the
                    // database.
                    if (!DatenbankKeyZuordnung.SchreibeZuordnung(zuordnung, true))
                    {
                        return;
                    }

                    AddToAnzahl();
                }
            }
        }

        #endregion Methods
    }
}
