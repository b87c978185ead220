using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Repräsentiert den Schlüsselbestandeines Schlüssels
    /// </summary>
    public class KeyBestandElement
    {
        #region Declarations

        /// <summary>
        /// A single slot holds either the key or the cylinder. Setting one replaces the other, so
        /// at most one of them is non-null.
        /// </summary>
        private object myLeihobjekt;
        #endregion

        #region Properties

        /// <summary>
        /// Rückgabewert rechnet den gesamten Schlüsselbestand aus
        /// </summary>
        public int GesamtBestand
        {
            get
            {
                // Sum of all five counts. Example: 2 loaned, 5 in stock and 1 defective give 8.
                return Entliehen + Bestand + Verloren + Defekt + Gestohlen;
            }
        }

        /// <summary>
        /// Liefert die aktuelle Anzahl der ausgeliehenen Schüssel
        /// </summary>
        public int Entliehen { get; set; }

        /// <summary>
        /// Liefert den aktuell verfügbaren Bestand
        /// </summary>
        public int Bestand { get; set; }

        /// <summary>
        /// Anzahl der als verloren markierten Schlüssel
        /// </summary>
        public int Verloren { get; set; }

        /// <summary>
        /// Anzahl der als defekt markierten Schlüssel
        /// </summary>
        public int Defekt { get; set; }

        /// <summary>
        /// Anzahl der als gestohlen markierten Schlüssel
        /// </summary>
        public int Gestohlen { get; set; }

        /// <summary>
        /// Liefert den eventuell gesetzten Schlüssel
        /// </summary>
        public KeySchluessel Schluessel
        {
            get
            {
                // Returns null when the slot holds a cylinder or nothing.
                return myLeihobjekt as KeySchluessel;
            }

            set
            {
                myLeihobjekt = value;
            }
        }

        /// <summary>
        /// Liefert einen eventuell gesetzten Zylinder
        /// </summary>
        public KeyZylinder Zylinder
        {
            get { return myLeihobjekt as KeyZylinder; }
            set { myLeihobjekt = value; }
        }

        /// <summary>
        /// Liefert den Namen der Entität (Es kann nur eine von beiden gesetzt sein.)
        /// </summary>
        public string Entitaet
        {
            get
            {
                // The key is checked first. Because both properties share one slot, only one of
                // the two branches can match.
                if (Schluessel != null)
                {
                    return Schluessel.Id;
                }

                if (Zylinder != null)
                {
                    return Zylinder.Id;
                }

                return null;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor mit einem Schlüssel
        /// </summary>
        /// <param name="schluessel"></param>
        public KeyBestandElement(KeySchluessel schluessel)
        {
            // A null key causes an exception here when its Bestand is read. The lost, defective
            // and stolen counts stay 0.
            Schluessel = schluessel;
            Entliehen = 0;
            Bestand = schluessel.Bestand;
        }

        /// <summary>
        /// Konstruktor mit einem Schlüssel
        /// </summary>
        /// <param name="schluessel"></param>
        public KeyBestandElement(KeySchluessel schluessel, int entliehen)
        {
            Schluessel = schluessel;
            Entliehen = entliehen;
            Bestand = schluessel.Bestand;
        }

        /// <summary>
        /// Konstruktor mit einem Schlüssel
        /// </summary>
        /// <param name="schluessel"></param>
        public KeyBestandElement(KeySchluessel schluessel, int entliehen, int verloren, int defekt, int gestohlen)
        {
            // This is the only constructor that also sets the lost, defective and stolen counts.
            Schluessel = schluessel;
            Entliehen = entliehen;
            Bestand = schluessel.Bestand;
            Defekt = defekt;
            Gestohlen = gestohlen;
            Verloren = verloren;
        }

        /// <summary>
        /// Konstruktor mit einem Zylinder
        /// </summary>
        /// <param name="zylinder"></param>
        public KeyBestandElement(KeyZylinder zylinder)
        {
            // Available stock is copied once from the cylinder; later changes to the cylinder are
            // not reflected.
            Zylinder = zylinder;
            Entliehen = 0;
            Bestand = zylinder.Bestand;
        }

        /// <summary>
        /// Konstruktor mit einem Zylinder
        /// </summary>
        /// <param name="zylinder"></param>
        public KeyBestandElement(KeyZylinder zylinder, int entliehen)
        {
            Zylinder = zylinder;
            Entliehen = entliehen;
            Bestand = zylinder.Bestand;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Fabrikmethode, die eine Liste von Eigenschaftsnamen
        /// mit dem zuzuordnenden Wert liefert.
        /// </summary>
        /// <returns></returns>
        public virtual Dictionary<string, string> ToDictionary()
        {
            System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
            // Numbers are formatted with the current culture, so the output depends on the
            // thread's culture.
            dict.Add("tmplBestandlisteBestand", Bestand.ToString(System.Globalization.CultureInfo.CurrentCulture));
            dict.Add("tmplBestandlisteGesamt", GesamtBestand.ToString(System.Globalization.CultureInfo.CurrentCulture));
            dict.Add("tmplBestandlisteEntliehen", Entliehen.ToString(System.Globalization.CultureInfo.CurrentCulture));
            dict.Add("tmplBestandlisteVerloren", Verloren.ToString(System.Globalization.CultureInfo.CurrentCulture));
            dict.Add("tmplBestandlisteDefekt", Defekt.ToString(System.Globalization.CultureInfo.CurrentCulture));
            dict.Add("tmplBestandlisteGestohlen", Gestohlen.ToString(System.Globalization.CultureInfo.CurrentCulture));

            // Keys add their full dictionary, while cylinders add only their shortened form.
            if (Schluessel != null)
            { dict = DictionaryHelper.Add(dict, Schluessel.ToDictionary()); }
            if (Zylinder != null)
            { dict = DictionaryHelper.Add(dict, Zylinder.ToDictionarySmall()); }

            return dict;
        }
        #endregion
    }
}
