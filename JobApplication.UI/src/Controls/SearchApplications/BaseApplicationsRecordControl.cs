/*
 * Drives a one-record-at-a-time search view over application records. The search box and two
 * multi-select list filters build a WhereClause. LoadData counts the matches and fetches the
 * record at PageIndex, and DataBind writes its fields into Literal controls and refreshes two
 * child table controls. Filter, search, sort and page state pass between requests through session
 * entries written by SaveControlsToSession and read back in Control_Init, while page index, sort
 * order and the record key survive postbacks in ViewState. Pager clicks, filter changes and the
 * search, filter, refresh and reset buttons set DataChanged or ResetData, and Control_PreRender
 * reloads and rebinds when a flag is set, while a second CreateWhereClause overload and
 * FormatSuggestions serve the type-ahead list from the *_Ajax session entries that Control_Load
 * writes.
 */
#region "Imports"

using System;

using System.Web.UI.WebControls;

using JobApplication.Business;
using JobApplication.Data;
using BaseClasses.Data;
using BaseClasses.Utils;


#endregion

namespace JobApplication.UI.Controls.SearchApplications
{
  
#region "Class BaseApplicationsRecordControl"

    /// <summary>
    /// Base for the search page's record control. Every method here is virtual or overridable, so a
    /// derived control can change single steps while this class keeps the shared flow of restore,
    /// filter, load, bind and save.
    /// </summary>
    public class BaseApplicationsRecordControl 
            : BaseApplicationRecordControl



