/*
 * Shows one job opening as a read-only table row and drives the applications table nested inside
 * it. In PreRender, when there is a page refresh, DataChanged or ResetData and no page error,
 * LoadData fetches the record named by RecordUniqueId, which is kept in view state, or makes an
 * empty record. DataBind then writes each formatted field into its control and afterwards reloads
 * and rebinds the child ApplicationsTableControl. The delete button and the department link run
 * inside DbUtils transactions and show failures as script alerts. SaveData and Delete flag the
 * parent JobOpeningsTableControl to reload, and SaveData also cascades to the child table.
 */
namespace JobApplication.UI.Controls.ShowJobOpeningsTableInTable
{
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;

/// <summary>
/// BaseJobOpeningsTableControlRow contains methods to update controls on the Web Form.
/// </summary>
public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
		private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
		/// <summary>
		/// Starts true, so a row counts as new until DataBind finds a created record or
		/// LoadViewState restores the saved flag.
		/// </summary>
		private bool _IsNewRecord = true;
		private bool _DataChanged = false;
		private bool _ResetData = false;
        /// <summary>
        /// Not kept in view state; LoadData rebuilds it before each rebind, unlike RecordUniqueId.
        /// </summary>
        private JobOpeningsRecord _DataSource;
		private string _checkSum = null;
		private int _TotalPages;
		private int _PageIndex = 0;
		private bool _DisplayLastPage = false;
		private KeyValue selectedParentKeyValue;

		public BaseJobOpeningsTableControlRow()
		{
			Init += new EventHandler(Control_Init);
			Load += new EventHandler(Control_Load);
			PreRender += new EventHandler(Control_PreRender);
		}

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
			Page.LoadFocusScripts(this);

