/*
 * Shows one education record as a read-only row of Literal controls. LoadData fetches the record
 * named by the id kept in view state, or starts a fresh one, and DataBind writes each field
 * through its Set method. Control_PreRender repeats that load and bind inside a database
 * transaction whenever a refresh, a change or a reset has been flagged. SaveData and Delete act on
 * the stored record and then flag the enclosing EducationTableControl for reload; SaveData also
 * ties the record to the application of the enclosing ApplicationsTableControlRow. IsNewRecord and
 * CheckSum survive postbacks through the view-state overrides, and long school names and locations
 * are cut to 100 characters behind a rollover link that fetches the full value.
 */
namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
  
using System;

public class BaseEducationTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Wires the three lifecycle handlers; since they are virtual, a subclass override runs in
        /// their place without being registered again.
        /// </summary>
        public BaseEducationTableControlRow()
        {
            this.Init += new System.EventHandler(Control_Init);
            this.Load += new System.EventHandler(Control_Load);
            this.PreRender += new System.EventHandler(Control_PreRender);
        }

        // To customize, override this method in EducationTableControlRow.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        
          // Runs on every Load, on the first request and on postbacks alike.
          this.Page.LoadFocusScripts(this);
        
        }

        public virtual void LoadData()
        {
          
          // A non-empty id means the row points at a stored record and it is fetched again;
          // otherwise a fresh EducationRecord is bound instead.
          if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
          
            this.DataSource = JobApplication.Business.BaseEducationTable.GetRecord(this.RecordUniqueId, true);
          
          } else {
          
            this.DataSource = new JobApplication.Business.EducationRecord();
          
          }
        
        }

        public override void DataBind()
        {
          // Base binding runs first; with no DataSource the Literals keep their current text and
          // IsNewRecord and RecordUniqueId are left as they were.
          base.DataBind();

          // Make sure that the DataSource is initialized.
          if (this.DataSource == null) {
            return;
          }
        
            // Each Set method fills its own Literal only, so their order does not change the
            // output.
            this.SetAttendedFrom();
            this.SetAttendedTo();
            this.SetCreditHoursCompleted();
            this.SetGraduate();
            this.SetMajor();
            this.SetMinor();
            this.SetSchoolLocation();
            this.SetSchoolName();
        
              
          // Initialize the IsNewRecord property which indicates whether this is a new record or not.
          this.IsNewRecord = true;
          // For a created record the key is saved as XML in view state, which LoadData, GetRecord
          // and Delete read on later postbacks; for a record not yet created the previous id is
          // kept.
          if (this.DataSource.IsCreated)
          {
              this.IsNewRecord = false;
          
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
          
          }
        }






/// <summary>
/// Set by SaveData; like ResetData or a page refresh, it makes Control_PreRender reload and rebind
/// the row.
/// </summary>
protected bool _DataChanged = false;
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
/// Has the same effect as DataChanged in Control_PreRender, and SaveData sets both; neither is
/// written to view state by this class.
/// </summary>
protected bool _ResetData = false;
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

protected System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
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

