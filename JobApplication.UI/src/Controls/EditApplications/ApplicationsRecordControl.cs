namespace JobApplication.UI.Controls.EditApplications
{
    ///<summary>
    /// Represents the ApplicationsRecordControl class.
    /// </summary>
    public class ApplicationsRecordControl: BaseApplicationsRecordControl
    {
        /// <summary>
        /// Empty constructor, so editing and saving come only from BaseApplicationsRecordControl.
        /// </summary>
        public ApplicationsRecordControl () : base() {}
    } // end of ApplicationsRecordControl
} // end of namespace
