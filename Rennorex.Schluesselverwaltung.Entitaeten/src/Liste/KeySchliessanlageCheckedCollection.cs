using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeySchliessanlageChecked
    /// </summary>
    public class KeySchliessanlageCheckedCollection : ObservableCollection<KeySchliessanlageChecked>
    {
        /// <summary>
        /// Konsturktor
        /// </summary>
        public KeySchliessanlageCheckedCollection()
		
		{

		}
    
		#region Eigene Procedures
		
		#endregion
    }
}
