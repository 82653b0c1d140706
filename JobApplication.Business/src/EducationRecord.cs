using System;

using BaseClasses.Data;
using JobApplication.Business;
using JobApplication.Data;



namespace JobApplication.Business
{
	#region "EducationRecord Class "

	/// <summary>
	/// The EducationRecord type implements the CRecord interface.
	///		This is the class that should be used to access the Education  
	///		and populate the columns with data values. See the base class, PrimaryKeyRecord, for
	///		more information on record classes.
	/// </summary>
	[Serializable()]
	public class EducationRecord : BaseEducationRecord
	{
		/// <summary>
		/// Accessors come from BaseEducationRecord; add custom education behaviour in this class.
		/// </summary>
		public EducationRecord() : base()
		{
		}
	}
	#endregion
}
