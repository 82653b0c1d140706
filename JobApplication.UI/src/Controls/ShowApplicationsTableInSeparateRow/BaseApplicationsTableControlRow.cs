using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;
using FormulaEvaluator = JobApplication.UI.FormulaEvaluator;

namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
#region "Class BaseApplicationsTableControlRow"

public class BaseApplicationsTableControlRow : BaseApplicationRecordControl
{
  

#region "Constructor"

  public BaseApplicationsTableControlRow()
  {
    // Lifecycle handlers are wired in the constructor so that they are in place before Init fires.
    this.Init += new System.EventHandler(this.Control_Init);
    this.Load += new System.EventHandler(this.Control_Load);
    this.PreRender += new System.EventHandler(this.Control_PreRender);
  }

#endregion  //Constructor

#region "Event Handlers"

  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    
  }

  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    
    // Setup the pagestate
    
    this.Page.LoadFocusScripts(this);
    // The confirm dialog returns false on Cancel, which stops the postback, so the Delete click
    // handler only runs after the user agrees.
    this.ApplicationsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
    // Event subscriptions are not kept between requests, so the handlers are attached on every
    // Load. They must be attached before postback events are raised, which happens after Load.
    this.ApplicationsRowCopyButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsRowCopyButton_Click);
    this.ApplicationsRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsRowDeleteButton_Click);
    this.ApplicationsRowEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsRowEditButton_Click);
    this.ApplicationsRowExpandCollapseRowButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsRowExpandCollapseRowButton_Click);
    this.ApplicationsRowViewButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsRowViewButton_Click);
  }

#endregion  //Event Handlers

#region "Class Properties"

  private bool _DataChanged = false;

  private bool _ResetData = false;

  private JobApplication.Business.ApplicationsRecord _DataSource = null;

  private string _checkSum;

  private int _TotalPages;

  private int _PageIndex;

  private bool _DisplayLastPage;

  // This read-write property indicates if the data has changed.
  // If this is set to true, the data is reloaded before the PreRender event.
  // This is set automatically by the pagination controls.
  public virtual bool DataChanged
  {
    get {
      return this._DataChanged;
    }
    set {
      this._DataChanged = value;
    }
  }

  // This read-write property forces reloading of the data.
  // If this is set to true, the data is reloaded before the PreRender event
  public virtual bool ResetData
  {
    get {
      return this._ResetData;
    }
    set {
      this._ResetData = value;
    }
  }

  // Holds the Record Unique Identifier
  public string RecordUniqueId
  {
    get {
      // View state keeps the key across postbacks. DataSource is a plain field and is lost after
      // each request, so it is reloaded from this key.
      return ((string)(this.ViewState["BaseApplicationsTableControlRow_Rec"]));
    }
    set {
      this.ViewState["BaseApplicationsTableControlRow_Rec"] = value;
    }
  }

  // This read-write property is used to get and set the datasource.
  // If you set this property's value, the data control is not reloaded.
  // This is used when the data has already been fetched from the database.
  public JobApplication.Business.ApplicationsRecord DataSource
  {
    get {
      return (this._DataSource);
    }
    set {
      this._DataSource = value;
    }
  }

  // Holds the CheckSum value which is used to unsure record not changed by another user
  public virtual string CheckSum
  {
    get {
      {
        return this._checkSum;
      }
    }
    set {
      this._checkSum = value;
    }
  }

  // This property stores the total number of pages in the query result for use
  // by the pagination UI. This property is only used when pagination is enabled
  // and NavigatePagesPanel is present.
  public virtual int TotalPages
  {
    get {
      return this._TotalPages;
    }
    set {
      this._TotalPages = value;
    }
  }

  // This property stores the page index to be shown for use
  // by the pagination UI. This property is only used when pagination is enabled
  // and NavigatePagesPanel is present.
  public virtual int PageIndex
  {
    get {
      return this._PageIndex;
    }
    set {
      this._PageIndex = value;
    }
  }

  // This property indicates whether to show the last N records
  // or the first N in the case where there are more records in
  // the result set than specified in the RecordsPerPage attribute
  // for use by the pagination UI.
  // This property is only used when pagination is enabled and
  // NavigatePagesPanel is present.
  public virtual bool DisplayLastPage
  {
    get {
      return this._DisplayLastPage;
    }
    set {
      this._DisplayLastPage = value;
    }
  }

  private BaseClasses.Data.KeyValue selectedParentKeyValue = null;

  public BaseClasses.Data.KeyValue SelectedParentKeyValue
  {
    get {
      return this.selectedParentKeyValue;
    }
    set {
      this.selectedParentKeyValue = value;
    }
  }

