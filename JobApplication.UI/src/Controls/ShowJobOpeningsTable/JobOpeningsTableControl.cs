/*
 * Concrete subclass adding no members; all behavior comes from BaseJobOpeningsTableControl.
 */
using System.Web.UI;
using System.Web.UI.WebControls;


namespace JobApplication.UI.Controls.ShowJobOpeningsTable
{
    public class JobOpeningsTableControl : BaseJobOpeningsTableControl
    {
        public JobOpeningsTableControl()
        { }
    }
}
