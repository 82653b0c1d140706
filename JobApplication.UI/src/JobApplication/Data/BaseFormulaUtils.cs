using System;
using System.Globalization;

namespace JobApplication.Data
{
    /// <summary>
    /// Formats the result of a formula for display.
    /// </summary>
    public class BaseFormulaUtils
    {
        // A value that can take a .NET format string (a number or a date) is formatted with it;
        // any other value is shown as its text.
        public static string Format(object value, string format)
        {
            if (value == null) return "";
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(format)) return formattable.ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
