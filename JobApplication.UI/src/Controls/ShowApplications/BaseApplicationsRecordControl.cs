/*
 * Displays one applications record read-only inside a web form and coordinates its two child
 * tables, education and employment history. LoadData picks the record, either from the key kept in
 * view state as RecordUniqueId or from the Applications query-string parameter through
 * CreateWhereClause. DataBind then copies each field into a Literal and loads and binds the child
 * tables after the parent. Control_PreRender reloads and rebinds inside a database transaction
 * when the page is refreshed or SaveData has set DataChanged or ResetData. The edit button
 * resolves the record key into the edit page URL and redirects, and view state carries
 * IsNewRecord, the checksum and the record key across postbacks.
 */
namespace JobApplication.UI.Controls.ShowApplications
{
#region "Using statements"    
    
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.VisualBasic;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;
    
#endregion

  
/// <summary>
/// Every field setter and getter, label setter, ResetControl, RegisterPostback and Validate is
/// virtual, so a derived control on the page can replace any single step. Each child control
/// accessor runs a recursive search by ID whenever it is read, so nothing is cached between calls.
/// </summary>
public class BaseApplicationsRecordControl : BaseApplicationRecordControl
{

    /// <summary>
    /// Set by SaveData and read in Control_PreRender to force a reload and rebind. It is not kept
    /// in view state, so it lasts only for the current request.
    /// </summary>
    private bool _DataChanged;
    /// <summary>
    /// Set together with DataChanged by SaveData, and it also lasts only for the current request.
    /// </summary>
    private bool _ResetData;
    /// <summary>
    /// The record being shown. It is null at the start of every request until LoadData assigns it.
    /// </summary>
    private JobApplication.Business.ApplicationsRecord _DataSource;
    /// <summary>
    /// Round-tripped through view state by SaveViewState and LoadViewState. Nothing in this class
    /// computes it.
    /// </summary>
    private string _checkSum;
    /// <summary>
    /// Paging state. TotalPages is recomputed whenever TotalRecords is assigned while PageSize is
    /// positive.
    /// </summary>
    private int _TotalPages;
    private int _PageIndex;
    private int _PageSize;
    private int _TotalRecords;
    private bool _DisplayLastPage;
    private BaseClasses.Data.KeyValue selectedParentKeyValue;
    /// <summary>
    /// Starts as an empty table, so readers see a non-null value unless a caller assigns null.
    /// </summary>
    private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    /// <summary>
    /// Starts true. DataBind clears it only for a record that IsCreated reports as existing, and
    /// Delete does nothing while it is true.
    /// </summary>
    private bool _IsNewRecord = true;
        
#region "Event Handlers"

    /// <summary>
    /// Wires the three lifecycle handlers once per instance. The handler attached to Load is where
    /// the edit button gets its click handler.
    /// </summary>
    public BaseApplicationsRecordControl()
    {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, EventArgs e)
    {
        
        // To customize, override this method in Applications.aspx.cs
    }

    /// <summary>
    /// Runs on every request, postbacks included, because event wiring is not kept in view state.
    /// ASP.NET raises postback click events after Load, so attaching the handler here is early
    /// enough.
    /// </summary>
    protected virtual void Control_Load(object sender, EventArgs e)
    {
        
        // Register the event handlers.
        
        this.ApplicationsDialogEditButton.Click += new ImageClickEventHandler(this.ApplicationsDialogEditButton_Click);
    }
    
    /// <summary>
    /// Chooses the record in three steps. A stored RecordUniqueId wins and is fetched directly.
    /// Otherwise the URL filter is run, and when that filter is missing or disabled a blank record
    /// is used and the panel is hidden. When rows are found, the first row's key is used to fetch
    /// the full record again.
    /// </summary>
    public virtual void LoadData()
    {
        // A key saved in view state by an earlier DataBind takes priority over the URL, so
        // postbacks keep showing the same record.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                // This path returns before the panel lookup, so the panel's visibility is left as
                // it was.
                this.DataSource = JobApplication.Business.BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

        // CreateWhereClause throws when the Applications query-string parameter is absent or
        // empty, so without that parameter and without a stored key, LoadData ends in an
        // exception.
        WhereClause wc = this.CreateWhereClause();
        // The panel is made visible first and is hidden again below on the no-query and no-row
        // paths.
        Panel mainPanel = (Panel)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsRecordControlPanel");
        if (mainPanel != null)
        {
            mainPanel.Visible = true;
        }
        
        // The blank record keeps DataSource non-null, so DataBind still runs its field setters
        // instead of returning early.
        if (wc == null || wc.RunQuery == false)
        {
            // if wc is null or RunQuery = false, get an empty record used for new record mode
            this.DataSource = new JobApplication.Business.ApplicationsRecord();
            if (mainPanel != null)
            {
                mainPanel.Visible = false;
            }
            return;
        }
        
        // Only the first element of the returned array is used below.
        ApplicationsRecord[] recList = JobApplication.Business.BaseApplicationsTable.GetRecords(wc, null, 0, 2);
            
        // Clearing RunQuery marks the filter as having found nothing. DataSource is not assigned
        // on this path, so it keeps whatever value it had before this call.
        if (recList.Length == 0)
        {
            // there was no data available for the current query
            wc.RunQuery = false;
            if (mainPanel != null)
            {
                mainPanel.Visible = false;
            }
            return;
        }

        // get the record from the database using the PrimaryKey of the first record in the list.
        this.DataSource = JobApplication.Business.BaseApplicationsTable.GetRecord(recList[0].GetID().ToXmlString(), true);
    }
    
