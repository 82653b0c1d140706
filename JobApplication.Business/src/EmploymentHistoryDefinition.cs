using BaseClasses.Data.SqlProvider;

namespace JobApplication.Data
{
	/// <summary>
	/// The layout of the EmploymentHistory table: its columns in the order that EmploymentHistoryTable indexes them, its key ID0
	/// (assigned by the database) and its foreign keys.
	/// </summary>
	public class EmploymentHistoryDefinition
	{
		public static string GetXMLString()
		{
			return "<Table Name='EmploymentHistory' ConnectionName='JobApplication'>"
			+ "<Column Class='NumberColumn' InternalName='ID0' Name='ID0' Default='' ReadOnly='true' PrimaryKey='true'/>"
			+ "<Column Class='NumberColumn' InternalName='ApplicantID' Name='Applicant' Default='' ForeignKey='ApplicationsEmploymentHistory' ForeignTable='JobApplication.Business.ApplicationsTable, JobApplication.Business'/>"
			+ "<Column Class='StringColumn' InternalName='EmployerName' Name='Employer Name' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='EmployerLocation' Name='Employer Location' Default=''/>"
			+ "<Column Class='DateColumn' InternalName='DateStarted' Name='Date Started' Default=''/>"
			+ "<Column Class='DateColumn' InternalName='DateLeft' Name='Date Left' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='JobTitle' Name='Job Title' Default=''/>"
			+ "</Table>";
		}
	}

	/// <summary>The SQL adapter of the EmploymentHistory table.</summary>
	public class EmploymentHistorySqlTable : MicrosoftDynamicSQLAdapter
	{
	}
}
