namespace JobApplication.UI.Controls.ShowApplicationsTableInTable {
    #region Section 1: Class Declaration
    /// <summary>
    /// The EmploymentHistoryTableControl class is defined in both BaseEmploymentHistoryTableControl.cs
    /// and in EmploymentHistoryTableControl.cs.  The base class (BaseEmploymentHistoryTableControl)
    /// defines all the UI handling logic.  The subclass (EmploymentHistoryTableControl) contains any changes
    /// made to the base class.  This allows you to make changes without losing changes to
    /// the base class which may be regenerated.
    /// </summary>
    public class EmploymentHistoryTableControl : BaseEmploymentHistoryTableControl {
    }

    #endregion
}
