// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Globalization;

namespace BaseClasses.Data
{
    /// <summary>One field's value; a field with no value is a ColumnValue whose IsNull is true.</summary>
    [Serializable]
    public class ColumnValue
    {
        private readonly object _value;

        public ColumnValue() { }
        public ColumnValue(string value) { _value = value; }
        public ColumnValue(int value) { _value = value; }
        public ColumnValue(long value) { _value = value; }
        public ColumnValue(double value) { _value = value; }
        public ColumnValue(decimal value) { _value = value; }
        public ColumnValue(DateTime value) { _value = value; }
        internal ColumnValue(object value) { _value = value is DBNull ? null : value; }

        public object Value { get { return _value; } }

        public bool IsNull { get { return _value == null; } }

        public int ToInt32()
        {
            if (_value == null) return 0;
            if (_value is string) return (int)double.Parse((string)_value, CultureInfo.CurrentCulture);
            return Convert.ToInt32(_value, CultureInfo.InvariantCulture);
        }

        public double ToDouble()
        {
            if (_value == null) return 0;
            if (_value is string) return double.Parse((string)_value, CultureInfo.CurrentCulture);
            return Convert.ToDouble(_value, CultureInfo.InvariantCulture);
        }

        public DateTime ToDateTime()
        {
            if (_value == null) return new DateTime(1899, 12, 31);
            if (_value is string) return DateParser.ParseDate((string)_value, "G");
            return Convert.ToDateTime(_value, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            if (_value == null) return "";
            if (_value is DateTime) return ((DateTime)_value).ToString("G", CultureInfo.CurrentCulture);
            return Convert.ToString(_value, CultureInfo.CurrentCulture);
        }
    }
}
