using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyAdresse
    /// </summary>
    public class KeySchluesselkastendatenCollection : ObservableCollection<KeyAdresse>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeySchluesselkastendatenCollection(IEnumerable<KeyAdresse> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeySchluesselkastendatenCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
