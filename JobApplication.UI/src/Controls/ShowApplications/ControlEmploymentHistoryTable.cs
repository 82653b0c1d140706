/*
 * Displays one employment-history record as a table row, and lets the user delete it or save it
 * under the applicant record that encloses it. LoadData fetches the record by the key kept in view
 * state, or creates a blank one. DataBind then fills each literal with formatted, HTML-encoded
 * text and computes years of experience from a formula. Load wires a confirmed delete button.
 * PreRender reloads and rebinds inside a transaction whenever the page was refreshed or the
 * DataChanged or ResetData flags were raised. Saving and deleting raise those flags on this row
 * and on the EmploymentHistoryTableControl that encloses it, so both redisplay fresh data.
 */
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

using JobApplication.UI;

using JobApplication.Business;
using JobApplication.Data;

/// <summary>
/// Summary description for ControlEmploymentHistoryTable
/// </summary>
namespace JobApplication.UI.Controls.ShowApplications
{
/// <summary>
/// Adds nothing to BaseEducationTableControl, so it behaves exactly like its base class.
/// </summary>
public class EducationTableControl : BaseEducationTableControl
{
}

#region Section 1: Place your customizations here.

#endregion

/// <summary>
/// Holds the shared state every step below reads: DataSource, the record key in RecordUniqueId,
/// IsNewRecord, CheckSum, and the DataChanged and ResetData flags that decide whether PreRender
/// rebinds.
/// </summary>
public class BaseEmploymentHistoryTableControlRow : JobApplication.UI.BaseApplicationRecordControl
{
        #region "Event Handlers"

  
        /// <summary>
        /// Hooks the page lifecycle to the virtual handlers, so subclasses can override
        /// Control_Init, Control_Load and Control_PreRender without re-wiring events.
        /// </summary>
        public BaseEmploymentHistoryTableControlRow()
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
			
			// Registers focus scripts for this control with the page before the row's buttons are
			// wired.
			this.Page.LoadFocusScripts(this);
		
			// The client handler returns the result of confirm(), so choosing Cancel stops the
			// postback and Delete never runs.
			EmploymentHistoryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
			// Event handlers are not kept across requests, so the click handler must be attached
			// again on every load or the delete postback would go unhandled.
			EmploymentHistoryRowDeleteButton.Click += new ImageClickEventHandler(this.EmploymentHistoryRowDeleteButton_Click);
	
        }

		/// <summary>
		/// With a stored key the row re-reads its record, so data changed elsewhere shows up.
		/// Without a key it binds to an empty new record, which lets the setters fall back to
		/// column defaults.
		/// </summary>
		public virtual void LoadData() {
			if((this.RecordUniqueId != null) && (this.RecordUniqueId.Length > 0)) {
				this.DataSource = JobApplication.Business.EmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
				return;
			}
			
			this.DataSource = new JobApplication.Business.EmploymentHistoryRecord();
		}

	  
		/// <summary>
		/// Runs after LoadData from PreRender. Calling it while DataSource is null exits after the
		/// base bind and leaves the literals as they were.
		/// </summary>
		public override void DataBind() {
			base.DataBind();
	
			// Make sure that the DataSource is initialized.
			if (this.DataSource == null) {
				return;
			}
	
      // Call setter for each control.
			this.SetDateLeft();
			this.SetDateStarted();
			this.SetEmployerLocation();
			this.SetEmployerName();
			this.SetJobTitle();
			this.SetWorkExperience();

      // The row is treated as new unless the record exists in the database. Only then is its key
      // serialized to XML and kept in view state for Delete and later reloads.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated)
      {
          this.IsNewRecord = false;
          this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
			
    }
    
    /// <summary>
    /// A specified value is formatted by the record and HTML-encoded. Otherwise the column default
    /// is formatted and used as it is.
    /// </summary>
    public virtual void SetDateLeft() {
			if ((this.DataSource != null) && this.DataSource.DateLeftSpecified) {
			  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.DateLeft);
			  formattedValue = HttpUtility.HtmlEncode(formattedValue);
			  this.DateLeft.Text = formattedValue;
			} else {
				this.DateLeft.Text = EmploymentHistoryTable.DateLeft.Format(EmploymentHistoryTable.DateLeft.DefaultValue);
			}
			// A blank value is replaced with &nbsp; so the cell is never empty.
			if (this.DateLeft.Text == null || this.DateLeft.Text.Trim().Length == 0) {
				this.DateLeft.Text = "&nbsp;";
			}
		
		}
		
