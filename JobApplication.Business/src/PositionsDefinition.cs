using BaseClasses.Data.SqlProvider;

namespace JobApplication.Data
{
	/// <summary>
	/// The layout of the Positions table: its columns in the order that PositionsTable indexes them, its key ID0
	/// (assigned by the database) and its foreign keys.
	/// </summary>
	public class PositionsDefinition
	{
		public static string GetXMLString()
		{
			return "<Table Name='Positions' ConnectionName='JobApplication'>"
			+ "<Column Class='NumberColumn' InternalName='ID0' Name='ID0' Default='' ReadOnly='true' PrimaryKey='true'/>"
			+ "<Column Class='StringColumn' InternalName='Title' Name='Title' Default=''/>"
			+ "</Table>";
		}
	}

	/// <summary>The SQL adapter of the Positions table.</summary>
	public class PositionsSqlTable : MicrosoftDynamicSQLAdapter
	{
	}
}
