/*
 * Builds change-history entries (old value, new value, field name) by comparing two versions of a
 * record, and adds a few general helpers. The comparison methods either walk two BSON documents
 * element by element or compare six fixed fields of two compounds. Each pair of values goes
 * through ErzeugeHistorie, which can swap old and new, and ends in ErzeugeHistorieInternal, which
 * turns equal values into null and different ones into an entry holding both values as text. The
 * comparison methods return null instead of an empty collection when nothing changed, and
 * AddToCollection accepts that null, so results can be chained onto one collection.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  public static class PropertyHelper
  {
    /// <summary>
    /// Field names written into history entries by VergleicheRightsCompound and VergleicheCompound;
    /// the BSON comparison uses the element names instead.
    /// </summary>
    private const string HistorieFeldId = "Id";
    private const string HistorieFeldMandant = "Mandant";
    private const string HistorieFeldGruppe = "Gruppe";
    private const string HistorieFeldErsteller = "Ersteller";
    private const string HistorieFeldErstelltAm = "ErstelltAm";
    private const string HistorieFeldBarcode = "Barcode";

    /// <summary>
    /// Compares two BSON documents in two passes and returns one entry per element whose string
    /// form differs, or null when nothing differs. A null document counts as empty, and both null
    /// returns null at once. Values are compared through ToString, so no type mismatch can throw
    /// here. Example with prefix "P." and rotate false: old {a:1, b:2} and new {a:1, c:3} give P.b
    /// (2 to -) and P.c (- to 3).
    /// </summary>
    public static KeyHistorieDataCollection VergleicheBsonString(MongoDB.Bson.BsonDocument alt, MongoDB.Bson.BsonDocument data, bool rotate, string prefix)
    {
      KeyHistorieDataCollection returnCollection = new KeyHistorieDataCollection();
      if (alt == null && data == null)
      {
        return null;
      }
      MongoDB.Bson.BsonDocument old = alt ?? new MongoDB.Bson.BsonDocument();
      MongoDB.Bson.BsonDocument n = data ?? new MongoDB.Bson.BsonDocument();
      // First pass covers the old elements; an element missing from the new document is recorded
      // with "-" as its new value.
      foreach (MongoDB.Bson.BsonElement element in old)
      {
        MongoDB.Bson.BsonElement newValue = new MongoDB.Bson.BsonElement();
        if (n.TryGetElement(element.Name, out newValue))
        {
          KeyHistorieData deltaElement = ErzeugeHistorie(element.Value.ToString(), newValue.Value.ToString(), element.Name, rotate, prefix);
          if (deltaElement != null)
          {
            returnCollection.Add(deltaElement);
          }
        }
        else
        {
          KeyHistorieData deltaElement = ErzeugeHistorie(element.Value.ToString(), "-", element.Name, rotate, prefix);
          if (deltaElement != null)
          {
            returnCollection.Add(deltaElement);
          }
        }
      }
      // Second pass covers new elements not yet recorded, which adds elements present only in the
      // new document (old value "-"); elements equal in both are compared again here and still
      // yield nothing.
      foreach (MongoDB.Bson.BsonElement element in n)
      {
        MongoDB.Bson.BsonElement oldValue = new MongoDB.Bson.BsonElement();
        // The check matches on prefix plus element name, the same form in which stored entries
        // carry their field name.
        if (!returnCollection.Any(u => u.FieldName == prefix + element.Name))
        {
          if (old.TryGetElement(element.Name, out oldValue))
          {
            KeyHistorieData deltaElement = ErzeugeHistorie(oldValue.Value.ToString(), element.Value.ToString(), element.Name, rotate, prefix);
            if (deltaElement != null)
            {
              returnCollection.Add(deltaElement);
            }
          }
          else
          {
            KeyHistorieData deltaElement = ErzeugeHistorie("-", element.Value.ToString(), element.Name, rotate, prefix);
            if (deltaElement != null)
            {
              returnCollection.Add(deltaElement);
            }
          }
        }
      }
      if (returnCollection.Count > 0)
      {
        return returnCollection;
      }
      return null;
    }

    /// <summary>
    /// Compares Id, MandantId, GroupId, Creator, DateCreated and Barcode; Active, IsAdmin and the
    /// rights documents are not part of this comparison. A null compound stands in as "-" for each
    /// text field and as DateTime.MinValue for the date, so creating or deleting a compound records
    /// each field that differs from these placeholders. Returns null when no field differs.
    /// </summary>
    public static KeyHistorieDataCollection VergleicheRightsCompound(RightsCompound alt, RightsCompound data, bool rotate)
    {
      KeyHistorieDataCollection returnCollection = new KeyHistorieDataCollection();
      KeyHistorieData tester = ErzeugeHistorie(alt == null ? "-" : alt.Id, data == null ? "-" : data.Id, HistorieFeldId, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? "-" : alt.MandantId, data == null ? "-" : data.MandantId, HistorieFeldMandant, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? "-" : alt.GroupId, data == null ? "-" : data.GroupId, HistorieFeldGruppe, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? "-" : alt.Creator, data == null ? "-" : data.Creator, HistorieFeldErsteller, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      // The date is passed as a boxed DateTime, so it is compared with the one-second tolerance
      // and written with DateTime.ToString.
      tester = ErzeugeHistorie(alt == null ? DateTime.MinValue : alt.DateCreated, data == null ? DateTime.MinValue : data.DateCreated, HistorieFeldErstelltAm, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? "-" : alt.Barcode, data == null ? "-" : data.Barcode, HistorieFeldBarcode, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      if (returnCollection.Count > 0)
      {
        return returnCollection;
      }
      return null;
    }

    /// <summary>
    /// Performs the same six-field comparison on the base type; because RightsCompound derives from
    /// KeyCompound, a rights compound passed here is compared on the same fields.
    /// </summary>
    public static KeyHistorieDataCollection VergleicheCompound(KeyCompound alt, KeyCompound data, bool rotate)
    {
      KeyHistorieDataCollection returnCollection = new KeyHistorieDataCollection();
      KeyHistorieData tester = ErzeugeHistorie(alt == null ? "-" : alt.Id, data == null ? "-" : data.Id, HistorieFeldId, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? "-" : alt.MandantId, data == null ? "-" : data.MandantId, HistorieFeldMandant, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? "-" : alt.GroupId, data == null ? "-" : data.GroupId, HistorieFeldGruppe, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? "-" : alt.Creator, data == null ? "-" : data.Creator, HistorieFeldErsteller, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? DateTime.MinValue : alt.DateCreated, data == null ? DateTime.MinValue : data.DateCreated, HistorieFeldErstelltAm, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      tester = ErzeugeHistorie(alt == null ? "-" : alt.Barcode, data == null ? "-" : data.Barcode, HistorieFeldBarcode, rotate);
      if (tester != null)
      {
        returnCollection.Add(tester);
      }

      if (returnCollection.Count > 0)
      {
        return returnCollection;
      }
      return null;
    }

    /// <summary>
    /// Appends the entries of anzufuegende to bisherige in place and returns that same instance. A
    /// null anzufuegende, which the comparison methods return when nothing changed, leaves
    /// bisherige untouched. bisherige must be non-null whenever anzufuegende has a value.
    /// </summary>
    public static KeyHistorieDataCollection AddToCollection(KeyHistorieDataCollection bisherige, KeyHistorieDataCollection anzufuegende)
    {
      if (anzufuegende == null)
      {
        return bisherige;
      }

      var returned = bisherige;
      foreach (KeyHistorieData fuegehinzu in anzufuegende)
      {
        returned.Add(fuegehinzu);
      }
      return returned;
    }
    
    /// <summary>
    /// Makes a deep copy by serializing the whole object graph to memory with BinaryFormatter and
    /// reading it back, so every type in the graph must be serializable or Serialize throws. The
    /// stream is rewound because Serialize leaves the position at the end. The as-cast yields null
    /// if the result is not a T.
    /// </summary>
    public static T Clone<T>(T instance)
       where T : class
    {
      var formatter = new BinaryFormatter();
      using (var stream = new MemoryStream())
      {
        formatter.Serialize(stream, instance);
        stream.Seek(0, SeekOrigin.Begin);
        return formatter.Deserialize(stream) as T;
      }
    }

    /// <summary>
    /// With rotate set, the arguments are swapped so that zwei is stored as the old value and eins
    /// as the new one; callers keep a fixed argument order and choose the direction with this flag.
    /// </summary>
    public static KeyHistorieData ErzeugeHistorie(object eins, object zwei, string feldname, bool rotate)
    {
      if (rotate)
      {
        return ErzeugeHistorieInternal(zwei, eins, feldname);
      }

      return ErzeugeHistorieInternal(eins, zwei, feldname);
    }

    /// <summary>
    /// The prefix is joined to the field name before the empty-name check, so the stored FieldName
    /// is prefix plus name, the form VergleicheBsonString matches on.
    /// </summary>
    public static KeyHistorieData ErzeugeHistorie(object eins, object zwei, string feldname, bool rotate, string prefix)
    {
      if (rotate)
      {
        return ErzeugeHistorieInternal(zwei, eins, prefix + feldname);
      }

      return ErzeugeHistorieInternal(eins, zwei, prefix + feldname);
    }

    public static KeyHistorieData ErzeugeHistorie(object eins, object zwei, string feldname)
    {
      return ErzeugeHistorieInternal(eins, zwei, feldname);
    }

    /// <summary>
    /// Returns null when both values are null or equal, otherwise an entry holding both values as
    /// text. Two non-null values must have exactly the same runtime type, so an int against a long
    /// throws FormatException. The handled types are string, int, bool, DateTime, float and double;
    /// a non-null eins of any other type reaches the FormatException at the end.
    /// </summary>
    private static KeyHistorieData ErzeugeHistorieInternal(object eins, object zwei, string feldname)
    {
      // Both-null is checked before the field name, so it returns null even when feldname is
      // empty.
      if (eins == null && zwei == null)
      {
        return null;
      }

      if (eins != null && zwei != null)
      {
        var typ1 = eins.GetType();
        var typ2 = zwei.GetType();
        if (typ1 != typ2)
        {
          throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Parameter cannot be different in type"));
        }
      }

      if (string.IsNullOrEmpty(feldname))
      {
        throw new FormatException(string.Format(CultureInfo.CurrentCulture, "Missing fieldname"));
      }

      // Only the new value exists: the old side is written as "-", except for DateTime, where
      // DateTime.MinValue is written as text.
      if (eins == null)
      {
        if (zwei is string)
        {
          return CreateHistorie("-", zwei as string, feldname);
        }

        if (zwei is int)
        {
          return CreateHistorie("-", ((int)zwei).ToString(CultureInfo.InvariantCulture), feldname);
        }

        if (zwei is bool)
        {
          return CreateHistorie("-", zwei.ToString(), feldname);
        }

        if (zwei is DateTime)
        {
          var hilf = (DateTime)zwei;
          return CreateHistorie(DateTime.MinValue.ToString(), hilf.ToString(), feldname);
        }

        if (zwei is double)
        {
          var hilf = (double)zwei;
          return CreateHistorie("-", hilf.ToString(CultureInfo.CurrentCulture), feldname);
        }

        if (zwei is float)
        {
          var hilf = (float)zwei;
          return CreateHistorie("-", hilf.ToString(CultureInfo.CurrentCulture), feldname);
        }
      }

      // Only the old value exists: the new side becomes "-", or DateTime.MinValue as text for
      // DateTime.
      if (zwei == null)
      {
        if (eins is string)
        {
          return CreateHistorie(eins as string, "-", feldname);
        }

        if (eins is int)
        {
          return CreateHistorie(((int)eins).ToString(CultureInfo.InvariantCulture), "-", feldname);
        }

        if (eins is bool)
        {
          return CreateHistorie(eins.ToString(), "-", feldname);
        }

        if (eins is DateTime)
        {
          var hilf = (DateTime)eins;
          return CreateHistorie(hilf.ToString(), DateTime.MinValue.ToString(), feldname);
        }

        if (eins is float)
        {
          var hilf = (float)eins;
          return CreateHistorie(hilf.ToString(CultureInfo.CurrentCulture), "-", feldname);
        }

        if (eins is double)
        {
          var hilf = (double)eins;
          return CreateHistorie(hilf.ToString(CultureInfo.CurrentCulture), "-", feldname);
        }
      }

      // From here both values are non-null and of the same type. String Equals is ordinal and
      // case-sensitive, so "Abc" against "abc" yields an entry.
      if (eins is string)
      {
        var einsHilf = eins as string;
        var zweiHilf = zwei as string;
        if (einsHilf.Equals(zweiHilf))
        {
          return null;
        }

        return CreateHistorie(einsHilf, zweiHilf, feldname);
      }

      if (eins is int)
      {
        var einsHilf = (int)eins;
        var zweiHilf = (int)zwei;
        if (einsHilf.Equals(zweiHilf))
        {
          return null;
        }

        // Integers use the invariant culture, while float and double below use the current
        // culture, so 1.5 becomes "1,5" under a culture with a decimal comma.
        return CreateHistorie(einsHilf.ToString(CultureInfo.InvariantCulture), zweiHilf.ToString(CultureInfo.InvariantCulture), feldname);
      }

      if (eins is bool)
      {
        var einsHilf = (bool)eins;
        var zweiHilf = (bool)zwei;
        if (einsHilf.Equals(zweiHilf))
        {
          return null;
        }

        return CreateHistorie(einsHilf.ToString(), zweiHilf.ToString(), feldname);
      }

      if (eins is DateTime)
      {
        var einsHilf = (DateTime)eins;
        var zweiHilf = (DateTime)zwei;
        // Differences under one second are ignored: 10:00:00.200 against 10:00:00.900 (700 ms)
        // gives null, while a 1.5 s gap gives an entry.
        if (Math.Abs((einsHilf - zweiHilf).TotalMilliseconds) < 1000)
        {
          return null;
        }

        return CreateHistorie(einsHilf.ToString(), zweiHilf.ToString(), feldname);
      }

      if (eins is float)
      {
        var einsHilf = (float)eins;
        var zweiHilf = (float)zwei;
        if (einsHilf.Equals(zweiHilf))
        {
          return null;
        }

        return CreateHistorie(einsHilf.ToString(CultureInfo.CurrentCulture), zweiHilf.ToString(CultureInfo.CurrentCulture), feldname);
      }

      if (eins is double)
      {
        var einsHilf = (double)eins;
        var zweiHilf = (double)zwei;
        // Equals treats two NaN values as equal, so NaN against NaN records nothing.
        if (einsHilf.Equals(zweiHilf))
        {
          return null;
        }

        return CreateHistorie(einsHilf.ToString(CultureInfo.CurrentCulture), zweiHilf.ToString(CultureInfo.CurrentCulture), feldname);
      }

      throw new FormatException(string.Format(CultureInfo.CurrentCulture, "unbekanntes Format bei ErzeugeHistorie({0})", eins.GetType().ToString()));
    }

    /// <summary>
    /// Extension method that returns the DescriptionAttribute text of an enum member. It returns
    /// null when the value is null, when the value has no single named member (an undefined number,
    /// or a flag combination without its own member), or when the member has no such attribute.
    /// </summary>
    public static string GetDescription(this Enum value)
    {
      if (value == null)
        return null;
      Type type = value.GetType();
      string name = Enum.GetName(type, value);
      if (name != null)
      {
        var field = type.GetField(name);
        if (field != null)
        {
          if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attr)
          {
            return attr.Description;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Every history entry produced in this class is built here.
    /// </summary>
    private static KeyHistorieData CreateHistorie(string alterWert, string neuerWert, string feldname)
    {
      return new KeyHistorieData()
      {
        OldValue = alterWert,
        NewValue = neuerWert,
        FieldName = feldname
      };
    }
  }
}
