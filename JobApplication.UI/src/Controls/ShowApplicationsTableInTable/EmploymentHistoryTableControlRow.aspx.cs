/*
 * Declares the employment history row class that inherits all loading, binding, saving and
 * deleting from BaseEmploymentHistoryTableControlRow, whose comments name this class as the place
 * for overrides, and adds only an empty constructor.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using JobApplication.Business;

using JobApplication.UI.Controls.ShowApplicationsTableInTable;
using JobApplication.UI;

namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
public class EmploymentHistoryTableControlRow : BaseEmploymentHistoryTableControlRow
{
        
        public EmploymentHistoryTableControlRow()
        {
        }

} // class EmploymentHistoryTableControlRow
  
}
