/*
 * Binds one job-opening record to a single editable table row and writes it back: a department
 * drop-down, a rich-text description and two date text boxes. On each request LoadData fetches the
 * record by the key kept in view state, or creates a new one. DataBind then fills the controls,
 * preferring values in PreviousUIData over record values, and record values over column defaults.
 * SaveData ties the record to the parent position, copies the control values back and saves only
 * when something changed. After a save, PreRender reloads and rebinds the row, and deletes are
 * queued on the parent table control.
 */
#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using JobApplication.Business;
using JobApplication.Data;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

using FredCK.FCKeditorV2;

#endregion

namespace JobApplication.UI.Controls.SelectEditPositions
{
/// <summary>
/// Generated base for a row in the job openings table; edit the derived JobOpeningsTableControlRow
/// rather than this class.
/// </summary>
public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// The page lifecycle events are wired here, so each override of the three handlers still
        /// runs without being registered again.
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
            // The delete button's browser confirm dialog returns false when the user cancels,
            // which stops the image button from posting back.
            Page.LoadFocusScripts(this);
        
              // The confirmation text comes from the DeleteRecordConfirm resource.
              this.JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
              
                
                // Rich Text Editors
                Page.ClientScript.RegisterOnSubmitStatement(this.Description.GetType(), "Description", "FCKUpdateLinkedField('" + this.Description.ClientID + "');");
                // Setup AddRecord Links            
                                this.DepartmentIDAddRecordLink.PostBackUrl = "../Departments/AddDepartments.aspx?Target=" + this.DepartmentID.ClientID + "&DFKA=Name";
                // Opening the add-department page in a new window and returning false keeps the
                // row's own page from posting to PostBackUrl; the Target argument passes the
                // drop-down's client ID to that page.
                this.DepartmentIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.DepartmentIDAddRecordLink.PostBackUrl + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";

