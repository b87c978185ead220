/*
 * Turns any sequence into a DataTable by reflection: one nullable column for each public property
 * of the static type T and one row for each element, with null values and '\0' characters stored
 * as DBNull.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System.Collections.Generic;
	using System.Data;
	using System.Reflection;
	
	
	public static class DataTableConverter {
		public static DataTable ToDataTable<T>(this IEnumerable<T> collection, string tableName) {
			DataTable tbl = ToDataTable<T>(collection);
			tbl.TableName = tableName;
			return tbl;
		}
		
		public static DataTable ToDataTable<T>(this IEnumerable<T> collection) {
			DataTable tbl = new DataTable();
			PropertyInfo[] props = typeof(T).GetProperties();
			for (int i = 0; (i < props.Length); i = (i + 1)) {
				// A Nullable<T> property gets its underlying type, because a DataColumn cannot
				// have a Nullable type; an int? property, for example, becomes an Int32 column.
				tbl.Columns.Add(props[i].Name, (System.Nullable.GetUnderlyingType(props[i].PropertyType) ?? props[i].PropertyType));
				tbl.Columns[i].AllowDBNull = true;
			}
			foreach (T itm in collection) {
				DataRow row = tbl.NewRow();
				row.BeginEdit();
				for (int i = 0; (i < props.Length); i = (i + 1)) {
					object v = props[i].GetValue(itm, null);
					if (((v == null) 
								|| (v.GetType().Name.Equals("Char") && ((char)(v)).Equals('\0')))) {
						row[props[i].Name] = System.DBNull.Value;
					}
					else {
						row[props[i].Name] = v;
					}
				}
				row.EndEdit();
				tbl.Rows.Add(row);
			}
			return tbl;
		}
	}
}
