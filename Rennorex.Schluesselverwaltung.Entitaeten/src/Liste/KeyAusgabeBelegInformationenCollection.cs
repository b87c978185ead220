using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyAusgabeBelegInformationen
    /// </summary>
    public class KeyAusgabeBelegInformationenCollection : ObservableCollection<KeyAusgabeBelegInformationen>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyAusgabeBelegInformationenCollection(IEnumerable<KeyAusgabeBelegInformationen> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyAusgabeBelegInformationenCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
