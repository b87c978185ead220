/*
 * Holds two counters, processed and total; the constructor takes the processed count first, and
 * both stay writable afterwards.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  public class TaskDetails
  {
    public int AnzahlGesamt { get; set; }

    public int AnzahlBearbeitet { get; set; }

    public TaskDetails(int bearbeitet, int gesamt)
    {
      this.AnzahlBearbeitet = bearbeitet;
      this.AnzahlGesamt = gesamt;
    }
  }
}
