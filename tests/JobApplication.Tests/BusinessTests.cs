/*
 * Calls the record and table classes directly over SQLite, the way the pages call them. The tests
 * cover creating, reading by XML key, changing and deleting a department; filtering, ordering and
 * paging job openings; and distinct values, sums and counts over child rows. The assembly
 * attribute turns off test parallelization for the whole assembly, so no two tests touch the
 * database at the same time.
 */
using System;
using BaseClasses.Data;
using JobApplication.Business;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JobApplication.Tests
{
    /// <summary>The business classes over SQLite, called as the pages call them.</summary>
    public class BusinessTests
    {
        /// <summary>
        /// xUnit constructs this class anew for each test, so TestDatabase.Create runs before every
        /// test. The exact counts asserted below, such as two openings in range, rely on it leaving
        /// no rows from earlier tests.
        /// </summary>
        public BusinessTests()
        {
            TestDatabase.Create();
        }

        /// <summary>
        /// Parse takes the name as text, as a page posts it. Save then gives the record its ID0,
        /// which the first test asserts is positive.
        /// </summary>
        private static DepartmentsRecord Department(string name)
        {
            DepartmentsRecord rec = new DepartmentsRecord();
            rec.Parse(name, DepartmentsTable.Name);
            rec.Save();
            return rec;
        }

        /// <summary>
        /// The dates are parsed from month/day/year text, so "1/10/2024" becomes 10 January, as the
        /// paging asserts confirm.
        /// </summary>
        private static JobOpeningsRecord Opening(int department, string open, string expires)
        {
            JobOpeningsRecord rec = new JobOpeningsRecord();
            rec.DepartmentID = department;
            rec.Parse(open, JobOpeningsTable.OpenDate);
            rec.Parse(expires, JobOpeningsTable.ExpirationDate);
            rec.Save();
            return rec;
        }

        [Fact]
        public void DepartmentIsCreatedReadByKeyAndDeleted()
        {
            DepartmentsRecord created = Department("Sales");
            Assert.True(created.ID0 > 0);

            // The key goes through its XML string form, the form the pages pass in query strings.
            string key = created.GetID().ToXmlString();
            DepartmentsRecord read = DepartmentsTable.GetRecord(key, true);
            Assert.Equal("Sales", read.Name);
            Assert.True(read.IsCreated);

            // Parsing a different value marks the record as changed before it is saved.
            read.Parse("Marketing", DepartmentsTable.Name);
            Assert.True(read.IsAnyValueChanged);
            read.Save();
            Assert.Equal("Marketing", DepartmentsTable.GetRecord(created.GetID(), false).Name);

            DepartmentsTable.DeleteRecord(created.GetID());
            Assert.False(DepartmentsTable.DoesRecordExist(created.GetID()));
            // Once the record is deleted, reading its key again throws.
            Assert.ThrowsAny<Exception>(() => DepartmentsTable.GetRecord(key, false));
        }

        [Fact]
        public void WhereClauseOrderAndPagesSelectJobOpenings()
        {
            int sales = Department("Sales").ID0;
            int hr = Department("Human Resources").ID0;
            Opening(sales, "1/10/2024", "2/10/2024");
            Opening(sales, "3/1/2024", "4/1/2024");
            Opening(hr, "5/1/2024", "6/1/2024");

            WhereClause inRange = new WhereClause();
            // The open dates are 1/10, 3/1 and 5/1. The lower bound drops 1/10, and the upper
            // bound includes 23:59:59 so that 5/1 counts, which leaves 2.
            inRange.iAND(JobOpeningsTable.OpenDate, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, "2/1/2024");
            inRange.iAND(JobOpeningsTable.OpenDate, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, "5/1/2024 23:59:59");
            Assert.Equal(2, JobOpeningsTable.GetRecordCount(inRange));

            WhereClause ofSales = new WhereClause();
            ofSales.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, sales.ToString());
            OrderBy latestFirst = new OrderBy(false, true);
            // The order is added ascending and then reversed to descending. The XML round trip
            // below checks that the direction survives serialization.
            latestFirst.Add(JobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
            latestFirst.Find(JobOpeningsTable.OpenDate).Reverse();
            latestFirst = OrderBy.FromXmlString(latestFirst.ToXmlString());
            // With one record per call, the first call returns Sales' latest opening, 3/1, and the
            // second returns the next one, 1/10.
            JobOpeningsRecord[] first = JobOpeningsTable.GetRecords(ofSales, latestFirst, 0, 1);
            JobOpeningsRecord[] second = JobOpeningsTable.GetRecords(ofSales, latestFirst, 1, 1);
            Assert.Equal(new DateTime(2024, 3, 1), first[0].OpenDate);
            Assert.Equal(new DateTime(2024, 1, 10), second[0].OpenDate);
            // Format on the foreign-key column gives the department's name rather than its ID.
            Assert.Equal("Sales", second[0].Format(JobOpeningsTable.DepartmentID));

            WhereClause search = new WhereClause();
            // "resource" matches "Human Resources", so the match ignores case.
            search.iOR(DepartmentsTable.Name, BaseFilter.ComparisonOperator.Contains, "resource", true, false);
            DepartmentsRecord[] found = DepartmentsTable.GetRecords(search, null, 0, 10);
            Assert.Equal("Human Resources", Assert.Single(found).Name);
        }

        [Fact]
        public void ValuesSumsAndChildRowsByForeignKey()
        {
            ApplicationsRecord first = new ApplicationsRecord();
            first.Parse("Ann", ApplicationsTable.FirstName);
            first.Parse("Boston", ApplicationsTable.City);
            first.Save();
            ApplicationsRecord second = new ApplicationsRecord();
            second.Parse("Bob", ApplicationsTable.FirstName);
            second.Parse("Boston", ApplicationsTable.City);
            second.Save();
            // The two Boston rows yield a single value, so GetValues returns distinct values.
            Assert.Equal(new[] { "Boston" }, ApplicationsTable.GetValues(ApplicationsTable.City, new WhereClause(), null, 10));

            foreach (string hours in new[] { "12.5", "30" })
            {
                EducationRecord school = new EducationRecord();
                school.ApplicationID = first.ID0;
                school.Parse(hours, EducationTable.CreditHoursCompleted);
                school.Save();
            }
            EducationRecord other = new EducationRecord();
            other.ApplicationID = second.ID0;
            other.Parse("4", EducationTable.CreditHoursCompleted);
            other.Save();

            WhereClause ofFirst = new WhereClause();
            // The filter value comes from the first application's key, so the child row of the
            // second application is excluded.
            ofFirst.iAND(EducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, first.GetID().GetColumnValue(ApplicationsTable.ID0).ToString());
            Assert.Equal(2, EducationTable.GetRecords(ofFirst, null, 0, 10).Length);
            // 12.5 + 30 = 42.5, and the 4 belonging to the second application is left out. Two
            // rows are counted.
            Assert.Equal("42.5", EducationTable.GetSum(EducationTable.CreditHoursCompleted, ofFirst, null, 0, 10));
            Assert.Equal("2", EducationTable.GetCount(EducationTable.CreditHoursCompleted, ofFirst, null, 0, 10));
            // Text that is not a number fails to parse into the numeric column with a
            // FormatException.
            Assert.Throws<FormatException>(() => other.Parse("many", EducationTable.CreditHoursCompleted));
        }
    }
}
