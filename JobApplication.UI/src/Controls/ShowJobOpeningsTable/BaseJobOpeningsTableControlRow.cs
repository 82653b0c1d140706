/*
 * Shows one row of a job openings table and handles its delete and department-link actions.
 * LoadData fetches a JobOpeningsRecord by the key held in RecordUniqueId, or starts a blank record
 * when there is no key. DataBind then writes each formatted column into a child control found by
 * ID. PreRender reloads and rebinds inside a transaction whenever a refresh, DataChanged or
 * ResetData asks for it, unless the page already has an error. SaveData and Delete also flag the
 * parent JobOpeningsTableControl so the whole table rebinds. IsNewRecord, CheckSum and the record
 * key persist across postbacks through ViewState, while DataSource lives only for one request.
 */
#region Using directives

using System;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;

#endregion

  
namespace JobApplication.UI.Controls.ShowJobOpeningsTable
{
#region "Base Class BaseJobOpeningsTableControlRow"

/// <summary>
/// Row control base class; all its members are virtual or plain properties, so the derived
/// JobOpeningsTableControlRow can change any step.
/// </summary>
public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Handlers are attached in the constructor so they are already in place when the Init
        /// event fires.
        /// </summary>
        public BaseJobOpeningsTableControlRow()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
 
  }

  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    this.Page.LoadFocusScripts(this); 
    
   // The confirm text comes from the DeleteRecordConfirm resource; when the user cancels, onClick
   // returns false, so no postback happens and JobOpeningsRowDeleteButton_Click never runs.
   this.JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");

    // Event subscriptions are not kept between requests, so they are added again on every Load,
    // which comes before ASP.NET raises postback events.
    this.JobOpeningsRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsRowDeleteButton_Click);
    this.DepartmentID.Click += new EventHandler(this.DepartmentID_Click);
  }

  /// <summary>
  /// An empty or missing key gives a new, unsaved record, so DataBind then shows column defaults
  /// and IsNewRecord stays true.
  /// </summary>
  public virtual void LoadData()
  {
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      DataSource = BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
    else
      DataSource = new JobApplication.Business.JobOpeningsRecord();
  }

  public override void DataBind()
  {
    base.DataBind();

    // Without a record nothing is bound, and IsNewRecord and RecordUniqueId keep their earlier
    // values.
    if (this.DataSource == null)
      return;

    // Call the Set methods for all the columns
        SetDepartmentID();
      SetDescription();
      SetExpirationDate();
      SetJobPosition();
    

    SetLabel(); 
    SetOpenDate();

    // IsNewRecord is true by default and becomes false only for a record that exists;
    // RecordUniqueId is then rewritten as the XML key string that Delete later parses with
    // KeyValue.XmlToKey.
    IsNewRecord = true;
    if (DataSource.IsCreated)
      {
        IsNewRecord = false;
        RecordUniqueId = DataSource.GetID().ToXmlString();
      }
    
  }

    public virtual void SetDepartmentID()
  {
    if (this.DataSource != null && this.DataSource.DepartmentIDSpecified)
  {
    // A specified value is formatted by the record; an unspecified one falls back to the column's
    // formatted default.
    string formattedValue = this.DataSource.Format(JobOpeningsTable.DepartmentID );
    this.DepartmentID .Text = formattedValue;
      }
    else
      this.DepartmentID.Text = JobOpeningsTable.DepartmentID.Format(JobOpeningsTable.DepartmentID.DefaultValue);
  }
    public virtual void SetDescription()
  {
    if (this.DataSource != null && this.DataSource.DescriptionSpecified)
  {
    string formattedValue = this.DataSource.Format(JobOpeningsTable.Description );
    if(formattedValue != null) 
      {
      // Values of 100 characters or more go into the popup-link branch, and shorter ones are only
      // encoded. For example, a value of exactly 100 characters shows all 100 characters followed
      // by "...".
      int maxLength = 100;
      
      int formattedValueLength = formattedValue.Length;

      // formattedValueLength is the cut point and never exceeds 100.
      if (formattedValueLength > maxLength) {
        formattedValueLength = maxLength;
      }
      
      if (formattedValue.Length >= maxLength) {
      
    // Texts over 100 characters are cut to their first 100 characters, HTML-encoded, inside a
    // link whose hover popup fetches the full Description by record ID. For example, 150
    // characters show 100 characters plus "...".
    formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace(@"\", @"\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));          
        if (formattedValueLength == maxLength) {
          formattedValue += "...</a>";
        }
        else {
          formattedValue += "</a>";
          formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";  
        }
      }
      else if (formattedValueLength == maxLength) 
        {
          formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
          formattedValue += "...";
      }
      else {
          // Text under 100 characters is HTML-encoded in full and wrapped in a table with no
          // spacing or border.
          formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue) + "</td></tr></table>";  
      }
    }
    this.Description .Text = formattedValue;
    } 
    else 
      this.Description.Text = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
    // "&nbsp;" keeps an empty value from rendering as an empty cell.
    if (this.Description.Text == null || this.Description.Text.Trim().Length == 0) {
      this.Description.Text = "&nbsp;";
    }
  }
    public virtual void SetExpirationDate()
  {
    if (this.DataSource != null && this.DataSource.ExpirationDateSpecified)
  {
    string formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate );
        // Literal writes its text as raw markup, so the formatted date is HTML-encoded first.
        formattedValue = HttpUtility.HtmlEncode(formattedValue);

    this.ExpirationDate .Text = formattedValue;
      }
    else
      this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
    // A blank result becomes "&nbsp;" so the cell still renders.
    if (this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length == 0) {
      this.ExpirationDate.Text = "&nbsp;";
    }
  }
    public virtual void SetJobPosition()
  {
    if (this.DataSource != null && this.DataSource.JobPositionSpecified)
  {
    string formattedValue = this.DataSource.Format(JobOpeningsTable.JobPosition );
        formattedValue = HttpUtility.HtmlEncode(formattedValue);

    this.JobPosition .Text = formattedValue;
      }
    else
      this.JobPosition.Text = JobOpeningsTable.JobPosition.Format(JobOpeningsTable.JobPosition.DefaultValue);
    if (this.JobPosition.Text == null || this.JobPosition.Text.Trim().Length == 0) {
      this.JobPosition.Text = "&nbsp;";
    }
  }
  
  
  public virtual void SetLabel()
  {
    // The formula is a string literal, so Label always receives "<br>".
    Label.Text = EvaluateFormula("\"<br>\"");
  }
    public virtual void SetOpenDate()
  {
    if (this.DataSource != null && this.DataSource.OpenDateSpecified)
  {
    string formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate );
        formattedValue = HttpUtility.HtmlEncode(formattedValue);

    this.OpenDate .Text = formattedValue;
      }
    else
      this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
    if (this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length == 0) {
      this.OpenDate.Text = "&nbsp;";
    }
  }

  /// <summary>
  /// A null dataSourceForEvaluate falls back to this row's DataSource. A null result gives an empty
  /// string. A non-null format goes through BaseFormulaUtils.Format, otherwise the result's
  /// ToString is returned.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, String format)
  {
    FormulaEvaluator formEval = new FormulaEvaluator();
    if (null == dataSourceForEvaluate)
    {
      formEval.DataSource = this.DataSource;
    }
    else
    {
      formEval.DataSource = dataSourceForEvaluate;
    }

    formEval.CallingControl = this;

    object value = formEval.Evaluate(formula);

    if (value == null)
      return "";

    if (format != null)
      return BaseFormulaUtils.Format(value, format);

    return value.ToString();
  }

  /// <summary>
  /// Evaluates against this row's record with no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula)
  {

    return this.EvaluateFormula(formula, this.DataSource, null);
  }

  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
  {
    return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
  }

  
  public virtual void RegisterPostback()
  {
    
  }

    /// <summary>
    /// LoadData runs first, so the record is fetched again, or created new, before UI values are
    /// read into it. Validate and GetUIData run in that order.
    /// </summary>
    public virtual void SaveData()
  {
    LoadData();
    this.Validate();
    this.GetUIData();
    // The record is saved only when a value changed; only then is the parent table flagged to
    // reload.
    if (this.DataSource.IsAnyValueChanged)
        {
        this.DataSource.Save();
        ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
        ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
      }
    
    // These row flags are set even when nothing was saved, so the next PreRender reloads and
    // rebinds this row.
    this.DataChanged = true;
    this.ResetData = true;

  }

  
  /// <summary>
  /// Reads each editable column from the UI into DataSource, in column order.
  /// </summary>
  public virtual void GetUIData()
  {
    this.GetDepartmentID();
    this.GetDescription();
    this.GetExpirationDate();
    this.GetJobPosition();
    this.GetOpenDate();
  }

    public virtual void GetDepartmentID()
  {
      }
    public virtual void GetDescription()
  {
      }
    public virtual void GetExpirationDate()
  {
      }
    public virtual void GetJobPosition()
  {
      }
    public virtual void GetOpenDate()
  {
      }

  /// <summary>
  /// Returns null; this row builds no filter of its own.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    return null;
  }

 
   public virtual void Validate()
  {
    
  }

  /// <summary>
  /// A row that was never saved has no key to delete, so it returns without touching the database
  /// or the parent.
  /// </summary>
  public virtual void Delete()
  {
    if (IsNewRecord)
      return;

    KeyValue pkValue = KeyValue.XmlToKey(RecordUniqueId);
    // The key comes from the XML string that DataBind stored in RecordUniqueId.
    JobOpeningsTable.DeleteRecord(pkValue);
    ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
    ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
  }

  /// <summary>
  /// Reload and rebind happen inside one transaction. An exception is shown as a JavaScript alert
  /// rather than failing the page, and EndTransaction always runs.
  /// </summary>
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try {
       DbUtils.StartTransaction();

       this.RegisterPostback();
       
       // When ErrorOnPage is set, the row keeps its current values instead of reloading them.
       if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
       {
           this.LoadData();
       this.DataBind();
       }
    }
    catch (Exception ex) {
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }

  }
  
  /// <summary>
  /// Missing or empty ViewState entries leave the defaults in place, with IsNewRecord staying true.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    string myCheckSum = (string)ViewState["CheckSum"];
    if (myCheckSum != null && myCheckSum.Length > 0)
      this.CheckSum = myCheckSum;
  }

  protected override object SaveViewState()
  {
    // The values are stored before base.SaveViewState so they go into the saved state; IsNewRecord
    // is kept as a string and parsed back with Boolean.Parse.
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }

  

    private bool _DataChanged = false;
    private bool _ResetData = false;
    
    private JobApplication.Business.JobOpeningsRecord _DataSource = null;

    /// <summary>
    /// Kept in ViewState under a fixed key, so the record key survives postbacks while DataSource
    /// does not.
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
  
    private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    public virtual System.Collections.Hashtable PreviousUIData
    {
      
      get {
        return _PreviousUIData;
      }
      set {
        _PreviousUIData = value;
      }
      
    }

    /// <summary>
    /// A plain field, null at the start of each request until LoadData or a caller sets it.
    /// </summary>
    public JobApplication.Business.JobOpeningsRecord DataSource
    {
      get
      {
        return _DataSource;
      }
      set
      {
        _DataSource = value;
      }
    }
  
    private bool _IsNewRecord = true;
    public virtual bool IsNewRecord
    {
      get
      {
        return _IsNewRecord;
      }
      set
      {
        _IsNewRecord = value;
      }
    }
    
    public virtual bool DataChanged
    {
      get
      {
        return _DataChanged;
      }
      set
      {
        _DataChanged = value;
      }
    }

    public virtual bool ResetData
    {
      get
      {
        return _ResetData;
      }
      set
      {
        _ResetData = value;
      }
    }


  private string _checkSum;
  public virtual string CheckSum
  {
    get
    {
      return _checkSum;
    }
    set
    {
      _checkSum = value;
    }
  }

  /// <summary>
  /// Deletes this row's record in a transaction. On a page refresh the delete is skipped, so a
  /// re-posted request cannot delete twice, but the commit still runs.
  /// </summary>
  public virtual void JobOpeningsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

      if (!this.Page.IsPageRefresh)
      {
        this.Delete();
      }
    
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      // On failure the work is rolled back and ErrorOnPage is set, which stops PreRender from
      // rebinding. The message is shown as an alert.
      this.Page.RollBackTransaction(sender);
    this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    
  }
  
  /// <summary>
  /// Builds the department page URL and redirects to it. The braced token is filled in first from
  /// this row's record through ModifyRedirectUrl, then by the page's own substitution.
  /// </summary>
  public virtual void DepartmentID_Click(object sender, EventArgs args)
  {
    
      string url;
      bool invokeNext = true;
      System.Exception exp = null;

      url = "../Departments/ShowDepartments.aspx?Departments={JobOpeningsTableControlRow:FK:DepartmentsJobOpenings}";
      try {
        DbUtils.StartTransaction();

        url = ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        invokeNext = false;
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {
        DbUtils.EndTransaction();
      }

  // The redirect happens only when building the URL succeeded; ShouldSaveControlsToSession is set
  // just before it.
  if (invokeNext) {
    this.Page.ShouldSaveControlsToSession = true;
    this.Page.Response.Redirect(url);
  }
  else if (exp != null && !invokeNext)
  {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
  }
  }
    
  /// <summary>
  /// Hides the base Page with a cast to BaseApplicationPage, so an InvalidCastException is thrown
  /// if the control is hosted on any other page type.
  /// </summary>
  public BaseApplicationPage Page
  {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }

    private bool _DisplayLastPage = false;
    public virtual bool DisplayLastPage
    {
      get
      {
        return _DisplayLastPage;
      }
      set
      {
        _DisplayLastPage = value;
      }
    }

    

    private int _TotalPages = 0;
    public virtual int TotalPages
    {
      get
      {
        return _TotalPages;
      }
      set
      {
        _TotalPages = value;
      }
    }

    private int _PageIndex = 0;
    public virtual int PageIndex
    {
      get
      {
        return _PageIndex;
      }
      set
      {
        _PageIndex = value;
      }
    }

    private KeyValue selectedParentKeyValue;

    public KeyValue SelectedParentKeyValue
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
    

    /// <summary>
    /// The page performs the substitution, with this row passed as the context control.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

  /// <summary>
  /// Errors from GetRecord are swallowed. A missing record is an error only when the URL contains a
  /// '{' token to fill; URLs without braces pass through with a null record.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    
      JobApplication.Business.JobOpeningsRecord rec = null;
            try {
        rec = GetRecord();
        }
        catch (Exception) {
        }
    if (rec == null && url.IndexOf("{") >= 0)
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));

    return EvaluateExpressions(url, arg, rec, bEncrypt);
  }

  /// <summary>
  /// Returns the in-memory DataSource first, then fetches the record by RecordUniqueId. With
  /// neither, it throws a localized "Err:RetrieveRec" message.
  /// </summary>
  public virtual JobApplication.Business.JobOpeningsRecord GetRecord()
  {

    if (this.DataSource != null)
      return this.DataSource;

    if (this.RecordUniqueId != null)
      return JobOpeningsTable.GetRecord(this.RecordUniqueId, true);

    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
  }

  
    /// <summary>
    /// Each access searches this row's control tree by ID; the same pattern is used for every child
    /// control below.
    /// </summary>
    public LinkButton DepartmentID {
    get {
      return ((LinkButton)(MiscUtils.FindControlRecursively(this, "DepartmentID")));
    }
  }
    

    public Literal Description {
    get {
      return ((Literal)(MiscUtils.FindControlRecursively(this, "Description")));
    }
  }

    

    public Literal ExpirationDate {
    get {
      return ((Literal)(MiscUtils.FindControlRecursively(this, "ExpirationDate")));
    }
  }

    

    public CheckBox JobOpeningsRecordRowSelection {
    get {
      return ((CheckBox)(MiscUtils.FindControlRecursively(this, "JobOpeningsRecordRowSelection")));
    }
  }

    public ImageButton JobOpeningsRowDeleteButton {
    get {
      return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsRowDeleteButton")));
    }
  }

    

    public Literal JobPosition {
    get {
      return ((Literal)(MiscUtils.FindControlRecursively(this, "JobPosition")));
    }
  }

    public Label Label {
    get {
      return ((Label)(MiscUtils.FindControlRecursively(this, "Label")));
    }
  }
  
    

    public Literal OpenDate {
    get {
      return ((Literal)(MiscUtils.FindControlRecursively(this, "OpenDate")));
    }
  }
}

#endregion

  
#region "Class JobOpeningsTableControlRow"

  
/// <summary>
/// Adds no members, so all behavior comes from the base class; its virtual members can be
/// overridden here.
/// </summary>
public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
{
        public JobOpeningsTableControlRow()
  {
  }
}

#endregion

  
} // namespace JobApplication.UI.Controls.ShowJobOpeningsTable