                // Handlers are attached on every Load, because controls and their event
                // subscriptions are rebuilt on each request.
                JobOpeningsRowDeleteButton.Click += new ImageClickEventHandler(JobOpeningsRowDeleteButton_Click);
                this.DepartmentID.SelectedIndexChanged += new System.EventHandler(this.DepartmentID_SelectedIndexChanged);
                this.ExpirationDate.TextChanged += new System.EventHandler(this.ExpirationDate_TextChanged);
                this.OpenDate.TextChanged += new System.EventHandler(this.OpenDate_TextChanged);
        }


		/// <summary>
		/// The record key lives in view state, so after a postback this rereads the saved record;
		/// an empty key means a new, unsaved record.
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
		/// Control values are set first; IsNewRecord and RecordUniqueId are derived afterwards from
		/// whether the record already exists.
		/// </summary>
		public override void DataBind()
		{
			base.DataBind();

			// Make sure that the DataSource is initialized.
			if (this.DataSource == null)
			{
			   // Without a DataSource there is nothing to show, and IsNewRecord and RecordUniqueId
			   // keep their earlier values.
			   return;
			}


			// Setup the data-bound controls.
			this.SetDepartmentID();
			this.SetDescription();
			this.SetExpirationDate();
			this.SetOpenDate();

		
            // A record that is not yet created stays new and keeps no key, so Delete does nothing
            // for it.
            this.IsNewRecord = true;
          		
			if (this.DataSource.IsCreated)
			{				
				this.IsNewRecord = false;
				// The key is stored as an XML string so Delete and LoadData can rebuild it with
				// KeyValue.XmlToKey or GetRecord.
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}
		}
		
		
		/// <summary>
		/// The value to select is chosen in this order: posted UI data (null clears the selection),
		/// the record's department, no selection for a saved record without a department, and the
		/// column default for a new record. Each branch loads at most 100 departments.
		/// </summary>
		public virtual void SetDepartmentID()
		{
			if (this.PreviousUIData.ContainsKey(this.DepartmentID.ID))
			{
				if (this.PreviousUIData[this.DepartmentID.ID] == null) {
					this.PopulateDepartmentIDDropDownList(null, 100);
				} else {
					this.PopulateDepartmentIDDropDownList(this.PreviousUIData[this.DepartmentID.ID].ToString(), 100);
				}
			}
			else if (this.DataSource != null && this.DataSource.DepartmentIDSpecified)
			{
				this.PopulateDepartmentIDDropDownList(this.DataSource.DepartmentID.ToString(), 100);
			}
			else if (this.DataSource != null && this.DataSource.IsCreated)
			{
				this.PopulateDepartmentIDDropDownList(null, 100);
			}
			else
			{
				this.PopulateDepartmentIDDropDownList(JobOpeningsTable.DepartmentID.DefaultValue, 100);
			}
			
		}
		/// <summary>
		/// The editor's language follows the current UI culture in every branch, so the toolbar
		/// matches the page language whichever value source wins.
		/// </summary>
		public virtual void SetDescription()
		{
			if (this.PreviousUIData.ContainsKey(this.Description.ID))
			{
				this.Description.DefaultLanguage = Thread.CurrentThread.CurrentUICulture.Name;
				// Posted UI data is used as raw text here, while the record and default branches
				// go through the column's Format.
				this.Description.Value = this.PreviousUIData[this.Description.ID].ToString();
			}
			else if (this.DataSource != null && this.DataSource.DescriptionSpecified)
			{
				string formattedValue = this.DataSource.Format(JobOpeningsTable.Description);
				this.Description.DefaultLanguage = Thread.CurrentThread.CurrentUICulture.Name;
				this.Description.Value = formattedValue;
			}
			else
			{
				this.Description.DefaultLanguage = Thread.CurrentThread.CurrentUICulture.Name;
				this.Description.Value = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
			}
		
		}
		/// <summary>
		/// Same precedence as the other Set methods; the record value is formatted by the column,
		/// so the date text follows that column's format.
		/// </summary>
		public virtual void SetExpirationDate()
		{
			if (this.PreviousUIData.ContainsKey(this.ExpirationDate.ID))
			{
				this.ExpirationDate.Text = this.PreviousUIData[this.ExpirationDate.ID].ToString();
			}
			else if (this.DataSource != null && this.DataSource.ExpirationDateSpecified)
			{
				string formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate);
				this.ExpirationDate.Text = formattedValue;
			}
			else
			{
				this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
			}
		
		}
		public virtual void SetOpenDate()
		{
			if (this.PreviousUIData.ContainsKey(this.OpenDate.ID))
			{
				this.OpenDate.Text = this.PreviousUIData[this.OpenDate.ID].ToString();
			}
			else if (this.DataSource != null && this.DataSource.OpenDateSpecified)
			{
				string formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate);
				this.OpenDate.Text = formattedValue;
			}
			else
			{
				this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
			}
		
		}

	    /// <summary>
	    /// A null record makes the formula run against this row's DataSource. A null result becomes
	    /// an empty string, and with a null format the result's ToString is used.
	    /// </summary>
	    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
	    {
    		FormulaEvaluator parser = new FormulaEvaluator();
    		
			if (dataSourceForEvaluate == null) {
				parser.DataSource = this.DataSource;
			} else {
				parser.DataSource = dataSourceForEvaluate;
			}

    		parser.CallingControl = this;

            object result = parser.Evaluate(formula);

            if (result == null) {
              return "";
            }
                        
			if (format != null) {
				return JobApplication.Data.BaseFormulaUtils.Format( result, format);
			} else {
				return result.ToString();
			}
	    }

	    public virtual string EvaluateFormula(string formula) {
			return this.EvaluateFormula(formula, this.DataSource, null);
	    }

	    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
			return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
	    }
	
        public virtual void RegisterPostback()
        {
        }
        
        /// <summary>
        /// Order matters: the record is reloaded first, the parent position must exist before its
        /// ID is copied in, and Validate runs before GetUIData copies the control values.
        /// </summary>
        public virtual void SaveData()
        {
				this.LoadData();

				// Ensure that ParentRecord is specified correctly.
				PositionsRecordControl parentRecordControl = (PositionsRecordControl)this.Page.FindControlRecursively("PositionsRecordControl");
				
				// The parent is loaded on demand when it has not bound its record yet during this
				// request.
				if (parentRecordControl != null && parentRecordControl.DataSource == null) {
					parentRecordControl.LoadData();	
				}
				
				if (parentRecordControl == null || parentRecordControl.DataSource == null)
				{
					// Saving a job opening without a parent position record fails with a localized
					// message.
					throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
				}

				// Each job opening is linked to the position being edited through the parent
				// record's ID0.
				this.DataSource.JobPosition = ((PositionsRecord)parentRecordControl.DataSource).ID0;

				this.Validate();
			
				this.GetUIData();
				// Unchanged records are not written, and the parent table is told to rebind only
				// after an actual save.
				if (this.DataSource.IsAnyValueChanged)
				{
					this.DataSource.Save();
				    ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
				    ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
				}
				
				// These flags are set even when nothing was saved, so PreRender always reloads and
				// rebinds this row after SaveData.
				this.DataChanged = true;
				this.ResetData = true;
		}

		/// <summary>
		/// Each Get method parses a control value into the matching column of DataSource, so
		/// DataSource must be loaded first.
		/// </summary>
		public virtual void GetUIData() {
			this.GetDepartmentID();
			this.GetDescription();
			this.GetExpirationDate();
			this.GetOpenDate();

		}

		public virtual void GetDepartmentID() {
      		// The department is read through MiscUtils.GetValueSelectedPageRequest instead of from
      		// the drop-down's SelectedValue.
      		this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.DepartmentID), JobOpeningsTable.DepartmentID);
		}
		public virtual void GetDescription() {
      		this.DataSource.Parse(this.Description.Value, JobOpeningsTable.Description);
		}
		public virtual void GetExpirationDate() {
      		this.DataSource.Parse(this.ExpirationDate.Text, JobOpeningsTable.ExpirationDate);
		}
		public virtual void GetOpenDate() {
      		this.DataSource.Parse(this.OpenDate.Text, JobOpeningsTable.OpenDate);
		}

		public virtual WhereClause CreateWhereClause()
		{
              return null;
		}
		
        public virtual void Validate() {
         // To customize, override this method in JobOpeningsTableControlRow.
        }
        
		/// <summary>
		/// New rows were never stored, so there is nothing to delete; otherwise the key saved by
		/// DataBind is decoded and the record deleted, and the parent table is flagged to reload.
		/// </summary>
		public virtual void Delete()
		{
			if (this.IsNewRecord) {
				return;
			}

		
			KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			JobOpeningsTable.DeleteRecord(pk);
			
            ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
            ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;

		}

		/// <summary>
		/// Rebinding happens only when the page has no error and the page is a refresh or the row
		/// was changed or reset. Any exception becomes a browser alert, and the transaction is
		/// always ended.
		/// </summary>
		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
				DbUtils.StartTransaction();

				this.RegisterPostback();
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
		/// IsNewRecord round-trips as the strings "True" and "False"; if the entry is missing or
		/// empty the field keeps its default of true.
		/// </summary>
		protected override void LoadViewState(Object savedState)
		{
            base.LoadViewState(savedState);
			string isNewRecord = (string)ViewState["IsNewRecord"];
			if (isNewRecord != null && isNewRecord.Length > 0) { this.IsNewRecord = Boolean.Parse(isNewRecord); }
			string sCheckSum = (string)ViewState["CheckSum"];
			if (sCheckSum != null && sCheckSum.Length > 0) { this.CheckSum = sCheckSum; }
		}

		/// <summary>
		/// DataSource itself is not kept in view state; only these flags and the key survive
		/// between requests.
		/// </summary>
		protected override object SaveViewState()
		{
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
		
		    return (base.SaveViewState());
		}
		

		// Generate the event handling functions for button and links
		public virtual WhereClause CreateWhereClause_DepartmentIDDropDownList() {
			WhereClause wc;
			
			wc = new WhereClause();
			return wc;
		}
		/// <summary>
		/// The list always starts with a placeholder whose value is "--PLEASE_SELECT--", followed
		/// by departments sorted by name.
		/// </summary>
		protected virtual void PopulateDepartmentIDDropDownList(string selectedValue, int maxItems)
		{
			// Setup the WHERE clause and ORDER BY clause
			DepartmentID.Items.Clear();
			DepartmentID.Items.Add(new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));

			WhereClause wc = this.CreateWhereClause_DepartmentIDDropDownList();
			OrderBy orderBy = new OrderBy(false, true);
				orderBy.Add(DepartmentsTable.Name, OrderByItem.OrderDir.Asc);
			
					DepartmentsRecord[] itemValues = null;
					
					// Departments are read page by page. With maxItems 100, a first page of 100
					// rows sets itemsAdded to 100 and stops the loop; a first page of 40 rows
					// stops it because the page is short. Records without ID0 are not counted,
					// while duplicates that are skipped still count.
					if (wc.RunQuery) {
						int itemsAdded = 0;
						int pageIndex = 0;
						do {
							itemValues = DepartmentsTable.GetRecords(wc, orderBy, pageIndex, maxItems);
							foreach (DepartmentsRecord itemValue in itemValues)
							{
								string value = null, text = null;
								if (itemValue.ID0Specified) {
									value = itemValue.ID0.ToString().ToString();
									text = itemValue.Format(DepartmentsTable.Name);
									// check to see if display field is null; this could occur if the display field value
									// is invalid and has a referential integrity problem
									if (text == null || text.Trim() == "") {
										// A department with a blank name is listed under its ID so
										// the item is never empty.
										text = value;
									}
									ListItem li = new ListItem(text, value);
									if (itemsAdded < maxItems && !DepartmentID.Items.Contains(li)) {
										DepartmentID.Items.Add(li);
									}
									itemsAdded++;
								}
							}
							pageIndex++;
						} while (itemValues.Length == maxItems && itemsAdded < maxItems);
					}
			// Add the currently selected item if it wasn't there already
			
						if (selectedValue != null && selectedValue.Trim() != "" && !MiscUtils.SetSelectedValue(DepartmentID, selectedValue) && !MiscUtils.SetSelectedDisplayText(DepartmentID, selectedValue)) {
							// A selected value that matches no item by value or by display text,
							// such as a department beyond the first 100, is looked up by ID0 and
							// added as a selected item.
							CompoundFilter itemFilter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
							WhereClause wcTmp = new WhereClause();
							itemFilter.AddFilter(new ColumnValueFilter(DepartmentsTable.ID0, selectedValue, BaseFilter.ComparisonOperator.EqualsTo, false));
							wcTmp.AddFilter(itemFilter, CompoundFilter.CompoundingOperators.And);
							try {
								DepartmentsRecord[] itemValue = DepartmentsTable.GetRecords(wcTmp, new OrderBy(false, false), 0, 1);
								if (itemValue != null && itemValue.Length == 1) {
									string text = JobOpeningsTable.DepartmentID.Format(selectedValue);
									ListItem li = new ListItem(text, selectedValue);
									li.Selected = true;
									DepartmentID.Items.Add(li);
								}
							} catch {  // we should just ignore exceptions here since it may not be possible to invoke this method
							}
						}

		}
    	
		/// <summary>
		/// Rows are only hidden and queued here; the record is removed later by the parent table
		/// using its deleted-record list. A page refresh skips this, so a repeated post does not
		/// queue the row twice.
		/// </summary>
		public virtual void JobOpeningsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
		

			try
			{
				DbUtils.StartTransaction();

				if(!this.Page.IsPageRefresh)
				{
				    
					JobOpeningsTableControl parentCtl = (JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl");
					
					if (parentCtl != null)
					{
					    if(!this.IsNewRecord)
						{
							// Only saved rows are queued, since a new row has no key to delete.
							parentCtl.AddToDeletedRecordIds((JobOpeningsTableControlRow)this);
						}
						
						this.Visible = false;
						
					}
				}
				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				// ErrorOnPage also stops PreRender from rebinding, so the row's entered values
				// stay visible alongside the alert.
				this.Page.RollBackTransaction(sender);
				this.Page.ErrorOnPage = true;
				
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
		}
		
	    protected virtual void DepartmentID_SelectedIndexChanged(object sender, System.EventArgs args)
	    {
				// With only the placeholder in the list there is nothing to match. Otherwise a
				// posted value missing from the list is fetched by ID0 and added, selected, the
				// same way PopulateDepartmentIDDropDownList does.
				if (this.DepartmentID.Items.Count > 1) {
					string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.DepartmentID);
					if (selectedValue != null && selectedValue.Trim() != "" && !MiscUtils.SetSelectedValue(DepartmentID, selectedValue) && !MiscUtils.SetSelectedDisplayText(DepartmentID, selectedValue)) {
						CompoundFilter itemFilter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
						WhereClause wcTmp = new WhereClause();
						itemFilter.AddFilter(new ColumnValueFilter(DepartmentsTable.ID0, selectedValue, BaseFilter.ComparisonOperator.EqualsTo, false));
						wcTmp.AddFilter(itemFilter, CompoundFilter.CompoundingOperators.And);
						try {
							DepartmentsRecord[] itemValue = DepartmentsTable.GetRecords(wcTmp, new OrderBy(false, false), 0, 1);
							if (itemValue != null && itemValue.Length == 1) {
								string text = JobOpeningsTable.DepartmentID.Format(selectedValue);
								ListItem li = new ListItem(text, selectedValue);
								li.Selected = true;
								DepartmentID.Items.Add(li);
							}
						} catch {  // we should just ignore exceptions here since it may not be possible to invoke this method
						}
					}
				}
		}
		protected virtual void Description_TextChanged(object sender, System.EventArgs args)
	    {
        }
		protected virtual void ExpirationDate_TextChanged(object sender, System.EventArgs args)
	    {
        }
		protected virtual void OpenDate_TextChanged(object sender, System.EventArgs args)
	    {
        }
  #region "Helper Properties"
	
		/// <summary>
		/// Values keyed by control ID; each Set method uses an entry here before any record value,
		/// including null for the department.
		/// </summary>
		private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
		public virtual System.Collections.Hashtable PreviousUIData
		{
			get {
				return this._PreviousUIData;
			}
			set {
				this._PreviousUIData = value;
			}
		}

			
		/// <summary>
		/// Defaults to true, so a row counts as new until DataBind finds a created record or view
		/// state says otherwise.
		/// </summary>
		private bool _IsNewRecord = true;  
		public virtual bool IsNewRecord {
			get	{
				return this._IsNewRecord;
			}
			set {
				this._IsNewRecord = value;
			}
		}

		/// <summary>
		/// Set by SaveData and read by PreRender to trigger a reload.
		/// </summary>
		private bool _DataChanged = false;
		public virtual bool DataChanged {
			get	{
				return this._DataChanged;
			}
			set {
				this._DataChanged = value;
			}
		}

		private bool _ResetData = false;
		public virtual bool ResetData {
			get	{
				return this._ResetData;
			}
			set {
				this._ResetData = value;
			}
		}

		/// <summary>
		/// Kept in view state, so the key survives postbacks while DataSource is rebuilt each
		/// request.
		/// </summary>
		public string RecordUniqueId {
			get {
				return (string)this.ViewState["BaseJobOpeningsTableControlRow_Rec"];
			}
			set {
				this.ViewState["BaseJobOpeningsTableControlRow_Rec"] = value;
			}
		}

		/// <summary>
		/// Null at the start of every request until LoadData or a caller assigns it.
		/// </summary>
		private JobOpeningsRecord _DataSource = null;
		public JobOpeningsRecord DataSource {
			get {
				return (JobOpeningsRecord)this._DataSource;
			}
			set {
				this._DataSource = value;
			}
		}

		private string _checkSum;
		public virtual string CheckSum {
			get {
				return (string)this._checkSum;
			}
			set {
				this._checkSum = value;
			}
		}
		private int _TotalPages = -1;
		public virtual int TotalPages {
			get {
				return this._TotalPages;
			}
			set {
				this._TotalPages = value;
			}
		}

		private int _PageIndex = -1;
		public virtual int PageIndex {
			get {
				return this._PageIndex;
			}
			set {
				this._PageIndex = value;
			}
		}

		private bool _DisplayLastPage = false;
		public virtual bool DisplayLastPage {
			get {
				return this._DisplayLastPage;
			}
			set {
				this._DisplayLastPage = value;
			}
		}

		private KeyValue selectedParentKeyValue = null;
		public KeyValue SelectedParentKeyValue {
			get {
                return this.selectedParentKeyValue;
			}
			set {
				this.selectedParentKeyValue = value;
			}
		}
	#endregion

	#region "Helper Functions"
	
		
		/// <summary>
		/// Each of these accessors searches the control tree again on every use.
		/// </summary>
		public System.Web.UI.WebControls.DropDownList DepartmentID {
			get
			{
				return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "DepartmentID");
			}
		}
		
		public System.Web.UI.WebControls.ImageButton DepartmentIDAddRecordLink {
			get
			{
				return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentIDAddRecordLink");
			}
		}
		
		public FredCK.FCKeditorV2.FCKeditor Description {
			get
			{
				return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "Description");
			}
		}
		
		public System.Web.UI.WebControls.TextBox ExpirationDate {
			get
			{
				return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "ExpirationDate");
			}
		}
		
		public System.Web.UI.WebControls.CheckBox JobOpeningsRecordRowSelection {
			get
			{
				return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "JobOpeningsRecordRowSelection");
			}
		}
		
		public System.Web.UI.WebControls.ImageButton JobOpeningsRowDeleteButton {
			get
			{
				return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsRowDeleteButton");
			}
		}
		
		public System.Web.UI.WebControls.TextBox OpenDate {
			get
			{
				return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "OpenDate");
			}
		}
		

		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
		    return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
		}

		/// <summary>
		/// Errors while reading the record are ignored; a missing record is only an error when the
		/// URL contains a "{" expression that would need it.
		/// </summary>
		public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
		{
			JobOpeningsRecord rec = null;
			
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

		/// <summary>
		/// Returns the bound record if there is one, otherwise fetches it by key without storing it
		/// in DataSource; null when neither exists.
		/// </summary>
		public virtual JobOpeningsRecord GetRecord()
		{
		   if (this.DataSource != null)
		   {
		      return this.DataSource;
		   }
		
			if (this.RecordUniqueId != null)
			{
				return JobOpeningsTable.GetRecord(this.RecordUniqueId, true);
			}
		
		   return null;
		}

		/// <summary>
		/// Hides the base Page property so callers get the application page type with its resource
		/// and transaction helpers.
		/// </summary>
		public new BaseApplicationPage Page { get	{ return ((BaseApplicationPage)base.Page); } }
	#endregion
}
	
  
/// <summary>
/// Empty subclass used as the concrete row type; the delete handler casts this row to it when
/// queuing deletions.
/// </summary>
public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
{
		// To customize, override this class in JobOpeningsTableControlRow.
		public JobOpeningsTableControlRow()
		{
		}
}
	
}
