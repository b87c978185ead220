/*
 * Declares further ObservableCollection subclasses for KeySchluesselgruppe, KeyTuer and the
 * KeyZylinder types, each with a constructor copying an existing sequence and an empty one. Only
 * KeyZylinderEntleiheCollection adds behaviour. Its ConvertToPersonen works like the one on
 * KeySchluesselEntleiheCollection: it scans the entries in order and collects each
 * BetroffenePerson with a non-null Id once into a new KeyPersonCollection.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Liste
{
    public class KeySchluesselgruppeCollection : ObservableCollection<KeySchluesselgruppe>
    {
        public KeySchluesselgruppeCollection(IEnumerable<KeySchluesselgruppe> collection) : base(collection)
        {

        }
        public KeySchluesselgruppeCollection()
        { }
    }

    public class KeyTuerCollection : ObservableCollection<KeyTuer>
    {
        public KeyTuerCollection(IEnumerable<KeyTuer> collection) : base(collection)
        {

        }
        public KeyTuerCollection()
        { }
    }

    public class KeyZylinderCheckedCollection : ObservableCollection<KeyZylinderChecked>
    {
        public KeyZylinderCheckedCollection(IEnumerable<KeyZylinderChecked> collection) : base(collection)
        {
        }
        public KeyZylinderCheckedCollection()
        { }
    }

    public class KeyZylinderCollection : ObservableCollection<KeyZylinder>
    {
        public KeyZylinderCollection(IEnumerable<KeyZylinder> collection) : base(collection)
        { }

        public KeyZylinderCollection()
        { }
    }

    public class KeyZylinderEntleiheCollection : ObservableCollection<KeyZylinderEntleihe>
    {
        public KeyZylinderEntleiheCollection(IEnumerable<KeyZylinderEntleihe> collection) : base(collection)
        { }

        public KeyZylinderEntleiheCollection()
        { }

        /// <summary>
        /// Keeps the first person seen for each Id. Later entries with an equal Id, or with no
        /// person or no Id, add nothing, and an empty list yields an empty KeyPersonCollection.
        /// </summary>
        public KeyPersonCollection ConvertToPersonen()
        {
            KeyPersonCollection result = new KeyPersonCollection();

            foreach (KeyZylinderEntleihe item in this)
            {
                bool found = false;

                // Linear search of the persons collected so far, so the whole method costs up to
                // entries times distinct persons comparisons.
                foreach (KeyPerson itemPerson in result)
                {
                    if (item.BetroffenePerson != null
                        && item.BetroffenePerson.Id != null
                        && itemPerson.Id == item.BetroffenePerson.Id)
                    {
                        found = true;
                        break;
                    }
                }

                // Only a non-null person whose Id matched no collected person is added.
                if (found == false 
                    && item.BetroffenePerson != null 
                    && item.BetroffenePerson.Id != null)
                {
                    result.Add(item.BetroffenePerson);
                }
            }

            return result;
        }
    }

    public class KeyZylinderRueckgabeCollection : ObservableCollection<KeyZylinderRueckgabe>
    {
        public KeyZylinderRueckgabeCollection(IEnumerable<KeyZylinderRueckgabe> collection) : base(collection)
        {
        }

        public KeyZylinderRueckgabeCollection()
        { }
    }
}
