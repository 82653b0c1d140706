using System;

using BaseClasses.Data;
using JobApplication.Business;
using JobApplication.Data;



namespace JobApplication.Business
{
	#region "EmploymentHistoryRecord Class "

	/// <summary>
	/// The EmploymentHistoryRecord type implements the CRecord interface.
	///		This is the class that should be used to access the EmploymentHistory  
	///		and populate the columns with data values. See the base class, PrimaryKeyRecord, for
	///		more information on record classes.
	/// </summary>
	[Serializable()]
	public class EmploymentHistoryRecord : BaseEmploymentHistoryRecord
	{
		/// <summary>
		/// Custom logic for employment history goes here; the base class gets the shared table and
		/// the column accessors.
		/// </summary>
		public EmploymentHistoryRecord() : base()
		{
		}
	}
	#endregion
}
