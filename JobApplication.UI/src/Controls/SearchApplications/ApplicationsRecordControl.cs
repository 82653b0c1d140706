/*
 * Declares a record control that adds nothing of its own and takes all of its behaviour from
 * BaseApplicationsRecordControl.
 */
#region Using directives

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.SearchApplications
{
public class ApplicationsRecordControl : BaseApplicationsRecordControl
{
  // To customize, override this method in BaseApplicationsRecordControl.
}

}
