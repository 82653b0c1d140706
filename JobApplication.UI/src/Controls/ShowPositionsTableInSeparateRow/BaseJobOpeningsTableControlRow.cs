/*
 * Shows one job opening record as a read-only row inside a table placed under a position row. The
 * constructor hooks Init, Load and PreRender. Load registers the department link's click handler,
 * and PreRender, inside a database transaction, calls LoadData and DataBind to fetch the record by
 * its key and format four fields into literal and link controls. SaveData ties the record to the
 * enclosing PositionsTableControlRow, saves it when something changed, and flags this row and the
 * enclosing JobOpeningsTableControl to reload. IsNewRecord, CheckSum and the record key travel
 * between requests in view state.
 */
#region Using directives

using System;
using System.Collections;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;
using System.Web;
				
#endregion

namespace JobApplication.UI.Controls.ShowPositionsTableInSeparateRow
{
// Base class for the JobOpeningsTableControlRow control on the ShowPositionsTableInSeparateRow page. 
// Do not modify this class. Instead override any method in JobOpeningsTableControlRow.


public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
        #region "Event Handlers"

  /// <summary>
  /// Handlers are attached in the constructor, so Control_Load and Control_PreRender run for every
  /// instance on every request.
  /// </summary>
  public BaseJobOpeningsTableControlRow()
  {
    Init += new EventHandler(this.Control_Init);
    this.Load += new System.EventHandler(this.Control_Load);
    this.PreRender += new System.EventHandler(this.Control_PreRender);
  }

  protected virtual void Control_Init(object sender, System.EventArgs e)
  {

    // To customize, override this method in JobOpeningsTableControlRow.
  }

  /// <summary>
  /// The click handler is attached on each Load because event subscriptions are not kept between
  /// requests; the control is rebuilt every time.
  /// </summary>
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {

    // Read Only page.
    Page.LoadFocusScripts(this);

    // Register the event handlers.
    
          this.DepartmentID.Click+=new EventHandler(this.DepartmentID_Click);
  }

  /// <summary>
  /// RecordUniqueId holds the record's primary key as an XML string from view state. When it is
  /// present, the stored record is fetched. Otherwise DataSource becomes a new, unsaved
  /// JobOpeningsRecord.
  /// </summary>
  public virtual void LoadData()
  {
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
    {
      this.DataSource = JobOpeningsTable.GetRecord(this.RecordUniqueId, true);
      return;
    }
    this.DataSource = new JobOpeningsRecord();

  }

  /// <summary>
  /// Formats the four displayed fields first, then refreshes IsNewRecord and RecordUniqueId from
  /// the bound record.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null)
      return;

          this.SetDepartmentID();
          this.SetDescription();
          this.SetExpirationDate();
          this.SetOpenDate();

