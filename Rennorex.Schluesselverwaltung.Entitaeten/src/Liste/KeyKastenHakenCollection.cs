using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyKastenHaken
    /// </summary>
    public class KeyKastenHakenCollection : ObservableCollection<KeyKastenHaken>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyKastenHakenCollection(IEnumerable<KeyKastenHaken> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyKastenHakenCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
