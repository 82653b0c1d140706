/*
 * Exposes the pager's child controls by looking each one up by ID under this user control. Every
 * property read searches again with FindControlRecursively; nothing is cached. A missing control
 * gives null, while a control of another type under that ID makes the cast throw
 * InvalidCastException.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace JobApplication.UI
{
  // The pager of a table control (Shared/Pagination.ascx): the table control wires its buttons
  // and fills its boxes.
  public class Pagination : BaseApplicationUserControl, IPagination
  {
    #region Section 1: Control's Public Properties.

    /// <summary>
    /// Each getter depends on a control with exactly this underscore-prefixed ID inside this user
    /// control; renaming it in the markup makes the getter return null.
    /// </summary>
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

    /// <summary>
    /// Found the same way as the buttons; the cast requires the control under "_CurrentPage" to be
    /// a TextBox.
    /// </summary>
    public System.Web.UI.WebControls.TextBox CurrentPage
    {
      get
      {
          return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_CurrentPage")));
      }
    }

    public System.Web.UI.WebControls.TextBox PageSize
    {
      get
      {
          return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_PageSize")));
      }
    }

    /// <summary>
    /// A LinkButton rather than an ImageButton, so the control under "_PageSizeButton" must be of
    /// that type.
    /// </summary>
    public System.Web.UI.WebControls.LinkButton PageSizeButton
    {
      get
      {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_PageSizeButton")));
      }
    }

    /// <summary>
    /// Labels, so the totals are display text only and are not read back from the user.
    /// </summary>
    public System.Web.UI.WebControls.Label TotalItems
    {
      get
      {
          return ((System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_TotalItems")));
      }
    }

    public System.Web.UI.WebControls.Label TotalPages
    {
      get
      {
          return ((System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_TotalPages")));
      }
    }

    /// <summary>
    /// Passes straight through to the base Visible, which also fulfils the Visible member of
    /// IPagination; hiding the pager hides all of its child controls with it.
    /// </summary>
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
