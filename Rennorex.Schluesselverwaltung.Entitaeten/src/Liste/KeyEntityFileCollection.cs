using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyEntityFile
    /// </summary>
    public class KeyEntityFileCollection : ObservableCollection<KeyEntityFile>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyEntityFileCollection(IEnumerable<KeyEntityFile> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konsturktor
		/// </summary>
		public KeyEntityFileCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
