/*
 * Shows one Applications record at a time on a search-and-filter page, treating each matching
 * record as one page of the pager. On a first request Control_Init puts the saved search text and
 * list-box selections back from session, and on every request it sets the sort order and page
 * index. The button and filter handlers mostly set PageIndex, DisplayLastPage, DataChanged or
 * ResetData. Control_PreRender then calls LoadData, which builds a WhereClause, counts and fetches
 * matching records and picks the one at PageIndex, and DataBind, which fills each Literal and
 * binds the two child tables. Filter state moves between requests through session (normal keys
 * plus "_Ajax" keys read by the string-parameter CreateWhereClause) and through view state (page
 * index, sort order, new-record flag).
 */
#region Using directives

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;


#endregion



namespace JobApplication.UI.Controls.SelectApplications
{
  #region Section 1: Begin Class

  
  #endregion

  
#region "Class BaseApplicationsRecordControl"

  
  /// <summary>
  /// Base record control for the SelectApplications page. Its filters, pager, buttons and Literals
  /// are looked up by ID under this control every time one of the properties further down is read.
  /// The markup must therefore contain controls with exactly these IDs and types, or the casts and
  /// member calls below fail.
  /// </summary>
  public class BaseApplicationsRecordControl : BaseApplicationRecordControl
  { //Begin Class BaseApplicationsRecordControl

    #region "Constructors"
    
    /// <summary>
    /// Wires the three lifecycle handlers. Init restores state, Load copies filters to the Ajax
    /// session keys and attaches click handlers, and PreRender reloads and binds when a handler has
    /// asked for it.
    /// </summary>
    public BaseApplicationsRecordControl()
    {
      this.Init += Control_Init;
      this.Load += Control_Load;
      this.PreRender += Control_PreRender;
    } // Constructor
    
    #endregion

    #region "Event Handlers"
    
    /// <summary>
    /// Attaches the list-box change handlers and restores saved filter, sort and paging state
    /// before view state and posted data are applied.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      
      // Register the event handlers.
      
      this.FirstNameFilter.SelectedIndexChanged += FirstNameFilter_SelectedIndexChanged;
      this.JobOpeningIDFilter.SelectedIndexChanged += JobOpeningIDFilter_SelectedIndexChanged;
      // Session values are pushed back into the controls only on the first request. On a postback
      // the posted values are left alone.
      if (!Page.IsPostBack) {
        string chkValue = "";
        if (InSession(this.ApplicationsSearch)) {
          chkValue = GetFromSession(this.ApplicationsSearch);
        }
        if (chkValue != null && chkValue != "") {
          this.ApplicationsSearch.Text = chkValue;
        }
      }
      // Rebuilds the FirstNameFilter selection from the comma string written by
      // SaveControlsToSession.
      if (!Page.IsPostBack) {
        string sessionValue = "";
        if (InSession(this.FirstNameFilter)) {
          sessionValue = GetFromSession(this.FirstNameFilter);
        }
        if (sessionValue != null && sessionValue != "") {
          string val = sessionValue;
          string[] values;
          // The saved string always starts with a comma when anything was selected. For example
          // ",Ann,Bob" splits into "", "Ann" and "Bob".
          values = val.Split(char.Parse(","));
          int i = 0;
          foreach (string value in values) {
            // Only an empty first entry is skipped, because i is still 0 at that point. Empty
            // entries after a real value are kept. For ",Ann,Bob" the items Ann and Bob are added
            // at positions 0 and 1.
            if (i != 0 || !value.ToString().Equals("")) {
              this.FirstNameFilter.Items.Add(value);
              this.FirstNameFilter.Items[i].Selected = true;
              i++;
            }
          }
          // Marks every item in the list selected, including any item that was already there
          // before the loop.
          foreach (ListItem item in this.FirstNameFilter.Items) {
            item.Selected = true;
          }
        }
      }
      {
        // Same restore as above, for the JobOpeningIDFilter comma string.
        if (!Page.IsPostBack) {
          string sessionValue = "";
          if (InSession(this.JobOpeningIDFilter)) {
            sessionValue = GetFromSession(this.JobOpeningIDFilter);
          }
          if (sessionValue != null && sessionValue != "") {
            string val = sessionValue;
            string[] values;
            values = val.Split(char.Parse(","));
            int i = 0;
            foreach (string value in values) {
              if (i != 0 || !value.ToString().Equals("")) {
                this.JobOpeningIDFilter.Items.Add(value);
                this.JobOpeningIDFilter.Items[i].Selected = true;
                i++;
              }
            }
            foreach (ListItem item in this.JobOpeningIDFilter.Items) {
              item.Selected = true;
            }
          }
        }
        // This block and the page index line run on every request, not only the first. On a
        // postback, LoadViewState runs after Init and overwrites PageIndex and CurrentSortOrder
        // with the view state values.
        if (InSession(this, "Order_By")) {
          this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
        }
        else {
          this.CurrentSortOrder = new OrderBy(true, true);
        }
        // A missing "Page_Index" key yields "0", so a fresh visit starts at the first record.
        this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
        // Removes the restored filter and page-index keys so they are used only once. The
        // "Order_By" key is not removed there, so the sort order keeps being read from session.
        ClearControlsFromSession();
      }
    } // Control_Init

    /// <summary>
    /// Runs on every request before postback events fire. Click handlers must be attached here,
    /// because dynamically added handlers do not survive between requests.
    /// </summary>
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      // Copies the current search text and selections into the "_Ajax" session entries. The
      // string-parameter CreateWhereClause reads them, because it has no access to these controls.
      this.SaveControlsToSession_Ajax();
      //Setup Javascript event handlers
      
