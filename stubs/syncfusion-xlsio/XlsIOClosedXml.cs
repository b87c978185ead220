// Stand-in for Syncfusion.XlsIO, written from the program's callers: the implementation of the
// interfaces in XlsIO.cs, handing the real work on to ClosedXML. All types here are internal.
// The XLSX-to-PDF converter stand-in reads the cell texts through Workbook.UsedCellTexts.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Syncfusion.ExcelToPdfConverter")]

namespace Syncfusion.XlsIO.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using ClosedXML.Excel;
    using DocumentFormat.OpenXml.Packaging;
    using DrawingColor = System.Drawing.Color;

    internal sealed class Application : IApplication, IWorkbooks
    {
        private readonly List<Workbook> open = new List<Workbook>();

        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        /// <summary>
        /// Only stored: in XlsIO this value sets the format of new workbooks, but nothing in this
        /// stub reads it, so the default of Excel2013 is only what a get returns.
        /// </summary>
        public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2013;

        public IWorkbook Open(string fileName)
        {
            return this.Open(fileName, ExcelOpenType.Automatic);
        }

        /// <summary>
        /// openType is ignored and the file always goes to ClosedXML, which reads only Open XML
        /// workbooks, so an .xls or .csv file that XlsIO's Automatic mode would detect makes
        /// ClosedXML throw here.
        /// </summary>
        public IWorkbook Open(string fileName, ExcelOpenType openType)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Workbook not found.", fileName);
            }

            var book = new Workbook(this, new XLWorkbook(fileName), fileName, ReadEditTime(fileName));
            this.open.Add(book);
            return book;
        }

        public IWorkbook Create(int numberOfSheets)
        {
            if (numberOfSheets < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(numberOfSheets));
            }

            var xl = new XLWorkbook();
            for (var i = 1; i <= numberOfSheets; i++)
            {
                xl.Worksheets.Add("Sheet" + i.ToString(CultureInfo.InvariantCulture));
            }

            var book = new Workbook(this, xl, null, TimeSpan.Zero);
            this.open.Add(book);
            return book;
        }

        internal void Forget(Workbook book)
        {
            this.open.Remove(book);
        }

        internal void CloseAll()
        {
            foreach (var book in this.open.ToArray())
            {
                book.Close();
            }
        }

        private static TimeSpan ReadEditTime(string fileName)
        {
            // ClosedXML does not expose docProps/app.xml TotalTime (minutes), so it is read here.
            try
            {
                using (var doc = SpreadsheetDocument.Open(fileName, false))
                {
                    var props = doc.ExtendedFilePropertiesPart?.Properties;
                    var text = props?.TotalTime?.Text;
                    double minutes;
                    if (!string.IsNullOrEmpty(text) &&
                        double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out minutes))
                    {
                        return TimeSpan.FromMinutes(minutes);
                    }
                }
            }
            catch (Exception)
            {
                // No readable extended properties: no edit time.
            }

            return TimeSpan.Zero;
        }
    }

    internal sealed class Workbook : IWorkbook, IWorksheets, IStyles, IBuiltInDocumentProperties
    {
        private readonly Application application;
        private readonly string sourcePath;
        private readonly TimeSpan editTime;
        private readonly List<NamedStyle> styles = new List<NamedStyle>();
        private XLWorkbook xl;

        internal Workbook(Application application, XLWorkbook xl, string sourcePath, TimeSpan editTime)
        {
            this.application = application;
            this.xl = xl;
            this.sourcePath = sourcePath;
            this.editTime = editTime;
            this.styles.Add(new NamedStyle(this));
        }

        internal bool Changed { get; set; }

        internal XLWorkbook Xl
        {
            get
            {
                if (this.xl == null)
                {
                    throw new ObjectDisposedException("IWorkbook", "The workbook is closed.");
                }

                return this.xl;
            }
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public IStyles Styles
        {
            get { return this; }
        }

        public IBuiltInDocumentProperties BuiltInDocumentProperties
        {
            get { return this; }
        }

        IWorksheet IWorksheets.this[int index]
        {
            get { return new Worksheet(this, this.Xl.Worksheet(index + 1)); }
        }

        IStyle IStyles.this[int index]
        {
            get { return this.styles[index]; }
        }

        /// <summary>
        /// The name is ignored and the style lives only in this list: XlsIO adds a named cell style
        /// to the workbook, but here nothing is written to the file, and assigning the style to a
        /// range's CellStyle only copies its values onto the cells.
        /// </summary>
        IStyle IStyles.Add(string name)
        {
            var style = new NamedStyle(this);
            this.styles.Add(style);
            return style;
        }

        public void SaveAs(string fileName)
        {
            this.Xl.SaveAs(fileName);
            this.Changed = false;
        }

        public void Close()
        {
            this.Close(false);
        }

        public void Close(bool saveChanges)
        {
            if (this.xl == null)
            {
                return;
            }

            if (saveChanges && this.Changed && this.sourcePath != null)
            {
                this.xl.SaveAs(this.sourcePath);
            }

            this.xl.Dispose();
            this.xl = null;
            this.application.Forget(this);
        }

        string IBuiltInDocumentProperties.Author
        {
            get { return this.Xl.Properties.Author; }
            set { this.Xl.Properties.Author = value; this.Changed = true; }
        }

        string IBuiltInDocumentProperties.LastAuthor
        {
            get { return this.Xl.Properties.LastModifiedBy; }
            set { this.Xl.Properties.LastModifiedBy = value; this.Changed = true; }
        }

        string IBuiltInDocumentProperties.Keywords
        {
            get { return this.Xl.Properties.Keywords; }
            set { this.Xl.Properties.Keywords = value; this.Changed = true; }
        }

        string IBuiltInDocumentProperties.Subject
        {
            get { return this.Xl.Properties.Subject; }
            set { this.Xl.Properties.Subject = value; this.Changed = true; }
        }

        string IBuiltInDocumentProperties.Title
        {
            get { return this.Xl.Properties.Title; }
            set { this.Xl.Properties.Title = value; this.Changed = true; }
        }

        string IBuiltInDocumentProperties.Manager
        {
            get { return this.Xl.Properties.Manager; }
            set { this.Xl.Properties.Manager = value; this.Changed = true; }
        }

        DateTime IBuiltInDocumentProperties.CreationDate
        {
            get { return this.Xl.Properties.Created; }
            set { this.Xl.Properties.Created = value; this.Changed = true; }
        }

        TimeSpan IBuiltInDocumentProperties.EditTime
        {
            get { return this.editTime; }
        }

        /// <summary>For the XLSX-to-PDF converter stand-in: sheet by sheet, the displayed texts of
        /// the used range's cells, row by row ("" for an empty cell).</summary>
        internal List<List<string[]>> UsedCellTexts()
        {
            var sheets = new List<List<string[]>>();
            foreach (var ws in this.Xl.Worksheets)
            {
                var rows = new List<string[]>();
                var used = ws.RangeUsed();
                if (used != null)
                {
                    foreach (var row in used.Rows())
                    {
                        var texts = new string[row.CellCount()];
                        for (int i = 0; i < texts.Length; i++)
                        {
                            var cell = row.Cell(i + 1);
                            texts[i] = CellRange.DisplayText(cell, CellRange.ValueOf(cell));
                        }

                        rows.Add(texts);
                    }
                }

                sheets.Add(rows);
            }

            return sheets;
        }

        internal DrawingColor ToDrawing(XLColor color)
        {
            if (color == null || !color.HasValue)
            {
                return DrawingColor.Empty;
            }

            try
            {
                if (color.ColorType == XLColorType.Theme)
                {
                    var baseColor = this.Xl.Theme.ResolveThemeColor(color.ThemeColor).Color;
                    return ApplyTint(baseColor, color.ThemeTint);
                }

                return color.Color;
            }
            catch (Exception)
            {
                // Palette entries such as "system foreground" have no fixed colour.
                return DrawingColor.Empty;
            }
        }

        private static DrawingColor ApplyTint(DrawingColor c, double tint)
        {
            if (tint == 0)
            {
                return DrawingColor.FromArgb(255, c.R, c.G, c.B);
            }

            // Tint changes the HSL luminance as Excel does: towards black (<0) or white (>0).
            var h = c.GetHue() / 360.0;
            var s = (double)c.GetSaturation();
            var l = (double)c.GetBrightness();
            l = tint < 0 ? l * (1.0 + tint) : l * (1.0 - tint) + tint;
            return FromHsl(h, s, l);
        }

        private static DrawingColor FromHsl(double h, double s, double l)
        {
            double r, g, b;
            if (s == 0)
            {
                r = g = b = l;
            }
            else
            {
                var q = l < 0.5 ? l * (1 + s) : l + s - (l * s);
                var p = (2 * l) - q;
                r = HueToRgb(p, q, h + (1.0 / 3));
                g = HueToRgb(p, q, h);
                b = HueToRgb(p, q, h - (1.0 / 3));
            }

            return DrawingColor.FromArgb(255, ToByte(r), ToByte(g), ToByte(b));
        }

        private static double HueToRgb(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6) return p + ((q - p) * 6 * t);
            if (t < 0.5) return q;
            if (t < 2.0 / 3) return p + ((q - p) * ((2.0 / 3) - t) * 6);
            return p;
        }

        private static int ToByte(double v)
        {
            return Math.Max(0, Math.Min(255, (int)Math.Round(v * 255)));
        }
    }

    internal sealed class Worksheet : IWorksheet, IAutoFilters, IPageSetup, IPictures
    {
        private readonly Workbook book;
        private readonly IXLWorksheet ws;

        internal Worksheet(Workbook book, IXLWorksheet ws)
        {
            this.book = book;
            this.ws = ws;
        }

        public IRange this[string name]
        {
            get { return new CellRange(this.book, this.ws.Range(name)); }
        }

        public IRange this[int row, int column]
        {
            get { return new CellRange(this.book, this.ws.Range(row, column, row, column)); }
        }

        public IRange this[int row, int column, int lastRow, int lastColumn]
        {
            get { return new CellRange(this.book, this.ws.Range(row, column, lastRow, lastColumn)); }
        }

        public IRange Range
        {
            get { return new CellRange(this.book, this.ws.RangeUsed() ?? this.ws.Range(1, 1, 1, 1)); }
        }

        public string Name
        {
            get { return this.ws.Name; }
            set { this.ws.Name = value; this.book.Changed = true; }
        }

        public bool IsGridLinesVisible
        {
            get { return this.ws.ShowGridLines; }
            set { this.ws.ShowGridLines = value; this.book.Changed = true; }
        }

        public IAutoFilters AutoFilters
        {
            get { return this; }
        }

        public IPageSetup PageSetup
        {
            get { return this; }
        }

        public IPictures Pictures
        {
            get { return this; }
        }

        IRange IAutoFilters.FilterRange
        {
            get
            {
                var filter = this.ws.AutoFilter;
                return filter != null && filter.IsEnabled && filter.Range != null ? new CellRange(this.book, filter.Range) : null;
            }

            set
            {
                if (value == null)
                {
                    this.ws.AutoFilter.Clear();
                }
                else
                {
                    ((CellRange)value).Xl.SetAutoFilter();
                }

                this.book.Changed = true;
            }
        }

        string IPageSetup.LeftHeader
        {
            get { return this.GetHeader(this.ws.PageSetup.Header.Left); }
            set { this.SetHeader(this.ws.PageSetup.Header.Left, value); }
        }

        string IPageSetup.CenterHeader
        {
            get { return this.GetHeader(this.ws.PageSetup.Header.Center); }
            set { this.SetHeader(this.ws.PageSetup.Header.Center, value); }
        }

        string IPageSetup.RightHeader
        {
            get { return this.GetHeader(this.ws.PageSetup.Header.Right); }
            set { this.SetHeader(this.ws.PageSetup.Header.Right, value); }
        }

        void IPictures.AddPicture(int topRow, int leftColumn, string fileName)
        {
            this.ws.AddPicture(fileName).MoveTo(this.ws.Cell(topRow, leftColumn));
            this.book.Changed = true;
        }

        public void SetText(int row, int column, string text)
        {
            this.ws.Cell(row, column).Value = text;
            this.book.Changed = true;
        }

        public string GetText(int row, int column)
        {
            var cell = this.ws.Cell(row, column);
            var value = CellRange.ValueOf(cell);
            if (value.IsBlank)
            {
                return null;
            }

            return CellRange.DisplayText(cell, value);
        }

        public void AutofitColumn(int column)
        {
            this.ws.Column(column).AdjustToContents();
            this.book.Changed = true;
        }

        public void AutofitRow(int row)
        {
            this.ws.Row(row).AdjustToContents();
            this.book.Changed = true;
        }

        public void Protect(string password, ExcelSheetProtection options)
        {
            // All: everything protected; only selecting cells stays allowed (ClosedXML's default).
            this.ws.Protect(password);
            this.book.Changed = true;
        }

        public void ShowColumn(int column, bool isVisible)
        {
            if (isVisible)
            {
                this.ws.Column(column).Unhide();
            }
            else
            {
                this.ws.Column(column).Hide();
            }

            this.book.Changed = true;
        }

        public void ShowRow(int row, bool isVisible)
        {
            if (isVisible)
            {
                this.ws.Row(row).Unhide();
            }
            else
            {
                this.ws.Row(row).Hide();
            }

            this.book.Changed = true;
        }

        private string GetHeader(IXLHFItem item)
        {
            return item.GetText(XLHFOccurrence.OddPages);
        }

        private void SetHeader(IXLHFItem item, string text)
        {
            item.Clear(XLHFOccurrence.AllPages);
            if (!string.IsNullOrEmpty(text))
            {
                item.AddText(text, XLHFOccurrence.AllPages);
            }

            this.book.Changed = true;
        }
    }

    internal sealed class CellRange : IRange
    {
        private readonly Workbook book;

        internal CellRange(Workbook book, IXLRange range)
        {
            this.book = book;
            this.Xl = range;
        }

        internal IXLRange Xl { get; }

        internal Workbook Book
        {
            get { return this.book; }
        }

        public IRange this[int row, int column]
        {
            get { return new CellRange(this.book, this.Xl.Worksheet.Range(row, column, row, column)); }
        }

        public IRange this[int row, int column, int lastRow, int lastColumn]
        {
            get { return new CellRange(this.book, this.Xl.Worksheet.Range(row, column, lastRow, lastColumn)); }
        }

        public string Value
        {
            get
            {
                var value = ValueOf(this.Xl.FirstCell());
                return value.IsBlank ? string.Empty : value.ToString(CultureInfo.CurrentCulture);
            }
        }

        public string Text
        {
            get
            {
                var cell = this.Xl.FirstCell();
                var value = ValueOf(cell);
                return value.IsBlank ? string.Empty : DisplayText(cell, value);
            }

            set
            {
                foreach (var cell in this.Xl.Cells(false))
                {
                    cell.Value = value;
                }

                this.book.Changed = true;
            }
        }

        public IStyle CellStyle
        {
            get
            {
                return new RangeStyle(this);
            }

            set
            {
                var source = value as StyleBase ?? this.book.Styles[0] as StyleBase;
                source.CopyTo(new RangeStyle(this));
            }
        }

        public double ColumnWidth
        {
            get
            {
                return this.Xl.Worksheet.Column(this.Xl.RangeAddress.FirstAddress.ColumnNumber).Width;
            }

            set
            {
                var first = this.Xl.RangeAddress.FirstAddress.ColumnNumber;
                var last = this.Xl.RangeAddress.LastAddress.ColumnNumber;
                for (var c = first; c <= last; c++)
                {
                    this.Xl.Worksheet.Column(c).Width = value;
                }

                this.book.Changed = true;
            }
        }

        public void Merge()
        {
            this.Xl.Merge();
            this.book.Changed = true;
        }

        public void FreezePanes()
        {
            var first = this.Xl.RangeAddress.FirstAddress;
            this.Xl.Worksheet.SheetView.Freeze(first.RowNumber - 1, first.ColumnNumber - 1);
            this.book.Changed = true;
        }

        internal static XLCellValue ValueOf(IXLCell cell)
        {
            if (!cell.HasFormula)
            {
                return cell.Value;
            }

            try
            {
                return cell.Value;
            }
            catch (Exception)
            {
                // A formula ClosedXML cannot evaluate: use the result stored in the file.
                return cell.CachedValue;
            }
        }

        internal static string DisplayText(IXLCell cell, XLCellValue value)
        {
            try
            {
                return cell.GetFormattedString(CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>Shared shape of a style: the values callers read and write, plus the copy used when
    /// a style is assigned to a range.</summary>
    internal abstract class StyleBase : IStyle, IFont, IBorders
    {
        public abstract DrawingColor Color { get; set; }

        public ExcelKnownColors ColorIndex
        {
            set { this.Color = DrawingColor.FromName(value.ToString()); }
        }

        public IFont Font
        {
            get { return this; }
        }

        public IBorders Borders
        {
            get { return this; }
        }

        public abstract bool Bold { get; set; }

        public abstract string FontName { get; set; }

        public abstract double Size { get; set; }

        public abstract ExcelHAlign HorizontalAlignment { get; set; }

        public abstract ExcelVAlign VerticalAlignment { get; set; }

        public abstract int Rotation { get; set; }

        public abstract bool Locked { get; set; }

        IBorder IBorders.this[ExcelBordersIndex index]
        {
            get { return new Border(this, index); }
        }

        public void BeginUpdate()
        {
            // Values are applied as they are set; nothing to batch.
        }

        public void EndUpdate()
        {
        }

        internal abstract ExcelLineStyle GetBorder(ExcelBordersIndex index);

        internal abstract void SetBorder(ExcelBordersIndex index, ExcelLineStyle style);

        internal void CopyTo(StyleBase target)
        {
            target.Color = this.Color;
            target.Bold = this.Bold;
            target.FontName = this.FontName;
            target.Size = this.Size;
            target.HorizontalAlignment = this.HorizontalAlignment;
            target.VerticalAlignment = this.VerticalAlignment;
            target.Rotation = this.Rotation;
            target.Locked = this.Locked;
            foreach (ExcelBordersIndex index in Enum.GetValues(typeof(ExcelBordersIndex)))
            {
                target.SetBorder(index, this.GetBorder(index));
            }
        }

        private sealed class Border : IBorder
        {
            private readonly StyleBase owner;
            private readonly ExcelBordersIndex index;

            internal Border(StyleBase owner, ExcelBordersIndex index)
            {
                this.owner = owner;
                this.index = index;
            }

            public ExcelLineStyle LineStyle
            {
                get { return this.owner.GetBorder(this.index); }
                set { this.owner.SetBorder(this.index, value); }
            }
        }
    }

    /// <summary>A style from IStyles: a set of values, applied when assigned to a range's CellStyle.</summary>
    internal sealed class NamedStyle : StyleBase
    {
        private readonly ExcelLineStyle[] borders = new ExcelLineStyle[4];

        internal NamedStyle(Workbook book)
        {
            var font = book.Xl.Style.Font;
            this.FontName = font.FontName;
            this.Size = font.FontSize;
            this.Bold = font.Bold;
            this.Color = DrawingColor.Empty;
            this.HorizontalAlignment = ExcelHAlign.General;
            this.VerticalAlignment = ExcelVAlign.Bottom;
            this.Locked = true;
        }

        public override DrawingColor Color { get; set; }

        public override bool Bold { get; set; }

        public override string FontName { get; set; }

        public override double Size { get; set; }

        public override ExcelHAlign HorizontalAlignment { get; set; }

        public override ExcelVAlign VerticalAlignment { get; set; }

        public override int Rotation { get; set; }

        public override bool Locked { get; set; }

        internal override ExcelLineStyle GetBorder(ExcelBordersIndex index)
        {
            return this.borders[(int)index];
        }

        internal override void SetBorder(ExcelBordersIndex index, ExcelLineStyle style)
        {
            this.borders[(int)index] = style;
        }
    }

    /// <summary>The style of a range's cells: read from the first cell, written to all cells.</summary>
    internal sealed class RangeStyle : StyleBase
    {
        private readonly CellRange range;

        internal RangeStyle(CellRange range)
        {
            this.range = range;
        }

        private IXLStyle First
        {
            get { return this.range.Xl.FirstCell().Style; }
        }

        private IXLStyle All
        {
            get
            {
                this.range.Book.Changed = true;
                return this.range.Xl.Style;
            }
        }

        public override DrawingColor Color
        {
            get
            {
                var fill = this.First.Fill;
                return fill.PatternType == XLFillPatternValues.None
                    ? DrawingColor.Empty
                    : this.range.Book.ToDrawing(fill.BackgroundColor);
            }

            set
            {
                var fill = this.All.Fill;
                if (value.IsEmpty || value.A == 0)
                {
                    fill.PatternType = XLFillPatternValues.None;
                }
                else
                {
                    fill.PatternType = XLFillPatternValues.Solid;
                    fill.BackgroundColor = XLColor.FromColor(value);
                }
            }
        }

        public override bool Bold
        {
            get { return this.First.Font.Bold; }
            set { this.All.Font.Bold = value; }
        }

        public override string FontName
        {
            get { return this.First.Font.FontName; }
            set { this.All.Font.FontName = value; }
        }

        public override double Size
        {
            get { return this.First.Font.FontSize; }
            set { this.All.Font.FontSize = value; }
        }

        public override ExcelHAlign HorizontalAlignment
        {
            get { return ToH(this.First.Alignment.Horizontal); }
            set { this.All.Alignment.Horizontal = FromH(value); }
        }

        public override ExcelVAlign VerticalAlignment
        {
            get { return ToV(this.First.Alignment.Vertical); }
            set { this.All.Alignment.Vertical = FromV(value); }
        }

        public override int Rotation
        {
            get { return this.First.Alignment.TextRotation; }
            set { this.All.Alignment.TextRotation = value; }
        }

        public override bool Locked
        {
            get { return this.First.Protection.Locked; }
            set { this.All.Protection.Locked = value; }
        }

        internal override ExcelLineStyle GetBorder(ExcelBordersIndex index)
        {
            var b = this.First.Border;
            switch (index)
            {
                case ExcelBordersIndex.EdgeLeft: return ToLine(b.LeftBorder);
                case ExcelBordersIndex.EdgeRight: return ToLine(b.RightBorder);
                case ExcelBordersIndex.EdgeTop: return ToLine(b.TopBorder);
                default: return ToLine(b.BottomBorder);
            }
        }

        internal override void SetBorder(ExcelBordersIndex index, ExcelLineStyle style)
        {
            var b = this.All.Border;
            var xl = FromLine(style);
            switch (index)
            {
                case ExcelBordersIndex.EdgeLeft: b.LeftBorder = xl; break;
                case ExcelBordersIndex.EdgeRight: b.RightBorder = xl; break;
                case ExcelBordersIndex.EdgeTop: b.TopBorder = xl; break;
                default: b.BottomBorder = xl; break;
            }
        }

        private static ExcelLineStyle ToLine(XLBorderStyleValues v)
        {
            switch (v)
            {
                case XLBorderStyleValues.Thin: return ExcelLineStyle.Thin;
                case XLBorderStyleValues.Medium: return ExcelLineStyle.Medium;
                case XLBorderStyleValues.Dashed: return ExcelLineStyle.Dashed;
                case XLBorderStyleValues.Dotted: return ExcelLineStyle.Dotted;
                case XLBorderStyleValues.Thick: return ExcelLineStyle.Thick;
                case XLBorderStyleValues.Double: return ExcelLineStyle.Double;
                case XLBorderStyleValues.Hair: return ExcelLineStyle.Hair;
                case XLBorderStyleValues.MediumDashed: return ExcelLineStyle.MediumDashed;
                case XLBorderStyleValues.DashDot: return ExcelLineStyle.DashDot;
                case XLBorderStyleValues.MediumDashDot: return ExcelLineStyle.MediumDashDot;
                case XLBorderStyleValues.DashDotDot: return ExcelLineStyle.DashDotDot;
                case XLBorderStyleValues.MediumDashDotDot: return ExcelLineStyle.MediumDashDotDot;
                case XLBorderStyleValues.SlantDashDot: return ExcelLineStyle.SlantDashDot;
                default: return ExcelLineStyle.None;
            }
        }

        private static XLBorderStyleValues FromLine(ExcelLineStyle v)
        {
            switch (v)
            {
                case ExcelLineStyle.Thin: return XLBorderStyleValues.Thin;
                case ExcelLineStyle.Medium: return XLBorderStyleValues.Medium;
                case ExcelLineStyle.Dashed: return XLBorderStyleValues.Dashed;
                case ExcelLineStyle.Dotted: return XLBorderStyleValues.Dotted;
                case ExcelLineStyle.Thick: return XLBorderStyleValues.Thick;
                case ExcelLineStyle.Double: return XLBorderStyleValues.Double;
                case ExcelLineStyle.Hair: return XLBorderStyleValues.Hair;
                case ExcelLineStyle.MediumDashed: return XLBorderStyleValues.MediumDashed;
                case ExcelLineStyle.DashDot: return XLBorderStyleValues.DashDot;
                case ExcelLineStyle.MediumDashDot: return XLBorderStyleValues.MediumDashDot;
                case ExcelLineStyle.DashDotDot: return XLBorderStyleValues.DashDotDot;
                case ExcelLineStyle.MediumDashDotDot: return XLBorderStyleValues.MediumDashDotDot;
                case ExcelLineStyle.SlantDashDot: return XLBorderStyleValues.SlantDashDot;
                default: return XLBorderStyleValues.None;
            }
        }

        private static ExcelHAlign ToH(XLAlignmentHorizontalValues v)
        {
            switch (v)
            {
                case XLAlignmentHorizontalValues.Left: return ExcelHAlign.Left;
                case XLAlignmentHorizontalValues.Center: return ExcelHAlign.Center;
                case XLAlignmentHorizontalValues.Right: return ExcelHAlign.Right;
                case XLAlignmentHorizontalValues.Fill: return ExcelHAlign.Fill;
                case XLAlignmentHorizontalValues.Justify: return ExcelHAlign.Justify;
                case XLAlignmentHorizontalValues.CenterContinuous: return ExcelHAlign.CenterAcrossSelection;
                case XLAlignmentHorizontalValues.Distributed: return ExcelHAlign.Distributed;
                default: return ExcelHAlign.General;
            }
        }

        private static XLAlignmentHorizontalValues FromH(ExcelHAlign v)
        {
            switch (v)
            {
                case ExcelHAlign.Left: return XLAlignmentHorizontalValues.Left;
                case ExcelHAlign.Center: return XLAlignmentHorizontalValues.Center;
                case ExcelHAlign.Right: return XLAlignmentHorizontalValues.Right;
                case ExcelHAlign.Fill: return XLAlignmentHorizontalValues.Fill;
                case ExcelHAlign.Justify: return XLAlignmentHorizontalValues.Justify;
                case ExcelHAlign.CenterAcrossSelection: return XLAlignmentHorizontalValues.CenterContinuous;
                case ExcelHAlign.Distributed: return XLAlignmentHorizontalValues.Distributed;
                default: return XLAlignmentHorizontalValues.General;
            }
        }

        private static ExcelVAlign ToV(XLAlignmentVerticalValues v)
        {
            switch (v)
            {
                case XLAlignmentVerticalValues.Top: return ExcelVAlign.Top;
                case XLAlignmentVerticalValues.Center: return ExcelVAlign.Center;
                case XLAlignmentVerticalValues.Justify: return ExcelVAlign.Justify;
                case XLAlignmentVerticalValues.Distributed: return ExcelVAlign.Distributed;
                default: return ExcelVAlign.Bottom;
            }
        }

        private static XLAlignmentVerticalValues FromV(ExcelVAlign v)
        {
            switch (v)
            {
                case ExcelVAlign.Top: return XLAlignmentVerticalValues.Top;
                case ExcelVAlign.Center: return XLAlignmentVerticalValues.Center;
                case ExcelVAlign.Justify: return XLAlignmentVerticalValues.Justify;
                case ExcelVAlign.Distributed: return XLAlignmentVerticalValues.Distributed;
                default: return XLAlignmentVerticalValues.Bottom;
            }
        }
    }
}
