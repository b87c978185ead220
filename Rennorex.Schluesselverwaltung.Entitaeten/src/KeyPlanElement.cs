/*
 * Plain holder of three settable strings: an id, a title and tooltip text.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
	public class KeyPlanElement
	{
		public string Id { get; set; }

		public string Titel { get; set; }

		public string ToolTip { get; set; }
	}
}
