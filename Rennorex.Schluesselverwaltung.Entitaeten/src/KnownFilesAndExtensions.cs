/*
 * Static strings shared across the program: two extensions for encrypted files and a file filter
 * matching .xlsx workbooks.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  public static class KnownFilesAndExtensions
  {
    #region Felder

    public static string ExtensionEncryptedFile = ".llenc";
    public static string ExtensionEncryptedYamlFile = ".llyml";
    public static string FilterImportTemplates = "*.xlsx";

    #endregion Felder
  }
}
