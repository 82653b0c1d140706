/*
 * Drives one editable employment history row in a table of past jobs: it shows the record's five
 * text fields, reads them back, saves the record under the applicant record, and queues deletions.
 * Each request runs roughly like this: Load wires the button and text box events, then PreRender,
 * inside a transaction, reloads and rebinds the row when the page was refreshed or the DataChanged
 * or ResetData flag is set. LoadData chooses the record by RecordUniqueId or starts a blank one,
 * and DataBind fills the text boxes from it. SaveData and GetUIData carry text back into the
 * record. IsNewRecord, CheckSum and RecordUniqueId survive postbacks through ViewState, while
 * DataSource has to be reloaded on every request.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using Microsoft.VisualBasic;
using BaseClasses;
using JobApplication.Business;
using JobApplication.Data;

using JobApplication.UI;
namespace JobApplication.UI.Controls.AddApplications
{
#region "BaseEmploymentHistoryTableControlRow Class"
/// <summary>
/// Holds the row's logic; the empty EmploymentHistoryTableControlRow subclass is the type the
/// parent table works with.
/// </summary>
public class BaseEmploymentHistoryTableControlRow : BaseApplicationRecordControl
{
    /// <summary>
    /// These two flags are set after a save and read in Control_PreRender, where either one forces
    /// the row to reload and rebind.
    /// </summary>
    private bool _DataChanged = false;
    private bool _ResetData = false;
    private EmploymentHistoryRecord _DataSource;
    private string _checkSum;
    private int _TotalPages = 0;
    private int _PageIndex = 0;
    private bool _DisplayLastPage = false;
    /// <summary>
    /// Keyed by text box ID; any entry here wins over the record's value when the Set methods fill
    /// the boxes.
    /// </summary>
    private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    /// <summary>
    /// Starts as true and becomes false only in DataBind, once the bound record reports IsCreated;
    /// LoadViewState restores it on postback.
    /// </summary>
    private bool _IsNewRecord = true;
    private KeyValue selectedParentKeyValue;
    #region "Constructor"

    /// <summary>
    /// Only hooks the page lifecycle here; the control-level events are wired in Control_Load, once
    /// the child controls can be found.
    /// </summary>
    public BaseEmploymentHistoryTableControlRow()
    {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
    }

    protected virtual void Control_Load(System.Object sender, System.EventArgs e)
    {
        // Setup the pagestate in the header of the page
        Page.LoadFocusScripts(this);
        // The click script returns the confirm result, so choosing Cancel stops the postback and
        // the Click handler never runs.
        EmploymentHistoryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
        // Handlers are attached again on every Load because event wiring is not kept between
        // requests; ASP.NET raises postback events after Load, so they are in place in time.
        this.EmploymentHistoryRowDeleteButton.Click += new ImageClickEventHandler(EmploymentHistoryRowDeleteButton_Click);
        this.DateLeft.TextChanged += new EventHandler(DateLeft_TextChanged);
        this.DateStarted.TextChanged += new EventHandler(DateStarted_TextChanged);
        this.EmployerLocation.TextChanged += new EventHandler(EmployerLocation_TextChanged);
        this.EmployerName.TextChanged += new EventHandler(EmployerName_TextChanged);
        this.JobTitle.TextChanged += new EventHandler(JobTitle_TextChanged);

    }
#endregion

#region "Helper Properties"

    public virtual new System.Collections.Hashtable PreviousUIData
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
    /// Holds the primary key as an XML string, written by DataBind for saved records; it stays null
    /// for a row that has never been saved.
    /// </summary>
    public String RecordUniqueId
    {
        get
        {
            return (string)this.ViewState["BaseEmploymentHistoryTableControlRow_Rec"];
        }
        set
        {
            this.ViewState["BaseEmploymentHistoryTableControlRow_Rec"] = value;
        }
    }

    /// <summary>
    /// Kept only in memory for the current request, so LoadData or a caller must set it again after
    /// each postback.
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
            return _checkSum;
        }
        set
        {
            _checkSum = value;
        }
    }

    #region Pagination Properties

    public virtual int TotalPages
    {
        get
        {
            return _TotalPages;
        }
        set
        {
            _TotalPages = value;
        }
    }

    public virtual int PageIndex
    {
        get
        {
            return _PageIndex;
        }
        set
        {
            _PageIndex = value;
        }
    }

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

#endregion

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

#region Control Properties

    /// <summary>
    /// Each access searches the control tree again by ID rather than caching the result.
    /// </summary>
    public TextBox DateLeft
    {
        get
        {
            return ((TextBox)(MiscUtils.FindControlRecursively(this, "DateLeft")));
        }
    }

    public TextBox DateStarted
    {
        get
        {
            return ((TextBox)(MiscUtils.FindControlRecursively(this, "DateStarted")));
        }
    }

    public TextBox EmployerLocation
    {
        get
        {
            return ((TextBox)(MiscUtils.FindControlRecursively(this, "EmployerLocation")));
        }
    }

    public TextBox EmployerName
    {
        get
        {
            return ((TextBox)(MiscUtils.FindControlRecursively(this, "EmployerName")));
        }
    }

    public CheckBox EmploymentHistoryRecordRowSelection
    {
        get
        {
            return ((CheckBox)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryRecordRowSelection")));
        }
    }

    public ImageButton EmploymentHistoryRowDeleteButton
    {
        get
        {
            return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryRowDeleteButton")));
        }
    }

    public TextBox JobTitle
    {
        get
        {
            return ((TextBox)(MiscUtils.FindControlRecursively(this, "JobTitle")));
        }
    }
#endregion


#endregion

#region "Helper Functions"

    /// <summary>
    /// Passes this row as the context, so placeholders resolve against this row's record.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        return Page.EvaluateExpressions(url, arg, bEncrypt, this);

    }

    /// <summary>
    /// Any failure in GetRecord is swallowed, so a URL with no "{" still evaluates with a null
    /// record; for example "List.aspx" goes through, while any URL containing "{" throws the
    /// not-initialized error when no record is found.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
        EmploymentHistoryRecord rec = null;
        try
        {
            rec = GetRecord();
        }
        catch (Exception)
        {
        }

        if (rec == null && url.IndexOf("{") >= 0)
        {
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }
        return EvaluateExpressions(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the in-memory DataSource, then a fetch by RecordUniqueId, otherwise null; the
    /// fetched record is not stored in DataSource.
    /// </summary>
    public virtual EmploymentHistoryRecord GetRecord()
    {
        if ((this.DataSource != null))
        {
            return this.DataSource;
        }
        else if (this.RecordUniqueId != null)
        {
            return BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
        }
        else
        {
            return null;
        }
    }

    public BaseApplicationPage Page
    {
        get
        {
            return  ((BaseApplicationPage)(base.Page));
        }
    }

#region Databinding

    /// <summary>
    /// Replaces DataSource without condition, so any unsaved edits made to the previous instance
    /// are lost; a null or empty id yields a blank EmploymentHistoryRecord.
    /// </summary>
    public virtual void LoadData()
    {
        if ((this.RecordUniqueId != null) && (this.RecordUniqueId.Length > 0))
        {
            this.DataSource = BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);

        }
        else
        {
            this.DataSource = new EmploymentHistoryRecord();
        }
    }

    /// <summary>
    /// Fills the text boxes and then records whether the bound record already exists; it does
    /// nothing more than the base call when DataSource is null.
    /// </summary>
    public override void DataBind()
    {
        // The BaseEmploymentHistoryTableControlRow Class's DataBind Event
        base.DataBind();

        if ((this.DataSource == null))
        {
            return;
        }

        SetDateLeft();
        SetDateStarted();
        SetEmployerLocation();
        SetEmployerName();
        SetJobTitle();

        // Reset to true first, so a row rebound to a blank record is not left marked as existing
        // from an earlier binding.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            // Storing the key here is what lets LoadData and Delete find this record on the next
            // postback.
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

    /// <summary>
    /// Precedence is PreviousUIData first, then the record's formatted value when
    /// DateLeftSpecified, otherwise the column's DefaultValue formatted by the column; the four
    /// other Set methods follow the same pattern.
    /// </summary>
    public virtual void SetDateLeft()
    {
        if (this.PreviousUIData.ContainsKey(this.DateLeft.ID))
        {
            this.DateLeft.Text = this.PreviousUIData[this.DateLeft.ID].ToString();
            return;
        }

        if (DataSource != null && DataSource.DateLeftSpecified)
        {
            string formattedValue = this.DataSource.Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft)));
            this.DateLeft.Text = formattedValue;
        }
        else
        {
            this.DateLeft.Text = ((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft)).Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft)).DefaultValue); 
        }
    }

    /// <summary>
    /// Same precedence as SetDateLeft, applied to the DateStarted column.
    /// </summary>
    public virtual void SetDateStarted()
    {
        if (this.PreviousUIData.ContainsKey(this.DateStarted.ID))
        {
            this.DateStarted.Text = this.PreviousUIData[this.DateStarted.ID].ToString();
            return;
        }

        if (DataSource != null && DataSource.DateStartedSpecified)
        {
            string formattedValue = this.DataSource.Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted)));
            this.DateStarted.Text = formattedValue;
        }
        else
        {
            this.DateStarted.Text = ((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted)).Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted)).DefaultValue); 
        }
    }

    /// <summary>
    /// Same precedence as SetDateLeft, applied to the EmployerLocation column.
    /// </summary>
    public virtual void SetEmployerLocation()
    {
        if (this.PreviousUIData.ContainsKey(this.EmployerLocation.ID))
        {
            this.EmployerLocation.Text = this.PreviousUIData[this.EmployerLocation.ID].ToString();
            return;
        }

        if (DataSource != null && DataSource.EmployerLocationSpecified)
        {
            string formattedValue = this.DataSource.Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation)));
            this.EmployerLocation.Text = formattedValue;
        }
        else
        {
            this.EmployerLocation.Text = ((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation)).Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation)).DefaultValue); 
        }
    }

    /// <summary>
    /// Same precedence as SetDateLeft, applied to the EmployerName column.
    /// </summary>
    public virtual void SetEmployerName()
    {
        if (this.PreviousUIData.ContainsKey(this.EmployerName.ID))
        {
            this.EmployerName.Text = this.PreviousUIData[this.EmployerName.ID].ToString();
            return;
        }

        if (DataSource != null && DataSource.EmployerNameSpecified)
        {
            string formattedValue = this.DataSource.Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName)));
            this.EmployerName.Text = formattedValue;
        }
        else
        {
            this.EmployerName.Text = ((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName)).Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName)).DefaultValue); 
        }
    }

    /// <summary>
    /// Same precedence as SetDateLeft, applied to the JobTitle column.
    /// </summary>
    public virtual void SetJobTitle()
    {
        if (this.PreviousUIData.ContainsKey(this.JobTitle.ID))
        {
            this.JobTitle.Text = this.PreviousUIData[this.JobTitle.ID].ToString();
            return;
        }

        if (DataSource != null && DataSource.JobTitleSpecified)
        {
            string formattedValue = this.DataSource.Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle)));
            this.JobTitle.Text = formattedValue;
        }
        else
        {
            this.JobTitle.Text = ((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle)).Format(((BaseColumn)(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle)).DefaultValue); 
        }
    }

    /// <summary>
    /// A null dataSourceForEvaluate falls back to this row's DataSource; a null result becomes "",
    /// and a non-null format sends the value through BaseFormulaUtils.Format instead of ToString.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
        FormulaEvaluator fe = new FormulaEvaluator();
        if (dataSourceForEvaluate == null)
            fe.DataSource = this.DataSource;
        else
            fe.DataSource = dataSourceForEvaluate;
        fe.CallingControl = this;
    
        object retVal = fe.Evaluate(formula);
        if (retVal == null)
            return "";
        if (format != null)
            return JobApplication.Data.BaseFormulaUtils.Format(retVal, format);
        else
        return retVal.ToString();

    }
    /// <summary>
    /// Shorthand that evaluates against this row's own record with no format.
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
    /// Empty hook that Control_PreRender calls on every request before any reload.
    /// </summary>
    public virtual void RegisterPostback()
    {
        
    }

    /// <summary>
    /// Order matters: LoadData gives a record to fill, the parent supplies the applicant key,
    /// Validate runs before GetUIData copies the text, and Save runs only if something changed.
    /// </summary>
    public virtual void SaveData()
    {
        // Step 1:  Load the existing record
        this.LoadData();

        // Step 2a: Get the parent record - ApplicationsRecordControl
        ApplicationsRecordControl vParentRecordControl = (ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");
        // Loads the parent applicant record on demand when it has not been loaded yet in this
        // request.
        if (vParentRecordControl != null && vParentRecordControl.DataSource == null)
            vParentRecordControl.LoadData();
        // Without a parent record there is no applicant key to link to, so the save stops with a
        // resource error message.
        if (vParentRecordControl == null || vParentRecordControl.DataSource == null)
        {
            throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
        }
        // Links this employment entry to the applicant by copying the parent's ID0 into
        // ApplicantID.
        this.DataSource.ApplicantID = vParentRecordControl.DataSource.ID0;

        // Step 2: Validate the data.  We validates everything again to avoid security issues.

        this.Validate();

        
        // Step 3: Set the values in the record with data from UI controls

        this.GetUIData();

        // Step 4: Save the record

        if ((this.DataSource.IsAnyValueChanged))
        {
            // Both the row and the parent table are flagged after a save so their PreRender
            // reloads show stored values.
            this.DataSource.Save();
#region Section 2

            EmploymentHistoryTableControl parentContainer = (EmploymentHistoryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"));
            parentContainer.DataChanged = true;
            parentContainer.ResetData = true;

#endregion
        }

        // Set whether or not anything was saved, so this row always rebinds at PreRender after
        // SaveData.
        this.DataChanged = true;
        this.ResetData = true;
    }

    /// <summary>
    /// Copies every text box into DataSource; the record must already be loaded, as SaveData does
    /// first.
    /// </summary>
    public virtual void GetUIData()
    {
        this.GetDateLeft();
        this.GetDateStarted();
        this.GetEmployerLocation();
        this.GetEmployerName();
        this.GetJobTitle();

    }

    /// <summary>
    /// Parse turns the raw box text into the DateLeft column's value on the record; the other Get
    /// methods do the same for their own columns.
    /// </summary>
    public virtual void GetDateLeft()
    {

        this.DataSource.Parse(this.DateLeft.Text, JobApplication.Business.BaseEmploymentHistoryTable.DateLeft);
    }
    public virtual void GetDateStarted()
    {

        this.DataSource.Parse(this.DateStarted.Text, JobApplication.Business.BaseEmploymentHistoryTable.DateStarted);
    }
    public virtual void GetEmployerLocation()
    {

        this.DataSource.Parse(this.EmployerLocation.Text, JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation);
    }
    public virtual void GetEmployerName()
    {

        this.DataSource.Parse(this.EmployerName.Text, JobApplication.Business.BaseEmploymentHistoryTable.EmployerName);
    }
    public virtual void GetJobTitle()
    {

        this.DataSource.Parse(this.JobTitle.Text, JobApplication.Business.BaseEmploymentHistoryTable.JobTitle);
    }
#endregion
#endregion

#region "Methods"
#region CreateWhereClause

    /// <summary>
    /// Returns null, so the row supplies no filter of its own.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
        return null;
    }
#endregion

#region Validate
    /// <summary>
    /// Empty hook; SaveData calls it before any UI text is copied into the record.
    /// </summary>
    public virtual void Validate()
    {

    }
#endregion

#region Delete

    /// <summary>
    /// A row that was never saved has no stored key, so nothing is deleted; otherwise the XML key
    /// is turned back into a KeyValue, the record is removed at once, and the parent table is
    /// flagged to reload.
    /// </summary>
    public virtual void Delete()
    {
        if (this.IsNewRecord)
        {
            return;
        }

        KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
        JobApplication.Business.BaseEmploymentHistoryTable.DeleteRecord(pkValue);
        EmploymentHistoryTableControl parentContainer = (EmploymentHistoryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"));
        parentContainer.DataChanged = true;
        parentContainer.ResetData = true;
    }

#endregion

#region PreRender

    /// <summary>
    /// Any exception here is shown as a browser alert instead of being thrown, and EndTransaction
    /// runs on every path.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {

        try
        {
            DbUtils.StartTransaction();

            this.RegisterPostback();

            // Skipped when ErrorOnPage is set, so text the user entered stays on screen after a
            // failure instead of being replaced by stored values.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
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
#endregion
#endregion

#region ViewState

    /// <summary>
    /// Restores the values written by SaveViewState; a missing or empty entry leaves the field's
    /// default in place, such as true for IsNewRecord.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        string isNewRecord = (string)this.ViewState["IsNewRecord"];
        if ((isNewRecord != null) && (isNewRecord.Length > 0))
        {
            // SaveViewState stores the flag with bool.ToString, so the text is "True" or "False",
            // which Boolean.Parse reads back.
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        }
        string currentCheckSum = (string)this.ViewState["CheckSum"];
        if ((currentCheckSum != null) && (currentCheckSum.Length > 0))
        {
            this.CheckSum = currentCheckSum;
        }
    }

    /// <summary>
    /// The entries are written before base.SaveViewState runs, so they are included in the state it
    /// returns.
    /// </summary>
    protected override object SaveViewState()
    {
        this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        this.ViewState["CheckSum"] = this.CheckSum;
        return base.SaveViewState();
    }
#endregion

#region Event Handlers

    /// <summary>
    /// Does not delete from the database: an existing row is added to the parent's deleted-record
    /// list and hidden, and a new row is only hidden.
    /// </summary>
    public virtual void EmploymentHistoryRowDeleteButton_Click(object sender, ImageClickEventArgs args)
    {

        try
        {
            DbUtils.StartTransaction();

            // Skipped when the request is a page refresh, so a resubmitted click does not queue
            // the same record again.
            if (!this.Page.IsPageRefresh)
            {
                EmploymentHistoryTableControl parentContainer = (EmploymentHistoryTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl"));
                if (parentContainer != null)
                {
                    // Delete only if row has previously created.
                    if (!IsNewRecord)
                    {
                        // The cast is valid because the concrete row type derives from this class.
                        parentContainer.AddToDeletedRecordIds((EmploymentHistoryTableControlRow)this);
                    }
                    this.Visible = false;
                }
            }

            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            // Setting ErrorOnPage also stops this row's PreRender reload, so the row keeps what
            // the user saw.
            this.Page.ErrorOnPage = true;

            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// Empty hooks for the five text boxes, left for overrides to fill in.
    /// </summary>
    protected virtual void DateLeft_TextChanged(object sender, EventArgs args)
    {
        
    }

    protected virtual void DateStarted_TextChanged(object sender, EventArgs args)
    {
        
    }

    protected virtual void EmployerLocation_TextChanged(object sender, EventArgs args)
    {
        
    }

    protected virtual void EmployerName_TextChanged(object sender, EventArgs args)
    {
        
    }

    protected virtual void JobTitle_TextChanged(object sender, EventArgs args)
    {
        
    }

#endregion
}

#endregion


#region "EmploymentHistoryTableControlRow Class"

/// <summary>
/// Represents the user control 'EmploymentHistoryTableControlRow'.
/// </summary>
/// 
public class EmploymentHistoryTableControlRow : BaseEmploymentHistoryTableControlRow
{
}

#endregion

}
