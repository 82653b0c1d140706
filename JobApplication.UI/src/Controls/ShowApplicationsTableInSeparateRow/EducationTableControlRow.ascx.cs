/*
 * Shows one education record as read-only text in a row of a parent table control, and saves or
 * deletes that record on request. LoadData fetches the record by the key string kept in view
 * state, or starts a new empty record. DataBind then fills each Literal through the Set methods
 * and records whether the record already exists. During PreRender, inside a database transaction,
 * the row reloads and rebinds when the page is refreshed or its DataChanged or ResetData flag is
 * set. SaveData links the record to the enclosing application row's record before saving, and both
 * SaveData and Delete flag the parent EducationTableControl to reload. IsNewRecord and CheckSum
 * are carried across postbacks in view state.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.UI;
using JobApplication.Data;
using Utils = BaseClasses.Utils;

namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
  
  /// <summary>
  /// Holds the row's behaviour; EducationTableControlRow derives from it, and almost every member
  /// is virtual so the derived class can override it.
  /// </summary>
  public class BaseEducationTableControlRow : BaseApplicationRecordControl
  {
        

        
		// The data source that is bound to this control.
		private EducationRecord _DataSource;
		/// <summary>
		/// Starts true, so a row that has not been bound to a stored record counts as new and
		/// Delete skips it.
		/// </summary>
		private bool _IsNewRecord = true;
		
		private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
		/// <summary>
		/// SaveData sets these flags, and either one being true makes Control_PreRender reload and
		/// rebind the row.
		/// </summary>
		private bool _DataChanged = false;
		private bool _ResetData = false;

		/// <summary>
		/// Kept only in memory during a request; SaveViewState and LoadViewState carry it across
		/// postbacks.
		/// </summary>
		private string _checkSum;

	
	
		private int _TotalPages;
		private int _PageIndex;
		private bool _DisplayLastPage;

		private KeyValue selectedParentKeyValue;

		public BaseEducationTableControlRow()
		{
			// The handlers are attached in the constructor so they are in place before the
			// control's Init event is raised.
			this.Init += new System.EventHandler(Control_Init);
			this.Load += new System.EventHandler(Control_Load);
			this.PreRender += new System.EventHandler(Control_PreRender);
		}

	// The event handler methods that are defined in the code behind class.

		protected virtual void Control_Init(object sender, System.EventArgs e) {}
	
		protected virtual void Control_Load(object sender, System.EventArgs e) {
		Page.LoadFocusScripts(this);}


       // To customize, override this method in EducationTableControlRow.
        public virtual void LoadData() { 
            // A non-empty RecordUniqueId, the XML key string that DataBind stored, selects an
            // existing record. A null or empty ID yields a new unsaved EducationRecord instead.
            if (RecordUniqueId != null && RecordUniqueId.Length > 0) {
              DataSource = BaseEducationTable.GetRecord(RecordUniqueId, true);
            } else {
              DataSource = new EducationRecord();
            }
        
        }

        public override void DataBind() {
          // The base binding runs first; with a null DataSource the method returns early and the
          // literals keep whatever text they already had.
          base.DataBind();

          // Make sure that the DataSource has a valid record.
          if (this.DataSource == null)
            return;

          // For each field, check to see if a value is specified.  If a value is specified,
          // then format the value for display.  If no value is specified, use the default value (formatted).
      
            
            SetAttendedFrom();
            SetAttendedTo();
            SetCreditHoursCompleted();
            SetGraduate();
            SetMajor();
            SetMinor();
            SetSchoolLocation();
            SetSchoolName();
          
          // The row is treated as new unless the record exists in the database, in which case its
          // key is written back to RecordUniqueId so later LoadData, Delete and GetRecord calls
          // find the same record.
          IsNewRecord = true;
          if (DataSource.IsCreated)
          {
            IsNewRecord = false;
            this.RecordUniqueId = DataSource.GetID().ToXmlString();
          }
          
        }


		/// <summary>
		/// When the record has a value for the field, the record formats it and the result is
		/// HTML-encoded; otherwise the column's default value is formatted. The other plain Set
		/// methods follow the same pattern.
		/// </summary>
		public virtual void SetAttendedFrom()
		{
			if (this.DataSource != null && this.DataSource.AttendedFromSpecified) {
				string formattedValue = this.DataSource.Format(EducationTable.AttendedFrom);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				this.AttendedFrom.Text = formattedValue;
			} else {
				this.AttendedFrom.Text = EducationTable.AttendedFrom.Format(EducationTable.AttendedFrom.DefaultValue);
			}
			// A null or whitespace-only result is replaced with a non-breaking space so the table
			// cell is never empty.
			if (this.AttendedFrom.Text == null || this.AttendedFrom.Text.Trim().Length == 0)
				this.AttendedFrom.Text = "&nbsp;";
		}
		

		/// <summary>
		/// Uses the same pattern as SetAttendedFrom, applied to the AttendedTo column.
		/// </summary>
		public virtual void SetAttendedTo()
		{
			if (this.DataSource != null && this.DataSource.AttendedToSpecified) {
				string formattedValue = this.DataSource.Format(EducationTable.AttendedTo);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				this.AttendedTo.Text = formattedValue;
			} else {
				this.AttendedTo.Text = EducationTable.AttendedTo.Format(EducationTable.AttendedTo.DefaultValue);
			}
			if (this.AttendedTo.Text == null || this.AttendedTo.Text.Trim().Length == 0)
				this.AttendedTo.Text = "&nbsp;";
		}
		

		/// <summary>
		/// Uses the same pattern as SetAttendedFrom, applied to the CreditHoursCompleted column.
		/// </summary>
		public virtual void SetCreditHoursCompleted()
		{
			if (this.DataSource != null && this.DataSource.CreditHoursCompletedSpecified) {
				string formattedValue = this.DataSource.Format(EducationTable.CreditHoursCompleted);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				this.CreditHoursCompleted.Text = formattedValue;
			} else {
				this.CreditHoursCompleted.Text = EducationTable.CreditHoursCompleted.Format(EducationTable.CreditHoursCompleted.DefaultValue);
			}
			if (this.CreditHoursCompleted.Text == null || this.CreditHoursCompleted.Text.Trim().Length == 0)
				this.CreditHoursCompleted.Text = "&nbsp;";
		}
		

		public virtual void SetGraduate()
		{
			if (this.DataSource != null && this.DataSource.GraduateSpecified) {
				string formattedValue = this.DataSource.Format(EducationTable.Graduate);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				this.Graduate.Text = formattedValue;
			} else {
				this.Graduate.Text = EducationTable.Graduate.Format(EducationTable.Graduate.DefaultValue);
			}
			if (this.Graduate.Text == null || this.Graduate.Text.Trim().Length == 0)
				this.Graduate.Text = "&nbsp;";
		}
		

		public virtual void SetMajor()
		{
			if (this.DataSource != null && this.DataSource.MajorSpecified) {
				string formattedValue = this.DataSource.Format(EducationTable.Major);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				this.Major.Text = formattedValue;
			} else {
				this.Major.Text = EducationTable.Major.Format(EducationTable.Major.DefaultValue);
			}
			if (this.Major.Text == null || this.Major.Text.Trim().Length == 0)
				this.Major.Text = "&nbsp;";
		}
		

		public virtual void SetMinor()
		{
			if (this.DataSource != null && this.DataSource.MinorSpecified) {
				string formattedValue = this.DataSource.Format(EducationTable.Minor);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
				this.Minor.Text = formattedValue;
			} else {
				this.Minor.Text = EducationTable.Minor.Format(EducationTable.Minor.DefaultValue);
			}
			if (this.Minor.Text == null || this.Minor.Text.Trim().Length == 0)
				this.Minor.Text = "&nbsp;";
		}
		

		/// <summary>
		/// Works like SetAttendedFrom but limits long values. maxStringDisplayLength is the text
		/// length capped at 100. A 40-character value is shown as is. A 150-character value becomes
		/// a link showing its first 100 characters followed by an ellipsis, and hovering over that
		/// link asks for the full field value of this record.
		/// </summary>
		public virtual void SetSchoolLocation()
		{
			if (this.DataSource != null && this.DataSource.SchoolLocationSpecified) {
				string formattedValue = this.DataSource.Format(EducationTable.SchoolLocation);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
					if (formattedValue != null) {
							int recommendedMaxLength = 100;
							int maxStringDisplayLength = formattedValue.Length;
							if (maxStringDisplayLength > 100) {
								maxStringDisplayLength = 100;
							}
						if (formattedValue.Length >= recommendedMaxLength) {
						// The record key is URL-encoded and any backslash in it is quadrupled,
						// because the key sits inside nested quoted strings within the mouseover
						// handler.
						formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", " + "\\\"JobApplication.Business.EducationTable, JobApplication.Business\\\"" + ",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"SchoolLocation\\\", \\\"SchoolLocation\\\", \\\"School Location\\\", false, 200, 300, true, " + "PopupDisplayWindowCallBackWith20" + ");\", 500);'>"
								+ BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxStringDisplayLength));
								if (maxStringDisplayLength == 100) {
									formattedValue += "...</a>";
								} else {
									formattedValue += "</a>";
								}
						} else if (maxStringDisplayLength == 100) {
							formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxStringDisplayLength));
							formattedValue += "...";
						}
					}
				this.SchoolLocation.Text = formattedValue;
			} else {
				this.SchoolLocation.Text = EducationTable.SchoolLocation.Format(EducationTable.SchoolLocation.DefaultValue);
			}
			if (this.SchoolLocation.Text == null || this.SchoolLocation.Text.Trim().Length == 0)
				this.SchoolLocation.Text = "&nbsp;";
		}
		

		/// <summary>
		/// Uses the same truncation and hover-link logic as SetSchoolLocation, applied to the
		/// SchoolName column.
		/// </summary>
		public virtual void SetSchoolName()
		{
			if (this.DataSource != null && this.DataSource.SchoolNameSpecified) {
				string formattedValue = this.DataSource.Format(EducationTable.SchoolName);
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
					if (formattedValue != null) {
							int recommendedMaxLength = 100;
							int maxStringDisplayLength = formattedValue.Length;
							if (maxStringDisplayLength > 100) {
								maxStringDisplayLength = 100;
							}
						if (formattedValue.Length >= recommendedMaxLength) {
						formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", " + "\\\"JobApplication.Business.EducationTable, JobApplication.Business\\\"" + ",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"SchoolName\\\", \\\"SchoolName\\\", \\\"School Name\\\", false, 200, 300, true, " + "PopupDisplayWindowCallBackWith20" + ");\", 500);'>"
								+ BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxStringDisplayLength));
								if (maxStringDisplayLength == 100) {
									formattedValue += "...</a>";
								} else {
									formattedValue += "</a>";
								}
						} else if (maxStringDisplayLength == 100) {
							formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxStringDisplayLength));
							formattedValue += "...";
						}
					}
				this.SchoolName.Text = formattedValue;
			} else {
				this.SchoolName.Text = EducationTable.SchoolName.Format(EducationTable.SchoolName.DefaultValue);
			}
			if (this.SchoolName.Text == null || this.SchoolName.Text.Trim().Length == 0)
				this.SchoolName.Text = "&nbsp;";
		}
		

				/// <summary>
				/// A null dataSourceForEvaluate falls back to this row's record, and CallingControl
				/// gives the evaluator access to this row. A null result becomes an empty string.
				/// Otherwise the result is formatted with BaseFormulaUtils when a format is given,
				/// or converted with ToString when it is not.
				/// </summary>
				public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string  format) {
					FormulaEvaluator evaluator = new FormulaEvaluator();
					if (dataSourceForEvaluate == null) {
					  evaluator.DataSource = this.DataSource;
					} else {
					  evaluator.DataSource = dataSourceForEvaluate;
					}
					evaluator.CallingControl = this;
					
					object resultObj = evaluator.Evaluate(formula);
					if (resultObj == null)
					  return "";
					
          if (format != null)
					  return BaseFormulaUtils.Format(resultObj, format);
          else
					  return resultObj.ToString();
				}

				/// <summary>
				/// These convenience overloads call the full version with no format; the
				/// single-argument form uses this row's record.
				/// </summary>
				public virtual string EvaluateFormula(string formula) {
				  return EvaluateFormula(formula, this.DataSource, (string)null);
				}
				public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
  				  return EvaluateFormula(formula, dataSourceForEvaluate, (string)null);
				}

                /// <summary>
                /// Control_PreRender calls this before any rebinding. It does nothing here, so a
                /// derived row can register its postback controls in an override.
                /// </summary>
                public virtual void RegisterPostback() {
                    
                }

		/// <summary>
		/// LoadData runs first so that DataSource is the stored record, or a new one. The steps
		/// then run in order: link to the parent record, Validate, GetUIData, and save only if
		/// something changed.
		/// </summary>
		public virtual void SaveData()
		{
			LoadData();
			// The enclosing application row is found by walking up the control tree; its record
			// supplies the foreign key.
			ApplicationsTableControlRow ApplicationsTableControlRow = (ApplicationsTableControlRow)MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow");
			if (ApplicationsTableControlRow != null && ApplicationsTableControlRow.DataSource == null)
			{
				// The row was not databound because it is out of view, so databind now.
				ApplicationsTableControlRow.LoadData();
			}

			// Without a parent record the new row could not be linked, so a localized error is
			// thrown before anything is saved.
			if (ApplicationsTableControlRow == null || ApplicationsTableControlRow.DataSource == null)
			{
				throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
			}
		
		
                // Sets the foreign key on every save, including when the record already exists.
                this.DataSource.ApplicationID = ApplicationsTableControlRow.DataSource.ID0;


			Validate();

			GetUIData();

			// Writes to the database only when some field value differs. It then flags the parent
			// EducationTableControl so that control reloads its rows.
			if (this.DataSource.IsAnyValueChanged)
			{
				this.DataSource.Save();
				((EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl")).DataChanged = true;
				((EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl")).ResetData = true;
			}
			// These flags are set even when nothing was saved, so Control_PreRender rebinds this
			// row from the database.
			this.DataChanged = true;
			this.ResetData = true;

		}

		/// <summary>
		/// Each per-field Get method is an empty override point. A derived row copies its control
		/// values into DataSource there, before SaveData checks IsAnyValueChanged.
		/// </summary>
		public virtual void GetUIData()
		{
			
				GetAttendedFrom();
				GetAttendedTo();
				GetCreditHoursCompleted();
				GetGraduate();
				GetMajor();
				GetMinor();
				GetSchoolLocation();
				GetSchoolName();
		}

		
		public virtual void GetAttendedFrom()
		{
		
		
		}
		

		public virtual void GetAttendedTo()
		{
		
		
		}
		

		public virtual void GetCreditHoursCompleted()
		{
		
		
		}
		

		public virtual void GetGraduate()
		{
		
		
		}
		

		public virtual void GetMajor()
		{
		
		
		}
		

		public virtual void GetMinor()
		{
		
		
		}
		

		public virtual void GetSchoolLocation()
		{
		
		
		}
		

		public virtual void GetSchoolName()
		{
		
		
		}
		
        
        
      	/// <summary>
      	/// Returns no filter for this row.
      	/// </summary>
      	public virtual WhereClause CreateWhereClause()
		{
			return null;
		}


        
		/// <summary>
		/// SaveData calls this before GetUIData; it has no checks here, so overrides add them.
		/// </summary>
		public virtual void Validate()
		{

		}

		public virtual void Delete()
		{

			// A row whose record was never stored has nothing to delete.
			if (this.IsNewRecord)
				return;

			// The XML key string saved by DataBind is parsed back into a key to delete the record.
			// The parent table is then flagged to reload so the row disappears.
			KeyValue pkValue = KeyValue.XmlToKey(RecordUniqueId);
			BaseEducationTable.DeleteRecord(pkValue);
			((EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl")).DataChanged = true;
			((EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl")).ResetData = true;

		}


		protected virtual void Control_PreRender(object sender, System.EventArgs e) {

			// RegisterPostback and any reload run inside one database transaction. An exception is
			// shown to the user as a JavaScript alert rather than propagated, and EndTransaction
			// always runs.
			try {
			
				DbUtils.StartTransaction();

                
          this.RegisterPostback();
          
				// Rebinding is skipped whenever the page reports an error, which leaves the
				// current display as it is.
				if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
					LoadData();
					DataBind();
				}

			} catch (Exception ex) {
				
		    Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			
			} finally {
				DbUtils.EndTransaction();
			}
		}

		// To customize, override this method in EducationTableControlRow.
		protected override void LoadViewState(object savedState)
		{
			// Base view state is restored first so that ViewState holds this row's saved entries.
			// A missing or empty entry leaves the field at its default, for example IsNewRecord
			// stays true.
			base.LoadViewState(savedState);

			string isNewRecord = (string)ViewState["IsNewRecord"];
			if (isNewRecord != null && isNewRecord.Length > 0) {
				// Parses the "True" or "False" text that SaveViewState wrote with ToString.
				this.IsNewRecord = Boolean.Parse(isNewRecord);
			}
			string orig = (string)ViewState["CheckSum"];
			if (orig != null && orig.Length > 0) {
				this.CheckSum = orig;
			}

		}

		// To customize, override this method in EducationTableControlRow.
		protected override object SaveViewState()
		{
			// Both values are written before base.SaveViewState so they are included in the state
			// that is returned.
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
			
			return base.SaveViewState();
		}
		
		public virtual System.Collections.Hashtable PreviousUIData
		{
			get {
				return _PreviousUIData;
			}
			set {
				_PreviousUIData = value;
			}
		}
		
    // To customize, override this method in EducationTableControlRow.
		public virtual bool IsNewRecord
		{
			get {
				return this._IsNewRecord;
			}
			set {
				this._IsNewRecord = value;
			}
		}

		public virtual bool DataChanged
		{
			get {
				return _DataChanged;
			}
			set {
				_DataChanged = value;
			}
		}
		
		public virtual bool ResetData
		{
			get {
				return _ResetData;
			}
			set {
				_ResetData = value;
			}
		}
		
		
    /// <summary>
    /// Stored in view state under a fixed key, so the record's key string survives postbacks while
    /// DataSource does not.
    /// </summary>
    public string RecordUniqueId
    {
			get {
				return (string)ViewState["BaseEducationTableControlRow_Rec"];
			}
			set {
				ViewState["BaseEducationTableControlRow_Rec"] = value;
			}
		}


		/// <summary>
		/// Kept only in a field, so it is null at the start of each postback until LoadData or a
		/// caller assigns it.
		/// </summary>
		public EducationRecord DataSource
		{
			get {
				return (EducationRecord)(this._DataSource);
			}
			set {
				this._DataSource = value;
			}
		}
		
			
			
			
			public virtual string CheckSum
			{
				get {
					return this._checkSum;
				}
				set {
					this._checkSum = value;
				}
			}

	                    
			public virtual int TotalPages
			{
				get {
					return _TotalPages;
				}
				set {
					_TotalPages = value;
				}
			}

			public virtual int PageIndex
			{
				get {
					return _PageIndex;
				}
				set {
					_PageIndex = value;
				}
			}
			public virtual bool DisplayLastPage
			{
				get {
					return _DisplayLastPage;
				}
				set {
					_DisplayLastPage = value;
				}
			}
	
			public KeyValue SelectedParentKeyValue {
				get {
					return this.selectedParentKeyValue;
				}
				set {
					selectedParentKeyValue = value;
				}
			}


		// UI controls accessors

		public System.Web.UI.WebControls.Literal AttendedFrom
		{
			// Each accessor searches the controls below this row by ID on every access; the result
			// is null if no control with that ID is found.
			get {
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "AttendedFrom");
			}
		}
	
		public System.Web.UI.WebControls.Literal AttendedTo
		{
			get {
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "AttendedTo");
			}
		}
	
		public System.Web.UI.WebControls.Literal CreditHoursCompleted
		{
			get {
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "CreditHoursCompleted");
			}
		}
	
		public System.Web.UI.WebControls.Literal Graduate
		{
			get {
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "Graduate");
			}
		}
	
		public System.Web.UI.WebControls.Literal Major
		{
			get {
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "Major");
			}
		}
	
		public System.Web.UI.WebControls.Literal Minor
		{
			get {
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "Minor");
			}
		}
	
		public System.Web.UI.WebControls.Literal SchoolLocation
		{
			get {
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "SchoolLocation");
			}
		}
	
		public System.Web.UI.WebControls.Literal SchoolName
		{
			get {
				return (System.Web.UI.WebControls.Literal) MiscUtils.FindControlRecursively(this, "SchoolName");
			}
		}

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) 
        {
            // Delegates to the page's expression evaluation, passing this row as the context.
            return Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        /// <summary>
        /// Errors from GetRecord are ignored, so the record may be null. That is accepted only when
        /// the URL contains no '{'. A URL with '{' and no record raises a localized error instead.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt) {
          EducationRecord rec = null;
			
				  try {
					  rec = GetRecord();
				  } catch (Exception) {
				  }
				  if (rec == null && url.IndexOf("{") >= 0) {
					  // The dataSource is not initialized, and there are expressions that may need it in the URL.
					  throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));

				  }
          return EvaluateExpressions(url, arg, rec, bEncrypt);
        }
        /// <summary>
        /// Prefers the bound DataSource, then falls back to fetching by RecordUniqueId, and returns
        /// null when neither is available.
        /// </summary>
        public virtual EducationRecord GetRecord() {
          if (this.DataSource != null) {
            return this.DataSource;
          } else if (this.RecordUniqueId != null) {
            return BaseEducationTable.GetRecord(this.RecordUniqueId, true);
          }
          return null;
        }
	
	
		public BaseApplicationPage Page
		{
			get {
				// Hides Control.Page with the application's page type; the cast throws if the
				// hosting page is of another type.
				return ((BaseApplicationPage)base.Page);
			}
		}
	
  }
  

  /// <summary>
  /// Has no members of its own; customizations override the virtual members of
  /// BaseEducationTableControlRow here.
  /// </summary>
  public class EducationTableControlRow : BaseEducationTableControlRow
  {
        // To customize, override this method in EducationTableControlRow.
        public EducationTableControlRow()
        {
        }
        
  }
  

}
