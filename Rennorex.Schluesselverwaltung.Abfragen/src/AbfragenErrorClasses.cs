/*
 * Gives integer error class constants as offsets from StartError 1600, so the four meta errors are
 * 1632 through 1635.
 */
namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public static class AbfragenErrorClasses
    {
        public const int StartError = 1600;

        public const int AbfragenPdfMetaError = StartError + 32;
        public const int AbfragenDocxMetaError = StartError + 33;
        public const int AbfragenXlsxMetaError = StartError + 34;
        public const int AbfragenTaglibMetaError = StartError + 35;
    }
}