#endregion  //Class Properties

#region "Private Members"

  private Hashtable _PreviousUIData = new Hashtable();

  // Property that stores data between round-trips to the server
  public virtual Hashtable PreviousUIData
  {
    get {
      return this._PreviousUIData;
    }
    set {
      this._PreviousUIData = value;
    }
  }


  private bool _IsNewRecord = true;

  // Property that stores whether control represents a new record
  public virtual bool IsNewRecord
  {
    get {
      return this._IsNewRecord;
    }
    set {
      this._IsNewRecord = value;
    }
  }

#endregion  //Private Members

#region "Generated Code - WebLayout"

  // Methods to get each control

  public Literal Address {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Address")));
    }
  }

  public CheckBox ApplicationsRecordRowSelection {
    get {
      return ((CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsRecordRowSelection")));
    }
  }

  public ImageButton ApplicationsRowCopyButton {
    get {
      return ((ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsRowCopyButton")));
    }
  }

  public ImageButton ApplicationsRowDeleteButton {
    get {
      return ((ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsRowDeleteButton")));
    }
  }

  public ImageButton ApplicationsRowEditButton {
    get {
      return ((ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsRowEditButton")));
    }
  }

  public ImageButton ApplicationsRowExpandCollapseRowButton {
    get {
      return ((ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsRowExpandCollapseRowButton")));
    }
  }

  public ImageButton ApplicationsRowViewButton {
    get {
      return ((ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ApplicationsRowViewButton")));
    }
  }

  public Literal AvaliableToStart {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AvaliableToStart")));
    }
  }

  public Literal City {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "City")));
    }
  }

  public Literal CloseTag {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "CloseTag")));
    }
  }

  public EducationTableControl EducationTableControl {
    get {
      return ((EducationTableControl)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationTableControl")));
    }
  }

  public Literal EmailAddress {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmailAddress")));
    }
  }

  public EmploymentHistoryTableControl EmploymentHistoryTableControl {
    get {
      return ((EmploymentHistoryTableControl)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryTableControl")));
    }
  }

  public Literal FirstName {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FirstName")));
    }
  }

  public Literal HomePhone {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "HomePhone")));
    }
  }

  public Image Image {
    get {
      return ((Image)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Image")));
    }
  }

  public Literal JobOpeningID {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningID")));
    }
  }

  public Literal LastName {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "LastName")));
    }
  }

  public Literal OpenTag {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenTag")));
    }
  }

  public Literal SSN {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SSN")));
    }
  }

  public Literal State {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "State")));
    }
  }

  public Literal WorkPhone {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "WorkPhone")));
    }
  }

  public Literal ZIP {
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ZIP")));
    }
  }

#endregion  //Generated Code - WebLayout

