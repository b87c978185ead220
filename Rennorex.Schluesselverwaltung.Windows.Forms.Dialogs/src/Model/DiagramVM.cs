/*
 * Holds two collections for the view to bind to. Each collection is taken from the OwnCollection
 * of a finished Task<CollectionTask>, and PropertyChanged is raised so that bound views refresh.
 * The continuations are scheduled on the synchronization context that is current at the call.
 * TaskScheduler.FromCurrentSynchronizationContext throws when there is none, so SetTask and
 * SetTaskZuordnungen must be called from the UI thread.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Model
{
    /// <summary>
    /// View model of FrmAssignTo: the diagram's records (SetTask) and the entries that can be
    /// dragged onto it (SetTaskZuordnungen, shown as Zuordnungen), each set when its task finishes.
    /// </summary>
    public class DiagramVM : INotifyPropertyChanged
    {
        private object liste;
        private object zuordnungen;

        public event PropertyChangedEventHandler PropertyChanged;

        public string ItemTemplate { get; set; }

        public object Liste
        {
            get { return this.liste; }
            set
            {
                this.liste = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Liste"));
            }
        }

        public object Zuordnungen
        {
            get { return this.zuordnungen; }
            set
            {
                this.zuordnungen = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Zuordnungen"));
            }
        }

        public void SetTask(Task<CollectionTask> ereignis)
        {
            // If the task faulted, t.Result throws an AggregateException inside the continuation,
            // and Liste keeps its old value.
            ereignis.ContinueWith(t => this.Liste = t.Result.OwnCollection, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void SetTaskZuordnungen(Task<CollectionTask> ereignis)
        {
            ereignis.ContinueWith(t => this.Zuordnungen = t.Result.OwnCollection, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
