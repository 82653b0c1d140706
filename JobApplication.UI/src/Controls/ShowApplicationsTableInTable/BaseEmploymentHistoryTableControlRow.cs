/*
 * Displays one employment history record as a read-only row of literals inside the applications
 * table, and saves or deletes that record. On each request PreRender reloads the record by the XML
 * key kept in view state, or makes an empty one, and rebinds the literals when the page is
 * refreshed or a save flagged the row, all inside one database transaction. DataBind formats each
 * field, HTML-encodes it and fills blanks with a non-breaking space, then records whether the
 * record already exists. SaveData links the record to the parent application row's ID before
 * saving, and SaveData and Delete both tell the enclosing table to reload.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
public class BaseEmploymentHistoryTableControlRow : BaseApplicationRecordControl
{
        
        public BaseEmploymentHistoryTableControlRow()
        {
            // The handlers are attached in the constructor so they run on every request, and
            // because the handler methods are virtual, overrides take effect without attaching
            // them again.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        private Hashtable _PreviousUIData = new Hashtable();
        public virtual Hashtable PreviousUIData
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

// To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void RegisterPostback()
        {
        }

        // This boolean flag is registered in view state
        // to indicate if this row in the edit data grid
        // is new. By default it is true and is updated
        // when the record is loaded to false if an
        // existing record is found.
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

        // Flag to mark if the data was changed in this record
        // i.e., if a Save method was invoked on this row.
        private bool _DataChanged = false;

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

        /// <summary>
        /// SaveData sets this flag, and together with DataChanged it makes PreRender reload and
        /// rebind the row on the same request.
        /// </summary>
        private bool _ResetData = false;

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

        /// <summary>
        /// Holds the record's primary key as the XML string that DataBind gets from
        /// KeyValue.ToXmlString; it lives in view state so LoadData, GetRecord and Delete find the
        /// same record on postback.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)ViewState["BaseEmploymentHistoryTableControlRow_Rec"];
            }
            set
            {
                ViewState["BaseEmploymentHistoryTableControlRow_Rec"] = value;
            }
        }

        private EmploymentHistoryRecord _DataSource;
        public EmploymentHistoryRecord DataSource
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

        /// <summary>
        /// The value is carried between requests by SaveViewState and LoadViewState, so a value set
        /// on one request is still there on the next.
        /// </summary>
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
                return this._TotalPages;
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

        private bool _DisplayLastPage = false;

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

        public virtual void LoadData()
        {
            // A key that is null or has length zero gives a fresh, unsaved EmploymentHistoryRecord
            // instead of a database lookup.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
                this.DataSource = EmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
            else
                this.DataSource = new EmploymentHistoryRecord();
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            this.Page.LoadFocusScripts(this);
        }


        // To customize, override this method in EmploymentHistoryTableControlRow.
// Populate the UI controls using the DataSource.
        public override void DataBind()
        {
            // When DataSource is null only the base binding happens, and the literals, IsNewRecord
            // and RecordUniqueId keep their earlier values.
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
                return;

				this.SetDateLeft();
				this.SetDateStarted();
				this.SetEmployerLocation();
				this.SetEmployerName();
				this.SetJobTitle();

            // Determine if this is a new record.
            this.IsNewRecord = true;
            // IsCreated marks a record that is already stored, and only then is its key written to
            // RecordUniqueId; a row that is still new is left with IsNewRecord true, which makes
            // Delete skip it.
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }

        } // DataBind


		public virtual void SetDateLeft()
		{
			// An unspecified field shows the column's default value run through the column's own
			// formatter instead of a record value, and that default text is not HTML-encoded.
			if (this.DataSource != null && this.DataSource.DateLeftSpecified) {
				  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.DateLeft);
				  // A Literal writes its text unencoded, so record values are HTML-encoded here.
				  // The "&nbsp;" placeholder is set after encoding so it renders as a space and an
				  // empty cell keeps its height.
				  formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
            this.DateLeft.Text = formattedValue;
			} else {
              this.DateLeft.Text = EmploymentHistoryTable.DateLeft.Format(EmploymentHistoryTable.DateLeft.DefaultValue);
			}
			if (this.DateLeft.Text == null || this.DateLeft.Text.Trim().Length == 0)  {
				this.DateLeft.Text = "&nbsp;";
			}
		}


		public virtual void SetDateStarted()
		{
			// This follows the same pattern as SetDateLeft: the encoded record value, or else the
			// formatted column default, then a non-breaking space if the text is blank.
			if (this.DataSource != null && this.DataSource.DateStartedSpecified) {
				  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.DateStarted);
				  formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
            this.DateStarted.Text = formattedValue;
			} else {
              this.DateStarted.Text = EmploymentHistoryTable.DateStarted.Format(EmploymentHistoryTable.DateStarted.DefaultValue);
			}
			if (this.DateStarted.Text == null || this.DateStarted.Text.Trim().Length == 0)  {
				this.DateStarted.Text = "&nbsp;";
			}
		}


		public virtual void SetEmployerLocation()
		{
			if (this.DataSource != null && this.DataSource.EmployerLocationSpecified) {
				  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.EmployerLocation);
				  formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
			// Length is measured after HTML encoding, so entities count toward the limit. For
			// example, "&" counts as the five characters of "&amp;".
			if (formattedValue != null)
			{
					// The value is cut to 100 encoded characters. A 150-character value gets
					// length 100 and passes the >= test, so it becomes a link that shows the first
					// 100 characters followed by "...". A value of exactly 100 characters also
					// becomes a link with "...". A 99-character value matches neither branch and
					// is shown as encoded.
					int maxLength = 100;
					int length = formattedValue.Length;
      		if (length > 100)
					{
						length = 100;
					}
					if (formattedValue.Length >= maxLength)
					{
						// The anchor's mouseover saves the pointer position and, after a 500 ms
						// delay, calls the GetRecordFieldValue page method with the URL-encoded
						// record ID so the full Employer Location appears in a popup. Backslashes
						// in the ID are multiplied because the ID sits inside several nested
						// string literals.
						formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EmploymentHistoryTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmployerLocation\\\", \\\"EmployerLocation\\\", \\\"Employer Location\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
						
						if (length == 100)
						{
							formattedValue = formattedValue + "...</a>";
						}
						else
						{
              formattedValue = formattedValue + "</a>";
						}
					}
					else if (length == 100)
					{
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
						formattedValue = formattedValue + "...";
					}
			}
            this.EmployerLocation.Text = formattedValue;
			} else {
              this.EmployerLocation.Text = EmploymentHistoryTable.EmployerLocation.Format(EmploymentHistoryTable.EmployerLocation.DefaultValue);
			}
			if (this.EmployerLocation.Text == null || this.EmployerLocation.Text.Trim().Length == 0)  {
				this.EmployerLocation.Text = "&nbsp;";
			}
		}


		public virtual void SetEmployerName()
		{
			if (this.DataSource != null && this.DataSource.EmployerNameSpecified) {
				  // This follows the same encode, default and blank-fill steps as SetDateLeft,
				  // with no length limit.
				  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.EmployerName);
				  formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
            this.EmployerName.Text = formattedValue;
			} else {
              this.EmployerName.Text = EmploymentHistoryTable.EmployerName.Format(EmploymentHistoryTable.EmployerName.DefaultValue);
			}
			if (this.EmployerName.Text == null || this.EmployerName.Text.Trim().Length == 0)  {
				this.EmployerName.Text = "&nbsp;";
			}
		}


		public virtual void SetJobTitle()
		{
			if (this.DataSource != null && this.DataSource.JobTitleSpecified) {
				  string formattedValue = this.DataSource.Format(EmploymentHistoryTable.JobTitle);
				  formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
            this.JobTitle.Text = formattedValue;
			} else {
              this.JobTitle.Text = EmploymentHistoryTable.JobTitle.Format(EmploymentHistoryTable.JobTitle.DefaultValue);
			}
			if (this.JobTitle.Text == null || this.JobTitle.Text.Trim().Length == 0)  {
				this.JobTitle.Text = "&nbsp;";
			}
		}

        
        

        

        
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
            // A null record argument falls back to this row's DataSource, and CallingControl lets
            // the formula refer to this row. A null result gives an empty string, and a null
            // format returns the plain ToString text.
            FormulaEvaluator fe = new FormulaEvaluator();
            if (dataSourceForEvaluate == null)
                fe.DataSource = this.DataSource;
            else 
                fe.DataSource = dataSourceForEvaluate;
            fe.CallingControl = this;

            object val = fe.Evaluate(formula);
            if (val == null)
                return "";
            if (format != null)
                return BaseFormulaUtils.Format(val, format);
            return val.ToString();
        }

        /// <summary>
        /// The formula is evaluated against this row's own record, with no formatting.
        /// </summary>
        public virtual string EvaluateFormula(string formula)
        {
            return this.EvaluateFormula(formula, this.DataSource, null);
        }

        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
            return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

// To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void SaveData()
        {
			// 1. Load the existing record from the database. Since we save the entire record, this ensures 
			// that fields that are not displayed also properly initialized.
			this.LoadData();

            // 1.a. Get the parent control object.
            ApplicationsTableControlRow parentControl = (ApplicationsTableControlRow)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow");
            // The parent application row may not have loaded its record yet on this request, so it
            // is loaded on demand. If there is no parent row or no parent record, the save stops
            // with a localized error before anything is written.
            if (parentControl != null && parentControl.DataSource == null)
                parentControl.LoadData();

            if (parentControl == null || parentControl.DataSource == null)
                throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
            // This ties the employment entry to the application shown in the parent row, and it
            // happens before validation and saving.
            this.DataSource.ApplicantID = parentControl.DataSource.ID0;
			// 2. Validate the data.  (Override in EmploymentHistoryTableControlRow to add custom validation.)
			this.Validate();

			// 4. Save to the database.
			this.GetUIData();
			// Every Get method that GetUIData calls is empty in this class, so unless a subclass
			// overrides them the ApplicantID assignment is the only change made here. The record
			// is saved, and the enclosing table told to reload, only when some value changed.
			if (this.DataSource.IsAnyValueChanged)
			{
				this.DataSource.Save();
				((EmploymentHistoryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"))).DataChanged = true;
				((EmploymentHistoryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"))).ResetData = true;
			}
			// 6. Set the flags to cause the table that contains this row to refresh its data (the records displayed).
			this.DataChanged = true;
			// The row's own flags are set even when nothing was saved, so PreRender reloads and
			// rebinds this row either way.
			this.ResetData = true;
        }

        /// <summary>
        /// Fields are read in the same order in which DataBind writes them.
        /// </summary>
        public virtual void GetUIData()
        {
			this.GetDateLeft();
			this.GetDateStarted();
			this.GetEmployerLocation();
			this.GetEmployerName();
			this.GetJobTitle();
        }

		public virtual void GetDateLeft()
		{
		}

		public virtual void GetDateStarted()
		{
		}

		public virtual void GetEmployerLocation()
		{
		}

		public virtual void GetEmployerName()
		{
		}

		public virtual void GetJobTitle()
		{
		}
        
// To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual WhereClause CreateWhereClause()
        {
			return null;
		} // CreateWhereClause
        
// To customize, override this method in EmploymentHistoryTableControlRow.
// The ValidationSummary on the page depends on this method.
        public virtual void Validate()
        {
        } // Validate

// To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void Delete()
        {
            // An unsaved row has no stored record, so deleting it does nothing and the table's
            // flags stay unset.
            if (this.IsNewRecord)
                return;
            
            // The key is rebuilt from the XML string that DataBind stored in view state.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            EmploymentHistoryTable.DeleteRecord(pk);

			// Set the flags to cause the table that contains this row to refresh its data (the records displayed).
			((EmploymentHistoryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"))).DataChanged = true;
			((EmploymentHistoryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"))).ResetData = true;

		}


        /// <summary>
        /// Each accessor searches the row's control tree by ID on every call, so each Set method
        /// repeats the search each time it reads or writes the literal.
        /// </summary>
        public System.Web.UI.WebControls.Literal DateLeft {
            get {
                return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateLeft");
            }
        }

        public System.Web.UI.WebControls.Literal DateStarted {
            get {
                return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateStarted");
            }
        }

        public System.Web.UI.WebControls.Literal EmployerLocation {
            get {
                return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerLocation");
            }
        }

        public System.Web.UI.WebControls.Literal EmployerName {
            get {
                return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerName");
            }
        }

        public System.Web.UI.WebControls.Literal JobTitle {
            get {
                return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobTitle");
            }
        }

        private BaseClasses.Data.KeyValue selectedParentKeyValue; 
	  	public BaseClasses.Data.KeyValue SelectedParentKeyValue {
		  	get {
				return this.selectedParentKeyValue;
			}
			set {
				this.selectedParentKeyValue = value;
			}
		} // SelectedParentKeyValue 

        
       public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
						return Page.EvaluateExpressions(url, arg, bEncrypt, this); 
	    } //ModifyRedirectUrl

       public override string EvaluateExpressions(string url, string arg, bool bEncrypt) { 
						EmploymentHistoryRecord rec = null;
            // Any error while fetching the record is swallowed. The exception is raised only when
            // the URL contains a "{" expression that needs record data, so a plain URL passes
            // through with a null record.
            try{ rec = this.GetRecord();} catch(Exception){}
            if (rec == null && url.IndexOf("{") >= 0) // this means there is some expression to be replaced
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
            return EvaluateExpressions(url, arg, rec, bEncrypt); 
		} // EvaluateExpressions

        /// <summary>
        /// The record already in memory is preferred; otherwise the record is fetched by
        /// RecordUniqueId without being stored in DataSource.
        /// </summary>
        public virtual EmploymentHistoryRecord GetRecord() {
            if (this.DataSource != null)
                return this.DataSource;
					
            if (this.RecordUniqueId != null)
                return BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
					
            return null;
        } // GetRecord
    
        /// <summary>
        /// This hides the base Page property behind the application's page type so
        /// GetResourceValue, ErrorOnPage and the other page members resolve; the cast throws if the
        /// row sits on any other page type.
        /// </summary>
        public new JobApplication.UI.BaseApplicationPage Page {
            get {
                return ((JobApplication.UI.BaseApplicationPage)(base.Page));
            }
        }

		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			try {
			   // One transaction covers the reload and the rebind, and the finally block ends it
			   // whether or not an error occurred.
			   DbUtils.StartTransaction();

            RegisterPostback();
            // Rebinding is skipped while the page reports an error, so the rows stay as they were
            // posted. Otherwise it happens on a page refresh, or after SaveData set this row's
            // flags.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                this.LoadData();
                this.DataBind();
            }

        } catch(Exception ex) {
				// Errors are not rethrown; the message is shown to the user as a script alert
				// registered under a fixed key.
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
				DbUtils.EndTransaction();
			}
	} // Control_PreRender


		protected override void LoadViewState(object savedState) 
		{
            base.LoadViewState(savedState);
            // IsNewRecord is stored as the text from bool.ToString, such as "False", which
            // Boolean.Parse reads back. A missing or empty entry leaves the default value of true.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            string chkSum = (string)ViewState["CheckSum"];
            if (chkSum != null && chkSum.Length > 0)
                this.CheckSum = chkSum;
        } // LoadViewState


		protected override object SaveViewState() 
		{
            // The values are written before the base call so they are included in the state it
            // returns.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;

            return (base.SaveViewState());
		} // SaveViewState
} // class BaseEmploymentHistoryTableControlRow
  

  
}
