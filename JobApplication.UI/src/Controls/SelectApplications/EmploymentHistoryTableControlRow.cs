using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using JobApplication.Data;
using JobApplication.Business;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace JobApplication.UI.Controls.SelectApplications
{
  #region Section 1: PlaceRecordedControls customizations here
	
	
/// <summary>
/// Adds nothing of its own, so every behavior comes from BaseEmploymentHistoryTableControlRow
/// below. Overrides placed here take effect because those members are virtual.
/// </summary>
public class EmploymentHistoryTableControlRow : BaseEmploymentHistoryTableControlRow
{
			// The BaseEmploymentHistoryTableControlRow implements code for a ROW within the
      // the EmploymentHistoryTableControl table.

      // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
      // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.
}

  #endregion

  	
  #region EmploymentHistoryTableControlRow Class
	
	
	///<summary>
	/// The BaseEmploymentHistoryTableControlRow implements code for a row within the 'EmploymentHistoryTableControl' table.
	///</summary>
	public class BaseEmploymentHistoryTableControlRow : BaseApplicationRecordControl
	{
		public BaseEmploymentHistoryTableControlRow()
		{
			// Handlers are attached in the constructor so they are in place before the page
			// lifecycle raises Init, Load and PreRender for this control.
			this.Init += new System.EventHandler(Control_Init);
			this.Load += new System.EventHandler(Control_Load);
			this.PreRender += new System.EventHandler(Control_PreRender);
		}

		///<summary>
		/// This method loads the record identified by RecordUniqueId, or creates a new record
		///</summary>
		public virtual void LoadData()
		{
			// A non-empty RecordUniqueId means a stored record is loaded. A null or empty value
			// gives a fresh unsaved record, which DataBind then marks as new.
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
				this.DataSource = JobApplication.Business.BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
				return;
			}
			this.DataSource = new JobApplication.Business.EmploymentHistoryRecord();
		}
		
		///<summary>
		/// This method sets the control's UI from its internal data source
		///</summary>
		public override void DataBind()
		{
			// Call the base class's DataBind method
			base.DataBind();
			
			// When no record has been loaded, the literals and IsNewRecord keep whatever they held
			// before.
			if (DataSource == null) {
				return;
			}
			
			this.SetDateLeft();
			this.SetDateStarted();
			this.SetEmployerLocation();
			this.SetEmployerName();
			this.SetJobTitle();
			// IsNewRecord and RecordUniqueId are derived again on every bind. RecordUniqueId holds
			// the key as XML so Delete can turn it back with KeyValue.XmlToKey.
			IsNewRecord = true;
			if(DataSource.IsCreated) {
				IsNewRecord = false;
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}
		}
		#region Set Methods

			///<summary>
			/// This method sets the control's DateLeft UI from its internal data source
			///</summary>
			public virtual void SetDateLeft()
			{
				// Format the field for display. If the value is NULL, show the default value for the column
				if ((this.DataSource != null) && this.DataSource.DateLeftSpecified)
				{
					string formattedValue = this.DataSource.Format(EmploymentHistoryTable.DateLeft);
					// A Literal writes Text to the page as given, so the value is HTML-encoded
					// first.
					formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
					this.DateLeft.Text = formattedValue;
				}
				else // value is null
				{
					// With no stored value, the column's default value is formatted and shown
					// instead.
					this.DateLeft.Text = EmploymentHistoryTable.DateLeft.Format(EmploymentHistoryTable.DateLeft.DefaultValue);
				}
				  // This runs after either branch. An empty or blank result becomes a non-breaking
				  // space so the cell is never left empty.
				  if (this.DateLeft.Text == null || this.DateLeft.Text.Trim().Length == 0) {
					this.DateLeft.Text = "&nbsp;";
				}
			}

			///<summary>
			/// This method sets the control's DateStarted UI from its internal data source
			///</summary>
			public virtual void SetDateStarted()
			{
				// Format the field for display. If the value is NULL, show the default value for the column
				if ((this.DataSource != null) && this.DataSource.DateStartedSpecified)
				{
					string formattedValue = this.DataSource.Format(EmploymentHistoryTable.DateStarted);
					formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
					this.DateStarted.Text = formattedValue;
				}
				else // value is null
				{
					this.DateStarted.Text = EmploymentHistoryTable.DateStarted.Format(EmploymentHistoryTable.DateStarted.DefaultValue);
				}
				  if (this.DateStarted.Text == null || this.DateStarted.Text.Trim().Length == 0) {
					this.DateStarted.Text = "&nbsp;";
				}
			}

			///<summary>
			/// This method sets the control's EmployerLocation UI from its internal data source
			///</summary>
			public virtual void SetEmployerLocation()
			{
				// Format the field for display. If the value is NULL, show the default value for the column
				if ((this.DataSource != null) && this.DataSource.EmployerLocationSpecified)
				{
					string formattedValue = this.DataSource.Format(EmploymentHistoryTable.EmployerLocation);
					formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
					if (formattedValue != null) {
						// The length is counted after HTML encoding, so an '&' counts as five
						// characters.
						int maxLength = 100;
						int formattedValueLength = formattedValue.Length;
						if (formattedValueLength > 100) {
							formattedValueLength = 100; // only show 100 chars
						}

						// Values of 100 or more characters become a link that shows only the first
						// 100 characters followed by "...". Hovering opens a pop-up that fetches
						// the full value by record ID. For example, a 130-character value shows
						// characters 0 to 99 plus "...", and a value of exactly 100 also gets the
						// "...".
						if (formattedValue.Length >= maxLength) {
							// The record ID is URL-encoded and each backslash becomes four because
							// it sits in a script string nested inside another string inside an
							// HTML attribute.
							formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EmploymentHistoryTable, JobApplication.Business\\\",\\\""+System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\")+"\\\", \\\"EmployerLocation\\\", \\\"EmployerLocation\\\", \\\"Employer Location\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
							if (formattedValueLength == 100)
							{
								formattedValue += "...</a>";
							}
							else
							{
								formattedValue += "</a>";
							}
						} else {
							if (formattedValueLength == 100) {
								formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, formattedValueLength));
								formattedValue += "...";
							}
						}
					}
					this.EmployerLocation.Text = formattedValue;
				}
				else // value is null
				{
					this.EmployerLocation.Text = EmploymentHistoryTable.EmployerLocation.Format(EmploymentHistoryTable.EmployerLocation.DefaultValue);
				}
				  if (this.EmployerLocation.Text == null || this.EmployerLocation.Text.Trim().Length == 0) {
					this.EmployerLocation.Text = "&nbsp;";
				}
			}

			///<summary>
			/// This method sets the control's EmployerName UI from its internal data source
			///</summary>
			public virtual void SetEmployerName()
			{
				// Format the field for display. If the value is NULL, show the default value for the column
				if ((this.DataSource != null) && this.DataSource.EmployerNameSpecified)
				{
					string formattedValue = this.DataSource.Format(EmploymentHistoryTable.EmployerName);
					formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
					this.EmployerName.Text = formattedValue;
				}
				else // value is null
				{
					this.EmployerName.Text = EmploymentHistoryTable.EmployerName.Format(EmploymentHistoryTable.EmployerName.DefaultValue);
				}
				  if (this.EmployerName.Text == null || this.EmployerName.Text.Trim().Length == 0) {
					this.EmployerName.Text = "&nbsp;";
				}
			}

			///<summary>
			/// This method sets the control's JobTitle UI from its internal data source
			///</summary>
			public virtual void SetJobTitle()
			{
				// Format the field for display. If the value is NULL, show the default value for the column
				if ((this.DataSource != null) && this.DataSource.JobTitleSpecified)
				{
					string formattedValue = this.DataSource.Format(EmploymentHistoryTable.JobTitle);
					formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
					this.JobTitle.Text = formattedValue;
				}
				else // value is null
				{
					this.JobTitle.Text = EmploymentHistoryTable.JobTitle.Format(EmploymentHistoryTable.JobTitle.DefaultValue);
				}
				  if (this.JobTitle.Text == null || this.JobTitle.Text.Trim().Length == 0) {
					this.JobTitle.Text = "&nbsp;";
				}
			}
			
		#endregion

		#region Evaluate Methods

			///<summary>
			/// This method evaluates the formula part of compute columns
			///</summary>
			public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
			{
				FormulaEvaluator evaluator = new FormulaEvaluator();
				// A null record means the formula is evaluated against this row's own record.
				if (dataSourceForEvaluate == null) {
					evaluator.DataSource = this.DataSource;
				} else {
					evaluator.DataSource = dataSourceForEvaluate;
				}
				
				// Give access to the calling control
				// in case the formula needs access to the UI
				evaluator.CallingControl = this;
				
				object result = evaluator.Evaluate(formula);

				// A null result gives an empty string rather than "null".
				if (result == null) {
					return "";
				}

				// Without a format string the result's ToString is used as is.
				if (format != null) {
                    return BaseFormulaUtils.Format(result, format);
				}
				
				return result.ToString();

			}
			///<summary>
			/// This overloaded method evaluates the formula part of compute columns
			///</summary>
			public virtual string EvaluateFormula(string formula)
			{
				return EvaluateFormula(formula, (JobApplication.Business.EmploymentHistoryRecord)this.DataSource, null);
			}
			///<summary>
			/// This overloaded method evaluates the formula part of compute columns
			///</summary>
			public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
			{
				return EvaluateFormula(formula, dataSourceForEvaluate, null);
			}
			
		#endregion
		
		#region Register PostBack events

			///<summary>
			/// This method registers the client script events
			///</summary>
			public virtual void RegisterPostback()
			{
			}
		#endregion

		#region Save Methods

			///<summary>
			/// This method saves the control's data or the panel's data using the DataBase class
			///</summary>
			public virtual void SaveData()
			{
				// The record is reloaded first, so UI values are applied to the stored record, or
				// to a fresh one when RecordUniqueId is empty.
				this.LoadData();
				// The parent applicant record is looked up by ID anywhere on the page and loaded
				// on demand. If it is still missing, the save stops with Err:NoParentRecId before
				// anything is written.
				ApplicationsRecordControl controlApplicationsRecordControl = (ApplicationsRecordControl) this.Page.FindControlRecursively("ApplicationsRecordControl");
				if (controlApplicationsRecordControl != null && controlApplicationsRecordControl.DataSource == null) {
					controlApplicationsRecordControl.LoadData();
				}
				if (controlApplicationsRecordControl == null || controlApplicationsRecordControl.DataSource == null) {
					throw new System.Exception(this.Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
				}
				
				// The row always takes its ApplicantID from the parent's ID0, overwriting any
				// stored value.
				this.DataSource.ApplicantID = controlApplicationsRecordControl.DataSource.ID0;
				// Validate the data
				this.Validate();

				// Get values from UI
				this.GetUIData();

				// The record is written only when a value changed, and only then is the parent
				// table flagged to change and reset.
				if (this.DataSource.IsAnyValueChanged) {
					this.DataSource.Save();
					((EmploymentHistoryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
					((EmploymentHistoryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
				}
                // These flags are set even when nothing was saved, so Control_PreRender reloads
                // and rebinds this row.
                this.DataChanged = true;
                ResetData = true;
			}

			///<summary>
			/// This method gets the data from the UI and populate the databinder
			///</summary>
			public virtual void GetUIData()
			{
				this.GetDateLeft();
				this.GetDateStarted();
				this.GetEmployerLocation();
				this.GetEmployerName();
				this.GetJobTitle();
			}
			
			#region Get Functions

				///<summary>
				/// This method gets the user selected DateLeft and populates the DataSource
				///</summary>
				public virtual void GetDateLeft()
				{
				}
				///<summary>
				/// This method gets the user selected DateStarted and populates the DataSource
				///</summary>
				public virtual void GetDateStarted()
				{
				}
				///<summary>
				/// This method gets the user selected EmployerLocation and populates the DataSource
				///</summary>
				public virtual void GetEmployerLocation()
				{
				}
				///<summary>
				/// This method gets the user selected EmployerName and populates the DataSource
				///</summary>
				public virtual void GetEmployerName()
				{
				}
				///<summary>
				/// This method gets the user selected JobTitle and populates the DataSource
				///</summary>
				public virtual void GetJobTitle()
				{
				}
			#endregion
					
			#region Create Search Condition Methods

				///<summary>
				/// This method creates a WhereClause for this Panel based on data supplied in UI controls
				///</summary>
				public virtual BaseClasses.Data.WhereClause CreateWhereClause()
				{
					return null;
				}

			#endregion

		#endregion

		///<summary>
		/// This method is called to validate data
		///</summary>
		public virtual void Validate()
		{
		}

		///<summary>
		/// This method deletes the record(s)
		///</summary>
        public virtual void Delete()
        {
			// An unsaved row has no key to delete, so nothing happens.
			if (IsNewRecord)
				return;
			
				// Convert the RecordUniqueId to the Primary Key
				BaseClasses.Data.KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);

				// After the delete, the parent table is flagged as changed and to be reset.
				EmploymentHistoryTable.DeleteRecord(pkValue);

				((EmploymentHistoryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
				((EmploymentHistoryTableControl) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
		}

		#region Events
			
		#region Page Level Events
		///<summary>
		/// This event handler is called when during the initialization of the page.
		///</summary> 
		protected virtual void Control_Init (object sender, System.EventArgs e)
		{
		}

		///<summary>
		/// This method is called when during the loading of the control.
		///</summary>
		protected virtual void Control_Load (object sender, System.EventArgs e)
		{
			Page.LoadFocusScripts(this);
			// The confirm text is placed inside a single-quoted script string. Declining the
			// prompt returns false, and the postback is cancelled.
			EmploymentHistoryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
			// Click is wired again on every request because handlers are not kept between
			// requests. Load runs before postback events are raised, so the click still reaches
			// this handler.
			this.EmploymentHistoryRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryRowDeleteButton_Click);
		}

		///<summary>
		/// This event handler is called when the pre control is rendered.
		///</summary> 
		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
				// The reload runs inside a transaction that the finally block always ends. Any
				// error is shown as a script alert instead of failing the page.
				DbUtils.StartTransaction();
				
				this.RegisterPostback();

				// Nothing is rebound after a page error, so the values the user entered stay on
				// screen. Otherwise a rebind happens only on a page refresh or after SaveData set
				// DataChanged or ResetData.
				if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
					{
						this.LoadData();
						this.DataBind();
					}
			}
			catch(System.Exception ex)
			{
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
		}

			#region Web Form Designer Generated Code
			
			
		///<summary>
		/// This method loads the data from the view state
		///</summary>
		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
			// IsNewRecord is stored as text. A missing or empty entry leaves the default of true.
			string isNewRecord = (string)ViewState["IsNewRecord"];
			if((isNewRecord != null) && (isNewRecord.Length > 0)) IsNewRecord = Boolean.Parse(isNewRecord);
			string orCheckSum =  (string) ViewState["CheckSum"];
			// CheckSum is restored only when non-empty; otherwise it stays an empty string.
			if ((orCheckSum != null) && (orCheckSum.Length > 0)) CheckSum = orCheckSum;
		}
			
		///<summary>
		/// This method saves the data from the view state
		///</summary>
		protected override object SaveViewState()
		{
			// These entries are written before base.SaveViewState so they are part of the saved
			// state.
			ViewState["IsNewRecord"] = IsNewRecord.ToString();
			ViewState["CheckSum"] =  CheckSum;
			return base.SaveViewState();
		}
		#endregion
				
		#endregion

		#region Button Events				

		///<summary>
		/// This event handler is called when the EmploymentHistoryRowDeleteButton is clicked.
		///</summary> 
		public virtual void EmploymentHistoryRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try
			{
				DbUtils.StartTransaction();

				// On a repeated post the delete is skipped, but the transaction is still
				// committed.
				if(!this.Page.IsPageRefresh)
				{
					this.Delete();
				}
				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				this.Page.RollBackTransaction(sender);
				// ErrorOnPage stops Control_PreRender from reloading and rebinding this row after
				// the failure.
				this.Page.ErrorOnPage = true;

				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} 
			finally
			{
				DbUtils.EndTransaction();
			}
		}
		#endregion

		#endregion

		#region Public Properties
			
		public virtual System.Collections.Hashtable  PreviousUIData
		{
			get {
				 return this._PreviousUIData; 
			}
			set {
				this._PreviousUIData = value; 
			} 
		}
		private System.Collections.Hashtable  _PreviousUIData = new System.Collections.Hashtable () ;

		public virtual bool IsNewRecord
		{
			get{ return this._IsNewRecord; }
			set{ this._IsNewRecord = value; }
		}
		private bool _IsNewRecord = true ;

		public virtual bool DataChanged
		{
			get{ return this._DataChanged; }
			set{ this._DataChanged = value; }
		}
		protected bool _DataChanged = false;

        public virtual bool ResetData
        {
            get { return this._ResetData; }
            set { this._ResetData = value; }
        }
        protected bool _ResetData = false;

		public string RecordUniqueId
		{
			// This is kept in view state, so it survives postbacks and stays null until first set.
			// DataSource, a plain field, starts null on every request until LoadData runs.
			get{ return (string)ViewState["BaseEmploymentHistoryTableControlRow_Rec"]; }
			set{ ViewState["BaseEmploymentHistoryTableControlRow_Rec"] = value; }
		} 

		public JobApplication.Business.EmploymentHistoryRecord DataSource
		{
			get { return (JobApplication.Business.EmploymentHistoryRecord)this._DataSource; }
			set { this._DataSource = value; }
		}
		private JobApplication.Business.EmploymentHistoryRecord _DataSource = null;

		public virtual string CheckSum
		{
			get { return this._checkSum; }
			set { this._checkSum = value; }
		}
		private string _checkSum = "";
		
		public virtual int TotalPages
		{
			get { return this._TotalPages; }
			set { this._TotalPages = value; }
		}
		private int _TotalPages = 0;
		
		public virtual int PageIndex
		{
			get { return this._PageIndex; }
			set { this._PageIndex = value; }
		}
		private int _PageIndex = 0;
		
		public virtual bool DisplayLastPage
		{
			get { return this._DisplayLastPage; }
			set { this._DisplayLastPage = value; }
		}
		private bool _DisplayLastPage = false;
		
		#region Selected Properties
		public BaseClasses.Data.KeyValue SelectedParentKeyValue
		{
			get { return this.selectedParentKeyValue; }
			set { this.selectedParentKeyValue = value; }
		}
		private BaseClasses.Data.KeyValue selectedParentKeyValue = null;
		#endregion

		#endregion

		#region Public ReadOnly Properties

		public System.Web.UI.WebControls.Literal DateLeft {
			get {
				// Each access searches the control tree again, and nothing is cached.
				return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateLeft");
			}
		}

		public System.Web.UI.WebControls.Literal DateStarted {
			get {
				return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateStarted");
			}
		}

		public System.Web.UI.WebControls.Literal EmployerLocation {
			get {
				return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerLocation");
			}
		}

		public System.Web.UI.WebControls.Literal EmployerName {
			get {
				return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerName");
			}
		}

		public System.Web.UI.WebControls.CheckBox EmploymentHistoryRecordRowSelection {
			get {
				return (System.Web.UI.WebControls.CheckBox) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRecordRowSelection");
			}
		}

		public System.Web.UI.WebControls.ImageButton EmploymentHistoryRowDeleteButton {
			get {
				return (System.Web.UI.WebControls.ImageButton) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRowDeleteButton");
			}
		}

		public System.Web.UI.WebControls.Literal JobTitle {
			get {
				return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobTitle");
			}
		}

		public new JobApplication.UI.BaseApplicationPage Page {
			// This hides Control.Page to give the typed application page. The cast throws
			// InvalidCastException if the row is hosted on any other page type.
			get { return ((JobApplication.UI.BaseApplicationPage)base.Page); }
		}
		
		#endregion

            public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
            {
                //Replace Parameters
                return Page.EvaluateExpressions(url, arg, bEncrypt, this);
            }

            public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
            {
                //Replace Parameters
                JobApplication.Business.EmploymentHistoryRecord rec = null;

                try
                {
                    // A failure to get the record is ignored here. It matters only when the URL
                    // contains '{' placeholders, and then Err:RecDataSrcNotInitialized is raised.
                    rec = GetRecord();
                }
                catch (Exception)
                { }

                if (rec == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
                }

                return EvaluateExpressions(url, arg, rec, bEncrypt);
            }

            public virtual JobApplication.Business.EmploymentHistoryRecord GetRecord()
            {
                // The in-memory record is preferred. Null is returned only when there is neither a
                // DataSource nor a RecordUniqueId.
                if (this.DataSource != null)
                {
                    return this.DataSource;
                }

                // The dataItem is null. Likely case is that the user has saved the record but we are displaying the same record
                // as the user had provided other inputs. Solution: Load the dataItem from the database
                if (RecordUniqueId != null)
                {
                    return JobApplication.Business.BaseEmploymentHistoryTable.GetRecord(RecordUniqueId, true);
                }

                return null;
            }
	}
	#endregion
	
}
