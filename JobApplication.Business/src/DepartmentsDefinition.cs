using BaseClasses.Data.SqlProvider;

namespace JobApplication.Data
{
	/// <summary>
	/// The layout of the Departments table: its columns in the order that DepartmentsTable indexes them, its key ID0
	/// (assigned by the database) and its foreign keys.
	/// </summary>
	public class DepartmentsDefinition
	{
		public static string GetXMLString()
		{
			return "<Table Name='Departments' ConnectionName='JobApplication'>"
			+ "<Column Class='NumberColumn' InternalName='ID0' Name='ID0' Default='' ReadOnly='true' PrimaryKey='true'/>"
			+ "<Column Class='StringColumn' InternalName='Name' Name='Name' Default=''/>"
			+ "</Table>";
		}
	}

	/// <summary>The SQL adapter of the Departments table.</summary>
	public class DepartmentsSqlTable : MicrosoftDynamicSQLAdapter
	{
	}
}
