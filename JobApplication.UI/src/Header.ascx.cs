/*
 * Builds the page header's sign-in bar. Each load hides the theme and language selectors and their
 * dividers, then sets the greeting, the print button, the sign-in and sign-out controls and the
 * side images in a fixed order. It data-binds only on the first request or on a child-window
 * postback. The sign-in link and the image button both lead to SignInOutProceed. That method picks
 * sign-in or sign-out from the current user status, builds a relative redirect URL inside a
 * transaction, and redirects only if nothing threw. Two static web methods return six-element
 * arrays describing a popup.
 */
using System;
using System.Web;
using System.Configuration;
using System.Data.OleDb;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;

namespace JobApplication.UI
{
  /// <summary>
  /// Child controls are not fields. Each one is fetched by ID through the properties at the end of
  /// the class, so every access searches the control tree again.
  /// </summary>
  public class Header : BaseApplicationUserControl, IHeader
  {

    #region Section 1: Control's Public Methods.
    
    // To customize, override this method in Header.ascx.cs
    public Header()
    {
      // The Init and Load handlers are attached in the constructor, so they are in place before
      // the page raises those events for this control.
      this.Initialize();
    }

    // To customize, override this method in Header.ascx.cs
    public void LoadData()
    {
      // Called from Page_Load, only on a first request or a child-window postback.
      this.LoadData_Base();
    }
    
    // To customize, override this method in Header.ascx.cs
    public string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
      return this.EvaluateFormula_Base(formula, dataSourceForEvaluate);
    }
    
    // To customize, override this method in Header.ascx.cs
    public void Page_PreRender(object sender, System.EventArgs e)
    {
      // Registered for PreRender during Init; the base handler it forwards to has an empty body.
      this.Page_PreRender_Base(sender, e);
    }

    // Log Out of Application
    public void LogOut()
    {
      // You may write your own logout code here.
    }
    