    /// <summary>
    /// Fills every field Literal from DataSource, works out whether the record is new, then loads
    /// and binds the two child tables. When DataSource is null it returns right after
    /// base.DataBind, and the child tables are left untouched.
    /// </summary>
    public override void DataBind()
    {
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
            return;

        // Each value setter is paired with its label setter. All the label setters are empty here.
        this.SetAddress();
        this.SetAddressLabel();
        this.SetAvaliableToStart();
        this.SetAvaliableToStartLabel();
        this.SetCity();
        this.SetCityLabel();
        this.SetEmailAddress();
        this.SetEmailAddressLabel();
        this.SetFirstName();
        this.SetFirstNameLabel();
        this.SetHomePhone();
        this.SetHomePhoneLabel();
        this.SetImage();
        this.SetImageLabel();
        this.SetJobOpeningID();
        this.SetJobOpeningIDLabel();
        this.SetLastName();
        this.SetLastNameLabel();
        this.SetSSN();
        this.SetSSNLabel();
        this.SetState();
        this.SetStateLabel();
        this.SetWorkPhone();
        this.SetWorkPhoneLabel();
        this.SetZIP();
        this.SetZIPLabel();
            
        // IsNewRecord is recomputed on every bind. The key is saved to RecordUniqueId only for
        // records that already exist, so the next LoadData fetches that same record directly
        // instead of reading the URL.
        this.IsNewRecord = true;
        
        if(this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }

        // This stays false here, so the child tables are reset only on a page refresh.
        bool shouldResetChildRecords = false;

        // Load data for each record and table UI control.
        // Ordering is important because child controls get
        // their parent ids from their parent UI controls.
        
        // Load data for EducationTable.
        JobApplication.UI.Controls.ShowApplications.EducationTableControl EducationTableControl = (JobApplication.UI.Controls.ShowApplications.EducationTableControl)BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "EducationTableControl");
        // The table is searched for from the page root, not from this control, and it is used
        // below without a null check, so it must exist somewhere on the page.
        if (shouldResetChildRecords || this.Page.IsPageRefresh)
        {
            EducationTableControl.ResetControl();
        }
        // LoadData must run before DataBind so the table has rows to bind.
        EducationTableControl.LoadData();
        EducationTableControl.DataBind();

        // Load data for EmploymentHistoryTable.
        JobApplication.UI.Controls.ShowApplications.EmploymentHistoryTableControl EmploymentHistoryTableControl = (JobApplication.UI.Controls.ShowApplications.EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "EmploymentHistoryTableControl");
        // Uses the same reset, load and bind sequence as the education table.
        if (shouldResetChildRecords || this.Page.IsPageRefresh)
        {
            EmploymentHistoryTableControl.ResetControl();
        }
        EmploymentHistoryTableControl.LoadData();
        EmploymentHistoryTableControl.DataBind();
    }
        
    /// <summary>
    /// Shows the stored value HTML-encoded. When the record is null or the field is not specified,
    /// it shows the column's formatted default value instead. The Literal writes its Text into the
    /// page as markup, so the encoding step decides how stored angle brackets appear.
    /// </summary>
    public virtual void SetAddress()
    {
        if(this.DataSource != null && this.DataSource.AddressSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.Address);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.Address.Text = formattedValue;
        }
        else
        {
            this.Address.Text = JobApplication.Business.BaseApplicationsTable.Address.Format(JobApplication.Business.BaseApplicationsTable.Address.DefaultValue);
        }

