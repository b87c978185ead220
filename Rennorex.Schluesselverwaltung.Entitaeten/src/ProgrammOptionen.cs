using System.Runtime.CompilerServices;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Program-wide switches serialized to progopt.yml.
    /// </summary>
    public class ProgrammOptionen
    {
        public bool OneHookForKey { get; set; }

        /// <summary>
        /// The password of the barcode key certificate, config\barcodepublic.pfx.
        /// </summary>
        public string BarcodeCertPassword { get; set; }

        /// <summary>
        /// Keys missing from the YAML keep these defaults, because the deserializer only sets
        /// properties that appear in the file.
        /// </summary>
        public ProgrammOptionen()
        {
            OneHookForKey = true;
            BarcodeCertPassword = string.Empty;
        }
    }
}
