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
        /// Keys missing from the YAML keep this default, because the deserializer only sets
        /// properties that appear in the file.
        /// </summary>
        public ProgrammOptionen()
        {
            OneHookForKey = true;
        }
    }
}
