/*
 * Evaluates a formula string in one pass: Tokenize splits it into tokens, then a recursive-descent
 * parser walks them and computes values as it goes, without building a tree. Precedence rises from
 * Or through And, Comparison, Sum, Product and Unary down to Primary, whose value Members can
 * extend with ".name" lookups. The parsing methods share _tokens, _position and _skipping, so
 * DataSource and CallingControl should be set before Evaluate, and one instance reads one formula
 * at a time. Values stay untyped objects and are converted where they are used, by IsTrue, Text,
 * Number and Compare.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Web;
using System.Web.UI;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace JobApplication.UI
{
    // *********************************************************************
    //  FormulaEvaluator
    //
    //  Evaluates the formulas of the controls: literals, + - * /, the
    //  comparisons, AND / OR, IF (only the branch it takes is evaluated),
    //  the functions Today, ParseDate, ROUND, Concatenate, SESSION and
    //  GETCOLUMNVALUES, the DataSource's fields by name, control paths such
    //  as JobOpeningsTableControlRow.OpenDate.Text, and members of a value
    //  (TotalDays, LENGTH, a table control's SUM).
    //
    // **********************************************************************

    public class FormulaEvaluator
    {
        /// <summary>
        /// The tokens of the formula being read; replaced on each Evaluate call.
        /// </summary>
        private List<string> _tokens;
        /// <summary>
        /// Index of the next unread token; Peek reads it and Accept advances it.
        /// </summary>
        private int _position;
        // Above zero while the branch of an IF that is not taken is read: it is parsed, not evaluated.
        private int _skipping;

        /// <summary>
        /// Record whose public properties formula names are matched against first; when null, names
        /// go straight to control lookup.
        /// </summary>
        public BaseRecord DataSource { get; set; }

        /// <summary>
        /// Control from which control names are searched: its own ID, then
        /// MiscUtils.GetParentControlObject, then its whole Page.
        /// </summary>
        public Control CallingControl { get; set; }

        /// <summary>
        /// The formula must be consumed entirely: for "1 2", Or stops after 1 with _position at 1
        /// of 2 tokens, so a FormatException names '2'. _skipping is not reset here; Branch keeps
        /// it balanced.
        /// </summary>
        public object Evaluate(string formula)
        {
            _tokens = Tokenize(formula);
            _position = 0;
            object result = Or();
            if (_position < _tokens.Count)
                throw new FormatException("Unexpected '" + _tokens[_position] + "' in formula " + formula);
            return result;
        }

        #region Parsing

        /// <summary>
        /// Token kinds: a quoted string kept with its quotes, a run of digits and dots, a name of
        /// letters, digits and underscores, a two-character operator starting with &lt; or &gt;, or
        /// any other single character. "." is its own token, so "Row.OpenDate.Text" becomes Row .
        /// OpenDate . Text, while "1.5" stays one number because it starts with a digit.
        /// </summary>
        private static List<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int start = i;
                if (c == '"')
                {
                    // Scans to the closing quote; the i++ after the loop steps past that quote so
                    // it ends the token.
                    for (i++; i < text.Length && text[i] != '"'; i++) { }
                    i++;
                }
                else if (char.IsDigit(c))
                {
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                }
                else if ((c == '<' || c == '>') && i + 1 < text.Length && (text[i + 1] == '=' || text[i + 1] == '>'))
                {
                    i += 2;
                }
                else
                {
                    i++;
                }
                // An unterminated string leaves i one past the end, so Math.Min keeps Substring in
                // range.
                tokens.Add(text.Substring(start, Math.Min(i, text.Length) - start));
            }
            return tokens;
        }

        /// <summary>
        /// Null once every token is read; Primary turns that into "Formula ends too early".
        /// </summary>
        private string Peek { get { return _position < _tokens.Count ? _tokens[_position] : null; } }

        /// <summary>
        /// Matching ignores case, so "or", "And" and "if" work as keywords.
        /// </summary>
        private bool Accept(string token)
        {
            if (Peek == null || !string.Equals(Peek, token, StringComparison.OrdinalIgnoreCase)) return false;
            _position++;
            return true;
        }

        private void Expect(string token)
        {
            if (!Accept(token)) throw new FormatException("'" + token + "' expected in formula.");
        }

        /// <summary>
        /// Lowest precedence. Both operands are evaluated before IsTrue combines them, so the right
        /// side runs even when the left is already true; only IF skips evaluation.
        /// </summary>
        private object Or()
        {
            object left = And();
            while (Accept("OR"))
            {
                object right = And();
                left = _skipping > 0 ? null : (object)(IsTrue(left) || IsTrue(right));
            }
            return left;
        }

        /// <summary>
        /// Binds tighter than OR, so "a OR b AND c" is a OR (b AND c). Like Or, it does not
        /// short-circuit.
        /// </summary>
        private object And()
        {
            object left = Comparison();
            while (Accept("AND"))
            {
                object right = Comparison();
                left = _skipping > 0 ? null : (object)(IsTrue(left) && IsTrue(right));
            }
            return left;
        }

        /// <summary>
        /// At most one comparison per level: in "1 &lt; 2 &lt; 3" the second "&lt;" is left unread
        /// and Evaluate rejects it unless parentheses group it. The result is a bool.
        /// </summary>
        private object Comparison()
        {
            object left = Sum();
            foreach (string op in new string[] { "<=", ">=", "<>", "=", "<", ">" })
            {
                if (!Accept(op)) continue;
                object right = Sum();
                // Inside a skipped branch the operands are null, so nothing is compared.
                if (_skipping > 0) return null;
                // A missing date is neither before nor after another date.
                if ((left is DateTime && right == null) || (left == null && right is DateTime)) return op == "<>";
                // Compare orders two dates or two numbers by value and anything else as
                // current-culture text.
                int order = Compare(left, right);
                switch (op)
                {
                    case "=": return order == 0;
                    case "<>": return order != 0;
                    case "<": return order < 0;
                    case ">": return order > 0;
                    case "<=": return order <= 0;
                    default: return order >= 0;
                }
            }
            return left;
        }

        /// <summary>
        /// "+" concatenates when either side is text or null and adds otherwise: 2 + 3 gives 5, "A"
        /// + 2 gives "A2", and 1 plus a null field gives the text "1". Left-associative, so 1 + 2 +
        /// "x" is "3x".
        /// </summary>
        private object Sum()
        {
            object left = Product();
            while (true)
            {
                if (Accept("+"))
                {
                    object right = Product();
                    if (_skipping > 0) left = null;
                    else if (left is string || right is string || left == null || right == null)
                        left = Text(left) + Text(right);
                    else
                        left = Number(left) + Number(right);
                }
                else if (Accept("-"))
                {
                    // Two dates subtract to a TimeSpan, as in (Today() - OpenDate).TotalDays; any
                    // other pair goes through Number, where null counts as 0.
                    object right = Product();
                    if (_skipping > 0) left = null;
                    else if (left is DateTime && right is DateTime) left = (DateTime)left - (DateTime)right;
                    else left = Number(left) - Number(right);
                }
                else return left;
            }
        }

        /// <summary>
        /// Left-associative: 12 / 2 * 3 is (12 / 2) * 3 = 18. Values become decimals, so division
        /// by zero raises DivideByZeroException unless the branch is skipped.
        /// </summary>
        private object Product()
        {
            object left = Unary();
            while (true)
            {
                if (Accept("*")) left = Arithmetic('*', left, Unary());
                else if (Accept("/")) left = Arithmetic('/', left, Unary());
                else return left;
            }
        }

        private object Unary()
        {
            // Negation is computed as 0 - value, and member access binds first: -x.Length negates
            // the length.
            if (Accept("-")) return Arithmetic('-', 0m, Unary());
            return Members(Primary());
        }

        /// <summary>
        /// Checked in order: a parenthesized expression, a string literal, a number, IF, a name
        /// followed by "(" as a function call, and otherwise a plain name.
        /// </summary>
        private object Primary()
        {
            string token = Peek;
            if (token == null) throw new FormatException("Formula ends too early.");
            _position++;
            if (token == "(")
            {
                object value = Or();
                Expect(")");
                return value;
            }
            // Strips the surrounding quotes; there is no escape for a quote inside a string.
            if (token.StartsWith("\"")) return token.Substring(1, token.Length - 2);
            // Numbers parse with the invariant culture, so formulas use "." as the decimal point
            // whatever the page's culture.
            if (char.IsDigit(token[0])) return decimal.Parse(token, CultureInfo.InvariantCulture);
            // IF is matched before generic functions because its branches must be parsed under
            // _skipping, which Function cannot do once Arguments has evaluated every argument.
            if (string.Equals(token, "IF", StringComparison.OrdinalIgnoreCase) && Accept("(")) return If();
            if (Accept("(")) return Function(token, Arguments());
            // Skipped names are not looked up, so a name that Name would reject does no harm in
            // the branch IF does not take.
            return _skipping > 0 ? null : Name(token);
        }

        // IF(condition, then, else): only the branch that the condition takes is evaluated.
        private object If()
        {
            // The condition is evaluated even when this IF sits in a skipped branch; then it is
            // null, taken is false, and both branches stay skipped because _skipping is already
            // above zero. Example: IF(x > 0, 10 / x, 0) with x = 0 reads "10 / x" while skipping,
            // so no division happens and the result is 0.
            bool taken = IsTrue(Or());
            Expect(",");
            object then = Branch(taken);
            Expect(",");
            object otherwise = Branch(!taken);
            Expect(")");
            return taken ? then : otherwise;
        }

        private object Branch(bool taken)
        {
            // A counter rather than a flag, so nested IFs restore the outer state; the finally
            // keeps it balanced when parsing throws, since Evaluate does not reset it.
            if (!taken) _skipping++;
            try { return Or(); }
            finally { if (!taken) _skipping--; }
        }

        private object Arithmetic(char op, object left, object right)
        {
            // Parsed but not computed in a skipped branch. The '-' case comes only from Unary.
            if (_skipping > 0) return null;
            if (op == '*') return Number(left) * Number(right);
            if (op == '/') return Number(left) / Number(right);
            return Number(left) - Number(right);
        }

        /// <summary>
        /// "()" gives an empty list; otherwise full expressions separated by commas, each
        /// evaluated, or null while skipping.
        /// </summary>
        private List<object> Arguments()
        {
            List<object> arguments = new List<object>();
            if (Accept(")")) return arguments;
            do { arguments.Add(Or()); } while (Accept(","));
            Expect(")");
            return arguments;
        }

        // Member access after a value: a child control of a control, or a property or method of the value.
        private object Members(object value)
        {
            // Chains left to right, so a.b.c reads b on a, then c on that result.
            while (Accept("."))
            {
                string name = Peek;
                _position++;
                // A name followed by "(" is a method call resolved by Invoke on the current value.
                if (Accept("("))
                {
                    List<object> arguments = Arguments();
                    value = _skipping > 0 ? null : Invoke(value, name, arguments);
                    continue;
                }
                // While skipping, the member name is consumed but not resolved.
                if (_skipping > 0) continue;
                Control control = value as Control;
                // On a control, a child control with that ID wins over a property: in
                // JobOpeningsTableControlRow.OpenDate.Text, ".OpenDate" finds the child control
                // and ".Text" reads its Text property unless a child is itself named Text.
                Control child = control == null ? null : MiscUtils.FindControlRecursively(control, name);
                value = child != null ? child : (object)Property(value, name);
            }
            return value;
        }

        #endregion

        #region Names and functions

        // A name is DateTime, a field of the DataSource, or the ID of a control around the calling control.
        private object Name(string name)
        {
            // Maps to the type itself, so Property reads static members such as DateTime.Now.
            if (name == "DateTime") return typeof(DateTime);
            if (DataSource != null)
            {
                // Field names match ignoring case, and a DataSource field wins over a control with
                // the same ID.
                PropertyInfo field = DataSource.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (field != null)
                {
                    // A companion "Specified" property set to false makes the field read as null,
                    // which Comparison and "+" treat as missing. This lookup does not ignore case.
                    PropertyInfo specified = DataSource.GetType().GetProperty(field.Name + "Specified");
                    if (specified != null && !(bool)specified.GetValue(DataSource, null)) return null;
                    return field.GetValue(DataSource, null);
                }
            }
            if (CallingControl != null)
            {
                if (CallingControl.ID == name) return CallingControl;
                object control = MiscUtils.GetParentControlObject(CallingControl, name);
                // Falls back to a search of the whole page when the control is not found around
                // CallingControl.
                if (control == null) control = MiscUtils.FindControlRecursively(CallingControl.Page, name);
                if (control != null) return control;
            }
            // Reached when no field or control matches, or when DataSource and CallingControl are
            // both null.
            throw new FormatException("Unknown name " + name + " in formula.");
        }

        private object Function(string name, List<object> args)
        {
            // In a skipped branch even an unknown function name returns null instead of throwing.
            if (_skipping > 0) return null;
            switch (name.ToUpperInvariant())
            {
                case "TODAY":
                    // Today's date at midnight.
                    return DateTime.Today;
                case "PARSEDATE":
                    // A date passes through unchanged; a null or blank argument gives
                    // DateTime.MinValue rather than going to DateParser.
                    if (args[0] is DateTime) return args[0];
                    if (args[0] == null || Text(args[0]).Trim().Length == 0) return DateTime.MinValue;
                    return DateParser.ParseDate(Text(args[0]), "G");
                case "ROUND":
                    // The optional second argument gives the decimal places, default 0; midpoints
                    // round away from zero, so ROUND(2.5) is 3, ROUND(-2.5) is -3 and ROUND(1.235,
                    // 2) is 1.24.
                    return Math.Round(Number(args[0]), args.Count > 1 ? (int)Number(args[1]) : 0, MidpointRounding.AwayFromZero);
                case "CONCATENATE":
                    string text = "";
                    // Null arguments add nothing, since Text maps them to "".
                    foreach (object arg in args) text += Text(arg);
                    return text;
                case "SESSION":
                    // Reads the current request's session, so it needs an HttpContext; a missing
                    // key gives null.
                    object value = HttpContext.Current.Session[Text(args[0])];
                    return value == null ? null : value.ToString();
                case "GETCOLUMNVALUES":
                    // Arguments are the table name, the column's unique name and optional filter
                    // text for SqlFilter; only that one column is selected, with MIN_PAGE_NUMBER
                    // and MAX_BATCH_SIZE as page and size.
                    BaseTable table = BaseApplicationPage.GetTable(Text(args[0]));
                    SqlBuilderColumnSelection column = new SqlBuilderColumnSelection(false, false);
                    column.AddColumn(table.TableDefinition.ColumnList.GetByUniqueName(Text(args[1])));
                    BaseFilter filter = args.Count > 2 ? new SqlFilter(Text(args[2])) : null;
                    return table.GetColumnValues(column, filter, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
            }
            throw new FormatException("Unknown function " + name + " in formula.");
        }

        private static object Property(object value, string name)
        {
            // A null value yields null, so members of a missing field read as null instead of
            // throwing.
            if (value == null) return null;
            // When the value is a Type (from "DateTime"), static members are searched; otherwise
            // instance members of its runtime type, properties before fields, ignoring case.
            Type type = value as Type ?? value.GetType();
            BindingFlags flags = BindingFlags.Public | BindingFlags.IgnoreCase | (value is Type ? BindingFlags.Static : BindingFlags.Instance);
            object target = value is Type ? null : value;
            PropertyInfo property = type.GetProperty(name, flags);
            if (property != null) return property.GetValue(target, null);
            FieldInfo field = type.GetField(name, flags);
            if (field != null) return field.GetValue(target);
            throw new FormatException("Unknown member " + name + " in formula.");
        }

        private static object Invoke(object value, string name, List<object> args)
        {
            // Takes the first public method whose name matches ignoring case and whose parameter
            // count equals the argument count; parameter types are not compared, so among
            // overloads of equal count whichever GetMethods lists first is used.
            foreach (MethodInfo method in value.GetType().GetMethods())
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (!string.Equals(method.Name, name, StringComparison.OrdinalIgnoreCase) || parameters.Length != args.Count) continue;
                object[] converted = new object[args.Count];
                for (int i = 0; i < args.Count; i++)
                    converted[i] = Convert.ChangeType(args[i], parameters[i].ParameterType, CultureInfo.CurrentCulture);
                return method.Invoke(value, converted);
            }
            throw new FormatException("Unknown member " + name + " in formula.");
        }

        #endregion

        #region Values

        private static bool IsTrue(object value)
        {
            if (value is bool) return (bool)value;
            if (value == null) return false;
            string text = Text(value);
            // Null, false, empty text, "false" in any case and "0" are false; any other value,
            // including 0.5 or "No", is true.
            return text.Length > 0 && !string.Equals(text, "false", StringComparison.OrdinalIgnoreCase) && text != "0";
        }

        private static string Text(object value)
        {
            // Uses the current culture, so 1.5 shows as "1,5" under a culture with a decimal
            // comma.
            return value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static decimal Number(object value)
        {
            if (value == null) return 0;
            // A TimeSpan counts as days: 36 hours gives 1.5.
            if (value is TimeSpan) return (decimal)((TimeSpan)value).TotalDays;
            // Text is parsed in the current culture and must be numeric or decimal.Parse throws
            // FormatException; other values go through Convert.ToDecimal.
            if (value is string) return decimal.Parse((string)value, NumberStyles.Number, CultureInfo.CurrentCulture);
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        private static int Compare(object left, object right)
        {
            // Only two dates or two numeric values compare by value; any other pair, including a
            // numeric string against a number, compares as current-culture text, where "10" sorts
            // before "9".
            if (left is DateTime && right is DateTime) return ((DateTime)left).CompareTo((DateTime)right);
            if (IsNumber(left) && IsNumber(right)) return Number(left).CompareTo(Number(right));
            return string.Compare(Text(left), Text(right), StringComparison.CurrentCulture);
        }

        private static bool IsNumber(object value)
        {
            return value is decimal || value is int || value is long || value is double;
        }

        #endregion
    }
}
