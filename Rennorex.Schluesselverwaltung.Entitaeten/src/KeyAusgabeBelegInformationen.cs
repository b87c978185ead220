using System.Collections.ObjectModel;
using FluentValidation;
using FluentValidation.Results;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>gesammelte Informationen über eine Ausgabe eines Belegs (Person, Schlüssel; Zylinder)</summary>
    public class KeyAusgabeBelegInformationen
    {
        private KeyPerson myPerson;
        private ObservableCollection<KeySchluesselEntleihe> mySchluesselEntleihen;
        private ObservableCollection<KeyZylinderEntleihe> myZylinderEntleihen;
        
        public KeyAusgabeBelegInformationen()
        {
            mySchluesselEntleihen = new ObservableCollection<KeySchluesselEntleihe>();
            myZylinderEntleihen = new ObservableCollection<KeyZylinderEntleihe>();
            // On a new instance, Person and both collections are already set, and the collections
            // start empty.
            myPerson = new KeyPerson();
        }

        /// <summary>
        /// die entlehnende Person                
        /// </summary>
        public KeyPerson Person
        {
            get => myPerson;
            set => myPerson = value;
        }
        
        /// <summary>
        /// für den Barcodedruck
        /// </summary>
        public string Barcode { get; set; }
        
        /// <summary>
        /// das bzw. die zu entlehnenden Schlüssel; bei neuem Beleg wird standardmäßig 1 Schlüssel verwendet.                
        /// </summary>
        public ObservableCollection<KeySchluesselEntleihe> SchluesselEntleihen => mySchluesselEntleihen;

        /// <summary>
        /// der bzw. die zu entlehnenden Cylinder (deren Schlüssel); bei neuem Beleg wird standardmäßig 1 Zylinder verwendet.                
        /// </summary>
        public ObservableCollection<KeyZylinderEntleihe> ZylinderEntleihen => myZylinderEntleihen;

        /// <summary>
        /// prüft die core Daten ausgiebig auf gültigkeit bzw. die richtige Menge der entlehnten Schlüssel und Zylinder.                
        /// </summary>
        /// <returns></returns>
        public bool IsValid(bool schluessel)
        {
            // Runs the same validation as Validiere but drops the messages; call Validiere when
            // the errors are needed.
            var result = Validiere(schluessel);
            return result.IsValid;
        }

        /// <summary>
        /// erlaubt es die ausgeliehenen Schlüssel (falls mehr als 1 verliehen werden sollen) zu ersetzen. Ist hauptsächlich zum testen gedacht.
        /// </summary>
        /// <param name="entleihen"></param>
        public void SetSchluesselEntleihen(ObservableCollection<KeySchluesselEntleihe> entleihen)
        {
            // Swaps the collection instance, so earlier references to SchluesselEntleihen, such as
            // existing UI bindings, keep pointing at the old collection.
            mySchluesselEntleihen = entleihen;
        }
        
        /// <summary>
        /// erlaubt es die ausgeliehenen Zylinder (falls mehr als 1 verliehen werden sollen) zu ersetzen. Ist hauptsächlich zum testen gedacht.
        /// </summary>
        /// <param name="entleihen"></param>
        public void SetZylinderEntleihen(ObservableCollection<KeyZylinderEntleihe> entleihen)
        {
            // The same applies to cylinders: anything holding the previous ZylinderEntleihen does
            // not see the new one.
            myZylinderEntleihen = entleihen;
        }
        
        /// <summary>
        /// prüft die core Daten ausgiebig auf gültigkeit bzw. die richtige Menge der entlehnten Schlüssel und Zylinder;
        /// prüft einzelne Slots (Schlüssel bzw. Zylinder, die entlehnt werden)
        /// </summary>
        /// <returns></returns>
        public ValidationResult Validiere(bool schluessel)
        {            
            var validator = new KeyAusgabeBelegInformationenValidator();
            // true selects rule set "Schluessel" and false selects "Zylinder"; FluentValidation
            // then runs only the rules in that set, so one call checks keys or cylinders, never
            // both.
            return schluessel ? validator.Validate(this, o => o.IncludeRuleSets("Schluessel")) : validator.Validate(this, o => o.IncludeRuleSets("Zylinder"));
        }
    }
}
