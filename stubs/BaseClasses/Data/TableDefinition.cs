// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Collections;
using System.Xml;

namespace BaseClasses.Data
{
    /// <summary>A table's layout: its name, columns, key and type.</summary>
    public class TableDefinition
    {
        public enum TableTypes { PrimaryKeyTable, View }

        private readonly ColumnList _columnList = new ColumnList();

        public string TableClassName { get; set; }
        public string Name { get; set; }
        /// <summary>The table's name in the database.</summary>
        public string DbName { get; set; }
        public TableTypes TableType { get; set; }
        public object AdapterMetaData { get; set; }
        public BaseKey PrimaryKey { get; set; }

        public ColumnList ColumnList { get { return _columnList; } }

        public BaseColumn[] Columns
        {
            get { return (BaseColumn[])_columnList.ToArray(typeof(BaseColumn)); }
        }
    }

    /// <summary>A table's key columns.</summary>
    public class BaseKey
    {
        private readonly ColumnList _columns = new ColumnList();

        public ColumnList Columns { get { return _columns; } }

        public bool IsCompositeKey { get { return _columns.Count > 1; } }

        /// <summary>Reads a key written as its values separated by ':' (or as its XML string).</summary>
        public KeyValue ParseValue(string text)
        {
            if (KeyValue.IsXmlKey(text)) return KeyValue.XmlToKey(text);
            string[] values = _columns.Count > 1 ? text.Split(':') : new string[] { text };
            KeyValue key = new KeyValue();
            for (int i = 0; i < _columns.Count && i < values.Length; i++)
                key.AddElement(((BaseColumn)_columns[i]).InternalName, values[i]);
            return key;
        }
    }

    /// <summary>
    /// Reads a table definition written as
    /// &lt;Table Name="" DbName="" ConnectionName=""&gt;&lt;Column Class="StringColumn" InternalName="" UniqueName=""
    /// Name="" Default="" ReadOnly="true" PrimaryKey="true" ForeignKey="" ForeignTable="" DisplayColumn=""/&gt;...&lt;/Table&gt;.
    /// </summary>
    public class XmlTableDefinition
    {
        private readonly XmlElement _table;

        public XmlTableDefinition(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            _table = doc.DocumentElement;
        }

        public string GetConnectionName()
        {
            return _table.GetAttribute("ConnectionName");
        }

        public void InitializeTableDefinition(TableDefinition definition)
        {
            definition.Name = _table.GetAttribute("Name");
            definition.DbName = _table.HasAttribute("DbName") ? _table.GetAttribute("DbName") : definition.Name;
            definition.TableType = TableDefinition.TableTypes.PrimaryKeyTable;
            definition.PrimaryKey = new BaseKey();
            foreach (XmlElement e in _table.SelectNodes("Column"))
            {
                Type type = typeof(BaseColumn).Assembly.GetType("BaseClasses.Data." + e.GetAttribute("Class"), true);
                BaseColumn column = (BaseColumn)Activator.CreateInstance(type);
                column.InternalName = e.GetAttribute("InternalName");
                column.UniqueName = e.HasAttribute("UniqueName") ? e.GetAttribute("UniqueName") : column.InternalName;
                column.CodeName = column.UniqueName;
                column.Name = e.HasAttribute("Name") ? e.GetAttribute("Name") : column.InternalName;
                column.DefaultValue = e.GetAttribute("Default");
                column.IsValuesReadOnly = e.GetAttribute("ReadOnly") == "true";
                if (e.HasAttribute("ForeignTable"))
                {
                    column.ForeignKeyName = e.GetAttribute("ForeignKey");
                    column.ForeignKeyTableClassName = e.GetAttribute("ForeignTable");
                    column.ForeignKeyDisplayColumn = e.GetAttribute("DisplayColumn");
                }
                column.TableDefinition = definition;
                definition.ColumnList.Add(column);
                if (e.GetAttribute("PrimaryKey") == "true") definition.PrimaryKey.Columns.Add(column);
            }
        }
    }
}
