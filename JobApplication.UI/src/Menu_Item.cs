/*
 * A menu item user control. Its constructor hooks Init and Load: Init wires the Click of the
 * "_Button" link button to a handler that does nothing, and Load binds data on first requests or
 * child-window postbacks. Two static page methods return six-slot arrays for popups, holding
 * either an HTML-encoded field value or an image tag. Most public methods just delegate to a _Base
 * counterpart.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI
{
  #region Section 1: Place your customizations here.

  #endregion

  #region Section 2: Do not modify this section.""

public class Menu_Item : BaseApplicationUserControl, IMenu_Item
{
  #region Event Handlers

  /// <summary>
  /// Registering the Init and Load handlers at construction puts them in place before the page
  /// lifecycle raises those events.
  /// </summary>
  public Menu_Item()
  {
    this.Initialize();
  }
  public void LoadData()
  {
    // To customize, override this method in BaseApplicationUserControl.
    LoadData_Base();
  }
  
  public string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
  {
    // To customize, override this method in BaseApplicationUserControl.
    return EvaluateFormula_Base(formula, dataSourceForEvaluate);
  }

  /// <summary>
  /// Page method that returns the data for a field popup, in the order title, HTML-encoded value,
  /// persist, width, height, scrollbar.
  /// </summary>
  [System.Web.Services.WebMethod()]
  public static object[] GetRecordFieldValue(string contextName, string tableName, 
    string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, 
    int popupWindowWidth, bool popupWindowScrollBar)
  {
    // To customize, override this method in Menu_Item.
    return GetRecordFieldValue_Base(contextName, tableName, recordID,  
        columnName, fieldName, title, persist, popupWindowHeight, 
        popupWindowWidth, popupWindowScrollBar);
  }

  /// <summary>
  /// Page method that returns an image tag for a popup, in the same six-slot order as
  /// GetRecordFieldValue.
  /// </summary>
  [System.Web.Services.WebMethod()]
  public static object[] GetImage(string contextName, string tableName, 
    string recordID, string columnName, string title, bool persist, int popupWindowHeight, 
    int popupWindowWidth, bool popupWindowScrollBar)
  {
    // To customize, override this method in Menu_Item.
    return GetImage_Base(contextName, tableName, recordID,  
        columnName, title, persist, popupWindowHeight, 
        popupWindowWidth, popupWindowScrollBar);
  }

  public void Button_Click(object sender, System.EventArgs args)
  {
    // To customize, override this method in Menu_Item.
    Button_Click_Base(sender, args);
  }

  private void Initialize()
  {
    this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
    this.Load += new System.EventHandler(this.Page_Load);
  }

  protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
  {
    
    // Button resolves to the child control with ID "_Button", found by recursive search, so that
    // control must exist by Init.
    Button.Click += new System.EventHandler(this.Button_Click);
    
  }

  // To customize, override this method in Menu_Item.
  private void Base_RegisterPostback()
  {
    
  }

  // To customize, override this method in Menu_Item.
  protected virtual void Page_Load(object sender, System.EventArgs e)
  {
    // On an ordinary postback the data is left as restored from view state; only a first request
    // or a postback whose event target is "ChildWindowPostBack" binds again.
    if(IsPostBack && Request["__EVENTTARGET"] != "ChildWindowPostBack")
      return ;

    this.LoadData();
  }
  #endregion Event Handlers

  #region Methods

  public static object[] GetRecordFieldValue_Base(string contextName, string tableName, 
    string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, 
    int popupWindowWidth, bool popupWindowScrollBar)
  {
    // An empty record ID skips URL-decoding; any other value is decoded before the lookup.
    if(recordID != "")
      recordID = HttpUtility.UrlDecode(recordID);

    //get the field value
    string fieldValue = MiscUtils.GetFieldData(tableName, recordID, columnName);
    fieldValue = NetUtils.EncodeStringForHtmlDisplay(fieldValue);

    // Width comes before height here, the reverse of the parameter order.
    return new object[] {title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
  }

  public static object[] GetImage_Base(string contextName, string tableName, 
    string recordID, string columnName, string title, bool persist, int popupWindowHeight, 
    int popupWindowWidth, bool popupWindowScrollBar)
  {
    string fieldValue;

    // The Context query parameter is added only when contextName is neither null nor the text
    // "NULL"; table, column and record are concatenated as given.
    if(contextName != null && contextName != "NULL")
      fieldValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Context=" + contextName + "&Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID + "\"/>";
    else
      fieldValue = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID + "\"/>";
    
    return new object[] {title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
  }

  public void LoadData_Base()
  {
    try
    {
      //  If this Is the first request
      if (!IsPostBack)
      {
        // The transaction starts only on the first request, matching the EndTransaction in
        // finally, so a postback neither opens nor closes one.
        DbUtils.StartTransaction();
      }

      //  Calls the Data Binding method
      this.DataBind();
    }
    catch (Exception ex)
    {
      // A binding failure is shown to the user as a script alert carrying the exception message
      // instead of propagating.
      MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
    }
    finally
    {
      //  If this Is the first request
      if (!IsPostBack)
      {
        DbUtils.EndTransaction();
      }
    }
  }

  private string EvaluateFormula_Base(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
  {
    FormulaEvaluator fe = new FormulaEvaluator();
    fe.DataSource = dataSourceForEvaluate;
    fe.CallingControl = this;

    object result = fe.Evaluate(formula);

    // A null result from the evaluator becomes an empty string.
    if(result == null)
      return "";
    return result.ToString();
  }

  public void Button_Click_Base(object sender, System.EventArgs args)
  {
  }

  #endregion Methods
  
  #region Custom Methods

  
  [Category("Behavior")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [Bindable(true),DefaultValue("")]
  [NotifyParentProperty(true)]
  public LinkButton Button
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "_Button");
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
  /// <summary>
  /// Hides the inherited Page to return it cast to BaseApplicationPage; the cast throws if the
  /// hosting page is of another type.
  /// </summary>
  public new BaseApplicationPage Page
  {
    get
    {
      return (BaseApplicationPage)base.Page;
    }
  }
  #endregion
}

  #endregion
}
