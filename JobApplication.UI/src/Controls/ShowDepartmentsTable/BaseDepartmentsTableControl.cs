/*
 * Shows department records in a paged, sortable and filterable table on an ASP.NET web form, with
 * search-box suggestions and CSV, spreadsheet, PDF and .doc exports. Init restores search text,
 * name filter, sort order and paging from session and then removes those session entries, Load
 * attaches the event handlers, and the click and change handlers mostly just change state such as
 * PageIndex, CurrentSortOrder, DataChanged or ResetData. PreRender then runs LoadData and DataBind
 * inside a database transaction when the page is a refresh or one of those flags is set. Sort
 * order, page index, page size and pending deletion ids carry across postbacks in view state and
 * across page visits in session. Rows are DepartmentsTableControlRow controls in a repeater,
 * matched by position to DataSource and UIData.
 */
namespace JobApplication.UI.Controls.ShowDepartmentsTable {
  #region Using Directives

  using System;
  using System.Collections;
  using System.Text.RegularExpressions;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  
  using ArrayList = System.Collections.ArrayList;
  using Control = System.Web.UI.Control;
  using WebControl = System.Web.UI.WebControls.WebControl;
  using JobApplication.Business;
  using JobApplication.Data;
  using JobApplication.UI;
  using BaseClasses.Utils;
  using BaseClasses.Data.SqlProvider;
  using BaseClasses.Data;
  
  using BaseClasses;

  #endregion
  