    {
        #region "  Constructors and other Initialization"

        /// <summary>
        /// Hooks the lifecycle handlers at construction so Init, Load and PreRender run on each
        /// request. The control depends on that firing order: restore state, then capture filters,
        /// then reload data.
        /// </summary>
        public BaseApplicationsRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs before ASP.NET restores ViewState. On a postback, LoadViewState therefore replaces
        /// the PageIndex and CurrentSortOrder set here; on a first request the session values are
        /// what the view starts from.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // A selection change in either list filter just sets DataChanged, which makes
            // Control_PreRender reload with the new filter.
            this.FirstNameFilter.SelectedIndexChanged += 
                    new System.EventHandler(this.FirstNameFilter_SelectedIndexChanged);
            this.JobOpeningIDFilter.SelectedIndexChanged += 
                    new System.EventHandler(this.JobOpeningIDFilter_SelectedIndexChanged);

            // Restores the search text only on the first request of the page, because on a
            // postback the TextBox already carries what the user posted.
            if (!this.Page.IsPostBack) { 
                string ApplicationsSearchPrevData = null;
                if (InSession(this.ApplicationsSearch)) {
                    ApplicationsSearchPrevData = GetFromSession(this.ApplicationsSearch);
                }
                if (ApplicationsSearchPrevData != null && ApplicationsSearchPrevData != "")
                    this.ApplicationsSearch.Text = ApplicationsSearchPrevData;
            }

            // The session value is the comma-joined form written by SaveControlsToSession, which
            // begins with a comma, e.g. ",Ann,Bob". Splitting gives "", "Ann", "Bob". The empty
            // first element is skipped without advancing the index, so "Ann" becomes item 0 and
            // "Bob" item 1, and both are selected.
            if (!this.Page.IsPostBack) { 
                String FirstNameFilterPrevData = null;
                if (InSession(this.FirstNameFilter)) {
                    FirstNameFilterPrevData = GetFromSession(this.FirstNameFilter);
                }
                if (FirstNameFilterPrevData != null && FirstNameFilterPrevData != "") {
                    string strSplitText1 = FirstNameFilterPrevData;
                    string[] strSplitRes1 = strSplitText1.Split(new char[] {','});
                    int iCurFilterLoopIndex1 = 0;
                    foreach (string strCurFilterValue1 in strSplitRes1)
                    {
                        if (iCurFilterLoopIndex1 == 0 && strCurFilterValue1.ToString().Equals(""))
                            continue;
                        this.FirstNameFilter.Items.Add(strCurFilterValue1);
                        this.FirstNameFilter.Items[iCurFilterLoopIndex1].Selected = true;
                        ++iCurFilterLoopIndex1;
                    }
                    // Selects every item in the list after the loop, so any items present before
                    // the restore end up selected as well.
                    foreach (ListItem cur_dd_item1 in this.FirstNameFilter.Items)
                    {
                        cur_dd_item1.Selected = true;
                    }
                }
            }

            // Same first-request restore for the job opening list. Its values are job opening IDs
            // in the same leading-comma form.
            if (!this.Page.IsPostBack) { 
                string JobOpeningIDFilterPrevData = null;
                if (InSession(this.JobOpeningIDFilter)) {
                    JobOpeningIDFilterPrevData = GetFromSession(this.JobOpeningIDFilter);
                }
                if (JobOpeningIDFilterPrevData != null && JobOpeningIDFilterPrevData != "") {
                    string strSplitText2 = JobOpeningIDFilterPrevData;
                    string[] strSplitRes2 = strSplitText2.Split(new char[] {','});
                    int iCurFilterLoopIndex2 = 0;
                    foreach (string strCurFilterValue2 in strSplitRes2)
                    {
                        if (iCurFilterLoopIndex2 == 0 && strCurFilterValue2.ToString().Equals(""))
                            continue;
                        this.JobOpeningIDFilter.Items.Add(strCurFilterValue2);
                        this.JobOpeningIDFilter.Items[iCurFilterLoopIndex2].Selected = true;
                        ++iCurFilterLoopIndex2;
                    }
                    foreach (ListItem cur_dd_item2 in this.JobOpeningIDFilter.Items)
                    {
                        cur_dd_item2.Selected = true;
                    }
                }
            }

            // Takes the sort order from session as XML when present. Otherwise it uses a fresh
            // OrderBy built with both flags set, the same default LoadViewState uses.
            if (InSession(this, "Order_By")) {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            } else {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
                
            // setup the initial view from session values or the defaults
            string Page_Index;
                
            // "0" is the fallback, so a first visit starts at the first matching record.
            // Convert.ToInt32 throws if the stored text is not numeric.
            Page_Index =                 GetFromSession(this, "Page_Index", "0");
            this.PageIndex = System.Convert.ToInt32(Page_Index);

            // Drops the search, filter and page-index entries right after reading them, so a
            // stored state is applied once. The Order_By entry is not removed.
            this.ClearControlsFromSession();  
        }

        /// <summary>
        /// Copies the current search and filter values into the *_Ajax session entries on each
        /// request. The type-ahead overload of CreateWhereClause has no access to these controls,
        /// so it builds its filter from those entries.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e) { 
            this.SaveControlsToSession_Ajax();

            // Adds a browser confirm dialog whose text comes from the DeleteConfirm resource.
            // Returning false from onClick cancels the postback, so ApplicationsDeleteButton_Click
            // is not raised.
            this.ApplicationsDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

            // Setup the pagination events.
            ApplicationsPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_FirstPage_Click);
            ApplicationsPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_LastPage_Click);
            ApplicationsPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_NextPage_Click);
            ApplicationsPagination.PageSizeButton.Click += new EventHandler(this.ApplicationsPagination_PageSizeButton_Click);
            ApplicationsPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_PreviousPage_Click);

            // Click handlers are attached in Load rather than Init. ASP.NET raises postback events
            // after Load, so they still fire on the current request.
            this.ApplicationsCopyButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsCopyButton_Click);             

            this.ApplicationsDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsDeleteButton_Click);             

            this.ApplicationsEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsEditButton_Click);             

            this.ApplicationsNewButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsNewButton_Click);             

            this.ApplicationsRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsRefreshButton_Click);             

            this.ApplicationsResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsResetButton_Click);             
                
            this.ApplicationsFilterButton1.Button.Click += new System.EventHandler(this.ApplicationsFilterButton1_Click);

            this.ApplicationsSearchButton.Button.Click += new System.EventHandler(this.ApplicationsSearchButton_Click);

        }

        /// <summary>
        /// Resolves the record at PageIndex for the current filters. It builds the where clause,
        /// counts matches into TotalPages (one record per page), fetches the matches in one batch,
        /// clamps PageIndex into range and then re-reads the chosen record by its key. When the
        /// query is switched off or finds nothing, it binds an empty ApplicationsRecord and hides
        /// the record panel.
        /// </summary>
        public virtual void LoadData()  
        {
            WhereClause wc = this.CreateWhereClause();
            // Makes the panel visible first, so a hide from an earlier empty result does not
            // persist once matches exist again.
            System.Web.UI.WebControls.Panel recPanel = (System.Web.UI.WebControls.Panel)(MiscUtils.FindControlRecursively(this, "ApplicationsRecordControlPanel"));
            if (recPanel != null) {
                recPanel.Visible = true;
            }



            // RunQuery is false when CreateWhereClause found neither search criteria nor a record
            // key in the URL. Binding an empty record then shows nothing, while DataBind still
            // receives a non-null DataSource.
            if (wc == null || wc.RunQuery == false) {      // Don't run the query when the where clause is null
                this.DataSource = new JobApplication.Business.ApplicationsRecord();
                if (recPanel != null) {
                    recPanel.Visible = false;
                }
                return;

            }



            // The record count becomes the page count because the pager steps through one record
            // at a time. For example, 7 matches give TotalPages 7 and page indexes 0 to 6.
            this.TotalPages = BaseApplicationsTable.GetRecordCount(wc);

            // Set by the Last page button and resolved here once the count is known. For example,
            // 7 matches give PageIndex 6.
            if (this.DisplayLastPage) {
                this.PageIndex = (this.TotalPages - 1);
            }

            OrderBy orderBy = CreateOrderBy();

            // Retrieves up to MAX_BATCH_SIZE matches in CreateOrderBy's order. PageIndex is an
            // index into this array.
            ApplicationsRecord[] recs = BaseApplicationsTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
            if (recs.Length == 0) {
                // With no matches, the index resets and RecordUniqueId is cleared, so Delete and
                // GetRecord do not act on a previously shown record.
                this.PageIndex = 0;

                this.DataSource = new ApplicationsRecord();

                this.RecordUniqueId = null;
                if (recPanel != null) {
                    recPanel.Visible = false;
                }

                return;
            } else {

                // Clamps an index that Next or a typed page number pushed out of range. With 3
                // matches and PageIndex 5, the index becomes 2; a negative index becomes 0.
                if (this.PageIndex >= recs.Length) {
                    this.PageIndex = recs.Length - 1;
                } else if (this.PageIndex < 0) {
                    this.PageIndex = 0;
                }
            }

            // Loads the chosen record again through its key in XML form, so DataSource holds the
            // table's record for that ID rather than the batch element.
            this.DataSource = BaseApplicationsTable.GetRecord(recs[this.PageIndex].GetID().ToXmlString(), true);
        }

        /// <summary>
        /// Writes the loaded record to the UI in a fixed order: base binding, pagination state,
        /// each field and label setter, the new-record flag and record key, and then the two child
        /// table controls. Returns early when no DataSource has been set.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            if (this.DataSource == null)
                return;

            // Setup the pagination controls.
            BindPaginationControls();

            this.SetAddress();
            this.SetAddressLabel();
            this.SetApplicationsSearch();
            this.SetAvaliableToStart();
            this.SetAvaliableToStartLabel();
            this.SetCity();
            this.SetCityLabel();
            this.SetEmailAddress();
            this.SetEmailAddressLabel();
            this.SetFirstName();
            this.SetFirstNameFilter();
            this.SetFirstNameLabel();
            this.SetFirstNameLabel1();
            this.SetHomePhone();
            this.SetHomePhoneLabel();
            this.SetImage();
            this.SetImageLabel();
            this.SetJobOpeningID();
            this.SetJobOpeningIDFilter();
            this.SetJobOpeningIDLabel();
            this.SetJobOpeningIDLabel1();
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

            // A record counts as new unless the data source reports it was created in the
            // database. Only then is its key stored in RecordUniqueId for Delete and GetRecord on
            // later postbacks.
            this.IsNewRecord = true;
            
            if (this.DataSource.IsCreated) {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }

           
            // isDataChanged stays false in this method, so the child tables are reset only when
            // the page reports a refresh.
            bool isDataChanged = false;            
            

            // Child table controls are found by ID across the whole page, not just inside this
            // control. They are loaded and bound after this record's fields.
            JobApplication.UI.Controls.SearchApplications.EducationTableControl EducationTableControl = (JobApplication.UI.Controls.SearchApplications.EducationTableControl)(MiscUtils.FindControlRecursively(this.Page, "EducationTableControl"));

             if (isDataChanged || this.Page.IsPageRefresh) {
                EducationTableControl.ResetControl();
             }
             EducationTableControl.LoadData();
             EducationTableControl.DataBind();            
            
            

            JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControl EmploymentHistoryTableControl = (JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControl)(MiscUtils.FindControlRecursively(this.Page, "EmploymentHistoryTableControl"));

             if (isDataChanged || this.Page.IsPageRefresh) {
                EmploymentHistoryTableControl.ResetControl();
             }
             EmploymentHistoryTableControl.LoadData();
             EmploymentHistoryTableControl.DataBind();            
            
            

        }

        #endregion

        #region "  Event Setup and Handlers  "

        #endregion

        #region "  Data Set/Get  "

        /// <summary>
        /// Shows the formatted Address value HTML-encoded, or the column's formatted default when
        /// the record has no value. An empty or whitespace result becomes "&amp;nbsp;" so the cell
        /// still renders. The other plain field setters below follow the same three steps.
        /// </summary>
        public virtual void SetAddress()
        {
            if (this.DataSource != null && this.DataSource.AddressSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.Address));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                Address.Text = tmpStr;
            } else {
                Address.Text = JobApplication.Business.ApplicationsTable.Address.Format(JobApplication.Business.ApplicationsTable.Address.DefaultValue);
            }
            if (Address.Text == null || Address.Text.Trim().Length == 0) {
                Address.Text = "&nbsp;";
            }
        }

        public virtual void SetAvaliableToStart()
        {
            if (this.DataSource != null && this.DataSource.AvaliableToStartSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.AvaliableToStart));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                AvaliableToStart.Text = tmpStr;
            } else {
                AvaliableToStart.Text = JobApplication.Business.ApplicationsTable.AvaliableToStart.Format(JobApplication.Business.ApplicationsTable.AvaliableToStart.DefaultValue);
            }
            if (AvaliableToStart.Text == null || AvaliableToStart.Text.Trim().Length == 0) {
                AvaliableToStart.Text = "&nbsp;";
            }
        }

        public virtual void SetCity()
        {
            if (this.DataSource != null && this.DataSource.CitySpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.City));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                City.Text = tmpStr;
            } else {
                City.Text = JobApplication.Business.ApplicationsTable.City.Format(JobApplication.Business.ApplicationsTable.City.DefaultValue);
            }
            if (City.Text == null || City.Text.Trim().Length == 0) {
                City.Text = "&nbsp;";
            }
        }

        /// <summary>
        /// Works like SetAddress, but long values are cut for display. A value of 100 encoded
        /// characters or more becomes a link showing the first 100 characters plus "...". Its
        /// mouseover asks the page method GetRecordFieldValue for the full EmailAddress value in a
        /// rollover popup. For example, a 140-character value shows 100 characters and "...".
        /// </summary>
        public virtual void SetEmailAddress()
        {
            if (this.DataSource != null && this.DataSource.EmailAddressSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.EmailAddress));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                if (tmpStr != null) {
                    int destLenEmailAddress = 100;
                    int tmpLenEmailAddress = tmpStr.Length;
                    if (tmpLenEmailAddress > 100) {
                        tmpLenEmailAddress = 100;
                    }
                    if (tmpStr.Length >= destLenEmailAddress) {
                        // The record ID is URL-encoded and its backslashes multiplied so it
                        // survives the nested single-quoted, double-quoted and escaped JavaScript
                        // strings in the handler. The trailing 500 is passed to
                        // delayRolloverPopup.
                        tmpStr = "<a onclick='gPersist=true;'" + 
                         " onmouseout='detailRolloverPopupClose();'" + 
                         " onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(tmpStr.Substring(0, tmpLenEmailAddress));
                        if (tmpLenEmailAddress == 100) {
                            tmpStr += "...</a>";
                        } else {
                            tmpStr += "</a>";
                        }
                    } else if (tmpLenEmailAddress == 100) {
                        tmpStr = NetUtils.EncodeStringForHtmlDisplay(tmpStr.Substring(0, tmpLenEmailAddress));
                        tmpStr += "...";
                    }
                }
                EmailAddress.Text = tmpStr;
            } else {
                EmailAddress.Text = JobApplication.Business.ApplicationsTable.EmailAddress.Format(JobApplication.Business.ApplicationsTable.EmailAddress.DefaultValue);
            }
            if (EmailAddress.Text == null || EmailAddress.Text.Trim().Length == 0) {
                EmailAddress.Text = "&nbsp;";
            }
        }

        public virtual void SetFirstName()
        {
            if (this.DataSource != null && this.DataSource.FirstNameSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.FirstName));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                FirstName.Text = tmpStr;
            } else {
                FirstName.Text = JobApplication.Business.ApplicationsTable.FirstName.Format(JobApplication.Business.ApplicationsTable.FirstName.DefaultValue);
            }
            if (FirstName.Text == null || FirstName.Text.Trim().Length == 0) {
                FirstName.Text = "&nbsp;";
            }
        }

        public virtual void SetHomePhone()
        {
            if (this.DataSource != null && this.DataSource.HomePhoneSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.HomePhone));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                HomePhone.Text = tmpStr;
            } else {
                HomePhone.Text = JobApplication.Business.ApplicationsTable.HomePhone.Format(JobApplication.Business.ApplicationsTable.HomePhone.DefaultValue);
            }
            if (HomePhone.Text == null || HomePhone.Text.Trim().Length == 0) {
                HomePhone.Text = "&nbsp;";
            }
        }

        /// <summary>
        /// Uses the same 100-character truncation and rollover popup as SetEmailAddress, applied to
        /// the formatted Image column text, with the popup requesting the Image field.
        /// </summary>
        public virtual void SetImage()
        {
            if (this.DataSource != null && this.DataSource.ImageSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.Image));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                if (tmpStr != null) {
                    int destLenImage = 100;
                    int tmpLenImage = tmpStr.Length;
                    if (tmpLenImage > 100) {
                        tmpLenImage = 100;
                    }
                    if (tmpStr.Length >= destLenImage) {
                        tmpStr = "<a onclick='gPersist=true;'" + 
                         " onmouseout='detailRolloverPopupClose();'" + 
                         " onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Image\\\", \\\"Image\\\", \\\"Image\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(tmpStr.Substring(0, tmpLenImage));
                        if (tmpLenImage == 100) {
                            tmpStr += "...</a>";
                        } else {
                            tmpStr += "</a>";
                        }
                    } else if (tmpLenImage == 100) {
                        tmpStr = NetUtils.EncodeStringForHtmlDisplay(tmpStr.Substring(0, tmpLenImage));
                        tmpStr += "...";
                    }
                }
                Image.Text = tmpStr;
            } else {
                Image.Text = JobApplication.Business.ApplicationsTable.Image.Format(JobApplication.Business.ApplicationsTable.Image.DefaultValue);
            }
            if (Image.Text == null || Image.Text.Trim().Length == 0) {
                Image.Text = "&nbsp;";
            }
        }

        public virtual void SetJobOpeningID()
        {
            if (this.DataSource != null && this.DataSource.JobOpeningIDSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.JobOpeningID));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                JobOpeningID.Text = tmpStr;
            } else {
                JobOpeningID.Text = JobApplication.Business.ApplicationsTable.JobOpeningID.Format(JobApplication.Business.ApplicationsTable.JobOpeningID.DefaultValue);
            }
            if (JobOpeningID.Text == null || JobOpeningID.Text.Trim().Length == 0) {
                JobOpeningID.Text = "&nbsp;";
            }
        }

        public virtual void SetLastName()
        {
            if (this.DataSource != null && this.DataSource.LastNameSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.LastName));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                LastName.Text = tmpStr;
            } else {
                LastName.Text = JobApplication.Business.ApplicationsTable.LastName.Format(JobApplication.Business.ApplicationsTable.LastName.DefaultValue);
            }
            if (LastName.Text == null || LastName.Text.Trim().Length == 0) {
                LastName.Text = "&nbsp;";
            }
        }

        public virtual void SetSSN()
        {
            if (this.DataSource != null && this.DataSource.SSNSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.SSN));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                SSN.Text = tmpStr;
            } else {
                SSN.Text = JobApplication.Business.ApplicationsTable.SSN.Format(JobApplication.Business.ApplicationsTable.SSN.DefaultValue);
            }
            if (SSN.Text == null || SSN.Text.Trim().Length == 0) {
                SSN.Text = "&nbsp;";
            }
        }

        public virtual void SetState()
        {
            if (this.DataSource != null && this.DataSource.StateSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.State));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                State.Text = tmpStr;
            } else {
                State.Text = JobApplication.Business.ApplicationsTable.State.Format(JobApplication.Business.ApplicationsTable.State.DefaultValue);
            }
            if (State.Text == null || State.Text.Trim().Length == 0) {
                State.Text = "&nbsp;";
            }
        }

        public virtual void SetWorkPhone()
        {
            if (this.DataSource != null && this.DataSource.WorkPhoneSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.WorkPhone));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                WorkPhone.Text = tmpStr;
            } else {
                WorkPhone.Text = JobApplication.Business.ApplicationsTable.WorkPhone.Format(JobApplication.Business.ApplicationsTable.WorkPhone.DefaultValue);
            }
            if (WorkPhone.Text == null || WorkPhone.Text.Trim().Length == 0) {
                WorkPhone.Text = "&nbsp;";
            }
        }

        public virtual void SetZIP()
        {
            if (this.DataSource != null && this.DataSource.ZIPSpecified) {
                string tmpStr;
                tmpStr = this.DataSource.Format((JobApplication.Business.ApplicationsTable.ZIP));
                tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
                ZIP.Text = tmpStr;
            } else {
                ZIP.Text = JobApplication.Business.ApplicationsTable.ZIP.Format(JobApplication.Business.ApplicationsTable.ZIP.DefaultValue);
            }
            if (ZIP.Text == null || ZIP.Text.Trim().Length == 0) {
                ZIP.Text = "&nbsp;";
            }
        }

        /// <summary>
        /// The label setters are empty hooks that DataBind calls. A derived control can override
        /// one to set label text from the bound record.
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

        public virtual void SetFirstNameLabel1()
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

        public virtual void SetJobOpeningIDLabel1()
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
        /// Evaluates a formula against the given record, or against DataSource when none is passed,
        /// with this control as the calling control. A null result gives "". A non-null format
        /// string is applied through BaseFormulaUtils.Format; otherwise the value's ToString is
        /// returned.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
        {
            FormulaEvaluator fe = new FormulaEvaluator();
            if (dataSourceForEvaluate == null) {
                fe.DataSource = this.DataSource;
            } else {
                fe.DataSource = dataSourceForEvaluate;
            }
            fe.CallingControl = this;
            object val = fe.Evaluate(formula);
            if (val == null) {
                return "";
            }

            if (format != null) {
                return BaseFormulaUtils.Format(val, format);
            }

            return val.ToString();
        }
        /// <summary>
        /// The short overloads pass no format, so results come back through ToString.
        /// </summary>
        public virtual string EvaluateFormula(string formula) {
            return EvaluateFormula(formula, this.DataSource, null);
        }

        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate) {
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        /// <summary>
        /// Returns the filters, search box, record key and page index to their empty starting
        /// state. It does not touch the session entries and does not reload data.
        /// </summary>
        public virtual void ResetControl() {
            this.FirstNameFilter.ClearSelection();
            this.JobOpeningIDFilter.ClearSelection();
            this.ApplicationsSearch.Text = "";
            this.RecordUniqueId = null;
            this.PageIndex = 0;
        }


        /// <summary>
        /// Empty hook called at the start of Control_PreRender, inside its transaction.
        /// </summary>
        public virtual void RegisterPostback()
        {
            
        }

        #endregion

        #region "  Pagination  "

        // Bind pagination controls
        protected virtual void BindPaginationControls() {
            // Enables pager buttons from PageIndex and TotalPages. With 0 pages, PageIndex 0 is
            // compared against -1, so Last and Next would be enabled; the two TotalPages == 0
            // checks turn them off, and the display reads "0" of "0". With 5 pages at index 4,
            // Next and Last are off and the display reads "5" of "5".
            ApplicationsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            ApplicationsPagination.LastPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
            if (TotalPages == 0) {
                ApplicationsPagination.LastPage.Enabled = false;
            }

            ApplicationsPagination.NextPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
            if (TotalPages == 0) {
                ApplicationsPagination.NextPage.Enabled = false;
            }
            ApplicationsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

            if (TotalPages > 0) {
                ApplicationsPagination.CurrentPage.Text = (PageIndex + 1).ToString();
            } else {
                ApplicationsPagination.CurrentPage.Text = "0";
            }

            ApplicationsPagination.TotalPages.Text = TotalPages.ToString();
        }

        /// <summary>
        /// Hashtable exposed to derived code. This class only initialises it empty and hands it
        /// out.
        /// </summary>
        public virtual System.Collections.Hashtable PreviousUIData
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
        private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();

        /// <summary>
        /// Reloads the current record, then returns without saving when the record panel is hidden
        /// or no data source exists. Otherwise it validates, copies UI values into the record
        /// through GetUIData, saves only when a value changed, flags the control for rebinding and
        /// has both child tables save their rows.
        /// </summary>
        public virtual void SaveData()
        {
            LoadData();

            System.Web.UI.WebControls.Panel recPanel = (System.Web.UI.WebControls.Panel)MiscUtils.FindControlRecursively(this, "ApplicationsRecordControlPanel");





            // && binds tighter than ||, so this reads as "panel found and hidden" or "no data
            // source".
            if (recPanel != null && !recPanel.Visible || this.DataSource == null) {
                return;
            }

            this.Validate();
            this.GetUIData();

            if (this.DataSource.IsAnyValueChanged) {
                this.DataSource.Save();
            }             
            
            
            // Both flags are set even when nothing was saved, so Control_PreRender reloads and
            // rebinds after any save.
            DataChanged = true;
            ResetData = true;
        
            
            
            JobApplication.UI.Controls.SearchApplications.EducationTableControl EducationTableControl = (JobApplication.UI.Controls.SearchApplications.EducationTableControl)(MiscUtils.FindControlRecursively(this.Page, "EducationTableControl"));

            EducationTableControl.SaveData();
            

            JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControl EmploymentHistoryTableControl = (JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControl)(MiscUtils.FindControlRecursively(this.Page, "EmploymentHistoryTableControl"));

            EmploymentHistoryTableControl.SaveData();            
            
            
        }

        /// <summary>
        /// Calls one getter per field. Each getter is an empty hook here, and the fields are shown
        /// in Literal controls, which post no value back. A derived control must override a getter
        /// for that field to change on save.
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

        #endregion

        #region "  Methods  "

        /// <summary>
        /// Key of the displayed record in XML form. It is kept in ViewState so Delete, GetRecord
        /// and EvaluateExpressions can find the record on a postback before LoadData runs again.
        /// </summary>
        public string RecordUniqueId
        {
            get
            { 
                
                return (string)ViewState["BaseApplicationsRecordControl_Rec"];
        
            }            
            set
            {
                 
                 ViewState["BaseApplicationsRecordControl_Rec"] = (object)value;
                 
            }
        }
        
        /// <summary>
        /// Returns the stored CurrentSortOrder unchanged. Control_Init or LoadViewState sets it.
        /// </summary>
        public virtual BaseClasses.Data.OrderBy CreateOrderBy() 
        {
            return this.CurrentSortOrder;
        }

        /// <summary>
        /// Builds the main query: the search text as a contains match on first or last name, ANDed
        /// with each list filter as an OR of equality tests. If no search or filter is selected or
        /// stored in session, the clause is marked not to run. A record key from the Applications
        /// query-string parameter then narrows it to that one record and turns it back on.
        /// </summary>
        public virtual WhereClause CreateWhereClause() 
        {
            // Clears any inner filter left on the shared table instance so it does not add to this
            // query.
            ApplicationsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // CreateWhereClause() Compose the WHERE clause consiting of:
            // 1. Static clause defined at design time.
            // 2. User selected search criteria.
            if (MiscUtils.IsValueSelected(ApplicationsSearch)) {
              // Strips the "..." markers that FormatSuggestions adds to type-ahead entries, so a
              // picked suggestion searches for its text. For example, "... Ann Smith" becomes "
              // Ann Smith". The TextBox itself is rewritten.
              if (ApplicationsSearch.Text.StartsWith("...")) {
                  ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(3, ApplicationsSearch.Text.Length - 3);
              }
              if (ApplicationsSearch.Text.EndsWith("...")) {
                  ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(0, ApplicationsSearch.Text.Length - 3);
              }
              // Uses the stored session value as the fallback when the control has no selected
              // value.
              string searchStr_ApplicationsSearch = MiscUtils.GetSelectedValue(ApplicationsSearch, GetFromSession(ApplicationsSearch));
              if (MiscUtils.IsValueSelected(ApplicationsSearch)) {
                WhereClause search_clause_ApplicationsSearch = new WhereClause();
                search_clause_ApplicationsSearch.iOR(JobApplication.Business.ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchStr_ApplicationsSearch, true, false);
                search_clause_ApplicationsSearch.iOR(JobApplication.Business.ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, searchStr_ApplicationsSearch, true, false);
                wc.iAND(search_clause_ApplicationsSearch);
              }
            }  // if

            int totalSelected = 0;
            int validValues = 0;

            // The first pass counts selected items. The count decides whether a placeholder
            // selection is dropped and also feeds the overall selection limit.
            if (MiscUtils.IsValueSelected(FirstNameFilter)) {
              validValues = 0;
              foreach (ListItem li in this.FirstNameFilter.Items)
              {
                  if (li.Selected)
                  {
                     validValues = validValues + 1;
                     totalSelected = totalSelected + 1;
                  }
              }

              WhereClause FirstNameFilterWhereClause = new WhereClause();

              foreach (ListItem li in this.FirstNameFilter.Items)
              {
                    if (li.Selected)
                    {
                        // A placeholder selected together with real values is deselected so it
                        // does not become a condition. For example, selecting "--PLEASE_SELECT--"
                        // and "Ann" gives validValues 2 and the condition FirstName = 'Ann'.
                        if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") {
                            if (validValues > 1) {
                                li.Selected = false;
                            }
                        }
                    }
                    if (li.Selected)
                    {
                       FirstNameFilterWhereClause.iOR(JobApplication.Business.ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.EqualsTo , li.Value, false, false);
                    }
              }

              // Items within one filter are ORed, and the filter's clause is ANDed with the search
              // clause and the other filter.
              wc.iAND(FirstNameFilterWhereClause);
            }
            if (MiscUtils.IsValueSelected(JobOpeningIDFilter)) {
              validValues = 0;
              foreach (ListItem li in this.JobOpeningIDFilter.Items)
              {
                  if (li.Selected)
                  {
                     validValues = validValues + 1;
                     totalSelected = totalSelected + 1;
                  }
              }

              WhereClause JobOpeningIDFilterWhereClause = new WhereClause();

              foreach (ListItem li in this.JobOpeningIDFilter.Items)
              {
                    if (li.Selected)
                    {
                        if (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") {
                            if (validValues > 1) {
                                li.Selected = false;
                            }
                        }
                    }
                    if (li.Selected)
                    {
                       JobOpeningIDFilterWhereClause.iOR(JobApplication.Business.ApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo , li.Value, false, false);
                    }
              }

              wc.iAND(JobOpeningIDFilterWhereClause);
            }
            
            // The limit counts selections across both lists. For example, 30 first names and 25
            // job openings give 55, and the thrown message has {Limit} and {SelectedCount}
            // replaced by 50 and 55.
            if (totalSelected > 50) {
                throw new Exception(this.Page.GetResourceValue("Err:SelectedItemOverLimit", "JobApplication").Replace("{Limit}", "50").Replace("{SelectedCount}", totalSelected.ToString()));
            }

            // Retrieve the record id from the URL parameter.
            bool handleSearchCase = false;
            // Criteria held in session count too, so restored criteria keep the query running even
            // before the controls show them.
            if (MiscUtils.IsValueSelected(ApplicationsSearch) || InSession(this.ApplicationsSearch)) {
                handleSearchCase = true;
            }
            if (MiscUtils.IsValueSelected(FirstNameFilter) || InSession(this.FirstNameFilter)) {
                handleSearchCase = true;
            }
            if (MiscUtils.IsValueSelected(JobOpeningIDFilter) || InSession(this.JobOpeningIDFilter)) {
                handleSearchCase = true;
            }
            if (handleSearchCase) {
                return wc;
            }
            // With no criteria the query is switched off, so LoadData shows nothing unless a
            // record key arrives in the URL.
            wc.RunQuery = false;
            string recId = Page.Request.QueryString["Applications"];
            if (recId == null || recId.Length == 0) {
              return wc;
            }

            // Stores the URL key in session so the type-ahead overload can apply the same record
            // restriction.
            System.Web.HttpContext.Current.Session["QueryString in SearchApplications"] = recId;

            // Translate primary key value to where clause.
            if (KeyValue.IsXmlKey(recId)) {
                // Accepts the key either as an XML KeyValue, from which the ID0 column value is
                // taken, or as a raw ID0 value compared directly.
                KeyValue pkValue = KeyValue.XmlToKey(recId);
                wc.iAND(JobApplication.Business.ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(JobApplication.Business.ApplicationsTable.ID0).ToString());
            } else {
                wc.iAND(JobApplication.Business.ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
            // The URL key picks the record, so the query runs again.
            wc.RunQuery = true;

            
            
            
            
            return wc;
        }

        /// <summary>
        /// Builds the type-ahead query without reading this control's inputs. The typed text
        /// applies only when fromSearchControl is "ApplicationsSearch". List filters come from
        /// session entries keyed by session ID plus the stored AppRelativeVirtualPath plus the
        /// filter name with "_Ajax". A record key left in session by the other overload is ANDed as
        /// well.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) 
        {
            ApplicationsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // CreateWhereClause() Compose the WHERE clause consiting of:
            // 1. Static clause defined at design time.
            // 2. User selected search criteria.

            string AppPath = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];

            // The text is trimmed of its "..." markers and surrounding whitespace before it is
            // matched.
            if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "ApplicationsSearch") {
              String searchStr_ApplicationsSearch = searchText;
              if (searchText.StartsWith("...")) {
                    searchStr_ApplicationsSearch = searchText.Substring(3, searchText.Length - 3);
              }
              if (searchText.EndsWith("...")) {
                  searchStr_ApplicationsSearch = searchText.Substring(0, searchText.Length - 3);
              }
              searchStr_ApplicationsSearch = searchStr_ApplicationsSearch.Trim();
              if (MiscUtils.IsValueSelected(searchText)) { 
                WhereClause search_clause_ApplicationsSearch = new WhereClause();
                // In words-starting mode, a field matches when it begins with the text or contains
                // the separator pattern immediately followed by it. In any other mode a plain
                // contains match is used on both name columns.
                if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
                    search_clause_ApplicationsSearch.iOR(JobApplication.Business.ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Starts_With, searchStr_ApplicationsSearch, true, false);
                    search_clause_ApplicationsSearch.iOR(JobApplication.Business.ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchStr_ApplicationsSearch, true, false);
                    search_clause_ApplicationsSearch.iOR(JobApplication.Business.ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Starts_With, searchStr_ApplicationsSearch, true, false);
                    search_clause_ApplicationsSearch.iOR(JobApplication.Business.ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchStr_ApplicationsSearch, true, false);
                } else {
                    search_clause_ApplicationsSearch.iOR(JobApplication.Business.ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchStr_ApplicationsSearch, true, false);
                    search_clause_ApplicationsSearch.iOR(JobApplication.Business.ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, searchStr_ApplicationsSearch, true, false);
                }
                wc.iAND(search_clause_ApplicationsSearch);
              }
            }  // [FirstNameFilter]
            string strSelectedValue_FirstNameFilter =

            (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + AppPath + "FirstNameFilter_Ajax"];

            
            // The stored value has the same leading-comma form as the other saved filters, so the
            // empty first element is skipped and the remaining values are ORed as equality tests.
            if (MiscUtils.IsValueSelected(strSelectedValue_FirstNameFilter) && !(strSelectedValue_FirstNameFilter == null))
            {
                string strSplitText1 = strSelectedValue_FirstNameFilter;
                string[] strSplitRes1 = strSplitText1.Split(new char[] {','});
                int iCurFilterLoopIndex1 = 0;
                WhereClause wcFirstNameFilter = new WhereClause();
                foreach (string strCurFilterValue1 in strSplitRes1)
                {
                    if (iCurFilterLoopIndex1 == 0 && strCurFilterValue1.ToString().Equals(""))
                        continue;

                    wcFirstNameFilter.iOR(JobApplication.Business.ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.EqualsTo, strCurFilterValue1, false, false);
                    ++iCurFilterLoopIndex1;
                }
                wc.iAND(wcFirstNameFilter);
            }
            string strSelectedValue_JobOpeningIDFilter =

            (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + AppPath + "JobOpeningIDFilter_Ajax"];

            
            if (MiscUtils.IsValueSelected(strSelectedValue_JobOpeningIDFilter) && !(strSelectedValue_JobOpeningIDFilter == null))
            {
                string strSplitText2 = strSelectedValue_JobOpeningIDFilter;
                string[] strSplitRes2 = strSplitText2.Split(new char[] {','});
                int iCurFilterLoopIndex2 = 0;
                WhereClause wcJobOpeningIDFilter = new WhereClause();
                foreach (string strCurFilterValue2 in strSplitRes2)
                {
                    if (iCurFilterLoopIndex2 == 0 && strCurFilterValue2.ToString().Equals(""))
                        continue;

                    wcJobOpeningIDFilter.iOR(JobApplication.Business.ApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo, strCurFilterValue2, false, false);
                    ++iCurFilterLoopIndex2;
                }
                wc.iAND(wcJobOpeningIDFilter);
            }
            {
                    // Retrieve the record id from the URL parameter.
                    string recId = System.Web.HttpContext.Current.Session["QueryString in SearchApplications"] as string;
                    // Adds the record restriction whenever a key is in session, so suggestions
                    // come from that record alone while it is set.
                    if (recId != null && recId.Trim() != "") {
                        // Translate primary key value to where clause.
                        if (KeyValue.IsXmlKey(recId)) {
                            KeyValue pkValue = KeyValue.XmlToKey(recId);
                            wc.iAND(JobApplication.Business.ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(JobApplication.Business.ApplicationsTable.ID0).ToString());
                        } else {
                            wc.iAND(JobApplication.Business.ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, recId);
                        }

                    } // Retrieve the record id from the URL parameter.

                
                
                
                
                
            }
            return wc;
        }

        /// <summary>
        /// Collects up to count distinct suggestion strings for the search box. It scans matching
        /// records in pages of 100, at most 5 pages (500 records), and checks the first name and
        /// then the last name. It keeps values containing the prefix case-insensitively under the
        /// current culture and returns them sorted.
        /// </summary>
        public virtual string[] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)  
        {
            System.Collections.ArrayList resultList = new System.Collections.ArrayList();
            System.Collections.ArrayList foundWordList = new System.Collections.ArrayList();

            int pageNumber = 0;
            // The where-clause separator class and the regex class passed to FormatSuggestions are
            // written differently. The first goes to the data layer's Contains filter; the second
            // goes into .NET regular expressions, where ^ negates the class.
            WhereClause wc = CreateWhereClause(prefixText, "ApplicationsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
            while (resultList.Count < count && pageNumber < 5) {
                // Retrieve all records from the datasource.
                JobApplication.Business.ApplicationsRecord[] itemList = JobApplication.Business.BaseApplicationsTable.GetRecords
                             (wc, null, pageNumber, 100);
                string resultItem = "";
                foreach (ApplicationsRecord rec in itemList) {
                    if (resultList.Count >= count) {
                        break;
                    }
                    // FirstName
                    resultItem = rec.Format(JobApplication.Business.ApplicationsTable.FirstName);
                    if (resultItem != null && resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture))) {
                        bool flag = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                        // When the first name produced a new suggestion, the last name of the same
                        // record is skipped.
                        if (flag) 
                            continue;
                    }
                    // LastName
                    resultItem = rec.Format(JobApplication.Business.ApplicationsTable.LastName);
                    if (resultItem != null && resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture))) {
                        bool flag = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                    }
                }
                // A page with fewer than 100 records is the last one, so the loop stops without
                // another query.
                if (itemList.Length < 100) {
                    break;
                }
                pageNumber++;
            }
            resultList.Sort();
            string[] autoCompleteValues = new string[resultList.Count];
            System.Array.Copy(resultList.ToArray(), autoCompleteValues, resultList.Count);
            return autoCompleteValues;
        }

        /// <summary>
        /// Turns a matching field value into a display suggestion and adds it to resultList when
        /// not already there. It returns true only when it added one. It finds where the prefix
        /// starts, crops the value to columnLength around that spot in the chosen display mode,
        /// marks cut ends with "...", and trims the result to the line that holds the prefix.
        /// </summary>
        public virtual bool FormatSuggestions(String prefixText, String resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, String AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList) 
        {
            int indexAt = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            string strOutput = null;
            bool bMatchFound = false;
            bool decorated = false;

            // In words-starting mode, a match not at position 0 is moved to the separator before
            // the word. Worked example: "Mary Ann Smith" with "ann" has the prefix at 5; the
            // separator regex finds " Ann" at 4, so indexAt becomes 4 and bMatchFound is set.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexAt != 0) {
                System.Text.RegularExpressions.Regex regExObj = new System.Text.RegularExpressions.Regex
                                        (AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (regExObj.IsMatch(resultItem)) {
                    indexAt = regExObj.Match(resultItem).Index;
                    bMatchFound = true;
                }
                // When the character at the match is not a space, the match is widened back over
                // any run of non-space characters before it.
                if (resultItem[indexAt].ToString() != " ") {
                    System.Text.RegularExpressions.Regex regExObj1 = new System.Text.RegularExpressions.Regex
                                        (@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (regExObj1.IsMatch(resultItem)) {
                        indexAt = regExObj1.Match(resultItem).Index;
                        bMatchFound = true;
                    }

                }
            }

            // A value whose prefix is neither at the start nor after a separator is skipped unless
            // the mode is anywhere-in-string. strOutput then stays null and nothing is added.
            if (indexAt == 0 || bMatchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                    System.Text.RegularExpressions.Regex regExObj2 = new System.Text.RegularExpressions.Regex
                                        (@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regExObj2.IsMatch(resultItem)) {
                        indexAt = regExObj2.Match(resultItem).Index;
                        bMatchFound = true;
                    }
                    // Continuing the example, 14 - 4 = 10 fits within 50, so the output is "..."
                    // plus the tail, "... Ann Smith". A longer value keeps columnLength - 3
                    // characters after a leading match, or columnLength - 6 between two markers,
                    // so the output stays at 50 characters.
                    if ((resultItem.Length - indexAt) <= columnLength) {
                        if (indexAt == 0) {
                            strOutput = resultItem;
                        } else {
                            strOutput = "..." + resultItem.Substring(indexAt, resultItem.Length-indexAt);
                        }
                    } else {
                        if (indexAt == 0) {
                            strOutput = resultItem.Substring(indexAt, columnLength - 3) + "...";
                        } else {
                            strOutput = "..." + resultItem.Substring(indexAt, columnLength - 6) + "...";
                        }
                    }
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                    // Middle mode centres a window on the match using half the column width.
                    // Values no longer than the column are shown whole.
                    int halfColumnLength = columnLength / 2;
                    if (resultItem.Length <= columnLength) {
                        strOutput = resultItem;
                    } else {
                        if ((indexAt + prefixText.Length) == columnLength) {
                            strOutput = resultItem.Substring(0, columnLength) + "...";
                        } else if ((resultItem.Length - indexAt) < halfColumnLength) {
                            // Near the end of the value, the last columnLength characters are
                            // kept. For example, a 120-character value with the match at 100 shows
                            // "..." plus characters 70 to 119.
                            strOutput = "..." + resultItem.Substring((resultItem.Length) - columnLength, columnLength);
                        } else if (indexAt <= halfColumnLength) {
                            strOutput = resultItem.Substring(0, columnLength) + "...";
                        } else {
                            // In the general case the window starts half a column before the
                            // match. For example, a match at 60 in a 120-character value shows
                            // characters 35 to 84 between two markers.
                            strOutput = "..." + (resultItem.Substring(indexAt - halfColumnLength, columnLength)) + "...";
                        }
                    }

                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                    System.Text.RegularExpressions.Regex regExObj3 = new System.Text.RegularExpressions.Regex
                                        (@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // End mode cuts after the word holding the match: it finds the end of the
                    // prefix, then the next whitespace after it. For example, "Ann Marie Smith"
                    // with "mar" and the match at 3 ends at 9 and shows "Ann Marie...".
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(indexAt, 0), StringComparison.CurrentCultureIgnoreCase);
                    matchEnd = (matchEnd < 0) ? indexAt + 1 : matchEnd + prefixText.Length;
                    if (regExObj3.IsMatch(resultItem, matchEnd)) {
                        indexAt = regExObj3.Match(resultItem, matchEnd).Index;
                    } else {
                        indexAt = resultItem.Length;
                    }
                    if (indexAt > resultItem.Length) {
                        indexAt = resultItem.Length;
                    }
                    if (indexAt <= columnLength) {
                        if (indexAt == resultItem.Length) {
                            strOutput = resultItem.Substring(0, indexAt);
                        } else {
                            strOutput = resultItem.Substring(0, indexAt) + "...";
                        }
                    } else {
                        if (indexAt == resultItem.Length) {
                            strOutput = "..." + resultItem.Substring(indexAt - (columnLength - 3), columnLength - 3);
                        } else {
                            strOutput = "..." + resultItem.Substring(indexAt - (columnLength - 6), columnLength - 6) + "...";
                        }
                    }
                }

              // Locates the prefix in the cropped text so line breaks can be measured from it.
              int indexAtPre = strOutput.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);

              System.Text.RegularExpressions.Regex regExObjNextLine = new System.Text.RegularExpressions.Regex
                                        (@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              int indexNextLine = -1;
              // A line break after the prefix ends the suggestion there, keeping a trailing "..."
              // if it had one. For example, "Ann\nSmith" with "ann" becomes "Ann".
              if (regExObjNextLine.IsMatch(strOutput, indexAtPre)) {
                    indexNextLine = regExObjNextLine.Match(strOutput, indexAtPre).Index;
              }

              if (indexNextLine > -1) {
                if (strOutput.EndsWith("...")) {
                    strOutput = strOutput.Substring(0, indexNextLine) + "...";
                } else {
                    strOutput = strOutput.Substring(0, indexNextLine);
                }
              }

              System.Text.RegularExpressions.Regex regExObjPrevLine = new System.Text.RegularExpressions.Regex
                                        (@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
              int indexPrevLine = -1;
              // A right-to-left search finds the nearest line break before the prefix. The text up
              // to and including that break is dropped, and a leading "..." is kept if present.
              if (regExObjPrevLine.IsMatch(strOutput, indexAtPre)) {
                    indexPrevLine = regExObjPrevLine.Match(strOutput, indexAtPre).Index;
              }

              if (indexPrevLine > -1) {
                if (strOutput.StartsWith("...")) {
                    strOutput = "..." + strOutput.Substring(indexPrevLine+regExObjPrevLine.Match(strOutput, indexAtPre).Length);
                } else {
                    strOutput = strOutput.Substring(indexPrevLine+regExObjPrevLine.Match(strOutput, indexAtPre).Length);
                }
              }

              // Duplicates are dropped, so two records with the same name yield one suggestion.
              if (strOutput != null && !resultList.Contains(strOutput)) {
                  resultList.Add(strOutput);
                  decorated = true;
              }
            }

            return decorated;
        }

        /// <summary>
        /// Empty hook. Control_Init restores the search text, and binding does not set it again.
        /// </summary>
        public virtual void SetApplicationsSearch()
        { }


        /// <summary>
        /// Rebuilds the first-name list while keeping its selection. Values stored in session are
        /// split on commas and passed, with the list's current selection, to
        /// MiscUtils.GetSelectedValueList. That result is reselected after the list is refilled
        /// with up to 500 values.
        /// </summary>
        public virtual void SetFirstNameFilter()
        {
            System.Collections.ArrayList selectedValueArrayList = new System.Collections.ArrayList();

            string selectedValues = null;
            if (InSession(this.FirstNameFilter)) {
                selectedValues = GetFromSession(this.FirstNameFilter);
            }
            if (selectedValues != null) {
                string strSplitText = selectedValues;
                string[] strSplitRes = strSplitText.Split(new char[] {','});
                foreach (string strCurFilterValue in strSplitRes)
                {
                    selectedValueArrayList.Add(strCurFilterValue);
                }
            }

            this.PopulateFirstNameFilter(MiscUtils.GetSelectedValueList(this.FirstNameFilter, selectedValueArrayList), 500);
        }


        /// <summary>
        /// Same rebuild for the job opening list, also capped at 500 entries.
        /// </summary>
        public virtual void SetJobOpeningIDFilter()
        {
            System.Collections.ArrayList selectedValueArrayList = new System.Collections.ArrayList();

            string selectedValues = null;
            if (InSession(this.JobOpeningIDFilter)) {
                selectedValues = GetFromSession(this.JobOpeningIDFilter);
            }
            if (selectedValues != null) {
                string strSplitText = selectedValues;
                string[] strSplitRes = strSplitText.Split(new char[] {','});
                foreach (string strCurFilterValue in strSplitRes)
                {
                    selectedValueArrayList.Add(strCurFilterValue);
                }
            }

            this.PopulateJobOpeningIDFilter(MiscUtils.GetSelectedValueList(this.JobOpeningIDFilter, selectedValueArrayList), 500);
        }



        /// <summary>
        /// Refills the list from distinct FirstName values, at most maxItems, sorted ascending,
        /// after a placeholder entry at position 0. Boolean columns keep their raw text as the
        /// display. If no selection survives, the placeholder is selected.
        /// </summary>
        protected virtual void PopulateFirstNameFilter(System.Collections.ArrayList selectedValue, int maxItems) 
        {
            FirstNameFilter.Items.Clear();

            WhereClause wcFirstNameFilter = this.CreateWhereClause_FirstNameFilter();
            this.FirstNameFilter.Items.Insert(0, new System.Web.UI.WebControls.ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));
            OrderBy orderByFirstNameFilter = new OrderBy(false, true);
            orderByFirstNameFilter.Add(Business.ApplicationsTable.FirstName, OrderByItem.OrderDir.Asc);
            string[] distinctCol1 = JobApplication.Business.BaseApplicationsTable.GetValues
                (JobApplication.Business.ApplicationsTable.FirstName, wcFirstNameFilter, orderByFirstNameFilter, maxItems);
            foreach (string colVal1 in distinctCol1)
            {
                string displayCol1, valueCol1;
                if (JobApplication.Business.ApplicationsTable.FirstName.IsColumnValueTypeBoolean()) {
                    displayCol1 = colVal1;
                } else {
                    displayCol1 = JobApplication.Business.ApplicationsTable.FirstName.Format(colVal1);
                }
                System.Web.UI.WebControls.ListItem li1 = new System.Web.UI.WebControls.ListItem(displayCol1, colVal1);
                this.FirstNameFilter.Items.Add(li1);
            }

            MiscUtils.SetSelectedValue(this.FirstNameFilter, selectedValue);
            if (FirstNameFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0) {
                FirstNameFilter.SelectedValue = "--PLEASE_SELECT--";
            }

        }

        /// <summary>
        /// Fills the job opening list from the job openings table, ordered by JobPosition. Each
        /// entry shows the formatted position, or the ID when the position is blank, and carries
        /// the ID as its value. Records are read one page of maxItems at a time until a page comes
        /// back short or maxItems entries have been counted. ListItem equality compares text and
        /// value, so exact duplicates are skipped.
        /// </summary>
        protected virtual void PopulateJobOpeningIDFilter(System.Collections.ArrayList selectedValue, int maxItems) 
        {
            JobOpeningIDFilter.Items.Clear();

            WhereClause wcJobOpeningIDFilter = this.CreateWhereClause_JobOpeningIDFilter();

            OrderBy orderByJobOpeningIDFilter = new OrderBy(false, true);
            orderByJobOpeningIDFilter.Add(JobApplication.Business.JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);

            this.JobOpeningIDFilter.Items.Insert(0, new System.Web.UI.WebControls.ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));

            string otherItemValue = Page.GetResourceValue("Txt:Other", "JobApplication");

            JobApplication.Business.JobOpeningsRecord[] itemList1 = null;
            // Records are read only when the filter's where clause allows a query; otherwise the
            // list holds just the placeholder.
            if (wcJobOpeningIDFilter.RunQuery) {
                int ii = 0;
                int currentPageIndex = 0;
                do {
                    itemList1 = JobApplication.Business.BaseJobOpeningsTable.GetRecords(wcJobOpeningIDFilter, orderByJobOpeningIDFilter, currentPageIndex, maxItems);
                    string value = null;
                    string text = null;
                    foreach (JobApplication.Business.JobOpeningsRecord rec in itemList1) {
                        value = null;
                        text = null;
                        if (rec.ID0Specified) {
                            value = rec.ID0.ToString();
                            text = rec.Format(JobApplication.Business.JobOpeningsTable.JobPosition);
                            if (text == null || text.Trim() == "") {
                                text = value;
                            }
                            System.Web.UI.WebControls.ListItem newItem = new System.Web.UI.WebControls.ListItem(text, value);
                            if (ii < maxItems && !JobOpeningIDFilter.Items.Contains(newItem)) {
                                this.JobOpeningIDFilter.Items.Add(newItem);
                            }
                            ii++;
                        }
                    }
                    currentPageIndex++;
                } while (itemList1.Length == maxItems && ii < maxItems);
            }

            MiscUtils.SetSelectedValue(this.JobOpeningIDFilter, selectedValue);
            if (JobOpeningIDFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0) {
                JobOpeningIDFilter.SelectedValue = "--PLEASE_SELECT--";
            }

        }

        /// <summary>
        /// Hook for restricting which first names the list offers. The base version returns an
        /// empty clause.
        /// </summary>
        public virtual WhereClause CreateWhereClause_FirstNameFilter()
        {
            WhereClause wc = new WhereClause();
            // Create a where clause to filter data for this filter.  Not To be Modified
            
            return wc;
        }

        /// <summary>
        /// Hook for restricting which job openings the list offers. PopulateJobOpeningIDFilter
        /// checks its RunQuery flag before reading.
        /// </summary>
        public virtual WhereClause CreateWhereClause_JobOpeningIDFilter()
        {
            WhereClause wc = new WhereClause();
            // Create a where clause to filter data for this filter.  Not To be Modified
            // Create a where clause to filter data for JobOpeningIDFilter
            
            return wc;
        }

        /// <summary>
        /// Empty hook that SaveData calls before GetUIData.
        /// </summary>
        public virtual void Validate() { }

        /// <summary>
        /// Deletes the displayed record by the key held in RecordUniqueId. A new, unsaved record
        /// returns without deleting anything.
        /// </summary>
        public virtual void Delete()
        {
          if (this.IsNewRecord) {
              return;
          }
            KeyValue pk = KeyValue.XmlToKey(RecordUniqueId); 		
            JobApplication.Business.BaseApplicationsTable.DeleteRecord(pk);
        }

        /// <summary>
        /// Starts true. DataBind sets it from the data source, and LoadViewState restores it on
        /// postback.
        /// </summary>
        private bool _IsNewRecord = true;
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
        
        /// <summary>
        /// DataChanged and ResetData are per-request flags that event handlers set and
        /// Control_PreRender checks to decide whether to reload and rebind.
        /// </summary>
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
        private bool _DataChanged = false;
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
        private bool _ResetData = false;
        
        /// <summary>
        /// The record being shown. It is null until LoadData runs, then holds either a loaded
        /// record or an empty placeholder record.
        /// </summary>
        public JobApplication.Business.ApplicationsRecord DataSource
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

        private JobApplication.Business.ApplicationsRecord _DataSource = null;

        /// <summary>
        /// Written to ViewState by SaveViewState.
        /// </summary>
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
        private string _checkSum;

         /// <summary>
         /// Number of matching records, which equals the page count because each page shows one
         /// record. LoadData sets it.
         /// </summary>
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
        private int _TotalPages = 0;

        /// <summary>
        /// Zero-based index into the matching records. It is restored from session in Control_Init
        /// or from ViewState on postback.
        /// </summary>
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
        private int _PageIndex;
        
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
        private int _PageSize;
        
        /// <summary>
        /// Setting a total also derives TotalPages when PageSize is positive, rounding up: 7
        /// records with PageSize 3 give 3 pages. With PageSize 0, TotalPages is left as it was.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return _TotalRecords;
            }
            set
            {
                if (this.PageSize > 0) {
                    this.TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) /  System.Convert.ToDouble(this.PageSize)));
                }
                _TotalRecords = value;
            }
        }
        private int _TotalRecords = 0;

        /// <summary>
        /// Read by LoadData, which moves PageIndex to the last page once the count is known.
        /// </summary>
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
        private bool _DisplayLastPage;

        public BaseClasses.Data.OrderBy CurrentSortOrder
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
        private BaseClasses.Data.OrderBy _CurrentSortOrder;

        public BaseClasses.Data.KeyValue SelectedParentKeyValue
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
        private BaseClasses.Data.KeyValue selectedParentKeyValue;
        
        /// <summary>
        /// Stores the search text, each list's selected values, the sort order as XML and the page
        /// index in session, so Control_Init can restore them on a later first request. Selected
        /// values are joined with a comma before each one: "Ann" and "Bob" give ",Ann,Bob", which
        /// is why the readers skip an empty first element.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Save filter controls to values to session.
            base.SaveControlsToSession();

            
            SaveToSession(this.ApplicationsSearch, this.ApplicationsSearch.Text);
            
            System.Collections.ArrayList FirstNameFilterArrayList = MiscUtils.GetSelectedValueList(this.FirstNameFilter, null);
            string FirstNameFilterStr = "";
            if (FirstNameFilterArrayList != null) {
                foreach (string strCurrent_FirstNameFilter in FirstNameFilterArrayList)
                {
                    FirstNameFilterStr += ("," + strCurrent_FirstNameFilter);
                }
            }
            SaveToSession(this.FirstNameFilter, FirstNameFilterStr);
            
            System.Collections.ArrayList JobOpeningIDFilterArrayList = MiscUtils.GetSelectedValueList(this.JobOpeningIDFilter, null);
            string JobOpeningIDFilterStr = "";
            if (JobOpeningIDFilterArrayList != null) {
                foreach (string strCurrent_JobOpeningIDFilter in JobOpeningIDFilterArrayList)
                {
                    JobOpeningIDFilterStr += ("," + strCurrent_JobOpeningIDFilter);
                }
            }
            SaveToSession(this.JobOpeningIDFilter, JobOpeningIDFilterStr);

            if (this.CurrentSortOrder != null) { 
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }

            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        }

        /// <summary>
        /// Writes the same search and filter values under fixed *_Ajax names and stores the page's
        /// AppRelativeVirtualPath. The type-ahead overload of CreateWhereClause uses that path to
        /// compose its session keys.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
            // Save filter controls to values to session.
            
                SaveToSession("ApplicationsSearch_Ajax", this.ApplicationsSearch.Text);
            
            System.Collections.ArrayList FirstNameFilterArrayList_Ajax = MiscUtils.GetSelectedValueList(this.FirstNameFilter, null);
            string FirstNameFilterStr_Ajax = "";
            if (FirstNameFilterArrayList_Ajax != null) {
                foreach (string strCurrent_FirstNameFilter_Ajax in FirstNameFilterArrayList_Ajax)
                {
                    FirstNameFilterStr_Ajax += ("," + strCurrent_FirstNameFilter_Ajax);
                }
            }
            
                SaveToSession("FirstNameFilter_Ajax", FirstNameFilterStr_Ajax);
            
            System.Collections.ArrayList JobOpeningIDFilterArrayList_Ajax = MiscUtils.GetSelectedValueList(this.JobOpeningIDFilter, null);
            string JobOpeningIDFilterStr_Ajax = "";
            if (JobOpeningIDFilterArrayList_Ajax != null) {
                foreach (string strCurrent_JobOpeningIDFilter_Ajax in JobOpeningIDFilterArrayList_Ajax)
                {
                    JobOpeningIDFilterStr_Ajax += ("," + strCurrent_JobOpeningIDFilter_Ajax);
                }
            }
            
                SaveToSession("JobOpeningIDFilter_Ajax", JobOpeningIDFilterStr_Ajax);

                System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;

        }

        /// <summary>
        /// Removes the search, filter and page-index entries after the base class clears its own.
        /// The Order_By entry is left in place.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();
            
            RemoveFromSession(this.ApplicationsSearch);
            
            RemoveFromSession(this.FirstNameFilter);
            
            RemoveFromSession(this.JobOpeningIDFilter);
            
            RemoveFromSession(this, "Page_Index");
        }

        /// <summary>
        /// Restores the new-record flag, page index and sort order after a postback. These replace
        /// what Control_Init read from session. A missing sort order falls back to the same default
        /// OrderBy that Control_Init uses.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length>0) {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }

            string pageIndex = (string)ViewState["Page_Index"];
            if (pageIndex != null)
                this.PageIndex = Int32.Parse(pageIndex);

            string orderByStr = (string)ViewState["ApplicationsRecordControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0) {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            } else {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
        }

        /// <summary>
        /// Values are stored as strings and written before base.SaveViewState, so they are part of
        /// the saved state.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            ViewState["Page_Index"] = this.PageIndex.ToString();

            if (this.CurrentSortOrder != null) {
                ViewState["ApplicationsRecordControl_OrderBy"] = CurrentSortOrder.ToXmlString();
            }

            return base.SaveViewState();
        }

        #endregion

        #region "  Helper Properties  "

        /// <summary>
        /// Each helper property below finds its control by ID with a recursive search on every
        /// access and casts the result. Nothing is cached, so each use repeats the search, and a
        /// control of a different type makes the cast throw.
        /// </summary>
        public Literal Address
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "Address")));
            }
        }

        public Literal AddressLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "AddressLabel")));
            }
        }


        public ImageButton ApplicationsCopyButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsCopyButton")));
            }
        }


        public ImageButton ApplicationsDeleteButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsDeleteButton")));
            }
        }


        public ImageButton ApplicationsEditButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsEditButton")));
            }
        }


        public IThemeButton ApplicationsFilterButton1
        {
            get
            {
                return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "ApplicationsFilterButton1")));
            }
        }


        public ImageButton ApplicationsNewButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsNewButton")));
            }
        }


        public IPaginationShort ApplicationsPagination
        {
            get
            {
                return ((IPaginationShort)(MiscUtils.FindControlRecursively(this, "ApplicationsPagination")));
            }
        }


        public ImageButton ApplicationsRefreshButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsRefreshButton")));
            }
        }


        public ImageButton ApplicationsResetButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsResetButton")));
            }
        }


        public TextBox ApplicationsSearch
        {
            get
            {
                return ((TextBox)(MiscUtils.FindControlRecursively(this, "ApplicationsSearch")));
            }
        }

        

        public IThemeButton ApplicationsSearchButton
        {
            get
            {
                return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "ApplicationsSearchButton")));
            }
        }

        

        public Literal ApplicationsTitle
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "ApplicationsTitle")));
            }
        }

        

        public Literal AvaliableToStart
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "AvaliableToStart")));
            }
        }

        public Literal AvaliableToStartLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel")));
            }
        }

        public Literal City
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "City")));
            }
        }

        public Literal CityLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "CityLabel")));
            }
        }

        public Literal EmailAddress
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "EmailAddress")));
            }
        }

        public Literal EmailAddressLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "EmailAddressLabel")));
            }
        }

        public Literal FirstName
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "FirstName")));
            }
        }

        public ListBox FirstNameFilter
        {
            get
            {
                return ((ListBox)(MiscUtils.FindControlRecursively(this, "FirstNameFilter")));
            }
        }

        public Literal FirstNameLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "FirstNameLabel")));
            }
        }

        public Literal FirstNameLabel1
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "FirstNameLabel1")));
            }
        }

        public Literal HomePhone
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "HomePhone")));
            }
        }

        public Literal HomePhoneLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "HomePhoneLabel")));
            }
        }

        public Literal Image
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "Image")));
            }
        }

        public Literal ImageLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "ImageLabel")));
            }
        }

        public Literal JobOpeningID
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "JobOpeningID")));
            }
        }

        public ListBox JobOpeningIDFilter
        {
            get
            {
                return ((ListBox)(MiscUtils.FindControlRecursively(this, "JobOpeningIDFilter")));
            }
        }

        public Literal JobOpeningIDLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "JobOpeningIDLabel")));
            }
        }

        public Literal JobOpeningIDLabel1
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "JobOpeningIDLabel1")));
            }
        }

        public Literal LastName
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "LastName")));
            }
        }

        public Literal LastNameLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "LastNameLabel")));
            }
        }

        public Literal SSN
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "SSN")));
            }
        }

        public Literal SSNLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "SSNLabel")));
            }
        }

        public Literal State
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "State")));
            }
        }

        public Literal StateLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "StateLabel")));
            }
        }

        public Literal WorkPhone
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "WorkPhone")));
            }
        }

        public Literal WorkPhoneLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "WorkPhoneLabel")));
            }
        }

        public Literal ZIP
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "ZIP")));
            }
        }

        public Literal ZIPLabel
        {
            get
            {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "ZIPLabel")));
            }
        }


        /// <summary>
        /// Hides the base Page property behind the application's page type, so helpers such as
        /// GetResourceValue, ErrorOnPage and the transaction methods are reachable directly. The
        /// cast throws if the control sits on another page type.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)(base.Page));
            }
        }

        #endregion

        #region "  Methods  "

        /// <summary>
        /// Expands the URL's expressions through the page, passing this control so its record
        /// supplies the values.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        /// <summary>
        /// Failure to get a record is ignored. A URL containing "{" placeholders then cannot be
        /// filled, so the method throws the no-record message, which the button handlers turn into
        /// an alert.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            ApplicationsRecord rec = null;

            try {
                rec = GetRecord();
            } catch (Exception) {
            }
            if (rec == null && url.IndexOf("{") >= 0) {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            return this.EvaluateExpressions(url, arg, rec, bEncrypt);
        }


        /// <summary>
        /// Returns the already loaded DataSource if there is one. Otherwise it re-reads the record
        /// by RecordUniqueId, and returns null when neither is set.
        /// </summary>
        public virtual ApplicationsRecord GetRecord()
        {
            if (this.DataSource != null) {
                return this.DataSource;
            }

            if (this.RecordUniqueId != null) {
                return JobApplication.Business.BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
            }

            return null;
        }

        #endregion

		
        #region "  Event Handlers  "
		
        /// <summary>
        /// Pager handlers only change the index or a flag and set DataChanged. The reload and the
        /// range clamping happen in Control_PreRender through LoadData.
        /// </summary>
        public virtual void ApplicationsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                this.PageIndex = 0;
                DataChanged = true;
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }
		
        public virtual void ApplicationsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                this.DisplayLastPage = true;
                DataChanged = true;
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }
		
        /// <summary>
        /// There is no upper bound here; LoadData clamps an index past the last match back to the
        /// last record.
        /// </summary>
        public virtual void ApplicationsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                this.PageIndex += 1;
                DataChanged = true;
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }
		
        /// <summary>
        /// The pager text box is one-based, so typing 3 gives PageIndex 2. Non-numeric text throws;
        /// the catch shows an alert and marks the page in error, so Control_PreRender skips
        /// reloading.
        /// </summary>
        public virtual void ApplicationsPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
            try {
                DataChanged = true;
                this.PageIndex = System.Convert.ToInt32(ApplicationsPagination.CurrentPage.Text) - 1;
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }
        
        /// <summary>
        /// On the first record the click changes nothing and does not set DataChanged.
        /// </summary>
        public virtual void ApplicationsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                if (this.PageIndex > 0) {
                    this.PageIndex -= 1;
                    DataChanged = true;
                }
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }


        protected virtual void FirstNameFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            DataChanged = true;
        }


        protected virtual void JobOpeningIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            DataChanged = true;
        }


        /// <summary>
        /// Fills the {PK} token with the current record's key through both ModifyRedirectUrl calls
        /// inside a transaction, then redirects to the add page. If expansion fails, the
        /// transaction is rolled back, an alert is shown and no redirect happens.
        /// </summary>
        public virtual void ApplicationsCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            
            string url = "../Applications/AddApplications.aspx?Applications={PK}";
      bool shouldRedirect = true;
      string formattedUrl;
    	formattedUrl = null;
      

            try {
                DbUtils.StartTransaction();

                url = this.ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);

                Page.CommitTransaction(sender);
            } catch (Exception ex1) {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex1.Message);
            } finally {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect) {
                // Sets the page flag for saving control state to session before the redirect
                // leaves this page.
                Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            } else if (formattedUrl != null) {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }

        }

		
        /// <summary>
        /// Deletes the displayed record inside a transaction and flags a reload. A page refresh
        /// skips the delete, so a resubmitted request does not repeat it. With no record selected
        /// it throws the no-record message, and the transaction is rolled back with the message
        /// shown as an alert.
        /// </summary>
        public virtual void ApplicationsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            
      

            try {
                DbUtils.StartTransaction();

                if( !Page.IsPageRefresh) {
                   if (this.GetRecord() == null) {
                      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                   }
                   Delete();
                   DataChanged = true;
                   ResetData = true;
                }

                Page.CommitTransaction(sender);
            } catch (Exception ex) {
                Page.RollBackTransaction(sender);

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }

        }

		
        /// <summary>
        /// Same steps as the copy button, but the expanded {PK} URL leads to the edit page.
        /// </summary>
        public virtual void ApplicationsEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            
            string url = "../Applications/EditApplications.aspx?Applications={PK}";
      bool shouldRedirect = true;
      string formattedUrl;
    	formattedUrl = null;
      

            try {
                DbUtils.StartTransaction();

                url = this.ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);

                Page.CommitTransaction(sender);
            } catch (Exception ex1) {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex1.Message);
            } finally {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect) {
                Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            } else if (formattedUrl != null) {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }

        }

		
        /// <summary>
        /// The add-page URL has no {PK} token, yet it still passes through both expansion steps
        /// inside the transaction before the redirect.
        /// </summary>
        public virtual void ApplicationsNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            
            string url = "../Applications/AddApplications.aspx";
      bool shouldRedirect = true;
      string formattedUrl;
    	formattedUrl = null;
      

            try {
                DbUtils.StartTransaction();

                url = this.ModifyRedirectUrl(url, "", false);
                url = Page.ModifyRedirectUrl(url, "", false);

                Page.CommitTransaction(sender);
            } catch (Exception ex1) {
                Page.RollBackTransaction(sender);
                shouldRedirect = false;
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex1.Message);
            } finally {
                DbUtils.EndTransaction();
            }

            if (shouldRedirect) {
                Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(url);
            } else if (formattedUrl != null) {
                Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }

        }


        /// <summary>
        /// Forces this page's record control and both child tables to reload. It also clears each
        /// child's DeletedRecordIds from session and from the control.
        /// </summary>
        public virtual void ApplicationsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            
            try {
                JobApplication.UI.Controls.SearchApplications.ApplicationsRecordControl rc = (JobApplication.UI.Controls.SearchApplications.ApplicationsRecordControl)(Page.FindControlRecursively("ApplicationsRecordControl"));
                rc.ResetData = true;
                
                JobApplication.UI.Controls.SearchApplications.EducationTableControl c1 = (JobApplication.UI.Controls.SearchApplications.EducationTableControl)(Page.FindControlRecursively("EducationTableControl"));
                c1.ResetData = true;
                c1.RemoveFromSession(c1, "DeletedRecordIds");
                c1.DeletedRecordIds = null;
                
                JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControl c2 = (JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControl)(Page.FindControlRecursively("EmploymentHistoryTableControl"));
                c2.ResetData = true;
                c2.RemoveFromSession(c2, "DeletedRecordIds");
                c2.DeletedRecordIds = null;
                
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }

		
        /// <summary>
        /// Clears the filter selections, search text and record key and flags a reload. Unlike
        /// ResetControl, it leaves PageIndex unchanged.
        /// </summary>
        public virtual void ApplicationsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            
            try {
                
                this.FirstNameFilter.ClearSelection();
          
                this.JobOpeningIDFilter.ClearSelection();
          
                this.ApplicationsSearch.Text = "";
          
                this.RecordUniqueId = null;
          
            DataChanged = true;
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }
		
        /// <summary>
        /// The filter and search buttons only flag a reload. CreateWhereClause reads the posted
        /// values when Control_PreRender calls LoadData.
        /// </summary>
        public virtual void ApplicationsFilterButton1_Click(object sender, System.EventArgs args)
        {
            try {
                DataChanged = true;
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }
        
        public virtual void ApplicationsSearchButton_Click(object sender, System.EventArgs args)
        {
            try {
                DataChanged = true;
            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE",  ex.Message);
            }

        }

        /// <summary>
        /// Reloads and rebinds once per request, after all event handlers, when the page is a
        /// refresh or a handler set DataChanged or ResetData. It skips this when a handler flagged
        /// an error. The work runs inside a transaction that is ended in finally, and any exception
        /// becomes a browser alert.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e) {   
            try {
                BaseClasses.Utils.DbUtils.StartTransaction();

                RegisterPostback();

                if (!Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }

            } catch (Exception ex) {
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }

        }


        #endregion



    }
  
#endregion

}
