namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  /// <summary>
  /// Die Enumeration <c>KeyEnum</c> beinhaltet zahlreiche Enumerationsdefinitionen.
  /// </summary>
  public class KeyEnum
  {
    /// <summary>
    /// The collection id.
    /// </summary>
    public enum CollectionId
    {
      None,

      GridDokumente,

      KeyRueckgaben,

      KeyAnlagen,

      KeyDocuments,

      KeyEntleihen,

      KeyGroup,

      KeyHistorien,

      KeyJournal,

      KeyLiegenschaften,

      KeyMandant,

      KeyObjekte,

      KeyPersonen,

      KeyProfile,

      KeySchliessanlagen,

      KeySchluessel,

      KeySchluesselkasten,

      KeyTueren,

      KeyUser,

      KeyUserGroup,

      KeyZuordnungen,

      KeyZylinder,

      GridLageplan,

      KeyLageplaene,

      KeyLageplanElemente,

      /// <summary>
      /// Dateipfade, Datenbankdatei und sonstige Dateien einer Sicherung; sie sind keine Collections.
      /// </summary>
      Paths,

      Db,

      OtherFiles
    }

    /// <summary>
    /// The key external kind.
    /// </summary>
    public enum KeyExternalKind
    {
      None,

      KeySchluesselExternal
    }

    /// <summary>
    /// The key profile kind.
    /// </summary>
    public enum KeyProfileKind
    {
      None,

      SmtpTemplate,

      EventReceiver,

      MailTemplate,

      EventReceiverSettings,

      BarcodeCredentials
    }
  }
}
