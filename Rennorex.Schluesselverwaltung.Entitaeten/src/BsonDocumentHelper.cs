using System.Collections.ObjectModel;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Converts between flat BSON documents and attribute lists. A document holds one element per
    /// attribute: the element name is the attribute's Titel and the element value is its Wert.
    /// Program rights are looked up by element name, so their Titel must be the right's id.
    /// </summary>
    public class BsonDocumentHelper
    {
        /// <summary>
        /// Name of the element that AddTagsToBsonDocument writes the tags to.
        /// </summary>
        private const string TagsElementName = "Tags";

        /// <summary>
        /// Builds a new attribute list with one entry per element, in document order: the name
        /// becomes Titel and the value's text becomes Wert. Each entry gets a new Id. The document
        /// must not be null.
        /// </summary>
        public ObservableCollection<KeyAttribute> ToList(BsonDocument document)
        {
            ObservableCollection<KeyAttribute> liste = new ObservableCollection<KeyAttribute>();
            foreach (BsonElement element in document)
            {
                liste.Add(new KeyAttribute(element.Name, element.Value.ToString()));
            }
            return liste;
        }

        /// <summary>
        /// Builds a new document with one element per attribute, in list order: Titel becomes the
        /// name and Wert the string value; a null Wert is stored as an empty string, because BSON
        /// documents do not accept null values. If two attributes share a Titel, the later one
        /// wins. An empty list gives an empty document.
        /// </summary>
        public BsonDocument ToBson(ObservableCollection<KeyAttribute> liste)
        {
            BsonDocument document = new BsonDocument();
            foreach (KeyAttribute attribute in liste)
            {
                document[attribute.Titel] = attribute.Wert ?? string.Empty;
            }
            return document;
        }

        /// <summary>
        /// Same conversion as ToList, returned as a KeyAttributeCollection, for example to show a
        /// file's metadata as a tooltip.
        /// </summary>
        public KeyAttributeCollection BsonDocument2KeyAttribute(BsonDocument document)
        {
            return new KeyAttributeCollection(this.ToList(document));
        }

        /// <summary>
        /// True when the text of any element value contains the search text, ignoring case.
        /// Element names are not searched. An empty search text matches any document that has at
        /// least one element.
        /// </summary>
        public bool SearchDocumentForString(BsonDocument document, string text)
        {
            string search = text.ToLower();
            foreach (BsonElement element in document)
            {
                if (element.Value.ToString().ToLower().Contains(search))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the text of the element with the given name, or an empty string when the
        /// document has no such element, so the result can be passed straight to the tagging
        /// dialog.
        /// </summary>
        public string GetTagsFromBsonDocument(BsonDocument document, string name)
        {
            BsonValue value;
            if (document.TryGetValue(name, out value))
            {
                return value.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Stores the tag text as given by the tagging dialog (for example "alpha;beta;") in the
        /// "Tags" element, replacing an earlier value. Changes the passed document and returns it.
        /// </summary>
        public BsonDocument AddTagsToBsonDocument(BsonDocument document, string tags)
        {
            document[TagsElementName] = tags;
            return document;
        }
    }
}
