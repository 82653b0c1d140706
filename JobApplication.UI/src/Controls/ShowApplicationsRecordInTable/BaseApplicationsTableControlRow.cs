/*
 * A row control for a table of applications records that shows one record as read-only text and
 * offers copy, delete, edit and view image buttons. On each request, Load wires the buttons, and
 * PreRender opens a transaction and, if the page is refreshed or a change flag is set, calls
 * LoadData and then DataBind. LoadData fetches the record by the key kept in ViewState, or makes a
 * blank one. DataBind fills each field and then loads and binds a nested job openings control.
 * SaveData and Delete write through ApplicationsTable and flag the parent ApplicationsTableControl
 * so the table reloads.
 */
#region "Using statements"    

using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;		
using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.ShowApplicationsRecordInTable
{
#region "Class BaseApplicationsTableControlRow"

/// <summary>
/// Holds only the record key, the new-record flag and a checksum across postbacks; the record
/// itself is re-read from the database whenever it is needed.
/// </summary>
public class BaseApplicationsTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Handlers are attached here so that every instance, including one rebuilt on postback,
        /// takes part in Init, Load and PreRender.
        /// </summary>
        public BaseApplicationsTableControlRow()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
  }

  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
        
    // The delete button's client click returns the result of a confirm dialog, so choosing Cancel
    // in the browser stops the postback and the delete never reaches the server.
    this.Page.LoadFocusScripts(this);        
        this.ApplicationsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");

    // Setup the event handlers.
    this.ApplicationsRowCopyButton.Click += new ImageClickEventHandler(ApplicationsRowCopyButton_Click);
    // Click handlers must be attached on every request, because the button controls are rebuilt
    // each time and postback events are raised after Load.
    this.ApplicationsRowDeleteButton.Click += new ImageClickEventHandler(ApplicationsRowDeleteButton_Click);
    this.ApplicationsRowEditButton.Click += new ImageClickEventHandler(ApplicationsRowEditButton_Click);
    this.ApplicationsRowViewButton.Click += new ImageClickEventHandler(ApplicationsRowViewButton_Click);
  }

  /// <summary>
  /// Set by SaveData, or by a caller, to make Control_PreRender reload and rebind this row on the
  /// current request.
  /// </summary>
  private bool _DataChanged = false;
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
  /// Set together with DataChanged by SaveData; either flag is enough to trigger the reload in
  /// Control_PreRender.
  /// </summary>
  private bool _ResetData = false;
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
  /// The record key as the XML string from GetID().ToXmlString(), kept in ViewState so that it
  /// survives postbacks; Delete turns it back into a key with KeyValue.XmlToKey.
  /// </summary>
  public string RecordUniqueId
  {
    get
    {
      return (string)this.ViewState["BaseApplicationsTableControlRow_Rec"];
    }
    set
    {
      this.ViewState["BaseApplicationsTableControlRow_Rec"] = value;
    }
  }

    /// <summary>
    /// Not kept in ViewState, so after a postback it stays null until LoadData or a caller sets it.
    /// </summary>
    private ApplicationsRecord _DataSource;
    public ApplicationsRecord DataSource
    {
        get
        {
            return (this._DataSource);
        }
        set
        {
            _DataSource = value;
        }
    }


    /// <summary>
    /// Marks the nested job openings control as changed so that it reloads as well. A null or empty
    /// key means there is no stored record, so a blank ApplicationsRecord is used and DataBind
    /// later treats the row as new.
    /// </summary>
    public virtual void LoadData()
    {
        
        JobApplication.UI.Controls.ShowApplicationsRecordInTable.JobOpeningsRecordControl ctl = (JobApplication.UI.Controls.ShowApplicationsRecordInTable.JobOpeningsRecordControl)FindControlRecursively("JobOpeningsRecordControl");
        ctl.DataChanged = true;

      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
        DataSource = ApplicationsTable.GetRecord(this.RecordUniqueId, true);
      } else {
        DataSource = new ApplicationsRecord();
      }
    }

    /// <summary>
    /// Only stored and restored through ViewState by SaveViewState and LoadViewState; no code in
    /// this class computes or compares it.
    /// </summary>
    private string _checkSum = "";
    public virtual string CheckSum
    {
        get
        {
            return (this._checkSum);
        }
        set
        {
            _checkSum = value;
        }
    }

    /// <summary>
    /// Returns right after the base bind when there is no record, which leaves the fields and
    /// IsNewRecord as they were. Otherwise it fills every field, marks the row as new unless the
    /// record exists in the database, and stores that record's key. The nested job openings control
    /// is loaded and bound after this row, so it is refreshed each time the row is.
    /// </summary>
    public override void DataBind()
    {
        
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (DataSource == null) {
            return;
    }


        // Call the Set functions
        this.SetAddress();
        this.SetAvaliableToStart();
        this.SetCity();
        this.SetCommaLabel();
        this.SetEmailAddress();
        this.SetFirstName();
        this.SetHomePhone();
        this.SetHomePhoneLabel();
        this.SetImage();
        this.SetLastName();
        this.SetSSN();
        this.SetState();
        this.SetWorkPhone();
        this.SetWorkPhoneLabel();
        this.SetZIP();
                        
        IsNewRecord = true;
        if (DataSource.IsCreated) {
            IsNewRecord = false;
            RecordUniqueId = DataSource.GetID().ToXmlString();
        }
    
        JobApplication.UI.Controls.ShowApplicationsRecordInTable.JobOpeningsRecordControl ctlJobOpeningsRecordControl = (JobApplication.UI.Controls.ShowApplicationsRecordInTable.JobOpeningsRecordControl)FindControlRecursively("JobOpeningsRecordControl");
        ctlJobOpeningsRecordControl.LoadData();
        ctlJobOpeningsRecordControl.DataBind();

    }

    /// <summary>
    /// The pattern shared by the plain field setters: a value set on the record is formatted by its
    /// column and HTML-encoded, while an unset value falls back to the column's formatted default,
    /// which is not encoded. Empty or whitespace text becomes a non-breaking space so that the
    /// table cell still renders.
    /// </summary>
    public virtual void SetAddress()
    {
        if (DataSource != null && this.DataSource.AddressSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.Address);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.Address.Text = formattedValue;
        }
        else
        {
            this.Address.Text = ApplicationsTable.Address.Format(ApplicationsTable.Address.DefaultValue);
        }
        if (this.Address.Text == null || this.Address.Text.Trim().Length == 0) {
           this.Address.Text = "&nbsp;";
        }
    }

    public virtual void SetAvaliableToStart()
    {
        if (DataSource != null && this.DataSource.AvaliableToStartSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.AvaliableToStart);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.AvaliableToStart.Text = formattedValue;
        }
        else
        {
            this.AvaliableToStart.Text = ApplicationsTable.AvaliableToStart.Format(ApplicationsTable.AvaliableToStart.DefaultValue);
        }
        if (this.AvaliableToStart.Text == null || this.AvaliableToStart.Text.Trim().Length == 0) {
           this.AvaliableToStart.Text = "&nbsp;";
        }
    }

    public virtual void SetCity()
    {
        if (DataSource != null && this.DataSource.CitySpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.City);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.City.Text = formattedValue;
        }
        else
        {
            this.City.Text = ApplicationsTable.City.Format(ApplicationsTable.City.DefaultValue);
        }
        if (this.City.Text == null || this.City.Text.Trim().Length == 0) {
           this.City.Text = "&nbsp;";
        }
    }

    public virtual void SetEmailAddress()
    {
        // Unlike the other fields, this test is whether the record exists rather than whether the
        // field is set, and the text comes from evaluating the EmailAddress formula against the
        // record.
        if (DataSource != null && this.DataSource.IsCreated)
        {
            string emailValue = HttpUtility.HtmlEncode(EvaluateFormula("EmailAddress", this.DataSource));
            // The encoded address is used both as the mailto target and as the visible link text.
            string formattedValue = "<a href='mailto:" + emailValue + "'>" + emailValue + "</a>";
            if (formattedValue != null) {
                // The 100 limit is on the encoded address. For a 30-character address, length
                // stays 30, the else branch runs and the mailto link is wrapped in a one-cell
                // table. For a 120-character address, length becomes 100 and the result is a hover
                // link showing the first 100 characters followed by an ellipsis.
                int lengthToTruncateText = 100;
                int length = emailValue.Length;
                if (length > 100)
                {
                    length = 100;
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                }
                if (emailValue.Length >= lengthToTruncateText) { 
                    // The record id is URL-encoded and each backslash is turned into four, because
                    // the id sits inside a JavaScript string that is itself inside another string
                    // passed to delayRolloverPopup. On hover the full value is fetched through
                    // PageMethods.GetRecordFieldValue, using the table type, the id and the field
                    // name.
                    formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(emailValue.Substring(0, length));
                    if (length == 100)
                    {
                        formattedValue = formattedValue + "...</a>";
                    } else {
                        formattedValue = formattedValue + "</a>";
                        formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
                    }
                } else {
                    if (length == 100) {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue = formattedValue + "...";
                    } else {
                        formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
                    }
                }
            }
            this.EmailAddress.Text = formattedValue;
        }
        else
        {
            this.EmailAddress.Text = ApplicationsTable.EmailAddress.Format(ApplicationsTable.EmailAddress.DefaultValue);
        }
        if (this.EmailAddress.Text == null || this.EmailAddress.Text.Trim().Length == 0) {
           this.EmailAddress.Text = "&nbsp;";
        }
    }

    public virtual void SetFirstName()
    {
        if (DataSource != null && this.DataSource.FirstNameSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.FirstName);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.FirstName.Text = formattedValue;
        }
        else
        {
            this.FirstName.Text = ApplicationsTable.FirstName.Format(ApplicationsTable.FirstName.DefaultValue);
        }
        if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0) {
           this.FirstName.Text = "&nbsp;";
        }
    }

    public virtual void SetHomePhone()
    {
        if (DataSource != null && this.DataSource.HomePhoneSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.HomePhone);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.HomePhone.Text = formattedValue;
        }
        else
        {
            this.HomePhone.Text = ApplicationsTable.HomePhone.Format(ApplicationsTable.HomePhone.DefaultValue);
        }
        if (this.HomePhone.Text == null || this.HomePhone.Text.Trim().Length == 0) {
           this.HomePhone.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// Works like the plain setters, except that an encoded value of 100 characters or more is cut
    /// to its first 100 characters, an ellipsis is added, and the text becomes a hover link that
    /// loads the full value. For example, a 40-character value is shown unchanged, while a
    /// 150-character value shows 100 characters and an ellipsis.
    /// </summary>
    public virtual void SetImage()
    {
        if (DataSource != null && this.DataSource.ImageSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.Image);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            if (formattedValue != null) {
                int lengthToTruncateText = 100;
                int length = formattedValue.Length;
                if (length > 100)
                {
                    length = 100;
                }
                if (formattedValue.Length >= lengthToTruncateText) { 
                    formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Image\\\", \\\"Image\\\", \\\"Image\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                    if (length == 100)
                    {
                        formattedValue = formattedValue + "...</a>";
                    } else {
                        formattedValue = formattedValue + "</a>";
                    }
                } else {
                    if (length == 100) {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, length));
                        formattedValue = formattedValue + "...";
                    }
                }
            }
            this.Image.Text = formattedValue;
        }
        else
        {
            this.Image.Text = ApplicationsTable.Image.Format(ApplicationsTable.Image.DefaultValue);
        }
        if (this.Image.Text == null || this.Image.Text.Trim().Length == 0) {
           this.Image.Text = "&nbsp;";
        }
    }

    public virtual void SetLastName()
    {
        if (DataSource != null && this.DataSource.LastNameSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.LastName);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.LastName.Text = formattedValue;
        }
        else
        {
            this.LastName.Text = ApplicationsTable.LastName.Format(ApplicationsTable.LastName.DefaultValue);
        }
        if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0) {
           this.LastName.Text = "&nbsp;";
        }
    }

    public virtual void SetSSN()
    {
        if (DataSource != null && this.DataSource.SSNSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.SSN);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.SSN.Text = formattedValue;
        }
        else
        {
            this.SSN.Text = ApplicationsTable.SSN.Format(ApplicationsTable.SSN.DefaultValue);
        }
        if (this.SSN.Text == null || this.SSN.Text.Trim().Length == 0) {
           this.SSN.Text = "&nbsp;";
        }
    }

    public virtual void SetState()
    {
        if (DataSource != null && this.DataSource.StateSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.State);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.State.Text = formattedValue;
        }
        else
        {
            this.State.Text = ApplicationsTable.State.Format(ApplicationsTable.State.DefaultValue);
        }
        if (this.State.Text == null || this.State.Text.Trim().Length == 0) {
           this.State.Text = "&nbsp;";
        }
    }

    public virtual void SetWorkPhone()
    {
        if (DataSource != null && this.DataSource.WorkPhoneSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.WorkPhone);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.WorkPhone.Text = formattedValue;
        }
        else
        {
            this.WorkPhone.Text = ApplicationsTable.WorkPhone.Format(ApplicationsTable.WorkPhone.DefaultValue);
        }
        if (this.WorkPhone.Text == null || this.WorkPhone.Text.Trim().Length == 0) {
           this.WorkPhone.Text = "&nbsp;";
        }
    }

    public virtual void SetZIP()
    {
        if (DataSource != null && this.DataSource.ZIPSpecified)
        {
            string formattedValue = this.DataSource.Format(ApplicationsTable.ZIP);
            formattedValue = HttpUtility.HtmlEncode(formattedValue);
            this.ZIP.Text = formattedValue;
        }
        else
        {
            this.ZIP.Text = ApplicationsTable.ZIP.Format(ApplicationsTable.ZIP.DefaultValue);
        }
        if (this.ZIP.Text == null || this.ZIP.Text.Trim().Length == 0) {
           this.ZIP.Text = "&nbsp;";
        }
    }

    /// <summary>
    /// The three label setters do nothing, so these labels keep their markup text.
    /// </summary>
    public virtual void SetCommaLabel()
    {
    }

    public virtual void SetHomePhoneLabel()
    {
    }

    public virtual void SetWorkPhoneLabel()
    {
    }

    /// <summary>
    /// A null record falls back to this row's DataSource. A null result gives an empty string
    /// instead of throwing, and with no format string the result's ToString() is returned.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
    {
        FormulaEvaluator eval = new FormulaEvaluator();
        if (dataSourceForEvaluate == null)
        {
            eval.DataSource = this.DataSource;
        }
        else
        {
            eval.DataSource = dataSourceForEvaluate;
        }
        eval.CallingControl = this;
        object result = eval.Evaluate(formula);
        if (result == null) {
            return "";
        }
        if (format != null) {
            return BaseFormulaUtils.Format(result, format);
        }
        return result.ToString();
    }

    /// <summary>
    /// Evaluates the formula against this row's own record with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return EvaluateFormula(formula, this.DataSource, null);
    }

    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
        return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }


    public virtual void RegisterPostback()
    {
        
    }

    /// <summary>
    /// Starts by reloading the record from the stored key, so any DataSource set earlier on this
    /// request is replaced. Because every GetUIData step is empty here, IsAnyValueChanged depends
    /// on overrides or on Validate. The parent table is flagged only when something was saved, but
    /// this row is always flagged. The nested control is saved last, after this row.
    /// </summary>
    public virtual void SaveData()
    {
        LoadData();

        Validate();
        GetUIData();

        if (DataSource.IsAnyValueChanged)
        {                          
            DataSource.Save();
            ((JobApplication.UI.Controls.ShowApplicationsRecordInTable.ApplicationsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).DataChanged = true;
            ((JobApplication.UI.Controls.ShowApplicationsRecordInTable.ApplicationsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).ResetData = true;
        }
        this.DataChanged = true;
        this.ResetData = true;
        
        JobApplication.UI.Controls.ShowApplicationsRecordInTable.JobOpeningsRecordControl JobOpeningsRecordControl1 = (JobApplication.UI.Controls.ShowApplicationsRecordInTable.JobOpeningsRecordControl)FindControlRecursively("JobOpeningsRecordControl");
        JobOpeningsRecordControl1.SaveData();        
    }

    /// <summary>
    /// Collects the edited values into the record in a fixed field order; each step is an empty
    /// hook in this class because the row shows only read-only literals.
    /// </summary>
    public virtual void GetUIData()
    {
        GetAddress();
        GetAvaliableToStart();
        GetCity();
        GetEmailAddress();
        GetFirstName();
        GetHomePhone();
        GetImage();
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

    public virtual void GetImage()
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
    /// Returns null, meaning this row adds no filter of its own.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
  {
    return null;
  }

  /// <summary>
  /// Empty hook that SaveData calls before GetUIData; an override can throw to stop the save.
  /// </summary>
  public virtual void Validate()
  {
  }

  /// <summary>
  /// A new row has nothing stored, so it returns without touching the database. Otherwise the key
  /// is rebuilt from ViewState, the record is deleted, and the parent table is flagged so that the
  /// removed row disappears on its next rebind.
  /// </summary>
  public virtual void Delete()
  {
    if (IsNewRecord)
      return;

    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    ApplicationsTable.DeleteRecord(pk);
    
    ((JobApplication.UI.Controls.ShowApplicationsRecordInTable.ApplicationsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).DataChanged = true;
    ((JobApplication.UI.Controls.ShowApplicationsRecordInTable.ApplicationsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).ResetData = true;
    
      }

    /// <summary>
    /// The reload runs inside a transaction and is skipped when a handler earlier in this request
    /// set ErrorOnPage. Any exception is shown to the user as a JavaScript alert instead of failing
    /// the page, and EndTransaction runs on every path.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
            try
        {
        DbUtils.StartTransaction();

        RegisterPostback();

        // For example, after SaveData sets DataChanged, this reads the record again by key and
        // rebinds it, which also reloads and rebinds the nested job openings control.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                        
            LoadData();
            DataBind();
                    
        }

      }
      catch (Exception ex)
      {
        Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
      DbUtils.EndTransaction();
      }
    }


   /// <summary>
   /// Starts as an empty Hashtable and is not filled or read by the methods of this class.
   /// </summary>
   public virtual Hashtable PreviousUIData
  {
    get
    {
      return  _PreviousUIData;
    }
    set
    {
      _PreviousUIData = value;
    }
  }
  private Hashtable _PreviousUIData = new Hashtable();

  /// <summary>
  /// Restores the values written by SaveViewState. A missing or empty entry keeps the defaults,
  /// which are true for IsNewRecord and an empty string for CheckSum.
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);

    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
              
    string chksum = (string)ViewState["CheckSum"];
    if (chksum != null && chksum.Length > 0)
      this.CheckSum = chksum;
    
    
  }

  protected override object SaveViewState()
  {
    // Both values are written to ViewState before base.SaveViewState runs, so they are part of the
    // state it returns; stored as strings, they are parsed back by LoadViewState.
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();

    
    ViewState["CheckSum"] = this.CheckSum;
    
    
    return (base.SaveViewState());
  }

  /// <summary>
  /// Starts as true. DataBind clears it only for a record that exists, and Delete relies on it to
  /// skip rows with nothing stored.
  /// </summary>
  private bool _IsNewRecord = true;
  public virtual bool IsNewRecord {
    get {
            return(this._IsNewRecord);
    }
    set {
            _IsNewRecord = value;
    }
  }

    private int _TotalPages;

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


    private int _PageIndex ;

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

    private bool _DisplayLastPage = false;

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

  KeyValue selectedParentKeyValue = null;
  public KeyValue SelectedParentKeyValue {
    get {
        return selectedParentKeyValue;
    }
    set {
        selectedParentKeyValue = value;
    }
  }

  /// <summary>
  /// Each control accessor searches the child tree by ID on every call and casts the result, so a
  /// control with that ID but of another type causes an InvalidCastException.
  /// </summary>
  public System.Web.UI.WebControls.Literal Address
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("Address")));
    }
  }

  public System.Web.UI.WebControls.CheckBox ApplicationsRecordRowSelection
  {
    get {
      return ((System.Web.UI.WebControls.CheckBox)(FindControlRecursively("ApplicationsRecordRowSelection")));
    }
  }

  public System.Web.UI.WebControls.ImageButton ApplicationsRowCopyButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(FindControlRecursively("ApplicationsRowCopyButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton ApplicationsRowDeleteButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(FindControlRecursively("ApplicationsRowDeleteButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton ApplicationsRowEditButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(FindControlRecursively("ApplicationsRowEditButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton ApplicationsRowViewButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(FindControlRecursively("ApplicationsRowViewButton")));
    }
  }

  public System.Web.UI.WebControls.Literal AvaliableToStart
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("AvaliableToStart")));
    }
  }

  public System.Web.UI.WebControls.Literal City
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("City")));
    }
  }

  public System.Web.UI.WebControls.Label CommaLabel
  {
    get {
      return ((System.Web.UI.WebControls.Label)(FindControlRecursively("CommaLabel")));
    }
  }

  public System.Web.UI.WebControls.Literal EmailAddress
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("EmailAddress")));
    }
  }

  public System.Web.UI.WebControls.Literal FirstName
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("FirstName")));
    }
  }

  public System.Web.UI.WebControls.Literal HomePhone
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("HomePhone")));
    }
  }

  public System.Web.UI.WebControls.Label HomePhoneLabel
  {
    get {
      return ((System.Web.UI.WebControls.Label)(FindControlRecursively("HomePhoneLabel")));
    }
  }

  public System.Web.UI.WebControls.Literal Image
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("Image")));
    }
  }

  public JobApplication.UI.Controls.ShowApplicationsRecordInTable.JobOpeningsRecordControl JobOpeningsRecordControl
  {
    get {
      return ((JobApplication.UI.Controls.ShowApplicationsRecordInTable.JobOpeningsRecordControl)(FindControlRecursively("JobOpeningsRecordControl")));
    }
  }

  public System.Web.UI.WebControls.Literal LastName
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("LastName")));
    }
  }

  public System.Web.UI.WebControls.Literal SSN
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("SSN")));
    }
  }

  public System.Web.UI.WebControls.Literal State
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("State")));
    }
  }

  public System.Web.UI.WebControls.Literal WorkPhone
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("WorkPhone")));
    }
  }

  public System.Web.UI.WebControls.Label WorkPhoneLabel
  {
    get {
      return ((System.Web.UI.WebControls.Label)(FindControlRecursively("WorkPhoneLabel")));
    }
  }

  public System.Web.UI.WebControls.Literal ZIP
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(FindControlRecursively("ZIP")));
    }
  }

    /// <summary>
    /// Passes this control to the page's expression evaluation, so placeholders in the URL are
    /// resolved against this row.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        
    }

    /// <summary>
    /// A failure in GetRecord is ignored at this point. Only a URL that contains "{" needs a
    /// record; for example, "../Applications/EditApplications.aspx?Applications={PK}" without a
    /// record raises the localized error, while a URL with no braces is passed on with a null
    /// record.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    ApplicationsRecord rec = null;
    
    try
    {
      rec = GetRecord();
    } catch (Exception) {
    }
    if (rec == null && url.IndexOf("{") >= 0) {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
    }
    return EvaluateExpressions(url, arg, rec, bEncrypt);
  }

  /// <summary>
  /// Tries the loaded DataSource first and then the stored key; with neither one it throws a
  /// localized error. An empty but non-null key still goes to ApplicationsTable.GetRecord.
  /// </summary>
  public virtual ApplicationsRecord GetRecord()
  {

    if (DataSource != null) {
      return (DataSource);
    }

    if (RecordUniqueId != null) {
      return (ApplicationsTable.GetRecord(RecordUniqueId, true));
    }

    // Localization.
    throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
  }


  /// <summary>
  /// Hides the base Page property with a cast to BaseApplicationPage, so a host page of any other
  /// type causes an InvalidCastException on access.
  /// </summary>
  public BaseApplicationPage Page
  {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }


    /// <summary>
    /// The URL is expanded twice, first by this row and then by the page. A failure rolls back,
    /// cancels the redirect, sets ErrorOnPage (which also stops the PreRender reload) and shows the
    /// message as an alert. The redirect happens after the finally block, so the transaction is
    /// already ended and the redirect's end of the response is not caught as a click error.
    /// </summary>
    public virtual void ApplicationsRowCopyButton_Click(object sender, ImageClickEventArgs args)
    {
        string url = "../Applications/AddApplications.aspx?Applications={PK}";
        bool shouldRedirect = true;
        string target = null;
  
        try
        {
            DbUtils.StartTransaction();
            url = ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            
            this.Page.CommitTransaction(sender);
        } 
        catch (Exception ex) 
        {
            this.Page.RollBackTransaction(sender);
            shouldRedirect = false;               
            this.Page.ErrorOnPage = true;
              
            Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } 
        finally 
        {
            DbUtils.EndTransaction();
        }
    
        if (shouldRedirect) {
            
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
            
        } else if (target != null &&  ! shouldRedirect) {
            
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
                                            
        }

    }
  

    /// <summary>
    /// Delete runs only when the page does not report the request as a refresh, so posting the same
    /// request again does not delete twice. A failure rolls back, sets ErrorOnPage and shows the
    /// message as an alert; success relies on Delete having flagged the parent table to reload.
    /// </summary>
    public virtual void ApplicationsRowDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
        
        try
        {
            DbUtils.StartTransaction();
            
            if(!this.Page.IsPageRefresh)
            {
            this.Delete();  
            }
            
            this.Page.CommitTransaction(sender);
        }
        catch (Exception ex) 
        {
            this.Page.RollBackTransaction(sender);
            
            this.Page.ErrorOnPage = true;
        
            Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } 
        finally 
        {
            DbUtils.EndTransaction();
        }                
    }
  
    /// <summary>
    /// Same flow as the copy handler, but it sends the user to the edit page for this record's key.
    /// </summary>
    public virtual void ApplicationsRowEditButton_Click(object sender, ImageClickEventArgs args)
    {
        string url = "../Applications/EditApplications.aspx?Applications={PK}";
        bool shouldRedirect = true;
        string target = null;
  
        try
        {
            DbUtils.StartTransaction();
            url = ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            
            this.Page.CommitTransaction(sender);
        } 
        catch (Exception ex) 
        {
            this.Page.RollBackTransaction(sender);
            shouldRedirect = false;               
            this.Page.ErrorOnPage = true;
              
            Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } 
        finally 
        {
            DbUtils.EndTransaction();
        }
    
        if (shouldRedirect) {
            
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
            
        } else if (target != null &&  ! shouldRedirect) {
            
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
                                            
        }
   
    }

    /// <summary>
    /// Same flow as the copy handler, but it sends the user to the read-only page for this record's
    /// key.
    /// </summary>
    public virtual void ApplicationsRowViewButton_Click(object sender, ImageClickEventArgs args)
    {
        string url = "../Applications/ShowApplications.aspx?Applications={PK}";
        bool shouldRedirect = true;
        string target = null;
  
        try
        {
            DbUtils.StartTransaction();
            url = ModifyRedirectUrl(url, "", false);
            url = Page.ModifyRedirectUrl(url, "", false);
            
            this.Page.CommitTransaction(sender);
        } 
        catch (Exception ex) 
        {
            this.Page.RollBackTransaction(sender);
            shouldRedirect = false;               
            this.Page.ErrorOnPage = true;
              
            Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } 
        finally 
        {
            DbUtils.EndTransaction();
        }
    
        if (shouldRedirect) {
            
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
            
        } else if (target != null &&  ! shouldRedirect) {
            
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
                                            
        }
   
    }

}
  
#endregion
  
}
