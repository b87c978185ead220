/*
 * Directed QuikGraph edge between two BusinessVertex objects that also carries a string Id.
 * Setting the Id raises PropertyChanged. This includes the assignment in the constructor, when no
 * handler can yet be attached.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using QuikGraph;
using System.ComponentModel;

namespace Rennorex.Schluesselverwaltung.BusinessLayer.Graph
{
    public class BusinessEdge : Edge<BusinessVertex>, INotifyPropertyChanged
    {
        private string id;
        public event PropertyChangedEventHandler PropertyChanged;

        public BusinessEdge(string id, BusinessVertex source, BusinessVertex target) : base(source, target)
        {
            Id = id;
        }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                NotifyPropertyChanged("ID");
            }
        }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