        // A blank result becomes a non-breaking space, so the cell is never empty. This check runs
        // after both branches.
        if(this.Address.Text == null || this.Address.Text.Trim().Length == 0)
        {
            this.Address.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Follows the same stored-or-default pattern as SetAddress. The column's Format call decides
    /// how the value is written as text.
    /// </summary>
    public virtual void SetAvaliableToStart()
    {
        if(this.DataSource != null && this.DataSource.AvaliableToStartSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.AvaliableToStart);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.AvaliableToStart.Text = formattedValue;
        }
        else
        {
            this.AvaliableToStart.Text = JobApplication.Business.BaseApplicationsTable.AvaliableToStart.Format(JobApplication.Business.BaseApplicationsTable.AvaliableToStart.DefaultValue);
        }

        if(this.AvaliableToStart.Text == null || this.AvaliableToStart.Text.Trim().Length == 0)
        {
            this.AvaliableToStart.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Follows the same pattern as SetAddress: the value is encoded when present, the default is
    /// used otherwise, and blank text becomes a non-breaking space.
    /// </summary>
    public virtual void SetCity()
    {
        if(this.DataSource != null && this.DataSource.CitySpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.City);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.City.Text = formattedValue;
        }
        else
        {
            this.City.Text = JobApplication.Business.BaseApplicationsTable.City.Format(JobApplication.Business.BaseApplicationsTable.City.DefaultValue);
        }

        if(this.City.Text == null || this.City.Text.Trim().Length == 0)
        {
            this.City.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Like SetAddress, but a long value is shortened and wrapped in a hover link. The full value
    /// is fetched on demand from the page method GetRecordFieldValue, using this record's id and
    /// the EmailAddress field name.
    /// </summary>
    public virtual void SetEmailAddress()
    {
        if(this.DataSource != null && this.DataSource.EmailAddressSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.EmailAddress);
            
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
            
            
            if (formattedValue != null)
            {
                // length is the number of characters to keep, the smaller of the encoded length
                // and 100. A 130-character value gives 100. A 60-character value keeps 60 and is
                // shown unchanged.
                int maxLength = 100;
                int length = formattedValue.Length;
                if (length > maxLength)
                    length = maxLength;
                    
                
                // Values at or above 100 characters are cut to their first 100 characters plus
                // "...". They are wrapped in a link whose hover popup calls GetRecordFieldValue on
                // the page to show the full value. The length is measured after HTML encoding, so
                // an entity such as "&amp;" counts as five characters.
                if (formattedValue.Length >= maxLength)
                {
                    // The record id is URL-encoded, and each backslash is multiplied, because the
                    // id passes through several layers of quoting: the C# literal, the
                    // single-quoted HTML attribute, the string given to delayRolloverPopup, and
                    // the inner call text. The other arguments are passed to the client script
                    // unchanged.
                    formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    
                    // Entering this branch needs at least 100 characters, so length is 100 here in
                    // every case and the "..." suffix is added.
                    if (length == maxLength)
                    {
                        formattedValue += "...</a>";
                    }
                    else
                    {
                        formattedValue += "</a>";
                    }
                }
                else if (length == maxLength)
                {
                    formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }
            
            
            this.EmailAddress.Text = formattedValue;
        }
        else
        {
            this.EmailAddress.Text = JobApplication.Business.BaseApplicationsTable.EmailAddress.Format(JobApplication.Business.BaseApplicationsTable.EmailAddress.DefaultValue);
        }

        // Runs after either branch, so an empty stored value or an empty default both show a
        // non-breaking space.
        if(this.EmailAddress.Text == null || this.EmailAddress.Text.Trim().Length == 0)
        {
            this.EmailAddress.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Shows the stored value encoded, or the column default. Blank text becomes a non-breaking
    /// space.
    /// </summary>
    public virtual void SetFirstName()
    {
        if(this.DataSource != null && this.DataSource.FirstNameSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.FirstName);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.FirstName.Text = formattedValue;
        }
        else
        {
            this.FirstName.Text = JobApplication.Business.BaseApplicationsTable.FirstName.Format(JobApplication.Business.BaseApplicationsTable.FirstName.DefaultValue);
        }

        if(this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0)
        {
            this.FirstName.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Same pattern as SetAddress. Format on the record produces the text before it is encoded.
    /// </summary>
    public virtual void SetHomePhone()
    {
        if(this.DataSource != null && this.DataSource.HomePhoneSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.HomePhone);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.HomePhone.Text = formattedValue;
        }
        else
        {
            this.HomePhone.Text = JobApplication.Business.BaseApplicationsTable.HomePhone.Format(JobApplication.Business.BaseApplicationsTable.HomePhone.DefaultValue);
        }

        if(this.HomePhone.Text == null || this.HomePhone.Text.Trim().Length == 0)
        {
            this.HomePhone.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Handles this column as text and shortens and links it exactly as SetEmailAddress does. The
    /// popup is passed Image as both the field name and the caption.
    /// </summary>
    public virtual void SetImage()
    {
        if(this.DataSource != null && this.DataSource.ImageSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.Image);
            
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
            
            
            if (formattedValue != null)
            {
                int maxLength = 100;
                int length = formattedValue.Length;
                if (length > maxLength)
                    length = maxLength;
                    
                
                // Uses the same threshold of 100 characters as the email field, measured after
                // HTML encoding.
                if (formattedValue.Length >= maxLength)
                {
                    formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Image\\\", \\\"Image\\\", \\\"Image\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    
                    if (length == maxLength)
                    {
                        formattedValue += "...</a>";
                    }
                    else
                    {
                        formattedValue += "</a>";
                    }
                }
                else if (length == maxLength)
                {
                    formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    formattedValue += "...";
                }
            }
            
            
            this.Image.Text = formattedValue;
        }
        else
        {
            this.Image.Text = JobApplication.Business.BaseApplicationsTable.Image.Format(JobApplication.Business.BaseApplicationsTable.Image.DefaultValue);
        }

        if(this.Image.Text == null || this.Image.Text.Trim().Length == 0)
        {
            this.Image.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Shows the formatted value of this column as encoded text, or its default.
    /// </summary>
    public virtual void SetJobOpeningID()
    {
        if(this.DataSource != null && this.DataSource.JobOpeningIDSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.JobOpeningID);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.JobOpeningID.Text = formattedValue;
        }
        else
        {
            this.JobOpeningID.Text = JobApplication.Business.BaseApplicationsTable.JobOpeningID.Format(JobApplication.Business.BaseApplicationsTable.JobOpeningID.DefaultValue);
        }

        if(this.JobOpeningID.Text == null || this.JobOpeningID.Text.Trim().Length == 0)
        {
            this.JobOpeningID.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Same stored-or-default pattern, with a non-breaking space for blank text.
    /// </summary>
    public virtual void SetLastName()
    {
        if(this.DataSource != null && this.DataSource.LastNameSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.LastName);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.LastName.Text = formattedValue;
        }
        else
        {
            this.LastName.Text = JobApplication.Business.BaseApplicationsTable.LastName.Format(JobApplication.Business.BaseApplicationsTable.LastName.DefaultValue);
        }

        if(this.LastName.Text == null || this.LastName.Text.Trim().Length == 0)
        {
            this.LastName.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Shows the value encoded as Format returns it. No masking happens in this method.
    /// </summary>
    public virtual void SetSSN()
    {
        if(this.DataSource != null && this.DataSource.SSNSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.SSN);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.SSN.Text = formattedValue;
        }
        else
        {
            this.SSN.Text = JobApplication.Business.BaseApplicationsTable.SSN.Format(JobApplication.Business.BaseApplicationsTable.SSN.DefaultValue);
        }

        if(this.SSN.Text == null || this.SSN.Text.Trim().Length == 0)
        {
            this.SSN.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Same stored-or-default pattern as the other plain fields.
    /// </summary>
    public virtual void SetState()
    {
        if(this.DataSource != null && this.DataSource.StateSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.State);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.State.Text = formattedValue;
        }
        else
        {
            this.State.Text = JobApplication.Business.BaseApplicationsTable.State.Format(JobApplication.Business.BaseApplicationsTable.State.DefaultValue);
        }

        if(this.State.Text == null || this.State.Text.Trim().Length == 0)
        {
            this.State.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Same stored-or-default pattern as HomePhone.
    /// </summary>
    public virtual void SetWorkPhone()
    {
        if(this.DataSource != null && this.DataSource.WorkPhoneSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.WorkPhone);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.WorkPhone.Text = formattedValue;
        }
        else
        {
            this.WorkPhone.Text = JobApplication.Business.BaseApplicationsTable.WorkPhone.Format(JobApplication.Business.BaseApplicationsTable.WorkPhone.DefaultValue);
        }

        if(this.WorkPhone.Text == null || this.WorkPhone.Text.Trim().Length == 0)
        {
            this.WorkPhone.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Same stored-or-default pattern. The value is shown as Format returns it, after encoding.
    /// </summary>
    public virtual void SetZIP()
    {
        if(this.DataSource != null && this.DataSource.ZIPSpecified)
        {
            string formattedValue = this.DataSource.Format(JobApplication.Business.BaseApplicationsTable.ZIP);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.ZIP.Text = formattedValue;
        }
        else
        {
            this.ZIP.Text = JobApplication.Business.BaseApplicationsTable.ZIP.Format(JobApplication.Business.BaseApplicationsTable.ZIP.DefaultValue);
        }

        if(this.ZIP.Text == null || this.ZIP.Text.Trim().Length == 0)
        {
            this.ZIP.Text = "&nbsp;";
        }
    }
        

    /// <summary>
    /// The label setters do nothing here. DataBind calls each one so that a derived control can set
    /// the label text.
    /// </summary>
    public virtual void SetAddressLabel()
    {

    }
    public virtual void SetAvaliableToStartLabel()
    {

    }
    public virtual void SetCityLabel()
    {

    }
    public virtual void SetEmailAddressLabel()
    {

    }
    public virtual void SetFirstNameLabel()
    {

    }
    public virtual void SetHomePhoneLabel()
    {

    }
    public virtual void SetImageLabel()
    {

    }
    public virtual void SetJobOpeningIDLabel()
    {

    }
    public virtual void SetLastNameLabel()
    {

    }
    public virtual void SetSSNLabel()
    {

    }
    public virtual void SetStateLabel()
    {

    }
    public virtual void SetWorkPhoneLabel()
    {

    }
    public virtual void SetZIPLabel()
    {

    }

    /// <summary>
    /// Evaluates a formula with this control as the calling context. When no record is given, it
    /// evaluates against this control's DataSource. A null result becomes an empty string. A
    /// non-null format is applied through BaseFormulaUtils.Format, and otherwise ToString is used.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
        FormulaEvaluator evaluator = new FormulaEvaluator();
        
        // Passing null explicitly also falls back to DataSource, just as the shorter overloads do.
        if (dataSourceForEvaluate == null)
        {
            evaluator.DataSource = this.DataSource; 
        }
        else
        {
            evaluator.DataSource = dataSourceForEvaluate; 
        }
        
        evaluator.CallingControl = this;
        
        object val = evaluator.Evaluate(formula);
        
        if (val == null)
            return "";
            
        if (format != null)
        {
            return JobApplication.Data.BaseFormulaUtils.Format(val, format);
        }
        else
        {
            return val.ToString();
        }        
    }
    /// <summary>
    /// Evaluates against DataSource with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return this.EvaluateFormula(formula, this.DataSource, null);
    }
    
    /// <summary>
    /// Applies no format. A null record still falls back to DataSource in the three-argument
    /// overload.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
        return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }
    

    public virtual void ResetControl()
    {
        //To customize, override this method in Applications.aspx.cs
    }
    
    /// <summary>
    /// Called first in Control_PreRender, inside the transaction and before any reload.
    /// </summary>
    public virtual void RegisterPostback()
    {
        //To customize, override this method in Applications.aspx.cs
    }

    /// <summary>
    /// Reloads the record, copies the UI values into it through GetUIData, saves it only if some
    /// value changed, and then saves both child tables. It saves nothing when the panel is hidden
    /// or DataSource is null. DataChanged and ResetData are set even when nothing was written, so
    /// PreRender reloads and rebinds.
    /// </summary>
    public virtual void SaveData()
    {
        // DataSource is not kept between requests, so the record is fetched again before the UI
        // values are applied to it.
        this.LoadData();

        Panel mainPanel = (Panel)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsRecordControlPanel");
        // A hidden panel means LoadData found no query or no row. The child tables are skipped as
        // well.
        if (mainPanel != null && !mainPanel.Visible)
        {
            return;
        }

        if (this.DataSource == null)
            return; // there is nothing we can do in this method
        
        // Validate is empty here. An override that throws stops the save before anything is
        // written.
        this.Validate();
        
        this.GetUIData();
        
        // An unchanged record is not written.
        if (this.DataSource.IsAnyValueChanged)
            this.DataSource.Save();
            
        this.DataChanged = true;
        this.ResetData = true;
        
        // Save data for EducationTable.
        JobApplication.UI.Controls.ShowApplications.EducationTableControl EducationTableControl = (JobApplication.UI.Controls.ShowApplications.EducationTableControl)BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "EducationTableControl");
        // The children are saved after the parent record.
        EducationTableControl.SaveData();

        // Save data for EmploymentHistoryTable.
        JobApplication.UI.Controls.ShowApplications.EmploymentHistoryTableControl EmploymentHistoryTableControl = (JobApplication.UI.Controls.ShowApplications.EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "EmploymentHistoryTableControl");
        EmploymentHistoryTableControl.SaveData();
    }

    /// <summary>
    /// Calls one reader per field. Every reader is empty here, so unless a reader is overridden the
    /// record keeps its loaded values and IsAnyValueChanged stays as loading left it.
    /// </summary>
    public virtual void GetUIData()
    {
        this.GetAddress();
        this.GetAvaliableToStart();
        this.GetCity();
        this.GetEmailAddress();
        this.GetFirstName();
        this.GetHomePhone();
        this.GetImage();
        this.GetJobOpeningID();
        this.GetLastName();
        this.GetSSN();
        this.GetState();
        this.GetWorkPhone();
        this.GetZIP();
    }

    public virtual void GetAddress()
    {
    }
    public virtual void GetAvaliableToStart()
    {
    }
    public virtual void GetCity()
    {
    }
    public virtual void GetEmailAddress()
    {
    }
    public virtual void GetFirstName()
    {
    }
    public virtual void GetHomePhone()
    {
    }
    public virtual void GetImage()
    {
    }
    public virtual void GetJobOpeningID()
    {
    }
    public virtual void GetLastName()
    {
    }
    public virtual void GetSSN()
    {
    }
    public virtual void GetState()
    {
    }
    public virtual void GetWorkPhone()
    {
    }
    public virtual void GetZIP()
    {
    }
    
    /// <summary>
    /// Builds an equality filter on the ID0 column from the Applications query-string parameter,
    /// which may be an XML key or a plain value. The raw parameter is also stored in session under
    /// a page-specific name. When the parameter is absent or empty, it throws the
    /// Err:UrlParamMissing resource text with {URL} replaced by Applications.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause()
    {
    
        // Clears any inner filter left on the table's Instance so that it does not narrow this
        // query.
        JobApplication.Business.ApplicationsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // Retrieve the record id from the URL parameter.

        
        string recId = Page.Request.QueryString["Applications"];
        if (recId == null || recId.Length == 0)
        {
            throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "JobApplication").Replace("{URL}", "Applications"));
        }

        
        HttpContext.Current.Session["QueryString in ShowApplications"] = recId;
        

        // An XML key is parsed and its ID0 column value is converted to text. Any other value is
        // compared with ID0 exactly as given.
        if (BaseClasses.Data.KeyValue.IsXmlKey(recId))
        {
            // Get the key from the current url using our Xml key 
            KeyValue pk = KeyValue.XmlToKey(recId);
            
            wc.iAND(JobApplication.Business.BaseApplicationsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(JobApplication.Business.BaseApplicationsTable.ID0).ToString()); 
        }
        else
        {
            wc.iAND(JobApplication.Business.BaseApplicationsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, recId); 
        }

        return wc;
    }
    
    /// <summary>
    /// This overload resets the table's inner filter and returns a new clause with no conditions
    /// added.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      
        JobApplication.Business.ApplicationsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        
        string AppRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
        

        return wc;
    }

        /// <summary>
        /// Builds one type-ahead suggestion from resultItem and adds it to resultList when it is
        /// not already there. First it finds the prefix, ignoring case in the current culture.
        /// Next, autoTypeAheadSearch decides whether that match counts. Then
        /// AutoTypeAheadDisplayFoundText decides how the item is cut to about columnLength
        /// characters with "..." marks. Finally, the text is trimmed to the line that holds the
        /// match. Returns true only when an entry was added.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // Gives the prefix's position ignoring case: 0 when the item starts with it, and -1
            // when it is absent.
            int matchIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            string wordToAdd = null;
            bool fromWordsStartingWithSearchString = false;
            bool FormattedSuggestionsAdded = false;

            // In word-start mode, a match away from position 0 counts only when the prefix follows
            // a word separator. AutoTypeAheadWordSeparators is placed into the pattern as regex
            // text, not escaped, so it must be a valid pattern fragment.
            if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
            
            {
                
                if (matchIndex != 0)

                {
                
                    // The index lands on the separator, one character before the prefix. With
                    // separators [ ,] and prefix ann, the item 'Jo ann' matches ' ann' at index 2.
                    Regex exp1 = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (exp1.IsMatch(resultItem))
                    {
                        matchIndex = exp1.Match(resultItem).Index;
                        fromWordsStartingWithSearchString = true;
                    }
                    
                    // When the character at the index is not a space, the second pattern also
                    // takes in the non-space run before the separator. With separator - and item
                    // 'AB-ann', the index moves from 2 back to 0.
                    if (resultItem[matchIndex].ToString() != " ")
                    {
                        Regex exp2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                        if (exp2.IsMatch(resultItem))
                        {
                            matchIndex = exp2.Match(resultItem).Index;
                            fromWordsStartingWithSearchString = true;
                        }
                    }
                }
            }
            // A suggestion is built when the prefix starts the item, was found at a word start, or
            // the mode is anywhereinstring. Otherwise nothing is added and the method returns
            // false.
            if ((matchIndex == 0 || fromWordsStartingWithSearchString == true || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) )
            {
             
                // This mode starts the display at the word containing the match. A leading "..."
                // is added when that word is not at the item's start, and a trailing "..." is
                // added when the text is longer than columnLength.
                if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // In anywhereinstring mode, the index moves back to the start of the non-space
                    // run that contains the prefix.
                    Regex matchPrefixText = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && matchPrefixText.IsMatch(resultItem))
                    {
                        matchIndex = matchPrefixText.Match(resultItem).Index;
                        fromWordsStartingWithSearchString = true;
                    }
                        
                    // Example with columnLength 20 and a 30-character item. Matched at 15, the 15
                    // remaining characters fit, giving "..." followed by those 15. Matched at 0,
                    // the item is too long, giving its first 17 characters plus "...", which is
                    // exactly 20.
                    if (resultItem.Length - matchIndex <= columnLength)
                    {
                        if ((matchIndex == 0))
                        {
                            wordToAdd = resultItem;
                        }
                        else
                        {
                            wordToAdd = "..." + resultItem.Substring(matchIndex, resultItem.Length - matchIndex);
                        }
                    }
                    else
                    {
                        if ((matchIndex == 0))
                        {
                            wordToAdd = resultItem.Substring(matchIndex, columnLength - 3) + "...";
                        }
                        else
                        {
                            // Both ends get "...", so six characters are reserved. With
                            // columnLength 20, the 14 characters from the match onward are kept.
                            // columnLength must be at least 6.
                            wordToAdd = "..." + resultItem.Substring(matchIndex, columnLength - 6) + "...";
                        }
                    }                          
                }
                else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // This mode shows a window of columnLength characters around the match. With
                    // columnLength 20 (half 10) and a 50-character item: a match at 45 is within
                    // 10 of the end, so "..." plus the last 20 characters is shown. A match at 8
                    // shows the first 20 characters plus "...". A match at 30 shows "...", then 20
                    // characters from index 20, then "...".
                    int halfColumnLength = columnLength/2;
                    if (resultItem.Length <= columnLength)
                    {
                        wordToAdd = resultItem;
                    }
                    else if (matchIndex + prefixText.Length == columnLength)
                    {
                        wordToAdd = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if (resultItem.Length - matchIndex < halfColumnLength)
                    {
                        wordToAdd = "..." + resultItem.Substring(resultItem.Length - (columnLength), columnLength);
                    }
                    else if (matchIndex <= halfColumnLength)
                    {
                        wordToAdd = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        wordToAdd = "..." + resultItem.Substring(matchIndex - (halfColumnLength), columnLength) + "...";
                    }
                }
                else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    Regex matchWhiteSpace = new Regex(@"\s", RegexOptions.IgnoreCase);
                    // This mode shows the text up to the end of the matched word. The cut point
                    // moves to the next whitespace after the match, or to the end of the
                    // item if there is none.
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(matchIndex, 0), StringComparison.CurrentCultureIgnoreCase);
                    // The cut point search starts just after the prefix. When the prefix is not
                    // found from matchIndex onward, it starts one character past matchIndex
                    // instead.
                    matchEnd = (matchEnd < 0) ? matchIndex + 1 : matchEnd + prefixText.Length;
                    if (matchWhiteSpace.IsMatch(resultItem, matchEnd))
                    {
                        matchIndex = matchWhiteSpace.Match(resultItem, matchEnd).Index;
                    }
                    else
                    {
                        matchIndex = resultItem.Length;
                    }
                        
                    if (matchIndex > resultItem.Length)
                    {
                        matchIndex = resultItem.Length;
                    }
                    // Example with columnLength 20. A cut point of 12 in a longer item shows the
                    // first 12 characters plus "...". A cut point of 35 that is also the item's
                    // end shows "..." plus the 17 characters before it, taken from index 18.
                    if (matchIndex <= columnLength)
                    {
                        if (matchIndex == resultItem.Length)
                        {
                            wordToAdd = resultItem.Substring(0, matchIndex);
                        }
                        else
                        {
                            wordToAdd = resultItem.Substring(0, matchIndex) + "...";
                        }
                    }
                    else
                    {
                        if (matchIndex == resultItem.Length)
                        {
                            wordToAdd = "..." + resultItem.Substring(matchIndex - (columnLength - 3), columnLength - 3);
                        }
                        else
                        {
                            // With text cut on both sides, six characters are reserved, so
                            // columnLength 20 keeps the 14 characters that end at the cut point.
                            wordToAdd = "..." + resultItem.Substring(matchIndex - (columnLength - 6), columnLength - 6) + "...";
                        }
                    }
                }

                // Finds the prefix again in the shortened text, so that the line-break trimming
                // below keeps the line holding the match.
                int indexOfMatchedString = wordToAdd.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);

                // The first line break at or after the match cuts off every following line. A
                // trailing "..." is kept if the text had one.
                Regex startWithReturnOrNewLine = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                int matchStartWithReturnOrNewLine = -1;
                if (startWithReturnOrNewLine.IsMatch(wordToAdd, indexOfMatchedString))
                {
                    matchStartWithReturnOrNewLine = startWithReturnOrNewLine.Match(wordToAdd, indexOfMatchedString).Index;
                }
                if (matchStartWithReturnOrNewLine > -1)
                {
                    if (wordToAdd.EndsWith("..."))
                    {
                        wordToAdd = wordToAdd.Substring(0, matchStartWithReturnOrNewLine) + "...";
                    }
                    else
                    {
                        wordToAdd = wordToAdd.Substring(0, matchStartWithReturnOrNewLine);
                    }
                }

                // Searching right to left from the match finds the last line break before it. The
                // text up to and including that break is dropped, using the match length so that
                // both characters of \r\n go, and a leading "..." is kept.
                Regex endWithReturnOrNewLine = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int matchEndWithReturnOrNewLine = -1;
                if (endWithReturnOrNewLine.IsMatch(wordToAdd, indexOfMatchedString))
                {
                    matchEndWithReturnOrNewLine = endWithReturnOrNewLine.Match(wordToAdd, indexOfMatchedString).Index;
                }
                if (matchEndWithReturnOrNewLine > -1)
                {
                    if (wordToAdd.StartsWith("..."))
                    {
                        wordToAdd = "..." + wordToAdd.Substring(matchEndWithReturnOrNewLine + endWithReturnOrNewLine.Match(wordToAdd, indexOfMatchedString).Length);
                    }
                    else
                    {
                        wordToAdd = wordToAdd.Substring(matchEndWithReturnOrNewLine + endWithReturnOrNewLine.Match(wordToAdd, indexOfMatchedString).Length);
                    }
                }

                // Duplicate text is not added a second time.
                if (wordToAdd != null && !resultList.Contains(wordToAdd))
                {
                    resultList.Add(wordToAdd);
                    FormattedSuggestionsAdded = true;
                }
            }
            return FormattedSuggestionsAdded;
        }