/// <summary>
/// Starts true and is cleared by DataBind once the bound record reports IsCreated; it travels
/// through view state so Delete can tell on a postback whether anything was stored.
/// </summary>
protected bool _IsNewRecord = true;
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


        // To customize, override this method in EducationTableControlRow.
        public virtual void SetAttendedFrom()
        {
        
            // A specified value is formatted and HTML-encoded. Otherwise the column's formatted
            // default is shown. Blank or whitespace-only text becomes "&nbsp;" so the cell never
            // renders empty. The other Set methods follow the same pattern.
            if (this.DataSource != null && this.DataSource.AttendedFromSpecified) {
                string formattedValue = this.DataSource.Format(JobApplication.Business.EducationTable.AttendedFrom);
                this.AttendedFrom.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
              
            } else {
              
                // The default is formatted by the column itself and assigned without HTML
                // encoding.
                this.AttendedFrom.Text = JobApplication.Business.EducationTable.AttendedFrom.Format(JobApplication.Business.EducationTable.AttendedFrom.DefaultValue);
            }
            if (this.AttendedFrom.Text == null || this.AttendedFrom.Text.Trim().Length == 0)
            {
                this.AttendedFrom.Text = "&nbsp;";
            }
        
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void SetAttendedTo()
        {
        
            if (this.DataSource != null && this.DataSource.AttendedToSpecified) {
                string formattedValue = this.DataSource.Format(JobApplication.Business.EducationTable.AttendedTo);
                this.AttendedTo.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
              
            } else {
              
                this.AttendedTo.Text = JobApplication.Business.EducationTable.AttendedTo.Format(JobApplication.Business.EducationTable.AttendedTo.DefaultValue);
            }
            if (this.AttendedTo.Text == null || this.AttendedTo.Text.Trim().Length == 0)
            {
                this.AttendedTo.Text = "&nbsp;";
            }
        
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void SetCreditHoursCompleted()
        {
        
            if (this.DataSource != null && this.DataSource.CreditHoursCompletedSpecified) {
                string formattedValue = this.DataSource.Format(JobApplication.Business.EducationTable.CreditHoursCompleted);
                this.CreditHoursCompleted.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
              
            } else {
              
                this.CreditHoursCompleted.Text = JobApplication.Business.EducationTable.CreditHoursCompleted.Format(JobApplication.Business.EducationTable.CreditHoursCompleted.DefaultValue);
            }
            if (this.CreditHoursCompleted.Text == null || this.CreditHoursCompleted.Text.Trim().Length == 0)
            {
                this.CreditHoursCompleted.Text = "&nbsp;";
            }
        
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void SetGraduate()
        {
        
            if (this.DataSource != null && this.DataSource.GraduateSpecified) {
                string formattedValue = this.DataSource.Format(JobApplication.Business.EducationTable.Graduate);
                this.Graduate.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
              
            } else {
              
                this.Graduate.Text = JobApplication.Business.EducationTable.Graduate.Format(JobApplication.Business.EducationTable.Graduate.DefaultValue);
            }
            if (this.Graduate.Text == null || this.Graduate.Text.Trim().Length == 0)
            {
                this.Graduate.Text = "&nbsp;";
            }
        
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void SetMajor()
        {
        
            if (this.DataSource != null && this.DataSource.MajorSpecified) {
                string formattedValue = this.DataSource.Format(JobApplication.Business.EducationTable.Major);
                this.Major.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
              
            } else {
              
                this.Major.Text = JobApplication.Business.EducationTable.Major.Format(JobApplication.Business.EducationTable.Major.DefaultValue);
            }
            if (this.Major.Text == null || this.Major.Text.Trim().Length == 0)
            {
                this.Major.Text = "&nbsp;";
            }
        
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void SetMinor()
        {
        
            if (this.DataSource != null && this.DataSource.MinorSpecified) {
                string formattedValue = this.DataSource.Format(JobApplication.Business.EducationTable.Minor);
                this.Minor.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
              
            } else {
              
                this.Minor.Text = JobApplication.Business.EducationTable.Minor.Format(JobApplication.Business.EducationTable.Minor.DefaultValue);
            }
            if (this.Minor.Text == null || this.Minor.Text.Trim().Length == 0)
            {
                this.Minor.Text = "&nbsp;";
            }
        
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void SetSchoolLocation()
        {
        
            if (this.DataSource != null && this.DataSource.SchoolLocationSpecified) {
                string formattedValue = this.DataSource.Format(JobApplication.Business.EducationTable.SchoolLocation);
                this.SchoolLocation.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
              
		// Truncation is measured on the HTML-encoded text, so "A & B" counts as 9 characters ("A
		// &amp; B").
		if (this.SchoolLocation.Text != null)
		{
		    // length is the number of characters kept: the encoded text length, capped at 100.
		    int displayLength = 100;
		    int length = this.SchoolLocation.Text.Length;
		    if (length > 100) {
		        length = 100;
		    }
		    // Text of 100 or more encoded characters, for example 130, keeps its first 100
		    // followed by "..." inside a link whose mouse handlers ask the server, through
		    // PageMethods.GetRecordFieldValue, for this record's full SchoolLocation; shorter text
		    // is left as it is.
		    if (this.SchoolLocation.Text.Length >= displayLength)
		    {
		        // The record id is URL-encoded and each backslash is turned into four, because the
		        // id sits in a string literal nested inside another JavaScript string within the
		        // attribute; the kept text goes through EncodeStringForHtmlDisplay before it is
		        // appended.
		        this.SchoolLocation.Text = @"<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(""PageMethods.GetRecordFieldValue(\""NULL\"", \""JobApplication.Business.EducationTable, JobApplication.Business\"",\""" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + @"\"", \""SchoolLocation\"", \""SchoolLocation\"", \""School Location\"", false, 200, 300, true, PopupDisplayWindowCallBackWith20);"", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(this.SchoolLocation.Text.Substring(0, length));
		        if (length == 100) {
		        
		          this.SchoolLocation.Text += "...</a>";
		        
		        } else {
		    
		          this.SchoolLocation.Text += "</a>";
		        
		        }
		    }
		    else if (length == 100)
		    {
			this.SchoolLocation.Text = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(this.SchoolLocation.Text.Substring(0, length));
		        this.SchoolLocation.Text += "...";
		    }
		}

            } else {
              
                // The cut and the link apply only to a specified value, never to the default.
                this.SchoolLocation.Text = JobApplication.Business.EducationTable.SchoolLocation.Format(JobApplication.Business.EducationTable.SchoolLocation.DefaultValue);
            }
            if (this.SchoolLocation.Text == null || this.SchoolLocation.Text.Trim().Length == 0)
            {
                this.SchoolLocation.Text = "&nbsp;";
            }
        
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void SetSchoolName()
        {
        
            if (this.DataSource != null && this.DataSource.SchoolNameSpecified) {
                string formattedValue = this.DataSource.Format(JobApplication.Business.EducationTable.SchoolName);
                this.SchoolName.Text = System.Web.HttpUtility.HtmlEncode(formattedValue);
              
		// Same 100-character cut and rollover link as SetSchoolLocation, with the popup asking for
		// SchoolName.
		if (this.SchoolName.Text != null)
		{
		    int displayLength = 100;
		    int length = this.SchoolName.Text.Length;
		    if (length > 100) {
		        length = 100;
		    }
		    if (this.SchoolName.Text.Length >= displayLength)
		    {
		        this.SchoolName.Text = @"<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(""PageMethods.GetRecordFieldValue(\""NULL\"", \""JobApplication.Business.EducationTable, JobApplication.Business\"",\""" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + @"\"", \""SchoolName\"", \""SchoolName\"", \""School Name\"", false, 200, 300, true, PopupDisplayWindowCallBackWith20);"", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(this.SchoolName.Text.Substring(0, length));
		        if (length == 100) {
		        
		          this.SchoolName.Text += "...</a>";
		        
		        } else {
		    
		          this.SchoolName.Text += "</a>";
		        
		        }
		    }
		    else if (length == 100)
		    {
			this.SchoolName.Text = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(this.SchoolName.Text.Substring(0, length));
		        this.SchoolName.Text += "...";
		    }
		}

            } else {
              
                this.SchoolName.Text = JobApplication.Business.EducationTable.SchoolName.Format(JobApplication.Business.EducationTable.SchoolName.DefaultValue);
            }
            if (this.SchoolName.Text == null || this.SchoolName.Text.Trim().Length == 0)
            {
                this.SchoolName.Text = "&nbsp;";
            }
        
        }
        
        
  
        /// <summary>
        /// Evaluates against the given record, or against this row's DataSource when that is null,
        /// with this row as the calling control. A null result gives an empty string; otherwise a
        /// non-null format goes through BaseFormulaUtils.Format and a null format gives the
        /// result's ToString.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
        {
        
          FormulaEvaluator evaluator = new FormulaEvaluator();
          if (dataSourceForEvaluate == null) {
            evaluator.DataSource = this.DataSource;
            
          } else {
            evaluator.DataSource = dataSourceForEvaluate;            
            
          }
          evaluator.CallingControl = this;
          object result = evaluator.Evaluate(formula);
          if (result == null)
          {
              return "";
          }
        
          if (format != null) {
          
            return JobApplication.Data.BaseFormulaUtils.Format(result, format);
          
          } else { // format == null
          
            return result.ToString();
          
          } // format != null
        }

        public virtual string EvaluateFormula(string formula)
        {
            // Uses this row's record and no format, so the answer is the plain ToString of the
            // result.
            return EvaluateFormula(formula, this.DataSource, null);
        }

        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
        {
            // A null record here also falls back to this row's DataSource.
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        public string RecordUniqueId
        {
          get
          {
            // Kept in view state under its own key so the row can find its record again on a
            // postback; null until something sets it, such as DataBind for a created record.
            return (string)this.ViewState["BaseEducationTableControlRow_Rec"];
          }
          set
          {
            this.ViewState["BaseEducationTableControlRow_Rec"] = value;
          }
        }

/// <summary>
/// Not kept in view state: on a postback it is null until LoadData or a caller sets it, which is
/// why GetRecord falls back to RecordUniqueId.
/// </summary>
protected JobApplication.Business.EducationRecord _DataSource;
public JobApplication.Business.EducationRecord DataSource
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

        // To customize, override this method in EducationTableControlRow.
        public virtual void RegisterPostback()
        {
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void SaveData()
        {
            //Make sure that the record is loaded.
            this.LoadData();
            // The enclosing ApplicationsTableControlRow supplies the application this record
            // belongs to; if it has not loaded its record it is asked to, and if there is still
            // none the save stops with a localized error before anything is written.
            ApplicationsTableControlRow parentRecordControl = (ApplicationsTableControlRow)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow");
            if (parentRecordControl != null && parentRecordControl.DataSource == null) {
                parentRecordControl.LoadData();
                
            }
            if (parentRecordControl == null || parentRecordControl.DataSource == null) {
                throw new Exception(this.Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
            }
            // The link is set before Validate and GetUIData run, and an exception from either of
            // them ends the save without writing.
            this.DataSource.ApplicationID = parentRecordControl.DataSource.ID0;
            this.Validate();
            this.GetUIData();

        
          // Only a changed record is written, and only then is the enclosing EducationTableControl
          // flagged to reload and reset; the row's own flags are set in either case so its
          // PreRender rebinds.
          if (this.DataSource.IsAnyValueChanged) {
            
            this.DataSource.Save();

            ((EducationTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl")).DataChanged = true;

            ((EducationTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl")).ResetData = true;
            
          }
          this.DataChanged = true;
          this.ResetData = true;
        }

        /// <summary>
        /// Calls each field's Get hook in turn; the base hooks are empty, so nothing moves from the
        /// Literals into DataSource unless a subclass overrides them.
        /// </summary>
        public virtual void GetUIData() {
        
            this.GetAttendedFrom();
            this.GetAttendedTo();
            this.GetCreditHoursCompleted();
            this.GetGraduate();
            this.GetMajor();
            this.GetMinor();
            this.GetSchoolLocation();
            this.GetSchoolName();
        }
        
        
        // To customize, override this method in EducationTableControlRow.
        public virtual void GetAttendedFrom()
        {
        }
              
        // To customize, override this method in EducationTableControlRow.
        public virtual void GetAttendedTo()
        {
        }
              
        // To customize, override this method in EducationTableControlRow.
        public virtual void GetCreditHoursCompleted()
        {
        }
              
        // To customize, override this method in EducationTableControlRow.
        public virtual void GetGraduate()
        {
        }
              
        // To customize, override this method in EducationTableControlRow.
        public virtual void GetMajor()
        {
        }
              
        // To customize, override this method in EducationTableControlRow.
        public virtual void GetMinor()
        {
        }
              
        // To customize, override this method in EducationTableControlRow.
        public virtual void GetSchoolLocation()
        {
        }
              
        // To customize, override this method in EducationTableControlRow.
        public virtual void GetSchoolName()
        {
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            // The base row builds no WhereClause; callers get null unless a subclass overrides
            // this.
            return null;
        }

        // To customize, override this method in EducationTableControlRow.
        public virtual void Validate()
        {
        }


        // To customize, override this method in EducationTableControlRow.
        public virtual void Delete()
        {
        
          // A new record was never stored, so nothing is deleted and the enclosing table is not
          // flagged.
          if (this.IsNewRecord) {
            return;
          }
        
          // The key is parsed from the XML id that DataBind saved in view state, so Delete works
          // on a postback even when DataSource was never loaded.
          BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
          JobApplication.Business.BaseEducationTable.DeleteRecord(pk);

          ((EducationTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl")).DataChanged = true;

          ((EducationTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl")).ResetData = true;
        
        }






        // To customize, override this method in EducationTableControlRow.
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                // RegisterPostback, LoadData and DataBind all run inside one transaction, which
                // the finally block ends whether the steps succeeded or threw.
                BaseClasses.Utils.DbUtils.StartTransaction();

                this.RegisterPostback();
                // Rebinding happens only on a page refresh or after DataChanged or ResetData was
                // set, for example by SaveData; when the page already reports an error the row is
                // not reloaded over the posted state.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }

            } catch (Exception ex) {
                // Any exception is shown to the user as a JavaScript alert carrying its message,
                // instead of failing the request.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }

        protected override void LoadViewState(object savedState)
        {
            // base.LoadViewState must run first, because it restores the ViewState entries read
            // below.
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            // Both values are stored as strings; a missing or empty entry leaves the current
            // value, so IsNewRecord stays true by default. Boolean.Parse reads the "True" or
            // "False" that SaveViewState wrote.
            if (isNewRecord != null && isNewRecord.Length > 0) {
                IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string checkSum = (string)ViewState["CheckSum"];
            if (checkSum != null && checkSum.Length > 0) {
                CheckSum = checkSum;
            }
            
        }

        protected override object SaveViewState()
        {
            // These entries are written before base.SaveViewState so they are part of the state it
            // returns.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        protected string _checkSum;
        /// <summary>
        /// Carried through view state next to IsNewRecord; this class only stores and restores it.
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

        /// <summary>
        /// TotalPages, PageIndex, DisplayLastPage and SelectedParentKeyValue are plain fields that
        /// SaveViewState does not write, so they start at their defaults on each request.
        /// </summary>
        protected int _TotalPages;
        public virtual int TotalPages
        {
            get
            {
                return (int)this._TotalPages;
            }
            set
            {
                this._TotalPages = value;
            }
        }

        protected int _PageIndex;
        public virtual int PageIndex
        {
            get
            {
                return (int)this._PageIndex;
            }
            set
            {
                this._PageIndex = value;
            }
        }

        protected bool _DisplayLastPage;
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


        private BaseClasses.Data.KeyValue selectedParentKeyValue;
        public BaseClasses.Data.KeyValue SelectedParentKeyValue
        {
            get
            {
              return this.selectedParentKeyValue;
            }

            set
            {
              this.selectedParentKeyValue = value;
            }
        }


        /// <summary>
        /// Each field accessor searches this row's control tree by ID on every access and casts the
        /// match to Literal, so the markup needs a Literal with that ID.
        /// </summary>
        public System.Web.UI.WebControls.Literal AttendedFrom
        {
          get
          {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AttendedFrom"));
          }
        }

        public System.Web.UI.WebControls.Literal AttendedTo
        {
          get
          {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AttendedTo"));
          }
        }

        public System.Web.UI.WebControls.Literal CreditHoursCompleted
        {
          get
          {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "CreditHoursCompleted"));
          }
        }

        public System.Web.UI.WebControls.Literal Graduate
        {
          get
          {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Graduate"));
          }
        }

        public System.Web.UI.WebControls.Literal Major
        {
          get
          {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Major"));
          }
        }

        public System.Web.UI.WebControls.Literal Minor
        {
          get
          {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Minor"));
          }
        }

        public System.Web.UI.WebControls.Literal SchoolLocation
        {
          get
          {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SchoolLocation"));
          }
        }

        public System.Web.UI.WebControls.Literal SchoolName
        {
          get
          {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SchoolName"));
          }
        }


        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
			// Hands the work to the page, passing this row so the URL's expressions are resolved
			// against it.
			return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            JobApplication.Business.EducationRecord rec = null;

            // A failure in GetRecord is swallowed and treated as having no record.
            try {
              rec = this.GetRecord();
            } catch (Exception) {}
// A URL with no "{" has nothing to fill in from the record, so a missing record is an error only
// when one is present.
if (rec == null && url.IndexOf("{") >= 0)
{
	// Localization.
	throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
}
// Calls the overload that takes the record, which may still be null here.
return this.EvaluateExpressions(url, arg, rec, bEncrypt);
        }

        public virtual JobApplication.Business.EducationRecord GetRecord()
        {
          
          // Prefers the bound DataSource, then a lookup by RecordUniqueId, else null; unlike
          // LoadData it passes even an empty id string to the lookup.
          if (this.DataSource != null) {
            return this.DataSource;
          }
          
          if (this.RecordUniqueId != null) {
            return JobApplication.Business.BaseEducationTable.GetRecord(this.RecordUniqueId, true);
          }
          
          return null;
        }
        
        /// <summary>
        /// Hides Control.Page with a cast to BaseApplicationPage, whose members such as
        /// GetResourceValue and ErrorOnPage the row calls; the cast throws when the row sits on a
        /// page of any other type.
        /// </summary>
        new public BaseApplicationPage Page
        {
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }
  
}

  
}
