using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyAttribute
    /// </summary>
    public class KeyAttributeCollection : ObservableCollection<KeyAttribute>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyAttributeCollection(IEnumerable<KeyAttribute> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyAttributeCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
