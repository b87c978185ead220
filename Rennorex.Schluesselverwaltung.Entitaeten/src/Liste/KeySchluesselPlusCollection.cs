using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeySchluesselPlus
    /// </summary>
    public class KeySchluesselPlusCollection : ObservableCollection<KeySchluesselPlus>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeySchluesselPlusCollection(IEnumerable<KeySchluesselPlus> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konsturktor
		/// </summary>
		public KeySchluesselPlusCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
