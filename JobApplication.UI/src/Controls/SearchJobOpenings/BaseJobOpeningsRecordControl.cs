/*
 * Drives a search panel that filters job openings by department, position and an open-date range,
 * and shows one matching opening at a time; each pagination step moves to another matching record.
 * Filter values travel through session state. Init restores them on the first request and then
 * clears them, and Load saves a comma-joined copy under _Ajax keys that the four-argument
 * CreateWhereClause reads back for Ajax calls. Button and selection handlers only set PageIndex,
 * DisplayLastPage, DataChanged or ResetData. Control_PreRender then runs LoadData and DataBind
 * inside a transaction, and DataBind also loads and binds a nested ApplicationsTableControl found
 * on the page.
 */
#region Imports

using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.Threading;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication;
using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;

#endregion

namespace JobApplication.UI.Controls.SearchJobOpenings
{
#region JobOpeningsRecordControl


/// <summary>
/// Record control for one job opening plus its filter inputs. Every virtual member can be
/// overridden in JobOpeningsRecordControl, which the refresh handler looks up by that name on the
/// page.
/// </summary>
public class BaseJobOpeningsRecordControl  : BaseApplicationRecordControl
{
        #region Default Constructor

        public BaseJobOpeningsRecordControl()
        {
                        // The lifecycle handlers are attached in the constructor so that they are
                        // in place before the page raises Init, Load and PreRender on each
                        // request.
                        this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        #endregion

    /// <summary>
    /// Wires the filter change events, and on the first request restores filter values, sort order
    /// and page index from session before clearing those session entries.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
     
      // To customize, override this method in JobOpeningsRecordControl.
        // Register for the events when the Department and Position selections change

        this.DepartmentIDFilter.SelectedIndexChanged += new System.EventHandler(this.DepartmentIDFilter_SelectedIndexChanged);
        // A change in either list box only sets DataChanged, and the requery happens later in
        // Control_PreRender.
        this.JobPositionFilter.SelectedIndexChanged += new System.EventHandler(this.JobPositionFilter_SelectedIndexChanged);

        // Restoring runs only on the initial GET; on postbacks the list boxes and text boxes keep
        // the values the browser posted.
        if (!this.Page.IsPostBack)
        {
            
            string DepartmentIDFilterValue = "";

            if (this.InSession(this.DepartmentIDFilter))
            {

                DepartmentIDFilterValue =  this.GetFromSession(this.DepartmentIDFilter);
            }

            if (DepartmentIDFilterValue != null && DepartmentIDFilterValue != "")
            {

                // The saved value is comma-joined with a leading comma by SaveControlsToSession;
                // for example ",3,7" splits into "", "3" and "7".
                string[] myArr = (DepartmentIDFilterValue).Split(',');

                int i = 0;
                foreach (string val in myArr)
                {
                    // Skips the empty first element produced by the leading comma, so ",3,7" adds
                    // only the items "3" and "7".
                    if(i == 0 && val.ToString().Equals("")){
                        continue;
                    }
                    
                    // Each restored value becomes an item whose text and value are both the saved
                    // value, so the list holds the saved selection before its real options are
                    // loaded; PopulateDepartmentIDFilter clears Items when it rebuilds the list.
                    DepartmentIDFilter.Items.Add(val);
                    DepartmentIDFilter.Items[i].Selected = true;  
                    i = i + 1;
                }
                // Marks every restored item as selected, because the list at this point holds
                // nothing but restored values.
                foreach (ListItem li in DepartmentIDFilter.Items)
                {
                    li.Selected = true;
                }
            }
        }
        // restore selections from session

        if (!this.Page.IsPostBack)
        {
            
            string JobPositionFilterValue = "";

            if (this.InSession(this.JobPositionFilter))
            {

                JobPositionFilterValue =  this.GetFromSession(this.JobPositionFilter);
            }

            if (JobPositionFilterValue != null && JobPositionFilterValue != "")
            {

                // Same leading-comma format as the department filter, so the first element is
                // empty and is skipped below.
                string[] myArr = (JobPositionFilterValue).Split(',');

                int i = 0;
                foreach (string val in myArr)
                {
                    if(i == 0 && val.ToString().Equals("")){
                        continue;
                    }
                    
                    // The restored value stands in as both text and value until
                    // PopulateJobPositionFilter rebuilds the items.
                    JobPositionFilter.Items.Add(val);
                    JobPositionFilter.Items[i].Selected = true;  
                    i = i + 1;
                }
                foreach (ListItem li in JobPositionFilter.Items)
                {
                    li.Selected = true;
                }
            }
        }
        // restore selections from session

        if (!this.Page.IsPostBack)
        {
        
            string OpenDateFromFilterValue = "";

            if (this.InSession(this.OpenDateFromFilter))
            {

                OpenDateFromFilterValue =  this.GetFromSession(this.OpenDateFromFilter);
            }

            if (OpenDateFromFilterValue != null && OpenDateFromFilterValue != "")
            {

                // Date filters are plain text boxes, so the saved string is put back unchanged and
                // parsed later in CreateWhereClause.
                this.OpenDateFromFilter.Text = OpenDateFromFilterValue;
            }
        }
        // restore selections from session

        if (!this.Page.IsPostBack)
        {
        
            string OpenDateToFilterValue = "";

            if (this.InSession(this.OpenDateToFilter))
            {

                OpenDateToFilterValue =  this.GetFromSession(this.OpenDateToFilter);
            }

            if (OpenDateToFilterValue != null && OpenDateToFilterValue != "")
            {

                this.OpenDateToFilter.Text = OpenDateToFilterValue;
            }
        }
        // restore sorted order

        if (this.InSession(this, "Order_By"))
        {
            // The sort order is kept in session as XML produced by OrderBy.ToXmlString in
            // SaveControlsToSession.
            this.CurrentSortOrder = OrderBy.FromXmlString(
                this.GetFromSession(this, "Order_By", null));
        }
        else
        {
            // Without a saved order, a fresh OrderBy is used so that CreateOrderBy never hands a
            // null order to the query.
            this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
        }

        // restore grid's page index
        this.PageIndex = System.Convert.ToInt32(
            this.GetFromSession(this, "Page_Index", "0"));
        
        // Runs after every restore above, so saved filter values and the page index are read once
        // and then removed from session; the Order_By entry is not removed here.
        ClearControlsFromSession();

    }

    /// <summary>
    /// Saves the current filters for Ajax requests, attaches the delete confirmation, and attaches
    /// the click handlers for pagination and buttons.
    /// </summary>
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      
    //Store The Filter data to the session so that We can use this in Ajax Requests
        SaveControlsToSession_Ajax();

        // To customize, override this method in JobOpeningsRecordControl.
        this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" +
        this.Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
        
        // Register the event handlers.
        
      
    this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(this.JobOpeningsPagination_FirstPage_Click);
      
    // These handlers are attached on every request because event wiring done in code is not kept
    // between postbacks.
    this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(this.JobOpeningsPagination_LastPage_Click);
      
    this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(this.JobOpeningsPagination_NextPage_Click);
      
    this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(this.JobOpeningsPagination_PageSizeButton_Click);
      
    this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(this.JobOpeningsPagination_PreviousPage_Click);
      
    this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(this.JobOpeningsDeleteButton_Click);
    this.JobOpeningsRefreshButton.Click += new ImageClickEventHandler(this.JobOpeningsRefreshButton_Click);
      
    this.JobOpeningsResetButton.Click += new ImageClickEventHandler(this.JobOpeningsResetButton_Click);
// DepartmentID is a link button; its handler redirects to the department detail page.
this.DepartmentID.Click += new EventHandler(this.DepartmentID_Click);
this.JobOpeningsFilterButton.Button.Click += new EventHandler(this.JobOpeningsFilterButton_Click);
        
    }

