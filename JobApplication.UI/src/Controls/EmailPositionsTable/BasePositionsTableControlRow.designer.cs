namespace JobApplication.UI.Controls.EmailPositionsTable
{
  using System;
  using System.Collections;
  using System.Data.SqlClient;
  using System.Security.Cryptography;
  using System.Web;
  using System.Web.Configuration;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using BaseClasses;
  using BaseClasses.Data;
  using BaseClasses.Utils;
  
  using JobApplication.Business;
  using JobApplication.UI;
  

#region Class BasePositionsTableControlRow:

// Before customizing, consider overriding PositionsTableControlRow class instead. 

public class BasePositionsTableControlRow : JobApplication.UI.BaseApplicationRecordControl
{
  
  protected bool _DataChanged = false;
  protected bool _ResetData = false;
  protected JobApplication.Business.PositionsRecord _DataSource;
  protected string _checkSum;
  protected int _TotalPages;
  protected int _PageIndex;
  protected bool _DisplayLastPage;
  protected Hashtable _PreviousUIData = new Hashtable();

  public BasePositionsTableControlRow()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }  // End of constructor



  

  // property to store the previous data of UI
  public virtual Hashtable PreviousUIData {
    get {
      return _PreviousUIData;
    }
    set {
      _PreviousUIData = value;
    }
  }

 
  

  // To customize, override this event in PositionsTableControlRow.
  protected virtual void Control_Init(object sender, System.EventArgs e) {
    
  }

  // To customize, override this event in PositionsTableControlRow.
  protected virtual void Control_Load(object sender, System.EventArgs e) {
    
    Page.LoadFocusScripts(this);
  }

  // Read data from database. To customize, override this method in PositionsTableControlRow.
  public virtual void LoadData() {
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
      DataSource = JobApplication.Business.BasePositionsTable.GetRecord(this.RecordUniqueId, true);
    } else {
      DataSource = new JobApplication.Business.PositionsRecord();
    }

  }

  // To customize, override this method in PositionsTableControlRow.
  public override void DataBind() {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (DataSource == null)
      return;

    // For each field, check to see if a value is specified.  If a value is specified,
    // then format the value for display.  If no value is specified, use the default value (formatted).

    
    SetTitle();
    
    this.IsNewRecord = true;
    if (this.DataSource.IsCreated) {
      // Make sure that the record is not marked as new if it was loaded from the database.
      this.IsNewRecord = false;
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }

  
  // To customize, override this method in PositionsTableControlRow.
  public virtual void SetTitle() {
    
    if (DataSource != null && DataSource.TitleSpecified) {
      string formattedValue = this.DataSource.Format(BasePositionsTable.Title);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      Title.Text = formattedValue;
    } else {
      Title.Text = BasePositionsTable.Title.Format(BasePositionsTable.Title.DefaultValue);
    }
    if ((Title.Text == null) || (Title.Text.Trim().Length == 0)) {
      Title.Text = "&nbsp;";
    }
  } 

  

  // To customize, override this method in PositionsTableControlRow.
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format) {
      FormulaEvaluator evaluator = new FormulaEvaluator();
      
      if ((dataSourceForEvaluate == null)) {
        evaluator.DataSource = this.DataSource;
      } else {
        evaluator.DataSource = dataSourceForEvaluate;
      }
      evaluator.CallingControl = this;
      
      object result = evaluator.Evaluate(formula);

      if (result == null)
        return "";
      
      if (format != null)
        return JobApplication.Data.BaseFormulaUtils.Format(result, format);
      else
        return result.ToString();

  }

  public virtual string EvaluateFormula(string formula)
  {
      return EvaluateFormula(formula, this.DataSource, null);
  }
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
  {
      return EvaluateFormula(formula, dataSourceForEvaluate, null);
  }


  public virtual void RegisterPostback() {
  }

  // Read data from UI and update the record. To customize, override this method in PositionsTableControlRow.
  public virtual void SaveData() {
    // 1. Load the existing record from the database. Since we save the entire record, this ensures 
    // that fields that are not displayed also properly initialized.
    LoadData();

    // 2. Validate the data.  Override in PositionsTableControlRow to add custom validation.
    Validate();

    // 5. Get the values from the UI.

    GetUIData();

    // 8. Save the record.
    if (DataSource.IsAnyValueChanged)
    {
        DataSource.Save();
        ((PositionsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).DataChanged = true;
        ((PositionsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).ResetData = true;
    }
    

    this.DataChanged = true;
    this.ResetData = true;
  }

  // To customize, override this method in PositionsTableControlRow.
  public virtual void GetUIData() {
    // 6. Get the values from the UI.
    GetTitle();
  }

  // To customize, override this method in PositionsTableControlRow.
  public virtual void GetTitle() {
  }

  
  // To customize, override this method in PositionsTableControlRow.
  public virtual BaseClasses.Data.WhereClause CreateWhereClause() {
    return null;
  }
  

  // To customize, override this method in PositionsTableControlRow.
  public virtual void Validate() {
  }

  // To customize, override this method in PositionsTableControlRow.
  public virtual void Delete() {
    if (this.IsNewRecord) {
      return;
    }

    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    JobApplication.Business.BasePositionsTable.DeleteRecord(pk);
    ((PositionsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).DataChanged = true;
    ((PositionsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).ResetData = true;
  }



  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {

    try {
      DbUtils.StartTransaction();

      RegisterPostback();
      if (!this.Page.ErrorOnPage) {
        if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData) {
          LoadData();
          DataBind();
        }
      }

    } catch (Exception ex) {
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
  }

  #region "State Management"

  protected override void LoadViewState(object savedState) {
    base.LoadViewState(savedState);

    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    string myCheckSum = (string)ViewState["CheckSum"];
    if (myCheckSum != null && myCheckSum.Length > 0)
      this.CheckSum = myCheckSum;
  }

  protected override object SaveViewState() {
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;
    return base.SaveViewState();
  }
  #endregion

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

  // Get the unique ID of the record. This is used by Delete and Edit.
  public string RecordUniqueId {
    get {
      // Do not inline this property, it is used by other classes.
      return (string)ViewState["BasePositionsTableControlRow_Rec"];
    }
    set {
      // Do not inline this property, it is used by other classes.
      ViewState["BasePositionsTableControlRow_Rec"] = value;
    }
  }

  
  // Returns the data source for the row, typed to PositionsRecord.
  
  public JobApplication.Business.PositionsRecord DataSource { 
    get {
      return ((JobApplication.Business.PositionsRecord)(this._DataSource));
    }
    set {
      this._DataSource = value;
    }
  }
  
  
  
  // To customize, override this method in PositionsTableControlRow.
  public virtual string CheckSum
  {
    get
    {
      return this._checkSum;
    }
    set
    {
      this._checkSum = (value == null ? null : value);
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

  

  // Holds the selected parent key value for this child row.
  protected BaseClasses.Data.KeyValue selectedParentKeyValue;
  public BaseClasses.Data.KeyValue SelectedParentKeyValue {
    get 
    {
      return this.selectedParentKeyValue;
    }
    set 
    {
      this.selectedParentKeyValue = value;
    }
  }
  

  // Holds true value if the record is newly created and doesn't have any data in the database
  protected bool _IsNewRecord = true;
  // Property, override this to get different behavior when IsNewRecord value has been changed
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

  

  #region "Helper Properties"

  public Literal Title { 
    get {
      return ((Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Title")));
    }
  }

  #endregion

  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
    
    return Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  public override string EvaluateExpressions(string url, string arg, bool bEncrypt) {
    

    JobApplication.Business.PositionsRecord rec = null;
    
    try {
      rec = GetRecord();
    } catch(Exception) {
    }
    if ((rec == null) && (url.IndexOf("{") >= 0)) {
      // The DataSource control is invalid.
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
    }

    return EvaluateExpressions(url, arg, rec, bEncrypt);
  }
  

  public virtual JobApplication.Business.PositionsRecord GetRecord() {
    
    if (DataSource != null) {
      return DataSource;
    };

    if (this.RecordUniqueId != null) {
      return JobApplication.Business.BasePositionsTable.GetRecord(this.RecordUniqueId, true);
    }
    // Control is invalid since it has no DataSource nor a unqiue key to retrive its data.
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
  }

  

  public BaseApplicationPage Page {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }
}
#endregion
}
