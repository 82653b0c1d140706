/*
 * Runs an editable, paged, searchable and sortable grid of department records in an ASP.NET Web
 * Forms table control. Init restores the search text, the name filter, the sort order and the
 * paging values from session. Load attaches the button handlers, and those handlers only change
 * state: page index, sort order, the pending-insert count, deferred-delete IDs, and the
 * DataChanged and ResetData flags. PreRender reads that state and, inside a transaction, calls
 * LoadData to build DataSource and then DataBind to push it into the repeater rows. Sort, paging
 * and deleted IDs survive postbacks through view state, and the type-ahead search builds
 * suggestions from the same WHERE-clause logic.
 */
#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Caching;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.EditDepartmentsTable
{
/// <summary>
/// Base class for the departments table. Subclasses can override its virtual hooks; the state it
/// shares between handlers and PreRender is held in the properties near the end of the class.
/// </summary>
public class BaseDepartmentsTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Wires the three lifecycle stages: Init restores saved state, Load registers click
        /// handlers, and PreRender reloads and binds data when a handler asked for it.
        /// </summary>
        public BaseDepartmentsTableControl()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }

  protected virtual void Control_Init(System.Object sender, System.EventArgs e)
  {
    
    // A filter change only sets DataChanged; the query runs later, in Control_PreRender.
    this.NameFilter.SelectedIndexChanged += new System.EventHandler(this.NameFilter_SelectedIndexChanged);
    
    // On the first request only, copies a search string saved in session back into the search box,
    // so the grid opens with the earlier search still applied.
    if (!Page.IsPostBack)
    {
      string tempStr = "";
      if (InSession(this.DepartmentsSearch))
        tempStr = GetFromSession(this.DepartmentsSearch);
      if (tempStr != null && tempStr != "")
        this.DepartmentsSearch.Text = tempStr;
      
    }
    
    if (!Page.IsPostBack)
    {
      string tempStr = "";
      if (InSession(this.NameFilter))
        tempStr = GetFromSession(this.NameFilter);
      if (tempStr != null && tempStr != "")
      {
        // The saved value is added as an item before it is selected, because DropDownList rejects
        // a SelectedValue that is not in Items. PopulateNameFilter later rebuilds the list and
        // selects the value again.
        this.NameFilter.Items.Add(new ListItem(tempStr, tempStr));
        this.NameFilter.SelectedValue = tempStr;
      }
      
    }
    
    // The sort order is kept in session as XML. When none is stored, a fresh OrderBy is created
    // instead.
    if (InSession(this, "Order_By"))
      this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    else
      this.CurrentSortOrder = new OrderBy(true, true);
          
    // Missing entries fall back to the defaults, so a first visit gets page size 10 and page index
    // 0.
    this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
    this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
     
    // Saved values are removed once they have been read, so each one is applied a single time.
    this.ClearControlsFromSession();
  }

 
protected virtual void Control_Load(System.Object sender, System.EventArgs e)
{
      
      // Runs on every request. It writes the current search text, the filter value and the page's
      // virtual path to session, where the four-argument CreateWhereClause used by auto-completion
      // reads them back.
      SaveControlsToSession_Ajax();
    
    // Show confirmation message on Click
    this.DepartmentsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
    
    // Register the event handlers.
    this.DepartmentsPagination.FirstPage.Click += new ImageClickEventHandler(this.DepartmentsPagination_FirstPage_Click);
    // Handlers must be attached again on each request, because delegates are not kept across
    // postbacks. Click events are raised after Load, so they still reach these handlers. The
    // delete button's client-side confirm returns false when the user cancels, which stops the
    // postback.
    this.DepartmentsPagination.LastPage.Click += new ImageClickEventHandler(this.DepartmentsPagination_LastPage_Click);
    this.DepartmentsPagination.NextPage.Click += new ImageClickEventHandler(this.DepartmentsPagination_NextPage_Click);
    this.DepartmentsPagination.PageSizeButton.Click += new EventHandler(this.DepartmentsPagination_PageSizeButton_Click);
    this.DepartmentsPagination.PreviousPage.Click += new ImageClickEventHandler(this.DepartmentsPagination_PreviousPage_Click);
    this.NameLabel1.Click += new System.EventHandler(this.NameLabel1_Click);
    this.DepartmentsAddButton.Click += new ImageClickEventHandler(this.DepartmentsAddButton_Click);
    this.DepartmentsDeleteButton.Click += new ImageClickEventHandler(this.DepartmentsDeleteButton_Click);
    this.DepartmentsEditButton.Click += new ImageClickEventHandler(this.DepartmentsEditButton_Click);
    this.DepartmentsRefreshButton.Click += new ImageClickEventHandler(this.DepartmentsRefreshButton_Click);
    this.DepartmentsResetButton.Click += new ImageClickEventHandler(this.DepartmentsResetButton_Click);
    this.DepartmentsSaveButton.Click += new ImageClickEventHandler(this.DepartmentsSaveButton_Click);
    this.DepartmentsSaveButton.Attributes.Add("onclick", "SubmitHRefOnce(this, \"" + Page.GetResourceValue("Txt:SaveRecord", "JobApplication") + "\");");
    // The search button is a themed wrapper, so the handler goes on its inner Button.
    this.DepartmentsSearchButton.Button.Click += new System.EventHandler(this.DepartmentsSearchButton_Click);

}

/// <summary>
/// Builds DataSource for the current request: empty, a page from the database, or the rows already
/// on screen (in insert mode). AddNewRecords then puts pending new rows at the front. Runs from
/// Control_PreRender before DataBind.
/// </summary>
public virtual void LoadData()
{
  try {
    
    // Load the data from the database.  Filter the data based on the current search, 
    // Filter, and sort options selected by the user.
    
    WhereClause wc = this.CreateWhereClause();
		
		// A WHERE clause that says not to run skips the database completely, leaving only pending
		// new rows in the grid.
		if (wc != null && wc.RunQuery == false) {
			this.DataSource = new DepartmentsRecord[0];
      this.AddNewRecords();
			
		} else {
      
      // Compose the Order By clause
      OrderBy orderBy = this.CreateOrderBy();

      // Set the page size
      this.GetPageSize();
			
				// Get the total number of records (to be used by the Pagination control)
			this.TotalRecords = BaseDepartmentsTable.GetRecordCount(wc);
      
        // check the total number of pages
        if (this.TotalPages <= 0 || this.PageIndex < 0)
        {
          // Setting TotalRecords just above recomputed TotalPages. With zero pages or a negative
          // index, the grid shows the first page.
          this.PageIndex = 0;
        }
        else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
        {
          // Clamps to the last page, or honours the Last Page button. For example, PageIndex 5
          // with 3 pages becomes 2, and so does any index when DisplayLastPage is set.
          this.PageIndex = this.TotalPages - 1;
        }      
        
        // Get the records from the database
      if (this.TotalRecords <= 0)
      {
        // no records were returned
          this.DataSource = new DepartmentsRecord[0];
      }
      else if (this.AddNewRecord > 0)
      {
        // insert mode
        System.Collections.ArrayList recList = new System.Collections.ArrayList(0);
        
          // Insert mode rebuilds the list from the rows already on screen instead of reading the
          // database, so unsaved edits in existing rows survive adding a row.
          foreach (DepartmentsTableControlRow recControl in this.GetRecordControls())
          {
            if (! recControl.IsNewRecord)
            {        
              // GetUIData puts the user's entries onto the record. PreservedUIData is stored at
              // the same position as the record, so DataBind can pair them by index.
              recControl.DataSource = recControl.GetRecord();
              recControl.GetUIData();
              recList.Add(recControl.DataSource);
              UIData.Add(recControl.PreservedUIData());
            }
          }
      
          // convert to array
          this.DataSource = (DepartmentsRecord[])recList.ToArray(typeof(DepartmentsRecord));
      }
      else
      {
        // normal mode
  			  this.DataSource = 
              BaseDepartmentsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
      }

      // Add any new records to the list.
      this.AddNewRecords();
      
      // Clear the Selection checkbox on all records
      // (only those checkboxes that are visible are cycled through here) 
      this.DepartmentsToggleAll.Checked = false;
        
    }
		
  } catch (Exception ex) {
    
    // Wraps the failure in a new exception whose message includes the inner message, keeping the
    // original inner exception.
    string message = ex.Message;
    if ( ex.InnerException != null ) {
        message += " InnerException: " + ex.InnerException.Message;
    }

    throw new Exception(message, ex.InnerException);

  }
}

