// Stand-in for the SourceGrid and DevAge grid libraries (not served): the members the main window
// calls. A Grid that holds, paints and edits its cells, hosts linked controls over their cells, sorts
// its rows and raises the cells' controllers' events with the cell's position. Compiled into 005.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;

namespace DevAge.ComponentModel.Converter
{
    /// <summary>Converts numbers to and from text with a format.</summary>
    public class NumberTypeConverter : TypeConverter
    {
        readonly Type type;

        public NumberTypeConverter(Type type)
        {
            this.type = type;
        }

        public string Format { get; set; }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return value is IFormattable && destinationType == typeof(string) ? ((IFormattable)value).ToString(Format, culture) : base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return value is string ? Convert.ChangeType(value, type, culture) : base.ConvertFrom(context, culture, value);
        }
    }
}

namespace DevAge.Drawing
{
    public enum ContentAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public class AnchorArea
    {
        public AnchorArea(ContentAlignment alignment, bool stretch)
        {
            // The stretch argument is dropped and only the alignment is kept, whereas SourceGrid
            // keeps both. In this stub even the alignment goes unread, because MultiImages places
            // every image the same way.
            Alignment = alignment;
        }

        public ContentAlignment Alignment { get; private set; }
    }
}

namespace DevAge.Drawing.VisualElements
{
    public class Image
    {
        public Image(System.Drawing.Image value)
        {
            Value = value;
        }

        public System.Drawing.Image Value { get; private set; }

        public AnchorArea AnchorArea { get; set; }
    }
}

