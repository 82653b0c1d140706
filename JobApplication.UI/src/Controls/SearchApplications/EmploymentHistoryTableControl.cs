#region " JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControl "
using JobApplication.Data;
using JobApplication.Business;

namespace JobApplication.UI.Controls.SearchApplications {
	///<summary>
	/// EmploymentHistoryRows table custom web user control class.
	/// It is based on the BaseEmploymentHistoryTableControl class.
	///</summary>
	public class EmploymentHistoryTableControl : BaseEmploymentHistoryTableControl {
	} // End Class
} // End Namespace
#endregion
