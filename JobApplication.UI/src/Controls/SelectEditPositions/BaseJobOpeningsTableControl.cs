/*
 * Drives a paged, sortable, editable table of job-opening records limited to the position shown by
 * a PositionsRecordControl found elsewhere on the page. Click handlers for paging, sorting, add,
 * delete and reset mostly set state such as PageIndex, CurrentSortOrder, AddNewRecord and
 * DataChanged. Control_PreRender then calls LoadData and DataBind inside a transaction when the
 * page is refreshed or one of those flags is set. LoadData builds the filter and sort, counts and
 * clamps the page, fetches or rebuilds the row records and puts new blank rows first; DataBind
 * hands each record and its preserved UI data to a repeater row by position. Sort order, page
 * index, page size and pending deletions carry over between requests through view state, and
 * session keys seed them once in Control_Init before being cleared.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.SelectEditPositions
{
public class BaseJobOpeningsTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Wires the three lifecycle handlers: Init restores paging and sort state, Load attaches
        /// the button handlers, and PreRender loads and binds data after every click handler has
        /// set its flags.
        /// </summary>
        public BaseJobOpeningsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Reads the sort order, page size and page index saved in session under this control's
        /// keys. A missing Order_By gives a new OrderBy(true, true), and missing Page_Size and
        /// Page_Index default to 10 and 0. On a postback LoadViewState runs after this and can
        /// replace these values.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
        
            // Clearing the keys right after reading them means a session value only seeds the
            // first request that reads it; later postbacks rely on view state.
            ClearControlsFromSession();
        }
        

        /// <summary>
        /// Handlers are attached on every request, because event subscriptions are not kept across
        /// postbacks; clicks are raised after Load, so they must be in place by the end of this
        /// method.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Stores the page's app-relative path in session under AppRelativeVirtualPath, the key
            // the four-argument CreateWhereClause overload reads.
            SaveControlsToSession_Ajax();

                
            // Setup the button events.
      
            this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
      
            this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
            this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
            this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
            this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
            this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);
            // The three column headers are link buttons; each click toggles or replaces the sort
            // on its column.
            this.DepartmentIDLabel1.Click += new EventHandler(DepartmentIDLabel1_Click);
            this.ExpirationDateLabel.Click += new EventHandler(ExpirationDateLabel_Click);
            this.OpenDateLabel1.Click += new EventHandler(OpenDateLabel1_Click);
            this.JobOpeningsAddButton.Click += new ImageClickEventHandler(JobOpeningsAddButton_Click);
            this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(JobOpeningsDeleteButton_Click);
            this.JobOpeningsResetButton.Click += new ImageClickEventHandler(JobOpeningsResetButton_Click);
        }
        
        //  To customize, override this method in JobOpeningsTableControl.
        public virtual void LoadData()
        {
            // When CreateWhereClause sets RunQuery to false, because no position record is on the
            // page, the database is not queried and only requested blank rows are shown. Otherwise
            // the record count drives paging, and the records come either from the database or,
            // while rows are being added, from the row controls already on screen.
            try
            {
                WhereClause wc = this.CreateWhereClause();
                if (wc != null && wc.RunQuery == false)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    Type recType = typeof(JobApplication.Business.JobOpeningsRecord);
                    // ToArray with the element type builds a real JobOpeningsRecord[], so the cast
                    // succeeds; the untyped ToArray would give object[] and the cast would fail.
                    this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));

                    // Blank rows asked for by the Add button are still added here, so the empty
                    // table can show an entry row.
                    this.AddNewRecords();

                    return;
                }
                
                // CreateOrderBy returns the live CurrentSortOrder object, so changes made by the
                // header click handlers apply to this fetch.
                OrderBy orderBy = this.CreateOrderBy();
                
                // Get page size
                this.GetPageSize();
        
                // Get the total number of records (to be used by the pagination control and for making the 
                // query run faster).
                this.TotalRecords = JobOpeningsTable.GetRecordCount(wc);
                    
                // TotalPages was just recomputed by the TotalRecords setter. With 23 records at
                // page size 10 there are 3 pages, so an index of 5, or any index when the Last
                // button set DisplayLastPage, becomes 2. With 0 records TotalPages is 0 and the
                // index becomes 0. When PageSize is 0 the setter leaves TotalPages as it was.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                    this.PageIndex = 0;
                else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                    this.PageIndex = this.TotalPages - 1;

                // No matching records gives an empty typed array; AddNewRecords below may still
                // put blank rows in front of it.
                if (this.TotalRecords <= 0)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    Type recType = typeof(JobApplication.Business.JobOpeningsRecord);
                    this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));
                }
                else if (this.AddNewRecord > 0) 
                {
                    // While rows are being added the page is not refetched. Stored rows are
                    // rebuilt from their row controls, which keeps unsaved edits on screen, and
                    // their UI state is queued in UIData in the same order as the records.
                    ArrayList alist = new ArrayList(0);
                    foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
                    {
                        // New rows are skipped here because AddNewRecords rebuilds them from their
                        // inputs and places them ahead of this list.
                        if (!recControl.IsNewRecord)
                        {
                            // The row's record is set as its DataSource before GetUIData runs, and
                            // that same object is what is added to the list.
                            recControl.DataSource = recControl.GetRecord();
                            recControl.GetUIData();
                            alist.Add(recControl.DataSource);
                            // UIData entries line up index for index with the records in alist;
                            // DataBind later gives UIData[i] to row i.
                            UIData.Add(recControl.PreservedUIData());
                        }
                    }

                    Type type = typeof(JobApplication.Business.JobOpeningsRecord);
                    DataSource = (JobOpeningsRecord[])(alist.ToArray(type));
                }
                                   
                else
                {
                    // Get the records from the database
                    this.DataSource = JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }
                
                // Add new empty records to the data source.
                this.AddNewRecords();
               
                // Uncheck all checkboxes in the table.
                this.JobOpeningsToggleAll.Checked = false;
            }
            catch (Exception ex)
            {   
                // Re-throws with the inner message appended, for example "X InnerException: Y";
                // the new exception carries ex.InnerException as its inner exception.
                string message = ex.Message;
                if (ex.InnerException != null)
                {
                    message += " InnerException: " + ex.InnerException.Message;
                }
                
                throw new Exception(message, ex.InnerException);
            }
        }

        /// <summary>
        /// Binds the repeater to DataSource and then each row to its record by position. It must
        /// follow LoadData, since DataSource sets both the repeater's item count and each row's
        /// record. With a null DataSource it stops after the base binding.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
                return;

            // Populate all the drop-downs for the DataRepeater.  If the data source is YYY_RecordList collection
            // all information to bind all drop-downs in the datarepeater was already fetched using a 
            // single query, so that no additional queries were made to database.
            PreFetchForeignKeyValues();
            
            // Pagination buttons and labels are bound from PageIndex, TotalPages and TotalRecords,
            // which LoadData has just set.
            this.BindPaginationControls();

            // Set the repeater data source
            Repeater JobOpeningsTableControlRepeater = 
                ((Repeater)this.FindControl("JobOpeningsTableControlRepeater"));

          if (JobOpeningsTableControlRepeater == null)
                return;
          
          // The repeater creates one item per array element, so Items[index] in the loop below
          // matches DataSource[index].
          JobOpeningsTableControlRepeater.DataSource = this.DataSource;
          JobOpeningsTableControlRepeater.DataBind();

            // On every repeater row, bind each button
            int index=0;

            foreach (RepeaterItem Item in JobOpeningsTableControlRepeater.Items)
            {
                JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)Item.FindControl("JobOpeningsTableControlRow");
                // UIData was built in LoadData and AddNewRecords in the same order as DataSource,
                // so entry i holds the prior input state of row i when such an entry exists.
                recControl.DataSource= this.DataSource[index];
                if (this.UIData.Count > index)
                    recControl.PreviousUIData = this.UIData[index];
          
                recControl.DataBind();
                // Rows queued for deferred deletion stay in the repeater but are hidden, so
                // SaveData can still find and delete them.
                recControl.Visible = !InDeletedRecordIds(recControl);
                index++;
            }
            
            // These four setters and SetFormulaControls are empty hooks called after every row is
            // bound.
            this.SetDepartmentIDLabel1();
            this.SetDescriptionLabel();
            this.SetExpirationDateLabel();
            this.SetOpenDateLabel1();

            this.SetFormulaControls();
        }


        public virtual void SetFormulaControls()
        {
        }

        /// <summary>
        /// Hands the whole record array and the DepartmentID column to the page's batch loader, so
        /// department lookups for every row are fetched together before the rows bind. A null
        /// DataSource does nothing.
        /// </summary>
        public void PreFetchForeignKeyValues() {
            if (this.DataSource == null)
                return;

            Page.PregetDfkaRecords(JobOpeningsTable.DepartmentID, this.DataSource);
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void RegisterPostback()
        {
        }
        
        // To customize, override this method in JobOpeningsTableControl.
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, 
            	string format) {
        	
        	// Evaluates the formula against the given record, with this control as the calling
        	// control. A null result gives an empty string; a non-null format sends the result
        	// through BaseFormulaUtils.Format, otherwise ToString is used.
        	FormulaEvaluator	evaluator = new FormulaEvaluator();
        	evaluator.DataSource = dataSourceForEvaluate;
        	evaluator.CallingControl = this;
        	object result = evaluator.Evaluate(formula);
        	if (result == null)
        		return "";
        	
        	if (format != null)
        		return BaseFormulaUtils.Format(result, format);
        	
        	return result.ToString();
        }
        
        /// <summary>
        /// Shorthand with no record and no format.
        /// </summary>
        public virtual string EvaluateFormula(string formula) {
        	return EvaluateFormula(formula, null, null);
        }
        
        /// <summary>
        /// Shorthand with a record but no format.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
        	return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }
                
        /// <summary>
        /// Resets the Current Sort Order to its default
        /// </summary>
        /// <remarks>
        /// This is called by popup search controls, and should not need to be called anywhere in your code
        /// </remarks>
        public virtual void ResetControl()
        {
            // Puts the sort back to the session copy or a new default and returns to the first
            // page. Unlike Control_Init, it leaves the session keys in place.
            this.CurrentSortOrder.Reset();
            
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
        
            this.PageIndex = 0;
        }
        

        protected virtual void BindPaginationControls()
        {
            // Bind the buttons for JobOpeningsTableControl pagination.
            this.JobOpeningsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            // First and Previous are off on page 0, and Last and Next are off on the final page.
            // For example, at index 2 of 3 pages Last and Next are off while First and Previous
            // are on.
            this.JobOpeningsPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            // With no pages the final index would be −1, which index 0 never equals, so the
            // equality test alone would leave Last and Next enabled; this check turns them off.
            if (this.TotalPages == 0)
                this.JobOpeningsPagination.LastPage.Enabled = false;
            this.JobOpeningsPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
                this.JobOpeningsPagination.NextPage.Enabled = false;
            this.JobOpeningsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
            
            // Bind the pagination labels.
            if (this.TotalPages > 0)
                this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            else
                this.JobOpeningsPagination.CurrentPage.Text = "0";
                
            // PageSizeButton_Click reads the page size and current page back from these same text
            // fields, and the current page label is 1-based.
            this.JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();
            this.JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
        }
        
        
        
        /// <summary>
        /// Walks every row: rows listed in DeletedRecordIds are deleted, visible rows save their
        /// changes, and hidden rows that are not listed, such as new rows deleted before being
        /// saved, are skipped.
        /// </summary>
        public virtual void SaveData()
        {
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
                // delete the row from the database if this row had been selected for deletion.
                if(this.InDeletedRecordIds(recCtl))
                    recCtl.Delete();
                
                // save all changes made to the recordset, as well as to the current record
                else if(recCtl.Visible) 
                    recCtl.SaveData();
            }
            // DataChanged and ResetData make Control_PreRender reload from the database; ResetData
            // also makes AddNewRecords drop unsaved blank rows instead of rebuilding them.
            this.DataChanged = true;
            this.ResetData = true;
            
            // Set all records from "Add Mode" into "Edit Mode"
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
                // Rows just saved are now stored records, so later loads treat them as existing
                // rather than new.
                recCtl.IsNewRecord = false;
            }
            
            // The pending list is cleared so the same ids are not deleted again on a later save.
            this.DeletedRecordIds = null;
        }
        
        
        /// <summary>
        /// Returns the same object that the sort handlers change and that view state and session
        /// save, not a copy.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
            return CurrentSortOrder;
        }
        
        /// <SUMMARY>
        /// This property is used to communicate with Search Popup control.
        /// This is a value of the foreign key column we filter the results by.
        /// </SUMMARY>
        string parentSelectedKeyValue;
        public string ParentSelectedKeyValue {
            get {
                return parentSelectedKeyValue;
            }
            set {
                parentSelectedKeyValue = value;
            }
        }
        
        /// <summary>
        /// Creates a new WhereClause based on the information passed to it.
        /// </summary>
        /// <remarks>Make sure you validate this before using it.  The 3-tier
        ///          architecture exposes the WhereClause to the UI, so make sure
        ///          you validate your code carefully.
        /// </remarks>
        public virtual WhereClause CreateWhereClause()
        {
            // Limits job openings to the position record shown in a PositionsRecordControl found
            // anywhere on the page. The inner filter on the table instance is cleared first, so
            // the clause built here is the only filter set. The position's ID0 is also saved as
            // key XML in session, so the four-argument overload can rebuild the same filter in a
            // later request.
            JobOpeningsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            
            KeyValue paramKeyValue = new KeyValue();
            
            // Restrict records by the position shown in the PositionsRecordControl.
            PositionsRecordControl PositionsRecordControl = MiscUtils.FindControlRecursively(Page, "PositionsRecordControl") as PositionsRecordControl;
            // GetRecord is called again below for the value, so it must return the same position
            // each time within this request.
            if (PositionsRecordControl != null && PositionsRecordControl.GetRecord() != null)
            {
                wc.iAND(JobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, PositionsRecordControl.GetRecord().ID0.ToString());
                paramKeyValue.AddElement(JobOpeningsTable.JobPosition.InternalName, PositionsRecordControl.GetRecord().ID0.ToString());
            }
            else {
            	// Without a position there is nothing to filter on, so RunQuery false tells
            	// LoadData to show no stored rows without querying. This early return also skips
            	// the session write, so the session keeps whatever filter an earlier request
            	// stored.
            	wc.RunQuery = false;
            	return wc;
            }

            // The key name here must match the one read by the four-argument overload.
            HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] = paramKeyValue.ToXmlString();
           
            return wc;
        }

        /// <summary>
        /// Creates a new WhereClause based on the information passed to it.
        /// </summary>
        /// <remarks>Make sure you validate this before using it.  The 3-tier
        ///          architecture exposes the WhereClause to the UI, so make sure
        ///          you validate your code carefully.
        /// </remarks>
        public virtual WhereClause CreateWhereClause(
            string searchText, 
            string fromSearchControl, 
            string AutoTypeAheadSearch, 
            string AutoTypeAheadWordSeparators)
        {
            // Rebuilds the position filter from the key XML saved in session by the parameterless
            // overload. If the session value is missing, is not key XML, or lacks the JobPosition
            // column, the clause has no condition.
            JobOpeningsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            
            string appRelativePath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];

              string keyString = HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] as string;
              // IsXmlKey guards XmlToKey, so plain text left under this key is ignored.
              if (keyString != null && KeyValue.IsXmlKey(keyString))
              {
                  KeyValue paramKeyValue = KeyValue.XmlToKey(keyString);
                  if (paramKeyValue != null && paramKeyValue.ContainsColumn(JobOpeningsTable.JobPosition))
                  {
                      wc.iAND(JobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, paramKeyValue.GetColumnValue(JobOpeningsTable.JobPosition).ToString()); 
                  }
              }

            return wc;
        }
        
        /// <summary>
        /// Formats the auto-suggest dropdown text in AutoComplete.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, 
            int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, 
            string AutoTypeAheadWordSeparators, ArrayList resultList)
        {   
            //get the index of the search text within the displayed result
            int startindex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            
            //String for the display result
            string displayResult = null;
            // Checks whether resultItem matches prefixText under the search mode, builds a display
            // string of about columnLength characters with "..." marking cut text, trims it to the
            // line holding the match, and adds it in double quotes to resultList. It returns true
            // only when a new entry was added.
            bool isMatchFoundInMiddle = false;
            bool hasResultAdded = false;

            // In words-starting mode a match that is not at position 0 must follow a word
            // separator. AutoTypeAheadWordSeparators is used as a regex fragment in front of the
            // escaped prefix, so the found index is where the separator starts. For example, with
            // separators "[ ]", prefix "an" and item "Lead analyst", the index moves from 5 to 4.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && startindex != 0)
            {
                 Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if(r.IsMatch(resultItem))
                {
                   startindex = r.Match(resultItem).Index;
                   isMatchFoundInMiddle = true;
                }
                //To check whether next character is space or not - to match the exact word only. For eg: to match 'a' in 'a unit a device A new App'
                if(resultItem[startindex].ToString() != " ")
                {
                    Regex r1 =  new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if(r1.IsMatch(resultItem))
                    {
                        startindex = r1.Match(resultItem).Index;
                        isMatchFoundInMiddle = true;
                    }
                }
            }

            //to get the result based on the AutoExtenderList property in the view
            //The result will be having search text at the begining, middle and at the end
            if (startindex == 0 || isMatchFoundInMiddle || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                // At-beginning display starts at the match. If the rest fits in columnLength it is
                // shown whole, with a leading "..." unless it starts at 0. Otherwise it is cut to
                // columnLength−3 characters plus "..." when it starts at 0, or to columnLength−6
                // with "..." on both sides. For example, with columnLength 20 and a 40-character
                // item matched at 10, the result is "..." + 14 characters + "...".
                if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // In anywhere mode the start moves back to the first character of the first
                    // word containing the prefix, because \S* takes the non-space characters
                    // before it; for "Clean up" and "an" the start becomes 0.
                    Regex r = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r.IsMatch(resultItem))
                    {
                        startindex = r.Match(resultItem).Index;
                        isMatchFoundInMiddle = true;
                    }
                    if ((resultItem.Length - startindex) <= columnLength) 
                    {
                        if (startindex == 0)
                            displayResult = resultItem;
                        else
                            displayResult = "..." + resultItem.Substring(startindex, resultItem.Length - startindex);
                    } 
                    else 
                        if(startindex == 0)
                            displayResult = resultItem.Substring(startindex, (columnLength - 3)) + "...";
                        else
                            displayResult = "..." + resultItem.Substring(startindex, (columnLength - 6)) + "...";
                } 
                else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // In-middle display shows short items whole and otherwise takes a columnLength
                    // window. The window starts at 0 when the match ends exactly at columnLength
                    // or starts within the first half column, ends at the item's end when less
                    // than half a column remains, and otherwise puts the match half a column in.
                    // For example, with columnLength 20 and a 60-character item matched at 30,
                    // characters 20 to 39 are shown with "..." on both sides.
                    int intExtenderLength = columnLength / 2;

                    if (resultItem.Length <= columnLength) 
                        displayResult = resultItem;
                    else if ((startindex + prefixText.Length) == columnLength)
                        displayResult = resultItem.Substring(0, columnLength) + "...";
                    else if ((resultItem.Length - startindex) < intExtenderLength) 
                        displayResult = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
                    else if (startindex <= intExtenderLength)
                        displayResult = resultItem.Substring(0, columnLength) + "...";
                    else
                        displayResult = "..." + resultItem.Substring((startindex - intExtenderLength), columnLength) + "...";
                }    
                else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // Moves the end point to the first whitespace after the match, or to the
                    // end of the text, so the shown text ends on the matched word.
                    Regex r = new Regex(@"\s", RegexOptions.IgnoreCase);
                    // The prefix is searched from the match index, clamped to 0; if it is not
                    // found, the end point is set one past the start.
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(startindex, 0), StringComparison.CurrentCultureIgnoreCase);
                    matchEnd = (matchEnd < 0) ? startindex + 1 : matchEnd + prefixText.Length;
                    // The whitespace search begins at matchEnd. With no whitespace after it, the
                    // display runs to the item's end and gets no trailing "...".
                    if(r.IsMatch(resultItem, matchEnd))
                       startindex = r.Match(resultItem, matchEnd).Index;
                    else
                        startindex = resultItem.Length;
                    if (startindex > resultItem.Length) 
                        startindex = resultItem.Length;
                    // If the end point fits in the column, the text from 0 to that point is shown.
                    // Otherwise the window ending there is columnLength−3 characters when it ends
                    // the item, with a leading "..." only, or columnLength−6 characters with "..."
                    // on both sides. For example, with columnLength 20, a 50-character item and a
                    // space at 30, the result is "..." + characters 16 to 29 + "...".
                    if (startindex <= columnLength) 
                        displayResult = resultItem.Substring(0, startindex) + (startindex == resultItem.Length ? "" : "...");
                    else 
                        displayResult = "..." 
                                      + resultItem.Substring((startindex - (startindex == resultItem.Length ? (columnLength - 3) : (columnLength - 6))),
                                                             (startindex == resultItem.Length ? (columnLength - 3) : (columnLength - 6))) 
                                      + (startindex == resultItem.Length ? "" : "...");
                }

                // scan for newline characters and truncate.
                int startSearchIndex = displayResult.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
        
                // Newline trimming keeps only the line that holds the prefix. First the text is
                // cut at the first newline after the match, and a trailing "..." is kept if the
                // text already had one.
                Regex r1 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                
                int foundNewlineIndex = -1;
                if (r1.IsMatch(displayResult, startSearchIndex))
                    foundNewlineIndex = r1.Match(displayResult, startSearchIndex).Index;
        
                if (foundNewlineIndex > -1) {
                    if (displayResult.EndsWith("..."))
                        displayResult = displayResult.Substring(0, foundNewlineIndex) + "...";
                    else
                        displayResult = displayResult.Substring(0, foundNewlineIndex);
                }

                // A right-to-left search from the match position finds the last newline before it,
                // and everything up to and including that newline is dropped. Match.Length covers
                // both "\n" and "\r\n". For example, "ab\ncd" with prefix "cd" finds "\n" at 2 and
                // keeps "cd", with the leading "..." restored if it was there.
                Regex r2 = new Regex(@"(\r\n|\n)", (RegexOptions.IgnoreCase | RegexOptions.RightToLeft));

                int foundNewlineIndex2 = -1;
                if (r2.IsMatch(displayResult, startSearchIndex))
                    foundNewlineIndex2 = r2.Match(displayResult, startSearchIndex).Index;

                if (foundNewlineIndex2 > -1) {
                    if (displayResult.StartsWith("..."))
                        displayResult = "..." + displayResult.Substring(foundNewlineIndex2 + r2.Match(displayResult, startSearchIndex).Length);
                    else
                        displayResult = displayResult.Substring(foundNewlineIndex2 + r2.Match(displayResult, startSearchIndex).Length);
                }

                // Entries are stored wrapped in double quotes, and the duplicate check uses the
                // same quoted form, so two items trimmed to the same text produce one entry.
                if (displayResult != null && !resultList.Contains("\"" + displayResult + "\"")) 
                {
                    resultList.Add("\"" + displayResult + "\"");
                    hasResultAdded = true;
                }
            }
            return hasResultAdded;
        }
        
        /// <summary>
        /// Retrieves the PageSize from the PageSize input.
        /// </summary>
        protected virtual void GetPageSize()
        {
            if (this.JobOpeningsPagination.PageSize.Text.Length > 0)
            {
            }
        }
        
        // if there are empty records to be added, add them to the current 
        // datasource.  If this function is not called, 
        // The AddNewRecord information will not be preserved on control 
        // refresh.
        //
        // The function should only be called after searching/sorting result set
        // has been fetched from datastore.
        //
        protected virtual void AddNewRecords()
        {
            // Rebuilds unsaved new rows from their inputs and places them, together with
            // AddNewRecord fresh blank records, in front of DataSource, and puts their UI state in
            // front of UIData in the same order. When ResetData is set the unsaved rows are
            // dropped and only fresh blanks are added. For example, two unsaved rows and
            // AddNewRecord 1 give [blank, unsaved1, unsaved2, page records].
            ArrayList alist = new ArrayList();
            List<Hashtable> UIDataAdded = new List<Hashtable>();
            
            if (this.ResetData == false)
            {
                // Check if there is some data to add.
                Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
                // Before the repeater exists there are no on-screen rows to carry over, and this
                // return also skips the requested blank rows.
                if (rep == null)
                    return;
                
                // If there already exists some new records, add them to the record set as well.
                foreach (RepeaterItem repItem in rep.Items)
                {
                    JobOpeningsTableControlRow rowControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                    // Hidden rows, which were deleted before saving, and stored rows are skipped;
                    // stored rows come from the fetch or from LoadData.
                    if (rowControl.Visible == false || rowControl.IsNewRecord == false)
                        continue;
                    
                    JobOpeningsRecord r = new JobOpeningsRecord();
                    
                    // Only filled inputs are parsed into the new record, so empty fields stay
                    // unset; the department dropdown counts only when IsValueSelected reports a
                    // chosen value.
                    if (MiscUtils.IsValueSelected(rowControl.DepartmentID))
                            r.Parse(rowControl.DepartmentID.SelectedItem.Value, JobOpeningsTable.DepartmentID);
                    if (rowControl.Description.Value != "")
                            r.Parse(rowControl.Description.Value, JobOpeningsTable.Description);
                    if (rowControl.ExpirationDate.Text != "")
                            r.Parse(rowControl.ExpirationDate.Text, JobOpeningsTable.ExpirationDate);
                    if (rowControl.OpenDate.Text != "")
                            r.Parse(rowControl.OpenDate.Text, JobOpeningsTable.OpenDate);
                    
                    UIDataAdded.Add(rowControl.PreservedUIData());
                    alist.Add(r);
                }
            }
            
            // Add the new records
            for (int i = 1;i <= this.AddNewRecord; i++)
            {
                // Inserting at 0 puts each fresh blank row at the very top, ahead of the rebuilt
                // unsaved rows.
                alist.Insert(0, new JobOpeningsRecord());
                UIDataAdded.Insert(0, new Hashtable());
            }

            // Cleared after use; Control_PreRender reads the count before calling LoadData, to
            // decide whether to focus the new row.
            AddNewRecord = 0;
            
            if (alist.Count > 0) 
            {
                // Copies the current records into a list, so the new ones can be inserted in front
                // of them.
                ArrayList existingList = new ArrayList(this.DataSource);
                existingList.InsertRange(0, alist);

                Type recType = typeof(JobApplication.Business.JobOpeningsRecord);
                this.DataSource = (JobOpeningsRecord[])(existingList.ToArray(recType));
            }
            
            // Keeps UIData aligned with DataSource, since DataBind pairs them by index.
            if (UIDataAdded.Count > 0) 
                UIData.InsertRange(0, UIDataAdded);
        }

        /// <summary>
        /// Appends the row's RecordUniqueId in brackets, comma-separated, so "[5]" followed by id 9
        /// becomes "[5],[9]". New rows are ignored because they have no stored record to delete.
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
        
        /// <SUMMARY>
        /// Determines whether the record is in the deleted list.
        /// </SUMMARY>
        protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
        {
            // A null or empty list means nothing is pending deletion.
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0 )
            {
                return false;
            }
            
            // The brackets make the substring test match whole ids, so "[1]" is not found inside
            // "[12]".
            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }
        
        /// <SUMMARY>
        /// Holds info on what records were deleted until the data is saved.
        /// </SUMMARY>
        string _DeletedRecordIds;
        /// <summary>
        /// Pending deletions are carried between postbacks in view state and also written to
        /// session by SaveControlsToSession.
        /// </summary>
        public string DeletedRecordIds {
            get {
                return this._DeletedRecordIds;
            }
            set {
                this._DeletedRecordIds = value;
            }
        }

        public virtual void SetDepartmentIDLabel1() {
        }
        public virtual void SetDescriptionLabel() {
        }
        public virtual void SetExpirationDateLabel() {
        }
        public virtual void SetOpenDateLabel1() {
        }

        /// <summary>
        /// This event is raised on PreRender
        /// On this event we gather all data from the database
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            // Runs after every click handler, so the flags they set decide whether data loads.
            // Loading and binding happen inside a transaction that is ended in the finally block
            // whatever happens.
            try
            {
                // Open connections and begin transaction.
                DbUtils.StartTransaction();

                //Register Postbacks, This is done in PreRender 
                //so that we don't have to do this on every event
                RegisterPostback();

                // Exit if there were errors in validation
                if (Page.ErrorOnPage == false)
                {
                    // Only fetch data if page is NOT being refreshed.
                    // When Page_Refresh is clicked, no data is reloaded,
                    // it's re-bound to the existing records.  Operations
                    // like Edit, Add, Delete, Update, New, etc, will 
                    // change the records collection but not actually load 
                    // from the database.  State will be preserved in 
                    // each control because of ViewState.
                    if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
                    {
                        // If we are adding records, inidicate so.
                        bool noData = (this.AddNewRecord > 0);
                        
                        // AddNewRecord is read before LoadData because AddNewRecords resets it to
                        // 0.
                        this.LoadData();
                        this.DataBind();

                        // Focus on the newly added row
                        if (noData)
                        {
                            SetFocusToAddedRow();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors during loading or binding are shown to the user as a script alert instead
                // of propagating.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Close all connections and end transaction.
                DbUtils.EndTransaction();
            }
            
       
        }
        
        /// <summary>
        /// Gives focus to the first visible, editable child of the first new row and updates
        /// UpdatePanel1 when it is present, so the focus change reaches the browser on a partial
        /// postback. Focus scripts are loaded for each item visited, and the loop stops at the
        /// first new row even if that row has no control to focus.
        /// </summary>
        protected virtual void SetFocusToAddedRow()
        {
            Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
            if (rep == null || rep.Items.Count == 0)
                return;
            
            foreach (RepeaterItem repItem in rep.Items)
            {
                // Load focus scripts.
                Page.LoadFocusScripts(repItem);
                
                // Set focus on first control in the first newly added row.
                JobOpeningsTableControlRow recCtl = 
                       (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                if (recCtl.IsNewRecord == false)
                    continue;
               
                foreach (Control c in recCtl.Controls)
                {
                    if (c.Visible && Page.IsControlEditable(c, false))
                    {
                        c.Focus();
                        UpdatePanel up = (UpdatePanel)Page.FindControlRecursively("UpdatePanel1");
                        if (up != null) up.Update();
                        return;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Saves state to session after the base class does. Order_By, Page_Index and Page_Size are
        /// the keys Control_Init reads back; the null check avoids calling ToXmlString when there
        /// is no sort.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();
            
            // Save filter controls to values to session.

            if (CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {
            HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the same four keys that SaveControlsToSession writes, after the base class
        /// clears its own.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();
            
            // Clear filter controls values from session.
            
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// Load view state from storage.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            // On a postback this restores the values written by SaveViewState, overriding what
            // Control_Init read from session. A missing or empty order string gives the default
            // OrderBy(true, true), and the page values are replaced only when present.
            base.LoadViewState(savedState);
            
            string orderByStr = (string)ViewState["JobOpeningsTableControl_OrderBy"];
            if( orderByStr != null && orderByStr.Length > 0)
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }
        
        // Overriden to save the view state of user controls manually added at runtime, as well as the state of
        // all composite controls of this control.
        protected override object SaveViewState()
        {
            // The values are written into ViewState before base.SaveViewState runs so that they
            // are part of the state it returns.
            if (CurrentSortOrder != null)
                ViewState["JobOpeningsTableControl_OrderBy"] = CurrentSortOrder.ToXmlString();
            
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            
            return base.SaveViewState();
        }

        // event handler for ImageButton
        public virtual void JobOpeningsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Only state changes here; DataChanged makes Control_PreRender reload the first
                // page.
                this.PageIndex = 0;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // event handler for ImageButton
        public virtual void JobOpeningsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Only sets DisplayLastPage; LoadData turns it into TotalPages − 1 once the record
                // count is known.
                this.DisplayLastPage = true;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // event handler for ImageButton
        public virtual void JobOpeningsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // No upper bound is applied here; LoadData clamps an index past the end to the
                // last page.
                this.PageIndex += 1;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // event handler for Button
        public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
            try
            {
                // Reads the typed page size and 1-based page number, so 25 and 3 give PageSize 25
                // and PageIndex 2. Non-numeric text makes Convert.ToInt32 throw; the catch then
                // sets ErrorOnPage, so Control_PreRender does not load despite DataChanged.
                this.DataChanged = true;
                this.PageSize = Convert.ToInt32(this.JobOpeningsPagination.PageSize.Text);
                this.PageIndex = Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        // event handler for ImageButton
        public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // On the first page nothing changes and no reload is requested.
                if (this.PageIndex > 0)
                {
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

        // event handler for FieldSort
        public virtual void DepartmentIDLabel1_Click(object sender, EventArgs args)
        {
            // A column already in the sort has its direction reversed; any other column replaces
            // the whole sort with itself ascending. For example, ascending by DepartmentID becomes
            // descending on a second click, and a click on ExpirationDate then gives ascending by
            // ExpirationDate only.
            OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.DepartmentID);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobOpeningsTable.DepartmentID, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }
            this.DataChanged = true;
        }

        // event handler for FieldSort
        public virtual void ExpirationDateLabel_Click(object sender, EventArgs args)
        {
            // Same toggle rule as DepartmentIDLabel1_Click, for ExpirationDate.
            OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.ExpirationDate);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }
            this.DataChanged = true;
        }

        // event handler for FieldSort
        public virtual void OpenDateLabel1_Click(object sender, EventArgs args)
        {
            // Same toggle rule as DepartmentIDLabel1_Click, for OpenDate.
            OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.OpenDate);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }
            this.DataChanged = true;
        }

        // event handler for ImageButton
        public virtual void JobOpeningsAddButton_Click(object sender, ImageClickEventArgs args)
        {
            // Asks for one blank row. Control_PreRender then reloads, rebuilds the stored and
            // unsaved rows from their controls and puts the blank first. The page commits or rolls
            // back the transaction, and it is ended in the finally block.
            try
            {
                DbUtils.StartTransaction();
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

        // event handler for ImageButton
        public virtual void JobOpeningsDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                // Skipped on a page refresh. Deletion is deferred: selected rows are hidden and
                // queued, and nothing is removed from the database until SaveData runs.
                if (!this.Page.IsPageRefresh)
                {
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

        // event handler for ImageButton
        public virtual void JobOpeningsResetButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Same sort restore as ResetControl, but the page index is kept and a reload is
                // requested.
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By"))
                    this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                else
                    this.CurrentSortOrder = new OrderBy(true, true);

                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

    /// <summary>
    /// Preserved input state for each row, aligned by index with DataSource; DataBind gives entry i
    /// to row i.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Hashtable> UIData {
      get {
        return this._UIData;
      }
      set {
        this._UIData = value;
      }
    }
    
    private System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>();
    public int PageSize {
      get {
        return this._PageSize;
      }
      set {
        this._PageSize = value;
      }
    }
    
    private int _PageSize;
    public int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }
    
    private int _PageIndex;
    /// <summary>
    /// Setting the count also sets TotalPages to the ceiling of count divided by PageSize, so 21
    /// records at 10 per page give 3 pages. When PageSize is 0 or less TotalPages is left
    /// unchanged, so PageSize must be set before this.
    /// </summary>
    public int TotalRecords {
      get {
        return this._TotalRecords;
      }
      set {
        if(this.PageSize > 0)
          this.TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)));
        this._TotalRecords = value;
      }
    }
    
    private int _TotalRecords;
    public int TotalPages {
      get {
        return this._TotalPages;
      }
      set {
        this._TotalPages = value;
      }
    }
    
    private int _TotalPages;
    /// <summary>
    /// Set by the Last button and read by LoadData, which moves PageIndex to the final page while
    /// it is true.
    /// </summary>
    public bool DisplayLastPage {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }
    
    private bool _DisplayLastPage;
    /// <summary>
    /// Set by the click handlers to make Control_PreRender reload and rebind.
    /// </summary>
    public bool DataChanged {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }
    
    private bool _DataChanged;
    /// <summary>
    /// Set after saves and immediate deletes; it makes Control_PreRender reload and makes
    /// AddNewRecords discard unsaved rows.
    /// </summary>
    public bool ResetData {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }
    
    private bool _ResetData;
    /// <summary>
    /// Number of blank rows to add on the next load; AddNewRecords resets it to 0.
    /// </summary>
    public int AddNewRecord {
      get {
        return this._AddNewRecord;
      }
      set {
        this._AddNewRecord = value;
      }
    }
    
    private int _AddNewRecord;
    /// <summary>
    /// This property gets/sets the current sort sort order.
    /// </summary>
    public OrderBy CurrentSortOrder {
      get {
        return this._CurrentSortOrder;
      }
      set {
        this._CurrentSortOrder = value;
      }
    }
    
    private OrderBy _CurrentSortOrder;
    /// <summary>
    /// Records shown on the current page, followed by any new rows, in repeater order.
    /// </summary>
    public JobOpeningsRecord[] DataSource {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }
    
    private JobOpeningsRecord[] _DataSource;
      /// <summary>
      /// Button control that server-side events will be attached to.
      /// </summary>
      public System.Web.UI.WebControls.LinkButton DepartmentIDLabel1 {
          get {
              // Each control accessor searches this control's subtree by id on every call and
              // casts the result to the expected control type.
              return (LinkButton)(MiscUtils.FindControlRecursively(this, "DepartmentIDLabel1"));
          }
      }
    
      public System.Web.UI.WebControls.Literal DescriptionLabel {
          get {
              return (Literal)(MiscUtils.FindControlRecursively(this, "DescriptionLabel"));
          }
      }
    
      /// <summary>
      /// Button control that server-side events will be attached to.
      /// </summary>
      public System.Web.UI.WebControls.LinkButton ExpirationDateLabel {
          get {
              return (LinkButton)(MiscUtils.FindControlRecursively(this, "ExpirationDateLabel"));
          }
      }
    
      /// <summary>
      /// Button control that server-side events will be attached to.
      /// </summary>
      public System.Web.UI.WebControls.ImageButton JobOpeningsAddButton {
          get {
              return (ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsAddButton"));
          }
      }
    
      /// <summary>
      /// Button control that server-side events will be attached to.
      /// </summary>
      public System.Web.UI.WebControls.ImageButton JobOpeningsDeleteButton {
          get {
              return (ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton"));
          }
      }
    
    /// <summary>
    /// Control Pagination holding JobOpeningsPagination
    /// </summary>
      public IPagination JobOpeningsPagination {
          get {
              // The pagination control is reached through the IPagination interface, which exposes
              // its buttons and its text fields.
              return (IPagination)(MiscUtils.FindControlRecursively(this, "JobOpeningsPagination"));
          }
      }
    
      /// <summary>
      /// Button control that server-side events will be attached to.
      /// </summary>
      public System.Web.UI.WebControls.ImageButton JobOpeningsResetButton {
          get {
              return (ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton"));
          }
      }
    
      /// <summary>
      /// Checkbox control to check/uncheck all rows.
      /// </summary>
      public System.Web.UI.WebControls.CheckBox JobOpeningsToggleAll {
          get {
              return (CheckBox)(MiscUtils.FindControlRecursively(this, "JobOpeningsToggleAll"));
          }
      }
    
      /// <summary>
      /// Button control that server-side events will be attached to.
      /// </summary>
      public System.Web.UI.WebControls.LinkButton OpenDateLabel1 {
          get {
              return (LinkButton)(MiscUtils.FindControlRecursively(this, "OpenDateLabel1"));
          }
      }
    
  
/*
BaseControl implements <%# %> expressions
*/
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    // Delegates to the page's expression evaluator, passing this control as the context for the
    // expressions.
    return Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }
          
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // Only URLs with parameters meant for this control are processed, and the first
            // checked row supplies the record. If no row is checked and the URL contains "{", an
            // error is raised; without "{" a null record is passed on.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if(needToProcess)
            {
                JobOpeningsTableControlRow recCtl = this.GetSelectedRecordControl();
                if(recCtl == null && url.IndexOf("{") >= 0)
                {
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
               }

                JobApplication.Business.JobOpeningsRecord rec = null;
                if(recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                return EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            return url;
        }
        
        public virtual int GetSelectedRecordIndex()
        {
            // Returns the zero-based position of the first checked row among all rows, or −1 when
            // none is checked.
            int counter = 0;
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
                if (recCtl.JobOpeningsRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }
        
        // Returns the JobOpeningsTableControlRow object for the selected record.
        public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
        {
        
            // Returns the first checked row in repeater order, or null when none is checked.
            JobOpeningsTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if( selectedList.Length == 0)
                return null;
            else
                return selectedList[0];
        }
        
        // Returns an array of JobOpeningsTableControlRow objects for the selected records.
        public virtual JobOpeningsTableControlRow[] GetSelectedRecordControls()
        {
            // The initial capacity of 25 is only a starting size; the list grows as more rows are
            // checked.
            ArrayList selectedList = new ArrayList(25);
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
                if (recCtl.JobOpeningsRecordRowSelection.Checked)
                {
                    selectedList.Add(recCtl);
                }            
            }
            
            // Type.GetType resolves the row type from its full name, so the cast to
            // JobOpeningsTableControlRow[] succeeds.
            return (JobOpeningsTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.SelectEditPositions.JobOpeningsTableControlRow")));
        }

        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // Throws when nothing is checked. Deferred mode hides each checked row, queues stored
            // rows in DeletedRecordIds and unchecks the row; immediate mode deletes each row now
            // and asks for a reload from the database.
            JobOpeningsTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
        
            foreach (JobOpeningsTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    
                    recCtl.Visible = false;
                    
                    // Setting the following fields to null will cause them to be ignored in saving the data.
                    recCtl.JobOpeningsRecordRowSelection.Checked = false;
                }
                else
                {
                    
                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }
        
        
        
        // Get all JobOpeningsTableControlRow controls contained in JobOpeningsTableControlRepeater control.
        public JobOpeningsTableControlRow[] GetRecordControls()
        {
            // Returns one row control per repeater item in order, or null when the repeater is
            // absent.
            ArrayList recList = new ArrayList();
            Repeater JobOpeningsTableControlRepeater = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
        
            if (JobOpeningsTableControlRepeater == null)
            {
                return null;
            }
            
            foreach (RepeaterItem repItem in JobOpeningsTableControlRepeater.Items)
            {
                JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                recList.Add(recControl);
            }
        
            return (JobOpeningsTableControlRow[])(recList.ToArray(Type.GetType("JobApplication.UI.Controls.SelectEditPositions.JobOpeningsTableControlRow")));        
        }
                        
    // Type-safe version of Page property
    new public BaseApplicationPage Page {
      get {
        // Returns the base page cast to BaseApplicationPage, which provides the resource,
        // transaction and focus helpers used throughout this class.
        return (BaseApplicationPage)base.Page;
      }
    }
    
}
}
