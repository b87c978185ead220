namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Model
{
    /// <summary>
    /// An entry of FrmAssignTo's list, dragged onto the diagram as a node labelled Bezeichnung.
    /// </summary>
    public class TreeViewZuordnung
    {
        public string Bezeichnung { get; set; }
    }
}
