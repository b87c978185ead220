/*
 * Places one entity on a site plan. It stores the plan reference, the element reference, an entity
 * type code, a position offset, a size and a rotation angle. The numeric setters truncate every
 * value to a whole number before storing it as a double. CheckForEmpty normalises the two strings
 * in place, and Validiere and IsValid run KeyLageplanElementValidator. Vergleiche compares a
 * subset of fields with another instance and returns history entries, or null when nothing
 * differs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using FluentValidation.Results;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Klasse KeyLageplanElement
    /// </summary>
    [Serializable]
    public class KeyLageplanElement : KeyCompound
    {
        #region Felder 

        /// <summary>
        /// Field keys passed to PropertyHelper.ErzeugeHistorie to label which property a history
        /// entry belongs to.
        /// </summary>
        private const string HistorieFeldElement = "HistorieFeldElement";
        private const string HistorieFeldEntityTyp = "HistorieFeldEntityTyp";
        private const string HistorieFeldLageplan = "HistorieFeldLageplan";
        private const string HistorieFeldXKoord = "HistorieFeldXKoord";
        private const string HistorieFeldYKoord = "HistorieFeldYKoord";

        private string myElement;
        private int myEntityTyp;
        private string myLageplan;
        /// <summary>
        /// Offsets, size and angle are doubles in storage, but the setters only ever store integral
        /// values.
        /// </summary>
        private double myOffsetX;
        private double myOffsetY;
        private double myUnitHeight;
        private double myUnitWidth;
        /// <summary>
        /// Rotation in degrees according to its property. It is truncated like the other numeric
        /// fields.
        /// </summary>
        private double myAngle;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Eigenschaft Element
        /// </summary>
        public string Element
        {
            get
            {
                return myElement;
            }

            set
            {
                myElement = value;
            }
        }

        /// <summary>
        /// Eigenschaft EntityTyp
        /// </summary>
        public int EntityTyp
        {
            get
            {
                return myEntityTyp;
            }

            set
            {
                myEntityTyp = value;
            }
        }

        /// <summary>
        /// Eigenschaft Lageplan
        /// </summary>
        public string Lageplan
        {
            get
            {
                return myLageplan;
            }

            set
            {
                myLageplan = value;
            }
        }

        /// <summary>
        /// Eigenschaft OffsetX
        /// </summary>
        public double OffsetX
        {
            get
            {
                return myOffsetX;
            }

            set
            {
                // The (int) cast truncates toward zero: 12.7 becomes 12.0 and -3.9 becomes -3.0.
                // For NaN or values outside the int range, the unchecked cast gives an unspecified
                // result.
                myOffsetX = (int)value;
            }
        }

        /// <summary>
        /// Eigenschaft OffsetY
        /// </summary>
        public double OffsetY
        {
            get
            {
                return myOffsetY;
            }

            set
            {
                // Truncated toward zero exactly as OffsetX.
                myOffsetY = (int)value;
            }
        }

        /// <summary>
        /// Eigenschaft UnitHeight
        /// </summary>
        public double UnitHeight
        {
            get
            {
                return myUnitHeight;
            }

            set
            {
                // Truncated toward zero, so a height of 0.9 becomes 0.
                myUnitHeight = (int)value;
            }
        }

        /// <summary>
        /// Eigenschaft UnitWidth
        /// </summary>
        public double UnitWidth
        {
            get
            {
                return myUnitWidth;
            }

            set
            {
                // Truncated toward zero exactly as UnitHeight.
                myUnitWidth = (int)value;
            }
        }

        /// <summary>
        /// Der Neigungswinkel in Grad
        /// </summary>
        public double Angle
        {
            get
            {
                return myAngle;
            }

            set
            {
                // Truncated toward zero, so 45.5 degrees is stored as 45.
                myAngle = (int)value;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Stellt sicher, dass keine leeren Strings mit keinem Wert belegt sind
        /// </summary>
        /// <returns>
        /// Das überprüfte Objekt
        /// </returns>
        public KeyLageplanElement CheckForEmpty()
        {
            // tmp is the same reference as this, so the object is modified in place and returned
            // for chaining. Only Lageplan and Element are normalised.
            var tmp = this;
            tmp.Lageplan = KonvertEmptyString(myLageplan);
            tmp.Element = KonvertEmptyString(myElement);

            return this;
        }

        /// <summary>
        /// Führt eine Eigenschaftsüberprüfung durch und gibt das Ergbnis der Überprüfung zurück
        /// </summary>
        /// <returns>
        /// Das Ergbnis der Überprüfung
        /// </returns>
        public bool IsValid()
        {
            // Builds a full ValidationResult on every call and keeps only its IsValid flag.
            return Validiere().IsValid;
        }

        /// <summary>
        /// Validiert die Eigenschaften der Klassse.
        /// </summary>
        /// <returns>
        /// Das Validierungsergebnis.
        /// </returns>
        public override ValidationResult Validiere()
        {
            // A new validator is created for each validation.
            var validator = new KeyLageplanElementValidator();
            return validator.Validate(this);
        }

        /// <summary>
        /// Vergleicht dieses ein übergebenes Objekt
        /// </summary>
        /// <param name="value">
        /// Das zu vergleichende Objekt
        /// </param>
        /// <returns>
        /// Das Ergbnis des Vergleichs.
        /// </returns>
        public KeyHistorieDataCollection Vergleiche(KeyLageplanElement value)
        {
            // Only Lageplan, Element, EntityTyp, OffsetX and OffsetY are compared. The
            // three-argument ErzeugeHistorie overload is used, with no rotate direction. value is
            // dereferenced directly, so it must not be null.
            var result = new KeyHistorieDataCollection();

            #region Vergleiche myLageplan

            // A null result from ErzeugeHistorie means no entry for this field and is skipped.
            var help = PropertyHelper.ErzeugeHistorie(
                myLageplan,
                value.Lageplan,
                HistorieFeldLageplan);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion
            #region Vergleiche myElement

            help = PropertyHelper.ErzeugeHistorie(
                myElement,
                value.Element,
                HistorieFeldElement);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion
            #region Vergleiche myEntityTyp

            help = PropertyHelper.ErzeugeHistorie(
                myEntityTyp,
                value.EntityTyp,
                HistorieFeldEntityTyp);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion
            #region Vergleiche myOffsetX

            // Compared as doubles. Values set through the properties are whole numbers, so 10.2
            // and 10.8 both store as 10 and produce no difference.
            help = PropertyHelper.ErzeugeHistorie(
                myOffsetX,
                value.OffsetX,
                HistorieFeldXKoord);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion
            #region Vergleiche myOffsetY

            help = PropertyHelper.ErzeugeHistorie(
                myOffsetY,
                value.OffsetY,
                HistorieFeldYKoord);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion

            // An empty comparison yields null rather than an empty collection, so callers must
            // test for null.
            if (result.Count > 0)
            {
                return result;
            }

            return null;
        }

        #endregion

        #region Konstruktor
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KeyLageplanElement"/> Klasse.
        /// </summary>
        public KeyLageplanElement()
        {
            // Both strings start empty so that CheckForEmpty and comparisons never meet null on a
            // fresh instance. The numeric fields keep their default 0.
            myLageplan = string.Empty;
            myElement = string.Empty;
        }

        #endregion
    }
}
