using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    /// <summary>
    /// Liste für die Klasse KeyBarcode
    /// </summary>
    public class KeyBarcodeCollection : ObservableCollection<KeyBarcode>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="collection">Liste</param>
        public KeyBarcodeCollection(IEnumerable<KeyBarcode> collection) : base(collection)
		
		{

		}
    
		/// <summary>
		/// Konstruktor
		/// </summary>
		public KeyBarcodeCollection()
		{

		}

		#region Eigene Procedures
		
		#endregion
    }
}
