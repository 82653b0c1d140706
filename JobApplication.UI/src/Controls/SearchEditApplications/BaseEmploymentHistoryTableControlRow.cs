/*
 * Drives one editable row of an employment-history grid, tying an EmploymentHistoryRecord to five
 * text boxes and saving it under the parent applications record. On PreRender the row reloads its
 * record and rebinds when the page is refreshed or its DataChanged or ResetData flag is set. The
 * record is fetched by RecordUniqueId, or created empty when that is unset. Binding fills each box
 * from PreviousUIData first, then the record, then the column default. SaveData reverses this: it
 * reloads, links the parent key, parses the boxes back into the record and saves if anything
 * changed. The delete button only hides the row and queues its key on the parent table, and
 * IsNewRecord and CheckSum ride in view state.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;


namespace JobApplication.UI.Controls.SearchEditApplications
{
#region BaseEmploymentHistoryTableControlRow implementation
public class BaseEmploymentHistoryTableControlRow : JobApplication.UI.BaseApplicationRecordControl
{ 
	/// <summary>
	/// Hooks the page lifecycle once per instance; Init does nothing here, Load wires the child
	/// controls, and PreRender does the reload and rebind.
	/// </summary>
	public BaseEmploymentHistoryTableControlRow()
	{
		this.Init += new System.EventHandler(Control_Init);
		this.Load += new System.EventHandler(Control_Load);
		this.PreRender += new System.EventHandler(Control_PreRender);
	}

	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
	}
    
	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
		Page.LoadFocusScripts(this);
		// The client confirm returns false when the user cancels, which stops the postback, so the
		// Click handler below never runs for a cancelled delete.
		EmploymentHistoryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") +"'));");
		EmploymentHistoryRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryRowDeleteButton_Click);
		// The TextChanged handlers are empty hooks that subclasses can override; wiring them here
		// means an override needs no extra registration.
		DateLeft.TextChanged += new System.EventHandler(DateLeft_TextChanged);
		DateStarted.TextChanged += new System.EventHandler(DateStarted_TextChanged);
		EmployerLocation.TextChanged += new System.EventHandler(EmployerLocation_TextChanged);
		EmployerName.TextChanged += new System.EventHandler(EmployerName_TextChanged);
		JobTitle.TextChanged += new System.EventHandler(JobTitle_TextChanged);
	}
    

    #region Properties

   
  	
	
	/// <summary>
	/// SaveData sets this and ResetData to true, and Control_PreRender reloads and rebinds when
	/// either is true.
	/// </summary>
	protected bool _DataChanged = false;
	public virtual bool DataChanged {
		get { return _DataChanged; }
		set { _DataChanged = value;	}
	}
	
	protected bool _ResetData = false;
	public virtual bool ResetData {
		get { return _ResetData; }
		set { _ResetData = value; }
	}
	
	/// <summary>
	/// Holds the primary key as XML (written by DataBind, read by Delete and LoadData) in view
	/// state so it survives postbacks; null or empty means the row has no stored record.
	/// </summary>
	public string RecordUniqueId {
		get { return (string)ViewState["BaseEmploymentHistoryTableControlRow_Rec"]; }
		set	{ ViewState["BaseEmploymentHistoryTableControlRow_Rec"] = value; }
	}
	
	protected JobApplication.Business.EmploymentHistoryRecord _DataSource = null;
	public JobApplication.Business.EmploymentHistoryRecord DataSource {
		get	{ return (JobApplication.Business.EmploymentHistoryRecord)_DataSource; }
		set { _DataSource = value; }
	}

	private string _checkSum = "";
	public virtual string CheckSum	{
		get	{ return _checkSum;	}
		set	{ _checkSum = value; }
	}
    
    /// <summary>
    /// Starts true, is cleared by DataBind once the record exists in the database, and is carried
    /// across postbacks by SaveViewState and LoadViewState.
    /// </summary>
    private bool _IsNewRecord = true;
    public virtual bool IsNewRecord
	{
		get { return _IsNewRecord; }
		set	{ _IsNewRecord = value;	}
	}

	
	/// <summary>
	/// Always re-reads from the database when a key is known, so SaveData and PreRender work on
	/// current data rather than on the instance bound earlier.
	/// </summary>
	public virtual void LoadData()
	{
		if (RecordUniqueId != null && RecordUniqueId.Length > 0) {
			DataSource = JobApplication.Business.BaseEmploymentHistoryTable.GetRecord(RecordUniqueId, true);
			return;
		}

		DataSource = new JobApplication.Business.EmploymentHistoryRecord();
	}

	private int _TotalPages = 0;
	public virtual int TotalPages {
		get { return _TotalPages; }
		set { _TotalPages = value; }
	}

	private int _PageIndex = 0;
	public virtual int PageIndex {
		get { return _PageIndex; }
		set { _PageIndex = value; }
	}

	private bool _DisplayLastPage = false;
	public virtual bool DisplayLastPage {
		get { return _DisplayLastPage; }
		set { _DisplayLastPage = value; }
	}

	private BaseClasses.Data.KeyValue selectedParentKeyValue;
	public BaseClasses.Data.KeyValue SelectedParentKeyValue {
		get { return selectedParentKeyValue; }
		set { selectedParentKeyValue = value; }
	}

	#endregion

	
    /// <summary>
    /// Leaves the boxes untouched when no record is loaded; otherwise binds all five fields and
    /// then refreshes the key and new-record state.
    /// </summary>
    public override void DataBind()
    {
		base.DataBind();
		
		// Make sure that the DataSource is initialized.
		if (DataSource == null) {
			return;
		}

		// For each field, check to see if a value is specified.  If a value is specified, 
		// then format the value for display.  If no value is specified, use the default value (formatted).
		
		SetDateLeft();
		SetDateStarted();
		SetEmployerLocation();
		SetEmployerName();
		SetJobTitle();

		// Recomputed on every bind so that a record created by a save since the last bind gets its
		// key stored and stops counting as new.
		IsNewRecord = true;
		if (DataSource.IsCreated) {
			IsNewRecord = false;
			RecordUniqueId = DataSource.GetID().ToXmlString();
		}
	}
	
	/// <summary>
	/// Keyed by control ID; an entry wins over the record value in each Set method, so text the
	/// user entered can be redisplayed instead of stored data.
	/// </summary>
	private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
	public virtual System.Collections.Hashtable PreviousUIData {
		get { return _PreviousUIData; }
		set  { _PreviousUIData = value; }
	}



	/// <summary>
	/// For example, with an entry under DateLeft's ID the box shows that text; with none and a
	/// stored date it shows the formatted date; otherwise it shows the formatted column default.
	/// </summary>
	public virtual void SetDateLeft()
	{
		if (PreviousUIData.ContainsKey(DateLeft.ID)) {
			DateLeft.Text = PreviousUIData[DateLeft.ID].ToString();
			return;
		}

		if (DataSource != null && DataSource.DateLeftSpecified) {
			string formattedValue = DataSource.Format(BaseEmploymentHistoryTable.DateLeft);
			DateLeft.Text = formattedValue;
			return;
		}

		DateLeft.Text = BaseEmploymentHistoryTable.DateLeft.Format(BaseEmploymentHistoryTable.DateLeft.DefaultValue);
	}
	
	public virtual void SetDateStarted()
	{
		if (PreviousUIData.ContainsKey(DateStarted.ID)) {
			DateStarted.Text = PreviousUIData[DateStarted.ID].ToString();
			return;
		}

		if (DataSource != null && DataSource.DateStartedSpecified) {
			string formattedValue = DataSource.Format(BaseEmploymentHistoryTable.DateStarted);
			DateStarted.Text = formattedValue;
			return;
		}

		DateStarted.Text = BaseEmploymentHistoryTable.DateStarted.Format(BaseEmploymentHistoryTable.DateStarted.DefaultValue);
	}
	
	public virtual void SetEmployerLocation()
	{
		if (PreviousUIData.ContainsKey(EmployerLocation.ID)) {
			EmployerLocation.Text = PreviousUIData[EmployerLocation.ID].ToString();
			return;
		}

		if (DataSource != null && DataSource.EmployerLocationSpecified) {
			string formattedValue = DataSource.Format(BaseEmploymentHistoryTable.EmployerLocation);
			EmployerLocation.Text = formattedValue;
			return;
		}

		EmployerLocation.Text = BaseEmploymentHistoryTable.EmployerLocation.Format(BaseEmploymentHistoryTable.EmployerLocation.DefaultValue);
	}
	
	public virtual void SetEmployerName()
	{
		if (PreviousUIData.ContainsKey(EmployerName.ID)) {
			EmployerName.Text = PreviousUIData[EmployerName.ID].ToString();
			return;
		}

		if (DataSource != null && DataSource.EmployerNameSpecified) {
			string formattedValue = DataSource.Format(BaseEmploymentHistoryTable.EmployerName);
			EmployerName.Text = formattedValue;
			return;
		}

		EmployerName.Text = BaseEmploymentHistoryTable.EmployerName.Format(BaseEmploymentHistoryTable.EmployerName.DefaultValue);
	}
	
	public virtual void SetJobTitle()
	{
		if (PreviousUIData.ContainsKey(JobTitle.ID)) {
			JobTitle.Text = PreviousUIData[JobTitle.ID].ToString();
			return;
		}

		if (DataSource != null && DataSource.JobTitleSpecified) {
			string formattedValue = DataSource.Format(BaseEmploymentHistoryTable.JobTitle);
			JobTitle.Text = formattedValue;
			return;
		}

		JobTitle.Text = BaseEmploymentHistoryTable.JobTitle.Format(BaseEmploymentHistoryTable.JobTitle.DefaultValue);
	}


	/// <summary>
	/// A null record argument falls back to this row's DataSource, a null result yields an empty
	/// string, and a non-null format is applied through BaseFormulaUtils.Format.
	/// </summary>
	public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format) {
		FormulaEvaluator evaluator = new FormulaEvaluator();
		if (dataSourceForEvaluate == null) {
			evaluator.DataSource = (BaseClasses.Data.BaseRecord)DataSource;
		} else {
			evaluator.DataSource = dataSourceForEvaluate;
		}
		evaluator.CallingControl = this;
		object val = evaluator.Evaluate(formula);
		if (val == null) {
			return "";
		}
		if (format != null) {
			return BaseFormulaUtils.Format(val, format);
		}
		return val.ToString();
	}
	
	public virtual string EvaluateFormula(string formula)  {
		return EvaluateFormula(formula, (BaseClasses.Data.BaseRecord)DataSource, null);
	}
	
	public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)  {
		return EvaluateFormula(formula, dataSourceForEvaluate, null);
	}
	

	public virtual void RegisterPostback()
	{
	}


	/// <summary>
	/// The parent must be resolved before validation and parsing because the foreign key is copied
	/// from it; a missing parent aborts the save with a resource-based error.
	/// </summary>
	public virtual void SaveData()
	{
		// 1. Load the existing record from the database.
		// 2. Validate the data.  
		// 3. Set the values in the record with data from UI controls.  
		// 4. Save in the database.
		// We should not save the record if the data did not change. This
		// will save a database hit and avoid triggering any database triggers.
				
		// Load the data from the database -- but use the most recent data...
		LoadData();

		// Ensure that the related data is available...
		ApplicationsRecordControl recordControl  = (ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");
		// Loads the parent form's record on demand when that control exists but has not been bound
		// yet.
		if (recordControl != null && recordControl.DataSource == null) {
			recordControl.LoadData();
		}

		// Child tables need to ensure that the parent table is available in the 
		// record's data source.
		if (recordControl == null || recordControl.DataSource == null) {
			throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
		}

		// Set the foreign key columns so that a relationship will be established
		// in the database.
		DataSource.ApplicantID = recordControl.DataSource.ID0;

		// Ensure all data is valid.
		Validate();

		// Load data from UI controls.
		GetUIData();

		// Save data to the database.
		if (DataSource.IsAnyValueChanged) {
			// Save runs only when parsing actually changed a value; the parent table is then
			// flagged so it rebinds its rows.
			DataSource.Save();
			((EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
			((EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
		}

		// Set even when nothing was saved, so PreRender reloads this row from the database.
		DataChanged = true;
		ResetData = true;
	}

	
	/// <summary>
	/// Copies every box into DataSource and needs DataSource already loaded, as SaveData ensures.
	/// </summary>
	public virtual void GetUIData()
	{
		GetDateLeft();
		GetDateStarted();
		GetEmployerLocation();
		GetEmployerName();
		GetJobTitle();
	}


	    
	/// <summary>
	/// Parse converts the box text into the column's type and stores it in the record; it does not
	/// save anything.
	/// </summary>
	public virtual void GetDateLeft()
	{
		// Retrieve the value from the UI control, validate, format and then save to the data source.
		
			DataSource.Parse(DateLeft.Text, BaseEmploymentHistoryTable.DateLeft);
		
	}
	    
	public virtual void GetDateStarted()
	{
		// Retrieve the value from the UI control, validate, format and then save to the data source.
		
			DataSource.Parse(DateStarted.Text, BaseEmploymentHistoryTable.DateStarted);
		
	}
	    
	public virtual void GetEmployerLocation()
	{
		// Retrieve the value from the UI control, validate, format and then save to the data source.
		
			DataSource.Parse(EmployerLocation.Text, BaseEmploymentHistoryTable.EmployerLocation);
		
	}
	    
	public virtual void GetEmployerName()
	{
		// Retrieve the value from the UI control, validate, format and then save to the data source.
		
			DataSource.Parse(EmployerName.Text, BaseEmploymentHistoryTable.EmployerName);
		
	}
	    
	public virtual void GetJobTitle()
	{
		// Retrieve the value from the UI control, validate, format and then save to the data source.
		
			DataSource.Parse(JobTitle.Text, BaseEmploymentHistoryTable.JobTitle);
		
	}
	

	/// <summary>
	/// Returns null, so this row adds no filter of its own.
	/// </summary>
	public virtual BaseClasses.Data.WhereClause CreateWhereClause()
	{
		
		return null;
	}

	
	public virtual void Validate()
	{
	}

	
	/// <summary>
	/// Does nothing for a row that was never stored; otherwise deletes by the key saved in view
	/// state and flags the parent table for rebind.
	/// </summary>
	public virtual void Delete()
	{
		if (IsNewRecord) {
			return;
		}

		// Turns the XML key written by DataBind back into a KeyValue.
		BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(RecordUniqueId);
		BaseEmploymentHistoryTable.DeleteRecord(pk);

		((EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
		((EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
	}
    
	
	/// <summary>
	/// Skips the rebind when ErrorOnPage is set, so the values the user entered stay visible; any
	/// exception becomes a client alert instead of a server error.
	/// </summary>
	protected virtual void Control_PreRender(object sender, System.EventArgs e)
	{
		try {
			DbUtils.StartTransaction();
			RegisterPostback();
			if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
				LoadData();
				DataBind();
			}
		} catch (Exception ex) {
			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		} finally {
			DbUtils.EndTransaction();
		}
	}

	
	#region Postback Events

	/// <summary>
	/// Restores the flags written by SaveViewState; empty or missing entries keep the defaults.
	/// </summary>
	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		string isNewRecord = (string)ViewState["IsNewRecord"];
		if (isNewRecord != null && isNewRecord.Length > 0) {
			this.IsNewRecord = Boolean.Parse(isNewRecord);
		}
		string orgChkSum = (string)ViewState["CheckSum"];
		if (orgChkSum != null && orgChkSum.Length > 0) {
			this.CheckSum = orgChkSum;
		}
	}
 
	/// <summary>
	/// IsNewRecord is stored as text, which LoadViewState reads back with Boolean.Parse.
	/// </summary>
	protected override object SaveViewState()
	{
		ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
		ViewState["CheckSum"] = this.CheckSum;
		return (base.SaveViewState());
	}

	/// <summary>
	/// Nothing is deleted from the database here: a stored row's key is queued on the parent table,
	/// and the row is hidden.
	/// </summary>
	public virtual void EmploymentHistoryRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		try {
			DbUtils.StartTransaction();

			// A page refresh replays the postback, and skipping it then keeps the same row from
			// being queued twice.
			if (!this.Page.IsPageRefresh) {
				EmploymentHistoryTableControl parentTableControl = (EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl");
				if (parentTableControl != null) {
					if (!IsNewRecord) {
						parentTableControl.AddToDeletedRecordIds((EmploymentHistoryTableControlRow)this);
					}
					// set this panel to invisible
					this.Visible = false;
				}
			}

			Page.CommitTransaction(sender);
		} catch (Exception ex) {
			// On failure, ErrorOnPage is set, which also stops PreRender from rebinding over the
			// user's input.
			Page.RollBackTransaction(sender);
			Page.ErrorOnPage = true;

			BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		} finally {
			DbUtils.EndTransaction();
		}
	}


	protected virtual void DateLeft_TextChanged(object sender, System.EventArgs args)
	{
	}

	protected virtual void DateStarted_TextChanged(object sender, System.EventArgs args)
	{
	}

	protected virtual void EmployerLocation_TextChanged(object sender, System.EventArgs args)
	{
	}

	protected virtual void EmployerName_TextChanged(object sender, System.EventArgs args)
	{
	}

	protected virtual void JobTitle_TextChanged(object sender, System.EventArgs args)
	{
	}

	#endregion

	#region Control Helper Methods
	
	/// <summary>
	/// Each accessor searches the control tree by ID on every access rather than caching the
	/// result.
	/// </summary>
	public System.Web.UI.WebControls.CheckBox EmploymentHistoryRecordRowSelection {
		get { return (System.Web.UI.WebControls.CheckBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRecordRowSelection"); }
	}
	
	public System.Web.UI.WebControls.ImageButton EmploymentHistoryRowDeleteButton {
		get { return (System.Web.UI.WebControls.ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRowDeleteButton"); }
	}
	
	public System.Web.UI.WebControls.TextBox DateLeft {
		get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateLeft"); }
	}
	
	public System.Web.UI.WebControls.TextBox DateStarted {
		get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateStarted"); }
	}
	
	public System.Web.UI.WebControls.TextBox EmployerLocation {
		get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerLocation"); }
	}
	
	public System.Web.UI.WebControls.TextBox EmployerName {
		get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerName"); }
	}
	
	public System.Web.UI.WebControls.TextBox JobTitle {
		get { return (System.Web.UI.WebControls.TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobTitle"); }
	}

	#endregion
    #region Helper Properties
    
	/// <summary>
	/// Hides the base Page with the application page type so its resource, transaction and refresh
	/// members are reachable.
	/// </summary>
	public BaseApplicationPage Page {
		get { return ((BaseApplicationPage)base.Page); }
	}
	#endregion

  
	#region Methods to support the Page API 

  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
	return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  /// <summary>
  /// A failed record lookup is ignored, but a URL containing a brace expression then raises an
  /// error, since it needs record values.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
	JobApplication.Business.EmploymentHistoryRecord rec = null;

	try {
		rec = this.GetRecord();
	} catch (Exception) {
	}

	if (rec == null && url.IndexOf("{") >= 0) {
		throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
	}

	return this.EvaluateExpressions(url, arg, (BaseClasses.IRecord)rec, bEncrypt);
  }
  
  /// <summary>
  /// Prefers the loaded DataSource; with no record and no key it returns null.
  /// </summary>
  public virtual JobApplication.Business.EmploymentHistoryRecord GetRecord()
  {
	  if (DataSource != null) {
		  return DataSource;
	  }

	  if (this.RecordUniqueId != null) {
		  return JobApplication.Business.BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
	  }
	  return null;
  }
	#endregion

}
#endregion

	
}
