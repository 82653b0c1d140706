/*
 * Declares the education table control, which adds nothing to BaseEducationTableControl; its empty
 * constructor leaves all behavior to the base class, so changes go here as overrides.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using JobApplication.Business;

using JobApplication.UI.Controls.ShowApplicationsTableInTable;


namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
public class EducationTableControl : BaseEducationTableControl
{
        
        public EducationTableControl()
        {
        }
} 
  
}