    /// <summary>
    /// Empty here. SaveData calls it before reading the UI values.
    /// </summary>
    public virtual void Validate()
    {
    }        
    
    /// <summary>
    /// Deletes the bound record using the key in RecordUniqueId, and does nothing for a new record.
    /// The key must be in XML form, which DataBind provides by storing GetID().ToXmlString().
    /// </summary>
    public virtual void Delete()
    {
        if (this.IsNewRecord)
        {
            return;
        }

        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
        JobApplication.Business.BaseApplicationsTable.DeleteRecord(pk);
    }


    /// <summary>
    /// Runs inside a database transaction that is always ended in the finally block. Any exception
    /// is shown as a script alert instead of propagating.
    /// </summary>
    protected virtual void Control_PreRender(object sender, EventArgs e)
    {
        try {
        
          BaseClasses.Utils.DbUtils.StartTransaction();

          this.RegisterPostback();
  
          // Reloading is skipped when the page has flagged an error, for example after a failed
          // edit-button click. Otherwise it happens on a page refresh or after SaveData has set
          // DataChanged or ResetData.
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh|| this.DataChanged || this.ResetData))
          {
            this.LoadData();
            this.DataBind();
          }
        
        } catch (Exception ex) {
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          BaseClasses.Utils.DbUtils.EndTransaction();
        }
    }
    

    /// <summary>
    /// Restores IsNewRecord and CheckSum after the base view state has loaded. Absent or empty
    /// entries leave the current values, so IsNewRecord keeps its default of true. Boolean.Parse
    /// reads the True or False text that SaveViewState wrote.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        string isNewRecord = (string)this.ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
        {
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        }

        string currentChecksum = (string)this.ViewState["CheckSum"];
        
        if( currentChecksum!= null && currentChecksum.Length > 0)
        {
            
            this.CheckSum = currentChecksum;
        }
    }

    /// <summary>
    /// Both values are written into ViewState before the base call, because the base call produces
    /// the saved state. Values written afterwards would not be saved.
    /// </summary>
    protected override object SaveViewState()
    {
        this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        this.ViewState["CheckSum"] = this.CheckSum;
        
        return base.SaveViewState();
    }
    
    
    /// <summary>
    /// Builds the edit page URL, whose braces are resolved first through this control's record and
    /// then through the page, inside a transaction. On success it redirects. On failure it rolls
    /// back, sets ErrorOnPage so PreRender skips the rebind, and shows the message in an alert.
    /// </summary>
    public virtual void ApplicationsDialogEditButton_Click(object sender, ImageClickEventArgs args)
    {   
        string url = "../Applications/EditApplications.aspx?Applications={PK}";
        bool shouldRedirect = true;
        string target = null;

        try {
        
          BaseClasses.Utils.DbUtils.StartTransaction();
             
          
          // This step throws when the URL contains a brace and no record can be obtained, which
          // sends control to the rollback branch.
          url = this.ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);
          Page.CommitTransaction(sender);
        
        } catch (Exception ex) {
          Page.RollBackTransaction(sender);
          shouldRedirect = false;
          Page.ErrorOnPage = true;
                    
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          BaseClasses.Utils.DbUtils.EndTransaction();
        }
        
        // The redirect sits outside the try block, so the thread abort that Response.Redirect
        // raises to end the response is not caught and reported as an error.
        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        }
        else if (target != null && ! shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
    }



