using System;
using System.Diagnostics.CodeAnalysis;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Klasse KeyMainVorgaben
    /// </summary>
    public static class KeyMainVorgaben
    {
        #region Felder 

        /// <summary>
        /// Zeichen, dass für den Import und Export von CSV verwendet wird
        /// </summary>
        private static readonly char MyImportExportCsvChar = ';';

        /// <summary>
        /// Maximaler Bestand bei Schlüssel. 
        /// </summary>
        private static readonly int MyMaxBestandSchluessel = 9999;

        /// <summary>
        /// Maximaler Bestand bei Schlüssel bei Gruppenschlüssel. 
        /// </summary>
        private static readonly int MyMaxBestandSchluesselGroupkey = 1;

        /// <summary>
        /// Maximaler Bestand bei Zylinder. 
        /// </summary>
        private static readonly int MyMaxBestandZylinder = 9999;

        /// <summary>
        /// Minimaler Bestand bei Schlüssel. 
        /// </summary>
        private static readonly int MyMinBestandSchluessel = 0;

        /// <summary>
        /// Minimaler Bestand bei Zylinder. 
        /// </summary>
        private static readonly int MyMinBestandZylinder = 0;

        /// <summary>
        /// Frist bei Schlüsselentleihen in Tagen.
        /// </summary>
        private static readonly int MyStandardLeihfristSchluessel = 30;

        /// <summary>
        /// Frist bei Zylinderentleihen in Tagen.
        /// </summary>
        private static readonly int MyStandardLeihfristZylinder = 30;

        /// <summary>
        /// Standard-Templatename
        /// </summary>
        private static readonly string MyStandardTemplateFolder = "templates";

        /// <summary>
        /// Der MongoDb Server wird genutzt und die Anwendung lädt die Version wie immer herunter
        /// </summary>
        private static readonly bool MyUseBuiltInDataSystem = true;

        /// <summary>
        /// Gruppenkey-Flag
        /// </summary>
        private static readonly bool Gruppenkey = false;

        /// <summary>
        /// Objektkey-Flag
        /// </summary>
        private static readonly bool Objektkey = true;

        /// <summary>
        /// Stellt den Eigenschaft-Tag bei Files dar, das die Beschreibung enthält
        /// </summary>
        private static readonly string MyFilesTagDescription = "44ACFB1C-2935-4F96-A8BC-BB79A53881BE";

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Eigenschaft, die Gruppenschlüsselfunktion enthält.
        /// </summary>
        public static bool HasGroupFeatures => Gruppenkey;

        /// <summary>
        /// Eigenschaft, die Objektschlüsselfunktion enthält.
        /// </summary>
        public static bool HasObjektFeatures => Objektkey;

        /// <summary>
        /// Eigenschaft, die die Gruppenkeyverwaltung enthält.
        /// </summary>
        public static bool IsGruppenkeyManagement
        {
            get
            {
                // The two flags choose one of four mutually exclusive modes; exactly one of the
                // four Is properties is true.
                if (Gruppenkey && !Objektkey)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Eigenschaft, die die Objektkey und Gruppenkeyverwaltung enthält.
        /// </summary>
        public static bool IsKeyManagement
        {
            get
            {
                // Both flags false means plain key management without object or group keys.
                if (!Gruppenkey && !Objektkey)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Eigenschaft, die die Objektkey und Gruppenkeyverwaltung enthält.
        /// </summary>
        public static bool IsObjektGruppenkeyManagement
        {
            get
            {
                if (Gruppenkey && Objektkey)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Eigenschaft, die die Objektkeyverwaltung enthält.
        /// </summary>
        public static bool IsObjektkeyManagement
        {
            get
            {
                if (!Gruppenkey && Objektkey)
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Der MongoDb Server wird genutzt und die Anwendung lädt die Version wie immer herunter
        /// </summary>
        public static bool UseBuiltInDataSystem => MyUseBuiltInDataSystem;

        /// <summary>
        /// Ermittelt den CSV Trennungstring
        /// </summary>
        internal static char ImportExportCsvChar => MyImportExportCsvChar;

        /// <summary>
        /// Eigenschaft, enthält den maximalen Bestand bei Schlüssel.
        /// </summary>
        internal static int MaxBestandSchluessel => (HasGroupFeatures) ? MyMaxBestandSchluesselGroupkey : MyMaxBestandSchluessel;

        /// <summary>
        /// Eigenschaft, enthält den maximalen Bestand bei Zylinder.
        /// </summary>
        internal static int MaxBestandZylinder => MyMaxBestandZylinder;

        /// <summary>
        /// Eigenschaft, enthält den minimalen Bestand bei Schlüssel.
        /// </summary>
        internal static int MinBestandSchluessel => MyMinBestandSchluessel;

        /// <summary>
        /// Eigenschaft, enthält den minimalen Bestand bei Zylinder.
        /// </summary>
        internal static int MinBestandZylinder => MyMinBestandZylinder;

        /// <summary>
        /// Eigenschaft, enthält die Frist bei Schlüsselentleihen in Tagen.
        /// </summary>
        internal static int StandardLeihfristSchluessel => MyStandardLeihfristSchluessel;

        /// <summary>
        /// Eigenschaft, enthält die Frist bei Zylinderentleihen in Tagen.
        /// </summary>
        internal static int StandardLeihfristZylinder => MyStandardLeihfristZylinder;
        
        /// <summary>
        /// ermittelt den Standard-Templatename
        /// </summary>
        internal static string TemplateFolder => MyStandardTemplateFolder;

        /// <summary>
        /// Ermittelt die Id des Dateibeschreibungstag 
        /// </summary>
        internal static string FilesTagDescription => MyFilesTagDescription;
        #endregion
    }
}
