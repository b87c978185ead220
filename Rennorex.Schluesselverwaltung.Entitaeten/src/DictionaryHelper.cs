/*
 * Small helpers for dictionaries: merging two string maps, numbering key or cylinder lists from a
 * start value, and finding the highest number in such a map.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System.Collections.Generic;
	using Liste;
	
	
	public static class DictionaryHelper {
		/// <summary>
		/// Builds a new dictionary and leaves both inputs untouched; for a key present in both, the
		/// value from alt is kept and the one from neu is dropped.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, string> Add(System.Collections.Generic.Dictionary<string, string> alt, System.Collections.Generic.Dictionary<string, string> neu) {
			System.Collections.Generic.Dictionary<string, string> target = new System.Collections.Generic.Dictionary<string, string>();
			foreach (System.Collections.Generic.KeyValuePair<string, string> d in alt) {
				if ((target.ContainsKey(d.Key) == false)) {
					target.Add(d.Key, d.Value);
				}
			}
			foreach (System.Collections.Generic.KeyValuePair<string, string> d in neu) {
				if ((target.ContainsKey(d.Key) == false)) {
					target.Add(d.Key, d.Value);
				}
			}
			return target;
		}
		
		/// <summary>
		/// Gives each element's Id the numbers start, start+1 and so on in list order, so three
		/// keys with start 5 get 5, 6 and 7; a null list yields an empty map, and a repeated Id
		/// makes Add throw.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, int> Create(KeySchluesselCollection liste, int start) {
			System.Collections.Generic.Dictionary<string, int> testresult = new System.Collections.Generic.Dictionary<string, int>();
			int next = start;
			if ((liste != null)) {
				foreach (KeySchluessel d in liste) {
					testresult.Add(d.Id, next);
					next = (next + 1);
				}
			}
			return testresult;
		}
		
		public static System.Collections.Generic.Dictionary<string, int> Create(KeyZylinderCollection liste, int start) {
			System.Collections.Generic.Dictionary<string, int> testresult = new System.Collections.Generic.Dictionary<string, int>();
			int next = start;
			if ((liste != null)) {
				foreach (KeyZylinder d in liste) {
					testresult.Add(d.Id, next);
					next = (next + 1);
				}
			}
			return testresult;
		}
		
		/// <summary>
		/// Begins at 0, so an empty map, or one holding only negative values, returns 0.
		/// </summary>
		public static int FindMax(System.Collections.Generic.Dictionary<string, int> test) {
			int max = 0;
			foreach (System.Collections.Generic.KeyValuePair<string, int> t in test) {
				if ((t.Value > max)) {
					max = t.Value;
				}
			}
			return max;
		}
	}
}
