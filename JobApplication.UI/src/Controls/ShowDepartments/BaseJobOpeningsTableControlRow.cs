namespace JobApplication.UI.Controls.ShowDepartments
{
#region "Using statements"    
    
using System;
using System.Collections;
using System.Web;
using JobApplication.Business;
using JobApplication.Data;
using Utils = BaseClasses.Utils;    
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Data;
using BaseClasses.Utils;    
    
    
#endregion

  
// This is the JobOpeningsTableControlRow Base class provides the base implementation for the 
// JobOpenings record displayed by the control.

// Important! Most of the methods and properties in this class are "virtual". This
// is to help you easily override the functionality here by
// simply using the C# keyword "override" in your custom classes. It is
// recommended that you avoid changing this file, because any changes here
// will be lost if you or someone else re-generates this file. Instead, override
// the methods in your "ChildControl" file. You'll find methods that are
// suitable for overrides by looking for the "Overridable" comment.

public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
		
	public BaseJobOpeningsTableControlRow()
	{	
		this.Init += new EventHandler(Control_Init);
		this.Load += new EventHandler(Control_Load);
		this.PreRender += new EventHandler(Control_PreRender);
	}
		
	// To customize, override this method in JobOpeningsTableControlRow.
	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
	}
	
	// To customize, override this method in JobOpeningsTableControlRow.
	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
		Page.LoadFocusScripts(this);
		
		// If the user cancels the confirm dialog, it returns false and no postback happens.
		this.JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + 
			Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + 
			"'));");
		
		// Event handlers are not kept across postbacks, so the Click handler must be attached on
		// every Load.
		this.JobOpeningsRowDeleteButton.Click += new ImageClickEventHandler(this.JobOpeningsRowDeleteButton_Click);
	}
	
	// Read data from database
	public virtual void LoadData()
	{
		// A null or empty ID means a new, blank record rather than a database lookup.
		if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
		{
          
			this.DataSource = JobApplication.Business.BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
		}
		else
		{
		
			this.DataSource = new JobApplication.Business.JobOpeningsRecord();
		}
	}

	// Populate the UI controls.
	public override void DataBind()
	{
		base.DataBind();

		// Make sure that the DataSource is initialized.
		if (this.DataSource == null)
		{
			return;
		}

		// For each field, check to see if a value is specified.  If a value is specified,
		// then format the value accordingly, otherwise use the column's default value.
		this.SetDescription();
		this.SetExpirationDate();
		this.SetJobPosition();
		this.SetOpenDate();

		// The row counts as new until its record exists in the database. In that case the key is
		// kept as XML, and Delete and LoadData later rebuild the record from it.
		this.IsNewRecord = true;
		if (this.DataSource.IsCreated)
		{
			this.IsNewRecord = false;
			this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
		}

		
	}


	public virtual void SetDescription()
	{
	
		if (this.DataSource != null && this.DataSource.DescriptionSpecified)
		{
		    string formattedValue = this.DataSource.Format(JobApplication.Business.JobOpeningsTable.Description);
		        if (formattedValue != null) {
	    // Values of 100 characters or more become a link whose hover popup loads the full
	    // Description through PageMethods.GetRecordFieldValue. Only the first 100 characters are
	    // shown, followed by "...". For example, a 250-character value shows characters 0 to 99
	    // plus "...". A value of exactly 100 characters also gets the link and the ellipsis,
	    // because totalLength is 100 in that case too.
	    int maxLength = 100;
			int totalLength = formattedValue.Length;
			if(formattedValue.Length > 100) {
				totalLength = 100;
			}
			if(formattedValue.Length >= maxLength) {
				// The record ID is URL-encoded, then each backslash becomes four, because it sits
				// inside a JavaScript string inside another JavaScript string inside a
				// single-quoted HTML attribute, and each level strips one layer of escaping.
				formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(" + "\"" + "PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\"" + "," + "\\\"" + HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\"" + ", " + "\\\"" + "Description" + "\\\"" + ", " + "\\\"" + "Description" + "\\\"" + ", " + "\\\"" + "Description" + "\\\"" + ", " + "false, " + "200, " + "300, true, PopupDisplayWindowCallBackWith20);" + "\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, totalLength));
				if(totalLength == 100) {
					formattedValue += "...</a>";
				} else {
					formattedValue += "</a>";
				formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
				}
			} else if(totalLength == 100) {
				formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, totalLength));
				formattedValue += "...";
			} else {
				// Shorter values are HTML-encoded here, because a Literal writes its Text to the
				// page as raw markup.
				formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + HttpUtility.HtmlEncode(formattedValue) + "</td></tr></table>";
			}
}

			this.Description.Text = formattedValue;
		}
		else
		{
		
			this.Description.Text = JobApplication.Business.JobOpeningsTable.Description.Format(JobApplication.Business.JobOpeningsTable.Description.DefaultValue);		
		}

		// If the value is empty, display the "empty value" setting.
			if(this.Description.Text == null || this.Description.Text.Trim().Length == 0)
			this.Description.Text = "&nbsp;";
		
	}

	public virtual void SetExpirationDate()
	{
	
		if (this.DataSource != null && this.DataSource.ExpirationDateSpecified)
		{
			this.ExpirationDate.Text = this.DataSource.Format(JobApplication.Business.JobOpeningsTable.ExpirationDate);
		// The formatted date is HTML-encoded because the Literal outputs its Text unencoded.
		this.ExpirationDate.Text = HttpUtility.HtmlEncode(this.ExpirationDate.Text);
		}
		else
		{
		
			this.ExpirationDate.Text = JobApplication.Business.JobOpeningsTable.ExpirationDate.Format(JobApplication.Business.JobOpeningsTable.ExpirationDate.DefaultValue);		
		}

		// If the value is empty, display the "empty value" setting.
			if(this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length == 0)
			this.ExpirationDate.Text = "&nbsp;";
		
	}

	public virtual void SetJobPosition()
	{
	
		if (this.DataSource != null && this.DataSource.JobPositionSpecified)
		{
			this.JobPosition.Text = this.DataSource.Format(JobApplication.Business.JobOpeningsTable.JobPosition);
		this.JobPosition.Text = HttpUtility.HtmlEncode(this.JobPosition.Text);
		}
		else
		{
		
			this.JobPosition.Text = JobApplication.Business.JobOpeningsTable.JobPosition.Format(JobApplication.Business.JobOpeningsTable.JobPosition.DefaultValue);		
		}

		// If the value is empty, display the "empty value" setting.
			if(this.JobPosition.Text == null || this.JobPosition.Text.Trim().Length == 0)
			this.JobPosition.Text = "&nbsp;";
		
	}

	public virtual void SetOpenDate()
	{
	
		if (this.DataSource != null && this.DataSource.OpenDateSpecified)
		{
			this.OpenDate.Text = this.DataSource.Format(JobApplication.Business.JobOpeningsTable.OpenDate);
		this.OpenDate.Text = HttpUtility.HtmlEncode(this.OpenDate.Text);
		}
		else
		{
		
			this.OpenDate.Text = JobApplication.Business.JobOpeningsTable.OpenDate.Format(JobApplication.Business.JobOpeningsTable.OpenDate.DefaultValue);		
		}

		// If the value is empty, display the "empty value" setting.
			if(this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length == 0)
			this.OpenDate.Text = "&nbsp;";
		
	}
		
	
	public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) {
		FormulaEvaluator evaluator = new FormulaEvaluator();

		// A null record falls back to this row's DataSource. A null result yields an empty string,
		// and a null format uses ToString.
		if (dataSourceForEvaluate == null) {
			evaluator.DataSource = this.DataSource;
		} else {
			evaluator.DataSource = dataSourceForEvaluate;
		}

		evaluator.CallingControl = this;

		object result = evaluator.Evaluate(formula);
		if (result == null) {
			return "";
		}

		if (format != null) {

			return BaseFormulaUtils.Format(result, format);

		} else {

			return result.ToString();
		}
	}
	
	public virtual string EvaluateFormula(string formula) {
		return EvaluateFormula(formula, this.DataSource, null);
	}
	
	public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
		return EvaluateFormula(formula, dataSourceForEvaluate, null);
	}

	public virtual void RegisterPostback()
	{
	
	}

	// Saves the record.
	public virtual void SaveData()
	{
		// 1. Load the existing record from the database. Since we save the entire record, this method makes
		// sure that fields that are not displayed also properly initialized.
		this.LoadData();

		
// The parent department is looked up by ID anywhere on the page, and it may not have loaded its
// record yet in this request. Without a parent record there is no DepartmentID to assign, so the
// save stops with the localized error.
DepartmentsRecordControl parentCtrl = (DepartmentsRecordControl)this.Page.FindControlRecursively("DepartmentsRecordControl");
		if (parentCtrl != null && parentCtrl.DataSource == null) {
			parentCtrl.LoadData();
		}
		if (parentCtrl == null || parentCtrl.DataSource == null)
		{
			throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
		}
		// DepartmentID is set before Validate and GetUIData, so both of them see the opening
		// already tied to the department being viewed.
		this.DataSource.DepartmentID = parentCtrl.DataSource.ID0;

		// 2. Validate the data.
		this.Validate();

		// 3. Set the values in the record with data from UI controls.
		this.GetUIData();

		// Save all changes to the database, if something changed
		if (this.DataSource.IsAnyValueChanged)
		{
		this.DataSource.Save();
		((JobOpeningsTableControl)(Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).DataChanged = true;
    ((JobOpeningsTableControl)(Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).ResetData = true;
		}

		DataChanged = true;
		ResetData = true;
	}

	// Get the values from each UI control and set it in the propper DataSource column.
	public virtual void GetUIData()
	{
		
		this.GetDescription();
		this.GetExpirationDate();
		this.GetJobPosition();
		this.GetOpenDate();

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
		
  	// To customize, override this method in JobOpeningsTableControlRow.
	public virtual WhereClause CreateWhereClause()
	{
		return null;
	}

	// To customize, override this method in JobOpeningsTableControlRow.
	public virtual void Validate()
	{
	}

	// Delete the current record.
	public virtual void Delete()
	{
	
		// A new row has no stored record, so there is nothing to delete.
		if (this.IsNewRecord)
			return;

		KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
		JobApplication.Business.BaseJobOpeningsTable.DeleteRecord(pk);

		((JobOpeningsTableControl)(Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).DataChanged = true;
    ((JobOpeningsTableControl)(Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).ResetData = true;
	}


    #region "Helper Properties"
    
    
    public virtual System.Collections.Hashtable PreviousUIData
    {
		get
		{
		return _PreviousUIData;
		}
		set
		{
		_PreviousUIData = value;
		}
		
    }
		private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
		
		
    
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
		private bool _IsNewRecord = true;
			
			
    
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
		private bool _DataChanged = false;
		
    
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
		private bool _ResetData = false;
			


	/// <summary>
	/// The ID is kept in ViewState so the row finds the same record again after a postback.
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
	private JobApplication.Business.JobOpeningsRecord _DataSource = null;
    

    
        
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

    private string _checkSum = "";


private int _TotalPages = 0;
private int _PageIndex = 0;
private bool _DisplayLastPage = false;
		
    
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
			
	
	/// <summary>
	/// The control tree is searched again on every access to these properties.
	/// </summary>
	public Literal Description {
		get {
			return ((Literal)(Utils.MiscUtils.FindControlRecursively(this, "Description")));
		}
	}

	public Literal ExpirationDate {
		get {
			return ((Literal)(Utils.MiscUtils.FindControlRecursively(this, "ExpirationDate")));
		}
	}

	public CheckBox JobOpeningsRecordRowSelection {
		get {
			return ((CheckBox)(Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRecordRowSelection")));
		}
	}

	public ImageButton JobOpeningsRowDeleteButton {
		get {
			return ((ImageButton)(Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRowDeleteButton")));
		}
	}

	public Literal JobPosition {
		get {
			return ((Literal)(Utils.MiscUtils.FindControlRecursively(this, "JobPosition")));
		}
	}

	public Literal OpenDate {
		get {
			return ((Literal)(Utils.MiscUtils.FindControlRecursively(this, "OpenDate")));
		}
	}

	#endregion
		 
	
	#region "Previous State Properties"
	
	public BaseClasses.Data.KeyValue SelectedParentKeyValue {
		get {
			return this.selectedParentKeyValue;
		}
		set {
			this.selectedParentKeyValue = value;
		}
	}
		private BaseClasses.Data.KeyValue selectedParentKeyValue;

	#endregion

	protected virtual void Control_PreRender(object sender, System.EventArgs e)
	{
		// Get the current record to refresh the display. 
		              
		try {		
			DbUtils.StartTransaction();
			
		    this.RegisterPostback();
		    // The row reloads from the database only after a refresh, a save or a delete, and
		    // never when an error was reported. Any exception becomes a client-side alert and is
		    // not rethrown.
		    if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
		    }
        	} catch (Exception ex) {
            Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
            DbUtils.EndTransaction();
        }
	}

	protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);

       	// A missing or empty entry leaves IsNewRecord at its default of true.
       	string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
            IsNewRecord = Boolean.Parse(isNewRecord);
            
        string sCheckSum = (string)ViewState["CheckSum"];
        if (sCheckSum != null && sCheckSum.Length > 0)
            CheckSum = sCheckSum;
		
    }

    protected override object SaveViewState()
    {
        // IsNewRecord is stored as text and read back with Boolean.Parse in LoadViewState.
        ViewState["IsNewRecord"] = IsNewRecord.ToString();
        ViewState["CheckSum"] = CheckSum;

        return base.SaveViewState();
    }
				

///////////////////////////////////////////////////////
// event handler for button
///////////////////////////////////////////////////////
	public virtual void JobOpeningsRowDeleteButton_Click(object sender, ImageClickEventArgs args)
	{
		try {
			DbUtils.StartTransaction();
		
		// A browser refresh resends the last postback. Skipping Delete in that case keeps a
		// repeated request from deleting again.
		if (!this.Page.IsPageRefresh) {
			this.Delete();
		}
			
			Page.CommitTransaction(sender);
		} catch (Exception ex) {
			Page.RollBackTransaction(sender);
			// ErrorOnPage makes Control_PreRender skip reloading and rebinding, so the failed
			// state stays on screen next to the alert.
			this.Page.ErrorOnPage = true;
			Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		} finally {
            DbUtils.EndTransaction();
        }
	}
    

#region "Overridden Methods"

	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
	}

	public override string EvaluateExpressions(string url, string arg, bool bEncrypt) {
		JobApplication.Business.JobOpeningsRecord rec = null;
		
		
    	// A failed lookup is ignored here. It becomes an error only when the URL contains "{"
    	// placeholders that need record fields.
    	try {
				rec = this.GetRecord();
		} catch (Exception) {
		}
		
		if (rec == null && url.IndexOf("{") >= 0) {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }
           
        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }


    
	public virtual JobApplication.Business.JobOpeningsRecord GetRecord()
    {
	
        // The record already in memory is preferred. The database is read only when DataSource is
        // unset but an ID is known.
        if (this.DataSource != null) { 
            return this.DataSource;
        }

        if (this.RecordUniqueId != null) {
          return JobApplication.Business.BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);;
        }
        
        return null;
    }
			
	public new BaseApplicationPage Page {
        get {
            return ((BaseApplicationPage)base.Page);
        }
    }
    
#endregion	
	
}
  
// The JobOpeningsTableControlRow control on the ShowDepartments page.
// Override any method of BaseJobOpeningsTableControlRow here to customize it.
public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
{
}

}
