/*
 * Runs database queries on background tasks and keeps one in-memory collection for each kind of
 * entity, which callers can read back. Each GetTaskDaten member starts a new task with
 * Task.Factory.StartNew. The task runs one query and hands the result to LongGetCollection, which
 * wraps it in a CollectionTask marked successful. The group queries differ only in returning null
 * when group features are off. The collection fields are assigned only in the constructor and the
 * Set methods, so the read properties return whatever was stored last. Errors from the file
 * management object and from the per-call metadata objects go through Daten_ErrorFired into the
 * shared static LastError and the ErrorFired event. Exceptions thrown inside a query task do not
 * take that route.
 */
using System;
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Abfragen;
using MongoDB.Bson;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
	/// <summary>
	/// Each instance holds its own collections and its own file management object. LastError is
	/// static, so it is shared by all instances and threads, and an error from one instance
	/// overwrites the one another instance stored.
	/// </summary>
	public class BusinessDaten
	{
		#region Members

		// Objektliste
		private KeyAnlageCollection myAnlagendaten;
		/// <summary>
		/// Apart from mySchluesselkastenDefinitionen, each collection field backs a read property
		/// that returns the field's current value and a Set method that overwrites it. A read after
		/// a Set therefore sees the new value.
		/// </summary>
		private KeyFileInfoCollection myDateien;
		private KeyEntleiheCollection myEntleihedaten;
		private KeyHistorieDataCollection myHistoriedaten;
		private KeyLageplanCollection myLageplandaten;
		private KeyLiegenschaftCollection myLiegenschaftdaten;
		private KeyObjektCollection myObjektedaten;
		private KeyPersonCollection myPersonendaten;
		private KeySchliessanlageCollection mySchliessanlagendaten;
		private KeySchluesselCollection mySchluesseldaten;
		/// <summary>
		/// mySchluesselEntleihedaten, myZylinderEntleihedaten, mySchluesselRueckgabedaten and
		/// myZylinderRueckgabedaten are not assigned in the constructor. Their properties return
		/// null until the matching Set method has been called, so callers reading them first must
		/// handle null.
		/// </summary>
		private KeySchluesselEntleiheCollection mySchluesselEntleihedaten;
		private KeySchluesselgruppeCollection mySchluesselgruppedaten;
		private KeySchluesselkastenCollection mySchluesselkastendaten;
		private KeySchluesselRueckgabeCollection mySchluesselRueckgabedaten;
		private KeyTuerCollection myTuerendaten;
		private KeyZylinderCollection myZylinderdaten;
		private KeyZylinderEntleiheCollection myZylinderEntleihedaten;
		private KeyZylinderRueckgabeCollection myZylinderRueckgabedaten;
		private SchluesselkastenDatenCollection mySchluesselkastenDefinitionen;

		/// <summary>
		/// Created once per instance in the constructor. GetTaskDatenAlleDateien,
		/// GetTaskDatenAlleDokumente and ListeAllerDateien all call into this same object, so it
		/// can be in use on the caller's thread and on task threads at the same time.
		/// </summary>
		private DatenbankDateiManagement myDatenbankDateiManagement;

		/// <summary>
		/// Being static and public, it holds the most recent error from any instance. Each new
		/// error replaces it rather than adding to it. Until the first error arrives, it keeps the
		/// initial value built with code 0.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

		/// <summary>
		/// Raised by Daten_ErrorFired with this instance as sender. It carries errors from the file
		/// management object and from the metadata objects that GetFileInfoBsonDocument creates,
		/// but not exceptions thrown inside the query tasks.
		/// </summary>
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

		#endregion

    /// <summary>
    /// Creates the collections that the properties read and the file management object, then
    /// subscribes to that object's errors. No query method is called here; later data comes through
    /// the tasks and the Set methods.
    /// </summary>
    public BusinessDaten()
    {
      mySchluesseldaten = new KeySchluesselCollection();
      myZylinderdaten = new KeyZylinderCollection();
      myPersonendaten = new KeyPersonCollection();
      myTuerendaten = new KeyTuerCollection();
      mySchluesselkastendaten = new KeySchluesselkastenCollection();
      mySchliessanlagendaten = new KeySchliessanlageCollection();
      myObjektedaten = new KeyObjektCollection();
      myAnlagendaten = new KeyAnlageCollection();
      myLiegenschaftdaten = new KeyLiegenschaftCollection();
      myHistoriedaten = new KeyHistorieDataCollection();
      myEntleihedaten = new KeyEntleiheCollection();
      mySchluesselgruppedaten = new KeySchluesselgruppeCollection();
      myLageplandaten = new KeyLageplanCollection();
      myDateien = new KeyFileInfoCollection();
      mySchluesselkastenDefinitionen = new SchluesselkastenDatenCollection();
      myDatenbankDateiManagement = new DatenbankDateiManagement();
      // Subscribing here ties the file management object's error reports to this instance for its
      // whole lifetime. Every error it raises during the file tasks or ListeAllerDateien therefore
      // reaches LastError and ErrorFired.
      myDatenbankDateiManagement.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
    }

    /// <summary>
    /// Returns the field as it stands: either the collection created in the constructor or whatever
    /// SetAnlageDaten last stored.
    /// </summary>
    public KeyAnlageCollection Anlagendaten => myAnlagendaten;

    public KeyFileInfoCollection Dateien => myDateien;

    public KeyEntleiheCollection Entleihedaten => myEntleihedaten;

    #region Properties - Get Collections

    /// <summary>
    /// Every read of this property, like the other GetTaskDaten members, starts a new task and runs
    /// the query again, so reading it twice gives two tasks and two queries. StartNew queues the
    /// work on TaskScheduler.Current. That is the thread pool unless the read happens inside a task
    /// running on another scheduler.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleAktivePersonen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      // An exception thrown by the query faults the returned task and skips LongGetCollection. It
      // is not passed to ErrorFired, so callers see it only when they wait on the task or read its
      // result.
      return LongGetCollection(DatenbankKeyPerson.AlleAktivePersonen());
    });

    public Task<CollectionTask> GetTaskDatenAlleAnlagendaten => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyAnlage.ListeAllerAnlagen());
    });

    public Task<CollectionTask> GetTaskDatenAlleAusleihbarenSchluessel => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluessel.AlleAusleihbarenSchluessel());
    });

    public Task<CollectionTask> GetTaskDatenNullBestandSchluessel => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluessel.AlleNullBestandSchluessel());
    });

    public Task<CollectionTask> GetTaskDatenAlleAusleihbarenSchluesselExtended => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluessel.AlleAusleihbarenSchluesselExtended());
    });

    public Task<CollectionTask> GetTaskDatenAlleAusleihbarenZylinder => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyZylinder.AlleAusleihbarenZylinder());
    });

    /// <summary>
    /// Unlike the neighbouring tasks, this query goes through the instance's
    /// myDatenbankDateiManagement rather than a static query class. Errors that object reports are
    /// routed to ErrorFired by the constructor's subscription.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleDateien => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(myDatenbankDateiManagement.ListAllerDateien());
    });

    /// <summary>
    /// Runs the same query as GetTaskDatenAlleDateien, but synchronously on the caller's thread. It
    /// returns the collection directly instead of wrapping it in a CollectionTask, and does not
    /// store the result in myDateien.
    /// </summary>
    public KeyFileInfoCollection ListeAllerDateien()
    {
      return myDatenbankDateiManagement.ListAllerDateien();
    }

    /// <summary>
    /// Also synchronous on the caller's thread. entitaet is passed unchanged, and the call goes to
    /// a static class rather than to myDatenbankDateiManagement.
    /// </summary>
    public KeyEntityFileCollection ListeAllerDateienEinerEntitaet(string entitaet)
    {
      return DatenbankEntityFileManagement.ListEntityFilesEinerEntity(entitaet);
    }

    public Task<CollectionTask> GetTaskDatenAlleBelegDokumente => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyDocument.AlleBelegDokumente());
    });

    /// <summary>
    /// Dokumente come from the same file management object as the Dateien task, while the Beleg
    /// documents above come from the static DatenbankKeyDocument class.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleDokumente => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(myDatenbankDateiManagement.ListAllerDokumente());
    });

    public Task<CollectionTask> GetTaskDatenAlleDauerEntleihen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyEntleihe.AlleDauerEntleihen());
    });

    public Task<CollectionTask> GetTaskDatenAlleDauerEntleiheInformationen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyEntleiheInformationen.AlleDauerEntleihen());
    });

    public Task<CollectionTask> GetTaskDatenAlleEntleihen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyEntleihe.AlleEntleihen());
    });

    public Task<CollectionTask> GetTaskDatenAlleEntleiheInformationen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyEntleiheInformationen.AlleEntleihen());
    });

    /// <summary>
    /// Key loans come from DatenbankKeySchluesselEntleihe here. GetTaskDatenAlleSchluesselEntleihen
    /// further down asks DatenbankKeyEntleihe, and the Informationen variant asks
    /// DatenbankKeyEntleiheInformationen. These are separate queries and are never combined.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleEntliehenenSchluessel => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluesselEntleihe.AlleSchluesselEntleihen());
    });

    public Task<CollectionTask> GetTaskDatenAlleEntliehenenSchluesselInformationen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyEntleiheInformationen.AlleSchluesselEntleihen());
    });

    public Task<CollectionTask> GetTaskDatenAlleEntliehenenZylinderInformationen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyEntleiheInformationen.AlleZylinderEntleihen());
    });

    public Task<CollectionTask> GetTaskDatenAlleFreigebeneSchluessel => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluessel.AlleFreigegebenenSchluessel());
    });

    public Task<CollectionTask> GetTaskDatenAlleFreigegebenenZylinder => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyZylinder.AlleFreigegebenenZylinder());
    });

    public Task<CollectionTask> GetTaskDatenAlleGesperrteSchluessel => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluessel.AlleGesperrteSchluessel());
    });

    public Task<CollectionTask> GetTaskDatenAlleGesperrteZylinder => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyZylinder.AlleGesperrteZylinder());
    });

    public Task<CollectionTask> GetTaskDatenAlleLageplaene => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyLageplan.ListeAllerLageplaene());
    });

    public Task<CollectionTask> GetTaskDatenAlleLiegenschaften => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyLiegenschaft.ListeAllerLiegenschaften());
    });

    public Task<CollectionTask> GetTaskDatenAlleObjekte => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyObjekt.ListeAllerObjekte());
    });

    public Task<CollectionTask> GetTaskDatenAllePersonen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyPerson.ListeAllerPersonen());
    });

    /// <summary>
    /// ConvertToPersonen runs inside the task, so both the loan query and the conversion happen off
    /// the caller's thread. The task's collection holds persons, not the loan records that
    /// GetTaskDatenAlleEntliehenenSchluessel returns from the same query.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAllePersonenMitEntliehenenSchluessel => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluesselEntleihe.AlleSchluesselEntleihen().ConvertToPersonen());
    });

    /// <summary>
    /// Same pattern for cylinders: it runs the query that
    /// GetTaskDatenEntleiheDatenAlleEntliehenenZylinder uses and converts the loans to persons
    /// inside the task.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAllePersonenMitEntliehenenZylindern => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyZylinderEntleihe.AlleZylinderEntleihen().ConvertToPersonen());
    });

    public Task<CollectionTask> GetTaskDatenAlleReservierteZylinder => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyZylinder.AlleReservierteZylinder());
    });

    public Task<CollectionTask> GetTaskDatenAlleSchliessanlagen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchliessanlage.ListeAllerSchliessanlagen());
    });

    public Task<CollectionTask> GetTaskDatenAlleSchluessel => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluessel.ListeAllerSchluessel());
    });

    public Task<CollectionTask> GetTaskDatenAlleSchluesselEntleihen => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyEntleihe.AlleSchluesselEntleihen());
    });

    /// <summary>
    /// Unlike the other parameterless task properties, this one can return null instead of a task.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleSchluesselgruppen
    {
      get
      {
        // KeyMainVorgaben.HasGroupFeatures is checked on every read, so the result follows the
        // current setting. When it is false, no task is started and the group query never runs.
        if (KeyMainVorgaben.HasGroupFeatures)
        {
          return Task<CollectionTask>.Factory.StartNew(() =>
          {
            return LongGetCollection(DatenbankKeySchluesselgruppe.ListeAllerSchluesselgruppen());
          });
        }
        else
        {
          // Callers must check for null before waiting on or awaiting the result, because awaiting
          // a null task throws a NullReferenceException.
          return null;
        }
      }
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselkasten => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten());
    });


    public Task<CollectionTask> GetTaskDatenAlleSchluesselRueckgaben => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeySchluesselRueckgabe.AlleSchluesselRueckgaben());
    });

    public Task<CollectionTask> GetTaskDatenAlleTueren => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyTuer.ListeAllerTueren());
    });

    public Task<CollectionTask> GetTaskDatenAlleZylinder => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyZylinder.ListeAllerZylinder());
    });

    public Task<CollectionTask> GetTaskDatenAlleZylinderRueckgaben => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyZylinderRueckgabe.AlleZylinderRueckgaben());
    });

    /// <summary>
    /// Returns the raw cylinder loan records. GetTaskDatenAllePersonenMitEntliehenenZylindern runs
    /// the same query and converts the records to persons.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenEntleiheDatenAlleEntliehenenZylinder => Task<CollectionTask>.Factory.StartNew(() =>
    {
      return LongGetCollection(DatenbankKeyZylinderEntleihe.AlleZylinderEntleihen());
    });

    /// <summary>
    /// This and the read properties below return the field's current value. Those backed by fields
    /// the constructor leaves unassigned return null until their Set method runs.
    /// </summary>
    public KeyHistorieDataCollection Historiedaten => myHistoriedaten;

    public KeyLageplanCollection Lageplandaten => myLageplandaten;

    public KeyLiegenschaftCollection Liegenschaftdaten => myLiegenschaftdaten;

    public KeyObjektCollection Objektedaten => myObjektedaten;

    public KeyPersonCollection Personendaten => myPersonendaten;

    public KeySchliessanlageCollection Schliessanlagendaten => mySchliessanlagendaten;

    public KeySchluesselCollection Schluesseldaten => mySchluesseldaten;

    /// <summary>
    /// Null until SetSchluesselEntleiheDaten is called, because the constructor does not create
    /// this collection.
    /// </summary>
    public KeySchluesselEntleiheCollection SchluesselEntleihedaten => mySchluesselEntleihedaten;

    public KeySchluesselgruppeCollection Schluesselgruppedaten => mySchluesselgruppedaten;

    public KeySchluesselkastenCollection Schluesselkastendaten => mySchluesselkastendaten;

    public KeySchluesselRueckgabeCollection SchluesselRueckgabedaten => mySchluesselRueckgabedaten;

    public KeyTuerCollection Tuerendaten => myTuerendaten;

    public KeyZylinderCollection Zylinderdaten => myZylinderdaten;

    public KeyZylinderEntleiheCollection ZylinderEntleihedaten => myZylinderEntleihedaten;

    public KeyZylinderRueckgabeCollection ZylinderRueckgabedaten => myZylinderRueckgabedaten;

    #endregion

    #region Properties - Get Collections with parameter

    /// <summary>
    /// The parameterised variants capture their argument in the task's lambda. If the argument is a
    /// reference type, the query sees the object as it is when the task runs, which can be after
    /// the caller has changed it.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleAnlagenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyAnlage.AlleAnlagenEinerLiegenschaft(liegenschaft));
      });
    }

    /// <summary>
    /// The DatenbankKeyLiteDb object is created on the caller's thread before the task starts and
    /// is captured by the lambda. Each call builds a new one. The definitions it returns reach the
    /// caller only through the task's CollectionTask.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenSchluesselkastenDefinitionen()
    {
      DatenbankKeyLiteDb daten = new DatenbankKeyLiteDb();
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(daten.GetSchluesselkastenDefinitions());
      });
    }

    /// <summary>
    /// suche is passed to the query unchanged, with no trimming, null check or empty check here.
    /// How such input is matched is decided by AlleAnlagenMit.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleAnlagenMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyAnlage.AlleAnlagenMit(suche));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleHistorienMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyHistorie.AlleHistorienMit(suche));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleLageplaeneEinerAnlage(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyLageplan.AlleLageplaeneEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleLageplaeneEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyLageplan.AlleLageplaeneEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleLageplaeneMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyLageplan.AlleLageplaeneMit(suche));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleLiegenschaftenMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyLiegenschaft.AlleLiegenschaftenMit(suche));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleObjekteEinerAnlage(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyObjekt.AlleObjekteEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleObjekteEinerLiegenschaft(KeyLiegenschaft liegenschaft)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyObjekt.AlleObjekteEinerLiegenschaft(liegenschaft));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleObjekteMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyObjekt.AlleObjekteMit(suche));
      });
    }

    public Task<CollectionTask> GetTaskDatenAllePersonenEinerAnlage(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyPerson.AllePersonenEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAllePersonenEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyPerson.AllePersonEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAllePersonenMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyPerson.AllePersonenMit(suche));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchliessanlagenEinerAnlages(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchliessanlage.AlleSchliessanlagenEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchliessanlagenEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchliessanlage.AlleSchliessanlagenEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchliessanlagenMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchliessanlage.AlleSchliessanlagenMit(suche));
      });
    }

    /// <summary>
    /// The key queries from here on each filter by one parent object. The parent is passed
    /// unchanged and is not checked for null before the task starts, so a null argument reaches the
    /// query as it is.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleSchluesselEinerAnlage(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.AlleSchluesselEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselEinerLiegenschaft(KeyLiegenschaft liegenschaft)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.AlleSchluesselEinerLiegenschaft(liegenschaft));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselEinerSchliessanlage(KeySchliessanlage schliessanlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.AlleSchluesselEinerSchliessanlage(schliessanlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselEinerTuer(KeyTuer tuer)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.AlleSchluesselEinerTuer(tuer));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.AlleSchluesselEinesObjekt(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselEinesSchluesselkastens(KeySchluesselkasten schluesselkasten)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.AlleSchluesselEinesSchluesselkastens(schluesselkasten));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselEinesZylinders(KeyZylinder zylinder)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.AlleSchluesselEinesZylinders(zylinder));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderEinesSchluessel(KeySchluessel schluessel)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.AlleZylinderEinesSchluessel(schluessel));
      });
    }

    /// <summary>
    /// person goes to DatenbankKeyEntleihe here. The Informationen variant below passes it to
    /// DatenbankKeyEntleiheInformationen, which is a separate query.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleSchluesselEntleihenEinerPerson(KeyPerson person)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyEntleihe.AlleSchluesselEntleihenEinerPerson(person));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselEntleiheInformationenEinerPerson(KeyPerson person)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyEntleiheInformationen.AlleSchluesselEntleihenEinerPerson(person));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleEntleihenVonSchluesselX(KeySchluessel schluessel)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyEntleiheInformationen.AlleEntleihenVonSchluesselX(schluessel));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleEntleihenVonZylinderX(KeyZylinder zylinder)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyEntleiheInformationen.AlleEntleihenVonZylinderX(zylinder));
      });
    }

    /// <summary>
    /// Follows the same rule as GetTaskDatenAlleSchluesselgruppen: with group features off it
    /// returns null and never uses suche.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleSchluesselgruppenMit(string suche)
    {
      if (KeyMainVorgaben.HasGroupFeatures)
      {
        return Task<CollectionTask>.Factory.StartNew(() =>
        {
          return LongGetCollection(DatenbankKeySchluesselgruppe.AlleSchluesselgruppenMit(suche));
        });
      }
      else
      {
        return null;
      }
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselkastenEinerAnlage(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselkastenEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselkastenEinesSchluessels(KeySchluessel schluessel)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesSchluessel(schluessel));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselkastenMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluesselkasten.AlleSchluesselkastenMit(suche));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleSchluesselMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.AlleSchluesselMit(suche));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleTuerenEinerAnlage(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyTuer.AlleTuerenEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleTuerenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyTuer.AlleTuerenEinerLiegenschaft(liegenschaft));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleTuerenEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyTuer.AlleTuerenEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleTuerenMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyTuer.AlleTuerenMit(suche));
      });
    }

    /// <summary>
    /// The Zuordnungen variants call their own query methods, not the matching Alle methods. For
    /// example, this one calls ZuordnungenAnlagenEinerLiegenschaft rather than
    /// AlleAnlagenEinerLiegenschaft, even for the same Liegenschaft.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenAlleZuordnungenAnlagenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyAnlage.ZuordnungenAnlagenEinerLiegenschaft(liegenschaft));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenObjekteEinerAnlage(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyObjekt.ZuordnungenObjekteEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenPersonenEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyPerson.ZuordnungenPersonenEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenSchliessanlagenEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchliessanlage.ZuordnungenSchliessanlagenEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenSchluesselEinerSchliessanlage(KeySchliessanlage schliessanlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.ZuordnungenSchluesselEinerSchliessanlage(schliessanlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenSchluesselEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.ZuordnungenSchluesselEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenSchluesselEinesSchluesselkasten(KeySchluesselkasten schluesselkasten)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.ZuordnungenSchluesselEinesSchluesselkastens(schluesselkasten));
      });
    }

    /// <summary>
    /// Both matrix and parent are captured by the lambda and passed unchanged to
    /// ListeZuordnungenEinesParent when the task runs.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenListeZuordnungenEinesParent(KeyMatrix matrix, string parent)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZuordnung.ListeZuordnungenEinesParent(matrix, parent));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenSchluesselEinesZylinder(KeyZylinder zylinder)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluessel.ZuordnungenSchluesselEinesZylinders(zylinder));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenSchluesselkastenEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeySchluesselkasten.ZuordnungenSchluesselkastenEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenTuerenEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyTuer.ZuordnungenTuerenEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenZylinderEinerSchliessanlage(KeySchliessanlage schliessanlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.ZuordnungenZylinderEinerSchliessanlage(schliessanlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZuordnungenZylinderEinerTuer(KeyTuer tuer)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.ZuordnungenZylinderEinerTuer(tuer));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderEinerAnlage(KeyAnlage anlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.AlleZylinderEinerAnlage(anlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderEinerLiegenschaft(KeyLiegenschaft liegenschaft)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.AlleZylinderEinerLiegenschaft(liegenschaft));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderEinerSchliessanlage(KeySchliessanlage schliessanlage)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.AlleZylinderEinerSchliessanlage(schliessanlage));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderEinerTuer(KeyTuer tuer)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.AlleZylinderEinerTuer(tuer));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderEinesObjekts(KeyObjekt objekt)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.AlleZylinderEinesObjekts(objekt));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderEntleihenEinerPerson(KeyPerson person)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyEntleihe.AlleZylinderEntleihenEinerPerson(person));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderEntleiheInformationenEinerPerson(KeyPerson person)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyEntleiheInformationen.AlleZylinderEntleihenEinerPerson(person));
      });
    }

    public Task<CollectionTask> GetTaskDatenAlleZylinderMit(string suche)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyZylinder.AlleZylinderMit(suche));
      });
    }

    #endregion
    #region Properties - Get Collections with parameter

    /// <summary>
    /// start and ende are DateTime values, so the lambda holds copies fixed at call time. Their
    /// order is not checked here, and a start later than ende is passed through as it is.
    /// </summary>
    public Task<CollectionTask> GetTaskDatenTerminliste(DateTime start, DateTime ende)
    {
      return Task<CollectionTask>.Factory.StartNew(() =>
      {
        return LongGetCollection(DatenbankKeyEntleiheTermin.AlleEntleiheTermine(start, ende));
      });
    }
    #endregion

    #region Set collection data

    /// <summary>
    /// Each Set method replaces the stored reference and does nothing else: no event is raised and
    /// no database write happens. The matching property returns the new value from the next read
    /// on, and passing null makes it return null.
    /// </summary>
    public void SetAnlageDaten(KeyAnlageCollection coll) => myAnlagendaten = coll;

    public void SetEntleiheDaten(KeyEntleiheCollection coll) => myEntleihedaten = coll;

    public void SetHistorienDaten(KeyHistorieDataCollection coll) => myHistoriedaten = coll;

    /// <summary>
    /// Stores into myDateien, the field read by the Dateien property.
    /// </summary>
    public void SetKeyDatenCollection(KeyFileInfoCollection coll) => myDateien = coll;

    public void SetLageplanDaten(KeyLageplanCollection coll) => myLageplandaten = coll;

    public void SetLiegenschaftDaten(KeyLiegenschaftCollection coll) => myLiegenschaftdaten = coll;

    public void SetObjektDaten(KeyObjektCollection coll) => myObjektedaten = coll;

    public void SetPersonenDaten(KeyPersonCollection coll) => myPersonendaten = coll;

    public void SetSchliessanlagenDaten(KeySchliessanlageCollection coll) => mySchliessanlagendaten = coll;

    public void SetSchluesselDaten(KeySchluesselCollection coll) => mySchluesseldaten = coll;

    public void SetSchluesselEntleiheDaten(KeySchluesselEntleiheCollection coll) => mySchluesselEntleihedaten = coll;

    public void SetSchluesselgruppeDaten(KeySchluesselgruppeCollection coll) => mySchluesselgruppedaten = coll;

    public void SetSchluesselkastenDaten(KeySchluesselkastenCollection coll) => mySchluesselkastendaten = coll;

    public void SetSchluesselRueckgabeDaten(KeySchluesselRueckgabeCollection coll) => mySchluesselRueckgabedaten = coll;

    public void SetTuerenDaten(KeyTuerCollection coll) => myTuerendaten = coll;

    public void SetZylinderDaten(KeyZylinderCollection coll) => myZylinderdaten = coll;

    public void SetZylinderEntleiheDaten(KeyZylinderEntleiheCollection coll) => myZylinderEntleihedaten = coll;

    public void SetZylinderRueckgabeDaten(KeyZylinderRueckgabeCollection coll) => myZylinderRueckgabedaten = coll;

    /// <summary>
    /// Wraps any query result without inspecting it, so Result is true whether the collection holds
    /// many entries or none. For example, a search with no hits yields a CollectionTask with Result
    /// true and the query's empty collection. A query that throws never reaches this method, so
    /// Result is never false here.
    /// </summary>
    private CollectionTask LongGetCollection(object coll)
    {
      CollectionTask daten = new CollectionTask();
      daten.Result = true;
      daten.SetCollection(coll);
      return daten;
    }

    #endregion
    #region File management
    /// <summary>
    /// Builds a new KeyDateienMeta for every call and keeps no reference to it. The BsonDocument
    /// comes straight from GetMetaDatei for fileName.
    /// </summary>
    public BsonDocument GetFileInfoBsonDocument(string fileName)
    {
      KeyDateienMeta meta = new KeyDateienMeta();
      // The subscription is made before GetMetaDatei runs, so errors reported during that call
      // reach LastError and ErrorFired. Subscribing afterwards would miss them.
      meta.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
      return meta.GetMetaDatei(fileName);
    }
    #endregion

    /// <summary>
    /// Shared handler for every error source subscribed in this class: the file management object
    /// and each metadata object.
    /// </summary>
    private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
    {
      // LastError is stored before the event is raised, so handlers that read
      // BusinessDaten.LastError see this error rather than the previous one.
      LastError = e;
      // Raises ErrorFired without a null check; it starts with an empty handler, so an error
      // arriving while no handler is attached is only kept in LastError.
      ErrorFired(this, e);
    }
  }
}
