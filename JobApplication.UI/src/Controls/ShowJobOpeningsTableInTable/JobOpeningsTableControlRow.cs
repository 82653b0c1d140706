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
/// The Controller portion JobOpeningsTableControlRow
/// Add your customizations to this control row.
/// </summary>
public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
{
  /// <summary>
  /// Left empty so the row behaves exactly as BaseJobOpeningsTableControlRow; overrides placed here
  /// replace the base methods.
  /// </summary>
  public JobOpeningsTableControlRow()
  {
  }
}
}
