// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using BaseClasses.Data.SqlProvider;

namespace BaseClasses.Data
{
    /// <summary>A database table: reads, counts, creates and deletes its records through its SQL adapter.</summary>
    [Serializable]
    public class BaseTable
    {
        public const int MIN_PAGE_NUMBER = 0;
        public const int MIN_BATCH_SIZE = 1;
        public const int MAX_BATCH_SIZE = int.MaxValue;

        /// <summary>The list GetRecordList returns.</summary>
        public class PrimaryKeyRecordCollection : ArrayList { }

        public TableDefinition TableDefinition { get; set; }
        public string ConnectionName { get; set; }
        public string RecordClassName { get; set; }
        public string ApplicationName { get; set; }
        public MicrosoftDynamicSQLAdapter DataAdapter { get; set; }

        /// <summary>A condition added to every query of this table while it is set.</summary>
        public BaseFilter InnerFilter { get; set; }

        /// <summary>The single instance of the table class with this (assembly-qualified) name.</summary>
        internal static BaseTable GetTable(string tableClassName)
        {
            Type type = Type.GetType(tableClassName, true);
            return (BaseTable)type.GetField("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        private string TableName { get { return SqlStatement.Quote(TableDefinition.DbName); } }

        private string Where(SqlStatement statement, BaseFilter filter)
        {
            CompoundFilter all = new CompoundFilter(CompoundFilter.CompoundingOperators.And, filter);
            all.AddFilter(InnerFilter);
            return " WHERE " + all.ToSql(statement);
        }

        private static string Page(SqlStatement statement, OrderBy orderBy, int pageIndex, int pageSize)
        {
            string order = orderBy == null ? "" : orderBy.ToSql();
            return (order.Length > 0 ? " ORDER BY " + order : "")
                + " LIMIT " + statement.AddParameter((long)pageSize)
                + " OFFSET " + statement.AddParameter((long)Math.Max(pageIndex, 0) * pageSize);
        }

        public ArrayList GetRecordList(BaseFilter filter, OrderBy orderBy, int pageIndex, int pageSize)
        {
            SqlStatement statement = new SqlStatement();
            List<string> names = new List<string>();
            foreach (BaseColumn c in TableDefinition.ColumnList) names.Add(SqlStatement.Quote(c.InternalName));
            statement.Text = "SELECT " + string.Join(", ", names.ToArray()) + " FROM " + TableName
                + Where(statement, filter) + Page(statement, orderBy, pageIndex, pageSize);
            PrimaryKeyRecordCollection records = new PrimaryKeyRecordCollection();
            foreach (object[] row in DataAdapter.Query(statement))
            {
                BaseRecord record = NewRecord();
                for (int i = 0; i < row.Length; i++)
                {
                    BaseColumn column = (BaseColumn)TableDefinition.ColumnList[i];
                    record.Load(column, column.FromDbValue(row[i]));
                }
                record.IsCreated = true;
                records.Add(record);
            }
            return records;
        }

        public ArrayList GetRecordList(BaseFilter filter, OrderBy orderBy, int pageIndex, int pageSize, out int rowCount)
        {
            rowCount = (int)GetRecordListCount(filter, orderBy);
            return GetRecordList(filter, orderBy, pageIndex, pageSize);
        }

        public long GetRecordListCount(BaseFilter filter, OrderBy orderBy)
        {
            SqlStatement statement = new SqlStatement();
            statement.Text = "SELECT COUNT(*) FROM " + TableName + Where(statement, filter);
            return Convert.ToInt64(DataAdapter.Scalar(statement), CultureInfo.InvariantCulture);
        }

        /// <summary>The record with this key (its XML string or its values); throws when there is none.</summary>
        public BaseRecord GetRecordData(string id, bool mutable)
        {
            return GetRecordData(TableDefinition.PrimaryKey.ParseValue(id), mutable);
        }

        public BaseRecord GetRecordData(KeyValue id, bool mutable)
        {
            ArrayList records = GetRecordList(KeyFilter(id), null, MIN_PAGE_NUMBER, MIN_BATCH_SIZE);
            if (records.Count == 0)
                throw new Exception("No " + TableDefinition.Name + " record has the key " + id + ".");
            return (BaseRecord)records[0];
        }

        internal BaseFilter KeyFilter(KeyValue id)
        {
            CompoundFilter filter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
            foreach (BaseColumn c in TableDefinition.PrimaryKey.Columns)
            {
                ColumnValue value = id.GetColumnValue(c);
                filter.AddFilter(new ColumnValueFilter(c, value == null ? null : value.ToString(), BaseFilter.ComparisonOperator.EqualsTo, false));
            }
            return filter;
        }

        internal BaseRecord NewRecord()
        {
            return (BaseRecord)Activator.CreateInstance(Type.GetType(RecordClassName, true));
        }

        public IPrimaryKeyRecord CreateRecord()
        {
            return (IPrimaryKeyRecord)NewRecord();
        }

        public IPrimaryKeyRecord CreateRecord(string tempId)
        {
            return CreateRecord();
        }

        /// <summary>The records' values in a DataTable, one column per table column (or per given column).</summary>
        public DataTable CreateDataTable(BaseRecord[] records, BaseColumn[] columns)
        {
            if (columns == null) columns = TableDefinition.Columns;
            DataTable table = new DataTable(TableDefinition.Name);
            foreach (BaseColumn c in columns) table.Columns.Add(c.UniqueName, typeof(object));
            foreach (BaseRecord r in records)
            {
                DataRow row = table.NewRow();
                foreach (BaseColumn c in columns) row[c.UniqueName] = r.GetValue(c).Value ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        public void DeleteRecordList(BaseFilter filter)
        {
            SqlStatement statement = new SqlStatement();
            statement.Text = "DELETE FROM " + TableName + Where(statement, filter);
            DataAdapter.Execute(statement);
        }

        /// <summary>Deletes the record with this key; throws when there is none.</summary>
        public void DeleteOneRecord(KeyValue id)
        {
            SqlStatement statement = new SqlStatement();
            statement.Text = "DELETE FROM " + TableName + " WHERE " + KeyFilter(id).ToSql(statement);
            if (DataAdapter.Execute(statement) == 0)
                throw new Exception("No " + TableDefinition.Name + " record has the key " + id + ".");
        }

        /// <summary>The records as comma separated text: a header of the column names, then a line a record.</summary>
        public string ExportRecordData(BaseFilter filter)
        {
            StringBuilder text = new StringBuilder();
            List<string> cells = new List<string>();
            foreach (BaseColumn c in TableDefinition.ColumnList) cells.Add(Csv(c.InternalName));
            text.AppendLine(string.Join(",", cells.ToArray()));
            foreach (BaseRecord r in GetRecordList(filter, null, MIN_PAGE_NUMBER, MAX_BATCH_SIZE))
            {
                cells.Clear();
                foreach (BaseColumn c in TableDefinition.ColumnList) cells.Add(Csv(r.Format(c)));
                text.AppendLine(string.Join(",", cells.ToArray()));
            }
            return text.ToString();
        }

        private static string Csv(string value)
        {
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>The column's values (distinct when the selection asks), as text, one page of maxItems.</summary>
        public string[] GetColumnValues(SqlBuilderColumnSelection selection, BaseFilter filter, OrderBy orderBy, int pageIndex, int maxItems)
        {
            SqlStatement statement = new SqlStatement();
            string column = SqlStatement.Quote(selection.Column.InternalName);
            if (orderBy == null)
            {
                orderBy = new OrderBy(false, false);
                orderBy.Add(selection.Column, OrderByItem.OrderDir.Asc);
            }
            statement.Text = "SELECT " + (selection.Distinct ? "DISTINCT " : "") + column + " FROM " + TableName
                + Where(statement, filter) + " AND " + column + " IS NOT NULL" + Page(statement, orderBy, pageIndex, maxItems);
            List<string> values = new List<string>();
            foreach (object[] row in DataAdapter.Query(statement))
            {
                object value = selection.Column.FromDbValue(row[0]);
                values.Add(value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                                             : Convert.ToString(value, CultureInfo.CurrentCulture));
            }
            return values.ToArray();
        }

        /// <summary>The SUM or COUNT of the column over the given page of records, as text.</summary>
        public string GetColumnStatistics(SqlBuilderColumnSelection selection, BaseFilter filter, OrderBy orderBy, int pageIndex, int pageSize)
        {
            SqlStatement statement = new SqlStatement();
            string column = SqlStatement.Quote(selection.Column.InternalName);
            string operation = selection.Operation == SqlBuilderColumnOperation.OperationType.Count ? "COUNT" : "SUM";
            statement.Text = "SELECT " + operation + "(" + column + ") FROM (SELECT " + column + " FROM " + TableName
                + Where(statement, filter) + Page(statement, orderBy, pageIndex, pageSize) + ")";
            object result = DataAdapter.Scalar(statement);
            return result == null || result is DBNull ? "" : Convert.ToString(result, CultureInfo.CurrentCulture);
        }

        internal void Insert(BaseRecord record)
        {
            SqlStatement statement = new SqlStatement();
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            foreach (BaseColumn c in TableDefinition.ColumnList)
            {
                object value = record.GetValue(c).Value;
                if (value == null) continue;
                names.Add(SqlStatement.Quote(c.InternalName));
                values.Add(statement.AddParameter(c.ToDbValue(value)));
            }
            statement.Text = names.Count == 0
                ? "INSERT INTO " + TableName + " DEFAULT VALUES; SELECT last_insert_rowid();"
                : "INSERT INTO " + TableName + " (" + string.Join(", ", names.ToArray()) + ") VALUES ("
                  + string.Join(", ", values.ToArray()) + "); SELECT last_insert_rowid();";
            object id = DataAdapter.Scalar(statement);
            BaseColumn key = (BaseColumn)TableDefinition.PrimaryKey.Columns[0];
            if (record.GetValue(key).IsNull) record.Load(key, id);
        }

        internal void Update(BaseRecord record, ICollection<BaseColumn> changed, KeyValue id)
        {
            SqlStatement statement = new SqlStatement();
            List<string> sets = new List<string>();
            foreach (BaseColumn c in changed)
                sets.Add(SqlStatement.Quote(c.InternalName) + " = " + statement.AddParameter(c.ToDbValue(record.GetValue(c).Value)));
            statement.Text = "UPDATE " + TableName + " SET " + string.Join(", ", sets.ToArray()) + " WHERE " + KeyFilter(id).ToSql(statement);
            DataAdapter.Execute(statement);
        }
    }

    [Serializable]
    public class PrimaryKeyTable : BaseTable
    {
        public PrimaryKeyTable() { }
    }
}