namespace SourceGrid
{
    public struct Position
    {
        public Position(int row, int column) : this()
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }
    }

    public struct Range
    {
        public Range(int startRow, int startColumn, int endRow, int endColumn) : this()
        {
            Start = new Position(startRow, startColumn);
            End = new Position(endRow, endColumn);
        }

        public Position Start { get; private set; }

        public Position End { get; private set; }
    }

    public enum CellOptimizeMode { None, ForRows, ForColumns, Both }

    public enum GridSelectionMode { Cell, Row, Column }

    /// <summary>The event data of a sort: the rows sorted, by which column and in which order.</summary>
    public class SortRangeRowsEventArgs : EventArgs
    {
        public SortRangeRowsEventArgs(Range range, int keyColumn, bool ascending)
        {
            Range = range;
            KeyColumn = keyColumn;
            Ascending = ascending;
        }

        public Range Range { get; private set; }

        public int KeyColumn { get; private set; }

        public bool Ascending { get; private set; }
    }

    public class CustomScrollControl : UserControl
    {
        public CustomScrollControl()
        {
            AutoScroll = true;
            DoubleBuffered = true;
        }
    }

    public class GridRow
    {
        public object Tag { get; set; }

        public int Height { get; set; }
    }

    public class GridColumn
    {
        public int Width { get; set; }
    }

    public class LinkedControlValue
    {
        public LinkedControlValue(Control control, Position position)
        {
            Control = control;
            Position = position;
        }

        public Control Control { get; private set; }

        public Position Position { get; set; }
    }

    public class LinkedControlsList : List<LinkedControlValue>
    {
        public LinkedControlValue GetByControl(Control control)
        {
            return this.FirstOrDefault(l => l.Control == control);
        }
    }

    public class RowsCollection
    {
        readonly Grid grid;

        internal RowsCollection(Grid grid)
        {
            this.grid = grid;
        }

        public int Count { get { return grid.rows.Count; } }

        public GridRow this[int index] { get { return grid.rows[index]; } }

        public void Insert(int index)
        {
            grid.rows.Insert(index, new GridRow { Height = 24 });
            grid.cells.Insert(index, new ICell[grid.ColumnsCount]);
            grid.Changed();
        }

        public void Remove(int index)
        {
            grid.rows.RemoveAt(index);
            grid.cells.RemoveAt(index);
            grid.Changed();
        }
    }

    public class ColumnsCollection
    {
        readonly Grid grid;

        internal ColumnsCollection(Grid grid)
        {
            this.grid = grid;
        }

        public int Count { get { return grid.columns.Count; } }

        public GridColumn this[int index] { get { return grid.columns[index]; } }

        /// <summary>Widens or narrows every column in proportion so that together they fill the grid.</summary>
        public void StretchToFit()
        {
            int total = grid.columns.Sum(c => c.Width), room = grid.ClientSize.Width - 1;
            if (total <= 0 || room <= 0)
                return;
            foreach (GridColumn column in grid.columns)
                column.Width = Math.Max(8, column.Width * room / total);
            grid.Changed();
        }
    }

    public class Grid : CustomScrollControl
    {
        internal readonly List<GridRow> rows = new List<GridRow>();
        internal readonly List<GridColumn> columns = new List<GridColumn>();
        internal readonly List<ICell[]> cells = new List<ICell[]>();
        readonly ToolTip toolTip = new ToolTip();
        System.Windows.Forms.TextBox editor;
        Position editing;
        int sortColumn = -1;
        bool sortAscending;

        public Grid()
        {
            Rows = new RowsCollection(this);
            Columns = new ColumnsCollection(this);
            LinkedControls = new LinkedControlsList();
            BackColor = SystemColors.Window;
        }

        public RowsCollection Rows { get; private set; }

        public ColumnsCollection Columns { get; private set; }

        public LinkedControlsList LinkedControls { get; private set; }

        /// <summary>
        /// This is stored only, and columns are never stretched when the grid is resized.
        /// SourceGrid keeps them filling the width; here StretchToFit must be called to get that.
        /// </summary>
        public bool AutoStretchColumnsToFitWidth { get; set; }

        public bool EnableSort { get; set; }

        public CellOptimizeMode OptimizeMode { get; set; }

        /// <summary>
        /// This is stored only: this grid keeps and draws no selection whatever the mode, while
        /// SourceGrid highlights the selected cells, rows or columns.
        /// </summary>
        public GridSelectionMode SelectionMode { get; set; }

        public string ToolTipText { get; set; }

        public event EventHandler<SortRangeRowsEventArgs> SortingRangeRows;

        public event EventHandler<SortRangeRowsEventArgs> SortedRangeRows;

        public int RowsCount
        {
            get { return rows.Count; }
            set
            {
                while (rows.Count < value) Rows.Insert(rows.Count);
                while (rows.Count > value) Rows.Remove(rows.Count - 1);
            }
        }

        public int ColumnsCount
        {
            get { return columns.Count; }
            set
            {
                while (columns.Count < value) columns.Add(new GridColumn { Width = 80 });
                while (columns.Count > value) columns.RemoveAt(columns.Count - 1);
                for (int r = 0; r < cells.Count; r++)
                {
                    ICell[] row = cells[r];
                    Array.Resize(ref row, value);
                    cells[r] = row;
                }
                Changed();
            }
        }

        public ICell this[int row, int column]
        {
            get { return cells[row][column]; }
            set
            {
                cells[row][column] = value;
                if (value != null)
                    value.Bind(this, rows[row], columns[column]);
                InvalidateCell(new Position(row, column));
            }
        }

        /// <summary>Where a cell's row and column are, given that value is a cell of this grid.</summary>
        public Position PositionOf(ICell cell)
        {
            for (int r = 0; r < cells.Count; r++)
            {
                int c = Array.IndexOf(cells[r], cell);
                if (c >= 0)
                    return new Position(r, c);
            }
            return new Position(-1, -1);
        }

        internal void Changed()
        {
            AutoScrollMinSize = new Size(columns.Sum(c => c.Width), rows.Sum(r => r.Height));
            ArrangeLinkedControls();
            Invalidate();
        }

        Rectangle CellBounds(Position position)
        {
            int x = columns.Take(position.Column).Sum(c => c.Width) + AutoScrollPosition.X;
            int y = rows.Take(position.Row).Sum(r => r.Height) + AutoScrollPosition.Y;
            return new Rectangle(x, y, columns[position.Column].Width, rows[position.Row].Height);
        }

        Position? PositionAt(Point point)
        {
            int y = AutoScrollPosition.Y, x = AutoScrollPosition.X;
            for (int r = 0; r < rows.Count; y += rows[r++].Height)
                if (point.Y >= y && point.Y < y + rows[r].Height)
                    for (int c = 0; c < columns.Count; x += columns[c++].Width)
                        if (point.X >= x && point.X < x + columns[c].Width)
                            return new Position(r, c);
            return null;
        }

        public void ArrangeLinkedControls()
        {
            foreach (LinkedControlValue linked in LinkedControls)
            {
                if (linked.Control.Parent != this)
                    Controls.Add(linked.Control);
                if (linked.Position.Row < rows.Count && linked.Position.Column < columns.Count)
                {
                    Rectangle bounds = CellBounds(linked.Position);
                    linked.Control.Bounds = new Rectangle(bounds.X + linked.Control.Margin.Left, bounds.Y + linked.Control.Margin.Top,
                        bounds.Width - linked.Control.Margin.Horizontal, bounds.Height - linked.Control.Margin.Vertical);
                }
            }
        }

        public void AutoSizeCells()
        {
            AutoSizeCells(new Range(0, 0, rows.Count - 1, columns.Count - 1));
        }

        /// <summary>Widens the columns of the range to fit the text of every cell in them.</summary>
        public void AutoSizeCells(Range range)
        {
            // Columns only widen, to their widest text plus 12 pixels, and every row of each
            // column is measured whatever rows the range names. Row heights are never changed,
            // whereas SourceGrid's AutoSizeCells fits rows as well as columns.
            using (Graphics graphics = CreateGraphics())
                for (int c = Math.Max(0, range.Start.Column); c <= range.End.Column && c < columns.Count; c++)
                    for (int r = 0; r < rows.Count; r++)
                    {
                        ICell cell = cells[r][c];
                        if (cell != null)
                            columns[c].Width = Math.Max(columns[c].Width, (int)graphics.MeasureString(cell.DisplayText, Font).Width + 12);
                    }
            Changed();
        }

        public void InvalidateRange(Range range)
        {
            for (int r = Math.Max(0, range.Start.Row); r <= range.End.Row && r < rows.Count; r++)
                for (int c = Math.Max(0, range.Start.Column); c <= range.End.Column && c < columns.Count; c++)
                    Invalidate(CellBounds(new Position(r, c)));
        }

        public void InvalidateCell(Position position)
        {
            InvalidateRange(new Range(position.Row, position.Column, position.Row, position.Column));
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            ArrangeLinkedControls();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < columns.Count; c++)
                {
                    Rectangle bounds = CellBounds(new Position(r, c));
                    if (bounds.IntersectsWith(e.ClipRectangle) && cells[r][c] != null)
                        cells[r][c].Paint(e.Graphics, bounds, Font);
                    e.Graphics.DrawRectangle(SystemPens.ControlLight, bounds);
                }
        }

        CellContext Context(Position position)
        {
            return new CellContext(this, position, cells[position.Row][position.Column]);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Position? position = PositionAt(e.Location);
            ICell cell = position == null ? null : cells[position.Value.Row][position.Value.Column];
            if (cell == null || e.Button != MouseButtons.Left)
                return;
            if (cell is Cells.ColumnHeader && EnableSort)
                Sort(position.Value.Column, sortColumn != position.Value.Column || !sortAscending);
            else if (cell is Cells.CheckBox && cell.Editor.EnableEdit)
            {
                CellContext context = Context(position.Value);
                context.Value = !(cell.Value is bool && (bool)cell.Value);
            }
            else if (cell.Editor.EnableEdit && !(cell is Cells.Button || cell is Link))
                BeginEdit(position.Value);
            cell.Controller.OnClick(Context(position.Value), e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Position? position = PositionAt(e.Location);
            if (position != null && cells[position.Value.Row][position.Value.Column] != null)
                cells[position.Value.Row][position.Value.Column].Controller.OnMouseUp(Context(position.Value), e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Position? position = PositionAt(e.Location);
            ICell cell = position == null ? null : cells[position.Value.Row][position.Value.Column];
            string tip = cell != null && cell.FindController<ToolTipText>() != null ? cell.ToolTipText : ToolTipText;
            if (toolTip.GetToolTip(this) != (tip ?? ""))
                toolTip.SetToolTip(this, tip ?? "");
            Cursor = cell is Link || cell is Cells.Button ? Cursors.Hand : Cursors.Default;
        }

        void BeginEdit(Position position)
        {
            EndEdit();
            editing = position;
            editor = new System.Windows.Forms.TextBox { Bounds = CellBounds(position), Text = cells[position.Row][position.Column].DisplayText };
            editor.Leave += (s, e) => EndEdit();
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) EndEdit(); };
            Controls.Add(editor);
            editor.Focus();
        }

        void EndEdit()
        {
            if (editor == null)
                return;
            System.Windows.Forms.TextBox box = editor;
            editor = null;
            ICell cell = cells[editing.Row][editing.Column];
            try
            {
                CellContext context = Context(editing);
                context.Value = cell.Editor.ValueFromText(box.Text, cell.ValueType);
            }
            catch (FormatException) { }
            Controls.Remove(box);
            box.Dispose();
        }

        /// <summary>Sorts the rows under the header row by the values of one column.</summary>
        public void Sort(int column, bool ascending)
        {
            // Row 0 alone is taken as the header, however many header rows the grid shows.
            // SourceGrid sorts the rows below its FixedRows instead.
            var args = new SortRangeRowsEventArgs(new Range(1, 0, rows.Count - 1, columns.Count - 1), column, ascending);
            if (SortingRangeRows != null)
                SortingRangeRows(this, args);
            var order = Enumerable.Range(1, rows.Count - 1).OrderBy(r => cells[r][column] == null ? null : cells[r][column].Value, Comparer<object>.Create(CompareValues)).ToList();
            if (!ascending)
                order.Reverse();
            var sortedRows = order.Select(r => rows[r]).ToList();
            var sortedCells = order.Select(r => cells[r]).ToList();
            for (int i = 0; i < order.Count; i++)
            {
                rows[i + 1] = sortedRows[i];
                cells[i + 1] = sortedCells[i];
            }
            sortColumn = column;
            sortAscending = ascending;
            if (SortedRangeRows != null)
                SortedRangeRows(this, args);
            Changed();
        }

        static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable)
                return ((IComparable)a).CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }
    }

    /// <summary>The cell an event is about: its grid and position.</summary>
    public struct CellContext
    {
        public CellContext(Grid grid, Position position, ICell cell) : this()
        {
            Grid = grid;
            Position = position;
            Cell = cell;
        }

        public Grid Grid { get; private set; }

        public Position Position { get; private set; }

        public ICell Cell { get; private set; }

        /// <summary>Setting the value raises the cell's value-changed controllers.</summary>
        public object Value
        {
            get { return Cell.Value; }
            set
            {
                Cell.Value = value;
                Cell.Controller.OnValueChanged(this, EventArgs.Empty);
            }
        }
    }
}

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; set; }
        Type ValueType { get; }
        string DisplayText { get; }
        object Tag { get; set; }
        string ToolTipText { get; set; }
        Editors.EditorBase Editor { get; set; }
        Views.IView View { get; set; }
        ControllerContainer Controller { get; }
        GridRow Row { get; }
        GridColumn Column { get; }
        void AddController(IController controller);
        T FindController<T>() where T : class, IController;
        void Bind(Grid grid, GridRow row, GridColumn column);
        void Paint(Graphics graphics, Rectangle bounds, Font font);
    }

    public class Cell : ICell
    {
        Grid grid;
        object value;

        public Cell() : this(null) { }

        public Cell(object value) : this(value, value == null ? typeof(string) : value.GetType()) { }

        public Cell(object value, Type type)
        {
            this.value = value;
            ValueType = type;
            Editor = new Editors.TextBox(type);
            View = Views.Cell.Default;
            Controller = new ControllerContainer();
            ToolTipText = "";
        }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                if (grid != null)
                    grid.InvalidateCell(grid.PositionOf(this));
            }
        }

        public Type ValueType { get; private set; }

        public virtual string DisplayText { get { return Editor.ValueToText(value); } }

        public object Tag { get; set; }

        public string ToolTipText { get; set; }

        public Editors.EditorBase Editor { get; set; }

        public Views.IView View { get; set; }

        public ControllerContainer Controller { get; private set; }

        public GridRow Row { get; private set; }

        public GridColumn Column { get; private set; }

        public void AddController(IController controller)
        {
            Controller.AddController(controller);
        }

        public T FindController<T>() where T : class, IController
        {
            return Controller.Controllers.OfType<T>().FirstOrDefault();
        }

        public void Bind(Grid grid, GridRow row, GridColumn column)
        {
            this.grid = grid;
            Row = row;
            Column = column;
        }

        public virtual void Paint(Graphics graphics, Rectangle bounds, Font font)
        {
            View.Paint(graphics, bounds, font, DisplayText, Color.Black, false);
        }
    }

    public class CheckBox : Cell
    {
        public CheckBox(string caption, bool value) : base(value, typeof(bool))
        {
            Caption = caption;
        }

        public string Caption { get; private set; }

        public override string DisplayText { get { return Caption ?? ""; } }

        public override void Paint(Graphics graphics, Rectangle bounds, Font font)
        {
            // The caption is not painted, only the background and the box. SourceGrid's check box
            // cell shows its caption beside the box.
            View.Paint(graphics, bounds, font, "", Color.Black, false);
            var box = new Rectangle(bounds.X + 4, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(graphics, box, (Value is bool && (bool)Value ? ButtonState.Checked : ButtonState.Normal)
                | (Editor.EnableEdit ? 0 : ButtonState.Inactive));
        }
    }

    public class Button : Cell
    {
        public Button(object value) : base(value) { }

        public override void Paint(Graphics graphics, Rectangle bounds, Font font)
        {
            ControlPaint.DrawButton(graphics, Rectangle.Inflate(bounds, -1, -1), ButtonState.Normal);
            TextRenderer.DrawText(graphics, DisplayText, font, bounds, Color.Black);
        }
    }

    public class Link : Cell
    {
        public Link(object value) : base(value) { }

        public override void Paint(Graphics graphics, Rectangle bounds, Font font)
        {
            View.Paint(graphics, bounds, font, DisplayText, Color.Blue, true);
        }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader(object value) : base(value) { }

        public override void Paint(Graphics graphics, Rectangle bounds, Font font)
        {
            // The View is ignored and no sort glyph is drawn, so the sort column and its direction
            // never show, unlike SourceGrid's column header.
            graphics.FillRectangle(SystemBrushes.Control, bounds);
            TextRenderer.DrawText(graphics, DisplayText, font, bounds, SystemColors.ControlText);
        }
    }
}

