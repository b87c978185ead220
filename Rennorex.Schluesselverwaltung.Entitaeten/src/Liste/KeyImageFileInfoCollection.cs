using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyImageFileInfo
    /// </summary>
    public class KeyImageFileInfoCollection : ObservableCollection<KeyImageFileInfo>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyImageFileInfoCollection(IEnumerable<KeyImageFileInfo> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyImageFileInfoCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
