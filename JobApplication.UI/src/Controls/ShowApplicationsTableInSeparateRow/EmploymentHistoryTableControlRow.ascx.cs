/*
 * Shows one employment history record as a read-only row inside a table nested under an
 * applications table row, and can save or delete that record. On PreRender the row opens a
 * transaction, and LoadData then DataBind run only on a page refresh or when DataChanged or
 * ResetData is set. LoadData fetches the record by the key string kept in ViewState as
 * RecordUniqueId, or creates a blank one. DataBind fills each literal cell through its Set method
 * and writes the key back. SaveData links the record to the parent row's record and then flags
 * both itself and the enclosing table control so the next PreRender rebinds.
 */
namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{

#region Section 1: Place your customizations here.

using System;
using JobApplication.Business;
using BaseClasses.Data;
using BaseClasses.Utils;

/// <summary>
/// Base row control; the partial EmploymentHistoryTableControlRow below derives from it without
/// adding members.
/// </summary>
public class BaseEmploymentHistoryTableControlRow : JobApplication.UI.BaseApplicationRecordControl
{
#region "Page Load event"

#region Declarations

        /// <summary>
        /// When either flag is set, Control_PreRender reloads and rebinds the row; SaveData sets
        /// both.
        /// </summary>
        bool _DataChanged;
        bool _ResetData;
        System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
        /// <summary>
        /// Starts true; DataBind clears it once the record exists in the store, Delete does nothing
        /// while it is true, and ViewState carries it across postbacks.
        /// </summary>
        bool _IsNewRecord = true;
        private EmploymentHistoryRecord _DataSource;
        /// <summary>
        /// Only stored and restored through ViewState in this class; nothing here computes it.
        /// </summary>
        string _checkSum;
        private int _TotalPages;
        private int _PageIndex;
        private bool _DisplayLastPage;
        private KeyValue selectedParentKeyValue;

#endregion

  
        /// <summary>
        /// Hooks the page lifecycle events to the virtual handlers, so subclasses change behaviour
        /// by overriding the handlers rather than re-subscribing.
        /// </summary>
        public BaseEmploymentHistoryTableControlRow()
        {
            this.Init += new System.EventHandler(this.Control_Init);
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new System.EventHandler(this.Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            Page.LoadFocusScripts(this);
        }

        /// <summary>
        /// A non-empty RecordUniqueId loads that record from the table; null or an empty string
        /// gives a new, unsaved record, which DataBind then treats as new.
        /// </summary>
        public virtual void LoadData()
        {
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
                return ;
            }
            this.DataSource = new EmploymentHistoryRecord();
            
        }

        /// <summary>
        /// If DataSource is null, the method returns after base.DataBind and the literal cells keep
        /// their earlier text.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
                return;

            this.SetDateLeft();
            this.SetDateStarted();
            this.SetEmployerLocation();
            this.SetEmployerName();
            this.SetJobTitle();

            // Reset on every bind; for a stored record the key is serialised to XML and saved as
            // RecordUniqueId, the same form LoadData and Delete read back.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
    
        /// <summary>
        /// A specified value is formatted by the record and HTML-encoded; an unspecified one shows
        /// the column's formatted default; text left blank becomes a non-breaking space so the
        /// table cell still renders.
        /// </summary>
        public virtual void SetDateLeft()
        {
            if (this.DataSource != null && this.DataSource.DateLeftSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.DateLeft);
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                this.DateLeft.Text = formattedValue;
            }
            else
            {
                this.DateLeft.Text = BaseEmploymentHistoryTable.DateLeft.Format(BaseEmploymentHistoryTable.DateLeft.DefaultValue);
            }
    
            if (this.DateLeft.Text == null || this.DateLeft.Text.Trim().Length == 0)
                this.DateLeft.Text = "&nbsp;";

        }
        public virtual void SetDateStarted()
        {
            if (this.DataSource != null && this.DataSource.DateStartedSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.DateStarted);
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                this.DateStarted.Text = formattedValue;
            }
            else
            {
                this.DateStarted.Text = BaseEmploymentHistoryTable.DateStarted.Format(BaseEmploymentHistoryTable.DateStarted.DefaultValue);
            }
    
            if (this.DateStarted.Text == null || this.DateStarted.Text.Trim().Length == 0)
                this.DateStarted.Text = "&nbsp;";

        }
        /// <summary>
        /// Same pattern as SetDateLeft, except that long values are shortened for display.
        /// </summary>
        public virtual void SetEmployerLocation()
        {

            if (this.DataSource != null && this.DataSource.EmployerLocationSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.EmployerLocation);
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);

                // handle values that are longer than expected, by adding elipsis on hover
                if (formattedValue != null)
                {
                    // Example: a 150-character location gives maxSubstringLength 100, takes the
                    // first branch and renders the first 100 characters plus "..." inside a link;
                    // a 40-character value skips both branches and is shown whole.
                    int charLimit = 100;
                    int maxSubstringLength = formattedValue.Length;
                    if (maxSubstringLength > charLimit)
                        maxSubstringLength = charLimit;

                    if (formattedValue.Length >= charLimit) {
                        // On hover, the link asks PageMethods.GetRecordFieldValue for the full
                        // EmployerLocation of this record and shows it in a popup; each backslash
                        // in the URL-encoded record ID becomes four because the ID sits inside a
                        // string that is itself quoted within the script string.
                        formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' " +
                                                "onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EmploymentHistoryTable, JobApplication.Business\\\"," +
                                                    "\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmployerLocation\\\", \\\"EmployerLocation\\\", \\\"Employer Location\\\"," +
                                                    " false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxSubstringLength));
                        if (maxSubstringLength == charLimit)
                            formattedValue += "...</a>";
                        else 
                            formattedValue += "</a>";
                    
                    }
                    else if (maxSubstringLength == charLimit) {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxSubstringLength));
                        formattedValue += "...";
                    }

                }

                this.EmployerLocation.Text = formattedValue;
            }
            else
            {
                this.EmployerLocation.Text = BaseEmploymentHistoryTable.EmployerLocation.Format(BaseEmploymentHistoryTable.EmployerLocation.DefaultValue);
            }
    
            if (this.EmployerLocation.Text == null || this.EmployerLocation.Text.Trim().Length == 0)
                this.EmployerLocation.Text = "&nbsp;";

        }
        public virtual void SetEmployerName()
        {
            if (this.DataSource != null && this.DataSource.EmployerNameSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.EmployerName);
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                this.EmployerName.Text = formattedValue;
            }
            else
            {
                this.EmployerName.Text = BaseEmploymentHistoryTable.EmployerName.Format(BaseEmploymentHistoryTable.EmployerName.DefaultValue);
            }
    
            if (this.EmployerName.Text == null || this.EmployerName.Text.Trim().Length == 0)
                this.EmployerName.Text = "&nbsp;";

        }
        public virtual void SetJobTitle()
        {
            if (this.DataSource != null && this.DataSource.JobTitleSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.JobTitle);
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                this.JobTitle.Text = formattedValue;
            }
            else
            {
                this.JobTitle.Text = BaseEmploymentHistoryTable.JobTitle.Format(BaseEmploymentHistoryTable.JobTitle.DefaultValue);
            }
    
            if (this.JobTitle.Text == null || this.JobTitle.Text.Trim().Length == 0)
                this.JobTitle.Text = "&nbsp;";

        }
        
        
    /// <summary>
    /// A null record argument falls back to this row's DataSource; a null result gives an empty
    /// string, and a non-null format is applied through BaseFormulaUtils instead of ToString.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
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
        object value = evaluator.Evaluate(formula);
        if (value == null)
            return "";
        if (format != null)
            return JobApplication.Data.BaseFormulaUtils.Format(value, format);

        return value.ToString();
    }

    /// <summary>
    /// Evaluates against this row's record with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return this.EvaluateFormula(formula, this.DataSource, null);
    }
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
        return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }



        public virtual void RegisterPostback()
        {
        }

    /// <summary>
    /// The order matters: LoadData first replaces DataSource with the stored record, or a new one
    /// if there is no key. Next the enclosing applications row is found and loaded if needed. With
    /// no parent record a localized error is thrown before anything is written.
    /// </summary>
    public virtual void SaveData()
    {
        this.LoadData();
        ApplicationsTableControlRow ptc = (ApplicationsTableControlRow) BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow");
        if (ptc != null && ptc.DataSource == null)
        {
             ptc.LoadData();
        }
        if (ptc == null || ptc.DataSource == null)
        {
            throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
        }
        // Ties this employment record to the applicant shown in the parent row, using the parent
        // record's ID0.
        this.DataSource.ApplicantID = ptc.DataSource.ID0;
        this.Validate();
        this.GetUIData();
        // The record is written only if a value changed; the parent table control is then told to
        // reload its rows.
        if (this.DataSource.IsAnyValueChanged)
        {
            this.DataSource.Save();
            ((EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
            ((EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
        }
        
        // Set whether or not anything was saved, so this row always rebinds on the next PreRender.
        this.DataChanged = true;
        this.ResetData = true;
    }
        
        
        /// <summary>
        /// Each Get method is virtual and empty here, so no value from the page is copied into
        /// DataSource unless a subclass overrides them.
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

        /// <summary>
        /// Returns null, so this row applies no filter of its own.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            
            return null;
        }
    
    
        public virtual void Validate()
        {
            
        }
    
        
        /// <summary>
        /// A record never saved has nothing to delete; otherwise the key is rebuilt from the XML in
        /// RecordUniqueId and the enclosing table control is flagged to reload.
        /// </summary>
        public virtual void Delete()
        {
            
          if (this.IsNewRecord)
              return;
    
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            BaseEmploymentHistoryTable.DeleteRecord(pk);
            ((EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
            ((EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
        }
    
        /// <summary>
        /// All database work for the reload runs inside one transaction that the finally block
        /// always ends. Any exception is shown to the user as a script alert instead of
        /// propagating. No reload happens when the page already has an error.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
    
            try
            {
                DbUtils.StartTransaction();
    
                this.RegisterPostback();
    
                if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Missing or empty ViewState entries leave the defaults in place: IsNewRecord stays true
        /// and CheckSum stays null.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            string orghash = (string)ViewState["CheckSum"];
            if (orghash != null && orghash.Length > 0)
                this.CheckSum = orghash;
        }

        /// <summary>
        /// The values are written to ViewState before base.SaveViewState so that they are part of
        /// the state it returns.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }
    
#endregion

#region Component Registration

        /// <summary>
        /// Only exposed here; nothing in this class reads or fills it.
        /// </summary>
        public virtual System.Collections.Hashtable PreviousUIData
        {
            get { return _PreviousUIData; }
            set { this._PreviousUIData = value; } 
        }

        public virtual bool IsNewRecord
        {
            get { return _IsNewRecord; }
            set { _IsNewRecord = value; } 
        }
    
        public virtual bool DataChanged
        {
            get { return _DataChanged; }
            set { _DataChanged = value; } 
        }
    
        public virtual bool ResetData
        {
            get { return _ResetData; }
            set { _ResetData = value; } 
        }
    
        /// <summary>
        /// Kept in ViewState rather than a field so the record key survives postbacks; the key name
        /// is prefixed with the class name to keep it apart from other entries.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string) this.ViewState["BaseEmploymentHistoryTableControlRow_Rec"];
            }
            set
            {
                this.ViewState["BaseEmploymentHistoryTableControlRow_Rec"] = value;
            }
        }
    
        /// <summary>
        /// Held only in a field, so it is null at the start of each postback until LoadData or
        /// DataBind code assigns it.
        /// </summary>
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
        /// TotalPages, PageIndex, DisplayLastPage and SelectedParentKeyValue are plain stored
        /// values that no method in this class reads.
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

        
        public KeyValue SelectedParentKeyValue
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
        /// Each access searches the control tree again by ID; the cast result is null if no control
        /// has that ID.
        /// </summary>
        public System.Web.UI.WebControls.Literal DateLeft
        {
            get
            {
                    return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateLeft")));
            }
        }     
        public System.Web.UI.WebControls.Literal DateStarted
        {
            get
            {
                    return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateStarted")));
            }
        }     
        public System.Web.UI.WebControls.Literal EmployerLocation
        {
            get
            {
                    return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerLocation")));
            }
        }     
        public System.Web.UI.WebControls.Literal EmployerName
        {
            get
            {
                    return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerName")));
            }
        }     
        public System.Web.UI.WebControls.Literal JobTitle
        {
            get
            {
                    return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobTitle")));
            }
        }     


#endregion

        /// <summary>
        /// Delegates to the page, passing this row so expressions can be resolved against its
        /// record.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        /// <summary>
        /// Failing to get the record is ignored, because expressions without braces can be
        /// evaluated without a record; a URL containing "{" needs field values, so a missing record
        /// then raises the localized error.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            EmploymentHistoryRecord rec = null;
    
            try
            {
                rec = this.GetRecord();
            }
            catch (Exception)
            {
                // Some expressions, such as those using the ## prefix do not need a 
                // valid datasource.
            }
    
            if ((rec == null) && (url.IndexOf("{") >= 0))
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
            
            return EvaluateExpressions(url, arg, rec, bEncrypt);
        }

        /// <summary>
        /// Prefers the in-memory record; otherwise fetches by RecordUniqueId; returns null when
        /// neither is available.
        /// </summary>
        public virtual EmploymentHistoryRecord GetRecord()
        {
            if (this.DataSource != null)
                return this.DataSource;
            else if (this.RecordUniqueId != null)
                return BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
            else
                return null;
        }

        #region "Helper Properties"
    
        /// <summary>
        /// Hides Control.Page so callers get the application page type with its resource and
        /// expression helpers; the cast throws if the host page is not a BaseApplicationPage.
        /// </summary>
        public new JobApplication.UI.BaseApplicationPage Page
        {
          get
          {
            return (JobApplication.UI.BaseApplicationPage) base.Page;
          }
        }

        #endregion

}
  

#endregion

  

#region Section 2: Do not modify this section.
public partial class EmploymentHistoryTableControlRow : BaseEmploymentHistoryTableControlRow
{
} // end of EmploymentHistoryTableControlRow
#endregion

#region Section 3: Place your customizations here.


#endregion

} // end of namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
