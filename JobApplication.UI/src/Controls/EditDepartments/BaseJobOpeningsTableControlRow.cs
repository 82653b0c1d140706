/*
 * Drives one editable job-opening row inside a table of openings, bound to a JobOpeningsRecord and
 * to a parent department. LoadData fetches the record named by RecordUniqueId, which is kept in
 * ViewState, or starts a new one. DataBind fills the description editor, the two date boxes and
 * the job position list, each preferring PreviousUIData, then the stored value, then the column
 * default. SaveData reloads the record, attaches the parent department's ID, parses the controls
 * back and saves only on change, then flags the row and the parent table so Control_PreRender
 * reloads and rebinds inside a transaction. The delete button only hides the row and queues it
 * with the parent table.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Xml.XPath;
using System.Xml.Xsl;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.EditDepartments
{
public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
        public BaseJobOpeningsTableControlRow()
        {
            // The delegates bind to virtual methods, so overrides in the derived
            // JobOpeningsTableControlRow run without being wired again.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in JobOpeningsTableControlRow.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // To customize, override this method in JobOpeningsTableControlRow.
        }
  
        // To customize, override this method in JobOpeningsTableControlRow.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Setup the pagestate
            this.Page.LoadFocusScripts(this);
        
  
            // Setup the event handlers

            JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
            // Registers a statement that calls FCKUpdateLinkedField with this editor's client ID
            // when the form is submitted.
            this.Page.ClientScript.RegisterOnSubmitStatement(this.Description.GetType(), "Description", "FCKUpdateLinkedField('" + this.Description.ClientID + "');");
            // The Click handler only queues the row with the parent table and hides it; no
            // database delete happens at click time.
            JobOpeningsRowDeleteButton.Click += new ImageClickEventHandler(JobOpeningsRowDeleteButton_Click);
            JobPosition.SelectedIndexChanged += new EventHandler(JobPosition_SelectedIndexChanged);
            ExpirationDate.TextChanged += new EventHandler(ExpirationDate_TextChanged);
            OpenDate.TextChanged += new EventHandler(OpenDate_TextChanged);
        }

    // To customize, override this method in JobOpeningsTableControlRow.
    public virtual void LoadData()
    {
        // A non-empty RecordUniqueId means the row shows an existing record, which is re-read from
        // the table; otherwise an unsaved JobOpeningsRecord is created, so DataSource is never
        // left null here.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
            this.DataSource = JobOpeningsTable.GetRecord(this.RecordUniqueId, true);
            return;
        }
        
        this.DataSource = new JobOpeningsRecord();
    }
  
    // Populate the UI controls using the DataSource
    public override void DataBind()
    {
        // Base binding runs first; with no DataSource the field controls keep whatever they
        // already hold.
        base.DataBind();
        
        if (this.DataSource == null) {
            return;
        }

        // Each setter follows the same precedence: a value in PreviousUIData, keyed by control ID,
        // then the record's own value, then the column default.
        SetDescription();
        SetExpirationDate();
        SetJobPosition();
        SetOpenDate();
        
        // Get this record's primary key
        this._IsNewRecord = true;
        // Only a record that exists in the database gets its key serialized into RecordUniqueId,
        // which later LoadData, GetRecord and Delete calls read back; for a new record IsNewRecord
        // stays true and RecordUniqueId is left as it was.
        if (this.DataSource.IsCreated) {
          this._IsNewRecord = false;
          this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

        public virtual void SetDescription() {
          // A value found in PreviousUIData wins over the record and is shown as is, without
          // formatting.
          if (this.PreviousUIData.ContainsKey(this.Description.ID)) {
            // The editor language is set to the current UI culture in all three branches.
            this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            this.Description.Value = this.PreviousUIData[this.Description.ID].ToString();
          } else if (this.DataSource != null && this.DataSource.DescriptionSpecified) {
            // Format turns the stored column value into its display text.
            string formattedValue = this.DataSource.Format(JobOpeningsTable.Description);
            this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            this.Description.Value = formattedValue;
          } 
           else
           {
            this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
           // With no stored description, the column's default value is formatted the same way a
           // stored value would be.
           this.Description.Value = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
           }
        }
  
        public virtual void SetExpirationDate() {
          // Same precedence as SetDescription: earlier UI value, then the formatted record value,
          // then the formatted column default.
          if (this.PreviousUIData.ContainsKey(this.ExpirationDate.ID)) {
            this.ExpirationDate.Text = this.PreviousUIData[this.ExpirationDate.ID].ToString();
          }
          else if (this.DataSource != null && this.DataSource.ExpirationDateSpecified) {
            string formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate);
              this.ExpirationDate.Text = formattedValue;
          } else {
          this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
          }
        }
  
        public virtual void SetJobPosition() {
          if (this.PreviousUIData.ContainsKey(this.JobPosition.ID)) {
            // A null entry is passed on as no selection instead of calling ToString on null.
            if (this.PreviousUIData[this.JobPosition.ID] == null) {
                this.PopulateJobPositionDropDownList(null, 100);
            } else {
                this.PopulateJobPositionDropDownList(this.PreviousUIData[this.JobPosition.ID].ToString(), 100);
            }
          } else if (this.DataSource != null && this.DataSource.JobPositionSpecified) {
            
              // The list holds at most 100 positions; a stored position outside them is looked up
              // and appended by PopulateJobPositionDropDownList.
              this.PopulateJobPositionDropDownList(this.DataSource.JobPosition.ToString(), 100);
          
          } else if (this.DataSource != null && this.DataSource.IsCreated) {
              
              // An existing record with no job position shows the list with nothing chosen, so the
              // column default is applied only to new records.
              this.PopulateJobPositionDropDownList(null, 100);
              
          } else {
            
            {
                // New records start on the column's default position.
                this.PopulateJobPositionDropDownList(JobOpeningsTable.JobPosition.DefaultValue, 100);
            }
          }
        }
  
        public virtual void SetOpenDate() {
          if (this.PreviousUIData.ContainsKey(this.OpenDate.ID)) {
            this.OpenDate.Text = this.PreviousUIData[this.OpenDate.ID].ToString();
          }
          else if (this.DataSource != null && this.DataSource.OpenDateSpecified) {
            string formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate);
              this.OpenDate.Text = formattedValue;
          } else {
          this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
          }
        }

		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
		{
			// A null dataSourceForEvaluate falls back to the row's own record; the evaluator also
			// receives this control as its caller.
			FormulaEvaluator fe = new FormulaEvaluator();
            if (dataSourceForEvaluate == null)
            {
                fe.DataSource = this.DataSource;
            }
            else
            {
                fe.DataSource = dataSourceForEvaluate;
            }
    		fe.CallingControl = this;   
    		string strRet;
    		object val = fe.Evaluate(formula);
    		// A null result becomes an empty string; otherwise the format, when given, is applied
    		// through BaseFormulaUtils.Format, else ToString is used.
    		if (val == null) {
				strRet = string.Empty;
			} else {
				if (format != null) {
					strRet = BaseFormulaUtils.Format(val, format);
				} else {
					strRet = val.ToString();
				}
			}
			return strRet;
		}
		/// <summary>
		/// Evaluates against the row's own record with no format.
		/// </summary>
		public virtual string EvaluateFormula(string formula)
		{
			return EvaluateFormula(formula, this.DataSource, null);		
		}
		
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
		{
			return EvaluateFormula(formula, dataSourceForEvaluate, null);		
		}
		
    /// <summary>
    /// Empty hook; Control_PreRender calls it before any reload, so a derived row can register
    /// postback controls here.
    /// </summary>
    public virtual void RegisterPostback()
    {
    }
    
    public virtual void SaveData() {
      // Load the existing record from the database. Since we save the entire record, this ensures 
      // that fields that are not displayed also properly initialized.
      this.LoadData();

      // Set the parent department of this record
      DepartmentsRecordControl parentCtrl = (DepartmentsRecordControl)this.Page.FindControlRecursively("DepartmentsRecordControl");
      // If the parent department control has not loaded its record yet, it is loaded now so its ID
      // is available.
      if (parentCtrl != null && parentCtrl.DataSource == null) {
        parentCtrl.LoadData();
      }
      // Without a parent department record the save stops with a localized error before any column
      // is parsed.
      if (parentCtrl == null || parentCtrl.DataSource == null) {
        throw new Exception(this.Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
      }
      // Links the job opening to the department shown by the parent control through its ID0 key.
      this.DataSource.DepartmentID = parentCtrl.DataSource.ID0;

      // Validate the data before saving
      this.Validate();
      
      // Populate all of the columns
      this.GetUIData();
        // The write and the parent-table flags happen only if IsAnyValueChanged reports a change
        // after the assignments above.
        if (this.DataSource.IsAnyValueChanged) {
            // Update all record(s) in the page
            this.DataSource.Save();
            
            // Find the control
            JobOpeningsTableControl theControl = (JobOpeningsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl");
            // Flags the enclosing table so it reloads its rows after the save.
            theControl.DataChanged = true;
            theControl.ResetData = true;

        }

        // Mark the control as having its data changed.
        this.DataChanged = true;
        // Flags the row so Control_PreRender reloads and rebinds it from the database.
        this.ResetData = true;
    }
  
        public virtual void GetUIData() {
          // Parses the four controls back into DataSource through each column's parser, so
          // DataSource must already be set; SaveData ensures this by calling LoadData first.
          GetDescription();
          GetExpirationDate();
          GetJobPosition();
          GetOpenDate();
        }
  
        public virtual void GetDescription() {
          DataSource.Parse(this.Description.Value,JobOpeningsTable.Description);
        }
  
        public virtual void GetExpirationDate() {
          DataSource.Parse(this.ExpirationDate.Text,JobOpeningsTable.ExpirationDate);
        }
  
        public virtual void GetJobPosition() {
          DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.JobPosition),JobOpeningsTable.JobPosition);
        }
  
        public virtual void GetOpenDate() {
          DataSource.Parse(this.OpenDate.Text,JobOpeningsTable.OpenDate);
        }
  
  
        /// <summary>
        /// Returns null, so the row adds no filter of its own.
        /// </summary>
        public virtual WhereClause CreateWhereClause() {
          return null;
        }

        // To customize, override this method in JobOpeningsTableControlRow.
        public virtual void Validate() {
          
        }
  
        public virtual void Delete() {
          // A new row has no stored record, so there is nothing to delete.
          if (this.IsNewRecord) {
            return;
          }

          // RecordUniqueId holds the XML form of the primary key written by DataBind; it is turned
          // back into a KeyValue for the delete.
          KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
          JobOpeningsTable.DeleteRecord(pk);

          // Mark the control as having the data for it's parent
          JobOpeningsTableControl theControl = (JobOpeningsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl");
          // Flags the enclosing table so it reloads without the deleted row.
          theControl.DataChanged = true;
          theControl.ResetData = true;
        }

        // Event Handler for Pre-render to set the UI display for a new record
        protected virtual void Control_PreRender(object sender, System.EventArgs e) {
          try {
            // The reload runs inside a transaction that is ended in finally; any error is shown as
            // a browser alert instead of propagating.
            DbUtils.StartTransaction();

            this.RegisterPostback();

            // The row is rebuilt only when no error is on the page, so posted input stays visible
            // after a failure, and only on a page refresh or after DataChanged or ResetData was
            // set.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
              this.LoadData();
              this.DataBind();
            }
          } catch (Exception ex) {
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        #region class properties

        // To customize, override this method in JobOpeningsTableControlRow.
        protected override void LoadViewState(object savedState) {
            base.LoadViewState(savedState);
            // IsNewRecord is stored as "True" or "False" by SaveViewState and parsed back; missing
            // or empty entries leave the field defaults in place.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this._IsNewRecord = Boolean.Parse(isNewRecord);
            string orig_checkSum = (string)this.ViewState["CheckSum"];
            if (orig_checkSum != null && orig_checkSum.Length > 0)
                this._checkSum = orig_checkSum;
        }

        // To customize, override this method in JobOpeningsTableControlRow.
        protected override object SaveViewState() {
            // Written before base.SaveViewState so both values are part of the persisted state.
            this.ViewState["IsNewRecord"] = this._IsNewRecord.ToString();
            this.ViewState["CheckSum"] = this._checkSum;
            return base.SaveViewState();
        }

        // Record Properties and Methods

#region PreviousUIData

// PreviousUIData property
Hashtable _PreviousUIData = new Hashtable();
/// <summary>
/// Starts as an empty table, so the Set methods fall through to the record unless entries are
/// added.
/// </summary>
public virtual Hashtable PreviousUIData {
    get {
        return this._PreviousUIData;
    }
    set {
        this._PreviousUIData = value;
    }
}
#endregion

#region IsNewRecord
/// <summary>
/// Stays true until DataBind sees a created record; round-trips through ViewState.
/// </summary>
private bool _IsNewRecord = true;
public virtual bool IsNewRecord {
    get {
        return this._IsNewRecord;
    }
    set {
        this._IsNewRecord = value;
    }
}
#endregion
        
#region DataChanged

// DataChanged property
public virtual bool DataChanged {
    get {
        return this._DataChanged;
    }
    set {
        this._DataChanged = value;
    }
}
/// <summary>
/// Together with ResetData, triggers a reload and rebind in Control_PreRender; SaveData sets both.
/// </summary>
bool _DataChanged = false;
#endregion

#region ResetData

// ResetData property
public virtual bool ResetData {
    get {
        return this._ResetData;
    }
    set {
        this._ResetData = value;
    }
}
bool _ResetData = false;
#endregion

        // RecordUniqueId property
        public string RecordUniqueId {
            get {
                // Kept in ViewState so the record's identity survives postbacks; null or empty
                // makes LoadData create a new record.
                return (string)this.ViewState["BaseJobOpeningsTableControlRow_Rec"];
            }
            set {
                this.ViewState["BaseJobOpeningsTableControlRow_Rec"] = value;
            }
        }
#region DataSource

// DataSource property

public JobOpeningsRecord DataSource {
    get {
        // Null until LoadData or a caller assigns it; DataBind returns early while it is null, and
        // the Get methods need it set.
        return this._DataSource;
    }
    set {
        this._DataSource = value;
    }
}
// Member variables
JobOpeningsRecord _DataSource = null;
#endregion


        #region CheckSum
        
        // CheckSum Property
        public virtual string CheckSum {
            get {
                return this._checkSum;
            }
            set {
                this._checkSum = value;
            }
        }
        // member variable for the CheckSum property
        private string _checkSum;

        #endregion

        #region TotalPages

// TotalPages property
public virtual int TotalPages {
    get {
        return (int)this._TotalPages;
    }
    set {
        this._TotalPages = value;
    }
}
private int _TotalPages = 0;
#endregion

#region PageIndex

// PageIndex property
public virtual int PageIndex {
    get {
        return (int)this._PageIndex;
    }
    set {
        this._PageIndex = value;
    }
}
private int _PageIndex = 0;
        
#endregion

#region DisplayLastPage

// DisplayLastPage property
public virtual bool DisplayLastPage {
    get {
        return this._DisplayLastPage;
    }
    set {
        this._DisplayLastPage = value;
    }
}
private bool _DisplayLastPage = false;
#endregion
        KeyValue selectedParentKeyValue;
        public KeyValue SelectedParentKeyValue {
            get {
                return this.selectedParentKeyValue;
            }
            set {
                this.selectedParentKeyValue = value;
            }
        }

        #region Bindable Properties

        // Controls
        
        public FredCK.FCKeditorV2.FCKeditor Description {
            get {
                // Each control property searches the row's control tree by ID on every access
                // instead of caching the result.
                return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "Description");
            }
        }
        public TextBox ExpirationDate {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "ExpirationDate");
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
        public DropDownList JobPosition {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "JobPosition");
            }
        }
        public TextBox OpenDate {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "OpenDate");
            }
        }
                    #endregion  //Bindable Properties
        
        #region Helper Properties
        
        public new BaseApplicationPage Page {
            get {
                // Hides Control.Page with the application page type so its resource, transaction
                // and error helpers can be called; the cast requires the row to sit on a
                // BaseApplicationPage.
                return ((BaseApplicationPage)base.Page);
            }
        }
        #endregion

  
        #region Public Methods
 
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        // Redirect URL expressions are evaluated by the page with this row as context.
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
        JobOpeningsRecord rec = null;
            
        // Create Parameters for Data Source

        try {
            // Errors while fetching the record are ignored; a missing record only becomes fatal
            // when the URL contains an expression, detected by a "{".
            rec = this.GetRecord();
        } catch (Exception) {}
        
        if (rec == null) {
          if (url.IndexOf("{") >= 0) // if it contains an expression
            throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }

        string outStr = this.EvaluateExpressions(url, arg, (IRecord)rec, bEncrypt);

        return outStr;
    }

    public virtual JobOpeningsRecord GetRecord()
    {

        // Prefers the record already in memory, then re-reads by RecordUniqueId, else returns
        // null.
        if (this.DataSource != null) {
            return this.DataSource;
        } else if (RecordUniqueId != null) {
            return  JobOpeningsTable.GetRecord(this.RecordUniqueId, true);
        }

        return null;
    }


  //hook up an event handler to populate the contents of the dropdown
    public virtual WhereClause CreateWhereClause_JobPositionDropDownList()
    {
        // An empty clause leaves every position as a candidate; a derived row can override this to
        // filter the list.
        WhereClause wc = new WhereClause();
        // Create the Where Clause

        return wc;
    }

    // event handler for ListBox to run the query

    protected virtual void PopulateJobPositionDropDownList(string selectedValue, int maxItems)
    {
        // The list is rebuilt on each call: a prompt item with value "--PLEASE_SELECT--" first,
        // then positions ordered by Title ascending.
        this.JobPosition.Items.Clear();
        this.JobPosition.Items.Add(new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));

        // Setup the WHERE clause.
		WhereClause wc = CreateWhereClause_JobPositionDropDownList();
      
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(PositionsTable.Title, OrderByItem.OrderDir.Asc);


        PositionsRecord[] itemValues;
        if (wc.RunQuery) {
          int rowcount = 0;
          
          // Pages through Positions maxItems rows at a time; for maxItems 100, a first page of 40
          // rows stops the loop as a short page, while a full page of 100 with IDs brings rowcount
          // to 100 and stops it.
          for (int pageIndex = 0; true; pageIndex ++) {
            itemValues = PositionsTable.GetRecords(wc, orderBy, pageIndex, maxItems);

            foreach (PositionsRecord itemValue in itemValues)
            {
                string itemVal = null;;
                string itemDisplay;
                // Records without ID0 are skipped and do not count toward maxItems.
                if (itemValue.ID0Specified) {
                  itemVal = itemValue.ID0.ToString();
                  itemDisplay = itemValue.Format(PositionsTable.Title);
                  // A blank title is replaced by the ID text so the item is never shown empty.
                  if (itemDisplay == null || itemDisplay.Trim() == "") {
                      itemDisplay = itemVal;
                  }
                  ListItem item = new ListItem(itemDisplay, itemVal);
                  // An item equal in text and value to one already listed is not added again but
                  // is still counted.
                  if (rowcount < maxItems && !this.JobPosition.Items.Contains(item)) 
                  {
                      this.JobPosition.Items.Add(item);
                  } 
                  rowcount++; 
                }
            }
            
            if (itemValues.Length != maxItems) break;
            if (rowcount >= maxItems) break;
          }

        }

        // The selection is matched by value, then by display text; if neither matches, the
        // position is looked up by ID0 and appended as a selected item labeled through the
        // JobPosition column's format.
        if (selectedValue != null && selectedValue.Trim() != "") {
          if (!MiscUtils.SetSelectedValue(this.JobPosition, selectedValue)
              && !MiscUtils.SetSelectedDisplayText(this.JobPosition, selectedValue)) {
            
			//Add the foreign key filter clause
            
			wc = new WhereClause();
			CompoundFilter fkFilter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
			fkFilter.AddFilter(new BaseClasses.Data.ColumnValueFilter(PositionsTable.ID0, selectedValue, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, false));
			wc.AddFilter(fkFilter, CompoundFilter.CompoundingOperators.And);
            
            try {
              // Lookup errors are swallowed, so an unknown value simply leaves the list without
              // that item.
              PositionsRecord[] rec = PositionsTable.GetRecords(wc, new OrderBy(false, false), 0, 1);
              if (rec != null && rec.Length == 1) {
                string lstVal = JobOpeningsTable.JobPosition.Format(selectedValue);
                ListItem itm = new ListItem(lstVal, selectedValue);
                itm.Selected = true;
                this.JobPosition.Items.Add(itm);
              }
            } catch {
              // record not found.
            }
          }
        }
    }
    #endregion

  
// event handler for ImageButton


        public virtual void JobOpeningsRowDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
          try {
            DbUtils.StartTransaction();
            
            // When IsPageRefresh is set, nothing is queued or hidden.
            if (!this.Page.IsPageRefresh) {
              // Find the control
              JobOpeningsTableControl theControl = (JobOpeningsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl");
              // Without an enclosing table control, the row stays visible and nothing is queued.
              if (theControl != null) {
                // If this is an existing record, then delete it.
                if (!this.IsNewRecord) {
                  // Delete instead in the Ok click event handler
                  theControl.AddToDeletedRecordIds((JobOpeningsTableControlRow)this);
                }
  
                // Do not raise this event again.
                this.Visible = false;
              }
            }
            
            // On success the page commits; on failure it rolls back, sets ErrorOnPage so
            // Control_PreRender skips the reload, and shows the message as an alert.
            this.Page.CommitTransaction(sender);          
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
            this.Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
        }
        protected virtual void JobPosition_SelectedIndexChanged(object sender, System.EventArgs args) {
          // Acts only when the list holds more than the prompt item; a posted value that matches
          // neither an item value nor text is looked up and appended selected, as in
          // PopulateJobPositionDropDownList.
          if(this.JobPosition.Items.Count > 1) { 
            string sValue = MiscUtils.GetValueSelectedPageRequest(this.JobPosition);
            if (sValue != null && sValue.Trim() != "") {
                if (!MiscUtils.SetSelectedValue(this.JobPosition, sValue)
                    && !MiscUtils.SetSelectedDisplayText(this.JobPosition, sValue)) {
					CompoundFilter fkFilter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
					WhereClause wc = new WhereClause();
					fkFilter.AddFilter(new BaseClasses.Data.ColumnValueFilter(PositionsTable.ID0, sValue, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, false));
					wc.AddFilter(fkFilter, CompoundFilter.CompoundingOperators.And);
			    
                try {
                  PositionsRecord[] rec = PositionsTable.GetRecords(wc, new OrderBy(false, false), 0, 1);
                  if (rec != null && rec.Length == 1) {
                    string lstVal = JobOpeningsTable.JobPosition.Format(sValue);
                    ListItem itm = new ListItem(lstVal, sValue);
                    itm.Selected = true;
                    this.JobPosition.Items.Add(itm);
                  }
                } catch {
                  // record not found.
                }
              }
            }
          }
        }
          
        protected virtual void Description_TextChanged(object sender, System.EventArgs args) {
        }
        /// <summary>
        /// The ExpirationDate and OpenDate handlers are attached in Control_Load but do nothing
        /// here; a derived row can override them.
        /// </summary>
        protected virtual void ExpirationDate_TextChanged(object sender, System.EventArgs args) {
        }
        protected virtual void OpenDate_TextChanged(object sender, System.EventArgs args) {
        }

        #endregion
  
        
}
  

}
