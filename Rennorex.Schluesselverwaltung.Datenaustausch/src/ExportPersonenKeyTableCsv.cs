namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    using KBCsv;
    using Rennorex.Schluesselverwaltung.Entitaeten;

    /// <summary>
    /// Klass to export key to csv file
    /// </summary>
    internal class ExportPersonenKeyTableCsv
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportPersonenKeyTableCsv"/> class.
        /// </summary>
        public ExportPersonenKeyTableCsv()
            : base()
        {
        }
    }
}
