/*
 * Writes a fixed set of demo records to the database and reports progress as text messages.
 * GenerateDemo works through the entity types in a fixed order: persons, cylinders, locking
 * systems, keys, loans and key boxes, then doors, objects, plants, properties and object
 * assignments only when object features are on, and finally standard assignments. For each type it
 * builds a collection, writes each item with create set, checks the static LastError, reads the
 * item back by Id and, for most types, adds a "new" history entry. Failures are logged to
 * Nachrichten and the run carries on. Only a null collection ends the run early, and records
 * already written stay in place.
 */
using System;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Texte;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
  [System.Diagnostics.CodeAnalysis.SuppressMessage(
    "Microsoft.Maintainability",
    "CA1506:AvoidExcessiveClassCoupling",
    Justification = "Globale Verkopplung notwendig")]
  public partial class CreateRandomData
  {

    /// <summary>
    /// Seeded with a fixed value in the constructor, so this generator gives the same sequence of
    /// values on every run of the same runtime.
    /// </summary>
    private Random anrede;
    /// <summary>
    /// Seeded separately from anrede with its own fixed value, so the two sequences are independent
    /// of each other but repeat from run to run.
    /// </summary>
    private Random bestand;

    /// <summary>
    /// The log that GenerateDemo appends to. It holds one string per step or failure, with "$$$$$"
    /// lines between the sections for each entity type.
    /// </summary>
    private ObservableCollection<string> myNachrichten;
    /// <summary>
    /// Returns the backing instance itself rather than a copy. A caller that subscribes to its
    /// CollectionChanged event sees each message as soon as GenerateDemo adds it.
    /// </summary>
    public ObservableCollection<string> Nachrichten
    {
      get
      {
        return myNachrichten;
      }
    }

    /// <summary>
    /// The two seeds are fixed constants, so two instances built this way produce identical random
    /// sequences.
    /// </summary>
    public CreateRandomData()
    {
      anrede = new Random(234);
      bestand = new Random(442);
      myNachrichten = new ObservableCollection<string>();
    }

    /// <summary>
    /// Each entity section follows the same pattern: build, write, check errors, read back, and
    /// usually record history. A write error or a missing read-back only adds a message and the
    /// loop moves on to the next item, so one failed record never stops the run. The method returns
    /// early only when a Create method gives null, and every section before that point has already
    /// been written.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
      "Microsoft.Maintainability",
      "CA1502:AvoidExcessiveComplexity",
      Justification = "Sonderfälle, Komplexität ist nachrangig")]
    public void GenerateDemo()
    {

      // The separator comes before the start message, so the log opens with a section marker.
      myNachrichten.Add("$$$$$");
      myNachrichten.Add("Starting Creating demodata");
      KeyPersonCollection thePersons = CreatePersonen();
      // A null person collection ends the run before anything is written, and no section separator
      // is added.
      if (thePersons == null)
      {
        return;
      }

      myNachrichten.Add("$$$$$");
      foreach (KeyPerson onePerson in thePersons)
      {
        myNachrichten.Add("Writing data for " + onePerson.AnredeName);
        // LastError is static state on DatenbankKeyPerson and describes the most recent operation.
        // It has to be read straight after this write, before any other call that could overwrite
        // it.
        DatenbankKeyPerson.SchreibePerson(
            onePerson,
            create: true
            );
        KeyErrorEventArg theError = DatenbankKeyPerson.LastError;
        // A FehlerCode of 0 means the write succeeded. For any other code, FehlerText is appended
        // right after the word "Person" with no space or separator between them.
        if (theError.FehlerCode != 0)
        {
          myNachrichten.Add("Error during writing Person" + theError.FehlerText);
        }
        // Reading the record back by Id confirms it really is stored. This check runs even when
        // the write reported an error, so a single failure can produce two messages.
        if (DatenbankKeyPerson.LesePerson(onePerson.Id) == null)
        {
          // Uses Adresse.Name1 rather than AnredeName, which the earlier progress message used. A
          // null Adresse would throw here instead of logging.
          myNachrichten.Add("Cannot find dataset for " + onePerson.Adresse.Name1 + " Syncid " + onePerson.SyncId);
        }
        // A separate "new" history entry is created for each person, in addition to the write made
        // with create set.
        if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            onePerson,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
        {
          myNachrichten.Add("Cannot create history for " + onePerson.Id);
        }
      }
      // Cylinders are written only after every person has been processed. A null collection stops
      // the run, but the persons already written stay in the database.
      KeyZylinderCollection theCylinders = CreateZylinder();
      if (theCylinders == null)
      {
        return;
      }

      myNachrichten.Add("$$$$$");
      foreach (KeyZylinder oneCyl in theCylinders)
      {
        myNachrichten.Add("Writing data for " + oneCyl.Bezeichnung);
        DatenbankKeyZylinder.SchreibeZylinder(
            oneCyl,
            create: true
            );
        KeyErrorEventArg theError = DatenbankKeyZylinder.LastError;
        if (theError.FehlerCode != 0)
        {
          myNachrichten.Add("Error during writing Cylinder" + theError.FehlerText);
        }
        if (DatenbankKeyZylinder.LeseZylinder(oneCyl.Id) == null)
        {
          myNachrichten.Add("Cannot find dataset for " + oneCyl.Bezeichnung + " Syncid " + oneCyl.SyncId);
        }
        // The history call passes null as its first argument and the new cylinder as its second,
        // the same pattern the other history-recording sections use.
        if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            oneCyl,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
        {
          myNachrichten.Add("Cannot create history for " + oneCyl.Id);
        }
      }
      // Locking systems follow the same pattern, with write, read-back and history entry.
      KeySchliessanlageCollection theAnlagen = CreateSchliessanlagen();
      if (theAnlagen == null)
      {
        return;
      }

      myNachrichten.Add("$$$$$");
      foreach (KeySchliessanlage oneAnlage in theAnlagen)
      {
        myNachrichten.Add("Writing data for " + oneAnlage.Bezeichnung);
        DatenbankKeySchliessanlage.SchreibeSchliessanlage(
            oneAnlage,
            create: true
            );
        KeyErrorEventArg theError = DatenbankKeySchliessanlage.LastError;
        if (theError.FehlerCode != 0)
        {
          myNachrichten.Add("Error during writing Anlage" + theError.FehlerText);
        }
        if (DatenbankKeySchliessanlage.LeseSchliessanlage(oneAnlage.Id) == null)
        {
          myNachrichten.Add("Cannot find dataset for " + oneAnlage.Bezeichnung + " Syncid " + oneAnlage.SyncId);
        }
        if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            oneAnlage,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
        {
          myNachrichten.Add("Cannot create history for " + oneAnlage.Id);
        }
      }

      // For keys the progress line shows Nummer, but the missing-record message shows Praegung
      // together with SyncId.
      KeySchluesselCollection theKeys = CreateSchluessel();
      if (theKeys == null)
      {
        return;
      }

      myNachrichten.Add("$$$$$");
      foreach (KeySchluessel oneKey in theKeys)
      {
        myNachrichten.Add("Writing data for " + oneKey.Nummer);
        DatenbankKeySchluessel.SchreibeSchluessel(
            oneKey,
            create: true
            );
        KeyErrorEventArg theError = DatenbankKeySchluessel.LastError;
        if (theError.FehlerCode != 0)
        {
          myNachrichten.Add("Error during writing Key" + theError.FehlerText);
        }
        if (DatenbankKeySchluessel.LeseSchluessel(oneKey.Id) == null)
        {
          myNachrichten.Add("Cannot find dataset for " + oneKey.Praegung + " Syncid " + oneKey.SyncId);
        }
        if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            oneKey,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
        {
          myNachrichten.Add("Cannot create history for " + oneKey.Id);
        }
      }
      // Loans are the first type written without a history entry. Their only checks are LastError
      // and the read-back.
      KeyEntleiheCollection theEntleihen = CreateEntleihen();
      if (theEntleihen == null)
      {
        return;
      }
      myNachrichten.Add("$$$$$");
      foreach (KeyEntleihe oneEntleihe in theEntleihen)
      {
        myNachrichten.Add("Writing data for " + oneEntleihe.Id);

        // Unlike the other writes, this call also passes a journal type, and here it is always
        // KeyJournalTyp.Entleihe.
        DatenbankKeyEntleihe.SchreibeEntleihe(
            oneEntleihe,
            create: true,
            mode: KeyJournalTyp.Entleihe);
        KeyErrorEventArg theError = DatenbankKeyEntleihe.LastError;
        if (theError.FehlerCode != 0)
        {
          myNachrichten.Add("Error during writing Entleihe" + theError.FehlerText);
        }
        if (DatenbankKeyEntleihe.LeseEntleihe(oneEntleihe.Id) == null)
        {
          myNachrichten.Add("Cannot find dataset for " + oneEntleihe.Id);
        }
      }
      // Key boxes come from CreateSchluesselkasten, which always returns a non-null collection, so
      // the early return below cannot happen for this step.
      KeySchluesselkastenCollection theSKs = CreateSchluesselkasten();
      if (theSKs == null)
      {
        return;
      }
      myNachrichten.Add("$$$$$");
      foreach (KeySchluesselkasten oneSK in theSKs)
      {
        myNachrichten.Add("Writing data for " + oneSK.Id);
        DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(
            oneSK,
            create: true
            );
        KeyErrorEventArg theError = DatenbankKeySchluesselkasten.LastError;
        if (theError.FehlerCode != 0)
        {
          myNachrichten.Add("Error during writing Schluesselkasten" + theError.FehlerText);
        }
        if (DatenbankKeySchluesselkasten.LeseSchluesselkasten(oneSK.Id) == null)
        {
          myNachrichten.Add("Cannot find dataset for " + oneSK.Id);
        }
        if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            oneSK,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
        {
          myNachrichten.Add("Cannot create history for " + oneSK.Id);
        }
      }
      // When HasObjektFeatures is false, doors, objects, plants, properties and object assignments
      // are all skipped, and the run goes straight to the standard assignments.
      if (KeyMainVorgaben.HasObjektFeatures)
      {
        // CreateTueren always returns ten entries, so this null check does not stop the run.
        KeyTuerCollection theTueren = CreateTueren();
        if (theTueren == null)
        {
          return;
        }

        myNachrichten.Add("$$$$$");
        foreach (KeyTuer oneTuer in theTueren)
        {
          myNachrichten.Add("Writing data for " + oneTuer.Id);
          DatenbankKeyTuer.SchreibeTuer(
              oneTuer,
              create: true
              );
          KeyErrorEventArg theError = DatenbankKeyTuer.LastError;
          if (theError.FehlerCode != 0)
          {
            myNachrichten.Add("Error during writing Tuer" + theError.FehlerText);
          }
          if (DatenbankKeyTuer.LeseTuer(oneTuer.Id) == null)
          {
            myNachrichten.Add("Cannot find dataset for " + oneTuer.Id);
          }
          if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            oneTuer,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
          {
            myNachrichten.Add("Cannot create history for " + oneTuer.Id);
          }
        }
        // CreateObjekte always returns ten entries, each built from a fixed GUID string.
        KeyObjektCollection theObjekte = CreateObjekte();
        if (theObjekte == null)
        {
          return;
        }

        myNachrichten.Add("$$$$$");
        foreach (KeyObjekt one in theObjekte)
        {
          myNachrichten.Add("Writing data for " + one.Id);
          DatenbankKeyObjekt.SchreibeObjekt(
              one,
              create: true
              );
          KeyErrorEventArg theError = DatenbankKeyObjekt.LastError;
          if (theError.FehlerCode != 0)
          {
            myNachrichten.Add("Error during writing Objekt" + theError.FehlerText);
          }
          if (DatenbankKeyObjekt.LeseObjekt(one.Id) == null)
          {
            myNachrichten.Add("Cannot find dataset for " + one.Id);
          }
          if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            one,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
          {
            myNachrichten.Add("Cannot create history for " + one.Id);
          }
        }

        // Plants (KeyAnlage) are a different type from the locking systems (KeySchliessanlage)
        // written earlier. Both log "Error during writing Anlage" on failure, so the two can only
        // be told apart by their position in the log.
        KeyAnlageCollection theAnlagenObj = CreateAnlagen();
        if (theAnlagenObj == null)
        {
          return;
        }

        myNachrichten.Add("$$$$$");
        foreach (KeyAnlage one in theAnlagenObj)
        {
          myNachrichten.Add("Writing data for " + one.Id);
          DatenbankKeyAnlage.SchreibeAnlage(
              one,
              create: true
              );
          KeyErrorEventArg theError = DatenbankKeyAnlage.LastError;
          if (theError.FehlerCode != 0)
          {
            myNachrichten.Add("Error during writing Anlage" + theError.FehlerText);
          }
          if (DatenbankKeyAnlage.LeseAnlage(one.Id) == null)
          {
            myNachrichten.Add("Cannot find dataset for " + one.Id);
          }
          if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            one,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
          {
            myNachrichten.Add("Cannot create history for " + one.Id);
          }
        }
        // CreateLiegenschaften always returns three entries.
        KeyLiegenschaftCollection theLiegenschaften = CreateLiegenschaften();
        if (theLiegenschaften == null)
        {
          return;
        }

        myNachrichten.Add("$$$$$");
        foreach (KeyLiegenschaft one in theLiegenschaften)
        {
          myNachrichten.Add("Writing data for " + one.Id);
          DatenbankKeyLiegenschaft.SchreibeLiegenschaft(
              one,
              create: true
              );
          KeyErrorEventArg theError = DatenbankKeyLiegenschaft.LastError;
          if (theError.FehlerCode != 0)
          {
            myNachrichten.Add("Error during writing Liegenschaft" + theError.FehlerText);
          }
          if (DatenbankKeyLiegenschaft.LeseLiegenschaft(one.Id) == null)
          {
            myNachrichten.Add("Cannot find dataset for " + one.Id);
          }
          if (!DatenbankHistorieHelper.ErstelleHistorie(
            null,
            one,
            KeyEintragstyp.EintragstypNeuAnlage
            ))
          {
            myNachrichten.Add("Cannot create history for " + one.Id);
          }
        }

        // Object assignments are written through the same DatenbankKeyZuordnung as the standard
        // assignments below. Like loans, they get no history entry.
        KeyZuordnungCollection theZuordnungenObjekte = CreateZuordnungenObject();
        if (theZuordnungenObjekte == null)
        {
          return;
        }

        myNachrichten.Add("$$$$$");
        // The item variable is named one in this loop and in the others inside the feature block.
        foreach (KeyZuordnung one in theZuordnungenObjekte)
        {
          myNachrichten.Add("Writing data for " + one.Id);
          DatenbankKeyZuordnung.SchreibeZuordnung(
              one,
              create: true
              );
          KeyErrorEventArg theError = DatenbankKeyZuordnung.LastError;
          if (theError.FehlerCode != 0)
          {
            myNachrichten.Add("Error during writing Zuordnung" + theError.FehlerText);
          }
          if (DatenbankKeyZuordnung.LeseZuordnung(one.Id) == null)
          {
            myNachrichten.Add("Cannot find dataset for " + one.Id);
          }
        }
      }
      // Standard assignments are written whether or not object features are on. When they are on,
      // this step runs after the object assignments.
      KeyZuordnungCollection theZuordnungenStandard = CreateZuordnungenStandard();
      if (theZuordnungenStandard == null)
      {
        return;
      }

      myNachrichten.Add("$$$$$");
      foreach (KeyZuordnung one in theZuordnungenStandard)
      {
        myNachrichten.Add("Writing data for " + one.Id);
        DatenbankKeyZuordnung.SchreibeZuordnung(
            one,
            create: true
            );
        // The same static LastError is reused for each assignment, so it must be read before the
        // read-back call below runs.
        KeyErrorEventArg theError = DatenbankKeyZuordnung.LastError;
        if (theError.FehlerCode != 0)
        {
          myNachrichten.Add("Error during writing Zuordnung" + theError.FehlerText);
        }
        if (DatenbankKeyZuordnung.LeseZuordnung(one.Id) == null)
        {
          myNachrichten.Add("Cannot find dataset for " + one.Id);
        }
      }
    }

    /// <summary>
    /// Builds three key boxes, each from GetSchluesselkasten with a fixed GUID string, so every run
    /// uses the same inputs. It never returns null.
    /// </summary>
    private KeySchluesselkastenCollection CreateSchluesselkasten()
    {
      // The collection initializer calls Add once per entry in the listed order, so the key boxes
      // are written in this order later.
      KeySchluesselkastenCollection theReturn = new KeySchluesselkastenCollection
      {
        GetSchluesselkasten("{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}"),
        GetSchluesselkasten("{2d46f9bb-8926-4657-95bf-284bc0de3b69}"),
        GetSchluesselkasten("{526086a1-266b-4523-8314-c31faa7aa571}")
      };
      return theReturn;
    }

    /// <summary>
    /// Builds ten doors from fixed GUID strings, in the listed order. The result is never null.
    /// </summary>
    private KeyTuerCollection CreateTueren()
    {
      KeyTuerCollection theReturn = new KeyTuerCollection
      {
        GetTuer("{f87aad63-fd87-4d6e-b077-a17b9d91c39b}"),
        GetTuer("{ca7113ed-a4cf-436d-aef3-8593af202954}"),
        GetTuer("{ddb120a0-7e81-4d21-b1ec-10cad7b7dd20}"),
        GetTuer("{61635847-f264-42e5-8311-a6394683dd3c}"),
        GetTuer("{c7981b99-539e-467c-bb93-444a16f88afc}"),
        GetTuer("{d8cd5f05-8570-451a-a3b4-f284777c85b8}"),
        GetTuer("{c593c497-d740-4f40-a2a5-ccdd0ee7deec}"),
        GetTuer("{f040a96e-10f4-496a-b4ca-9126ad38b497}"),
        GetTuer("{5a10c4fb-d2ff-4f5c-bb1c-21b6824ccbba}"),
        GetTuer("{f785c3c1-3b6f-4c35-b83d-1fb523c1770b}")
      };
      return theReturn;
    }

    /// <summary>
    /// Builds ten objects from fixed GUID strings, which give the same inputs on every run.
    /// </summary>
    private KeyObjektCollection CreateObjekte()
    {
      KeyObjektCollection theReturn = new KeyObjektCollection
      {
        GetObjekt("{94405fd0-8bd4-4479-bb1a-8332c787e5e6}"),
        GetObjekt("{b8b6f50e-3396-4013-8b45-8083fa63f742}"),
        GetObjekt("{57b195f5-eafd-4feb-b774-c44003e3f6e4}"),
        GetObjekt("{5de3730f-22ee-4580-b8b4-07124854d551}"),
        GetObjekt("{22865742-aa4b-48e4-ac61-66cd68f107db}"),
        GetObjekt("{15d8387c-36de-4f9d-a4ea-1cf0312bcd15}"),
        GetObjekt("{4d3457ba-f1d3-4a9e-9a8c-8e82d189f8ef}"),
        GetObjekt("{010dd403-f4b5-448f-931e-5029695e209e}"),
        GetObjekt("{802352c8-8832-4c38-8f94-1cfdb2428f6c}"),
        GetObjekt("{09385545-94a3-4117-92f4-fe790166775c}")
      };
      return theReturn;
    }

    /// <summary>
    /// Builds five plants from fixed GUID strings. They are written after the objects and before
    /// the properties.
    /// </summary>
    private KeyAnlageCollection CreateAnlagen()
    {
      KeyAnlageCollection theReturn = new KeyAnlageCollection
      {
        GetAnlage("{508b36e4-9df7-458f-a4cc-5be6ba33ce1f}"),
        GetAnlage("{b2885594-87db-4e01-bd2b-757a18341093}"),
        GetAnlage("{e65e2b2f-b19c-4f02-8f1b-a49013960bff}"),
        GetAnlage("{9b865d50-2c50-462e-ba94-3dc712587bc6}"),
        GetAnlage("{1107b82f-1bfd-4533-b9ca-38069c956251}")
      };
      return theReturn;
    }

    /// <summary>
    /// Builds three properties from fixed GUID strings. They are the last collection in the feature
    /// block before the object assignments.
    /// </summary>
    private KeyLiegenschaftCollection CreateLiegenschaften()
    {
      KeyLiegenschaftCollection theReturn = new KeyLiegenschaftCollection
      {
        GetLiegenschaft("{1b3a7b7e-8013-4e8e-aee1-4f562091692b}"),
        GetLiegenschaft("{942a403f-33af-4b52-85fc-b0efa494f985}"),
        GetLiegenschaft("{a850da99-cc7b-4b8a-a99f-fb96cfa574c8}")
      };
      return theReturn;
    }

  }
}
