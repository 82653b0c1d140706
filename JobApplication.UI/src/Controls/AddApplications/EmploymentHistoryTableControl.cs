/*
 * Declares the employment history table control as a subclass of its base control that adds no
 * behavior of its own.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JobApplication.Data;
using JobApplication.Business;
using System.Data.SqlClient;


namespace JobApplication.UI.Controls.AddApplications
{    
    public class EmploymentHistoryTableControl : BaseEmploymentHistoryTableControl{ 
        /// <summary>
        /// Only delegates to the parameterless base constructor.
        /// </summary>
        public EmploymentHistoryTableControl()
            : base(){
        }	
    }
}
