/*
 * Adds nothing to ExportKeyCsv, so every export step is inherited unchanged.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAlleHistorien : ExportKeyCsv
    {
    }
}