  /// <summary>
  /// Holds the per-request table state (paging, sort, flags, pending deletions, preserved row
  /// input) in the fields near the end of the class and exposes the page's child controls through
  /// lookup properties.
  /// </summary>
  public   class BaseDepartmentsTableControl
    : BaseApplicationTableControl
  {
        
      #region "Constructor"
      
    /// <summary>
    /// Subscribes the three lifecycle handlers, which ASP.NET raises in the order Init, Load,
    /// PreRender; because the handlers are virtual, overrides in a derived class are the ones that
    /// run.
    /// </summary>
    public BaseDepartmentsTableControl() {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }
    
    protected virtual void Control_Init(object sender, System.EventArgs e) {
      // Subscribing during Init means the handler is in place before ASP.NET raises the dropdown's
      // change event on a postback.
      this.NameFilter.SelectedIndexChanged += new EventHandler(NameFilter_SelectedIndexChanged);
      // Only on a first request is the search text taken from session; on postbacks the textbox
      // keeps the value the browser posted.
      if (!this.Page.IsPostBack && this.InSession(this.DepartmentsSearch)) {
        string searchText = this.GetFromSession(this.DepartmentsSearch);
        if (searchText != null && searchText != "") {
          this.DepartmentsSearch.Text = searchText;
        }
      }
      if (!this.Page.IsPostBack && this.InSession(this.NameFilter)) {
        string selectedValue = this.GetFromSession(this.NameFilter);
        if (selectedValue != null && selectedValue != "") {
          // The list is still empty here because PopulateNameFilter runs later in DataBind, so the
          // saved value is added as an item to give SelectedValue something to match.
          this.NameFilter.Items.Add(new ListItem(selectedValue, selectedValue));
          this.NameFilter.SelectedValue = selectedValue;
        }
      }
      // Load the sort order.
      if (InSession(this, "Order_By")) {
        // The sort order is stored in session as an XML string; without one, a fresh default
        // OrderBy is used.
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      // Missing session entries fall back to a page size of 10 and page index 0; a non-numeric
      // stored value would make Convert.ToInt32 throw FormatException.
      PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
      PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
      // Session values are removed right after being read, so they apply to a single return to the
      // page; on postbacks LoadViewState runs after Init and replaces the sort order and paging
      // read here.
      ClearControlsFromSession();
    }
    
    protected virtual void Control_Load(object sender, System.EventArgs e) {
    
      // Copies the current search text and filter selection into session under the Ajax keys on
      // every load, which the four-argument CreateWhereClause reads back when building
      // suggestions.
      this.SaveControlsToSession_Ajax();
      // Puts a browser confirm dialog in front of the delete postback; the localized prompt is
      // placed inside a JavaScript string literal, and returning false from the dialog cancels the
      // click.
      this.DepartmentsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
      
      // Setup the pagination events.
      
      this.DepartmentsPagination.FirstPage.Click += new ImageClickEventHandler(DepartmentsPagination_FirstPage_Click);
      // Paging and button handlers are attached on every request, since event subscriptions are
      // not kept between postbacks.
      this.DepartmentsPagination.LastPage.Click += new ImageClickEventHandler(DepartmentsPagination_LastPage_Click);
      this.DepartmentsPagination.NextPage.Click += new ImageClickEventHandler(DepartmentsPagination_NextPage_Click);
      this.DepartmentsPagination.PageSizeButton.Click += new EventHandler(DepartmentsPagination_PageSizeButton_Click);
      this.DepartmentsPagination.PreviousPage.Click += new ImageClickEventHandler(DepartmentsPagination_PreviousPage_Click);
        
      // Setup the sorting events.
      
      this.NameLabel1.Click += new EventHandler(NameLabel1_Click);
      // Setup the button events.
      
      this.DepartmentsDeleteButton.Click += new ImageClickEventHandler(DepartmentsDeleteButton_Click);
      this.DepartmentsExportCSVButton.Click += new ImageClickEventHandler(DepartmentsExportCSVButton_Click);
      this.DepartmentsExportExcelButton.Click += new ImageClickEventHandler(DepartmentsExportExcelButton_Click);
      // The import page URL names the table through its query string.
      this.DepartmentsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Departments";
      // The click opens the encrypted import URL in a centred 700 by 500 popup and returns false
      // so no postback happens; for example, an available screen height of 900 gives top = (900 -
      // 500) / 2 = 200.
      this.DepartmentsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(DepartmentsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
      this.DepartmentsImportButton.Click += new ImageClickEventHandler(DepartmentsImportButton_Click);
      this.DepartmentsNewButton.Click += new ImageClickEventHandler(DepartmentsNewButton_Click);
      this.DepartmentsPDFButton.Click += new ImageClickEventHandler(DepartmentsPDFButton_Click);
      this.DepartmentsRefreshButton.Click += new ImageClickEventHandler(DepartmentsRefreshButton_Click);
      this.DepartmentsResetButton.Click += new ImageClickEventHandler(DepartmentsResetButton_Click);
      this.DepartmentsWordButton.Click += new ImageClickEventHandler(DepartmentsWordButton_Click);
      // The search button is a theme wrapper, so the handler goes on its inner Button.
      this.DepartmentsSearchButton.Button.Click += new EventHandler(DepartmentsSearchButton_Click);
    }
      #endregion
    /// <summary>
    /// Builds DataSource for the current page: an empty array when the where clause says not to
    /// run, the current row controls when blank rows are being added, or otherwise one page from
    /// the database; new rows are then put in front by AddNewRecords.
    /// </summary>
    public virtual void LoadData() {
      try {
        WhereClause wc = this.CreateWhereClause();
        // A clause with RunQuery false skips the count and the query entirely, but AddNewRecords
        // still runs so blank rows can be shown.
        if (wc != null && wc.RunQuery == false) {
          ArrayList recList1 = new ArrayList(0);
          Type t1 = typeof(DepartmentsRecord);
          this.DataSource = (DepartmentsRecord[])recList1.ToArray(t1);
          AddNewRecords();
          return;
        }
        
        OrderBy orderBy = this.CreateOrderBy();
        this.GetPageSize();
        
        // Retrieve the total record count to support pagination
        TotalRecords = DepartmentsTable.GetRecordCount(wc);
        // Setting TotalRecords has already recomputed TotalPages; with 25 records and PageSize 10
        // there are 3 pages, so a PageIndex of 5, or any index while DisplayLastPage is set,
        // becomes 2, and a negative index or zero pages gives 0.
        if (TotalPages <= 0 || PageIndex < 0)
          PageIndex = 0;
        else if (DisplayLastPage || PageIndex >= TotalPages)
          PageIndex = TotalPages - 1;
      
        // Nothing matched, so the table binds to an empty array rather than null, which lets
        // DataBind still set up pagination.
        if (TotalRecords <= 0) {
          // No records matched the query. Display the empty table.
          ArrayList recList2 = new ArrayList(0);
          Type t2 = typeof(DepartmentsRecord);
          this.DataSource = (DepartmentsRecord[])recList2.ToArray(t2);
        }
        else if (AddNewRecord > 0) {
          // Get the existing records.
          ArrayList recList3 = new ArrayList(0);
          // When blank rows are being added, the existing rows are rebuilt from their controls
          // instead of re-queried, so unsaved edits survive; new rows are skipped here because
          // AddNewRecords re-adds them.
          foreach (DepartmentsTableControlRow recControl in this.GetRecordControls())
          {
            if (!recControl.IsNewRecord)
            {
              // The row's stored record is refreshed with its current on-screen input before being
              // collected.
              recControl.DataSource = recControl.GetRecord();
              recControl.GetUIData();
              recList3.Add(recControl.DataSource);
              // UIData is filled in the same order as recList3, so DataBind can hand UIData[i]
              // back to the row that shows DataSource[i].
              UIData.Add(recControl.PreservedUIData());
            }
          }
          Type t3 = typeof(DepartmentsRecord);
          this.DataSource = (DepartmentsRecord[])recList3.ToArray(t3);
        }
        else {
          // Get the records from the database.
          this.DataSource = DepartmentsTable.GetRecords(wc, orderBy, PageIndex, PageSize);
        }
      
        // Add new records to the display.
        AddNewRecords();
        // Freshly loaded rows start unselected, so the select-all checkbox is cleared to match.
        DepartmentsToggleAll.Checked = false;
        
      }
      catch (Exception ex){
        // Rethrows with the inner exception's text appended, for example "Timeout" with inner
        // "Network down" becomes "Timeout InnerException: Network down"; the new exception carries
        // only the inner exception, not the caught one.
        String msg = ex.Message;
        if (ex.InnerException != null)
          msg = msg + " InnerException: " + ex.InnerException.Message;
        throw new Exception(msg, ex.InnerException);
      }
    }
    /// <summary>
    /// Binds the base control first, then the pagination display and the repeater rows, and finally
    /// fills the search, filter and label controls.
    /// </summary>
    public override void DataBind() {
      base.DataBind();
      
      // Make sure that the data set is not empty.
      if (this.DataSource == null) {
        // A null DataSource means LoadData did not run this request, so nothing below is rebound.
        return ;
      }
      
      this.BindPaginationControls();
      
      // Without the repeater there are no rows to bind, and the Set methods further down are
      // skipped as well.
      Repeater rep = (Repeater)FindControl("DepartmentsTableControlRepeater");
      if (rep == null) {
        return ;
      }
      
      rep.DataSource = this.DataSource;
      rep.DataBind();
      
      int index = 0;
      foreach (RepeaterItem repItem in rep.Items) {
        
        // Loop through all rows in the table, set its DataSource and call DataBind().
        DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)repItem.FindControl("DepartmentsTableControlRow");
        
        // Relies on the repeater creating one item per DataSource element in the same order, so
        // the item index is the record index.
        recControl.DataSource = this.DataSource[index];
        // UIData can hold fewer entries than DataSource, for example when rows came straight from
        // the database, and those rows get no previous input.
        if (this.UIData.Count > index)
          recControl.PreviousUIData = this.UIData[index];
        recControl.DataBind();
        // Rows queued in DeletedRecordIds are hidden rather than dropped, so SaveData can still
        // find and delete them.
        recControl.Visible = !this.InDeletedRecordIds(recControl);
        index++;
      }
      
      // Populate the UI controls.
      SetDepartmentsSearch();
      // SetNameFilter rebuilds the dropdown from the database; the other Set methods are empty
      // hooks for a derived class.
      SetNameFilter();
      SetNameLabel();
      SetNameLabel1();
      
      SetFormulaControls();
    }
    /// <summary>
    /// Empty hook called at the end of DataBind, where a derived class can fill computed controls
    /// once the rows are bound.
    /// </summary>
    public virtual void SetFormulaControls() {
    }
    /// <summary>
    /// The four export buttons write a file into the response, so they are registered to cause a
    /// full postback rather than a partial page update.
    /// </summary>
    public virtual void RegisterPostback() {
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "DepartmentsExportCSVButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "DepartmentsExportExcelButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "DepartmentsPDFButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "DepartmentsWordButton"));
    }
    /// <summary>
    /// Evaluates a formula against an optional record; a null result becomes an empty string, and a
    /// non-null format string is applied through BaseFormulaUtils.Format instead of ToString.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format) {
      FormulaEvaluator evaluator = new FormulaEvaluator();
      evaluator.DataSource = dataSourceForEvaluate;
      evaluator.CallingControl= this;
      object objValue = evaluator.Evaluate(formula);
      if (objValue == null)
        return "";
      if (format != null)
        return BaseFormulaUtils.Format(objValue, format);
      return objValue.ToString();
    }
    /// <summary>
    /// Shorthand with no record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula) { return EvaluateFormula(formula, null, null); }
    /// <summary>
    /// Shorthand with a record but no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate) { return EvaluateFormula(formula, dataSourceForEvaluate, null); }
    /// <summary>
    /// Clears the search box and filter, puts the sort order back to the one saved in session or to
    /// a default, and returns to the first page.
    /// </summary>
    public virtual void ResetControl() {
      
      this.NameFilter.ClearSelection();
      this.DepartmentsSearch.Text = "";
      // The existing order is reset first, even though it is then replaced by the saved or default
      // order.
      CurrentSortOrder.Reset();
      if (InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      PageIndex = 0;
      
    }
    /// <summary>
    /// Enables the paging buttons from PageIndex and TotalPages; for example, index 0 of 3 pages
    /// disables First and Previous, enables Next and Last, and shows "1" as the current page.
    /// </summary>
    protected virtual void BindPaginationControls() {
      // Setup the pagination controls.
      
      this.DepartmentsPagination.FirstPage.Enabled = !(PageIndex == 0);
      this.DepartmentsPagination.LastPage.Enabled = !(PageIndex == TotalPages - 1);
      // With zero pages, PageIndex 0 never equals TotalPages - 1 (which is -1), so Last and Next
      // would stay enabled without these explicit overrides.
      if (TotalPages == 0)
        this.DepartmentsPagination.LastPage.Enabled = false;
      
      this.DepartmentsPagination.NextPage.Enabled = !(PageIndex == TotalPages - 1);
      if (TotalPages == 0)
        this.DepartmentsPagination.NextPage.Enabled = false;
      
      this.DepartmentsPagination.PreviousPage.Enabled = !(PageIndex == 0);
      // The page number is shown one-based, and "0" is shown when there are no pages.
      if (TotalPages > 0)
        this.DepartmentsPagination.CurrentPage.Text = (PageIndex+1).ToString();
      else
        this.DepartmentsPagination.CurrentPage.Text = "0";
      this.DepartmentsPagination.PageSize.Text = PageSize.ToString();
      
      this.DepartmentsPagination.TotalItems.Text = TotalRecords.ToString();
      this.DepartmentsPagination.TotalPages.Text = TotalPages.ToString();
    }
    /// <summary>
    /// Deletes rows queued in DeletedRecordIds, saves the other visible rows, and then sets both
    /// reload flags so PreRender reads fresh data from the database.
    /// </summary>
    public virtual void SaveData() {
      
      foreach (DepartmentsTableControlRow recControl in this.GetRecordControls())
      {
        // A queued row is deleted even though DataBind hid it; hidden rows that are not queued are
        // neither saved nor deleted.
        if (InDeletedRecordIds(recControl))
        {
          recControl.Delete();
        }
        else if (recControl.Visible)
        {        
          recControl.SaveData();        
        }
      }
      
      DataChanged = true;
      ResetData = true;
      foreach (DepartmentsTableControlRow recControl in this.GetRecordControls())
      {
        // After a save, rows that were new are treated as existing records.
        recControl.IsNewRecord = false;
      }
      // The deletion queue is emptied once the deletes have run.
      DeletedRecordIds = null;
    }
    /// <summary>
    /// Returns the live CurrentSortOrder object itself, so a caller that changes the result also
    /// changes the table's sort.
    /// </summary>
    public virtual OrderBy CreateOrderBy() {
      return CurrentSortOrder;
    }
    private string parentSelectedKeyValue;
    /// <summary>
    /// Holds pending deletions as bracketed unique ids joined by commas, for example "[7],[12]".
    /// </summary>
    private string _DeletedRecordIds;
    
    public string ParentSelectedKeyValue {
      get {
        return this.parentSelectedKeyValue;
      }
      set {
        this.parentSelectedKeyValue = value;
      }
    }
    
    /// <summary>
    /// Builds the table query from the search box as a contains match on Name and the dropdown as
    /// an exact Name match, combining both with AND.
    /// </summary>
    public virtual WhereClause CreateWhereClause() {
      // Clears any inner filter left on the shared table instance before the new clause is built.
      DepartmentsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause() Compose the WHERE clause consiting of:
      // 1. Static clause defined at design time.
      // 2. User selected search criteria.
      
      // Get the search criteria for the Name column.
      if (MiscUtils.IsValueSelected(DepartmentsSearch)) {
        
        // Suggestions are shown with ellipses, so a chosen suggestion such as "...Sales" is
        // trimmed to "Sales"; the trimmed text is written back to the textbox as well.
        if (this.DepartmentsSearch.Text.StartsWith("...")) {
          this.DepartmentsSearch.Text = this.DepartmentsSearch.Text.Substring(3,
            this.DepartmentsSearch.Text.Length - 3);
        }
        if (this.DepartmentsSearch.Text.EndsWith("...")) {
          this.DepartmentsSearch.Text = this.DepartmentsSearch.Text.Substring(0,
            this.DepartmentsSearch.Text.Length - 3);
        }
        // The value comes from the textbox, with the session copy passed as the fallback.
        string searchText = MiscUtils.GetSelectedValue(DepartmentsSearch, GetFromSession(DepartmentsSearch));
        if (MiscUtils.IsValueSelected(DepartmentsSearch)) {
          WhereClause wcDepartmentsSearch = new WhereClause();
          // The search condition is built in its own clause and then ANDed in, so more OR terms
          // could be added to it without loosening the dropdown condition.
          wcDepartmentsSearch.iOR(DepartmentsTable.Name, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
          wc.iAND(wcDepartmentsSearch);
        }
      }
      if (MiscUtils.IsValueSelected(NameFilter)) {
        // The dropdown adds an exact-match condition only when MiscUtils.IsValueSelected accepts
        // its selection.
        wc.iAND(DepartmentsTable.Name, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(NameFilter, GetFromSession(NameFilter)), false, false);
      }
      return wc;
    }
    /// <summary>
    /// Builds the suggestion query from arguments and session instead of the page controls: the
    /// search text applies only when it comes from DepartmentsSearch, and the dropdown value is
    /// read from session.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
      DepartmentsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause() Compose the WHERE clause consiting of:
      // 1. Static clause defined at design time.
      // 2. User selected search criteria.
      string visiblePredefinedName = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
      
      // Get the search criteria for the Name column.
      
      if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "DepartmentsSearch") {
        // Trailing and leading ellipses are stripped from a copy, for example "Sales..." becomes
        // "Sales", and the copy is trimmed of whitespace before use.
        string searchString = (string)searchText;
        if (searchText.StartsWith("..."))
        {
             searchString = searchText.Substring(3, searchText.Length - 3);
        }
        if (searchText.EndsWith("..."))
        {
             searchString = searchText.Substring(0, searchText.Length - 3);
        }
        searchString = searchString.Trim();
        if (MiscUtils.IsValueSelected(searchText)) {
          WhereClause wcDepartmentsSearch = new WhereClause();
          // In words-starting mode a name matches when it starts with the text or contains a
          // separator followed by the text, so both OR terms go into one sub-clause.
          if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
                wcDepartmentsSearch.iOR(DepartmentsTable.Name, BaseFilter.ComparisonOperator.Starts_With, searchString, true, false);
                wcDepartmentsSearch.iOR(DepartmentsTable.Name, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators+searchString, true, false);
          } else {
                wcDepartmentsSearch.iOR(DepartmentsTable.Name, BaseFilter.ComparisonOperator.Contains, searchString, true, false);
          }
          wc.iAND(wcDepartmentsSearch);
        }
      }
      // Retrieve value from session - Begin
      string NameFilterSelectedValue_Ajax = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + visiblePredefinedName + "NameFilter_Ajax"];
      if (MiscUtils.IsValueSelected(NameFilterSelectedValue_Ajax)) {
        wc.iAND(DepartmentsTable.Name, BaseFilter.ComparisonOperator.EqualsTo, NameFilterSelectedValue_Ajax, false, false);
      }
      // Retrieve value from session - End
      return wc;
    }
    /// <summary>
    /// Collects at most count suggestions by scanning up to 5 pages of 100 records (500 at most)
    /// and returns them sorted, each wrapped in double quotes by FormatSuggestions.
    /// </summary>
    public virtual string[] GetAutoCompletionList_DepartmentsSearch(string prefixText, int count) {
      ArrayList resultList = new ArrayList();
      // Create an empty Result List. 
      
      ArrayList columnResultList = new ArrayList();
      int numberOfPagesToScan = 5;
      int pageSize = 100;
      int currentPageIndex = 0;
      // Uses words-starting mode with the given separator class, so the database returns names
      // where the prefix begins the name or follows a separator.
      WhereClause wc = this.CreateWhereClause(prefixText, "DepartmentsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
      // Get the search criteria for the Name column.
      
      // Let us loop through the pages as long as there are pages.
      while (resultList.Count < count && currentPageIndex < numberOfPagesToScan) {
        DepartmentsRecord[] recordList = DepartmentsTable.GetRecords(wc, null, currentPageIndex, pageSize);
        string formattedValue = "";
        foreach (DepartmentsRecord departmentsrecord in recordList) {
          // Iterate through all the records retrieved back from database.
          if (resultList.Count >= count)
            // if we have already got the required count
            break;
          // don't proceed further.
          
          formattedValue = departmentsrecord.Format(DepartmentsTable.Name);
          // Records are checked again in memory, keeping only names that contain the prefix when
          // both are upper-cased with the current culture.
          if (formattedValue != null && formattedValue.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture))) {
              // The suggestion is trimmed to 50 characters and appended to resultList inside
              // FormatSuggestions; the returned flag is not used here.
              bool hasResultBeenFormated = FormatSuggestions(prefixText, formattedValue, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
          }
        }
        // A page shorter than 100 records is the last one, so no further query is made.
        if (recordList.Length < pageSize)
          // No need to fetch for more records. We are done.
          break;
        // No need to go to next iteration. We got all the records from the database.
        currentPageIndex++;
      }
      
      // An array.Sort() is necessary since we using "ArrayList.Add(Object)".
      resultList.Sort();
      // ArrayList.Sort orders the quoted strings, and the list is then copied to a string array.
      return (string[])resultList.ToArray(typeof(string));
    }
    /// <summary>
    /// Decides where the match starts in resultItem, cuts a display string of about columnLength
    /// characters around it in one of three layouts, removes text past newlines, and adds the
    /// result in quotes unless it is already there; returns true only when something was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) {
      
      // pos is the first case-insensitive index of the prefix under the current culture, or -1.
      int pos = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
      string formattedResult = null;
      bool hasResultBeenFormated = false;
      bool hasResultBeenAdded = false;
      
      // Since we introduced AutoTypeAheadSearch = WordsStartingWithSearchString, we need to make sure
      // the "pos" is not 0 and the char before "pos" is an empty space when AutoTypeAheadSearch
      // = WordsStartingWithSearchString. We need to do this becuase when we query the database with
      // an "OR" list as searchName.StartsWith(searchParam) and searchName.Contains(separator+searchParam) we need to update the
      // "pos" variable to point to either one of the search results. Once we update the "pos", we need to make sure that it does not
      // point to character at index 0 or just a character after an empty space.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && pos != 0)
      {
        // For "Human Resources" and prefix "res" with separator class [^a-zA-Z0-9], pos starts at
        // 6, the regex matches " Res" at 5, so pos becomes 5.
        Regex exceptZeroRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(exceptZeroRegex.IsMatch(resultItem)) {
           pos = exceptZeroRegex.Match(resultItem).Index;
           hasResultBeenFormated = true;
        }
        // When the separator is not a space, pos moves back to the start of the non-space run; for
        // "Sales/Research" and "res", pos goes from 5 to 0 because "Sales/Res" matches from the
        // start.
        if (resultItem[pos].ToString() != " ")
        {
             Regex removeAllCharsBeforePrefixRegex = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
             if(removeAllCharsBeforePrefixRegex.IsMatch(resultItem)) {
                 pos = removeAllCharsBeforePrefixRegex.Match(resultItem).Index;
                 hasResultBeenFormated = true;
             }
        }
      }
        
      // Names whose match neither begins the string nor was placed by a regex are dropped unless
      // the mode is anywhere-in-string; for "Marketing" and "ket" in words-starting mode, pos
      // stays 3 and nothing is added.
      if (pos == 0 || hasResultBeenFormated || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
           // In anywhere-in-string mode pos is moved back to the start of the word that holds the
           // match.
           Regex trimCharsBeforeTheMatch = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
           if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && trimCharsBeforeTheMatch.IsMatch(resultItem)) {
              pos = trimCharsBeforeTheMatch.Match(resultItem).Index;
              hasResultBeenFormated = true;
           }
           
           // Case 1 with columnLength 50: "Human Resources" with pos 5 has 10 characters left, so
           // it becomes "..." followed by " Resources".
           if (resultItem.Length - pos <= columnLength) {
           // Case 1. The rest of the string fits: show it, with an ellipsis in front unless it starts at the beginning.
             if(pos == 0) {
               formattedResult = resultItem;
             } else {
               formattedResult = "..." + resultItem.Substring(pos, resultItem.Length - pos);
             }
           } else {
           // Case 2. Show first columnLength characters and add ellipsis at the end of formattedResult only if there are more characters after the bound.
             if(pos == 0) {
               // Case 2: an 80-character name with pos 0 shows its first 47 characters plus "...",
               // exactly 50 in all.
               formattedResult = resultItem.Substring(pos, columnLength - 3) + "...";
             } else {
               // With pos 10 in an 80-character name, 44 characters from pos are shown between two
               // ellipses, again 50 in all.
               formattedResult = "..." + resultItem.Substring(pos, columnLength - 6) + "...";
             }
           }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
            // Centres the match: with columnLength 50, middle is 25; a 100-character name with pos
            // 90 shows its last 50 characters, with pos 10 its first 50, and with pos 60
            // characters 35 to 84 between ellipses.
            int middle = columnLength / 2;
            if (resultItem.Length <= columnLength) {
                // Execute Case 4: Show first columnLength characters. Add no suffix or prefix.
                 formattedResult = resultItem;
             } else if (pos + prefixText.Length == columnLength) {
             // Execute Case 5: first columnLength characters, then ...
                formattedResult = resultItem.Substring(0, columnLength) + "...";
            } else if (resultItem.Length - pos < middle) {
             // Execute Case 5 - > 6
                formattedResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
            } else if (pos <= middle) {
            // Execute Case 7 - > 8
                formattedResult = resultItem.Substring(0, columnLength) + "...";
            } else {
            // Execute Case 7 - > 8
                formattedResult = "..." + resultItem.Substring(pos - middle, columnLength) + "...";
            }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
            // Extends the display to the end of the word that contains the match, found as the
            // next whitespace after the matched text.
            Regex regEx = new Regex(@"\s", RegexOptions.IgnoreCase);
            // 1st part: Find the greedy first whitespace (not the first)
            int matchEnd = resultItem.IndexOf(prefixText, Math.Max(pos, 0), StringComparison.CurrentCultureIgnoreCase);
            // If the prefix is not found again, the whitespace search starts one character after
            // pos.
            matchEnd = (matchEnd < 0) ? pos + 1 : matchEnd + prefixText.Length;
            // For "Human Resources Division" with pos 5 and "res", the match ends at 9 and the
            // next space is at 15, so pos becomes 15.
            if (regEx.IsMatch(resultItem, matchEnd))
                pos = regEx.Match(resultItem, matchEnd).Index;
            // 2nd part: Take it for granted that the next whitespace is the
            // desired one. In this case, the end of a word is represented
            // by a whitspace.
            else
                pos = resultItem.Length;
            // 3rd part: Some sanity checks:
            if (pos > resultItem.Length)
                     pos = resultItem.Length;
            // When the word ends within columnLength, the text up to it is shown, with "..." added
            // only if more text follows, for example "Human Resources...".
            if (pos <= columnLength) {
                if (pos == resultItem.Length) {
                     formattedResult = resultItem.Substring(0, pos);
                }
                else {
                    formattedResult = resultItem.Substring(0, pos) + "...";
                }
            }
            else {
                // Otherwise the columnLength - 3 characters ending at pos are shown after "...",
                // or columnLength - 6 with "..." on both sides when the name continues past pos.
                if (pos == resultItem.Length)
                    formattedResult = "..." + resultItem.Substring(pos - (columnLength - 3), columnLength - 3);
                else
                    formattedResult = "..." + resultItem.Substring(pos - (columnLength - 6), columnLength - 6) + "...";
            }
        }
        
        // Remove New Lines
        // When we have a substring of resultItem, we need to remove the carriage return
        // (or new line which ever is the first) before the searchParam(formattedResult)
        // and remove the next from the end of searchParam (formattedResult).
        int indexToTrimAtBeginning = formattedResult.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
        // Cuts at the first newline at or after the prefix, keeping a trailing ellipsis;
        // "...Research\nTeam..." with "res" found at 3 becomes "...Research...".
        Regex tempRegexStrip = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
        int tempIndex = -1;
        if (tempRegexStrip.IsMatch(formattedResult, indexToTrimAtBeginning))
            tempIndex = tempRegexStrip.Match(formattedResult, indexToTrimAtBeginning).Index;
        if (tempIndex > -1) {
            if (formattedResult.EndsWith("...")) {
                formattedResult = formattedResult.Substring(0, tempIndex) + "...";
            }
            else {
                formattedResult = formattedResult.Substring(0, tempIndex);
            }
        }
        
        // A right-to-left search from the prefix finds the last newline before it, and everything
        // up to and including that newline is removed, so "Ops\nResearch" becomes "Research".
        tempRegexStrip = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        tempIndex = -1;
        if (tempRegexStrip.IsMatch(formattedResult, indexToTrimAtBeginning))
            tempIndex = tempRegexStrip.Match(formattedResult, indexToTrimAtBeginning).Index;
        if (tempIndex > -1) {
            if (formattedResult.StartsWith("...")) {
                formattedResult = "..." + formattedResult.Substring(tempIndex + tempRegexStrip.Match(formattedResult, indexToTrimAtBeginning).Length);
            }
            else {
                formattedResult = formattedResult.Substring(tempIndex + tempRegexStrip.Match(formattedResult, indexToTrimAtBeginning).Length);
            }
            
        }
        
        // Results are stored in double quotes, and two records that format to the same text add
        // only one entry.
        if (formattedResult != null && !resultList.Contains("\"" + formattedResult + "\"")) {
            resultList.Add("\"" + formattedResult + "\"");
            hasResultBeenAdded = true;
        }
      }

      return hasResultBeenAdded;
    }
    protected virtual void GetPageSize() {
      if (this.DepartmentsPagination.PageSize.Text.Length > 0) {
      }
    }
    /// <summary>
    /// Puts new, unsaved rows at the front of DataSource: rows the user already added (unless
    /// ResetData is set) and AddNewRecord blank ones, with UIData prepended in the same order.
    /// </summary>
    protected virtual void AddNewRecords() {
      
      ArrayList newRecordList = new ArrayList();
      System.Collections.Generic.List<Hashtable> newRecordHasPreviosUI = new System.Collections.Generic.List<Hashtable>();
      
      // Loop though all the record controls and if the record control
      // does not have a unique record id set, then create a record
      // and add to the list.
      if (!ResetData) {
        
        Repeater rep = (Repeater)FindControl("DepartmentsTableControlRepeater");
        if (rep == null) {
          return;
        }
        
        foreach (RepeaterItem repItem in rep.Items) {
          // Loop through all rows in the table, set its DataSource and call DataBind().
          DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)repItem.FindControl("DepartmentsTableControlRow");
          // Only visible rows marked new are rebuilt, each as a fresh record.
          if (recControl.Visible && recControl.IsNewRecord) {
            DepartmentsRecord rec = new DepartmentsRecord();
            // An empty Name box leaves the new record's Name unset rather than parsing an empty
            // string.
            if (recControl.Name.Text != "") {
                rec.Parse(recControl.Name.Text, DepartmentsTable.Name);
            }
            newRecordHasPreviosUI.Add(recControl.PreservedUIData());
            newRecordList.Add(rec);
          }
        }
      } // End of if (!this.ResetData)  
      
      // Add any new record to the list.
      for (int i = 1; i <= AddNewRecord; i++) {
        // Inserting each blank record at index 0 puts them before the preserved new rows; with
        // AddNewRecord 2 and one preserved row the list is blank, blank, preserved.
        newRecordList.Insert(0, new DepartmentsRecord());
        newRecordHasPreviosUI.Insert(0, new Hashtable());
      }
      // Cleared so the blank rows are added only once.
      AddNewRecord = 0;
      
      // Add the new records to the data source to be displayed.
      if (newRecordList.Count > 0) {
        // The saved data.
        ArrayList finalList = new ArrayList(this.DataSource);
        
        // New records go before the loaded ones, for example [blank, blank, preserved, db1, db2].
        finalList.InsertRange(0, newRecordList);
        
        // Add the new records at the beginning.
        Type t = typeof(DepartmentsRecord);
        this.DataSource = (DepartmentsRecord[])finalList.ToArray(t);
      }
      if (newRecordHasPreviosUI.Count > 0) {
        // Keeps UIData aligned by index with the prepended records, which DataBind relies on.
        UIData.InsertRange(0, newRecordHasPreviosUI);
      }
    }
    
    /// <summary>
    /// Queues a row for deletion by appending its bracketed id; new rows are skipped because they
    /// have no stored record, and appending to null "[7]" then "[12]" gives "[7],[12]".
    /// </summary>
    public void AddToDeletedRecordIds(DepartmentsTableControlRow rec) {
      if (rec.IsNewRecord) {
        return ;
      }
      
      if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
        this.DeletedRecordIds += ",";
      }
      
      this.DeletedRecordIds +=  "[" + rec.RecordUniqueId + "]";
    }
    /// <summary>
    /// Looks for the bracketed id as a substring; the brackets stop id 1 from matching "[12]".
    /// </summary>
    protected virtual bool InDeletedRecordIds(DepartmentsTableControlRow rec) {
      if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
        return false;
      }
      
      return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }
    /// <summary>
    /// Pending deletions, kept in view state between postbacks and in session across page visits,
    /// and emptied by SaveData and the refresh button.
    /// </summary>
    public string DeletedRecordIds {
      get {
        return _DeletedRecordIds;
      }
      set {
        _DeletedRecordIds = value;
      }
    }
  
    public virtual void SetNameLabel() {
      // Override it in the derived class to set the Label's properties.
    }
    public virtual void SetNameLabel1() {
      // Override it in the derived class to set the Label's properties.
    }
    
    public virtual void SetDepartmentsSearch() {
      // Override it in the derived class to set the properties.
    }
    /// <summary>
    /// Rebuilds the dropdown with up to 500 values while keeping the current or session-saved
    /// selection.
    /// </summary>
    public virtual void SetNameFilter() {
      PopulateNameFilter(MiscUtils.GetSelectedValue(NameFilter, GetFromSession(NameFilter)), 500);
      
      // Override it in the derived class to set the properties.
    }
    /// <summary>
    /// Fills the dropdown with an "All" entry whose value is "--ANY--", followed by up to maxItems
    /// Name values sorted ascending, then reselects selectedValue.
    /// </summary>
    protected virtual void PopulateNameFilter(string selectedValue, int maxItems) {
      this.NameFilter.Items.Clear();
      
      WhereClause wc = CreateWhereClause_NameFilter();
      
      this.NameFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
      OrderBy orderBy = new OrderBy(false, true);
      orderBy.Add(DepartmentsTable.Name, OrderByItem.OrderDir.Asc);
      
      string[] columns = DepartmentsTable.GetValues(DepartmentsTable.Name, wc , orderBy, maxItems );
      
      foreach(string itemValue in columns) {
        string formattedValue;
        // Boolean column values are shown as stored; others are shown formatted while the item
        // value keeps the raw text, which the exact-match filter compares against.
        if(DepartmentsTable.Name.IsColumnValueTypeBoolean()) { // If the column is boolean
          formattedValue = itemValue;
        }
        else {
          formattedValue = DepartmentsTable.Name.Format(itemValue);
        }
        ListItem item = new ListItem(formattedValue,  itemValue);
        this.NameFilter.Items.Add(item);
      }
      
      MiscUtils.SetSelectedValue(NameFilter, selectedValue);
    }
    /// <summary>
    /// Returns an empty clause, so the dropdown lists values from every record; a derived class can
    /// narrow it.
    /// </summary>
    public virtual WhereClause CreateWhereClause_NameFilter() {
      WhereClause wc = new WhereClause();
      return wc;
    }
    
    // event handler for PreRender
    protected virtual void Control_PreRender(object sender, System.EventArgs e) {
      // Export buttons are registered and, when needed, data is reloaded and bound inside one
      // transaction that is always ended in finally; any error becomes a browser alert instead of
      // propagating.
      try {
        DbUtils.StartTransaction();
        
        this.RegisterPostback();
        // A handler that set ErrorOnPage blocks the reload, so the page keeps showing what the
        // user had; otherwise a refresh or either flag triggers LoadData and DataBind.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }
      } catch (Exception ex) {
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }
    
    // Generate Save Controls Method
    protected override void SaveControlsToSession()
    {
      // Stores the base state, then search text, filter, sort XML, page index, page size and
      // pending deletions; Control_Init reads these back on the next first request and then
      // removes them.
      base.SaveControlsToSession();
      
      // Save filter controls to values to session.
      this.SaveToSession(this.DepartmentsSearch, this.DepartmentsSearch.Text);
      this.SaveToSession(this.NameFilter, this.NameFilter.SelectedValue);
      
      
      // Save table control properties to the session.
      if (this.CurrentSortOrder != null) {
        SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }
      SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      SaveToSession(this, "Page_Size", this.PageSize.ToString());
      
      SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
    }
    
    protected void SaveControlsToSession_Ajax()
    {

      // Save filter controls to values to session.
      this.SaveToSession("DepartmentsSearch_Ajax", this.DepartmentsSearch.Text);
      this.SaveToSession("NameFilter_Ajax", this.NameFilter.SelectedValue);
      // The page path kept here becomes part of the session key that the four-argument
      // CreateWhereClause uses.
      HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
    }
    // Clear Session Method
    protected override void ClearControlsFromSession()
    {
      // Removes the same entries SaveControlsToSession writes, so stale values are not reapplied
      // on a later visit.
      base.ClearControlsFromSession();
      
      // Clear filter controls values from session.
      RemoveFromSession(this.DepartmentsSearch);
      RemoveFromSession(this.NameFilter);
      
      // Clear table properties from session.
      RemoveFromSession(this, "Order_By");
      RemoveFromSession(this, "Page_Index");
      RemoveFromSession(this, "Page_Size");
    
      RemoveFromSession(this, "DeletedRecordIds");
    
    }
    // load view state method
    protected override void LoadViewState(object savedState)
    {
      // Restores sort order, page index, page size and pending deletions after the base state; a
      // missing sort string gives a default order, and missing paging entries leave the values
      // already set in Init.
      base.LoadViewState(savedState);
      
      // Load view state for pagination control.
      string orderByStr = (string)ViewState["DepartmentsTableControl_OrderBy"];
      if (orderByStr != null && orderByStr.Length > 0) {
        this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      
      if (ViewState["Page_Index"] != null)
        PageIndex = (int)ViewState["Page_Index"];
      
      if (ViewState["Page_Size"] != null)
        PageSize = (int)ViewState["Page_Size"];
      
      this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
    
    }
    // Save view state method
    protected override object SaveViewState()
    {
      
      // The values are written before base.SaveViewState is called so they are part of the state
      // it returns.
      if (this.CurrentSortOrder != null) { 
        ViewState["DepartmentsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      
      ViewState["Page_Index"] = PageIndex;
      ViewState["Page_Size"] = PageSize;
      
      ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      
      return (base.SaveViewState());
    }
    
    // event handler for ImageButton
    public virtual void DepartmentsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        // Every paging handler only changes state and sets DataChanged; the actual query runs
        // later in PreRender.
        this.PageIndex = 0;
        
        this.DataChanged = true;
        
      } catch (Exception ex) {
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    // event handler for ImageButton
    public virtual void DepartmentsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        // The last page index is unknown until LoadData counts the records, so a flag is set and
        // LoadData picks TotalPages - 1.
        this.DisplayLastPage = true;
        
        this.DataChanged = true;
        
      } catch (Exception ex) {
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    // event handler for ImageButton
    public virtual void DepartmentsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        // The index may go past the last page; LoadData clamps it to TotalPages - 1.
        this.PageIndex += 1;
        
        this.DataChanged = true;
        
      } catch (Exception ex) {
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    // event handler for ImageButton
    public virtual void DepartmentsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
    {
      try {
        
        // DataChanged is set before parsing, but a parse failure sets ErrorOnPage, which stops
        // PreRender from reloading.
        DataChanged = true;
        
        // The boxes hold a page size and a one-based page number; "25" and "3" give PageSize 25
        // and PageIndex 2, and non-numeric text throws FormatException, which is shown as an
        // alert.
        PageSize = Convert.ToInt32(DepartmentsPagination.PageSize.Text);
        PageIndex = Convert.ToInt32(DepartmentsPagination.CurrentPage.Text) - 1;
      } catch (Exception ex) {
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    // event handler for ImageButton
    public virtual void DepartmentsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        
        // At the first page nothing changes and no reload is requested.
        if (this.PageIndex > 0) {
          this.PageIndex -= 1;
          
          this.DataChanged = true;
          
        }
      } catch (Exception ex) {
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    
    // event handler for LinkButton
    public virtual void NameLabel1_Click(object sender, System.EventArgs args)
    {
      
      // If Name is not in the sort, the sort is replaced by Name ascending; if it is, its
      // direction flips, so ascending becomes descending and back.
      OrderByItem sd = CurrentSortOrder.Find(DepartmentsTable.Name);
      if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(DepartmentsTable.Name, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      
      DataChanged = true;
      
    }
    
    // Generated Event Handler Method
    public virtual void DepartmentsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Deletes the selected rows at once inside a transaction; with no row selected
      // DeleteSelectedRecords throws, the transaction is rolled back and the localized message is
      // shown as an alert.
      try {
        DbUtils.StartTransaction();
        
        // Resubmitting the same request (a page refresh) deletes nothing again but still commits.
        if (!Page.IsPageRefresh) {
          this.DeleteSelectedRecords(false);          
        }
        this.Page.CommitTransaction(sender);
        
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }
    
    // Generated Event Handler Method
    public virtual void DepartmentsExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Writes every record matching the table's current filter and sort to the response as CSV;
      // the exporter receives no page index or size.
      try {
        DbUtils.StartTransaction();
        
        // using exportdata class
        WhereClause wc = null;
        wc = this.CreateWhereClause();
        OrderBy orderBy = null;
        orderBy = this.CreateOrderBy();
        // The export is given the Name column in its column array.
        BaseColumn[] cols = new BaseColumn[] {DepartmentsTable.Name, null};
        ExportDataToCSV ef = new ExportDataToCSV(DepartmentsTable.Instance, wc, orderBy, cols);
        ef.Export(Page.Response);
        
        this.Page.CommitTransaction(sender);
        
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }
    
    // event handler to export data to CSV/execl file
    public virtual void DepartmentsExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Writes the same filtered, sorted records to the response as a spreadsheet with the Name
      // column in default format.
      try {
        DbUtils.StartTransaction();
        
        WhereClause wc = null;
        wc = this.CreateWhereClause();
        OrderBy orderBy = null;
        orderBy = this.CreateOrderBy();
        
        ExportDataToExcel ef = new ExportDataToExcel(DepartmentsTable.Instance, wc, orderBy);
        ef.AddColumn(new ExcelColumn(DepartmentsTable.Name, "Default"));
        ef.Export(Page.Response);
        
        this.Page.CommitTransaction(sender);
        
        
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }
    
    // Generated Event Handler Method
    public virtual void DepartmentsImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        DbUtils.StartTransaction();
        
      this.Page.CommitTransaction(sender);
        
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }
    
    // Generated Event Handler Method
    public virtual void DepartmentsNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Opens the add-department page after the URL's expressions are evaluated first by this
      // control and then by the page; an evaluation error cancels the redirect.
      string nextPageUrl = "../Departments/AddDepartments.aspx";
      bool shouldRedirect = true;
      string breadCrumbPreviousPageValue = null;
      

      try {
        DbUtils.StartTransaction();

        nextPageUrl = ModifyRedirectUrl(nextPageUrl, "", false);
        nextPageUrl = Page.ModifyRedirectUrl(nextPageUrl, "", false);
        
        this.Page.CommitTransaction(sender);
        
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        shouldRedirect = false;
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
      // The redirect happens outside the try block, so the end-of-response exception
      // Response.Redirect raises in ASP.NET is not reported as an error or rolled back.
      if (shouldRedirect) {
        // The flag is set on the page just before it is left.
        Page.ShouldSaveControlsToSession = true;
        this.Page.Response.Redirect(nextPageUrl);
        
      } else {
        // Remove the previously added breadcrum.
        if (breadCrumbPreviousPageValue != null && !shouldRedirect) {
          Page.ShouldSaveControlsToSession = true;
          ((BaseApplicationPage)Page).CloseWindow(true);
          
        }
      }
    }
    
    /// <summary>
    /// Builds a PDF with one Name column from every record matching the current filter and sort,
    /// reading 5000 records at a time, and sends it as the attachment "Departments.pdf".
    /// </summary>
    public virtual void DepartmentsPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        DbUtils.StartTransaction();
        
        ReportTools.ReportCreator.PDFReport pdf = new ReportTools.ReportCreator.PDFReport();
        pdf.SpecificReportFileName = this.Page.Server.MapPath("ShowDepartmentsTable.DepartmentsPDFButton.report");
        
        pdf.Title = "Departments";
        pdf.AddColumn(DepartmentsTable.Name.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Name}", 
          ReportTools.Shared.ReportEnum.Align.Left, 30);
        
        // Create loop to get data from database by pagesize
        
        int currentPageIndex = 0;
        int pageSize = 5000;
        int recordCount = 0;
        pdf.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
        pdf.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
        DepartmentsTable.GetColumnList();
        
        WhereClause wc = null;
        wc = this.CreateWhereClause();
        
        // Setup the sorting.
        OrderBy orderBy = this.CreateOrderBy();
        // The total count ends the loop; 12000 records are read as pages 0, 1 and 2 holding 5000,
        // 5000 and 2000, after which recordCount equals 12000.
        int totalCount = DepartmentsTable.GetRecordCount(wc);
        DepartmentsRecord[] recordList = null;
        
        do
        {
          recordList = DepartmentsTable.GetRecords(wc, orderBy, currentPageIndex, pageSize);
          // A clause with RunQuery false adds no rows and ends the loop after one query, so an
          // empty report is sent.
          if (recordList != null && recordList.Length > 0 && wc.RunQuery == true) {
            foreach(DepartmentsRecord record in recordList)
            {
              pdf.AddData("${Name}", record.Format(DepartmentsTable.Name), 
                ReportTools.Shared.ReportEnum.Align.Left, 100);
              pdf.WriteRow();
            }
            currentPageIndex += 1;
            recordCount += recordList.Length;
          }
        } while (recordList != null && recordList.Length > 0 && recordCount < totalCount && wc.RunQuery == true);
        // The report is closed before its bytes are read for the response.
        pdf.Close();
        NetUtils.WriteResponseBinaryAttachment(Page.Response, pdf.Title + ".pdf", pdf.ReportInByteArray, 0, true);
        
        this.Page.CommitTransaction(sender);
        
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }
    
    // event handler for refresh button
    public virtual void DepartmentsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try {
        // Looks up the table control on the page by ID and sets ResetData, so PreRender reloads
        // from the database and AddNewRecords drops unsaved new rows.
        DepartmentsTableControl tableControl = (DepartmentsTableControl)this.Page.FindControlRecursively("DepartmentsTableControl");
        tableControl.ResetData = true;
        
        // Pending deletions are dropped from both session and the property, so hidden rows come
        // back on reload.
        tableControl.RemoveFromSession(tableControl, "DeletedRecordIds");
        tableControl.DeletedRecordIds = null;
      } catch (Exception ex) {
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    // Generated Event Handler Method
    public virtual void DepartmentsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Clears the filters and restores the saved or default sort; unlike ResetControl it keeps
      // PageIndex, which LoadData clamps if the filtered set has fewer pages.
      try {
        
        this.NameFilter.ClearSelection();
        this.DepartmentsSearch.Text = "";
        
        this.CurrentSortOrder.Reset();
        if (InSession(this, "Order_By")) {
          this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
        } else {
          this.CurrentSortOrder = new OrderBy(true, true);
        }
        
        
        this.DataChanged = true;  
        
      } catch (Exception ex) {
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    
    // Generated Event Handler Method
    public virtual void DepartmentsWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Same paged reading as the PDF export, written as a .doc report with one Name column and
      // sent as "Departments.doc".
      try {
        DbUtils.StartTransaction();
        
        ReportTools.ReportCreator.WordReport word = new ReportTools.ReportCreator.WordReport();
        word.SpecificReportFileName = this.Page.Server.MapPath("ShowDepartmentsTable.DepartmentsWordButton.word");
        word.Title = "Departments";
        word.AddColumn(DepartmentsTable.Name.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Name}", ReportTools.Shared.ReportEnum.Align.Left,
          30);
        WhereClause wc = null;
        wc = this.CreateWhereClause();
        OrderBy orderBy = this.CreateOrderBy();
        int pageSize = 5000;
        int currentPageIndex = 0;
        int recordCount = 0;
        int totalCount = DepartmentsTable.GetRecordCount(wc);
        
        word.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
        word.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
        DepartmentsTable.GetColumnList();
        
        DepartmentsRecord[] recordList = null;
        do
        {
          
          recordList = DepartmentsTable.GetRecords(wc, orderBy, currentPageIndex, pageSize);
          if (recordList != null && recordList.Length > 0 && wc.RunQuery == true) {
            foreach(DepartmentsRecord record in recordList)
            {
              word.AddData("${Name}", record.Format(DepartmentsTable.Name), ReportTools.Shared.ReportEnum.Align.Left, 100);
              word.WriteRow();
            }
            currentPageIndex += 1;
            recordCount += recordList.Length;
          }
        } while (recordList != null && recordList.Length > 0 && recordCount < totalCount && wc.RunQuery == true);
        // The report is saved before its bytes are read for the response.
        word.save();
        NetUtils.WriteResponseBinaryAttachment(Page.Response, word.Title + ".doc", word.ReportInByteArray, 0, true);
        this.Page.CommitTransaction(sender);
        
      } catch (Exception ex) {
        this.Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }
    
    // Generated Event Handler Method
    public virtual void DepartmentsSearchButton_Click(object sender, System.EventArgs args)
    {
      try {
        
      // Only requests a reload; CreateWhereClause reads the search box when LoadData runs in
      // PreRender.
      this.DataChanged = true;
        
      } catch (Exception ex) {
        this.Page.ErrorOnPage = true;
          MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
    // event handler for filter dropdownlist
    protected virtual void NameFilter_SelectedIndexChanged(object sender, System.EventArgs args)
    {
      // A new dropdown choice requests a reload, and the filter is applied from the dropdown
      // during LoadData.
      this.DataChanged = true;
    }
    
    /// <summary>
    /// Preserved input for each row, aligned by index with DataSource and handed to rows in
    /// DataBind.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Hashtable> UIData {
      get {
        return _UIData;
      }
      set {
        _UIData = value;
      }
    }
    private System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>();
    
    /// <summary>
    /// Rows per page; it must be set before TotalRecords because the TotalRecords setter divides by
    /// it.
    /// </summary>
    public int PageSize {
      get {
        return _PageSize;
      }
      set {
        _PageSize = value;
      }
    }
    private int _PageSize;
    /// <summary>
    /// Zero-based page index, clamped in LoadData.
    /// </summary>
    public int PageIndex {
      get {
        return _PageIndex;
      }
      set {
        _PageIndex = value;
      }
    }
    private int _PageIndex;
    /// <summary>
    /// Setting the count also sets TotalPages to the ceiling of count over PageSize, for example 25
    /// / 10 gives 3 and 0 gives 0; with PageSize 0 or less, TotalPages keeps its old value.
    /// </summary>
    public int TotalRecords {
      get {
        return _TotalRecords;
      }
      set {
        // Set the _TotalRecords.
        if (PageSize > 0)
             this.TotalPages = Convert.ToInt32(System.Math.Ceiling(Convert.ToDouble(value)/Convert.ToDouble (PageSize)));
        _TotalRecords = value;
      }
    }
    private int _TotalRecords;
    public int TotalPages {
      get {
        return _TotalPages;
      }
      set {
        _TotalPages = value;
      }
    }
    private int _TotalPages;
    /// <summary>
    /// Set by the last-page button so LoadData jumps to the final page.
    /// </summary>
    public bool DisplayLastPage {
      get {
        return _DisplayLastPage;
      }
      set {
        _DisplayLastPage = value;
      }
    }
    private bool _DisplayLastPage;
    /// <summary>
    /// Set by handlers that change what the table shows; PreRender reloads when it is true.
    /// </summary>
    public bool DataChanged {
      get {
        return _DataChanged;
      }
      set {
        _DataChanged = value;
      }
    }
    private bool _DataChanged;
    /// <summary>
    /// Also triggers a reload, and in addition makes AddNewRecords discard unsaved new rows.
    /// </summary>
    public bool ResetData {
      get {
        return _ResetData;
      }
      set {
        _ResetData = value;
      }
    }
    private bool _ResetData;
    /// <summary>
    /// Number of blank rows to add on the next LoadData; AddNewRecords puts it back to 0.
    /// </summary>
    public int AddNewRecord {
      get {
        return _AddNewRecord;
      }
      set {
        _AddNewRecord = value;
      }
    }
    private int _AddNewRecord;
    /// <summary>
    /// The sort applied to queries and exports, returned as-is by CreateOrderBy.
    /// </summary>
    public OrderBy CurrentSortOrder {
      get {
        return _CurrentSortOrder;
      }
      set {
        _CurrentSortOrder = value;
      }
    }
    private OrderBy _CurrentSortOrder;
    /// <summary>
    /// The records bound to the rows, with any new records first; it stays null until LoadData
    /// runs.
    /// </summary>
    public DepartmentsRecord[] DataSource {
      get {
        return _DataSource;
      }
      set {
        _DataSource = value;
      }
    }
    private DepartmentsRecord[] _DataSource = null;
    
    // button getter for DepartmentsDeleteButton
    public System.Web.UI.WebControls.ImageButton DepartmentsDeleteButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsDeleteButton");
      }
    }
    
    // button getter for DepartmentsExportCSVButton
    public System.Web.UI.WebControls.ImageButton DepartmentsExportCSVButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsExportCSVButton");
      }
    }
    
    // button getter for DepartmentsExportExcelButton
    public System.Web.UI.WebControls.ImageButton DepartmentsExportExcelButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsExportExcelButton");
      }
    }
    
    // button getter for DepartmentsImportButton
    public System.Web.UI.WebControls.ImageButton DepartmentsImportButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsImportButton");
      }
    }
    
    // button getter for DepartmentsNewButton
    public System.Web.UI.WebControls.ImageButton DepartmentsNewButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsNewButton");
      }
    }
    
    // Button getter for DepartmentsPagination
    public IPagination DepartmentsPagination {
      get {
        return (IPagination)MiscUtils.FindControlRecursively(this, "DepartmentsPagination");
      }
    }
    
    // button getter for DepartmentsPDFButton
    public System.Web.UI.WebControls.ImageButton DepartmentsPDFButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsPDFButton");
      }
    }
    
    // button getter for DepartmentsRefreshButton
    public System.Web.UI.WebControls.ImageButton DepartmentsRefreshButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsRefreshButton");
      }
    }
    
    // button getter for DepartmentsResetButton
    public System.Web.UI.WebControls.ImageButton DepartmentsResetButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsResetButton");
      }
    }
    
    // textbox getter for DepartmentsSearch
    public System.Web.UI.WebControls.TextBox DepartmentsSearch {
      get {
        return (System.Web.UI.WebControls.TextBox)MiscUtils.FindControlRecursively(this, "DepartmentsSearch");
      }
    }
    
    // button getter for DepartmentsSearchButton
    public IThemeButton DepartmentsSearchButton {
      get {
        return (IThemeButton)MiscUtils.FindControlRecursively(this, "DepartmentsSearchButton");
      }
    }
    
    // label getter for DepartmentsTitle
    public System.Web.UI.WebControls.Literal DepartmentsTitle {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DepartmentsTitle");
      }
    }
    
    // CheckBox getter for DepartmentsToggleAll
    public System.Web.UI.WebControls.CheckBox DepartmentsToggleAll {
      get {
        return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "DepartmentsToggleAll");
      }
    }
    
    // button getter for DepartmentsWordButton
    public System.Web.UI.WebControls.ImageButton DepartmentsWordButton {
      get {
        return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsWordButton");
      }
    }
    
    // filter dropdownlist getter for NameFilter
    public System.Web.UI.WebControls.DropDownList NameFilter {
      get {
        return (System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "NameFilter");
      }
    }
    
    // label getter for NameLabel
    public System.Web.UI.WebControls.Literal NameLabel {
      get {
        return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "NameLabel");
      }
    }
    
    // label getter for NameLabel1
    public System.Web.UI.WebControls.LinkButton NameLabel1 {
      get {
        return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "NameLabel1");
      }
    }
    
    /// <summary>
    /// Hands URL evaluation to the page and passes this control along, so the page can call back
    /// into EvaluateExpressions here.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
    
    /// <summary>
    /// Fills URL expressions from the first selected row when the URL has parameters meant for this
    /// control; a URL containing "{" with no row selected throws a localized error, otherwise a
    /// null record is passed on.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt) {
      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
      if (needToProcess) {
        DepartmentsTableControlRow recCtl = this.GetSelectedRecordControl();
        if (recCtl == null && url.IndexOf("{") >= 0) {
          // Localization.
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
        DepartmentsRecord rec = null;
        if (recCtl != null) {
          rec = recCtl.GetRecord();
        }
        return EvaluateExpressions(url, arg, rec, bEncrypt);
      }
      return url;
    }
    
    /// <summary>
    /// Returns the zero-based position of the first checked row in repeater order, or -1 when none
    /// is checked.
    /// </summary>
    public virtual int GetSelectedRecordIndex() {
      int counter = 0;
      foreach (DepartmentsTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.DepartmentsRecordRowSelection.Checked) {
          return counter;
        }
        counter += 1;
      }
      return -1;
    }
    
    /// <summary>
    /// The first checked row, or null when none is checked.
    /// </summary>
    public virtual DepartmentsTableControlRow GetSelectedRecordControl() {
    
      DepartmentsTableControlRow[] selectedList = this.GetSelectedRecordControls();
      if (selectedList.Length == 0) {
        return null;
      }
      
      return selectedList[0];
    }
    
    /// <summary>
    /// Collects the checked rows in repeater order.
    /// </summary>
    public virtual DepartmentsTableControlRow[] GetSelectedRecordControls() {
    
      ArrayList selectedList = new ArrayList(25);
      foreach (DepartmentsTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.DepartmentsRecordRowSelection.Checked) {
          selectedList.Add(recControl);
        }
      }
      return (DepartmentsTableControlRow[])selectedList.ToArray(typeof(DepartmentsTableControlRow));
    }
    
    /// <summary>
    /// Deletes the checked rows, either at once or by hiding and queuing them for SaveData; no
    /// checked rows throws a localized error.
    /// </summary>
    public virtual void DeleteSelectedRecords(bool deferDeletion) {
      
      DepartmentsTableControlRow[] recList = this.GetSelectedRecordControls();
      if (recList.Length == 0) {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }
      
      foreach (DepartmentsTableControlRow recCtl in recList)
      {
        // Deferred rows are queued (new rows have nothing stored, so they are just hidden) and
        // unchecked so they are not selected again.
        if (deferDeletion) {
          if (!recCtl.IsNewRecord) {
            this.AddToDeletedRecordIds(recCtl);
          }
          recCtl.Visible = false;
          
          recCtl.DepartmentsRecordRowSelection.Checked = false;
        }
        else {
        
          // Immediate deletion requests a reload with ResetData, so the table is refilled from the
          // database.
          recCtl.Delete();
          // Setting the DataChanged to True will repopulate the list.
          // This in turn will pick up the actual values from the database.
          this.DataChanged = true;
          this.ResetData = true;
        }
      }
    }
    // Generate Get Record List
    public DepartmentsTableControlRow[] GetRecordControls() {
      // Lists the row controls in repeater order, or returns null when the repeater is missing.
      ArrayList recCtlList = new ArrayList();
      Repeater rep = (Repeater)FindControl("DepartmentsTableControlRepeater");
      if (rep == null) {
        return null;
      }
      
      foreach (RepeaterItem repItem in rep.Items) {
        DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)repItem.FindControl("DepartmentsTableControlRow");
        recCtlList.Add(recControl);
      }
      
      return (DepartmentsTableControlRow[])recCtlList.ToArray(typeof(DepartmentsTableControlRow));
    }
  
    #region "Helper Properties"
    
    /// <summary>
    /// Hides the base Page property with one typed as BaseApplicationPage, so the page helpers used
    /// above can be called; the cast throws if the page is another type.
    /// </summary>
    public new BaseApplicationPage Page {
      get {
        return ((BaseApplicationPage)base.Page);
      }
    }
    #endregion
  
  }
  
}
