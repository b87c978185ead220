namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// A service for showing message boxes. The program creates MsgBoxService itself and calls it
    /// directly, so no member is called through this type.
    /// </summary>
    public interface IMsgBoxService
    {
    }
}
