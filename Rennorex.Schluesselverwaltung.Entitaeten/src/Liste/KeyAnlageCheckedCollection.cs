using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyAnlageChecked
    /// </summary>
    public class KeyAnlageCheckedCollection : ObservableCollection<KeyAnlageChecked>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyAnlageCheckedCollection(IEnumerable<KeyAnlageChecked> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyAnlageCheckedCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
