using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyIconImage
    /// </summary>
    public class KeyImageListCollection : ObservableCollection<KeyIconImage>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyImageListCollection(IEnumerable<KeyIconImage> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyImageListCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
