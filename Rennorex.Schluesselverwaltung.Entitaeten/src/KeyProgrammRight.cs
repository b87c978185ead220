/*
 * Describes one program right with an id, a title, an allowed or disallowed state and UI-only
 * flags for selection and for belonging to an object, group or enterprise. It can be built from a
 * stored attribute, whose value decides the state, or directly by title and id, which always
 * starts as allowed.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeyProgrammRight
    {
        /// <summary>
        /// Marked BsonIgnore, like the Belongs flags, so it is never written to the database.
        /// </summary>
        [BsonIgnore]
        public bool IsSelected { get; set; }
        /// <summary>
        /// Starts disallowed and becomes allowed only when Wert is exactly "YES", compared
        /// case-sensitively; "yes" or null stays disallowed. The description copies the title.
        /// </summary>
        public KeyProgrammRight( KeyAttribute attr )
        {
            this.Titel  = attr.Titel;
            this.TitleDescription = attr.Titel;
            this.Id     = attr.Id;
            this.CurrentOption = Options.disallowed;
            if (attr.Wert == "YES")
            {
                this.CurrentOption = Options.allowed;
            }
        }

        /// <summary>
        /// Always starts allowed; the three flags record the scopes the right applies to.
        /// </summary>
        public KeyProgrammRight( string title, string id, bool isObject, bool isGroup, bool isEnterprise )
        {
            this.Titel = title;
            this.TitleDescription = string.Empty;
            this.Id    = id;
            this.CurrentOption = Options.allowed;
            this.BelongsToEnterprise = isEnterprise;
            this.BelongsToGroup      = isGroup;
            this.BelongsToObject     = isObject;
        }

        public KeyProgrammRight( string title, string id )
        {
            this.Titel = title;
            this.TitleDescription = string.Empty;
            this.Id    = id;
            this.CurrentOption     = Options.allowed;
            this.BelongsToEnterprise = false;
            this.BelongsToGroup      = false;
            this.BelongsToObject     = false;
        }
        [BsonIgnore]
        public bool BelongsToGroup { get; set; }
        [BsonIgnore]
        public bool BelongsToObject { get; set; }
        [BsonIgnore]
        public bool BelongsToEnterprise { get; set; }

        public string Id { get; set; }

        public string Titel { get; set; }
        public Options CurrentOption { get; set; }
        public string TitleDescription { get; set; }
        public enum Options
        {
            allowed,
            disallowed
        }
    }
}