    /// <summary>
    /// Builds the filter, counts matches and loads the single record that PageIndex points at into
    /// DataSource, hiding the record panel when there is nothing to show.
    /// </summary>
    public virtual void LoadData()
    {
    
      WhereClause wc = this.CreateWhereClause();
      
      // Hide record if no search parameters selected

        Panel recordControl = (Panel)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRecordControlPanel");


        // The panel is made visible first so that only the no-query and no-result paths below need
        // to hide it.
        if (recordControl != null){
            recordControl.Visible = true;
        }
        
      // When no filter and no JobOpenings query-string key are present, CreateWhereClause sets
      // RunQuery to false; an empty record is bound instead of running the query, and the panel is
      // hidden.
      if (wc == null || wc.RunQuery == false)
      {
        DataSource = new JobOpeningsRecord();

        if (recordControl != null){
            recordControl.Visible = false;
        }
        return;
      }

      
      // Each page shows one record, so the number of pages equals the number of matching records.
      this.TotalPages = BaseJobOpeningsTable.GetRecordCount(wc);
      if (this.DisplayLastPage) 
      {
        // Set by the Last Page button; with 12 matches, PageIndex becomes 11.
        this.PageIndex = this.TotalPages - 1;
      }
      
      OrderBy orderBy = this.CreateOrderBy();

      // Fetches the first batch of matches in sort order; PageIndex is then used as a position in
      // this array.
      JobOpeningsRecord[] recordList = BaseJobOpeningsTable.GetRecords(wc, orderBy, BaseClasses.Data.BaseTable.MIN_PAGE_NUMBER, BaseClasses.Data.BaseTable.MAX_BATCH_SIZE);

        // No matches resets paging and drops the remembered record key, so Delete and GetRecord
        // have no record to act on.
        if (recordList.Length == 0){
          this.PageIndex = 0;

          DataSource = new JobOpeningsRecord();
          this.RecordUniqueId = null;
         
            if (recordControl != null){
                recordControl.Visible = false;
            }
            return;
        }
        

    // Keeps PageIndex inside the fetched array; with 3 records and PageIndex 5 it becomes 2, and a
    // negative index becomes 0.
    if (this.PageIndex >= recordList.Length)
    {
      this.PageIndex = recordList.Length - 1;
    }
    else if (this.PageIndex < 0)
    {
      this.PageIndex = 0;
    }

    // Reloads the chosen record by its key so that DataSource is the full record, not the row from
    // the list query.
    this.DataSource = BaseJobOpeningsTable.GetRecord(recordList[this.PageIndex].GetID().ToXmlString(), true);

    }

    
    /// <summary>
    /// Binds the pagination controls, record fields and filter lists, records whether a saved
    /// record is shown, and then loads and binds the nested applications table.
    /// </summary>
    public override void DataBind()
    {
        base.DataBind();
      
        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
        {
            // LoadData always assigns DataSource before binding, so a null here means the control
            // was bound without loading data.
            return;
        }

        // Runs before the field setters so the page buttons reflect the PageIndex that LoadData
        // may have clamped.
        this.BindPaginationControls();

        
        // For each field, check to see if a value is specified.  If a value is specified,
        // then format the value for display.  If no value is specified, use the default value (formatted).

        
        this.SetDepartmentID();
        // The filter lists are rebuilt on every bind from the database, keeping the posted or
        // session selection.
        this.SetDepartmentIDFilter();
        this.SetDepartmentIDLabel();
        this.SetDepartmentIDLabel1();
        this.SetDescription();
        this.SetDescriptionLabel();
        this.SetExpirationDate();
        this.SetExpirationDateLabel();
        this.SetJobPosition();
        this.SetJobPositionFilter();
        this.SetJobPositionLabel();
        this.SetJobPositionLabel1();
        this.SetOpenDate();
        this.SetOpenDateLabel();
        this.SetOpenDateLabel1();

        // An unsaved placeholder record from LoadData leaves IsNewRecord true, which makes Delete
        // return without doing anything.
        this.IsNewRecord = true;
        
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            // The key is kept in view state through RecordUniqueId so GetRecord and Delete can
            // reload the record on a later postback.
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
        

       // Load the data for each control in a tab so it will be stored in the view state
       
        bool needToLoadData = false;
        
          // The applications table is looked up on the whole page, not inside this control, and is
          // assumed to exist because no null check follows.
          ApplicationsTableControl ApplicationsTableControl = (ApplicationsTableControl) BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "ApplicationsTableControl");
          if (needToLoadData || this.Page.IsPageRefresh)
          {
            // On a page refresh the child table drops its own state before it loads, so it does
            // not show stale rows.
            ApplicationsTableControl.ResetControl();

          }
          // The child is loaded and bound after this record's key is set, so its own query can
          // relate to the opening now shown.
          ApplicationsTableControl.LoadData();

