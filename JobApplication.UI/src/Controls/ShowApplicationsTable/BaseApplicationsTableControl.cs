/*
 * Shows a paged, sortable and filterable grid of Applications records, with row selection,
 * immediate or deferred deletion, redirects to add or edit pages, and exports to CSV, spreadsheet,
 * PDF and document files. The constructor hooks Init, Load and PreRender. Init restores filter
 * text, sort order and paging from session on the first request and then clears those session
 * entries; Load wires the event handlers. Most handlers only change state (PageIndex,
 * DisplayLastPage, CurrentSortOrder, DataChanged, ResetData). PreRender then opens a transaction
 * and, when a reload is flagged, runs LoadData (CreateWhereClause, CreateOrderBy, count, page
 * fetch) and DataBind. Sort order, page index and size, and pending deletions travel between
 * postbacks in ViewState.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.ShowApplicationsTable
{
  
/// <summary>
/// Table control base for the Applications grid; it holds the grid's paging, sort and
/// pending-deletion state and finds its child controls by ID on every property access.
/// </summary>
public class BaseApplicationsTableControl : BaseApplicationTableControl
{
        
      private string parentSelectedKeyValue;
      /// <summary>
      /// Pending deletions as a comma-separated list of bracketed record ids, for example
      /// "[5],[9]"; it is built by AddToDeletedRecordIds, searched by InDeletedRecordIds and
      /// carried across postbacks in ViewState.
      /// </summary>
      private string _DeletedRecordIds;
      private int _PageSize;
      private int _PageIndex;
      /// <summary>
      /// Setting TotalRecords through its property also recomputes TotalPages from PageSize.
      /// </summary>
      private int _TotalRecords;
      private int _TotalPages;
      /// <summary>
      /// Set by the last-page button; LoadData turns it into a concrete index only after TotalPages
      /// is known.
      /// </summary>
      private bool _DisplayLastPage;
      /// <summary>
      /// When true, Control_PreRender reloads and rebinds the grid; handlers set it instead of
      /// loading data themselves.
      /// </summary>
      private bool _DataChanged = false;
      /// <summary>
      /// Also forces a reload, and makes AddNewRecords skip collecting the unsaved new rows
      /// currently on screen.
      /// </summary>
      private bool _ResetData = false;
      /// <summary>
      /// Number of blank rows LoadData should prepend; AddNewRecords consumes it and sets it back
      /// to 0.
      /// </summary>
      private int _AddNewRecord = 0;
      private OrderBy _CurrentSortOrder = null;

  
      /// <summary>
      /// Records bound to the repeater: one page of query results with any new rows prepended; null
      /// until LoadData assigns it.
      /// </summary>
      private ApplicationsRecord[] _DataSource = null;
    public  BaseApplicationsTableControl()
    {
      // The handlers are attached here so that every instance runs the same Init, Load and
      // PreRender sequence before any page code uses the control.
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

    /// <summary>
    /// Runs before ViewState is loaded, so on a postback the values set here for sort and paging
    /// are overwritten by LoadViewState.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      // Setup the filter and search events.
      this.CityFilter.SelectedIndexChanged += new EventHandler(CityFilter_SelectedIndexChanged);
      // Only the two dropdowns trigger a reload on selection change; the search box and date boxes
      // take effect when the filter or search button is clicked.
      this.StateFilter.SelectedIndexChanged += new EventHandler(StateFilter_SelectedIndexChanged);

      // Restoring happens only on the first request; on postbacks each control keeps the value the
      // browser posted.
      if (!Page.IsPostBack)
      {
        string savedValue = "";
        if (this.InSession(this.ApplicationsSearch)) 
        {
          savedValue = this.GetFromSession(this.ApplicationsSearch);
        }

        // An empty or missing saved value leaves the search box as the markup defined it.
        if (savedValue != null && savedValue != "") {
                this.ApplicationsSearch.Text = savedValue;
        }
        
      }

      if (!Page.IsPostBack)
      {
        string savedValue = "";
        if (this.InSession(this.AvaliableToStartFromFilter)) 
        {
          savedValue = this.GetFromSession(this.AvaliableToStartFromFilter);
        }

        if (savedValue != null && savedValue != "") {
                this.AvaliableToStartFromFilter.Text = savedValue;
        }
        
      }

      if (!Page.IsPostBack)
      {
        string savedValue = "";
        if (this.InSession(this.AvaliableToStartToFilter)) 
        {
          savedValue = this.GetFromSession(this.AvaliableToStartToFilter);
        }

        if (savedValue != null && savedValue != "") {
                this.AvaliableToStartToFilter.Text = savedValue;
        }
        
      }

      if (!Page.IsPostBack)
      {
        string savedValue = "";
        if (this.InSession(this.CityFilter)) 
        {
          savedValue = this.GetFromSession(this.CityFilter);
        }

        if (savedValue != null && savedValue != "") {
             // The saved value is added as an item before being selected, because assigning
             // SelectedValue to a value not in Items throws; SetCityFilter rebuilds the full list
             // later during DataBind and reselects it.
             this.CityFilter.Items.Add(new ListItem(savedValue, savedValue));
             this.CityFilter.SelectedValue = savedValue;
        }
        
      }

      if (!Page.IsPostBack)
      {
        string savedValue = "";
        if (this.InSession(this.StateFilter)) 
        {
          savedValue = this.GetFromSession(this.StateFilter);
        } 
        else
        {
          // When nothing was saved for the state dropdown, the default is the session variable
          // MyStateSessionVariable if it is non-empty, otherwise "--ANY--", which is the value of
          // the "All" item PopulateStateFilter inserts.
          savedValue = this.EvaluateFormula("IF(SESSION(\"MyStateSessionVariable\") = \"\", \"--ANY--\", SESSION(\"MyStateSessionVariable\"))");
        }

        if (savedValue != null && savedValue != "") {
             this.StateFilter.Items.Add(new ListItem(savedValue, savedValue));
             this.StateFilter.SelectedValue = savedValue;
        }
        
      }

      // Retrieve the order by and total record count from the viewstate or session.
      if (this.InSession(this, "Order_By"))
      {
          // The sort order was stored as XML by SaveControlsToSession; without it a new
          // OrderBy(true, true) is used.
          this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      }
      else
      {
          this.CurrentSortOrder = new OrderBy(true, true);
      }
      // Defaults are page size 10 and page index 0 when nothing is saved; Convert.ToInt32 throws
      // if a saved value is not numeric.
      this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
      
      // The restored values are removed so they apply to this first request only; on later
      // postbacks the same state comes from ViewState.
      ClearControlsFromSession();
    }

    /// <summary>
    /// Each request first copies the current filter values to the "_Ajax" session entries read by
    /// the autocomplete where clause, then puts a localized confirm prompt on the delete button so
    /// cancelling in the browser stops the postback, and finally attaches the pagination, sort,
    /// button and filter handlers.
    /// </summary>
    protected virtual void Control_Load(object sender, EventArgs e)
    {
      // Save the filter values for Ajax requests.
      SaveControlsToSession_Ajax();
      
  
    // Show confirmation message on Click
    this.ApplicationsDeleteButton.Attributes.Add(
      "onClick", "return (confirm('" + ((BaseApplicationPage)Page).GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
    // Setup the pagination events.
    this.ApplicationsPagination.FirstPage.Click += new ImageClickEventHandler(ApplicationsPagination_FirstPage_Click);
    this.ApplicationsPagination.LastPage.Click += new ImageClickEventHandler(ApplicationsPagination_LastPage_Click);
    this.ApplicationsPagination.NextPage.Click += new ImageClickEventHandler(ApplicationsPagination_NextPage_Click);
    // The page-size button raises a plain Click, unlike the image buttons for first, last, next
    // and previous page.
    this.ApplicationsPagination.PageSizeButton.Click += new EventHandler(ApplicationsPagination_PageSizeButton_Click);
    this.ApplicationsPagination.PreviousPage.Click += new ImageClickEventHandler(ApplicationsPagination_PreviousPage_Click);

    // Setup the sorting events.
    this.AddressLabel.Click += new EventHandler(AddressLabel_Click);
    // Only Address, AvaliableToStart, Image, JobOpeningID and SSN headers are sortable; the other
    // header labels have no click handler.
    this.AvaliableToStartLabel.Click += new EventHandler(AvaliableToStartLabel_Click);
    this.ImageLabel.Click += new EventHandler(ImageLabel_Click);
    this.JobOpeningIDLabel1.Click += new EventHandler(JobOpeningIDLabel1_Click);
    this.SSNLabel.Click += new EventHandler(SSNLabel_Click);

    // Setup the button events.
    this.ApplicationsCopyButton.Click += new ImageClickEventHandler(ApplicationsCopyButton_Click);
    this.ApplicationsDeleteButton.Click += new ImageClickEventHandler(ApplicationsDeleteButton_Click);
    this.ApplicationsEditButton.Click += new ImageClickEventHandler(ApplicationsEditButton_Click);
    this.ApplicationsExportCSVButton.Click += new ImageClickEventHandler(ApplicationsExportCSVButton_Click);
    this.ApplicationsExportExcelButton.Click += new ImageClickEventHandler(ApplicationsExportExcelButton_Click);
    // The import button's PostBackUrl names the import page with TableName=Applications; the next
    // line reuses it, encrypted by the page, in the client script.
    this.ApplicationsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Applications";
    // The onClick script opens the import page in a 700 by 500 popup centred on the screen and
    // returns false, which cancels the button's own postback in the browser.
    this.ApplicationsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(this.ApplicationsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
    this.ApplicationsImportButton.Click += new ImageClickEventHandler(ApplicationsImportButton_Click);
    this.ApplicationsNewButton.Click += new ImageClickEventHandler(ApplicationsNewButton_Click);
    this.ApplicationsPDFButton.Click += new ImageClickEventHandler(ApplicationsPDFButton_Click);
    this.ApplicationsRefreshButton.Click += new ImageClickEventHandler(ApplicationsRefreshButton_Click);
    this.ApplicationsResetButton.Click += new ImageClickEventHandler(ApplicationsResetButton_Click);
    this.ApplicationsWordButton.Click += new ImageClickEventHandler(ApplicationsWordButton_Click);

    // Setup the filter and search events.
    this.ApplicationsFilterButton.Button.Click += new EventHandler(ApplicationsFilterButton_Click);
    this.ApplicationsSearchButton.Button.Click += new EventHandler(ApplicationsSearchButton_Click);

    }

    /// <summary>
    /// Fills DataSource for the current request: builds the filter, counts matches, clamps
    /// PageIndex into range, then either fetches one page or, when rows are being added, keeps the
    /// rows already on screen; AddNewRecords then prepends new rows and the select-all box is
    /// cleared.
    /// </summary>
    public virtual void LoadData()
    {
      try
      {
          // Read all data from database
          WhereClause wc = this.CreateWhereClause();

      // A where clause with RunQuery false means no query should run; DataSource becomes an empty
      // typed array rather than null, so DataBind still binds and shows an empty grid with any new
      // rows.
      if (wc != null && !wc.RunQuery)
      {
              // there is no data to be displayed since the query will not be run
              System.Collections.ArrayList la0 = new System.Collections.ArrayList(0);
              System.Type ty0 = typeof(ApplicationsRecord);
              this.DataSource = (ApplicationsRecord[]) la0.ToArray(ty0);

              AddNewRecords();
              return;
      }
          
          // Retrieve the total record count
          OrderBy orderBy = CreateOrderBy();

          // Must run before TotalRecords is set, because the TotalRecords setter divides by
          // PageSize to derive TotalPages.
          GetPageSize();
          // Example: 23 matching records with PageSize 10 gives TotalRecords 23 and TotalPages 3.
          this.TotalRecords = BaseApplicationsTable.GetRecordCount(wc);

          // Clamping with 3 pages: a negative index becomes 0, an index of 5 or a DisplayLastPage
          // request becomes 2, and with 0 pages the index is always 0 so BindPaginationControls
          // shows page 0.
          if (this.TotalPages <= 0 || this.PageIndex < 0)
          {
              this.PageIndex = 0;
          }
          else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
          {
              this.PageIndex = this.TotalPages - 1;
          }

          // No matching records gives an empty array, which AddNewRecords may still extend with
          // blank rows.
          if (this.TotalRecords <= 0) {
              // there are no records to be displayed
              System.Collections.ArrayList la0 = new System.Collections.ArrayList(0);
              System.Type ty0 = typeof(ApplicationsRecord);
              this.DataSource = (ApplicationsRecord[]) la0.ToArray(ty0);
          }
          else {
              // While adding rows the database is not queried again; the existing rows' records
              // are re-read and filled from their controls so edits typed into them survive the
              // rebind.
              if (this.AddNewRecord > 0)
              {
                  // her we are adding records, so save the already entered records
                  // get the existing records
                  System.Collections.ArrayList savedRecords = new System.Collections.ArrayList(0);
                  foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
                  {
                      if (!recCtl.IsNewRecord)
                      {
                          // The record is fetched first and GetUIData is called afterwards, so the
                          // row's current inputs are applied to the fresh record before it is
                          // kept.
                          recCtl.DataSource = recCtl.GetRecord();
                          recCtl.GetUIData();
                          savedRecords.Add(recCtl.DataSource);
                          // UIData is kept in the same order as DataSource; DataBind pairs them by
                          // index when it assigns PreviousUIData.
                          this.UIData.Add(recCtl.PreservedUIData());
                      }
                  }
                  System.Type ty1 = typeof(ApplicationsRecord);
                  this.DataSource = (ApplicationsRecord[]) savedRecords.ToArray(ty1);
              }
              else
              {
                  // The third argument is a page number, not a row offset: page 2 with size 10
                  // asks for the 21st to 30th matching records in sort order.
                  this.DataSource = BaseApplicationsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
              }
          }

          // Runs on both the query path and the adding path, so new rows always end up in front of
          // the loaded records.
          AddNewRecords();
          // The select-all checkbox is cleared because the set of rows it referred to has just
          // been replaced.
          this.ApplicationsToggleAll.Checked = false;
      }
      catch (Exception ex)
      {
            // The rethrown exception's message joins the outer and inner messages, and its inner
            // exception is the original inner exception.
            string exceptionMessage = ex.Message;
            if (ex.InnerException != null)
            {
                exceptionMessage += " InnerException: " + ex.InnerException.Message;
            }
            throw new Exception(exceptionMessage, ex.InnerException);
      }
    }

      
    /// <summary>
    /// Binds DataSource to the repeater and each row; it returns early while DataSource is still
    /// null, so it only has an effect after LoadData has run in this request.
    /// </summary>
    public override void DataBind() 
    {
      base.DataBind();
            
      if (this.DataSource == null)
      {
        return;
      }

      // Called before the rows bind, passing the JobOpeningID column and every loaded record to
      // the page in one call.
      this.PreFetchForeignKeyValues();

      // Populate the pagination controls.
      BindPaginationControls();
      
      // Load data into the repeater control.
      System.Web.UI.WebControls.Repeater rep = 
              (System.Web.UI.WebControls.Repeater) FindControl("ApplicationsTableControlRepeater");
           
      if (rep == null) {
        return;
           }
           
      // The repeater creates one item per DataSource element, so the loop index below addresses
      // the same record the item was created for.
      rep.DataSource = this.DataSource;
      rep.DataBind();
           
      int index = 0;
      foreach (RepeaterItem repItem in rep.Items)
      {
        // Loop through all rows in the table, set its DataSource and call DataBind().
        Control recControl = repItem.FindControl("ApplicationsTableControlRow");
        
        ((ApplicationsTableControlRow)recControl).DataSource = this.DataSource[index];          
        // UIData can be shorter than DataSource, for example after a plain page fetch; rows past
        // its end get no preserved UI data.
        if (this.UIData.Count > index)
        {
          ((ApplicationsTableControlRow)recControl).PreviousUIData = this.UIData[index];
        }
          
        recControl.DataBind();
        // Rows queued for deferred deletion are still bound but hidden, so SaveData can later find
        // them and delete them.
        recControl.Visible = !InDeletedRecordIds(((ApplicationsTableControlRow)recControl));

        index++;
      }
        
      // These hooks run after the rows are bound; apart from SetCityFilter and SetStateFilter,
      // which rebuild the dropdowns, the base versions do nothing and exist to be overridden.
      SetAddressLabel();
      SetApplicationsSearch();
      SetAvaliableToStartLabel();
      SetAvaliableToStartLabel1();
      SetCityFilter();
      SetCityLabel();
      SetContactLabel();
      SetImageLabel();
      SetJobOpeningIDLabel1();
      SetNameLabel();
      SetSSNLabel();
      SetStateFilter();
      SetStateLabel();
      SetFormulaControls();
    }

    /// <summary>
    /// Override to set values computed by formulas; it runs last in DataBind, after every row and
    /// label has been bound.
    /// </summary>
    public virtual void SetFormulaControls()
    {
    }
 
    public void PreFetchForeignKeyValues() 
    {
      // Does nothing before LoadData has assigned DataSource.
      if (this.DataSource == null)
      {
        return;
      }
      this.Page.PregetDfkaRecords(BaseApplicationsTable.JobOpeningID, this.DataSource);
    }

    /// <summary>
    /// The four buttons registered here are exactly the ones whose handlers write a file to the
    /// response instead of rendering the page.
    /// </summary>
    public virtual void RegisterPostback() {
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsExportCSVButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsExportExcelButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsPDFButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsWordButton"));
    }
                
    // Event handler for FormulaEvaluator.
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) {
      // The evaluator receives both the record and this control, so a formula can refer to the
      // record's fields and the calling control; a null result becomes an empty string and a
      // format is applied only when one is given.
      FormulaEvaluator evaluator = new FormulaEvaluator();
      evaluator.DataSource = dataSourceForEvaluate;
      evaluator.CallingControl = this;

      object result = evaluator.Evaluate(formula);
      if (result == null)
      {
         return "";
      }
      if (format != null) {
         return BaseFormulaUtils.Format(result, format);
      }
      return result.ToString();
    }

    /// <summary>
    /// Used by Control_Init for the state filter default, with no record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
      return EvaluateFormula(formula, null, null);
    }

    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

    /// <summary>
    /// Clears the search box, date boxes and both dropdown selections, brings back the sort from
    /// session if one is saved or a new default otherwise, and returns to the first page; it does
    /// not flag a reload.
    /// </summary>
    public virtual void ResetControl()
    {
      // Reset the search and filter criterias.
      this.CityFilter.ClearSelection();
      this.StateFilter.ClearSelection();
      this.ApplicationsSearch.Text = "";
      this.AvaliableToStartFromFilter.Text = "";
      this.AvaliableToStartToFilter.Text = "";

      // Reset the sort state.
      this.CurrentSortOrder.Reset();
      if (this.InSession(this, "Order_By"))
        {
            this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
        }
        else
        {
            this.CurrentSortOrder = new OrderBy(true, true);
        }


      // Reset the pagination state.
      this.PageIndex = 0;
    }

    /// <summary>
    /// Example with PageIndex 0 and TotalPages 3: First and Previous are disabled, Next and Last
    /// are enabled, and the page box shows 1 because PageIndex is zero-based.
    /// </summary>
    protected virtual void BindPaginationControls()
    {
      // Populate the pagination controls.
      
      this.ApplicationsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
      this.ApplicationsPagination.LastPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
      // With 0 pages PageIndex is 0, which is not equal to TotalPages - 1 = -1, so Last and Next
      // would stay enabled without these two overrides.
      if (this.TotalPages == 0) {
        this.ApplicationsPagination.LastPage.Enabled = false;
      }
      this.ApplicationsPagination.NextPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
      if (this.TotalPages == 0) {
        this.ApplicationsPagination.NextPage.Enabled = false;
      }
      this.ApplicationsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

      if (this.TotalPages > 0) {
        this.ApplicationsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      } else {
        // An empty result shows page "0" rather than "1".
        this.ApplicationsPagination.CurrentPage.Text = "0";
      }
      this.ApplicationsPagination.PageSize.Text = this.PageSize.ToString();
      this.ApplicationsPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.ApplicationsPagination.TotalPages.Text = this.TotalPages.ToString();
    }


    /// <summary>
    /// Commits the grid: rows in the deleted list are deleted, visible rows are saved, and hidden
    /// rows not in the list are skipped; the flags then force a fresh reload without re-collecting
    /// the now saved new rows.
    /// </summary>
    public virtual void SaveData()
    {
      foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
      {
        if (this.InDeletedRecordIds(recCtl))
        {
          recCtl.Delete();
        }
        else if(recCtl.Visible)
        {
          recCtl.SaveData();
        }
      }
      // DataChanged and ResetData together make PreRender reload from the database and make
      // AddNewRecords skip the rows that were just saved.
      this.DataChanged = true;
      this.ResetData = true;
      foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
      {
        // Every row, saved or not, is marked as existing so nothing in the rest of the request
        // treats it as new.
        recCtl.IsNewRecord = false;
      }
      // Pending deletions have been carried out, so the list is emptied and will be saved to
      // ViewState as null.
      this.DeletedRecordIds = null;
    }

    /// <summary>
    /// Returns the live CurrentSortOrder object, not a copy, so a caller that changes the result
    /// changes the grid's sort too.
    /// </summary>
    public virtual OrderBy CreateOrderBy()
    {
      return this.CurrentSortOrder;
    }

    public string  ParentSelectedKeyValue
    {
      get
      {
        return this.parentSelectedKeyValue;
      }
      set
      {
        this.parentSelectedKeyValue = value;
      }
    }

    /// <summary>
    /// Builds the filter from the controls' current values: the name search, an inclusive date
    /// range on AvaliableToStart, and exact City and State matches, all joined with AND.
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
      // Create a where clause for the filter and search on the table control.
      
      JobApplication.Business.ApplicationsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      
      // Autocomplete suggestions can carry "..." at either end; stripping it means a chosen
      // truncated suggestion searches for its visible text, for example "...Smith" becomes
      // "Smith".
      if (MiscUtils.IsValueSelected(this.ApplicationsSearch))
      {
        if (this.ApplicationsSearch.Text.StartsWith("..."))
        {
          // The text box itself is changed, so the stripped text is also what the user sees after
          // the postback.
          this.ApplicationsSearch.Text = this.ApplicationsSearch.Text.Substring(3, this.ApplicationsSearch.Text.Length - 3);
        }
        if (this.ApplicationsSearch.Text.EndsWith("..."))
        {
          this.ApplicationsSearch.Text = this.ApplicationsSearch.Text.Substring(0, this.ApplicationsSearch.Text.Length - 3);
        }
        // GetSelectedValue receives the session value as a second argument, alongside the control.
        string searchTxt = MiscUtils.GetSelectedValue(this.ApplicationsSearch, GetFromSession(this.ApplicationsSearch));
        if (MiscUtils.IsValueSelected(this.ApplicationsSearch))
        {
          WhereClause FirstName_clause = new WhereClause();
            // Both name columns use Contains and are joined with OR, so "ann" matches Ann in
            // either the first or last name, and the pair is then ANDed with the other filters.
            FirstName_clause.iOR(BaseApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchTxt, true, false);
          FirstName_clause.iOR(BaseApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, searchTxt, true, false);
          wc.iAND(FirstName_clause);
        }
      }
      
          if(MiscUtils.IsValueSelected(this.AvaliableToStartFromFilter))
          {
            string AvaliableToStartFromFilterSelectedValue = MiscUtils.GetSelectedValue(this.AvaliableToStartFromFilter, GetFromSession(this.AvaliableToStartFromFilter));
            // Any time typed is dropped and replaced with 00:00:00, so records on the from-day
            // itself are included; ToShortDateString uses the current culture's date format.
            DateTime parsedDateValue = DateParser.ParseDate(AvaliableToStartFromFilterSelectedValue, "G");
            AvaliableToStartFromFilterSelectedValue = parsedDateValue.ToShortDateString() + " 00:00:00";
            wc.iAND(BaseApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, AvaliableToStartFromFilterSelectedValue, false, false);
          }
        
          if(MiscUtils.IsValueSelected(this.AvaliableToStartToFilter))
          {
            string AvaliableToStartToFilterSelectedValue = MiscUtils.GetSelectedValue(this.AvaliableToStartToFilter, GetFromSession(this.AvaliableToStartToFilter));
            // The to-date is pushed to 23:59:59 so every time on the final day is included.
            AvaliableToStartToFilterSelectedValue = DateParser.ParseDate(AvaliableToStartToFilterSelectedValue, "G").ToShortDateString() + " 23:59:59";
            wc.iAND(BaseApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, AvaliableToStartToFilterSelectedValue, false, false);
          }
        
  // City and State match exactly, and only when IsValueSelected reports a selection.
  if(MiscUtils.IsValueSelected(this.CityFilter)) 
            wc.iAND(BaseApplicationsTable.City,  BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.CityFilter, GetFromSession(this.CityFilter)), false, false);
  if(MiscUtils.IsValueSelected(this.StateFilter)) 
            wc.iAND(BaseApplicationsTable.State,  BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.StateFilter, GetFromSession(this.StateFilter)), false, false);
      
      return wc;
    }

    /// <summary>
    /// Variant used by autocomplete: the search text comes from the arguments and the other filters
    /// from session entries keyed by session ID, the page path and the control name with "_Ajax",
    /// instead of from the controls.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, 
        string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      // Create a where clause for the filter and search on the table control.
      
      JobApplication.Business.ApplicationsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      
      // The page path written to session by SaveControlsToSession_Ajax; it is part of every
      // session key read below.
      string rvp = (string) System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
      // The search text only filters when the request names ApplicationsSearch as its source.
      if(MiscUtils.IsValueSelected(searchText) && fromSearchControl == "ApplicationsSearch")
      {
        string fvalue = searchText;
        if (searchText.StartsWith("..."))
        {
            fvalue = searchText.Substring(3, searchText.Length - 3);
        }
        if (searchText.EndsWith("...")) 
        {
            fvalue = searchText.Substring(0, searchText.Length - 3);
        }
        // Surrounding whitespace is trimmed before the text is used in a comparison.
        fvalue = fvalue.Trim(); 
        if (MiscUtils.IsValueSelected(searchText))
        {
            WhereClause FirstName_clause = new WhereClause();
            // In word-start mode each name column matches if it starts with the text or contains
            // the separator argument followed by the text; any other mode uses a plain Contains on
            // both columns.
            if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
            {
                FirstName_clause.iOR(BaseApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Starts_With, fvalue, true, false);
                FirstName_clause.iOR(BaseApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + fvalue, true, false);

                FirstName_clause.iOR(BaseApplicationsTable.LastName, BaseFilter.ComparisonOperator.Starts_With, fvalue, true, false);
                FirstName_clause.iOR(BaseApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + fvalue, true, false);
            }
            else {
                FirstName_clause.iOR(BaseApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, fvalue, true, false);
                FirstName_clause.iOR(BaseApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, fvalue, true, false);
              
            }  
            wc.iAND(FirstName_clause);
        }
      }
        
      // The session dates are normalised exactly as in the control-based overload: 00:00:00 on the
      // from-day and 23:59:59 on the to-day.
      string AvaliableToStartFromFilterSelectedValue = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + rvp + "AvaliableToStartFromFilter_Ajax"];
      if(MiscUtils.IsValueSelected(AvaliableToStartFromFilterSelectedValue))
      {
        DateTime parsedDateValue = DateParser.ParseDate(AvaliableToStartFromFilterSelectedValue, "G");
        AvaliableToStartFromFilterSelectedValue = parsedDateValue.ToShortDateString() + " 00:00:00";
     
        wc.iAND(BaseApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, AvaliableToStartFromFilterSelectedValue, false, false);
      }
      
      string AvaliableToStartToFilterSelectedValue = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + rvp + "AvaliableToStartToFilter_Ajax"];
      if(MiscUtils.IsValueSelected(AvaliableToStartToFilterSelectedValue))
      {
        DateTime parsedDateValue = DateParser.ParseDate(AvaliableToStartToFilterSelectedValue, "G");
        AvaliableToStartToFilterSelectedValue = parsedDateValue.ToShortDateString() + " 23:59:59";
     
        wc.iAND(BaseApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, AvaliableToStartToFilterSelectedValue, false, false);
      }
      
      string CityFilterSelectedValue = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + rvp + "CityFilter_Ajax"];
      if(MiscUtils.IsValueSelected(CityFilterSelectedValue)) 
        wc.iAND(BaseApplicationsTable.City, BaseFilter.ComparisonOperator.EqualsTo, CityFilterSelectedValue, false, false);
      string StateFilterSelectedValue = (string) System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + rvp + "StateFilter_Ajax"];
      if(MiscUtils.IsValueSelected(StateFilterSelectedValue)) 
        wc.iAND(BaseApplicationsTable.State, BaseFilter.ComparisonOperator.EqualsTo, StateFilterSelectedValue, false, false);
      
      return wc;
    }


    /// <summary>
    /// Returns up to count sorted, quoted suggestions for the search box, scanning matching records
    /// in batches of 100 and taking at most one suggestion per record, first name before last name.
    /// </summary>
    public virtual string[] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)
    {
      ArrayList resultList = new ArrayList();
      ArrayList caseInSensitiveResultList = new ArrayList();

      int loopCount = 0;
      // loop until we have enough matches or all the table data was searched (loop max is 5)
      WhereClause wc = CreateWhereClause(prefixText, "ApplicationsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");

      // At most 5 batches of 100 are read, so no more than 500 records are scanned however few
      // suggestions are found.
      while (resultList.Count < count && loopCount < 5)
      {
          // loopCount is passed as the page number, so batch 0 covers records 1 to 100 and batch 1
          // covers 101 to 200.
          ApplicationsRecord[] records = BaseApplicationsTable.GetRecords(wc, null, loopCount, 100);
         
          string resultItem = "";
              
          // it can be null if the column value was null
          foreach (ApplicationsRecord rec in records)
          {
            // Once enough suggestions are collected the rest of the batch is skipped.
            if (resultList.Count >= count)
            {
              break;
            }
            resultItem = rec.Format(BaseApplicationsTable.FirstName);
            // A case-insensitive contains check in the current culture; a record whose formatted
            // value does not contain the text is not offered.
            if (resultItem != null && (resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture))))
            {
              // Arguments: snippets up to 50 characters, snippet shown from the match onward,
              // word-start matching, and any non-alphanumeric character as word separator;
              // continue skips the last name once the first name produced a suggestion.
              if (FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList))
              {
                  continue;
              }
            }
            resultItem = rec.Format(BaseApplicationsTable.LastName);
            if (resultItem != null && (resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture))))
            {
              if (FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList))
              {
                  continue;
              }
            }
          }
          // no need for another loop if fewer than 100 records were returned
          if (records.Length < 100)
          {
            // A batch shorter than 100 means the query has no more rows, so no further batch is
            // read.
            break;
          }
          loopCount++;
      }
      // Sorting compares the quoted strings, so order follows the snippet text.
      resultList.Sort();
      string[] resultArray = new string[resultList.Count];
      Array.Copy(resultList.ToArray(), resultArray, resultList.Count);

      return resultArray;
    }

    /// <summary>
    /// Decides whether resultItem qualifies as a suggestion for prefixText, builds a display
    /// snippet of at most columnLength characters marked with "..." where text is cut, trims it to
    /// the line holding the match, and adds it in quotes to resultList unless already present;
    /// returns true only when something was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
      // strPosition is the case-insensitive position of the first occurrence of prefixText; 0
      // means the value starts with it.
      int strPosition = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
      string formatedResult = null;
      bool found = false;
      bool addedToResultList = false;
      // make sure we only give back the words that follow the found string (not all the fields found)
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && strPosition != 0)
      {
        // In word-start mode a match not at position 0 must follow a separator; for "Mary-Ann"
        // with prefix "ann" the separator regex matches "-Ann" at index 4 and found becomes true.
        System.Text.RegularExpressions.Regex fviewRegExp = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), 
          System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (fviewRegExp.IsMatch(resultItem))
        {
          strPosition = fviewRegExp.Match(resultItem).Index;
          found = true;
        } 
        // When the character at the found position is not a space, the search moves back to the
        // start of the whole non-space run; for "Mary-Ann" the second regex matches from index 0,
        // so strPosition becomes 0.
        if (resultItem[strPosition].ToString() != " ")
        {
          System.Text.RegularExpressions.Regex fview2RegExp = new System.Text.RegularExpressions.Regex("\\S*"+AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), 
            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (fview2RegExp.IsMatch(resultItem))
          {
            strPosition = fview2RegExp.Match(resultItem).Index;
            found = true;
          }
        }
      }
      // A value qualifies when the match is at the start, was found after a separator, or the mode
      // is anywhere-in-string; "Johnson" with prefix "son" matches at 4 with no separator, so in
      // word-start mode it is not added.
      if (strPosition == 0 || found || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        // Beginning mode shows text from the match onward; in anywhere mode the start first moves
        // back to the beginning of the word that contains the match.
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          System.Text.RegularExpressions.Regex txtRegExp = new System.Text.RegularExpressions.Regex(@"\S*"+System.Text.RegularExpressions.Regex.Escape(prefixText), 
            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && txtRegExp.IsMatch(resultItem))
          {
            strPosition = txtRegExp.Match(resultItem).Index;
            found = true;
          } 
          // when the index is not 0 add ... 
          // when printed from the end of whole text
          if (resultItem.Length - strPosition <= columnLength)
          {
            // Examples with columnLength 50: a 30-character value matched at 0 is kept whole;
            // matched at 10 it becomes "..." plus its last 20 characters; an 80-character value
            // matched at 0 becomes 47 characters plus "...", and matched at 10 becomes "..." plus
            // 44 characters plus "...".
            if (strPosition == 0)
            {
              formatedResult = resultItem;
            }
            else
            {
              formatedResult = "..." + resultItem.Substring(strPosition, resultItem.Length - strPosition);
            }
          }
          else if (strPosition == 0)
          {
            formatedResult = resultItem.Substring(strPosition, columnLength - 3) + "...";
          }
          else
          {
            formatedResult = "..." + resultItem.Substring(strPosition, columnLength - 6) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // Middle mode uses a half width of 25 for a column length of 50 and tries to keep the
          // match near the centre of the snippet.
          int middleColumnLength = columnLength / 2;
          // Values of 50 characters or fewer are shown whole, wherever the match is.
          if (resultItem.Length <= columnLength)
          {
            formatedResult = resultItem;
          }
          else if (strPosition + prefixText.Length == columnLength)
          {
            formatedResult = resultItem.Substring(0, columnLength) + "...";
          }
          else if (resultItem.Length - strPosition < middleColumnLength)
          {
            // A match within the last 25 characters shows the final 50 characters with a leading
            // "...".
            formatedResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          }
          else if (strPosition <= middleColumnLength)
          {
            formatedResult = resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
            // Otherwise the snippet starts 25 characters before the match and is cut on both
            // sides.
            formatedResult = "..." + resultItem.Substring(strPosition - middleColumnLength, columnLength) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          System.Text.RegularExpressions.Regex txt2RegExp = new System.Text.RegularExpressions.Regex("\\s", 
            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          // The end of the kept text moves to the first whitespace after the match, so the
          // matched word is shown whole.
          int matchEnd = resultItem.IndexOf(prefixText, Math.Max(strPosition, 0), StringComparison.CurrentCultureIgnoreCase);
          // When the prefix is not found again, the end defaults to one past strPosition. Example:
          // "Mary Ann Lee" with prefix "ann" gives strPosition 5 and matchEnd 8; the space at 8
          // becomes the end, which is under 50 and short of the full length, so the result is
          // "Mary Ann...".
          matchEnd = (matchEnd < 0) ? strPosition + 1 : matchEnd + prefixText.Length;
          if (txt2RegExp.IsMatch(resultItem, matchEnd))
          {
            strPosition = txt2RegExp.Match(resultItem, matchEnd).Index;
          }
          else
          {
            // With no whitespace after the match the snippet runs to the end of the value.
            strPosition = resultItem.Length;
          }
          if (strPosition > resultItem.Length)
          {
            strPosition = resultItem.Length;
          }
          // An end within the first 50 characters keeps text from the start, adding "..." only
          // when text remains after the end.
          if (strPosition <= columnLength)
          {
            if (strPosition == resultItem.Length)
            {
              formatedResult = resultItem.Substring(0, strPosition);
            }
            else
            {
              formatedResult = resultItem.Substring(0, strPosition) + "...";
            }
          }
          else if (strPosition == resultItem.Length)
          {
            // A long value ending at the match keeps its final 47 characters behind "...", giving
            // 50 in total.
            formatedResult = "..." + resultItem.Substring(strPosition - (columnLength - 3), columnLength - 3);
          }
          else
          {
            // Otherwise 44 characters ending at the cut point are kept between two "..." markers.
            formatedResult = "..." + resultItem.Substring(strPosition - (columnLength - 6), columnLength - 6) + "...";
          }
        }
        
        // cut from the first new line
        int newLinePosition = formatedResult.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
        // Both newline searches start from where the prefix appears inside the snippet. Example:
        // "Notes\nAnn Lee\nMore" with prefix "ann" has the prefix at 6; the forward search cuts at
        // the second newline and the backward search drops "Notes\n", leaving "Ann Lee".
        System.Text.RegularExpressions.Regex nlRegExp = new System.Text.RegularExpressions.Regex("(\r\n|\n)", 
          System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        int firstLIndex = -1;
        if (nlRegExp.IsMatch(formatedResult, newLinePosition))
        {
          firstLIndex = nlRegExp.Match(formatedResult, newLinePosition).Index;
        }
        if (firstLIndex > -1)
        {
          // A trailing "..." that was cut away with the text after the newline is put back.
          if (formatedResult.EndsWith("..."))
          {
            formatedResult = formatedResult.Substring(0, firstLIndex) + "...";
          }
          else
          {
            formatedResult = formatedResult.Substring(0, firstLIndex);
          }
        }

        // cut until the new line backwards
        System.Text.RegularExpressions.Regex nl2RegExp = new System.Text.RegularExpressions.Regex("(\r\n|\n)", 
          System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
        int firstN2LIndex = -1;
        if (nl2RegExp.IsMatch(formatedResult, newLinePosition))
        {
          firstN2LIndex = nl2RegExp.Match(formatedResult, newLinePosition).Index;
        }
        if (firstN2LIndex > -1)
        {
          // A leading "..." dropped with the earlier lines is put back in front of the remaining
          // line.
          if (formatedResult.StartsWith("..."))
          {
            formatedResult = "..." + formatedResult.Substring(firstN2LIndex + nl2RegExp.Match(formatedResult, newLinePosition).Length);
          }
          else
          {
            formatedResult = formatedResult.Substring(firstN2LIndex + nl2RegExp.Match(formatedResult, newLinePosition).Length);
          }
        }
        // Entries are compared in their quoted form, so the same snippet produced by two records
        // appears once.
        if (formatedResult != null && !resultList.Contains("\"" + formatedResult + "\""))
        {
          resultList.Add("\"" + formatedResult + "\"");
          addedToResultList = true;
        }
      }
      return addedToResultList;
    }
 

    protected virtual void GetPageSize()
    {
      if (this.ApplicationsPagination.PageSize.Text.Length > 0)
        {
        }
    }


    /// <summary>
    /// Prepends rows to DataSource: unless ResetData is set, the visible new rows already on screen
    /// are rebuilt as records from their inputs, and then AddNewRecord blank records go in front.
    /// Example: 10 loaded records, 2 unsaved new rows and AddNewRecord 1 give [blank, new1, new2,
    /// r1 to r10].
    /// </summary>
    protected virtual void AddNewRecords()
    {
      System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();
      System.Collections.Generic.List<System.Collections.Hashtable> newUIDataList = new System.Collections.Generic.List<System.Collections.Hashtable>();

      // Loop though all the record controls and if the record control 
      // does not have a unique record id set, then create a record 
      // and add to the list.
      if (!this.ResetData) 
      {
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater) this.FindControl("ApplicationsTableControlRepeater");      
        // Without the repeater the method returns here, before blank rows are added and before
        // AddNewRecord is set back to 0.
        if (rep == null) {
          return;
        }
        foreach (RepeaterItem repItem in rep.Items)
        {
          // Loop through all rows in the table, set its DataSource and call DataBind().
          ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)(repItem.FindControl("ApplicationsTableControlRow"));
          // Hidden rows, such as those removed with deferred deletion, and rows that already exist
          // are not carried over.
          if (recControl.Visible && recControl.IsNewRecord) 
          {
            ApplicationsRecord rec = new ApplicationsRecord();
            
  		    // Only non-empty inputs are parsed into the record by column, so a blank input leaves
  		    // that field as a new record has it.
  		    if (recControl.Address.Text != "")
  		    {
  		    	rec.Parse(recControl.Address.Text, BaseApplicationsTable.Address);
  		    }
  		    if (recControl.AvaliableToStart.Text != "")
  		    {
  		    	rec.Parse(recControl.AvaliableToStart.Text, BaseApplicationsTable.AvaliableToStart);
  		    }
  		    if (recControl.City.Text != "")
  		    {
  		    	rec.Parse(recControl.City.Text, BaseApplicationsTable.City);
  		    }
  		    if (recControl.EmailAddress.Text != "")
  		    {
  		    	rec.Parse(recControl.EmailAddress.Text, BaseApplicationsTable.EmailAddress);
  		    }
  		    if (recControl.FirstName.Text != "")
  		    {
  		    	rec.Parse(recControl.FirstName.Text, BaseApplicationsTable.FirstName);
  		    }
  		    if (recControl.HomePhone.Text != "")
  		    {
  		    	rec.Parse(recControl.HomePhone.Text, BaseApplicationsTable.HomePhone);
  		    }
  		    if (recControl.JobOpeningID.Text != "")
  		    {
  		    	rec.Parse(recControl.JobOpeningID.Text, BaseApplicationsTable.JobOpeningID);
  		    }
  		    if (recControl.LastName.Text != "")
  		    {
  		    	rec.Parse(recControl.LastName.Text, BaseApplicationsTable.LastName);
  		    }
  		    if (recControl.SSN.Text != "")
  		    {
  		    	rec.Parse(recControl.SSN.Text, BaseApplicationsTable.SSN);
  		    }
  		    if (recControl.State.Text != "")
  		    {
  		    	rec.Parse(recControl.State.Text, BaseApplicationsTable.State);
  		    }
  		    if (recControl.WorkPhone.Text != "")
  		    {
  		    	rec.Parse(recControl.WorkPhone.Text, BaseApplicationsTable.WorkPhone);
  		    }
  		    if (recControl.ZIP.Text != "")
  		    {
  		    	rec.Parse(recControl.ZIP.Text, BaseApplicationsTable.ZIP);
  		    }

            // UI data and records are added in the same order, keeping UIData aligned with
            // DataSource by index.
            newUIDataList.Add(recControl.PreservedUIData());
            newRecordList.Add(rec);
          }
        }
      }

      // Add any new record to the list.
      for (int i = 1; i <= this.AddNewRecord; i++) 
      {
        // Each blank row goes to position 0, ahead of the carried-over new rows.
        newRecordList.Insert(0, new ApplicationsRecord());
        newUIDataList.Insert(0, new System.Collections.Hashtable());
      }
      // Reset so the requested blank rows are added once, not again on the next load.
      this.AddNewRecord = 0;

      // Finally , Add any new records to the DataSource.
      if (newRecordList.Count > 0)
      {
        // LoadData assigns DataSource on every path before calling this method, so there is an
        // array to copy.
        System.Collections.ArrayList finalList = new System.Collections.ArrayList(this.DataSource);
        finalList.InsertRange(0, newRecordList);
        
        System.Type ty1 = typeof(ApplicationsRecord);
        this.DataSource = (ApplicationsRecord[]) finalList.ToArray(ty1);
  
      }
      if (newUIDataList.Count > 0)
      {
        // The matching UI data goes to the front of UIData so index i still pairs with
        // DataSource[i].
        this.UIData.InsertRange(0, newUIDataList);
      }
    }
    
    /// <summary>
    /// New rows have no stored record and are not listed. Example: from null the list becomes
    /// "[5]", and adding record 9 gives "[5],[9]".
    /// </summary>
    public void AddToDeletedRecordIds(ApplicationsTableControlRow rec)
    {
        if (rec.IsNewRecord) 
        {
            return;
        }

        if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
        {
            this.DeletedRecordIds += ",";
        }

        this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
    }

    /// <summary>
    /// The brackets keep an id from matching part of a longer one: "[1]" is not found in "[12]".
    /// </summary>
    protected virtual bool InDeletedRecordIds(ApplicationsTableControlRow rec)
    {
        if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
          return false;
        }

        return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }
    
    public string DeletedRecordIds
    {
        get
        {
            return this._DeletedRecordIds;
        }
        set
        {
            this._DeletedRecordIds = value;
        }
    }
    

    public virtual void SetAddressLabel()
    {
      
     
    }
    
    public virtual void SetAvaliableToStartLabel()
    {
      
     
    }
    
    public virtual void SetAvaliableToStartLabel1()
    {
      
     
    }
    
    public virtual void SetCityLabel()
    {
      
     
    }
    
    public virtual void SetContactLabel()
    {
      
     
    }
    
    public virtual void SetImageLabel()
    {
      
     
    }
    
    public virtual void SetJobOpeningIDLabel1()
    {
      
     
    }
    
    public virtual void SetNameLabel()
    {
      
     
    }
    
    public virtual void SetSSNLabel()
    {
      
     
    }
    
    public virtual void SetStateLabel()
    {
      
     
    }
    
    public virtual void SetApplicationsSearch()
    {
      
     
    }
    
    /// <summary>
    /// Rebuilds the city list with up to 500 values while keeping the current or session-saved
    /// selection.
    /// </summary>
    public virtual void SetCityFilter()
    {
      PopulateCityFilter(MiscUtils.GetSelectedValue(this.CityFilter, GetFromSession(this.CityFilter)), 500);
      
    }
    
    public virtual void SetStateFilter()
    {
      PopulateStateFilter(MiscUtils.GetSelectedValue(this.StateFilter, GetFromSession(this.StateFilter)), 500);
      
    }

    
    /// <summary>
    /// Clears the list, puts the "All" item with value "--ANY--" first, adds the column values in
    /// ascending order up to maxItems, and reselects selectedValue.
    /// </summary>
    protected virtual void PopulateCityFilter(string selectedValue, int maxItems)
    {
      this.CityFilter.Items.Clear(); 

      WhereClause wc = CreateWhereClause_CityFilter();
      this.CityFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseApplicationsTable.City, OrderByItem.OrderDir.Asc);
      string[] items = BaseApplicationsTable.GetValues(BaseApplicationsTable.City, wc, orderBy, maxItems);
      foreach (string item in items)
      {
        string fvalue;
        if (BaseApplicationsTable.City.IsColumnValueTypeBoolean())
        {
          fvalue = item;
        }
        else
        {
          // Display text is formatted by the column, except for boolean columns where the raw
          // value is shown; the item value always stays raw so the filter compares against stored
          // data.
          fvalue = BaseApplicationsTable.City.Format(item);
        }
        ListItem listItem = new ListItem(fvalue, item);
        
        this.CityFilter.Items.Add(listItem);
      }

      // The selection is applied after the items exist; assigning it before the list is rebuilt
      // would be lost when Items.Clear runs.
      MiscUtils.SetSelectedValue(this.CityFilter, selectedValue);
    }
            
    /// <summary>
    /// Same steps as PopulateCityFilter, applied to the State column.
    /// </summary>
    protected virtual void PopulateStateFilter(string selectedValue, int maxItems)
    {
      this.StateFilter.Items.Clear(); 

      WhereClause wc = CreateWhereClause_StateFilter();
      this.StateFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(BaseApplicationsTable.State, OrderByItem.OrderDir.Asc);
      string[] items = BaseApplicationsTable.GetValues(BaseApplicationsTable.State, wc, orderBy, maxItems);
      foreach (string item in items)
      {
        string fvalue;
        if (BaseApplicationsTable.State.IsColumnValueTypeBoolean())
        {
          fvalue = item;
        }
        else
        {
          fvalue = BaseApplicationsTable.State.Format(item);
        }
        ListItem listItem = new ListItem(fvalue, item);
        
        this.StateFilter.Items.Add(listItem);
      }

      MiscUtils.SetSelectedValue(this.StateFilter, selectedValue);
    }

    /// <summary>
    /// The returned clause limits which values the city dropdown lists; the base version adds no
    /// conditions, so every value is offered, and subclasses can override it.
    /// </summary>
    public virtual WhereClause CreateWhereClause_CityFilter()
    {
      // Create a where clause for the filter and search on the table control.

      WhereClause wc = new WhereClause();

      
      return wc;
    }

    public virtual WhereClause CreateWhereClause_StateFilter()
    {
      // Create a where clause for the filter and search on the table control.

      WhereClause wc = new WhereClause();

      
      return wc;
    }

    /// <summary>
    /// Last stage of each request: inside a transaction it registers the export buttons and, when
    /// something changed, reloads and rebinds the grid; any exception becomes a browser alert and
    /// the transaction is always ended.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      
      try
      {
        DbUtils.StartTransaction();

        this.RegisterPostback();

        // A handler that failed sets ErrorOnPage, which skips the reload; otherwise a page
        // refresh, DataChanged or ResetData triggers LoadData and then DataBind, in that order,
        // because DataBind uses the DataSource LoadData builds.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
        {
          this.LoadData();
          this.DataBind();
        }
  
      }
      catch (Exception ex)
      {
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    
    /// <summary>
    /// Writes the filters, sort XML, page index and size, and pending deletions to session, which
    /// Control_Init reads on the next first request; the copy, edit and new handlers set
    /// Page.ShouldSaveControlsToSession before they redirect.
    /// </summary>
    protected override void SaveControlsToSession()
    {
      // Save filter controls to values to session.
      base.SaveControlsToSession();
      
      this.SaveToSession(this.ApplicationsSearch, this.ApplicationsSearch.Text);
      
      this.SaveToSession(this.AvaliableToStartFromFilter, this.AvaliableToStartFromFilter.Text);
      
      this.SaveToSession(this.AvaliableToStartToFilter, this.AvaliableToStartToFilter.Text);
      
        this.SaveToSession(this.CityFilter, this.CityFilter.SelectedValue);
        
        this.SaveToSession(this.StateFilter, this.StateFilter.SelectedValue);
        
      
      // Save table control properties to the session.
      if (this.CurrentSortOrder != null)
      {
        // The sort is written only when present; Control_Init falls back to a new default when
        // "Order_By" is missing.
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
      this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
      
    }

    /// <summary>
    /// Runs on every Load so the autocomplete where clause sees the current filter values; the page
    /// path written last is the rvp part of the keys that overload reads.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
      // Save filter controls to values to session.
      
      this.SaveToSession("ApplicationsSearch_Ajax", this.ApplicationsSearch.Text);
      
      this.SaveToSession("AvaliableToStartFromFilter_Ajax", this.AvaliableToStartFromFilter.Text);
      
      this.SaveToSession("AvaliableToStartToFilter_Ajax", this.AvaliableToStartToFilter.Text);
      
        this.SaveToSession("CityFilter_Ajax", this.CityFilter.SelectedValue);
        
        this.SaveToSession("StateFilter_Ajax", this.StateFilter.SelectedValue);
        
      // Save the "AppRelativeVirtualPath" to the Session
      System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
    }


    /// <summary>
    /// Removes every entry SaveControlsToSession writes; Control_Init calls it right after
    /// restoring them.
    /// </summary>
    protected override void ClearControlsFromSession()
    {
      // Clear filter controls values from the session.
      base.ClearControlsFromSession();

      
      this.RemoveFromSession(this.ApplicationsSearch);
      
      this.RemoveFromSession(this.AvaliableToStartFromFilter);
      
      this.RemoveFromSession(this.AvaliableToStartToFilter);
      
        this.RemoveFromSession(this.CityFilter);
        
        this.RemoveFromSession(this.StateFilter);
        
      // Clear table properties from the session.
      this.RemoveFromSession(this, "Order_By");
    
      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");

      this.RemoveFromSession(this, "DeletedRecordIds");
    }

    /// <summary>
    /// On postbacks this runs after Control_Init and overrides its session values: the sort is
    /// rebuilt from XML or set to a default, paging is restored only when stored, and the deleted
    /// list becomes null when none was stored.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      string orderByStr = (string) ViewState["ApplicationsTableControl_OrderBy"];

      if (orderByStr != null && orderByStr.Length > 0)
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
      }
      else
      { 
              this.CurrentSortOrder = new OrderBy(true, true);
      }

      if (ViewState["Page_Index"] != null)
        this.PageIndex =   (int) ViewState["Page_Index"];
      if (ViewState["Page_Size"] != null)
        this.PageSize =   (int) ViewState["Page_Size"];
   			this.DeletedRecordIds =   (string) ViewState["DeletedRecordIds"];
    }
  
    /// <summary>
    /// The values are written to ViewState before base.SaveViewState is called, so the state it
    /// returns already contains them.
    /// </summary>
    protected override object SaveViewState()
    {
      if (this.CurrentSortOrder != null)
      {
        ViewState["ApplicationsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }

      ViewState["Page_Index"] = this.PageIndex;
      ViewState["Page_Size"] = this.PageSize;
      ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      return (base.SaveViewState());
    }
    
    /// <summary>
    /// Handlers only change state and set DataChanged; PreRender does the actual reload.
    /// </summary>
    public virtual void ApplicationsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        this.PageIndex =  0;
        this.DataChanged = true;
  
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    
    /// <summary>
    /// The index is not set here because TotalPages is not known yet; LoadData sets it to the last
    /// page after counting.
    /// </summary>
    public virtual void ApplicationsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        this.DisplayLastPage = true;
        this.DataChanged = true;
  
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    
    /// <summary>
    /// No upper bound is checked here; LoadData clamps it, so with 3 pages an index of 2 becomes 3
    /// and is set back to 2.
    /// </summary>
    public virtual void ApplicationsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        this.PageIndex = this.PageIndex + 1;
        this.DataChanged = true;
  
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    
    /// <summary>
    /// DataChanged is set first; if either box holds non-numeric text Convert.ToInt32 throws, the
    /// catch sets ErrorOnPage, and PreRender then skips the reload. The page box is one-based,
    /// hence the minus 1.
    /// </summary>
    public virtual void ApplicationsPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
      try
      {
        this.DataChanged = true;
        this.PageSize = Convert.ToInt32(this.ApplicationsPagination.PageSize.Text);
        this.PageIndex =  Convert.ToInt32(this.ApplicationsPagination.CurrentPage.Text) - 1;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    
    /// <summary>
    /// Clicking on the first page changes nothing and leaves DataChanged unset.
    /// </summary>
    public virtual void ApplicationsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        if (this.PageIndex > 0) {
          this.PageIndex = this.PageIndex - 1;
          
          this.DataChanged = true;
        }
        
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    
    
    
    /// <summary>
    /// Clicking a column not in the current sort replaces the whole sort with that column
    /// ascending; clicking a sorted column reverses its direction. Example: with Address ascending,
    /// a click on Address gives descending, and a click on SSN gives SSN ascending only.
    /// </summary>
    public virtual void AddressLabel_Click(object sender, EventArgs args)
    {
    
      OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.Address);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseApplicationsTable.Address, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      
      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same toggle-or-replace rule as AddressLabel_Click, for AvaliableToStart.
    /// </summary>
    public virtual void AvaliableToStartLabel_Click(object sender, EventArgs args)
    {
    
      OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.AvaliableToStart);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseApplicationsTable.AvaliableToStart, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      
      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same toggle-or-replace rule as AddressLabel_Click, for Image.
    /// </summary>
    public virtual void ImageLabel_Click(object sender, EventArgs args)
    {
    
      OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.Image);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseApplicationsTable.Image, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      
      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same toggle-or-replace rule as AddressLabel_Click, for JobOpeningID.
    /// </summary>
    public virtual void JobOpeningIDLabel1_Click(object sender, EventArgs args)
    {
    
      OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.JobOpeningID);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseApplicationsTable.JobOpeningID, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      
      this.DataChanged = true;
    }
    
    /// <summary>
    /// Same toggle-or-replace rule as AddressLabel_Click, for SSN.
    /// </summary>
    public virtual void SSNLabel_Click(object sender, EventArgs args)
    {
    
      OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.SSN);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseApplicationsTable.SSN, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      
      this.DataChanged = true;
    }
    
    /// <summary>
    /// Opens the add page pre-filled from the selected row: ModifyRedirectUrl goes through the page
    /// back to EvaluateExpressions, which fills {PK} from the first checked row or throws the
    /// localized no-selection error, which the catch block turns into a rollback and an alert.
    /// </summary>
    public virtual void ApplicationsCopyButton_Click(object sender, ImageClickEventArgs args) 
    {
      string url = "../Applications/AddApplications.aspx?Applications={PK}";
      bool shouldRedirect = true;
      string errorMessage = null; errorMessage = null;

      try
      {
        DbUtils.StartTransaction();
        
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);
      
        

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) 
      {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
          DbUtils.EndTransaction();
      }

     
      // The redirect happens after the finally block; Response.Redirect(string) ends the response
      // by throwing ThreadAbortException, which inside the try would reach the catch block.
      if (shouldRedirect)   
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
      else if (errorMessage != null && errorMessage != "" && !shouldRedirect)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }

    }
    /// <summary>
    /// Deletes the checked rows at once, inside a transaction; on a page refresh the deletion is
    /// skipped so a resubmitted request does not delete again.
    /// </summary>
    public virtual void ApplicationsDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();

        if (!this.Page.IsPageRefresh) 
        {
          // Passing false deletes immediately and sets DataChanged and ResetData; with no rows
          // checked it throws the localized error, which becomes an alert.
          this.DeleteSelectedRecords(false);
          
        }

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) 
      {
        this.Page.RollBackTransaction(sender);  
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// Same flow as the copy button, aimed at the edit page, so a checked row is required to fill
    /// {PK}.
    /// </summary>
    public virtual void ApplicationsEditButton_Click(object sender, ImageClickEventArgs args) 
    {
      string url = "../Applications/EditApplications.aspx?Applications={PK}";
      bool shouldRedirect = true;
      string errorMessage = null; errorMessage = null;

      try
      {
        DbUtils.StartTransaction();
        
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);
      
        

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) 
      {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
          DbUtils.EndTransaction();
      }

     
      if (shouldRedirect)   
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
      else if (errorMessage != null && errorMessage != "" && !shouldRedirect)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }

    }
    
    /// <summary>
    /// Writes a CSV file to the response using the grid's current filter and sort, with the listed
    /// columns in that order.
    /// </summary>
    public virtual void ApplicationsExportCSVButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        
          
        WhereClause wc = null;
        wc = this.CreateWhereClause();

        OrderBy orderBy = null;
        orderBy = this.CreateOrderBy();
        
        BaseColumn[] columns = new BaseColumn[] { BaseApplicationsTable.FirstName,
          BaseApplicationsTable.LastName,
          BaseApplicationsTable.Address,
          BaseApplicationsTable.City,
          BaseApplicationsTable.State,
          BaseApplicationsTable.ZIP,
          BaseApplicationsTable.EmailAddress,
          BaseApplicationsTable.HomePhone,
          BaseApplicationsTable.WorkPhone,
          BaseApplicationsTable.SSN,
          BaseApplicationsTable.Image,
          BaseApplicationsTable.AvaliableToStart,
          BaseApplicationsTable.JobOpeningID,
          null };
        
        ExportDataToCSV exportToCSV = new ExportDataToCSV(JobApplication.Business.ApplicationsTable.Instance,
          wc, orderBy, columns);
        exportToCSV.Export(this.Page.Response);

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);   
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();  
      }
    }
    /// <summary>
    /// Same filter and sort as the grid; every column uses the "Default" format except
    /// AvaliableToStart, which uses "Short Date".
    /// </summary>
    public virtual void ApplicationsExportExcelButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        
          
        WhereClause wc = null;
        wc = this.CreateWhereClause();

        OrderBy orderBy = null;
        orderBy = this.CreateOrderBy();

        ExportDataToExcel exportToExcel = new ExportDataToExcel(JobApplication.Business.ApplicationsTable.Instance,
          wc, orderBy);

        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.FirstName, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.LastName, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.Address, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.City, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.State, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.ZIP, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.EmailAddress, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.HomePhone, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.WorkPhone, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.SSN, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.Image, "Default"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.AvaliableToStart, "Short Date"));
        exportToExcel.AddColumn(new ExcelColumn(BaseApplicationsTable.JobOpeningID, "Default"));
        
        exportToExcel.Export(this.Page.Response);

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);   
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();  
      }
    }
    public virtual void ApplicationsImportButton_Click(object sender, ImageClickEventArgs args) 
    {
      try
      {
        DbUtils.StartTransaction();
        
        

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) 
      {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
          DbUtils.EndTransaction();
      }
    }
    /// <summary>
    /// The URL has no "{", so EvaluateExpressions never throws the no-selection error for it and
    /// the add page opens with nothing checked.
    /// </summary>
    public virtual void ApplicationsNewButton_Click(object sender, ImageClickEventArgs args) 
    {
      string url = "../Applications/AddApplications.aspx";
      bool shouldRedirect = true;
      string errorMessage = null; errorMessage = null;

      try
      {
        DbUtils.StartTransaction();
        
          url = this.ModifyRedirectUrl(url, "", false);
          url = this.Page.ModifyRedirectUrl(url, "", false);
      
        

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex) 
      {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
          DbUtils.EndTransaction();
      }

     
      if (shouldRedirect)   
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(url);
      }
      else if (errorMessage != null && errorMessage != "" && !shouldRedirect)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }

    }

    /// <summary>
    /// Builds a PDF of all rows matching the grid's filter and sort, reading 5000 at a time, and
    /// sends it as the attachment "Applications.pdf".
    /// </summary>
    public virtual void ApplicationsPDFButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        
          ReportTools.ReportCreator.PDFReport rpt = new ReportTools.ReportCreator.PDFReport();
          rpt.SpecificReportFileName= Page.Server.MapPath("ShowApplicationsTable.ApplicationsPDFButton.report");
          rpt.Title = "Applications";
          rpt.AddColumn(BaseApplicationsTable.FirstName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${FirstName}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.LastName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${LastName}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.Address.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Address}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.City.Name, ReportTools.Shared.ReportEnum.Align.Left, "${City}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.State.Name, ReportTools.Shared.ReportEnum.Align.Left, "${State}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.ZIP.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ZIP}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.EmailAddress.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmailAddress}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.HomePhone.Name, ReportTools.Shared.ReportEnum.Align.Left, "${HomePhone}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.WorkPhone.Name, ReportTools.Shared.ReportEnum.Align.Left, "${WorkPhone}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.SSN.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SSN}", ReportTools.Shared.ReportEnum.Align.Left, 15);
          rpt.AddColumn(BaseApplicationsTable.Image.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Image}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.AvaliableToStart.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AvaliableToStart}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.JobOpeningID.Name, ReportTools.Shared.ReportEnum.Align.Right, "${JobOpeningID}", ReportTools.Shared.ReportEnum.Align.Right, 15);

          // Example: 12000 matches are read as batches 0, 1 and 2 of 5000, 5000 and 2000 rows;
          // after the third, 12000 is no longer below the count and the loop ends.
          int pageRecordSize = 5000;
          int totalRecordRetrieved =0;
          rpt.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
          rpt.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
          BaseApplicationsTable.GetColumnList();
          WhereClause wc = null;
          wc = this.CreateWhereClause();

          OrderBy orderBy = this.CreateOrderBy();
          int recordIndex = 0;
          int totalRecordCount = BaseApplicationsTable.GetRecordCount(wc);

          ApplicationsRecord[] rds = null;
          // retrieve batches of records retrieved (5000 records) as necessary to build the report
                do 
          {
              // recordIndex is a batch number used as the page number, paired with a page size of
              // 5000.
              rds = BaseApplicationsTable.GetRecords(wc, orderBy, recordIndex, pageRecordSize);
                      
              if ((null != rds) && (rds.Length > 0) && wc.RunQuery)
              {
                  foreach (ApplicationsRecord rowData in rds)
              {
                  rpt.AddData("${FirstName}", rowData.Format(BaseApplicationsTable.FirstName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${LastName}", rowData.Format(BaseApplicationsTable.LastName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${Address}", rowData.Format(BaseApplicationsTable.Address), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${City}", rowData.Format(BaseApplicationsTable.City), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${State}", rowData.Format(BaseApplicationsTable.State), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${ZIP}", rowData.Format(BaseApplicationsTable.ZIP), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${EmailAddress}", rowData.Format(BaseApplicationsTable.EmailAddress), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${HomePhone}", rowData.Format(BaseApplicationsTable.HomePhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${WorkPhone}", rowData.Format(BaseApplicationsTable.WorkPhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${SSN}", rowData.Format(BaseApplicationsTable.SSN), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  // Image is added without the width argument the other fields receive.
                  rpt.AddData("${Image}", rowData.Format(BaseApplicationsTable.Image), ReportTools.Shared.ReportEnum.Align.Left);
                  rpt.AddData("${AvaliableToStart}", rowData.Format(BaseApplicationsTable.AvaliableToStart), ReportTools.Shared.ReportEnum.Align.Left, 100);
                  rpt.AddData("${JobOpeningID}", rowData.Format(BaseApplicationsTable.JobOpeningID), ReportTools.Shared.ReportEnum.Align.Right, 100);
                  rpt.WriteRow();
              }
              recordIndex++;
              totalRecordRetrieved += rds.Length;
                  }

              //let's make sure we don't get stuck in a loop if there are no records returned (for example query is asking for WhereClause.RunQuery == false) and the count is set to (erroneusly) to non-zero
          } while ( (null != rds) && (rds.Length > 0) && (totalRecordRetrieved < totalRecordCount) && (wc.RunQuery));

          rpt.Close();
          // The report is closed before its bytes are read, then the bytes are written as an
          // attachment named after the title.
          NetUtils.WriteResponseBinaryAttachment(Page.Response, rpt.Title + ".pdf", rpt.ReportInByteArray, 0, true);

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }    
    /// <summary>
    /// Looks up the grid by its ID on the page, flags a full reload and drops pending deletions
    /// from both session and the field, so rows hidden by deferred deletion are shown again.
    /// </summary>
    public virtual void ApplicationsRefreshButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        ApplicationsTableControl ctl = (ApplicationsTableControl) this.Page.FindControlRecursively("ApplicationsTableControl");
        ctl.ResetData = true;
        ctl.RemoveFromSession(ctl, "DeletedRecordIds");
       ctl.DeletedRecordIds = null;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    /// <summary>
    /// Clears the filters and restores the saved or default sort like ResetControl, but keeps
    /// PageIndex and flags a reload; LoadData clamps the index if the larger result has fewer
    /// pages.
    /// </summary>
    public virtual void ApplicationsResetButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        // Reset the search and filter criterias.
        this.CityFilter.ClearSelection();
        this.StateFilter.ClearSelection();
        this.ApplicationsSearch.Text = "";
        this.AvaliableToStartFromFilter.Text = "";
        this.AvaliableToStartToFilter.Text = "";
        this.CurrentSortOrder.Reset();
        if (this.InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
        
        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    /// <summary>
    /// Same batching as the PDF export, producing a document saved with rpt.save and sent as
    /// "Applications.doc".
    /// </summary>
    public virtual void ApplicationsWordButton_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        
          ReportTools.ReportCreator.WordReport rpt = new ReportTools.ReportCreator.WordReport();
          rpt.SpecificReportFileName= Page.Server.MapPath("ShowApplicationsTable.ApplicationsWordButton.word");
          rpt.Title = "Applications";
          rpt.AddColumn(BaseApplicationsTable.FirstName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${FirstName}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.LastName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${LastName}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.Address.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Address}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.City.Name, ReportTools.Shared.ReportEnum.Align.Left, "${City}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.State.Name, ReportTools.Shared.ReportEnum.Align.Left, "${State}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.ZIP.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ZIP}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.EmailAddress.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmailAddress}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.HomePhone.Name, ReportTools.Shared.ReportEnum.Align.Left, "${HomePhone}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.WorkPhone.Name, ReportTools.Shared.ReportEnum.Align.Left, "${WorkPhone}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.SSN.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SSN}", ReportTools.Shared.ReportEnum.Align.Left, 15);
          rpt.AddColumn(BaseApplicationsTable.Image.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Image}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          rpt.AddColumn(BaseApplicationsTable.AvaliableToStart.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AvaliableToStart}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          rpt.AddColumn(BaseApplicationsTable.JobOpeningID.Name, ReportTools.Shared.ReportEnum.Align.Right, "${JobOpeningID}", ReportTools.Shared.ReportEnum.Align.Right, 15);

          WhereClause wc = null;
          wc = this.CreateWhereClause();

          OrderBy orderBy = this.CreateOrderBy();
          
          int pageRecordSize = 5000;
          int recordIndex = 0;
          int totalRecordRetrieved = 0;

          int totalRecordCount = BaseApplicationsTable.GetRecordCount(wc);
          rpt.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
          rpt.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
          BaseApplicationsTable.GetColumnList();
          ApplicationsRecord[] rds = null;
          // retrieve batches of records retrieved (5000 records) as necessary to build the report
                do 
          {
              rds = BaseApplicationsTable.GetRecords(wc, orderBy, recordIndex, pageRecordSize);
                      
              if ((null != rds) && (rds.Length > 0) && wc.RunQuery)
              {
                  foreach (ApplicationsRecord rowData in rds)
              {
                      rpt.AddData("${FirstName}", rowData.Format(BaseApplicationsTable.FirstName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${LastName}", rowData.Format(BaseApplicationsTable.LastName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${Address}", rowData.Format(BaseApplicationsTable.Address), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${City}", rowData.Format(BaseApplicationsTable.City), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${State}", rowData.Format(BaseApplicationsTable.State), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${ZIP}", rowData.Format(BaseApplicationsTable.ZIP), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${EmailAddress}", rowData.Format(BaseApplicationsTable.EmailAddress), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${HomePhone}", rowData.Format(BaseApplicationsTable.HomePhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${WorkPhone}", rowData.Format(BaseApplicationsTable.WorkPhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${SSN}", rowData.Format(BaseApplicationsTable.SSN), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${Image}", rowData.Format(BaseApplicationsTable.Image), ReportTools.Shared.ReportEnum.Align.Left);
                      rpt.AddData("${AvaliableToStart}", rowData.Format(BaseApplicationsTable.AvaliableToStart), ReportTools.Shared.ReportEnum.Align.Left, 100);
                      rpt.AddData("${JobOpeningID}", rowData.Format(BaseApplicationsTable.JobOpeningID), ReportTools.Shared.ReportEnum.Align.Right, 100);
                      rpt.WriteRow();
                    }
                recordIndex++;
                totalRecordRetrieved += rds.Length;
                }

              // let's make sure we don't get stuck in a loop if there are no records returned (for example query is asking for WhereClause.RunQuery == false) and the count is set to (erroneusly) to non-zero
          } while ( (null != rds) && (rds.Length > 0) && (totalRecordRetrieved < totalRecordCount) && (wc.RunQuery));

           rpt.save();

          NetUtils.WriteResponseBinaryAttachment(Page.Response, rpt.Title + ".doc", rpt.ReportInByteArray, 0, true);

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }        
    /// <summary>
    /// The filter and search buttons only flag a reload; CreateWhereClause reads the controls'
    /// posted values during PreRender.
    /// </summary>
    public virtual void ApplicationsFilterButton_Click(object sender, EventArgs args)
    {
      try
      {
        
        

        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    public virtual void ApplicationsSearchButton_Click(object sender, EventArgs args)
    {
      try
      {
        
        

        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
        
    
    /// <summary>
    /// Changing either dropdown reloads the grid with the new selection.
    /// </summary>
    protected virtual void CityFilter_SelectedIndexChanged(object sender, EventArgs args)
      {
          this.DataChanged = true;
      }

    protected virtual void StateFilter_SelectedIndexChanged(object sender, EventArgs args)
      {
          this.DataChanged = true;
      }


    
        
        
        /// <summary>
        /// Preserved per-row UI state, kept at the same index as the matching DataSource record;
        /// LoadData and AddNewRecords fill it and DataBind hands each entry to its row.
        /// </summary>
        private List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>();
        public System.Collections.Generic.List<System.Collections.Hashtable> UIData
        {
            get
            {
                return this._UIData;
            }
            set
            {
                this._UIData = value;
            }
        }
    
        public int PageSize
        {
            get
            {
                return this._PageSize;
            }
            set
            {
                this._PageSize = value;
            }
        }
    
        public int PageIndex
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
    
        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
            set
            {
                // TotalPages is recomputed only when PageSize is positive; otherwise it keeps its
                // previous value. Example: 23 records at size 10 gives ceil(2.3) = 3 pages, and 0
                // records gives 0.
                if (this.PageSize > 0)
                {
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                }
                this._TotalRecords = value;
            }
        }
    
        public int TotalPages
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
    
        public bool DisplayLastPage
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
    
        public bool DataChanged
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
    
        public bool ResetData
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
    
        public int AddNewRecord
        {
            get
            {
                return this._AddNewRecord;
            }
            set
            {
                this._AddNewRecord = value;
            }
        }
    
        public OrderBy CurrentSortOrder
        {
            get
            {
                return this._CurrentSortOrder;
            }
            set
            {
                this._CurrentSortOrder = value;
            }
        }
    
        public ApplicationsRecord[] DataSource
        {
            get
            {
                return this._DataSource;
            }

            set
            {
                this._DataSource = value;
            }
        }
    
    /// <summary>
    /// Each child-control property searches the control tree by ID on every access, with no
    /// caching; the cast gives null if no control with that ID exists.
    /// </summary>
    public  System.Web.UI.WebControls.LinkButton AddressLabel {
      get {
        return
          (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "AddressLabel");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsCopyButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsCopyButton");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsDeleteButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsDeleteButton");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsEditButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsEditButton");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsExportCSVButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsExportCSVButton");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsExportExcelButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsExportExcelButton");
            }
    }
    
    /// <summary>
    /// Theme buttons are reached through IThemeButton, and Control_Load hooks the Click of their
    /// inner Button.
    /// </summary>
    public IThemeButton ApplicationsFilterButton {
      get {
        return
          (IThemeButton)MiscUtils.FindControlRecursively(this, "ApplicationsFilterButton");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsImportButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsImportButton");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsNewButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsNewButton");
            }
    }
    
    /// <summary>
    /// The pagination control exposes the page buttons and text boxes that BindPaginationControls
    /// sets and the page-size handler reads.
    /// </summary>
    public IPagination ApplicationsPagination {
      get {
        return
          (IPagination)MiscUtils.FindControlRecursively(this, "ApplicationsPagination");
      }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsPDFButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsPDFButton");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsRefreshButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsRefreshButton");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsResetButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsResetButton");
            }
    }
    
    public  System.Web.UI.WebControls.TextBox ApplicationsSearch {
      get {
        return
          (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "ApplicationsSearch");
            }
    }
    
    public IThemeButton ApplicationsSearchButton {
      get {
        return
          (IThemeButton)MiscUtils.FindControlRecursively(this, "ApplicationsSearchButton");
            }
    }
    
    public  System.Web.UI.WebControls.Literal ApplicationsTitle {
      get {
        return
          (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ApplicationsTitle");
            }
    }
    
    public  System.Web.UI.WebControls.CheckBox ApplicationsToggleAll {
      get {
        return
          (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "ApplicationsToggleAll");
            }
    }
    
    public  System.Web.UI.WebControls.ImageButton ApplicationsWordButton {
      get {
        return
          (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsWordButton");
            }
    }
    
    public  System.Web.UI.WebControls.TextBox AvaliableToStartFromFilter {
      get {
        return
          (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "AvaliableToStartFromFilter");
            }
    }
    
    public  System.Web.UI.WebControls.LinkButton AvaliableToStartLabel {
      get {
        return
          (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel");
            }
    }
    
    public  System.Web.UI.WebControls.Literal AvaliableToStartLabel1 {
      get {
        return
          (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel1");
            }
    }
    
    public  System.Web.UI.WebControls.TextBox AvaliableToStartToFilter {
      get {
        return
          (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "AvaliableToStartToFilter");
            }
    }
    
    public  System.Web.UI.WebControls.DropDownList CityFilter {
      get {
        return
          (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "CityFilter");
            }
    }
    
    public  System.Web.UI.WebControls.Literal CityLabel {
      get {
        return
          (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "CityLabel");
            }
    }
    
    public  System.Web.UI.WebControls.Label ContactLabel {
      get {
        return
          (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "ContactLabel");
            }
    }
    
    public  System.Web.UI.WebControls.LinkButton ImageLabel {
      get {
        return
          (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "ImageLabel");
            }
    }
    
    public  System.Web.UI.WebControls.LinkButton JobOpeningIDLabel1 {
      get {
        return
          (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "JobOpeningIDLabel1");
            }
    }
    
    public  System.Web.UI.WebControls.Label NameLabel {
      get {
        return
          (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "NameLabel");
            }
    }
    
    public  System.Web.UI.WebControls.LinkButton SSNLabel {
      get {
        return
          (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "SSNLabel");
            }
    }
    
    public  System.Web.UI.WebControls.DropDownList StateFilter {
      get {
        return
          (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "StateFilter");
            }
    }
    
    public  System.Web.UI.WebControls.Literal StateLabel {
      get {
        return
          (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "StateLabel");
            }
    }

    /// <summary>
    /// Hands URL expansion to the page, passing this control so the page can resolve row-specific
    /// parameters.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }


    /// <summary>
    /// When the URL has parameters for this control, the first checked row supplies the record;
    /// with no row checked and a "{" in the URL it throws the localized no-selection error,
    /// otherwise it evaluates with a null record.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
      if (needToProcess) {
        ApplicationsTableControlRow recCtl = this.GetSelectedRecordControl();
        if (recCtl == null && url.IndexOf("{") >= 0) {
           // Localization.
           throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
        
        ApplicationsRecord rec = null;
        if (recCtl != null)
        {
          rec = recCtl.GetRecord();
        }
        
        return EvaluateExpressions(url, arg, rec, bEncrypt);
      }
      return url;
    }

    /// <summary>
    /// Position of the first checked row in repeater order, or -1 when none is checked.
    /// </summary>
    public virtual int GetSelectedRecordIndex()
    {
      int counter = 0;
      foreach (ApplicationsTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.ApplicationsRecordRowSelection.Checked)
        {
          return counter;
        }
        counter += 1;
      }
      return -1;
    }
          
    /// <summary>
    /// With several rows checked only the first in repeater order is used.
    /// </summary>
    public virtual ApplicationsTableControlRow GetSelectedRecordControl()
    {
      ApplicationsTableControlRow[] selectedList = this.GetSelectedRecordControls();
      if (selectedList.Length == 0)
      {
        return null;
      }
      else
      {
        return selectedList[0];
      }
    }

    /// <summary>
    /// Returns an empty array, not null, when nothing is checked; 25 is only the list's starting
    /// capacity.
    /// </summary>
    public virtual ApplicationsTableControlRow[] GetSelectedRecordControls()
    {
      
      ArrayList selectedList = new ArrayList(25);
      foreach (ApplicationsTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.ApplicationsRecordRowSelection.Checked)
        {
          selectedList.Add(recControl);
        }
      }
      return (ApplicationsTableControlRow[])selectedList.ToArray(typeof(ApplicationsTableControlRow));
    }

      /// <summary>
      /// With deferDeletion the checked rows are hidden and unchecked and existing ones are queued
      /// for SaveData; without it each row is deleted at once and a full reload is flagged. No
      /// checked rows throws the localized no-selection error.
      /// </summary>
      public virtual void DeleteSelectedRecords(bool deferDeletion)
      {
        ApplicationsTableControlRow[] recList = this.GetSelectedRecordControls();
        if (recList.Length == 0) {
             // Localization.
             throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }

        foreach (ApplicationsTableControlRow recCtl in recList)
        { 
            if (deferDeletion)
            {
              if (!recCtl.IsNewRecord)
              {
                this.AddToDeletedRecordIds(recCtl);
              }
              recCtl.Visible = false;
              
              recCtl.ApplicationsRecordRowSelection.Checked = false;
            }
            else
            {
              
              recCtl.Delete();
              this.DataChanged = true;
              this.ResetData = true;
            }
        }
      }
      
      /// <summary>
      /// Row controls in repeater order, which matches DataSource order; it returns null rather
      /// than an empty array when the repeater is not found.
      /// </summary>
      public ApplicationsTableControlRow[] GetRecordControls()
      {
        ArrayList recControlsArrayList = new ArrayList();

        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater) this.FindControl("ApplicationsTableControlRepeater");
      
        if (rep == null) {
          return null;
        }
      
        foreach (RepeaterItem repItem in rep.Items)
        {
          ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)(repItem.FindControl("ApplicationsTableControlRow"));
          recControlsArrayList.Add(recControl);
        }
            
        return (ApplicationsTableControlRow[])recControlsArrayList.ToArray(typeof(ApplicationsTableControlRow));
      }
      
        /// <summary>
        /// Hides the base Page with a cast on every access; a host page that is not a
        /// BaseApplicationPage makes the cast throw InvalidCastException.
        /// </summary>
        public BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }
      }
}
