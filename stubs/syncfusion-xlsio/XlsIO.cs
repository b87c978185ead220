// Stand-in for Syncfusion.XlsIO, written from the program's callers (Abfragen Belege/XlsXMaster.cs,
// Belege/XlsXPlanMaster.cs, ConfigHelper.cs, KeyMetaXlsIoReader.cs, XlsxToPdf.cs and the Datenaustausch
// Import*Xlsx.cs / ImportSteuerDaten.cs importers). It holds only the members those callers use.
// The work (reading and writing .xlsx files) is handed on to ClosedXML; see XlsIOClosedXml.cs.
namespace Syncfusion.XlsIO
{
    using System;

    public enum ExcelVersion
    {
        Excel2013,
        Excel2016,
    }

    public enum ExcelOpenType
    {
        Automatic,
    }

    public enum ExcelSheetProtection
    {
        All,
    }

    public enum ExcelKnownColors
    {
        Red,
    }

    public enum ExcelBordersIndex
    {
        EdgeLeft,
        EdgeRight,
        EdgeTop,
        EdgeBottom,
    }

    /// <summary>Border line styles. The callers only copy these values from cell to style, so the
    /// members are the line styles an .xlsx file can hold.</summary>
    public enum ExcelLineStyle
    {
        None,
        Thin,
        Medium,
        Dashed,
        Dotted,
        Thick,
        Double,
        Hair,
        MediumDashed,
        DashDot,
        MediumDashDot,
        DashDotDot,
        MediumDashDotDot,
        SlantDashDot,
    }

    /// <summary>Horizontal alignments an .xlsx cell can hold (callers only copy them).</summary>
    public enum ExcelHAlign
    {
        General,
        Left,
        Center,
        Right,
        Fill,
        Justify,
        CenterAcrossSelection,
        Distributed,
    }

    /// <summary>Vertical alignments an .xlsx cell can hold (callers only copy them).</summary>
    public enum ExcelVAlign
    {
        Top,
        Center,
        Bottom,
        Justify,
        Distributed,
    }

    /// <summary>Entry point: <c>new ExcelEngine().Excel.Workbooks.Open(path)</c>. Dispose closes every
    /// workbook opened or created through it.</summary>
    public class ExcelEngine : IDisposable
    {
        private readonly Internal.Application application = new Internal.Application();

        public IApplication Excel
        {
            get { return this.application; }
        }

        public void Dispose()
        {
            this.application.CloseAll();
        }
    }

    public interface IApplication
    {
        IWorkbooks Workbooks { get; }

        /// <summary>Kept only; files are always written as .xlsx.</summary>
        ExcelVersion DefaultVersion { get; set; }
    }

    public interface IWorkbooks
    {
        IWorkbook Open(string fileName);

        IWorkbook Open(string fileName, ExcelOpenType openType);

        /// <summary>A new workbook with the given number of sheets (Sheet1, Sheet2, ...).</summary>
        IWorkbook Create(int numberOfSheets);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        IStyles Styles { get; }

        IBuiltInDocumentProperties BuiltInDocumentProperties { get; }

        void SaveAs(string fileName);

        void Close();

        /// <summary>With true, a workbook opened from a file and changed through this API is saved
        /// back to that file before closing.</summary>
        void Close(bool saveChanges);
    }

    public interface IWorksheets
    {
        /// <summary>0-based sheet index.</summary>
        IWorksheet this[int index] { get; }
    }

    public interface IWorksheet
    {
        /// <summary>A cell or range by A1 reference, e.g. "A1" or "A1:C3".</summary>
        IRange this[string name] { get; }

        /// <summary>One cell, 1-based row and column.</summary>
        IRange this[int row, int column] { get; }

        /// <summary>A block of cells, 1-based.</summary>
        IRange this[int row, int column, int lastRow, int lastColumn] { get; }

        /// <summary>The sheet's used range; its indexers address cells of the whole sheet.</summary>
        IRange Range { get; }

