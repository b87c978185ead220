// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf.Grid), written from its only caller,
// Abfragen Belege/PdfTableMaster.cs (a class nothing in the program calls). Draw lays the rows out over
// the page width in equal columns and raises BeginCellLayout for each cell; it draws no lines.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGrid
    {
        public PdfGridRowCollection Rows { get; } = new PdfGridRowCollection();

        public PdfGridColumnCollection Columns { get; } = new PdfGridColumnCollection();

        public event EventHandler<PdfGridBeginCellLayoutEventArgs> BeginCellLayout;

        /// <summary>
        /// Syncfusion's PdfGrid continues onto new pages, but this stub stays on the given page, so
        /// rows past its bottom get bounds below the page's edge; columns split the width right of
        /// location.X equally instead of using column widths.
        /// </summary>
        public void Draw(PdfPage page, PointF location)
        {
            if (this.Columns.Count == 0)
            {
                return;
            }

            float width = ((float)page.Sharp.Width.Point - location.X) / this.Columns.Count;
            float y = location.Y;
            for (int row = 0; row < this.Rows.Count; row++)
            {
                for (int cell = 0; cell < this.Columns.Count; cell++)
                {
                    var bounds = new RectangleF(location.X + (cell * width), y, width, this.Rows[row].Height);
                    this.BeginCellLayout?.Invoke(this, new PdfGridBeginCellLayoutEventArgs(row, cell, bounds));
                }

                y += this.Rows[row].Height;
            }
        }
    }

    public class PdfGridColumnCollection
    {
        internal PdfGridColumnCollection()
        {
        }

        public int Count { get; private set; }

        public void Add(int count)
        {
            this.Count += count;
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

        public int Count => this.rows.Count;

        public PdfGridRow Add()
        {
            var row = new PdfGridRow();
            this.rows.Add(row);
            return row;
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
        internal PdfGridBeginCellLayoutEventArgs(int rowIndex, int cellIndex, RectangleF bounds)
        {
            this.RowIndex = rowIndex;
            this.CellIndex = cellIndex;
            this.Bounds = bounds;
        }

        public int RowIndex { get; }

        public int CellIndex { get; }

        /// <summary>
        /// This is never set in this stub, so it is always false; Syncfusion's grid sets it for the
        /// rows of its header.
        /// </summary>
        public bool IsHeaderRow { get; }

        public RectangleF Bounds { get; }
    }
}