#endregion

#region Public Properties
    
    
    
    public virtual System.Collections.Hashtable PreviousUIData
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
    
    

    /// <summary>
    /// Kept across postbacks through view state by SaveViewState and LoadViewState.
    /// </summary>
    public virtual bool IsNewRecord
    {
        get
        {
            return this._IsNewRecord;
        }
        set
        {
            this._IsNewRecord = value;
        }
    }
    
    

    public virtual bool DataChanged
    {
        get
        {
            return this._DataChanged;
        }
        set
        {
            this._DataChanged = value;
        }
    }
    
    

    public virtual bool ResetData
    {
        get
        {
            return this._ResetData;
        }
        set
        {
            this._ResetData = value;
        }
    }
    
        
    
    /// <summary>
    /// Stored in view state, so the record key survives postbacks. LoadData prefers it over the
    /// URL, and Delete parses it as an XML key.
    /// </summary>
    public string RecordUniqueId
    {
        get
        {
            return (string)this.ViewState["BaseApplicationsRecordControl_Rec"];
        }
        set
        {
            this.ViewState["BaseApplicationsRecordControl_Rec"] = (string)value;
        }
    }
    
    


    /// <summary>
    /// This is a plain field, not persisted. GetRecord falls back to RecordUniqueId when it is
    /// null.
    /// </summary>
    public JobApplication.Business.ApplicationsRecord DataSource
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
    
    
    public int PageSize
    {
        get
        {
            return this._PageSize;
        }
        set
        {
            this._PageSize = value;
        }
    }
    
    
    /// <summary>
    /// Setting this also updates TotalPages when PageSize is positive, rounding up: 45 records with
    /// PageSize 10 give 5 pages. With a PageSize of 0, TotalPages is left as it was, so PageSize
    /// must be set first.
    /// </summary>
    public int TotalRecords
    {
        get
        {
            return this._TotalRecords;
        }

        set
        {
            if (this.PageSize > 0)
                this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                    
            this._TotalRecords = value;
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


    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal Address
    {
        // Each accessor searches this control's subtree by ID on every read and casts the result.
        // A found control of another type makes the cast throw.
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Address")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal AddressLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AddressLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.ImageButton ApplicationsDialogEditButton
    {
        // Read in Control_Load, where the click handler is attached to it.
        get
        {
            return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsDialogEditButton")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal ApplicationsTitle
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsTitle")));
        }
    }


    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal AvaliableToStart
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AvaliableToStart")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal AvaliableToStartLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal City
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "City")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal CityLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "CityLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal EmailAddress
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmailAddress")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal EmailAddressLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmailAddressLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal FirstName
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FirstName")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal FirstNameLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FirstNameLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal HomePhone
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "HomePhone")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal HomePhoneLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "HomePhoneLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal Image
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Image")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal ImageLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ImageLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal JobOpeningID
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningID")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal JobOpeningIDLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningIDLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal LastName
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "LastName")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal LastNameLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "LastNameLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal SSN
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SSN")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal SSNLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SSNLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal State
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "State")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal StateLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StateLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal WorkPhone
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "WorkPhone")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal WorkPhoneLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "WorkPhoneLabel")));
        }
    }
    
    
    // To customize the appearance of these controls, use CSS Styles.
    public System.Web.UI.WebControls.Literal ZIP
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ZIP")));
        }
    }
    
    
    // To customize the appearance of this control override the method OnPreRender().
    public System.Web.UI.WebControls.Literal ZIPLabel
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ZIPLabel")));
        }
    }
    
