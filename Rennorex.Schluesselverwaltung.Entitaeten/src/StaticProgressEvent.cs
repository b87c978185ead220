/*
 * OnEvent on any instance raises the single static OnProgress event, so every subscriber receives
 * progress from all instances, with the raising instance as sender.
 */
using System;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  public class StaticProgressEvent
  {
    public static event EventHandler<ProgressEventArgs> OnProgress;

    public void OnEvent(ProgressEventArgs progress)
    {
      OnProgress?.Invoke(this, progress);
    }
  }
}
