// Stand-in for the spreadsheet program's interop types (Microsoft.Office.Interop.Excel): an
// in-memory workbook whose sheets hold cells with a formula and a value, an active cell, a used
// range, Find/FindNext over formulas, sheet protection and cell lock, the cursor, and calculation
// on/off; a formula over the program's length limit is refused. Formulas are not evaluated here:
// a cell's value is what was entered, or what a recalculation left (nothing for a formula of the
// native add-in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlMousePointer { xlDefault = -4143, xlIBeam = 3, xlNorthwestArrow = 1, xlWait = 2 }
    public enum XlFindLookIn { xlFormulas = -4123, xlComments = -4144, xlValues = -4163 }
    public enum XlLookAt { xlPart = 2, xlWhole = 1 }

    internal class Cell
    {
        public string Formula = "";
        public object Value;
        /// <summary>How often the cell was calculated: on entering a formula and on each recalculation of its sheet.</summary>
        public int Calculations;
    }

    public class Range
    {
        internal Range(Worksheet sheet, int row, int column, int rows = 1, int columns = 1)
        {
            Worksheet = sheet;
            Row = row;
            Column = column;
            Rows = rows;
            Columns = columns;
        }

        public Worksheet Worksheet { get; }
        public int Row { get; }
        public int Column { get; }
        public int Rows { get; }
        public int Columns { get; }
        public bool Locked { get; set; } = true;

        public string Address { get { return Worksheet.AddressOf(Row, Column); } }

        /// <summary>How often the cell was calculated (see <see cref="Cell.Calculations"/>).</summary>
        public int Calculations { get { return Worksheet.CellAt(Row, Column, false)?.Calculations ?? 0; } }

        /// <summary>The formula text, or the value of a cell holding no formula.</summary>
        public object Formula
        {
            get { Cell c = Worksheet.CellAt(Row, Column, false); return c == null ? "" : c.Formula.Length > 0 ? c.Formula : Convert.ToString(c.Value); }
            set { Worksheet.Enter(Row, Column, Convert.ToString(value)); }
        }

        /// <summary>The value; a text that starts with "=" is entered as a formula.</summary>
        public object Value2
        {
            get { Cell c = Worksheet.CellAt(Row, Column, false); return c?.Value; }
            set { Worksheet.Enter(Row, Column, value is string s ? s : null, value); }
        }

        public object Select()
        {
            Worksheet.Parent.Application.ActiveSheet = Worksheet;
            Worksheet.ActiveCellPosition = Tuple.Create(Row, Column);
            return true;
        }

        private IEnumerable<Range> FormulaCells(string what)
        {
            return Worksheet.CellsIn(this).Where(r => r.Formula is string f && f.Length > 0 && f.StartsWith("=") && f.Contains(what));
        }

        private string findWhat;

        /// <summary>The first cell of this range, after <paramref name="after"/> (or from the start), whose formula contains <paramref name="what"/>; searching wraps round.</summary>
        public Range Find(object what, object after = null, object lookIn = null, object lookAt = null)
        {
            findWhat = Convert.ToString(what);
            return Next(after as Range);
        }

        public Range FindNext(object after)
        {
            return findWhat == null ? null : Next(after as Range);
        }

        private Range Next(Range after)
        {
            List<Range> found = FormulaCells(findWhat).ToList();
            if (found.Count == 0)
                return null;
            if (after == null)
                return found[0];
            return found.FirstOrDefault(r => r.Row > after.Row || (r.Row == after.Row && r.Column > after.Column)) ?? found[0];
        }
    }

    public class Worksheet
    {
        private readonly SortedDictionary<Tuple<int, int>, Cell> cells = new SortedDictionary<Tuple<int, int>, Cell>();
        private bool enableCalculation = true;

        public Worksheet(Workbook parent, string name) { Parent = parent; Name = name; }

        public Workbook Parent { get; }
        public string Name { get; set; }
        public bool ProtectContents { get; set; }
        internal Tuple<int, int> ActiveCellPosition { get; set; } = Tuple.Create(1, 1);

        public bool EnableCalculation
        {
            get { return enableCalculation; }
            set
            {
                bool turnedOn = value && !enableCalculation;
                enableCalculation = value;
                if (turnedOn)
                    foreach (Cell c in cells.Values.Where(c => c.Formula.Length > 0))
                        c.Calculations++;
            }
        }

        public Range Range(string address)
        {
            Match m = Regex.Match(address.Replace("$", "").ToUpperInvariant(), "^([A-Z]+)([0-9]+)$");
            if (!m.Success)
                throw new ArgumentException("Not a cell address: " + address);
            int column = m.Groups[1].Value.Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
            return new Range(this, int.Parse(m.Groups[2].Value), column);
        }

        /// <summary>The rectangle from A1 to the last row and column that hold something.</summary>
        public Range UsedRange
        {
            get
            {
                int rows = cells.Keys.Select(k => k.Item1).DefaultIfEmpty(1).Max();
                int columns = cells.Keys.Select(k => k.Item2).DefaultIfEmpty(1).Max();
                return new Range(this, 1, 1, rows, columns);
            }
        }

        public IEnumerable<Range> Cells { get { return cells.Keys.Select(k => new Range(this, k.Item1, k.Item2)); } }

        internal IEnumerable<Range> CellsIn(Range area)
        {
            return cells.Keys.Where(k => k.Item1 >= area.Row && k.Item1 < area.Row + area.Rows && k.Item2 >= area.Column && k.Item2 < area.Column + area.Columns)
                .Select(k => new Range(this, k.Item1, k.Item2));
        }

        internal Cell CellAt(int row, int column, bool create)
        {
            Cell c;
            var key = Tuple.Create(row, column);
            if (!cells.TryGetValue(key, out c) && create)
                cells[key] = c = new Cell();
            return c;
        }

        internal void Enter(int row, int column, string text, object value = null)
        {
            // As the spreadsheet program does, a formula longer than 8,192 characters is refused.
            if (text != null && text.StartsWith("=") && text.Length > 8192)
                throw new System.Runtime.InteropServices.COMException("The formula is too long.");
            Cell c = CellAt(row, column, true);
            if (text != null && text.StartsWith("="))
            {
                c.Formula = text;
                c.Value = null;
                c.Calculations++;
            }
            else
            {
                c.Formula = "";
                c.Value = value ?? text;
            }
        }

        internal string AddressOf(int row, int column)
        {
            string letters = "";
            for (int n = column; n > 0; n = (n - 1) / 26)
                letters = (char)('A' + (n - 1) % 26) + letters;
            return "$" + letters + "$" + row;
        }
    }

    public class _Workbook
    {
        public string Name { get; set; }
    }

    public class Workbook : _Workbook
    {
        public Workbook(_Application application, string name)
        {
            Application = application;
            Name = name;
            Worksheets.Add(new Worksheet(this, "Sheet1"));
        }

        public _Application Application { get; }
        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();

        /// <summary>
        /// Reads a workbook from a text file: a line "A1 text" enters a value, "A1 =..." a formula;
        /// a "*" before the address makes that cell active; a line "protected" protects the sheet;
        /// empty lines and lines starting with "#" are skipped.
        /// </summary>
        public static Workbook FromText(_Application application, string path)
        {
            var book = new Workbook(application, Path.GetFileName(path));
            Worksheet sheet = book.Worksheets[0];
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line == "protected")
                {
                    sheet.ProtectContents = true;
                    continue;
                }
                int space = line.IndexOf(' ');
                string address = space < 0 ? line : line.Substring(0, space);
                string content = space < 0 ? "" : line.Substring(space + 1).Trim();
                bool active = address.StartsWith("*");
                Range cell = sheet.Range(address.TrimStart('*'));
                double number;
                if (double.TryParse(content, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
                    cell.Value2 = number;
                else
                    cell.Formula = content;
                if (active)
                    sheet.ActiveCellPosition = Tuple.Create(cell.Row, cell.Column);
            }
            return book;
        }
    }

    public class _Application
    {
        private object activeSheet;

        public XlMousePointer Cursor { get; set; } = XlMousePointer.xlDefault;

        public Workbook ActiveWorkbook { get; private set; }

        public object ActiveSheet
        {
            get { return activeSheet ?? ActiveWorkbook?.Worksheets[0]; }
            set { activeSheet = value; }
        }

        public Range ActiveCell
        {
            get
            {
                var sheet = ActiveSheet as Worksheet;
                return sheet == null ? null : new Range(sheet, sheet.ActiveCellPosition.Item1, sheet.ActiveCellPosition.Item2);
            }
        }

        /// <summary>Makes the workbook the active one, with its first sheet active.</summary>
        public void Open(Workbook workbook)
        {
            ActiveWorkbook = workbook;
            activeSheet = null;
        }
    }

    public class Application : _Application { }
}
