namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Programmdetails
    /// </summary>
    public class ProgramDetails
    {
        /// <summary>
        /// Gets or sets UserName
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets Adress
        /// </summary>
        public string UserAdress { get; set; }

        /// <summary>
        /// Gets or sets License type
        /// </summary>
        public string LicenseVersion { get; set; }

        /// <summary>
        /// Database Server
        /// </summary>
        public string Server { get; set;}
    }
}
