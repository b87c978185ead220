namespace Rennorex.Schluesselverwaltung.Gui
{
    using System;
    using Rennorex.Schluesselverwaltung.BusinessLayer.Graph;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using TinyMessenger;

    /// <summary>
    /// Holds process-wide settings and drawing objects in static fields. Each property stays null
    /// or false until its Set method is called, and the setters take no lock.
    /// </summary>
    public sealed class DatenSingleton
    {
        /// <summary>
        /// volatile makes a thread that skips the lock see a fully constructed instance, not a
        /// partly written one.
        /// </summary>
        static volatile DatenSingleton instance;
        static KeyStatistik myBargraphDaten;
        static ZuordnungsGraph myBasicLayout;
        static LageplanZeichnen myEditorZeichnung;
        static LageplanZeichnen myHauptFensterZeichnung;
        static TinyMessengerHub myUpdateHub;
        static ProgrammOptionen myOptionen;
        static bool myUsePdfReports;
        static bool myUsePdfDocuments;
        static bool myStartViewer;
        static bool myUseInternalViewer;

        private DatenSingleton() { }

        /// <summary>
        /// Absender der Aktualisierungsnachrichten der Oberfläche (wie die 1 der übrigen Absender).
        /// </summary>
        public const int UpdateSenderGUI = 1;

        public static bool StartViewer
        {
            get { return myStartViewer; }
        }

        public static bool UsePdfReports
        {
            get { return myUsePdfReports; }
        }
        public static bool UsePdfDocuments
        {
            get { return myUsePdfDocuments; }
        }
        public static bool UseInternalViewer
        {
            get { return myUseInternalViewer; }
        }

        public static KeyStatistik BargraphDaten
        {
            get { return myBargraphDaten; }
        }

        public static ZuordnungsGraph BasicLayout
        {
            get { return myBasicLayout; }
        }

        public static LageplanZeichnen EditorZeichnung
        {
            get { return myEditorZeichnung; }
        }

        public static LageplanZeichnen HauptFensterZeichnung
        {
            get { return myHauptFensterZeichnung; }
        }

       /// <summary>
       /// Double-checked: the outer test avoids the lock once the instance exists, and the inner
       /// test stops two threads that both passed the outer test from each creating one.
       /// </summary>
       public static DatenSingleton Instance
        {
            get
            {
                // Double-checked locking to better optimize the chance of having to acquire 
                // a lock because of instance being null.
                if (instance == null)
                {
                    // syncRoot is set by the static initialiser before any static member runs, so
                    // it is not null here even though it is declared at the end of the class.
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new DatenSingleton();
                        }
                    }
                }

                return instance;
            }
        }

        public static TinyMessengerHub UpdateHub
        {
            get { return myUpdateHub; }
        }

        public static void SetEditorZeichnung(LageplanZeichnen zeichnung)
        {
            myEditorZeichnung = zeichnung;
        }

        public static void SetHauptFensterBasicLayout(ZuordnungsGraph layout)
        {
            myBasicLayout = layout;
        }

        public static void SetHauptFensterUpdateHub(TinyMessengerHub hub)
        {
            myUpdateHub = hub;
        }

        public static void SetHauptFensterZeichnung(LageplanZeichnen zeichnung)
        {
            myHauptFensterZeichnung = zeichnung;
        }

        /// <summary>
        /// Setzen der Pie Daten
        /// </summary>
        /// <param name="statistik">die Pie Daten</param>
        public static void SetPieDaten(KeyStatistik statistik)
        {
            // This fills BargraphDaten; the class has no separate pie field.
            myBargraphDaten = statistik;
        }

        public static void SetStartViewer(bool start)
        {
            myStartViewer = start;
        }

        public static void SetUseInternalViewer(bool start)
        {
            myUseInternalViewer = start;
        }

        /// <summary>
        /// Setzt die Art der Berichte. True für PDF, false für Tex
        /// </summary>
        /// <param name="start">True für PDF, false für Tex</param>
        public static void SetUsePdfReport(bool start)
        {
            myUsePdfReports = start;
        }

        /// <summary>
        /// Setzt die Art der Dokumente. True für PDF, false für Tex
        /// </summary>
        /// <param name="start">True für PDF, false für Tex</param>
        public static void SetUsePdfDocuments(bool start)
        {
            myUsePdfDocuments = start;
        }


        // Root Optionen
        public static void SetProgrammOptionen(ProgrammOptionen opt)
        {
            myOptionen = opt;
        }

        // Lock synchronization object
        private static object syncRoot = new Object();
    }
}
