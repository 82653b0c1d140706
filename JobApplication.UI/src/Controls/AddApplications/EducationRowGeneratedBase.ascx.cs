/*
 * A table row for one education record that belongs to an application: it loads the record, shows
 * it in eight text boxes, and writes the edited text back into it. LoadData either fetches the
 * record by the key kept in view state or creates a blank one. DataBind then fills each box from
 * pending UI data, the record's value, or the column default. SaveData links the row to the page's
 * ApplicationsRecordControl record and saves only when a value changed. The DataChanged and
 * ResetData flags on this row and on the parent EducationTableControl make PreRender reload and
 * rebind the row inside a transaction.
 */
namespace JobApplication.UI.Controls.AddApplications
{
  #region Using Directives
  
  using System;

  using BaseClasses.Data;	
  using BaseClasses.Utils;

  using JobApplication.Data;
  using JobApplication.UI;
  using JobApplication.Business;
  
  #endregion

  /// <summary>
  /// The BaseEducationTableControlRow class is the base class for the 
  /// EducationTableControlRow control. It is responsible for
  /// loading data into the controls on the
  /// EducationTableControlRow. The data record
  /// is specified by the DataSource property. After the data is loaded, a call to
  /// DataBind() will display the record in the user interface controls. 
  /// </summary>
  /// 

  public class BaseEducationTableControlRow : JobApplication.UI.BaseApplicationRecordControl
  {
    #region Initialisation Code
    /////////////////////////////////////////////////////////////////

    public BaseEducationTableControlRow()
    {
      // The handlers are attached in the constructor so they are in place before Init fires. Load
      // wires up the button and text events, and PreRender does the reload and rebind.
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      
    }

    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      this.Page.LoadFocusScripts(this);
    
      // Setup the button events.
      EducationRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
      // The onClick attribute added above returns the result of the browser confirm. If the user
      // cancels the prompt, no postback is sent and this server handler never runs.
      EducationRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.EducationRowDeleteButton_Click);
      
      // The TextChanged handlers further down are empty virtual hooks; a subclass overrides them
      // to react to edits.
      this.AttendedFrom.TextChanged += this.AttendedFrom_TextChanged;
      this.AttendedTo.TextChanged += this.AttendedTo_TextChanged;
      this.CreditHoursCompleted.TextChanged += this.CreditHoursCompleted_TextChanged;
      this.Graduate.TextChanged += this.Graduate_TextChanged;
      this.Major.TextChanged += this.Major_TextChanged;
      this.Minor.TextChanged += this.Minor_TextChanged;
      this.SchoolLocation.TextChanged += this.SchoolLocation_TextChanged;
      this.SchoolName.TextChanged += this.SchoolName_TextChanged;
    }
    #endregion

