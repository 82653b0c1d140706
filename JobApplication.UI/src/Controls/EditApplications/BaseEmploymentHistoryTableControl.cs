/*
 * Drives an editable, paged and sortable grid of employment-history rows that belong to the
 * applicant shown in the page's applications record control. On each request Control_Init restores
 * sort order, page size and page index from session, and LoadViewState then replaces them with the
 * values posted back. Control_Load wires the pagination, sort, add, delete and reset buttons,
 * whose handlers only change state such as PageIndex, CurrentSortOrder, AddNewRecord or
 * DeletedRecordIds and set DataChanged. Control_PreRender then opens a transaction, calls LoadData
 * to build DataSource and DataBind to push it into the repeater rows. Deleted rows are only hidden
 * and listed in DeletedRecordIds until SaveData deletes them and saves the visible rest.
 */
namespace JobApplication.UI.Controls.EditApplications {
  using System;
  using System.Web;
  using JobApplication.Data;
  using JobApplication.Business;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Collections;
  using System.Collections.Generic;
  using BaseClasses;
  using BaseClasses.Utils;
  using System.Data;
  using System.Data.Common;
  using BaseClasses.Data;
  using JobApplication;
  

  
  /// <summary>
  /// Holds paging, sort, pending-deletion and new-row state in the private fields of the
  /// SearchString region. Child controls are found by id through a recursive search on every
  /// property read, so a missing control gives null rather than an error at lookup time.
  /// </summary>
  public class BaseEmploymentHistoryTableControl : BaseApplicationTableControl {
    
    /// <summary>
    /// The three lifecycle handlers run in page order: Init restores state before ViewState loads,
    /// and PreRender loads and binds only after every click handler of the request has changed that
    /// state.
    /// </summary>
    public BaseEmploymentHistoryTableControl() {
      this.Init += new System.EventHandler(this.Control_Init);
      this.Load += new System.EventHandler(this.Control_Load);
      this.PreRender += new System.EventHandler(this.Control_PreRender);
    }
    
