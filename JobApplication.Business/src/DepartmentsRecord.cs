using System;

using BaseClasses.Data;
using JobApplication.Business;
using JobApplication.Data;



namespace JobApplication.Business
{
	#region "DepartmentsRecord Class "

	/// <summary>
	/// The DepartmentsRecord type implements the CRecord interface.
	///		This is the class that should be used to access the Departments  
	///		and populate the columns with data values. See the base class, PrimaryKeyRecord, for
	///		more information on record classes.
	/// </summary>
	[Serializable()]
	public class DepartmentsRecord : BaseDepartmentsRecord
	{
		/// <summary>
		/// Extension point for Departments; BaseDepartmentsRecord provides the table binding and
		/// the field access.
		/// </summary>
		public DepartmentsRecord() : base()
		{
		}
	}
	#endregion
}
