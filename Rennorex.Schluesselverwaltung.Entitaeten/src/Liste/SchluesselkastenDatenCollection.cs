using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste der Klasse SchluesselkastenDaten
    /// </summary>
    public class SchluesselkastenDatenCollection : ObservableCollection<SchluesselkastenDaten>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public SchluesselkastenDatenCollection(IEnumerable<SchluesselkastenDaten> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public SchluesselkastenDatenCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
