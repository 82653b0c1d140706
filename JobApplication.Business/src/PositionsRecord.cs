#region Using Directives

using System;
using System.Data.SqlTypes;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

#endregion

namespace JobApplication.Business
{
#region PositionsRecord Class

///<summary>
/// The PositionsRecord type implements the CRecord interface (via the CBaseRecord abstract class)
/// 	/// </summary>
[Serializable()]
public class PositionsRecord : BasePositionsRecord
{
  } // End of PositionsRecord class
    #endregion
} // JobApplication.Business
