/*
 * Shows one job-opening record as a row of a table and handles the actions on that row. The
 * constructor attaches the Init, Load and PreRender handlers. Load adds a delete confirmation and
 * the click handlers. PreRender, inside a database transaction, reloads the record through
 * LoadData and rebinds it with DataBind when the page is refreshed or the DataChanged or ResetData
 * flag is set. The record key, IsNewRecord and CheckSum are kept in ViewState between postbacks,
 * while the record object itself is not. SaveData and the update-panels button also act on the
 * ApplicationsTableControl found on the page: the first saves it, and the second resets it after
 * storing the selected row's key in session.
 */
#region "Imports"

using System; 
using System.Collections; 
using System.Web;
using System.Web.Security;
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 

using BaseClasses;
using BaseClasses.Data; 
using BaseClasses.Utils; 
using JobApplication;
using JobApplication.Business;
using JobApplication.Data;
 


#endregion

  
namespace JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow
{
using System.Data.Common;
  

#region "Class BaseJobOpeningsTableControlRow"

/// <summary>
/// Per-row state: DataSource is the record object being shown, RecordUniqueId is its key in XML
/// form, and the DataChanged and ResetData flags tell PreRender to reload. Most members are virtual
/// so JobOpeningsTableControlRow can override them.
/// </summary>
public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
        #region "Class Constructor"

  /// <summary>
  /// The handlers are attached in the constructor, so every instance gets them, subclasses
  /// included. Because the handler methods are virtual, an override in a subclass runs in place of
  /// these.
  /// </summary>
  public BaseJobOpeningsTableControlRow()
  {
    this.Init += new EventHandler(Control_Init);  
    this.Load += new System.EventHandler(this.Control_Load) ;           
    this.PreRender += new EventHandler(Control_PreRender);
  } 

#endregion

        #region "Event Handlers"

  protected virtual void Control_Init (object sender, System.EventArgs e) {  
  } // Control_Init
        
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    Page.LoadFocusScripts(this);
	  
		  
      // Control attributes are localized for the UI Culture.
    
    this.JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + ((BaseApplicationPage)Page).GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
	
      
      // Setup the event handlers.
  
    this.JobOpeningsRowDeleteButton.Click += new ImageClickEventHandler(this.JobOpeningsRowDeleteButton_Click);
    // Event subscriptions are not kept between requests, so they are attached again on every Load.
    // Load runs before ASP.NET raises postback events, so the click handlers are in place in time.
    this.JobOpeningsRowUpdatePanelsButton.Click += new ImageClickEventHandler(this.JobOpeningsRowUpdatePanelsButton_Click);
    this.DepartmentID.Click += new System.EventHandler(this.DepartmentID_Click);
      
  } // Control_Load