      this.ApplicationsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
      this.ApplicationsPagination.FirstPage.Click += ApplicationsPagination_FirstPage_Click;
      this.ApplicationsPagination.LastPage.Click += ApplicationsPagination_LastPage_Click;
      this.ApplicationsPagination.NextPage.Click += ApplicationsPagination_NextPage_Click;
      this.ApplicationsPagination.PageSizeButton.Click += ApplicationsPagination_PageSizeButton_Click;
      this.ApplicationsPagination.PreviousPage.Click += ApplicationsPagination_PreviousPage_Click;
      this.ApplicationsCopyButton.Click += ApplicationsCopyButton_Click;
      this.ApplicationsDeleteButton.Click += ApplicationsDeleteButton_Click;
      this.ApplicationsEditButton.Click += ApplicationsEditButton_Click;
      this.ApplicationsNewButton.Click += ApplicationsNewButton_Click;
      this.ApplicationsRefreshButton.Click += ApplicationsRefreshButton_Click;
      this.ApplicationsResetButton.Click += ApplicationsResetButton_Click;
      this.ApplicationsFilterButton1.Button.Click += ApplicationsFilterButton1_Click;
      this.ApplicationsSearchButton.Button.Click += ApplicationsSearchButton_Click;
    } // Control_Load

    #endregion

    #region "Methods"
    
    /// <summary>
    /// Chooses the record to show. It builds the filter, counts matches into TotalPages, fetches a
    /// batch of records, clamps PageIndex into that batch, and reloads the chosen record by its key
    /// into DataSource.
    /// </summary>
    public virtual void LoadData()
    {
      WhereClause wc = this.CreateWhereClause();
      Panel PanelControl = (Panel)MiscUtils.FindControlRecursively(this, "ApplicationsRecordControlPanel");
      // The panel is made visible first and hidden again only in the two early-return cases below.
      if (PanelControl != null)
        PanelControl.Visible = true;
      // A null clause, or one that says not to run the query, leaves an empty placeholder record
      // and hides the panel. DataBind then still formats the default column values.
      if (wc == null || !wc.RunQuery) {
        // Initialize an empty record
        this.DataSource = new JobApplication.Business.ApplicationsRecord();
        if (PanelControl != null)
          PanelControl.Visible = false;
        return;
      }
      
      // Refresh and save the total records and total pages
      this.TotalPages = ApplicationsTable.GetRecordCount(wc);

      // Automatically display the last page if DisplayLastPage is set
      
      if (this.DisplayLastPage)
        this.PageIndex = this.TotalPages - 1;

      // TotalPages holds the number of matching records, because each record counts as one page. A
      // Last Page click has set DisplayLastPage, so PageIndex becomes that count minus one.
      OrderBy orderBy = this.CreateOrderBy();

      // Fetches one batch of matching records in the current sort order. PageIndex is used
      // directly as an index into this array.
      BaseApplicationsRecord[] recList = ApplicationsTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
      // With no matches, the page index, the stored record key and the panel are all reset. The
      // placeholder record keeps DataBind from returning early.
      if (recList.Length == 0) {
        // There were no records returned, default to first page
        this.PageIndex = 0;
        this.DataSource = new JobApplication.Business.ApplicationsRecord();
        this.RecordUniqueId = null;
        if (PanelControl != null)
          PanelControl.Visible = false;
        return;
      }
      // There were records returned... make sure the page index is no bigger than the number of records, if it is, set it to the last page
      if (this.PageIndex >= recList.Length)
        this.PageIndex = recList.Length - 1;
      // make sure the page index is not negative
      else if (this.PageIndex < 0)
        this.PageIndex = 0;
      // Example: 7 records and PageIndex 9 is clamped to 6; PageIndex -1 becomes 0. The chosen
      // record's primary key is turned into XML and the record is read again by that key.
      this.DataSource = ApplicationsTable.GetRecord(((PrimaryKeyRecord)recList[this.PageIndex]).GetID().ToXmlString(), true);
    } // LoadData

    /// <summary>
    /// Fills every field Literal from DataSource, sets the pager, works out IsNewRecord and
    /// RecordUniqueId, and then loads and binds the two child tables. It depends on LoadData having
    /// set DataSource just before.
    /// </summary>
    public override void DataBind()
    {
      base.DataBind();

      // Make sure that the datasource is set, if not, then either the record with the ID from the url does not exist, or no records were returned from the query
      
      if (this.DataSource == null)
        return;
      
      // Setup the pagination controls
      BindPaginationControls();
      
      // Populate all the controls with data from the DataSource
      
      SetAddress();
      // The label setters are empty hooks, so labels keep their markup text. No setter in this
      // list depends on another, so their order does not matter.
      SetAddressLabel();
      SetApplicationsSearch();
      SetAvaliableToStart();
      SetAvaliableToStartLabel();
      SetCity();
      SetCityLabel();
      SetEmailAddress();
      SetEmailAddressLabel();
      SetFirstName();
      SetFirstNameFilter();
      SetFirstNameLabel();
      SetFirstNameLabel1();
      SetHomePhone();
      SetHomePhoneLabel();
      SetImage();
      SetImageLabel();
      SetJobOpeningID();
      SetJobOpeningIDFilter();
      SetJobOpeningIDLabel();
      SetJobOpeningIDLabel1();
      SetLastName();
      SetLastNameLabel();
      SetSSN();
      SetSSNLabel();
      SetState();
      SetStateLabel();
      SetWorkPhone();
      SetWorkPhoneLabel();
      SetZIP();
      SetZIPLabel();

      // Recalculate the hidden flag in case an error occurred during databinding and the actual number of data source rows has changed 
      this.IsNewRecord = true;
      // IsCreated separates a stored record from the empty placeholder built in LoadData. Only a
      // stored record's key is kept in view state, where GetRecord and Delete find it on the next
      // postback.
      if (((BaseApplicationsRecord)this.DataSource).IsCreated) {
        
        this.IsNewRecord = false;
        this.RecordUniqueId = (((BaseApplicationsRecord)this.DataSource).GetID().ToXmlString());
      }
      // Populate all related controls using custom code
      bool resetChildData = false;
      // The child tables are searched for across the whole Page, not under this control.
      // resetChildData is always false here, so a child is reset only when the page is a refresh.
      EducationTableControl EducationTableControl = (EducationTableControl)MiscUtils.FindControlRecursively(Page, "EducationTableControl");
      if (resetChildData || Page.IsPageRefresh)
        EducationTableControl.ResetControl();
      // Each child table is reloaded and rebound on every DataBind of this control, after
      // IsNewRecord and RecordUniqueId have been set.
      EducationTableControl.LoadData();
      EducationTableControl.DataBind();

      EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(Page, "EmploymentHistoryTableControl");
      if (resetChildData || Page.IsPageRefresh)
        EmploymentHistoryTableControl.ResetControl();
      EmploymentHistoryTableControl.LoadData();
      EmploymentHistoryTableControl.DataBind();
    } // DataBind

    /// <summary>
    /// Shows the record's Address, or the column's formatted default value when the record has no
    /// value for it.
    /// </summary>
    public virtual void SetAddress()
    {
      // The record value is formatted by the column and then HTML-encoded before it goes into the
      // Literal. The default-value path below is not encoded.
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).AddressSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.Address);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.Address.Text = formattedValue;
      }
      else
        this.Address.Text = ApplicationsTable.Address.Format(ApplicationsTable.Address.DefaultValue);
      // A blank result is replaced by a non-breaking space, so the Literal never renders as
      // nothing.
      if (this.Address.Text == null || this.Address.Text.Trim().Length == 0)
        this.Address.Text = "&nbsp;";
    } // SetAddress
    
    /// <summary>
    /// Same pattern as SetAddress, for AvaliableToStart.
    /// </summary>
    public virtual void SetAvaliableToStart()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).AvaliableToStartSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.AvaliableToStart);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.AvaliableToStart.Text = formattedValue;
      }
      else
        this.AvaliableToStart.Text = ApplicationsTable.AvaliableToStart.Format(ApplicationsTable.AvaliableToStart.DefaultValue);
      if (this.AvaliableToStart.Text == null || this.AvaliableToStart.Text.Trim().Length == 0)
        this.AvaliableToStart.Text = "&nbsp;";
    } // SetAvaliableToStart
    
    /// <summary>
    /// Same pattern as SetAddress, for City.
    /// </summary>
    public virtual void SetCity()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).CitySpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.City);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.City.Text = formattedValue;
      }
      else
        this.City.Text = ApplicationsTable.City.Format(ApplicationsTable.City.DefaultValue);
      if (this.City.Text == null || this.City.Text.Trim().Length == 0)
        this.City.Text = "&nbsp;";
    } // SetCity
    
    /// <summary>
    /// Like SetAddress, but long email values are shortened and given a hover popup.
    /// </summary>
    public virtual void SetEmailAddress()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).EmailAddressSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.EmailAddress);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
if (formattedValue != null) {
  // Values of 100 or more characters (counted after HTML-encoding) become a link showing the first
  // 100 characters. Example: 150 encoded characters give displayLength 100, link text of 100
  // characters plus "...". Shorter values are left as they are.
  int maxLength = 100;
  int displayLength = formattedValue.Length;
  if (displayLength > 100)
    displayLength = 100;
                  
  if (formattedValue.Length >= maxLength) {
    // On mouseover the anchor calls PageMethods.GetRecordFieldValue for this table, record and
    // field after a 500 ms delay. The record ID is URL-encoded and each backslash becomes four, so
    // it survives two levels of JavaScript string quoting.
    formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(((BaseApplicationsRecord)this.DataSource).GetID().ToString()).Replace("\\","\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLength));
    if (displayLength == 100)
      formattedValue = formattedValue + "...</a>";
    else
      formattedValue = formattedValue + "</a>";
  } else {
    if (displayLength == 100)
    {
        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLength));
        formattedValue = formattedValue + "...";
    }
  }
}
        this.EmailAddress.Text = formattedValue;
      }
      else
        this.EmailAddress.Text = ApplicationsTable.EmailAddress.Format(ApplicationsTable.EmailAddress.DefaultValue);
      if (this.EmailAddress.Text == null || this.EmailAddress.Text.Trim().Length == 0)
        this.EmailAddress.Text = "&nbsp;";
    } // SetEmailAddress
    
    /// <summary>
    /// Same pattern as SetAddress, for FirstName.
    /// </summary>
    public virtual void SetFirstName()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).FirstNameSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.FirstName);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.FirstName.Text = formattedValue;
      }
      else
        this.FirstName.Text = ApplicationsTable.FirstName.Format(ApplicationsTable.FirstName.DefaultValue);
      if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0)
        this.FirstName.Text = "&nbsp;";
    } // SetFirstName
    
    /// <summary>
    /// Same pattern as SetAddress, for HomePhone.
    /// </summary>
    public virtual void SetHomePhone()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).HomePhoneSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.HomePhone);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.HomePhone.Text = formattedValue;
      }
      else
        this.HomePhone.Text = ApplicationsTable.HomePhone.Format(ApplicationsTable.HomePhone.DefaultValue);
      if (this.HomePhone.Text == null || this.HomePhone.Text.Trim().Length == 0)
        this.HomePhone.Text = "&nbsp;";
    } // SetHomePhone
    
    /// <summary>
    /// Same shortening and hover link as SetEmailAddress, for the Image field, with "Image" passed
    /// as the field and display name.
    /// </summary>
    public virtual void SetImage()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).ImageSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.Image);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
