/*
 * Renders one read-only row of education records in a table on an applications search page, and
 * handles deleting or re-saving that row. Across postbacks the row keeps only its record key, in
 * view state. LoadData rebuilds the EducationRecord from that key, and DataBind then writes eight
 * fields into Literal controls found by id. PreRender reloads and rebinds inside a database
 * transaction when the page is refreshed or when the DataChanged or ResetData flags are set, so
 * SaveData and Delete only set flags and leave the redraw to PreRender. Saving ties the row to an
 * ApplicationsRecordControl found on the page, and both save and delete mark the parent
 * EducationTableControl for rebinding.
 */
using System;

using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.SearchApplications
{

  
/// <summary>
/// Base of EducationTableControlRow; its members are virtual so the derived class can override
/// single steps, such as one field's Set or Get method.
/// </summary>
public class BaseEducationTableControlRow : BaseApplicationRecordControl
{
		/// <summary>
		/// Set by SaveData and read in Control_PreRender; if either this or _ResetData is true,
		/// PreRender reloads and rebinds the row.
		/// </summary>
		private bool _DataChanged;
		private bool _ResetData;
		/// <summary>
		/// Held only for the current request; LoadData rebuilds it from RecordUniqueId, and
		/// GetRecord uses it when present.
		/// </summary>
		private EducationRecord _DataSource;
		/// <summary>
		/// Carried through view state by SaveViewState and LoadViewState; this class never compares
		/// it with anything.
		/// </summary>
		private string _checkSum;
		private int _TotalPages;
		private int _PageIndex;
		private bool _DisplayLastPage;
		private KeyValue selectedParentKeyValue;
		private Hashtable _PreviousUIData = new Hashtable();
		/// <summary>
		/// Starts true, so a row whose view state carries no IsNewRecord value counts as unsaved
		/// and Delete leaves the database alone.
		/// </summary>
		private bool _IsNewRecord = true;

		public BaseEducationTableControlRow()
		{
			
			// The handlers are wired in the constructor so they are in place before Init fires on
			// each request.
			this.Init += new EventHandler(Control_Init);
			this.Load += new System.EventHandler(Control_Load);
			this.PreRender += new System.EventHandler(Control_PreRender);
		}
		
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
		}

		protected virtual void Control_Load(object sender, System.EventArgs e)
		{		
			this.Page.LoadFocusScripts(this);

			// The confirm result is returned from onClick, so choosing Cancel in the browser stops
			// the postback and the Click handler never runs.
			this.EducationRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
			// Event handlers are not kept across requests, so the Click handler is attached again
			// on every Load.
			this.EducationRowDeleteButton.Click += new ImageClickEventHandler(this.EducationRowDeleteButton_Click);
		}
		
		public virtual void LoadData()
		{	
			// A non-empty key means the row was bound to a stored record earlier, so that record
			// is fetched again by key and the row shows current database values.
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
			{
				this.DataSource = BaseEducationTable.GetRecord(this.RecordUniqueId, true);
				return;
			}

			// Without a key the row works on a fresh EducationRecord instead.
			this.DataSource = new EducationRecord();

		}

		public override void DataBind()
		{
			base.DataBind();

			// Make sure that the DataSource is initialized.
			if (this.DataSource == null)
			{
				// With no record nothing is shown, and IsNewRecord and RecordUniqueId keep
				// whatever values they already had.
				return;
			}

			this.SetAttendedFrom();
			this.SetAttendedTo();
			this.SetCreditHoursCompleted();
			this.SetGraduate();
			this.SetMajor();
			this.SetMinor();
			this.SetSchoolLocation();
			this.SetSchoolName();

			// IsNewRecord is recomputed on every bind, and only a record reporting IsCreated
			// counts as existing. Its key is stored as XML in view state, the format Delete later
			// parses with KeyValue.XmlToKey.
			this.IsNewRecord = true;
			if (this.DataSource.IsCreated)
			{
				this.IsNewRecord = false;
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}
		}				
		
		public virtual void SetAttendedFrom()
		{
			// Every Set method follows this pattern. A specified value is formatted by the record
			// and HTML-encoded, an unspecified one shows the column default formatted by the
			// column, and any blank result becomes &nbsp; so the cell still renders.
			if (this.DataSource != null && this.DataSource.AttendedFromSpecified)
			{
				string formattedValue = this.DataSource.Format(EducationTable.AttendedFrom);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
					this.AttendedFrom.Text = formattedValue;
			}
			else
			{
				this.AttendedFrom.Text = EducationTable.AttendedFrom.Format(EducationTable.AttendedFrom.DefaultValue);
			}
			if(this.AttendedFrom.Text == null || this.AttendedFrom.Text.Trim().Length == 0)
				this.AttendedFrom.Text = "&nbsp;";
		}
		public virtual void SetAttendedTo()
		{
			if (this.DataSource != null && this.DataSource.AttendedToSpecified)
			{
				string formattedValue = this.DataSource.Format(EducationTable.AttendedTo);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
					this.AttendedTo.Text = formattedValue;
			}
			else
			{
				this.AttendedTo.Text = EducationTable.AttendedTo.Format(EducationTable.AttendedTo.DefaultValue);
			}
			if(this.AttendedTo.Text == null || this.AttendedTo.Text.Trim().Length == 0)
				this.AttendedTo.Text = "&nbsp;";
		}
		public virtual void SetCreditHoursCompleted()
		{
			if (this.DataSource != null && this.DataSource.CreditHoursCompletedSpecified)
			{
				string formattedValue = this.DataSource.Format(EducationTable.CreditHoursCompleted);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
					this.CreditHoursCompleted.Text = formattedValue;
			}
			else
			{
				this.CreditHoursCompleted.Text = EducationTable.CreditHoursCompleted.Format(EducationTable.CreditHoursCompleted.DefaultValue);
			}
			if(this.CreditHoursCompleted.Text == null || this.CreditHoursCompleted.Text.Trim().Length == 0)
				this.CreditHoursCompleted.Text = "&nbsp;";
		}
		public virtual void SetGraduate()
		{
			if (this.DataSource != null && this.DataSource.GraduateSpecified)
			{
				string formattedValue = this.DataSource.Format(EducationTable.Graduate);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
					this.Graduate.Text = formattedValue;
			}
			else
			{
				this.Graduate.Text = EducationTable.Graduate.Format(EducationTable.Graduate.DefaultValue);
			}
			if(this.Graduate.Text == null || this.Graduate.Text.Trim().Length == 0)
				this.Graduate.Text = "&nbsp;";
		}
		public virtual void SetMajor()
		{
			if (this.DataSource != null && this.DataSource.MajorSpecified)
			{
				string formattedValue = this.DataSource.Format(EducationTable.Major);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
					this.Major.Text = formattedValue;
			}
			else
			{
				this.Major.Text = EducationTable.Major.Format(EducationTable.Major.DefaultValue);
			}
			if(this.Major.Text == null || this.Major.Text.Trim().Length == 0)
				this.Major.Text = "&nbsp;";
		}
		public virtual void SetMinor()
		{
			if (this.DataSource != null && this.DataSource.MinorSpecified)
			{
				string formattedValue = this.DataSource.Format(EducationTable.Minor);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
					this.Minor.Text = formattedValue;
			}
			else
			{
				this.Minor.Text = EducationTable.Minor.Format(EducationTable.Minor.DefaultValue);
			}
			if(this.Minor.Text == null || this.Minor.Text.Trim().Length == 0)
				this.Minor.Text = "&nbsp;";
		}
		public virtual void SetSchoolLocation()
		{
			if (this.DataSource != null && this.DataSource.SchoolLocationSpecified)
			{
				string formattedValue = this.DataSource.Format(EducationTable.SchoolLocation);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
    
				// trim the field if necessary.
    
				if (formattedValue != null)
				{
					int maxLength = 100;
					// The length is measured after HTML encoding, so an "&" counts as the five
					// characters of "&amp;" toward the 100 limit.
					int indexToCut = formattedValue.Length;
					// indexToCut is the display length capped at 100; in the link branch the
					// length is at least 100, so the cut there is exactly 100.
					if (indexToCut > 100)
						indexToCut = 100;

					if (formattedValue.Length >= maxLength)
					{
						// The record ID is URL-encoded and each backslash becomes four, because it
						// sits in a string literal nested inside another string literal in the
						// mouseover script, and each level of unescaping halves the backslashes.
						formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"" + "NULL" + "\\\", \\\"" + "JobApplication.Business.EducationTable, JobApplication.Business" + "\\\",\\\"" + HttpUtility.UrlEncode((this.DataSource).GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"SchoolLocation\\\", \\\"SchoolLocation\\\", \\\"School Location\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, indexToCut));
						if (indexToCut == 100)
							formattedValue += "...</a>";
						else
							formattedValue += "</a>";
					}
					else if (indexToCut == 100)
					{
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, indexToCut));
						formattedValue += "...";
					}
				}
    
				// A Literal renders Text as given, so the link markup built above reaches the page
				// as HTML.
				this.SchoolLocation.Text = formattedValue;
			}
			else
			{
				this.SchoolLocation.Text = EducationTable.SchoolLocation.Format(EducationTable.SchoolLocation.DefaultValue);
			}
			if(this.SchoolLocation.Text == null || this.SchoolLocation.Text.Trim().Length == 0)
				this.SchoolLocation.Text = "&nbsp;";
		}
		public virtual void SetSchoolName()
		{
			if (this.DataSource != null && this.DataSource.SchoolNameSpecified)
			{
				string formattedValue = this.DataSource.Format(EducationTable.SchoolName);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
    
				// trim the field if necessary.
    
				if (formattedValue != null)
				{
					// Same truncation and rollover link as SchoolLocation, except the popup asks
					// for the SchoolName field.
					int maxLength = 100;
					int indexToCut = formattedValue.Length;
					if (indexToCut > 100)
						indexToCut = 100;

					if (formattedValue.Length >= maxLength)
					{
						formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"" + "NULL" + "\\\", \\\"" + "JobApplication.Business.EducationTable, JobApplication.Business" + "\\\",\\\"" + HttpUtility.UrlEncode((this.DataSource).GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"SchoolName\\\", \\\"SchoolName\\\", \\\"School Name\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, indexToCut));
						if (indexToCut == 100)
							formattedValue += "...</a>";
						else
							formattedValue += "</a>";
					}
					else if (indexToCut == 100)
					{
						formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, indexToCut));
						formattedValue += "...";
					}
				}
    
				this.SchoolName.Text = formattedValue;
			}
			else
			{
				this.SchoolName.Text = EducationTable.SchoolName.Format(EducationTable.SchoolName.DefaultValue);
			}
			if(this.SchoolName.Text == null || this.SchoolName.Text.Trim().Length == 0)
				this.SchoolName.Text = "&nbsp;";
		}
		/// <summary>
		/// A null record argument falls back to this row's DataSource. A null result gives "", a
		/// non-null format is applied through BaseFormulaUtils.Format, and otherwise the result's
		/// ToString is returned.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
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
			object result = evaluator.Evaluate(formula);

			if (result == null)
			{
				return "";
			}
			
			if (format != null)
			{
				return BaseFormulaUtils.Format(result, format);
			}
			return result.ToString();
		}
		
		/// <summary>
		/// The shorter overloads pass a null format, so they return either the plain ToString text
		/// or "".
		/// </summary>
		public virtual string EvaluateFormula(string formula)
		{
			return this.EvaluateFormula(formula, this.DataSource, null);
		}
		
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
		{
			return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
	
		}
		
		public virtual void RegisterPostback()
		{
		}

		/// <summary>
		/// Order matters here: LoadData replaces DataSource with the stored record, or a new one,
		/// before the parent key and UI values are applied, so anything set earlier on the old
		/// DataSource is discarded.
		/// </summary>
		public virtual void SaveData()
		{
			
			this.LoadData();
			// The parent is looked up by id anywhere on the page, and if it has no record it is
			// asked to load one. A missing parent or parent record aborts the save with a
			// localized error before anything is written.
			ApplicationsRecordControl parentRecordControl = (ApplicationsRecordControl) this.Page.FindControlRecursively("ApplicationsRecordControl");
			if(parentRecordControl != null && parentRecordControl.DataSource == null) {
				parentRecordControl.LoadData();
			}
			if(parentRecordControl == null || parentRecordControl.DataSource == null) {
				throw new Exception(this.Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
			}
			// Links this education row to its application by copying the parent's ID0 into
			// ApplicationID.
			this.DataSource.ApplicationID = parentRecordControl.DataSource.ID0;
			
			// Validate is empty in this class and GetUIData reads nothing, since every field here
			// is a read-only Literal; overrides can add checks or inputs at these two steps.
			this.Validate();

			// 1. Load the existing record from the database. Since we save the entire record, this ensures 
			// that fields that are not displayed also properly initialized.
			// the DataSource is set by the LoadData() method.
			

			this.GetUIData();

			
			// Only a changed record is written, but both flags below are set either way, so
			// PreRender reloads and rebinds the row on this request.
			if (this.DataSource.IsAnyValueChanged)
			{
				this.DataSource.Save();

				// 3. Cause the parent grid to rebind
				
				((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).DataChanged = true;
				((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).ResetData = true;
			}
			this.DataChanged = true;
			this.ResetData = true;

		}
		public virtual void GetUIData()
		{
			this.GetAttendedFrom();
			this.GetAttendedTo();
			this.GetCreditHoursCompleted();
			this.GetGraduate();
			this.GetMajor();
			this.GetMinor();
			this.GetSchoolLocation();
			this.GetSchoolName();
		}
		
		public virtual void GetAttendedFrom()
		{
			// Skip Read only and calculated fields.
		}

		public virtual void GetAttendedTo()
		{
			// Skip Read only and calculated fields.
		}

		public virtual void GetCreditHoursCompleted()
		{
			// Skip Read only and calculated fields.
		}

		public virtual void GetGraduate()
		{
			// Skip Read only and calculated fields.
		}

		public virtual void GetMajor()
		{
			// Skip Read only and calculated fields.
		}

		public virtual void GetMinor()
		{
			// Skip Read only and calculated fields.
		}

		public virtual void GetSchoolLocation()
		{
			// Skip Read only and calculated fields.
		}

		public virtual void GetSchoolName()
		{
			// Skip Read only and calculated fields.
		}

		public virtual WhereClause CreateWhereClause()
		{
			// By providing a where clause here, this method could be used in the DataBind method to selected the initial record.
			// In this application, this is not needed since the initial data is set in the LoadData() method.
			return null;
		
	
		}

		public virtual void Validate()
		{
		}

		/// <summary>
		/// A row never bound to a stored record is skipped. Otherwise the key is rebuilt from the
		/// XML kept in RecordUniqueId, the record is deleted by key, and the parent table is
		/// flagged to reload.
		/// </summary>
		public virtual void Delete()
		{
			

			if (this.IsNewRecord)
			{
				return;
			}

			KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			BaseEducationTable.DeleteRecord(pk);

			((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).DataChanged = true;
			((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).ResetData = true;
		}

		/// <summary>
		/// The reload runs inside a transaction that the finally block closes even when loading
		/// fails. ErrorOnPage, set by a failed delete, suppresses the rebind, and exceptions are
		/// shown to the user as a script alert instead of being rethrown.
		/// </summary>
		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
				DbUtils.StartTransaction();

				this.RegisterPostback();
				if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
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
		#region Default ASP.NET code generated by VWD - ignore

		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
			// IsNewRecord was stored as bool.ToString text, "True" or "False", which Boolean.Parse
			// reads back; missing or empty entries leave the current values untouched.
			string isNewRecord = (string)ViewState["IsNewRecord"];
			if (isNewRecord != null && isNewRecord.Length > 0)
			{
				this.IsNewRecord = Boolean.Parse(isNewRecord);
			}
			string myCheckSum = (string)ViewState["CheckSum"];
			if (myCheckSum != null && myCheckSum.Length > 0)
			{
				this.CheckSum = myCheckSum;
			}
		}

		protected override object SaveViewState()
		{
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
			return (base.SaveViewState());
		}

		// event handler for ImageButton
		public virtual void EducationRowDeleteButton_Click(Object sender, ImageClickEventArgs args)
		{
				try
				{
					DbUtils.StartTransaction();

					// On a page refresh the delete is skipped, but the transaction is still
					// committed.
					if(!this.Page.IsPageRefresh)
					{this.Delete();
					}

					this.Page.CommitTransaction(sender);

				}
				catch (Exception _ex)
				{
					this.Page.RollBackTransaction(sender);
					// Setting ErrorOnPage makes Control_PreRender skip its reload, and the
					// exception message reaches the user as a script alert rather than an error
					// page.
					this.Page.ErrorOnPage = true;
      
					MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", _ex.Message);
				}
				finally
				{
					DbUtils.EndTransaction();
				}
			
		}


		#endregion

		#region Helper Functions

		public virtual Hashtable PreviousUIData
		{
			get { return this._PreviousUIData; }
			set { this._PreviousUIData = value; }
		}

		public virtual bool IsNewRecord
		{
			get { return this._IsNewRecord; }
			set { this._IsNewRecord = value; }
		}

		public virtual bool DataChanged
		{
			get { return this._DataChanged; }
			set { this._DataChanged = value; }
		}

		public virtual bool ResetData
		{
			get { return this._ResetData; }
			set { this._ResetData = value; }
		}

		/// <summary>
		/// Kept in view state, unlike DataSource, so the record key survives postbacks; it holds
		/// the XML key text written by DataBind.
		/// </summary>
		public string RecordUniqueId
		{
			get { return (string)this.ViewState["BaseEducationTableControlRow_Rec"]; }
			set { this.ViewState["BaseEducationTableControlRow_Rec"] = value; }
		}

		public EducationRecord DataSource
		{
			get { return this._DataSource; }
			set { this._DataSource = value; }
		}

		public virtual string CheckSum
		{
			get { return this._checkSum; }
			set { this._checkSum = value; }
		}

		public virtual int TotalPages
		{
			get { return this._TotalPages; }
			set { this._TotalPages = value; }
		}

		public virtual int PageIndex
		{
			get { return this._PageIndex; }
			set { this._PageIndex = value; }
		}

		public virtual bool DisplayLastPage
		{
			get { return this._DisplayLastPage; }
			set { this._DisplayLastPage = value; }
		}

		public KeyValue SelectedParentKeyValue
		{
			get { return this.selectedParentKeyValue; }
			set { this.selectedParentKeyValue = value; }
		}

		/// <summary>
		/// Each control property searches this row's control tree by id on every access, so the Set
		/// methods repeat that search each time they touch a control.
		/// </summary>
		public System.Web.UI.WebControls.Literal AttendedFrom
		{
			get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AttendedFrom"); }
		}

		public System.Web.UI.WebControls.Literal AttendedTo
		{
			get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AttendedTo"); }
		}

		public System.Web.UI.WebControls.Literal CreditHoursCompleted
		{
			get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "CreditHoursCompleted"); }
		}

		public System.Web.UI.WebControls.CheckBox EducationRecordRowSelection
		{
			get { return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "EducationRecordRowSelection"); }
		}

		public System.Web.UI.WebControls.ImageButton EducationRowDeleteButton
		{
			get { return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationRowDeleteButton"); }
		}

		public System.Web.UI.WebControls.Literal Graduate
		{
			get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Graduate"); }
		}

		public System.Web.UI.WebControls.Literal Major
		{
			get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Major"); }
		}

		public System.Web.UI.WebControls.Literal Minor
		{
			get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Minor"); }
		}

		public System.Web.UI.WebControls.Literal SchoolLocation
		{
			get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "SchoolLocation"); }
		}

		public System.Web.UI.WebControls.Literal SchoolName
		{
			get { return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "SchoolName"); }
		}

		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			// Expands expressions in a redirect url through the page, passing this row as the
			// control to evaluate against.
			return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
		}
		
		public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
		{
			EducationRecord rec = null;
			// Errors from the record lookup are swallowed, so a url without "{" can still be
			// processed with a null record. Only a url containing "{" needs a record, and without
			// one it throws a localized error.
			try {
				rec = GetRecord();
			}
			catch (Exception) {
				// do nothing, leave rec to null in this case.
			}
			if (rec == null && url.IndexOf("{") >= 0) {
				throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
			}
			return this.EvaluateExpressions(url, arg, rec, bEncrypt);
		}
		
		public virtual EducationRecord GetRecord()
		{
			// Prefers the record already loaded for this request, then fetches by the view-state
			// key, and returns null when neither exists.
			if (this.DataSource != null)
				return this.DataSource;
			if (this.RecordUniqueId != null)
				return BaseEducationTable.GetRecord(this.RecordUniqueId, true);
			return null;
		}
		
		/// <summary>
		/// Hides Control.Page with a typed version; the cast throws if the row sits on a page that
		/// is not a BaseApplicationPage.
		/// </summary>
		public BaseApplicationPage Page
		{
			get
			{
				return ((BaseApplicationPage)base.Page);
			}
		}

		#endregion

	};
  
}
