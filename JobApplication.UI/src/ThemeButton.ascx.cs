using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace JobApplication.UI
{
  // A button of the site's theme (Shared/ThemeButton.ascx): the page sets its text and the
  // controls handle its click.
  public class ThemeButton : BaseApplicationUserControl, IThemeButton
  {
    #region Section 1: Control's Public Properties.

    public System.Web.UI.WebControls.LinkButton Button
    {
      get
      {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_Button")));
      }
    }

    public override bool Visible
    {
      get
      {
        return base.Visible;
      }
      set
      {
        base.Visible = value;
      }
    }

    #endregion
  }
}
