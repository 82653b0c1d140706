using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;
using JobApplication.Business;
using Utils = BaseClasses.Utils;

namespace JobApplication.UI.Controls.JobOpeningsWebReport
{
  /// <summary>
  /// The base class methods are virtual, so overrides placed here replace the shared behavior.
  /// </summary>
  public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
  {
    // This file is used to override and add custom control logic to the BaseJobOpeningsTableControlRow class.
  }
}
