/*
 * Event data pairing a TaskDetails value with a Modul string; the constructor sets both, and both
 * stay writable.
 */
using System;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(TaskDetails detail, string modul)
        {
            Details = detail;
            Modul = modul;
        }

        public string Modul { get; set; }
        public TaskDetails Details { get; set; }
    }
}