#endregion

        #region "Public Members"
        
  /// <summary>
  /// A non-empty RecordUniqueId reloads the stored record from BaseJobOpeningsTable. A null or
  /// empty id gives a fresh, unsaved record, so the DataBind that follows leaves IsNewRecord true.
  /// </summary>
  public virtual void LoadData()
  {
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
			
        this.DataSource = BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
    
    } else {

        // if this is a new record, create an instance of the Record object

        this.DataSource = new JobApplication.Business.JobOpeningsRecord();
    
    }

  } // of LoadData
   
  public override void DataBind()
  {
    base.DataBind();
    
    // Without a record no field is set, and IsNewRecord and RecordUniqueId keep whatever values
    // they had before.
    if (this.DataSource == null) {
      return;
    }
    
    this.SetDepartmentID();
    this.SetDescription();
    this.SetExpirationDate();
    this.SetJobPosition();
    this.SetOpenDate();
    // IsNewRecord is assumed true and is cleared only for a record that already exists.
    // RecordUniqueId is refreshed from that record's key so that LoadData and Delete on a later
    // postback can find it again.
    this.IsNewRecord = true;
    
    if (this.DataSource.IsCreated)
    {
        this.IsNewRecord = false;

        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        
    }
          
  } // DataBind

  
  /// <summary>
  /// A specified value is formatted through the record. Otherwise the column's default value is
  /// formatted. There is no &amp;nbsp; substitution here, so an empty value leaves the link text
  /// empty.
  /// </summary>
  public virtual void SetDepartmentID() {
  
    // Setup the DepartmentID in the UI  by using the Record object data.
    // use DataSource for specific value or data source control to bind

    if (this.DataSource != null && this.DataSource.DepartmentIDSpecified)
    {
      string formattedValue = this.DataSource.Format(BaseJobOpeningsTable.DepartmentID);
            this.DepartmentID.Text = formattedValue;
    }
    else
    {
      this.DepartmentID.Text=BaseJobOpeningsTable.DepartmentID.Format(BaseJobOpeningsTable.DepartmentID.DefaultValue);
    }
    
  } // SetDepartmentID
  
  
  
  public virtual void SetDescription() {
  
    // Setup the Description in the UI  by using the Record object data.
    // use DataSource for specific value or data source control to bind

    if (this.DataSource != null && this.DataSource.DescriptionSpecified)
    {
      string formattedValue = this.DataSource.Format(BaseJobOpeningsTable.Description);
      if (formattedValue != null) {

					// length is the text length capped at 100. For example, 150 characters become
					// a popup anchor showing the first 100 encoded characters followed by "...".
					// Exactly 100 characters also takes the anchor path and also gets "...". 40
					// characters become the full encoded text inside a one-cell table.
					int maxLength=100;
					int length=formattedValue.Length;
					if (length > 100) {
						length=100;
					}
					if (formattedValue.Length >= maxLength) {
						// The record id is URL-encoded before it is placed inside the nested
						// quoted script strings of the onmouseover attribute. On mouseover, the
						// page method fetches the record's full Description field for the popup.
						formattedValue="<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
						if (length == 100) {
							formattedValue += "...</a>";
						} else {
							formattedValue += "</a>";
							formattedValue="<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
						}
					} else if (length == 100) {
						formattedValue=NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
						formattedValue += "...";
					} else {
						formattedValue="<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue) + "</td></tr></table>";		
					}
				}
        // A null formatted value is stored as is here and is then replaced by &nbsp; in the check
        // below.
        this.Description.Text = formattedValue;
    }
    else
    {
      this.Description.Text=BaseJobOpeningsTable.Description.Format(BaseJobOpeningsTable.Description.DefaultValue);
    }
			
    // Empty or whitespace text becomes a non-breaking space so the cell still renders content.
    if (this.Description.Text == null || this.Description.Text.Trim().Length == 0) {
      this.Description.Text = "&nbsp;";
    }
    
  } // SetDescription
  
  
  
  public virtual void SetExpirationDate() {
  
    // Setup the ExpirationDate in the UI  by using the Record object data.
    // use DataSource for specific value or data source control to bind

    if (this.DataSource != null && this.DataSource.ExpirationDateSpecified)
    {
      string formattedValue = this.DataSource.Format(BaseJobOpeningsTable.ExpirationDate);
      // The value is HTML-encoded here because the Literal writes its text into the page without
      // encoding it. The default-value branch below is not encoded.
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.ExpirationDate.Text = formattedValue;
    }
    else
    {
      this.ExpirationDate.Text=BaseJobOpeningsTable.ExpirationDate.Format(BaseJobOpeningsTable.ExpirationDate.DefaultValue);
    }
			
    if (this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length == 0) {
      this.ExpirationDate.Text = "&nbsp;";
    }
    
  } // SetExpirationDate
  
  
  
  public virtual void SetJobPosition() {
  
    // Setup the JobPosition in the UI  by using the Record object data.
    // use DataSource for specific value or data source control to bind

    if (this.DataSource != null && this.DataSource.JobPositionSpecified)
    {
      string formattedValue = this.DataSource.Format(BaseJobOpeningsTable.JobPosition);
      // This follows the same pattern as SetExpirationDate: encode the specified value, format the
      // default otherwise, and use &nbsp; when the result is blank.
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.JobPosition.Text = formattedValue;
    }
    else
    {
      this.JobPosition.Text=BaseJobOpeningsTable.JobPosition.Format(BaseJobOpeningsTable.JobPosition.DefaultValue);
    }
			
    if (this.JobPosition.Text == null || this.JobPosition.Text.Trim().Length == 0) {
      this.JobPosition.Text = "&nbsp;";
    }
    
  } // SetJobPosition
  
  
  
  public virtual void SetOpenDate() {
  
    // Setup the OpenDate in the UI  by using the Record object data.
    // use DataSource for specific value or data source control to bind

    if (this.DataSource != null && this.DataSource.OpenDateSpecified)
    {
      string formattedValue = this.DataSource.Format(BaseJobOpeningsTable.OpenDate);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.OpenDate.Text = formattedValue;
    }
    else
    {
      this.OpenDate.Text=BaseJobOpeningsTable.OpenDate.Format(BaseJobOpeningsTable.OpenDate.DefaultValue);
    }
			
    if (this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length == 0) {
      this.OpenDate.Text = "&nbsp;";
    }
    
  } // SetOpenDate
  

  /// <summary>
  /// A null dataSourceForEvaluate falls back to this row's record. A null result returns an empty
  /// string. A non-null format sends the result through BaseFormulaUtils.Format; otherwise ToString
  /// is used. CallingControl gives the evaluator access to this row.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
  {
    FormulaEvaluator evaluator = new FormulaEvaluator();
    if (dataSourceForEvaluate == null)
    {
      evaluator.DataSource = this.DataSource;
    }
    else
    {
      evaluator.DataSource = dataSourceForEvaluate;
    }
    evaluator.CallingControl = this;

    object resultObj = evaluator.Evaluate(formula);
    if (resultObj == null)
    {
      return "";
    }

    if (format != null)
    {
      return JobApplication.Data.BaseFormulaUtils.Format(resultObj, format);
    }
    return resultObj.ToString();
  }

  /// <summary>
  /// Uses this row's record and no format, so the raw result's ToString is returned.
  /// </summary>
  public virtual string EvaluateFormula(string formula)
  {
    return this.EvaluateFormula(formula, this.DataSource, null);
  }

  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
  {
    return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
  }


  /// <summary>
  /// Kept in ViewState under a key specific to this control so it survives postbacks. DataBind sets
  /// it from the record key's XML form, and Delete parses it back into a key.
  /// </summary>
  public string RecordUniqueId
  {
    get {
        return (string)this.ViewState["BaseJobOpeningsTableControlRow_Rec"];
    }
    set
    {
        this.ViewState["BaseJobOpeningsTableControlRow_Rec"] = value;
    }
  }
  
  /// <summary>
  /// Defaults to true. SaveViewState and LoadViewState carry it between requests as the string form
  /// of the Boolean.
  /// </summary>
  private bool _IsNewRecord = true;
  public virtual bool IsNewRecord
  {
    get {
        return this._IsNewRecord;
    }
    set
    {
        this._IsNewRecord = value;
    }
  }

  
  private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();

  public virtual System.Collections.Hashtable PreviousUIData
  {
    get {
        return this._PreviousUIData;
    }
    set
    {
        this._PreviousUIData = value;
    }
  }
  


  /// <summary>
  /// Setting either DataChanged or ResetData makes PreRender reload and rebind the row, unless the
  /// page has an error. SaveData sets both.
  /// </summary>
  public virtual bool DataChanged
  {
    get {
        return this._DataChanged;
    }
    set
    {
        this._DataChanged = value;
    }
  }
  
  public virtual bool ResetData
  {
    get {
        return this._ResetData;
    }
    set
    {
        this._ResetData = value;
    }
  }
  
  private bool _DataChanged = false;
  private bool _ResetData = false;


    
    // The Record corresponding to the current row in the control.
    // Set this record object to populate this row with data.

  private JobApplication.Business.JobOpeningsRecord _DataSource;

  /// <summary>
  /// Not stored in ViewState. After a postback it stays null until LoadData runs, and GetRecord
  /// then falls back to RecordUniqueId.
  /// </summary>
  public JobApplication.Business.JobOpeningsRecord DataSource
  {
    get {
          return _DataSource;
    }
    
    set {
          _DataSource = value;
    }  
  }


  /// <summary>
  /// Carried through ViewState by SaveViewState and LoadViewState. Nothing in this class computes
  /// or checks it.
  /// </summary>
  private string _checkSum;
  public virtual string CheckSum
  {
    get {
      return this._checkSum;
    }
    set
    {
      this._checkSum = value;
    }
  }

  
  public virtual int TotalPages
  {
    get {
        return this._TotalPages;
    }
    set
    {
        this._TotalPages = value;
    }
  }

  public virtual int PageIndex
  {
    get {
        return this._PageIndex;
    }
    set
    {
        this._PageIndex = value;
    }
  }

  private int _TotalPages;
  private int _PageIndex;


  public virtual bool DisplayLastPage
  {
    get {
        return this._DisplayLastPage;
    }
    set
    {
        this._DisplayLastPage = value;
    }
  }

  private bool _DisplayLastPage;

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
  /// Each of these helper properties searches this control's children again by ID on every access;
  /// nothing is cached. The result is cast to the expected control type.
  /// </summary>
  public LinkButton DepartmentID {
    get {
      return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentID");
    }
  }
  
  public System.Web.UI.WebControls.Literal Description {
    get {
      return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Description");
    }
  }
  
  public System.Web.UI.WebControls.Literal ExpirationDate {
    get {
      return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpirationDate");
    }
  }
  
  public CheckBox JobOpeningsRecordRowSelection {
    get {
      return (CheckBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRecordRowSelection");
    }
  }
  
  public ImageButton JobOpeningsRowDeleteButton {
    get {
      return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRowDeleteButton");
    }
  }
  
  public ImageButton JobOpeningsRowUpdatePanelsButton {
    get {
      return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRowUpdatePanelsButton");
    }
  }
  
  public System.Web.UI.WebControls.Literal JobPosition {
    get {
      return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobPosition");
    }
  }
  
  public System.Web.UI.WebControls.Literal OpenDate {
    get {
      return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDate");
    }
  }
  

    #endregion
   
    #region "Methods"

  // a type safe version of parent

  public BaseApplicationPage Page
  {
    get {
      return (BaseApplicationPage)base.Page;
    }
  }
  
  /// <summary>
  /// Passes this row to the page so that tokens in the URL are resolved against this row's record.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    return Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  /// <summary>
  /// A failure in GetRecord is swallowed, and an error is raised only when the URL contains a "{"
  /// token that needs the record. For example, "../x.aspx" passes through with a null record, while
  /// the department link's {JobOpeningsTableControlRow:FK:...} token requires one.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    JobApplication.Business.JobOpeningsRecord rec = null;

    try
    {
      rec = this.GetRecord();
    }
    catch (Exception)
    {
       // do not raise an exception
    }

    if (rec == null && url.IndexOf("{") >= 0) {
      // token replacement failed
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
    }

    return EvaluateExpressions(url, arg, rec, bEncrypt);
  }

  public virtual void RegisterPostback()
  {  // Register the control for postback, if necesssary. 
  }

  /// <summary>
  /// The order matters. The record is reloaded from the database, validated, and filled from the
  /// UI. It is saved only if a value changed, and only then is the parent table flagged. This row's
  /// flags are set in every case, and finally the ApplicationsTableControl located on the page is
  /// saved as well.
  /// </summary>
  public virtual void SaveData()
  {
        // Load the Record from the database and apply data from the UI.
    
    this.LoadData();
    
        // Validate the data before saving.
    
    this.Validate();
    this.GetUIData();
	
        // Save the record into the database if anything has changed.
    if (this.DataSource.IsAnyValueChanged)
    {
      this.DataSource.Save();
      ((JobOpeningsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
      ((JobOpeningsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
    }
    
    this.DataChanged = true;
    this.ResetData = true;
    
        // Save the applications table control's data.
    
    ApplicationsTableControl ApplicationsTableControl = (ApplicationsTableControl)MiscUtils.FindControlRecursively(Page, "ApplicationsTableControl");
    ApplicationsTableControl.SaveData();
    
  } // SaveData

  /// <summary>
  /// The in-memory record is returned first. Without one, the record is fetched by RecordUniqueId.
  /// With neither, a localized error is thrown.
  /// </summary>
  public virtual JobApplication.Business.JobOpeningsRecord GetRecord()
  {
  
    if (this.DataSource != null)
      return this.DataSource;
      
    if (this.RecordUniqueId != null)
    {
      return JobApplication.Business.BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
    }
    
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
    
  } // GetRecord

  /// <summary>
  /// Each field getter is empty, so no UI value reaches the record unless a subclass overrides a
  /// getter. With no overrides, IsAnyValueChanged in SaveData reflects only what LoadData produced.
  /// </summary>
  public virtual void GetUIData()
  {
        // Assign UI data to Record fields.

    this.GetDepartmentID();
    this.GetDescription();
    this.GetExpirationDate();
    this.GetJobPosition();
    this.GetOpenDate();

  } // GetUIData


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

  
  public virtual BaseClasses.Data.WhereClause CreateWhereClause()
  {
    return null;
  }
  
  public virtual void Validate()
  {
  
      // Code to do any special validation.
  
  }

  /// <summary>
  /// A row that was never saved has nothing to delete. Otherwise the key is rebuilt from
  /// RecordUniqueId, the record is deleted, and the parent table is flagged to reload.
  /// </summary>
  public virtual void Delete()
  {
    if (this.IsNewRecord)
      return;
    
    KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
    JobApplication.Business.BaseJobOpeningsTable.DeleteRecord(pk);
    ((JobOpeningsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
    ((JobOpeningsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
   }


#endregion

        #region "Helper Functions"

  /// <summary>
  /// The transaction is always ended in the finally block. The reload is skipped when the page has
  /// an error, so the state that caused the error stays visible. Any exception is shown as a script
  /// alert instead of being thrown.
  /// </summary>
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try {
      DbUtils.StartTransaction();

      this.RegisterPostback();
    
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
        this.LoadData();
        this.DataBind();
      }
      

    } catch (Exception ex) {
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
        DbUtils.EndTransaction();
    }
  } // Control_PreRender

  /// <summary>
  /// The base call restores ViewState before the flags are read from it. An absent or empty value
  /// keeps the field's current default.
  /// </summary>
  protected override void LoadViewState(object savedState) {
    base.LoadViewState(savedState);
	string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0) {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    string chksum = (string)this.ViewState["CheckSum"];
    if (chksum != null && chksum.Length > 0)
    {
        this.CheckSum = chksum;
    }
	
  }
  
  /// <summary>
  /// The values are written before the base call so that they are part of the state it saves.
  /// </summary>
  protected override object SaveViewState() {
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }

  #endregion

        #region "Event Handlers"

  /// <summary>
  /// The delete is skipped on a page refresh so that a resubmitted postback does not repeat it. On
  /// failure the transaction is rolled back and ErrorOnPage is set, which stops PreRender from
  /// rebinding, and the message is shown as an alert.
  /// </summary>
  public virtual void JobOpeningsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    try {
      DbUtils.StartTransaction();
    
      if (!this.Page.IsPageRefresh) {

        this.Delete();
      }
      this.Page.CommitTransaction(sender);
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
        DbUtils.EndTransaction();
    }
  }

  /// <summary>
  /// The selected row's key is built from ID0 when it is specified; otherwise an empty key is
  /// stored. The key is saved in session under the parent table control. The icon on every row is
  /// reset first and then this row's icon is switched, so only one row appears selected. The
  /// ApplicationsTableControl is marked changed and reset so it reloads.
  /// </summary>
  public virtual void JobOpeningsRowUpdatePanelsButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
    try {
      DbUtils.StartTransaction();
      KeyValue pk = new KeyValue();
      JobApplication.Business.JobOpeningsRecord rec = this.GetRecord();
      if (rec.ID0Specified)

      {
        pk.AddElement(JobApplication.Business.BaseJobOpeningsTable.ID0.InternalName, rec.ID0.ToString());
      }
      JobOpeningsTableControl parentCtl = (BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl") as JobOpeningsTableControl);
      SaveToSession(parentCtl, "selectedRowID", pk.ToXmlString());
        
      // Invalidate all selected rows
      foreach(JobOpeningsTableControlRow ctr in parentCtl.GetRecordControls())
      {
        ctr.JobOpeningsRowUpdatePanelsButton.ImageUrl = "../Images/icon_updatepanels.gif";
      }
        
      JobOpeningsRowUpdatePanelsButton.ImageUrl = "../Images/icon_updatepanels2.gif";
      
      ApplicationsTableControl phtc = (MiscUtils.FindControlRecursively(Page, "ApplicationsTableControl")) as ApplicationsTableControl;			
      phtc.DataChanged = true;
      phtc.ResetControl();
      this.Page.CommitTransaction(sender);
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;
      
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
  }
  
  public virtual void DepartmentID_Click(object sender, System.EventArgs args) {
    // The token is replaced with this row's department foreign key by ModifyRedirectUrl. The page
    // then applies its own URL changes.
    string url = "../Departments/ShowDepartments.aspx?Departments={JobOpeningsTableControlRow:FK:DepartmentsJobOpenings}";
    bool bRedirect=true;

    string exStr=null; 

    try {
      DbUtils.StartTransaction();

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      // On failure no redirect happens; the error is shown as an alert and ErrorOnPage is set.
      bRedirect=false;
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    
    if (bRedirect)
    {
      // The redirect happens only after the transaction has been committed and ended.
      // ShouldSaveControlsToSession is set before leaving the page.
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    }
    else if (exStr != null && !bRedirect)
    {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.CloseWindow(true);
    }
  }
  #endregion

} // of BaseJobOpeningsTableControlRow

#endregion

} // of Namespace
