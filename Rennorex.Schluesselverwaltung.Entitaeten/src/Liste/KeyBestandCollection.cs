using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyBestandElement
    /// </summary>
    public class KeyBestandCollection : ObservableCollection<KeyBestandElement>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyBestandCollection(IEnumerable<KeyBestandElement> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyBestandCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
