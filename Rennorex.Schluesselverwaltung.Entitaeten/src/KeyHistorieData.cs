/*
 * Stores one changed field of an entity as string fields plus a change date, and offers
 * normalisation, validation and comparison of such records. CheckForEmpty rewrites each string
 * field in place and returns the same instance. Validiere hands the record to
 * KeyHistorieValidator, and IsValid only reads that result. Vergleiche pairs each field of this
 * instance with the same field of another instance, passes each pair to
 * PropertyHelper.ErzeugeHistorie, and gathers the entries it returns into a
 * KeyHistorieDataCollection.
 */
using FluentValidation.Results;
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// One changed field of one entity. It is the element type of KeyHistorieDataCollection, which
    /// KeyHistorieReadable folds into its Before and After documents.
    /// </summary>
    public class KeyHistorieData : KeyCompound
    {
        private DateTime myChangeDate;
        private string myEintragstyp;
        private string myEntity;
        private string myFieldName;
        private string myNewValue;
        private string myOldValue;
        private string mySetId;
        private string myUsername;
        private string myZusatz1;
        private string myZusatz2;
        private string myZusatz3;

        // historie Felder
        private const string HistorieFeldSetId = "HistorieFeldSetId";
        /// <summary>
        /// These constants are used only as the third argument to PropertyHelper.ErzeugeHistorie in
        /// Vergleiche, where they label the field each entry describes. Renaming a value changes
        /// the label on every entry produced afterwards. Entries made earlier keep the old label.
        /// </summary>
        private const string HistorieFeldEntity = "HistorieFeldEntity";
        private const string HistorieFeldZusatz1 = "HistorieFeldZusatz1";
        private const string HistorieFeldZusatz2 = "HistorieFeldZusatz2";
        private const string HistorieFeldZusatz3 = "HistorieFeldZusatz3";
        private const string HistorieFeldOldValue = "HistorieFeldOldValue";
        private const string HistorieFeldNewValue = "HistorieFeldNewValue";
        private const string HistorieFeldEintragstyp = "HistorieFeldEintragstyp";
        private const string HistorieFeldFieldName = "HistorieFeldFieldName";
        private const string HistorieFeldChangeDate = "HistorieFeldChangeDate";
        private const string HistorieFeldUsername = "HistorieFeldUsername";

        public DateTime ChangeDate { get => myChangeDate; set => myChangeDate = value; }
        public string Eintragstyp { get => myEintragstyp; set => myEintragstyp = value; }
        public string Entity { get => myEntity; set => myEntity = value; }
        public string FieldName { get => myFieldName; set => myFieldName = value; }
        public string NewValue { get => myNewValue; set => myNewValue = value; }
        public string OldValue { get => myOldValue; set => myOldValue = value; }
        public string SetId { get => mySetId; set => mySetId = value; }
        public string UserName { get => myUsername; set => myUsername = value; }
        public string Zusatz1 { get => myZusatz1; set => myZusatz1 = value; }
        public string Zusatz2 { get => myZusatz2; set => myZusatz2 = value; }
        public string Zusatz3 { get => myZusatz3; set => myZusatz3 = value; }

        /// <summary>
        /// Passes every string field through KonvertEmptyString and returns this, so calls can be
        /// chained. ChangeDate is left alone because it is not a string.
        /// </summary>
        public KeyHistorieData CheckForEmpty()
        {
            myEintragstyp = KonvertEmptyString(myEintragstyp);
            myEntity = KonvertEmptyString(myEntity);
            myFieldName = KonvertEmptyString(myFieldName);
            myNewValue = KonvertEmptyString(myNewValue);
            myOldValue = KonvertEmptyString(myOldValue);
            mySetId = KonvertEmptyString(mySetId);
            myUsername = KonvertEmptyString(myUsername);
            myZusatz1 = KonvertEmptyString(myZusatz1);
            myZusatz2 = KonvertEmptyString(myZusatz2);
            myZusatz3 = KonvertEmptyString(myZusatz3);
            return this;
        }

        /// <summary>
        /// Each call runs the full validation again. A caller that also needs the error list should
        /// call Validiere once and read IsValid from its result, rather than calling both methods.
        /// </summary>
        public bool IsValid()
        {
            return Validiere().IsValid;
        }
        public override ValidationResult Validiere()
        {
            // A new validator is created on every call, so no state is carried from one validation
            // to the next.
            KeyHistorieValidator validator = new KeyHistorieValidator();
            return validator.Validate(this);
        }

        /// <summary>
        /// Compares this instance with value field by field and collects one entry for each field
        /// that PropertyHelper reports as different. It returns null, not an empty collection, when
        /// nothing differs, so callers must check for null. value must not be null.
        /// </summary>
        public KeyHistorieDataCollection Vergleiche(KeyHistorieData value)
        {
            // Entries are added in the order of the calls below, not in the order the constants
            // are declared. For example, if only SetId and Zusatz2 differ, the result holds two
            // entries, with the SetId entry first.
            KeyHistorieDataCollection result = new KeyHistorieDataCollection();
            // This instance's value is always the first argument and value's is the second.
            // Calling b.Vergleiche(a) instead of a.Vergleiche(b) swaps the two sides in every
            // entry.
            var his = PropertyHelper.ErzeugeHistorie(myChangeDate, value.ChangeDate, HistorieFeldChangeDate);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(myEintragstyp, value.Eintragstyp, HistorieFeldEintragstyp);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(myEntity, value.Entity, HistorieFeldEntity);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(myFieldName, value.FieldName, HistorieFeldFieldName);
            if (his != null) result.Add(his);


            // This line reads the private field of value directly, which is allowed inside the
            // same class. It gives the same result as value.NewValue because that property only
            // returns the field.
            his = PropertyHelper.ErzeugeHistorie(myNewValue, value.myNewValue, HistorieFeldNewValue);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(myOldValue, value.OldValue, HistorieFeldOldValue);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(mySetId, value.SetId, HistorieFeldSetId);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(myUsername, value.UserName, HistorieFeldUsername);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(myZusatz1, value.Zusatz1, HistorieFeldZusatz1);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(myZusatz2, value.Zusatz2, HistorieFeldZusatz2);
            if (his != null) result.Add(his);
            his = PropertyHelper.ErzeugeHistorie(myZusatz3, value.Zusatz3, HistorieFeldZusatz3);
            if (his != null) result.Add(his);
            // Callers depend on the null result to tell "no change" apart from a change list.
            if (result.Count > 0) return result;
            return null;
        }
    }
}