if (formattedValue != null) {
  int maxLength = 100;
  int displayLength = formattedValue.Length;
  if (displayLength > 100)
    displayLength = 100;
                  
  if (formattedValue.Length >= maxLength) {
    formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(((BaseApplicationsRecord)this.DataSource).GetID().ToString()).Replace("\\","\\\\\\\\") + "\\\", \\\"Image\\\", \\\"Image\\\", \\\"Image\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLength));
    if (displayLength == 100)
      formattedValue = formattedValue + "...</a>";
    else
      formattedValue = formattedValue + "</a>";
  } else {
    if (displayLength == 100)
    {
        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, displayLength));
        formattedValue = formattedValue + "...";
    }
  }
}
        this.Image.Text = formattedValue;
      }
      else
        this.Image.Text = ApplicationsTable.Image.Format(ApplicationsTable.Image.DefaultValue);
      if (this.Image.Text == null || this.Image.Text.Trim().Length == 0)
        this.Image.Text = "&nbsp;";
    } // SetImage
    
    /// <summary>
    /// Same pattern as SetAddress, for JobOpeningID. It shows the formatted column value, not a
    /// looked-up job title.
    /// </summary>
    public virtual void SetJobOpeningID()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).JobOpeningIDSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.JobOpeningID);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.JobOpeningID.Text = formattedValue;
      }
      else
        this.JobOpeningID.Text = ApplicationsTable.JobOpeningID.Format(ApplicationsTable.JobOpeningID.DefaultValue);
      if (this.JobOpeningID.Text == null || this.JobOpeningID.Text.Trim().Length == 0)
        this.JobOpeningID.Text = "&nbsp;";
    } // SetJobOpeningID
    
    /// <summary>
    /// Same pattern as SetAddress, for LastName.
    /// </summary>
    public virtual void SetLastName()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).LastNameSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.LastName);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.LastName.Text = formattedValue;
      }
      else
        this.LastName.Text = ApplicationsTable.LastName.Format(ApplicationsTable.LastName.DefaultValue);
      if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0)
        this.LastName.Text = "&nbsp;";
    } // SetLastName
    
    /// <summary>
    /// Same pattern as SetAddress, for SSN.
    /// </summary>
    public virtual void SetSSN()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).SSNSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.SSN);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.SSN.Text = formattedValue;
      }
      else
        this.SSN.Text = ApplicationsTable.SSN.Format(ApplicationsTable.SSN.DefaultValue);
      if (this.SSN.Text == null || this.SSN.Text.Trim().Length == 0)
        this.SSN.Text = "&nbsp;";
    } // SetSSN
    
    /// <summary>
    /// Same pattern as SetAddress, for State.
    /// </summary>
    public virtual void SetState()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).StateSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.State);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.State.Text = formattedValue;
      }
      else
        this.State.Text = ApplicationsTable.State.Format(ApplicationsTable.State.DefaultValue);
      if (this.State.Text == null || this.State.Text.Trim().Length == 0)
        this.State.Text = "&nbsp;";
    } // SetState
    
    /// <summary>
    /// Same pattern as SetAddress, for WorkPhone.
    /// </summary>
    public virtual void SetWorkPhone()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).WorkPhoneSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.WorkPhone);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.WorkPhone.Text = formattedValue;
      }
      else
        this.WorkPhone.Text = ApplicationsTable.WorkPhone.Format(ApplicationsTable.WorkPhone.DefaultValue);
      if (this.WorkPhone.Text == null || this.WorkPhone.Text.Trim().Length == 0)
        this.WorkPhone.Text = "&nbsp;";
    } // SetWorkPhone
    
    /// <summary>
    /// Same pattern as SetAddress, for ZIP.
    /// </summary>
    public virtual void SetZIP()
    {
      if (this.DataSource != null && ((BaseApplicationsRecord)this.DataSource).ZIPSpecified) {
        string formattedValue = ((BaseApplicationsRecord)this.DataSource).Format(ApplicationsTable.ZIP);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.ZIP.Text = formattedValue;
      }
      else
        this.ZIP.Text = ApplicationsTable.ZIP.Format(ApplicationsTable.ZIP.DefaultValue);
      if (this.ZIP.Text == null || this.ZIP.Text.Trim().Length == 0)
        this.ZIP.Text = "&nbsp;";
    } // SetZIP

    /// <summary>
    /// The Set...Label methods from here to SetZIPLabel are empty virtual hooks. A derived control
    /// can override them to change label text at bind time.
    /// </summary>
    public virtual void SetAddressLabel()
    {
    } // SetAddressLabel

    public virtual void SetAvaliableToStartLabel()
    {
    } // SetAvaliableToStartLabel

    public virtual void SetCityLabel()
    {
    } // SetCityLabel

    public virtual void SetEmailAddressLabel()
    {
    } // SetEmailAddressLabel

    public virtual void SetFirstNameLabel()
    {
    } // SetFirstNameLabel

    public virtual void SetFirstNameLabel1()
    {
    } // SetFirstNameLabel1

    public virtual void SetHomePhoneLabel()
    {
    } // SetHomePhoneLabel

    public virtual void SetImageLabel()
    {
    } // SetImageLabel

    public virtual void SetJobOpeningIDLabel()
    {
    } // SetJobOpeningIDLabel

    public virtual void SetJobOpeningIDLabel1()
    {
    } // SetJobOpeningIDLabel1

    public virtual void SetLastNameLabel()
    {
    } // SetLastNameLabel

    public virtual void SetSSNLabel()
    {
    } // SetSSNLabel

    public virtual void SetStateLabel()
    {
    } // SetStateLabel

    public virtual void SetWorkPhoneLabel()
    {
    } // SetWorkPhoneLabel

    public virtual void SetZIPLabel()
    {
    } // SetZIPLabel

    // To customize, override this method in ApplicationsRecordControl.
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      // Evaluates a formula against the given record, or against DataSource when none is passed. A
      // null result yields an empty string. With a format string the value goes through
      // BaseFormulaUtils.Format; otherwise ToString is used.
      FormulaEvaluator e = new FormulaEvaluator();
      if (dataSourceForEvaluate == null)
        e.DataSource = this.DataSource;
      else {
        e.DataSource = dataSourceForEvaluate;
      }
      e.CallingControl = this;
      object obj = e.Evaluate(formula);
      if (obj == null)
        return "";
      if (format != null)
        return BaseFormulaUtils.Format(obj, format);
      return obj.ToString();
    }

    /// <summary>
    /// Shortcut that evaluates against the current DataSource with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
      return this.EvaluateFormula(formula, this.DataSource, null);
    }

    /// <summary>
    /// Shortcut that takes an explicit record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return this.EvaluateFormula(formula, dataSourceForEvaluate, null);

    }

    /// <summary>
    /// Clears both list selections and the search text, forgets the selected record and returns to
    /// the first page. Unlike the Reset button, it does not set DataChanged, so it does not by
    /// itself trigger a reload in PreRender.
    /// </summary>
    public virtual void ResetControl()
    {
      this.FirstNameFilter.ClearSelection();
      this.JobOpeningIDFilter.ClearSelection();
      this.ApplicationsSearch.Text = "";
      this.RecordUniqueId = null;
      this.PageIndex = 0;
    }
    
    // To customize, override this method in ApplicationsRecordControl.
    public virtual void RegisterPostback()
    {
      // Register dynamically created controls here

    } // RegisterPostback

    // Binds the pagination controls at the bottom of the html page
    protected virtual void BindPaginationControls()
    {
      // Bind the buttons for ApplicationsTableControl pagination
      this.ApplicationsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
      // Example: with TotalPages 5, PageIndex 4 disables Last and Next, and PageIndex 0 disables
      // First and Previous.
      this.ApplicationsPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
      // With zero pages, PageIndex 0 never equals TotalPages - 1 (which is -1), so Last and Next
      // have to be disabled explicitly.
      if (this.TotalPages == 0)
        this.ApplicationsPagination.LastPage.Enabled = false;
      this.ApplicationsPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0)
        this.ApplicationsPagination.NextPage.Enabled = false;
      this.ApplicationsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

      // Bind the pagination labels 
      if (TotalPages > 0)
        this.ApplicationsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      else
        this.ApplicationsPagination.CurrentPage.Text = "0";
          // The pager shows a 1-based number. PageIndex 2 of 5 records shows "3" and "5"; with no
          // records both read "0".
          this.ApplicationsPagination.TotalPages.Text = this.TotalPages.ToString();
    }

    /// <summary>
    /// Saves edits to the shown record and then the child tables. LoadData runs first, so the
    /// record is fetched again under the current filters and PageIndex.
    /// </summary>
    public virtual void SaveData()
    {
      // Check if there is a current record loaded. It could be null
      // if no data source record has been set yet
      this.LoadData();
      {
        Panel PanelControl = (Panel)MiscUtils.FindControlRecursively(this, "ApplicationsRecordControlPanel");
        // This reads as (panel found and hidden) or (no record). Either case ends the save before
        // validation, so nothing is written for a hidden or empty panel.
        if (PanelControl != null && !PanelControl.Visible || this.DataSource == null) {
          return;
        }
      }
      // Validate and the field getters are empty hooks here. The record is saved only when it
      // reports a changed value, but DataChanged and ResetData are set either way, so PreRender
      // reloads.
      this.Validate();
      
      // Read data from UI in the record
      this.GetUIData();
      // Check if and data has changed and save changes
      if (this.DataSource.IsAnyValueChanged)
        // Save in the database
        this.DataSource.Save();
      // Mark Data as changed so it can be rebound
      this.DataChanged = true;
      // Reset data so that everything will be fetched again
      this.ResetData = true;
      // Save data for any child databoundobjects as required
      EducationTableControl EducationTableControl = (EducationTableControl)MiscUtils.FindControlRecursively(Page, "EducationTableControl");
      // The child tables are saved after this record, and regardless of whether this record
      // changed.
      EducationTableControl.SaveData();

      EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)MiscUtils.FindControlRecursively(Page, "EmploymentHistoryTableControl");
      EmploymentHistoryTableControl.SaveData();
    } // SaveData

    // Read data from UI in the record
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
    } // GetUIData

    /// <summary>
    /// The Get... methods from here to GetZIP are empty hooks called by GetUIData. None of them
    /// copies a control value into DataSource here.
    /// </summary>
    public virtual void GetAddress()
    {
    } // GetAddress

    public virtual void GetAvaliableToStart()
    {
    } // GetAvaliableToStart

    public virtual void GetCity()
    {
    } // GetCity

    public virtual void GetEmailAddress()
    {
    } // GetEmailAddress

    public virtual void GetFirstName()
    {
    } // GetFirstName

    public virtual void GetHomePhone()
    {
    } // GetHomePhone

    public virtual void GetImage()
    {
    } // GetImage

    public virtual void GetJobOpeningID()
    {
    } // GetJobOpeningID

    public virtual void GetLastName()
    {
    } // GetLastName

    public virtual void GetSSN()
    {
    } // GetSSN

    public virtual void GetState()
    {
    } // GetState

    public virtual void GetWorkPhone()
    {
    } // GetWorkPhone

    public virtual void GetZIP()
    {
    } // GetZIP

    // To customize, override this method in ApplicationsRecordControl.
    public virtual OrderBy CreateOrderBy()
    {
      

      // Returns the order set in Control_Init or LoadViewState. It is the sort LoadData uses to
      // pick which record sits at each page index.
      return CurrentSortOrder;
       // Order by clause for the SQL query
    } // CreateOrderBy

    // To customize, override this method in ApplicationsRecordControl.
    public virtual WhereClause CreateWhereClause()
    {
      // Builds the filter from the posted controls. It clears the shared table instance's
      // InnerFilter first, so a filter left from another query is not applied.
      ApplicationsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      
      // Removes the "..." that auto-completion suggestions add, and writes the trimmed text back
      // into the box. Example: "...smith..." becomes "smith".
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.ApplicationsSearch)) {
        if (ApplicationsSearch.Text.StartsWith("..."))
          ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(3, ApplicationsSearch.Text.Length - 3);
        if (ApplicationsSearch.Text.EndsWith("...")) {
          ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(0, ApplicationsSearch.Text.Length - 3);
        }
        // Takes the box value, or the session value when the box has none.
        string clause = BaseClasses.Utils.MiscUtils.GetSelectedValue(this.ApplicationsSearch, GetFromSession(this.ApplicationsSearch));
        if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.ApplicationsSearch)) {
            WhereClause wcApplicationsSearch = new WhereClause();
            // The search text matches when FirstName or LastName contains it. This OR group is
            // ANDed with the other filters.
            wcApplicationsSearch.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, clause, true, false);
            wcApplicationsSearch.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, clause, true, false);
            wc.iAND(wcApplicationsSearch);
        }
      }
      // Counts selected items across both list boxes for the limit checked below. The counts
      // include placeholder items before those are deselected.
      int totalSelectedItemCount = 0;
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.FirstNameFilter)) {
        int itemCountFirstNameFilter = 0;
        foreach (ListItem item in this.FirstNameFilter.Items) {
          if (item.Selected) {
            itemCountFirstNameFilter++;
            totalSelectedItemCount++;
          }
        }
        WhereClause wcFirstNameFilter = new WhereClause();
        foreach (ListItem item in this.FirstNameFilter.Items) {
          if (item.Selected) {
            // A "--ANY--" or "--PLEASE_SELECT--" item is deselected when other items are selected
            // too. When it is the only selection it is kept and goes into the OR list as it is.
            if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
              if (itemCountFirstNameFilter > 1) {
                item.Selected = false;
              }
            }
          }
          if (item.Selected) {
            // Each remaining selection adds an exact-match OR term. For example, Ann and Bob give
            // FirstName = Ann OR FirstName = Bob.
            wcFirstNameFilter.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
          }
        }
        wc.iAND(wcFirstNameFilter);
      }
      {
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.JobOpeningIDFilter)) {
        int itemCountJobOpeningIDFilter = 0;
        foreach (ListItem item in this.JobOpeningIDFilter.Items) {
          if (item.Selected) {
            itemCountJobOpeningIDFilter++;
            totalSelectedItemCount++;
          }
        }
        WhereClause wcJobOpeningIDFilter = new WhereClause();
        foreach (ListItem item in this.JobOpeningIDFilter.Items) {
          if (item.Selected) {
            if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
              if (itemCountJobOpeningIDFilter > 1) {
                item.Selected = false;
              }
            }
          }
          if (item.Selected) {
            wcJobOpeningIDFilter.iOR(ApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
          }
        }
        wc.iAND(wcJobOpeningIDFilter);
      }
      // The check runs after both lists are counted. Example: 30 names and 25 openings total 55,
      // so it throws with the resource message, in which {Limit} is 50 and {SelectedCount} is 55.
      if (totalSelectedItemCount > 50)
          throw new Exception(Page.GetResourceValue("Err:SelectedItemOverLimit", "JobApplication").Replace("{Limit}", "50").Replace("{SelectedCount}", totalSelectedItemCount.ToString()));
      }
      
      // When any filter has a value now or in session, the clause is returned without the
      // query-string key. A filtered search therefore ignores the record passed in the URL.
      bool shouldFilter = false;
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.ApplicationsSearch) || InSession(this.ApplicationsSearch)) {
        shouldFilter = true;
      }
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.FirstNameFilter) || InSession(this.FirstNameFilter)) {
        shouldFilter = true;
      }
            if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.JobOpeningIDFilter) || InSession(this.JobOpeningIDFilter)) {
        shouldFilter = true;
      }
      if (shouldFilter)
        return wc;


      // Without filters, the "Applications" query-string value selects one record by ID0. It is
      // also copied to session so the string-parameter overload can apply the same key.
      string currentStateValue = Page.Request.QueryString["Applications"];
      if (currentStateValue != null && currentStateValue.Length > 0) {
        System.Web.HttpContext.Current.Session["QueryString in SelectApplications"] = currentStateValue;
        // An XML key is parsed and its ID0 column value is used. Any other value is compared to
        // ID0 as it is.
        if (KeyValue.IsXmlKey(currentStateValue)) {
            KeyValue pk = KeyValue.XmlToKey(currentStateValue);
            wc.iAND(ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(ApplicationsTable.ID0).ToString());
        } else {
            wc.iAND(ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, currentStateValue);
        }
        return wc;
      }
      return wc;
    } // CreateWhereClause

    // To customize, override this method in ApplicationsRecordControl.
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      // Variant used for auto-completion. It takes the typed text as arguments and reads the list
      // filters and URL key from session instead of from controls.
      ApplicationsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      
      // The text is applied only when the request comes from the "ApplicationsSearch" box. The
      // "..." markers are cut from a copy of the text and the copy is trimmed.
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText) && fromSearchControl == "ApplicationsSearch") {
        string clause = searchText;
        if (searchText.StartsWith("..."))
          clause = searchText.Substring(3, searchText.Length - 3);
        if (searchText.EndsWith("...")) {
          clause = searchText.Substring(0, searchText.Length - 3);
        }
        clause = clause.Trim();
        if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText)) {
            WhereClause wcApplicationsSearch = new WhereClause();
            // In word-start mode a name matches when it starts with the text, or contains the
            // separator string followed by the text. The separator argument is prepended as it is.
            if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
                wcApplicationsSearch.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Starts_With, clause, true, false);
                wcApplicationsSearch.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + clause, true, false);
                wcApplicationsSearch.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Starts_With, clause, true, false);
                wcApplicationsSearch.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + clause, true, false);
            } else {
                wcApplicationsSearch.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, clause, true, false);
                wcApplicationsSearch.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, clause, true, false);
            }
            wc.iAND(wcApplicationsSearch);
        }
      }
      // The key is built from the session ID, the page path that SaveControlsToSession_Ajax
      // stored, and the filter name. It must match how those values were saved.
      string FirstNameFilterValue = System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] + "FirstNameFilter_Ajax"] as string;
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(FirstNameFilterValue) && FirstNameFilterValue != null) {
        string val = FirstNameFilterValue;
        string[] values;
        values = val.Split(char.Parse(","));
        int i = 0;
        WhereClause wcFirstNameFilter = new WhereClause();
        foreach (string value in values) {
          // Same comma parsing as Control_Init: only an empty first entry is skipped. ",Ann,Bob"
          // gives FirstName = Ann OR FirstName = Bob.
          if (i != 0 || !value.ToString().Equals("")) {
            wcFirstNameFilter.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.EqualsTo, value, false, false);
            i++;
          }
        }
        wc.iAND(wcFirstNameFilter);
      }
      // Same session lookup and OR list as above, for JobOpeningID.
      string JobOpeningIDFilterValue = System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] + "JobOpeningIDFilter_Ajax"] as string;
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(JobOpeningIDFilterValue) && JobOpeningIDFilterValue != null) {
        string val = JobOpeningIDFilterValue;
        string[] values;
        values = val.Split(char.Parse(","));
        int i = 0;
        WhereClause wcJobOpeningIDFilter = new WhereClause();
        foreach (string value in values) {
          if (i != 0 || !value.ToString().Equals("")) {
            wcJobOpeningIDFilter.iOR(ApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo, value, false, false);
            i++;
          }
        }
        wc.iAND(wcJobOpeningIDFilter);
      }


      // Applies the record key that the control-based overload last copied from the URL.
      string currentStateValue = System.Web.HttpContext.Current.Session["QueryString in SelectApplications"] as string;
      if (currentStateValue != null && currentStateValue.Trim() != "") {
        if (KeyValue.IsXmlKey(currentStateValue)) {
          KeyValue pk = KeyValue.XmlToKey(currentStateValue);
          wc.iAND(ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(ApplicationsTable.ID0).ToString());
        } else {
          wc.iAND(ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, currentStateValue);
        }
        return wc;
      }
      return wc;
    } // CreateWhereClause

    /// <summary>
    /// Collects up to count distinct suggestions from FirstName and LastName. Pages of 100 records
    /// are read until enough are found, a page comes back short, or 5 pages (500 records) have been
    /// read. The result is sorted.
    /// </summary>
    public virtual string [] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)
    {
      ArrayList resultList = new System.Collections.ArrayList();
      ArrayList checkDuplicateMap = new System.Collections.ArrayList();
      int pageNumber = 0;
      // The word-start search is used with the separator class [!a-zA-Z0-9], while
      // FormatSuggestions below gets [^a-zA-Z0-9].
      WhereClause wc = CreateWhereClause(prefixText, "ApplicationsSearch", "WordsStartingWithSearchString", @"[!a-zA-Z0-9]");

      while (resultList.Count < count && pageNumber < 5)
      {
        // pageNumber increases after each call, so pages 0 to 4 are read at most.
        JobApplication.Business.ApplicationsRecord[] recArr = JobApplication.Business.ApplicationsTable.GetRecords(wc, null, pageNumber++, 100);

        string resultItem = "";

        foreach (JobApplication.Business.ApplicationsRecord rec in recArr)
        {
          if (resultList.Count >= count)
            break;

          // FirstName is tried first. If it adds a new suggestion, LastName of the same record is
          // skipped.
          resultItem = rec.Format(JobApplication.Business.ApplicationsTable.FirstName);
          if (resultItem != null &&
              resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
          {

            // format the found results that contain the typed prefix
            bool added = this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", @"[^a-zA-Z0-9]", resultList);
            if (added)
              continue;
          }
          
          // LastName is tried when FirstName did not match or gave only a duplicate.
          resultItem = rec.Format(JobApplication.Business.ApplicationsTable.LastName);
          if (resultItem != null &&
              resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
          {

            // format the found results that contain the typed prefix
            bool added = this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", @"[^a-zA-Z0-9]", resultList);
          }
        }

        // Obtained less than the requested rows, so no more pages
        if (recArr.Length < 100)
          break;
      }
      // The suggestions are sorted, then copied from the ArrayList into a string array for the
      // caller.
      resultList.Sort();
      string[] resultArr = new string[resultList.Count];
      Array.Copy(resultList.ToArray(), resultArr, resultList.Count);
      return resultArr;
    } // GetAutoCompletionList_ApplicationsSearch

    /// <summary>
    /// Turns one matching value into a display string of at most columnLength characters around the
    /// match and adds it to resultList if it is new. It returns true only when something was added.
    /// Matching ignores case under the current culture.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
      int idxOfPrefix = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
      string formattedResultItem = null;
      bool added = false;
      bool matchExists = false;
      // If we are doing matches at begining of words, adjust the index
      if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && idxOfPrefix != 0)
      {
        // In word-start mode, a match that is not at position 0 must follow a separator character.
        // The found index points at that separator.
        Regex regEx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (regEx.IsMatch(resultItem))
        {
          idxOfPrefix = regEx.Match(resultItem).Index;
          matchExists = true;
        }
        // When the character at that index is not a space, the pattern \S* widens the match back
        // to the start of the surrounding non-space run. Example: "Mary-Ann" with prefix "ann"
        // first gives index 4 (the hyphen), then index 0.
        if (resultItem[idxOfPrefix].ToString() != " ")
        {
          Regex regEx1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (regEx1.IsMatch(resultItem))
          {
            idxOfPrefix = regEx1.Match(resultItem).Index;
            matchExists = true;
          }
        }
      }
      // A value is used only when it matches at the start, a word-start match was found, or the
      // mode is anywhere-in-string. Example: "Joanna" with prefix "ann" in word-start mode finds
      // no separator, stays at index 2, and is rejected.
      if (idxOfPrefix == 0 || matchExists == true || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          // In anywhere-in-string mode the start moves back to the beginning of the word that
          // contains the prefix.
          Regex regEx = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regEx.IsMatch(resultItem))
          {
            idxOfPrefix = regEx.Match(resultItem).Index;
            matchExists = true;
          }
          // When the rest fits in columnLength, the value is shown from the match onward, with a
          // leading "..." if text was cut before it. Example: "Mary-Ann" at index 0 is shown
          // whole.
          if (resultItem.Length - idxOfPrefix <= columnLength)
          {
            if (idxOfPrefix == 0)
              formattedResultItem = resultItem;
            else
              formattedResultItem = "..." + resultItem.Substring(idxOfPrefix, resultItem.Length - idxOfPrefix);
          }
          else
          {
            // Longer text is cut to leave room for the ellipses: 3 characters for one, 6 for two.
            // Example: an 80-character value matching at 0 with columnLength 50 gives 47
            // characters plus "...".
            if (idxOfPrefix == 0)
              formattedResultItem = resultItem.Substring(idxOfPrefix, columnLength - 3) + "...";
            else
              formattedResultItem = "..." + resultItem.Substring(idxOfPrefix, columnLength - 6) + "...";
          }
        }
        else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // Keeps a columnLength window around the match, with mid as half the width. Example with
          // 50 and an 80-character value: index 10 gives the first 50 plus "...", index 60 gives
          // "..." plus the last 50, and index 40 gives "..." plus 50 characters from 15 plus
          // "...".
          int mid = columnLength / 2;
          if (resultItem.Length <= columnLength)
          {
            formattedResultItem = resultItem;
          }
          else if ((idxOfPrefix + prefixText.Length) == columnLength)
          {
            formattedResultItem = resultItem.Substring(0, columnLength) + "...";
          }
          else if (resultItem.Length - idxOfPrefix < mid)
          {
            formattedResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          }
          else if (idxOfPrefix <= mid)
          {
            formattedResultItem = resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
            formattedResultItem = "..." + resultItem.Substring(idxOfPrefix - mid, columnLength) + "...";
          }
        }
        else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {// The space is the end of string has to be a tab, carriage return, line feed
          // The cut point is the first whitespace after the end of the match. With no whitespace
          // after it, the cut is at the end of the value.
          Regex regEx = new Regex("[" + @"\t" + @"\r" + @"\n" + @"\s" + "]", RegexOptions.IgnoreCase);
          int matchEnd = resultItem.IndexOf(prefixText, Math.Max(idxOfPrefix, 0), StringComparison.CurrentCultureIgnoreCase);
          // If the prefix is not found again from the match index, the search for whitespace
          // starts one character after that index.
          matchEnd = (matchEnd < 0) ? idxOfPrefix + 1 : matchEnd + prefixText.Length;
          if (regEx.IsMatch(resultItem, matchEnd))
          {
            idxOfPrefix = regEx.Match(resultItem, matchEnd).Index;
          }
          else
          {
            idxOfPrefix = resultItem.Length;
          }
          if (idxOfPrefix > resultItem.Length)
          {
            idxOfPrefix = resultItem.Length;
          }
          // Example: "Ann Lee" with prefix "ann" ends the match at 3 and finds the space at 3,
          // giving "Ann...". A cut point beyond columnLength instead keeps the columnLength - 3 or
          // - 6 characters before it, with a leading "...".
          if (idxOfPrefix <= columnLength)
          {
            if (idxOfPrefix == resultItem.Length)
              formattedResultItem = resultItem.Substring(0, idxOfPrefix);
            else
              formattedResultItem = resultItem.Substring(0, idxOfPrefix) + "...";
          }
          else
          {
            if (idxOfPrefix == resultItem.Length)
            {
              formattedResultItem = "..." + resultItem.Substring(idxOfPrefix - (columnLength - 3), columnLength - 3);
            }
            else
              formattedResultItem = "..." + resultItem.Substring(idxOfPrefix - (columnLength - 6), columnLength - 6) + "...";
          }
        }

        // The match position inside the shortened text is the point from which line breaks are
        // looked for in both directions.
        int prefixOffset = formattedResultItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);

        // Find the new lines to strip from the output.
        Regex regEx1 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
        int idxOfFirstNewLine = -1;
        // The first line break after the match cuts off the rest, keeping a trailing "..." if
        // there was one.
        if (regEx1.IsMatch(formattedResultItem, prefixOffset))
        {
          idxOfFirstNewLine = regEx1.Match(formattedResultItem, prefixOffset).Index;
        }
        if (idxOfFirstNewLine > -1)
        {
          if (formattedResultItem.EndsWith("..."))
            formattedResultItem = formattedResultItem.Substring(0, idxOfFirstNewLine) + "...";
          else
            formattedResultItem = formattedResultItem.Substring(0, idxOfFirstNewLine);
        }

        // RightToLeft searches backwards from the match for the last line break before it. Text up
        // to and including that break is dropped, so only the line that holds the match is shown.
        Regex regEx2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int idxOfLastNewLine = -1;
        if (regEx2.IsMatch(formattedResultItem, prefixOffset))
        {
          idxOfLastNewLine = regEx2.Match(formattedResultItem, prefixOffset).Index;
        }
        if (idxOfLastNewLine > -1)
        {
          if (formattedResultItem.StartsWith("..."))
            formattedResultItem = "..." + formattedResultItem.Substring(idxOfLastNewLine + regEx2.Match(formattedResultItem, prefixOffset).Length);
          else
            formattedResultItem = formattedResultItem.Substring(idxOfLastNewLine + regEx2.Match(formattedResultItem, prefixOffset).Length);
        }
        // Identical strings are added once. Returning false lets the caller go on to try the
        // record's other field.
        if (formattedResultItem != null && !resultList.Contains(formattedResultItem))
        {
          resultList.Add(formattedResultItem);
          added = true;
        }
      }
      return added;
    } // FormatSuggestions

    /// <summary>
    /// Empty hook, so the search box keeps its posted or restored text during DataBind.
    /// </summary>
    public virtual void SetApplicationsSearch()
    {
    } // SetApplicationsSearch

    /// <summary>
    /// Reloads the FirstName list and keeps the user's selection. The session comma string, with
    /// its empty first entry, is passed to MiscUtils.GetSelectedValueList as the fallback
    /// selection.
    /// </summary>
    public virtual void SetFirstNameFilter()
    {
      ArrayList selectedValue = new ArrayList();
      string sessionFilterValue = null;
      if (InSession(this.FirstNameFilter)) {
        sessionFilterValue = GetFromSession(this.FirstNameFilter);
      }
      if (sessionFilterValue != null) {
        string val = sessionFilterValue;
        string[] values;
        values = val.Split(char.Parse(","));
        foreach (string value in values) {
          selectedValue.Add(value);
        }
      }
      
      // At most 500 distinct values are requested for the list.
      PopulateFirstNameFilter(MiscUtils.GetSelectedValueList(FirstNameFilter, selectedValue), 500);
    } // SetFirstNameFilter
    
    public virtual void SetJobOpeningIDFilter()
    {
      ArrayList selectedValue = new ArrayList();
      string sessionFilterValue = null;
      if (InSession(this.JobOpeningIDFilter)) {
        sessionFilterValue = GetFromSession(this.JobOpeningIDFilter);
      }
      if (sessionFilterValue != null) {
        string val = sessionFilterValue;
        string[] values;
        values = val.Split(char.Parse(","));
        foreach (string value in values) {
          selectedValue.Add(value);
        }
      }
      
      PopulateJobOpeningIDFilter(MiscUtils.GetSelectedValueList(JobOpeningIDFilter, selectedValue), 500);
    } // SetJobOpeningIDFilter

    /// <summary>
    /// Clears the list and puts an "All" item with value "--ANY--" first. It then adds up to
    /// maxItems FirstName values in ascending order, reselects the saved values, and selects "All"
    /// when no selection was given.
    /// </summary>
    protected virtual void PopulateFirstNameFilter(ArrayList selectedValue, int maxItems)
    {
      this.FirstNameFilter.Items.Clear();
      WhereClause wc = CreateWhereClause_FirstNameFilter();
      this.FirstNameFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
      OrderBy orderByFirstNameFilter = new OrderBy(false, true);
      orderByFirstNameFilter.Add(JobApplication.Business.ApplicationsTable.FirstName, OrderByItem.OrderDir.Asc);

      object[] itemValues = JobApplication.Business.ApplicationsTable.GetValues(JobApplication.Business.ApplicationsTable.FirstName, wc, orderByFirstNameFilter, maxItems);
      foreach (string itemValue in itemValues)
      {
        string fvalue;
        // Boolean columns show the raw value. Other columns show the column's formatted text, with
        // the raw value kept as the item value.
        if(JobApplication.Business.ApplicationsTable.FirstName.IsColumnValueTypeBoolean())
        {
          fvalue = itemValue;
        }
        else
        {
          fvalue = JobApplication.Business.ApplicationsTable.FirstName.Format(itemValue);
        }
        ListItem newItem = new ListItem(fvalue, itemValue);
        this.FirstNameFilter.Items.Add(newItem);
      }
      MiscUtils.SetSelectedValue(this.FirstNameFilter, selectedValue);
        if (this.FirstNameFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0)
          this.FirstNameFilter.SelectedValue = "--ANY--";
    }
    
    /// <summary>
    /// Fills the opening list from JobOpenings, showing JobPosition text with the ID0 value.
    /// Records are read in pages of maxItems until a page comes back short or maxItems records are
    /// counted.
    /// </summary>
    protected virtual void PopulateJobOpeningIDFilter(ArrayList selectedValue, int maxItems)
    {
      this.JobOpeningIDFilter.Items.Clear();
      WhereClause wc = CreateWhereClause_JobOpeningIDFilter();
      OrderBy orderByJobOpeningIDFilter = new OrderBy(false, true);
      orderByJobOpeningIDFilter.Add(JobApplication.Business.JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);
      this.JobOpeningIDFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
      string nullItem = Page.GetResourceValue("Txt:Other", "JobApplication");

      JobApplication.Business.JobOpeningsRecord[] itemValues = null;
      // Nothing is read when the clause says not to run the query. The list then holds only the
      // "All" item.
      if(wc.RunQuery)
      {
        int itemsAdded = 0;
        int pageIndex = 0;
        do
        {
          itemValues = JobApplication.Business.JobOpeningsTable.GetRecords(wc, orderByJobOpeningIDFilter, pageIndex, maxItems);
          foreach (JobApplication.Business.JobOpeningsRecord itemValue in itemValues)
          {
            string databaseValue = null;
            string displayValue = null;
            if (itemValue.ID0Specified)
            {
              databaseValue = itemValue.ID0.ToString();
              displayValue = itemValue.Format(JobApplication.Business.JobOpeningsTable.JobPosition);
              // An opening with no position text is listed under its ID instead.
              if (displayValue == null || displayValue.Trim() == "")
              {
                displayValue = databaseValue;
              }
              ListItem newItem = new ListItem(displayValue, databaseValue);
              // An item already in the list (same text and value) is skipped. itemsAdded still
              // counts it, so skipped duplicates also move the loop toward its limit.
              if(itemsAdded < maxItems && !this.JobOpeningIDFilter.Items.Contains(newItem)) {
                this.JobOpeningIDFilter.Items.Add(newItem);
              }
              itemsAdded++;
            }
          }
          pageIndex++;
        }
          while(itemValues.Length == maxItems && itemsAdded < maxItems);
      }
      MiscUtils.SetSelectedValue(this.JobOpeningIDFilter, selectedValue);
        if (this.JobOpeningIDFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0)
          this.JobOpeningIDFilter.SelectedValue = "--ANY--";
    }
    
    // To customize, override this method in ApplicationsRecordControl.
    public virtual WhereClause CreateWhereClause_FirstNameFilter()
    {
        // Empty hook clause, so the FirstName list is built from every Applications row.
        WhereClause wc = new WhereClause();
    
  

      return wc;
    } // CreateWhereClause_FirstNameFilter

    // To customize, override this method in ApplicationsRecordControl.
    public virtual WhereClause CreateWhereClause_JobOpeningIDFilter()
    {
        // Empty hook clause, so every job opening is listed.
        WhereClause wc = new WhereClause();
    
  

      return wc;
    } // CreateWhereClause_JobOpeningIDFilter

    // To customize, override this method in ApplicationsRecordControl.
    public virtual void Validate()
    {
      // Add custom validation here
    } // Validate

    // To customize, override this method in ApplicationsRecordControl.
    public virtual void Delete()
    {
      // A placeholder record has nothing to delete. Otherwise the key kept in view state is parsed
      // back from XML and that row is deleted.
      if (this.IsNewRecord)
        return;
      JobApplication.Business.ApplicationsTable.DeleteRecord(KeyValue.XmlToKey(RecordUniqueId));      
    } // Delete

    /// <summary>
    /// Rebinds only when no handler has reported an error and the page is a refresh, or a handler
    /// set DataChanged or ResetData. Any exception becomes a browser alert, and the transaction is
    /// ended whatever happens.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      try {
        DbUtils.StartTransaction();

        // RegisterPostback is an empty hook here. It runs before the reload so dynamically created
        // controls can be registered first.
        this.RegisterPostback();
        if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }
      } catch (Exception ex) {
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    } // Control_PreRender

    /// <summary>
    /// Saves filter, sort and page state under this control's session keys. The base state is saved
    /// first.
    /// </summary>
    protected override void SaveControlsToSession()
    {
      base.SaveControlsToSession();
      
      // Save filter controls to values to session
      
      this.SaveToSession(this.ApplicationsSearch, this.ApplicationsSearch.Text);
      // Selected values are joined with a leading comma. Ann and Bob become ",Ann,Bob", and no
      // selection becomes "". Control_Init and SetFirstNameFilter expect this shape.
      ArrayList FirstNameFilterValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.FirstNameFilter, null);
      string FirstNameFilterValuesToSave = "";
      if (FirstNameFilterValues != null) {
        foreach (string item in FirstNameFilterValues) {
          FirstNameFilterValuesToSave += ("," + item);
        }
      }
      this.SaveToSession(this.FirstNameFilter, FirstNameFilterValuesToSave);
      ArrayList JobOpeningIDFilterValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.JobOpeningIDFilter, null);
      string JobOpeningIDFilterValuesToSave = "";
      if (JobOpeningIDFilterValues != null) {
        foreach (string item in JobOpeningIDFilterValues) {
          JobOpeningIDFilterValuesToSave += ("," + item);
        }
      }
      this.SaveToSession(this.JobOpeningIDFilter, JobOpeningIDFilterValuesToSave);

      //Save table control properties to the session
      if (this.CurrentSortOrder != null)
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());

      // The page index is always saved. Control_Init reads it back with "0" as the default.
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    } // SaveControlsToSession
    
    /// <summary>
    /// Saves the same values under plain "_Ajax" names, together with the page's virtual path. The
    /// string-parameter CreateWhereClause rebuilds its session keys from that path.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
      this.SaveToSession("ApplicationsSearch_Ajax", this.ApplicationsSearch.Text);
      ArrayList FirstNameFilterValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.FirstNameFilter, null);
      string FirstNameFilterValuesToSave = "";
      if (FirstNameFilterValues != null) {
        foreach (string item in FirstNameFilterValues) {
          FirstNameFilterValuesToSave += ("," + item);
        }
      }
      this.SaveToSession("FirstNameFilter_Ajax", FirstNameFilterValuesToSave);
      ArrayList JobOpeningIDFilterValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.JobOpeningIDFilter, null);
      string JobOpeningIDFilterValuesToSave = "";
      if (JobOpeningIDFilterValues != null) {
        foreach (string item in JobOpeningIDFilterValues) {
          JobOpeningIDFilterValuesToSave += ("," + item);
        }
      }
      this.SaveToSession("JobOpeningIDFilter_Ajax", JobOpeningIDFilterValuesToSave);
      System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
    } // SaveControlsToSession_Ajax

    /// <summary>
    /// Removes the search, filter and page-index entries after Control_Init has used them. The
    /// saved sort order is left in session.
    /// </summary>
    protected override void ClearControlsFromSession()
    {
      base.ClearControlsFromSession();
      
      // Clear filter controls values from session

      this.RemoveFromSession(this.ApplicationsSearch);
      this.RemoveFromSession(this.FirstNameFilter);
      this.RemoveFromSession(this.JobOpeningIDFilter);

      // Clear table properties from session
      this.RemoveFromSession(this, "Page_Index");
    } // ClearControlsFromSession
    
    /// <summary>
    /// On a postback this runs after Init, so these values replace the ones Control_Init took from
    /// session. A missing or empty sort falls back to the default OrderBy.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);

      string isNewRecord = (string)ViewState["IsNewRecord"];
      // An empty or missing flag leaves IsNewRecord unchanged, which by default is true.
      if (isNewRecord != null && isNewRecord.Length > 0)
        this.IsNewRecord = Boolean.Parse(isNewRecord);
      string orderByStr = (string)ViewState["ApplicationsRecordControl_OrderBy"];

      string pageIndex = (string)ViewState["Page_Index"];
      if (pageIndex != null)
        this.PageIndex = Int32.Parse(pageIndex);

      if (orderByStr != null && orderByStr.Length > 0)
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
      else
        this.CurrentSortOrder = new OrderBy(true, true);
    } // LoadViewState
    
    /// <summary>
    /// The values are written into ViewState before base.SaveViewState so they are part of the
    /// saved state that LoadViewState reads back.
    /// </summary>
    protected override object SaveViewState()
    {
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;

      ViewState["Page_Index"] = this.PageIndex.ToString();

      if (this.CurrentSortOrder != null)
        ViewState["ApplicationsRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

      return (base.SaveViewState());
    } // SaveViewState

    /// <summary>
    /// Moves to the first record. DataChanged makes PreRender reload.
    /// </summary>
    public virtual void ApplicationsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        this.PageIndex = 0;
        this.DataChanged = true;
      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsPagination_FirstPage_Click
      
    /// <summary>
    /// Sets a flag instead of an index. LoadData turns it into TotalPages - 1 after counting the
    /// records.
    /// </summary>
    public virtual void ApplicationsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        this.DisplayLastPage = true;
        this.DataChanged = true;
      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsPagination_LastPage_Click
      
    /// <summary>
    /// There is no upper bound here. LoadData clamps an index past the last fetched record back to
    /// the last one.
    /// </summary>
    public virtual void ApplicationsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        this.PageIndex += 1;
        this.DataChanged = true;
      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsPagination_NextPage_Click
      
    /// <summary>
    /// Reads the typed 1-based page number, so "3" gives index 2. A non-numeric entry throws; the
    /// alert is shown and ErrorOnPage stops PreRender from reloading.
    /// </summary>
    public virtual void ApplicationsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
    {
      try {
        this.DataChanged = true;
        this.PageIndex = Convert.ToInt32(this.ApplicationsPagination.CurrentPage.Text) - 1;
      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsPagination_PageSizeButton_Click
      
    /// <summary>
    /// At index 0 nothing changes and no reload is requested.
    /// </summary>
    public virtual void ApplicationsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        if (this.PageIndex > 0) {
          this.PageIndex -= 1;
          this.DataChanged = true;
        }
      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsPagination_PreviousPage_Click
      
    /// <summary>
    /// A changed selection only requests a reload. CreateWhereClause reads the new selection during
    /// PreRender.
    /// </summary>
    protected virtual void FirstNameFilter_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      this.DataChanged = true;
    } // FirstNameFilter_SelectedIndexChanged

    protected virtual void JobOpeningIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      this.DataChanged = true;
    } // JobOpeningIDFilter_SelectedIndexChanged
      
    /// <summary>
    /// Opens the add page with the {PK} token replaced by the current record's key. A missing
    /// record makes EvaluateExpressions throw, so the transaction rolls back and an alert is shown
    /// instead of a redirect.
    /// </summary>
    public virtual void ApplicationsCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      String redirectUrl = "../Applications/AddApplications.aspx?Applications={PK}";
      bool shouldRedirect = true;
      string errorMessage = null;
      
      try {
        DbUtils.StartTransaction();
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
        this.Page.CommitTransaction(sender);
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }

      // The redirect happens after the finally block. Response.Redirect ends the request with a
      // thread abort, which inside the try would have been caught as an error.
      if (shouldRedirect) {
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(redirectUrl);
      } else if (errorMessage != null && !shouldRedirect) {
        Page.ShouldSaveControlsToSession = true;
        Page.CloseWindow(true);
      }
    } // ApplicationsCopyButton_Click
      
    /// <summary>
    /// Deletes the shown record inside a transaction. The delete is skipped on a page refresh, so
    /// re-posting the same request does not delete again.
    /// </summary>
    public virtual void ApplicationsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        DbUtils.StartTransaction();
        if (!Page.IsPageRefresh) {
          // GetRecord falls back to the key in view state, because DataSource has not been loaded
          // yet when click events run.
          if(this.GetRecord() == null)
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
          this.Delete();
          this.DataChanged = true;
          this.ResetData = true;
        }
        this.Page.CommitTransaction(sender);
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    } // ApplicationsDeleteButton_Click
      
    /// <summary>
    /// Same flow as the copy button, redirecting to the edit page for the current record.
    /// </summary>
    public virtual void ApplicationsEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      String redirectUrl = "../Applications/EditApplications.aspx?Applications={PK}";
      bool shouldRedirect = true;
      string errorMessage = null;
      
      try {
        DbUtils.StartTransaction();
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
        this.Page.CommitTransaction(sender);
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }

      if (shouldRedirect) {
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(redirectUrl);
      } else if (errorMessage != null && !shouldRedirect) {
        Page.ShouldSaveControlsToSession = true;
        Page.CloseWindow(true);
      }
    } // ApplicationsEditButton_Click
      
    /// <summary>
    /// The add URL has no "{" token, so EvaluateExpressions does not require a selected record and
    /// the redirect works with nothing shown.
    /// </summary>
    public virtual void ApplicationsNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      String redirectUrl = "../Applications/AddApplications.aspx";
      bool shouldRedirect = true;
      string errorMessage = null;
      
      try {
        DbUtils.StartTransaction();
        redirectUrl = this.ModifyRedirectUrl(redirectUrl, "", false);
        redirectUrl = Page.ModifyRedirectUrl(redirectUrl, "", false);
        this.Page.CommitTransaction(sender);
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }

      if (shouldRedirect) {
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(redirectUrl);
      } else if (errorMessage != null && !shouldRedirect) {
        Page.ShouldSaveControlsToSession = true;
        Page.CloseWindow(true);
      }
    } // ApplicationsNewButton_Click
      
    /// <summary>
    /// Asks this control and both child tables to reload. It also drops the children's pending
    /// deleted-record IDs from session and memory, so unsaved deletions are discarded.
    /// </summary>
    public virtual void ApplicationsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        ApplicationsRecordControl ApplicationsRecordControlParent = (ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");
        ApplicationsRecordControlParent.ResetData = true;

        EducationTableControl EducationTableControlChild = (EducationTableControl)Page.FindControlRecursively("EducationTableControl");
        EducationTableControlChild.ResetData = true;
        EducationTableControlChild.RemoveFromSession(EducationTableControlChild, "DeletedRecordIds");
        EducationTableControlChild.DeletedRecordIds = null;

        EmploymentHistoryTableControl EmploymentHistoryTableControlChild = (EmploymentHistoryTableControl)Page.FindControlRecursively("EmploymentHistoryTableControl");
        EmploymentHistoryTableControlChild.ResetData = true;
        EmploymentHistoryTableControlChild.RemoveFromSession(EmploymentHistoryTableControlChild, "DeletedRecordIds");
        EmploymentHistoryTableControlChild.DeletedRecordIds = null;

      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsRefreshButton_Click
      
    /// <summary>
    /// Clears the filters, search and selected record like ResetControl, but keeps PageIndex and
    /// sets DataChanged so PreRender reloads.
    /// </summary>
    public virtual void ApplicationsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        this.FirstNameFilter.ClearSelection();
        this.JobOpeningIDFilter.ClearSelection();
        this.ApplicationsSearch.Text = "";
        this.RecordUniqueId = null;
        this.DataChanged = true;
      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsResetButton_Click
      
    /// <summary>
    /// Only requests a reload. The filters are read from the posted controls when PreRender
    /// rebuilds the clause.
    /// </summary>
    public virtual void ApplicationsFilterButton1_Click(object sender, System.EventArgs args)
    {
      try {
        this.DataChanged = true;
      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsFilterButton1_Click
      
    /// <summary>
    /// Only requests a reload. The search text is read from the posted box in CreateWhereClause.
    /// </summary>
    public virtual void ApplicationsSearchButton_Click(object sender, System.EventArgs args)
    {
      try {
        this.DataChanged = true;
      } catch (Exception ex) {
        Page.ErrorOnPage = true;

        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    } // ApplicationsSearchButton_Click
    
    #endregion
    
    
    #region "Properties"
    
    /// <summary>
    /// These are plain fields, so they start fresh on every request. Anything that must survive a
    /// postback goes through view state or session.
    /// </summary>
    private bool _DataChanged;
    private bool _ResetData;
    /// <summary>
    /// Set by LoadData and read by DataBind, SaveData and GetRecord. It is null on a postback until
    /// LoadData runs in PreRender.
    /// </summary>
    private ApplicationsRecord _DataSource;
    private string _checkSum;
    private int _TotalPages;
    /// <summary>
    /// PageIndex is kept across postbacks by SaveViewState and LoadViewState, and across redirects
    /// by the "Page_Index" session key.
    /// </summary>
    private int _PageIndex;
    private int _PageSize;
    private int _TotalRecords;
    private bool _DisplayLastPage;
    private OrderBy _CurrentSortOrder;
    private BaseClasses.Data.KeyValue selectedParentKeyValue;
    private Hashtable _PreviousUIData = new Hashtable();
    /// <summary>
    /// Stays true until DataBind finds a stored record.
    /// </summary>
    private bool _IsNewRecord = true;
    
    public virtual Hashtable PreviousUIData
    {
      get {
        return (_PreviousUIData);
      }
      set {
        _PreviousUIData = value;
      }
    }
    
    
    public virtual bool IsNewRecord
    {
      get {
        return (_IsNewRecord);
      }
      set {
        _IsNewRecord = value;
      }
    }
    
    public virtual bool DataChanged
    {
      get {
        return _DataChanged;
      }
      set {
        _DataChanged = value;
      }
    }
    
    public virtual bool ResetData
    {
      get {
        return _ResetData;
      }
      set {
        _ResetData = value;
      }
    }
    
    /// <summary>
    /// Kept in view state, so the shown record's XML key is still known to Delete and GetRecord on
    /// the next postback.
    /// </summary>
    public string RecordUniqueId
    {
      get
      {
        return (string)this.ViewState["BaseApplicationsRecordControl_Rec"];
      }
      set
      {
        this.ViewState["BaseApplicationsRecordControl_Rec"] = value;
      }
    }
    
    public ApplicationsRecord DataSource
    {
      get
      {
        return _DataSource;
      }
      set
      {
        _DataSource = value;
      }
    }
    
    // For Check Sum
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
    
    // Derived Controls Total Pages. This is used in the LastPage button etc
    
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
    
    // Derived Controls Page Index.
    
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
    
    // Total number of records for this control based on the Query. This is used for pagination
    
    public int PageSize
    {
      get
      {
        return _PageSize;
      }
      set
      {
        _PageSize = value;
      }
    }
    
    /// <summary>
    /// Setting this also derives TotalPages when PageSize is positive. Example: 23 records with
    /// PageSize 10 gives Ceiling(2.3) = 3.
    /// </summary>
    public int TotalRecords
    {
      get
      {
        return _TotalRecords;
      }
      set
      {
        if (PageSize > 0)
          this.TotalPages = System.Convert.ToInt32(System.Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)));
        _TotalRecords = value;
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
    
      
    public OrderBy CurrentSortOrder
    {
      get
      {
        return _CurrentSortOrder;
      }
      set
      {
        _CurrentSortOrder = value;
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
    
    /// <summary>
    /// This and the following control properties search this control's subtree by ID on every read.
    /// They return null when the ID is not found, and a control of another type makes the cast
    /// throw.
    /// </summary>
    public System.Web.UI.WebControls.Literal Address
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Address");
      }
    }
    
    public System.Web.UI.WebControls.Literal AddressLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AddressLabel");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsCopyButton
    {
      get
      {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsCopyButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsDeleteButton
    {
      get
      {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsDeleteButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsEditButton
    {
      get
      {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsEditButton");
      }
    }
    
    /// <summary>
    /// This and the other theme button expose the real button through .Button, which is where
    /// Control_Load attaches the click handler.
    /// </summary>
    public IThemeButton ApplicationsFilterButton1
    {
      get
      {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "ApplicationsFilterButton1");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsNewButton
    {
      get
      {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsNewButton");
      }
    }
    
    /// <summary>
    /// The pager exposes its page buttons, the page-number box and the labels used in
    /// BindPaginationControls and the pagination handlers.
    /// </summary>
    public IPaginationShort ApplicationsPagination
    {
      get
      {
        return (IPaginationShort)MiscUtils.FindControlRecursively(this, "ApplicationsPagination");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsRefreshButton
    {
      get
      {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsRefreshButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsResetButton
    {
      get
      {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsResetButton");
      }
    }
    
    public System.Web.UI.WebControls.TextBox ApplicationsSearch
    {
      get
      {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "ApplicationsSearch");
      }
    }
    
    public IThemeButton ApplicationsSearchButton
    {
      get
      {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "ApplicationsSearchButton");
      }
    }
    
    public System.Web.UI.WebControls.Literal ApplicationsTitle
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ApplicationsTitle");
      }
    }
    
    public System.Web.UI.WebControls.Literal AvaliableToStart
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AvaliableToStart");
      }
    }
    
    public System.Web.UI.WebControls.Literal AvaliableToStartLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal City
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "City");
      }
    }
    
    public System.Web.UI.WebControls.Literal CityLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "CityLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal EmailAddress
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EmailAddress");
      }
    }
    
    public System.Web.UI.WebControls.Literal EmailAddressLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EmailAddressLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal FirstName
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstName");
      }
    }
    
    public System.Web.UI.WebControls.ListBox FirstNameFilter
    {
      get
      {
        return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "FirstNameFilter");
      }
    }
    
    public System.Web.UI.WebControls.Literal FirstNameLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstNameLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal FirstNameLabel1
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstNameLabel1");
      }
    }
    
    public System.Web.UI.WebControls.Literal HomePhone
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "HomePhone");
      }
    }
    
    public System.Web.UI.WebControls.Literal HomePhoneLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "HomePhoneLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal Image
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Image");
      }
    }
    
    public System.Web.UI.WebControls.Literal ImageLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ImageLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal JobOpeningID
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "JobOpeningID");
      }
    }
    
    public System.Web.UI.WebControls.ListBox JobOpeningIDFilter
    {
      get
      {
        return (System.Web.UI.WebControls.ListBox)MiscUtils.FindControlRecursively(this, "JobOpeningIDFilter");
      }
    }
    
    public System.Web.UI.WebControls.Literal JobOpeningIDLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "JobOpeningIDLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal JobOpeningIDLabel1
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "JobOpeningIDLabel1");
      }
    }
    
    public System.Web.UI.WebControls.Literal LastName
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "LastName");
      }
    }
    
    public System.Web.UI.WebControls.Literal LastNameLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "LastNameLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal SSN
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "SSN");
      }
    }
    
    public System.Web.UI.WebControls.Literal SSNLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "SSNLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal State
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "State");
      }
    }
    
    public System.Web.UI.WebControls.Literal StateLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StateLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal WorkPhone
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "WorkPhone");
      }
    }
    
    public System.Web.UI.WebControls.Literal WorkPhoneLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "WorkPhoneLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal ZIP
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ZIP");
      }
    }
    
    public System.Web.UI.WebControls.Literal ZIPLabel
    {
      get
      {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ZIPLabel");
      }
    }
    
    /// <summary>
    /// Hands the URL to the page, passing this control so the page can expand tokens such as {PK}.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }    

    /// <summary>
    /// Expands URL tokens against the current record. Errors from GetRecord are swallowed, and a
    /// URL containing "{" with no record throws the no-record message; a URL without tokens goes
    /// through with a null record.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      ApplicationsRecord rec = null;

      try
      {
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }
      if(rec == null && url.IndexOf("{") >= 0)
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Uses the loaded DataSource first, then reads the record again by the key kept in view state,
    /// and returns null when neither exists.
    /// </summary>
    public virtual ApplicationsRecord GetRecord()
    {
    
      if (DataSource != null)
        return this.DataSource;
      
      if (RecordUniqueId != null)
      {
        return JobApplication.Business.ApplicationsTable.GetRecord(RecordUniqueId, true);
      }
      else
        return (ApplicationsRecord)null;
    }

    /// <summary>
    /// Hides the base Page with a cast to BaseApplicationPage so the helper members used throughout
    /// are available. A page of another type makes every access throw an invalid cast.
    /// </summary>
    public new BaseApplicationPage Page
    {
      get
      {
        return ((BaseApplicationPage)base.Page);
      }
    }
    #endregion
    
  
} // End of class BaseApplicationsRecordControl

  #endregion

    
} // End of namespace