#endregion
  
#region Overridden BaseClasses.BaseRecordControl Properties And Methods

    /// <summary>
    /// Hands the work to the page and passes this control, so that braces in the URL resolve
    /// against this record.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {   
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
     
    /// <summary>
    /// Gets the record, ignoring any failure while doing so. It throws Err:RecDataSrcNotInitialized
    /// only when there is no record and the URL contains a brace. A URL without braces is evaluated
    /// with a null record.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
        ApplicationsRecord rec = null;

        try {
          rec = this.GetRecord();
        } catch (Exception) {
        }
        
        if (rec == null && url.IndexOf("{") >= 0) {
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }

        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    
    /// <summary>
    /// Returns the loaded DataSource if there is one, otherwise fetches the record by
    /// RecordUniqueId, and otherwise throws Err:RetrieveRec. The fetched record is not stored in
    /// DataSource, so each call made without a DataSource queries again.
    /// </summary>
    public virtual JobApplication.Business.ApplicationsRecord GetRecord()
    {
        if (this.DataSource != null)
            return this.DataSource;
            
        if (this.RecordUniqueId != null)
        {
            return JobApplication.Business.BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
        }
            
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
    }
    
      
    /// <summary>
    /// Replaces Control.Page with the application page type. The cast throws if the control is
    /// placed on a page of another type.
    /// </summary>
    public new BaseApplicationPage Page
    {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
    }
  
#endregion

}

}
