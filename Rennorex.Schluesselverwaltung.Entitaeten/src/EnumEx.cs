/*
 * Maps enum values to and from the text of their DescriptionAttribute, falling back to the member
 * name when a member has no attribute.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System;
	using System.ComponentModel;
	using System.Reflection;
	
	
	public static class EnumEx {
		public static string GetEnumDescription(this System.Enum value) {
			DescriptionAttribute[] attributes = ((DescriptionAttribute[])(value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false)));
			if (((attributes != null) 
						&& (attributes.Length > 0))) {
				return attributes[0].Description;
			}
			return value.ToString();
		}
		
		/// <summary>
		/// A non-enum T throws InvalidOperationException before any search. A member that has an
		/// attribute matches only by its description, and a member without one matches only by its
		/// name. The comparison is case-sensitive, and when nothing matches an ArgumentException is
		/// thrown.
		/// </summary>
		public static T GetValueFromDescription<T>(string description) {
			System.Type type = typeof(T);
			if ((type.IsEnum == false)) {
				throw new System.InvalidOperationException();
			}
			foreach (FieldInfo field in type.GetFields()) {
				DescriptionAttribute attribute = (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute);
				if ((attribute != null)) {
					if ((attribute.Description == description)) {
						return ((T)(field.GetValue(null)));
					}
				}
				else {
					if ((field.Name == description)) {
						return ((T)(field.GetValue(null)));
					}
				}
			}
			throw new System.ArgumentException("Not found.", "description");
		}
	}
}
