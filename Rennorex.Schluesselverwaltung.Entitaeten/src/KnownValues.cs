/*
 * Collects application-wide constants: timing values, fixed ids such as DefaultGroupId, SystemId
 * and DefaultMandant, user-right codes, display markers, the Kosten ids, Mongo mode names and
 * limits. All are const, so each value is copied into every assembly that reads it, and a change
 * needs those assemblies rebuilt.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public static class KnownValues
    {
        public const int TerminKarenz = 10;
        public const int TerminAktualisierungErsteMain = 2;      // in Minuten
        public const int TerminAktualisierungIntervallMain = 15; // in Minuten
        public const string ApplicationFolder = "schluesselverwaltung5";
        /// <summary>
        /// These ids are braceless GUID text in mixed case (DefaultGroupId lower, ReportGroupId
        /// upper). Text equality needs the exact spelling, while Guid parsing does not.
        /// </summary>
        public const string DefaultGroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        public const string ReportGroupId = "4A41515A-922C-4F99-A1B5-C26C813B8762";
        public const string SystemId = "3F87E201-B03C-4B73-A767-259717245DE1";
        public const string SystemUserName = "SYSTEM";
        public const string DefaultUserId = "0755adaa-4114-4557-bbc7-ff1c717b6b1e";
        public const string DefaultBenutzerId = "e35e2850-1581-4532-9bec-0d02dbf965ca";
        public const string DefaultMandant = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
        public const string SuperMandant = "5C1403FD-460E-484F-BBF3-AD212DFF201C";
        /// <summary>
        /// User-right codes are single-character strings, not numbers, so they are compared as
        /// text.
        /// </summary>
        public const string UserRightNotVisibleField = "1";
        public const string UserRightEditableField = "2";
        public const string UserRightVisibleButReadonlyField = "3";
        public const string HiddenValue = "..............";
        public const string ProgrammJa = "YES";
        public const string ProgrammNo = "NO";
        public const string Kostenlaufzeit = "8e39ddba-7fd5-4679-b08f-bd18a64b22c4";
        public const string Kostenmonat = "4dd5b7f2-0c85-4422-990f-c5b0daaeaa37";
        public const string Kostenviertel = "dd2b6060-67d0-4ad6-86eb-7380a16388ea";
        public const string Kostenhalb = "b62063de-17cb-41cc-bfc1-a536db4b135f";
        public const string Kostenjahr = "1f4238ff-faac-446d-8cc4-66ace48936e4";
        /// <summary>
        /// Unlike the ids above, this one includes braces and does not string-match a braceless
        /// spelling of the same GUID.
        /// </summary>
        public const string BarcodeStorageId = "{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}";
        public const int TermineMinYears = -30;
        public const int TermineMaxYears = 99;

        public const string StandardMongoModus = "IPSERVER";
        public const string MongoModusCosmo = "AZURE";
        public const string MongoModusAtlas = "ATLAS";

        /// <summary>
        /// DateMin and FieldEmptyTitle hold the same text "-", so a value of "-" alone cannot show
        /// which of the two produced it.
        /// </summary>
        public const string DateMin = "-";

        public const string FieldEmptyTitle = "-";

        public const string NeuZeiger = "***";

        /// <summary>
        /// Grenze der Termine aus mongo heruntergeladen werden, damit die Sortierung noch 
        /// performant verlaeuft
        /// </summary>
        public const int MongoAppointmentLimit = 500;

        public const int StandardEntityVersion = 1;

    }

}
