/*
 * Numeric error codes for the database layer, grouped by comments into start, upload, download,
 * file, search, backup, barcode import, copy and unknown errors. The values lie between 1300 and
 * 1555 and each one is distinct. They are not in numeric order in the file; for example,
 * NoSearchParam is 1301 but comes after the upload codes.
 */
namespace Rennorex.Schluesselverwaltung.Datenbank
{
  /// <summary>
  /// LogMessageclasses
  /// </summary>
  public static class DatenbankErrorClasses
  {
    #region Felder
    // Start Error
    public const int StartError = 1300;

    // Inserting
    public const int FileUploadBlocked = 1332;
    public const int FileUploadFileNotFound = 1333;
    public const int FileUploadFileNull = 1334;
    public const int FileUploadFileIdNull = 1335;

    // Downloading
    public const int FileDownloadFileNull = 1336;
    public const int FileDownloadFileIdNull = 1337;
    public const int FileDownloadPathNull = 1338;

    // File Error
    public const int FileUploadFileSize = 1339;
    public const int FileUploadExists = 1340;

    // Searching
    public const int NoSearchParam = 1301;

    // Backup
    public const int NoBarcodeFound = 1428;

    // Backup Import
    public const int EmptyBarcodeElement = 1460;
    /// <summary>
    /// The barcode import codes run without gaps from 1460 to 1465, starting with
    /// EmptyBarcodeElement.
    /// </summary>
    public const int BarcodeCertNotFound = 1461;
    public const int BarcodeKeyEmpty = 1462;
    public const int BarcodeIVEmpty = 1463;
    public const int BarcodeBackupNotFound = 1464;
    public const int BarcodeBackupDiffers = 1465;

    // Copy DB
    public const int ErrorFileCopy = 1480;

    // UnknownError
    public const int UnknownError = 1555;
    #endregion
  }
}
