using BaseClasses.Data.SqlProvider;

namespace JobApplication.Data
{
	/// <summary>
	/// The layout of the JobOpenings table: its columns in the order that JobOpeningsTable indexes them, its key ID0
	/// (assigned by the database) and its foreign keys.
	/// </summary>
	public class JobOpeningsDefinition
	{
		public static string GetXMLString()
		{
			return "<Table Name='JobOpenings' ConnectionName='JobApplication'>"
			+ "<Column Class='NumberColumn' InternalName='ID0' Name='ID0' Default='' ReadOnly='true' PrimaryKey='true'/>"
			+ "<Column Class='NumberColumn' InternalName='JobPosition' Name='Job Position' Default='' ForeignKey='PositionsJobOpenings' ForeignTable='JobApplication.Business.PositionsTable, JobApplication.Business' DisplayColumn='Title'/>"
			+ "<Column Class='DateColumn' InternalName='OpenDate' Name='Open Date' Default=''/>"
			+ "<Column Class='DateColumn' InternalName='ExpirationDate' Name='Expiration Date' Default=''/>"
			+ "<Column Class='ClobColumn' InternalName='Description' Name='Description' Default=''/>"
			+ "<Column Class='NumberColumn' InternalName='DepartmentID' Name='Department' Default='' ForeignKey='DepartmentsJobOpenings' ForeignTable='JobApplication.Business.DepartmentsTable, JobApplication.Business' DisplayColumn='Name'/>"
			+ "</Table>";
		}
	}

	/// <summary>The SQL adapter of the JobOpenings table.</summary>
	public class JobOpeningsSqlTable : MicrosoftDynamicSQLAdapter
	{
	}
}
