/*
 * Declares the applications table controller as a subclass that adds only an empty constructor, so
 * all of its behavior comes from BaseApplicationsTableControl.
 */
namespace JobApplication.UI.Controls.ShowJobOpeningsTableInTable
{
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using JobApplication.UI;
using JobApplication.Business;
using JobApplication.Data;

/// <summary>
/// The Controller for the ApplicationsTableControl.
/// </summary>
public class ApplicationsTableControl : BaseApplicationsTableControl
{
        public ApplicationsTableControl()
        {
        }

}

}