    // Get the primary keys of the record.
    this.IsNewRecord = true;
    // Only a record that already exists in storage updates the key. A new record leaves
    // IsNewRecord true and keeps any earlier RecordUniqueId.
    if (((BaseClasses.Data.BaseRecord)this.DataSource).IsCreated)
    {
      this.IsNewRecord = false;
      this.RecordUniqueId = ((BaseClasses.Data.PrimaryKeyRecord)this.DataSource).GetID().ToXmlString();
    
    }
    
  }

  /// <summary>
  /// Falls back to the column's default value, formatted by the column, when there is no record or
  /// the field is not specified.
  /// </summary>
  public virtual void SetDepartmentID()
  {
    if (DataSource != null && this.DataSource.DepartmentIDSpecified)
    {
      
      string formattedValue = this.DataSource.Format(JobOpeningsTable.DepartmentID);
        this.DepartmentID.Text = formattedValue;
    }
    else
        this.DepartmentID.Text = JobOpeningsTable.DepartmentID.Format(JobOpeningsTable.DepartmentID.DefaultValue);
  }
  public virtual void SetDescription()
  {
    if (DataSource != null && this.DataSource.DescriptionSpecified)
    {
      
      string formattedValue = this.DataSource.Format(JobOpeningsTable.Description);
      if(formattedValue != null)
      {
        // itemsLength is the description length capped at 100, so a 250-character text gives 100
        // and a 40-character text gives 40.
        int maxLength = 100;
        int itemsLength = formattedValue.Length;
        if(itemsLength > 100)
        {
          itemsLength = 100;
        }
        // Texts of 100 or more characters become a link showing the first 100 encoded characters
        // plus "...". Hovering it schedules a popup after 500 ms that fetches the full Description
        // through PageMethods.GetRecordFieldValue. A 40-character text fails this test and goes to
        // the else branch, where it is wrapped, HTML-encoded, in a one-cell table.
        if(formattedValue.Length >= maxLength)
        {
          // The record id is URL-encoded, and each backslash becomes four so it survives the
          // nested quoting inside the onmouseover script string.
          formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, itemsLength));
          if(itemsLength == 100)
            formattedValue += "...</a>";
          else
          {
            formattedValue += "</a>";
            formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
          }
        }
        else
        {
          if(itemsLength == 100)
          {
            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, itemsLength));
            formattedValue += "...";
          }
          else
            formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue) + "</td></tr></table>";
        }
      }
      // Description is a Literal, so this markup is written into the page as built.
      Description.Text = formattedValue;
    }
    else
        this.Description.Text = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
    // Blank output is replaced by a non-breaking space entity so the literal never renders as an
    // empty cell.
    if(this.Description.Text == null || this.Description.Text.Trim().Length == 0 )
      Description.Text = "&nbsp;";
  }
  public virtual void SetExpirationDate()
  {
    if (DataSource != null && this.DataSource.ExpirationDateSpecified)
    {
      
      string formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate);
      // Dates are HTML-encoded before going into the Literal, which writes its text into the page
      // unchanged.
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.ExpirationDate.Text = formattedValue;
    }
    else
        this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
    // Same blank-to-non-breaking-space rule as the description, applied to the expiration date.
    if(this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length == 0 )
      ExpirationDate.Text = "&nbsp;";
  }
  public virtual void SetOpenDate()
  {
    if (DataSource != null && this.DataSource.OpenDateSpecified)
    {
      
      string formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.OpenDate.Text = formattedValue;
    }
    else
        this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
    // Same blank-to-non-breaking-space rule, applied to the open date.
    if(this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length == 0 )
      OpenDate.Text = "&nbsp;";
  }
  
  /// <summary>
  /// Evaluates against the passed record, or against this row's DataSource when that argument is
  /// null. A null result gives an empty string. Any other result goes through
  /// BaseFormulaUtils.Format when a format is given, else through ToString.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate,string format)
  {
    FormulaEvaluator fe = new FormulaEvaluator();
    if(dataSourceForEvaluate == null)
       fe.DataSource = this.DataSource;
    else
       fe.DataSource = dataSourceForEvaluate;
    
    fe.CallingControl = this;
    
    object result = fe.Evaluate(formula);
    
    if(result == null)
      return "";
      
      if (format != null)
          return BaseFormulaUtils.Format(result, format);
      
    return result.ToString();
  }
  /// <summary>
  /// Evaluates against this row's record with no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula)
  {
    return EvaluateFormula(formula, this.DataSource,null);
  }
  /// <summary>
  /// Evaluates against the given record with no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
  {
    return EvaluateFormula(formula, dataSourceForEvaluate,null);
  }

  public virtual void RegisterPostback()
  {
    // To customize, override this method in JobOpeningsTableControlRow.
  
  }

  /// <summary>
  /// Order matters here. LoadData rebuilds DataSource, the parent supplies the foreign key, then
  /// Validate and GetUIData run before the change check. At this level Validate and the Get methods
  /// are empty hooks.
  /// </summary>
  public virtual void SaveData()
  {
    // Make sure that the record is in the session.
    this.LoadData();

    // Get the ParentRecord DataSource.
    PositionsTableControlRow parent = (PositionsTableControlRow)MiscUtils.GetParentControlObject(this, "PositionsTableControlRow");
    // The parent row is looked up by control name. It is loaded only if its DataSource is still
    // null. Without a parent record, the resource message Err:NoParentRecId is thrown instead of
    // saving.
    if(parent != null && parent.DataSource == null)
    {
      parent.LoadData();
    }

    if(parent == null || parent.DataSource == null)
    {
      throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
    }
    else
      this.DataSource.JobPosition = parent.DataSource.ID0;

    this.Validate();
    this.GetUIData();
    // Saves, and flags the enclosing JobOpeningsTableControl to reload, only when a field value
    // changed. The row itself is flagged for reload either way.
    if (this.DataSource.IsAnyValueChanged)
    {
      this.DataSource.Save();
      ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
      ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
    }
    this.DataChanged = true;
    this.ResetData = true;
  }

  public virtual void GetUIData()
  {
    this.GetDepartmentID();
    this.GetDescription();
    this.GetExpirationDate();
    this.GetOpenDate();
  }

  
  /// <summary>
  /// The Get methods are empty overridable hooks, so no value is read back from the page's controls
  /// in this class.
  /// </summary>
  public virtual void GetDepartmentID()
  {
            
  }
  public virtual void GetDescription()
  {
            
  }
  public virtual void GetExpirationDate()
  {
            
  }
  public virtual void GetOpenDate()
  {
            
  }
  


  /// <summary>
  /// Returns null here, which means no filter at this level.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    // To customize, override this method in JobOpeningsTableControlRow.
    return null;
  }

  public virtual void Validate()
  {
    // To customize, override this method in JobOpeningsTableControlRow.
  }

  /// <summary>
  /// A new record has no stored key, so it returns early. Otherwise the XML key in RecordUniqueId
  /// is turned back into a KeyValue, the record is deleted, and the enclosing table control is
  /// flagged to reload.
  /// </summary>
  public virtual void Delete()
  {
    if (this.IsNewRecord)
      return;

    KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
    JobOpeningsTable.DeleteRecord(pk);

    ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
    ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
  }

  /// <summary>
  /// A failure while reloading is shown as a JavaScript alert instead of escaping the page
  /// lifecycle. EndTransaction always runs in finally.
  /// </summary>
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      DbUtils.StartTransaction();
      this.RegisterPostback();

      // The record is reloaded and rebound only when the page has no error and there is a page
      // refresh or one of the row's change flags is set.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
      {
        this.LoadData();
        this.DataBind();
      }
    }
    catch (Exception ex)
    {
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  /// <summary>
  /// Values missing from view state leave the defaults in place: IsNewRecord true, CheckSum null.
  /// IsNewRecord is stored as the text "True" or "False", which Boolean.Parse reads back.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
    {
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    string myCheckSum = (string)this.ViewState["CheckSum"];
    if (myCheckSum != null && myCheckSum.Length > 0)
    {
      this.CheckSum = myCheckSum;
    }
  }

  /// <summary>
  /// Writes both values before base.SaveViewState, so they are part of the saved state.
  /// </summary>
  protected override object SaveViewState()
  {
    this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    this.ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }

  #endregion
  


  #region "Data Properties"

  
   private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
   public virtual System.Collections.Hashtable PreviousUIData
  {
    get
    {
      return this._PreviousUIData;
    }
    set
    {
      this._PreviousUIData = value;
    }
  }

  
  /// <summary>
  /// Starts true, so a row counts as new until DataBind sees a created record or view state says
  /// otherwise.
  /// </summary>
  private bool _IsNewRecord = true;
  public virtual bool IsNewRecord
  {
    get{
      return this._IsNewRecord;
    }
    set{
      this._IsNewRecord = value;
    }
  }

  
  private bool _DataChanged = false;
  public virtual bool DataChanged
  {
    get
    {
      return this._DataChanged;
    }
    set
    {
      this._DataChanged = value;
    }
  }
  private bool _ResetData = false;
  public virtual bool ResetData
  {
    get
    {
      return this._ResetData;
    }
    set
    {
      this._ResetData = value;
    }
  }

  /// <summary>
  /// Kept in view state under a fixed key, so it survives postbacks. DataSource is a plain field
  /// that is rebuilt each request.
  /// </summary>
  public string RecordUniqueId
  {
    get
    {
      return (string)this.ViewState["BaseJobOpeningsTableControlRow_Rec"];
    }
    set
    {
      this.ViewState["BaseJobOpeningsTableControlRow_Rec"] = value;
    }
  }

  private JobOpeningsRecord _DataSource;
  public JobOpeningsRecord DataSource
  {
    get
    {
    return this._DataSource;
    }
    set
    {
      this._DataSource = value;
    }
  }

  private string _checkSum;
  public virtual string CheckSum
  {
    get
    {
      return this._checkSum;
    }
    set
    {
      this._checkSum = value;
    }
  }


  private int _TotalPages;
  public virtual int TotalPages
  {
    get
    {
      return (int)this._TotalPages;
    }
    set
    {
      this._TotalPages = value;
    }
  }

  private int _PageIndex;
  public virtual int PageIndex
  {
    get
    {
      return this._PageIndex;
    }
    set
    {
      this._PageIndex = value;
    }
  }
  private bool _DisplayLastPage;
  public virtual bool DisplayLastPage
  {
    get
    {
      return this._DisplayLastPage;
    }
    set
    {
      this._DisplayLastPage = value;
    }
  }

  private BaseClasses.Data.KeyValue selectedParentKeyValue;
  public BaseClasses.Data.KeyValue SelectedParentKeyValue
  {
    get
    {
      return selectedParentKeyValue;
    }
    set
    {
      selectedParentKeyValue = value;
    }
  }

  #endregion

  #region "Helper Properties"
  
  /// <summary>
  /// Each access searches the child controls again by id. A control of another type makes the cast
  /// throw.
  /// </summary>
  public LinkButton DepartmentID
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "DepartmentID");
    }
  }

  public Literal Description
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "Description");
    }
  }

  public Literal ExpirationDate
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "ExpirationDate");
    }
  }

  public Literal OpenDate
  {
    get
    {
      return (Literal)MiscUtils.FindControlRecursively(this, "OpenDate");
    }
  }

  #endregion

  #region Public Methods

  /// <summary>
  /// The URL template holds a brace expression that names the department foreign key. The row
  /// expands it first, then the page. Any exception rolls back, marks the page as errored, shows an
  /// alert and cancels the redirect.
  /// </summary>
  public virtual void DepartmentID_Click(object sender, EventArgs args)
  {

    string url = "../Departments/ShowDepartments.aspx?Departments={JobOpeningsTableControlRow:FK:DepartmentsJobOpenings}";
    bool okToUpdate = true;
    try
    {

      DbUtils.StartTransaction();
      url = ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      this.Page.RollBackTransaction(sender);
      okToUpdate = false; 
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }

    if(okToUpdate)
    {
      // Requests that control state be saved to session before leaving the page.
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }

  }
  
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
       return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    /// <summary>
    /// An exception from GetRecord is ignored here. It only matters when the URL contains "{": with
    /// no record, that URL raises Err:RecDataSrcNotInitialized. A URL without braces is expanded
    /// even with a null record.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      JobOpeningsRecord rec = null;
      try
      {
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }
      if(url.IndexOf("{") >= 0 && rec == null)
      {
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
      }
      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the record already in memory, then a fetch by RecordUniqueId, and returns null when
    /// neither exists.
    /// </summary>
    public virtual JobOpeningsRecord GetRecord()
    {
      if(this.DataSource != null)
         return this.DataSource;
      
      if(this.RecordUniqueId != null) 
        return JobOpeningsTable.GetRecord(this.RecordUniqueId, true);
      
      return null;
      
    }
    
    /// <summary>
    /// Hides the base Page property with a cast to BaseApplicationPage, which throws if the hosting
    /// page is of another type.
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

  
// JobOpeningsTableControlRow class is at the end of the file.
public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
{
  // The BaseJobOpeningsTableControlRow implements code for a ROW within the
  // the JobOpeningsTableControl table.  The BaseJobOpeningsTableControlRow implements the DataBind and SaveData methods.

  // To customize, override this method in BaseJobOpeningsTableControlRow.
}


}
