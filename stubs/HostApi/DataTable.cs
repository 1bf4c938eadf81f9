// Stand-in for the CAD host's .NET API: the drawing's own data table object (named columns of
// typed cells), kept for instance in an extension dictionary; saved with the drawing. Not the
// host's code.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public enum CellType { Unknown = 0, Integer = 1, Double = 2, CharPtr = 3 }

    public class DataCell
    {
        internal CellType Type { get; private set; }
        public object Value { get; private set; }

        public void SetString(string value)
        {
            Type = CellType.CharPtr;
            Value = value;
        }

        internal XElement Save() => DrawingFile.SaveTypedValue("Cell", new TypedValue((int)Type, Value));

        internal static DataCell Load(XElement e)
        {
            TypedValue tv = DrawingFile.LoadTypedValue(e);
            return new DataCell { Type = (CellType)tv.TypeCode, Value = tv.Value };
        }
    }

    public class DataCellCollection : List<DataCell> { }

    public class DataTable : DBObject
    {
        private List<KeyValuePair<string, CellType>> columns = new List<KeyValuePair<string, CellType>>();
        private List<List<DataCell>> rows = new List<List<DataCell>>();

        public int NumRows => rows.Count;

        public void AppendColumn(CellType type, string colName)
        {
            columns.Add(new KeyValuePair<string, CellType>(colName, type));
            foreach (var row in rows) row.Add(new DataCell());
        }

        /// <summary>Adds a row of cells, one a column in the columns' order.</summary>
        public void AppendRow(DataCellCollection row, bool validate)
        {
            if (row.Count != columns.Count) throw new Runtime.Exception(ErrorStatus.InvalidInput, "a row needs " + columns.Count + " cells");
            rows.Add(row.ToList());
        }

        /// <summary>The index of the column with this name, or -1.</summary>
        public int GetColumnIndexAtName(string name) => columns.FindIndex(c => c.Key == name);

        public DataCell GetCellAt(int row, int col) => rows[row][col];

        /// <summary>Makes this table a copy of the other one's columns and rows.</summary>
        public void Assign(DataTable source)
        {
            XElement e = DrawingFile.Save(source);
            columns = LoadColumns(e);
            rows = LoadRows(e);
        }

        internal override void Save(XElement e)
        {
            base.Save(e);
            foreach (var c in columns) e.Add(new XElement("Column", new XAttribute("name", c.Key), new XAttribute("type", c.Value)));
            foreach (var row in rows) e.Add(new XElement("Row", row.Select(cell => cell.Save())));
        }

        internal override void Load(XElement e)
        {
            base.Load(e);
            columns = LoadColumns(e);
            rows = LoadRows(e);
        }

        private static List<KeyValuePair<string, CellType>> LoadColumns(XElement e) =>
            e.Elements("Column").Select(c => new KeyValuePair<string, CellType>((string)c.Attribute("name"),
                (CellType)System.Enum.Parse(typeof(CellType), (string)c.Attribute("type")))).ToList();

        private static List<List<DataCell>> LoadRows(XElement e) =>
            e.Elements("Row").Select(r => r.Elements("Cell").Select(DataCell.Load).ToList()).ToList();
    }
}