namespace SourceGrid.Cells.Editors
{
    public class EditorBase
    {
        public EditorBase(Type valueType)
        {
            ValueType = valueType;
            EnableEdit = true;
        }

        public Type ValueType { get; private set; }

        public bool EnableEdit { get; set; }

        public TypeConverter TypeConverter { get; set; }

        public string ValueToText(object value)
        {
            if (value == null)
                return "";
            return TypeConverter != null && !(value is string) ? TypeConverter.ConvertToString(value) : value.ToString();
        }

        public object ValueFromText(string text, Type type)
        {
            if (TypeConverter != null)
                return TypeConverter.ConvertFromString(text);
            return type == null || type == typeof(string) ? text : Convert.ChangeType(text, type);
        }
    }

    public class TextBox : EditorBase
    {
        public TextBox(Type valueType) : base(valueType) { }
    }
}

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        void Paint(Graphics graphics, Rectangle bounds, Font font, string text, Color foreColor, bool underline);
    }

    /// <summary>Paints a cell's background and its text.</summary>
    public class Cell : IView
    {
        public static readonly Cell Default = new Cell();

        public Cell()
        {
            BackColor = SystemColors.Window;
            ForeColor = Color.Empty;
            TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
        }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public DevAge.Drawing.ContentAlignment TextAlignment { get; set; }

        public virtual void Paint(Graphics graphics, Rectangle bounds, Font font, string text, Color foreColor, bool underline)
        {
            using (var back = new SolidBrush(BackColor))
                graphics.FillRectangle(back, bounds);
            // Only MiddleCenter centres the text horizontally. Every other alignment, the
            // right-hand ones included, draws left-aligned and vertically centred, where
            // SourceGrid honours all nine alignments.
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis |
                (TextAlignment == DevAge.Drawing.ContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
            using (var shown = underline ? new Font(font, FontStyle.Underline) : null)
                TextRenderer.DrawText(graphics, text, shown ?? font, Rectangle.Inflate(bounds, -2, 0), ForeColor.IsEmpty ? foreColor : ForeColor, flags);
        }
    }

    /// <summary>A cell view that draws images anchored in the cell, then the text.</summary>
    public class MultiImages : Cell
    {
        public MultiImages()
        {
            SubImages = new List<DevAge.Drawing.VisualElements.Image>();
        }

        public List<DevAge.Drawing.VisualElements.Image> SubImages { get; private set; }

        public override void Paint(Graphics graphics, Rectangle bounds, Font font, string text, Color foreColor, bool underline)
        {
            base.Paint(graphics, bounds, font, text, foreColor, underline);
            foreach (var image in SubImages)
                graphics.DrawImage(image.Value, bounds.X + 2, bounds.Y + (bounds.Height - image.Value.Height) / 2);
        }
    }
}