/// <summary>
/// Binds the repeater to DataSource and then each row to its record. It relies on LoadData having
/// run earlier in the same request.
/// </summary>
public override void DataBind()
{
  base.DataBind();

  // Make sure that the DataSource is initialized.
  if (this.DataSource == null)
  {
    // DataSource is still null when LoadData did not run, and then there is nothing to bind.
    return;
  }

  // Set the pagination controls.
  BindPaginationControls();

  // Call DataBind the rows in the DataSource.

  Repeater rep = (Repeater)this.FindControl("DepartmentsTableControlRepeater");
  if (rep == null)
  {
    return;
  }

	rep.DataSource = this.DataSource;
	rep.DataBind();
  
	// The index pairs the n-th repeater item with DataSource[n] and UIData[n], which match because
	// LoadData and AddNewRecords build them in the same order.
	int index = 0;
	foreach (RepeaterItem repItem in rep.Items)
	{

		// Loop through all rows in the table, set its DataSource and call DataBind().
    DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)repItem.FindControl("DepartmentsTableControlRow");

          recControl.DataSource = this.DataSource[index];
      // UIData can be shorter than the rows, for example in normal mode where nothing was
      // preserved. Rows beyond its length get no earlier UI data.
      if (this.UIData.Count > index)
      recControl.PreviousUIData = UIData[index];
          recControl.DataBind();
          // Rows whose IDs are in DeletedRecordIds stay hidden until the next save actually
          // deletes them.
          recControl.Visible = !this.InDeletedRecordIds(recControl);

		index += 1;
	}
	// These run after the rows are bound. SetNameFilter reloads the filter list from the database,
	// and the other setters do nothing here.
	this.SetDepartmentsSearch();
	this.SetNameFilter();
	this.SetNameLabel();
	this.SetNameLabel1();
	this.SetFormulaControls();
}

public virtual void SetFormulaControls()
	{
	
	}

/// <summary>
/// Registers the save button for a full postback, even when it sits outside an update panel.
/// </summary>
public virtual void RegisterPostback()
{
  // handle cases where the save button is outside the update panel 
  Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "DepartmentsSaveButton"));
}

/// <summary>
/// Evaluates a formula against an optional record. A null result becomes "", and a non-null format
/// is applied through BaseFormulaUtils.
/// </summary>
public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
{
  // evaluates a formula and returns the result
  FormulaEvaluator fe = new FormulaEvaluator();
  fe.DataSource = dataSourceForEvaluate;
  fe.CallingControl = this;
			
  object value = fe.Evaluate(formula);
  if (value == null)
    return "";
  else if (format != null)
    return BaseFormulaUtils.Format(value, format);
  else
    return value.ToString();
}

public virtual string EvaluateFormula(string formula)
{
  return EvaluateFormula(formula, null, null);
}

public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
{
  return EvaluateFormula(formula, dataSourceForEvaluate, null);
}

/// <summary>
/// Clears the search box and the filter selection, restores the sort order saved in session (or a
/// default one), and returns to the first page.
/// </summary>
public virtual void ResetControl()
{
	this.NameFilter.ClearSelection();
	this.DepartmentsSearch.Text = "";
    
  // reset the sorting options.
  this.CurrentSortOrder.Reset();
  if (InSession(this, "Order_By"))
    this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
  else
    this.CurrentSortOrder = new OrderBy(true, true);
    
  this.PageIndex = 0;
}

/// <summary>
/// Sets the pagination buttons and labels. For example, PageIndex 2 of 3 pages disables Next and
/// Last, enables First and Previous, and shows page "3".
/// </summary>
protected virtual void BindPaginationControls()
{
  // Set the Pagination control's buttons and labels

  // First Page button
  this.DepartmentsPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
  
  // Last Page button
  this.DepartmentsPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
  // With zero pages, PageIndex 0 never equals TotalPages - 1 (which is -1), so Last and Next are
  // switched off here explicitly.
  if (this.TotalPages == 0)
    this.DepartmentsPagination.LastPage.Enabled = false;
  
  // Next Page button
  this.DepartmentsPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
  if (this.TotalPages == 0)
    this.DepartmentsPagination.NextPage.Enabled = false;
  
  // Previous Page button
  this.DepartmentsPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);

  // Shows the page number counting from 1, or "0" when there are no pages.
  if (this.TotalPages > 0)
  {
    // Current Page label
    this.DepartmentsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
  }
  else
  {
    // Current Page label
    this.DepartmentsPagination.CurrentPage.Text = "0";
  }
  
  // Page Size textbox and label
  this.DepartmentsPagination.PageSize.Text = this.PageSize.ToString();
  
  // Records label
  this.DepartmentsPagination.TotalItems.Text = this.TotalRecords.ToString();

  // Pages label
  this.DepartmentsPagination.TotalPages.Text = this.TotalPages.ToString();
}

/// <summary>
/// Deletes rows queued for deferred deletion and saves the visible rows. It is called inside the
/// save button's transaction.
/// </summary>
public virtual void SaveData()
{
  // Loop through all rows in the table, delete the rows marked for deletion and call SaveData() on the visible ones.
  foreach (DepartmentsTableControlRow recControl in this.GetRecordControls())
  {
    // Skip this row if it is set to have its data deleted.
    if (this.InDeletedRecordIds(recControl))
    {
      recControl.Delete();
      continue;
    }
        
    if (recControl.Visible)
    {
      recControl.SaveData();
    }
  }
    
  // Together these make Control_PreRender reload from the database. ResetData also stops
  // AddNewRecords from copying old unsaved rows back into the grid.
  this.DataChanged = true;
  this.ResetData = true;

	// Now there are no records that need to be inserted.
	foreach(DepartmentsTableControlRow recControl in this.GetRecordControls())
	{
		// Once saved, every row is treated as stored, so a later delete records its ID instead of
		// just hiding it.
		recControl.IsNewRecord = false;
	}

  // Finally, empty the deleted record ids.
  this.DeletedRecordIds = null;
}

