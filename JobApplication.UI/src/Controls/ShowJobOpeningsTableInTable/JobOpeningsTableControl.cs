namespace JobApplication.UI.Controls.ShowJobOpeningsTableInTable
{
/// <summary>
/// The Controller for the JobOpeningsTableControl.
/// </summary>
public class JobOpeningsTableControl : BaseJobOpeningsTableControl
{
        /// <summary>
        /// Left empty so the job openings list behaves exactly as BaseJobOpeningsTableControl; put
        /// customizations for it here.
        /// </summary>
        public JobOpeningsTableControl()
        {
        }

}

}