namespace SourceGrid.Cells.Controllers
{
    public interface IController
    {
        void OnClick(CellContext sender, EventArgs e);
        void OnMouseUp(CellContext sender, MouseEventArgs e);
        void OnValueChanged(CellContext sender, EventArgs e);
    }

    public class ControllerBase : IController
    {
        public virtual void OnClick(CellContext sender, EventArgs e) { }

        public virtual void OnMouseUp(CellContext sender, MouseEventArgs e) { }

        public virtual void OnValueChanged(CellContext sender, EventArgs e) { }
    }

    /// <summary>A cell's controllers; each event goes to all of them in the order they were added.</summary>
    public class ControllerContainer : ControllerBase
    {
        internal readonly List<IController> Controllers = new List<IController>();

        public void AddController(IController controller)
        {
            Controllers.Add(controller);
        }

        public void RemoveController(IController controller)
        {
            Controllers.Remove(controller);
        }

        public override void OnClick(CellContext sender, EventArgs e)
        {
            foreach (IController controller in Controllers.ToList()) controller.OnClick(sender, e);
        }

        public override void OnMouseUp(CellContext sender, MouseEventArgs e)
        {
            foreach (IController controller in Controllers.ToList()) controller.OnMouseUp(sender, e);
        }

        public override void OnValueChanged(CellContext sender, EventArgs e)
        {
            foreach (IController controller in Controllers.ToList()) controller.OnValueChanged(sender, e);
        }
    }

