/*
 * Payload of an update notification: a mode, a text, and optional progress or error details. Mode
 * and text are fixed when the object is built. Progress and Fehler can still be set and stay null
 * unless a constructor or caller sets them.
 */
namespace TinyMessenger
{
    using Rennorex.Schluesselverwaltung.Entitaeten;

    public class TinyUpdateDefaultMessage
    {
        private TinyUpdateMode mode;
        private string myDaten;

        public TinyUpdateDefaultMessage()
        {
            mode = TinyUpdateMode.None;
            // Without a text, Daten is the empty string rather than null, and Mode is None.
            myDaten = string.Empty;
        }

        public TinyUpdateDefaultMessage(TinyUpdateMode daten)
        {
            mode = daten;
            myDaten = string.Empty;
        }

        public TinyUpdateDefaultMessage(TinyUpdateMode daten, string text)
        {
            mode = daten;
            // The text is stored as given, so passing null leaves Daten null.
            myDaten = text;
        }

        public TinyUpdateDefaultMessage(TinyUpdateMode daten, string text, ProgressEventArgs progress)
        {
            mode = daten;
            myDaten = text;
            Progress = progress;
        }

        public TinyUpdateDefaultMessage(TinyUpdateMode daten, string text, FehlerEventArgs fehler)
        {
            mode = daten;
            myDaten = text;
            Fehler = fehler;
        }

        public TinyUpdateMode Mode
        {
            get { return mode; }
        }

        public string Daten
        {
            get { return myDaten; }
        }

        public ProgressEventArgs Progress { get; set; }

        public FehlerEventArgs Fehler { get; set; }
    }
}
