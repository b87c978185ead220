using System.ComponentModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Inhalt des Organisationsdiagramms
    /// </summary>
    public class KeyDiagramElement : INotifyPropertyChanged
    {
        #region Declarations

        /// <summary>
        /// Name des zugeordneten Datensatzes
        /// </summary>
        private string _name;

        /// <summary>
        /// ID Nummer des zugeordneten Datensatzes
        /// </summary>
        private string _empid;

        /// <summary>
        /// Beschreibende Daten des zugeordneten Datensatzes
        /// </summary>
        private string _designation;

        /// <summary>
        /// Typ aus Datenanbindungssicht
        /// </summary>
        private int _typ;
        #endregion

        #region Events

        /// <summary>
        /// Change event - What the gui uses to refresh
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Properties

        /// <summary>
        /// Referenzpunkt des Modells
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Name des zugeordneten Datensatzes
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // The event is raised only on a real change, so assigning the same value again
                // does not refresh the view.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// ID Nummer des zugeordneten Datensatzes
        /// </summary>
        public string EmpID
        {
            get
            {
                return _empid;
            }

            set
            {
                if (_empid != value)
                {
                    _empid = value;
                    OnPropertyChanged("EmpID");
                }
            }
        }

        /// <summary>
        /// Beschreibende Daten des zugeordneten Datensatzes
        /// </summary>
        public string Designation
        {
            get
            {
                return _designation;
            }

            set
            {
                if (_designation != value)
                {
                    _designation = value;
                    OnPropertyChanged("Designation");
                }
            }
        }

        /// <summary>
        /// Typ aus Datenanbindungssicht
        /// </summary>
        public int Typ
        {
            get
            {
                return _typ;
            }

            set
            {
                if (_typ != value)
                {
                    _typ = value;
                    OnPropertyChanged("Typ");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Allgemeiner Eventhändler
        /// </summary>
        /// <param name="name"></param>
        protected void OnPropertyChanged(string name)
        {
            // Copies the handler before invoking it, so an unsubscribe in between causes no null
            // reference.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
