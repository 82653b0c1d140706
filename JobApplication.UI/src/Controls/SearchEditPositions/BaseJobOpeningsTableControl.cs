/*
 * Shows a paged, sortable grid of job openings limited to the position shown by a
 * PositionsRecordControl found on the same page, and lets the user add rows, mark rows for
 * deletion and save. Init restores sort order, page size and page index from session, and Load
 * attaches the pagination, sort-header and button handlers. Those handlers only change state such
 * as PageIndex, CurrentSortOrder, AddNewRecord or DataChanged. PreRender then runs LoadData and
 * DataBind once, and only if a handler changed data, a reset was requested or the page is a
 * refresh. LoadData builds the filter, clamps the page index and puts unsaved new rows on top, and
 * DataBind pairs records with repeater rows by position. Deletions are deferred as a bracketed id
 * string kept in view state until SaveData deletes those rows and saves the visible ones.
 */
#region "Imports"

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Security;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using JobApplication.Business;
using JobApplication.Data;

#endregion

  
namespace JobApplication.UI.Controls.SearchEditPositions
{
#region "Class BaseJobOpeningsTableControl"

  /// <summary>
  /// Nearly every step is virtual, so a subclass can replace filtering, labels, formula evaluation
  /// or single handlers and still keep the session, view-state and paging cycle defined here.
  /// </summary>
  public class BaseJobOpeningsTableControl : BaseApplicationTableControl
  {
        /// <summary>
        /// Handlers run in page order Init, Load, then any post back events, then PreRender. That
        /// order lets the click handlers only set flags, which PreRender then acts on.
        /// </summary>
        public BaseJobOpeningsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
          // Falls back to a fresh OrderBy(true, true) when no sort order was stored for this
          // control.
          if (this.InSession(this, "Order_By")) {
            this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
          } else {
            this.CurrentSortOrder = new OrderBy(true, true);
          }
          // Defaults are 10 rows per page and the first page when nothing is stored. On a post
          // back, LoadViewState runs after Init and overwrites these with the view-state values.
          this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
          this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
          // Removes the keys right after reading them, so stored paging and sorting apply once. A
          // later visit without a new save starts from the defaults.
          this.ClearControlsFromSession();
        }
    
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
          // The search overload of CreateWhereClause reads this session value back.
          this.SaveControlsToSession_Ajax();

          // Show confirmation message on Click
      this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
      
