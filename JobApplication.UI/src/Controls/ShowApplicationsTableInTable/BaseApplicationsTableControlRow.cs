/*
 * Renders one application record as a read-only row inside an applications table. The row shows
 * the record's fields, its image and two nested child tables, and has buttons to copy, delete,
 * edit and view the record. The constructor hooks the page lifecycle, Load wires the button
 * clicks, and PreRender runs LoadData and then DataBind inside a database transaction when the
 * page is refreshed or the row is flagged DataChanged or ResetData. LoadData fetches the record by
 * the key kept in view state, or makes an empty one, and DataBind fills each control, stores the
 * key and then loads and binds the child tables. The copy, edit and view buttons redirect to URLs
 * filled in from the row's record, and the delete button removes the record and flags the parent
 * table to reload.
 */
#region "Imports"





using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.UI;
using JobApplication.Business;
using JobApplication.Data;


#endregion

namespace JobApplication.UI.Controls.ShowApplicationsTableInTable {
#region "Class BaseApplicationsTableControlRow"

/// <summary>
///  Base class that encapsulates the data and processing done on a UI by the BaseApplicationsTable.
/// </summary>
///
public class BaseApplicationsTableControlRow : BaseApplicationRecordControl
{
    
  #region "Constructor"
  
    /// <summary>
    /// Hooks Init, Load and PreRender to virtual handlers, so a subclass can change per-stage
    /// behaviour by overriding a handler instead of re-registering events.
    /// </summary>
    public BaseApplicationsTableControlRow()
    {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);        
     }
     /// <summary>
     /// Has an empty body; it is an override point for work done at Init, before view state is
     /// loaded.
     /// </summary>
     protected virtual void Control_Init(object sender, System.EventArgs e)
     {
      }  
  #endregion              

  #region "Event Handlers"     
  
    /// <summary>
    /// Event handlers added in code are not kept across postbacks, so the button clicks are wired
    /// again on every Load, early enough that the postback's click event reaches them.
    /// </summary>
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
                                                  
        
        // Setup the pagestate
        Page.LoadFocusScripts(this);
    
        // The browser's confirm dialog returns false when the user cancels, and returning false
        // from onClick stops the delete postback from being sent; the prompt text comes from the
        // JobApplication resource set.
        this.ApplicationsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
        this.ApplicationsRowCopyButton.Click += new ImageClickEventHandler(ApplicationsRowCopyButton_Click);
        this.ApplicationsRowDeleteButton.Click += new ImageClickEventHandler(ApplicationsRowDeleteButton_Click);
        this.ApplicationsRowEditButton.Click += new ImageClickEventHandler(ApplicationsRowEditButton_Click);
        this.ApplicationsRowViewButton.Click += new ImageClickEventHandler(ApplicationsRowViewButton_Click);
    }

