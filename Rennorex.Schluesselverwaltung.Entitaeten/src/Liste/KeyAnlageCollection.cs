using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyAnlage
    /// </summary>
    public class KeyAnlageCollection : ObservableCollection<KeyAnlage>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyAnlageCollection(IEnumerable<KeyAnlage> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyAnlageCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