          // Setup the pagination events
          this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
          // Subscriptions are made on every request, post back included, because delegates on
          // controls are not kept between requests.
          this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
          this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
          this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
          this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);
      
          // Setup the sorting events
          this.DepartmentIDLabel1.Click += new EventHandler(DepartmentIDLabel1_Click);
          this.ExpirationDateLabel.Click += new EventHandler(ExpirationDateLabel_Click);
          this.OpenDateLabel1.Click += new EventHandler(OpenDateLabel1_Click);

          // Setup Save, Add and Cancel buttons
          this.JobOpeningsAddButton.Click += new ImageClickEventHandler(this.JobOpeningsAddButton_Click);
          // The onClick confirm added above returns false when the user cancels, so the post back
          // and this handler do not run.
          this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(this.JobOpeningsDeleteButton_Click);
          this.JobOpeningsResetButton.Click += new ImageClickEventHandler(this.JobOpeningsResetButton_Click);
        }

        /// <summary>
        /// Builds DataSource for the current request. It takes the filter, the record count, a
        /// clamped page index, then either an empty set, the rows already on screen (when adding)
        /// or one page from the database. Finally it adds unsaved new rows on top.
        /// </summary>
        public virtual void LoadData()
        {
          try {
            WhereClause wc = CreateWhereClause();
            // RunQuery is false when no position record is on the page. The grid then gets no
            // database rows, but new rows typed in or requested still appear.
            if (wc != null && !wc.RunQuery) {
              // An empty typed array rather than null, because AddNewRecords copies DataSource
              // into an ArrayList, which needs a non-null collection.
              this.DataSource = (JobOpeningsRecord[])(new ArrayList(0)).ToArray(typeof(JobOpeningsRecord));
              AddNewRecords();
              return;
            }

            OrderBy orderBy = CreateOrderBy();

            // Get the pagesize from the pagesize control.
            GetPageSize();
            
            // The TotalRecords setter also recomputes TotalPages from PageSize, so PageSize must
            // already be set here.
            this.TotalRecords = JobOpeningsTable.GetRecordCount(wc);
            // Example with 23 records at 10 per page, so TotalPages is 3. A PageIndex of 5 or
            // DisplayLastPage gives 2. With 0 records TotalPages is 0 and PageIndex becomes 0.
            if (this.TotalPages <= 0 || this.PageIndex < 0) {
              this.PageIndex = 0;
            } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
              this.PageIndex = this.TotalPages - 1;
            }

            // An empty array, not null, for the same reason as above.
            if (this.TotalRecords <= 0) {
              // no records matched the filter creteria
              this.DataSource = (JobOpeningsRecord[])(new ArrayList(0)).ToArray(typeof(JobOpeningsRecord));
            } else if (this.AddNewRecord > 0) {
              // add new record requested: 
              // (1) get all records from the table that are on the grid
              // (2) get the next records from the data source to display on the grid
              // (3) re-join the records together with the new one at the top
              ArrayList arrayList = new ArrayList(0);
              // When a blank row is requested the database is not queried again. The rows already
              // shown are rebuilt from their controls, so unsaved edits survive, and their UI data
              // is kept in the same order.
              foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls()) {
                // New rows are skipped here because AddNewRecords re-creates them from the
                // repeater input and puts them at the top.
                if (!recCtl.IsNewRecord) {
                  recCtl.DataSource = recCtl.GetRecord();
                  recCtl.GetUIData();
                  arrayList.Add(recCtl.DataSource);
                  this.UIData.Add(recCtl.PreservedUIData());
                }
              }
              // This branch keeps the old row set even if PageIndex was clamped above, since no
              // page is fetched.
              this.DataSource = (JobOpeningsRecord[])arrayList.ToArray(typeof(JobOpeningsRecord));
            } else {
              // Get the records from the database
              this.DataSource = JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
            }
            
            // Add the new records from the previous submission, if any.
            AddNewRecords();

            // Clear the Delete checkboxes.
            this.JobOpeningsToggleAll.Checked = false;
          } catch (Exception ex) {
            // The inner message is joined to the outer one because PreRender's catch shows only
            // ex.Message in the alert.
            string exceptionMessage = ex.Message;
            if (ex.InnerException != null) {
              exceptionMessage += " InnerException: " + ex.InnerException.Message;
            }
            throw new Exception(exceptionMessage, ex.InnerException);
          }
        }

        /// <summary>
        /// base.DataBind runs first, before the repeater is filled from DataSource.
        /// </summary>
        public override void DataBind()
        {
          // Bind the Records to the UI controls.
          base.DataBind();

          // LoadData always leaves an array, so null only occurs when DataBind is called without a
          // prior LoadData.
          if (this.DataSource == null) {
            return;
          }

          // Fetches DepartmentID lookup data for all rows in one call before the rows bind and
          // need it.
          this.PreFetchForeignKeyValues();

          // Setup the pagination controls.
          BindPaginationControls();

          // Bind the repeater with the list of records expected.
          Repeater rep = (Repeater)(this.FindControl("JobOpeningsTableControlRepeater"));
          // Without the repeater there are no rows, and the label hooks and formula hook are
          // skipped too.
          if (rep == null) { return; }
          rep.DataSource = this.DataSource;
          rep.DataBind();

          // Repeater items, DataSource and UIData are matched purely by position. AddNewRecords
          // inserts records and their UI data at the same front positions to keep the three
          // aligned.
          int index = 0;
          // Initialize the counters
          // Loop though all the rows in the table, setting the primary keys, 
          // hidden values, etc.
          foreach (RepeaterItem repItem in rep.Items) {
            JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));
            recControl.DataSource = this.DataSource[index];
            // UIData can be shorter than DataSource, for example when rows come from a plain
            // database fetch. Those rows bind with no previous UI data.
            if (this.UIData.Count > index) {
              recControl.PreviousUIData = this.UIData[index];
            }
            recControl.DataBind();
            // Rows marked for deferred deletion stay in the repeater but are hidden, so SaveData
            // can still find and delete them.
            recControl.Visible = !this.InDeletedRecordIds(recControl);
            index += 1;
          }

          // These hooks and SetFormulaControls are empty here. They run after the rows are bound
          // so an override sees the final rows.
          this.SetDepartmentIDLabel1();
          this.SetDescriptionLabel();
          this.SetExpirationDateLabel();
          this.SetOpenDateLabel1();

          SetFormulaControls();
        }

        public virtual void SetFormulaControls()
        {
        }


        /// <summary>
        /// Gives the page the DepartmentID column and every current record in one call.
        /// </summary>
        public void PreFetchForeignKeyValues() {
          if (this.DataSource == null) { return; }
          this.Page.PregetDfkaRecords(JobOpeningsTable.DepartmentID, this.DataSource);
        }

        /// <summary>
        /// Empty hook, called at the start of PreRender before the reload decision.
        /// </summary>
        public virtual void RegisterPostback()
        {
        }



    /// <summary>
    /// A null result becomes an empty string. A non-null format goes through
    /// BaseFormulaUtils.Format, and otherwise ToString is used. The calling control is set to this
    /// table so the formula can refer to it.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) {
      FormulaEvaluator fe = new FormulaEvaluator();
      fe.DataSource = dataSourceForEvaluate;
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
    /// Evaluates with no record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula) {
      return this.EvaluateFormula(formula, null, null);
    }

    /// <summary>
    /// Evaluates against the given record with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
      return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

        /// <summary>
        /// Restores the stored or default sort and returns to the first page. It does not set
        /// DataChanged, so it causes no reload by itself.
        /// </summary>
        public virtual void ResetControl()
        {
          this.CurrentSortOrder.Reset();
          if (this.InSession(this, "Order_By")) {
            this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
          } else {
            this.CurrentSortOrder = new OrderBy(true, true);
          }
          
          this.PageIndex = 0;
        }

        /// <summary>
        /// Works from PageIndex and TotalPages as clamped by LoadData, so it must run after
        /// LoadData.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
          // Setup the pagination controls

          // Bind the buttons for JobOpeningsTableControl pagination.
      this.JobOpeningsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
      // With no records TotalPages is 0 and PageIndex is 0, so TotalPages - 1 is -1 and the
      // comparison would enable the button. The check below disables it.
      this.JobOpeningsPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
          if (this.TotalPages == 0) {
            this.JobOpeningsPagination.LastPage.Enabled = false;
          }
      // The same empty-grid case as for LastPage applies to NextPage.
      this.JobOpeningsPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
          if (this.TotalPages == 0) {
            this.JobOpeningsPagination.NextPage.Enabled = false;
          }
      this.JobOpeningsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

      // Bind the pagination labels.
      if (this.TotalPages > 0) {
        // Shown 1-based, so PageIndex 2 shows as page 3. An empty grid shows 0.
        this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      } else {
        this.JobOpeningsPagination.CurrentPage.Text = "0";
      }
      this.JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();
      this.JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
        
        }

        /// <summary>
        /// Marked rows are deleted. Visible rows are saved. Hidden rows that are not in
        /// DeletedRecordIds, such as new rows removed by a deferred delete, are skipped.
        /// </summary>
        public virtual void SaveData()
        {
          foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
          {
            if (this.InDeletedRecordIds(recCtl))
            {
              recCtl.Delete();
            }
            else if (recCtl.Visible)
            {
              recCtl.SaveData();
            }
          }

          // Both flags make PreRender reload. ResetData also stops AddNewRecords from adding the
          // saved rows again as new ones.
          this.DataChanged = true;
          this.ResetData = true;

          // Now the records have been added/updated, they can no longer be new records.  
          // Make sure this has been set after the data is refreshed.
          foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
          {
            // Marks every row control as no longer new, so later calls such as
            // AddToDeletedRecordIds treat them as existing records.
            recCtl.IsNewRecord = false;
          }

          // Last, clear the Deleted Records collection.
          this.DeletedRecordIds = null;
        }

        /// <summary>
        /// Returns the same OrderBy object that the sort handlers change, not a copy.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
          return this.CurrentSortOrder;
        }

        public string ParentSelectedKeyValue 
        { 
            get
            { 
                return parentSelectedKeyValue; 
            }
            set
            {
                parentSelectedKeyValue = value; 
            }
        }
        private string parentSelectedKeyValue; 


        /// <summary>
        /// Restricts openings to JobPosition equal to the ID0 of the record shown by the first
        /// PositionsRecordControl found anywhere on the page.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
          // Clears any inner filter left on the shared table instance from an earlier query before
          // building a new clause.
          JobOpeningsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          KeyValue searchClauseKey = new KeyValue();
          PositionsRecordControl positionsRecordControl = (MiscUtils.FindControlRecursively(this.Page, "PositionsRecordControl") as PositionsRecordControl);
          if (positionsRecordControl != null && positionsRecordControl.GetRecord() != null) {
            wc.iAND(JobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, positionsRecordControl.GetRecord().ID0.ToString());
            searchClauseKey.AddElement(JobOpeningsTable.JobPosition.InternalName, positionsRecordControl.GetRecord().ID0.ToString());
          } else {
            // No position record, so LoadData shows an empty grid without querying, and the
            // session key below is not refreshed.
            wc.RunQuery = false;			// query will not be run and no records will be returned
            return wc;
          }
                              
          // Stores the position key as XML so the search overload can rebuild the same filter from
          // session.
          HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] = searchClauseKey.ToXmlString();

          return wc;
        }

        /// <summary>
        /// Rebuilds the JobPosition filter only from the session XML written by the parameterless
        /// overload. If that value is missing or not key XML, the clause has no condition.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
          JobOpeningsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          
          string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
          string searchClauseKey = HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] as string;
          if (searchClauseKey != null && KeyValue.IsXmlKey(searchClauseKey)) {
            KeyValue kv = KeyValue.XmlToKey(searchClauseKey);
            if (kv != null && kv.ContainsColumn(JobOpeningsTable.JobPosition)) {
              wc.iAND(JobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(JobOpeningsTable.JobPosition).ToString());
            }
          }
                       
          return wc;
        }

        /// <summary>
        /// Formats one suggestion to fit columnLength characters, counting the "..." marks, and
        /// adds it in double quotes to resultList unless that exact quoted text is already there.
        /// It returns whether an item was added. Matching ignores case and uses the current
        /// culture.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
          // Display all matches when prefix text is matched. The text delimited by space or comma
          int matchedStringIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
          string matchedItem = null;
          bool isSuggestionAdded = false;
         // 1. ??matchedStringIndex = 0 Matched at the beginning
         // 2. ??matchedStringIndex < 0 No matched but will display
         // 3. ??matchedStringIndex > 0 search option to search anywhere
         // 4. ??autoTypeAheadWordSeparators - search option matches at beginning of words
          bool searchOptionFlg = false;
          Regex MyRegex;
          // Word-start mode when the prefix is not at position 0: matchedStringIndex moves to
          // where the separator pattern plus prefix matches, and the flag records that a word
          // match was found.
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchedStringIndex != 0) {
            MyRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (MyRegex.IsMatch(resultItem)) {
              matchedStringIndex = MyRegex.Match(resultItem).Index;
              searchOptionFlg = true;
            } 
            // If that position is not a space, the search is repeated with leading non-space
            // characters allowed before the separator.
            if (resultItem[matchedStringIndex].ToString() != " ") {
              // This is to handle when prefix text is the first word
              MyRegex = new Regex(@"\S*"+AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (MyRegex.IsMatch(resultItem)) {
                matchedStringIndex = MyRegex.Match(resultItem).Index;
                searchOptionFlg = true;
              } 
            }
          }

          // Continues only if the prefix is at the start, a word-start match was found, or the
          // mode is anywhere-in-string. Otherwise nothing is added and false is returned.
          if (matchedStringIndex == 0 || searchOptionFlg || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
            Regex myMatches;
            int splitLength;
            Regex myMatches1;
            int startPointer;
            Regex myMatches2;
            int startpointer1;
            Regex firstMatches;
            int secondMatched;
            // Where matched stringt is found
            if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
              // Example with columnLength 20, item "Senior Software Engineer Backend" (32 chars)
              // and prefix "soft" anywhere. The word starts at 7, and 25 chars remain, which is
              // more than 20. The result is "..." + Substring(7, 14) + "...", which is
              // "...Software Engin...", exactly 20 chars.
              myMatches = new Regex(@"\S*"+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              // When searching anywhere in the string, start at the beginning of the matched word
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && myMatches.IsMatch(resultItem)) {
                matchedStringIndex = myMatches.Match(resultItem).Index;
                searchOptionFlg = true;
              } 
              // If the rest fits, it is shown whole, with a leading "..." only when the start was
              // cut.
              if ((resultItem.Length - matchedStringIndex) <= columnLength) {
                if (matchedStringIndex == 0) {
                  matchedItem = resultItem;
                } else {
                  matchedItem = "..." + resultItem.Substring(matchedStringIndex, (resultItem.Length - matchedStringIndex));
                }
              } else if (matchedStringIndex == 0) {
                matchedItem = resultItem.Substring(matchedStringIndex, (columnLength - 3)) + "...";
              } else {
                matchedItem = "..." + resultItem.Substring(matchedStringIndex, (columnLength - 6)) + "...";
              }
            } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
              // Centres the match. With columnLength 20, splitLength is 10. For a 40-char item
              // matched at 25, the window is Substring(15, 20) with "..." on both sides. A match
              // near either end shows the first or last 20 chars instead.
              splitLength = columnLength / 2;
              if (resultItem.Length <= columnLength) {
                matchedItem = resultItem;
              } else if ((matchedStringIndex + prefixText.Length) == columnLength) {
                matchedItem = resultItem.Substring(0, columnLength) + "...";
              } else if ((resultItem.Length - matchedStringIndex) < splitLength) {
                matchedItem = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
              } else if (matchedStringIndex <= splitLength) {
                matchedItem = resultItem.Substring(0, columnLength) + "...";
              } else {
                matchedItem = "..." + resultItem.Substring(matchedStringIndex - splitLength, columnLength) + "...";
              }
            } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
              // startPointer becomes the first whitespace after the match, which is the end
              // of the matched word, so the shown text ends there.
              myMatches1 = new Regex(@"\s", RegexOptions.IgnoreCase);
              // Finds where the prefix ends, starting from the earlier match position. If it is
              // not found, one character past that position is used.
              int matchEnd = resultItem.IndexOf(prefixText, Math.Max(matchedStringIndex, 0), StringComparison.CurrentCultureIgnoreCase);
              matchEnd = (matchEnd < 0) ? matchedStringIndex + 1 : matchEnd + prefixText.Length;
              if (myMatches1.IsMatch(resultItem, matchEnd)) {
                startPointer = myMatches1.Match(resultItem, matchEnd).Index;
              } else {
                startPointer = resultItem.Length;
              }
              if (startPointer > resultItem.Length) {
                startPointer = resultItem.Length;
              }

              // Example with "Senior Software Engineer", prefix "soft" and columnLength 20. The
              // match ends at 11, and the next whitespace is at 15, which is within 20. The result
              // is "Senior Software...".
              if (startPointer <= columnLength) {
                if (startPointer == resultItem.Length) {
                  matchedItem = resultItem.Substring(0, startPointer);
                } else {
                  matchedItem = resultItem.Substring(0, startPointer) + "...";
                }
              } else if (startPointer == resultItem.Length) {
                // A cut-off start leaves columnLength - 3 chars before the "...". If text also
                // follows, columnLength - 6 are left.
                matchedItem = "..." + resultItem.Substring(startPointer - (columnLength - 3), (columnLength - 3));
              } else {
                matchedItem = "..." + resultItem.Substring(startPointer - (columnLength - 6), (columnLength - 6)) + "...";
              }
            }

            // get the index of the matched text	
            int index = matchedItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);

            // Looks for the first line break at or after the match and cuts the text there,
            // keeping a trailing "..." if the item had one.
            myMatches2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
            startpointer1 = -1;
            if (myMatches2.IsMatch(matchedItem, index)) {
              startpointer1 = myMatches2.Match(matchedItem, index).Index;
            }

            if (startpointer1 > -1) {
              if (matchedItem.EndsWith("...")) {
                matchedItem = matchedItem.Substring(0, startpointer1) + "...";
              } else {
                matchedItem = matchedItem.Substring(0, startpointer1);
              }
            }

            // RightToLeft from the match finds the last line break before it. The text up to and
            // including that break is dropped, so "Line one\nSoftware dev" with prefix "soft"
            // becomes "Software dev".
            firstMatches = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            secondMatched = -1;
            if (firstMatches.IsMatch(matchedItem, index)) {
              secondMatched = firstMatches.Match(matchedItem, index).Index;
            }

            // when new line character found remove all the letter till the newline character
            if (secondMatched > -1) {
              if (matchedItem.StartsWith("...")) {
                matchedItem = "..." + matchedItem.Substring(secondMatched + firstMatches.Match(matchedItem, index).Length);
              } else {
                matchedItem = matchedItem.Substring(secondMatched + firstMatches.Match(matchedItem, index).Length);
              }
            }
            // Add the formatted item to the list. double quotes to support found text with extra space(delimeter)
            if (matchedItem != null && !resultList.Contains("\"" + matchedItem + "\"")) {
              resultList.Add("\"" + matchedItem + "\"");
              isSuggestionAdded = true;
            }
          }
          return isSuggestionAdded;
        }



        protected virtual void GetPageSize()
        {
          if (this.JobOpeningsPagination.PageSize.Text.Length > 0)
          {

         }        

        }

        /// <summary>
        /// Re-creates rows that were added but not yet saved, from the values typed into them, and
        /// puts them plus any requested blank rows in front of DataSource with matching UIData
        /// entries.
        /// </summary>
        protected virtual void AddNewRecords()
        {
          ArrayList newRecordList = new ArrayList();
          List<Hashtable> submittedUIDataList = new List<Hashtable>();

          // Loop though all the record controls and if the record control
          // has a new record, add the record to the data source.
          // Also, add the associated UIData 
          if (!this.ResetData) {
            Repeater rep = ((Repeater)(this.FindControl("JobOpeningsTableControlRepeater")));
            // With no repeater it returns at once, so requested blank rows are not added and
            // AddNewRecord is not cleared either.
            if (rep == null) { return; }
            foreach (RepeaterItem repItem in rep.Items)
            {
              JobOpeningsTableControlRow rec = ((JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow")));
              // Hidden new rows were removed by a deferred delete, so they are dropped here.
              if (rec.Visible && rec.IsNewRecord)
                {
                  JobOpeningsRecord newRecord = new JobOpeningsRecord();

          // Only fields that have a value are parsed into the record. Empty inputs leave the
          // column unset.
          if (MiscUtils.IsValueSelected(rec.DepartmentID)) {
            newRecord.Parse(rec.DepartmentID.SelectedItem.Value, JobOpeningsTable.DepartmentID);
          }
          if (rec.Description.Value != "") {
            newRecord.Parse(rec.Description.Value, JobOpeningsTable.Description);
          }
          if (rec.ExpirationDate.Text != "") {
            newRecord.Parse(rec.ExpirationDate.Text, JobOpeningsTable.ExpirationDate);
          }
          if (rec.OpenDate.Text != "") {
            newRecord.Parse(rec.OpenDate.Text, JobOpeningsTable.OpenDate);
          }
                  submittedUIDataList.Add(rec.PreservedUIData());
                  newRecordList.Add(newRecord);
                }
            }
          }

          // Add any new record to the top of the grid.
          for (int i = 1; i <= this.AddNewRecord; i++) {
            newRecordList.Insert(0, new JobOpeningsRecord());
            submittedUIDataList.Insert(0, new Hashtable());
          }
          // Cleared here, which is why PreRender reads the flag before calling LoadData.
          this.AddNewRecord = 0;
        
          
          // Finally , Add any new records to the DataSource.
          if (newRecordList.Count > 0) {
            // DataSource must not be null here; LoadData always leaves at least an empty array.
            ArrayList finalList = new ArrayList(this.DataSource);
            finalList.InsertRange(0, newRecordList);

            this.DataSource = (JobOpeningsRecord[])finalList.ToArray(typeof(JobOpeningsRecord));
          }

          // Add the UI data associated with the new records to the Hashtable
          if (submittedUIDataList.Count > 0) {
           // Inserted at the front in the same order as the records, so DataBind's index pairing
           // stays correct.
           this.UIData.InsertRange(0, submittedUIDataList);
          }
        }

        /// <summary>
        /// New rows have no stored record, so there is nothing to delete and they are skipped. Ids
        /// are stored as "[id]" joined by commas, for example "[12],[15]".
        /// </summary>
        public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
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
        /// The brackets make the substring test exact: row id 1 looks for "[1]" and does not match
        /// inside "[12]".
        /// </summary>
        protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
        {
          if (DeletedRecordIds == null || DeletedRecordIds.Length == 0) {
            return false;
          }
          return (DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        /// <summary>
        /// Kept in view state across post backs and cleared by SaveData once the deletes are done.
        /// </summary>
        public string DeletedRecordIds { 
          get {
            return _DeletedRecordIds;
          }
          set {
            _DeletedRecordIds = value;
          }
        }
        private string _DeletedRecordIds;

        public virtual void SetDepartmentIDLabel1()
        {
        }

        public virtual void SetDescriptionLabel()
        {
        }

        public virtual void SetExpirationDateLabel()
        {
        }

        public virtual void SetOpenDateLabel1()
        {
        }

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

        public int PageIndex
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

        /// <summary>
        /// Setting this also sets TotalPages by rounding up. For example, 23 records at 10 per page
        /// gives 3 pages. If PageSize is 0, TotalPages keeps its old value.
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
              this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
            }
            _TotalRecords = value;
          }
        }
        private int _TotalRecords;

        public int TotalPages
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
        private int _TotalPages;

        /// <summary>
        /// Set by the LastPage button. LoadData uses it to jump to TotalPages - 1, which is known
        /// only after counting the records.
        /// </summary>
        public bool DisplayLastPage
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
        
        /// <summary>
        /// When true, PreRender reloads and rebinds the grid.
        /// </summary>
        public bool DataChanged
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
        private bool _DataChanged;
        /// <summary>
        /// Set after a save or an immediate delete. It makes PreRender reload and makes
        /// AddNewRecords skip re-creating new rows.
        /// </summary>
        public bool ResetData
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
        private bool _ResetData;
        
        /// <summary>
        /// Number of blank rows to add at the top on the next reload. AddNewRecords sets it back to
        /// 0.
        /// </summary>
        public int AddNewRecord
        {
          get
          {
            return _AddNewRecord;
          }
          set
          {
            _AddNewRecord = value;
          }
        }
        private int _AddNewRecord = 0;

        /// <summary>
        /// Holds one entry per row, in the same order as DataSource, used to restore a row's
        /// unsaved UI state when it is bound.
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
        private OrderBy _CurrentSortOrder;

        public JobOpeningsRecord[] DataSource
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
        private JobOpeningsRecord[] _DataSource;

       /// <summary>
       /// Each of these properties searches the control tree recursively on every access. The cast
       /// fails if a control with that id has another type, and the result is null if no control
       /// has that id.
       /// </summary>
       public LinkButton DepartmentIDLabel1 {
          get {
              return (LinkButton)(MiscUtils.FindControlRecursively(this, "DepartmentIDLabel1"));
          }
        }
    
       public Literal DescriptionLabel {
          get {
              return (Literal)(MiscUtils.FindControlRecursively(this, "DescriptionLabel"));
          }
        }

       public LinkButton ExpirationDateLabel {
          get {
              return (LinkButton)(MiscUtils.FindControlRecursively(this, "ExpirationDateLabel"));
          }
        }

       public ImageButton JobOpeningsAddButton {
          get {
              return (ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsAddButton"));
          }
        }


       public ImageButton JobOpeningsDeleteButton {
          get {
              return (ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton"));
          }
        }

       public IPagination JobOpeningsPagination {
          get {
              return (IPagination)(MiscUtils.FindControlRecursively(this, "JobOpeningsPagination"));
          }
        }

       public ImageButton JobOpeningsResetButton {
          get {
              return (ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton"));
          }
        }

       public CheckBox JobOpeningsToggleAll {
          get {
              return (CheckBox)(MiscUtils.FindControlRecursively(this, "JobOpeningsToggleAll"));
          }
        }

       public LinkButton OpenDateLabel1 {
          get {
              return (LinkButton)(MiscUtils.FindControlRecursively(this, "OpenDateLabel1"));
          }
        }

/// <summary>
/// Hands the URL to the page's EvaluateExpressions together with this control.
/// </summary>
public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
      }

      /// <summary>
      /// Only URLs whose parameters concern this control are changed. A "{" in the URL needs a
      /// selected row to fill it, so having no selection raises the localized error.
      /// </summary>
      public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
      {
        bool needToProcess = AreAnyUrlParametersForMe(url, arg);
        if (needToProcess)
        {
          JobOpeningsTableControlRow recControl = this.GetSelectedRecordControl();
          if (recControl == null && url.IndexOf("{") >= 0)
          {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
          }

          JobOpeningsRecord rec = null;
          if (recControl != null)
          {
            rec = recControl.GetRecord();
          }
          return EvaluateExpressions(url, arg, rec, bEncrypt);
        }
        return url;
      }

      /// <summary>
      /// Returns the position of the first checked row among all repeater rows, or -1 if none is
      /// checked.
      /// </summary>
      public virtual int GetSelectedRecordIndex()
      {
        int counter = 0;
        foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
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
      /// Returns the first checked row in repeater order, or null.
      /// </summary>
      public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
      {
        JobOpeningsTableControlRow[] selectedList = this.GetSelectedRecordControls();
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
      /// Collects the checked rows in repeater order.
      /// </summary>
      public virtual JobOpeningsTableControlRow[] GetSelectedRecordControls()
      {

        ArrayList selectedList = new ArrayList(25);
        foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
        {
          if (recControl.JobOpeningsRecordRowSelection.Checked)
          {
            selectedList.Add(recControl);
          }
        }
        return (JobOpeningsTableControlRow[])selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.SearchEditPositions.JobOpeningsTableControlRow"));
      }


      /// <summary>
      /// Fails with the localized error if nothing is checked. Deferred mode only records and hides
      /// rows until SaveData. Immediate mode deletes right away and sets the reload flags.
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
          if (deferDeletion) {
            if (!recCtl.IsNewRecord) {
              this.AddToDeletedRecordIds(recCtl);
            }

            // Hiding the row keeps it out of SaveData's save step and out of the rows
            // AddNewRecords re-creates.
            recCtl.Visible = false;
            
            // Setting the checkbox to false is necessary when the deletion
            // is deferred.  Otherwise, when new records are added, they 
            // will pick up the checked property of the underlying control and
            // delete the wrong record
            recCtl.JobOpeningsRecordRowSelection.Checked = false;
          } else {
            // Each row is deleted on its own, inside whatever transaction the caller opened.
            recCtl.Delete();

            this.DataChanged = true;
            this.ResetData = true;
          }
        }
      }

      /// <summary>
      /// Returns the row controls in repeater order, or null when the repeater is not found.
      /// </summary>
      public JobOpeningsTableControlRow[] GetRecordControls()
      {
        ArrayList recList = new ArrayList();
        
        Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
        if (rep == null) { return null;}
        foreach (RepeaterItem repItem in rep.Items)
        {
          JobOpeningsTableControlRow rec = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
          recList.Add(rec);
        }

        return (JobOpeningsTableControlRow[])recList.ToArray(System.Type.GetType("JobApplication.UI.Controls.SearchEditPositions.JobOpeningsTableControlRow"));
        } // GetRecordControls

  //  Event Handlers
  // Pagination Events
  public virtual void JobOpeningsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
      {
        // Each pagination handler only sets state. PreRender reloads because DataChanged is set,
        // and an exception becomes a script alert with ErrorOnPage set.
        this.PageIndex = 0;
        this.DataChanged = true;
      } 
      catch (Exception ex) 
      {
    this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } 
  }

  //  Event Handlers
  // Pagination Events
  public virtual void JobOpeningsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
      {
        // Sets a flag instead of an index because the last page depends on the record count, which
        // LoadData computes later.
        this.DisplayLastPage = true;
        this.DataChanged = true;
      } 
      catch (Exception ex) 
      {
    this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } 
  }

  //  Event Handlers
  // Pagination Events
  public virtual void JobOpeningsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
      {
        // No upper bound is checked here. LoadData clamps an index past the end to the last page.
        this.PageIndex += 1;
        this.DataChanged = true;
      } 
      catch (Exception ex) 
      {
    this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } 
  }

  //  Event Handlers
  // Pagination Events
  public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender,  System.EventArgs args)
  {
    try 
      {
        this.DataChanged = true;
        // Text that is not a number throws here and is reported through the alert below. The
        // 1-based page text becomes a 0-based index.
        this.PageSize = Convert.ToInt32(this.JobOpeningsPagination.PageSize.Text);
        this.PageIndex = Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
      } 
      catch (Exception ex) 
      {
    this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } 
  }

  //  Event Handlers
  // Pagination Events
  public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
      {
        // Stays on the first page and triggers no reload.
        if (this.PageIndex > 0) {
          this.PageIndex -= 1;
          this.DataChanged = true;
        }
      } 
      catch (Exception ex) 
      {
    this.Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } 
  }

  //  Event Handlers
  // Sorting Events
  public virtual void DepartmentIDLabel1_Click(object sender,  System.EventArgs args)
  {
    // A column that is not in the current sort replaces it and sorts ascending. Clicking the same
    // column again reverses it, so two clicks give descending.
    OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.DepartmentID);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(JobOpeningsTable.DepartmentID, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }
    this.DataChanged = true;
  }

  //  Event Handlers
  // Sorting Events
  public virtual void ExpirationDateLabel_Click(object sender,  System.EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.ExpirationDate);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(JobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }
    this.DataChanged = true;
  }

  //  Event Handlers
  // Sorting Events
  public virtual void OpenDateLabel1_Click(object sender,  System.EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.OpenDate);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(JobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }
    this.DataChanged = true;
  }

  //  Event Handlers
  // Add, Save and Cancel button events
  public virtual void JobOpeningsAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
      {
        DbUtils.StartTransaction();

        // Asks for one blank row. PreRender then reloads, keeps the rows on screen and sets focus
        // to the new row.
        this.AddNewRecord = 1;
        this.DataChanged = true;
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

  //  Event Handlers
  // Add, Save and Cancel button events
  public virtual void JobOpeningsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
      {
        DbUtils.StartTransaction();

        // A page refresh resends the delete post back, and this check stops the rows from being
        // marked again. Deletion is deferred, so nothing reaches the database until SaveData runs.
        if (!this.Page.IsPageRefresh) {
                          this.DeleteSelectedRecords(true);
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

  //  Event Handlers
  // Add, Save and Cancel button events
  public virtual void JobOpeningsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try 
      {
        // Same restore as ResetControl, but the page index is kept and DataChanged forces a
        // reload.
        this.CurrentSortOrder.Reset();
        if (this.InSession(this, "Order_By")) {
          this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        } else {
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
        /// Runs after all post back handlers, so the grid is loaded and bound once with the final
        /// state, inside a transaction that is always ended in finally.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
          try 
          {
            DbUtils.StartTransaction();       

            this.RegisterPostback();
            // Skips reloading after a reported error, and when no handler changed data, no reset
            // was requested and the page is not a refresh.
            if (this.Page.ErrorOnPage || (!this.Page.IsPageRefresh && this.DataChanged == false && this.ResetData == false)) {
              return;
            }

            // save AddNewRecord before it is resetted in the LoadData function.
            // This property is needed below
			bool isNewRecord = (this.AddNewRecord > 0);

			// LoadData must come first, because DataBind reads the DataSource and UIData it
			// builds.
			this.LoadData();
			this.DataBind();

            // Focus is set only after binding, when the new row's controls exist.
            if (isNewRecord) {
              this.SetFocusToAddedRow();	
            }
          } catch (Exception ex) {
            // A load failure is shown to the user as an alert and is not rethrown.
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
              DbUtils.EndTransaction();
          }
        }

        /// <summary>
        /// New rows are placed first, so the first new row found is normally the top row. Focus
        /// goes to its first visible editable child, and UpdatePanel1, if present, is refreshed so
        /// a partial post back shows the focus.
        /// </summary>
        protected virtual void SetFocusToAddedRow()
        {
          // get the reference to the current repeater
          Repeater _currentDataRepeater = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
          if (_currentDataRepeater == null || _currentDataRepeater.Items.Count == 0) {
            return;
          }
			
          foreach(RepeaterItem item in _currentDataRepeater.Items)
          {
            // Focus scripts are loaded for each item up to and including the first new row.
            this.Page.LoadFocusScripts(item);
            JobOpeningsTableControlRow currCtrl = (JobOpeningsTableControlRow)item.FindControl("JobOpeningsTableControlRow");
            if (currCtrl.IsNewRecord)
            {
              foreach (Control c in currCtrl.Controls) {
                if (c.Visible && this.Page.IsControlEditable(c, false)) {
                  c.Focus();
                  UpdatePanel UpdatePanel1 = (UpdatePanel)(this.Page.FindControlRecursively("UpdatePanel1"));
                  if(UpdatePanel1 != null){
                    UpdatePanel1.Update();
                  }
                  return;
                }
              }
              return;
            }
          }
        }

        /// <summary>
        /// Stores the sort, paging and deleted ids so Control_Init can restore the first three when
        /// the page is next shown.
        /// </summary>
        protected override void SaveControlsToSession()
        {
          // Save filter controls to values to session.
          base.SaveControlsToSession();

          // Save table control properties to the session.
          if (this.CurrentSortOrder != null) {
            this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
          }
          this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
          this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

          this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {
          // Save table control properties to the session.
          HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the same keys, so restored state is used only once.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
          // Clear filter controls values from the session.
          base.ClearControlsFromSession();

          // Clear table control properties from the session.
          this.RemoveFromSession(this, "Order_By");
          this.RemoveFromSession(this, "Page_Index");
          this.RemoveFromSession(this, "Page_Size");
          this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// On a post back this runs after Init, so the view-state sort and paging replace what Init
        /// read from session. A missing sort falls back to the default OrderBy.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
          base.LoadViewState(savedState);

          string orderByStr = (string)ViewState["JobOpeningsTableControl_OrderBy"];
          if (orderByStr != null && orderByStr.Length > 0) {
            CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
          } else {
            CurrentSortOrder = new OrderBy(true, true);
          }

          // Each value is restored only if it was stored, so a missing key keeps the value Init
          // set.
          if (ViewState["Page_Index"] != null)
            this.PageIndex = (int)ViewState["Page_Index"];
          if (ViewState["Page_Size"] != null)
            this.PageSize = (int)ViewState["Page_Size"];

          this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// Values are written before base.SaveViewState, so they are included in the state it
        /// returns.
        /// </summary>
        protected override object SaveViewState()
        {
          if (CurrentSortOrder != null) {
            ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
          }
          ViewState["Page_Index"] = this.PageIndex;
          ViewState["Page_Size"] = this.PageSize;

          ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

          return (base.SaveViewState());
        }

       /// <summary>
       /// Hides the inherited Page with a BaseApplicationPage cast. The cast fails if the control
       /// sits on any other page type.
       /// </summary>
       public BaseApplicationPage Page
       {
         get {
           return ((BaseApplicationPage)base.Page);
         }
       }

         }
}
#endregion
