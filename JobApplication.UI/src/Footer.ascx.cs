using System;
using System.Web;
using System.Data.OleDb;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;

namespace JobApplication.UI
{
  public class Footer : BaseApplicationUserControl, IFooter
  {

    #region Section 1: Control's Public Methods.
    
    // To customize, override this method in Footer.ascx.cs
    public Footer()
    {
      this.Initialize();
    }

    // To customize, override this method in Footer.ascx.cs
    public void LoadData()
    {
      this.LoadData_Base();
    }
    
    // To customize, override this method in Footer.ascx.cs
    public string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
      return this.EvaluateFormula_Base(formula, dataSourceForEvaluate);
    }
    
    // To customize, override this method in Footer.ascx.cs
    [System.Web.Services.WebMethod]
    public static object[] GetRecordFieldValue(string contextName, string tableName, string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetRecordFieldValue_Base(contextName, tableName, recordID, columnName, fieldName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    
    // To customize, override this method in Footer.ascx.cs
    [System.Web.Services.WebMethod]
    public static object[] GetImage(string contextName, string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      return GetImage_Base(contextName, tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    

    #endregion
  
  
    #region Section 2: Control Initialization.

    //Initialize Event Handler for the Page
    private void  Initialize()
    {
      this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    
    // To customize, override this method in Footer.ascx.cs
    protected virtual void Page_InitializeEventHandlers(object sender, System.EventArgs e)
    {
    }

    // Base Handler for PreRender
    private void Base_RegisterPostback()
    {
    }

    
    #region CLIENT POST BACK EVENT ABSTRACT.
    #endregion

    #endregion
    
    #region Section 3: Generated Event Handlers for Events.

    // To customize, override this method in Footer.ascx.cs
    protected virtual void Page_Load(object sender, System.EventArgs e)
    {
        
      if (!this.IsPostBack || Request["__EVENTTARGET"] == "ChildWindowPostBack")
      {
        this.LoadData();
      }
    }
        // To customize, override this method in Footer.ascx.cs
    public static object[] GetRecordFieldValue_Base(string contextName, string tableName, string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {

          
      // Replace '+' by ' ' in recID, if any.
      if (recordID != "")
        recordID = System.Web.HttpUtility.UrlDecode(recordID);

      // You may change the following code to customize the behavior
      string recID = recordID; // for example, recordID will have only active record among archived records for the current user
      string recValue = BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recID, columnName); // - get value for first record, if more than one record gets returned, currently.
      recValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(recValue);

      return new object[6] {title, recValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }

    // To customize, override this method in Footer.ascx.cs
    public static object[] GetImage_Base(string contextName, string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
      // You may change the following code to customize the behavior
      string recValue = String.Empty;
      if (contextName != null && contextName != "NULL" ) {
        recValue = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode("../Shared/ExportFieldValue.aspx?Context="+ contextName + "&Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID) + "\"/>"; // - get record value.
      } else {
        recValue = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode("../Shared/ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID) + "\"/>"; // - get record value.
      }

      
      return new object[6] {title, recValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar};
    }
    

    #endregion
    
    #region Section 4: This Section Contains Helper Functions used by the Control
        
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
    
        // To customize, override this method in Footer.ascx.cs
    private string EvaluateFormula_Base(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
      FormulaEvaluator _fe = new FormulaEvaluator();
      _fe.DataSource = dataSourceForEvaluate;      
      _fe.CallingControl = this;

      object result = _fe.Evaluate(formula);
      if (result == null)
        return "";
      return result.ToString();
    }

    #endregion

    #region Section 5: Properties

        [System.ComponentModel.Bindable(true), 
      System.ComponentModel.Category("Behavior"), 
      System.ComponentModel.DefaultValue(""),
      System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
      System.ComponentModel.NotifyParentProperty(true)]
      public System.Web.UI.WebControls.Literal Copyright
      {
        get
        {
          return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_Copyright")));
        }
      }

    public override bool Visible
    {
      get {return base.Visible;}
      set {base.Visible = value;}
    }

    public new BaseApplicationPage Page
    {
      get
      {
        return ((BaseApplicationPage)base.Page);
      }
    }
    #endregion

  }
}
