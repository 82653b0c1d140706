/*
 * Shows one Applications record as a read-only row of Literal controls nested under a job-opening
 * row, and can save or delete that record. The row's record id lives in view state. When a refresh
 * or a change flag asks for it, PreRender calls LoadData inside a database transaction to fetch
 * the record or create an empty one. It then calls DataBind, whose Set methods write each field
 * into its Literal. SaveData and Delete work on the same id and flag the enclosing
 * ApplicationsTableControl so it reloads too. IsNewRecord and CheckSum are carried across
 * postbacks by the view-state overrides.
 */
using System;
using BaseClasses.Utils;
using JobApplication.Business;
using Utils = BaseClasses.Utils;

namespace JobApplication.UI.Controls.ShowJobOpeningsTableInTable {
  #region Section 1: Class declaration, event handlers and our public methods
  /// <summary>
  /// Holds all of the row's behavior; ApplicationsTableControlRow derives from it without adding
  /// members.
  /// </summary>
  public class BaseApplicationsTableControlRow : BaseApplicationRecordControl {
    /// <summary>
    /// Wires the lifecycle handlers; Control_Init does nothing here and is a virtual hook for
    /// subclasses.
    /// </summary>
    public BaseApplicationsTableControlRow() {
      this.Init += new System.EventHandler(this.Control_Init);
      this.Load += new System.EventHandler(this.Control_Load);
      this.PreRender += new System.EventHandler(this.Control_PreRender);
    }
    
    protected virtual void Control_Init(System.Object sender, System.EventArgs e) {
    }
    
    protected virtual void Control_Load(System.Object sender, System.EventArgs e) {
      // Registers the page's client-side focus scripts for this row on every load, postbacks
      // included.
      this.Page.LoadFocusScripts(this);
    }
    
    public virtual void LoadData() {
      // A null or empty id means there is no stored record: a fresh, unsaved ApplicationsRecord is
      // used instead, so DataBind shows the column defaults.
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
        this.DataSource = JobApplication.Business.ApplicationsTable.GetRecord(this.RecordUniqueId, true);
      }
      else {
        this.DataSource = new JobApplication.Business.ApplicationsRecord();
      }
      
    }
    
    public override void DataBind() {
      base.DataBind();
      // Without a record nothing is formatted, and IsNewRecord keeps whatever value it had before.
      if (this.DataSource == null) {
        return ;
      }
      
      // For each field, check to see if a value is specified.  If a value is specified,
      // then format the value for display.  If no value is specified, then format the null value
      // for display.
      this.SetAddress();
      this.SetAvaliableToStart();
      this.SetCity();
      this.SetEmailAddress();
      this.SetFirstName();
      this.SetHomePhone();
      this.SetImage();
      this.SetLastName();
      this.SetSSN();
      this.SetState();
      this.SetWorkPhone();
      this.SetZIP();
      
      // A record counts as new until it reports IsCreated. A created record also refreshes
      // RecordUniqueId with its key serialized as XML, the same form that LoadData, GetRecord and
      // Delete read back.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated) {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
    }
    
    /// <summary>
    /// Pattern shared by every Set method. A specified value is formatted by the record and
    /// HTML-encoded, because a Literal writes its text unescaped. An unspecified value shows the
    /// column's default value, formatted but not encoded. A result that is null or only whitespace
    /// becomes a non-breaking space so the cell still renders.
    /// </summary>
    public virtual void SetAddress() {
      if (this.DataSource != null && this.DataSource.AddressSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.Address);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.Address.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.Address.Text = ApplicationsTable.Address.Format(ApplicationsTable.Address.DefaultValue);
      }
      
