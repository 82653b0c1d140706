// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Collections;
using System.Globalization;

namespace BaseClasses.Data
{
    /// <summary>A column of a table definition: its names, default, display format and foreign key.</summary>
    public abstract class BaseColumn
    {
        public enum ColumnTypes { String, Number, Date, Boolean, Currency, Double, FileImage, FileLink }

        public string Name { get; set; }
        public string InternalName { get; set; }
        public string UniqueName { get; set; }
        public string CodeName { get; set; }
        public string DefaultValue { get; set; }
        public bool IsValuesReadOnly { get; set; }
        public virtual ColumnTypes ColumnType { get { return ColumnTypes.String; } }

        /// <summary>The definition that holds this column.</summary>
        public TableDefinition TableDefinition { get; internal set; }

        /// <summary>Foreign key: its name, the parent table's class name and the parent column shown for it.</summary>
        public string ForeignKeyName { get; internal set; }
        public string ForeignKeyTableClassName { get; internal set; }
        public string ForeignKeyDisplayColumn { get; internal set; }

        public virtual bool IsColumnValueTypeBoolean() { return false; }

        /// <summary>The typed value of a text; empty text is no value. Throws FormatException on text that does not fit.</summary>
        public virtual object ParseText(string text)
        {
            return string.IsNullOrEmpty(text) ? null : text;
        }

        /// <summary>The display text of a typed value.</summary>
        public virtual string FormatValue(object value)
        {
            return value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>The value as it is stored in the database.</summary>
        public virtual object ToDbValue(object value) { return value; }

        /// <summary>The typed value of what the database returned.</summary>
        public virtual object FromDbValue(object value) { return value is DBNull ? null : value; }

        /// <summary>Formats a raw value (a default, or a value read as text) for display; a foreign key shows its parent's display column.</summary>
        public string Format(string rawValue)
        {
            try { return BaseRecord.FormatField(this, ParseText(rawValue)); }
            catch (FormatException) { return rawValue; }
        }
    }

    public class StringColumn : BaseColumn { }

    public class ClobColumn : StringColumn { }

    public class EmailColumn : StringColumn { }

    public class UsaStateColumn : StringColumn { }

    public class UsaZipCodeColumn : StringColumn { }

    public class NumberColumn : BaseColumn
    {
        public override ColumnTypes ColumnType { get { return ColumnTypes.Number; } }

        public override object ParseText(string text)
        {
            if (text == null || text.Trim().Length == 0) return null;
            double d;
            if (!double.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out d))
                throw new FormatException("'" + text + "' is not a valid number for " + Name + ".");
            if (d == Math.Floor(d) && Math.Abs(d) < long.MaxValue) return (long)d;
            return d;
        }

        public override string FormatValue(object value)
        {
            if (value == null) return "";
            return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("G", CultureInfo.CurrentCulture);
        }
    }

    public class DateColumn : BaseColumn
    {
        public override ColumnTypes ColumnType { get { return ColumnTypes.Date; } }

        public override object ParseText(string text)
        {
            if (text == null || text.Trim().Length == 0) return null;
            try { return DateParser.ParseDate(text, "G"); }
            catch (FormatException) { throw new FormatException("'" + text + "' is not a valid date for " + Name + "."); }
        }

        public override string FormatValue(object value)
        {
            if (value == null) return "";
            DateTime d = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "d" : "g", CultureInfo.CurrentCulture);
        }

        public override object ToDbValue(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return value;
        }

        public override object FromDbValue(object value)
        {
            if (value is string) return DateParser.ParseDate((string)value, "G");
            return base.FromDbValue(value);
        }
    }

    /// <summary>The columns of a table, in definition order.</summary>
    public class ColumnList : ArrayList
    {
        public BaseColumn GetByUniqueName(string name)
        {
            foreach (BaseColumn c in this)
                if (string.Equals(c.UniqueName, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(c.CodeName, name, StringComparison.OrdinalIgnoreCase))
                    return c;
            return null;
        }
    }
}
