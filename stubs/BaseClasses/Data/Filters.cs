// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Collections.Generic;

namespace BaseClasses.Data
{
    /// <summary>A condition of a query, written into SQL with its values as parameters.</summary>
    [Serializable]
    public abstract class BaseFilter
    {
        public enum ComparisonOperator { EqualsTo, Contains, Starts_With, Greater_Than_Or_Equal, Less_Than_Or_Equal }

        internal abstract string ToSql(SqlStatement statement);
    }

    /// <summary>A condition given as SQL text, used as given.</summary>
    [Serializable]
    public class SqlFilter : BaseFilter
    {
        private readonly string _sql;

        public SqlFilter(string sql) { _sql = sql; }

        internal override string ToSql(SqlStatement statement) { return "(" + _sql + ")"; }
    }

    /// <summary>A column compared with a value.</summary>
    [Serializable]
    public class ColumnValueFilter : BaseFilter
    {
        private readonly BaseColumn _column;
        private readonly string _value;
        private readonly ComparisonOperator _operator;
        private readonly bool _ignoreCase;

        public ColumnValueFilter(BaseColumn column, string value, ComparisonOperator op, bool ignoreCase)
        {
            _column = column;
            _value = value;
            _operator = op;
            _ignoreCase = ignoreCase;
        }

        internal override string ToSql(SqlStatement statement)
        {
            string column = SqlStatement.Quote(_column.InternalName);
            switch (_operator)
            {
                case ComparisonOperator.Contains:
                    return column + " LIKE " + statement.AddParameter("%" + EscapeLike(_value) + "%") + " ESCAPE '\\'";
                case ComparisonOperator.Starts_With:
                    return column + " LIKE " + statement.AddParameter(EscapeLike(_value) + "%") + " ESCAPE '\\'";
            }
            object value = DbValue();
            if (value == null) return _operator == ComparisonOperator.EqualsTo ? column + " IS NULL" : "0";
            string parameter = statement.AddParameter(value);
            string collate = _ignoreCase ? " COLLATE NOCASE" : "";
            switch (_operator)
            {
                case ComparisonOperator.Greater_Than_Or_Equal: return column + " >= " + parameter + collate;
                case ComparisonOperator.Less_Than_Or_Equal: return column + " <= " + parameter + collate;
                default: return column + " = " + parameter + collate;
            }
        }

        private object DbValue()
        {
            try { return _column.ToDbValue(_column.ParseText(_value)); }
            catch (FormatException) { return _value; }
        }

        private static string EscapeLike(string text)
        {
            return (text ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }
    }

    /// <summary>Conditions joined by AND or OR.</summary>
    [Serializable]
    public class CompoundFilter : BaseFilter
    {
        public enum CompoundingOperators { And, Or }

        private readonly CompoundingOperators _operator;
        private readonly List<BaseFilter> _filters = new List<BaseFilter>();

        public CompoundFilter(CompoundingOperators op, BaseFilter filter)
        {
            _operator = op;
            if (filter != null) _filters.Add(filter);
        }

        public void AddFilter(BaseFilter filter)
        {
            if (filter != null) _filters.Add(filter);
        }

        internal override string ToSql(SqlStatement statement)
        {
            if (_filters.Count == 0) return "1";
            List<string> parts = new List<string>();
            foreach (BaseFilter f in _filters) parts.Add(f.ToSql(statement));
            return "(" + string.Join(_operator == CompoundingOperators.And ? " AND " : " OR ", parts.ToArray()) + ")";
        }
    }

    /// <summary>A query's conditions, added one by one: each iAND or iOR joins the conditions so far with the new one.</summary>
    [Serializable]
    public class WhereClause
    {
        private BaseFilter _filter;
        private int _count;

        public WhereClause() { RunQuery = true; }

        /// <summary>False when the query must not run at all (for instance, no parent record is chosen).</summary>
        public bool RunQuery { get; set; }

        public BaseFilter GetFilter() { return _filter; }

        public int Count() { return _count; }

        public void iAND(BaseColumn column, BaseFilter.ComparisonOperator op, string value)
        {
            iAND(column, op, value, false, false);
        }

        // The last flag is false in every caller and changes nothing here.
        public void iAND(BaseColumn column, BaseFilter.ComparisonOperator op, string value, bool ignoreCase, bool flag)
        {
            AddFilter(new ColumnValueFilter(column, value, op, ignoreCase), CompoundFilter.CompoundingOperators.And);
        }

        public void iOR(BaseColumn column, BaseFilter.ComparisonOperator op, string value, bool ignoreCase, bool flag)
        {
            AddFilter(new ColumnValueFilter(column, value, op, ignoreCase), CompoundFilter.CompoundingOperators.Or);
        }

        public void iAND(WhereClause other)
        {
            if (other == null) return;
            if (!other.RunQuery) RunQuery = false;
            AddFilter(other.GetFilter(), CompoundFilter.CompoundingOperators.And);
        }

        public void AddFilter(BaseFilter filter, CompoundFilter.CompoundingOperators op)
        {
            if (filter == null) return;
            _count++;
            if (_filter == null)
            {
                _filter = filter;
                return;
            }
            CompoundFilter joined = new CompoundFilter(op, _filter);
            joined.AddFilter(filter);
            _filter = joined;
        }

    }
}
