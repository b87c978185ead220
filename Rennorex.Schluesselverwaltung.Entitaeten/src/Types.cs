namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Tells what kind of item a loan or return concerns, a key or a cylinder. None is the default
    /// value 0, so an unset field reads as None.
    /// </summary>
    public enum AusleihTyp
    {
        /// <summary>
        /// Value 0, so a default-initialized AusleihTyp field is None rather than a real item type.
        /// </summary>
        None,
        /// <summary>
        /// Value 1. Stored or compared numeric values depend on this order, so new members belong
        /// at the end.
        /// </summary>
        Schluessel,
        /// <summary>
        /// Value 2.
        /// </summary>
        Zylinder
    }

    /// <summary>
    /// Alle relevanten Fehlermeldungen, die das Programm bei der Buchung generieren kann.
    /// </summary>
    public enum BuchungFehlerCode
    {
        /// <summary>
        /// Flag to show that there was no error
        /// </summary>
        [System.ComponentModel.Description("Kein Fehler")]
        None = 0,

        /// <summary>
        /// Fehlermeldung falls die Ausgabe des Schlüssels gesperrt ist.
        /// </summary>
        [System.ComponentModel.Description("Die Ausgabe des Schluessels ist gesperrt")]
        NotAllowedToHandOutKey = 0x10000001,

        /// <summary>
        /// Fehlermeldung falls der Schlüssel/Zylinder null ist.
        /// </summary>
        [System.ComponentModel.Description("Es wurde kein gueltiger Schluessel/Zylinder uebergeben")]
        KeyContainsNull,

        /// <summary>
        /// Fehlermeldung falls der aktuelle Bestand unter den Mindestbestand fällt.
        /// </summary>
        [System.ComponentModel.Description("Der Mindestbestand fuer den Schluessel/Zylinder ist erreicht.")]
        KeyBelowMinStock,

        /// <summary>
        /// Fehlermeldung falls der aktuelle Bestand größer als den Maximalbestand wird.
        /// </summary>
        [System.ComponentModel.Description("Der Maxbestand fuer den Schluessel/Zylinder ist erreicht.")]
        KeyBeyondMaxStock,

        /// <summary>
        /// Fehlermeldung falls der Maximalbestand durch die Ausgabe überschritten wird.
        /// </summary>
        [System.ComponentModel.Description("Ausgabeforderung zu gross.")]
        HandoutBeyondMaxStock,

        /// <summary>
        /// Fehlermeldung falls der Maximalbestand durch die Rückgabe überschritten wird..
        /// </summary>
        [System.ComponentModel.Description("Ausgabeforderung zu gross.")]
        TurnInBeyondMaxStock,

        /// <summary>
        /// Fehlermeldung falls der Bestand Null ist und die Ausgabe erfolgt.
        /// </summary>
        [System.ComponentModel.Description("Bei Null-Bestand keine Abbuchung.")]
        HandOutZeroStock,

        /// <summary>
        /// Fehlermeldung falls bei einer Eingang der neue Bestand den Max-Best. überschreitet.
        /// </summary>
        [System.ComponentModel.Description("Neuer Bestand größer als MaxBestand..")]
        NewStockBeyondMaxStock,

        /// <summary>
        /// Es ist ein unbekannter Fehler aufgetreten. Dieser muss mit hilfe der GUI und des
        /// Log-Files analysiert werden.
        /// </summary>
        [System.ComponentModel.Description("Unbekannter Fehler")]
        UnknownError,

        /// <summary>
        /// Bei einen Schlüsselgruppe muß der Parameter Anzahl immer Eins sein. Bitte korrigieren sie
        /// die Daten.
        /// </summary>
        [System.ComponentModel.Description("Fehlerhafte Anzahl bei Gruppenschluessel")]
        IllegalCountOnGroupkey,

        /// <summary>
        /// Schlüssel ist bereits für Entleihe verfügbar
        /// </summary>
        [System.ComponentModel.Description("Schluessel/ Zylinder ist bereits ausleihbar")]
        KeyAlreadyEnabled,

        /// <summary>
        /// Schlüssel ist bereits gesperrt
        /// </summary>
        [System.ComponentModel.Description("Schluessel/ Zylinder ist bereits gesperrt")]
        KeyAlreadyDisabled,

        /// <summary>
        /// Zylinder ist bereits reserviert.
        /// </summary>
        [System.ComponentModel.Description("Zylinder ist bereits reserviert")]
        KeyAlreadyNotFree,

        /// <summary>
        /// Zylinder ist bereits freigegeben.
        /// </summary>
        [System.ComponentModel.Description("Zylinder ist bereits freigegeben")]
        KeyAlreadyFree,

        /// <summary>
        /// Der Anfangsbestand ist negativ
        /// </summary>
        [System.ComponentModel.Description("Negativer Anfangsbestand")]
        KeyStockNegativ,


        /// <summary>
        /// Entleihe string enthaelt null
        /// </summary>
        [System.ComponentModel.Description("Informationen enthaelt null string")]
        NoInfoEntleihe,

        /// <summary>
        /// keyPersonList ist null
        /// </summary>
        [System.ComponentModel.Description("Personendaten für Entleihe fehlen")]
        NoPersonEntleihe,

        /// <summary>
        /// keyPerson nicht aktiv
        /// </summary>
        [System.ComponentModel.Description("Nur an aktive Person kann Entleihe erfolgen")]
        PersonNotActiv,

        /// <summary>
        /// Keine Historiendaten verdügbar
        /// </summary>
        [System.ComponentModel.Description("Keine Historiendaten verfügbar")]
        HistorieNotAvailable,

        /// <summary>
        /// Entleihdaten sind ungueltig
        /// </summary>
        [System.ComponentModel.Description("Entleihdaten sind ungueltig")]
        EntleiheInvalid,


        /// <summary>
        /// Schluessel konnte nicht gespeichert werden
        /// </summary>
        [System.ComponentModel.Description("Fehler beim Schreiben KeySchluessel in Datenbank")]
        ErrorOnWritingKeySchluessel = 0x10000020,

        /// <summary>
        /// Entleihe konnte nicht gespeichert werden
        /// </summary>
        [System.ComponentModel.Description("Fehler beim Schreiben KeyEntleihe in Datenbank")]
        ErrorOnWritingKeyEntleihe = 0x10000021,

        /// <summary>
        /// Historie konnte nicht gespeichert werden
        /// </summary>
        [System.ComponentModel.Description("Fehler beim Schreiben KeyHistorie in Datenbank")]
        ErrorOnWritingKeyHistorie = 0x10000022,

        /// <summary>
        /// keyBewegungInformationen == null
        /// </summary>
        [System.ComponentModel.Description("KeyBewegungInformationen ist null")]
        KeyBewegungInformationenNull = 0x10000023,

        /// <summary>
        /// keyBewegungInformationen sind ungueltig
        /// </summary>
        [System.ComponentModel.Description("KeyBewegungInformationen sind ungueltig")]
        KeyBewegungInformationenInvalid,

        /// <summary>
        /// Zugang kleiner 0
        /// </summary>
        [System.ComponentModel.Description("Zugang Anzahl kleiner 0")]
        ZugangBelowZero,

        /// <summary>
        /// Abgang groesser 0
        /// </summary>
        [System.ComponentModel.Description("Abgang Anzahl groesser 0")]
        AbgangBeyondZero,

        /// <summary>
        /// Zylinder konnte nicht gespeichert werden
        /// </summary>
        [System.ComponentModel.Description("Fehler beim Schreiben KeyZylinder in Datenbank")]
        ErrorOnWritingKeyZylinder,

        /// <summary>
        /// keine Entleihdaten vorhanden
        /// </summary>
        [System.ComponentModel.Description("Keine Entleihdaten vorhanden")]
        NoEntleiheAvailable,


        /// <summary>
        /// kein entliehener Schluessel vorhanden
        /// </summary>
        [System.ComponentModel.Description("Kein entliehener Schluessel vorhanden")]
        NoEntleiheKey,

        /// <summary>
        /// Entleihe konnte nicht überarbeitet werden
        /// </summary>
        [System.ComponentModel.Description("Konnte Entleihe nicht bearbeiten")]
        CouldNotEditEntleihe,

        /// <summary>
        /// kein entliehener Zylinder vorhanden
        /// </summary>
        [System.ComponentModel.Description("Kein entliehener Zylinder vorhanden")]
        NoEntleiheCylinder,


        /// <summary>
        /// Rückgabe konnte nicht gespeichert werden
        /// </summary>
        [System.ComponentModel.Description("Konnte Rückgabe nicht speichern")]
        CouldNotSaveTurnIn,
    }

    /// <summary>
    /// Diese Klasse enthält alle im Programm verwendeten Dateinamen, 
    /// die für das Schlüsselwerkprojekt relevant sind.
    /// </summary>
    public static class DatNames
    {
        /// <summary>
        /// Diese Datei enthält die Versionsinformationen zur Datenbank.
        /// </summary>
        public const string Version = "5199753e-f58c-4ba7-8318-715b7fab4280";

        /// <summary>
        /// Diese Datei enthält die Informatioen zum Upgradeweg von einer Version zur nächsten
        /// </summary>
        public const string Readme = "bd928aa7-2172-45f2-b46e-a2c0839b78f7";

        /// <summary>
        /// Dokumenten gesamt
        /// </summary>
        public const string GridDokumente = "ACE875A3-FDEE-4419-9597-9A1BAB1DE7A8";

        /// <summary>
        /// Dokumenten Übersicht
        /// </summary>
        public const string Dokumente = "CEC22D9C-8462-42DB-A705-26495B0B820F";

        /// <summary>
        /// Benutzerrechte mit Gruppen.
        /// </summary>
        public const string Gruppen = "AAFF1C70-7E48-4157-A4DD-28C0DB428340";

        /// <summary>
        /// Mandantendaten.
        /// </summary>
        public const string Mandant = "8CC44FFD-FC0D-4991-AC44-795D176E4A6C";

        /// <summary>
        /// Profile eines Users mit Rechten in der DB.
        /// </summary>
        public const string Profile = "E5F3133A-EB41-41A0-8A60-FCA185DD3E47";

        /// <summary>
        /// Benutzerdaten
        /// </summary>
        public const string User = "51C72B71-B5A0-419E-A6FD-A03C2EE71FAB";

        /// <summary>
        /// Benutzergruppe
        /// </summary>
        public const string Usergroup = "F3A3E353-D9DF-4014-8FF2-88362A76E68F";

        /// <summary>
        /// Datenbankpfad für Lageplaneinheiten gesamt.
        /// </summary>
        public const string GridLageplan = "2E69F751-D9DC-414B-A9A5-94B0FDE2496D";



        /// <summary>
        /// Ortsangaben hinsschtlich der Anlagen (alle)
        /// </summary>
        public const string Anlagen = "c9885ad7-840d-49c4-9dd3-810bfb2d648b";

        /// <summary>
        /// A-Plänen gesamt (alle)
        /// </summary>
        public const string Aplan = "3a0edc95-8d77-4ef4-9c3e-9899f9224831";

        /// <summary>
        /// Belegverzeichnisse
        /// </summary>
        public const string Belegverzeichnis = "46ca7135-d07d-4af4-97a5-17c87c87410b";

        /// <summary>
        /// Datenbankpfad für Schlüsselbestand
        /// </summary>
        public const string Bestand = "0a7645e0-cd35-4709-aed3-7f0c5cda3e30";

        /// <summary>
        /// Datenbankpfad für Enleihe
        /// </summary>
        public const string Entleihe = "da02bcd2-bffa-40ca-803d-9d32b85d94c2";

        /// <summary>
        /// Datenbankpfad für Lageplaninformationen
        /// </summary>
        public const string Lgplan = "aaed62b7-b106-4829-8034-d675482fb3a5";

        /// <summary>
        /// Datenbankpfad für die Liegenschaften.
        /// </summary>
        public const string Liegenschaften = "c35d21d9-0ef5-4805-bb95-a7886316656c";

        /// <summary>
        /// Lageplanpfad
        /// </summary>
        public const string Lplaene = "a93b03a1-9224-410d-9c91-2763922ac08c";

        /// <summary>
        /// Datenbankpfad für Lageplanelementen
        /// </summary>
        public const string Lplanelemente= "2d435780-8320-44e0-9756-a402b9a6b123";

        /// <summary>
        /// Datenbankpfad für die verwalteten Objekte
        /// </summary>
        public const string Objekte = "29ddffaa-0549-41b1-950c-6529c70ee925";

        /// <summary>
        /// O-Plänen gesamt (alle)
        /// </summary>
        public const string Oplan = "77c80727-8e9d-4279-87a3-94fa9c1c9c0c";

        /// <summary>
        /// Datenbank für die Personendaten
        /// </summary>
        public const string Personen = "6bce588a-f192-43da-8380-d3aa85085191";

        /// <summary>
        /// P-Plänen gesamt (alle)
        /// </summary>
        public const string Poplan = "17d5ce28-e4b1-4be5-9321-36a91048f16f";

        /// <summary>
        /// Rückgabedaten
        /// </summary>
        public const string Rueckgabe = "cf70fc01-b380-474f-8da9-407b556748d1";

        /// <summary>
        /// Schließanlagen
        /// </summary>
        public const string Schliessanlage = "b7de665ec-0b7e-415c-8814-5f35e49cc82";

        /// <summary>
        /// Datenbank für Hauptstamm / Schlüssel
        /// </summary>
        public const string Schluessel = "2dc91346-9084-49c1-beaf-a9f2cc190679";

        /// <summary>
        /// Schlüsselkaesten
        /// </summary>
        public const string Schluesselkasten = "fd0052bb-0f8f-4ea2-9c75-014deff250ff";

        /// <summary>
        /// Schlüsselkassen Reihenname
        /// </summary>
        public const string Skiste = "40e0be5a-8de8-464b-9bbd-0d052083daf0";

        /// <summary>
        /// S-Plänen gesamt (alle)
        /// </summary>
        public const string Splan = "2363f288-b0dc-404e-b40e-dfc3e4943671";

        /// <summary>
        /// Diese Datei enthält die verwalteten Türen innerhalb des Wachdienstes.
        /// </summary>
        public const string Tueren = "aedc2c04-8fd2-443e-864b-658b36b106b7";

        /// <summary>
        /// T-Ziffern-Plaenen (alle)
        /// </summary>
        public const string Tzplan = "f60d9df5-b57e-441f-ba18-de596ec6f4a8";

        /// <summary>
        /// Datenbank für Zylinder
        /// </summary>
        public const string Zylinder = "0723701f-2922-42f7-8648-35d43dc422c3";



        /// <summary>
        /// Barcoderdaten
        /// </summary>
        public const string Barcode ="d4ca4e0a-9ad9-491d-b056-42893c1db33a";

        /// <summary>
        /// Historiendaten
        /// </summary>
        public const string Historie = "fbc2fcb6-ea3e-45c1-8eed-d367cd3b726b";

        /// <summary>
        /// Schlüsselgruppe
        /// </summary>
        public const string Schluesselgruppe = "790b9c7c-2f20-4319-8e17-c8f6329e73c3";

        /// <summary>
        /// Zuordnung
        /// </summary>
        public const string Zuordnung = "4940b603-555d-45e0-ae5e-17765464ce87";

        /// <summary>
        /// Journal
        /// </summary>
        public const string Journal = "5A5EE5D0-BCCC-45EC-987C-AC11AF30F653";


        // ~Datenbankversionsinformationen.

        public const string MigrateVersion = "5500";
        /// <summary>
        /// Version number of the current data layout. It is kept as a string, so any comparison
        /// with MigrateVersion or OldVersion depends on how the caller parses it.
        /// </summary>
        public const string CurrentVersion = "5600";
        /// <summary>
        /// Kept as a fixed string constant. Callers rely on the exact text, so it must not be
        /// changed without changing them.
        /// </summary>
        public const string Count = "-XXXX-0000";
        /// <summary>
        /// Fixed string constant. Callers use it as given, so it must stay unchanged.
        /// </summary>
        public const string Hash = "XXXX-0001";
        /// <summary>
        /// Lowest version number defined here, below MigrateVersion and CurrentVersion when read as
        /// numbers, for example 1000 &lt; 5500 &lt; 5600.
        /// </summary>
        public const string OldVersion = "1000";
    }
}