/// <summary>
/// A missing or empty RecordUniqueId means there is no stored row. In that case a new, unsaved
/// EducationRecord is used, so DataSource is never null once this returns.
/// </summary>
public virtual void LoadData()
    {
      if(RecordUniqueId != null && RecordUniqueId.Length > 0)
      {
        this.DataSource = EducationTable.GetRecord(RecordUniqueId, true);
        return;
      }
      this.DataSource = new EducationRecord();
    }

    #region DataBinding Methods

    public override void DataBind()
    {
      // The base binding runs first. Without a DataSource none of the setters can read values, so
      // binding stops there.
      base.DataBind();

      // Make sure that the DataSource has been set.
      if(this.DataSource == null) {
        return;
      }

      // Each setter is independent, so their order does not matter. Each one decides its own
      // source for the text.
      this.SetAttendedFrom();
      this.SetAttendedTo();
      this.SetCreditHoursCompleted();
      this.SetGraduate();
      this.SetMajor();
      this.SetMinor();
      this.SetSchoolLocation();
      this.SetSchoolName();

      // IsNewRecord is reset on every bind and cleared only for a record that already exists in
      // storage. Storing its ID as XML lets a later LoadData or Delete find it again, so a row
      // that has just been saved stops counting as new on its next bind.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated)
      {
        IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }
    }

    /// <summary>
    /// The text comes from one of three sources, in this order: PreviousUIData keyed by the text
    /// box ID, then the record's formatted value when the field is specified, then the column's
    /// formatted default. For example, if PreviousUIData holds "2010" for this box, "2010" is shown
    /// even when the record stores another value.
    /// </summary>
    public virtual void SetAttendedFrom()
    {
      // Check the value from the previous UI data (in case it came from SaveData method from the inherited instance. 
      if(this.PreviousUIData.ContainsKey(this.AttendedFrom.ID)) {
        this.AttendedFrom.Text = this.PreviousUIData[this.AttendedFrom.ID].ToString();
        return;
      }
      // A setter can also be called outside DataBind, so DataSource is checked for null again
      // here.
      if (this.DataSource != null && DataSource.AttendedFromSpecified)
      {
        string formattedValue = this.DataSource.Format(EducationTable.AttendedFrom);
        this.AttendedFrom.Text = formattedValue;
        
        return;
      }
      this.AttendedFrom.Text = EducationTable.AttendedFrom.Format(EducationTable.AttendedFrom.DefaultValue);
    }

    /// <summary>
    /// This and each setter below follow the same three-step order as SetAttendedFrom, each for its
    /// own column.
    /// </summary>
    public virtual void SetAttendedTo()
    {
      // Check the value from the previous UI data (in case it came from SaveData method from the inherited instance. 
      if(this.PreviousUIData.ContainsKey(this.AttendedTo.ID)) {
        this.AttendedTo.Text = this.PreviousUIData[this.AttendedTo.ID].ToString();
        return;
      }
      if (this.DataSource != null && DataSource.AttendedToSpecified)
      {
        string formattedValue = this.DataSource.Format(EducationTable.AttendedTo);
        this.AttendedTo.Text = formattedValue;
        
        return;
      }
      this.AttendedTo.Text = EducationTable.AttendedTo.Format(EducationTable.AttendedTo.DefaultValue);
    }

    public virtual void SetCreditHoursCompleted()
    {
      // Check the value from the previous UI data (in case it came from SaveData method from the inherited instance. 
      if(this.PreviousUIData.ContainsKey(this.CreditHoursCompleted.ID)) {
        this.CreditHoursCompleted.Text = this.PreviousUIData[this.CreditHoursCompleted.ID].ToString();
        return;
      }
      if (this.DataSource != null && DataSource.CreditHoursCompletedSpecified)
      {
        string formattedValue = this.DataSource.Format(EducationTable.CreditHoursCompleted);
        this.CreditHoursCompleted.Text = formattedValue;
        
        return;
      }
      this.CreditHoursCompleted.Text = EducationTable.CreditHoursCompleted.Format(EducationTable.CreditHoursCompleted.DefaultValue);
    }

    public virtual void SetGraduate()
    {
      // Check the value from the previous UI data (in case it came from SaveData method from the inherited instance. 
      if(this.PreviousUIData.ContainsKey(this.Graduate.ID)) {
        this.Graduate.Text = this.PreviousUIData[this.Graduate.ID].ToString();
        return;
      }
      if (this.DataSource != null && DataSource.GraduateSpecified)
      {
        string formattedValue = this.DataSource.Format(EducationTable.Graduate);
        this.Graduate.Text = formattedValue;
        
        return;
      }
      this.Graduate.Text = EducationTable.Graduate.Format(EducationTable.Graduate.DefaultValue);
    }

    public virtual void SetMajor()
    {
      // Check the value from the previous UI data (in case it came from SaveData method from the inherited instance. 
      if(this.PreviousUIData.ContainsKey(this.Major.ID)) {
        this.Major.Text = this.PreviousUIData[this.Major.ID].ToString();
        return;
      }
      if (this.DataSource != null && DataSource.MajorSpecified)
      {
        string formattedValue = this.DataSource.Format(EducationTable.Major);
        this.Major.Text = formattedValue;
        
        return;
      }
      this.Major.Text = EducationTable.Major.Format(EducationTable.Major.DefaultValue);
    }

    public virtual void SetMinor()
    {
      // Check the value from the previous UI data (in case it came from SaveData method from the inherited instance. 
      if(this.PreviousUIData.ContainsKey(this.Minor.ID)) {
        this.Minor.Text = this.PreviousUIData[this.Minor.ID].ToString();
        return;
      }
      if (this.DataSource != null && DataSource.MinorSpecified)
      {
        string formattedValue = this.DataSource.Format(EducationTable.Minor);
        this.Minor.Text = formattedValue;
        
        return;
      }
      this.Minor.Text = EducationTable.Minor.Format(EducationTable.Minor.DefaultValue);
    }

    public virtual void SetSchoolLocation()
    {
      // Check the value from the previous UI data (in case it came from SaveData method from the inherited instance. 
      if(this.PreviousUIData.ContainsKey(this.SchoolLocation.ID)) {
        this.SchoolLocation.Text = this.PreviousUIData[this.SchoolLocation.ID].ToString();
        return;
      }
      if (this.DataSource != null && DataSource.SchoolLocationSpecified)
      {
        string formattedValue = this.DataSource.Format(EducationTable.SchoolLocation);
        this.SchoolLocation.Text = formattedValue;
        
        return;
      }
      this.SchoolLocation.Text = EducationTable.SchoolLocation.Format(EducationTable.SchoolLocation.DefaultValue);
    }

    public virtual void SetSchoolName()
    {
      // Check the value from the previous UI data (in case it came from SaveData method from the inherited instance. 
      if(this.PreviousUIData.ContainsKey(this.SchoolName.ID)) {
        this.SchoolName.Text = this.PreviousUIData[this.SchoolName.ID].ToString();
        return;
      }
      if (this.DataSource != null && DataSource.SchoolNameSpecified)
      {
        string formattedValue = this.DataSource.Format(EducationTable.SchoolName);
        this.SchoolName.Text = formattedValue;
        
        return;
      }
      this.SchoolName.Text = EducationTable.SchoolName.Format(EducationTable.SchoolName.DefaultValue);
    }

    /// <summary>
    /// A null dataSourceForEvaluate falls back to this row's record. A null result becomes an empty
    /// string, and a null format means the raw ToString of the result is returned.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      var fEval = new FormulaEvaluator();
      if (dataSourceForEvaluate == null) {
        fEval.DataSource = (BaseRecord)DataSource;
      } else {
        fEval.DataSource = (BaseRecord)dataSourceForEvaluate;
      }
      fEval.CallingControl = this;
      object val = fEval.Evaluate(formula);
      if (val == null)
        return "";
      if (format != null)
        return JobApplication.Data.BaseFormulaUtils.Format(val, format);
      else
        return val.ToString();
    }

    /// <summary>
    /// Evaluates against this row's own record, with no format applied.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
      return EvaluateFormula(formula, DataSource, null);
    }

    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }
    #endregion

    #region Postback Events



    /// <summary>
    /// An empty hook; PreRender calls it inside the transaction, before any reload.
    /// </summary>
    public virtual void RegisterPostback()
    {
      
    }

    #endregion
    #region Methods to Save Data
    
    /// <summary>
    /// Saves the data in associated user controls into the data source.
    /// </summary>
    /// 
    public virtual void SaveData()
    {
      // LoadData runs first so DataSource is either the stored record or a new one, which
      // GetUIData then writes into. The parent record is loaded only if it has not been loaded
      // yet. With no parent control or parent record, the save throws before anything is written.
      LoadData();
      ApplicationsRecordControl parentControl = (ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");
      if (parentControl != null && parentControl.DataSource == null) 
        parentControl.LoadData();
      if(parentControl == null || parentControl.DataSource == null)
        throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));      
      // Sets the foreign key that ties this education row to the parent application.
      DataSource.ApplicationID = parentControl.DataSource.ID0;
      // Validate is an empty hook here. It runs before the text is parsed into the record.
      this.Validate();
      this.GetUIData();

      // The record is saved, and the parent table is flagged to reload, only when a parsed value
      // differs.
      if (this.DataSource.IsAnyValueChanged)
      {
        this.DataSource.Save();
        ((EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl")).DataChanged = true;
        ((EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl")).ResetData = true;
      }

      // These flags are set whether or not anything was saved, so PreRender always reloads and
      // rebinds this row after a save.
      this.DataChanged = true;
      this.ResetData = true;
    }

    /// <summary>
    /// Each getter parses its text box into DataSource. That means DataSource must already be set,
    /// which SaveData ensures by calling LoadData first.
    /// </summary>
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

    /// <summary>
    /// The text is converted using the column definition and stored in the record's AttendedFrom
    /// field.
    /// </summary>
    public virtual void GetAttendedFrom()
    {
      this.DataSource.Parse(AttendedFrom.Text, EducationTable.AttendedFrom);
    }

    public virtual void GetAttendedTo()
    {
      this.DataSource.Parse(AttendedTo.Text, EducationTable.AttendedTo);
    }

    public virtual void GetCreditHoursCompleted()
    {
      this.DataSource.Parse(CreditHoursCompleted.Text, EducationTable.CreditHoursCompleted);
    }

    public virtual void GetGraduate()
    {
      this.DataSource.Parse(Graduate.Text, EducationTable.Graduate);
    }

    public virtual void GetMajor()
    {
      this.DataSource.Parse(Major.Text, EducationTable.Major);
    }

    public virtual void GetMinor()
    {
      this.DataSource.Parse(Minor.Text, EducationTable.Minor);
    }

    public virtual void GetSchoolLocation()
    {
      this.DataSource.Parse(SchoolLocation.Text, EducationTable.SchoolLocation);
    }

    public virtual void GetSchoolName()
    {
      this.DataSource.Parse(SchoolName.Text, EducationTable.SchoolName);
    }

    
    #endregion

    #region Methods for Filter and Search feature

    /// <summary>
    /// Returns null, which applies no filter to this row.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
    
      return null;
    }

    #endregion

    #region Helper Methods
    public virtual void Validate()
    {
    }

    /// <summary>
    /// A new row was never stored, so there is nothing to remove. Otherwise the key is rebuilt from
    /// the XML in RecordUniqueId and the row is deleted at once. The parent table is then flagged
    /// so it reloads without that row.
    /// </summary>
    public virtual void Delete()
    {
      if(this.IsNewRecord)
        return;

      KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
      EducationTable.DeleteRecord(pk);
      ((EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl")).DataChanged = true;
      ((EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl")).ResetData = true;
    }
    #endregion

    #region Event Handlers
    // To customize, override this method in EducationTableControlRow.

    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      // Call DataBind after everything on Load has finished for the control.
      // Otherwise, changes made for the postback will not be reflected 
      // to the GUI.
      
      try
      {
        // Every reload runs inside a transaction that the finally block always ends.
        DbUtils.StartTransaction();
        this.RegisterPostback();
        // When an error is on the page, the row is not reloaded. This leaves the posted values in
        // the text boxes rather than replacing them with stored data.
        if(!this.Page.ErrorOnPage) {
          // A refresh, or either flag set by event handling after the page loaded, is what
          // triggers the reload. Otherwise the binding from earlier in the request is kept.
          if (this.Page.IsPageRefresh || DataChanged || ResetData)
          {
            // If the page was refreshed or the data was changed by the event processing that occurred
            // after the Page's LoadData, then refresh the data for this control.
            this.LoadData();
            this.DataBind();
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are not rethrown; the message is shown to the user as a browser alert.
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    // To customize, override this method in EducationTableControlRow.
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      // SaveViewState writes IsNewRecord as "True" or "False", and Boolean.Parse reads it back. A
      // missing or empty entry leaves the default of true.
      string isNewRecord = (string)ViewState["IsNewRecord"];
      if (isNewRecord != null && isNewRecord.Length > 0)
      {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }
      string sCheckSum = (string)this.ViewState["CheckSum"];
      if (sCheckSum != null && sCheckSum.Length > 0)
      {
        this.CheckSum = sCheckSum;
      }
    }

    // To customize, override this method in EducationTableControlRow.
    protected override object SaveViewState()
    {
      // These values are written before base.SaveViewState runs so they are included in the state
      // that is serialized.
      this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      this.ViewState["CheckSum"] = this.CheckSum;
      
      return base.SaveViewState();
    }

    public virtual void EducationRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();

        // On a page refresh the delete is skipped, so re-posting the same request does not queue
        // the row twice.
        if(!this.Page.IsPageRefresh)
        {
          EducationTableControl parentTableControl = (EducationTableControl)MiscUtils.GetParentControlObject(this, "EducationTableControl");
          if(parentTableControl != null)
          {
            // Only a stored row is queued on the parent's deleted-id list. A new row is just
            // hidden, and no record is deleted in this handler.
            if(!this.IsNewRecord)
              parentTableControl.AddToDeletedRecordIds((EducationTableControlRow)this);
            
            this.Visible = false;
          }
        }

        // The transaction is committed or rolled back through the page, passing the button as
        // sender.
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        // Flagging the error makes PreRender skip its reload for this request.
        this.Page.ErrorOnPage = true;
    
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
  
    protected virtual void AttendedFrom_TextChanged(object sender, EventArgs args)
    {
      
    }
    protected virtual void AttendedTo_TextChanged(object sender, EventArgs args)
    {
      
    }
    protected virtual void CreditHoursCompleted_TextChanged(object sender, EventArgs args)
    {
      
    }
    protected virtual void Graduate_TextChanged(object sender, EventArgs args)
    {
      
    }
    protected virtual void Major_TextChanged(object sender, EventArgs args)
    {
      
    }
    protected virtual void Minor_TextChanged(object sender, EventArgs args)
    {
      
    }
    protected virtual void SchoolLocation_TextChanged(object sender, EventArgs args)
    {
      
    }
    protected virtual void SchoolName_TextChanged(object sender, EventArgs args)
    {
      
    }
    
    #endregion

    #region Public Properties
    
    /// <summary>
    /// Pending text keyed by control ID. The Set methods read this before they look at the record.
    /// </summary>
    public virtual System.Collections.Hashtable PreviousUIData
    {
      get {
        return this._PreviousUIData;
      }
      set {
        this._PreviousUIData = value;
      }
    }

    public virtual bool IsNewRecord {
      get {
        return _IsNewRecord;
      }
      set {
        _IsNewRecord = value;
      }
    }

    public virtual bool DataChanged {
      get {
        return _DataChanged;
      }
      set {
        _DataChanged = value;
      }
    }

    public virtual bool ResetData {
      get {
        return _ResetData;
      }
      set {
        _ResetData = value;
      }
    }


    /// <summary>
    /// The key is kept in ViewState, so it survives postbacks. DataSource is a plain field and is
    /// empty again on each request until LoadData runs.
    /// </summary>
    public string RecordUniqueId {
      get {
        return (string)this.ViewState["BaseEducationTableControlRow_Rec"];
      }
      set {
        this.ViewState["BaseEducationTableControlRow_Rec"] = (string)value;
      }
    }

    /// <summary>
    /// A plain field, so LoadData, or an assignment by the caller, must set it on each request
    /// before binding or saving.
    /// </summary>
    public EducationRecord DataSource {
      get {
        return (EducationRecord)this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }

    /// <summary>
    /// Carried across postbacks by SaveViewState and LoadViewState.
    /// </summary>
    public virtual string CheckSum {
      get {
        return this._checkSum;
      }
      set {
        this._checkSum = value;
      }
    }

    public virtual int TotalPages {
      get {
        return _TotalPages;
      }
      set {
        _TotalPages = value;
      }
    }

    public virtual int PageIndex {
      get {
        return _PageIndex;
      }
      set {
        _PageIndex = value;
      }
    }

    public virtual bool DisplayLastPage {
      get {
        return _DisplayLastPage;
      }
      set {
        _DisplayLastPage = value;
      }
    }

    public KeyValue SelectedParentKeyValue
    {
      get {
        return this.selectedParentKeyValue;
      }

      set {
        this.selectedParentKeyValue = value;
      }
    }

    #endregion

    #region Control Properties
    
    /// <summary>
    /// Each access searches the control tree by ID again; the result is not cached.
    /// </summary>
    public System.Web.UI.WebControls.TextBox AttendedFrom {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "AttendedFrom");
      }
    }

    public System.Web.UI.WebControls.TextBox AttendedTo {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "AttendedTo");
      }
    }

    public System.Web.UI.WebControls.TextBox CreditHoursCompleted {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "CreditHoursCompleted");
      }
    }

    public System.Web.UI.WebControls.CheckBox EducationRecordRowSelection {
      get {
        return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "EducationRecordRowSelection");
      }
    }

    public System.Web.UI.WebControls.ImageButton EducationRowDeleteButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationRowDeleteButton");
      }
    }

    public System.Web.UI.WebControls.TextBox Graduate {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Graduate");
      }
    }

    public System.Web.UI.WebControls.TextBox Major {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Major");
      }
    }

    public System.Web.UI.WebControls.TextBox Minor {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "Minor");
      }
    }

    public System.Web.UI.WebControls.TextBox SchoolLocation {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "SchoolLocation");
      }
    }

    public System.Web.UI.WebControls.TextBox SchoolName {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "SchoolName");
      }
    }

    #endregion

    #region Methods
  
    /// <summary>
    /// Passes the URL to the page's expression evaluation with this row as the context.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
	  return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
  
    /// <summary>
    /// Errors from GetRecord are swallowed. A null record is accepted only when the URL contains no
    /// "{", so a URL like "List.aspx" is evaluated with a null record, while one containing "{"
    /// throws.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      EducationRecord rec = null;
      try
      {
        rec = this.GetRecord();        
      }
      catch (Exception) {}
      if (rec == null && url.IndexOf("{") >=0 )
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    
    /// <summary>
    /// Prefers the loaded DataSource, then a fetch by key, and never creates a record or assigns
    /// DataSource. Unlike LoadData, an empty-string key is not null here, so it is still passed to
    /// GetRecord.
    /// </summary>
    public virtual EducationRecord GetRecord()
    {
      if (this.DataSource != null)
        return this.DataSource;
      if (this.RecordUniqueId != null)
        return EducationTable.GetRecord(RecordUniqueId, true);
      return null;
    }
    /// <summary>
    /// Hides the base Page with a typed one. This gives access to resources, transactions and
    /// ErrorOnPage without casting at each use.
    /// </summary>
    public new BaseApplicationPage Page
    {
      get {
        return ((BaseApplicationPage)(base.Page));
      }
    }
    #endregion

    #region private fields
    private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    /// <summary>
    /// A row counts as new until DataBind sees a record that already exists in storage.
    /// </summary>
    private bool _IsNewRecord = true;
    private bool _DataChanged = false;
    private bool _ResetData = false;
    private EducationRecord _DataSource = null;
    #endregion
    private string _checkSum;
    private int _TotalPages;
    private int _PageIndex;
    private bool _DisplayLastPage;
    private BaseClasses.Data.KeyValue selectedParentKeyValue;
  }
}
