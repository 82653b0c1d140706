/*
 * Shows a paged, sortable and filterable table of job opening records, with delete, refresh, reset
 * and export actions for CSV, Excel, PDF and Word. Work runs in page lifecycle order. Control_Init
 * restores filter, sort and paging state from session and then clears those keys. Control_Load
 * wires the button handlers, and each handler only sets flags such as PageIndex, DataChanged or
 * ResetData. Control_PreRender then calls LoadData and DataBind inside a transaction when a reload
 * is needed: LoadData builds the query from the dropdown filters, counts the matches to size the
 * pages and fetches one page, and DataBind pushes those records into the repeater rows. Sort
 * order, paging and pending deletions survive postbacks through view state, and cross-page visits
 * through session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using JobApplication.Business;
using JobApplication.UI;

namespace JobApplication.UI.Controls.ShowJobOpeningsRecordInTable
{
/// <summary>
/// The handlers, hooks and queries are virtual, so a subclass can replace any step of the load,
/// bind and export flow without copying the rest.
/// </summary>
public class BaseJobOpeningsTableControl : BaseApplicationTableControl
{
        private string parentSelectedKeyValue;

        /// <summary>
        /// Handlers are attached here so ASP.NET calls them in lifecycle order: Init, then Load,
        /// then PreRender.
        /// </summary>
        public BaseJobOpeningsTableControl()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new System.EventHandler(this.Control_Load);
    this.PreRender += new System.EventHandler(this.Control_PreRender);
  }

  /// <summary>
  /// On a postback, LoadViewState runs after this method and can replace the sort order, page index
  /// and page size set here.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // Register the event handlers.
    this.DepartmentIDFilter.SelectedIndexChanged += new System.EventHandler(this.DepartmentIDFilter_SelectedIndexChanged);
    this.JobPositionFilter.SelectedIndexChanged += new System.EventHandler(this.JobPositionFilter_SelectedIndexChanged);

    // Only on the first request does the dropdown selection come from session; on a postback the
    // posted form value is used. The dropdown has no items yet at Init, so the stored value is
    // added as a temporary item with the same text and value. SetDepartmentIDFilter later clears
    // the list, rebuilds it and reselects that value.
    if (!Page.IsPostBack)
    {
        String DepartmentIDFilterData = "";
        if (this.InSession(this.DepartmentIDFilter))
          DepartmentIDFilterData = this.GetFromSession(this.DepartmentIDFilter);
        if (DepartmentIDFilterData != null && DepartmentIDFilterData != "")
        {
          DepartmentIDFilter.Items.Add(new ListItem(DepartmentIDFilterData, DepartmentIDFilterData));
          DepartmentIDFilter.SelectedValue = DepartmentIDFilterData; 
        }
      } 
    // Same restore step for the position filter, again limited to the first request.
    if (!Page.IsPostBack)
    {
      String JobPositionFilterData = "";
      if (this.InSession(this.JobPositionFilter))
        JobPositionFilterData = this.GetFromSession(this.JobPositionFilter);
      if (JobPositionFilterData != null && JobPositionFilterData != "")
      {
        JobPositionFilter.Items.Add(new ListItem(JobPositionFilterData, JobPositionFilterData));
        JobPositionFilter.SelectedValue = JobPositionFilterData; 
      }
    }

    // Without a saved sort order, a fresh OrderBy is used, so the first load uses no column chosen
    // by the user.
    if (this.InSession(this, "Order_By"))
      this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    else
      this.CurrentSortOrder = new OrderBy(true, true);
    
      // The defaults "10" and "0" apply when session holds nothing. Convert.ToInt32 throws on text
      // that is not a number.
      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      // The keys are removed right after being read, so they apply to one visit only.
      // SaveControlsToSession writes them again.
      this.ClearControlsFromSession();
  }

  /// <summary>
  /// Runs on every request, before the postback event handlers that it wires below.
  /// </summary>
  protected virtual void Control_Load(object sender, EventArgs e)
  {
    // save controls
    this.SaveControlsToSession_Ajax();
    // The confirm dialog returns false when the user cancels, which stops the click from posting
    // back. The resource text is placed inside single quotes of the script.
    this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

    // Register event handlers.
    this.JobOpeningsPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsPagination_FirstPage_Click);
    // Handlers are attached on every request because handler lists are not kept between requests.
    // ASP.NET raises postback click events after Load, so wiring them here is early enough.
    this.JobOpeningsPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsPagination_LastPage_Click);
    this.JobOpeningsPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsPagination_NextPage_Click);
    this.JobOpeningsPagination.PageSizeButton.Click += new System.EventHandler(this.JobOpeningsPagination_PageSizeButton_Click);
    this.JobOpeningsPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsPagination_PreviousPage_Click);
    this.ExpirationDateLabel.Click += new EventHandler(this.ExpirationDateLabel_Click);
    this.OpenDateLabel.Click += new EventHandler(this.OpenDateLabel_Click);
    this.JobOpeningsDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsDeleteButton_Click);
    this.JobOpeningsExportCSVButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsExportCSVButton_Click);
    this.JobOpeningsExportExcelButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsExportExcelButton_Click);
    // The import page gets the table name as a query parameter. PostBackUrl also supplies the
    // address that the popup script below opens.
    JobOpeningsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=JobOpenings";
    // The script opens the encrypted import URL in a 700 by 500 popup centered on the screen, then
    // returns false so the button does not post back. With a 1080-pixel-high screen, top is
    // (1080-500)/2 = 290.
    JobOpeningsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(JobOpeningsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
    
    // The server handler runs only if the client script above does not cancel the click.
    this.JobOpeningsImportButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsImportButton_Click);
    this.JobOpeningsPDFButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsPDFButton_Click);
    this.JobOpeningsRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsRefreshButton_Click);
    this.JobOpeningsResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsResetButton_Click);
    this.JobOpeningsWordButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsWordButton_Click);

  }

  /// <summary>
  /// Builds the page of records to show and records TotalRecords, TotalPages and PageIndex, which
  /// BindPaginationControls and DataBind read. Control_PreRender calls it right before DataBind.
  /// </summary>
  public virtual void  LoadData()
    {
        try
        {
            // Build the where clause using any/all filter info.
            WhereClause wc = this.CreateWhereClause();
            // When the where clause says not to run the query, the table shows only the blank new
            // rows and the record count is never queried.
            if (wc != null && !wc.RunQuery)
            {
                // Initialize an empty array of records
                ArrayList alJobOpenings = new ArrayList(0);
                this.DataSource = (JobOpeningsRecord[])(alJobOpenings.ToArray(typeof(JobOpeningsRecord)));
                // add new records to the end of the array.
                this.AddNewRecords();
                return;
            }

            // CreateOrderBy returns the CurrentSortOrder object itself, so the query uses whatever
            // the sort label clicks left in it.
            OrderBy orderBy = CreateOrderBy();

            // Figure out the pagesize and selected index.
            this.GetPageSize();

            // Get the total number of records (to support paging).
            this.TotalRecords = JobOpeningsTable.GetRecordCount(wc);

            // Cancel control event who set index explicitly
            if (this.TotalPages <= 0 || this.PageIndex < 0)
            {
                // Setting TotalRecords has just recomputed TotalPages. With no pages, or an index
                // below zero, the index falls back to the first page.
                this.PageIndex = 0;
            }
            else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
            {
                // A Last click, or an index past the end, lands on the last page. For example, 25
                // records at 10 per page gives 3 pages, so PageIndex 5 becomes 2.
                this.PageIndex = this.TotalPages - 1;
            }

            // Set the page index and page count before actually querying the DB.
            if (this.TotalRecords <= 0)
            {
                // Initialize an empty array of records
                ArrayList alJobOpenings = new ArrayList(0);
                // No matching records gives an empty array instead of null, so AddNewRecords and
                // DataBind can still run.
                this.DataSource = (JobOpeningsRecord[])(alJobOpenings.ToArray(typeof(JobOpeningsRecord)));
            }
            else if (this.AddNewRecord > 0)
            {
                // get existing records from database
                ArrayList oldRecords = new System.Collections.ArrayList(0);
                // While blank rows are being added, the shown rows are rebuilt from the rows on
                // screen instead of querying again, so unsaved edits survive. Each existing row's
                // record and its preserved UI state go into oldRecords and UIData in the same
                // order, which keeps the two index-aligned for DataBind.
                foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
                {
                    // New rows are skipped here because AddNewRecords carries them over
                    // separately.
                    if (!recControl.IsNewRecord)
                    {
                        recControl.DataSource = recControl.GetRecord();
                        // GetUIData runs before PreservedUIData so the saved state holds what the
                        // user typed.
                        recControl.GetUIData();
                        oldRecords.Add(recControl.DataSource);
                        UIData.Add(recControl.PreservedUIData());
                    }
                }
                // insert new records on top
                DataSource = (JobOpeningsRecord[])oldRecords.ToArray(typeof(JobOpeningsRecord));
            }
            else
            {
                // Retrieve the records and set the table DataSource.
                // Only PageSize records are fetched at a time in order
                // to conserve memory.
                this.DataSource = JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
            }


            // Add new empty records to the newly loaded data
            // only when page is not being Reset
            // this ensures that new records are preserved on Pagination
            this.AddNewRecords();
            // The rows have just been replaced, so the select-all box is cleared to match.
            this.JobOpeningsToggleAll.Checked = false;
        }
        catch (Exception ex)
        {
            // The message joins the outer and inner messages. The new exception wraps the
            // original's inner exception, not the original itself. Control_PreRender catches it
            // and shows the message as an alert.
            String errorMessage = ex.Message;
            if (ex.InnerException != null)
            {
                errorMessage += " InnerException: " + ex.InnerException.Message;
            }
            throw new Exception(errorMessage, ex.InnerException);
        }
    }
  /// <summary>
  /// Binds the pager, the repeater and each row in that order, then rebuilds the filter dropdowns
  /// and calls the label and formula hooks.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null)
      return;

    // The pager is bound before the rows, using the TotalPages and PageIndex that LoadData
    // settled.
    this.BindPaginationControls();

    // Set the data source on the repeater. Get it by
    // finding it elsewhere on the page or in subcontrols
    Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
    // Without the repeater there are no rows to bind, so the filters and labels below are not
    // refreshed either.
    if (rep == null)
      return;
    // The repeater creates one item per record. That lets the loop below pair item i with
    // DataSource[i].
    rep.DataSource = this.DataSource;
    rep.DataBind();




    // Iterate through all the repeater records and set
    // a reference to the corresponding data object and then
    // call databind for the repeater to do the binding for us.
    
    int index = 0;
    // Each row gets its record by position, and the UI state saved at the same position, so
    // DataSource and UIData must stay in the same order.
    foreach (RepeaterItem recItem in rep.Items)
    {
       
       

        // Get a reference to the control.
        JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)recItem.FindControl("JobOpeningsTableControlRow");
        
        // Set the record control's data source too.
        recControl.DataSource = this.DataSource[index];
		
        // Here we need to preserve UIData from viewstate
        if (UIData.Count > index)
            recControl.PreviousUIData = UIData[index];
        
        // Finally call DataBind on the record control.
        recControl.DataBind();
        // Rows waiting for deferred deletion stay bound but hidden until SaveData deletes them.
        recControl.Visible = !this.InDeletedRecordIds(recControl);
        
        index += 1;
    }
    // The filter lists are rebuilt from the database on every bind, and each keeps its current
    // selection.
    this.SetDepartmentIDFilter();
    this.SetDepartmentIDLabel();
    this.SetDescriptionLabel();
    this.SetExpirationDateLabel();
    this.SetJobPositionFilter();
    this.SetJobPositionLabel();
    this.SetOpenDateLabel();
    this.SetPositionsRecordControlLabel();
    this.SetFormulaControls();
  }

  /// <summary>
  /// Empty hook called at the end of DataBind, for a subclass to fill computed controls.
  /// </summary>
  public virtual void SetFormulaControls()
  {
  }

  /// <summary>
  /// Passes the four buttons that write a file to the response to Page.RegisterPostBackTrigger.
  /// Control_PreRender calls this on every request.
  /// </summary>
  public virtual void RegisterPostback()
  {
  
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton"));
 
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton"));
 
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton"));
 
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton"));
 
  }

  /// <summary>
  /// Evaluates the formula against the given record, with this control as the calling control. A
  /// null result becomes an empty string. Otherwise the result is formatted with the format string
  /// when one is given, else converted with ToString.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
  {
	FormulaEvaluator evaluator = new FormulaEvaluator();
	evaluator.DataSource = dataSourceForEvaluate;
	evaluator.CallingControl = this;
	
	object result = evaluator.Evaluate(formula);
	if (result == null)
		return "";
	
	
	if (format != null)
		return JobApplication.Data.BaseFormulaUtils.Format(result, format);
	else
		return result.ToString();
  }

  /// <summary>
  /// Evaluates with no record and no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula)
  {
	return EvaluateFormula(formula, null, null);
  }

  /// <summary>
  /// Evaluates against a record with no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
  {
	return EvaluateFormula(formula, dataSourceForEvaluate, null);
  }

  /// <summary>
  /// Clears both filter selections, restores the sort order saved in session or a fresh one, and
  /// returns to the first page. It sets no reload flag, so LoadData reruns only if DataChanged,
  /// ResetData or a page refresh asks for it.
  /// </summary>
  public virtual void ResetControl()
  {
    
    this.DepartmentIDFilter.ClearSelection();
    
    this.JobPositionFilter.ClearSelection();
    
    this.CurrentSortOrder.Reset();
    
    if (this.InSession(this, "Order_By"))
      this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    else
      this.CurrentSortOrder = new OrderBy(true, true);
      this.PageIndex = 0;
  }

  /// <summary>
  /// Enables the pager buttons based on the current position. For example, PageIndex 0 of 3 pages
  /// disables First and Previous and enables Next and Last.
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    // Setup the pagination controls.

    // Bind the buttons for JobOpeningsTableControl pagination.
    this.JobOpeningsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
    this.JobOpeningsPagination.LastPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
    // With zero pages, PageIndex 0 differs from TotalPages - 1 = -1, so the checks above would
    // enable Last and Next. They are turned off here instead.
    if (this.TotalPages == 0)
    {
      this.JobOpeningsPagination.LastPage.Enabled = false;
    }
    this.JobOpeningsPagination.NextPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
    if (this.TotalPages == 0)
    {
      this.JobOpeningsPagination.NextPage.Enabled = false;
    }
    this.JobOpeningsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

    // Bind the pagination labels.
    if (this.TotalPages > 0)
    {
    // Page numbers are shown starting at 1. With no pages, "0" is shown instead.
    this.JobOpeningsPagination.CurrentPage.Text =  (this.PageIndex + 1).ToString();
    }
    else 
    {
    this.JobOpeningsPagination.CurrentPage.Text =  "0";
    }
    this.JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();
    this.JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();
    this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
  }

    /// <summary>
    /// Deletes rows marked for deferred deletion and saves every visible row. Rows that are hidden
    /// but not marked are left alone.
    /// </summary>
    public virtual void SaveData()
    {
        // 1. Iterate through the JobOpeningsTable table control rows.
        //    Based on the state of each row, perform the necessary operation.
        foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
        {
            // if this record is marked for deletion
            if (this.InDeletedRecordIds(recCtl))
            {
                // A deleted row is not also saved.
                recCtl.Delete();
            }
            else if (recCtl.Visible)
            {
                recCtl.SaveData();
            }
        }

        // 2. Cause the base table control to redraw itself after all the
        //    changes to the database.
        this.DataChanged = true;
        // Both flags make Control_PreRender reload. ResetData also stops AddNewRecords from
        // carrying over the rows that were just saved as new rows again.
        this.ResetData = true;

        // 3. Mark all records as Not New
        // Very important to call this function after Save was clicked.
        foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
        {
            // Once saved, the rows count as existing, so AddToDeletedRecordIds and AddNewRecords
            // treat them as stored records.
            recCtl.IsNewRecord = false;
        }

        // Reset deleted record ids
        this.DeletedRecordIds = null;
    }

  /// <summary>
  /// Returns the live CurrentSortOrder object, not a copy, so changes made by a caller change the
  /// table's sort state.
  /// </summary>
  public virtual OrderBy CreateOrderBy()
  {
	return CurrentSortOrder;
  }

  /// <summary>
  /// Holds a key value set by outside code. Nothing in this class reads it.
  /// </summary>
  public String ParentSelectedKeyValue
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
  /// JobOpeningsTable.Instance is shared, so its InnerFilter is cleared first to stop an earlier
  /// filter from leaking into this query.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    JobOpeningsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    // Compose the WHERE clause consiting of:
    // 1. Static clause defined at design time.
    // 2. User selected search criteria.

    if (MiscUtils.IsValueSelected(this.DepartmentIDFilter)) {
    // GetSelectedValue is given the session value as well as the dropdown. Each chosen filter adds
    // an equality test, and the tests are joined with AND.
    wc.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(DepartmentIDFilter, GetFromSession(DepartmentIDFilter)), false, false);
    }
    if (MiscUtils.IsValueSelected(this.JobPositionFilter)) {
    wc.iAND(JobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(JobPositionFilter, GetFromSession(JobPositionFilter)), false, false);
    }
    return wc;
  }

  /// <summary>
  /// Builds the same two equality filters, but reads the values from session instead of the
  /// dropdowns, so it does not need the controls to exist.
  /// </summary>
  public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
  {
	JobOpeningsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();	
	// Compose the WHERE clause consiting of:
    // 1. Static clause defined at design time.
    // 2. User selected search criteria.
	String o = (String)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
	// The key is the session id, then the page path that SaveControlsToSession_Ajax stores under
	// AppRelativeVirtualPath, then a suffix naming the filter.
	String DepartmentIDFilter1 = (String)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + o + "DepartmentIDFilter_Ajax"];
	if (MiscUtils.IsValueSelected(DepartmentIDFilter1))
        {
          wc.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, DepartmentIDFilter1, false, false);
        }
	String JobPositionFilter2 = (String)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + o + "JobPositionFilter_Ajax"];
	if (MiscUtils.IsValueSelected(JobPositionFilter2))
        {
          wc.iAND(JobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, JobPositionFilter2, false, false);
        }

      return wc;
    }

	/// <summary>
	/// Formats one type-ahead suggestion. It decides whether resultItem matches prefixText under
	/// the search mode, trims it to columnLength with "..." markers according to the display mode,
	/// cuts it at line breaks around the match, and adds it in double quotes to resultList. Returns
	/// true only when a new entry was added.
	/// </summary>
	public virtual Boolean FormatSuggestions(String prefixText, String resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, String AutoTypeAheadWordSeparators, ArrayList resultList)
	{
			// Both strings are upper-cased with the current culture, so the match ignores case.
			// The index is 0 when the item starts with the prefix and -1 when the prefix is
			// absent.
			int index = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
			String v = null;
			Boolean isWordsStartingWithSearchString = false;
			Boolean bFound = false;
			// In word-start mode, the separators string and the escaped prefixText are joined into a
			// regular expression pattern, so the separators are read as regex syntax and prefixText
			// as literal text.
			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && (index != 0))
			{ 
                // Finds the prefix right after one of the separators and moves index to where that
                // match starts.
                Regex wordsStarting = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (wordsStarting.IsMatch(resultItem))
                {
                    index = wordsStarting.Match(resultItem).Index;
					isWordsStartingWithSearchString = true;
                }
				// When the character at index is not a space, a second pattern with a leading \S*
				// moves index back to the start of the run of non-space characters before the
				// separator.
				if (resultItem[index].ToString() != " ")
				{
					Regex wordsStarting1 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if (wordsStarting1.IsMatch(resultItem))
					{
						index = wordsStarting1.Match(resultItem).Index;
						isWordsStartingWithSearchString = true;
					}
				}
			}
				
 			// An item is kept when it starts with the prefix, when word-start mode found a match,
 			// or when the mode is anywhere-in-string. Every other item returns false.
 			if ((index == 0) || (isWordsStartingWithSearchString == true) || (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")))
			{
                // Shows the text from the start of the matched word. For example, "Senior
                // Developer" with prefix "velo": the prefix is found at 9, the \S* pattern below
                // moves index back to 7, and with columnLength 20 the tail fits, giving
                // "...Developer".
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    Regex regExBeAll = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                    {
                        if (regExBeAll.IsMatch(resultItem))
                        {
                            index = regExBeAll.Match(resultItem).Index;
							bFound = true;
                        }
                    }
                    // When the rest of the text fits, it is shown whole. When it does not, it is
                    // cut so that the text and its "..." markers total columnLength:
                    // columnLength-3 characters with one marker, or columnLength-6 with two.
                    if ((resultItem.Length - index) <= columnLength)
                    {
                        if (index == 0)
                        {
                            v = resultItem;
                        }
                        else
                        {
                            v = "..." + resultItem.Substring(index, resultItem.Length - index); 
                        }
                    }
                    else
                    {
                        if (index == 0)
                        {
                            v = resultItem.Substring(index, columnLength - 3) + "...";
                        }
                        else
                        {
                            v = "..." + resultItem.Substring(index, columnLength - 6) + "...";
                        }
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // Centers the match in a window of columnLength characters, where right is
                    // half the width.
                    int right = columnLength/2;
                    if (resultItem.Length <= columnLength)
                    {
                        v = resultItem;
                    }            
                    else if ((index + (prefixText.Length)) == columnLength)
                    {
                        v = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - index) < right)
                    {
                        v = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);    
                    }
                    else if (index <= right)
                    {
                        v = resultItem.Substring(0, columnLength)+ "...";
                    }
                    else
                    {
                        // Otherwise the window starts right characters before the match. For
                        // example, columnLength 20 and a match at 30 in a 50-character item shows
                        // characters 20 to 39.
                        v = "..." + resultItem.Substring((index - right), columnLength)+ "...";    
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // Shows the text up to the end of the word in which the match ends.
                    Regex whiteSpace = new Regex("\\s", RegexOptions.IgnoreCase);
                    // Math.Max keeps the search start at 0 or more when index is -1 in anywhere
                    // mode. When the search fails, the scan for the word end starts one past
                    // index.
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(index, 0), StringComparison.CurrentCultureIgnoreCase);
                    matchEnd = (matchEnd < 0) ? index + 1 : matchEnd + prefixText.Length;
                    // For example, "Senior Developer" with prefix "Sen": the match ends at 3, the
                    // next whitespace is at 6, and with columnLength 20 the result is "Senior...".
                    if (whiteSpace.IsMatch(resultItem, matchEnd))
                    {
                        index = whiteSpace.Match(resultItem, matchEnd).Index;
                    }
                    else
                    {
                        index = resultItem.Length;
                    }
                    if (index > resultItem.Length)
                    {
                        index = resultItem.Length;
                    }
                    // When the word end fits in the column, the head up to it is shown. Otherwise
                    // the columnLength-3 or columnLength-6 characters ending at it are shown,
                    // after a leading "...".
                    if (index <= columnLength)
                    {
                        if (index == resultItem.Length)
                        {
                            v = resultItem.Substring(0, index);
                        }
                        else
                        {
                            v = resultItem.Substring(0, index) + "...";
                        }
                    }
                    else
                    {
                        if (index == resultItem.Length)
                        {
                            v = "..." + resultItem.Substring((index - (columnLength -3)), columnLength -3);
                        }
                        else
                        {
                            v = "..." + resultItem.Substring((index - (columnLength - 6)), columnLength -6) + "...";
                        }
                    }
                }

                // The suggestion is cut to the line that holds the prefix. Text after the first
                // line break following the match is dropped, and the "..." at the end is kept.
                int startIndex = v.IndexOf(prefixText,  StringComparison.CurrentCultureIgnoreCase);
                Regex reNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int newLineIndex = -1;
                if (reNewLine.IsMatch(v, startIndex))
                {
                    newLineIndex = reNewLine.Match(v, startIndex).Index;
                }

                if (newLineIndex > -1)
                {
                    if (v.EndsWith("..."))
                    {
                        v = v.Substring(0, newLineIndex) + "...";
                    }
                    else
                    {
                        v = v.Substring(0, newLineIndex);
                    }
                }

                // A right-to-left search from startIndex finds the last line break before the
                // match. The text up to and including that break is dropped, and any leading "..."
                // is kept.
                Regex reNewLineRTL = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int newLineRTLIndex  = -1;
                if (reNewLineRTL.IsMatch(v, startIndex))
                {
                    newLineRTLIndex = reNewLineRTL.Match(v, startIndex).Index;
                }

                if (newLineRTLIndex > -1)
                {
                    if (v.StartsWith("..."))
                    {
                        v = "..." + v.Substring(newLineRTLIndex + reNewLineRTL.Match(v, startIndex).Length);
                    }
                    else
                    {
                        v = v.Substring(newLineRTLIndex + reNewLineRTL.Match(v, startIndex).Length);
                    }
                }

                // Entries are compared in their quoted form, so a duplicate suggestion is not
                // added again.
                if ((v != null) && (!resultList.Contains("\"" + v + "\"")))
                {
			        resultList.Add("\"" + v + "\"");
					return true;
				}
				else
				{
					return false;
				}
			}
            return false;
	}

  /// <summary>
  /// Leaves PageSize as it is. The value typed in the pager is applied by
  /// JobOpeningsPagination_PageSizeButton_Click.
  /// </summary>
  protected virtual void GetPageSize()
  {
      if (this.JobOpeningsPagination.PageSize.Text.Length > 0)
      {
      }
  }

  /// <summary>
  /// Puts new rows at the top of DataSource and their UI state at the top of UIData. Blank rows
  /// requested through AddNewRecord come first, then any unsaved new rows still on screen. For
  /// example, AddNewRecord 2 with one carried row and 10 fetched records gives 13: blank, blank,
  /// carried, then the 10.
  /// </summary>
  protected virtual void AddNewRecords()
  {
    ArrayList newRecordList = new ArrayList();
    List<Hashtable> newUIDataList = new List<Hashtable>();
    
    // When ResetData is set, such as after a save or refresh, the new rows on screen are dropped
    // instead of carried over.
    if (!this.ResetData)
    {
        // find the new record row on the table, if any
        Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
        if (rep == null)
          return;
        foreach (RepeaterItem repItem in rep.Items)
        {
            JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
           
            // Each new row becomes a fresh record. Only fields with text are parsed into it, so an
            // empty box leaves that field unset.
            if (recControl.Visible && recControl.IsNewRecord)
            {
                JobOpeningsRecord rec = new JobOpeningsRecord();
                 if (recControl.Description.Text != "")
                {
                  rec.Parse(recControl.Description.Text, JobOpeningsTable.Description);
                } 
                if (recControl.ExpirationDate.Text != "")
                {
                  rec.Parse(recControl.ExpirationDate.Text, JobOpeningsTable.ExpirationDate);
                } 
                if (recControl.OpenDate.Text != "")
                {
                  rec.Parse(recControl.OpenDate.Text, JobOpeningsTable.OpenDate);
                } 
                // save non-empty record
                // Note that even when ReadWriteType == ReadOnly
                // we still POST the data to the control and must
                // process it in case the record was added to the table
                // Postback data does not get used after this block
                newUIDataList.Add(recControl.PreservedUIData());
                newRecordList.Add(rec);
            }
        }
    }

    // Add as many new records as specified.
    for (int i = 1; i <= this.AddNewRecord; i++)
    {
        // Each blank row is inserted at index 0, so blank rows end up ahead of the carried rows.
        // Each gets an empty Hashtable, which keeps UIData aligned.
        newRecordList.Insert(0, new JobOpeningsRecord());
        newUIDataList.Insert(0, new Hashtable());        
    }            
    // The request is used up here, so a later load does not add the same blank rows again.
    this.AddNewRecord = 0;

    
    // Add the new records to the Data Source.
    if (newRecordList.Count > 0)
    {
        // LoadData assigns DataSource on every path before calling this method, so there is always
        // an array to copy.
        ArrayList finalList = new ArrayList(this.DataSource);
        finalList.InsertRange(0, newRecordList);
        DataSource = (JobOpeningsRecord[])finalList.ToArray(typeof(JobOpeningsRecord));
    }    

    // Add the new records to UIData
    if (newUIDataList.Count > 0)    
        UIData.InsertRange(0, newUIDataList);
  }

  /// <summary>
  /// Adds a row's id to the pending-deletion list, in the form "[id1],[id2]". New rows have no
  /// stored record and are skipped.
  /// </summary>
  public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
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
  /// The brackets make the test exact. "[1]" is not found inside "[12]", so record 1 is not treated
  /// as deleted when record 12 is.
  /// </summary>
  protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
  {
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
    {
      return false;
    }

    return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }

  
      /// <summary>
      /// Carried between postbacks by view state and between visits by session. Null or empty means
      /// nothing is pending.
      /// </summary>
      public String DeletedRecordIds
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

      private String _DeletedRecordIds = null;
  public virtual void SetDepartmentIDLabel()
  {
      
  }
  
  public virtual void SetDescriptionLabel()
  {
      
  }
  
  public virtual void SetExpirationDateLabel()
  {
      
  }
  
  public virtual void SetJobPositionLabel()
  {
      
  }
  
  public virtual void SetOpenDateLabel()
  {
      
  }
  
  public virtual void SetPositionsRecordControlLabel()
  {
      
  }

		/// <summary>
		/// Rebuilds the department dropdown, keeping the current selection, or the session value
		/// when there is none, with at most 500 entries.
		/// </summary>
		public virtual void SetDepartmentIDFilter()
		{
				this.PopulateDepartmentIDFilter(MiscUtils.GetSelectedValue(this.DepartmentIDFilter,  this.GetFromSession(this.DepartmentIDFilter)), 500);
		}	

		/// <summary>
		/// Rebuilds the position dropdown in the same way, with the same 500-entry cap.
		/// </summary>
		public virtual void SetJobPositionFilter()
		{
				this.PopulateJobPositionFilter(MiscUtils.GetSelectedValue(this.JobPositionFilter,  this.GetFromSession(this.JobPositionFilter)), 500);
		}	

        /// <summary>
        /// The list always begins with an "All" entry whose value is "--ANY--". Departments are
        /// then added in ascending name order, fetched maxItems at a time.
        /// </summary>
        protected virtual void PopulateDepartmentIDFilter(string selectedValue,int maxItems)
        {
                this.DepartmentIDFilter.Items.Clear();
                WhereClause wc = CreateWhereClause_DepartmentIDFilter();
                OrderBy orderBy = new OrderBy(false, true);
                orderBy.Add(DepartmentsTable.Name, OrderByItem.OrderDir.Asc);

                // Insert item to show ALL items. That is, no filtering by this foreign key is done.
                DepartmentIDFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
                
			    Page.GetResourceValue("Txt:Other", "JobApplication");
				
            	DepartmentsRecord[] recs = null;
				if (wc.RunQuery)
				{
					int itemCount = 0;
					int pass = 0;
					do
					{
						recs = DepartmentsTable.GetRecords(wc, orderBy, pass, maxItems);
						foreach(DepartmentsRecord rec in recs)
						{
							String value = null;
							String fvalue = null;
						
							// Records without an ID0 are skipped, because the id is the item's
							// value.
							if (rec.ID0Specified)
							{
							  value = rec.ID0.ToString();
							  fvalue = rec.Format(DepartmentsTable.Name);
							  // A blank name shows the id as the item's text.
							  if (fvalue == null || fvalue.Trim() == "")
									fvalue = value;
							  ListItem li = new ListItem(fvalue, value);
							  // ListItem equality compares text and value, so repeats are skipped.
							  // itemCount still counts them and stops the adding at maxItems.
							  if (itemCount < maxItems && !DepartmentIDFilter.Items.Contains(li))
									DepartmentIDFilter.Items.Add(li);
							  itemCount++;
							}
						}
						pass++;
					}
					while (recs.Length == maxItems && itemCount < maxItems);

				}
                // The selection is set again after the rebuild because Items.Clear dropped it.
                MiscUtils.SetSelectedValue(DepartmentIDFilter, selectedValue);
        }

        /// <summary>
        /// Same paging and skipping rules as the department list, using positions sorted by Title.
        /// </summary>
        protected virtual void PopulateJobPositionFilter(string selectedValue,int maxItems)
        {
                this.JobPositionFilter.Items.Clear();
                WhereClause wc = CreateWhereClause_JobPositionFilter();
                OrderBy orderBy = new OrderBy(false, true);
                orderBy.Add(PositionsTable.Title, OrderByItem.OrderDir.Asc);

                // Insert item to show ALL items. That is, no filtering by this foreign key is done.
                JobPositionFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
                
			    Page.GetResourceValue("Txt:Other", "JobApplication");
				
            	PositionsRecord[] recs = null;
				if (wc.RunQuery)
				{
					int itemCount = 0;
					int pass = 0;
					do
					{
						recs = PositionsTable.GetRecords(wc, orderBy, pass, maxItems);
						foreach(PositionsRecord rec in recs)
						{
							String value = null;
							String fvalue = null;
						
							if (rec.ID0Specified)
							{
							  value = rec.ID0.ToString();
							  fvalue = rec.Format(PositionsTable.Title);
							  if (fvalue == null || fvalue.Trim() == "")
									fvalue = value;
							  ListItem li = new ListItem(fvalue, value);
							  if (itemCount < maxItems && !JobPositionFilter.Items.Contains(li))
									JobPositionFilter.Items.Add(li);
							  itemCount++;
							}
						}
						pass++;
					}
					while (recs.Length == maxItems && itemCount < maxItems);

				}
                MiscUtils.SetSelectedValue(JobPositionFilter, selectedValue);
        }

		/// <summary>
		/// Returns a WhereClause with no conditions. A subclass can override it to limit the
		/// departments offered.
		/// </summary>
		public virtual WhereClause CreateWhereClause_DepartmentIDFilter()
		{
				WhereClause wc = new WhereClause();

				return wc;
		}	

		/// <summary>
		/// Returns a WhereClause with no conditions. A subclass can override it to limit the
		/// positions offered.
		/// </summary>
		public virtual WhereClause CreateWhereClause_JobPositionFilter()
		{
				WhereClause wc = new WhereClause();

				return wc;
		}	

  /// <summary>
  /// Runs after all click handlers, so it sees the flags they set. Any error is shown as an alert,
  /// and EndTransaction runs in finally whether or not the load succeeded.
  /// </summary>
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      DbUtils.StartTransaction();

      //Register Postback
      this.RegisterPostback();

      // A handler that set ErrorOnPage blocks the reload, so the rows keep the values that were
      // posted.
      if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
      {
        this.LoadData();
        this.DataBind();
      }
    }
    catch(Exception ex)
    {
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  /// <summary>
  /// Writes the filter selections, sort order, page index, page size and pending deletions to
  /// session. Control_Init reads the same keys back.
  /// </summary>
  protected override void SaveControlsToSession() {
	base.SaveControlsToSession();

    // Save filter controls to values to session.
    this.SaveToSession(this.DepartmentIDFilter, this.DepartmentIDFilter.SelectedValue);
    this.SaveToSession(this.JobPositionFilter, this.JobPositionFilter.SelectedValue);
    
    // Save table control properties to the session.
    if (this.CurrentSortOrder != null)
      this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
    this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }
  
  /* This method is used for maintaing Controls Outside Ajax Panel  */
  protected void SaveControlsToSession_Ajax() {
    // Save filter controls to values to session.
    this.SaveToSession("DepartmentIDFilter_Ajax", this.DepartmentIDFilter.SelectedValue);
    // Saves both filter values under fixed "_Ajax" names that do not depend on the control.
    this.SaveToSession("JobPositionFilter_Ajax", this.JobPositionFilter.SelectedValue);

	// This single session slot is shared by every page in the session, so the page loaded last
	// decides which keys the four-argument CreateWhereClause reads.
	HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
  }

  /// <summary>
  /// Removes every key that SaveControlsToSession writes, so restored state is used once.
  /// </summary>
  protected override void ClearControlsFromSession() 
  {
    base.ClearControlsFromSession();

    // Clear filter controls values from the session.
    this.RemoveFromSession(this.DepartmentIDFilter);
    this.RemoveFromSession(this.JobPositionFilter);

    // Clear table properties from the session.
    this.RemoveFromSession(this, "Order_By");
    this.RemoveFromSession(this, "Page_Index");
    this.RemoveFromSession(this, "Page_Size");
    this.RemoveFromSession(this, "DeletedRecordIds");
  }

  /// <summary>
  /// View state wins over the session values restored in Control_Init. Page index and size change
  /// only when present. DeletedRecordIds is taken as stored, or null.
  /// </summary>
  protected override void LoadViewState(Object savedState) 
  { 
	base.LoadViewState(savedState);

    string orderByStr = (string)ViewState["JobOpeningsTableControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0)
    {
      CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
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

  /// <summary>
  /// The values go into ViewState before base.SaveViewState runs, so they are part of the state it
  /// returns.
  /// </summary>
  protected override Object SaveViewState() 
  { 
    if (this.CurrentSortOrder != null)
      ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    ViewState["Page_Index"] = this.PageIndex;
    ViewState["Page_Size"] = this.PageSize;
    ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
	return base.SaveViewState();
    
  }
  /// <summary>
  /// Each pager handler only sets the position and DataChanged. The reload happens in
  /// Control_PreRender, and a caught error sets ErrorOnPage, which blocks it.
  /// </summary>
  public virtual void JobOpeningsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {

      this.PageIndex = 0;
      this.DataChanged = true;
    }
    
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
  }

  
  /// <summary>
  /// The last page number is not known yet, so a flag is set instead. LoadData turns it into an
  /// index after counting the records.
  /// </summary>
  public virtual void JobOpeningsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {

      this.DisplayLastPage = true;
      this.DataChanged = true;
    }
    
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
  }

  
  /// <summary>
  /// The index is not checked against the last page here, because LoadData moves an index past the
  /// end back to the last page.
  /// </summary>
  public virtual void JobOpeningsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {

      this.PageIndex++;
      this.DataChanged = true;
    }
    
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
  }

  
  /// <summary>
  /// Reads both pager text boxes. Text that is not a number throws, which is shown as an alert. A
  /// displayed page of "3" becomes PageIndex 2.
  /// </summary>
  public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try
    {

      this.DataChanged = true;
      this.PageSize = Convert.ToInt32(this.JobOpeningsPagination.PageSize.Text);
      this.PageIndex = (Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1);
    }
    
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
  }

  
  /// <summary>
  /// On the first page nothing changes and no reload is requested.
  /// </summary>
  public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {

      if (this.PageIndex > 0)
      {
        this.PageIndex--;
        this.DataChanged = true;
      }
    }
    
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
  }

  
  /// <summary>
  /// A first click sorts ascending by this column alone and drops any other sort. Each later click
  /// reverses the direction: ascending, then descending, then ascending.
  /// </summary>
  public virtual void ExpirationDateLabel_Click(object sender, EventArgs args)
  {
    OrderByItem clickedOrderByItem = this.CurrentSortOrder.Find(JobOpeningsTable.ExpirationDate);
    if(clickedOrderByItem == null) 
    {
	  this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(JobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
      
    }
    else 
    {
      clickedOrderByItem.Reverse();
    }
    this.DataChanged = true;
  }
  
  /// <summary>
  /// Same toggle for the open date. Clicking it drops an expiration-date sort.
  /// </summary>
  public virtual void OpenDateLabel_Click(object sender, EventArgs args)
  {
    OrderByItem clickedOrderByItem = this.CurrentSortOrder.Find(JobOpeningsTable.OpenDate);
    if(clickedOrderByItem == null) 
    {
	  this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(JobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
      
    }
    else 
    {
      clickedOrderByItem.Reverse();
    }
    this.DataChanged = true;
  }
  
  /// <summary>
  /// Deletes the checked rows at once (deferDeletion false) and commits. With no row checked,
  /// DeleteSelectedRecords throws, and the transaction is rolled back with an alert.
  /// </summary>
  public virtual void JobOpeningsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

      // Deletion is skipped when Page.IsPageRefresh is true, but the transaction is still
      // committed.
      if (!this.Page.IsPageRefresh)
      {
        this.DeleteSelectedRecords(false);
      }

	  this.Page.CommitTransaction(sender);
	  
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    
  }

  
  /// <summary>
  /// Exports every record matching the current filters and sort to CSV, not just the current page.
  /// </summary>
  public virtual void JobOpeningsExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

		WhereClause wc = null;
		wc = CreateWhereClause();

		OrderBy orderBy = null;
		orderBy = CreateOrderBy();

		BaseColumn[] cols = new BaseColumn[4];				
		cols[0] = JobOpeningsTable.OpenDate;
		cols[1] = JobOpeningsTable.ExpirationDate;
		cols[2] = JobOpeningsTable.Description;
		

		// The export writes straight to the response, which is why RegisterPostback includes this
		// button.
		ExportDataToCSV exp = new ExportDataToCSV(JobOpeningsTable.Instance, wc ,orderBy ,cols);
		exp.Export(Page.Response);

	  this.Page.CommitTransaction(sender);
	  
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    
  }

  
  /// <summary>
  /// Exports the same query to Excel. Both dates use the "Short Date" format, and the description
  /// uses "Default".
  /// </summary>
  public virtual void JobOpeningsExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

		WhereClause wc = null;
		wc = CreateWhereClause();

		OrderBy orderBy = null;
		orderBy = CreateOrderBy();

		ExportDataToExcel exp = new ExportDataToExcel(JobOpeningsTable.Instance, wc, orderBy);
				exp.AddColumn(new ExcelColumn(JobOpeningsTable.OpenDate, "Short Date"));
				exp.AddColumn(new ExcelColumn(JobOpeningsTable.ExpirationDate, "Short Date"));
				exp.AddColumn(new ExcelColumn(JobOpeningsTable.Description, "Default"));
		exp.Export(Page.Response);

	  this.Page.CommitTransaction(sender);
	  
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    
  }

  
  /// <summary>
  /// Only opens and commits a transaction. The import window is opened on the client by the onClick
  /// script set in Control_Load.
  /// </summary>
  public virtual void JobOpeningsImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();
	  
	  this.Page.CommitTransaction(sender);
	  
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    
  }

  
  /// <summary>
  /// Builds a PDF from every record matching the current filters and sort, using a template file
  /// next to the current page.
  /// </summary>
  public virtual void JobOpeningsPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

		ReportTools.ReportCreator.PDFReport pdfReport = new ReportTools.ReportCreator.PDFReport();
		pdfReport.SpecificReportFileName = Page.Server.MapPath("ShowJobOpeningsRecordInTable.JobOpeningsPDFButton.report");
				pdfReport.Title = "JobOpenings";
				pdfReport.AddColumn(JobOpeningsTable.OpenDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${OpenDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);
								pdfReport.AddColumn(JobOpeningsTable.ExpirationDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ExpirationDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);
								pdfReport.AddColumn(JobOpeningsTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Description}", ReportTools.Shared.ReportEnum.Align.Left, 30);
				// Records are read 5000 at a time. Reading stops on an empty batch, once passNo
				// reaches the record count, or when the where clause says not to query. 12000
				// records take three passes: 5000, 5000 and 2000.
				int pageSize = 5000;
				int passNo = 0;
		pdfReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
		pdfReport.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);	
               JobOpeningsTable.GetColumnList();
                WhereClause wc = null;
		wc = CreateWhereClause();
        OrderBy orderBy = CreateOrderBy();
		int passIndex = 0;
		int recordCount = JobOpeningsTable.GetRecordCount(wc);
		JobOpeningsRecord[] recs = null;
		do
		{
			recs = JobOpeningsTable.GetRecords(wc, orderBy, passIndex, pageSize);
			if (recs != null && recs.Length > 0 && wc.RunQuery)
			{
				foreach(JobOpeningsRecord rec in recs)
				{
					pdfReport.AddData("${OpenDate}" , rec.Format(JobOpeningsTable.OpenDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
					pdfReport.AddData("${ExpirationDate}" , rec.Format(JobOpeningsTable.ExpirationDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
					pdfReport.AddData("${Description}" , rec.Format(JobOpeningsTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
					pdfReport.WriteRow();
				}
				passIndex++;
				passNo += recs.Length;
			}
		}
		while (recs != null && recs.Length > 0 && passNo < recordCount && wc.RunQuery);
		pdfReport.Close();

  		// The finished bytes are sent as an attachment named after the title, "JobOpenings.pdf".
  		BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Page.Response, pdfReport.Title + ".pdf",
  			pdfReport.ReportInByteArray, 0, true);

	  this.Page.CommitTransaction(sender);
	  
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    
  }

  
  /// <summary>
  /// Finds the table control on the page and makes it reload. Pending deletions are cleared from
  /// session and from the property, so hidden rows show again. Filters and sort stay as they are.
  /// </summary>
  public virtual void JobOpeningsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {

      JobOpeningsTableControl ctl = (JobOpeningsTableControl)Page.FindControlRecursively("JobOpeningsTableControl");
      ctl.ResetData = true;
      ctl.RemoveFromSession(ctl, "DeletedRecordIds");
      ctl.DeletedRecordIds = null;
    }
    
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
  }

  
  /// <summary>
  /// Clears both filters and restores the sort order saved in session or a fresh one, then asks for
  /// a reload.
  /// </summary>
  public virtual void JobOpeningsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {

    
      this.DepartmentIDFilter.ClearSelection();
      
      this.JobPositionFilter.ClearSelection();
      
      this.CurrentSortOrder.Reset();
      
      if (this.InSession(this, "Order_By"))
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      else
        this.CurrentSortOrder = new OrderBy(true, true);
      this.DataChanged = true;
    }
    
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    
  }

  
  /// <summary>
  /// Same batching as the PDF export, but builds a Word document, saves it and sends it as
  /// "JobOpenings.doc".
  /// </summary>
  public virtual void JobOpeningsWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

		ReportTools.ReportCreator.WordReport wordReport = new ReportTools.ReportCreator.WordReport();
		wordReport.SpecificReportFileName = Page.Server.MapPath("ShowJobOpeningsRecordInTable.JobOpeningsWordButton.word");
				wordReport.Title = "JobOpenings";
				wordReport.AddColumn(JobOpeningsTable.OpenDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${OpenDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);
								wordReport.AddColumn(JobOpeningsTable.ExpirationDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ExpirationDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);
								wordReport.AddColumn(JobOpeningsTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Description}", ReportTools.Shared.ReportEnum.Align.Left, 30);
						WhereClause wc = null;
		wc = CreateWhereClause();
        OrderBy orderBy = CreateOrderBy();
				int pageSize = 5000;
				int passNo = 0;
		int passIndex = 0;
		int recordCount = JobOpeningsTable.GetRecordCount(wc);
		wordReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
		wordReport.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);			
        JobOpeningsTable.GetColumnList();
		JobOpeningsRecord[] recs = null;
		do
		{
			recs = JobOpeningsTable.GetRecords(wc, orderBy, passIndex, pageSize);
			if (recs != null && recs.Length > 0 && wc.RunQuery)
			{
				foreach(JobOpeningsRecord rec in recs)
				{
					wordReport.AddData("${OpenDate}" , rec.Format(JobOpeningsTable.OpenDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
					wordReport.AddData("${ExpirationDate}" , rec.Format(JobOpeningsTable.ExpirationDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
					wordReport.AddData("${Description}" , rec.Format(JobOpeningsTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
					wordReport.WriteRow();
				}
				passIndex++;
				passNo += recs.Length;
			}
		}
		while (recs != null && recs.Length > 0 && passNo < recordCount && wc.RunQuery);
		wordReport.save();

  		BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Page.Response, wordReport.Title + ".doc", 
  			wordReport.ReportInByteArray, 0, true);

	  this.Page.CommitTransaction(sender);
	  
    }
    catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
    
  }

  
  /// <summary>
  /// PageIndex is kept. If the filtered result has fewer pages, LoadData moves it to the last page.
  /// </summary>
  protected virtual void DepartmentIDFilter_SelectedIndexChanged(object sender, EventArgs args)
  {
    this.DataChanged = true;
  }

  
  protected virtual void JobPositionFilter_SelectedIndexChanged(object sender, EventArgs args)
  {
    this.DataChanged = true;
  }

        /// <summary>
        /// Holds each row's preserved UI state at the same index as its record in DataSource.
        /// DataBind reads it to restore what was typed.
        /// </summary>
        public List<Hashtable> UIData
        {
            get
            {
                return _UIData;
            }
            set
            { 
                _UIData = value;
            }
        }

        private List<Hashtable> _UIData = new List<Hashtable>();

        //Page Size for the Data Grid.
  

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

      /// <summary>
      /// Set from session or view state, or from the pager's size button.
      /// </summary>
      private int _PageSize;
    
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

      /// <summary>
      /// Zero-based. LoadData keeps it within 0 and TotalPages - 1 when any pages exist.
      /// </summary>
      private int _PageIndex;
    
      public int TotalRecords
      {
        get
        {
          return this._TotalRecords;
        }
        set
        {
          // TotalPages is derived here: 25 records at 10 per page gives ceil(2.5) = 3, and 0
          // records gives 0. When PageSize is 0, TotalPages keeps its old value.
          if (this.PageSize > 0)
            this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
          this._TotalRecords = value;
        }
      }

      private int _TotalRecords;
    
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

      private int _TotalPages;
    
      /// <summary>
      /// Not kept in view state or session, so it is false at the start of each request unless the
      /// Last button sets it.
      /// </summary>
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

      private bool _DisplayLastPage = false;
    
      /// <summary>
      /// Set by handlers for the current request. Control_PreRender reads it to decide whether to
      /// reload.
      /// </summary>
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

      private bool _DataChanged = false;
    
      /// <summary>
      /// Asks for a reload like DataChanged, and also stops AddNewRecords from carrying over new
      /// rows that are on screen.
      /// </summary>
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

      private bool _ResetData = false;
    
      /// <summary>
      /// The number of blank rows to add on the next load. AddNewRecords uses it and sets it back
      /// to 0.
      /// </summary>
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

      private int _AddNewRecord = 0;
    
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

      private OrderBy _CurrentSortOrder = null;
    
      /// <summary>
      /// The records shown on the current page, in row order, including any new rows at the top.
      /// </summary>
      public JobOpeningsRecord[] DataSource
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

      private JobOpeningsRecord[] _DataSource = null;
  

  /// <summary>
  /// Get the filter control.
  /// </summary>
  
          public System.Web.UI.WebControls.DropDownList DepartmentIDFilter
          {
            get
            {
                // Each access searches the control tree again, because the result is not cached.
                return ((System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "DepartmentIDFilter"));
            }
          }
  

  /// <summary>
  /// Get the Label Web Control.
  /// </summary>
  
          public System.Web.UI.WebControls.Literal DepartmentIDLabel
          {
            get
            {
                return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DepartmentIDLabel"));
            }
          }
  

  /// <summary>
  /// Get the Label Web Control.
  /// </summary>
  
          public System.Web.UI.WebControls.Literal DescriptionLabel
          {
            get
            {
                return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel"));
            }
          }
  

  /// <summary>
  /// Get the Sorting Label Web Control.
  /// </summary>
  
          public System.Web.UI.WebControls.LinkButton ExpirationDateLabel
          {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "ExpirationDateLabel"));
            }
          }
  
          public System.Web.UI.WebControls.ImageButton JobOpeningsDeleteButton
          {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton"));
            }
          }
  
          public System.Web.UI.WebControls.ImageButton JobOpeningsExportCSVButton
          {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton"));
            }
          }
  
          public System.Web.UI.WebControls.ImageButton JobOpeningsExportExcelButton
          {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton"));
            }
          }
  
          public System.Web.UI.WebControls.ImageButton JobOpeningsImportButton
          {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsImportButton"));
            }
          }
  
          public IPagination JobOpeningsPagination
          {
            get
            {
                // The pager is used through IPagination, which gives its buttons and text boxes.
                return ((IPagination)MiscUtils.FindControlRecursively(this, "JobOpeningsPagination"));
            }
          }
  
          public System.Web.UI.WebControls.ImageButton JobOpeningsPDFButton
          {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton"));
            }
          }
  
          public System.Web.UI.WebControls.ImageButton JobOpeningsRefreshButton
          {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsRefreshButton"));
            }
          }
  
          public System.Web.UI.WebControls.ImageButton JobOpeningsResetButton
          {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton"));
            }
          }

  /// <summary>
  /// Get the Label Web Control.
  /// </summary>
  
          public System.Web.UI.WebControls.Literal JobOpeningsTitle
          {
            get
            {
                return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "JobOpeningsTitle"));
            }
          }
  

  /// <summary>
  /// Get the Select CheckBox Web Control.
  /// </summary>
  
          public System.Web.UI.WebControls.CheckBox JobOpeningsToggleAll
          {
            get
            {
                return ((System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "JobOpeningsToggleAll"));
            }
          }
  
          public System.Web.UI.WebControls.ImageButton JobOpeningsWordButton
          {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton"));
            }
          }
  

  /// <summary>
  /// Get the filter control.
  /// </summary>
  
          public System.Web.UI.WebControls.DropDownList JobPositionFilter
          {
            get
            {
                return ((System.Web.UI.WebControls.DropDownList)MiscUtils.FindControlRecursively(this, "JobPositionFilter"));
            }
          }
  

  /// <summary>
  /// Get the Label Web Control.
  /// </summary>
  
          public System.Web.UI.WebControls.Literal JobPositionLabel
          {
            get
            {
                return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "JobPositionLabel"));
            }
          }
  

  /// <summary>
  /// Get the Sorting Label Web Control.
  /// </summary>
  
          public System.Web.UI.WebControls.LinkButton OpenDateLabel
          {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "OpenDateLabel"));
            }
          }
  

  /// <summary>
  /// Get the Label Web Control.
  /// </summary>
  
          public System.Web.UI.WebControls.Literal PositionsRecordControlLabel
          {
            get
            {
                return ((System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "PositionsRecordControlLabel"));
            }
          }
  

  /// <summary>
  /// Hands the URL to Page.EvaluateExpressions with this control as the source of values.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    return Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  /// <summary>
  /// When the URL has parameters for this control, they are filled from the first checked row's
  /// record. A URL containing "{" with no row checked throws a localized error. Without such
  /// parameters, the URL is returned unchanged.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    // Get the parameters, if any that should be used to build this URL
    bool urlBuilderHasAllRequiredParameters = this.AreAnyUrlParametersForMe(url, arg);

    // If the url builder has all required parameters, then build the url
    // In other words, check if any of expressions can be evaluated, if so then build else return as it is
    if (urlBuilderHasAllRequiredParameters)
    {
    	JobOpeningsTableControlRow recCtl = this.GetSelectedRecordControl();

      // If there is no selected record, then pass null
      // to the EvaluateExpressions function which will throw
      // the appropriate exception

      if (recCtl == null && url.IndexOf("{") >= 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }

      JobOpeningsRecord rec = null;
      if(recCtl != null)
      {
        rec = recCtl.GetRecord();
      }

      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    return url;
  }

  /// <summary>
  /// Returns the position, in repeater order, of the first checked row, or -1 when none is checked.
  /// </summary>
  public virtual int GetSelectedRecordIndex()
  {
    int counter = 0;
    foreach (JobOpeningsTableControlRow recControl in GetRecordControls())
    {
      if (recControl.JobOpeningsRecordRowSelection.Checked)
      {
        return counter;
      }
      counter += 1;
    }

    return -1;
  }

  /// <summary>
  /// Returns the first checked row, or null.
  /// </summary>
  public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
  {
    JobOpeningsTableControlRow[] selectedList = this.GetSelectedRecordControls();
    if(selectedList.Length == 0)
      return null;

    return selectedList[0];
  }

  /// <summary>
  /// Collects the checked rows in repeater order. The array type is resolved from the row class's
  /// full name.
  /// </summary>
  public virtual JobOpeningsTableControlRow[] GetSelectedRecordControls()
  {


    ArrayList selectedList = new ArrayList(25);
    foreach (JobOpeningsTableControlRow recControl in GetRecordControls())
      {
          if (recControl.JobOpeningsRecordRowSelection.Checked)

        {
          selectedList.Add(recControl);
        }
      }

      return (JobOpeningsTableControlRow[])(selectedList.ToArray(
          Type.GetType("JobApplication.UI.Controls.ShowJobOpeningsRecordInTable.JobOpeningsTableControlRow")));
  }

  /// <summary>
  /// With no row checked, throws a localized error. With deferDeletion true, stored rows are queued
  /// in DeletedRecordIds and every chosen row is hidden and unchecked, to be removed by SaveData.
  /// Otherwise each row is deleted at once and a full reload is requested.
  /// </summary>
  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    JobOpeningsTableControlRow[] recList = this.GetSelectedRecordControls();
    if (recList.Length == 0)
    {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }

      foreach (JobOpeningsTableControlRow recCtl in recList)
      {
        if(deferDeletion)
        {
          if(!recCtl.IsNewRecord)
          {
            this.AddToDeletedRecordIds(recCtl);
          }
          recCtl.Visible = false;

          recCtl.JobOpeningsRecordRowSelection.Checked = false;

          continue;
        }

        recCtl.Delete();

        // Mark for refresh.
        this.DataChanged = true;
        this.ResetData = true;

      }

  }

  /// <summary>
  /// Returns one row control per repeater item in display order, or null when the repeater is not
  /// found.
  /// </summary>
  public JobOpeningsTableControlRow[] GetRecordControls()
  {
    ArrayList recControlList = new ArrayList();
    
    Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
    if (rep == null)
      return null;

    foreach (RepeaterItem repItem in rep.Items)
    {
      recControlList.Add((JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow"));
    }
    return (JobOpeningsTableControlRow[])(recControlList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowJobOpeningsRecordInTable.JobOpeningsTableControlRow")));
  }

  /// <summary>
  /// Gives typed access to page members this control uses, such as ErrorOnPage, IsPageRefresh and
  /// the transaction methods.
  /// </summary>
  public BaseApplicationPage Page
  {
    get { return ((BaseApplicationPage)base.Page); }
  }

}
}
