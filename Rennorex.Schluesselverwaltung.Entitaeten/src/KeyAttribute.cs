using System;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Alle Attribute, die vom KeyAttributViewModel verarbeitet und angezeigt werden, 
    /// werden vom Typ KeyAttribute erzeugt. Das Attribut TitleIsError wird dazu verwendet, 
    /// erkannte Fehler nach einer Validierung dem Benutzer auf der UI zu melden, bei Vorliegen eines
    /// Fehlern wird die Titelspalte rot gezeichnet.
    /// </summary>    
    public class KeyAttribute : IComparable
    {
        /// <summary>
        /// Sorts by Titel only, with an ordinal (case-sensitive, culture-independent) comparison;
        /// obj must be a KeyAttribute, or the cast fails.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            var other = (KeyAttribute)obj;            
            return string.Compare(this.Titel,other.Titel,StringComparison.Ordinal);
        }

        public string Id { get; set; }
        public string Titel { get; set; }
        public string Wert { get; set; }

        public KeyAttribute()
        {
        }
        
        public bool TitleIsError { get; set; }

        public bool ValueIsError { get; set; }

        public bool IsSelected { get; set; }

        public bool IsReadOnly { get; set; }

        public string TitleDescription { get; set; }
        
        /// <summary>
        /// Every call draws a new GUID, so attributes with equal title and value still get distinct
        /// Ids.
        /// </summary>
        public KeyAttribute(string title, string value)
        {
            Titel = title;
            Wert = value;
            TitleIsError = false;
            ValueIsError = false;
            TitleDescription = title;
            IsReadOnly = false;
            Id = Guid.NewGuid().ToString();
        }
        
        /// <summary>
        /// für KeyFieldDescription
        /// </summary>
        /// <param name="desc"></param>
        public KeyAttribute(KeyFieldDescription desc)
        {
            Titel = desc.TitleDescription;
            TitleIsError = false;
            ValueIsError = false;
            TitleDescription = desc.TitleDescription;
            IsReadOnly = false;
            // The Id is taken from the description rather than generated, so the attribute stays
            // linked to it.
            Id = desc.Id;
            // Option code: edit gives "2", view gives "3", and every other option keeps "1".
            Wert = "1";
            if(desc.CurrentOption==KeyFieldDescription.Options.edit) Wert = "2";
            if(desc.CurrentOption==KeyFieldDescription.Options.view) Wert = "3";
        }
        
        
        /// <summary>
        /// für KeyProgrammRight
        /// </summary>
        /// <param name="desc"></param>
        public KeyAttribute(KeyProgrammRight desc)
        {
            Titel = desc.TitleDescription;
            TitleIsError = false;
            ValueIsError = false;
            TitleDescription = desc.TitleDescription;
            IsReadOnly = false;
            Id = desc.Id;
            // Only allowed yields "YES"; every other option yields "NO".
            Wert = "NO";
            if(desc.CurrentOption==KeyProgrammRight.Options.allowed) Wert = "YES";
        }

        /// <summary>
        /// Unlike the two-argument constructor, TitleDescription can differ from Titel here.
        /// </summary>
        public KeyAttribute(string title, string value, string description)
        {
            Titel = title;
            Wert = value;
            TitleIsError = false;
            ValueIsError = false;
            IsReadOnly = false;
            TitleDescription = description;
            Id = Guid.NewGuid().ToString();
        }
    }
}
