namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// The three modes of a drag-and-drop adorner; NoDrop, the default, is shown while nothing is
    /// dragged.
    /// </summary>
    public enum DropState
    {
        NoDrop,
        CanDrop,
        CannotDrop
    }
}