      if (this.Address.Text == null || this.Address.Text.Trim().Length == 0) {
        this.Address.Text = "&nbsp;";
      }
    }
    
    public virtual void SetAvaliableToStart() {
      if (this.DataSource != null && this.DataSource.AvaliableToStartSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.AvaliableToStart);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.AvaliableToStart.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.AvaliableToStart.Text = ApplicationsTable.AvaliableToStart.Format(ApplicationsTable.AvaliableToStart.DefaultValue);
      }
      
      if (this.AvaliableToStart.Text == null || this.AvaliableToStart.Text.Trim().Length == 0) {
        this.AvaliableToStart.Text = "&nbsp;";
      }
    }
    
    public virtual void SetCity() {
      if (this.DataSource != null && this.DataSource.CitySpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.City);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.City.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.City.Text = ApplicationsTable.City.Format(ApplicationsTable.City.DefaultValue);
      }
      
      if (this.City.Text == null || this.City.Text.Trim().Length == 0) {
        this.City.Text = "&nbsp;";
      }
    }
    
    /// <summary>
    /// Works like SetAddress, but a long value is cut to 100 characters and wrapped in a rollover
    /// link that fetches the full value from the server. Example: a 150-character encoded value
    /// keeps its first 100 characters plus "..." inside the link. A value of exactly 100 characters
    /// also gets the link and "...". A 99-character value is shown as it is.
    /// </summary>
    public virtual void SetEmailAddress() {
      if (this.DataSource != null && this.DataSource.EmailAddressSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.EmailAddress);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        if (formattedValue != null) {
          // formattedValueLength is the number of characters kept: the encoded length, capped at
          // 100.
          int maxLength = 100;
          int formattedValueLength = formattedValue.Length;
          if (formattedValueLength > 100)
          {
            formattedValueLength = 100;
          }
          
          // Truncate and wrap inside a popup anchor tag if the formatted value is too long
          if (formattedValue.Length >= maxLength) {
            // On hover, the anchor passes delayRolloverPopup a call to
            // PageMethods.GetRecordFieldValue for this record's EmailAddress column, with a delay
            // argument of 500. The record id is URL-encoded, and each backslash becomes four so it
            // survives the nested quoted JavaScript strings. The kept text is encoded again for
            // display.
            formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,formattedValueLength));
            if (formattedValueLength == 100) {
              formattedValue += "...</a>";
            }
            else {
              formattedValue += "</a>";
            }
          }
          else {
            if (formattedValueLength == 100) {
              formattedValue = Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,formattedValueLength));
              formattedValue += "...";
            }
          }
        }
        
        this.EmailAddress.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.EmailAddress.Text = ApplicationsTable.EmailAddress.Format(ApplicationsTable.EmailAddress.DefaultValue);
      }
      
      if (this.EmailAddress.Text == null || this.EmailAddress.Text.Trim().Length == 0) {
        this.EmailAddress.Text = "&nbsp;";
      }
    }
    
    public virtual void SetFirstName() {
      if (this.DataSource != null && this.DataSource.FirstNameSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.FirstName);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.FirstName.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.FirstName.Text = ApplicationsTable.FirstName.Format(ApplicationsTable.FirstName.DefaultValue);
      }
      
      if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0) {
        this.FirstName.Text = "&nbsp;";
      }
    }
    
    public virtual void SetHomePhone() {
      if (this.DataSource != null && this.DataSource.HomePhoneSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.HomePhone);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.HomePhone.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.HomePhone.Text = ApplicationsTable.HomePhone.Format(ApplicationsTable.HomePhone.DefaultValue);
      }
      
      if (this.HomePhone.Text == null || this.HomePhone.Text.Trim().Length == 0) {
        this.HomePhone.Text = "&nbsp;";
      }
    }
    
    /// <summary>
    /// Uses the same truncation and rollover link as SetEmailAddress, aimed at the Image column.
    /// The value ends up as formatted text in a Literal, not as a rendered picture.
    /// </summary>
    public virtual void SetImage() {
      if (this.DataSource != null && this.DataSource.ImageSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.Image);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        if (formattedValue != null) {
          int maxLength = 100;
          int formattedValueLength = formattedValue.Length;
          if (formattedValueLength > 100)
          {
            formattedValueLength = 100;
          }
          
          // Truncate and wrap inside a popup anchor tag if the formatted value is too long
          if (formattedValue.Length >= maxLength) {
            formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Image\\\", \\\"Image\\\", \\\"Image\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,formattedValueLength));
            if (formattedValueLength == 100) {
              formattedValue += "...</a>";
            }
            else {
              formattedValue += "</a>";
            }
          }
          else {
            if (formattedValueLength == 100) {
              formattedValue = Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,formattedValueLength));
              formattedValue += "...";
            }
          }
        }
        
        this.Image.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.Image.Text = ApplicationsTable.Image.Format(ApplicationsTable.Image.DefaultValue);
      }
      
      if (this.Image.Text == null || this.Image.Text.Trim().Length == 0) {
        this.Image.Text = "&nbsp;";
      }
    }
    
    public virtual void SetLastName() {
      if (this.DataSource != null && this.DataSource.LastNameSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.LastName);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.LastName.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.LastName.Text = ApplicationsTable.LastName.Format(ApplicationsTable.LastName.DefaultValue);
      }
      
      if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0) {
        this.LastName.Text = "&nbsp;";
      }
    }
    
    public virtual void SetSSN() {
      if (this.DataSource != null && this.DataSource.SSNSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.SSN);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.SSN.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.SSN.Text = ApplicationsTable.SSN.Format(ApplicationsTable.SSN.DefaultValue);
      }
      
      if (this.SSN.Text == null || this.SSN.Text.Trim().Length == 0) {
        this.SSN.Text = "&nbsp;";
      }
    }
    
    public virtual void SetState() {
      if (this.DataSource != null && this.DataSource.StateSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.State);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.State.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.State.Text = ApplicationsTable.State.Format(ApplicationsTable.State.DefaultValue);
      }
      
      if (this.State.Text == null || this.State.Text.Trim().Length == 0) {
        this.State.Text = "&nbsp;";
      }
    }
    
    public virtual void SetWorkPhone() {
      if (this.DataSource != null && this.DataSource.WorkPhoneSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.WorkPhone);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.WorkPhone.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.WorkPhone.Text = ApplicationsTable.WorkPhone.Format(ApplicationsTable.WorkPhone.DefaultValue);
      }
      
      if (this.WorkPhone.Text == null || this.WorkPhone.Text.Trim().Length == 0) {
        this.WorkPhone.Text = "&nbsp;";
      }
    }
    
    public virtual void SetZIP() {
      if (this.DataSource != null && this.DataSource.ZIPSpecified) {
        string formattedValue = this.DataSource.Format(ApplicationsTable.ZIP);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.ZIP.Text = formattedValue;
      }
      else {  // Null or empty value, check to see if we have to override the display text
        this.ZIP.Text = ApplicationsTable.ZIP.Format(ApplicationsTable.ZIP.DefaultValue);
      }
      
      if (this.ZIP.Text == null || this.ZIP.Text.Trim().Length == 0) {
        this.ZIP.Text = "&nbsp;";
      }
    }
    
    /// <summary>
    /// Evaluates a formula against a record and returns it as text. A new FormulaEvaluator is bound
    /// to this control and to the given record, or to this row's DataSource when none is given. A
    /// null result gives an empty string. Otherwise a non-null format goes through
    /// BaseFormulaUtils.Format, and a null format falls back to ToString.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format) {
      FormulaEvaluator eval = new FormulaEvaluator();
      if (dataSourceForEvaluate == null) {
        eval.DataSource = this.DataSource;
      }
      else {
        eval.DataSource = dataSourceForEvaluate;
      }
      eval.CallingControl = this;
      
      object val = eval.Evaluate(formula);
      if (val == null) {
        return "";
      }
      else if (format != null) {
        return JobApplication.Data.BaseFormulaUtils.Format(val, format);
      }
      else {
        return val.ToString();
      }
    }
    
    /// <summary>
    /// These shorthand overloads pass a null format, so their results come back through ToString.
    /// </summary>
    public virtual string EvaluateFormula(string formula) {
      return this.EvaluateFormula(formula, (BaseClasses.Data.BaseRecord)(this.DataSource), null);
    }
    
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate) {
      return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }
    
    /// <summary>
    /// Empty hook that Control_PreRender calls before any reload.
    /// </summary>
    public virtual void RegisterPostback() {
    }
    
    /// <summary>
    /// Writes the row back to the database. The record is reloaded first by id, or created empty,
    /// and then tied to the enclosing job-opening row, whose data is loaded if still missing.
    /// Saving happens only when some value changed, and then the enclosing ApplicationsTableControl
    /// is flagged to reload. This row is flagged either way, so its PreRender rebinds it.
    /// </summary>
    public virtual void SaveData() {
      this.LoadData();
      ApplicationsTableControl containerAsApplicationsTableControl = (ApplicationsTableControl)(Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl"));
      
      JobOpeningsTableControlRow containerAsJobOpeningsTableControlRow;
      containerAsJobOpeningsTableControlRow = (JobOpeningsTableControlRow)(Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControlRow"));
      if (containerAsJobOpeningsTableControlRow != null && containerAsJobOpeningsTableControlRow.DataSource == null) {
        containerAsJobOpeningsTableControlRow.LoadData();
      }
      
      // Checked again after the load attempt, since LoadData may still leave the parent without a
      // record; the localized Err:NoParentRecId message is then thrown.
      if (containerAsJobOpeningsTableControlRow == null || containerAsJobOpeningsTableControlRow.DataSource == null) {
        throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
      }
      
      // The foreign key is set before Validate and GetUIData run, so overrides of either already
      // see it.
      this.DataSource.JobOpeningID = containerAsJobOpeningsTableControlRow.DataSource.ID0;
      this.Validate();
      this.GetUIData();
      if (this.DataSource.IsAnyValueChanged) {
        this.DataSource.Save();
        containerAsApplicationsTableControl.DataChanged = true;
        containerAsApplicationsTableControl.ResetData = true;
      }
      
      this.DataChanged = true;
      this.ResetData = true;
    }
    
    /// <summary>
    /// Calls one Get hook per displayed field, in the same order as DataBind's Set calls.
    /// </summary>
    public virtual void GetUIData() {
      this.GetAddress();
      this.GetAvaliableToStart();
      this.GetCity();
      this.GetEmailAddress();
      this.GetFirstName();
      this.GetHomePhone();
      this.GetImage();
      this.GetLastName();
      this.GetSSN();
      this.GetState();
      this.GetWorkPhone();
      this.GetZIP();
    }
    
    /// <summary>
    /// Each Get method is an empty virtual hook for copying a field from the UI into DataSource. As
    /// they stand, SaveData copies no UI values, because the Literals are display-only.
    /// </summary>
    public virtual void GetAddress() {
    }
    
    public virtual void GetAvaliableToStart() {
    }
    
    public virtual void GetCity() {
    }
    
    public virtual void GetEmailAddress() {
    }
    
    public virtual void GetFirstName() {
    }
    
    public virtual void GetHomePhone() {
    }
    
    public virtual void GetImage() {
    }
    
    public virtual void GetLastName() {
    }
    
    public virtual void GetSSN() {
    }
    
    public virtual void GetState() {
    }
    
    public virtual void GetWorkPhone() {
    }
    
    public virtual void GetZIP() {
    }
    
    /// <summary>
    /// Always returns null; this row builds no filter of its own.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause() {
      return null;
    }
    
    /// <summary>
    /// Empty hook that SaveData calls before GetUIData.
    /// </summary>
    public virtual void Validate() {
    }
    
    /// <summary>
    /// A row that was never saved has nothing to delete. Otherwise the key is parsed back from the
    /// XML id stored by DataBind, the record is removed, and the enclosing ApplicationsTableControl
    /// is flagged to reload.
    /// </summary>
    public virtual void Delete() {
      if (this.IsNewRecord) {
        return ;
      }
      
      BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
      JobApplication.Business.ApplicationsTable.DeleteRecord(pk);
      ApplicationsTableControl parentControl = ((ApplicationsTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")));
      parentControl.DataChanged = true;
      parentControl.ResetData = true;
    }
    
    /// <summary>
    /// Reloads and rebinds only when the page has no error and a refresh or either change flag asks
    /// for it, so an untouched row is not read from the database again.
    /// </summary>
    protected virtual void Control_PreRender(System.Object sender, System.EventArgs e) {
      try {
        // The transaction covers RegisterPostback, LoadData and DataBind; the finally block ends
        // it even when one of them throws.
        DbUtils.StartTransaction();
        this.RegisterPostback();
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }
        
      }
      catch (Exception ex) {
        // Any failure is shown to the user as a JavaScript alert instead of propagating up the
        // page lifecycle.
        Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {
        DbUtils.EndTransaction();
      }
      
    }
    
    /// <summary>
    /// Restores only what SaveViewState wrote: IsNewRecord as the string form of a bool, and
    /// CheckSum. Missing or empty entries leave the current values in place.
    /// </summary>
    protected override void LoadViewState(object savedState) {
      base.LoadViewState(savedState);
      string isNewRecord = (string)ViewState["IsNewRecord"];
      if (isNewRecord != null && isNewRecord.Length > 0) {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }
      
      string orPk = (string)ViewState["CheckSum"];
      if (orPk != null && orPk.Length > 0) {
        this.CheckSum = orPk;
      }
      
    }
    
    /// <summary>
    /// The flags are stored before base.SaveViewState runs so they are included in the state it
    /// returns.
    /// </summary>
    protected override object SaveViewState() {
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;
      return base.SaveViewState();
    }
    
    #region "Properties"
    
    /// <summary>
    /// PreviousUIData, TotalPages, PageIndex, DisplayLastPage and SelectedParentKeyValue are plain
    /// holders for the current request; none of them is written to view state.
    /// </summary>
    System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    public virtual System.Collections.Hashtable PreviousUIData {
      get {
        return this._PreviousUIData;
      }
      set {
        this._PreviousUIData = value;
      }
    }
    
    /// <summary>
    /// Starts true and is carried across postbacks by the view-state overrides; Delete relies on it
    /// to skip unsaved rows.
    /// </summary>
    bool _IsNewRecord = true;
    public virtual bool IsNewRecord {
      get {
        return this._IsNewRecord;
      }
      set {
        this._IsNewRecord = value;
      }
    }
    
    /// <summary>
    /// DataChanged and ResetData start false on each request; SaveData sets both so that
    /// Control_PreRender reloads the row.
    /// </summary>
    bool _DataChanged = false;
    public virtual bool DataChanged {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }
    
    bool _ResetData = false;
    public virtual bool ResetData {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }
    
    /// <summary>
    /// Stored in ViewState directly, so the id survives postbacks without help from the override
    /// methods.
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
    /// Not persisted: after a postback it stays null until LoadData runs or a caller assigns it.
    /// </summary>
    JobApplication.Business.ApplicationsRecord _DataSource = null;
    public JobApplication.Business.ApplicationsRecord DataSource {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }
    
    /// <summary>
    /// Only carried through view state in this class; no code here computes it.
    /// </summary>
    string _checkSum;
    public virtual string CheckSum {
      get {
        return this._checkSum;
      }
      set {
        this._checkSum = value;
      }
    }
    
    int _TotalPages;
    public virtual int TotalPages {
      get {
        return this._TotalPages;
      }
      set {
        this._TotalPages = value;
      }
    }
    
    int _PageIndex;
    public virtual int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }
    
    bool _DisplayLastPage;
    public virtual bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }
    
    protected BaseClasses.Data.KeyValue selectedParentKeyValue;
    public BaseClasses.Data.KeyValue SelectedParentKeyValue {
      get {
        return this.selectedParentKeyValue;
      }
      set {
        this.selectedParentKeyValue = value;
      }
    }
    
    #endregion
    
    #region "Helper Properties"
    
    /// <summary>
    /// Every helper property searches the child controls by id again on each access, with no
    /// caching, and casts the match to Literal.
    /// </summary>
    public System.Web.UI.WebControls.Literal Address {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Address"));
      }
    }
    
    public System.Web.UI.WebControls.Literal AvaliableToStart {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AvaliableToStart"));
      }
    }
    
    public System.Web.UI.WebControls.Literal City {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "City"));
      }
    }
    
    public System.Web.UI.WebControls.Literal EmailAddress {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmailAddress"));
      }
    }
    
    public System.Web.UI.WebControls.Literal FirstName {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "FirstName"));
      }
    }
    
    public System.Web.UI.WebControls.Literal HomePhone {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "HomePhone"));
      }
    }
    
    public System.Web.UI.WebControls.Literal Image {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Image"));
      }
    }
    
    public System.Web.UI.WebControls.Literal LastName {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "LastName"));
      }
    }
    
    public System.Web.UI.WebControls.Literal SSN {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SSN"));
      }
    }
    
    public System.Web.UI.WebControls.Literal State {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "State"));
      }
    }
    
    public System.Web.UI.WebControls.Literal WorkPhone {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "WorkPhone"));
      }
    }
    
    public System.Web.UI.WebControls.Literal ZIP {
      get {
        return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ZIP"));
      }
    }
    #endregion
    
    /// <summary>
    /// Hands the url to the page's expression evaluator, with this row as the context.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
      return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
    
    /// <summary>
    /// Looks up the row's record and treats any failure as no record. A url containing "{" needs a
    /// record, so without one the localized Err:RecDataSrcNotInitialized error is thrown. A url
    /// without braces goes to the record-taking overload even when the record is null.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt) {
      JobApplication.Business.ApplicationsRecord rec = null;
      try {
        rec = this.GetRecord();
      }
      catch (System.Exception) {
      }
      
      if (rec == null && url.IndexOf("{") >= 0) {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
      }
      
      return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    
    /// <summary>
    /// Prefers the bound DataSource, then fetches by RecordUniqueId, then returns null. Unlike
    /// LoadData, only a null id is ruled out here, not an empty one.
    /// </summary>
    public virtual JobApplication.Business.ApplicationsRecord GetRecord() {
      if (this.DataSource != null) {
        return this.DataSource;
      }
      
      if ((this.RecordUniqueId != null)) {
        return JobApplication.Business.ApplicationsTable.GetRecord(this.RecordUniqueId, true);
      }
      
      return null;
    }
    
    /// <summary>
    /// Hides the base Page property to expose BaseApplicationPage members such as LoadFocusScripts
    /// and GetResourceValue; the cast throws if the hosting page is of another type.
    /// </summary>
    public new BaseApplicationPage Page {
      get {
        return ((BaseApplicationPage)(base.Page));
      }
    }
  }
  
  #endregion
}
