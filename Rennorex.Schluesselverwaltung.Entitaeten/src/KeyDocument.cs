/*
 * Describes a stored document as a KeyCompound entry: file name, upload identifier, BSON metadata
 * and the barcode mode it was created for, stored as an integer.
 */
using MongoDB.Bson;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Klasse um ein Dokument abzulegen.
    /// </summary>
    public class KeyDocument:KeyCompound
    {
        #region Public Properties
        public string Filename { get; set; }

        public string Uploadid { get; set; }

        public BsonDocument Meta { get; set; }

        public int ElementTyp { get; set; }
        #endregion

        #region Constructors
        public KeyDocument(string code, KeyMergeData data, KeyBarcodeHelper.BarcodeMode mode)
        {
            Barcode = code;
            // Standardberechtigung vorab sichern
            GroupId = "4A41515A-922C-4F99-A1B5-C26C813B8762";
            ElementTyp = (int)mode;
            // Meta holds the merge data in BSON form; KeyDocumentReadable later reads keys such as
            // ##reportname and ##username from it.
            Meta = data.ToBson();
        }
        #endregion
    }
}