          ApplicationsTableControl.DataBind();
        
    }

        
      
    /// <summary>
    /// Shows the formatted department value, or the column default when the record has no
    /// department value.
    /// </summary>
    public virtual void SetDepartmentID()
    {
      
      if (this.DataSource != null && this.DataSource.DepartmentIDSpecified)
      {
      
        // Unlike the other fields, this text is not HTML-encoded here before it is put on the link
        // button.
        string formattedValue = this.DataSource.Format(JobOpeningsTable.DepartmentID);
        
        this.DepartmentID.Text = formattedValue;
      }
      else
      {
        this.DepartmentID.Text = JobOpeningsTable.DepartmentID.Format(JobOpeningsTable.DepartmentID.DefaultValue);
      }
    }
      
    /// <summary>
    /// Shows the description, cutting values of 100 or more characters to 100 characters with an
    /// ellipsis and a hover popup that fetches the full text.
    /// </summary>
    public virtual void SetDescription()
    {
      
      if (this.DataSource != null && this.DataSource.DescriptionSpecified)
      {
      
        string formattedValue = this.DataSource.Format(JobOpeningsTable.Description);
        
        if (formattedValue != null)
        {
        int maxChars = 100;
        
        // startIndex is the length to keep, at most 100; a 250-character description keeps 100
        // characters and a 40-character one keeps all 40.
        int startIndex = formattedValue.Length;
        if (startIndex > maxChars) 
        {
          startIndex = maxChars;
        }

        // A value of exactly 100 characters also takes this branch, so it gets the popup link and
        // the ellipsis as well.
        if (formattedValue.Length >= maxChars) 
        {
        
          // Builds an anchor whose mouseover schedules a delayed call to
          // PageMethods.GetRecordFieldValue with the record key, table and field name; backslashes
          // in the URL-encoded key are escaped for the nested string quoting, and only the visible
          // prefix is HTML-encoded.
          formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\","\\\\\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, startIndex));
          
          if (startIndex == 100)
          {
            formattedValue += "...</a>";
          }
          else
          {
            formattedValue += "</a>";
            formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
          }
        }
        else 
        {
          if (startIndex == 100)
          {
            formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(
              formattedValue.Substring(0, startIndex));
            formattedValue += "...";
          }
          else
          {
            // Values shorter than 100 characters are HTML-encoded whole and wrapped in a
            // single-cell table.
            formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue) + "</td></tr></table>";
        }
        }
        }

        this.Description.Text = formattedValue;     
      }
      else
      {
        this.Description.Text = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
      }
            
      // An empty cell would collapse in the page layout, so a non-breaking space is shown instead.
      if (this.Description.Text == null || this.Description.Text.Trim().Length == 0)
      {
            this.Description.Text = "&nbsp;";
            } 
 
        }
      
    /// <summary>
    /// Shows the expiration date, HTML-encoded, or the column default; a blank result becomes a
    /// non-breaking space.
    /// </summary>
    public virtual void SetExpirationDate()
    {
      
      if (this.DataSource != null && this.DataSource.ExpirationDateSpecified)
      {
      
        string formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.ExpirationDate.Text = formattedValue;     
      }
      else
      {
        this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
      }
            
      if (this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length == 0)
      {
            this.ExpirationDate.Text = "&nbsp;";
            } 
 
        }
      
    /// <summary>
    /// Same pattern as SetExpirationDate for the job position value.
    /// </summary>
    public virtual void SetJobPosition()
    {
      
      if (this.DataSource != null && this.DataSource.JobPositionSpecified)
      {
      
        string formattedValue = this.DataSource.Format(JobOpeningsTable.JobPosition);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.JobPosition.Text = formattedValue;     
      }
      else
      {
        this.JobPosition.Text = JobOpeningsTable.JobPosition.Format(JobOpeningsTable.JobPosition.DefaultValue);
      }
            
      if (this.JobPosition.Text == null || this.JobPosition.Text.Trim().Length == 0)
      {
            this.JobPosition.Text = "&nbsp;";
            } 
 
        }
      
    /// <summary>
    /// Same pattern as SetExpirationDate for the open date value.
    /// </summary>
    public virtual void SetOpenDate()
    {
      
      if (this.DataSource != null && this.DataSource.OpenDateSpecified)
      {
      
        string formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate);
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.OpenDate.Text = formattedValue;     
      }
      else
      {
        this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
      }
            
      if (this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length == 0)
      {
            this.OpenDate.Text = "&nbsp;";
            } 
 
        }
      
      
    /// <summary>
    /// Label setters do nothing here; DataBind calls them so a subclass can set label text.
    /// </summary>
    public virtual void SetDepartmentIDLabel() { }
    public virtual void SetDepartmentIDLabel1() { }
    public virtual void SetDescriptionLabel() { }
    public virtual void SetExpirationDateLabel() { }
    public virtual void SetJobPositionLabel() { }
    public virtual void SetJobPositionLabel1() { }
    public virtual void SetOpenDateLabel() { }
    public virtual void SetOpenDateLabel1() { }

    /// <summary>
    /// Evaluates a formula against the given record, or against DataSource when none is given; a
    /// null result becomes an empty string, and a non-null format is applied through
    /// BaseFormulaUtils.Format.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
    {
        FormulaEvaluator feval = new FormulaEvaluator();

        if (dataSourceForEvaluate == null)
            feval.DataSource = this.DataSource;
        else
            feval.DataSource = dataSourceForEvaluate;

        feval.CallingControl = this;
                  
        object objValue = feval.Evaluate(formula);
        
        if (objValue == null)
            return "";
        
        if (format != null)
            return JobApplication.Data.BaseFormulaUtils.Format(objValue, format);

        return objValue.ToString();
    }

    /// <summary>
    /// Uses the control's own record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return EvaluateFormula(formula, this.DataSource, null);
    }

    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
        return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

    /// <summary>
    /// Clears all four filter inputs, forgets the shown record and returns to the first page; it
    /// does not reload data by itself.
    /// </summary>
    public virtual void ResetControl()

    {

        this.DepartmentIDFilter.ClearSelection();

        this.JobPositionFilter.ClearSelection();


        this.OpenDateFromFilter.Text = "";


        this.OpenDateToFilter.Text = "";


        // Reset data member keys

        
        this.RecordUniqueId = null;
        
     

    // PageIndex.
    this.PageIndex = 0;

    }

    /// <summary>
    /// Called at the start of Control_PreRender and empty here, so a subclass can register controls
    /// for postback there.
    /// </summary>
    public virtual void RegisterPostback()

    {
    
    }

    /// <summary>
    /// Sets the enabled state of the page buttons and the page-number texts from PageIndex and
    /// TotalPages.
    /// </summary>
    protected virtual void BindPaginationControls()
    {
        // This code handles the button state for the pagination control.

        this.JobOpeningsPagination.FirstPage.Enabled = (this.PageIndex != 0);
        
        // With 5 pages and PageIndex 4, Last and Next are disabled; with 0 pages the comparison 0
        // != -1 would enable them, which the checks that follow override.
        this.JobOpeningsPagination.LastPage.Enabled = (this.PageIndex != this.TotalPages - 1);
        if (this.TotalPages == 0)
        { 
            this.JobOpeningsPagination.LastPage.Enabled = false;
        }
        
        this.JobOpeningsPagination.NextPage.Enabled = (this.PageIndex != this.TotalPages - 1);
        if (this.TotalPages == 0)
        { 
            this.JobOpeningsPagination.NextPage.Enabled = false;
        }
        
        this.JobOpeningsPagination.PreviousPage.Enabled = (this.PageIndex != 0);
        

        // This code handles the current page text box and the total pages label.
        if (this.TotalPages > 0)
        {
            // The text box shows page numbers starting at 1, so PageIndex 4 displays as 5; with no
            // pages it shows 0.
            this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
        }
        else
        {
            this.JobOpeningsPagination.CurrentPage.Text = "0";
        }
        this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
        

    }

    /// <summary>
    /// Reloads the current record, copies UI values into it, saves it only if any value changed,
    /// then saves the child applications table.
    /// </summary>
    public virtual void SaveData()
    {
        this.LoadData();
        Panel recordControl = (Panel)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRecordControlPanel");
        // A hidden panel means LoadData found no query or no match, so there is nothing to save.
        if (recordControl != null && ! recordControl.Visible)
        return;
        if (this.DataSource == null)
        return;

    
    
        this.Validate();
        
        // The Get methods below do nothing in this class, so unless a subclass overrides them no
        // field changes and Save is not called.
        this.GetUIData();
        
        if (this.DataSource.IsAnyValueChanged){
          this.DataSource.Save();}
        // These flags make Control_PreRender reload and rebind after the save.
        this.DataChanged = true;
        this.ResetData = true;
      ApplicationsTableControl ApplicationsTableControl = (ApplicationsTableControl) BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "ApplicationsTableControl");
      ApplicationsTableControl.SaveData();
    }

    public virtual void GetUIData()
    {
        
        this.GetDepartmentID();
        this.GetDescription();
        this.GetExpirationDate();
        this.GetJobPosition();
        this.GetOpenDate();
        
    }
      
    public virtual void GetDepartmentID()
    {
      
    
    }
      
    public virtual void GetDescription()
    {
      
    
    }
      
    public virtual void GetExpirationDate()
    {
      
    
    }
      
    public virtual void GetJobPosition()
    {
      
    
    }
      
    public virtual void GetOpenDate()
    {
      
    
    }
      

      
    /// <summary>
    /// Returns the order restored from session or view state; a subclass can override it to build
    /// another order.
    /// </summary>
    public virtual OrderBy CreateOrderBy()
    {
    
        return this.CurrentSortOrder; 
    
    }
            
    /// <summary>
    /// Builds the query from the posted filter selections; with no filter at all, it only runs when
    /// the JobOpenings query-string key names a record.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
        // Clears any inner filter left on the shared table instance so it does not narrow this
        // query.
        JobOpeningsTable.Instance.InnerFilter = null;

        WhereClause wc = new WhereClause();
        
        // CreateWhereClause() Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.

        int count = 0;

    // AutoFill DepartmentIDFilter
    if (MiscUtils.IsValueSelected(DepartmentIDFilter))
    {
        // Counts selected items both for this list and for the overall limit check below;
        // placeholder items are counted before they are deselected.
        int itemAdded = 0;
        foreach (ListItem li in DepartmentIDFilter.Items)
        {
            if(li.Selected){
                itemAdded = itemAdded + 1;
                count = count + 1;
            }
        }

        WhereClause whereClauseDepartmentIDFilter = new WhereClause();

        

        foreach (ListItem li in DepartmentIDFilter.Items)
        {
            if (li.Selected)
            {
              // A placeholder selected together with real values is deselected, so it does not
              // become a search value; when it is the only selection it stays selected.
              if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"){
                  if(itemAdded > 1){
                      li.Selected = false;
                  }
              }
            }
            if (li.Selected)
            {
                // The selected values are joined with OR, so an opening matching any selected
                // department passes; each list's group is then ANDed with the other filters.
                whereClauseDepartmentIDFilter.iOR(JobOpeningsTable.DepartmentID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
            }
        }
        wc.iAND(whereClauseDepartmentIDFilter);
    }
    
    // AutoFill JobPositionFilter
    if (MiscUtils.IsValueSelected(JobPositionFilter))
    {
        int itemAdded = 0;
        foreach (ListItem li in JobPositionFilter.Items)
        {
            if(li.Selected){
                itemAdded = itemAdded + 1;
                count = count + 1;
            }
        }

        WhereClause whereClauseJobPositionFilter = new WhereClause();

        

        foreach (ListItem li in JobPositionFilter.Items)
        {
            if (li.Selected)
            {
              if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"){
                  if(itemAdded > 1){
                      li.Selected = false;
                  }
              }
            }
            if (li.Selected)
            {
                whereClauseJobPositionFilter.iOR(JobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
            }
        }
        wc.iAND(whereClauseJobPositionFilter);
    }
    
    if (MiscUtils.IsValueSelected(this.OpenDateFromFilter ))
    {
      String	openDateFromFilterAsString = MiscUtils.GetSelectedValue(this.OpenDateFromFilter, this.GetFromSession(OpenDateFromFilter)); 
      // The text is parsed with the general date format and only its date part is kept below.
      System.DateTime	openDateFromFilterAsDate = BaseClasses.Data.DateParser.ParseDate(openDateFromFilterAsString, "G");
        
      // Starting the From bound at 00:00:00 makes the whole start day inclusive, even when the
      // text holds a time.
      openDateFromFilterAsString = openDateFromFilterAsDate.ToShortDateString() + " 00:00:00";
      wc.iAND(JobOpeningsTable.OpenDate, BaseClasses.Data.BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, openDateFromFilterAsString, false, false);
    }

  
    if (MiscUtils.IsValueSelected(this.OpenDateToFilter ))
    {
      String	openDateToFilterAsString = MiscUtils.GetSelectedValue(this.OpenDateToFilter, this.GetFromSession(OpenDateToFilter)); 
      System.DateTime	openDateToFilterAsDate = BaseClasses.Data.DateParser.ParseDate(openDateToFilterAsString, "G");
        
      // Ending the To bound at 23:59:59 includes every opening dated on the end day.
      openDateToFilterAsString  = openDateToFilterAsDate.ToShortDateString() + " 23:59:59";
      wc.iAND(JobOpeningsTable.OpenDate, BaseClasses.Data.BaseFilter.ComparisonOperator.Less_Than_Or_Equal, openDateToFilterAsString, false, false);
    }

  

    // The selections of both lists are added together; for example 30 departments plus 25
    // positions gives 55, and the error reports a limit of 50 and a selected count of 55.
    if (count > 50)
    {
      throw new Exception(Page.GetResourceValue("Err:SelectedItemOverLimit", "JobApplication").Replace("{Limit}", "50").Replace("{SelectedCount}", count.ToString()));
    }

     bool hasFilterValue = false;

     // A filter value left in session also counts as present, so the query can run even when
     // nothing is posted.
     if (MiscUtils.IsValueSelected(this.DepartmentIDFilter) || this.InSession(this.DepartmentIDFilter))
        hasFilterValue = true;

     if (MiscUtils.IsValueSelected(this.JobPositionFilter) || this.InSession(this.JobPositionFilter))
        hasFilterValue = true;

     if (MiscUtils.IsValueSelected(this.OpenDateFromFilter) || this.InSession(this.OpenDateFromFilter))
        hasFilterValue = true;

     if (MiscUtils.IsValueSelected(this.OpenDateToFilter) || this.InSession(this.OpenDateToFilter))
        hasFilterValue = true;

    if (hasFilterValue){
      return wc;
    }
    else
    {
        // With no filters, the query runs only if the JobOpenings query-string parameter names a
        // record.
        wc.RunQuery = false;
        // get QueryString
        
        String urlQueryString = this.Page.Request.QueryString["JobOpenings"];
        
        if (urlQueryString != null && urlQueryString.Length != 0)
        {
            wc.RunQuery = true;
            // The raw query-string value is kept in session so the Ajax overload of
            // CreateWhereClause can apply the same record restriction.
            HttpContext.Current.Session["QueryString in SearchJobOpenings"] = urlQueryString;
            KeyValue kv;
            // The parameter may be an XML key, from which the ID0 column value is taken, or a bare
            // ID0 value used as is.
            if (KeyValue.IsXmlKey(urlQueryString))
            {
                kv = KeyValue.XmlToKey(urlQueryString);
                wc.iAND(JobOpeningsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(JobOpeningsTable.ID0).ToString());
            }
            else
            {
                 wc.iAND(JobOpeningsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, urlQueryString);
            }

            return wc;
        }

        return wc;
        }
    }

    /// <summary>
    /// Builds the query for Ajax requests from the comma-joined filter values that
    /// SaveControlsToSession_Ajax stored, because those requests do not post the filter controls.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
      {
        JobOpeningsTable.Instance.InnerFilter = null;

        WhereClause wc = new WhereClause();
        // CreateWhereClause() Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. Search criteria.



        // AutoFill DepartmentIDFilter
        //Get the filter data stored in the session for Ajax requests
        string directory1 = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
        // The session key joins the session ID, the page path stored by
        // SaveControlsToSession_Ajax, and the filter name with an _Ajax suffix.
        string DepartmentIDFilterAjaxSessionVar = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + directory1 + "DepartmentIDFilter_Ajax"];
        if (MiscUtils.IsValueSelected(DepartmentIDFilterAjaxSessionVar) && DepartmentIDFilterAjaxSessionVar != null)
        {
            
            //Split the string
            string[] myArr = (DepartmentIDFilterAjaxSessionVar).Split(',');
            //Apply to the Where Clause
            int i = 0;
            WhereClause whereClauseDepartmentIDFilter = new WhereClause();
            foreach (string val in myArr)
            {
                //The first value is empty and we need to exclude this.
                if(i == 0 && val.ToString().Equals("")){
                    continue;
                }
                // Values are ORed within each list as in the non-Ajax overload, but no placeholder
                // check or 50-item limit is applied here.
                whereClauseDepartmentIDFilter.iOR(JobOpeningsTable.DepartmentID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, val, false, false);
                i = i + 1;
            }
            wc.iAND(whereClauseDepartmentIDFilter);
        }

        // AutoFill JobPositionFilter
        //Get the filter data stored in the session for Ajax requests
        string JobPositionFilterAjaxSessionVar = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + directory1 + "JobPositionFilter_Ajax"];
        if (MiscUtils.IsValueSelected(JobPositionFilterAjaxSessionVar) && JobPositionFilterAjaxSessionVar != null)
        {
            
            //Split the string
            string[] myArr = (JobPositionFilterAjaxSessionVar).Split(',');
            //Apply to the Where Clause
            int i = 0;
            WhereClause whereClauseJobPositionFilter = new WhereClause();
            foreach (string val in myArr)
            {
                //The first value is empty and we need to exclude this.
                if(i == 0 && val.ToString().Equals("")){
                    continue;
                }
                whereClauseJobPositionFilter.iOR(JobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, val, false, false);
                i = i + 1;
            }
            wc.iAND(whereClauseJobPositionFilter);
        }

        //Get The Date filter value and apply
        string OpenDateFromFilterAjaxSessionVar = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + directory1 + "OpenDateFromFilter_Ajax"];
        // The date strings get the same whole-day bounds as in the non-Ajax overload: midnight for
        // From, 23:59:59 for To.
        if (MiscUtils.IsValueSelected(OpenDateFromFilterAjaxSessionVar)){
            System.DateTime	openDateFromFilterAsDate = BaseClasses.Data.DateParser.ParseDate(OpenDateFromFilterAjaxSessionVar, "G");
        
            OpenDateFromFilterAjaxSessionVar = openDateFromFilterAsDate.ToShortDateString() + " 00:00:00";
            wc.iAND(JobOpeningsTable.OpenDate, BaseClasses.Data.BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, OpenDateFromFilterAjaxSessionVar, false, false);
        }

        string OpenDateToFilterAjaxSessionVar = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + directory1 + "OpenDateToFilter_Ajax"];
        if (MiscUtils.IsValueSelected(OpenDateToFilterAjaxSessionVar)){
            System.DateTime	openDateToFilterAsDate = BaseClasses.Data.DateParser.ParseDate(OpenDateToFilterAjaxSessionVar, "G");
        
            OpenDateToFilterAjaxSessionVar  = openDateToFilterAsDate.ToShortDateString() + " 23:59:59";
            wc.iAND(JobOpeningsTable.OpenDate, BaseClasses.Data.BaseFilter.ComparisonOperator.Less_Than_Or_Equal, OpenDateToFilterAjaxSessionVar, false, false);
        }

        // The record restriction saved from the JobOpenings query string is applied here too, even
        // when other filters are present.
        string QueryStringAjax = HttpContext.Current.Session["QueryString in SearchJobOpenings"] as string;
        if (QueryStringAjax != null && QueryStringAjax.Trim() != "")
        {
             
            if (KeyValue.IsXmlKey(QueryStringAjax))
            {
                KeyValue kv = KeyValue.XmlToKey(QueryStringAjax);
                wc.iAND(JobOpeningsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(JobOpeningsTable.ID0).ToString());
            }
            else
            {
                wc.iAND(JobOpeningsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, QueryStringAjax);
            }
        }
        
        return wc;
    }

    
      /// <summary>
      /// Cuts a matching result item into a suggestion of about columnLength characters, placed by
      /// the display mode, and adds it to resultList if it is new; returns true only when a
      /// suggestion was added.
      /// </summary>
      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) {
        // The match position is found case-insensitively using the current thread culture; -1
        // means no match.
        int foundIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper (System.Threading.Thread.CurrentThread.CurrentCulture));
        string suggestion = null;
        bool foundWordSeparator = false;
        bool createSuggestions = false;
        
        // In words-starting mode, a match that is not at position 0 only counts if a word
        // separator from the given pattern comes just before it.
        if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
            if (foundIndex != 0) {
                Regex reFoundIndex = new Regex (AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (reFoundIndex.IsMatch (resultItem)) {
                    foundIndex = reFoundIndex.Match(resultItem).Index;
                    foundWordSeparator = true;
                }
                // When the found position is not a space, the search is widened to include the
                // non-space text before the separator, so the suggestion starts at the beginning
                // of that word.
                if (resultItem[foundIndex].ToString() != " ") { // Detect if the word is the beginning of sentence or not
                    Regex reFoundIndex2 = new Regex ("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (reFoundIndex2.IsMatch (resultItem)) {
                        foundIndex = reFoundIndex2.Match(resultItem).Index;
                        foundWordSeparator = true;
                    }
                }
            }
        }
        // Suggestions are built only for a match at the start, a match after a word separator, or
        // any match in anywhere mode.
        if (foundIndex == 0 || foundWordSeparator == true || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals ("anywhereinstring")) {
            if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                Regex reFoundIndex3 = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals ("anywhereinstring") && reFoundIndex3.IsMatch (resultItem)) {
                    foundIndex = reFoundIndex3.Match(resultItem).Index;
                    foundWordSeparator = true;
                }
                
                // Beginning mode: with columnLength 20 and a 50-character item matched at 0, the
                // result is the first 17 characters plus "..."; a match later on gets "..." on
                // both sides around 14 characters.
                if (resultItem.Length - foundIndex <= columnLength) {
                    if (foundIndex == 0) {
                        suggestion = resultItem;
                    } else {
                        suggestion = "..." + resultItem.Substring(foundIndex, resultItem.Length - foundIndex);
                    }                
                } else if (foundIndex == 0) {
                    suggestion = resultItem.Substring(foundIndex, columnLength - 3) + "...";
                } else {
                    suggestion = "..." + resultItem.Substring(foundIndex, columnLength - 6) + "...";
                } 
            } else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                // Middle mode centres on the match: with columnLength 20, j is 10, so a match at
                // index 25 in a long item shows "..." plus characters 15 to 34 plus "...".
                int j = columnLength/2;
                if (resultItem.Length <= columnLength) {
                    suggestion = resultItem;
                } else if ((foundIndex + prefixText.Length) == columnLength) {
                    suggestion = resultItem.Substring(0, columnLength) + "...";
                } else if ((resultItem.Length - foundIndex) < j) {
                    suggestion = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                } else if (foundIndex <= j) {
                    suggestion = resultItem.Substring(0, columnLength) + "...";
                } else {
                    suggestion = "..." + resultItem.Substring(foundIndex - j, columnLength) + "...";
                } 
            } else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                // End mode moves the position to the first whitespace after the match, or to the
                // end of the item, and shows the text up to that point.
                Regex reEnd = new Regex("\\s", RegexOptions.IgnoreCase);
                if (reEnd.IsMatch (resultItem, foundIndex + 1)) {
                    foundIndex = reEnd.Match (resultItem, foundIndex + 1).Index;
                } else {
                    foundIndex = resultItem.Length;
                }
                
                if (foundIndex > resultItem.Length) {
                    foundIndex = resultItem.Length;
                }
                if (foundIndex <= columnLength) {
                    if (foundIndex == resultItem.Length) {
                        suggestion = resultItem.Substring(0, foundIndex);
                    } else {
                        suggestion = resultItem.Substring(0, foundIndex) + "...";
                    }
                } else if (foundIndex == resultItem.Length) {
                    suggestion = "..." + resultItem.Substring(foundIndex - (columnLength-3), (columnLength-3));
                } else {
                    suggestion = "..." + resultItem.Substring(foundIndex - (columnLength-6), (columnLength-6)) + "...";
                }
            }

            // Locates the search text inside the suggestion so the line-break trimming works
            // around the match.
            int nextWordIndex = suggestion.IndexOf (prefixText, StringComparison.CurrentCultureIgnoreCase);
            Regex reNext = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
            int idxStartWord = -1;
            // Cuts the suggestion at the first line break after the match and keeps a trailing
            // ellipsis if it had one.
            if (reNext.IsMatch (suggestion, nextWordIndex)) {
                idxStartWord = reNext.Match (suggestion, nextWordIndex).Index;
            }
            if (idxStartWord > -1) {
                if (suggestion.EndsWith("...")) {
                    suggestion = suggestion.Substring (0, idxStartWord) + "...";
                } else {
                    suggestion = suggestion.Substring (0, idxStartWord);
                }
            }
            // Searching right to left finds the last line break before the match, and everything
            // up to and including that break is dropped.
            Regex reBack = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            int idxFirstWord = -1;
            if (reBack.IsMatch (suggestion, nextWordIndex)) {
                idxFirstWord = reBack.Match (suggestion, nextWordIndex).Index;
            }
            if (idxFirstWord > -1) {
                if (suggestion.StartsWith("...")) {
                    suggestion = "..." + suggestion.Substring (idxFirstWord + reBack.Match (suggestion, nextWordIndex).Length);
                } else {
                    suggestion = suggestion.Substring (idxFirstWord + reBack.Match (suggestion, nextWordIndex).Length);
                }
            } 
            
            // Duplicates are skipped, so two items that trim to the same text add only one
            // suggestion.
            if (suggestion != null && !resultList.Contains(suggestion)) {
                resultList.Add(suggestion);
                createSuggestions = true;
            }
        }
        return createSuggestions;
    }
            
    /// <summary>
    /// Rebuilds the department list and reselects values, combining the current selection with any
    /// comma-joined value still held in session.
    /// </summary>
    public virtual void SetDepartmentIDFilter() {

        ArrayList selectedValues = new ArrayList();

        string DepartmentIDFilterValue = null;

        if (this.InSession(this.DepartmentIDFilter))
            DepartmentIDFilterValue = this.GetFromSession(this.DepartmentIDFilter);

        if (DepartmentIDFilterValue != null)
        {
            
            // The split keeps the empty first element from the leading comma; it is passed on with
            // the other values.
            string[] myArr = (DepartmentIDFilterValue).Split(',');

            foreach (string val in myArr)
            {
                selectedValues.Add(val);
            }
        }

        // At most 500 departments are loaded into the list.
        this.PopulateDepartmentIDFilter(MiscUtils.GetSelectedValueList(this.DepartmentIDFilter , selectedValues), 500);
    }
            
    public virtual void SetJobPositionFilter() {

        ArrayList selectedValues = new ArrayList();

        string JobPositionFilterValue = null;

        if (this.InSession(this.JobPositionFilter))
            JobPositionFilterValue = this.GetFromSession(this.JobPositionFilter);

        if (JobPositionFilterValue != null)
        {
            
            string[] myArr = (JobPositionFilterValue).Split(',');

            foreach (string val in myArr)
            {
                selectedValues.Add(val);
            }
        }

        this.PopulateJobPositionFilter(MiscUtils.GetSelectedValueList(this.JobPositionFilter , selectedValues), 500);
    }

    /// <summary>
    /// Reloads the department list from the database sorted by name, with a placeholder first, then
    /// applies the given selection.
    /// </summary>
    protected virtual void PopulateDepartmentIDFilter(System.Collections.ArrayList selectedValue, int maxItems)
    {   
        this.DepartmentIDFilter.Items.Clear();
        
        WhereClause wc = CreateWhereClause_DepartmentIDFilter();
        // **** The sort orders need to match the display columns ****
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(JobApplication.Business.DepartmentsTable.Name, BaseClasses.Data.OrderByItem.OrderDir.Asc);

        // The placeholder value matches the one that CreateWhereClause deselects when other values
        // are also selected.
        this.DepartmentIDFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));
        string filterOther = this.Page.GetResourceValue("Txt:Other", "JobApplication");
        
    
        DepartmentsRecord[] itemValues = null;
	    if (wc.RunQuery)
        {
	        int totalCount = 0;
            int itemIndex = 0;
            // Fetches batches of maxItems records by batch index until a batch comes back short or
            // maxItems items have been counted; with maxItems 500, a first full batch of 500 ends
            // the loop.
            do {
                itemValues = BaseDepartmentsTable.GetRecords(wc, orderBy, itemIndex, maxItems);
            

                foreach(DepartmentsRecord itemValue in itemValues)
                {
                    string v = null;
                    string n = null;
                    if (itemValue.ID0Specified)
                    {
                        v = itemValue.ID0.ToString();
                        n = itemValue.Format(JobApplication.Business.DepartmentsTable.Name);
                        // A department with a blank name is shown by its ID so the entry is not
                        // empty.
                        if (n == null || n.Trim() == "")
                            n = v;
                            
                        ListItem itemToAdd = new ListItem(n , v);
                        
                        // The count rises for each record with an ID, even when an identical item
                        // is already in the list and is not added again.
                        if (totalCount < maxItems && ! this.DepartmentIDFilter.Items.Contains (itemToAdd))
                            this.DepartmentIDFilter.Items.Add (itemToAdd);

                        totalCount ++;
                    }
                }
                itemIndex++;
	        } while (itemValues.Length == maxItems && totalCount < maxItems);
        }

        MiscUtils.SetSelectedValue(this.DepartmentIDFilter , selectedValue);

        // When nothing ends up selected, or no values were given, the placeholder is selected so
        // the list never shows an empty selection.
        if (this.DepartmentIDFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0)
            this.DepartmentIDFilter.SelectedValue = "--PLEASE_SELECT--";
    }
    
    /// <summary>
    /// Same as PopulateDepartmentIDFilter, for positions sorted by title.
    /// </summary>
    protected virtual void PopulateJobPositionFilter(System.Collections.ArrayList selectedValue, int maxItems)
    {   
        this.JobPositionFilter.Items.Clear();
        
        WhereClause wc = CreateWhereClause_JobPositionFilter();
        // **** The sort orders need to match the display columns ****
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(JobApplication.Business.PositionsTable.Title, BaseClasses.Data.OrderByItem.OrderDir.Asc);

        this.JobPositionFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));
        string filterOther = this.Page.GetResourceValue("Txt:Other", "JobApplication");
        
    
        PositionsRecord[] itemValues = null;
	    if (wc.RunQuery)
        {
	        int totalCount = 0;
            int itemIndex = 0;
            do {
                itemValues = BasePositionsTable.GetRecords(wc, orderBy, itemIndex, maxItems);
            

                foreach(PositionsRecord itemValue in itemValues)
                {
                    string v = null;
                    string n = null;
                    if (itemValue.ID0Specified)
                    {
                        v = itemValue.ID0.ToString();
                        n = itemValue.Format(JobApplication.Business.PositionsTable.Title);
                        if (n == null || n.Trim() == "")
                            n = v;
                            
                        ListItem itemToAdd = new ListItem(n , v);
                        
                        if (totalCount < maxItems && ! this.JobPositionFilter.Items.Contains (itemToAdd))
                            this.JobPositionFilter.Items.Add (itemToAdd);

                        totalCount ++;
                    }
                }
                itemIndex++;
	        } while (itemValues.Length == maxItems && totalCount < maxItems);
        }

        MiscUtils.SetSelectedValue(this.JobPositionFilter , selectedValue);

        if (this.JobPositionFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0)
            this.JobPositionFilter.SelectedValue = "--PLEASE_SELECT--";
    }

    /// <summary>
    /// Returns an empty clause, so every department is offered; override to narrow the list.
    /// </summary>
    public virtual WhereClause CreateWhereClause_DepartmentIDFilter()
    {
        WhereClause wc = new WhereClause();
        // Override this method in JobOpeningsRecordControl to customize the where clause.
    

        return wc;
    }
    public virtual WhereClause CreateWhereClause_JobPositionFilter()
    {
        WhereClause wc = new WhereClause();
        // Override this method in JobOpeningsRecordControl to customize the where clause.
    

        return wc;
    }

    /// <summary>
    /// Called by SaveData before reading UI values; it does nothing here.
    /// </summary>
    public virtual void Validate()
    {
    }

    /// <summary>
    /// Deletes the shown opening by the key stored in RecordUniqueId; does nothing when no saved
    /// record is bound.
    /// </summary>
    public virtual void Delete()
    {
        if (this.IsNewRecord){
            return;
        }

        KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
        BaseJobOpeningsTable.DeleteRecord(pk);

    }

        #region Event Handlers

        /// <summary>
        /// Reloads and rebinds once per request, after the click handlers have set their flags,
        /// inside a database transaction that is always ended.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
        
            try
            {
               DbUtils.StartTransaction();
               
                this. RegisterPostback();

                // Reload happens only without an earlier error and only when a refresh, data
                // change or reset asks for it; otherwise view state keeps the rendered values.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                         this.DataChanged ||
                         this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
                
            }
            catch (Exception ex)
            {
            
                // Errors during load or bind are shown to the user as a script alert instead of
                // failing the page.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Writes filter values, sort order and page index to session so that Control_Init can
        /// restore them on the next first request.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Save filter controls to values to session.
            base.SaveControlsToSession();

      System.Collections.ArrayList DepartmentIDFilterValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(DepartmentIDFilter);
      string selectedDepartmentIDFilter = "";
      if (DepartmentIDFilterValues != null) {
        foreach(string val in DepartmentIDFilterValues){
          // Builds the comma-joined form with a leading comma; selections 3 and 7 give ",3,7",
          // which is why every reader skips an empty first element.
          selectedDepartmentIDFilter = selectedDepartmentIDFilter + "," + val;
        }
      }
      this.SaveToSession(this.DepartmentIDFilter, selectedDepartmentIDFilter);

      System.Collections.ArrayList JobPositionFilterValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(JobPositionFilter);
      string selectedJobPositionFilter = "";
      if (JobPositionFilterValues != null) {
        foreach(string val in JobPositionFilterValues){
          selectedJobPositionFilter = selectedJobPositionFilter + "," + val;
        }
      }
      this.SaveToSession(this.JobPositionFilter, selectedJobPositionFilter);
      this.SaveToSession(this.OpenDateFromFilter, this.OpenDateFromFilter.Text);
      this.SaveToSession(this.OpenDateToFilter, this.OpenDateToFilter.Text);

        // Save table control properties to the session.
        if (this.CurrentSortOrder != null)
            this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
        this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());

    }


        /// <summary>
        /// Stores the filter values under _Ajax keys and records the page path, which the Ajax
        /// CreateWhereClause uses to build its session keys.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {

          System.Collections.ArrayList DepartmentIDFilterValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(DepartmentIDFilter);
      string selectedDepartmentIDFilter = "";
      if (DepartmentIDFilterValues != null) {
        foreach(string val in DepartmentIDFilterValues){
          selectedDepartmentIDFilter = selectedDepartmentIDFilter + "," + val;
        }
      }
      this.SaveToSession("DepartmentIDFilter_Ajax", selectedDepartmentIDFilter);
      System.Collections.ArrayList JobPositionFilterValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(JobPositionFilter);
      string selectedJobPositionFilter = "";
      if (JobPositionFilterValues != null) {
        foreach(string val in JobPositionFilterValues){
          selectedJobPositionFilter = selectedJobPositionFilter + "," + val;
        }
      }
      this.SaveToSession("JobPositionFilter_Ajax", selectedJobPositionFilter);
      this.SaveToSession("OpenDateFromFilter_Ajax", this.OpenDateFromFilter.Text);

      this.SaveToSession("OpenDateToFilter_Ajax", this.OpenDateToFilter.Text);
      //Store the current page to session
         HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;

      
    }

        /// <summary>
        /// Removes the filter values and page index from session; the sort order entry is left in
        /// place.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Clear filter controls values from the session.
            base.ClearControlsFromSession();

            // Clear grid properties from the session.
      this.RemoveFromSession(this.DepartmentIDFilter);
      this.RemoveFromSession(this.JobPositionFilter);
      this.RemoveFromSession(this.OpenDateFromFilter);
      this.RemoveFromSession(this.OpenDateToFilter);
            this.RemoveFromSession(this, "Page_Index");

        }

        #endregion   
        
        #region Security for Querying
        /// <summary>
        /// Restores the record state, paging and sorting information from the view state.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(object savedState)
        {
            // Restores the new-record flag, page index and sort order that SaveViewState wrote, so
            // paging and sorting survive postbacks.
            base.LoadViewState(savedState);
            string IsNewRecord = (string)ViewState["IsNewRecord"];
            if (IsNewRecord != null && IsNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(IsNewRecord);
            }

            string pageIndex = (string)ViewState["Page_Index"];
            // The page index is stored as a string and is parsed back only when present.
            if (pageIndex != null)
                this.PageIndex = int.Parse(pageIndex);
            
            string orderByStr = (string)ViewState["JobOpeningsRecordControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
      
        }
        
        /// <summary>
        /// Saves the paging and sorting information in the view state.
        /// </summary>
        /// <returns></returns>
    protected override Object SaveViewState()
    {
      // Values are stored as strings and read back in LoadViewState; the base view state is saved
      // last so these entries are included.
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;
      ViewState["Page_Index"] = this.PageIndex.ToString();
      if(this.CurrentSortOrder != null)
      {
        ViewState["JobOpeningsRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      return base.SaveViewState();
    }

        #endregion



    /// <summary>
    /// Pagination handlers only change PageIndex or DisplayLastPage and set DataChanged;
    /// Control_PreRender does the reload.
    /// </summary>
    public virtual void JobOpeningsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
        
           try
           {
                   this.PageIndex = 0;
                    this.DataChanged = true;
           }
           catch (Exception ex)
           {
           
                this.Page .ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
        
    }
      
    public virtual void JobOpeningsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
        
           try
           {
                   // The last index is not known until LoadData counts the records, so a flag is
                   // set instead of a page index.
                   this.DisplayLastPage = true;
                    this.DataChanged = true;
           }
           catch (Exception ex)
           {
           
                this.Page .ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
        
    }
      
    public virtual void JobOpeningsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
        
           try
           {
                   // No upper bound is checked here; LoadData clamps an index past the last
                   // record.
                   this.PageIndex = this.PageIndex + 1;
                    this.DataChanged = true;
           }
           catch (Exception ex)
           {
           
                this.Page .ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
        
    }
        
    public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
        
           try
           {
                   this.DataChanged = true;
                   // Reads the 1-based page number typed by the user; typing 3 sets PageIndex 2,
                   // and text that is not a number raises an exception that is shown as an alert.
                   this.PageIndex = System.Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
           }
           catch (Exception ex)
           {
           
                this.Page .ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
        
    }
      
    public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
        
           try
           {
                   // On the first page, Previous does nothing and does not trigger a reload.
                   if (this.PageIndex > 0)
                   {
                     this.PageIndex = this.PageIndex - 1;
                      this.DataChanged = true;
                   }
           }
           catch (Exception ex)
           {
           
                this.Page .ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
        
    }
      
  
  
    protected virtual void DepartmentIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
    {
    this.DataChanged = true;
    }

    protected virtual void JobPositionFilter_SelectedIndexChanged(object sender, System.EventArgs args)
    {
    this.DataChanged = true;
    }

    /// <summary>
    /// Deletes the shown opening inside a transaction, committing on success and rolling back and
    /// alerting on failure.
    /// </summary>
    public virtual void JobOpeningsDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
        
        
        try
        {
            DbUtils.StartTransaction();

            // On a page refresh the delete is skipped, while the transaction is still committed.
            if (!Page.IsPageRefresh)
            {
        
            
                  // GetRecord falls back to loading by RecordUniqueId, so the delete also works
                  // when DataSource was not loaded on this postback.
                  if (this.GetRecord() == null)
                 {   
                      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                  }
                this.Delete();
                this.DataChanged = true;
                this.ResetData = true;
            }

            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
        
            Page.RollBackTransaction(sender);

            this.Page .ErrorOnPage = true;

            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

        /// <summary>
        /// Marks both the applications table and the page's JobOpeningsRecordControl for reload,
        /// and drops the child table's remembered deleted record IDs.
        /// </summary>
        public virtual void JobOpeningsRefreshButton_Click(object sender, ImageClickEventArgs args)
        {

          try
          {

           // Reset Search results in the controls that have already been loaded.
          ApplicationsTableControl ApplicationsTableControl = (ApplicationsTableControl)this.Page.FindControlRecursively("ApplicationsTableControl");
          ApplicationsTableControl.ResetData = true;
          ApplicationsTableControl.RemoveFromSession(ApplicationsTableControl, "DeletedRecordIds");
          ApplicationsTableControl.DeletedRecordIds = null;
          JobOpeningsRecordControl JobOpeningsRecordControl = (JobOpeningsRecordControl)this.Page.FindControlRecursively("JobOpeningsRecordControl");
          JobOpeningsRecordControl.ResetData = true;
                  
          }
          catch (Exception ex)
          {

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

            }

        }
      
    /// <summary>
    /// Clears the filter inputs and the remembered record, and sets DataChanged so
    /// Control_PreRender reloads with the cleared filters.
    /// </summary>
    public virtual void JobOpeningsResetButton_Click(object sender, ImageClickEventArgs args)
    {
        
           try
           {

            this.DepartmentIDFilter.ClearSelection();

            this.JobPositionFilter.ClearSelection();

            this.OpenDateFromFilter.Text = "";

            this.OpenDateToFilter.Text = "";

             // Reset Search results
          
              this.RecordUniqueId = null;
            this.DataChanged = true;
          }
           catch (Exception ex)
           {
           
                this.Page .ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            }
        
    }
      


    /// <summary>
    /// Expands the department link URL from the current record and redirects to it; any failure
    /// cancels the redirect and shows an alert.
    /// </summary>
    public virtual void DepartmentID_Click(object sender, EventArgs args)
    {
      
        // The braced token is replaced from this record by ModifyRedirectUrl, and then by the
        // page-level ModifyRedirectUrl.
        string url = "../Departments/ShowDepartments.aspx?Departments={JobOpeningsRecordControl:FK:DepartmentsJobOpenings}";
        bool shouldRedirect = true;
        string argument = null;
        
        try
        {
            DbUtils.StartTransaction();
        url = ModifyRedirectUrl(url,"", false);
        url = Page.ModifyRedirectUrl(url,"", false);
        
            Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
        
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
             this.Page .ErrorOnPage = true;
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        // Control values are saved to session before leaving, so they can be restored when the
        // user returns to this page.
        if (shouldRedirect)
        {
            Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
        }
        else if (argument != null && (! shouldRedirect))
        {
            Page.ShouldSaveControlsToSession = true;
            Page.CloseWindow(true);
        }
    }

        /// <summary>
        /// Only sets DataChanged; the new filter values posted with the click are applied by
        /// LoadData during Control_PreRender.
        /// </summary>
        public virtual void JobOpeningsFilterButton_Click(object sender, EventArgs args)
        {

            try
            {
                this.DataChanged = true;
            }
            catch (Exception ex)
            {

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

            }

        }

   

    #region 

    /// <summary>
    /// Holds a table of earlier UI values that can be replaced through the property setter.
    /// </summary>
    private Hashtable _PreviousUIData = new Hashtable();
    public virtual Hashtable PreviousUIData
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

    #endregion

    #region Public Properties

    

    
    
    private bool _IsNewRecord = true;
    public virtual bool IsNewRecord {
      get {
        return _IsNewRecord;
      }
      set {
        _IsNewRecord = value;
      }
    }
    

    private bool _DataChanged = false;
    public virtual bool DataChanged {
      get {
            return _DataChanged;
      }
      set {
        _DataChanged = value;
      }
    }

    private bool _ResetData = false;
    public virtual bool ResetData {
      get {
            return _ResetData;
      }
      set {
        _ResetData = value;
      }
    }

    /// <summary>
    /// Kept in view state, not a field, so the shown record's key survives postbacks even when
    /// DataSource is not reloaded.
    /// </summary>
    public string RecordUniqueId {
      get {
              return (string)this.ViewState["BaseJobOpeningsRecordControl_Rec"];
      }
      set {
        this.ViewState["BaseJobOpeningsRecordControl_Rec"] = value;
      }
    }

    
    /// <summary>
    /// Plain field that is not persisted, so it is null on each postback until LoadData or a caller
    /// sets it.
    /// </summary>
    private JobOpeningsRecord _DataSource;
    public JobOpeningsRecord DataSource {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }

    private string _checkSum;
    public virtual string CheckSum {
      get {
        return _checkSum;
      }
      set {
        _checkSum = value;
      }
    }

    /// <summary>
    /// Set by LoadData to the number of matching records, or by the TotalRecords setter.
    /// </summary>
    private int _TotalPages = 0;
    public virtual int TotalPages {
      get {
        return _TotalPages;
      }
      set {
        this._TotalPages = value;
      }
    }

    private int _PageIndex = 0;
    public virtual int PageIndex {
      get {
      return _PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }

    private int _PageSize = 25;
    public int PageSize {
      get {
        return this._PageSize;
      }
      set {
        this._PageSize = value;
      }
    }

    /// <summary>
    /// Setting this also recomputes TotalPages as a rounded-up division when PageSize is positive;
    /// 51 records with a page size of 25 gives 3 pages.
    /// </summary>
    private int _TotalRecords = 0;
    public int TotalRecords {
      get {
        return this._TotalRecords;
      }
      set {
        if (this.PageSize > 0)
           this.TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)));
        this._TotalRecords = value;
      }
    }

    /// <summary>
    /// Set by the Last Page handler and read once by LoadData, which then moves PageIndex to the
    /// last record.
    /// </summary>
    private bool _DisplayLastPage; 
    public virtual bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }

    
    /// <summary>
    /// Restored from session in Init and from view state on postbacks, and returned by
    /// CreateOrderBy.
    /// </summary>
    private OrderBy _CurrentSortOrder = null;
    public OrderBy CurrentSortOrder {
      get {
      return _CurrentSortOrder;
      }
      set {
        this._CurrentSortOrder = value;
      }
    }
    

    private KeyValue selectedParentKeyValue;
    public KeyValue SelectedParentKeyValue
    {
        get
        {
            return selectedParentKeyValue;
        }
        set
        {
            this.selectedParentKeyValue = value;
        }
    }

    #endregion

    #region Public Properties - Controls
        

    
      /// <summary>
      /// Each control accessor searches this control's tree by ID on every access, so a repeated
      /// access searches again.
      /// </summary>
      public LinkButton DepartmentID
      {
        get
        {
              return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentID");
        }
        
      }
    

    
      public ListBox DepartmentIDFilter
      {
        get
        {
              return (ListBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentIDFilter");
        }
        
      }
    

    
      public Literal DepartmentIDLabel
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentIDLabel");
        }
        
      }
    

    
      public Literal DepartmentIDLabel1
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentIDLabel1");
        }
        
      }
    

    
      public Literal Description
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Description");
        }
        
      }
    

    
      public Literal DescriptionLabel
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DescriptionLabel");
        }
        
      }
    

    
      public Literal ExpirationDate
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpirationDate");
        }
        
      }
    

    
      public Literal ExpirationDateLabel
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpirationDateLabel");
        }
        
      }
    

    
      public ImageButton JobOpeningsDeleteButton
      {
        get
        {
              return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton");
        }
        
      }
    

    
      public IThemeButton JobOpeningsFilterButton
      {
        get
        {
              // The theme button is reached through an interface, so its click event is attached
              // through the inner Button property.
              return (IThemeButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsFilterButton");
        }
        
      }
    

    
      public IPaginationShort JobOpeningsPagination
      {
        get
        {
              return (IPaginationShort)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsPagination");
        }
        
      }

      public ImageButton JobOpeningsRefreshButton
      {
        get
        {
          return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRefreshButton");
        }
      }

      public ImageButton JobOpeningsResetButton
      {
        get
        {
              return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton");
        }
        
      }
    

    
      public Literal JobOpeningsTitle
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsTitle");
        }
        
      }
    

    
      public Literal JobPosition
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobPosition");
        }
        
      }
    

    
      public ListBox JobPositionFilter
      {
        get
        {
              return (ListBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobPositionFilter");
        }
        
      }
    

    
      public Literal JobPositionLabel
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobPositionLabel");
        }
        
      }
    

    
      public Literal JobPositionLabel1
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobPositionLabel1");
        }
        
      }
    

    
      public Literal OpenDate
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDate");
        }
        
      }
    

    
      public TextBox OpenDateFromFilter
      {
        get
        {
              return (TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDateFromFilter");
        }
        
      }
    

    
      public Literal OpenDateLabel
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDateLabel");
        }
        
      }
    

    
      public Literal OpenDateLabel1
      {
        get
        {
              return (Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDateLabel1");
        }
        
      }
    

    
      public TextBox OpenDateToFilter
      {
        get
        {
              return (TextBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDateToFilter");
        }
        
      }
    

    #endregion


      
      /// <summary>
      /// Expands braced tokens in a redirect URL through the page, with this control as the source
      /// of record values.
      /// </summary>
      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        return Page.EvaluateExpressions(url, arg, bEncrypt, this);
      }
      
      /// <summary>
      /// Failures while getting the record are ignored; only a URL that has a brace token and no
      /// record raises the no-record error.
      /// </summary>
      public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
      {
        JobOpeningsRecord rec = null;

        try { rec = this.GetRecord(); }
        catch (Exception) {}

        if (rec == null && url.IndexOf("{") >= 0)
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));

        return EvaluateExpressions(url, arg, rec, bEncrypt);
      }


      /// <summary>
      /// Returns the loaded DataSource first, then reloads by the key in view state, and returns
      /// null when neither is available.
      /// </summary>
      public virtual JobOpeningsRecord GetRecord()
      {

        if (this.DataSource != null)
        {
            return this.DataSource;
        }

        if (this.RecordUniqueId != null)
        {
            return BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
        }

        return null;
      }
      /// <summary>
      /// Hides the base Page property with the application page type, so page helpers such as
      /// GetResourceValue and CommitTransaction can be called directly.
      /// </summary>
      public new JobApplication.UI.BaseApplicationPage Page
  {
      get
      {
            return ((BaseApplicationPage)base.Page);
      }
  }
}
  
#endregion
  

}
