/*
 * Declares four serializable exception types: one carries no data, and the other three can put a
 * pair of counts, done and anzahl, into a German message. Their parameterless constructors give no
 * message of their own.
 */
using System;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  [Serializable]
  public class NoSnapshotVersionFileException : Exception
  {
    public NoSnapshotVersionFileException()
    {
    }
  }

  [Serializable]
  public class SnapShotDifferAnzahlExportedException : Exception
  {
    /// <summary>
    /// For example, done 8 and anzahl 10 produce "Datenunterschied: Gefunden 10 Exportiert 8".
    /// </summary>
    public SnapShotDifferAnzahlExportedException(int done, int anzahl) : base(string.Format("Datenunterschied: Gefunden {0} Exportiert {1}", anzahl, done))
    {
    }

    public SnapShotDifferAnzahlExportedException()
    {
    }
  }

  [Serializable]
  public class SnapShotDifferAnzahlImportedException : Exception
  {

    public SnapShotDifferAnzahlImportedException(int done, int anzahl) : base(string.Format("Datenunterschied: importiert {0} gefunden {1}", anzahl, done))
    {
    }

    public SnapShotDifferAnzahlImportedException()
    {
    }
  }

  [Serializable]
  public class SnapShotDifferAnzahlDoneException : Exception
  {
    public SnapShotDifferAnzahlDoneException(int done, int anzahl) : base(string.Format("Datenunterschied: Anzahl {0} bearbeitet {1}", anzahl, done))
    {
    }

    public SnapShotDifferAnzahlDoneException()
    {
    }
  }
}
