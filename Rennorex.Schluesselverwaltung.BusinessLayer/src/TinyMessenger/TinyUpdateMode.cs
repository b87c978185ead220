/*
 * Names the requests a TinyUpdateDefaultMessage can carry. None is 0, the default of an unset
 * field. Values follow declaration order, so inserting a member in the middle shifts the numbers
 * of all later ones.
 */
namespace TinyMessenger
{
    /// <summary>
    /// What a TinyUpdateDefaultMessage asks its receivers to do.
    /// </summary>
    public enum TinyUpdateMode
    {
        None,
        DEFAULT_MESSAGE,
        Change,
        Datenbankversion,
        Datensatz,
        EditorEffect,
        Fehlermeldung,
        FrmMenueReset,
        History,
        KeyBoard,
        LoadLageplan,
        MODULPLANUNGSWAHL,
        Nachricht,
        Refreshed,
        ShowGraph,
        ShowLageplan,
        ShowStatistik,
        UpdateAnlagenStatus,
        UpdateHakendarstellung,
        UpdatePersonenliste,
        UpdateSchluessel,
        UpdateSchluesselliste,
        UpdateTerminliste,
        esNeu
    }
}
