/*
 * Describes the Applications table to the data layer as one XML string and declares its SQL
 * adapter, which adds nothing to MicrosoftDynamicSQLAdapter. Each Column element pairs a column
 * class (string, number, date, or the typed UsaState, UsaZipCode and Email classes) with an
 * InternalName and a display Name. Every column, key included, carries an empty Default.
 */
using BaseClasses.Data.SqlProvider;

namespace JobApplication.Data
{
	/// <summary>
	/// The layout of the Applications table: its columns in the order that ApplicationsTable indexes them, its key ID0
	/// (assigned by the database) and its foreign keys.
	/// </summary>
	public class ApplicationsDefinition
	{
		/// <summary>
		/// Static and stateless: each call builds the same string by concatenation.
		/// </summary>
		public static string GetXMLString()
		{
			// JobOpeningID is the only foreign key. ForeignTable names JobOpeningsTable as an
			// assembly-qualified type ("Type, Assembly"), and DisplayColumn names JobPosition, a
			// column of the JobOpenings layout.
			return "<Table Name='Applications' ConnectionName='JobApplication'>"
			+ "<Column Class='NumberColumn' InternalName='ID0' Name='ID0' Default='' ReadOnly='true' PrimaryKey='true'/>"
			+ "<Column Class='StringColumn' InternalName='FirstName' Name='First Name' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='LastName' Name='Last Name' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='Address' Name='Address' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='City' Name='City' Default=''/>"
			+ "<Column Class='UsaStateColumn' InternalName='State' Name='State' Default=''/>"
			+ "<Column Class='UsaZipCodeColumn' InternalName='ZIP' Name='ZIP' Default=''/>"
			+ "<Column Class='EmailColumn' InternalName='EmailAddress' Name='Email Address' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='HomePhone' Name='Home Phone' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='WorkPhone' Name='Work Phone' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='SSN' Name='SSN' Default=''/>"
			+ "<Column Class='StringColumn' InternalName='Image' Name='Image' Default=''/>"
			+ "<Column Class='DateColumn' InternalName='AvaliableToStart' Name='Available To Start' Default=''/>"
			+ "<Column Class='NumberColumn' InternalName='JobOpeningID' Name='Job Opening' Default='' ForeignKey='JobOpeningsApplications' ForeignTable='JobApplication.Business.JobOpeningsTable, JobApplication.Business' DisplayColumn='JobPosition'/>"
			+ "</Table>";
		}
	}

	/// <summary>The SQL adapter of the Applications table.</summary>
	public class ApplicationsSqlTable : MicrosoftDynamicSQLAdapter
	{
	}
}
