using BaseClasses.Data.SqlProvider;

namespace JobApplication.Data
{
	/// <summary>
	/// The layout of the Education table: its columns in the order that EducationTable indexes them, its key ID0
	/// (assigned by the database) and its foreign keys.
	/// </summary>
	public class EducationDefinition
	{
		public static string GetXMLString()
		{
			return "<Table Name='Education' ConnectionName='JobApplication'>"
			+ "<Column Class='NumberColumn' InternalName='ID0' Name='ID0' Default='' ReadOnly='true' PrimaryKey='true'/>"
			+ "<Column Class='NumberColumn' InternalName='ApplicationID' Name='Application' Default='' ForeignKey='ApplicationsEducation' ForeignTable='JobApplication.Business.ApplicationsTable, JobApplication.Business'/>"
			+ "<Column Class='StringColumn' InternalName='SchoolName' Name='School Name' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='SchoolLocation' Name='School Location' Default=''/>"
			+ "<Column Class='DateColumn' InternalName='AttendedFrom' Name='Attended From' Default=''/>"
			+ "<Column Class='DateColumn' InternalName='AttendedTo' Name='Attended To' Default=''/>"
			+ "<Column Class='NumberColumn' InternalName='CreditHoursCompleted' Name='Credit Hours Completed' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='Graduate' Name='Graduate' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='Major' Name='Major' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='Minor' Name='Minor' Default=''/>"
			+ "</Table>";
		}
	}

	/// <summary>The SQL adapter of the Education table.</summary>
	public class EducationSqlTable : MicrosoftDynamicSQLAdapter
	{
	}
}