			// Adds a browser confirm dialog with the localized DeleteRecordConfirm text; the
			// postback and the Click handler run only if the user accepts.
			this.JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
            this.JobOpeningsRowDeleteButton.Click += new ImageClickEventHandler(JobOpeningsRowDeleteButton_Click);
            this.DepartmentID.Click += new EventHandler(DepartmentID_Click);

		}

		public virtual void LoadData()
		{
			// Marks the nested applications table as changed so it reloads too; the cast assumes a
			// control with that ID exists under this row.
			ApplicationsTableControl ctl = (ApplicationsTableControl)MiscUtils.FindControlRecursively( this, "ApplicationsTableControl");

			ctl.DataChanged = true;
			
			// RecordUniqueId holds the record key as an XML string; when it is empty, the row
			// binds to an unsaved empty record instead.
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
			{
				this.DataSource = BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);

			}else{
				this.DataSource = new JobOpeningsRecord();
			}
		}

		public override void DataBind()
		{
			base.DataBind();
			
			// Make sure that the DataSource is initialized.
			if (this.DataSource == null)
				return;
				
			this.SetDepartmentID();
			this.SetDescription();
			this.SetExpirationDate();
			this.SetJobPosition();
			this.SetOpenDate();

			// The row stays new unless the record exists in storage; in that case its key goes
			// into view state so the next postback reloads the same record.
			this.IsNewRecord = true;
			if (this.DataSource.IsCreated)
			{
				this.IsNewRecord = false;
		        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}

			// The child applications table is reloaded and rebound only after this row's fields
			// and key are set.
			ApplicationsTableControl ctlApplicationsTableControl = (ApplicationsTableControl)MiscUtils.FindControlRecursively( this, "ApplicationsTableControl");
			ctlApplicationsTableControl.LoadData();
			ctlApplicationsTableControl.DataBind();
		}
		/// <summary>
		/// Shows the formatted department value as the link text, or the column's formatted default
		/// when the record has no value.
		/// </summary>
		public virtual void SetDepartmentID()
		{
			if (this.DataSource != null && this.DataSource.DepartmentIDSpecified)
			{
				string formattedValue = this.DataSource.Format(JobOpeningsTable.DepartmentID);
				this.DepartmentID.Text = formattedValue;
			}else{
				this.DepartmentID.Text = JobOpeningsTable.DepartmentID.Format(JobOpeningsTable.DepartmentID.DefaultValue);
			}
		}
		public virtual void SetDescription()
		{
			if (this.DataSource != null && this.DataSource.DescriptionSpecified)
			{
				string formattedValue = this.DataSource.Format(JobOpeningsTable.Description);
					if (formattedValue != null) { 
						// Text of 100 characters or more becomes a truncated link; numLen is the
						// length capped at 100, so 250 characters give numLen 100 and 40 give 40.
						int colLen = 100; 
						int numLen = formattedValue.Length;
						if (numLen > 100) { 
							numLen = 100;  
						}
						if (formattedValue.Length >= colLen) { 
							// The link shows the first 100 HTML-encoded characters and, on mouse
							// over, passes delayRolloverPopup a call to
							// PageMethods.GetRecordFieldValue for this record's full Description;
							// backslashes in the URL-encoded key are quadrupled to survive the
							// nested JavaScript strings.
							formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, numLen));
							// This is reached only when the length is at least 100, so numLen is
							// 100 here and the link ends with an ellipsis.
							if (numLen == 100) {
								formattedValue+= "...</a>";
							}else{
								formattedValue+= "</a>";
								formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
							}
						} else if (numLen == 100) {
							formattedValue = NetUtils.EncodeStringForHtmlDisplay( formattedValue.Substring(0, numLen));
							formattedValue+= "...";
						} else { 
							// Shorter text is HTML-encoded whole and wrapped in a borderless
							// one-cell table.
							formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + System.Web.HttpUtility.HtmlEncode(formattedValue) + "</td></tr></table>";
						}
					}
					this.Description.Text = formattedValue;
			}else{
				this.Description.Text = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
			}
			// A blank result becomes a non-breaking space so the table cell still renders.
			if (this.Description.Text == null || this.Description.Text.Trim().Length == 0)
			{
			  this.Description.Text = "&nbsp;";
			}

		}
		/// <summary>
		/// Follows the same pattern as the other text fields: the value is HTML-encoded, the column
		/// default is used when the value is unset, and blank text becomes &amp;nbsp;.
		/// </summary>
		public virtual void SetExpirationDate()
		{
			if (this.DataSource != null && this.DataSource.ExpirationDateSpecified)
			{
				string formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				this.ExpirationDate.Text = formattedValue;
			}else{
				this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
			}
			if (this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length == 0)
			{
			  this.ExpirationDate.Text = "&nbsp;";
			}

		}

		public virtual void SetJobPosition()
		{
			if (this.DataSource != null && this.DataSource.JobPositionSpecified)
			{
				string formattedValue = this.DataSource.Format(JobOpeningsTable.JobPosition);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				this.JobPosition.Text = formattedValue;
			}else{
				this.JobPosition.Text = JobOpeningsTable.JobPosition.Format(JobOpeningsTable.JobPosition.DefaultValue);
			}
			if (this.JobPosition.Text == null || this.JobPosition.Text.Trim().Length == 0)
			{
			  this.JobPosition.Text = "&nbsp;";
			}

		}

		public virtual void SetOpenDate()
		{
			if (this.DataSource != null && this.DataSource.OpenDateSpecified)
			{
				string formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate);
				formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
				this.OpenDate.Text = formattedValue;
			}else{
				this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
			}
			if (this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length == 0)
			{
			  this.OpenDate.Text = "&nbsp;";
			}

		}
		// To customize, override this method in JobOpeningsTableControlRow.
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) {
			// A null dataSourceForEvaluate falls back to this row's record. A null result gives an
			// empty string, and a non-null format goes through BaseFormulaUtils.Format instead of
			// ToString.
			FormulaEvaluator fe = new FormulaEvaluator();
			if (dataSourceForEvaluate == null) {
				fe.DataSource = this.DataSource;
			}else{
				fe.DataSource = dataSourceForEvaluate;
			}
			fe.CallingControl = this;
			object val = fe.Evaluate(formula);
			if (val == null) {
			   return "";
		    }
			if (format != null) {
				return BaseFormulaUtils.Format(val, format);
			}else{
				return val.ToString();
			}
		}


		/// <summary>
		/// Both shorter overloads pass a null format, so their results come from ToString.
		/// </summary>
		public virtual string EvaluateFormula(string formula) {
			return EvaluateFormula(formula, this.DataSource, null);
		}


		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
			return EvaluateFormula(formula , dataSourceForEvaluate, null);
		}


		public virtual void RegisterPostback()
		{
		}

		/// <summary>
		/// Reloads the record from storage first. Because Validate and the Get methods are empty
		/// here, no form values are copied in unless a subclass overrides them.
		/// </summary>
		public virtual void SaveData()
		{
			this.LoadData();
			this.Validate();

			this.GetUIData();
			// A record is written only when a value changed, and only then is the parent
			// JobOpeningsTableControl told to reload.
			if (this.DataSource.IsAnyValueChanged)
			{
				this.DataSource.Save();
				((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
				((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
     		}

			// Flags this row for reload in PreRender, then cascades the save to the nested
			// applications table.
			this.DataChanged = true;
			this.ResetData = true;
			ApplicationsTableControl ctlApplicationsTableControl = (ApplicationsTableControl)MiscUtils.FindControlRecursively( this, "ApplicationsTableControl");
			ctlApplicationsTableControl.SaveData();
		}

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

		public virtual WhereClause CreateWhereClause()
		{
			
			return null;
		}


		public virtual void Validate()
		{

		}
		public virtual void Delete()
		{
			// An unsaved row has no stored record, so there is nothing to delete.
			if (this.IsNewRecord) {
				return;
			}

			// The key is rebuilt from the XML string kept in view state; after the delete, the
			// parent table is flagged to reload.
			KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			BaseJobOpeningsTable.DeleteRecord(pk);

			((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
			((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
		}

		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
				// The transaction is ended in the finally block whether or not the bind fails.
				DbUtils.StartTransaction();

				this.RegisterPostback();

				// Rebinds only when no earlier handler set ErrorOnPage and something asks for
				// fresh data; otherwise the controls keep what view state restored.
				if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
				{
					this.LoadData();
					this.DataBind();
				}
			}
			catch (Exception ex)
			{
				// A load or bind failure is shown as a JavaScript alert instead of being thrown.
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
		}

        protected override void LoadViewState(Object savedState)
        {
            base.LoadViewState(savedState);
            // IsNewRecord is stored as the text of a bool and parsed back; a missing or empty
            // entry leaves the default of true.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
				this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
			string chkSum = (string)ViewState["CheckSum"];
			if (chkSum != null && chkSum.Length > 0)
			{
				this.CheckSum = chkSum;
			}
        }

		protected override Object SaveViewState()
		{
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
			return base.SaveViewState();
		}

		public virtual void JobOpeningsRowDeleteButton_Click(object sender, ImageClickEventArgs args)
		{

			try{
				DbUtils.StartTransaction();

				// The delete is skipped when the page reports a refresh, so repeating the same
				// request does not delete twice.
				if (!Page.IsPageRefresh)
				{
					this.Delete();
				}

				this.Page.CommitTransaction(sender);
			}catch(Exception ex){
				// On failure the transaction is rolled back and ErrorOnPage is set, which stops
				// this row's PreRender from rebinding.
				this.Page.RollBackTransaction(sender);
				this.Page.ErrorOnPage = true;

				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
			finally
			{
				DbUtils.EndTransaction();
			}
		}

		public virtual void DepartmentID_Click(object sender, EventArgs args)
		{
			// The braced token is resolved first by this row's ModifyRedirectUrl and then by the
			// page's.
			string nextUrl = "../Departments/ShowDepartments.aspx?Departments={JobOpeningsTableControlRow:FK:DepartmentsJobOpenings}";
			bool shouldRedirect = true;
			string errorMessage = null;
			try{
				DbUtils.StartTransaction();
				nextUrl = this.ModifyRedirectUrl(nextUrl, "", false);
				nextUrl = this.Page.ModifyRedirectUrl(nextUrl, "", false);
				this.Page.CommitTransaction(sender);
			}catch(Exception ex){
				this.Page.RollBackTransaction(sender);
				// If the URL cannot be resolved, the redirect is cancelled and the error is shown
				// as an alert.
				shouldRedirect = false;
				this.Page.ErrorOnPage = true;

				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
			finally
			{
				DbUtils.EndTransaction();
			}
			if (shouldRedirect) { 
				Page.ShouldSaveControlsToSession = true;
				Page.Response.Redirect(nextUrl);
			}else if (errorMessage != null) {
				Page.ShouldSaveControlsToSession = true;
				Page.CloseWindow(true);
			}

		}

		public virtual System.Collections.Hashtable PreviousUIData {
			get {
				return this._PreviousUIData;
			}
			set {
				this._PreviousUIData = value;
			}
		}
		public virtual bool IsNewRecord {
			get {
				return this._IsNewRecord;
			}
			set {
				this._IsNewRecord = value;
			}
		}

		public virtual bool DataChanged {
			get {
				return this._DataChanged;
			}
			set {
				this._DataChanged = value;
			}
		}

		public virtual bool ResetData {
			get {
				return this._ResetData;
			}
			set {
				this._ResetData = value;
			}
		}

		// Holds the primary key of the current record.
        public string RecordUniqueId
        {
			// Stored in view state under a fixed key, so the record key survives postbacks even
			// though DataSource does not.
			get {
				return (string)this.ViewState["BaseJobOpeningsTableControlRow_Rec"];
			}
			set {
				this.ViewState["BaseJobOpeningsTableControlRow_Rec"] = value;

			}
        }

		// To customize the data source, override this method in JobOpeningsTableControlRow.
		public JobOpeningsRecord DataSource {
			get {
				return this._DataSource;
			}
			set {
				this._DataSource = value;
			}
		}

		public virtual string CheckSum {
			get {
				return this._checkSum;
			}
			set {
				this._checkSum = value;
			}
		}

		public virtual int TotalPages {
			get {
				return this._TotalPages;
			}
			set {
				this._TotalPages = value;
			}
		}

		public virtual int PageIndex {
			get {
				return this._PageIndex;
			}
			set {
				this._PageIndex = value;
			}
		}

		public virtual bool DisplayLastPage {
			get {
				return this._DisplayLastPage;
			}
			set {
				this._DisplayLastPage = value;
			}
		}


		public KeyValue SelectedParentKeyValue {
			get {
				return this.selectedParentKeyValue;
			}
			set {
				this.selectedParentKeyValue = value;
			}
		}

		public ApplicationsTableControl ApplicationsTableControl {
			get {
				// Each control property searches this row's children by ID on every access instead
				// of caching the result.
				return (ApplicationsTableControl)MiscUtils.FindControlRecursively(this, "ApplicationsTableControl");
			}
		}

		public LinkButton DepartmentID {
			get {
				return (LinkButton)MiscUtils.FindControlRecursively(this, "DepartmentID");
			}
		}

		public Literal Description {
			get {
				return (Literal)MiscUtils.FindControlRecursively(this, "Description");
			}
		}

		public Literal ExpirationDate {
			get {
				return (Literal)MiscUtils.FindControlRecursively(this, "ExpirationDate");
			}
		}

		public CheckBox JobOpeningsRecordRowSelection {
			get {
				return (CheckBox)MiscUtils.FindControlRecursively(this, "JobOpeningsRecordRowSelection");
			}
		}

		public ImageButton JobOpeningsRowDeleteButton {
			get {
				return (ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsRowDeleteButton");
			}
		}

		public Literal JobPosition {
			get {
				return (Literal)MiscUtils.FindControlRecursively(this, "JobPosition");
			}
		}

		public Literal OpenDate {
			get {
				return (Literal)MiscUtils.FindControlRecursively(this, "OpenDate");
			}
		}


		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)   
		{
            // Delegates to the page and passes this row as the control whose expressions are
            // evaluated.
            return Page.EvaluateExpressions(url, arg, bEncrypt, this);
		}             
		
		public override string EvaluateExpressions(string url, string arg, bool bEncrypt) {
			JobOpeningsRecord rec = null;
			try {
				// Any failure to get the record is ignored here; only a URL containing a brace
				// then raises the not-initialized error, while a plain URL continues with a null
				// record.
				rec = GetRecord();
			}catch (Exception) {}
			if (rec == null && url.IndexOf("{") >= 0) { 
				// A tokenized URL cannot be evaluated without a DataSource.
	    		throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication")); 
			}
			return EvaluateExpressions(url, arg, rec, bEncrypt);
		}

		
		public virtual JobOpeningsRecord GetRecord() {
			// Prefers the record already loaded; otherwise it fetches by RecordUniqueId, and it
			// throws the localized Err:RetrieveRec message when no key is stored.
			if (this.DataSource != null) {
				return this.DataSource;
			}

			if (this.RecordUniqueId == null) {
				throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
			}

        	return JobApplication.Business.BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
		}

		public new BaseApplicationPage Page {
			get {
				// Hides the base Page property and returns it cast to BaseApplicationPage, which
				// the handlers above use for transactions, resources and redirects.
				return ((BaseApplicationPage)base.Page);
			}
		}



}

}