#endregion    
    
  #region Previous State Properties

    // To save from loading multiple times
    protected System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    /// <summary>
    /// Hashtable held for the row's lifetime; nothing in this class reads or writes its contents.
    /// </summary>
    virtual public System.Collections.Hashtable PreviousUIData {
      get {
        return _PreviousUIData ;
      }
      set {
        _PreviousUIData = value;
      }
    }
    
    /// <summary>
    /// Starts true and is set false by DataBind once the bound record exists in the database;
    /// Delete does nothing while it is true, and it is carried across postbacks through view state.
    /// </summary>
    protected bool _IsNewRecord = true;
    virtual public bool IsNewRecord
    {
      get {
        return this._IsNewRecord;
      }
      set {
        this._IsNewRecord = value;
      }
    }

    /// <summary>
    /// When true, PreRender reloads and rebinds the row; SaveData sets it after saving.
    /// </summary>
    protected bool  _DataChanged = false;
    virtual public bool  DataChanged
    {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }

    /// <summary>
    /// Like DataChanged, this makes PreRender reload the row; SaveData sets both.
    /// </summary>
    protected bool _ResetData = false;
    virtual public bool ResetData
    {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }    

    /// <summary>
    /// The record key as XML, kept in view state so that LoadData, Delete and GetRecord can find
    /// the same record again on a postback; null or empty means the row has no stored record.
    /// </summary>
    public string RecordUniqueId {
      get {
        return (string)this.ViewState["BaseApplicationsTableControlRow_Rec"];
      }
      set {
        this.ViewState["BaseApplicationsTableControlRow_Rec"] = value;
      }
    }

    /// <summary>
    /// The record being shown; it is null until LoadData or a caller sets it, and DataBind returns
    /// early while it is null.
    /// </summary>
    protected ApplicationsRecord _DataSource = null;
    public ApplicationsRecord DataSource {
      get {
        return (ApplicationsRecord)this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }

    // To check if table data has changed
    protected string _checkSum;
    /// <summary>
    /// Saved to and restored from view state by SaveViewState and LoadViewState; nothing else here
    /// reads it.
    /// </summary>
    virtual public string CheckSum {
      get {
        return this._checkSum;
      }
      set {
        this._checkSum = value;
      }
    }

        
    /// <summary>
    /// TotalPages and PageIndex are plain settable values with no paging logic in this class.
    /// </summary>
    protected int _TotalPages;
    virtual public int TotalPages {
      get {
        return this._TotalPages;
      }
      set {
        this._TotalPages = value;
      }
    }
    
    protected int _PageIndex;
    virtual public int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }

    // Used to redirect to the last page of data.
    protected bool _DisplayLastPage;
    /// <summary>
    /// Only stored here; no code in this class reads it.
    /// </summary>
    virtual public bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }

    /// <summary>
    /// Backing field for SelectedParentKeyValue, which this class only stores and never reads.
    /// </summary>
    private KeyValue selectedParentKeyValue;

    /// <summary>
    /// If this table filters based on another table, this control corresponds 
    /// to the KeyValue of the selection in the parentTableControl.
    /// </summary>
    public KeyValue SelectedParentKeyValue {
      get {
        return this.selectedParentKeyValue;
      }
      set {
        this.selectedParentKeyValue = value;
      }
    }

    
  #endregion
  
  #region "UI properties"
    /// <summary>
    /// Each control property searches this row's control tree by ID on every access instead of
    /// caching the result; the cast yields null when no control with that ID is found.
    /// </summary>
    public System.Web.UI.WebControls.Literal Address
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "Address");
        }
    }  
    public System.Web.UI.WebControls.Label ApplicationID
    {
      get
      {
        return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "ApplicationID");
      }

     }  
    public System.Web.UI.WebControls.CheckBox ApplicationsRecordRowSelection
    {
        get
        {
            return (System.Web.UI.WebControls.CheckBox )MiscUtils.FindControlRecursively(this, "ApplicationsRecordRowSelection");
        }
    }  
    public System.Web.UI.WebControls.ImageButton ApplicationsRowCopyButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton )MiscUtils.FindControlRecursively(this, "ApplicationsRowCopyButton");
        }
    }  
    public System.Web.UI.WebControls.ImageButton ApplicationsRowDeleteButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton )MiscUtils.FindControlRecursively(this, "ApplicationsRowDeleteButton");
        }
    }  
    public System.Web.UI.WebControls.ImageButton ApplicationsRowEditButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton )MiscUtils.FindControlRecursively(this, "ApplicationsRowEditButton");
        }
    }  
    public System.Web.UI.WebControls.ImageButton ApplicationsRowViewButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton )MiscUtils.FindControlRecursively(this, "ApplicationsRowViewButton");
        }
    }  
    public System.Web.UI.WebControls.Label AvailableToStartLabel1
    {
        get
        {
            return (System.Web.UI.WebControls.Label )MiscUtils.FindControlRecursively(this, "AvailableToStartLabel1");
        }
    }  
    public System.Web.UI.WebControls.Literal AvaliableToStart
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "AvaliableToStart");
        }
    }  
    public System.Web.UI.WebControls.Literal City
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "City");
        }
    }  
    /// <summary>
    /// Nested table of education entries for this application; LoadData flags it changed, DataBind
    /// loads and binds it after the row's key is set, and SaveData saves it.
    /// </summary>
    public EducationTableControl EducationTableControl
    {
        get
        {
            return (EducationTableControl)MiscUtils.FindControlRecursively(this, "EducationTableControl");                         
        }
    }  
    public System.Web.UI.WebControls.Literal EmailAddress
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "EmailAddress");
        }
    }  
    /// <summary>
    /// Nested table of employment history entries, handled in the same order and at the same points
    /// as the education table.
    /// </summary>
    public EmploymentHistoryTableControl EmploymentHistoryTableControl
    {
        get
        {
            return (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(this, "EmploymentHistoryTableControl");                         
        }
    }  
    public System.Web.UI.WebControls.Literal FirstName
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "FirstName");
        }
    }  
    public System.Web.UI.WebControls.Literal HomePhone
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "HomePhone");
        }
    }  
    public System.Web.UI.WebControls.Label HomePhoneLabel1
    {
        get
        {
            return (System.Web.UI.WebControls.Label )MiscUtils.FindControlRecursively(this, "HomePhoneLabel1");
        }
    }  
    public System.Web.UI.WebControls.Literal ID1
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "ID1");
        }
    }  
    /// <summary>
    /// Image control whose visibility and hover popup are set by SetImage.
    /// </summary>
    public System.Web.UI.WebControls.Image Image
    {
        get
        {
            return (System.Web.UI.WebControls.Image )MiscUtils.FindControlRecursively(this, "Image");
        }
    }  
    public System.Web.UI.WebControls.Literal JobOpeningID
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "JobOpeningID");
        }
    }  
    public System.Web.UI.WebControls.Literal LastName
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "LastName");
        }
    }  
    public System.Web.UI.WebControls.Label PositionLabel
    {
        get
        {
            return (System.Web.UI.WebControls.Label )MiscUtils.FindControlRecursively(this, "PositionLabel");
        }
    }  
    public System.Web.UI.WebControls.Literal State
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "State");
        }
    }  
    public System.Web.UI.WebControls.Literal WorkPhone
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "WorkPhone");
        }
    }  
    public System.Web.UI.WebControls.Label WorkPhoneLabel1
    {
        get
        {
            return (System.Web.UI.WebControls.Label )MiscUtils.FindControlRecursively(this, "WorkPhoneLabel1");
        }
    }  
    public System.Web.UI.WebControls.Literal ZIP
    {
        get
        {
            return (System.Web.UI.WebControls.Literal )MiscUtils.FindControlRecursively(this, "ZIP");
        }
    }  
  #endregion              
  
  #region "Helper properties"         
        
    /// <summary>
    /// Hides the base Page property with the application's page type so that helpers such as
    /// GetResourceValue, Encrypt and the transaction methods can be called directly; the cast
    /// throws InvalidCastException when the hosting page is of another type.
    /// </summary>
    public BaseApplicationPage Page
    {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
    }
  #endregion
    
  #region Methods
    /// <summary>
    /// Fetches the record but does not touch the controls; DataBind must follow to show it, as
    /// PreRender does.
    /// </summary>
    public virtual void LoadData()
    {
        // Load data for each record and table UI control.
        // Ordering is important because child controls
        // get their parent ids from their parent UI controls.
        
        // Continue to load the rest of the child tables on this row.
        
        EducationTableControl EducationTableControl = (EducationTableControl)MiscUtils.FindControlRecursively(this, "EducationTableControl");
        // Flagging each child table as changed makes the child reload and rebind its own data in
        // its PreRender, alongside this row.
        EducationTableControl.DataChanged = true;
        EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(this, "EmploymentHistoryTableControl");
        EmploymentHistoryTableControl.DataChanged = true;
        
        
        // A key in view state means an existing record is shown; the second argument to GetRecord
        // is passed as true on every fetch in this class.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
        {
            this.DataSource = ApplicationsTable.GetRecord(this.RecordUniqueId, true);
        }
        else  // new record
        {
            // No key means a new, unsaved record; DataBind then keeps IsNewRecord true because
            // IsCreated is false.
            this.DataSource = new ApplicationsRecord();                            
        }
        
    }
    
    /// <summary>
    /// Writes every field of DataSource into its control, records whether the row is new, and then
    /// loads the child tables. The child tables come last because they take their parent ids from
    /// this row once its key is set.
    /// </summary>
    public override void DataBind()
    {        
        // Runs the base binding first so that the field values set below are not overwritten by
        // it.
        base.DataBind();                       

        // Make sure that the DataSource has been set.
        if (this.DataSource == null)
        {
            return;
        }
    
        // For each field, check to see if a value is specified.  
        // If a value is specified, then format the value accordingly
        // otherwise use either the default value or a blank value.

        
        this.SetAddress();
        // The Set methods for the two labels and the application ID have empty bodies, and the
        // position label only gets fixed text, so none of them read DataSource.
        this.SetApplicationID();
        this.SetAvailableToStartLabel1();
        this.SetAvaliableToStart();
        this.SetCity();
        this.SetEmailAddress();
        this.SetFirstName();
        this.SetHomePhone();
        this.SetHomePhoneLabel1();
        this.SetID1();
        this.SetImage();
        this.SetJobOpeningID();
        this.SetLastName();
        this.SetPositionLabel();
        this.SetState();
        this.SetWorkPhone();
        this.SetWorkPhoneLabel1();
        this.SetZIP();
        // Reset to true on each bind and cleared only for a record that exists in the database;
        // for example, the empty record made by LoadData with no key stays new and stores no key.
        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            // Saving the key here lets the next postback's LoadData, Delete or GetRecord find this
            // record again.
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    
        // The child tables are loaded and bound only after RecordUniqueId is set above, because
        // they take their parent ids from this row.
        EducationTableControl EducationTableControl = (EducationTableControl)MiscUtils.FindControlRecursively(this, "EducationTableControl");
        EducationTableControl.LoadData();
        EducationTableControl.DataBind();
        EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(this, "EmploymentHistoryTableControl");
        EmploymentHistoryTableControl.LoadData();
        EmploymentHistoryTableControl.DataBind();
    }

    /// <summary>
    /// Most text fields follow the same pattern: when the record has the field set, it is formatted
    /// by the column and HTML-encoded; otherwise the column's default value is formatted; blank or
    /// whitespace-only text is then replaced by a non-breaking space so the cell is not left empty.
    /// </summary>
    public virtual void SetAddress()
    { 
        
        if (this.DataSource != null && this.DataSource.AddressSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.Address);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.Address.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.Address.Text = ApplicationsTable.Address.Format(ApplicationsTable.Address.DefaultValue);
        }
        if ((this.Address.Text == null || this.Address.Text.Trim() == ""))
        {
            this.Address.Text = "&nbsp;";
        }             
    }
    /// <summary>
    /// The control and column keep the spelling AvaliableToStart; it follows the common field
    /// pattern described at SetAddress.
    /// </summary>
    public virtual void SetAvaliableToStart()
    { 
        
        if (this.DataSource != null && this.DataSource.AvaliableToStartSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.AvaliableToStart);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.AvaliableToStart.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.AvaliableToStart.Text = ApplicationsTable.AvaliableToStart.Format(ApplicationsTable.AvaliableToStart.DefaultValue);
        }
        if ((this.AvaliableToStart.Text == null || this.AvaliableToStart.Text.Trim() == ""))
        {
            this.AvaliableToStart.Text = "&nbsp;";
        }             
    }
    /// <summary>
    /// Unlike the other fields, this one tests only whether the record exists in the database
    /// rather than whether City is set, and shows the result of the formula that concatenates City
    /// with a comma, HTML-encoded.
    /// </summary>
    public virtual void SetCity()
    { 
        
        if (this.DataSource != null && this.DataSource.IsCreated == true)
        {    string formattedValue = this.EvaluateFormula("Concatenate(City,\",\")", (ApplicationsRecord)this.DataSource);    formattedValue = HttpUtility.HtmlEncode(formattedValue);    this.City.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.City.Text = ApplicationsTable.City.Format(ApplicationsTable.City.DefaultValue);
        }
        if ((this.City.Text == null || this.City.Text.Trim() == ""))
        {
            this.City.Text = "&nbsp;";
        }             
    }
    /// <summary>
    /// Also keyed on IsCreated rather than a specified flag; the address comes from the formula
    /// evaluator, not from the column's Format.
    /// </summary>
    public virtual void SetEmailAddress()
    { 
        
        if (this.DataSource != null && this.DataSource.IsCreated == true)
        {    string emailValue = HttpUtility.HtmlEncode(this.EvaluateFormula("EmailAddress", (ApplicationsRecord)this.DataSource));
            // The address is HTML-encoded once and used both as the mailto target and as the
            // visible text. An encoded address of 100 characters or more takes the popup path
            // below; a shorter one keeps its mail link, wrapped in a borderless table.
            string formattedValue = "<a href='mailto:" + emailValue + "'>" + emailValue + "</a>";
            // Always true, since formattedValue was just built by string concatenation.
            if (formattedValue != null)
            {
                int MaxNonPopupLength = 100;
                // The length tested is that of the encoded address, not of the whole anchor
                // markup.
                int FormattedValueLength = emailValue.Length;
                // Past 100 characters the address is cut to 100 and shown without its mail link.
                if (FormattedValueLength > 100)
                {
                    FormattedValueLength = 100;
                    formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                }
                // A 120-character address takes this path and shows its first 100 characters in a
                // hover-popup link followed by "..."; an address of exactly 100 also leaves
                // FormattedValueLength at 100 and so also gets the "...". The popup fetches the
                // full value through a page method call that carries the URL-encoded record key.
                if (emailValue.Length >= MaxNonPopupLength)
                {
                    formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" +  System.Web.HttpUtility.UrlEncode(((BaseClasses.Data.PrimaryKeyRecord)DataSource).GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>"
                         + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(emailValue.Substring(0, FormattedValueLength));
                    if (FormattedValueLength == 100)
                    {
                        formattedValue += "...</a>";
                    } 
                    else 
                    {
                        formattedValue += "</a>";
                        formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>"+ formattedValue + "</td></tr></table>";
                    }
                }
                else if (FormattedValueLength == 100)
                {
                    formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, FormattedValueLength));
                    formattedValue += "...";
                } else {
                    // An address under 100 characters, for example 40, keeps its mailto link and
                    // is wrapped in a single-cell table with no border or padding.
                    formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>"+ formattedValue + "</td></tr></table>";                
                }
            }        
            this.EmailAddress.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              // With no stored record, the column's default is formatted and shown in place of a
              // link.
              this.EmailAddress.Text = ApplicationsTable.EmailAddress.Format(ApplicationsTable.EmailAddress.DefaultValue);
        }
        if ((this.EmailAddress.Text == null || this.EmailAddress.Text.Trim() == ""))
        {
            this.EmailAddress.Text = "&nbsp;";
        }             
    }
    public virtual void SetFirstName()
    { 
        
        if (this.DataSource != null && this.DataSource.FirstNameSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.FirstName);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.FirstName.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.FirstName.Text = ApplicationsTable.FirstName.Format(ApplicationsTable.FirstName.DefaultValue);
        }
        if ((this.FirstName.Text == null || this.FirstName.Text.Trim() == ""))
        {
            this.FirstName.Text = "&nbsp;";
        }             
    }
    public virtual void SetHomePhone()
    { 
        
        if (this.DataSource != null && this.DataSource.HomePhoneSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.HomePhone);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.HomePhone.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.HomePhone.Text = ApplicationsTable.HomePhone.Format(ApplicationsTable.HomePhone.DefaultValue);
        }
        if ((this.HomePhone.Text == null || this.HomePhone.Text.Trim() == ""))
        {
            this.HomePhone.Text = "&nbsp;";
        }             
    }
    /// <summary>
    /// Fills the ID1 control from the ID0 column. Unlike the other text fields, this one has no
    /// non-breaking-space fallback, so an empty value leaves the control empty.
    /// </summary>
    public virtual void SetID1()
    { 
        
        if (this.DataSource != null && this.DataSource.ID0Specified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.ID0);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.ID1.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.ID1.Text = ApplicationsTable.ID0.Format(ApplicationsTable.ID0.DefaultValue);
        }
    }
    /// <summary>
    /// The image URL is built from the encrypted table name, field name and record key, so that
    /// each piece travels in encrypted form in the URL the image handler receives.
    /// </summary>
    public virtual void SetImage()
    { 
        
        // The same URL is set as the image source and placed in a hover popup. Backslashes are
        // escaped twice because the markup is nested inside a JavaScript string that is itself
        // inside another quoted string in the attribute.
        if (this.DataSource != null && this.DataSource.ImageSpecified == true)
        {    string formattedValue = this.DataSource.FormatImageUrl(ApplicationsTable.Image, Page.Encrypt("Applications"), Page.Encrypt("Image"), Page.Encrypt(this.DataSource.GetID().ToXmlString()));    Image.Attributes.Add("onclick", "gPersist=true;");    Image.Attributes.Add("onmouseout", "detailRolloverPopupClose();");    Image.Attributes.Add("onmouseover", "SaveMousePosition(event);delayRolloverPopup(\"detailRolloverPopup('Image', '<IMG src = \\\"" + formattedValue.Replace("\\","\\\\\\\\") + "\\\" />', false, 300, 200, true);\",500)");    this.Image.ImageUrl = this.DataSource.FormatImageUrl(ApplicationsTable.Image, Page.Encrypt("Applications"), Page.Encrypt("Image"), Page.Encrypt(this.DataSource.GetID().ToXmlString()));    this.Image.Visible = true;
        }    
        else
        {
    // With no record or no image set, the control is hidden rather than left with an empty source.
    this.Image.Visible = false;
        }
    }
    /// <summary>
    /// Follows the common field pattern, showing the job opening ID column's formatted value.
    /// </summary>
    public virtual void SetJobOpeningID()
    { 
        
        if (this.DataSource != null && this.DataSource.JobOpeningIDSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.JobOpeningID);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.JobOpeningID.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.JobOpeningID.Text = ApplicationsTable.JobOpeningID.Format(ApplicationsTable.JobOpeningID.DefaultValue);
        }
        if ((this.JobOpeningID.Text == null || this.JobOpeningID.Text.Trim() == ""))
        {
            this.JobOpeningID.Text = "&nbsp;";
        }             
    }
    public virtual void SetLastName()
    { 
        
        if (this.DataSource != null && this.DataSource.LastNameSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.LastName);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.LastName.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.LastName.Text = ApplicationsTable.LastName.Format(ApplicationsTable.LastName.DefaultValue);
        }
        if ((this.LastName.Text == null || this.LastName.Text.Trim() == ""))
        {
            this.LastName.Text = "&nbsp;";
        }             
    }
    public virtual void SetState()
    { 
        
        if (this.DataSource != null && this.DataSource.StateSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.State);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.State.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.State.Text = ApplicationsTable.State.Format(ApplicationsTable.State.DefaultValue);
        }
        if ((this.State.Text == null || this.State.Text.Trim() == ""))
        {
            this.State.Text = "&nbsp;";
        }             
    }
    public virtual void SetWorkPhone()
    { 
        
        if (this.DataSource != null && this.DataSource.WorkPhoneSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.WorkPhone);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.WorkPhone.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.WorkPhone.Text = ApplicationsTable.WorkPhone.Format(ApplicationsTable.WorkPhone.DefaultValue);
        }
        if ((this.WorkPhone.Text == null || this.WorkPhone.Text.Trim() == ""))
        {
            this.WorkPhone.Text = "&nbsp;";
        }             
    }
    public virtual void SetZIP()
    { 
        
        if (this.DataSource != null && this.DataSource.ZIPSpecified == true)
        {    
            string formattedValue = this.DataSource.Format(ApplicationsTable.ZIP);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.ZIP.Text = formattedValue;
        }
        else // Set the default value, using Format in case it's a calculated field. 
        {
              this.ZIP.Text = ApplicationsTable.ZIP.Format(ApplicationsTable.ZIP.DefaultValue);
        }
        if ((this.ZIP.Text == null || this.ZIP.Text.Trim() == ""))
        {
            this.ZIP.Text = "&nbsp;";
        }             
    }

    /// <summary>
    /// An empty override point; ApplicationID shows whatever the markup gives it unless a subclass
    /// fills it.
    /// </summary>
    public virtual void SetApplicationID() {}

    public virtual void SetAvailableToStartLabel1() {}

    public virtual void SetHomePhoneLabel1() {}

    /// <summary>
    /// The formula is a quoted string literal, so the label always reads "For Position: " whatever
    /// the record holds.
    /// </summary>
    public virtual void SetPositionLabel()
    { 
        
        this.PositionLabel.Text = this.EvaluateFormula("\"For Position: \"");
    }

    public virtual void SetWorkPhoneLabel1() {}

    #region "Expression Evaluator"


    /// <summary>
    /// Evaluates a formula against a record, with this control passed as the calling context, and
    /// returns text. A null record falls back to this row's DataSource, a null result gives an
    /// empty string, and a non-null format is applied through BaseFormulaUtils.Format instead of
    /// ToString.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
    {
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
        object result = fe.Evaluate(formula);
        
        if (result == null)
        { 
            return "";
        }
        if (format != null)
        {
            return BaseFormulaUtils.Format(result, format);
        }
        else
        {   
            return result.ToString();
        }
    }    
    /// <summary>
    /// Shorthand that evaluates against this row's own record with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return EvaluateFormula(formula, this.DataSource, null);
    }
    /// <summary>
    /// Shorthand that evaluates against a given record with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
        return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }    
    #endregion


    /// <summary>
    /// Has an empty body; PreRender calls it first inside its transaction so a subclass can
    /// register controls for postback there.
    /// </summary>
    public virtual void RegisterPostback()
    {        
     }  
    
    /// <summary>
    /// Reloads the stored record, runs Validate and copies control values into it, saves only if a
    /// value changed, and then saves both child tables. In this class Validate and every Get method
    /// have empty bodies, so the record changes only through a subclass override.
    /// </summary>
    public virtual void SaveData()
    {
        // LoadData replaces DataSource with a fresh copy from the database, or a new record, so
        // values from an earlier bind are dropped before GetUIData writes into it.
        LoadData();
        Validate();
        GetUIData();
        
        // Skipping the save when nothing changed avoids a needless write; only an actual save
        // flags the parent applications table to reload.
        if (this.DataSource.IsAnyValueChanged)
        {   
            this.DataSource.Save();
            ((ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).DataChanged = true;
            ((ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).ResetData = true;        
        }
                                                          
                
        
        // Whether or not anything was saved, the row is flagged so that its PreRender reloads and
        // rebinds it.
        this.DataChanged = true;
        this.ResetData = true;                             
                
        
        // Save the child tables
        EducationTableControl EducationTableControl = (EducationTableControl)MiscUtils.FindControlRecursively(this, "EducationTableControl");
        // The child tables are saved after this row, each through its own SaveData.
        EducationTableControl.SaveData();
        EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(this, "EmploymentHistoryTableControl");
        EmploymentHistoryTableControl.SaveData();
    }

    /// <summary>
    /// Copies each control's value into DataSource by calling one Get method per field; every Get
    /// method in this class is empty, since the row is read-only.
    /// </summary>
    public virtual void GetUIData()
    {
        GetAddress();
        GetAvaliableToStart();
        GetCity();
        GetEmailAddress();
        GetFirstName();
        GetHomePhone();
        GetID1();
        GetJobOpeningID();
        GetLastName();
        GetState();
        GetWorkPhone();
        GetZIP();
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
    public virtual void GetID1()
    {
    }
    public virtual void GetJobOpeningID()
    {
    }
    public virtual void GetLastName()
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
    /// Returns null; the row builds no filter of its own.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause()
    {
    
        return null;
    }
    
    
    /// <summary>
    /// An empty override point that SaveData calls before copying the control values.
    /// </summary>
    public virtual void Validate()
    {
    }
    
    /// <summary>
    /// Deletes the database record behind this row and flags the parent applications table to
    /// reload.
    /// </summary>
    public virtual void Delete()
    {
        // A row that was never saved has no stored key, so there is nothing to delete.
        if (this.IsNewRecord)
        {
            return;
        }
                                    
        
        // Rebuilds the primary key from the XML form that DataBind saved into view state.
        BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);        
        ApplicationsTable.DeleteRecord(pkValue);
        
        ((ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).DataChanged = true;
        ((ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).ResetData = true;
        }
    

    /// <summary>
    /// Rebinding happens here, late in the lifecycle, so that click handlers such as delete, which
    /// flag the row or parent, run before the data is reloaded.
    /// </summary>
    protected virtual void Control_PreRender(object sender, EventArgs e)
    {
        try
        {
            // LoadData and DataBind run inside one transaction, which the finally block always
            // ends.
            DbUtils.StartTransaction();
            this.RegisterPostback();
            
            // When an earlier handler set ErrorOnPage, the row is not reloaded, so the controls
            // keep what the user saw.
            if (!this.Page.ErrorOnPage)
            {
                // On a first request DataChanged and ResetData are false, so the row is bound here
                // only when the page is refreshed or the row was flagged.
                if (this.Page.IsPageRefresh ||
                    this.DataChanged == true ||
                    this.ResetData == true)            
                {        
                    this.LoadData();                
                    this.DataBind();                                
                }
            }                                                                        
        }
        catch (Exception ex)
        {
            // An exception does not escape PreRender; its message is registered as a JavaScript
            // alert under a fixed key.
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
             DbUtils.EndTransaction();
        }    
    }
    
     /// <summary>
     /// Restores the values SaveViewState stored, after the base class has restored view state.
     /// </summary>
     protected override void LoadViewState(object savedState)
      {
         base.LoadViewState(savedState);
         
         // IsNewRecord is kept as text; a missing or empty entry leaves the default of true in
         // place.
         string isNewRecord = (string)ViewState["IsNewRecord"];
         if (isNewRecord != null && isNewRecord.Length > 0)
         {
             // Boolean.Parse accepts "True" and "False" in any letter case, which matches what
             // bool.ToString wrote in SaveViewState.
             this.IsNewRecord = Boolean.Parse(isNewRecord);
         }
         
         string cs = (string)ViewState["CheckSum"];
         if(cs != null && cs.Length > 0)
         {
             this.CheckSum = cs;
         }
      }
     /// <summary>
     /// Writes IsNewRecord and CheckSum into view state before the base class serializes it, so
     /// LoadViewState can read them back on the next postback.
     /// </summary>
     protected override object SaveViewState()
     {
         ViewState["IsNewRecord"] = IsNewRecord.ToString();         
         
         ViewState["CheckSum"] = this.CheckSum;
            
         return (base.SaveViewState());
     }
  #endregion      
 
#region "Event Handling Methods"

  /// <summary>
  /// Redirects to the add-application page for a copy of this row's record. The {PK} placeholder is
  /// filled in from the row's record, first by the row and then by the page.
  /// </summary>
  public virtual void ApplicationsRowCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {

        // The URL contains a {PK} placeholder, so EvaluateExpressions throws when no record can be
        // found; the error is then shown in the catch block.
        String url = "../Applications/AddApplications.aspx?Applications={PK}";
        bool success = true;
        string pop = null;

        try
        {
            DbUtils.StartTransaction();
    
            
            // Setup the redirect Url.        
            url = this.ModifyRedirectUrl(url, "", false);
            // Page-level processing runs after row-level processing, on the URL the row has
            // already filled in.
            url = Page.ModifyRedirectUrl(url, "", false);

            // The page commits or rolls back based on the sender, and the finally block ends the
            // transaction on both paths.
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {            
            // On failure the page is flagged with ErrorOnPage, which also stops PreRender from
            // rebinding this row, and the message is shown as an alert.
            Page.RollBackTransaction(sender);  
            
            success = false;
            Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                        
        }
        finally
        {
            DbUtils.EndTransaction();
        }        
        
        // The redirect comes after the finally block, so the transaction has already ended when
        // Response.Redirect ends the request.
        if (success)
        {
   		    Page.ShouldSaveControlsToSession = true;

            Page.Response.Redirect(url);
        }
        else if (pop != null && !success)
        {
   		    Page.ShouldSaveControlsToSession = true;

	        Page.CloseWindow(true);
        }
        
  }

    /// <summary>
    /// Deletes this row's record inside a transaction; the delete is confirmed first on the client
    /// by the onClick prompt added in Control_Load.
    /// </summary>
    public virtual void ApplicationsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {

        try
        {
            DbUtils.StartTransaction();

            // On a page refresh the delete is skipped, so re-sending the same postback does not
            // delete the record a second time.
            if (!this.Page.IsPageRefresh)
            {                                            
                this.Delete();
            }
            
            Page.CommitTransaction(sender);  
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);  
        
            Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                        
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        
    }
  
  
  



  /// <summary>
  /// Redirects to the edit page for this row's record, following the same steps as the copy button.
  /// </summary>
  public virtual void ApplicationsRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {

        // The {PK} placeholder is filled in from this row's record before the redirect.
        String url = "../Applications/EditApplications.aspx?Applications={PK}";
        bool success = true;
        string pop = null;

        try
        {
            DbUtils.StartTransaction();
    
            
            // Setup the redirect Url.        
            url = this.ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);

            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {            
            Page.RollBackTransaction(sender);  
            
            success = false;
            Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                        
        }
        finally
        {
            DbUtils.EndTransaction();
        }        
        
        if (success)
        {
   		    Page.ShouldSaveControlsToSession = true;

            Page.Response.Redirect(url);
        }
        else if (pop != null && !success)
        {
   		    Page.ShouldSaveControlsToSession = true;

	        Page.CloseWindow(true);
        }
        
  }


  /// <summary>
  /// Redirects to the read-only show page for this row's record, following the same steps as the
  /// copy button.
  /// </summary>
  public virtual void ApplicationsRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {

        // The same {PK} placeholder handling as the copy and edit buttons applies here.
        String url = "../Applications/ShowApplications.aspx?Applications={PK}";
        bool success = true;
        string pop = null;

        try
        {
            DbUtils.StartTransaction();
    
            
            // Setup the redirect Url.        
            url = this.ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);

            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {            
            Page.RollBackTransaction(sender);  
            
            success = false;
            Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);                        
        }
        finally
        {
            DbUtils.EndTransaction();
        }        
        
        if (success)
        {
   		    Page.ShouldSaveControlsToSession = true;

            Page.Response.Redirect(url);
        }
        else if (pop != null && !success)
        {
   		    Page.ShouldSaveControlsToSession = true;

	        Page.CloseWindow(true);
        }
        
  }

#endregion
    /// <summary>
    /// Passes this row as the context for placeholder evaluation, so values come from the row's
    /// record and not the page's.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
    /// <summary>
    /// Finds the row's record and fills the URL's placeholders from it. Any exception from
    /// GetRecord is swallowed, and the null record that results is a problem only when the URL
    /// holds a "{".
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)          
    {
        //Identify current table and record
        ApplicationsRecord rec = null;
        try
        {
            rec = this.GetRecord();
        } catch (Exception) { }
        
        //Throw error if there is no current record
        if (rec == null && url.IndexOf("{") >= 0) 
        {
            // A URL with a placeholder but no record to fill it from raises a localized error.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }

        // Without any "{" in the URL, the record may be null and the URL goes to the four-argument
        // overload unchanged by this check.
        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    /// <summary>
    /// Returns the bound record when there is one, otherwise fetches it by the key in view state,
    /// and throws a localized error when neither is available.
    /// </summary>
    public virtual ApplicationsRecord GetRecord()
    { 
        if (this.DataSource != null)
        {
            return this.DataSource;
        }
        
        // Only null is tested here, so an empty key still reaches ApplicationsTable.GetRecord.
        if (this.RecordUniqueId != null)
        {
            return ApplicationsTable.GetRecord(this.RecordUniqueId, true);
        }
        
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
    }
      
}

#endregion

}
