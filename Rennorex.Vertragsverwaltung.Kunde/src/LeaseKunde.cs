/*
 * Provides a constant feature identifier and two read-only string properties.
 */
namespace Rennorex.Vertragsverwaltung.Kunde
{
	public class LeaseKunde
	{
		public string FeatureId { get; } = "{39621BF7-E742-4352-B3A2-B91A9F81CCC9}";

		/// <summary>
		/// Never reassigned: get-only and untouched by the constructor.
		/// </summary>
		public string Kunde { get; } = "";
		public string KundeKurz { get; } = "";

		#region Construction

		public LeaseKunde()
		{
		}

		#endregion
	}
}
