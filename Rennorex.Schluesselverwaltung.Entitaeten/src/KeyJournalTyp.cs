/*
 * Defines journal kinds as an enum whose integers differ from KeyEintragstyp; for example, Zugang
 * is 7 here and 1 there.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public enum KeyJournalTyp
    {
        None,
        /// <summary>
        /// Starting at 2 leaves 1 without a member. Later members count up implicitly (AusBigkey is
        /// 12, Gefunden is 22), so inserting one shifts every value after it.
        /// </summary>
        Entleihe = 2,
        DatumRueckgabe,
        Rueckgabe,
        AnzahlVeraendert,
        Umbuchung,
        Zugang,
        Abgang,
        Verloren,
        Gestohlen,
        Defekt,
        AusBigkey,
        // Modes of the Datenbank journal (DatenbankKeyJournal.ConvertToJournal) with no member above.
        Ausgeliehen,
        Einstellung,
        WaechterKontrolle,
        Gelaendern,
        GelaendernAuftrag,
        GelaendernErledigt,
        CheckNeuAnlegen,
        CheckKorrigieren,
        CheckLoeschen,
        Gefunden,

    }


}
