// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;

namespace BaseClasses.Data
{
    public interface IPrimaryKeyRecord : IRecord
    {
        void SetString(string text, BaseColumn column);
        void Create();
        KeyValue GetID();
    }

    /// <summary>
    /// One row of a table: its field values are kept here until Save (or Create) writes them; a field
    /// with no value reads as a ColumnValue whose IsNull is true.
    /// </summary>
    public class BaseRecord : IRecord
    {
        private readonly BaseTable _table;
        private readonly Dictionary<BaseColumn, object> _values = new Dictionary<BaseColumn, object>();
        private readonly List<BaseColumn> _changed = new List<BaseColumn>();

        protected BaseRecord(BaseTable table)
        {
            _table = table;
        }

        /// <summary>True once the record is stored in the database.</summary>
        public bool IsCreated { get; internal set; }

        public bool IsAnyValueChanged { get { return _changed.Count > 0; } }

        internal void Load(BaseColumn column, object value)
        {
            _values[column] = value is DBNull ? null : value;
        }

        public ColumnValue GetValue(BaseColumn column)
        {
            object value;
            _values.TryGetValue(column, out value);
            return new ColumnValue(value);
        }

        public void SetValue(ColumnValue value, BaseColumn column)
        {
            object newValue = value == null ? null : value.Value;
            if (newValue is string && !(column is StringColumn)) newValue = column.ParseText((string)newValue);
            object oldValue;
            _values.TryGetValue(column, out oldValue);
            _values[column] = newValue;
            if (!SameValue(column, oldValue, newValue) && !_changed.Contains(column)) _changed.Add(column);
        }

        private static bool SameValue(BaseColumn column, object a, object b)
        {
            return Convert.ToString(column.ToDbValue(a), CultureInfo.InvariantCulture) == Convert.ToString(column.ToDbValue(b), CultureInfo.InvariantCulture)
                && (a == null) == (b == null);
        }

        /// <summary>Sets the field from text, read as the column's type; throws FormatException when it does not fit.</summary>
        public void SetString(string text, BaseColumn column)
        {
            SetValue(new ColumnValue(column.ParseText(text)), column);
        }

        /// <summary>Sets the field from what the user entered; a list's "--PLEASE_SELECT--" or "--ANY--" choice is no value.</summary>
        public void Parse(string text, BaseColumn column)
        {
            SetString(text == "--PLEASE_SELECT--" || text == "--ANY--" ? null : text, column);
        }

        /// <summary>The field as it is shown: a foreign key shows its parent's display column.</summary>
        public string Format(BaseColumn column)
        {
            object value;
            _values.TryGetValue(column, out value);
            return FormatField(column, value);
        }

        /// <summary>A value of the column as it is shown: a foreign key shows its parent's display column.</summary>
        internal static string FormatField(BaseColumn column, object value)
        {
            if (value == null) return "";
            if (!string.IsNullOrEmpty(column.ForeignKeyDisplayColumn))
            {
                BaseRecord parent = ForeignRecord(column, value);
                if (parent != null)
                    return parent.Format(parent._table.TableDefinition.ColumnList.GetByUniqueName(column.ForeignKeyDisplayColumn));
            }
            return column.FormatValue(value);
        }

        private static BaseRecord ForeignRecord(BaseColumn column, object value)
        {
            BaseTable parent = BaseTable.GetTable(column.ForeignKeyTableClassName);
            KeyValue id = new KeyValue();
            id.AddElement(((BaseColumn)parent.TableDefinition.PrimaryKey.Columns[0]).InternalName, column.FormatValue(value));
            System.Collections.ArrayList found = parent.GetRecordList(parent.KeyFilter(id), null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
            return found.Count > 0 ? (BaseRecord)found[0] : null;
        }

        /// <summary>The address of the page that sends the field's stored value (an image); the names arrive encrypted.</summary>
        public string FormatImageUrl(BaseColumn column, string table, string field, string record)
        {
            return "../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(table) + "&Field=" + HttpUtility.UrlEncode(field)
                + "&Record=" + HttpUtility.UrlEncode(record);
        }

        public virtual KeyValue GetID()
        {
            KeyValue id = new KeyValue();
            foreach (BaseColumn c in _table.TableDefinition.PrimaryKey.Columns)
                id.AddElement(c.InternalName, GetValue(c).ToString());
            return id;
        }

        /// <summary>Inserts the record; the database assigns its key.</summary>
        public void Create()
        {
            _table.Insert(this);
            IsCreated = true;
            _changed.Clear();
        }

        /// <summary>Inserts a new record, or writes the changed fields of a stored one.</summary>
        public void Save()
        {
            if (!IsCreated)
            {
                Create();
                return;
            }
            if (_changed.Count > 0) _table.Update(this, _changed, GetID());
            _changed.Clear();
        }

        public void Delete()
        {
            _table.DeleteOneRecord(GetID());
        }

        /// <summary>Evaluates "PK", "FK:&lt;foreign key or column&gt;" (the parent's key) or a field's code name.</summary>
        public object EvaluateExpression(string expression)
        {
            if (string.Equals(expression, "PK", StringComparison.OrdinalIgnoreCase)) return GetID().ToXmlString();
            if (expression.StartsWith("FK:", StringComparison.OrdinalIgnoreCase))
            {
                string name = expression.Substring(3);
                foreach (BaseColumn c in _table.TableDefinition.ColumnList)
                {
                    if (c.ForeignKeyTableClassName == null || GetValue(c).IsNull) continue;
                    if (!string.Equals(c.ForeignKeyName, name, StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(c.UniqueName, name, StringComparison.OrdinalIgnoreCase)) continue;
                    BaseTable parent = BaseTable.GetTable(c.ForeignKeyTableClassName);
                    KeyValue id = new KeyValue();
                    id.AddElement(((BaseColumn)parent.TableDefinition.PrimaryKey.Columns[0]).InternalName, GetValue(c).ToString());
                    return id.ToXmlString();
                }
                return null;
            }
            BaseColumn column = _table.TableDefinition.ColumnList.GetByUniqueName(expression);
            return column == null ? null : GetValue(column).ToString();
        }

        /// <summary>True for the prefixes that URL expressions use for other than a control's ID.</summary>
        public static bool IsKnownExpressionPrefix(string prefix)
        {
            return string.Equals(prefix, "FK", StringComparison.OrdinalIgnoreCase)
                || string.Equals(prefix, "NoUrlEncode", StringComparison.OrdinalIgnoreCase);
        }
    }

    public class PrimaryKeyRecord : BaseRecord, IPrimaryKeyRecord
    {
        public PrimaryKeyRecord(BaseTable table) : base(table) { }

        /// <summary>A copy of another record's values.</summary>
        public PrimaryKeyRecord(PrimaryKeyRecord record, BaseTable table) : base(table)
        {
            foreach (BaseColumn c in table.TableDefinition.ColumnList) Load(c, record.GetValue(c).Value);
            IsCreated = record.IsCreated;
        }
    }
}