#region "Methods"

  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void LoadData()
  {
    // Reset child's DataChanged flag if it exists
    EducationTableControl EducationTableControl = (EducationTableControl)MiscUtils.FindControlRecursively(this, "EducationTableControl");
    // The children are marked changed so that their own PreRender reloads them against this row's
    // current record.
    EducationTableControl.DataChanged = true;
    // Reset child's DataChanged flag if it exists
    EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(this, "EmploymentHistoryTableControl");
    EmploymentHistoryTableControl.DataChanged = true;

    // With a stored key, the record is re-read from the database. Without one, a blank unsaved
    // record is bound instead.
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
      this.DataSource = JobApplication.Business.BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
      return;
    }

    this.DataSource = new JobApplication.Business.ApplicationsRecord();
  }

  // To customize, override this method in ApplicationsTableControlRow.
  public override void DataBind()
  {
    // Call the parent DataBind (which binds any child server controls)
    base.DataBind();

    // With no record, neither the fields nor the child tables are bound.
    if (this.DataSource == null) {
      return;
    }

    // Call databind on each ui element.  This bind raw values to the controls.
    //  Subsequent calls to DataBind will bind formatted display values to the controls
    

    this.SetAddress();
    this.SetAvaliableToStart();
    this.SetCity();
    this.SetCloseTag();
    this.SetEmailAddress();
    this.SetFirstName();
    this.SetHomePhone();
    this.SetImage();
    this.SetJobOpeningID();
    this.SetLastName();
    this.SetOpenTag();
    this.SetSSN();
    this.SetState();
    this.SetWorkPhone();
    this.SetZIP();

    // IsNewRecord is reset on every bind. RecordUniqueId is overwritten only for saved records, so
    // a later Delete or GetRecord uses the key of the record last displayed.
    this.IsNewRecord = true;

    if (this.DataSource.IsCreated) {
      this.IsNewRecord = false;
      this.RecordUniqueId = (this.DataSource.GetID().ToXmlString());
    }
    bool invokeInformDependency = false;

    // Databind the table controls on this row.
    EducationTableControl EducationTableControl = (EducationTableControl)MiscUtils.FindControlRecursively(this, "EducationTableControl");
    // The child tables are loaded and bound only after this row's key has been stored above.
    EducationTableControl.LoadData();
    EducationTableControl.DataBind();
    EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(this, "EmploymentHistoryTableControl");
    EmploymentHistoryTableControl.LoadData();
    EmploymentHistoryTableControl.DataBind();

  }

  public virtual void SetAddress()
  {
    // The pattern for text fields: a stored value is formatted and HTML-encoded. A missing one
    // uses the column's formatted default. Blank text becomes "&nbsp;" so the table cell still
    // renders.
    if (this.DataSource != null && this.DataSource.AddressSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.Address);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.Address.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.Address.Text = JobApplication.Business.ApplicationsTable.Address.Format(JobApplication.Business.ApplicationsTable.Address.DefaultValue);
    }
    if (this.Address.Text == null || this.Address.Text.Trim().Length == 0) {
      this.Address.Text = "&nbsp;";
    }
  }

  public virtual void SetAvaliableToStart()
  {
    // The same pattern as SetAddress, for the AvaliableToStart column.
    if (this.DataSource != null && this.DataSource.AvaliableToStartSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.AvaliableToStart);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.AvaliableToStart.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.AvaliableToStart.Text = JobApplication.Business.ApplicationsTable.AvaliableToStart.Format(JobApplication.Business.ApplicationsTable.AvaliableToStart.DefaultValue);
    }
    if (this.AvaliableToStart.Text == null || this.AvaliableToStart.Text.Trim().Length == 0) {
      this.AvaliableToStart.Text = "&nbsp;";
    }
  }

  public virtual void SetCity()
  {
    // The same pattern as SetAddress, for the City column.
    if (this.DataSource != null && this.DataSource.CitySpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.City);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.City.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.City.Text = JobApplication.Business.ApplicationsTable.City.Format(JobApplication.Business.ApplicationsTable.City.DefaultValue);
    }
    if (this.City.Text == null || this.City.Text.Trim().Length == 0) {
      this.City.Text = "&nbsp;";
    }
  }

  public virtual void SetEmailAddress()
  {
    if (this.DataSource != null && this.DataSource.IsCreated) {
      // Only records that exist in the database get a mailto link. New records fall through to the
      // column's formatted default value.
      string emailValue = System.Web.HttpUtility.HtmlEncode(this.DataSource.Format(JobApplication.Business.ApplicationsTable.EmailAddress));
      string formattedValue = "<a href='mailto:" + emailValue + "'>" + emailValue + "</a>";
      if (formattedValue != null) {
         int maxRowOverflow = 100;
         // Worked numbers: a 60-character address keeps renderLength 60 and its mail link, wrapped
         // in a one-cell table. A 150-character one gets renderLength 100 and shows its first 100
         // characters followed by "...".
         int renderLength = emailValue.Length;

         if (renderLength > 100) {
           renderLength = 100;
           formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
         }

         if (emailValue.Length >= maxRowOverflow) {
           // When the address reaches 100 characters, it is shown truncated inside a rollover
           // link whose mouseover asks PageMethods.GetRecordFieldValue for the full EmailAddress
           // value of this record. The record ID is URL-encoded, and its backslashes are doubled
           // twice, because the ID is embedded three quoting levels deep in JavaScript inside an
           // HTML attribute.
           formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(emailValue.Substring(0, renderLength));
           if (renderLength == 100)
             formattedValue += "...</a>";
           else {
             formattedValue += "</a>";
             formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
           }
         } else {
           if (renderLength == 100) {
             formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, renderLength));
             formattedValue += "...";
           } else
             formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
         }
      }
      this.EmailAddress.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.EmailAddress.Text = JobApplication.Business.ApplicationsTable.EmailAddress.Format(JobApplication.Business.ApplicationsTable.EmailAddress.DefaultValue);
    }
    if (this.EmailAddress.Text == null || this.EmailAddress.Text.Trim().Length == 0) {
      this.EmailAddress.Text = "&nbsp;";
    }
  }

  public virtual void SetFirstName()
  {
    // The same pattern as SetAddress, for the FirstName column.
    if (this.DataSource != null && this.DataSource.FirstNameSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.FirstName);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.FirstName.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.FirstName.Text = JobApplication.Business.ApplicationsTable.FirstName.Format(JobApplication.Business.ApplicationsTable.FirstName.DefaultValue);
    }
    if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0) {
      this.FirstName.Text = "&nbsp;";
    }
  }

  public virtual void SetHomePhone()
  {
    // The same pattern as SetAddress, for the HomePhone column.
    if (this.DataSource != null && this.DataSource.HomePhoneSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.HomePhone);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.HomePhone.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.HomePhone.Text = JobApplication.Business.ApplicationsTable.HomePhone.Format(JobApplication.Business.ApplicationsTable.HomePhone.DefaultValue);
    }
    if (this.HomePhone.Text == null || this.HomePhone.Text.Trim().Length == 0) {
      this.HomePhone.Text = "&nbsp;";
    }
  }

  public virtual void SetImage()
  {
    // The table name, column name and record key are each passed through Page.Encrypt before being
    // placed in the image URL. Without an image, the control is hidden.
    if (this.DataSource != null && this.DataSource.ImageSpecified) {
      this.Image.ImageUrl = this.DataSource.FormatImageUrl(JobApplication.Business.ApplicationsTable.Image, Page.Encrypt("Applications"), Page.Encrypt("Image"), Page.Encrypt(this.DataSource.GetID().ToXmlString()));
      this.Image.Visible = true;
    } else {
      this.Image.Visible = false;
    }
  }

  public virtual void SetJobOpeningID()
  {
    // The same pattern as SetAddress, for the JobOpeningID column.
    if (this.DataSource != null && this.DataSource.JobOpeningIDSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.JobOpeningID);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.JobOpeningID.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.JobOpeningID.Text = JobApplication.Business.ApplicationsTable.JobOpeningID.Format(JobApplication.Business.ApplicationsTable.JobOpeningID.DefaultValue);
    }
    if (this.JobOpeningID.Text == null || this.JobOpeningID.Text.Trim().Length == 0) {
      this.JobOpeningID.Text = "&nbsp;";
    }
  }

  public virtual void SetLastName()
  {
    // The same pattern as SetAddress, for the LastName column.
    if (this.DataSource != null && this.DataSource.LastNameSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.LastName);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.LastName.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.LastName.Text = JobApplication.Business.ApplicationsTable.LastName.Format(JobApplication.Business.ApplicationsTable.LastName.DefaultValue);
    }
    if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0) {
      this.LastName.Text = "&nbsp;";
    }
  }

  public virtual void SetSSN()
  {
    // The same pattern as SetAddress, for the SSN column.
    if (this.DataSource != null && this.DataSource.SSNSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.SSN);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.SSN.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.SSN.Text = JobApplication.Business.ApplicationsTable.SSN.Format(JobApplication.Business.ApplicationsTable.SSN.DefaultValue);
    }
    if (this.SSN.Text == null || this.SSN.Text.Trim().Length == 0) {
      this.SSN.Text = "&nbsp;";
    }
  }

  public virtual void SetState()
  {
    // The same pattern as SetAddress, for the State column.
    if (this.DataSource != null && this.DataSource.StateSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.State);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.State.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.State.Text = JobApplication.Business.ApplicationsTable.State.Format(JobApplication.Business.ApplicationsTable.State.DefaultValue);
    }
    if (this.State.Text == null || this.State.Text.Trim().Length == 0) {
      this.State.Text = "&nbsp;";
    }
  }

  public virtual void SetWorkPhone()
  {
    // The same pattern as SetAddress, for the WorkPhone column.
    if (this.DataSource != null && this.DataSource.WorkPhoneSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.WorkPhone);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.WorkPhone.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.WorkPhone.Text = JobApplication.Business.ApplicationsTable.WorkPhone.Format(JobApplication.Business.ApplicationsTable.WorkPhone.DefaultValue);
    }
    if (this.WorkPhone.Text == null || this.WorkPhone.Text.Trim().Length == 0) {
      this.WorkPhone.Text = "&nbsp;";
    }
  }

  public virtual void SetZIP()
  {
    // The same pattern as SetAddress, for the ZIP column.
    if (this.DataSource != null && this.DataSource.ZIPSpecified) {
      string formattedValue = this.DataSource.Format(JobApplication.Business.ApplicationsTable.ZIP);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      this.ZIP.Text = formattedValue;
    } else {  // Set default value for new or empty reference
      this.ZIP.Text = JobApplication.Business.ApplicationsTable.ZIP.Format(JobApplication.Business.ApplicationsTable.ZIP.DefaultValue);
    }
    if (this.ZIP.Text == null || this.ZIP.Text.Trim().Length == 0) {
      this.ZIP.Text = "&nbsp;";
    }
  }

  public virtual void SetCloseTag()
  {
    this.CloseTag.Text = this.EvaluateFormula("\"</a>\"");
  }

  public virtual void SetOpenTag()
  {
    // This opens an anchor to the ShowApplications page built from ID0. CloseTag must always be
    // set with it, or the row's markup is left unbalanced.
    this.OpenTag.Text = this.EvaluateFormula("\"<a href= '../Applications/ShowApplications.aspx?Applications=\" + ID0 +\"'>\"");
  }

  // Evaluate a formula and return a dataset
  // To customize, override this method in ApplicationsTableControlRow.
  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
  {
    FormulaEvaluator formulaEvaluator = new FormulaEvaluator();
    // A null record argument falls back to this row's DataSource.
    if (dataSourceForEvaluate == null) {
      formulaEvaluator.DataSource = this.DataSource;
    } else {
      //Use the datasource passed to this method for evaluation
      formulaEvaluator.DataSource = dataSourceForEvaluate;
    }
    formulaEvaluator.CallingControl = this;
    object objFormula = formulaEvaluator.Evaluate(formula);
    // A null result renders as an empty string. A format is applied only when one is given.
    if (objFormula == null) {
      return "";
    } else if (format != null) {
      return BaseFormulaUtils.Format(objFormula, format);
    } else {
      return objFormula.ToString();
    }
  }

  public virtual string EvaluateFormula(string formula)
  {
    return this.EvaluateFormula(formula, this.DataSource, null);
  }

  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
  {
    return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
  }

  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void RegisterPostback()
  {
    
  }

  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void SaveData()
  {
    // 1. Load the existing record from the database. Since we save the entire record, this ensures 
    // that fields that are not displayed also properly initialized.
    this.LoadData();

    // 2. Validate the data.  Override in ApplicationsTableControlRow to add custom validation.
    this.Validate();

    // 3. Set the values in the record with data from UI controls.  Action in ApplicationsTableControlRow
    this.GetUIData();

    // 4. Save in the database.
    //    We should not save the record if the data did not change. This
    //    will save a database hit and avoid triggering any database triggers.
    if (this.DataSource.IsAnyValueChanged) {
      // Save record to database but do not commit.
      // Auto generated ID is available after saving for use by child (dependent) records.
      this.DataSource.Save();
      ((ApplicationsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).DataChanged = true;
      ((ApplicationsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).ResetData = true;
    }
    // Any custom business rules to DataSource which should be included into Audit Trail need to be implemented in the Save method of ApplicationsRecord
    this.DataChanged = true;
    // Both flags are set even when nothing was saved, so the row is always re-read in PreRender.
    this.ResetData = true;
  // Save data for children controls. This ensures that the cache is flushed, if necessary.
    EducationTableControl EducationTableControl = (EducationTableControl)MiscUtils.FindControlRecursively(this, "EducationTableControl");
    // Children are saved after this record, once the generated ID exists.
    EducationTableControl.SaveData();
    EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(this, "EmploymentHistoryTableControl");
    EmploymentHistoryTableControl.SaveData();
  }

  // Get data from the UI controls and populate the dataSource
  public virtual void GetUIData()
  {
    
    // Every Get method in this class is empty, so here no UI value reaches the record. Derived
    // classes supply them.
    GetAddress();
    GetAvaliableToStart();
    GetCity();
    GetEmailAddress();
    GetFirstName();
    GetHomePhone();
    GetJobOpeningID();
    GetLastName();
    GetSSN();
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
  

  public virtual WhereClause CreateWhereClause()
  {
    // to customize, override this method in ApplicationsTableControlRow.
    return null;
  }

  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void Validate()
  {
  }

  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void Delete()
  {
    // A record never saved has no key, so there is nothing to delete.
    if (this.IsNewRecord) { return; }

    // The key comes from the XML form stored in view state by DataBind, not from DataSource.
    KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
    JobApplication.Business.ApplicationsTable.DeleteRecord(pk);
    ((ApplicationsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).DataChanged = true;
    ((ApplicationsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).ResetData = true;
  }

  // To customize, override this method in ApplicationsTableControlRow.
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try {
      DbUtils.StartTransaction();
    
      //  Register the event handlers.
      this.RegisterPostback();
    
      // The return still runs the finally block, so the transaction is always ended. When the page
      // already has an error, the row keeps its posted state instead of being reloaded.
      if (this.Page.ErrorOnPage) {
        return;
      }
    
      // The row reloads only on a refresh or when a flag asks for it. Otherwise the controls keep
      // what view state restored.
      if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData) {
        this.LoadData();
        this.DataBind();
      }
  }
    catch (Exception ex) {
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  // To customize, override this method in ApplicationsTableControlRow.
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    // The flag travels as a string. When it is missing or empty, the default of true is kept.
    // Boolean.Parse throws on any text other than True or False.
    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0) {
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    }
    String tempCheckSum = (String)this.ViewState["CheckSum"];
    // An empty checksum is not restored, so the field stays null.
    if (tempCheckSum != null && tempCheckSum.Length > 0) {
      this.CheckSum = tempCheckSum;
    }
  }

  // To customize, override this method in ApplicationsTableControlRow.
  protected override object SaveViewState()
  {
    // These values must be written before base.SaveViewState runs, or they would not be persisted.
    this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    this.ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }


  // Generate the event handling functions for button and key press events.
  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void ApplicationsRowCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    // {PK} is replaced with this row's key, first by the row and then by the page. If the record
    // cannot be found, the placeholder makes EvaluateExpressions throw, and the click ends with an
    // alert and no redirect.
    string url = "../Applications/AddApplications.aspx?Applications={PK}";

    // If this button causes validaton, then evaluate the validators.
    bool isPageValid = true;
    bool shouldInvokeCancelScript = false;

    try {
      DbUtils.StartTransaction();
      

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      // On failure, isPageValid turns false, so no redirect happens and the alert is shown on this
      // page.
      this.Page.RollBackTransaction(sender);
      isPageValid = false;
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
    finally {
      DbUtils.EndTransaction();
    }

    // The redirect runs outside the try block. Response.Redirect ends the response by throwing
    // ThreadAbortException, which the catch above would otherwise report as an error and roll
    // back.
    if (isPageValid) {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    } else if (shouldInvokeCancelScript) {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.CloseWindow(true);
    }
  }

  // Generate the event handling functions for button and key press events.
  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void ApplicationsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

      // A browser refresh resubmits the delete postback, so the delete is skipped then. The
      // transaction is still committed.
      if (!this.Page.IsPageRefresh) {
        this.Delete();
      }

      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  // Generate the event handling functions for button and key press events.
  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void ApplicationsRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    // The same {PK} substitution is used as for Copy, pointing to the edit page.
    string url = "../Applications/EditApplications.aspx?Applications={PK}";

    // If this button causes validaton, then evaluate the validators.
    bool isPageValid = true;
    bool shouldInvokeCancelScript = false;

    try {
      DbUtils.StartTransaction();
      

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      isPageValid = false;
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
    finally {
      DbUtils.EndTransaction();
    }

    if (isPageValid) {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    } else if (shouldInvokeCancelScript) {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.CloseWindow(true);
    }
  }

  // Generate the event handling functions for button and key press events.
  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void ApplicationsRowExpandCollapseRowButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      Control expandRowControl;
      // The as cast yields null when the parent is missing, and the next line then throws into the
      // catch below.
      ApplicationsTableControl ctrl = (BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl") as ApplicationsTableControl);
     
      ApplicationsTableControlRow[] rows = ctrl.GetRecordControls();
      foreach (ApplicationsTableControlRow rctl in rows)
      {
        expandRowControl = MiscUtils.FindControlRecursively(rctl, "ApplicationsTableControlAltRow");
        if (expandRowControl != null)
        {
          // Only the row whose button was clicked toggles its alternate row. Every row's icon is
          // then refreshed to match its own visibility.
          if (sender == rctl.ApplicationsRowExpandCollapseRowButton)
          {
            expandRowControl.Visible = (expandRowControl.Visible == false);
          }
          if (expandRowControl.Visible)
          {
            rctl.ApplicationsRowExpandCollapseRowButton.ImageUrl = "../Images/icon_expandcollapserow.gif";
          }
          else
          {
            rctl.ApplicationsRowExpandCollapseRowButton.ImageUrl = "../Images/icon_expandcollapserow2.gif";
          }
        }
        else
        {
          // If a row has no ApplicationsTableControlAltRow, the user is sent to the configuration
          // page. The redirect's ThreadAbortException lands in the catch below.
          this.Page.Response.Redirect("../Shared/ConfigureCollapseExpandRowBtn.aspx");
        }

      }
      // This marks the row for reload in PreRender. No transaction is opened, since nothing is
      // written.
      this.DataChanged = true;
    }
    catch (Exception ex) {
      this.Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  // Generate the event handling functions for button and key press events.
  // To customize, override this method in ApplicationsTableControlRow.
  public virtual void ApplicationsRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    // The same {PK} substitution is used as for Copy, pointing to the read-only page.
    string url = "../Applications/ShowApplications.aspx?Applications={PK}";

    // If this button causes validaton, then evaluate the validators.
    bool isPageValid = true;
    bool shouldInvokeCancelScript = false;

    try {
      DbUtils.StartTransaction();
      

      url = this.ModifyRedirectUrl(url, "", false);
      url = this.Page.ModifyRedirectUrl(url, "", false);
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      isPageValid = false;
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
    finally {
      DbUtils.EndTransaction();
    }

    if (isPageValid) {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.Response.Redirect(url);
    } else if (shouldInvokeCancelScript) {
      this.Page.ShouldSaveControlsToSession = true;
      this.Page.CloseWindow(true);
    }
  }

#endregion 

  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    // URL placeholders are resolved by the page, with this row as the source of record values.
    return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    JobApplication.Business.ApplicationsRecord rec = null;
    // Any failure to obtain the record is swallowed here, so the placeholder check below decides
    // whether the redirect can go ahead.
    try {
      rec = this.GetRecord();
    }
    catch (Exception) {
      // On error, evaluate expressions using null value
    }
    // A missing record is fatal only when the URL still holds a "{...}" placeholder. A URL without
    // one is evaluated with a null record.
    if (rec == null && url.IndexOf("{") >= 0) {
      throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
    }
    return this.EvaluateExpressions(url, arg, rec, bEncrypt);
  }

  // To customize, override this method in ApplicationsTableControlRow.
  public virtual JobApplication.Business.ApplicationsRecord GetRecord()
  {
    // Lookup order is the in-memory record, then a database read by the stored key. With neither,
    // an exception is thrown.
    if (this.DataSource != null) {
      return this.DataSource;
    }

    if (this.RecordUniqueId != null)
    {
      return JobApplication.Business.BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
    }

    throw new Exception(this.Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));

  }

  public new BaseApplicationPage Page
  {
    get {
      // This hides the base Page property. The cast throws if the control sits on a page that does
      // not derive from BaseApplicationPage.
      return ((BaseApplicationPage)base.Page);
    }
  }
}

#endregion  //Class BaseApplicationsTableControlRow

}
