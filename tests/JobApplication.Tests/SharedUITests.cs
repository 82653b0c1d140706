/*
 * Tests the building blocks without the site: formulas run by FormulaEvaluator against a record or
 * controls, CSV and Excel exports of a table, and the {PK} expression in URLs. Only the export
 * test sets up a database.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using JobApplication.Business;
using JobApplication.UI;
using Xunit;

namespace JobApplication.Tests
{
    /// <summary>The rules that the pages rest on: their formulas, exports and URL expressions.</summary>
    public class SharedUITests
    {
        /// <summary>
        /// Runs a formula with the record as its data source and the control as the root for the
        /// control names in the formula.
        /// </summary>
        private static object Evaluate(string formula, BaseRecord record, Control caller)
        {
            FormulaEvaluator evaluator = new FormulaEvaluator();
            evaluator.DataSource = record;
            evaluator.CallingControl = caller;
            return evaluator.Evaluate(formula);
        }

        [Fact]
        public void FormulasOfThePages()
        {
            // AddDepartments' row check, on the dates typed in the row.
            const string openDateRule = "IF(JobOpeningsTableControlRow.OpenDate.Text =\"\" OR JobOpeningsTableControlRow.ExpirationDate.Text = \"\",\"\", IF(ParseDate(JobOpeningsTableControlRow.OpenDate.Text) >ParseDate(JobOpeningsTableControlRow.ExpirationDate.Text) ,\"Error: Open Date cannot be after expiration date\", \"\"))";
            // The formula finds OpenDate.Text through a control with the ID
            // JobOpeningsTableControlRow, so the text boxes must be its children.
            Control row = new Control { ID = "JobOpeningsTableControlRow" };
            TextBox open = new TextBox { ID = "OpenDate", Text = "3/1/2024" };
            TextBox expires = new TextBox { ID = "ExpirationDate", Text = "2/1/2024" };
            row.Controls.Add(open);
            row.Controls.Add(expires);
            // An open date of 3/1 after the expiration date of 2/1 gives the error; equal dates
            // give "".
            Assert.Equal("Error: Open Date cannot be after expiration date", Evaluate(openDateRule, null, row));
            open.Text = "2/1/2024";
            Assert.Equal("", Evaluate(openDateRule, null, row));

            // JobOpeningsWebReport's status.
            const string status = "IF(ExpirationDate < Today(), \"<font color = 'red'>\" + \"Expired\" + \"</font>\", \"Open\")";
            JobOpeningsRecord opening = new JobOpeningsRecord();
            opening.ExpirationDate = DateTime.Today.AddDays(-1);
            Assert.Equal("<font color = 'red'>Expired</font>", Evaluate(status, opening, null));
            // Today is not before Today(), so a date of today is still Open.
            opening.ExpirationDate = DateTime.Today;
            Assert.Equal("Open", Evaluate(status, opening, null));

            // ShowApplications' work experience of an employment.
            const string experience = "IF( (ParseDate(DateTime.MinValue) = ParseDate(DateStarted)) OR (ParseDate(DateTime.MinValue) = ParseDate(DateLeft)), 0, ROUND((DateLeft - DateStarted).TotalDays /365, 1))";
            EmploymentHistoryRecord job = new EmploymentHistoryRecord();
            job.DateStarted = new DateTime(2020, 1, 1);
            // DateLeft is unset, so it equals DateTime.MinValue and the result is 0.
            Assert.Equal(0m, Evaluate(experience, job, null));
            job.DateLeft = new DateTime(2021, 7, 2);
            // From 2020-01-01 to 2021-07-02 is 548 days, as 2020 is a leap year; 548 / 365 =
            // 1.501, which rounds to 1.5.
            Assert.Equal(1.5m, Evaluate(experience, job, null));
        }

        [Fact]
        public void CsvAndExcelExportsHoldHeadersAndQuotedRows()
        {
            TestDatabase.Create();
            foreach (string name in new[] { "Sales, North", "Say \"Hi\"" })
            {
                DepartmentsRecord department = new DepartmentsRecord();
                department.Name = name;
                department.Save();
            }
            // Sorting by name ascending puts "Sales, North" before "Say \"Hi\"", since 'l' comes
            // before 'y'.
            OrderBy byName = new OrderBy(false, true);
            byName.Add(DepartmentsTable.Name, OrderByItem.OrderDir.Asc);

            string csv = new ExportDataToCSV(DepartmentsTable.Instance, new WhereClause(), byName, new BaseColumn[] { DepartmentsTable.Name }).ToCSV();
            // The header comes first, the field with a comma is quoted, inner quotes are doubled,
            // and each line ends in CRLF.
            Assert.Equal("Name\r\n\"Sales, North\"\r\n\"Say \"\"Hi\"\"\"\r\n", csv);

            ExportDataToExcel excel = new ExportDataToExcel(DepartmentsTable.Instance, new WhereClause(), byName);
            excel.AddColumn(new ExcelColumn(DepartmentsTable.Name, "Default"));
            string xml = excel.ToExcelXml();
            Assert.Contains("<Row><Cell><Data ss:Type=\"String\">Name</Data></Cell></Row>", xml);
            // Quotes are escaped as &quot; in the XML cell text.
            Assert.Contains("<Cell><Data ss:Type=\"String\">Say &quot;Hi&quot;</Data></Cell>", xml);
            // XDocument.Parse throws if the Excel XML is not well formed.
            System.Xml.Linq.XDocument.Parse(xml);
        }

        [Fact]
        public void EvaluateExpressionsFillsTheRecordKeyIntoTheUrl()
        {
            DepartmentsRecord department = new DepartmentsRecord();
            department.ID0 = 7;
            // {PK} is replaced with the record's key as URL-encoded XML.
            string url = new BaseApplicationTableControl().EvaluateExpressions("../Departments/EditDepartments.aspx?Departments={PK}", "", department, false);
            Assert.Equal("../Departments/EditDepartments.aspx?Departments=" + System.Web.HttpUtility.UrlEncode(department.GetID().ToXmlString()), url);
            // UrlEncode turns the '=' signs of the XML into %3d, so the first '=' is the query's
            // own; decoding the rest gives back key 7.
            Assert.Equal("7", KeyValue.XmlToKey(System.Web.HttpUtility.UrlDecode(url.Substring(url.IndexOf('=') + 1))).ToString());
        }
    }
}