/// <summary>
/// Returns CurrentSortOrder itself rather than a copy, so changing the result changes the control's
/// sort order.
/// </summary>
public virtual BaseClasses.Data.OrderBy CreateOrderBy()
{
  return this.CurrentSortOrder;
}

string _ParentSelectedKeyValue;
public string ParentSelectedKeyValue
{
	get
	{
		return this._ParentSelectedKeyValue;
	}
	set
	{
		this._ParentSelectedKeyValue = value;
	}
}
public virtual WhereClause CreateWhereClause()
{
  // Builds the WHERE clause from the search box (Name contains the text) and the name filter (Name
  // equals the value). Both conditions are joined with AND.
  DepartmentsTable.Instance.InnerFilter = null;
  WhereClause wc = new WhereClause();
  // CreateWhereClause() Compose the WHERE clause consiting of:
  // 1. User selected search criteria.
  // 2. User selected filter criteria.

  if (MiscUtils.IsValueSelected(this.DepartmentsSearch)) {
      
    // Suggestions from FormatSuggestions can start or end with "...". Stripping those marks turns
    // a chosen suggestion back into plain search text.
    if (this.DepartmentsSearch.Text.StartsWith("..."))
      this.DepartmentsSearch.Text = this.DepartmentsSearch.Text.Substring(3, this.DepartmentsSearch.Text.Length - 3);
    if (this.DepartmentsSearch.Text.EndsWith("..."))
      this.DepartmentsSearch.Text = this.DepartmentsSearch.Text.Substring(0, this.DepartmentsSearch.Text.Length - 3);
    
      string searchValue = MiscUtils.GetSelectedValue(this.DepartmentsSearch, GetFromSession(this.DepartmentsSearch));
      if (MiscUtils.IsValueSelected(this.DepartmentsSearch)) {
        WhereClause search = new WhereClause();
        // A case-insensitive-style Contains match on Name, wrapped in its own clause so it is
        // joined to the rest with AND.
        search.iOR(BaseDepartmentsTable.Name, BaseFilter.ComparisonOperator.Contains, searchValue, true, false);
        wc.iAND(search); 
      }
  }

  if (MiscUtils.IsValueSelected(this.NameFilter)) {
    // The filter value is compared with EqualsTo, so only exact Name values pass.
    wc.iAND(BaseDepartmentsTable.Name, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.NameFilter, GetFromSession(this.NameFilter)), false, false);
  }

  return wc;
}

/// <summary>
/// Variant used by auto-completion. It takes the typed text as parameters and reads the name filter
/// from session instead of the controls.
/// </summary>
public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, 
									   string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
{
  
  DepartmentsTable.Instance.InnerFilter = null;
  WhereClause wc = new WhereClause();
  // CreateWhereClause() Compose the WHERE clause consiting of:
  // 1. User selected search criteria.
  // 2. User selected filter criteria.

  string wSearch;
  
  // Get user selected search criteria.
  string appRelativeVirtualPathStr = (string)(System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"]);
  
  // Search text is used only when it comes from the DepartmentsSearch box; other control names add
  // no search condition.
  if (MiscUtils.IsValueSelected(searchText)) 
  {
	  if (fromSearchControl == "DepartmentsSearch")
	  {
		  wSearch = searchText;
		    
		  if (searchText.StartsWith("..."))
			    wSearch = searchText.Substring(3, searchText.Length - 3);
		  if (searchText.EndsWith("..."))
			    wSearch = searchText.Substring(0, searchText.Length - 3);
		  wSearch = wSearch.Trim();

		    if (MiscUtils.IsValueSelected(searchText)) 
        {   
          WhereClause search = new WhereClause();
				  // In word-start mode, a Name passes if it starts with the term, or if it
				  // contains the separator string followed by the term. Any other mode uses a
				  // plain Contains.
				  if(StringUtils.InvariantLCase(AutoTypeAheadSearch) .Equals("wordsstartingwithsearchstring")) {
						search.iOR(BaseDepartmentsTable.Name, BaseFilter.ComparisonOperator.Starts_With, wSearch, true, false);
						search.iOR(BaseDepartmentsTable.Name, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators  + wSearch, true, false);
				  // search anywhere in string
				  } else {
						search.iOR(BaseDepartmentsTable.Name, BaseFilter.ComparisonOperator.Contains, wSearch, true, false);
				  }
				  wc.iAND(search);
		    }
	  }
  }
  
  // The session key is the session ID, then the virtual path stored by SaveControlsToSession_Ajax,
  // then "NameFilter_Ajax".
  string tempNameFilter = (string)(System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativeVirtualPathStr + "NameFilter_Ajax"]);
  if (MiscUtils.IsValueSelected(tempNameFilter)) 
  {
    wc.iAND(BaseDepartmentsTable.Name, BaseFilter.ComparisonOperator.EqualsTo, tempNameFilter, false, false);
  }
	
  return wc;
}