    // To customize, override this method in Header.ascx.cs
    [System.Web.Services.WebMethod]
    public static object[] GetRecordFieldValue(string contextName, string tableName, string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // Static and marked as a web method, so it runs without a control instance; it forwards
      // every argument unchanged.
      return GetRecordFieldValue_Base(contextName, tableName, recordID, columnName, fieldName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    
    // To customize, override this method in Header.ascx.cs
    [System.Web.Services.WebMethod]
    public static object[] GetImage(string contextName, string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetImage_Base(contextName, tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    
    
    // Event Handler declarations
    
    // To customize, override this method in Header.ascx.cs
    public void SIOImage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Both the image button and the link end in SignInOutProceed, so either one signs in or out
      // depending on the current status.
      this.SIOImage_Click_Base(sender, args);
    }

    // To customize, override this method in Header.ascx.cs
    public void SignIn_Click(object sender, System.EventArgs args)
    {
      this.SignIn_Click_Base(sender, args);
    }

    #endregion
  
  
    #region Section 2: Control Initialization.

    //Initialize Event Handler for the Page
    private void  Initialize()
    {
      this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
      // Page_Load is attached here; the PreRender and click handlers are attached later, inside
      // the Init handler.
      this.Load += new System.EventHandler(this.Page_Load);
    }
    
    // To customize, override this method in Header.ascx.cs
    protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
    {
      // The click handlers must be attached by Init so that postback click events raised after
      // Load find them; SIOImage and SignIn must already exist in the control tree, or these
      // lookups return null.
      this.PreRender += new System.EventHandler(this.Page_PreRender);

      // Register the event handlers.
      this.SIOImage.Click += new System.Web.UI.ImageClickEventHandler(this.SIOImage_Click);
      this.SignIn.Click += new System.EventHandler(this.SignIn_Click);

    }

    // Base Handler for PreRender
    private void Base_RegisterPostback()
    {
    }

    
    #region CLIENT POST BACK EVENT ABSTRACT.
    #endregion

    #endregion
    
    #region Section 3: Generated Event Handlers for Events.

    // To customize, override this method in Header.ascx.cs
    protected virtual void Page_Load(object sender, System.EventArgs e)
    {
      // These are hidden first because LeftRightImageInit, called below, decides the side images
      // from their Visible values.
      ThemeSelector.Visible = false;
      this.Divider0.Visible = false;
      LanguageSelector.Visible = false;
      this.Divider1.Visible = false;
      // UserStatusInit sets the label text, then SignInButtonInit hides that label again;
      // LeftRightImageInit must come last because it reads the visibility the other calls set.
      UserStatusInit();
      PrintButtonInit();
      SignInButtonInit();
      LeftRightImageInit();

      // The skip link is hidden, but its URL is still rebuilt on the first request.
      SkipNavigationLinks.Visible = false;
      if (! this.IsPostBack)
      {
        // For example, a path "~/A/B.aspx", the query "id=5" and an existing anchor "#Main" give
        // "~/A/B.aspx?id=5#Main". The rewrite runs only on the first request because NavigateUrl
        // is restored from view state on postback, and prefixing it again would duplicate the
        // path.
        if (!String.IsNullOrEmpty(Page.ClientQueryString))
        {
          this.SkipNavigationLinks.NavigateUrl = this.Page.AppRelativeVirtualPath + "?" + Page.ClientQueryString + this.SkipNavigationLinks.NavigateUrl;
        }
        else
        {    
          this.SkipNavigationLinks.NavigateUrl = this.Page.AppRelativeVirtualPath + this.SkipNavigationLinks.NavigateUrl;
        }

      }

      // Other postbacks skip binding and rely on the state the controls restored themselves.
      if (!this.IsPostBack || Request["__EVENTTARGET"] == "ChildWindowPostBack")
      {
        this.LoadData();
      }
    }
        // To customize, override this method in Header.ascx.cs
    public static object[] GetRecordFieldValue_Base(string contextName, string tableName, string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {

          
      // Replace '+' by ' ' in recID, if any.
      if (recordID != "")
        recordID = System.Web.HttpUtility.UrlDecode(recordID);

      // You may change the following code to customize the behavior
      string recID = recordID; // for example, recordID will have only active record among archived records for the current user
      // The id was URL-decoded just above, so '+' becomes a space and %xx escapes are turned back
      // into characters; an empty id is passed through undecoded.
      string recValue = BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recID, columnName); // - get value for first record, if more than one record gets returned, currently.
      // The value is HTML-encoded here because the caller shows it in a popup.
      recValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(recValue);

      // The array order is title, value, persist, width, height, scrollbar; width comes before
      // height, the reverse of the parameter order.
      return new object[6] {title, recValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    // To customize, override this method in Header.ascx.cs
    public static object[] GetImage_Base(string contextName, string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // You may change the following code to customize the behavior
      string recValue = String.Empty;
      // The literal text "NULL" is treated like a null context, and the Context query parameter is
      // left out.
      if (contextName != null && contextName != "NULL" ) {
        // The values are concatenated into the URL without URL-encoding; only the finished URL is
        // attribute-encoded, which turns each '&' into "&amp;" in the markup.
        recValue = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode("../Shared/ExportFieldValue.aspx?Context="+ contextName + "&Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID) + "\"/>"; // - get record value.
      } else {
        recValue = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode("../Shared/ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID) + "\"/>"; // - get record value.
      }

      
      // Same six-slot layout as GetRecordFieldValue_Base, with the img markup in the value slot.
      return new object[6] {title, recValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }
    
        // To customize, override this method in Header.ascx.cs
    public void Page_PreRender_Base(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// A null or empty status means no one is signed in. Otherwise the greeting resource is
    /// followed directly by the status text with no separator, so a status "user1" gives the
    /// greeting text plus "user1". GetUserStatus is called a second time to append it.
    /// </summary>
    protected virtual void UserStatusInit()
    {
      string _currentusername = Page.CurrentSecurity.GetUserStatus();
      switch (_currentusername)
      {
        case null:
        case "":
          UserStatusLbl.Text = this.GetResourceValue("Txt:UserNotSignedIn", "JobApplication");
          break;
        default:
          UserStatusLbl.Text = this.GetResourceValue("Txt:Hello", "JobApplication");
          UserStatusLbl.Text += Page.CurrentSecurity.GetUserStatus();
          break;
      }
    }

    /// <summary>
    /// Private and called on every load, so the print button is always made visible here before
    /// LeftRightImageInit runs.
    /// </summary>
    private void PrintButtonInit()
    {
      // visible unless turned off on a per page basis
      SignInBarPrintButton.Visible = true;
    }
    
    // Checks whether the left or right image should be visible and displays
    protected void LeftRightImageInit()
    {
      // A side image is hidden only when it is currently visible and the language selector, print
      // button, sign-in link, sign-in image and theme selector are all reported not visible; the
      // right image follows the same rule below.
      if (LeftImage.Visible == true && LanguageSelector.Visible == false && SignInBarPrintButton.Visible == false && SignIn.Visible == false && SIOImage.Visible == false && ThemeSelector.Visible == false)
      {
        LeftImage.Visible = false;
      }

      if (RightImage.Visible == true && LanguageSelector.Visible == false && SignInBarPrintButton.Visible == false && SignIn.Visible == false && SIOImage.Visible == false && ThemeSelector.Visible == false)
      {
        RightImage.Visible = false;
      }
    }

    /// <summary>
    /// All sign-in controls and Divider2 start hidden, yet their text, tooltips and images are
    /// still filled in, so an override that shows them gets the right sign-in or sign-out state.
    /// </summary>
    protected virtual void SignInButtonInit()
    {
      // Sign In Link
      UserStatusLbl.Visible = false;
      SIOImage.Visible = false;
      SignIn.Visible = false;
      Divider2.Visible = false; 
      string _currentusername = Page.CurrentSecurity.GetUserStatus();
      switch (_currentusername)
      {
        case null:
        case "":
          SignIn.Text = this.GetResourceValue("Txt:SignIn", "JobApplication");
          SignIn.ToolTip = this.GetResourceValue("Txt:SignIn", "JobApplication");
          // The onmouseover and onmouseout attributes swap the button image on the client; the
          // sign-out branch uses its own pair of images.
          SIOImage.ImageUrl = "../Images/SignInBarSignIn.gif";
          SIOImage.Attributes.Add("onmouseover", "this.src='../Images/SignInBarSignInOver.gif'");
          SIOImage.Attributes.Add("onmouseout", "this.src='../Images/SignInBarSignIn.gif'");
          SIOImage.ToolTip = this.GetResourceValue("Txt:SignIn", "JobApplication");
          break;
        default:
          SignIn.Text = this.GetResourceValue("Txt:SignOut", "JobApplication");
          SignIn.ToolTip = this.GetResourceValue("Txt:SignOut", "JobApplication");          
          SIOImage.ImageUrl = "../Images/SignInBarSignOut.gif";
          SIOImage.Attributes.Add("onmouseover", "this.src='../Images/SignInBarSignOutOver.gif'");
          SIOImage.Attributes.Add("onmouseout", "this.src='../Images/SignInBarSignOut.gif'");
          SIOImage.ToolTip = this.GetResourceValue("Txt:SignOut", "JobApplication");
          break;
      }      
    }

    /// <summary>
    /// Reads the status again at click time rather than reusing what Page_Load computed. An empty
    /// or null status leads to the sign-in page; anything else leads to the signed-out page.
    /// </summary>
    protected virtual void SignInOutProceed (object sender)
    {
      // Are we currently signed in?
      string _currentusername = Page.CurrentSecurity.GetUserStatus();
      string _redirectUrl;
      // Set to false by either catch block so that no redirect follows a failure.
      bool _okToRedirect;
      switch (_currentusername)
      {
        case null:
        case "":
          // We should be signing in from this button
          _redirectUrl = BaseClasses.Configuration.ApplicationSettings.Current.SignInPageUrl;
          // Precondition: the configured URL starts with AppRootPath. For example,
          // "/App/Security/SignIn.aspx" with a root of "/App/" (length 5) gives Substring(4) =
          // "/Security/SignIn.aspx", which becomes "../Security/SignIn.aspx".
          _redirectUrl = ".." + _redirectUrl.Substring(BaseClasses.Configuration.ApplicationSettings.Current.AppRootPath.Length - 1);
          _okToRedirect = true;

          // Perform in a transaction so page will be ready for a redirect if none occurs
          try
          {
            DbUtils.StartTransaction();
            // ModifyRedirectUrl runs inside the transaction; the transaction is committed only if
            // that call returns without throwing.
            _redirectUrl = Page.ModifyRedirectUrl(_redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch (Exception _ex)
          {
            // On failure the transaction is rolled back, the page is flagged with ErrorOnPage, the
            // message is shown as a script alert, and the redirect is cancelled.
            Page.RollBackTransaction(sender);
            _okToRedirect = false;
            Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", _ex.Message);
          }
          finally
          {
            // EndTransaction runs on both the commit path and the rollback path.
            DbUtils.EndTransaction();
          }
          if (_okToRedirect)
          {
            // The redirect is kept outside the try block. By default Response.Redirect ends the
            // request with a thread abort, and inside the try that abort would reach the catch and
            // roll back.
            Response.Redirect(_redirectUrl);
          }
          break;
        default:
          // We should be signing out from this button
          _redirectUrl = BaseClasses.Configuration.ApplicationSettings.Current.SignedOutPageUrl;
          _redirectUrl = ".." + _redirectUrl.Substring(BaseClasses.Configuration.ApplicationSettings.Current.AppRootPath.Length - 1);
          // For example, "fr-FR" in session gives "../...?cultureui=fr-FR". A '?' is appended, so
          // the configured signed-out URL is expected to carry no query string of its own.
          if (!String.IsNullOrEmpty((string)Session["AppCultureUI"]))
          {
            _redirectUrl += "?cultureui=" + (string)Session["AppCultureUI"];
          }
          _okToRedirect = true;

          // Perform in a transaction so page will be ready for a redirect if none occurs
          try
          {
            DbUtils.StartTransaction();
            // LogOut runs inside the same transaction as the URL change, so an exception from it
            // rolls back and cancels the redirect.
            this.LogOut();
            _redirectUrl = Page.ModifyRedirectUrl(_redirectUrl, "", false);
            Page.CommitTransaction(sender);
          }
          catch (Exception _ex)
          {
            Page.RollBackTransaction(sender);
            _okToRedirect = false;
            Page.ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", _ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          if (_okToRedirect)
          {
            // Set only on the sign-out path, just before leaving the page.
            Page.ShouldSaveControlsToSession = true;
            Response.Redirect(_redirectUrl);
          }    
          break;
      }        
    }
    #endregion
    
    #region Section 4: This Section Contains Helper Functions used by the Control
        
    /// <summary>
    /// A transaction is opened and closed here only on the first request. On a child-window
    /// postback IsPostBack is true, so DataBind runs without a transaction from this method.
    /// Exceptions are shown as a script alert and are not rethrown.
    /// </summary>
    public void LoadData_Base()
    {
      try
      {
        if (!this.IsPostBack)
          DbUtils.StartTransaction();
        this.DataBind();
      } 
      catch (Exception ex) 
      {
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
      }
      finally
      {
        if (!this.IsPostBack)
          DbUtils.EndTransaction();
      }
    }
    
        // To customize, override this method in Header.ascx.cs
    private string EvaluateFormula_Base(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
      FormulaEvaluator _fe = new FormulaEvaluator();
      _fe.DataSource = dataSourceForEvaluate;      
      _fe.CallingControl = this;

      // The evaluator gets the record as its data source and this control as the caller; a null
      // result becomes an empty string, and any other result is returned through ToString.
      object result = _fe.Evaluate(formula);
      if (result == null)
        return "";
      return result.ToString();
    }

        // To customize, override this method in Header.ascx.cs
    public void SIOImage_Click_Base(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Sender is passed on so the page's commit and rollback calls receive the clicked control.
      this.SignInOutProceed(sender);
    }

        // To customize, override this method in Header.ascx.cs
    public void SignIn_Click_Base(object sender, System.EventArgs args)
    {
      this.SignInOutProceed(sender);
    }

    #endregion

    #region Section 5: Properties

        /// <summary>
        /// Each accessor searches the tree by ID and casts the result: a missing control gives
        /// null, and a control of another type throws InvalidCastException.
        /// </summary>
        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Image Divider0
      {
        get
        {
          return ((System.Web.UI.WebControls.Image)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_Divider0")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Image Divider1
      {
        get
        {
          return ((System.Web.UI.WebControls.Image)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_Divider1")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Image Divider2
      {
        get
        {
          return ((System.Web.UI.WebControls.Image)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_Divider2")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.DropDownList LanguageSelector
      {
        get
        {
          // Looked up without the leading underscore, unlike most of the other child controls
          // here.
          return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "LanguageSelector")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Image LeftImage
      {
        get
        {
          return ((System.Web.UI.WebControls.Image)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_LeftImage")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Image Logo
      {
        get
        {
          return ((System.Web.UI.WebControls.Image)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_Logo")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Image RightImage
      {
        get
        {
          return ((System.Web.UI.WebControls.Image)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_RightImage")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.LinkButton SignIn
      {
        get
        {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_SignIn")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Image SignInBarPrintButton
      {
        get
        {
          return ((System.Web.UI.WebControls.Image)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_SignInBarPrintButton")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.ImageButton SIOImage
      {
        get
        {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_SIOImage")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.HyperLink SkipNavigationLinks
      {
        get
        {
          return ((System.Web.UI.WebControls.HyperLink)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_SkipNavigationLinks")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.DropDownList ThemeSelector
      {
        get
        {
          // Like LanguageSelector, this lookup uses no underscore; Page_Load hides this selector
          // on every request.
          return ((System.Web.UI.WebControls.DropDownList)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ThemeSelector")));
        }
      }

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Label UserStatusLbl
      {
        get
        {
          // The text set by UserStatusInit stays on this label even though SignInButtonInit hides
          // it.
          return ((System.Web.UI.WebControls.Label)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_UserStatusLbl")));
        }
      }

    public override bool Visible
    {
      // The getter and setter pass straight through to the base Visible.
      get {return base.Visible;}
      set {base.Visible = value;}
    }

    public new BaseApplicationPage Page
    {
      get
      {
        // Hides the base Page with a cast, so hosting this control on a page that isn't a
        // BaseApplicationPage throws here; CurrentSecurity, ModifyRedirectUrl and the transaction
        // calls all go through this property.
        return ((BaseApplicationPage)base.Page);
      }
    }
    #endregion

  }
}
