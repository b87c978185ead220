/*
 * Event data pairing a numeric error code with its text; the constructor takes the code first,
 * then the text.
 */
using System;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeyErrorEventArg : EventArgs
    {
        public string FehlerText { get; set; }

        public int FehlerCode { get; set; }

        public KeyErrorEventArg(int fehler, string text)
            : base()
        {
            FehlerText = text;
            FehlerCode = fehler;
        }
    }
}
