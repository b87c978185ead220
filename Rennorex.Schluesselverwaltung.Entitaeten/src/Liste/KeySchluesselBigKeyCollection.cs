using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeySchluesselBigKey
    /// </summary>
    public class KeySchluesselBigKeyCollection : ObservableCollection<KeySchluesselBigKey>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeySchluesselBigKeyCollection(IEnumerable<KeySchluesselBigKey> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeySchluesselBigKeyCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
