using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyExternalData
    /// </summary>
    public class KeyExternalDataCollection : ObservableCollection<KeyExternalData>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyExternalDataCollection(IEnumerable<KeyExternalData> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyExternalDataCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