/// <summary>
/// Returns up to count suggestions for the typed prefix. It reads matching records page by page and
/// formats each one through FormatSuggestions.
/// </summary>
public virtual string[] GetAutoCompletionList_DepartmentsSearch(string prefixText, int count)
{
  System.Collections.ArrayList itemList = new System.Collections.ArrayList();
  int recordCounter = 0;
  WhereClause wc;
  OrderBy orderBy = null;
  
  wc = CreateWhereClause(prefixText, "DepartmentsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
  
  // Reads at most 5 pages of 100 records, so no more than 500 records are scanned however few
  // suggestions they produce.
  while (itemList.Count < count && recordCounter < 5)
	{
    // recordCounter is passed as the page index, so the loop reads records 0–99, then 100–199, and
    // so on.
    DepartmentsRecord[] recordList = BaseDepartmentsTable.GetRecords(wc, orderBy, recordCounter, 100);
    string item = "";
    
    foreach (DepartmentsRecord rec in recordList)
    {
      if (itemList.Count >= count)
      {
        break;
      }

      item = rec.Format(BaseDepartmentsTable.Name);

      // Keeps only names that contain the prefix, compared in upper case under the current
      // culture. FormatSuggestions relies on finding this match.
      if (item != null && item.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
      {
			  // FormatSuggestions adds to itemList itself, and its return value is not needed
			  // here.
			  bool bFoundResult = FormatSuggestions(prefixText, item, 50,
			  "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", itemList);      
      }
    }

    // A page with fewer than 100 records is the last one, so reading stops there.
    if (recordList.Length < 100)
    {
      break;
    }

    recordCounter += 1;
  }

  // The items are sorted as quoted strings, and itemList holds each one only once.
  itemList.Sort();
  
  string[] items = new string [itemList.Count];
	System.Array.Copy(itemList.ToArray(), items, itemList.Count);
  return items;
}

/// <summary>
/// Cuts resultItem to at most about columnLength characters around the match, marks the cuts with
/// "...", keeps only the line that holds the match, and adds the quoted result to resultList unless
/// it is already there. Example: prefix "eng", item "Software Engineering", 50 columns, word-start
/// mode, display at beginning: the separator match is at 8, so the result is "\"... Engineering\"".
/// </summary>
public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, 
  string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators,
  System.Collections.ArrayList resultList)
{
  // Start of the prefix in the item, ignoring case, such as 9 in "Software Engineering" for "eng".
  int matchedIdx = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
  string resultStr = null;
  bool bFoundResult = false;
  bool bAdded = false;
  
  // In word-start mode, a match that is not at position 0 must follow a word separator to count.
  if ( (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) && 
		matchedIdx != 0) 
  {
	// The regex is the separator followed by the escaped prefix. Its match index points at the
	// separator character, such as the space at 8 in "Software Engineering".
	Regex wsWithSearchStr = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
	if (wsWithSearchStr.IsMatch(resultItem))
	{
		matchedIdx = wsWithSearchStr.Match(resultItem).Index;
		bFoundResult = true;
	}
	// When the separator is not a space, \S* extends the match back over the non-space characters
	// before it. In "Sales/Engineering" with "eng", matchedIdx becomes 0, so the whole item is
	// shown from its start.
	if (resultItem[matchedIdx].ToString() != " " )
	{
		  Regex wsWithPattern = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);	
		  if ( wsWithPattern.IsMatch(resultItem))
		  {
			  matchedIdx = wsWithPattern.Match(resultItem).Index;
			  bFoundResult = true;
		  }
	}
  }
  // A match at position 0, a word-start match, or anywhere-in-string mode produces a suggestion.
  // Otherwise nothing is added and the method returns false.
  if (matchedIdx == 0 || bFoundResult || 
	StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
  {
	  // Shows text starting at the match. Anywhere-in-string mode first moves the start back to
	  // the beginning of the word that holds the match.
	  if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
	  {
		  Regex rgx = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
		  if ( StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") &&
			rgx.IsMatch(resultItem))
		  {
			  matchedIdx = rgx.Match(resultItem).Index;
			  bFoundResult = true;
		  }
	  
		  // The rest of the item fits: 20 - 8 = 12 ≤ 50, so "Software Engineering" matched at 8
		  // becomes "... Engineering".
		  if (resultItem.Length - matchedIdx <= columnLength)
		  {
			if (matchedIdx == 0)
				resultStr = resultItem;
			else
				resultStr = "..." + resultItem.Substring(matchedIdx, resultItem.Length - matchedIdx);
		  }
		  else if (matchedIdx == 0)
		  {
			// The match is at the start but the item is too long: 47 characters plus "..." make
			// exactly 50.
			resultStr = resultItem.Substring(matchedIdx, columnLength - 3) + "..."; 
		  }
		  else
		  {
			  // Cut on both sides: 44 characters between two "..." marks make 50.
			  resultStr = "..." + resultItem.Substring(matchedIdx, columnLength - 6) + "...";
		  }
	  }
	  else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
	  {
		  // Centres the match. Example with 50 columns and an 80-character item matched at 40: 40
		  // + 3 ≠ 50, 80 - 40 ≥ 25 and 40 > 25, so the result is "..." + characters 15–64 + "...".
		  int halfColumnLength = columnLength/2;

		  if ( resultItem.Length <= columnLength)
		  {
			resultStr = resultItem;
		  }
		  else if (matchedIdx + prefixText.Length == columnLength)
		  {
			  resultStr = resultItem.Substring(0, columnLength) + "...";
		  }
		  else if ( resultItem.Length - matchedIdx < halfColumnLength)
		  {
			resultStr = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
		  }
		  else if (matchedIdx <= halfColumnLength)
		  {
			resultStr = resultItem.Substring(0, columnLength) + "...";
		  }
		  else
		  {
			  resultStr = "..." + resultItem.Substring(matchedIdx - halfColumnLength, columnLength) + "...";
		  }
	  }
	  else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
	  {
		  // Ends the text at the first whitespace after the matched prefix. For "Human Resources
		  // Department" with "res" from index 5, the match ends at 9, the next space is at 15, and
		  // the result is "Human Resources...".
		  Regex wsRgx = new Regex("\\s", RegexOptions.IgnoreCase);
		  int matchEnd = resultItem.IndexOf(prefixText, Math.Max(matchedIdx, 0), StringComparison.CurrentCultureIgnoreCase);
		  matchEnd = (matchEnd < 0) ? matchedIdx + 1 : matchEnd + prefixText.Length;
		  if (wsRgx.IsMatch(resultItem, matchEnd))
			  matchedIdx = wsRgx.Match(resultItem, matchEnd).Index;
		  else
			  matchedIdx = resultItem.Length;
		  // matchedIdx is now the cut position, held within the item's length.
		  if (matchedIdx > resultItem.Length)
				matchedIdx = resultItem.Length;
		  if (matchedIdx <= columnLength)
		  {
			if(matchedIdx == resultItem.Length)
				resultStr = resultItem.Substring(0, matchedIdx);
			else
				resultStr = resultItem.Substring(0, matchedIdx) + "...";
		  }
		  else if (matchedIdx == resultItem.Length)
		  {
			resultStr = "..." + resultItem.Substring(matchedIdx - (columnLength - 3), columnLength - 3);
		  }
		  else
		  {
			  resultStr = "..." + resultItem.Substring(matchedIdx - (columnLength - 6), columnLength - 6) + "...";
		  }
	  }   
	  int nextNewLineIdx;
	  int prevNewLineIdx;
	  // The newline handling below keeps only the line that holds the match. It runs after the
	  // truncation above, on the shortened text.
	  int searchStrIdx = resultStr.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);

	  Regex rgxNxtNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
	  nextNewLineIdx = -1;
	  // Cuts at the first newline after the match, keeping a trailing "..." when the text had one.
	  if (rgxNxtNewLine.IsMatch(resultStr, searchStrIdx))
		  nextNewLineIdx = rgxNxtNewLine.Match(resultStr, searchStrIdx).Index;
	  if (nextNewLineIdx > -1)
	  {
		  if (resultStr.EndsWith("..."))
			resultStr = resultStr.Substring(0, nextNewLineIdx) + "...";
		  else
			resultStr = resultStr.Substring(0, nextNewLineIdx);
	  }

      Regex rgxPrevNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
	  prevNewLineIdx = -1;
	  // A right-to-left regex started at the match finds the nearest newline before it. Everything
	  // up to and including that newline is dropped, and a leading "..." is kept.
	  if (rgxPrevNewLine.IsMatch(resultStr, searchStrIdx))
		  prevNewLineIdx = rgxPrevNewLine.Match(resultStr, searchStrIdx).Index;
	  if (prevNewLineIdx > -1)
	  {
		  if (resultStr.StartsWith("..."))
			resultStr = "..." + resultStr.Substring(prevNewLineIdx + rgxPrevNewLine.Match(resultStr, searchStrIdx).Length);
		  else
			resultStr = resultStr.Substring(prevNewLineIdx + rgxPrevNewLine.Match(resultStr, searchStrIdx).Length);
	  }


    // Results are stored wrapped in double quotes, and that quoted form is also what the duplicate
    // check uses.
    if (resultStr != null && !resultList.Contains("\"" + resultStr + "\""))      
    {
		resultList.Add("\"" + resultStr + "\"");
		bAdded = true;
	}
  }
  return bAdded;
}

