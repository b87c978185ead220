namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Klasse für die Mongodatabanken
    /// </summary>
    public static class MongoErrorClasses
    {
        /// <summary>
        /// Fehler im Verbindungsaufbau zur Datenbank
        /// </summary>
        public const int StartError = 1024;

        /// <summary>
        /// unrecoverbare Fehler schreiben in der Datenbank
        /// </summary>
        public const int MongoWriteError = 1025;

        /// <summary>
        /// unrecoverbare Fehler schreiben in der Datenbank im ReplicaSet
        /// </summary>
        public const int MongoWriteConcernError = 1026;

        /// <summary>
        /// keine Datenbank
        /// </summary>
        public const int NoMongoError = 1024;

        /// <summary>
        /// Zeitüberschreitung der Datenbankoperation
        /// </summary>
        public const int TimeOut = 1027;

        /// <summary>
        /// Datenbankverbindung kann nicht hergestellt werden
        /// </summary>
        public const int ConnectionError = 1028;

        /// <summary>
        /// Ein nicht leerer String ist erforderlich
        /// </summary>
        public const int ParamLeerError = 1029;

        /// <summary>
        /// alle anderen Fehler
        /// </summary>
        public const int UnknownError = 1279;

        /// <summary>
        /// Fehler bei Dateisystemen
        /// </summary>
        public const int MongoDownloadError = 1030;

        /// <summary>
        /// Id nicht in GridFs vorhanden
        /// </summary>
        public const int IdNotFoundError = 1031;
    }
}
