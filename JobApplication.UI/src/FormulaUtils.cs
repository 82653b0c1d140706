/*
 * Computes spreadsheet-style totals over one column of a table control. Texts collects the text of
 * the control with the given ID in each row from GetBaseRecordControls, Numbers keeps the texts
 * that parse as decimals, and each public total works on one of these two lists. An empty list
 * gives 0 from every total rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using BaseClasses.Utils;

namespace JobApplication.UI
{
    // *********************************************************************
    //  FormulaUtils
    //
    //  The totals of a table control: each works on the texts of the
    //  control with the given ID in the rows shown on the page.
    //
    // **********************************************************************

    public class FormulaUtils
    {
        // The texts of the named control in each row of the table.
        private static List<string> Texts(BaseApplicationTableControl table, string controlName)
        {
            List<string> texts = new List<string>();
            BaseApplicationRecordControl[] rows = table.GetBaseRecordControls();
            // A table control without rows yields an empty list.
            if (rows == null) return texts;
            foreach (BaseApplicationRecordControl row in rows)
            {
                // Rows whose control is missing or has no Text (is not an ITextControl) are
                // skipped, so rows and texts need not line up one to one.
                ITextControl control = MiscUtils.FindControlRecursively(row, controlName) as ITextControl;
                // The &nbsp; entity is removed and the text trimmed, so a cell holding only &nbsp;
                // counts as empty.
                if (control != null && control.Text != null)
                    texts.Add(control.Text.Replace("&nbsp;", "").Trim());
            }
            return texts;
        }

        // The texts that read as numbers; the others are left out.
        private static List<decimal> Numbers(BaseApplicationTableControl table, string controlName)
        {
            List<decimal> numbers = new List<decimal>();
            foreach (string text in Texts(table, controlName))
            {
                decimal number;
                // NumberStyles.Any in the current culture accepts signs, thousands separators,
                // currency symbols and parentheses, so "(1,200.50)" reads as -1200.50 under en-US;
                // blank or non-numeric texts are dropped.
                if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number)) numbers.Add(number);
            }
            return numbers;
        }

        public static decimal Sum(BaseApplicationTableControl table, string controlName)
        {
            // An empty list sums to 0.
            return Numbers(table, controlName).Sum();
        }

        // The rows of a table control are one page, so the page's total is their sum.
        public static decimal Total(BaseApplicationTableControl table, string controlName)
        {
            return Sum(table, controlName);
        }

        public static decimal Max(BaseApplicationTableControl table, string controlName)
        {
            List<decimal> numbers = Numbers(table, controlName);
            // Guarded because LINQ's Max throws on an empty sequence; Min below is guarded for the
            // same reason.
            return numbers.Count == 0 ? 0 : numbers.Max();
        }

        public static decimal Min(BaseApplicationTableControl table, string controlName)
        {
            List<decimal> numbers = Numbers(table, controlName);
            return numbers.Count == 0 ? 0 : numbers.Min();
        }

        public static int Count(BaseApplicationTableControl table, string controlName)
        {
            // Counts only numeric texts, whereas CountA counts every non-empty text: for "5",
            // "n/a", "" and "7", Count is 2 and CountA is 3.
            return Numbers(table, controlName).Count;
        }

        public static int CountA(BaseApplicationTableControl table, string controlName)
        {
            return Texts(table, controlName).Count(t => t.Length > 0);
        }

        public static decimal Mean(BaseApplicationTableControl table, string controlName)
        {
            List<decimal> numbers = Numbers(table, controlName);
            // Guarded because Average throws on an empty sequence; 1, 2 and 6 give 3.
            return numbers.Count == 0 ? 0 : numbers.Average();
        }

        public static decimal Average(BaseApplicationTableControl table, string controlName)
        {
            return Mean(table, controlName);
        }

        public static decimal Mode(BaseApplicationTableControl table, string controlName)
        {
            List<decimal> numbers = Numbers(table, controlName);
            // Ties go to the value seen first: GroupBy keeps first-appearance order and
            // OrderByDescending is stable, so 2, 3, 3, 2 gives 2.
            return numbers.Count == 0 ? 0 : numbers.GroupBy(n => n).OrderByDescending(g => g.Count()).First().Key;
        }

        public static decimal Median(BaseApplicationTableControl table, string controlName)
        {
            List<decimal> numbers = Numbers(table, controlName).OrderBy(n => n).ToList();
            if (numbers.Count == 0) return 0;
            int middle = numbers.Count / 2;
            // For an even count the two middle values are averaged: 1, 3, 5, 7 gives (3 + 5) / 2 =
            // 4, while 1, 3, 5 gives 3.
            return numbers.Count % 2 == 1 ? numbers[middle] : (numbers[middle - 1] + numbers[middle]) / 2;
        }

        public static decimal Range(BaseApplicationTableControl table, string controlName)
        {
            // Reads the rows twice, once for Max and once for Min; with no numbers both are 0, so
            // the range is 0.
            return Max(table, controlName) - Min(table, controlName);
        }
    }
}
