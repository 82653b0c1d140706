// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Collections.Generic;
using System.Xml;

namespace BaseClasses.Data
{
    /// <summary>One column of a sort order.</summary>
    public class OrderByItem
    {
        public enum OrderDir { Asc, Desc }

        public OrderByItem(BaseColumn column, OrderDir direction)
        {
            Column = column;
            Direction = direction;
        }

        public BaseColumn Column { get; private set; }
        public OrderDir Direction { get; private set; }

        public void Reverse()
        {
            Direction = Direction == OrderDir.Asc ? OrderDir.Desc : OrderDir.Asc;
        }
    }

    /// <summary>A sort order; kept in session and view state through its XML string.</summary>
    public class OrderBy
    {
        private readonly List<OrderByItem> _items = new List<OrderByItem>();

        // The flags of the callers change nothing in how the order is built.
        public OrderBy(bool flag1, bool flag2) { }

        public void Add(BaseColumn column, OrderByItem.OrderDir direction)
        {
            _items.Add(new OrderByItem(column, direction));
        }

        public OrderByItem Find(BaseColumn column)
        {
            foreach (OrderByItem item in _items)
                if (item.Column == column) return item;
            return null;
        }

        public void Reset() { _items.Clear(); }

        internal string ToSql()
        {
            List<string> parts = new List<string>();
            foreach (OrderByItem item in _items)
                parts.Add(SqlStatement.Quote(item.Column.InternalName) + (item.Direction == OrderByItem.OrderDir.Desc ? " DESC" : " ASC"));
            return string.Join(", ", parts.ToArray());
        }

        public string ToXmlString()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("OrderBy");
            doc.AppendChild(root);
            foreach (OrderByItem item in _items)
            {
                XmlElement e = doc.CreateElement("Item");
                e.SetAttribute("Table", item.Column.TableDefinition.TableClassName);
                e.SetAttribute("Column", item.Column.UniqueName);
                e.SetAttribute("Dir", item.Direction.ToString());
                root.AppendChild(e);
            }
            return doc.OuterXml;
        }

        public static OrderBy FromXmlString(string xml)
        {
            OrderBy orderBy = new OrderBy(false, false);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Item"))
            {
                BaseTable table = BaseTable.GetTable(e.GetAttribute("Table"));
                BaseColumn column = table.TableDefinition.ColumnList.GetByUniqueName(e.GetAttribute("Column"));
                orderBy.Add(column, (OrderByItem.OrderDir)Enum.Parse(typeof(OrderByItem.OrderDir), e.GetAttribute("Dir")));
            }
            return orderBy;
        }
    }

    public class SqlBuilderColumnOperation
    {
        public enum OperationType { Sum, Count }
    }

    /// <summary>The column a query returns: plain (distinct when asked) or as SUM / COUNT.</summary>
    public class SqlBuilderColumnSelection
    {
        // The first flag is false in every caller and changes nothing here.
        public SqlBuilderColumnSelection(bool flag, bool distinct) { Distinct = distinct; }

        public bool Distinct { get; private set; }
        internal BaseColumn Column { get; private set; }
        internal SqlBuilderColumnOperation.OperationType? Operation { get; private set; }

        public void AddColumn(BaseColumn column) { Column = column; }

        public void AddColumn(BaseColumn column, SqlBuilderColumnOperation.OperationType operation)
        {
            Column = column;
            Operation = operation;
        }
    }
}
