/*
 * Shows one application record as a read-only table row and gives it copy, edit, view and delete
 * buttons. The record's key is kept in ViewState as an XML string in RecordUniqueId. Each request
 * rebuilds the row from that key: LoadData fetches the record into DataSource, and DataBind fills
 * the Literal controls with HTML-encoded text. Long email and image values are cut to 100
 * characters and given a rollover popup. Button handlers either redirect to another application
 * page, with the {PK} placeholder filled from the record, or delete the row. They then set
 * DataChanged and ResetData on the enclosing ApplicationsTableControl, and Control_PreRender uses
 * these flags to decide whether to reload and rebind inside a transaction.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.SearchJobOpenings
{
/// <summary>
/// The row must sit in a page derived from BaseApplicationPage, because the Page property casts to
/// it. Delete and SaveData also cast an ancestor found by the ID "ApplicationsTableControl", and
/// SaveData additionally needs a "JobOpeningsRecordControl" somewhere on the page.
/// </summary>
public class BaseApplicationsTableControlRow : BaseApplicationRecordControl
{
        
  // Hashtables to store initial values for the UI controls.
  // This is needed to detect if the data has changed when the
  //   user submits the form. The data driven framework helps
  //   preserve data, but the developer must maintain these 
  //   state variables.
  //   ie it reseting the data of the controls on postbacks.
  private Hashtable _PreviousUIData = new Hashtable();


  public virtual System.Collections.Hashtable PreviousUIData
  {
    get {
      return _PreviousUIData;
    }
    
    set {
      _PreviousUIData = value;
    }
  }
  

  public BaseApplicationsTableControlRow()
  {
    // Wiring these in the constructor means every instance gets its lifecycle handlers before the
    // Init event can fire.
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }
  
  
  
  protected virtual void Control_Init(System.Object sender, System.EventArgs e)
  { 
  }
  

  protected virtual void Control_Load(System.Object sender, System.EventArgs e)
  {
    // The delete button's client onClick returns the result of a browser confirm box, so choosing
    // Cancel stops the postback and the server Click handler never runs.
    Page.LoadFocusScripts(this);
    this.ApplicationsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
    // Server click handlers are not kept across requests, so they are attached again on every
    // Load.
    this.ApplicationsRowCopyButton.Click += new ImageClickEventHandler(ApplicationsRowCopyButton_Click);
    this.ApplicationsRowDeleteButton.Click += new ImageClickEventHandler(ApplicationsRowDeleteButton_Click);
    this.ApplicationsRowEditButton.Click += new ImageClickEventHandler(ApplicationsRowEditButton_Click);
    this.ApplicationsRowViewButton.Click += new ImageClickEventHandler(ApplicationsRowViewButton_Click);
  }
  
  
  
  // Boolean property which specifies if data must be reloaded in Pre_Render
  private bool _DataChanged = false;
  
  /// <summary>
  /// SaveData sets this flag, and Control_PreRender reloads and rebinds the row when it or
  /// ResetData is true.
  /// </summary>
  public virtual bool DataChanged
  {
    get {
      return _DataChanged;
    }
    
    set {
      _DataChanged = value;
    }
  }
  

  
  // Boolean property which specifies wheather to reset data in Pre_Render
  private bool _ResetData = false;
  
  public virtual bool ResetData
  {
    get {
      return _ResetData;
    }
    
    set {
      _ResetData = value;
    }
  }
  

  
  public virtual void LoadData()
  {
    // A null or empty key means there is no stored record, so a fresh ApplicationsRecord is used
    // instead and DataBind then shows default values.
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
    {
      // The key is the XML string that DataBind stored from DataSource.GetID().ToXmlString(), so
      // the record is fetched again by that same key.
      DataSource = BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
    }
    else
    {
      DataSource = new ApplicationsRecord();
    }
  }
  

  public override void DataBind()
  {
    // The base binding runs first. If there is no record, the method returns early, so the child
    // literals keep whatever text they already had and IsNewRecord is not changed.
    base.DataBind();
    
    // Make sure that the DataSource has been set.
    if (this.DataSource == null)
      return;
    
    //loading the child controls
    SetAddress();
    SetAvaliableToStart();
    SetCity();
    SetEmailAddress();
    SetFirstName();
    SetHomePhone();
    SetImage();
    SetLastName();
    SetSSN();
    SetState();
    SetWorkPhone();
    SetZIP();
    // IsNewRecord stays true unless the record exists in storage. Only then is its key saved to
    // RecordUniqueId, which is what later lets Delete and LoadData find it.
    this.IsNewRecord = true;
    if (this.DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }
  
  
  #region "Setter Methods"
  
  public virtual void SetAddress()
  {
    
    
    
          
      // When the record has a value for the field, the formatted value is HTML-encoded before it
      // goes into the Literal, so markup characters in stored data show up as text. Apart from
      // SetEmailAddress and SetImage, the other setters follow this same pattern.
      if (this.DataSource != null && this.DataSource.AddressSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.Address);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.Address.Text = formattedValue;
      }
      else
      {
        // With no value present, the column's default value is formatted and shown as it is,
        // without HtmlEncode.
        this.Address.Text = ApplicationsTable.Address.Format(ApplicationsTable.Address.DefaultValue);
      }
      // An empty or whitespace-only result is replaced with a non-breaking space so the rendered
      // cell is never empty.
      if ((this.Address.Text == null) || (this.Address.Text.Trim() == ""))
          this.Address.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetAvaliableToStart()
  {
    
    
    
          
      // Same pattern as SetAddress, applied to the AvaliableToStart column.
      if (this.DataSource != null && this.DataSource.AvaliableToStartSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.AvaliableToStart);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.AvaliableToStart.Text = formattedValue;
      }
      else
      {
        this.AvaliableToStart.Text = ApplicationsTable.AvaliableToStart.Format(ApplicationsTable.AvaliableToStart.DefaultValue);
      }
      if ((this.AvaliableToStart.Text == null) || (this.AvaliableToStart.Text.Trim() == ""))
          this.AvaliableToStart.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetCity()
  {
    
    
    
          
      if (this.DataSource != null && this.DataSource.CitySpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.City);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.City.Text = formattedValue;
      }
      else
      {
        this.City.Text = ApplicationsTable.City.Format(ApplicationsTable.City.DefaultValue);
      }
      if ((this.City.Text == null) || (this.City.Text.Trim() == ""))
          this.City.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetEmailAddress()
  {
    
    
    
    
    string defaultValue;
    // This branch depends on the record being created, not on the email field having a value. For
    // example, an empty address gives encodedEmail "" with length 0 and min 0, so the result is an
    // empty mailto anchor inside the table wrapper, and the &nbsp; fallback below does not apply.
    if (this.DataSource != null && this.DataSource.IsCreated) 
    {
      string emailValue = this.DataSource.Format(ApplicationsTable.EmailAddress);
      // A null formatted value is treated as an empty string, so the later Length and Substring
      // calls always have a string to work on.
      if (emailValue == null)
        emailValue = "";
      // The href is single-quoted, so any apostrophe left after HtmlEncode becomes &#39;. The same
      // encoded text serves as both the link target and the visible text.
      string encodedEmail = HttpUtility.HtmlEncode(emailValue).Replace("'", "&#39;");
      defaultValue = "<a href='mailto:" + encodedEmail + "'>" + encodedEmail + "</a>";
      if (defaultValue != null)
      {
        // The 100-character limit applies to the encoded address. A 99-character address keeps its
        // mail link and is wrapped in a table; a 100-character address takes the rollover branch.
        int maxLength = 100;
          
        int min = encodedEmail.Length;
        if (min > 100)
        {
          min = 100;
          defaultValue = HttpUtility.HtmlEncode(defaultValue);
        }
        // Worked case: a 150-character encoded address has min capped at 100, so the anchor shows
        // its first 100 characters and then "...</a>". At exactly 100 characters min also equals
        // 100, so the ellipsis is added as well.
        if (encodedEmail.Length >= maxLength)
        {
          // A long address becomes an anchor showing its first 100 characters. On mouse-over it
          // passes this record's key and the EmailAddress field to PageMethods.GetRecordFieldValue
          // through delayRolloverPopup. The key is URL-encoded because it sits inside nested
          // quoted script.
          defaultValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(encodedEmail.Substring(0, min));
          if (min == 100)
            defaultValue = defaultValue + "...</a>";
          else
          {
            defaultValue = defaultValue + "</a>";
            defaultValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + defaultValue + "</td></tr></table>";
          }
        }
        else if (min == 100)
        {
          defaultValue = NetUtils.EncodeStringForHtmlDisplay(defaultValue.Substring(0, min));
          defaultValue = defaultValue + "...";
        }
        else 
          defaultValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + defaultValue + "</td></tr></table>";
      }
      // The Literal takes the built markup as it stands. The escaping was already done on the
      // address text, not on the surrounding tags.
      this.EmailAddress.Text = defaultValue;
    }
    else
    {
      // A record that is not yet created shows the column's formatted default instead of a mail
      // link.
      defaultValue = ApplicationsTable.EmailAddress.Format(ApplicationsTable.EmailAddress.DefaultValue);
      this.EmailAddress.Text = defaultValue;
    }
    if ((this.EmailAddress.Text == null) || (this.EmailAddress.Text.Trim() == ""))
      this.EmailAddress.Text = "&nbsp;";
  }
  
  public virtual void SetFirstName()
  {
    
    
    
          
      if (this.DataSource != null && this.DataSource.FirstNameSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.FirstName);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.FirstName.Text = formattedValue;
      }
      else
      {
        this.FirstName.Text = ApplicationsTable.FirstName.Format(ApplicationsTable.FirstName.DefaultValue);
      }
      if ((this.FirstName.Text == null) || (this.FirstName.Text.Trim() == ""))
          this.FirstName.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetHomePhone()
  {
    
    
    
          
      if (this.DataSource != null && this.DataSource.HomePhoneSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.HomePhone);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.HomePhone.Text = formattedValue;
      }
      else
      {
        this.HomePhone.Text = ApplicationsTable.HomePhone.Format(ApplicationsTable.HomePhone.DefaultValue);
      }
      if ((this.HomePhone.Text == null) || (this.HomePhone.Text.Trim() == ""))
          this.HomePhone.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetImage()
  {
    
    
    
    string defaultValue;
    // Unlike SetEmailAddress, this branch depends on ImageSpecified. A long value gets the same
    // rollover anchor, built with the Image field name, but a short value is not wrapped in a
    // table.
    if (this.DataSource != null && this.DataSource.ImageSpecified) 
    {
      
      string formattedValue = this.DataSource.Format(ApplicationsTable.Image);
      
      // Encode the field's embedded text if required
      
            
              if ((formattedValue != null))
              {
				formattedValue = HttpUtility.HtmlEncode(formattedValue);
              }
            
      
      // Worked case: a 120-character encoded value becomes a rollover anchor holding the first 100
      // characters and "...". A 60-character value passes through this block unchanged and is
      // shown as plain encoded text.
      if (formattedValue != null)
      {
        int maxLength = 100;
          
        int min = formattedValue.Length;
        if (min > 100)
          min = 100;
        if (formattedValue.Length >= maxLength)
        {
          formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Image\\\", \\\"Image\\\", \\\"Image\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, min));
          if (min == 100)
            formattedValue = formattedValue + "...</a>";
          else
          {
            formattedValue = formattedValue + "</a>";
          }
        }
        else if (min == 100)
        {
          formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, min));
          formattedValue = formattedValue + "...";
        }
      }
      defaultValue = formattedValue;
      this.Image.Text = defaultValue;
    }
    else
    {
      // If no image value is present, the column default is formatted and shown, and it is not
      // encoded.
      defaultValue = ApplicationsTable.Image.Format(ApplicationsTable.Image.DefaultValue);
      this.Image.Text = defaultValue;
    }
    if ((this.Image.Text == null) || (this.Image.Text.Trim() == ""))
      this.Image.Text = "&nbsp;";
  }
  
  public virtual void SetLastName()
  {
    
    
    
          
      // Same pattern as SetAddress, applied to the LastName column.
      if (this.DataSource != null && this.DataSource.LastNameSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.LastName);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.LastName.Text = formattedValue;
      }
      else
      {
        this.LastName.Text = ApplicationsTable.LastName.Format(ApplicationsTable.LastName.DefaultValue);
      }
      if ((this.LastName.Text == null) || (this.LastName.Text.Trim() == ""))
          this.LastName.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetSSN()
  {
    
    
    
          
      // Same pattern as SetAddress, applied to the SSN column.
      if (this.DataSource != null && this.DataSource.SSNSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.SSN);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.SSN.Text = formattedValue;
      }
      else
      {
        this.SSN.Text = ApplicationsTable.SSN.Format(ApplicationsTable.SSN.DefaultValue);
      }
      if ((this.SSN.Text == null) || (this.SSN.Text.Trim() == ""))
          this.SSN.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetState()
  {
    
    
    
          
      if (this.DataSource != null && this.DataSource.StateSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.State);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.State.Text = formattedValue;
      }
      else
      {
        this.State.Text = ApplicationsTable.State.Format(ApplicationsTable.State.DefaultValue);
      }
      if ((this.State.Text == null) || (this.State.Text.Trim() == ""))
          this.State.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetWorkPhone()
  {
    
    
    
          
      if (this.DataSource != null && this.DataSource.WorkPhoneSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.WorkPhone);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.WorkPhone.Text = formattedValue;
      }
      else
      {
        this.WorkPhone.Text = ApplicationsTable.WorkPhone.Format(ApplicationsTable.WorkPhone.DefaultValue);
      }
      if ((this.WorkPhone.Text == null) || (this.WorkPhone.Text.Trim() == ""))
          this.WorkPhone.Text = "&nbsp;";
           
        
    }
  
  public virtual void SetZIP()
  {
    
    
    
          
      if (this.DataSource != null && this.DataSource.ZIPSpecified )
      {
        string formattedValue = this.DataSource.Format(ApplicationsTable.ZIP);
        
            
              formattedValue = HttpUtility.HtmlEncode(formattedValue);
            
        this.ZIP.Text = formattedValue;
      }
      else
      {
        this.ZIP.Text = ApplicationsTable.ZIP.Format(ApplicationsTable.ZIP.DefaultValue);
      }
      if ((this.ZIP.Text == null) || (this.ZIP.Text.Trim() == ""))
          this.ZIP.Text = "&nbsp;";
           
        
    }
  
    /// <summary>
    /// Evaluates a formula using the field values from dataSourceForEvaluate.
    /// </summary>
    /// <param name="formula">An expression which should be evaluated.</param>
    /// <param name="dataSourceForEvaluate">Rather then using the DataSource for the evaluating the formula use dataSourceForEvaluate.</param>
    /// <returns></returns>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      // A null dataSourceForEvaluate falls back to this row's DataSource. The evaluator also gets
      // this control as CallingControl, so the formula is evaluated with this row as its context.
      FormulaEvaluator fe = new FormulaEvaluator();
      if (dataSourceForEvaluate == null)
        fe.DataSource = this.DataSource;
      else
        fe.DataSource = dataSourceForEvaluate;
      fe.CallingControl = this;
      object result = fe.Evaluate(formula);

      // A null result becomes an empty string, so callers never receive null.
      if (result == null)
      {
        return "";
      }

      if (format != null)
      {
        // A non-null format string sends the result through BaseFormulaUtils.Format. Otherwise the
        // result's own ToString text is returned.
        return BaseFormulaUtils.Format(result, format);
      }

      return result.ToString();
    }

    public virtual string EvaluateFormula(string formula)
    {
      // This overload passes this.DataSource explicitly. It ends up the same as passing null,
      // because the three-argument version falls back to DataSource.
      return this.EvaluateFormula(formula, this.DataSource, null);
    }

    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }
      
  #endregion    
  
  
  
  

  
  

  
  public virtual void RegisterPostback()
  {
  }
  

  public virtual void SaveData()
  {
    // SaveData starts from a fresh copy of the stored record, or a new one when there is no key.
    // Any earlier DataSource object is replaced.
    this.LoadData();
    // The parent record is looked up by control ID across the whole page, and its data is loaded
    // first if it has not been loaded yet.
    JobOpeningsRecordControl parentRecordControl = (JobOpeningsRecordControl)this.Page.FindControlRecursively("JobOpeningsRecordControl");
    if (parentRecordControl != null && parentRecordControl.DataSource == null)
		  parentRecordControl.LoadData();    
    // Saving cannot go on without a parent record, so a missing control or a still-empty parent
    // DataSource throws with a localized message. Before validation, the row is then linked to the
    // parent by copying its ID0 into JobOpeningID.
    if (parentRecordControl == null || parentRecordControl.DataSource == null)
    {
      throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
    }

    // Validate the data before database operation.
    // This must be done before DataSource is set, otherwise 
    // it will lead to cross record corruption in RecordManager.

	this.DataSource.JobOpeningID = parentRecordControl.DataSource.ID0; 
    this.Validate();       
    
    // DataSource's values are changed inside GetUIData.
    GetUIData();

    // Save data to database
    // This chunk of code needs to execute inside transaction.
    if (this.DataSource.IsAnyValueChanged) 
    { 		
      // The write only happens when the record reports a changed value. In that case the enclosing
      // table is told to reload, so the saved row shows up on the next render.
      this.DataSource.Save();
	  ((ApplicationsTableControl)(MiscUtils.GetParentControlObject(this, "ApplicationsTableControl"))).DataChanged = true;
      ((ApplicationsTableControl)(MiscUtils.GetParentControlObject(this, "ApplicationsTableControl"))).ResetData = true;
    }

    // The row's own flags are set even when nothing was saved, so Control_PreRender always rebinds
    // it after SaveData.
    this.DataChanged = true;
    this.ResetData = true;
  }
  
  
  #region "Getter Methods"
  
  /// <summary>
  /// Every Get method called here is empty in this class, so GetUIData copies nothing from the
  /// controls unless a subclass overrides those methods.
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
    
  #endregion
  

  public virtual WhereClause CreateWhereClause()
  {
    return null;
  } 

  /// <summary>
  /// This is an empty hook. SaveData calls it after the parent link is set and before GetUIData.
  /// </summary>
  public virtual void Validate()
  {
  }
  public virtual void Delete()
  {
    // A row that was never saved has nothing to delete, so it returns without touching the table
    // or its flags.
    if (this.IsNewRecord)
    {
      return;
    }
    
    // The primary key is rebuilt from the XML string that DataBind stored. After the delete, the
    // enclosing table is flagged to reload and reset so the removed row disappears.
    KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
    ApplicationsTable.DeleteRecord(pk);
    ((ApplicationsTableControl)(MiscUtils.GetParentControlObject(this, "ApplicationsTableControl"))).DataChanged = true;
    ((ApplicationsTableControl)(MiscUtils.GetParentControlObject(this, "ApplicationsTableControl"))).ResetData = true;
  }
  
  
  // Stores the checksum for the data.
  private string _checkSum;
  
  /// <summary>
  /// Kept across postbacks through ViewState by SaveViewState and LoadViewState.
  /// </summary>
  public virtual string CheckSum
  {
    get {
      return _checkSum;
    }
    
    set {
      _checkSum = value;
    }
  }
  
  
  // This procedure is used to reset the state of this control.
  // It is usually called after the data has changed in the database
  // and any user interface controls need to be refreshed.
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {   
      try {
        // The reload runs inside a transaction, and EndTransaction in finally closes it on both
        // success and failure.
        DbUtils.StartTransaction();
        
        this.RegisterPostback();

        // Worked case: after a delete, the page has no error and ResetData is true, so the row
        // reloads. If a button handler set ErrorOnPage, the reload is skipped and the row keeps
        // the text it already shows.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
        {
          // Retrieve the field values from the database.
          
          this.LoadData();
          // Display the values with the formatting.          
          
          this.DataBind();
        }
      }
      catch (Exception ex)
      {
        // Report the error message to the end user
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
  
    // Save all the 'state' variables (the variables that allow to detect changes 
    // in what the user has entered. 
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);

      // IsNewRecord is stored as bool.ToString() text ("True" or "False") and read back with
      // Boolean.Parse. A missing or empty entry leaves the field at its default of true.
      string isNewRecord = (string)this.ViewState["IsNewRecord"];
      if (isNewRecord != null && isNewRecord.Length > 0)
      {
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      }
      
      // A missing or empty checksum leaves CheckSum as it is.
      string cs = (string)this.ViewState["CheckSum"];
      if (cs != null && cs.Length > 0)
      {
        this.CheckSum = cs;
      }
             
    }
    
    protected override object SaveViewState()
    {

      // Both values are written into ViewState before the base class serializes it, so they go out
      // with this request's page state.
      this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();      
      this.ViewState["CheckSum"] = this.CheckSum;
      return base.SaveViewState();
    }
    
    /// <summary>
    /// Starts true, and DataBind or LoadViewState change it only for a record that has been
    /// created.
    /// </summary>
    private bool _IsNewRecord = true;
    
    public virtual bool IsNewRecord
    {
      get {
        return this._IsNewRecord;
      }
      
      set {
        _IsNewRecord = value;
      }
    }

    /// <summary>
    /// Because it lives in ViewState, this key survives postbacks even though DataSource does not.
    /// It is null until something assigns it, for example DataBind on a created record.
    /// </summary>
    public string RecordUniqueId
    {
      get {
        return (string)this.ViewState["BaseApplicationsTableControlRow_Rec"];
      }
      
      set {
        this.ViewState["BaseApplicationsTableControlRow_Rec"] = value;
      }
    }


  /// <summary>
  /// Held only in a field, so it is null at the start of each request until LoadData or a caller
  /// sets it.
  /// </summary>
  private ApplicationsRecord _DataSource = null;
  
  public ApplicationsRecord DataSource
  {
    get {
      return _DataSource;
    }
    
    set {
      _DataSource = value;
    }
  }
  
  

  
  /// <summary>
  /// Plain storage for paging state. Nothing in this class sets it.
  /// </summary>
  private int _TotalPages;
  
  // Store the total number of pages the table need for displaying all of its records.
  // TotalPages based on the filter criteria.
  public virtual int TotalPages
  {
    get {
      return _TotalPages;
    }
    
    set {
      _TotalPages = value;
    }
  }
  
  private int _PageIndex;
  
  public virtual int PageIndex
  {
    get {
      return _PageIndex;
    }
    
    set {
      _PageIndex = value;
    }
  }
  
  private bool _DisplayLastPage;
  
  public virtual bool DisplayLastPage
  {
    get {
      return _DisplayLastPage;
    }
    
    set {
      _DisplayLastPage = value;
    }
  }

  /// <summary>
  /// Plain storage for a parent key value, exposed through SelectedParentKeyValue.
  /// </summary>
  private KeyValue selectedParentKeyValue;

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
  
  
  

  // Handle events raised by CopyButton
  public virtual void ApplicationsRowCopyButton_Click(System.Object sender, ImageClickEventArgs args) 
  { 
    
    // The {PK} placeholder is filled from this row's record by EvaluateExpressions when
    // ModifyRedirectUrl is called.
    String url = "../Applications/AddApplications.aspx?Applications={PK}";
    
    bool callEndResponse = true;

    string redirect = null;
    
      try {
        DbUtils.StartTransaction();

        // The URL goes through two passes: first this row's own expansion, which uses the row's
        // record, then the page's ModifyRedirectUrl on the result.
        url = ModifyRedirectUrl(url, "", false);
        url = this.Page.ModifyRedirectUrl(url, "", false); 
        
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) 
      {
        this.Page.RollBackTransaction(sender);
        // On failure there is no redirect. ErrorOnPage also makes Control_PreRender skip its
        // reload on this request.
        callEndResponse = false;

		this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      
    
    if (callEndResponse == true) 
    {
      this.Page.ShouldSaveControlsToSession=true;
      // The page is told to save its controls to session before Response.Redirect sends the
      // browser to the add page.
      this.Page.Response.Redirect(url);
    }
    else if (redirect != null && callEndResponse == false)
    {
      
      this.Page.ShouldSaveControlsToSession=true;
      this.Page.CloseWindow(true);
    }
  } 
  // Handle events raised by DeleteButton
  public virtual void ApplicationsRowDeleteButton_Click(System.Object sender, ImageClickEventArgs args) 
  { 
    try {
      DbUtils.StartTransaction();
      // When the page reports a refresh, Delete is skipped so a resubmitted request does not run
      // the delete again. The transaction is still committed.
      if (!this.Page.IsPageRefresh) 
      {
      this.Delete();
      }
      this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) 
    {
      // Any failure in Delete rolls back, flags the page error so Control_PreRender skips its
      // reload, and shows the message as an alert.
      this.Page.RollBackTransaction(sender);
		  this.Page.ErrorOnPage = true;
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  } 
  // Handle events raised by EditButton
  public virtual void ApplicationsRowEditButton_Click(System.Object sender, ImageClickEventArgs args) 
  { 
    
    // This works the same as the copy handler, but the target is the edit page for this record.
    String url = "../Applications/EditApplications.aspx?Applications={PK}";
    
    bool callEndResponse = true;

    string redirect = null;
    
      try {
        DbUtils.StartTransaction();

        url = ModifyRedirectUrl(url, "", false);
        url = this.Page.ModifyRedirectUrl(url, "", false); 
        
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) 
      {
        this.Page.RollBackTransaction(sender);
        callEndResponse = false;

		this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      
    
    if (callEndResponse == true) 
    {
      this.Page.ShouldSaveControlsToSession=true;
      this.Page.Response.Redirect(url);
    }
    else if (redirect != null && callEndResponse == false)
    {
      
      this.Page.ShouldSaveControlsToSession=true;
      this.Page.CloseWindow(true);
    }
  } 
  // Handle events raised by ViewButton
  public virtual void ApplicationsRowViewButton_Click(System.Object sender, ImageClickEventArgs args) 
  { 
    
    // This works the same as the copy handler, but the target is the show page for this record.
    String url = "../Applications/ShowApplications.aspx?Applications={PK}";
    
    bool callEndResponse = true;

    string redirect = null;
    
      try {
        DbUtils.StartTransaction();

        url = ModifyRedirectUrl(url, "", false);
        url = this.Page.ModifyRedirectUrl(url, "", false); 
        
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) 
      {
        this.Page.RollBackTransaction(sender);
        callEndResponse = false;

		this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
      
    
    if (callEndResponse == true) 
    {
      this.Page.ShouldSaveControlsToSession=true;
      this.Page.Response.Redirect(url);
    }
    else if (redirect != null && callEndResponse == false)
    {
      
      this.Page.ShouldSaveControlsToSession=true;
      this.Page.CloseWindow(true);
    }
  } 
  
  
  
  public virtual ApplicationsRecord GetRecord()
  {
    
    // An already loaded DataSource is returned first. Otherwise the record is fetched by its
    // stored key, and null comes back when there is no key.
    if (this.DataSource != null)
    { 
      return this.DataSource;
    }
    
    if (RecordUniqueId != null)
    {
      return ApplicationsTable.GetRecord(this.RecordUniqueId, true);
    }
    
    
    return null;
  }

  
  public new BaseApplicationPage Page
  {
    get {
      // This hides the base Page with a typed version. A page that is not a BaseApplicationPage
      // makes this cast throw InvalidCastException.
      return ((BaseApplicationPage)base.Page);
    }
  }

  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
		// The expansion is handed to the page, with this control passed as the source of record
		// values.
		return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    ApplicationsRecord rec = null;
    try
    {
      // Failures while fetching the record are ignored here. A missing record only matters if the
      // URL has a placeholder.
      rec = this.GetRecord();
    }
    catch (Exception)
    {
    }

    // Worked case: "../Applications/EditApplications.aspx?Applications={PK}" contains "{", so a
    // null record throws. A URL without braces is expanded even with no record.
    if (rec == null && url.IndexOf("{") >= 0)
    {
      throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
    }

    return this.EvaluateExpressions(url, arg, rec, bEncrypt);
  }
        

  #region "Helper Properties"
  
  public System.Web.UI.WebControls.Literal Address
  {
    get {
        // Each access searches this row's control tree again by ID. Callers that read a control
        // several times, such as the setters, repeat that search every time.
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "Address")));
    }
  }
  
  public System.Web.UI.WebControls.CheckBox ApplicationsRecordRowSelection
  {
    get {
        return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "ApplicationsRecordRowSelection")));
    }
  }
  
  public System.Web.UI.WebControls.ImageButton ApplicationsRowCopyButton
  {
    get {
        return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsRowCopyButton")));
    }
  }
  
  public System.Web.UI.WebControls.ImageButton ApplicationsRowDeleteButton
  {
    get {
        return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsRowDeleteButton")));
    }
  }
  
  public System.Web.UI.WebControls.ImageButton ApplicationsRowEditButton
  {
    get {
        return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsRowEditButton")));
    }
  }
  
  public System.Web.UI.WebControls.ImageButton ApplicationsRowViewButton
  {
    get {
        return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsRowViewButton")));
    }
  }
  
  public System.Web.UI.WebControls.Literal AvaliableToStart
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "AvaliableToStart")));
    }
  }
  
  public System.Web.UI.WebControls.Literal City
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "City")));
    }
  }
  
  public System.Web.UI.WebControls.Literal EmailAddress
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "EmailAddress")));
    }
  }
  
  public System.Web.UI.WebControls.Literal FirstName
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "FirstName")));
    }
  }
  
  public System.Web.UI.WebControls.Literal HomePhone
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "HomePhone")));
    }
  }
  
  public System.Web.UI.WebControls.Literal Image
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "Image")));
    }
  }
  
  public System.Web.UI.WebControls.Literal LastName
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "LastName")));
    }
  }
  
  public System.Web.UI.WebControls.Literal SSN
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "SSN")));
    }
  }
  
  public System.Web.UI.WebControls.Literal State
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "State")));
    }
  }
  
  public System.Web.UI.WebControls.Literal WorkPhone
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "WorkPhone")));
    }
  }
  
  public System.Web.UI.WebControls.Literal ZIP
  {
    get {
        return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "ZIP")));
    }
  }
#endregion
}
  
}