        string Name { get; set; }

        bool IsGridLinesVisible { get; set; }

        IAutoFilters AutoFilters { get; }

        IPageSetup PageSetup { get; }

        IPictures Pictures { get; }

        /// <summary>Writes the text as a string value (never converted to a number).</summary>
        void SetText(int row, int column, string text);

        /// <summary>The displayed text of the cell, or null for an empty cell.</summary>
        string GetText(int row, int column);

        void AutofitColumn(int column);

        void AutofitRow(int row);

        void Protect(string password, ExcelSheetProtection options);

        void ShowColumn(int column, bool isVisible);

        void ShowRow(int row, bool isVisible);
    }

    public interface IRange
    {
        /// <summary>Cell of the sheet (1-based), independent of this range's position.</summary>
        IRange this[int row, int column] { get; }

        /// <summary>Block of the sheet (1-based), independent of this range's position.</summary>
        IRange this[int row, int column, int lastRow, int lastColumn] { get; }

        /// <summary>The first cell's value as text: "" for an empty cell, numbers in the current
        /// culture without number format, the cached result for a formula.</summary>
        string Value { get; }

        /// <summary>Get: the first cell's displayed (formatted) text. Set: a string value for every
        /// cell of the range.</summary>
        string Text { get; set; }

        /// <summary>Get: a live style view of the range (read from the first cell, writes go to all
        /// cells). Set: copies every value of the given style onto the range's cells.</summary>
        IStyle CellStyle { get; set; }

        /// <summary>Width of the first column (characters); set applies to every column of the range.</summary>
        double ColumnWidth { get; set; }

        void Merge();

        /// <summary>Freezes the rows above and the columns left of the range's first cell.</summary>
        void FreezePanes();
    }

    public interface IAutoFilters
    {
        IRange FilterRange { get; set; }
    }

    public interface IPageSetup
    {
        string LeftHeader { get; set; }

        string CenterHeader { get; set; }

        string RightHeader { get; set; }
    }

    public interface IPictures
    {
        /// <summary>Puts the image file's picture with its top left corner at the cell (1-based).</summary>
        void AddPicture(int topRow, int leftColumn, string fileName);
    }

    public interface IStyles
    {
        /// <summary>A new style with the workbook's default values (font, no fill, no borders,
        /// general/bottom alignment, locked).</summary>
        IStyle Add(string name);

        /// <summary>0 is the workbook's normal style, then the added styles in order.</summary>
        IStyle this[int index] { get; }
    }

    public interface IStyle
    {
        /// <summary>Fill colour; Color.Empty means no fill.</summary>
        System.Drawing.Color Color { get; set; }

        ExcelKnownColors ColorIndex { set; }

        IFont Font { get; }

        IBorders Borders { get; }

        ExcelHAlign HorizontalAlignment { get; set; }

        ExcelVAlign VerticalAlignment { get; set; }

        /// <summary>Text rotation in degrees (0-180, 255 = vertical text).</summary>
        int Rotation { get; set; }

        bool Locked { get; set; }

        void BeginUpdate();

        void EndUpdate();
    }

    public interface IFont
    {
        bool Bold { get; set; }

        string FontName { get; set; }

        double Size { get; set; }
    }

    public interface IBorders
    {
        IBorder this[ExcelBordersIndex index] { get; }
    }

    public interface IBorder
    {
        ExcelLineStyle LineStyle { get; set; }
    }

    public interface IBuiltInDocumentProperties
    {
        string Author { get; set; }

        string LastAuthor { get; set; }

        string Keywords { get; set; }

        string Subject { get; set; }

        string Title { get; set; }

        string Manager { get; set; }

        DateTime CreationDate { get; set; }

        /// <summary>Total editing time from the file's extended properties (TotalTime, minutes);
        /// zero for a new workbook or when the file has none.</summary>
        TimeSpan EditTime { get; }
    }
}
