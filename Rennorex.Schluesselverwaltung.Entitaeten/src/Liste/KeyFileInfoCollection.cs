using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyFileInfo
    /// </summary>
    public class KeyFileInfoCollection : ObservableCollection<KeyFileInfo>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyFileInfoCollection(IEnumerable<KeyFileInfo> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyFileInfoCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