protected virtual void GetPageSize()
{
  // Retrieve the PageSize if needed. 
  // This function needs to be called on each Update.
  if ( this.DepartmentsPagination.PageSize.Text.Length > 0 ) { 
  }
}

/// <summary>
/// Puts pending new rows at the front of DataSource: unsaved new rows still visible in the
/// repeater, plus AddNewRecord fresh blank records. Their UI data goes at the front of UIData in
/// the same order.
/// </summary>
protected virtual void AddNewRecords()
{
  System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();
  System.Collections.Generic.List<System.Collections.Hashtable> recUIData = new System.Collections.Generic.List<System.Collections.Hashtable>();
  // After a save or refresh (ResetData), unsaved rows on screen are dropped instead of carried
  // over.
  if (!this.ResetData) {
      Repeater rep = (Repeater)this.FindControl("DepartmentsTableControlRepeater");
      if (rep == null)
			{
				return;
			}

      // Loop through all rows in the table
      foreach (RepeaterItem repItem in rep.Items)
      {
        // Collect the values of the new rows that have not been saved yet.
        DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)repItem.FindControl("DepartmentsTableControlRow");
        if (recControl.Visible && recControl.IsNewRecord) {
          DepartmentsRecord rec = new DepartmentsRecord();
              
          // Only a non-empty Name is parsed into the new record, so an empty box leaves the record
          // blank.
          if (recControl.Name.Text != "") {
            rec.Parse(recControl.Name.Text, BaseDepartmentsTable.Name);
          }
          recUIData.Add(recControl.PreservedUIData());
          
          newRecordList.Add(rec);
        }
      }
  }
  
  // Add any new record to the list.  
	for (int count = 1; count <= this.AddNewRecord; count++) {
		// Each blank record goes to index 0, ahead of the unsaved rows, and an empty Hashtable is
		// added alongside it so UIData stays aligned with the records.
		newRecordList.Insert(0, new DepartmentsRecord());
        recUIData.Insert(0, new System.Collections.Hashtable());
	}
  // The request is used up here, so a later LoadData call does not add the rows again.
  this.AddNewRecord = 0;

      // Finally , add any new records to the DataSource.
  if (newRecordList.Count > 0) {
    // New rows go before the loaded records, keeping the same order as the UIData inserted below.
    System.Collections.ArrayList finalList = new System.Collections.ArrayList(this.DataSource);
    finalList.InsertRange(0, newRecordList);
		
          // Convert the finalList to an array and store it in the DataSource.
      this.DataSource = (DepartmentsRecord[])(finalList.ToArray(typeof(DepartmentsRecord)));
  }
  if (recUIData.Count > 0)
        UIData.InsertRange(0, recUIData);
}

/// <summary>
/// Appends the row's ID in brackets, separated by commas. Deleting rows 5 and then 9 gives
/// "[5],[9]". New rows have no stored record, so they are skipped.
/// </summary>
public void AddToDeletedRecordIds(DepartmentsTableControlRow rec)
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
/// Checks membership by substring search on the bracketed ID. The brackets keep "[1]" from matching
/// inside "[12]".
/// </summary>
protected virtual bool InDeletedRecordIds(DepartmentsTableControlRow rec)
{
  if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
    return false;
  }

  return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
}

string _DeletedRecordIds;
public string DeletedRecordIds
{
  get {
      return this._DeletedRecordIds;
  }
  set {
      this._DeletedRecordIds = value;
  }
}

public virtual void SetNameLabel()
{
}

public virtual void SetNameLabel1()
{
}

public virtual void SetDepartmentsSearch()
{
}

public virtual void SetNameFilter()
{
  // Rebuilds the filter with at most 500 values and keeps the current selection, taken from the
  // control or else from session.
  PopulateNameFilter(MiscUtils.GetSelectedValue(this.NameFilter, GetFromSession(this.NameFilter)), 500);
}

/// <summary>
/// Rebuilds the Name filter list: an "All" item with value "--ANY--", then Name values from the
/// database in ascending order. The selected value is restored at the end.
/// </summary>
protected virtual void PopulateNameFilter(string selectedValue, int maxItems)
{
  // setup the control by first clearing the items
  this.NameFilter.Items.Clear();

  // retrieve the current search criteria if any
  WhereClause wc = this.CreateWhereClause_NameFilter();
              
  // The "All" entry always sits at index 0, above the values from the database.
  this.NameFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));

  // create the sort order for the values
  OrderBy orderBy = new OrderBy(false, true);
  orderBy.Add(BaseDepartmentsTable.Name, OrderByItem.OrderDir.Asc);

  // Retrieve the values from the database according to the where clause and order by criterias.
  string[] values = BaseDepartmentsTable.GetValues(BaseDepartmentsTable.Name, wc, orderBy, maxItems);
  // Populate the control  
  foreach(string itemVal in values)
  {
	string title = itemVal;
	// Boolean columns show their raw value. Other values are formatted for display, while the raw
	// value stays the item's value.
	if(DepartmentsTable.Name.IsColumnValueTypeBoolean())
	{
		title = itemVal;
	}
	else
	{
		title = (string)(DepartmentsTable.Name.Format(itemVal));
	}
    ListItem listItem = new ListItem(title, itemVal);
    this.NameFilter.Items.Add(listItem);
  }

  // The selection is restored after the items exist, because the list was cleared above.
  MiscUtils.SetSelectedValue(NameFilter, selectedValue);
}

/// <summary>
/// Returns an empty clause, so the filter list is drawn from all department rows.
/// </summary>
public virtual WhereClause CreateWhereClause_NameFilter()
{
  WhereClause wc = new WhereClause();

  return wc;
}

/// <summary>
/// Reloads and binds only when something changed: a page refresh, DataChanged or ResetData, and no
/// error already on the page. Errors are shown as a script alert instead of being thrown.
/// </summary>
protected virtual void Control_PreRender(object sender, System.EventArgs e)
{

   try {
       
    // Loading and binding run inside one transaction, which the finally block always ends.
    DbUtils.StartTransaction();

    // Tell all data-bound controls to perform databinding unless the event performed was page_prerender (when we also have page_refresh event)
    
            this.RegisterPostback();

        	if (! this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                                            this.DataChanged || 
                                            this.ResetData))
					{
	      // Checked before LoadData, because AddNewRecords sets AddNewRecord back to 0.
	      bool prevAdd = (AddNewRecord > 0);
              
          this.LoadData();
          this.DataBind();
	      if (prevAdd)
	      this.SetFocusToAddedRow();
					}
			
  } catch (Exception ex) {
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
    DbUtils.EndTransaction();
  }
}

