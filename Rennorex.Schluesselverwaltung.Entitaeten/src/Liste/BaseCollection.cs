/*
 * Wraps each entity type used here in its own ObservableCollection subclass, so a list of that
 * type can be bound and watched for added, removed or replaced items. Nearly every class has two
 * constructors: one copies the items of an existing sequence, the other starts empty. None adds
 * state or overrides any behaviour. The one exception is KeySchluesselEntleiheCollection, whose
 * ConvertToPersonen walks its entries in order and builds a new KeyPersonCollection holding each
 * affected person once, matched by Id.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    public class KeyDocumentCollection : ObservableCollection<KeyDocument>
    {
        /// <summary>
        /// The base constructor enumerates the sequence once and copies its items in order. Later
        /// changes to the source sequence are therefore not seen here, and a null argument makes
        /// the base constructor throw ArgumentNullException.
        /// </summary>
        public KeyDocumentCollection(IEnumerable<KeyDocument> collection) : base(collection)
        {

        }
        /// <summary>
        /// Starts empty so the list can be filled later with Add; each Add raises CollectionChanged
        /// to any current subscriber.
        /// </summary>
        public KeyDocumentCollection()
        { }
    }

    /// <summary>
    /// Holds KeyDocumentReadable items; apart from the element type it behaves exactly like
    /// KeyDocumentCollection.
    /// </summary>
    public class KeyDocumentReadableCollection : ObservableCollection<KeyDocumentReadable> 
    {
        public KeyDocumentReadableCollection(IEnumerable<KeyDocumentReadable> collection) : base(collection)
        { }
        public KeyDocumentReadableCollection()
        { }
    }
        
    public class KeyEntleiheCollection : ObservableCollection<KeyEntleihe>
    {
        public KeyEntleiheCollection(IEnumerable<KeyEntleihe> collection) : base(collection)
        { }
        public KeyEntleiheCollection()
        { }
    }

    public class KeyEntleiheInformationenCollection : ObservableCollection<KeyEntleiheInformationen> 
    {
        public KeyEntleiheInformationenCollection(IEnumerable<KeyEntleiheInformationen> collection) : base(collection)
        { }
        public KeyEntleiheInformationenCollection()
        { }
    }

    public class KeyEntleiheTerminCollection : ObservableCollection<KeyEntleiheTermin> 
    {
        public KeyEntleiheTerminCollection(IEnumerable<KeyEntleiheTermin> collection) : base(collection)
        { }
        public KeyEntleiheTerminCollection()
        { }
    }

    public class KeyGroupCollection : ObservableCollection<KeyGroup>
    {
        public KeyGroupCollection(IEnumerable<KeyGroup> collection) : base(collection)
        {

        }
        public KeyGroupCollection()
        { }
    }
        
    public class KeyHistorieReadableCollection : ObservableCollection<KeyHistorieReadable>
    {
        public KeyHistorieReadableCollection(IEnumerable<KeyHistorieReadable> collection) : base(collection)
        {
        }
        public KeyHistorieReadableCollection() { }
    }

    /// <summary>
    /// Only an empty constructor exists, so a KeyHistorieData list cannot be built from a sequence
    /// in one step. Items must be added one at a time, and each addition raises its own
    /// CollectionChanged event.
    /// </summary>
    public class KeyHistorieDataCollection : ObservableCollection<KeyHistorieData>
    {
        public KeyHistorieDataCollection() { }
    }

    public class KeyJournalCollection : ObservableCollection<KeyJournal> 
    {
        public KeyJournalCollection(IEnumerable<KeyJournal> collection) : base(collection)
        { }

        public KeyJournalCollection()
        { }
    }

    public class KeyJournalReportEntryCollection : ObservableCollection<KeyJournalReportEntry> 
    {
        public KeyJournalReportEntryCollection(IEnumerable<KeyJournalReportEntry> collection) : base(collection)
        { }

        public KeyJournalReportEntryCollection()
        { }
    }

    public class KeyLageplanCheckedCollection : ObservableCollection<KeyLageplanChecked>
    {
        public KeyLageplanCheckedCollection(IEnumerable<KeyLageplanChecked> collection) : base(collection)
        {

        }
        public KeyLageplanCheckedCollection()
        { }
    }

    public class KeyLageplanCollection: ObservableCollection<KeyLageplan>
    {
        public KeyLageplanCollection(IEnumerable<KeyLageplan> collection) : base(collection)
        {

        }
        public KeyLageplanCollection()
        { }
    }

    public class KeyLageplanElementCollection: ObservableCollection<KeyLageplanElement>
    {
        public KeyLageplanElementCollection(IEnumerable<KeyLageplanElement> collection) : base(collection)
        {

        }
        public KeyLageplanElementCollection()
        { }
    }

    public class KeyLiegenschaftCheckedCollection : ObservableCollection<KeyLiegenschaftChecked>
    {
        public KeyLiegenschaftCheckedCollection(IEnumerable<KeyLiegenschaftChecked> collection) : base(collection)
        {

        }
        public KeyLiegenschaftCheckedCollection()
        { }
    }

    public class KeyLiegenschaftCollection: ObservableCollection<KeyLiegenschaft>
    {
        /// <summary>
        /// The sequence parameter is typed as KeyLiegenschaftChecked while the list holds
        /// KeyLiegenschaft. The items are handed to base(collection) as an
        /// IEnumerable&lt;KeyLiegenschaft&gt; and stored under that type.
        /// </summary>
        public KeyLiegenschaftCollection(IEnumerable<KeyLiegenschaftChecked> collection) : base(collection)
        {

        }
        public KeyLiegenschaftCollection()
        { }
    }

    public class KeyMandantCollection : ObservableCollection<KeyMandant>
    {
        public KeyMandantCollection(IEnumerable<KeyMandant> collection) : base(collection)
        {

        }
        public KeyMandantCollection()
        { }
    }

    public class KeyObjektCheckedCollection : ObservableCollection<KeyObjektChecked>
    {
        public KeyObjektCheckedCollection(IEnumerable<KeyObjektChecked> collection) : base(collection)
        {

        }
        public KeyObjektCheckedCollection()
        { }
    }

    public class KeyObjektCollection: ObservableCollection<KeyObjekt>
    {
        public KeyObjektCollection(IEnumerable<KeyObjekt> collection) : base(collection)
        {

        }
        public KeyObjektCollection()
        { }
    }

    public class KeyPersonCheckedCollection : ObservableCollection<KeyPersonChecked>
    {
        public KeyPersonCheckedCollection(IEnumerable<KeyPersonChecked> collection) : base(collection)
        {

        }
        public KeyPersonCheckedCollection()
        { }
    }

    public class KeyPersonExtendedCollection : ObservableCollection<KeyPersonExtended>
    {
        public KeyPersonExtendedCollection(IEnumerable<KeyPersonExtended> collection) : base(collection)
        {

        }
        public KeyPersonExtendedCollection()
        { }
    }

    /// <summary>
    /// Also the result type of ConvertToPersonen on the entry collections, which build it through
    /// the empty constructor.
    /// </summary>
    public class KeyPersonCollection: ObservableCollection<KeyPerson>
    {
        public KeyPersonCollection(IEnumerable<KeyPerson> collection) : base(collection)
        {

        }
        public KeyPersonCollection()
        { }
    }

    public class KeyProfileDataCollection : ObservableCollection<KeyProfileData>
    {
        public KeyProfileDataCollection(IEnumerable<KeyProfileData> collection) : base(collection)
        {
        }
        public KeyProfileDataCollection() { }
    }

    public class KeyProgrammRightCollection : ObservableCollection<KeyProgrammRight>
    {
        public KeyProgrammRightCollection(IEnumerable<KeyProgrammRight> collection) : base(collection)
        {

        }
        public KeyProgrammRightCollection()
        { }
    }

    public class KeyRueckgabeBelegInformationenCollection: ObservableCollection<KeyRueckgabeBelegInformationen>
    {
        public KeyRueckgabeBelegInformationenCollection(IEnumerable<KeyRueckgabeBelegInformationen> collection) : base(collection)
        {

        }
        public KeyRueckgabeBelegInformationenCollection()
        { }
    }

    public class KeyRueckgabeCollection : ObservableCollection<KeyRueckgabe>
    {
        public KeyRueckgabeCollection(IEnumerable<KeyRueckgabe> collection) : base(collection)
        { }
        public KeyRueckgabeCollection()
        { }
    }

    public class KeySchliessanlageCollection: ObservableCollection<KeySchliessanlage>
    {
        public KeySchliessanlageCollection(IEnumerable<KeySchliessanlage> collection) : base(collection)
        {

        }
        public KeySchliessanlageCollection()
        { }
    }

    public class KeySchluesselCheckedCollection : ObservableCollection<KeySchluesselChecked>
    {
        public KeySchluesselCheckedCollection(IEnumerable<KeySchluesselChecked> collection) : base(collection)
        {

        }
        public KeySchluesselCheckedCollection()
        { }
    }

    public class KeySchluesselCollection: ObservableCollection<KeySchluessel>
    {
        public KeySchluesselCollection(IEnumerable<KeySchluessel> collection) : base(collection)
        {

        }
        public KeySchluesselCollection()
        { }
    }

    /// <summary>
    /// Besides the usual two constructors, this list can produce the distinct persons its entries
    /// refer to.
    /// </summary>
    public class KeySchluesselEntleiheCollection : ObservableCollection<KeySchluesselEntleihe>
    {
        public KeySchluesselEntleiheCollection(IEnumerable<KeySchluesselEntleihe> collection) : base(collection)
        { }

        public KeySchluesselEntleiheCollection()
        { }

        /// <summary>
        /// Returns the persons named by the entries, each Id once, in the order each Id first
        /// appears. For every entry it searches the persons already collected for an equal Id and
        /// adds BetroffenePerson only when none matches. Example: entries whose persons have Ids 5,
        /// 7 and 5, plus one entry with a null person, give a result with the person from the first
        /// Id 5 entry, then Id 7. The second Id 5 person is dropped even if its other fields
        /// differ.
        /// </summary>
        public KeyPersonCollection ConvertToPersonen()
        {
            // A new collection with no subscribers, so adding to or removing from it never changes
            // this list.
            KeyPersonCollection result = new KeyPersonCollection();

            foreach (KeySchluesselEntleihe item in this)
            {
                bool found = false;

                // Linear scan over the persons collected so far. With n entries and m distinct
                // persons this needs up to n times m Id comparisons.
                foreach (KeyPerson itemPerson in result)
                {
                    // An entry without a person or Id never counts as found here, and the check
                    // below skips it as well, so such entries add nothing.
                    if (item.BetroffenePerson != null
                        && item.BetroffenePerson.Id != null
                        && itemPerson.Id == item.BetroffenePerson.Id)
                    {
                        found = true;
                        break;
                    }
                }

                // Adds only when no collected person has the same Id, which keeps the result free
                // of duplicate Ids.
                if (found == false 
                    && item.BetroffenePerson != null 
                    && item.BetroffenePerson.Id != null)
                {
                    result.Add(item.BetroffenePerson);
                }
            }

            // An empty list, or one whose entries all lack a person or Id, yields an empty
            // collection, never null.
            return result;
        }
    }

    public class KeySchluesselExtendedCollection : ObservableCollection<KeySchluesselExtended>
    {
        public KeySchluesselExtendedCollection(IEnumerable<KeySchluesselExtended> collection) : base(collection)
        {

        }
        public KeySchluesselExtendedCollection()
        { }
    }


    public class KeySchluesselgruppeCheckedCollection : ObservableCollection<KeySchluesselgruppeChecked>
    {
        public KeySchluesselgruppeCheckedCollection(IEnumerable<KeySchluesselgruppeChecked> collection) : base(collection)
        {

        }
        public KeySchluesselgruppeCheckedCollection()
        { }
    }

    public class KeySchluesselkastenCheckedCollection : ObservableCollection<KeySchluesselkastenChecked>
    {
        public KeySchluesselkastenCheckedCollection(IEnumerable<KeySchluesselkastenChecked> collection) : base(collection)
        {

        }
        public KeySchluesselkastenCheckedCollection()
        { }
    }

    public class KeySchluesselkastenCollection: ObservableCollection<KeySchluesselkasten>
    {
        public KeySchluesselkastenCollection(IEnumerable<KeySchluesselkasten> collection) : base(collection)
        {

        }
        public KeySchluesselkastenCollection()
        { }
    }

    public class KeySchluesselRueckgabeCollection : ObservableCollection<KeySchluesselRueckgabe>
    {
        public KeySchluesselRueckgabeCollection(IEnumerable<KeySchluesselRueckgabe> collection) : base(collection)
        {
        }

        public KeySchluesselRueckgabeCollection()
        { }
    }

    public class KeyTuerCheckedCollection : ObservableCollection<KeyTuerChecked>
    {
        public KeyTuerCheckedCollection(IEnumerable<KeyTuerChecked> collection) : base(collection)
        {

        }
        public KeyTuerCheckedCollection()
        { }
    }

    public class KeyUserCollection : ObservableCollection<KeyUser>
    {
        public KeyUserCollection(IEnumerable<KeyUser> collection) : base(collection)
        {
        }
        public KeyUserCollection() { }
    }

    public class KeyUserGroupCollection : ObservableCollection<KeyUserGroup>
    {
        public KeyUserGroupCollection(IEnumerable<KeyUserGroup> collection) : base(collection)
        {
        }
        public KeyUserGroupCollection() { }
    }

    public class KeyZuordnungCollection : ObservableCollection<KeyZuordnung> 
    {
        
        /// <summary>
        /// Same copying rule as the other lists: the items are copied once, so the passed sequence
        /// can change afterwards without affecting this list.
        /// </summary>
        public KeyZuordnungCollection(IEnumerable<KeyZuordnung> collection) : base(collection)
        {
        }

        public KeyZuordnungCollection()
        { }
    }
}
