/*
 * Wraps one key for display and exposes its fields as read-only properties. Each property returns
 * an empty string, 0 or false when no key is set. Two properties depend on the group-features
 * switch: AnzeigeNummerSuffix is filled only without group features and Schluesselgruppe only with
 * them, and the inactive one returns null.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeySchluesselExtended : KeyCompound
    {
        public KeySchluesselExtended( KeySchluessel key )
        {
            this.Schluessel = key;
        }

        public string AnzeigeNummerSuffix
        {
            // Without group features, a key with Nummer "12" and Suffix "A" shows "12 - A". With
            // group features it is null, which is not the same as the empty string returned when
            // no key is set.
            get { return !KeyMainVorgaben.HasGroupFeatures ? this.Schluessel == null ? string.Empty : this.Schluessel.Nummer + " - " + this.Schluessel.Suffix : null; }
        }
        public string Art
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.Art; }
        }
        public bool Ausleihbar
        {
            get { return this.Schluessel == null ? false : this.Schluessel.Ausleihbar; }
        }
        public string Bemerkung
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.Bemerkung; }
        }
        public int Bestand
        {
            get { return this.Schluessel == null ? 0 : this.Schluessel.Bestand; }
        }
        public string Bezeichnung
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.Bezeichnung; }
        }
        public int Leihfrist
        {
            get { return this.Schluessel == null ? 0 : this.Schluessel.Leihfrist; }
        }
        public string Nummer
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.Nummer; }
        }
        public string Praegung
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.Praegung; }
        }
        public string Schluesselgruppe
        {
            // The mirror of AnzeigeNummerSuffix: with group features it shows the bare Nummer as
            // the group, otherwise it returns null.
            get { return KeyMainVorgaben.HasGroupFeatures ? this.Schluessel == null ? string.Empty : this.Schluessel.Nummer : null; }
        }
        /// <summary>
        /// The only stored state; every other property reads through it at call time, so changes to
        /// the key are visible at once.
        /// </summary>
        public KeySchluessel Schluessel { get; set; }
        public string Suffix
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.Suffix; }
        }
        public string SyncId
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.SyncId; }
        }
        public string Typ
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.Typ; }
        }
        public string Barcode
        {
            get { return this.Schluessel == null ? string.Empty : this.Schluessel.Barcode; }
        }
        public string ElementTags
        {
            get
            {
                return this.Schluessel == null ? string.Empty : this.Schluessel.ElementTags;
            }
        }
    }
}
