using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace JobApplication.UI
{
  // The short pager of a record control (Shared/PaginationShort.ascx), one record a page: the
  // record control wires its buttons and fills its boxes.
  public class PaginationShort : BaseApplicationUserControl, IPaginationShort
  {
    #region Section 1: Control's Public Properties.

    public System.Web.UI.WebControls.ImageButton FirstPage
    {
      get
      {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_FirstPage")));
      }
    }

    public System.Web.UI.WebControls.ImageButton PreviousPage
    {
      get
      {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_PreviousPage")));
      }
    }

    public System.Web.UI.WebControls.ImageButton NextPage
    {
      get
      {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_NextPage")));
      }
    }

    public System.Web.UI.WebControls.ImageButton LastPage
    {
      get
      {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_LastPage")));
      }
    }

    public System.Web.UI.WebControls.TextBox CurrentPage
    {
      get
      {
          return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_CurrentPage")));
      }
    }


    public System.Web.UI.WebControls.LinkButton PageSizeButton
    {
      get
      {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_PageSizeButton")));
      }
    }


    public System.Web.UI.WebControls.Label TotalPages
    {
      get
      {
          return ((System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_TotalPages")));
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
