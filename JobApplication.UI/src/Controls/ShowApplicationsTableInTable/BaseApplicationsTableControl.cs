/*
 * Runs a paged grid of application records: it restores filters, sort and paging from session and
 * view state, builds a WhereClause from the name search, start-date range and city and state
 * lists, fetches one page from ApplicationsTable and binds it to a repeater of rows. Paging,
 * filter and reset handlers only change state such as PageIndex, DataChanged or ResetData;
 * Control_PreRender then reloads and rebinds when a flag is set. Other handlers delete checked
 * rows, redirect to add or edit pages and export the filtered rows, each in a DbUtils transaction,
 * and the search box gets type-ahead suggestions.
 */
#region "Imports"

using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
/// <summary>
/// Most members are virtual so a subclass can replace single steps, such as where-clause building,
/// suggestion formatting or one button's action, without copying the rest of the load and bind
/// cycle.
/// </summary>
public class BaseApplicationsTableControl : BaseApplicationTableControl
{
        
        /// <summary>
        /// The three lifecycle handlers are hooked in the constructor so they are in place before
        /// ASP.NET raises Init for the control. The work is split across them in order: Init
        /// restores saved state, Load wires the buttons, and PreRender loads and binds the data
        /// after any postback event has changed that state.
        /// </summary>
        public BaseApplicationsTableControl()
        {
            this.Init += new System.EventHandler(this.Control_Init);
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new System.EventHandler(this.Control_PreRender);
        }

        #region "Event Handlers"

        /// <summary>
        /// Runs before view state is loaded. On the first request it copies saved filter values
        /// from session into the controls; on every request it then takes sort order, page size and
        /// page index from session and removes those session entries. On postbacks LoadViewState
        /// runs after this method and replaces sort, page index and page size with the values from
        /// the previous response.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the filter events
            this.CityFilter.SelectedIndexChanged += new System.EventHandler(this.CityFilter_SelectedIndexChanged);
            // The city and state lists report a change by setting DataChanged, which is what makes
            // Control_PreRender requery with the new selection.
            this.StateFilter.SelectedIndexChanged += new System.EventHandler(this.StateFilter_SelectedIndexChanged);

      // On the first request only, a saved search text is copied into the box; a null or empty
      // saved value leaves the box as the markup set it. The four blocks below follow the same
      // pattern for the date boxes and the two lists.
      if(!this.Page.IsPostBack)
      {
        string savedValue = "";
        if(this.InSession(this.ApplicationsSearch))
        {
          savedValue = this.GetFromSession(this.ApplicationsSearch);
        }
        if(savedValue != null && savedValue != "")
        {
          this.ApplicationsSearch.Text = savedValue;
        }
      }
        
      if(!this.Page.IsPostBack)
      {
        string savedValue = "";
        if(this.InSession(this.AvaliableToStartFromFilter))
        {
          savedValue = this.GetFromSession(this.AvaliableToStartFromFilter);
        }
        if(savedValue != null && savedValue != "")
        {
          this.AvaliableToStartFromFilter.Text = savedValue;
        }
      }
        
      if(!this.Page.IsPostBack)
      {
        string savedValue = "";
        if(this.InSession(this.AvaliableToStartToFilter))
        {
          savedValue = this.GetFromSession(this.AvaliableToStartToFilter);
        }
        if(savedValue != null && savedValue != "")
        {
          this.AvaliableToStartToFilter.Text = savedValue;
        }
      }
        
      if(!this.Page.IsPostBack)
      {
        string savedValue = "";
        if(this.InSession(this.CityFilter))
        {
          savedValue = this.GetFromSession(this.CityFilter);
        }
        if(savedValue != null && savedValue != "")
        {
          // The list has no items yet at Init, because PopulateCityFilter fills it later during
          // DataBind. Adding the saved value as its own item lets it be selected now, and keeps
          // the choice in the control after ClearControlsFromSession removes the session copy at
          // the end of this method.
          this.CityFilter.Items.Add(new ListItem(savedValue, savedValue));
          this.CityFilter.SelectedValue = savedValue;
        }
      }
        
      if(!this.Page.IsPostBack)
      {
        string savedValue = "";
        if(this.InSession(this.StateFilter))
        {
          savedValue = this.GetFromSession(this.StateFilter);
        }
        if(savedValue != null && savedValue != "")
        {
          // Same as the city list: the saved state is added as a one-item choice so it can be
          // selected before PopulateStateFilter rebuilds the list during DataBind.
          this.StateFilter.Items.Add(new ListItem(savedValue, savedValue));
          this.StateFilter.SelectedValue = savedValue;
        }
      }
        

            // initialze the sort columns collection and sort direction arrays
            
        if (this.InSession(this, "Order_By"))
        {
          // The sort order is stored in session as XML under "Order_By"; without it a new
          // OrderBy(true, true) is used, the same default that ResetControl, the reset button and
          // LoadViewState fall back to.
          this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        }
        else
        {
          this.CurrentSortOrder = new OrderBy(true, true);
        }
      