    /// <summary>Raises Click and ValueChanged with the cell's context as the sender.</summary>
    public class CustomEvents : ControllerBase
    {
        public event EventHandler Click;

        public event EventHandler ValueChanged;

        public override void OnClick(CellContext sender, EventArgs e)
        {
            if (Click != null) Click(sender, e);
        }

        public override void OnValueChanged(CellContext sender, EventArgs e)
        {
            if (ValueChanged != null) ValueChanged(sender, e);
        }
    }

    /// <summary>Raises Executed, with the cell's context as the sender, when the cell is clicked.</summary>
    public class Button : ControllerBase
    {
        public event EventHandler Executed;

        public override void OnClick(CellContext sender, EventArgs e)
        {
            if (Executed != null) Executed(sender, e);
        }
    }

    /// <summary>Shows the cell's ToolTipText when the mouse rests on it.</summary>
    public class ToolTipText : ControllerBase
    {
        /// <summary>
        /// These three settings are never read: OnMouseMove only checks that the controller exists
        /// and then shows ToolTipText as a plain tip. SourceGrid's controller applies the icon, the
        /// balloon style and the title.
        /// </summary>
        public ToolTipIcon ToolTipIcon { get; set; }

        public bool IsBalloon { get; set; }

        public string ToolTipTitle { get; set; }
    }

    public class MouseCursor : ControllerBase
    {
        public MouseCursor(Cursor cursor, bool applyOnMouseEnter)
        {
            // The applyOnMouseEnter argument is ignored and Cursor is never applied. The grid
            // shows the hand over Link and Button cells and the default cursor elsewhere, whereas
            // SourceGrid's controller sets this cursor over its cell.
            Cursor = cursor;
        }

        public Cursor Cursor { get; private set; }
    }
}