    /// <summary>
    /// Same pattern as SetDateLeft: the formatted, encoded value if set, else the column default,
    /// and &amp;nbsp; when blank.
    /// </summary>
    public virtual void SetDateStarted() {
			if ((this.DataSource != null) && this.DataSource.DateStartedSpecified) {
			  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.DateStarted);
			  formattedValue = HttpUtility.HtmlEncode(formattedValue);
			  this.DateStarted.Text = formattedValue;
			} else {
				this.DateStarted.Text = EmploymentHistoryTable.DateStarted.Format(EmploymentHistoryTable.DateStarted.DefaultValue);
			}
			if (this.DateStarted.Text == null || this.DateStarted.Text.Trim().Length == 0) {
				this.DateStarted.Text = "&nbsp;";
			}
		
		}
		
    /// <summary>
    /// Values of 100 or more characters are cut to 100 and wrapped in a link whose mouse-over opens
    /// a popup. The popup asks the page method GetRecordFieldValue for the full EmployerLocation of
    /// this record. For a 150-character value, strLength becomes 100 and the cell shows the first
    /// 100 characters followed by "...".
    /// </summary>
    public virtual void SetEmployerLocation() {
			if ((this.DataSource != null) && this.DataSource.EmployerLocationSpecified) {
			  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.EmployerLocation);
			  formattedValue = HttpUtility.HtmlEncode(formattedValue);
			 // Length is measured after HtmlEncode, so entities such as &amp; count toward the
			 // 100-character limit.
			 if (formattedValue != null) {
			   int maxLength = 100;
			   int strLength = formattedValue.Length;
			   if (strLength > (maxLength)) {
			     strLength = maxLength;
			   }
			   if(formattedValue.Length >= (maxLength)) {
			     // The record ID is URL-encoded and each backslash is multiplied, so it survives
			     // the nested JavaScript string literals inside the onmouseover attribute.
			     formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EmploymentHistoryTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmployerLocation\\\", \\\"EmployerLocation\\\", \\\"Employer Location\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
			     if (strLength == 100)  {
			       formattedValue += "...</a>";
			     } else {
			       formattedValue += "</a>";
			     }
			   } else if (strLength == 100) {
			     formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
			     formattedValue += "...";
			   }
			 }
			 this.EmployerLocation.Text = formattedValue;
			} else {
				this.EmployerLocation.Text = EmploymentHistoryTable.EmployerLocation.Format(EmploymentHistoryTable.EmployerLocation.DefaultValue);
			}
			if (this.EmployerLocation.Text == null || this.EmployerLocation.Text.Trim().Length == 0) {
				this.EmployerLocation.Text = "&nbsp;";
			}
		
		}
		
    /// <summary>
    /// Formats and encodes EmployerName like the other text fields, with no length limit, unlike
    /// EmployerLocation.
    /// </summary>
    public virtual void SetEmployerName() {
			if ((this.DataSource != null) && this.DataSource.EmployerNameSpecified) {
			  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.EmployerName);
			  formattedValue = HttpUtility.HtmlEncode(formattedValue);
			  this.EmployerName.Text = formattedValue;
			} else {
				this.EmployerName.Text = EmploymentHistoryTable.EmployerName.Format(EmploymentHistoryTable.EmployerName.DefaultValue);
			}
			if (this.EmployerName.Text == null || this.EmployerName.Text.Trim().Length == 0) {
				this.EmployerName.Text = "&nbsp;";
			}
		
		}
		
    /// <summary>
    /// Formats and encodes JobTitle the same way: the value if set, else the column default, and
    /// &amp;nbsp; when blank.
    /// </summary>
    public virtual void SetJobTitle() {
			if ((this.DataSource != null) && this.DataSource.JobTitleSpecified) {
			  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.JobTitle);
			  formattedValue = HttpUtility.HtmlEncode(formattedValue);
			  this.JobTitle.Text = formattedValue;
			} else {
				this.JobTitle.Text = EmploymentHistoryTable.JobTitle.Format(EmploymentHistoryTable.JobTitle.DefaultValue);
			}
			if (this.JobTitle.Text == null || this.JobTitle.Text.Trim().Length == 0) {
				this.JobTitle.Text = "&nbsp;";
			}
		
		}
		
    /// <summary>
    /// Yields 0 when either date equals DateTime.MinValue. Otherwise it divides the days between
    /// DateStarted and DateLeft by 365 and rounds to one decimal, so 912 days gives 2.5. The result
    /// is not HTML-encoded or replaced with &amp;nbsp;.
    /// </summary>
    public virtual void SetWorkExperience() {
			this.WorkExperience.Text = this.EvaluateFormula("IF( (ParseDate(DateTime.MinValue) = ParseDate(DateStarted)) OR (ParseDate(DateTime.MinValue) = ParseDate(DateLeft)), 0, ROUND((DateLeft - DateStarted).TotalDays /365, 1))");
		}
		
		/// <summary>
		/// Evaluates against the given record, or this row's DataSource when none is passed. A null
		/// result becomes an empty string, and a non-null format goes through
		/// BaseFormulaUtils.Format instead of ToString.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) {
			FormulaEvaluator evaluator = new FormulaEvaluator();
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
				return JobApplication.Data.BaseFormulaUtils.Format(result, format);
			} else {
				return result.ToString();
			}
		}
		
		/// <summary>
		/// Shorthand that evaluates against DataSource and returns the result's plain ToString
		/// text.
		/// </summary>
		public virtual string EvaluateFormula(string formula) {
			return this.EvaluateFormula(formula, this.DataSource, null);
		}
		
		/// <summary>
		/// Shorthand that evaluates against the given record with no format.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
			return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
		}
		public virtual void RegisterPostback() {
		}

		/// <summary>
		/// Reloads the record first, so edits are applied to fresh data. The applicant record
		/// control is searched for across the whole page, and its data is loaded on demand. If it
		/// cannot be found or has no record, an exception is thrown before anything is written.
		/// </summary>
		public virtual void SaveData() {
			this.LoadData();

			ApplicationsRecordControl parentApplicationsRecordControl = (ApplicationsRecordControl) this.Page.FindControlRecursively("ApplicationsRecordControl");
			if (parentApplicationsRecordControl != null) {
				if (parentApplicationsRecordControl.DataSource == null) {
					parentApplicationsRecordControl.LoadData();
				}
			}
			if ((parentApplicationsRecordControl == null || (parentApplicationsRecordControl.DataSource == null))) {
				    // There is no parent setter.
				throw new Exception(this.Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
			}

			// Links this employment record to its applicant by copying the parent's ID0 into
			// ApplicantID before validating and reading UI data.
			this.DataSource.ApplicantID = parentApplicationsRecordControl.DataSource.ID0;
			this.Validate();
			this.GetUIData();
			
			// Writes to the database only when a field changed, and only then forces the enclosing
			// table to reload. The row's own flags are raised either way, so PreRender rebinds it.
			if (this.DataSource.IsAnyValueChanged) {
				this.DataSource.Save();
				EmploymentHistoryTableControl parentEmploymentHistoryTableControl = ((EmploymentHistoryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"));
				parentEmploymentHistoryTableControl.DataChanged = true;
				parentEmploymentHistoryTableControl.ResetData = true;
			}
			this.DataChanged = true;
			this.ResetData = true;
		}
		
		/// <summary>
		/// Collects the values for each bound column in the same order the setters display them.
		/// </summary>
		public virtual void GetUIData() {
			this.GetDateLeft();
			this.GetDateStarted();
			this.GetEmployerLocation();
			this.GetEmployerName();
			this.GetJobTitle();
		}
		
		public virtual void GetDateLeft() {
		}
		
		public virtual void GetDateStarted() {
		}
		
		public virtual void GetEmployerLocation() {
		}
		
		public virtual void GetEmployerName() {
		}
		
		public virtual void GetJobTitle() {
		}
		public virtual WhereClause CreateWhereClause() {
			
			return null;
		}

		public virtual void Validate() {
			
		}

    /// <summary>
    /// A new row has no stored key, so there is nothing to delete. Otherwise the key is rebuilt
    /// from the XML in RecordUniqueId. After the delete the parent table is flagged so it drops the
    /// row on the next render.
    /// </summary>
    public virtual void Delete() {
			if (this.IsNewRecord) {
        return;
      }
			
      KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
      EmploymentHistoryTable.DeleteRecord(pk);

			EmploymentHistoryTableControl parentControl = ((EmploymentHistoryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"));
			parentControl.DataChanged = true;
			parentControl.ResetData = true;
    }

  

    /// <summary>
    /// Skips reloading when an earlier handler set ErrorOnPage, which keeps the failed state on
    /// screen. Any exception here is shown as a JavaScript alert rather than thrown, and the
    /// transaction is ended in every case.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
			try{
				DbUtils.StartTransaction();
        this.RegisterPostback();
        if (!this.Page.ErrorOnPage)
        {
          if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
          {
            this.LoadData();
            this.DataBind();
          }
        }
			}
			catch (Exception ex){
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
        DbUtils.EndTransaction();
      }
    }

    
		/// <summary>
		/// IsNewRecord travels as a string in view state and is parsed back only when present. A
		/// missing or empty entry keeps the default of true.
		/// </summary>
		protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
			string isNewRecord = (string)ViewState["IsNewRecord"];
			if((isNewRecord != null) && (isNewRecord.Length > 0)) { this.IsNewRecord = Boolean.Parse(isNewRecord); }

			string myCheckSum = (string)ViewState["CheckSum"];
			if (myCheckSum != null && myCheckSum.Length > 0) {
				this.CheckSum = myCheckSum;
			}
    }
    
    /// <summary>
    /// Stores IsNewRecord and CheckSum before the base class serializes the view state, so both
    /// survive the postback.
    /// </summary>
    protected override object SaveViewState()
    {
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;
      return base.SaveViewState();
    }
		/// <summary>
		/// On a page refresh the delete is skipped, so re-sending the same postback does not delete
		/// twice. On failure the transaction is rolled back and ErrorOnPage is set, which stops
		/// PreRender from rebinding, and the message is shown as an alert.
		/// </summary>
		public virtual void EmploymentHistoryRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try
			{
				DbUtils.StartTransaction();
				if (!this.Page.IsPageRefresh) {
					this.Delete();
				} 

		        this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
	      this.Page.RollBackTransaction(sender);
	      this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
	      DbUtils.EndTransaction();
			}
		}



		#endregion
		#region Section 3: Helper properties and functions to support DataSource setters and getters

		/// <summary>
		/// Holds UI values keyed by field; the getter and setter only expose the table.
		/// </summary>
		protected Hashtable _PreviousUIData = new Hashtable();
		public virtual Hashtable PreviousUIData { 
			get { return _PreviousUIData; }
			set { _PreviousUIData = value;}
		}
		
		protected bool _IsNewRecord = true;
    public virtual bool IsNewRecord { 
			get { return _IsNewRecord; }
			set { _IsNewRecord = value;}
		}
		
		protected bool _DataChanged = false;
    public virtual bool DataChanged { 
			get { return _DataChanged; }
			set { _DataChanged = value;}
		}
		
		protected bool _ResetData = false;
    public virtual bool ResetData { 
			get { return _ResetData; }
			set { _ResetData = value;}
		}

		/// <summary>
		/// Kept in view state rather than a field, so the record key written by DataBind is still
		/// available to LoadData and Delete on the next request.
		/// </summary>
		public string RecordUniqueId {
			get { return (string)ViewState["BaseEmploymentHistoryTableControlRow_Rec"]; } 
			set { ViewState["BaseEmploymentHistoryTableControlRow_Rec"] = value; }
		}

		/// <summary>
		/// Set again by LoadData on each request, so it does not persist between postbacks on its
		/// own.
		/// </summary>
		private EmploymentHistoryRecord _DataSource = null;
		public EmploymentHistoryRecord DataSource
		{
			get { return _DataSource; }
			set { _DataSource = value; }
		}

		#region "File and Database CheckSum Routines"

		private string _checkSum = null;
		public virtual string CheckSum {
			get { return _checkSum; }
			set { _checkSum = value; }
		}

		#endregion

		#endregion

		int _TotalPages = -1;
    public virtual int TotalPages { 
			get { return _TotalPages; }
			set { _TotalPages = value;}
		}
		
		int _PageIndex = 1;
    public virtual int PageIndex { 
			get { return _PageIndex; }
			set { _PageIndex = value;}
		}
		
		bool _DisplayLastPage = false;
    public virtual bool DisplayLastPage { 
			get { return _DisplayLastPage; }
			set { _DisplayLastPage = value;}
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
    /// Each accessor searches this row's control tree by ID on every call rather than caching the
    /// result, and casts what it finds to the expected control type.
    /// </summary>
    public System.Web.UI.WebControls.Literal DateLeft {
			get {
				return (Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateLeft"));
			}
		}
		public System.Web.UI.WebControls.Literal DateStarted {
			get {
				return (Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateStarted"));
			}
		}
		public System.Web.UI.WebControls.Literal EmployerLocation {
			get {
				return (Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerLocation"));
			}
		}
		public System.Web.UI.WebControls.Literal EmployerName {
			get {
				return (Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerName"));
			}
		}
		public System.Web.UI.WebControls.CheckBox EmploymentHistoryRecordRowSelection {
			get {
				return (CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRecordRowSelection"));
			}
		}
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryRowDeleteButton {
			get {
				return (ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRowDeleteButton"));
			}
		}
		public System.Web.UI.WebControls.Literal JobTitle {
			get {
				return (Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobTitle"));
			}
		}
		public System.Web.UI.WebControls.Literal WorkExperience {
			get {
				return (Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "WorkExperience"));
			}
		}

		/// <summary>
		/// Hands URL expansion to the page, passing this row as the context.
		/// </summary>
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
			
		}
		/// <summary>
		/// Any failure to get the record is ignored. A missing record is an error only when the URL
		/// has a "{" placeholder that needs record values, so URLs without placeholders still work.
		/// </summary>
		public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
		{
			EmploymentHistoryRecord rec = null;
			try {
			   rec = this.GetRecord();
			} catch (Exception) {
			}
			if ((rec == null) && (url.IndexOf("{") >= 0)) {
			   // Localized: Error message displayed whenever a record data source is not yet initialized.  
			   throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
			}
			return this.EvaluateExpressions(url, arg, rec, bEncrypt);
		}

		/// <summary>
		/// Prefers the record already loaded. Otherwise it fetches by the stored key, and returns
		/// null for a row that was never bound.
		/// </summary>
		public virtual EmploymentHistoryRecord GetRecord() {
		
			if (this.DataSource != null) {
				return this.DataSource;
			}
			
			if (this.RecordUniqueId != null) {
				return EmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
			}
			
			return null;
		}
	
		/// <summary>
		/// Hides the base Page property and casts it to BaseApplicationPage, whose transaction,
		/// resource and refresh members the row uses throughout.
		/// </summary>
		public new JobApplication.UI.BaseApplicationPage Page {
			get {
				return ((JobApplication.UI.BaseApplicationPage)(base.Page));
			}
		}
		

}

/// <summary>
/// Adds nothing to BaseEmploymentHistoryTableControlRow, so it behaves exactly like its base class.
/// </summary>
public class EmploymentHistoryTableControlRow : BaseEmploymentHistoryTableControlRow
{
}


} // end of namespace
