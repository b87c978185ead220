namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using FluentValidation.Results;
  using Validation;

  /// <summary>
  /// The key entleihe informationen.
  /// </summary>
  [Serializable]
  public class KeyEntleiheInformationen
  {
    /// <summary>
    /// Number of items in the loan, copied from the source loan and written out with the current
    /// culture in ToDictionary.
    /// </summary>
    private int anzahl;

    private DateTime ausleihDatum;

    private string bemerkung;

    private bool dauerleihe;

    private DateTime rueckgabeDatum;

    /// <summary>
    /// Holds either a key or a cylinder, never both: the Schluessel and Zylinder setters share this
    /// field, so setting one replaces the other.
    /// </summary>
    private object myLeihobjekt;
    private int myVerfuegbar;
    /// <summary>
    /// Loan type from the source loan: 1 means key, 2 means cylinder. It is set only by the copying
    /// constructor and stays 0 for the parameterless one.
    /// </summary>
    private int myAusleihTyp;

    /// <summary>
    /// Initializes a new instance of the <see cref="KeyEntleiheInformationen"/> class.
    /// </summary>
    public KeyEntleiheInformationen()
    {
      // Comment starts empty rather than null, so the dictionary export has a value even when
      // nothing is set.
      this.bemerkung = string.Empty;
    } 

    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="entleihe">Entleiheinformationen.</param>
    public KeyEntleiheInformationen(KeyEntleihe entleihe)
    {
      this.Anzahl = entleihe.Anzahl;
      this.AusleihDatum = entleihe.AusleihDatum;
      this.Bemerkung = entleihe.Bemerkung;
      this.Dauerleihe = entleihe.Dauerleihe;
      this.myAusleihTyp = entleihe.AusleihTyp;
      this.RueckgabeDatum = entleihe.RueckgabeDatum;
      // Only types 1 and 2 create a loaned item. For any other type both Schluessel and Zylinder
      // stay null.
      if (entleihe.AusleihTyp == 1)
      {
        this.Schluessel = new KeySchluessel(entleihe.AusgeliehenerArtikel);
      }

      if (entleihe.AusleihTyp == 2)
      {
        this.Zylinder = new KeyZylinder(entleihe.AusgeliehenerArtikel);
      }

      // Person is always created here, unlike the parameterless constructor, which leaves it null.
      this.Person = new KeyPerson(entleihe.AusgeliehenAn);
    }

    /// <summary>
    /// Anzahl der Ausleihe.
    /// </summary>
    public int Anzahl
    {
      get
      {
        return this.anzahl;
      }

      set
      {
        this.anzahl = value;
      }
    }

    /// <summary>
    /// Gets or sets the person.
    /// </summary>
    public KeyPerson Person
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the verfuegbar.
    /// </summary>
    public int Verfuegbar
    {
      get
      {
        return myVerfuegbar;
      }

      set
      {
        myVerfuegbar = value;
      }
    }

    /// <summary>
    /// Ausleihdatum der Entleihe.
    /// </summary>
    public DateTime AusleihDatum
    {
      get
      {
        return this.ausleihDatum;
      }

      set
      {
        this.ausleihDatum = value;
      }
    }

    /// <summary>
    /// Gets or sets the ausleih datum text.
    /// </summary>
    public string AusleihDatumText
    {
      get
      {
        return this.ausleihDatum.ToShortDateString();
      }
    }

    /// <summary>
    /// Bemerkung für den Ausleiher.
    /// </summary>
    public string Bemerkung
    {
      get
      {
        return this.bemerkung;
      }

      set
      {
        this.bemerkung = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether dauerleihe.
    /// </summary>
    public bool Dauerleihe
    {
      get
      {
        return this.dauerleihe;
      }

      set
      {
        this.dauerleihe = value;
      }
    }

    /// <summary>
    /// Rückgabedatum der Entleihe.
    /// </summary>
    public DateTime RueckgabeDatum
    {
      get
      {
        return this.rueckgabeDatum;
      }

      set
      {
        this.rueckgabeDatum = value;
      }
    }

    /// <summary>
    /// Gets or sets the rueckgabe datum text.
    /// </summary>
    public string RueckgabeDatumText
    {
      get
      {
        // A permanent loan has no return date, so a dash is shown instead of the stored date.
        if (this.Dauerleihe)
        {
          return "-";
        }

        return this.rueckgabeDatum.ToShortDateString();
      }
    }

    /// <summary>
    /// Entliehener Schlüssel.
    /// </summary>
    public KeySchluessel Schluessel
    {
      get
      {
        // The "as" cast returns null when the shared field holds a cylinder, which is what the
        // null checks in ToDictionary rely on.
        return this.myLeihobjekt as KeySchluessel;
      }

      set
      {
        this.myLeihobjekt = value;
      }
    }

    /// <summary>
    /// Entliehener Zylinder.
    /// </summary>
    public KeyZylinder Zylinder
    {
      get
      {
        return this.myLeihobjekt as KeyZylinder;
      }

      set
      {
        this.myLeihobjekt = value;
      }
    }


    /// <summary>
    /// Gets the schluessel bezeichnung.
    /// </summary>
    public string SchluesselBezeichnung
    {
      get
      {
        // Both the type and the object must match. An object assigned through the setter alone,
        // with the type left at 0, yields null here.
        if (this.myAusleihTyp == 1 && this.Schluessel != null)
        {
          return this.Schluessel.Bezeichnung;
        }

        return null;
      }
    }

    /// <summary>
    /// Gets the schluessel praegung.
    /// </summary>
    public string SchluesselPraegung
    {
      get
      {
        if (this.myAusleihTyp == 1 && this.Schluessel != null)
        {
          return this.Schluessel.Praegung;
        }

        return null;
      }
    }

    /// <summary>
    /// Gets the schluessel nummer.
    /// </summary>
    public string SchluesselNummer
    {
      get
      {
        if (this.myAusleihTyp == 1 && this.Schluessel != null)
        {
          return this.Schluessel.Nummer;
        }

        return null;
      }
    }

    /// <summary>
    /// Gets the zylinder bezeichnung.
    /// </summary>
    public string ZylinderBezeichnung
    {
      get
      {
        if (this.myAusleihTyp == 2 && this.Zylinder != null)
        {
          return this.Zylinder.Bezeichnung;
        }

        return null;
      }
    }

    /// <summary>
    /// Gets the zylinder faerbung.
    /// </summary>
    public string ZylinderFaerbung
    {
      get
      {
        if (this.myAusleihTyp == 2 && this.Zylinder != null)
        {
          return this.Zylinder.Faerbung;
        }

        return null;
      }
    }

    /// <summary>
    /// Gets the person anrede name.
    /// </summary>
    public string PersonAnredeName
    {
      get
      {
        // Throws when Person is null, as it is after the parameterless constructor.
        return this.Person.AnredeName;
      }
    }

    /// <summary>
    /// Gets the person abteilung.
    /// </summary>
    public string PersonAbteilung
    {
      get
      {
        return this.Person.Abteilung;
      }
    }

    /// <summary>
    /// Die Methode <c>Validiere</c> prüft die Validität des Objekts.
    /// </summary>
    /// <returns>ValidationResult</returns>
    public ValidationResult Validiere(bool schluessel)
    {
      KeyEntleiheInformationenValidator myValidator = new KeyEntleiheInformationenValidator();
      return myValidator.Validate(this);
    }

    /// <summary>
    /// Überprüft die Validität der Klasse <c>KeyEntleiheInformationen</c>.
    /// </summary>
    /// <returns>true, wenn gültig.</returns>
    public bool IsValid(bool schluessel)
    {
      return this.Validiere(schluessel).IsValid;
    }

    /// <summary>
    /// Gets the db collection object.
    /// </summary>
    /// <returns>The <see cref="Dictionary{TKey,TValue}"/>.</returns>
    public virtual Dictionary<string, string> ToDictionary()
    {
      // Keys are template placeholder names. Dates use the short date format of the current
      // culture.
      Dictionary<string, string> mySimpleHash = new Dictionary<string, string>
      {
        { "tmplSchluesselEntleiheAnzahl", this.Anzahl.ToString(CultureInfo.CurrentCulture) },
        { "tmplSchluesselEntleiheAusleihDatum", this.AusleihDatum.ToShortDateString() },
        {
          "tmplSchluesselEntleiheBemerkung", this.Bemerkung
        },
        { "tmplSchluesselEntleiheDauerleihe", this.Dauerleihe ? "Ja" : "Nein" },
        {
          "tmplSchluesselEntleiheRueckgabeDatum",
          this.Dauerleihe ? " - " : this.RueckgabeDatum.ToShortDateString()
        }
      };

      if (this.Schluessel != null)
      {
        // Item and person entries are merged in after the loan fields. The cylinder uses its
        // reduced dictionary.
        mySimpleHash = DictionaryHelper.Add(mySimpleHash, this.Schluessel.ToDictionary());
      }

      if (this.Zylinder != null)
      {
        mySimpleHash = DictionaryHelper.Add(mySimpleHash, this.Zylinder.ToDictionarySmall());
      }

      if (this.Person != null)
      {
        mySimpleHash = DictionaryHelper.Add(mySimpleHash, this.Person.ToDictionary());
      }

      return mySimpleHash;
    }
  }
}
