// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf.Grid), written from its only caller,
// 004 Belege/PdfTableMaster.cs (a class nothing in the program calls). The grid has no way to get
// rows or cells here, so it is always empty: Rows[0] throws ArgumentOutOfRangeException, Draw draws
// nothing and raises no BeginCellLayout.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGrid
    {
        public PdfGridRowCollection Rows { get; } = new PdfGridRowCollection();

#pragma warning disable CS0067 // raised per cell while drawing; an empty grid has none
        public event EventHandler<PdfGridBeginCellLayoutEventArgs> BeginCellLayout;
#pragma warning restore CS0067

        public void Draw(PdfPage page, PointF location)
        {
        }
    }

    public class PdfGridRowCollection
    {
        private readonly List<PdfGridRow> rows = new List<PdfGridRow>();

        internal PdfGridRowCollection()
        {
        }

        public PdfGridRow this[int index]
        {
            get { return this.rows[index]; }
        }
    }

    public class PdfGridRow
    {
        internal PdfGridRow()
        {
        }

        public float Height { get; set; }
    }

    public class PdfGridBeginCellLayoutEventArgs : EventArgs
    {
        internal PdfGridBeginCellLayoutEventArgs()
        {
        }

        public int RowIndex { get; }

        public int CellIndex { get; }

        public bool IsHeaderRow { get; }

        public RectangleF Bounds { get; }
    }
}
