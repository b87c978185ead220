/*
 * Sorts an ObservableCollection in place and makes deep copies of objects through binary
 * serialization.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;
	
	
	public static class Extension {
		/// <summary>
		/// Moves items instead of rebuilding the collection, and searches from i because the front
		/// is already sorted; for example [3,1,2] becomes [1,3,2] by Move(1,0), then [1,2,3] by
		/// Move(2,1).
		/// </summary>
		public static void Sort<T>(this ObservableCollection<T> collection) where T : IComparable {
			System.Collections.Generic.List<T> toSort = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(collection, x => x));
			for (int i = 0; (i < System.Linq.Enumerable.Count(toSort)); i++) {
				int j = i;
				while (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(collection[j], toSort[i])) j++;
				collection.Move(j, i);
			}
		}
		
		/// <summary>
		/// Every object in the graph must be serializable by BinaryFormatter.
		/// </summary>
		public static T DeepClone<T>(this T obj) {
			using (System.IO.MemoryStream s = new System.IO.MemoryStream()) {
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				formatter.Serialize(s, obj);
				s.Position = 0;
				return ((T)(formatter.Deserialize(s)));
			}
		}
	}
}
