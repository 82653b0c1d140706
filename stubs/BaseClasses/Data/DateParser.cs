// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System;
using System.Globalization;

namespace BaseClasses.Data
{
    public class DateParser
    {
        /// <summary>Reads a date as the user or the database wrote it; throws FormatException on other text.</summary>
        public static DateTime ParseDate(string text, string format)
        {
            DateTime result;
            if (DateTime.TryParseExact(text.Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
                throw new FormatException("'" + text + "' is not a valid date.");
            return result;
        }
    }
}
