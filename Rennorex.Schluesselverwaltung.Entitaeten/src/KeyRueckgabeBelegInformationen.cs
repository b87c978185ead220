/*
 * Groups one return receipt: the returning person plus separate observable lists of key returns
 * and cylinder returns. The lists have no setters; the Set methods swap them for caller-supplied
 * collections. Validation runs the "Schluessel" or "Zylinder" rule set of its validator, depending
 * on a flag.
 */
using System.Collections.ObjectModel;
using FluentValidation;
using FluentValidation.Results;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeyRueckgabeBelegInformationen
    {
        private KeyPerson myPerson;

        private ObservableCollection<KeySchluesselRueckgabe> mySchluesselRueckgabe;
        private ObservableCollection<KeyZylinderRueckgabe> myZylinderRueckgabe;
        /// <summary>
        /// Person and both lists start as non-null, empty objects.
        /// </summary>
        public KeyRueckgabeBelegInformationen()
        {
            this.mySchluesselRueckgabe = new ObservableCollection<KeySchluesselRueckgabe>();
            this.myZylinderRueckgabe = new ObservableCollection<KeyZylinderRueckgabe>();
            this.myPerson = new KeyPerson();
        }

        public KeyPerson Person
        {
            get { return this.myPerson; }

            set { this.myPerson = value; }
        }
        /// <summary>
        /// Read-only property. Replacing the list goes through SetSchluesselRueckgaben, after which
        /// this returns the caller's collection.
        /// </summary>
        public ObservableCollection<KeySchluesselRueckgabe> SchluesselRueckgabe
        {
            get { return this.mySchluesselRueckgabe; }
        }
        public ObservableCollection<KeyZylinderRueckgabe> ZylinderRueckgabe
        {
            get { return this.myZylinderRueckgabe; }
        }
        public bool IsValid( bool schluessel )
        {
            var info = this.Validiere( schluessel );

            return info.IsValid;
        }

        /// <summary>
        /// Stores the given reference, so later changes by the caller show up here. Null is
        /// accepted and then returned by the property.
        /// </summary>
        public void SetSchluesselRueckgaben( ObservableCollection<KeySchluesselRueckgabe> rueckgaben )
        {
            this.mySchluesselRueckgabe = rueckgaben;
        }

        public void SetZylinderRueckgaben( ObservableCollection<KeyZylinderRueckgabe> rueckgaben )
        {
            this.myZylinderRueckgabe = rueckgaben;
        }
        /// <summary>
        /// The flag selects exactly one rule set; rules outside the chosen set are not run.
        /// </summary>
        public ValidationResult Validiere( bool schluessel )
        {
            var result = new KeyRueckgabeBelegInformationenValidator();
            if (schluessel)
            {
                return result.Validate(this, o => o.IncludeRuleSets("Schluessel"));
            }

            return result.Validate(this, o => o.IncludeRuleSets("Zylinder"));
        }
    }
}