        // To customize, override this method in EmploymentHistoryTableControl.
    public virtual void LoadData() {
      // There are four outcomes: no parent record gives an empty array; a zero count also gives an
      // empty array; a pending add rebuilds the rows from the repeater so unsaved edits survive;
      // otherwise one page is queried. AddNewRecords then puts new rows in front.
      try {
        WhereClause wc = CreateWhereClause();
        // CreateWhereClause sets RunQuery to false when no parent applications record is found;
        // then only blank rows are shown, with no count query and no paging step.
        if (wc != null && !wc.RunQuery) {
          // initialize an empty array of records
          System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
          Type arrayType = typeof(EmploymentHistoryRecord);
          DataSource = (EmploymentHistoryRecord[])(alist.ToArray(arrayType));

          // The early return skips the paging block, so TotalRecords and TotalPages keep whatever
          // values they had before.
          AddNewRecords();
          
          return;
        }
        OrderBy orderBy = CreateOrderBy();
  
        this.GetPageSize();
        // The TotalRecords setter also recomputes TotalPages from PageSize, so PageSize must
        // already be set here; for example 23 records at size 10 give 3 pages.
        this.TotalRecords = BaseEmploymentHistoryTable.GetRecordCount(wc);
        // Clamps the page index. No pages or a negative index gives 0; a last-page request or an
        // index past the end gives the last page. For example, with 3 pages and PageIndex 5 the
        // index becomes 2. Because zero pages takes the first branch, the index never becomes -1.
        if (this.TotalPages <= 0 || this.PageIndex < 0) {
          this.PageIndex = 0;
        } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
          this.PageIndex = this.TotalPages - 1;
        }
        
        // An empty array rather than null is used here because DataBind returns early on a null
        // DataSource and would then skip the pagination labels.
        if (this.TotalRecords <= 0) { 
          // no records are returned by the query. Set the DataSource to the 'special' empty array
          System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
          Type arrayType = typeof(EmploymentHistoryRecord);
          DataSource = (EmploymentHistoryRecord[])(alist.ToArray(arrayType));
        } else if (this.AddNewRecord > 0) { 
          // The DataSource should include all the retrieved records plus a new record
          // save the data in the ui to the dataSource
          System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
          // During an add, the rows already shown are rebuilt from the repeater instead of being
          // queried again. GetUIData copies the typed values into the record, so unsaved edits
          // survive. New rows are skipped here because AddNewRecords collects them itself. The
          // UIData entries are added in the same order, so entry i matches DataSource[i].
          foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls()) {
            if (!recControl.IsNewRecord) {
              recControl.DataSource = recControl.GetRecord();
              recControl.GetUIData();
              alist.Add(recControl.DataSource);
              UIData.Add(recControl.PreservedUIData());
            }
          }
          Type arrayType = typeof(EmploymentHistoryRecord);
          DataSource = (EmploymentHistoryRecord[])(alist.ToArray(arrayType));
        } else {
          // the dataSource can be retrieved directly from the database.
          DataSource = BaseEmploymentHistoryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }
        // Runs on every path that reaches this point, after DataSource has been assigned, which
        // AddNewRecords needs because it copies the array.
        AddNewRecords();
        // reset the select/deselect all checkbox
        this.EmploymentHistoryToggleAll.Checked = false;
      } catch (Exception ex) {
        // Joins the outer and inner messages, so the alert raised by Control_PreRender's catch
        // shows both texts.
        string message = ex.Message;
         if (ex.InnerException != null) {
            message = message + " InnerException: " + ex.InnerException.Message;
         }
        throw new Exception(message, ex.InnerException);
       }
    }
  
    // To customize, override this method in EmploymentHistoryTableControl.
    public override void DataBind() {
      // Returns before binding rows when LoadData has not yet assigned DataSource.
      base.DataBind();
      
      // Make sure that the DataSource has been set.
      if (this.DataSource == null) {
        return;
      }
      
      // Uses the PageIndex, TotalPages and TotalRecords that LoadData has just settled.
      this.BindPaginationControls();

      // Get the DataList control.
      Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");
      
      if (rep == null) {
        return;
      }
     
      // set the DataSource and call DataBind
      rep.DataSource = this.DataSource;
      // The repeater makes one item per DataSource element in order, so the loop index below
      // matches the array index.
      rep.DataBind();
      //  ********************************************************************
      //  The next section of code iterates through the records in the 
      //  data list and fills out the formulas and Incremental Search controls ( if any ).
      //  ********************************************************************
      int index = 0;
      foreach (RepeaterItem repItem in rep.Items) {
        EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
        recControl.DataSource = this.DataSource[index];
        // UIData can be shorter than DataSource; for example, after a plain page query it holds
        // entries only for the new rows at the front. Rows without an entry get no preserved UI
        // data.
        if (UIData.Count > index) {
          recControl.PreviousUIData = UIData[index];
        }
        recControl.DataBind();
        // Rows whose id is in DeletedRecordIds stay hidden after every rebind, so a pending delete
        // stays invisible until SaveData runs.
        recControl.Visible = !this.InDeletedRecordIds(recControl);
        index += 1;
      }
      SetDateLeftLabel();
      SetDateStartedLabel();
      SetEmployerLocationLabel1();
      SetEmployerNameLabel1();
      SetJobTitleLabel();
                  
      this.SetFormulaControls();

    }
    
    /// <summary>
    /// Empty hook, called as the last step of DataBind.
    /// </summary>
    public virtual void SetFormulaControls() {
    }
    
    /// <summary>
    /// Empty hook, called first in Control_PreRender before any loading.
    /// </summary>
    public virtual void RegisterPostback() {
    }
    
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format) {
      // A null result gives an empty string. A non-null format goes through
      // BaseFormulaUtils.Format; otherwise ToString is used. The evaluator gets this control as
      // its caller and the given record as its data.
      FormulaEvaluator evaluator = new FormulaEvaluator();
      evaluator.DataSource = dataSourceForEvaluate;
      evaluator.CallingControl = this;
      object val = evaluator.Evaluate(formula);
      if (val == null) {
        return "";
      } else if (format != null) {
        return BaseFormulaUtils.Format(val, format);
      } else {
        return val.ToString();
      }
    }
    
    /// <summary>
    /// Evaluates with no record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula) {
      return this.EvaluateFormula(formula, null, null);
    }

    /// <summary>
    /// Evaluates against the given record with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate) {
      return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }
    
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual void ResetControl() {
      // Reset is called on the current order before it is replaced, so CurrentSortOrder must not
      // be null here. The saved session order is used when present, otherwise a new default order.
      // The page index then returns to the first page.
      this.CurrentSortOrder.Reset();
      if (InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      this.PageIndex = 0;
    }

    // To customize, override this method in EmploymentHistoryTableControl.
    protected virtual void BindPaginationControls() {
      // Bind the buttons for EmploymentHistoryTableControl pagination.
      this.EmploymentHistoryPagination.FirstPage.Enabled = !(this.PageIndex == 0);
      // With zero pages, PageIndex 0 differs from TotalPages - 1 (which is -1), so the comparison
      // alone would leave Last and Next enabled; the following lines turn them off.
      this.EmploymentHistoryPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0) { this.EmploymentHistoryPagination.LastPage.Enabled = false; }
      this.EmploymentHistoryPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0) { this.EmploymentHistoryPagination.NextPage.Enabled = false; }
      this.EmploymentHistoryPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

      // Bind the pagination labels.
      if (this.TotalPages > 0) {
        // Shows the page as 1-based; shows "0" when there are no pages.
        this.EmploymentHistoryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      } else { 
        this.EmploymentHistoryPagination.CurrentPage.Text = "0";
      }
      this.EmploymentHistoryPagination.PageSize.Text = this.PageSize.ToString();
      this.EmploymentHistoryPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.EmploymentHistoryPagination.TotalPages.Text = this.TotalPages.ToString();
    }
     
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual void SaveData() {
      // Iterate through all the records.  Those that are marked for deletion will
      // be deleted, all others will be saved.
      foreach (EmploymentHistoryTableControlRow recCtl in this.GetRecordControls()) {
        // The deletion check comes first because deleted rows are hidden. Hidden rows not in the
        // list, such as new rows removed with the delete button, are neither saved nor deleted,
        // because only visible rows are saved.
        if (this.InDeletedRecordIds(recCtl)) { 
          recCtl.Delete(); 
        } else if (recCtl.Visible) { 
          recCtl.SaveData(); 
        }
      }

      // Both flags make Control_PreRender reload. ResetData also stops AddNewRecords from
      // collecting the now-saved new rows from the repeater a second time.
      this.DataChanged = true;
      this.ResetData = true;
      
      // Saved rows are no longer new, so later deletes and reloads treat them as stored records.
      foreach (EmploymentHistoryTableControlRow recCtrl in this.GetRecordControls()) {
        recCtrl.IsNewRecord = false;
      }

      // Clear the collection of all DeletedRecords
      this.DeletedRecordIds = null;
    }
  
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual OrderBy CreateOrderBy() {
      // Returns the live CurrentSortOrder object, so changes the caller makes to it change the
      // control's sort state.
      return CurrentSortOrder;
    }

    public  string ParentSelectedKeyValue {
      get
      {
        return parentSelectedKeyValue;
      }

      set
      {
        parentSelectedKeyValue = value;
      }
    }

    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual WhereClause CreateWhereClause() {
      //The inner filter for this table
      EmploymentHistoryTable.Instance.InnerFilter = null;
      // Finds the parent by searching the whole page for the id "ApplicationsRecordControl" and
      // keeps only rows whose ApplicantID equals the parent record's ID0. The parent key is also
      // built as a KeyValue for the session entry written below.
      WhereClause wc = new WhereClause();
      KeyValue currentParentId = new KeyValue();

      // This code checks to ensure that the supplied parent record information is valid.
      ApplicationsRecordControl parent = MiscUtils.FindControlRecursively(this.Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
      
      if (parent != null && parent.GetRecord() != null)
      {
        wc.iAND(BaseEmploymentHistoryTable.ApplicantID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, ((BaseApplicationsRecord)parent.GetRecord()).ID0.ToString());        
        currentParentId.AddElement(BaseEmploymentHistoryTable.ApplicantID.InternalName, ((BaseApplicationsRecord)parent.GetRecord()).ID0.ToString());
      }
      else
      {
        // No parent record: the clause is marked not to run, and the session key is left
        // unchanged.
        wc.RunQuery = false;
        return wc;
      }
      // The search overload of CreateWhereClause reads this XML key back to rebuild the same
      // parent filter.
      HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] = currentParentId.ToXmlString();
      return wc;
    }

    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
      //The inner filter for this table
      EmploymentHistoryTable.Instance.InnerFilter = null;
      // The search parameters do not affect the result. The ApplicantID filter is rebuilt from the
      // XML key in session; when that entry is missing or is not an XML key, the returned clause
      // has no condition.
      WhereClause wc = new WhereClause();
      //The inner where clause for this table
      string PageRelativePath = HttpContext.Current.Session["AppRelativeVirtualPath"] as string;
      string strWhereClause = HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] as string;
      if(strWhereClause != null && KeyValue.IsXmlKey(strWhereClause))
      {
        //Convert the string in to a KeyValue Structure
        KeyValue KeyValues = KeyValue.XmlToKey(strWhereClause);
        if (KeyValues != null)
          //Parent Child relationship Where clause (If the Table involves a Child Table)
          if (KeyValues.ContainsColumn(BaseEmploymentHistoryTable.ApplicantID))
            wc.iAND(BaseEmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, KeyValues.GetColumnValue(BaseEmploymentHistoryTable.ApplicantID).ToString());
      }
      return wc;
    }
       /// <summary>
       /// Builds one display snippet of resultItem around prefixText, sized by columnLength with
       /// "..." markers, wraps it in double quotes and adds it to resultList. Returns true only
       /// when a new entry was added. autoTypeAheadSearch picks the match rule and
       /// AutoTypeAheadDisplayFoundText picks where the match sits in the snippet.
       /// </summary>
       public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList) 
    {
    bool bEnoughItems = false;
    // Finds the case-insensitive position of the prefix with current-culture upper-casing; the
    // result is -1 when the prefix is absent.
    int searchStartPosition = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
    string ResultItem = null;
    bool bPatternFound = false;
    bool bMatchFailed = false;

    // Word-start mode with no match at position 0. AutoTypeAheadWordSeparators is placed raw into
    // the pattern in front of the escaped prefix, so the match index lands on the separator, not
    // on the prefix.
    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && searchStartPosition != 0) 
    {
      System.Text.RegularExpressions.Regex findItem = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      if (findItem.IsMatch(resultItem))
      {
        searchStartPosition = findItem.Match(resultItem).Index;
        bPatternFound = true;
      }
      
      // When the character at the match is not a space, a second pattern with a leading \S* moves
      // the start back to the beginning of the non-space run before the separator.
      if (resultItem[searchStartPosition].ToString() != " ")
      {
        System.Text.RegularExpressions.Regex findItem1 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (findItem1.IsMatch(resultItem))
        {
          searchStartPosition = findItem1.Match(resultItem).Index;
          bPatternFound = true;
        }

      }          
    }
    // The item qualifies when the prefix starts it, when a word-start pattern matched, or in
    // anywhere mode. Otherwise nothing is added and the method returns false.
    if (searchStartPosition == 0 || bPatternFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
		 {
			 // In anywhere mode the start moves back to the beginning of the non-space run that
			 // holds the prefix, so the snippet begins at a word start.
			 System.Text.RegularExpressions.Regex findItem2 = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && findItem2.IsMatch(resultItem))
      {
        searchStartPosition = findItem2.Match(resultItem).Index;
        bPatternFound = true;
      }
			// Example with columnLength 20 and an item of 30 characters. Start 0 gives the first
			// 17 characters plus "...". Start 12 leaves 18 characters, which fit, so the result is
			// "..." plus those 18. Start 5 leaves 25, so the result is "..." plus 14 characters
			// plus "...", 20 in all.
			if ((resultItem.Length - searchStartPosition) <= columnLength)
			{
				if (searchStartPosition == 0)
				{
					ResultItem = resultItem;
				}
				else
				{
					ResultItem = "..." + resultItem.Substring(searchStartPosition, (resultItem.Length - searchStartPosition));
				}
			}
			else if (searchStartPosition == 0)
			{
				ResultItem = resultItem.Substring(searchStartPosition, (columnLength - 3)) + "...";
			}
			else
			{
				ResultItem = "..." + resultItem.Substring(searchStartPosition, (columnLength - 6)) + "...";
			}
		}
		//This pattern display searched item in Middle of matched string
		else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
		{
			// Half the column width is the target offset of the match. Example: columnLength 20,
			// an item of 50 characters and start 30. The tail of 20 is not under 10 and the start
			// is past 10, so characters 20 to 39 are shown between two "..." markers. In this mode
			// the markers are added on top of columnLength.
			int middleOfColumn = columnLength / 2;
			
			if (resultItem.Length <= columnLength)
			{
				ResultItem = resultItem;
			}
			else if ((searchStartPosition + prefixText.Length) == columnLength)
			{
				ResultItem = resultItem.Substring(0, columnLength) + "...";
			}
			else if ((resultItem.Length - searchStartPosition) < middleOfColumn)
			{
				ResultItem = "..." + (resultItem.Substring((resultItem.Length - columnLength), columnLength));
			}
			else if (searchStartPosition <= middleOfColumn)
			{
				ResultItem = resultItem.Substring(0,columnLength) + "...";
			}
			else
			{
				ResultItem = "..." + resultItem.Substring((searchStartPosition - middleOfColumn), columnLength) + "...";
			}
		}
		//This patten dipslay searched item at the End of string
		else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
		{
              // The shown text ends at the end of the matched word. The cut point moves to the
              // first whitespace after the match, or to the end of the item when none
              // follows.
              System.Text.RegularExpressions.Regex findItem15 = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              // Searches for the prefix again from the start position. matchEnd becomes the index
              // just past it, or start + 1 when it is not found. Example: "Senior Software
              // Engineer" with prefix "soft" has its match at 7 and end at 11, and the first
              // whitespace at or after 11 is at 15.
              int matchEnd = resultItem.IndexOf(prefixText, Math.Max(searchStartPosition, 0), StringComparison.CurrentCultureIgnoreCase);
              matchEnd = (matchEnd < 0) ? searchStartPosition + 1 : matchEnd + prefixText.Length;
              if (findItem15.IsMatch(resultItem, matchEnd))
              {
                searchStartPosition = findItem15.Match(resultItem, matchEnd).Index;

              }
              else
                searchStartPosition = resultItem.Length;
				
          
      // Keeps the cut point inside the item, since start + 1 can pass its end.
      if (searchStartPosition > resultItem.Length)
        searchStartPosition = resultItem.Length;
			
			// When the cut fits in the column, the head up to the cut is shown, with "..." when
			// more text follows; in the example above, columnLength 20 gives "Senior Software...".
			// Otherwise the columnLength - 3 or columnLength - 6 characters before the cut are
			// shown behind a leading "...".
			if (searchStartPosition <= columnLength)
			{
				if (searchStartPosition == resultItem.Length)
				{
					ResultItem = resultItem.Substring(0,searchStartPosition);
				}
				else
				{
					ResultItem = resultItem.Substring(0, searchStartPosition)  + "...";
				}
			}
			else if (searchStartPosition == resultItem.Length)
			{
				ResultItem = "..." + resultItem.Substring((searchStartPosition - (columnLength - 3)), (columnLength - 3));
			}
			else
			{
				ResultItem = "..." + resultItem.Substring((searchStartPosition - (columnLength - 6)),(columnLength - 6)) + "...";
			}
		}
      // The prefix's position inside the snippet is the starting point for both line-break
      // searches below.
      int trailingParameterToReplace = ResultItem.IndexOf(prefixText,StringComparison.CurrentCultureIgnoreCase);
		System.Text.RegularExpressions.Regex findItem4 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		int trailingParameterToCut = -1;
		// Cuts at the first line break after the prefix so the suggestion stays on one line, and
		// keeps a trailing "..." when the snippet had one.
		if (findItem4.IsMatch(ResultItem,trailingParameterToReplace))
		{
			trailingParameterToCut = findItem4.Match(ResultItem,trailingParameterToReplace).Index;
		}
		//Truncate the resultItem after \r\n
		if (trailingParameterToCut > -1)
		{
			if (ResultItem.EndsWith("..."))
			{
				ResultItem = ResultItem.Substring(0, trailingParameterToCut) + "...";
			}
			else
			{
				 ResultItem = ResultItem.Substring(0, trailingParameterToCut);
			}
		}

		// RightToLeft scans backwards from the prefix to find the last line break before it.
		// Everything up to and including that break is removed, using the match length so "\r\n"
		// drops both characters, and a leading "..." is put back.
		System.Text.RegularExpressions.Regex findItem5 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase |System.Text.RegularExpressions.RegexOptions.RightToLeft);
		int prefixedParameterToCut = -1;
		if (findItem5.IsMatch(ResultItem, trailingParameterToReplace))
		{
			prefixedParameterToCut = findItem5.Match(ResultItem, trailingParameterToReplace).Index;
		}
		//Truncate the resultItem before \r\n
		if (prefixedParameterToCut > -1)
		{
			if (ResultItem.StartsWith("..."))
			{
              ResultItem = "..." + ResultItem.Substring(prefixedParameterToCut + findItem5.Match(ResultItem, trailingParameterToReplace).Length);
			}
			else
			{
                ResultItem = ResultItem.Substring(prefixedParameterToCut + findItem5.Match(ResultItem, trailingParameterToReplace).Length);
			}
		}
		// Entries are stored wrapped in double quotes, so the duplicate check compares the quoted
		// form.
		if (ResultItem != null && !resultList.Contains("\"" + ResultItem + "\""))
		{
			resultList.Add("\"" + ResultItem + "\"");
			bEnoughItems = true;
		}
    }
    
      
    return bEnoughItems;
    } 

    
    // To customize, override this method in EmploymentHistoryTableControl.
    protected virtual void GetPageSize() {
      // PageSize is not changed here; it comes from session in Control_Init, from ViewState, or
      // from the page-size button handler.
      if (this.EmploymentHistoryPagination.PageSize.Text.Length > 0) {
      }
    }

    protected virtual void AddNewRecords() {
      // New rows are gathered in this order: AddNewRecord blank records first, then the unsaved
      // new rows still in the repeater, then the existing DataSource. For example, one requested
      // add with two unsaved rows gives [blank, new1, new2, existing...]. UIData is prefixed in
      // the same order so its indices keep matching.
      System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();
      List<Hashtable> uiList = new List<Hashtable>();
      
      // If a new record has been requested, add a record to the datasource
      if (!ResetData) {
        Repeater rep = (Repeater)this.FindControl("EmploymentHistoryTableControlRepeater");  
        if (rep == null) {
            return;
        }
        foreach (RepeaterItem repItem in rep.Items) {
          EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
          // Hidden new rows, which the delete button only hides, are dropped here, so they
          // disappear on the next load.
          if (recControl.Visible && recControl.IsNewRecord) {
            EmploymentHistoryRecord rec = new EmploymentHistoryRecord();
            // Empty text boxes are skipped, so those fields stay unset instead of being parsed
            // from an empty string.
            if (recControl.DateLeft.Text != "") { rec.Parse(recControl.DateLeft.Text, BaseEmploymentHistoryTable.DateLeft); }
            if (recControl.DateStarted.Text != "") { rec.Parse(recControl.DateStarted.Text, BaseEmploymentHistoryTable.DateStarted); }
            if (recControl.EmployerLocation.Text != "") { rec.Parse(recControl.EmployerLocation.Text, BaseEmploymentHistoryTable.EmployerLocation); }
            if (recControl.EmployerName.Text != "") { rec.Parse(recControl.EmployerName.Text, BaseEmploymentHistoryTable.EmployerName); }
            if (recControl.JobTitle.Text != "") { rec.Parse(recControl.JobTitle.Text, BaseEmploymentHistoryTable.JobTitle); }
            uiList.Add(recControl.PreservedUIData());
            newRecordList.Add(rec);
          }
        }
      }
      // Each blank record is inserted at index 0, ahead of any rows collected above.
      for (int index = 1; index <= this.AddNewRecord; index++) {
        newRecordList.Insert(0, new EmploymentHistoryRecord());
        uiList.Insert(0, new Hashtable());
      }
      // reset the AddNewRecord to 0
      this.AddNewRecord = 0;
      // add the new records to the DataSource
      if (newRecordList.Count > 0) {
        // Copies the current array into a list; LoadData assigns DataSource on every path before
        // calling this method.
        System.Collections.ArrayList dsList = new System.Collections.ArrayList(DataSource);
        dsList.InsertRange(0, newRecordList);
        Type arrayType = typeof(EmploymentHistoryRecord);
        DataSource = (EmploymentHistoryRecord[])(dsList.ToArray(arrayType));
      }
      if (uiList.Count > 0) {
        this.UIData.InsertRange(0, uiList);
      }
    }
    
    // Append rec to the deletedRecordIds
    public void AddToDeletedRecordIds(EmploymentHistoryTableControlRow rec) {
      // New rows have no stored record to delete, so they are not listed. Ids are bracketed and
      // comma-joined, for example "[12],[7]".
      if (rec.IsNewRecord) {
        return;
      }
        
      if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
        this.DeletedRecordIds += ",";
      }
      
      this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
    }
    
    protected virtual bool InDeletedRecordIds(EmploymentHistoryTableControlRow rec) {
      if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
        return false;
      }
      
      // The brackets make the substring test match whole ids only; "[1]" is not found in "[12]".
      return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }
    
    public string DeletedRecordIds {
      get {
        return this._DeletedRecordIds;
      }
      set {
        this._DeletedRecordIds = value;
      }
    }
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual void SetDateLeftLabel() {
    }
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual void SetDateStartedLabel() {
    }
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual void SetEmployerLocationLabel1() {
    }
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual void SetEmployerNameLabel1() {
    }
    // To customize, override this method in EmploymentHistoryTableControl.
    public virtual void SetJobTitleLabel() {
    }
    
    protected virtual void Control_PreRender(object sender, System.EventArgs e) {
      try 
      {
        // A transaction wraps postback registration, loading and binding, and finally always ends
        // it. Data reloads only when no handler flagged an error and the page was refreshed or
        // state changed. Otherwise the rows rebuilt from ViewState stand. Any exception becomes a
        // script alert.
        DbUtils.StartTransaction();
				        
        this.RegisterPostback();

        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          // Read before LoadData, because AddNewRecords sets AddNewRecord back to 0.
          bool newRecord = this.AddNewRecord > 0;
          this.LoadData();
          this.DataBind();
          // move the focus to the new record
          if (newRecord) {
            this.SetFocusToAddedRow();
          }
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
    protected virtual void SetFocusToAddedRow() 
    {
      // New rows sit at the front of the repeater, so the first new row reached is a new row
      // placed by AddNewRecords. Focus scripts are loaded for each row up to it. Focus goes to
      // that row's first visible editable child, and "UpdatePanel1" is refreshed so focus also
      // applies on partial postbacks.
      Repeater rep = (Repeater)this.FindControl("EmploymentHistoryTableControlRepeater");
      if (rep == null || rep.Items.Count == 0) {
        return;
      }
      foreach (RepeaterItem repItem in rep.Items)
      {
        // Load focus scripts for this row
        this.Page.LoadFocusScripts(repItem);
        EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
        if (recControl.IsNewRecord) 
        {
		   foreach(Control currControl in recControl.Controls)
          {
            if(currControl.Visible && this.Page.IsControlEditable(currControl, false))
            {
              currControl.Focus();
              // set focus for AJAX
              UpdatePanel upname = this.Page.FindControlRecursively("UpdatePanel1") as UpdatePanel;
              if (upname != null)
              {
                upname.Update();
              }
              break;
            }
          }
          break;
        }
      }
    }

    //  Event postbacks and business logic go here

    protected override void SaveControlsToSession() {
      // Writes the sort order, page index, page size and pending deletions under this control's
      // session keys. Control_Init on the next request reads the order, size and index back, then
      // clears every key.
      base.SaveControlsToSession();
        
      // Save filter controls to values to session.
      if (this.CurrentSortOrder != null) {
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }

      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
      this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
    }

    // Save App Relative Virtual Path to the session ( for Ajax ) 
    protected void SaveControlsToSession_Ajax()
    {
      // Saving the Url in to session (This is done for the UI Tests, 
      // As they close the Modal popup , the popup events are not fired and 
      // we get null appVirtualPath while writing the Data )
      HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
    }

   
    // Clear the filters from session.
    protected override void ClearControlsFromSession() {
      // Removes the same four keys that SaveControlsToSession writes; Control_Init calls this
      // right after reading them.
      base.ClearControlsFromSession();
        
      // Clear filter controls from values in the session.
      RemoveFromSession(this, "Order_By");
      RemoveFromSession(this, "Page_Index");
      RemoveFromSession(this, "Page_Size");
      RemoveFromSession(this, "DeletedRecordIds");
    }
    
    protected override void LoadViewState(object savedState) {
      // Runs after Control_Init on postbacks, so the values posted back replace those taken from
      // session. An empty stored order gives a new default order. Page values are kept from Init
      // when their key is absent. DeletedRecordIds is assigned as read, which may be null.
      base.LoadViewState(savedState);
        
      string orderByStr = (string)ViewState["EmploymentHistoryTableControl_OrderBy"];
      if (orderByStr != null && orderByStr.Length > 0) {
        this.CurrentSortOrder =  OrderBy.FromXmlString(orderByStr);
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
        
      if(ViewState["Page_Index"] != null)
        this.PageIndex = (int)ViewState["Page_Index"];
      if(ViewState["Page_Size"] != null)
        this.PageSize = (int)ViewState["Page_Size"];
      this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
    }
    
    protected override object SaveViewState() {
      // Writes the values into ViewState before the base call, so they are part of the state
      // returned.
      if (this.CurrentSortOrder != null)
        ViewState["EmploymentHistoryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      ViewState["Page_Index"] = this.PageIndex;
      ViewState["Page_Size"] = this.PageSize;
      ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      
      return base.SaveViewState();
    }
    // event handler for ImageButton
    public virtual void EmploymentHistoryPagination_FirstPage_Click(System.Object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        // Handlers here only change state; the reload happens in Control_PreRender because
        // DataChanged is set.
        this.PageIndex = 0;
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    // event handler for ImageButton
    public virtual void EmploymentHistoryPagination_LastPage_Click(System.Object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        // The last page index is unknown until the count query runs, so LoadData picks it then.
        this.DisplayLastPage = true;
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    // event handler for ImageButton
    public virtual void EmploymentHistoryPagination_NextPage_Click(System.Object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        // Can go past the last page; LoadData clamps it once the count is known.
        this.PageIndex += 1;
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    // event handler for ImageButtonWithKey
    public virtual void EmploymentHistoryPagination_PageSizeButton_Click(System.Object sender, System.EventArgs args) {
      try {
        this.DataChanged = true;
        // Both values are parsed from the pagination text boxes, and the shown page is 1-based,
        // hence the minus one. Non-numeric text throws; the catch sets ErrorOnPage, which stops
        // Control_PreRender from reloading even though DataChanged was set first.
        this.PageSize = Convert.ToInt32(this.EmploymentHistoryPagination.PageSize.Text);
        this.PageIndex = Convert.ToInt32(this.EmploymentHistoryPagination.CurrentPage.Text) - 1;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    // event handler for ImageButton
    public virtual void EmploymentHistoryPagination_PreviousPage_Click(System.Object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        // Only moves back, and only marks a change, when not already on the first page.
        if (this.PageIndex > 0) {
          this.PageIndex -= 1;
          this.DataChanged = true;
        }
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    // event handler for LinkButton
    public virtual void DateLeftLabel_Click(object sender, System.EventArgs args) {
      // A column not in the current order replaces the whole order with itself ascending. A column
      // already in it has its direction reversed, so repeated clicks toggle between ascending and
      // descending.
      OrderByItem sortOrderItem = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.DateLeft);
      if (sortOrderItem == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.DateLeft, OrderByItem.OrderDir.Asc);
      } else {
        sortOrderItem.Reverse();
      }
      this.DataChanged = true;
    }

    // event handler for LinkButton
    public virtual void DateStartedLabel_Click(object sender, System.EventArgs args) {
      // Same rule as the DateLeft sort: new column replaces the order ascending, present column
      // flips.
      OrderByItem sortOrderItem = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.DateStarted);
      if (sortOrderItem == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.DateStarted, OrderByItem.OrderDir.Asc);
      } else {
        sortOrderItem.Reverse();
      }
      this.DataChanged = true;
    }

    // event handler for LinkButton
    public virtual void EmployerLocationLabel1_Click(object sender, System.EventArgs args) {
      // Same rule as the DateLeft sort, for EmployerLocation.
      OrderByItem sortOrderItem = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.EmployerLocation);
      if (sortOrderItem == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.EmployerLocation, OrderByItem.OrderDir.Asc);
      } else {
        sortOrderItem.Reverse();
      }
      this.DataChanged = true;
    }

    // event handler for LinkButton
    public virtual void EmployerNameLabel1_Click(object sender, System.EventArgs args) {
      // Same rule as the DateLeft sort, for EmployerName.
      OrderByItem sortOrderItem = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.EmployerName);
      if (sortOrderItem == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.EmployerName, OrderByItem.OrderDir.Asc);
      } else {
        sortOrderItem.Reverse();
      }
      this.DataChanged = true;
    }

    // event handler for LinkButton
    public virtual void JobTitleLabel_Click(object sender, System.EventArgs args) {
      // Same rule as the DateLeft sort, for JobTitle.
      OrderByItem sortOrderItem = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.JobTitle);
      if (sortOrderItem == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.JobTitle, OrderByItem.OrderDir.Asc);
      } else {
        sortOrderItem.Reverse();
      }
      this.DataChanged = true;
    }

    // event handler for ImageButton with Add Icon
    public virtual void EmploymentHistoryAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try
      {
        DbUtils.StartTransaction();
        // Only requests the row; Control_PreRender adds the blank record, binds it and moves focus
        // to it.
        this.AddNewRecord = 1;
        this.DataChanged = true;

        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    // event handler for ImageButton
    public virtual void EmploymentHistoryDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try
      {
        DbUtils.StartTransaction();
        // Skipped on a page refresh so a resubmitted request does not mark rows again. Deletion is
        // deferred: rows are hidden and listed, and SaveData deletes them. No selection throws,
        // which shows as an alert.
        if (!this.Page.IsPageRefresh) {
          this.DeleteSelectedRecords(true);
        }
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }

    }

    // event handler for ImageButton
    public virtual void EmploymentHistoryResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try {
        // Same restore as ResetControl, except the page index is left unchanged.
        this.CurrentSortOrder.Reset();
        if (InSession(this, "Order_By")) {
          this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
        } else {
          this.CurrentSortOrder = new OrderBy(true, true);
        }
        this.DataChanged = true;
      }
      catch (Exception ex) {
        this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    #region   SearchString Values

    private string parentSelectedKeyValue;
    /// <summary>
    /// Bracketed, comma-joined ids of stored rows awaiting deletion; null or empty means nothing
    /// pending.
    /// </summary>
    private string _DeletedRecordIds;
    private int _PageSize;
    private int _PageIndex;
    private int _TotalRecords;
    private int _TotalPages;
    private bool _DisplayLastPage;
    private bool _DataChanged;
    private bool _ResetData;
    private int _AddNewRecord;
    private OrderBy _CurrentSortOrder;
    /// <summary>
    /// Records for the current view with new rows in front; null until LoadData runs, which makes
    /// DataBind skip binding.
    /// </summary>
    private EmploymentHistoryRecord[] _DataSource;
    /// <summary>
    /// Preserved UI values per row, index-aligned with DataSource from the front; starts empty.
    /// </summary>
    private List<Hashtable> _UIData = new List<Hashtable>();

    public List<Hashtable> UIData {
      get {
        return this._UIData;
      }
      set {
        this._UIData = value;
      }
    }

    public int PageSize {
      get {
        return this._PageSize;
      }
      set {
        this._PageSize = value;
      }
    }

    public int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }

    public int TotalRecords {
      get {
        return this._TotalRecords;
      }
      set {
        // With PageSize 0 the page count is left unchanged, avoiding a division by zero.
        if (this.PageSize > 0)
          this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
        this._TotalRecords = value;
      }
    }

    public int TotalPages {
      get {
        return this._TotalPages;

      }
      set {
        this._TotalPages = value;
      }
    }

    public bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }

    public bool DataChanged {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }

    public bool ResetData {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }

    public int AddNewRecord {
      get {
        return this._AddNewRecord;
      }
      set {
        this._AddNewRecord = value;
      }
    }

    public OrderBy CurrentSortOrder {
      get {
        return this._CurrentSortOrder;
      }
      set {
        this._CurrentSortOrder = value;
      }
    }

    public EmploymentHistoryRecord[] DataSource {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }
    #endregion
  
    
    /// <summary>
    /// Each property like this searches the control tree on every read and casts; a missing control
    /// yields null.
    /// </summary>
    public LinkButton DateLeftLabel {
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "DateLeftLabel");
      }
    }

    public LinkButton DateStartedLabel {
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "DateStartedLabel");
      }
    }

    public LinkButton EmployerLocationLabel1 {
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "EmployerLocationLabel1");
      }
    }

    public LinkButton EmployerNameLabel1 {
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "EmployerNameLabel1");
      }
    }
  

    public ImageButton EmploymentHistoryAddButton {
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "EmploymentHistoryAddButton");
      }
    }

    public ImageButton EmploymentHistoryDeleteButton {
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "EmploymentHistoryDeleteButton");
      }
    }

    public IPagination EmploymentHistoryPagination {
      get {
        return (IPagination)MiscUtils.FindControlRecursively(this, "EmploymentHistoryPagination");
      }
    }

    public ImageButton EmploymentHistoryResetButton {
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "EmploymentHistoryResetButton");
      }
    }

    public CheckBox EmploymentHistoryToggleAll {
      get {
        return (CheckBox)MiscUtils.FindControlRecursively(this, "EmploymentHistoryToggleAll");
      }
    }

    public LinkButton JobTitleLabel {
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "JobTitleLabel");
      }
    }

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      // Hands URL expression evaluation to the page, passing this control as the context.
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
    
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      // Only URLs with parameters meant for this control need a row. With no selected row, a URL
      // holding "{" throws the resource message. Otherwise the selected row's record, or null,
      // fills the expressions.
      bool needRow = AreAnyUrlParametersForMe(url, arg);
      if (needRow) {
        EmploymentHistoryTableControlRow recCtl = this.GetSelectedRecordControl();
        if (recCtl == null && url.IndexOf("{") >= 0) {
            // The URL contains parameters that cannot be resolved because there is no 
            // currently selected record.
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
        EmploymentHistoryRecord rec = null;
        if (recCtl != null) {
          rec = recCtl.GetRecord();
        }
        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
      }
      return url;
    }
    
    public virtual int GetSelectedRecordIndex() {
      // Index of the first checked row in repeater order, or -1 when none is checked.
      int counter = 0;
      foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls()) {
        if (recControl.EmploymentHistoryRecordRowSelection.Checked)
          return counter;
        counter += 1;
      }
      return -1;
    }
      
    public virtual EmploymentHistoryTableControlRow GetSelectedRecordControl() {
      // First checked row, or null when none is checked.
      EmploymentHistoryTableControlRow[] selectedList = this.GetSelectedRecordControls();
      if (selectedList.Length == 0) 
        return null;
      else
        return (EmploymentHistoryTableControlRow)selectedList.GetValue(0);
    }
      
    public virtual EmploymentHistoryTableControlRow[] GetSelectedRecordControls() {
    
      EmploymentHistoryTableControlRow[] recList = this.GetRecordControls();
      System.Collections.ArrayList selectedList = new System.Collections.ArrayList(25);
      foreach (EmploymentHistoryTableControlRow recCtl in recList) {
        if (recCtl.EmploymentHistoryRecordRowSelection.Checked) {
          selectedList.Add(recCtl);
        }
      }
      // The element type is found by its full name string, so the array is typed as row controls.
      return (EmploymentHistoryTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.EditApplications.EmploymentHistoryTableControlRow")));
    }

    public virtual void DeleteSelectedRecords(bool deferDeletion) {
      EmploymentHistoryTableControlRow[] selectedRecords = this.GetSelectedRecordControls();
      // Throws when nothing is checked; the delete button's handler turns this into an alert.
      if (selectedRecords.Length == 0) {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }
      foreach (EmploymentHistoryTableControlRow recControl in selectedRecords) {
        // Deferred mode lists stored rows for SaveData and hides every selected row, unchecking
        // it. Immediate mode deletes at once and forces a full reload.
        if (deferDeletion) {
          if (!recControl.IsNewRecord) {
            this.AddToDeletedRecordIds(recControl);
          }
          recControl.Visible = false;
          recControl.EmploymentHistoryRecordRowSelection.Checked = false;
        } else {
          recControl.Delete();
          this.DataChanged = true;
          this.ResetData = true;
        }
      }
    }
    
     
    public EmploymentHistoryTableControlRow[] GetRecordControls() {
     
      System.Collections.ArrayList recList = new System.Collections.ArrayList();

      // Returns null when the repeater is absent; otherwise one control per repeater item, in item
      // order.
      Repeater rep = (Repeater)this.FindControl("EmploymentHistoryTableControlRepeater");
      
      if (rep == null) {
        return null;
      }
      
      foreach (RepeaterItem repItem in rep.Items)
      {
        EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
        recList.Add(recControl);
      }

      return (EmploymentHistoryTableControlRow[])(recList.ToArray(Type.GetType("JobApplication.UI.Controls.EditApplications.EmploymentHistoryTableControlRow")));
    }
    
    public BaseApplicationPage Page {
      get {
        // Hides the base Page property with the application page type, which provides the
        // transaction, resource and focus helpers used here.
        return ((BaseApplicationPage)base.Page);
      }
    }
    
    /// <summary>
    /// Session values saved by the last render come first, defaulting to size 10 and page 0 when
    /// absent; ClearControlsFromSession then removes them so they are applied only once.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      // Restore sorting state from previous saved session. The control's original state
      // is restored later by LoadViewState()
      if (this.InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      
      // Restore the pagination state (current page and page size) from the previous saved session. 
      // The control's original state is restored later by LoadViewState()
      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      
      // Clear all the filter control values in the session that were saved last time the control was rendered
      this.ClearControlsFromSession();
    }

    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      // Stores the page path in session, and adds a confirm dialog to the delete button so
      // cancelling it stops the postback. Handlers are attached on every request because event
      // wiring is not kept between requests, and they must be in place before the postback events
      // that follow Load.
      this.SaveControlsToSession_Ajax();
      this.EmploymentHistoryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
	  
      // Register the event handler for PageButtonClick event for EmploymentHistoryPagination
      this.EmploymentHistoryPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPagination_FirstPage_Click);
      this.EmploymentHistoryPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPagination_LastPage_Click);
      this.EmploymentHistoryPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPagination_NextPage_Click);
      this.EmploymentHistoryPagination.PageSizeButton.Click += new EventHandler(this.EmploymentHistoryPagination_PageSizeButton_Click);
      this.EmploymentHistoryPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPagination_PreviousPage_Click);
      this.DateLeftLabel.Click += new System.EventHandler(this.DateLeftLabel_Click);
      this.DateStartedLabel.Click += new System.EventHandler(this.DateStartedLabel_Click);
      this.EmployerLocationLabel1.Click += new System.EventHandler(this.EmployerLocationLabel1_Click);
      this.EmployerNameLabel1.Click += new System.EventHandler(this.EmployerNameLabel1_Click);
      this.JobTitleLabel.Click += new System.EventHandler(this.JobTitleLabel_Click);
      this.EmploymentHistoryAddButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryAddButton_Click);
      this.EmploymentHistoryDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryDeleteButton_Click);
      this.EmploymentHistoryResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryResetButton_Click);

    }
    
  }
  
}
