#region "Imports"

using System.Xml.Serialization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;


#endregion

  
namespace JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow
{
#region "Section 1: Place your customizations here."

    
/// <summary>
/// The concrete row type. The update-panels handler casts the parent table's record controls to
/// this class, so every row must be created as this type.
/// </summary>
public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
{
  // The BaseJobOpeningsTableControlRow implements code for a ROW within the
  // the JobOpeningsTableControl table.  The BaseJobOpeningsTableControlRow implements the DataBind and SaveData methods.
      
  // The loading of data is done there.  
  // You can customize the appearance and behavior by modifying this file.
  
}
#endregion

  
}
