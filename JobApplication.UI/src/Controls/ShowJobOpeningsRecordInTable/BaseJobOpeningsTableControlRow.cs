/*
 * Shows one job opening record as a table row, with its description, expiration date and open
 * date, and lets the user delete it. The constructor hooks Init, Load and PreRender. Load attaches
 * a browser confirm and a server click handler to the delete button. PreRender reloads and rebinds
 * inside a transaction when the page is refreshed or DataChanged or ResetData is set. LoadData
 * chooses the record by RecordUniqueId, which is kept in view state, and DataBind fills Literal
 * controls before loading and binding the nested department and position record controls. Delete,
 * and SaveData when a value changed, flag the parent JobOpeningsTableControl so it rebinds too.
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
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;

namespace JobApplication.UI.Controls.ShowJobOpeningsRecordInTable
{
/// <summary>
/// Lifecycle logic for the row; JobOpeningsTableControlRow derives from it and overrides its
/// virtual hooks.
/// </summary>
public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
        public BaseJobOpeningsTableControlRow()
        {
			// The handlers are virtual, so an override in a derived class runs for each page
			// event.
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
			// Setup the pagestate requirements for the validator.
			Page.LoadFocusScripts(this);

            
			// The confirm text comes from the JobApplication resources; when the user cancels,
			// onClick returns false and the postback does not happen.
			this.JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + ((BaseApplicationPage)Page).GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
            
			// Server event handlers are not kept between requests, so the handler is attached on
			// every Load, before postback events are raised.
			this.JobOpeningsRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(JobOpeningsRowDeleteButton_Click);
		}

		// Read data from database. To customize, override this method in JobOpeningsTableControlRow.
		public virtual void LoadData()
		{
            // The children are flagged so their own PreRender reloads them; if either child is
            // missing, the cast yields null and setting DataChanged throws.
            DepartmentsRecordControl childDepartmentsRecordControl = (DepartmentsRecordControl)MiscUtils.FindControlRecursively(this, "DepartmentsRecordControl");
            childDepartmentsRecordControl.DataChanged = true;
            PositionsRecordControl childPositionsRecordControl = (PositionsRecordControl)MiscUtils.FindControlRecursively(this, "PositionsRecordControl");
            childPositionsRecordControl.DataChanged = true;
                 
			// A null or empty id falls through to a new blank record.
			if (RecordUniqueId != null && RecordUniqueId.Length > 0)
			{
				// The record is read again from the database on every load, so the row shows
				// stored values, not cached ones.
				DataSource = BaseJobOpeningsTable.GetRecord(RecordUniqueId, true);
				return ;
			}

			// A blank record that is not created yet, so DataBind leaves IsNewRecord true.
			DataSource = new JobOpeningsRecord();
		}

		// Populate the UI controls using the DataSource. To customize, override this method in JobOpeningsTableControlRow.
		public override void DataBind()
		{
			base.DataBind();

			// With no record nothing is formatted, and the Literal controls keep their current
			// text.
			if (DataSource == null)
				return;
			// For each field, check to see if a value is specified.  If a value is specified,
			// then format the value for display.  If no value is specified, use the default value (formatted).

			// '[-- Start Description Code --]'
			SetDescription();

			// '[-- Start ExpirationDate Code --]'
			SetExpirationDate();

			// '[-- Start OpenDate Code --]'
			SetOpenDate();
			// '[-- Start IsNewRecord Code --]'
			IsNewRecord = true;
			// Only a created record has a key; it is stored in XML form, and Delete later parses
			// it back with KeyValue.XmlToKey.
			if (DataSource.IsCreated)
			{
				IsNewRecord = false;
				RecordUniqueId = DataSource.GetID().ToXmlString();
			}

			// '[-- Start DepartmentsRecordControl Code --]'
			DepartmentsRecordControl childDepartmentsRecordControl = (DepartmentsRecordControl)MiscUtils.FindControlRecursively(this, "DepartmentsRecordControl");
			// Children are loaded and bound after the parent's own fields.
			childDepartmentsRecordControl.LoadData();
			childDepartmentsRecordControl.DataBind();

			// '[-- Start PositionsRecordControl Code --]'
			PositionsRecordControl childPositionsRecordControl = (PositionsRecordControl)MiscUtils.FindControlRecursively(this, "PositionsRecordControl");
			childPositionsRecordControl.LoadData();
			childPositionsRecordControl.DataBind();
		}

		// To customize, override this method in JobOpeningsTableControlRow.
		public virtual void SetDescription()
		{
			// When the description is not specified, the formatted column default is shown
			// instead.
			if (DataSource != null && DataSource.DescriptionSpecified)
			{
				string formattedValue = DataSource.Format(JobOpeningsTable.Description);
 // A null formatted value leaves Text null, and the blank check at the end turns it into a
 // non-breaking space.
 if(formattedValue!=null) {
 // The shown text is cut to 100 characters: for example, 250 characters become the first 100,
 // encoded, then "...".
 int charCnt = 100; 
 int strLen = formattedValue.Length;
 // The text is encoded by EncodeStringForHtmlDisplay once it is cut.
 if (strLen > 100){
 		strLen = 100;
 }
 // Values of 100 characters or more become a link whose hover popup fetches the full Description
 // through PageMethods.GetRecordFieldValue, keyed by the record id.
 if (formattedValue.Length >= charCnt){ 
 // The id is URL-encoded and each backslash is turned into four so it survives the nested
 // JavaScript string literals in the attribute.
 formattedValue = ("<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLen)));
 if(strLen == 100){
 	formattedValue += "...</a>";
 }else{ 
 	formattedValue += "</a>";
 	formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
 }
 }else{ 
 	// Shorter values, for example 40 characters, are encoded whole and placed in a one-cell table.
 	if(strLen == 100){
 		formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLen));
 		formattedValue += "...";
 	}else{
 		formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue) + "</td></tr></table>";
 	} 
 }
 }
				Description.Text = formattedValue;
				

			} else {
				// The default value is formatted but not HTML-encoded here.
				Description.Text = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
 			}
  // A blank cell gets a non-breaking space so the row still renders its cell.
  if (this.Description.Text == null || this.Description.Text.Trim().Length == 0) {
  this.Description.Text = "&nbsp;";
 }
		}

		// To customize, override this method in JobOpeningsTableControlRow.
		public virtual void SetExpirationDate()
		{
			if (DataSource != null && DataSource.ExpirationDateSpecified)
			{
				string formattedValue = DataSource.Format(JobOpeningsTable.ExpirationDate);

				// Literal writes Text without encoding, so the value is HTML-encoded first.
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				ExpirationDate.Text = formattedValue;

			} else {
				ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
 			}
  if (this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length == 0) {
  this.ExpirationDate.Text = "&nbsp;";
 }
		}

		// To customize, override this method in JobOpeningsTableControlRow.
		public virtual void SetOpenDate()
		{
			if (DataSource != null && DataSource.OpenDateSpecified)
			{
				string formattedValue = DataSource.Format(JobOpeningsTable.OpenDate);

				// Encoded for the same reason as the expiration date.
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				OpenDate.Text = formattedValue;

			} else {
				OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
 			}
  if (this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length == 0) {
  this.OpenDate.Text = "&nbsp;";
 }
		}

		/// <summary>
		/// A null record argument falls back to this row's DataSource; a null result gives an empty
		/// string, and a non-null format goes through BaseFormulaUtils.Format, otherwise ToString.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
		{
			FormulaEvaluator evaluator = new FormulaEvaluator();
 if(dataSourceForEvaluate==null) {
 evaluator.DataSource = DataSource;
 }else{
 evaluator.DataSource = dataSourceForEvaluate;
 }
 evaluator.CallingControl = this;

			object result = evaluator.Evaluate(formula);
 if(result==null){return "";}

			// '[-- Start Format Formula Code --]'
			if (format != null)
				return Data.BaseFormulaUtils.Format(result, format);
			else
				return result.ToString();
		}

		public virtual string EvaluateFormula(string formula)
		{
			// Uses the row's own record and no format.
			return EvaluateFormula(formula, DataSource, null);
		}

		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
		{
			// Uses the given record and no format.
			return EvaluateFormula(formula, dataSourceForEvaluate, null);
		}

		/// <summary>
		/// A hook called from PreRender before any rebind; it does nothing here.
		/// </summary>
		public virtual void RegisterPostback()
		{
		}

		/// <summary>
		/// Order: reload the record from the database, validate, copy UI values into it, then save
		/// only if something changed. The Get hooks here copy nothing, so Save runs only when an
		/// override changes values.
		/// </summary>
		public virtual void SaveData()
		{
			// Reload the data in the database in case it has changed.
			LoadData();

			// Execute validation for the control.
			Validate();

			// Read UI data into your object, but only if validation has passed.
			GetUIData();

			if (DataSource.IsAnyValueChanged)
			{
				DataSource.Save();
               ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
                ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
            }

			// mark the control as needing re-binding of the data to show the current values of the controls.
			DataChanged = true;
			// The row is flagged for rebinding whether or not a save took place.
			ResetData = true;


            //  Save the children controls.
            DepartmentsRecordControl childDepartmentsRecordControl = (DepartmentsRecordControl)MiscUtils.FindControlRecursively(this, "DepartmentsRecordControl");
            // Children are saved after the parent record.
            childDepartmentsRecordControl.SaveData();
            PositionsRecordControl childPositionsRecordControl = (PositionsRecordControl)MiscUtils.FindControlRecursively(this, "PositionsRecordControl");
            childPositionsRecordControl.SaveData();
        }

		/// <summary>
		/// Each Get hook is empty in this class, so GetUIData changes nothing unless overridden.
		/// </summary>
		public virtual void GetUIData()
		{
			GetDescription();
			GetExpirationDate();
			GetOpenDate();
		}

		// To customize, override this method in JobOpeningsTableControlRow.
		public virtual void GetDescription()
		{
 		}

		// To customize, override this method in JobOpeningsTableControlRow.
		public virtual void GetExpirationDate()
		{
 		}

		// To customize, override this method in JobOpeningsTableControlRow.
		public virtual void GetOpenDate()
		{
 		}


		public virtual WhereClause CreateWhereClause()
		{
			// A null clause means the row adds no filter.
			return null;
		}

        public virtual void Validate()
        {
            // To customize, override this method in JobOpeningsTableControlRow.
        }

        public virtual void Delete()
        {
            // A record that was never created has no key, so there is nothing to delete.
            if (IsNewRecord == true)
            {
                return;
            }
			// The key is the XML string stored by DataBind.
			KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
			JobOpeningsTable.DeleteRecord(pk);
            ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
            ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
        }

        /// <summary>
        /// Runs after postback events, so a save or delete earlier in the request is already
        /// reflected when the row reloads.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
			try
			{
				DbUtils.StartTransaction();

				RegisterPostback();

				// Skipped when ErrorOnPage is set, so a failed action does not rebind the row.
				if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
				{
					LoadData();
					DataBind();
				}
			}
			catch (Exception ex)
			{
				// Errors are shown as a browser alert instead of failing the page; EndTransaction
				// still runs.
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
		}

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // Only a non-empty stored string is parsed; SaveViewState writes "True" or "False",
            // which Boolean.Parse accepts.
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string checkSum = (string)ViewState["CheckSum"];
            // An empty or missing checksum leaves the current value untouched.
            if ((checkSum != null) && (checkSum != String.Empty))
            {
               this.CheckSum = checkSum;
            }
        }

        protected override object SaveViewState()
        {
            // Written before base.SaveViewState so both values go into the saved state.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
           return (base.SaveViewState());
        }

		// Generate the event handling functions for delete, prev, next, and cancel events.
        public virtual void JobOpeningsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
			try
			{
				DbUtils.StartTransaction();

				// On a page refresh the delete is skipped so a repeated post does not run it
				// again, but the transaction is still committed.
				if (!this.Page.IsPageRefresh)
				{
					this.Delete();
				}
				this.Page.CommitTransaction(sender);
			}
			catch (Exception ex)
			{
				// A failure rolls back, sets ErrorOnPage so PreRender does not rebind, and shows
				// the message as an alert.
				this.Page.RollBackTransaction(sender);
				this.Page.ErrorOnPage = true;

				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
		}

		/// <summary>
		/// Starts as an empty Hashtable.
		/// </summary>
		public virtual Hashtable PreviousUIData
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

		// Record state variables
		private bool _DataChanged;

		/// <summary>
		/// Defaults to true until DataBind sees a created record; it survives postbacks through
		/// view state.
		/// </summary>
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

		private Hashtable _PreviousUIData = new Hashtable();
		private bool _ResetData;
		private bool _IsNewRecord = true;

		/// <summary>
		/// Together with ResetData, this makes PreRender reload and rebind the row.
		/// </summary>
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

        /// <summary>
        /// Kept in view state under a fixed key, so the record id survives postbacks while
        /// DataSource does not.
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

		JobOpeningsRecord _DataSource;
		/// <summary>
		/// Held only for the current request; LoadData rebuilds it each time.
		/// </summary>
		public JobOpeningsRecord DataSource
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

		private string _checkSum;
		/// <summary>
		/// Carried across postbacks by LoadViewState and SaveViewState.
		/// </summary>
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
		/// <summary>
		/// Plain field, not view state, so it resets on each request.
		/// </summary>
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

		private bool _DisplayLastPage;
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

		// User Control properties
		private KeyValue selectedParentKeyValue;
		/// <summary>
		/// Plain field, not view state, so it resets on each request.
		/// </summary>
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
                /// Each access searches the control tree again; it returns null if no control has
                /// that id.
                /// </summary>
                public DepartmentsRecordControl DepartmentsRecordControl
        {
            get
            {
                return (DepartmentsRecordControl)MiscUtils.FindControlRecursively(this, "DepartmentsRecordControl");
            }
        }

        /// <summary>
        /// Each access searches the control tree again; a missing control gives null.
        /// </summary>
        public System.Web.UI.WebControls.Literal Description
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Description");
            }
        }

        public System.Web.UI.WebControls.Literal ExpirationDate
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpirationDate");
            }
        }

        /// <summary>
        /// Looked up by id on each access; null when absent.
        /// </summary>
        public System.Web.UI.WebControls.CheckBox JobOpeningsRecordRowSelection
        {
            get
            {
                return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "JobOpeningsRecordRowSelection");
            }
        }

        public System.Web.UI.WebControls.ImageButton JobOpeningsRowDeleteButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsRowDeleteButton");
            }
        }

        public System.Web.UI.WebControls.Literal OpenDate
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "OpenDate");
            }
        }

        public PositionsRecordControl PositionsRecordControl
        {
            get
            {
                return (PositionsRecordControl)MiscUtils.FindControlRecursively(this, "PositionsRecordControl");
            }
        }

		/// <summary>
		/// Expressions in the URL are evaluated by the page, with this row as the context.
		/// </summary>
		public override String ModifyRedirectUrl(String url, String arg, bool bEncrypt)
		{
			return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
		}

		public override String EvaluateExpressions(String url, String arg, bool bEncrypt)
		{
			JobOpeningsRecord rec = null;

			// Any failure to get the record is ignored here; it matters only when the URL needs
			// record values.
			try { rec = this.GetRecord(); }
			catch (Exception) { }

			// A "{" in the URL marks a placeholder that needs record data, so a missing record is
			// an error only in that case.
			if (rec == null && url.IndexOf("{") >= 0)
				// The record is needed but not available (no postback data and no GET params)
				throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
			return EvaluateExpressions(url, arg, (IRecord)rec, bEncrypt);
		}

		/// <summary>
		/// Order: the loaded DataSource, then a database read by RecordUniqueId, otherwise an
		/// exception.
		/// </summary>
		public virtual JobOpeningsRecord GetRecord()
		{
			if (DataSource != null)
				return DataSource;

			if (RecordUniqueId != null)
				return JobOpeningsTable.GetRecord(RecordUniqueId, true);

			throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
		}

		/// <summary>
		/// Hides the base Page with a cast; a host page that is not a BaseApplicationPage makes
		/// every use throw InvalidCastException.
		/// </summary>
		public BaseApplicationPage Page
		{
			get
			{
				return ((BaseApplicationPage)base.Page);
			}
		}
     }

}