/// <summary>
/// Moves focus to the first visible, editable control on the first new row. It refreshes
/// UpdatePanel1 so a partial postback carries the focus change.
/// </summary>
protected virtual void SetFocusToAddedRow()
{
  // give focus to the first non-readonly textbox on the newly added row
  Repeater rep = (Repeater)this.FindControl("DepartmentsTableControlRepeater");

  if (rep == null || rep.Items.Count == 0)
  {
    return;
  }

  foreach (RepeaterItem repItem in rep.Items)
  {
    // Focus scripts are loaded for every row visited up to and including the first new row.
    this.Page.LoadFocusScripts(repItem);
    DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)repItem.FindControl("DepartmentsTableControlRow");
    if ( recControl.IsNewRecord)  
    {
      // go through all the controls on the row and find the first one that can be focused. 
      foreach (Control cntrl in recControl.Controls)
      {
        if (cntrl.Visible && 
          this.Page.IsControlEditable(cntrl,false))
        {
          cntrl.Focus();
          
          UpdatePanel up = (UpdatePanel)(Page.FindControlRecursively("UpdatePanel1"));
          if (up != null)
          {        
            up.Update();    
          }
          return;
        }
      }
      // Stops at the first new row, even when none of its controls can take focus.
      return;
    }
  }
}

/// <summary>
/// Saves the search text, filter value, sort XML, page index and size, and deleted IDs to session.
/// Control_Init reads these back on the next first load.
/// </summary>
protected override void SaveControlsToSession()
{
  // Save filter controls to values to session.
  base.SaveControlsToSession();

  // Save Department Search to Session
  this.SaveToSession(this.DepartmentsSearch, this.DepartmentsSearch.Text);
  
  // Save NameFilter to the session
  this.SaveToSession(this.NameFilter, this.NameFilter.SelectedValue);
	  
  // Save column sorting values.
  if (this.CurrentSortOrder != null)
    this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
  
  // save paging information
  this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
  this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
        
  // Save the deleted record ids
  this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
    
}

/// <summary>
/// Stores the values the auto-completion WHERE clause needs, plus the page's virtual path that
/// forms part of the filter's session key.
/// </summary>
protected void SaveControlsToSession_Ajax()
{
  // Save search controls to values to session.
  
  // Save Department Search to Session
  this.SaveToSession("DepartmentsSearch_Ajax", this.DepartmentsSearch.Text);
	  
  // Save NameFilter to the session
  this.SaveToSession("NameFilter_Ajax", this.NameFilter.SelectedValue);
  
  // Save page virtual path of Control which is currently selected
  System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
}

/// <summary>
/// Removes every entry that SaveControlsToSession writes. It is called from Control_Init once those
/// entries have been read.
/// </summary>
protected override void ClearControlsFromSession()
{
  base.ClearControlsFromSession();

  // Clear filter controls values from session.
    
  // Remove DepartmentsSearch from the Session
  this.RemoveFromSession(this.DepartmentsSearch);
        
  // Remove sorting from the session
  this.RemoveFromSession(this, "Order_By");
  
  // Remove paging information from the session
  this.RemoveFromSession(this, "Page_Index");
  this.RemoveFromSession(this, "Page_Size");
  
  // Remove NameFilter from the Session
  this.RemoveFromSession(this.NameFilter);

  // Remove deleted record ids
  this.RemoveFromSession(this, "DeletedRecordIds");
}

/// <summary>
/// Restores sort, paging and deleted IDs saved by SaveViewState. Missing sort XML falls back to a
/// default OrderBy.
/// </summary>
protected override void LoadViewState(object savedState)
{
    base.LoadViewState(savedState);

  string orderByStr = (string)ViewState["DepartmentsTableControl_OrderBy"];
  
  if (orderByStr != null && orderByStr.Length > 0)
    this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
  else
    this.CurrentSortOrder = new OrderBy(true, true);

  if (ViewState["Page_Index"] != null)
    this.PageIndex = (int)ViewState["Page_Index"];

  if (ViewState["Page_Size"] != null)
    this.PageSize = (int)ViewState["Page_Size"];
    
  // Keeping deleted IDs across postbacks lets rows deleted earlier stay hidden until Save.
  this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
}
    