            // Session values are strings, so they are parsed here, and Convert.ToInt32 throws
            // FormatException if a stored value isn't numeric. With nothing stored the grid starts
            // at page index 0 with 10 rows per page.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Removes the same keys that SaveControlsToSession writes, including DeletedRecordIds.
            // It has to come after every read above, which would otherwise find nothing.
            this.ClearControlsFromSession();
        }


        /// <summary>
        /// Runs on every request, before postback events are raised, so the handlers wired here
        /// exist in time for the click that caused the postback. It first copies the current filter
        /// values into the _Ajax session entries that the four-argument CreateWhereClause reads for
        /// type-ahead lookups.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Show confirmation message on Click
            this.SaveControlsToSession_Ajax();
            
      // The client-side confirm returns false when the user cancels, which stops the button's
      // postback, so ApplicationsDeleteButton_Click runs only after confirmation. The message
      // comes from the DeleteConfirm resource and is placed inside single quotes in the script.
      this.ApplicationsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
        

            // Register handlers for the pagination controls
            this.ApplicationsPagination.FirstPage.Click += new ImageClickEventHandler(this.ApplicationsPagination_FirstPage_Click);
            // The pagination handlers only change PageIndex, PageSize or DisplayLastPage and set
            // DataChanged; the fetch itself happens later through LoadData in Control_PreRender.
            this.ApplicationsPagination.LastPage.Click += new ImageClickEventHandler(this.ApplicationsPagination_LastPage_Click);
            this.ApplicationsPagination.NextPage.Click += new ImageClickEventHandler(this.ApplicationsPagination_NextPage_Click);
            this.ApplicationsPagination.PageSizeButton.Click += new EventHandler(this.ApplicationsPagination_PageSizeButton_Click);
            this.ApplicationsPagination.PreviousPage.Click += new ImageClickEventHandler(this.ApplicationsPagination_PreviousPage_Click);
            
      this.ApplicationsCopyButton.Click += new ImageClickEventHandler(this.ApplicationsCopyButton_Click);
            this.ApplicationsDeleteButton.Click += new ImageClickEventHandler(this.ApplicationsDeleteButton_Click);
            this.ApplicationsEditButton.Click += new ImageClickEventHandler(this.ApplicationsEditButton_Click);
            this.ApplicationsExportCSVButton.Click += new ImageClickEventHandler(this.ApplicationsExportCSVButton_Click);
            this.ApplicationsExportExcelButton.Click += new ImageClickEventHandler(this.ApplicationsExportExcelButton_Click);
            
        // The import page is opened in a pop-up instead of by postback: the onClick script opens
        // the encrypted URL in a 700 by 500 window centred on the screen and returns false, so the
        // browser doesn't submit the form. For an available height of 1080 pixels the window top
        // is (1080 - 500) / 2 = 290.
        this.ApplicationsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Applications";
        this.ApplicationsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(this.ApplicationsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
        this.ApplicationsImportButton.Click += new ImageClickEventHandler(this.ApplicationsImportButton_Click);
      
            this.ApplicationsNewButton.Click += new ImageClickEventHandler(this.ApplicationsNewButton_Click);
            this.ApplicationsPDFButton.Click += new ImageClickEventHandler(this.ApplicationsPDFButton_Click);
            this.ApplicationsRefreshButton.Click += new ImageClickEventHandler(this.ApplicationsRefreshButton_Click);
            this.ApplicationsResetButton.Click += new ImageClickEventHandler(this.ApplicationsResetButton_Click);
            this.ApplicationsWordButton.Click += new ImageClickEventHandler(this.ApplicationsWordButton_Click);
            // The filter and search buttons are theme buttons, so the click handler is attached to
            // their inner Button rather than to the wrapper.
            this.ApplicationsFilterButton.Button.Click += new EventHandler(this.ApplicationsFilterButton_Click);
            this.ApplicationsSearchButton.Button.Click += new EventHandler(this.ApplicationsSearchButton_Click);
        }

        #endregion

        #region "Methods"
    
        
      /// <summary>
      /// Fills DataSource for the current page. The order matters: the where clause decides whether
      /// to query at all, the record count sets TotalRecords and through it TotalPages, PageIndex
      /// is clamped to that range, and only then are records fetched. AddNewRecords runs last on
      /// every path so blank or unsaved rows are placed in front of the fetched ones.
      /// </summary>
      public virtual void LoadData()
      {
        try
        {
          // Create the where clause
          WhereClause wc = this.CreateWhereClause();
          // A where clause with RunQuery false means no query runs: the grid gets an empty typed
          // array, still topped with any new rows, and TotalRecords and TotalPages keep their
          // values from the previous load.
          if(wc!= null && !wc.RunQuery)
          {
            ArrayList al = new ArrayList(0);
            Type recType = typeof(ApplicationsRecord);
            this.DataSource = (ApplicationsRecord[])(al.ToArray(recType));
            this.AddNewRecords();
            return;
          }
          // Create the order by clause
          OrderBy orderBy = this.CreateOrderBy();

          this.GetPageSize();

          // Get the total number of records
          this.TotalRecords = ApplicationsTable.GetRecordCount(wc);

          // adjust the PageIndex in case the number of records changed
          if(TotalPages <= 0 || PageIndex < 0)
          {
            // With no pages (zero records) or a negative index the grid falls back to the first
            // page.
            PageIndex = 0;
          }
          else if (DisplayLastPage || PageIndex >= TotalPages)
          {
            // Clamps indexes past the end, for example after a filter reduces the rows. With 25
            // records and 10 per page TotalPages is 3, so a PageIndex of 5, or a last-page
            // request, becomes 2.
            PageIndex = TotalPages - 1;
          }

          // Get the records
          if (TotalRecords <= 0)
          {
            // No matching records: an empty typed array is used so DataBind and AddNewRecords
            // still work with a non-null DataSource.
            ArrayList al = new ArrayList(0);
            Type recType = typeof(ApplicationsRecord);
            this.DataSource = (ApplicationsRecord[])(al.ToArray(recType));
          }
          else if(this.AddNewRecord > 0)
          {
            // When new blank rows are requested the grid isn't requeried. The records already
            // shown are rebuilt from their row controls together with the user's unsaved edits
            // (GetUIData), and each row's preserved UI data goes into UIData at the same position
            // as its record.
            ArrayList al = new ArrayList(0);
            // copy all existing records.
            foreach (ApplicationsTableControlRow rc in this.GetRecordControls())
            {
              // Rows that are still new are skipped here because AddNewRecords collects them again
              // from the repeater and puts them in front.
              if(!rc.IsNewRecord)
              {
                rc.DataSource = rc.GetRecord();
                rc.GetUIData();
                al.Add(rc.DataSource);
                this.UIData.Add(rc.PreservedUIData());
              }
            }
            
            Type recType = typeof(ApplicationsRecord);
            this.DataSource = (ApplicationsRecord[])(al.ToArray(recType));
          }
          else
          {
            // Normal case: one page of records, with PageIndex zero-based and PageSize the number
            // of rows.
            this.DataSource = ApplicationsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
          }
          this.AddNewRecords();

      // Clears the select-all checkbox, since the rows it referred to have been replaced.
      this.ApplicationsToggleAll.Checked = false;
        }
        catch(Exception ex)
        {
          // Report the error message to the user
          String ErrMessage = ex.Message;
          if(ex.InnerException != null)
          {
            ErrMessage += " InnerException: " + ex.InnerException.Message;
          }
          // Rethrows with the inner exception's message appended: an outer message "A" with inner
          // message "B" becomes "A InnerException: B", which Control_PreRender shows in its alert.
          throw new Exception(ErrMessage, ex.InnerException);
        }
      }

      /// <summary>
      /// Empty hook called last in DataBind, after all rows and labels are set, for controls whose
      /// text is computed from the bound data.
      /// </summary>
      public virtual void SetFormulaControls()
      {
      }

      /// <summary>
      /// Binds DataSource to the repeater and then to each row. It returns right after
      /// base.DataBind when DataSource is null, which is the case until LoadData has run, and then
      /// the label and filter setters below are skipped too.
      /// </summary>
      public override void DataBind()
       {
         base.DataBind();
              
        // Make sure that the DataSource is initialized.
           if (this.DataSource == null) {
            return;
           }

        // Asks the page to fetch the JobOpeningID foreign-key data for every record in DataSource
        // in one call, before any row binds.
        this.PreFetchForeignKeyValues();

           // Setup the pagination controls.
           BindPaginationControls();

      // Populate the repeater control
           Repeater rep = (Repeater)this.FindControl("ApplicationsTableControlRepeater");
           // A template without the repeater leaves the pagination bound but no rows, labels or
           // filter lists set.
           if (rep == null) {
             return;
           }
           // Bind the repeater with the list of records to expand the UI.
           rep.DataSource = this.DataSource;
           rep.DataBind();

           // Setup the ApplicationsTableControlRows to refect the deleted records.
           int index = 0;
           // Rows and DataSource share one index: repeater item n gets DataSource[n] and, when
           // present, UIData[n], the values typed before the last rebuild. AddNewRecords inserts
           // into both lists at the front, which keeps them in step.
           foreach (RepeaterItem repItem in rep.Items) {
            ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
            recControl.DataSource = this.DataSource[index];
            if(this.UIData.Count > index)
            {
              recControl.PreviousUIData = this.UIData[index];
            }
            recControl.DataBind();
            // Rows whose id is in DeletedRecordIds are bound but hidden until SaveData deletes
            // them for real.
            recControl.Visible = !this.InDeletedRecordIds(recControl);
            index += 1;
           }

        // Label and filter setters run after the rows so overrides can use the bound data;
        // SetCityFilter and SetStateFilter refill the drop-downs from the database on every bind.
        this.SetApplicantDetails();
        this.SetApplicationsSearch();
        this.SetAvaliableToStartLabel();
        this.SetChildTableLabel();
        this.SetCityFilter();
        this.SetCityLabel();
        this.SetStateFilter();
        this.SetStateLabel();
         this.SetFormulaControls();
      }

      public void PreFetchForeignKeyValues() {
            if (this.DataSource == null) {
            return;
            }
            this.Page.PregetDfkaRecords(ApplicationsTable.JobOpeningID, DataSource);
            }
      /// <summary>
      /// Registers the four buttons whose handlers send a file back (CSV, Excel, PDF, Word) as
      /// postback triggers, so their clicks post the whole page and the file can be written to the
      /// response. Control_PreRender calls it on every request.
      /// </summary>
      public virtual void RegisterPostback()
      {
         this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsExportCSVButton"));
         this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsExportExcelButton"));
         this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsPDFButton"));
         this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsWordButton"));
      }   
      /// <summary>
      /// Evaluates a formula with this control as calling context and an optional record as data. A
      /// null result becomes an empty string; otherwise the value is formatted with the given
      /// format string, or with ToString when format is null. The shorter overloads pass null for
      /// the record and the format.
      /// </summary>
      public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
      {
          FormulaEvaluator fe = new FormulaEvaluator();
          fe.DataSource = dataSourceForEvaluate;
          fe.CallingControl = this;

          object result = fe.Evaluate(formula);
          if(result == null)
          {
            return "";
          }
          else if(format != null)
          {
            return BaseFormulaUtils.Format(result, format);
          }
          else
          {
            return result.ToString();
          }
      }
      
      public virtual string EvaluateFormula(string formula)
      {
        return this.EvaluateFormula(formula, null, null);
      }
      
      public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
      {
        return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
      }

      public string ParentSelectedKeyValue
      {
        get {
          return parentSelectedKeyValue;
        }
        set {
          parentSelectedKeyValue = value;
        }
      }
      
      /// <summary>
      /// Per-row values preserved across rebuilds, indexed like DataSource; DataBind hands entry n
      /// to row n as PreviousUIData.
      /// </summary>
      public System.Collections.Generic.List<System.Collections.Hashtable> UIData
      {
        get {
          return _UIData;
        }
        set {
          _UIData = value;
        }
      }
      

      // To customize, override this method in ApplicationsTableControl.
      public virtual void ResetControl()
      {
        // Clears every filter, reloads the sort order and returns to the first page, but doesn't
        // set DataChanged, so the caller decides whether a reload follows. Reset() runs on the
        // current object before it is replaced; CreateOrderBy returns that same instance, so
        // anything still holding it sees the reset.
        this.CityFilter.ClearSelection();
        this.StateFilter.ClearSelection();
        this.ApplicationsSearch.Text = "";
        this.AvaliableToStartFromFilter.Text = "";
        this.AvaliableToStartToFilter.Text = "";
        // To customize, initialize the sort direction and sort fields.
        
            
        this.CurrentSortOrder.Reset();
        if (this.InSession(this, "Order_By"))
        {
          this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        }
        else
        {
          this.CurrentSortOrder = new OrderBy(true, true);
        }
      
        this.PageIndex = 0;
      }
      
      /// <summary>
      /// Enables the buttons from PageIndex and TotalPages. With 3 pages and PageIndex 0, First and
      /// Previous are off and Last and Next on; at PageIndex 2 it is the reverse. With one page all
      /// four are off, because 0 equals TotalPages - 1.
      /// </summary>
      protected virtual void BindPaginationControls()
      {
        // Setup the pagination controls
        this.ApplicationsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
        this.ApplicationsPagination.LastPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
        // With zero pages TotalPages - 1 is -1, which PageIndex 0 never equals, so Last and Next
        // are switched off explicitly here.
        if (TotalPages == 0)
        {
          this.ApplicationsPagination.LastPage.Enabled = false;
        }
        this.ApplicationsPagination.NextPage.Enabled = !(this.PageIndex == (this.TotalPages -1));
        if (this.TotalPages == 0)
        {
          this.ApplicationsPagination.NextPage.Enabled = false;
        }
        this.ApplicationsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
        if(this.TotalPages > 0)
        {
          // The page number shown is one-based (PageIndex 0 shows 1) and an empty grid shows 0;
          // the page-size button handler subtracts 1 when it reads this box back.
          this.ApplicationsPagination.CurrentPage.Text = (System.Convert.ToInt32(this.PageIndex) + 1).ToString();
        }
        else
        {
          this.ApplicationsPagination.CurrentPage.Text = "0";
        }
        this.ApplicationsPagination.PageSize.Text = this.PageSize.ToString();
        this.ApplicationsPagination.TotalItems.Text = this.TotalRecords.ToString();
        this.ApplicationsPagination.TotalPages.Text = this.TotalPages.ToString();
      }
      
      /// <summary>
      /// Writes the grid back: rows listed in DeletedRecordIds are deleted, other visible rows are
      /// saved, and hidden rows not marked deleted are skipped. DataChanged and ResetData then make
      /// Control_PreRender requery, and ResetData keeps AddNewRecords from carrying rows over as
      /// unsaved ones.
      /// </summary>
      public virtual void SaveData()
      {
        foreach (ApplicationsTableControlRow recordControl in this.GetRecordControls())
        {
          if (this.InDeletedRecordIds(recordControl)) {
            recordControl.Delete();
          }
          else if (recordControl.Visible) {
            recordControl.SaveData();
          }
        }
        this.DataChanged = true;
        this.ResetData = true;
        // Following for label columns (which are not updateable and get marked as empty)
        foreach (ApplicationsTableControlRow recordControl in this.GetRecordControls())
        {
          // Every row is marked as no longer new so a following AddNewRecords doesn't copy it as
          // an unsaved record.
          recordControl.IsNewRecord = false;
        }

              // The deletions are done, so the pending list is cleared; SaveViewState then stores
              // null for it.
              this.DeletedRecordIds = null;
      }
      
      /// <Summary>
      /// Returns the sort expression that describes the sort order for the grid
      /// </Summary>
      public virtual OrderBy CreateOrderBy()
      {
            // Returns the live CurrentSortOrder object rather than a copy, so changes made through
            // the result change the grid's sort too.
            return this.CurrentSortOrder;
      }
      
      /// <summary>
      /// Builds the filter from the controls: name search, a date range on AvaliableToStart, and
      /// exact city and state matches, all joined with AND. Each part is added only when
      /// MiscUtils.IsValueSelected accepts the control's value. LoadData and every export call
      /// this, so exports follow the filters on screen.
      /// </summary>
      public virtual WhereClause CreateWhereClause()
      {
        
    ApplicationsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // CreateWhereClause() Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.

        if (MiscUtils.IsValueSelected(this.ApplicationsSearch))
        {
          // This if structure strips off the three periods that were inserted as an autocomplete tell.
          if(this.ApplicationsSearch.Text.StartsWith("..."))
          {
            // Suggestions from FormatSuggestions may be cut with "..." at either end; the marks
            // are removed from the textbox itself, so "...Smith" becomes "Smith" both in the query
            // and on screen. Surrounding spaces stay here, while the four-argument overload trims.
            this.ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(3, ApplicationsSearch.Text.Length -3);
          }
          if(this.ApplicationsSearch.Text.EndsWith("..."))
          {
            this.ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(0, ApplicationsSearch.Text.Length -3);
          }
          
          String searchString = MiscUtils.GetSelectedValue(this.ApplicationsSearch, this.GetFromSession(this.ApplicationsSearch));
          // The Databased Defined Search Fields for the autocomplete box are:
          // FirstName
          // LastName
          if (MiscUtils.IsValueSelected(this.ApplicationsSearch)) {
            WhereClause searchWhereClause = new WhereClause();
            // The two conditions are ORed inside their own clause and that clause is ANDed into
            // wc, giving (FirstName contains s OR LastName contains s) AND the other filters.
            searchWhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchString, true, false);
            searchWhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, searchString, true, false);
            wc.iAND(searchWhereClause);
          }
        }
        
        if (MiscUtils.IsValueSelected(this.AvaliableToStartFromFilter)) {
          string dateString = MiscUtils.GetSelectedValue(this.AvaliableToStartFromFilter, GetFromSession(this.AvaliableToStartFromFilter));
          // The From date is parsed in format "G", reduced to its date part and given " 00:00:00",
          // so any time of day typed in is dropped and the range starts at midnight of the chosen
          // day.
          System.DateTime dateTime = BaseClasses.Data.DateParser.ParseDate(dateString, "G");
          dateString = dateTime.ToShortDateString() + " 00:00:00";
          wc.iAND(ApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, dateString, false, false);
        }
        
        if (MiscUtils.IsValueSelected(this.AvaliableToStartToFilter)) {
          string dateString = MiscUtils.GetSelectedValue(this.AvaliableToStartToFilter, GetFromSession(this.AvaliableToStartToFilter));
          // The To date gets " 23:59:59" so records later on that last day still fall inside the
          // inclusive range.
          dateString = BaseClasses.Data.DateParser.ParseDate(dateString, "G").ToShortDateString() +" 23:59:59";
          wc.iAND(ApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, dateString, false, false);
        }
        
        if (MiscUtils.IsValueSelected(this.CityFilter)) {
          // City and state must equal the selected list value exactly.
          wc.iAND(ApplicationsTable.City, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.CityFilter, GetFromSession(this.CityFilter)), false, false);
        }
        
        if (MiscUtils.IsValueSelected(this.StateFilter)) {
          wc.iAND(ApplicationsTable.State, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.StateFilter, GetFromSession(this.StateFilter)), false, false);
        }
        return wc;

      }
      	


		/// <summary>
		/// Builds the same kind of filter from a given search text and from session instead of from
		/// controls, so GetAutoCompletionList_ApplicationsSearch can call it with just the typed
		/// prefix. The date and list values are read from session keys made of the session id, the
		/// page path stored under "AppRelativeVirtualPath" and the _Ajax names that
		/// SaveControlsToSession_Ajax writes.
		/// </summary>
		public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
		{
		  
    ApplicationsTable.Instance.InnerFilter = null;
		  WhereClause wc = new WhereClause();
		  // CreateWhereClause() Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected search criteria.
       
		  string path = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
		  
	      // Name conditions are added only when the text comes from the ApplicationsSearch box;
	      // any other fromSearchControl value gives date and list filters alone.
	      if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "ApplicationsSearch")
	       {
	         String searchString = searchText;
	       // This if structure strips off the three periods that were inserted as an autocomplete tell.
	      if(searchText.StartsWith("..."))
	      {
	      searchString = searchText.Substring(3, searchText.Length -3);
	      }
	      if(searchText.EndsWith("..."))
	      {
	      searchString = searchText.Substring(0, searchText.Length -3);
	      }
          // Trim the search string.
		  searchString = searchString.Trim();
	       
	       
          // The Databased Defined Search Fields for the autocomplete box are:
          // FirstName
          // LastName
          if (MiscUtils.IsValueSelected(searchText)) {
            WhereClause searchWhereClause = new WhereClause();
            // In "WordsStartingWithSearchString" mode each name matches when it starts with the
            // text, or through a Contains test whose text has the separator string in front, for
            // words later in the name; any other mode uses a plain Contains test. The mode is
            // compared in lower case, so its casing doesn't matter.
            if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
            {
            searchWhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Starts_With, searchString, true, false);
            searchWhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchString, true, false);
            searchWhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Starts_With, searchString, true, false);
            searchWhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchString, true, false);
            }
            else
            {
            searchWhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchString, true, false);
            searchWhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, searchString, true, false);
            }
            
            wc.iAND(searchWhereClause);
          }
        }
      
     
        // The cast yields null when the entry is absent; the condition is added only when
        // IsValueSelected accepts the value, and present values follow the same date and equality
        // rules as the control-based overload.
        string searchFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + path + "AvaliableToStartFromFilter_Ajax"];
        if (MiscUtils.IsValueSelected(searchFilter)) 
        {
          string dateString = searchFilter;
          System.DateTime dateTime = BaseClasses.Data.DateParser.ParseDate(dateString, "G");
          dateString = dateTime.ToShortDateString() + " 00:00:00";
          wc.iAND(ApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, dateString, false, false);
        }
       
        searchFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + path + "AvaliableToStartToFilter_Ajax"];
        if (MiscUtils.IsValueSelected(searchFilter)) 
        {
          string dateString = searchFilter;
          dateString = BaseClasses.Data.DateParser.ParseDate(dateString, "G").ToShortDateString() + " 23:59:59";
          wc.iAND(ApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, dateString, false, false);
        }
       
        searchFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + path + "CityFilter_Ajax"];
        if (MiscUtils.IsValueSelected(searchFilter)) 
        {
          wc.iAND(ApplicationsTable.City, BaseFilter.ComparisonOperator.EqualsTo, searchFilter, false, false);
        }
       
        searchFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + path + "StateFilter_Ajax"];
        if (MiscUtils.IsValueSelected(searchFilter)) 
        {
          wc.iAND(ApplicationsTable.State, BaseFilter.ComparisonOperator.EqualsTo, searchFilter, false, false);
        }
      return wc;
      }
      	



      /// <summary>
      /// Returns up to count suggestions for prefixText, each a quoted and possibly shortened first
      /// or last name, sorted and without duplicates. Records are read in pages of 100 (page index
      /// i) for at most 5 pages, so no more than 500 records are examined; reading stops early once
      /// enough suggestions exist or a page comes back short. Each name is checked again in code
      /// after the query.
      /// </summary>
      public virtual string[] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)
      {
      ArrayList resultList = new ArrayList();
      ApplicationsRecord[] recs = null;
      // We will get an approximate amount of records given what is being searched in the dynamic data.
      // Searching by columns in dynamic data is very inefficient and will not give us an exact number of records the 1st time
      // we do a search. Setting the below i and i < x to do multiple searches will return the proper amount of records.
      int i = 0;
      // Words-starting mode, with "[!a-zA-Z0-9]" as the separator text for the database filter;
      // FormatSuggestions is given "[^a-zA-Z0-9]", the .NET regex class for one non-alphanumeric
      // character.
      WhereClause wc = CreateWhereClause(prefixText, "ApplicationsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]"
  );
      for(; resultList.Count < count && i < 5; i++)
      {
       recs =  ApplicationsTable.GetRecords(wc, null, i, 100);
       string result = "";
       
       foreach (ApplicationsRecord rec in recs)
       {
       if(resultList.Count >= count)
       {
       break;
       }
       //FirstName
       result = rec.Format(ApplicationsTable.FirstName);
       // Both sides are upper-cased in the current culture for a case-insensitive check. When a
       // first-name suggestion is added, continue skips the same record's last name; if the first
       // name doesn't match or adds only a duplicate, the last name is tried.
       if(result != null && result.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
       {
       bool preventDupsAndFormat = this.FormatSuggestions(prefixText, result, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
       if(preventDupsAndFormat == true)
       {
       continue;
       }
       }
       //LastName
       result = rec.Format(ApplicationsTable.LastName);
       if(result != null && result.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
       {
       bool preventDupsAndFormat = this.FormatSuggestions(prefixText, result, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
       }
       
       }
       // A page with fewer than 100 records is the last one, so no further request is made.
       if(recs.Length < 100) break;
      }
      
      // The entries are sorted with the default comparer; every entry carries the same surrounding
      // quotes, so the order follows the text inside them.
      resultList.Sort();
      string[] results = new string[resultList.Count];
      Array.Copy(resultList.ToArray(), results, resultList.Count);
      return results;
      } //End of GetAutoCompletionList method.
      
      /// <summary>
      /// Decides whether resultItem matches prefixText under the search mode, shortens it to about
      /// columnLength characters around the match, removes line breaks, wraps it in double quotes
      /// and adds it to resultList unless an equal entry is already there. Returns true only when
      /// it added an entry. textInQuestion starts as the match position and is moved to where the
      /// shown text should begin.
      /// </summary>
      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText,
      string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
      {
      // Case-insensitive position of the prefix, -1 when absent;
      // GetAutoCompletionList_ApplicationsSearch calls only after confirming the value contains
      // the prefix, so there it is 0 or more.
      int textInQuestion = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
      string substringToDisplayInSearchList = null;
      bool preventDuplicatesAndFormat = false;
      bool wordsStartingWithSearchStringMatch = false;
      
      //This if block is looking for words that start with our search string.
      if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && textInQuestion != 0)
      {
      // In words-starting mode a match that isn't at the start of the value must follow a
      // separator. For "John Smith" and "smi" the regex "[^a-zA-Z0-9]smi" matches " Smi" at 4, the
      // space, which becomes the display start.
      Regex AutoTypeAheadWordSeparatorsRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      if(AutoTypeAheadWordSeparatorsRegex.IsMatch(resultItem))
      {
      textInQuestion = AutoTypeAheadWordSeparatorsRegex.Match(resultItem).Index;
      wordsStartingWithSearchStringMatch = true;
      }
      
      // If the character found isn't a space, as with "Mary-Ann" and "ann" (a "-" at 4), the
      // second regex adds \S* to take in the whole non-space word, here matching from 0, so the
      // suggestion shows "Mary-Ann" in full.
      if(resultItem[textInQuestion].ToString() != " ")
      {
      Regex findWordsThatDontStartWithAutoTypeAheadWordSeparator = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      if(findWordsThatDontStartWithAutoTypeAheadWordSeparator.IsMatch(resultItem))
      {
      textInQuestion = findWordsThatDontStartWithAutoTypeAheadWordSeparator.Match(resultItem).Index;
      wordsStartingWithSearchStringMatch = true;
      }
      }
      }
      
      // The value is shown when the match is at the very start, when a word-start match was found
      // above, or in "AnywhereInString" mode; otherwise nothing is added and false is returned. In
      // words-starting mode "mary" against "Rosemary" ends here, since neither regex matches.
      if(textInQuestion == 0 || wordsStartingWithSearchStringMatch == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
      // AtBeginningOfMatchedString shows the value from the display start; in AnywhereInString
      // mode that start is first moved back to the beginning of the word holding the match.
      if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
      Regex findMatchesInMiddleOfWordsToDisplay = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && findMatchesInMiddleOfWordsToDisplay.IsMatch(resultItem))
      {
      textInQuestion = findMatchesInMiddleOfWordsToDisplay.Match(resultItem).Index;
      wordsStartingWithSearchStringMatch = true;
      }
      // If the rest from the start fits in columnLength it is shown whole, with a leading "..."
      // when the start isn't 0, so "John Smith" from 4 gives "... Smith". Longer text is cut to
      // exactly columnLength: with 50, that is 47 characters plus "..." from the start, or "..." +
      // 44 characters + "..." from inside.
      if(resultItem.Length - textInQuestion <= columnLength)
      {
      if(textInQuestion == 0)
      {
      substringToDisplayInSearchList = resultItem;
      }
      else
      {
      substringToDisplayInSearchList = "..." + resultItem.Substring(textInQuestion, resultItem.Length - textInQuestion);
      }
      }
      else
      {
      if(textInQuestion == 0)
      {
      substringToDisplayInSearchList = resultItem.Substring(textInQuestion,columnLength-3) + "...";
      }
      else
      {
      substringToDisplayInSearchList = "..." + resultItem.Substring(textInQuestion, columnLength-6) + "...";
      }
      }
      }
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
      // InMiddleOfMatchedString centres a window of columnLength characters on the match where it
      // can. With columnLength 50 (half 25) and a 120-character value matched at 80, characters 55
      // to 104 are shown between "..." marks; a match within the first 25 shows the first 50, and
      // one within 25 of the end shows the last 50. Values of 50 or fewer are shown whole.
      int halfwayPoint = columnLength / 2;
      if(resultItem.Length <= columnLength)
      {
      substringToDisplayInSearchList = resultItem;
      }
      else if(textInQuestion+prefixText.Length == columnLength)
      {
      substringToDisplayInSearchList = resultItem.Substring(0, columnLength) + "...";
      }
      else if(resultItem.Length - textInQuestion < halfwayPoint)
      {
      substringToDisplayInSearchList = "..." + resultItem.Substring(resultItem.Length-columnLength, columnLength);
      }
      else if(textInQuestion <= halfwayPoint)
      {
      substringToDisplayInSearchList = resultItem.Substring(0,columnLength) + "...";
      }
      else
      {
      substringToDisplayInSearchList = "..." + resultItem.Substring(textInQuestion-halfwayPoint, columnLength) + "...";
      }
      }
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
      // AtEndOfMatchedString shows text up to the end of the word containing the match: the end of
      // the match is found, then the next whitespace after it becomes the cut point.
      Regex whiteSpaceRegex = new Regex(@"\s", RegexOptions.IgnoreCase);
      
      // The search starts at the end of the match so whitespace before or inside it is not
      // taken as the word end.
      int matchEnd = resultItem.IndexOf(prefixText, Math.Max(textInQuestion, 0), StringComparison.CurrentCultureIgnoreCase);
      // When the prefix isn't found again, the whitespace search starts one past textInQuestion
      // instead. For "John Smithson" and "smi" the match ends at 8 and no whitespace follows, so
      // the cut point is the full length 13 and the whole value is shown.
      matchEnd = (matchEnd < 0) ? textInQuestion + 1 : matchEnd + prefixText.Length;
      if(whiteSpaceRegex.IsMatch(resultItem, matchEnd))
      {
      textInQuestion = whiteSpaceRegex.Match(resultItem, matchEnd).Index;
      }
      else
      {
      textInQuestion = resultItem.Length;
      }
      
      if(textInQuestion > resultItem.Length)
      {
      textInQuestion = resultItem.Length;
      }
      // A cut point within columnLength shows the value from its start, with "..." when more text
      // follows; past columnLength the shown text ends at the cut point and starts with "...",
      // keeping columnLength - 3 or columnLength - 6 characters so the total stays at
      // columnLength.
      if(textInQuestion <= columnLength)
      {
      if(textInQuestion == resultItem.Length)
      {
      substringToDisplayInSearchList = resultItem.Substring(0,textInQuestion);
      }
      else
      {
      substringToDisplayInSearchList = resultItem.Substring(0,textInQuestion) + "...";
      }
      }
      else
      {
      if(textInQuestion == resultItem.Length)
      {
      substringToDisplayInSearchList = "..." + resultItem.Substring(textInQuestion - (columnLength-3), columnLength-3);
      }
      else
      {
      substringToDisplayInSearchList = "..." + resultItem.Substring(textInQuestion - (columnLength-6), columnLength-6) + "...";
      }
      }
      }//End of atEndOfMatchedString
      
      //Removed newlines from substringToDisplayInSearchList that will appear in the search list.
      int strIndex = substringToDisplayInSearchList.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
      // Suggestions must fit on one line. strIndex is the match position in the shortened text;
      // this regex finds the first line break at or after it and drops everything from there,
      // keeping a trailing "..." if the text had one.
      Regex newLineLtoRRegex = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
      int LtoRReturnValue = -1;
      if(newLineLtoRRegex.IsMatch(substringToDisplayInSearchList, strIndex))
      {
      LtoRReturnValue = newLineLtoRRegex.Match(substringToDisplayInSearchList, strIndex).Index;
      if(LtoRReturnValue > -1)
      {
        if (substringToDisplayInSearchList.EndsWith("..."))
        {
          substringToDisplayInSearchList = substringToDisplayInSearchList.Substring(0, LtoRReturnValue) + "...";
        }
        else
        {
          substringToDisplayInSearchList = substringToDisplayInSearchList.Substring(0, LtoRReturnValue);
        }
      }
      }
      
      // The right-to-left regex, started at strIndex, finds the last line break before the match
      // and drops everything up to and including it, keeping a leading "...". With "smi", the
      // shortened text "...\nSmith" becomes "...Smith".
      Regex newLineRtoLRegex = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      int RtoLReturnValue = -1;
      if(newLineRtoLRegex.IsMatch(substringToDisplayInSearchList, strIndex))
      {
      RtoLReturnValue = newLineRtoLRegex.Match(substringToDisplayInSearchList, strIndex).Index;
      if(RtoLReturnValue > -1)
      {
        if (substringToDisplayInSearchList.StartsWith("..."))
        {
          substringToDisplayInSearchList = "..." + substringToDisplayInSearchList.Substring(RtoLReturnValue + newLineRtoLRegex.Match(substringToDisplayInSearchList, strIndex).Length);
        }
        else
        {
          substringToDisplayInSearchList = substringToDisplayInSearchList.Substring(RtoLReturnValue + newLineRtoLRegex.Match(substringToDisplayInSearchList, strIndex).Length);
        }
      }
      }
      // Entries are stored with surrounding double quotes and the duplicate check compares the
      // quoted form, so the same text produced by two records appears once.
      if(substringToDisplayInSearchList != null && !resultList.Contains("\"" + substringToDisplayInSearchList + "\""))
      {
      resultList.Add("\"" + substringToDisplayInSearchList + "\"");
      preventDuplicatesAndFormat = true;
      }
      }
      return preventDuplicatesAndFormat;
      }
		
		// Get the filters' data for filter: City
      public virtual WhereClause CreateWhereClause_CityFilter() {
        // Adds no conditions, so the city list isn't narrowed here; an override can return a
        // clause that limits which values PopulateCityFilter lists.
        WhereClause wc = new WhereClause();
        
        return wc;
      }
      
		// Get the filters' data for filter: State
      public virtual WhereClause CreateWhereClause_StateFilter() {
        WhereClause wc = new WhereClause();
        
        return wc;
      }
      
      protected virtual void GetPageSize()
      {
        
        if(this.ApplicationsPagination.PageSize.Text.Length > 0)
        {
              
        }
      }
      
      /// <summary>
      /// Puts rows that aren't saved yet in front of DataSource and their UI values in front of
      /// UIData. Unless ResetData is set, each visible row flagged new is rebuilt into a fresh
      /// record by parsing its non-empty text boxes; empty boxes are skipped, so Parse never sets
      /// those fields. Then AddNewRecord blank records go at the very front and the counter is
      /// reset, so one request adds them once.
      /// </summary>
      protected virtual void AddNewRecords()
      {
        ArrayList newRecordList = new ArrayList();
        List<System.Collections.Hashtable> UIData = new List<System.Collections.Hashtable>();
                
        // loop thru all the itmes in the Repeater control to get the record index
        // get the new records by checking the flag they were marked with        

        
        if (!this.ResetData)
        {
          Repeater rep = (Repeater)this.FindControl("ApplicationsTableControlRepeater");
          if (rep == null)
          {
            return;
                }
          foreach (RepeaterItem repItem in rep.Items)
          {
            // Loop thru all the repeater items and check to see if the record is flagged as a new new record
            ApplicationsTableControlRow recCtl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
            if (recCtl.Visible && recCtl.IsNewRecord)
            {
              ApplicationsRecord rec = new ApplicationsRecord();
              
              if (recCtl.Address.Text != "")
              {
                       rec.Parse(recCtl.Address.Text, ApplicationsTable.Address);
                    }
              if (recCtl.AvaliableToStart.Text != "")
              {
                       rec.Parse(recCtl.AvaliableToStart.Text, ApplicationsTable.AvaliableToStart);
                    }
              if (recCtl.City.Text != "")
              {
                       rec.Parse(recCtl.City.Text, ApplicationsTable.City);
                    }
              if (recCtl.EmailAddress.Text != "")
              {
                       rec.Parse(recCtl.EmailAddress.Text, ApplicationsTable.EmailAddress);
                    }
              if (recCtl.FirstName.Text != "")
              {
                       rec.Parse(recCtl.FirstName.Text, ApplicationsTable.FirstName);
                    }
              if (recCtl.HomePhone.Text != "")
              {
                       rec.Parse(recCtl.HomePhone.Text, ApplicationsTable.HomePhone);
                    }
              if (recCtl.ID1.Text != "")
              {
                       // The row's ID1 box feeds the ID0 column.
                       rec.Parse(recCtl.ID1.Text, ApplicationsTable.ID0);
                    }
              if (recCtl.JobOpeningID.Text != "")
              {
                       rec.Parse(recCtl.JobOpeningID.Text, ApplicationsTable.JobOpeningID);
                    }
              if (recCtl.LastName.Text != "")
              {
                       rec.Parse(recCtl.LastName.Text, ApplicationsTable.LastName);
                    }
              if (recCtl.State.Text != "")
              {
                       rec.Parse(recCtl.State.Text, ApplicationsTable.State);
                    }
              if (recCtl.WorkPhone.Text != "")
              {
                       rec.Parse(recCtl.WorkPhone.Text, ApplicationsTable.WorkPhone);
                    }
              if (recCtl.ZIP.Text != "")
              {
                       rec.Parse(recCtl.ZIP.Text, ApplicationsTable.ZIP);
                    }
              UIData.Add(recCtl.PreservedUIData());
              
              newRecordList.Add(rec);

            }
          }
        }

        // add any new records as specifed by the Add{0}Records
        for(int i=1; i <= this.AddNewRecord; i++)
        {
          // Blank rows are inserted at index 0 one by one, ahead of the rebuilt unsaved rows. With
          // AddNewRecord 2 and one unsaved row the order is blank, blank, unsaved row, then the
          // fetched records; UIData gets two empty Hashtables in front in the same way.
          newRecordList.Insert(0, new ApplicationsRecord());
          UIData.Insert(0,new Hashtable());
        }
        this.AddNewRecord = 0;

        if (newRecordList.Count > 0)
        {
          // DataSource must be non-null here; LoadData assigns it on each path before calling this
          // method.
          ArrayList currentList = new ArrayList(this.DataSource);
          currentList.InsertRange(0, newRecordList);
          
          Type recType = typeof(ApplicationsRecord);
          this.DataSource = (ApplicationsRecord[]) currentList.ToArray(recType);
        }
        
        if (UIData.Count > 0)
        {
           this.UIData.InsertRange(0, UIData);
        }
      }
      

      

      
      /// <summary>
      /// Appends the row's RecordUniqueId in square brackets, comma-separated, giving for example
      /// "[5],[12]". Rows that are still new have no stored record to delete, so they are skipped.
      /// </summary>
      public void AddToDeletedRecordIds(ApplicationsTableControlRow rec)
      {
        if (rec.IsNewRecord) {
          return;
        }
        
        if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
          this.DeletedRecordIds += ",";
        }
            
        this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
      }
      
      /// <summary>
      /// The brackets make the test exact per id: with "[5],[12]" a row with id 1 looks for "[1]"
      /// and isn't found, although "1" occurs inside "12".
      /// </summary>
      protected virtual bool InDeletedRecordIds(ApplicationsTableControlRow rec)
      {
        if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
          return (false);
        }
        
        return(this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
      }
    
      /// <summary>
      /// Pending deletions from deferred deletes, carried between requests in view state and in
      /// session under "DeletedRecordIds".
      /// </summary>
      public string DeletedRecordIds {
        get {
          return (this._DeletedRecordIds);
        }
        set {
          this._DeletedRecordIds = value;
        }
      }
    
      // Uncomment this method in ApplicationsTableControl.
      public virtual void SetApplicantDetails()
      {
        // The formula is only a quoted literal, so the label gets that text.
        this.ApplicantDetails.Text = EvaluateFormula("\"Applicant Details\"");
      }
      
      // Uncomment this method in ApplicationsTableControl.
      public virtual void SetAvaliableToStartLabel()
      {
      }
      
      // Uncomment this method in ApplicationsTableControl.
      public virtual void SetChildTableLabel()
      {
      }
      
      // Uncomment this method in ApplicationsTableControl.
      public virtual void SetCityLabel()
      {
      }
      
      // Uncomment this method in ApplicationsTableControl.
      public virtual void SetStateLabel()
      {
      }
      
      
      // Uncomment this method in ApplicationsTableControl.
      public virtual void SetApplicationsSearch()
      {
      }
      

      /// <summary>
      /// Rebuilds the city list with up to 500 values while keeping the current choice: the
      /// selected value is read before PopulateCityFilter clears the items.
      /// </summary>
      public virtual void SetCityFilter() {
        this.PopulateCityFilter(MiscUtils.GetSelectedValue(this.CityFilter, GetFromSession(this.CityFilter)), 500);
      }
    
      public virtual void SetStateFilter() {
        this.PopulateStateFilter(MiscUtils.GetSelectedValue(this.StateFilter, GetFromSession(this.StateFilter)), 500);
      }
    
      /// <summary>
      /// Clears the list, puts an "All" entry with value "--ANY--" first, then adds up to maxItems
      /// City values in ascending order. Boolean columns keep the raw value as text, others use the
      /// column's Format. The earlier selection is restored last through
      /// MiscUtils.SetSelectedValue.
      /// </summary>
      protected virtual void PopulateCityFilter(String selectedValue, int maxItems) {
        this.CityFilter.Items.Clear();
        WhereClause wc = CreateWhereClause_CityFilter();
        this.CityFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(ApplicationsTable.City, OrderByItem.OrderDir.Asc);
        string[] pkList = ApplicationsTable.GetValues(ApplicationsTable.City, wc, orderBy, maxItems);
        for(int i = 0; i < pkList.Length; i++) {
          string name;
          
          if(ApplicationsTable.City.IsColumnValueTypeBoolean())
            name = pkList[i];
          else
            name= ApplicationsTable.City.Format(pkList[i]);
          ListItem li = new ListItem(name, pkList[i]);
          this.CityFilter.Items.Add(li);
        }
        MiscUtils.SetSelectedValue(this.CityFilter, selectedValue);
      }
    
      /// <summary>
      /// Same steps as PopulateCityFilter, for the State column and CreateWhereClause_StateFilter.
      /// </summary>
      protected virtual void PopulateStateFilter(String selectedValue, int maxItems) {
        this.StateFilter.Items.Clear();
        WhereClause wc = CreateWhereClause_StateFilter();
        this.StateFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(ApplicationsTable.State, OrderByItem.OrderDir.Asc);
        string[] pkList = ApplicationsTable.GetValues(ApplicationsTable.State, wc, orderBy, maxItems);
        for(int i = 0; i < pkList.Length; i++) {
          string name;
          
          if(ApplicationsTable.State.IsColumnValueTypeBoolean())
            name = pkList[i];
          else
            name= ApplicationsTable.State.Format(pkList[i]);
          ListItem li = new ListItem(name, pkList[i]);
          this.StateFilter.Items.Add(li);
        }
        MiscUtils.SetSelectedValue(this.StateFilter, selectedValue);
      }
    
      #endregion End of Methods


      protected override void SaveControlsToSession()
      {
        // Call the base class method so base class controls are saved.
        base.SaveControlsToSession();
        
        // Save filter controls to values to session.
        this.SaveToSession(this.ApplicationsSearch, this.ApplicationsSearch.Text);
        // Filter values, the sort order as XML, page index, page size and pending deletions are
        // written under the same keys that Control_Init reads and ClearControlsFromSession
        // removes. The sort order is skipped when it is null, so any order stored earlier stays.
        this.SaveToSession(this.AvaliableToStartFromFilter, this.AvaliableToStartFromFilter.Text);
        this.SaveToSession(this.AvaliableToStartToFilter, this.AvaliableToStartToFilter.Text);
        this.SaveToSession(this.CityFilter, this.CityFilter.SelectedValue);
        this.SaveToSession(this.StateFilter, this.StateFilter.SelectedValue);

        
        if(this.CurrentSortOrder != null)
        {
          this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
        }
        this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
        this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
      }
		
		protected void SaveControlsToSession_Ajax()
		{
        // Save filter controls to values to session.
        this.SaveToSession("ApplicationsSearch_Ajax", this.ApplicationsSearch.Text);
        // Writes the current filter values under fixed _Ajax names and stores the page's
        // app-relative path, which the four-argument CreateWhereClause uses to rebuild its keys.
        // Runs on every Load, so the entries follow the last request that reached Load.
        this.SaveToSession("AvaliableToStartFromFilter_Ajax", this.AvaliableToStartFromFilter.Text);
        this.SaveToSession("AvaliableToStartToFilter_Ajax", this.AvaliableToStartToFilter.Text);
        this.SaveToSession("CityFilter_Ajax", this.CityFilter.SelectedValue);
        this.SaveToSession("StateFilter_Ajax", this.StateFilter.SelectedValue);
        
			HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
		}
        

      protected override void ClearControlsFromSession()
      {
        // Call the base class method so base class controls are removed from session.
        base.ClearControlsFromSession();
        
        // Remove filter controls values from session.
        this.RemoveFromSession(this.ApplicationsSearch);
        // Removes every key SaveControlsToSession writes, after the base class has removed its
        // own.
        this.RemoveFromSession(this.AvaliableToStartFromFilter);
        this.RemoveFromSession(this.AvaliableToStartToFilter);
        this.RemoveFromSession(this.CityFilter);
        this.RemoveFromSession(this.StateFilter);

        
        this.RemoveFromSession(this, "Order_By");
        this.RemoveFromSession(this, "Page_Index");
        this.RemoveFromSession(this, "Page_Size");
        this.RemoveFromSession(this, "DeletedRecordIds");
      }

      protected override void LoadViewState(Object savedState)
      {
        // Runs on postbacks after Control_Init and overrides the session-derived sort, page index
        // and page size with what this control saved in the previous response. The sort key here
        // is "ApplicationsTableControl_OrderBy", separate from the session's "Order_By".
        // DeletedRecordIds is reloaded unconditionally and is null when nothing was saved.
        base.LoadViewState(savedState);
        string orderByStr = (string)ViewState["ApplicationsTableControl_OrderBy"];
        if(orderByStr != null && orderByStr.Length > 0)
        {
          this.CurrentSortOrder= OrderBy.FromXmlString(orderByStr);
        }
        else
        {
          this.CurrentSortOrder = new OrderBy(true, true);
        }
            
        if (ViewState["Page_Index"] != null)
          this.PageIndex = (int)ViewState["Page_Index"];
        
        if (ViewState["Page_Size"] != null)
          this.PageSize = (int)ViewState["Page_Size"];

        this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
      }
      
      protected override Object SaveViewState()
      {
        // The entries are written before base.SaveViewState serializes the state bag; values set
        // after that call would not reach the page.
        if(this.CurrentSortOrder != null)
        {
          ViewState["ApplicationsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        }
        ViewState["Page_Index"] = this.PageIndex;
        ViewState["Page_Size"] = this.PageSize;
        ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
        
        return (base.SaveViewState());
      }

      #region "Event Handler Delegates"
      
      public virtual void ApplicationsPagination_FirstPage_Click(Object sender, ImageClickEventArgs args)
      {
        try {
          // Paging handlers only record the request. Their catch blocks set ErrorOnPage, which
          // makes Control_PreRender skip loading, and show the message in a script alert.
          this.PageIndex = 0;
          this.DataChanged = true;
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void ApplicationsPagination_LastPage_Click(Object sender, ImageClickEventArgs args)
      {
        try {
          // The target index isn't set here because the record count may change; LoadData turns
          // DisplayLastPage into TotalPages - 1 after counting.
          this.DisplayLastPage = true;
          this.DataChanged = true;
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void ApplicationsPagination_NextPage_Click(Object sender, ImageClickEventArgs args)
      {
        try {
          // No upper bound is checked here; LoadData clamps an index past the end to the last
          // page.
          this.PageIndex = this.PageIndex + 1;
          this.DataChanged = true;
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void ApplicationsPagination_PageSizeButton_Click(Object sender, EventArgs args)
      {
        try {
          this.DataChanged = true;
          // Both boxes are read as typed, and non-numeric text makes Convert.ToInt32 throw, which
          // ends in the alert below. The page box is one-based, so 3 becomes PageIndex 2.
          this.PageSize = System.Convert.ToInt32(this.ApplicationsPagination.PageSize.Text);
          this.PageIndex = System.Convert.ToInt32(this.ApplicationsPagination.CurrentPage.Text) - 1;
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void ApplicationsPagination_PreviousPage_Click(Object sender, ImageClickEventArgs args)
      {
        try {
          // On the first page nothing changes and DataChanged stays unset, so no reload happens.
          if (this.PageIndex > 0) {
            this.PageIndex -= 1;
            this.DataChanged = true;
          }
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void ApplicationsCopyButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        // The add page is opened with {PK} filled from the checked row: ModifyRedirectUrl resolves
        // this control's expressions, then the page's. When a checked row is needed and none
        // exists, EvaluateExpressions throws, the transaction rolls back, an alert is shown and
        // shouldRedirect becomes false.
        string url = "../Applications/AddApplications.aspx?Applications={PK}";
        bool shouldRedirect = true;
        string navigationArgument = null;
        string navigationField = null;
        
        try {
          DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          shouldRedirect = false;
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
        
        // The redirect sits outside the try block: Response.Redirect(url) ends the response with a
        // ThreadAbortException, which the catch would otherwise report as an error.
        // ShouldSaveControlsToSession is set first because nothing after the redirect runs.
        if (shouldRedirect) {
          Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
        else if (navigationArgument != null) {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
        
      }

      public virtual void ApplicationsDeleteButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          // Deletes the checked rows at once inside the transaction; DeleteSelectedRecords(false)
          // also sets DataChanged and ResetData so PreRender reloads. No checked row throws the
          // no-selection message, which rolls back and shows an alert. Nothing is deleted when
          // Page.IsPageRefresh is true.
          DbUtils.StartTransaction();
          
          if(!this.Page.IsPageRefresh)
          {
            this.DeleteSelectedRecords(false);
          }
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
      }

      public virtual void ApplicationsEditButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        // Works like the copy button but opens the edit page for the checked row's key.
        string url = "../Applications/EditApplications.aspx?Applications={PK}";
        bool shouldRedirect = true;
        string navigationArgument = null;
        string navigationField = null;
        
        try {
          DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          shouldRedirect = false;
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
        
        if (shouldRedirect) {
          Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
        else if (navigationArgument != null) {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
        
      }

      public virtual void ApplicationsExportCSVButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          // The export gets the same where clause and sort as the grid but no page index or size,
          // and writes the CSV into the response.
          DbUtils.StartTransaction();
          WhereClause wc = null;
          wc = this.CreateWhereClause();
          OrderBy orderByClause = null;
          orderByClause = this.CreateOrderBy();
          
          BaseColumn[] exportColumns = new BaseColumn[] {ApplicationsTable.ID0, ApplicationsTable.FirstName, ApplicationsTable.LastName, ApplicationsTable.Address, ApplicationsTable.City, ApplicationsTable.State, ApplicationsTable.ZIP, ApplicationsTable.EmailAddress, ApplicationsTable.HomePhone, ApplicationsTable.WorkPhone, ApplicationsTable.Image, ApplicationsTable.AvaliableToStart, ApplicationsTable.JobOpeningID, null};
          ExportDataToCSV exportTest = new ExportDataToCSV(ApplicationsTable.Instance, wc, orderByClause, exportColumns );
          exportTest.Export(Page.Response);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
      }

      public virtual void ApplicationsExportExcelButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          DbUtils.StartTransaction();
          WhereClause wc = null;
          wc = this.CreateWhereClause();
          OrderBy orderByClause = null;
          orderByClause = this.CreateOrderBy();
          
          // Excel columns are added one by one with a format each: "0" for ID0, "Short Date" for
          // AvaliableToStart and "Default" for the rest.
          ExportDataToExcel exportTest = new ExportDataToExcel(ApplicationsTable.Instance, wc, orderByClause);
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.ID0, "0"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.FirstName, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.LastName, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.Address, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.City, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.State, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.ZIP, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.EmailAddress, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.HomePhone, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.WorkPhone, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.Image, "Default"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.AvaliableToStart, "Short Date"));
          exportTest.AddColumn(new ExcelColumn(ApplicationsTable.JobOpeningID, "Default"));
          exportTest.Export(Page.Response);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
      }

      public virtual void ApplicationsImportButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          // There is no work between start and commit; the import itself takes place in the pop-up
          // that Control_Load's script opens.
          DbUtils.StartTransaction();
          
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
      }

      public virtual void ApplicationsNewButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        // The URL contains no "{", so EvaluateExpressions doesn't demand a checked row and the add
        // page opens without one.
        string url = "../Applications/AddApplications.aspx";
        bool shouldRedirect = true;
        string navigationArgument = null;
        string navigationField = null;
        
        try {
          DbUtils.StartTransaction();
          url = this.ModifyRedirectUrl(url, "", false);
          url = Page.ModifyRedirectUrl(url, "", false);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          shouldRedirect = false;
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
        
        if (shouldRedirect) {
          Page.ShouldSaveControlsToSession = true;
          this.Page.Response.Redirect(url);
        }
        else if (navigationArgument != null) {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
        
      }

      public virtual void ApplicationsPDFButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          // Builds a PDF from the filtered records in the current sort, reading pages of 5000
          // where k is the page index and i the running count. The loop ends when a page is empty,
          // when i reaches the count taken at the start, or when RunQuery is false. With 12000
          // records it reads pages 0, 1 and 2 (5000, 5000, 2000) and stops as i reaches 12000.
          DbUtils.StartTransaction();
          ReportTools.ReportCreator.PDFReport Report = new ReportTools.ReportCreator.PDFReport();
          Report.SpecificReportFileName = Page.Server.MapPath("ShowApplicationsTableInTable.ApplicationsPDFButton.report");
          Report.Title = "Applications";
          // Each AddColumn pairs a header, the column's name, with the ${...} placeholder that
          // AddData fills for every row.
          Report.AddColumn(ApplicationsTable.ID0.Name, ReportTools.Shared.ReportEnum.Align.Right, @"${ID0}", ReportTools.Shared.ReportEnum.Align.Right, 15f);
          Report.AddColumn(ApplicationsTable.FirstName.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${FirstName}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.LastName.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${LastName}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.Address.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${Address}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.City.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${City}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.State.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${State}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.ZIP.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${ZIP}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.EmailAddress.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${EmailAddress}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.HomePhone.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${HomePhone}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.WorkPhone.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${WorkPhone}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.Image.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${Image}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.AvaliableToStart.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${AvaliableToStart}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.JobOpeningID.Name, ReportTools.Shared.ReportEnum.Align.Right, @"${JobOpeningID}", ReportTools.Shared.ReportEnum.Align.Right, 15f);
          int batchSize = 5000;
          int i = 0;
          Report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
          Report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
      
          ApplicationsTable.GetColumnList();
          WhereClause wc = null;
          wc = this.CreateWhereClause();
          OrderBy orderByClause = this.CreateOrderBy();
          int k = 0;
          int numRecords = ApplicationsTable.GetRecordCount(wc);
          
          ApplicationsRecord[] recs = null;
          do
          {
            recs = ApplicationsTable.GetRecords(wc, orderByClause, k, batchSize);
            if (recs != null && recs.Length > 0  && wc.RunQuery)
            {
              foreach (ApplicationsRecord rec in recs)
              {
                
                Report.AddData(@"${ID0}", rec.Format(ApplicationsTable.ID0), ReportTools.Shared.ReportEnum.Align.Right, 100);
                Report.AddData(@"${FirstName}", rec.Format(ApplicationsTable.FirstName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${LastName}", rec.Format(ApplicationsTable.LastName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${Address}", rec.Format(ApplicationsTable.Address), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${City}", rec.Format(ApplicationsTable.City), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${State}", rec.Format(ApplicationsTable.State), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${ZIP}", rec.Format(ApplicationsTable.ZIP), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${EmailAddress}", rec.Format(ApplicationsTable.EmailAddress), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${HomePhone}", rec.Format(ApplicationsTable.HomePhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${WorkPhone}", rec.Format(ApplicationsTable.WorkPhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${Image}", rec.Format(ApplicationsTable.Image), ReportTools.Shared.ReportEnum.Align.Left);
                Report.AddData(@"${AvaliableToStart}", rec.Format(ApplicationsTable.AvaliableToStart), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${JobOpeningID}", rec.Format(ApplicationsTable.JobOpeningID), ReportTools.Shared.ReportEnum.Align.Right, 100);
                Report.WriteRow();
              }
              
              k = k + 1;
              i += recs.Length;
            }
          }
          while (recs != null && recs.Length > 0 && i < numRecords && wc.RunQuery);
          
          Report.Close();
      
          // The report is closed before its bytes are read, then sent as an attachment named
          // Applications.pdf.
          NetUtils.WriteResponseBinaryAttachment(Page.Response, Report.Title + ".pdf", Report.ReportInByteArray, 0, true);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
      }

      public virtual void ApplicationsRefreshButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          
      // Looks up the ApplicationsTableControl on the page by id and sets ResetData, so PreRender
      // requeries and AddNewRecords drops unsaved new rows. Clearing DeletedRecordIds in session
      // and on the control shows rows hidden by deferred deletes again. A missing control or one
      // of another type throws, which ends in the alert.
      ApplicationsTableControl thisRec = (ApplicationsTableControl)Page.FindControlRecursively("ApplicationsTableControl");
      thisRec.ResetData = true;
      thisRec.RemoveFromSession(thisRec, "DeletedRecordIds");
      thisRec.DeletedRecordIds = null;
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void ApplicationsResetButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          // Same clearing as ResetControl, but PageIndex is kept and DataChanged is set so the
          // grid reloads in this request.
          this.CityFilter.ClearSelection();
          this.StateFilter.ClearSelection();
          this.ApplicationsSearch.Text = "";
          this.AvaliableToStartFromFilter.Text = "";
          this.AvaliableToStartToFilter.Text = "";
          
          
          this.CurrentSortOrder.Reset();
          //To customize, use the following lines to initialize the sort direction.
          
          if (this.InSession(this, "Order_By"))
          {
            this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
          }
          else
          {
            this.CurrentSortOrder = new OrderBy(true, true);
          }
         
          this.DataChanged = true;
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void ApplicationsWordButton_Click(Object sender, System.Web.UI.ImageClickEventArgs args)
      {
        try {
          DbUtils.StartTransaction();
          // Same as the PDF export with a Word report: i is the page index and j the running
          // count, and save() finishes the document before it is sent as Applications.doc.
          ReportTools.ReportCreator.WordReport Report = new ReportTools.ReportCreator.WordReport();
          Report.SpecificReportFileName = Page.Server.MapPath("ShowApplicationsTableInTable.ApplicationsWordButton.word");
          Report.Title = "Applications";
          Report.AddColumn(ApplicationsTable.ID0.Name, ReportTools.Shared.ReportEnum.Align.Right, @"${ID0}", ReportTools.Shared.ReportEnum.Align.Right, 15f);
          Report.AddColumn(ApplicationsTable.FirstName.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${FirstName}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.LastName.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${LastName}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.Address.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${Address}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.City.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${City}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.State.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${State}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.ZIP.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${ZIP}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.EmailAddress.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${EmailAddress}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.HomePhone.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${HomePhone}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.WorkPhone.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${WorkPhone}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.Image.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${Image}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
          Report.AddColumn(ApplicationsTable.AvaliableToStart.Name, ReportTools.Shared.ReportEnum.Align.Left, @"${AvaliableToStart}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
          Report.AddColumn(ApplicationsTable.JobOpeningID.Name, ReportTools.Shared.ReportEnum.Align.Right, @"${JobOpeningID}", ReportTools.Shared.ReportEnum.Align.Right, 15f);
          WhereClause wc = null;
          wc = this.CreateWhereClause();
          OrderBy orderByClause = this.CreateOrderBy();
          int batchSize = 5000;
          int i = 0;
          int j = 0;
          int numRecords = ApplicationsTable.GetRecordCount(wc);
          Report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
          Report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
      
          ApplicationsTable.GetColumnList();
          
          ApplicationsRecord[] recs = null;
          do
          {
            recs = ApplicationsTable.GetRecords(wc, orderByClause, i, batchSize);
            if (recs != null && recs.Length > 0 && wc.RunQuery)
            {
              foreach (ApplicationsRecord rec in recs)
              {
                
                Report.AddData(@"${ID0}", rec.Format(ApplicationsTable.ID0), ReportTools.Shared.ReportEnum.Align.Right, 100);
                Report.AddData(@"${FirstName}", rec.Format(ApplicationsTable.FirstName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${LastName}", rec.Format(ApplicationsTable.LastName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${Address}", rec.Format(ApplicationsTable.Address), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${City}", rec.Format(ApplicationsTable.City), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${State}", rec.Format(ApplicationsTable.State), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${ZIP}", rec.Format(ApplicationsTable.ZIP), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${EmailAddress}", rec.Format(ApplicationsTable.EmailAddress), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${HomePhone}", rec.Format(ApplicationsTable.HomePhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${WorkPhone}", rec.Format(ApplicationsTable.WorkPhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${Image}", rec.Format(ApplicationsTable.Image), ReportTools.Shared.ReportEnum.Align.Left);
                Report.AddData(@"${AvaliableToStart}", rec.Format(ApplicationsTable.AvaliableToStart), ReportTools.Shared.ReportEnum.Align.Left, 100);
                Report.AddData(@"${JobOpeningID}", rec.Format(ApplicationsTable.JobOpeningID), ReportTools.Shared.ReportEnum.Align.Right, 100);
                Report.WriteRow();
              }
              i = i + 1;
              j += recs.Length;
            }
          }
          while (recs != null && recs.Length > 0 && j < numRecords && wc.RunQuery);
          
          Report.save();
      
          NetUtils.WriteResponseBinaryAttachment(Page.Response, Report.Title + ".doc", Report.ReportInByteArray, 0, true);
          Page.CommitTransaction(sender);
        }
        catch (Exception ex) {
          Page.RollBackTransaction(sender);
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
      }

      public virtual void ApplicationsFilterButton_Click(Object sender, EventArgs args)
      {
        try {
          
      // Filter and search buttons only set DataChanged; the values are read from the controls when
      // LoadData calls CreateWhereClause during PreRender.
      this.DataChanged = true;
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      public virtual void ApplicationsSearchButton_Click(Object sender, EventArgs args)
      {
        try {
          
      this.DataChanged = true;
        }
        catch (Exception ex) {
          Page.ErrorOnPage = true;
          
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
      }

      protected virtual void CityFilter_SelectedIndexChanged(Object sender, EventArgs args)
      {
      
      this.DataChanged = true;
      }
          
      protected virtual void StateFilter_SelectedIndexChanged(Object sender, EventArgs args)
      {
      
      this.DataChanged = true;
      }
          
      
      #endregion
      

      public virtual void DeleteSelectedRecords(bool deferDeletion)
      {
        // With deferDeletion the checked rows are only hidden and unchecked, and saved ones go
        // into DeletedRecordIds for SaveData to delete later; new rows are just hidden. Without it
        // each row is deleted at once and the grid is flagged for a full reload. No checked row
        // throws the no-selection message.
        ApplicationsTableControlRow[] recList = this.GetSelectedRecordControls();
        
        if (recList.Length == 0) {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
            
        foreach (ApplicationsTableControlRow rec in recList) {
          if (deferDeletion) {
            if (!rec.IsNewRecord) {
              this.AddToDeletedRecordIds(rec);
            }
        
            rec.Visible = false;
            
            rec.ApplicationsRecordRowSelection.Checked = false;
          
          }
          else {
            
            rec.Delete();
            
      
          // Setting DataChanged and ResetData will cause the DataSource to be reset and the data to be refreshed from the database.
    this.DataChanged = true;
    this.ResetData = true;
            
          }
        }
      }
      
      
      /// <summary>
      /// Collects the row control of each repeater item in order, so index n matches DataSource[n]
      /// after DataBind. Returns null, not an empty array, when the repeater isn't found.
      /// Type.GetType without an assembly name searches the calling assembly and mscorlib.
      /// </summary>
      public ApplicationsTableControlRow[] GetRecordControls()
      {
        ArrayList recCtls = new ArrayList();
        Repeater rep = (Repeater)this.FindControl("ApplicationsTableControlRepeater");
        
        if (rep == null) {
          return(null);
        }
        
        foreach (RepeaterItem repItem in rep.Items) {
          ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
          
          recCtls.Add(recControl);
        }

        return (ApplicationsTableControlRow[])(recCtls.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInTable.ApplicationsTableControlRow")));
      }
    
      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
      }

      public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
      {
        // Fills URL placeholders from the first checked row. It acts only when
        // AreAnyUrlParametersForMe reports parameters for this control; then a URL containing "{"
        // with no checked row throws the no-selection message, and a URL without braces is
        // evaluated with a null record.
        bool needToProcess = AreAnyUrlParametersForMe(url, arg);
        if (needToProcess) {
          ApplicationsTableControlRow recCtl = this.GetSelectedRecordControl();
          if (recCtl == null && url.IndexOf("{") >= 0) {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
          }
          ApplicationsRecord rec = null;
          if (recCtl != null) {
            rec = recCtl.GetRecord();
          }
          return EvaluateExpressions(url, arg, rec, bEncrypt);
        }
        return url;
      }
    
      /// <summary>
      /// Zero-based position of the first checked row in repeater order, or -1 when none is
      /// checked.
      /// </summary>
      public virtual int GetSelectedRecordIndex()
      {
        int counter = 0;
        
        foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls()) {
          if (recCtl.ApplicationsRecordRowSelection.Checked)
          {
            return counter;
          }
          
          counter += 1;
        }
        
        return -1;
      }
      
      /// <summary>
      /// With several rows checked only the first in repeater order is returned, so Edit and Copy
      /// act on that row.
      /// </summary>
      public virtual ApplicationsTableControlRow GetSelectedRecordControl()
      {
        ApplicationsTableControlRow[] selectedList = this.GetSelectedRecordControls();
        
        if (selectedList.Length == 0) {
          return null;
        }
            
        return selectedList[0];
      }
      
      public virtual ApplicationsTableControlRow[] GetSelectedRecordControls()
      {
        ArrayList selectedList = new ArrayList(25);
      
        foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls()) {
          if (recCtl.ApplicationsRecordRowSelection.Checked) {
            selectedList.Add(recCtl);
          }
        }
      
        return (ApplicationsTableControlRow[])(selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInTable.ApplicationsTableControlRow")));
      }


      #region "Helper Properties"
      
      /// <summary>
      /// Hides Control.Page with a typed version; the cast throws InvalidCastException when the
      /// control sits on a page that isn't a BaseApplicationPage.
      /// </summary>
      public new BaseApplicationPage Page {
        get {
          return (BaseApplicationPage)base.Page;
        }
      }


      /// <summary>
      /// Each accessor searches the control tree by id on every call and casts the result; an id
      /// not found gives null, and a control of another type throws InvalidCastException.
      /// </summary>
      public System.Web.UI.WebControls.Label ApplicantDetails {
        get {
          return (System.Web.UI.WebControls.Label)this.FindControlRecursively("ApplicantDetails");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsCopyButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsCopyButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsDeleteButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsDeleteButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsEditButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsEditButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsExportCSVButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsExportCSVButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsExportExcelButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsExportExcelButton");
        }
      }

      /// <summary>
      /// Theme buttons and the pagination control are reached through interfaces, so their click
      /// events come from inner parts, as Control_Load shows.
      /// </summary>
      public IThemeButton ApplicationsFilterButton {
        get {
          return (IThemeButton)this.FindControlRecursively("ApplicationsFilterButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsImportButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsImportButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsNewButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsNewButton");
        }
      }

      public IPagination ApplicationsPagination {
        get {
          return (IPagination)this.FindControlRecursively("ApplicationsPagination");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsPDFButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsPDFButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsRefreshButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsRefreshButton");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsResetButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsResetButton");
        }
      }

      public System.Web.UI.WebControls.TextBox ApplicationsSearch {
        get {
          return (System.Web.UI.WebControls.TextBox)this.FindControlRecursively("ApplicationsSearch");
        }
      }

      public IThemeButton ApplicationsSearchButton {
        get {
          return (IThemeButton)this.FindControlRecursively("ApplicationsSearchButton");
        }
      }

      public System.Web.UI.WebControls.Literal ApplicationsTitle {
        get {
          return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("ApplicationsTitle");
        }
      }

      public System.Web.UI.WebControls.CheckBox ApplicationsToggleAll {
        get {
          return (System.Web.UI.WebControls.CheckBox)this.FindControlRecursively("ApplicationsToggleAll");
        }
      }

      public System.Web.UI.WebControls.ImageButton ApplicationsWordButton {
        get {
          return (System.Web.UI.WebControls.ImageButton)this.FindControlRecursively("ApplicationsWordButton");
        }
      }

      public System.Web.UI.WebControls.TextBox AvaliableToStartFromFilter {
        get {
          return (System.Web.UI.WebControls.TextBox)this.FindControlRecursively("AvaliableToStartFromFilter");
        }
      }
      
      public System.Web.UI.WebControls.Literal AvaliableToStartLabel {
        get {
          return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("AvaliableToStartLabel");
        }
      }
      
      public System.Web.UI.WebControls.TextBox AvaliableToStartToFilter {
        get {
          return (System.Web.UI.WebControls.TextBox)this.FindControlRecursively("AvaliableToStartToFilter");
        }
      }

      public System.Web.UI.WebControls.Literal ChildTableLabel {
        get {
          return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("ChildTableLabel");
        }
      }

      public System.Web.UI.WebControls.DropDownList CityFilter {
        get {
          return (System.Web.UI.WebControls.DropDownList)this.FindControlRecursively("CityFilter");
        }
      }
      
      public System.Web.UI.WebControls.Literal CityLabel {
        get {
          return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("CityLabel");
        }
      }

      public System.Web.UI.WebControls.DropDownList StateFilter {
        get {
          return (System.Web.UI.WebControls.DropDownList)this.FindControlRecursively("StateFilter");
        }
      }
      
      public System.Web.UI.WebControls.Literal StateLabel {
        get {
          return (System.Web.UI.WebControls.Literal)this.FindControlRecursively("StateLabel");
        }
      }

      #endregion

    #region "Helper Properties"

      /// <summary>
      /// One Hashtable of UI values per row, filled by LoadData and AddNewRecords and read by
      /// DataBind.
      /// </summary>
      private System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>();

      public int PageSize {
        get {
          return(this._PageSize);
        }
        set {
          this._PageSize = value;
        }
      }

      public int PageIndex {
        get {
          return(this._PageIndex);
        }
        set {
          this._PageIndex = value;
        }
      }

      public int TotalRecords {
        set {
          // Setting TotalRecords also derives TotalPages when PageSize is positive: 25 records
          // with PageSize 10 give Ceiling(2.5) = 3 pages, and 0 records give 0. With PageSize 0
          // TotalPages keeps its old value.
          if(this.PageSize > 0)
            this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
          _TotalRecords = value;
        }
        get {
          return(this._TotalRecords);
        }
      }
    
    
      public int TotalPages {
        get {
          return(this._TotalPages);
        }
        set {
          this._TotalPages = value;
        }
      }
    
      /// <summary>
      /// Set by the Last button; LoadData moves to TotalPages - 1 whenever it is true.
      /// </summary>
      public bool DisplayLastPage {
        get {
          return(this._DisplayLastPage);
        }
        set {
          this._DisplayLastPage = value;
        }
      }
    
      /// <summary>
      /// Set by handlers during the postback; Control_PreRender reads it to decide whether to
      /// reload.
      /// </summary>
      public bool DataChanged {
        get {
          return(this._DataChanged);
        }
        set {
          this._DataChanged = value;
        }
      }
    
      /// <summary>
      /// Requests a reload without rows kept from the previous render: AddNewRecords skips unsaved
      /// new rows while it is set.
      /// </summary>
      public bool ResetData {
        get {
          return(this._ResetData);
        }
        set {
          this._ResetData = value;
        }
      }
    
      /// <summary>
      /// Number of blank rows to add on the next load; AddNewRecords resets it to 0 after inserting
      /// them.
      /// </summary>
      public int AddNewRecord {
        get {
          return(this._AddNewRecord);
        }
        set {
          this._AddNewRecord = value;
        }
      }
    
      public OrderBy CurrentSortOrder {
        get {
          return(this._CurrentSortOrder);
        }
        set {
          this._CurrentSortOrder = value;
        }
      }
    
	  /// <summary>
	  /// Records for the rows shown, unsaved new ones first; null until LoadData runs.
	  /// </summary>
	  public ApplicationsRecord[] DataSource {
        get {
          return(this._DataSource);
        }
        set {
          this._DataSource = value;
        }
      }
    

    #endregion

    #region "Fields"
    
      
      private string parentSelectedKeyValue;
      
 
      /// <summary>
      /// Comma-separated bracketed record ids such as "[5],[12]", or null when nothing is pending.
      /// </summary>
      private string _DeletedRecordIds;
      
 
      private int _TotalRecords;
        
      private int _TotalPages;
          
      private bool _DisplayLastPage;
        
      private bool _DataChanged;
        
      private bool _ResetData;
        
      private int _AddNewRecord;
    
      private OrderBy _CurrentSortOrder;
      
		private ApplicationsRecord[] _DataSource;
      
      private int _PageSize;
        
      private int _PageIndex;
        
    #endregion

    
    #region "Page Event Handlers"
    
    // Read data from database. Populate the UI controls here.
    // To customize, override this method in ApplicationsTableControl.
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
        // Loads and binds only when no error was recorded and the page is refreshed or a handler
        // set DataChanged or ResetData, so a request whose handler failed doesn't reload. The work
        // runs in a transaction ended in finally, and a failure is shown as a script alert instead
        // of being thrown.
        try {
          DbUtils.StartTransaction();
          this.RegisterPostback();
          
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged  || this.ResetData )) {
            this.LoadData();
            this.DataBind();
          }
        }
        catch (Exception ex) {
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
          DbUtils.EndTransaction();
        }
    }
    #endregion


    }

  
}