/// <summary>
/// The values are written to ViewState before base.SaveViewState runs, so they are part of the
/// state it returns.
/// </summary>
protected override object SaveViewState()
{
  if (this.CurrentSortOrder != null)
    ViewState["DepartmentsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

  ViewState["Page_Index"] = this.PageIndex;
  ViewState["Page_Size"] = this.PageSize;
          
  ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
    
    return(base.SaveViewState());
}

#region Event Handlers
 // These event handlers call the virtual method of the base class so that the 
// developer can override the methods in this user control instead of having
// to define custom event handlers.

public virtual void DepartmentsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
{
    try {
    
          // Like the other paging handlers, this only changes state and sets DataChanged;
          // Control_PreRender does the reload.
          this.PageIndex = 0;
          this.DataChanged = true;
        
  } catch (Exception ex) {
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
  }
}
    
public virtual void DepartmentsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
{
    try {
    
          // LoadData reads this flag and moves to TotalPages - 1 once the record count is known.
          this.DisplayLastPage = true;
          this.DataChanged = true;
        
  } catch (Exception ex) {
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
  }
}
    
public virtual void DepartmentsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
{
    try {
    
          // No upper bound here. LoadData clamps an index past the end to the last page.
          this.PageIndex = this.PageIndex + 1;
          this.DataChanged = true;
        
  } catch (Exception ex) {
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
  }
}
    
public virtual void DepartmentsPagination_PageSizeButton_Click(object sender, EventArgs args)
{
    try {
    
          this.DataChanged = true;
          // Both values come from text boxes. Non-numeric input throws and is reported as an
          // alert. The page box counts from 1, so "3" becomes index 2, and LoadData clamps the
          // result.
          this.PageSize = System.Convert.ToInt32(this.DepartmentsPagination.PageSize.Text);
          this.PageIndex = System.Convert.ToInt32(this.DepartmentsPagination.CurrentPage.Text) - 1;
        
  } catch (Exception ex) {
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
  }
}
    
public virtual void DepartmentsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
{
    try {
    
        if (this.PageIndex > 0)
        {
          this.PageIndex = this.PageIndex - 1;
          this.DataChanged = true;
        }
        
  } catch (Exception ex) {
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
  }
}
    
public virtual void NameLabel1_Click(object sender, System.EventArgs args)
{
  
   
        // Clicking the Name header sorts ascending by Name alone when Name is not in the sort
        // order yet. Otherwise it reverses Name's direction.
        OrderByItem sd = this.CurrentSortOrder.Find(DepartmentsTable.Name);
        if (sd == null)
        {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(DepartmentsTable.Name, OrderByItem.OrderDir.Asc);
        }
        else
        {
          sd.Reverse();
        }
        
        this.DataChanged = true;
    
}
    
public virtual void DepartmentsAddButton_Click(object sender, ImageClickEventArgs args)
{
    try {
    
        DbUtils.StartTransaction();

        // Asks for one blank row. LoadData switches to insert mode, and PreRender then focuses the
        // new row.
        this.AddNewRecord = 1;
        this.DataChanged = true;
      this.Page.CommitTransaction(sender);
        
  } catch (Exception ex) {
    Page.RollBackTransaction(sender);
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
    DbUtils.EndTransaction();
  }
}
    
public virtual void DepartmentsDeleteButton_Click(object sender, ImageClickEventArgs args)
{
    try {
    
        DbUtils.StartTransaction();

        // Only queues the deletion by hiding the rows and recording their IDs. The database rows
        // are removed when Save runs SaveData. It is skipped when the page reports a refresh.
        if(! this.Page.IsPageRefresh)
        {
          this.DeleteSelectedRecords(true);
        }
      this.Page.CommitTransaction(sender);
        
  } catch (Exception ex) {
    Page.RollBackTransaction(sender);
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
    DbUtils.EndTransaction();
  }
}
    
public virtual void DepartmentsEditButton_Click(object sender, ImageClickEventArgs args)
{
    // {PK} is a placeholder that EvaluateExpressions fills from the selected row. With no row
    // selected it throws, and no redirect happens.
    string url = "../Departments/EditDepartments.aspx?Departments={PK}";
	bool shouldRedirect = true;
	string argStr = "";
	string errorMessage = null;
	
	    try {
    
	       DbUtils.StartTransaction();
 
		   		
		url = this.ModifyRedirectUrl(url, argStr, false);
		url = Page.ModifyRedirectUrl(url, argStr, false);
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
	// The redirect happens after the transaction has ended and outside the try. The exception
	// Response.Redirect raises to end the response is therefore not reported as an error.
	if (shouldRedirect) {
		
		Page.ShouldSaveControlsToSession = true;
		    Page.Response.Redirect(url);
  	
	}
	else if (errorMessage != null) {
		Page.ShouldSaveControlsToSession = true;
		Page.CloseWindow(true);
	}
}
    
public virtual void DepartmentsRefreshButton_Click(object sender, ImageClickEventArgs args)
{
    try {
    
        // Reload the page 
        
          DepartmentsTableControl control = (DepartmentsTableControl)Page.FindControlRecursively("DepartmentsTableControl");
          
          // The flag is set on the control found by ID "DepartmentsTableControl". Clearing its
          // deleted IDs brings hidden rows back, and ResetData drops unsaved new rows on reload.
          control.ResetData = true;
          control.RemoveFromSession(control, "DeletedRecordIds");
          control.DeletedRecordIds = null;
        
  } catch (Exception ex) {
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
  }
}
    
public virtual void DepartmentsResetButton_Click(object sender, ImageClickEventArgs args)
{
    try {
    
          // Clears the search box and filter and restores the sort order. The page index is not
          // touched in this handler.
          this.NameFilter.ClearSelection();
          this.DepartmentsSearch.Text = "";
        
        // reset the sorting options.
        this.CurrentSortOrder.Reset();
  if (InSession(this, "Order_By"))
    this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
  else
    this.CurrentSortOrder = new OrderBy(true, true);
    
        
          this.DataChanged = true;
        
  } catch (Exception ex) {
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
  }
}
    
public virtual void DepartmentsSaveButton_Click(object sender, ImageClickEventArgs args)
{
    try {
    
        DbUtils.StartTransaction();

        // Saving is skipped on a page refresh, but the commit and the reset of row flags below
        // still run.
        if(! this.Page.IsPageRefresh)
        {
          this.SaveData();
        }
      this.Page.CommitTransaction(sender);
          
          foreach(DepartmentsTableControlRow recControl in this.GetRecordControls())
          {
            recControl.IsNewRecord = false;
          }
            
          this.DeletedRecordIds = null;
        
  } catch (Exception ex) {
    Page.RollBackTransaction(sender);
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
    DbUtils.EndTransaction();
  }
}
    
public virtual void DepartmentsSearchButton_Click(object sender, EventArgs args)
{
    try {
    
        
          this.DataChanged = true;
        
  } catch (Exception ex) {
    Page.ErrorOnPage = true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    
  }
}
    
protected virtual void NameFilter_SelectedIndexChanged(object sender, EventArgs args)
{
   
        this.DataChanged = true;
    
}

#endregion

#region public properties

/// <summary>
/// Preserved user entries, one Hashtable per row, in the same order as DataSource. DataBind hands
/// each one to the matching row.
/// </summary>
System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>();
public System.Collections.Generic.List<System.Collections.Hashtable> UIData
{
    get {
        return this._UIData;
    }
    set {
        this._UIData = value;
    }
}

int _PageSize;
public int PageSize
{
  get {
    return this._PageSize;
  }
  set {
    this._PageSize = value;
  }
}

int _PageIndex;
public int PageIndex
{
  get {
    return this._PageIndex;
  }
  set {
    this._PageIndex = value;
  }
}

int _TotalRecords;
public int TotalRecords
{
  get {
    return this._TotalRecords ;
  }
  set {
    // Recomputes TotalPages only when PageSize is above 0, so PageSize must be set first. Example:
    // 25 records at 10 per page gives Ceiling(2.5) = 3 pages.
    if (this.PageSize > 0)
      this.TotalPages = Convert.ToInt32(System.Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
    
     this._TotalRecords  = value;
  }
}

int _TotalPages;
public int TotalPages
{
  get {
    return this._TotalPages ;
  }
  set {
     this._TotalPages  = value;
  }
}

/// <summary>
/// Not written to view state, so it affects only the request in which the Last Page button set it.
/// </summary>
bool _DisplayLastPage;
public bool DisplayLastPage
{
  get {
    return this._DisplayLastPage ;
  }
  set {
     this._DisplayLastPage  = value;
  }
}

/// <summary>
/// Set by handlers and read in Control_PreRender to decide whether to reload. It starts false on
/// each request.
/// </summary>
bool _DataChanged = false;
public bool DataChanged
{
  get {
    return this._DataChanged ;
  }
  set {
     this._DataChanged  = value;
  }
}

/// <summary>
/// Set after saves, refreshes and immediate deletes. It forces a reload and makes AddNewRecords
/// drop unsaved rows that are still on screen.
/// </summary>
bool _ResetData = false;
public bool ResetData
{
  get {
    return this._ResetData ;
  }
  set {
     this._ResetData  = value;
  }
}

/// <summary>
/// Number of blank rows to add at the top on the next LoadData. AddNewRecords sets it back to 0.
/// </summary>
int _AddNewRecord = 0;
public int AddNewRecord
{
  get {
    return this._AddNewRecord;
  }
  set {
    this._AddNewRecord= value;
  }
}

OrderBy _CurrentSortOrder;
public OrderBy CurrentSortOrder
{
  get {
    return this._CurrentSortOrder;
  }
  set {
    this._CurrentSortOrder= value;
  }
}

/// <summary>
/// Records for the current page. It stays null until LoadData runs, and DataBind does nothing while
/// it is null.
/// </summary>
DepartmentsRecord[] _DataSource = null;
public DepartmentsRecord[] DataSource
{
  get {
    return this._DataSource;
  }
  set {
    this._DataSource = value;
  }
}


#endregion

#region public control properties

/// <summary>
/// Each control property searches the child controls by ID on every access and casts the result to
/// the expected type.
/// </summary>
public ImageButton DepartmentsAddButton {
  get {
    return (ImageButton) ( MiscUtils.FindControlRecursively(this, "DepartmentsAddButton"));
  }
}
  
public ImageButton DepartmentsDeleteButton {
  get {
    return (ImageButton) ( MiscUtils.FindControlRecursively(this, "DepartmentsDeleteButton"));
  }
}
  
public ImageButton DepartmentsEditButton {
  get {
    return (ImageButton) ( MiscUtils.FindControlRecursively(this, "DepartmentsEditButton"));
  }
}
  
public IPagination DepartmentsPagination {
  get {
    return (IPagination) ( MiscUtils.FindControlRecursively(this, "DepartmentsPagination"));
  }
}
  
public ImageButton DepartmentsRefreshButton {
  get {
    return (ImageButton) ( MiscUtils.FindControlRecursively(this, "DepartmentsRefreshButton"));
  }
}
  
public ImageButton DepartmentsResetButton {
  get {
    return (ImageButton) ( MiscUtils.FindControlRecursively(this, "DepartmentsResetButton"));
  }
}
  
public ImageButton DepartmentsSaveButton {
  get {
    return (ImageButton) ( MiscUtils.FindControlRecursively(this, "DepartmentsSaveButton"));
  }
}
  
public TextBox DepartmentsSearch {
  get {
    return (TextBox) ( MiscUtils.FindControlRecursively(this, "DepartmentsSearch"));
  }
}
  
public IThemeButton DepartmentsSearchButton {
  get {
    return (IThemeButton) ( MiscUtils.FindControlRecursively(this, "DepartmentsSearchButton"));
  }
}
  
public Literal DepartmentsTitle {
  get {
    return (Literal) ( MiscUtils.FindControlRecursively(this, "DepartmentsTitle"));
  }
}
  
public CheckBox DepartmentsToggleAll {
  get {
    return (CheckBox) ( MiscUtils.FindControlRecursively(this, "DepartmentsToggleAll"));
  }
}
  
public DropDownList NameFilter {
  get {
    return (DropDownList) ( MiscUtils.FindControlRecursively(this, "NameFilter"));
  }
}
  
public Literal NameLabel {
  get {
    return (Literal) ( MiscUtils.FindControlRecursively(this, "NameLabel"));
  }
}
  
public LinkButton NameLabel1 {
  get {
    return (LinkButton) ( MiscUtils.FindControlRecursively(this, "NameLabel1"));
  }
}
  
#endregion

#region public properties ( ControlGroups)


#endregion

// Special formula methods
#region Formulas


#endregion

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		// Passes the URL to the page's expression evaluation, giving this control as the context
		// for its placeholders.
		return Page.EvaluateExpressions(url, arg, bEncrypt, this);
	}

    
	/// <summary>
	/// When the URL or argument has parameters for this control, it fills them from the first
	/// selected row. It throws when no row is selected and the URL holds a "{". Otherwise it
	/// returns the URL unchanged.
	/// </summary>
	public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
	{
		bool needToProcess = AreAnyUrlParametersForMe(url, arg);
		if (needToProcess)
		{
			DepartmentsTableControlRow recCtl = this.GetSelectedRecordControl();
			if (recCtl == null && url.IndexOf("{") >= 0)
			{
				// There is no record selected
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
			}
      
			DepartmentsRecord rec = null;
      
			if (recCtl != null)	{
				rec = recCtl.GetRecord();
			}
			return EvaluateExpressions(url, arg, rec, bEncrypt);
		}
		return url;
	}


#region Helper Functions

/// <summary>
/// Position of the first checked row in repeater order, or -1 when none is checked.
/// </summary>
public virtual int GetSelectedRecordIndex()
{
  int counter = 0;
  foreach (DepartmentsTableControlRow recCtl in this.GetRecordControls())
  {
    if (recCtl.DepartmentsRecordRowSelection.Checked)
    {
      return counter;      
    }
    counter += 1;
  }
  return -1;
}

/// <summary>
/// The first checked row, or null when no row is checked.
/// </summary>
public virtual DepartmentsTableControlRow GetSelectedRecordControl()
{
  DepartmentsTableControlRow[] selectedList = this.GetSelectedRecordControls();
  if (selectedList.Length == 0)
  {
    return null;
  }
  else
  {
    return selectedList[0];
  }
}

public virtual DepartmentsTableControlRow[] GetSelectedRecordControls()
{
  ArrayList selectedList = new ArrayList(25);
  foreach (DepartmentsTableControlRow recControl in this.GetRecordControls())
  {
      if (recControl.DepartmentsRecordRowSelection.Checked)
      {
        selectedList.Add(recControl);
      }
  }
  return (DepartmentsTableControlRow[])selectedList.ToArray(typeof(DepartmentsTableControlRow));
}

/// <summary>
/// Throws when nothing is selected. Deferred mode hides the selected rows, unchecks them and queues
/// stored rows' IDs for SaveData. Immediate mode deletes each row now and forces a reload.
/// </summary>
public virtual void DeleteSelectedRecords(bool deferDeletion)
{
  DepartmentsTableControlRow[] recList = this.GetSelectedRecordControls();
  if (recList.Length == 0)
  {
    // Localization.
    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
  }
  
  foreach (DepartmentsTableControlRow recCtl in recList)
  {
    if (deferDeletion)
    {
      if (!recCtl.IsNewRecord)
      {
        this.AddToDeletedRecordIds(recCtl);
      }
      recCtl.Visible = false;
      
      recCtl.DepartmentsRecordRowSelection.Checked = false;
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
/// One row control per repeater item, in display order. It returns null when the repeater is not
/// found.
/// </summary>
public DepartmentsTableControlRow[] GetRecordControls()
{
  ArrayList recList = new ArrayList();
  
  Repeater rep = (Repeater)this.FindControl("DepartmentsTableControlRepeater");
	if (rep == null)
	{
		return null;
	}
  foreach (RepeaterItem repItem in rep.Items)
  {
    DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)repItem.FindControl("DepartmentsTableControlRow");
    recList.Add(recControl);
  }

  return (DepartmentsTableControlRow[])recList.ToArray(typeof(DepartmentsTableControlRow));
}

/// <summary>
/// Hides the inherited Page property with a version typed as BaseApplicationPage, so its helpers
/// can be called without casting.
/// </summary>
public BaseApplicationPage Page
{
	get {
		return ((BaseApplicationPage)base.Page);
	}
}

#endregion
    
}

  
}
