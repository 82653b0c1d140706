/*
 * Lists department records in a web table with paging, sorting, blank new rows and deletions that
 * can be put off until a save, and keeps that state across requests in session and view state.
 * Init restores sort order, page size and page index from session and then removes those entries.
 * Load stores the page's app-relative path in session. PreRender opens a transaction and, when the
 * page is refreshed or the data changed or was reset, calls LoadData and then DataBind. LoadData
 * picks the records for the current page and AddNewRecords puts blank and posted new rows in front
 * of them, while DataBind hands each record and its preserved UI data to the matching repeater row
 * by position. FormatSuggestions builds trimmed, quoted display text for type-ahead results.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using BaseClasses;
using BaseClasses.Configuration;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using JobApplication.Data;
using JobApplication.Business;
using JobApplication.UI;

namespace JobApplication.UI.Controls.PrintDepartmentsTable
{
#region BaseDepartmentsTableControl

/// <summary>
/// Holds the table behaviour; DepartmentsTableControl derives from it and adds nothing, so
/// overrides go there.
/// </summary>
public class BaseDepartmentsTableControl : BaseApplicationTableControl
{
        // To customize, override this method in DepartmentsTableControl.

        public BaseDepartmentsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs before view state is loaded, so on a postback LoadViewState later replaces the sort
        /// order, and also the page index and size when view state holds them.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Read the sort order from the session.
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            // Missing entries default to a page size of 500 and page index 0; the stored strings
            // go through Convert.ToInt32, so a non-numeric value throws here.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "500"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Each session entry is read once and then removed, so a later request gets defaults
            // or view state unless SaveControlsToSession has written the entries again.
            this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Stores the page path under "AppRelativeVirtualPath"; the search overload of
            // CreateWhereClause reads that key back.
            this.SaveControlsToSession_Ajax();
        }

        /// <summary>
        /// Called from Control_PreRender just before DataBind; it always assigns DataSource, even
        /// when no records are found, which DataBind needs before it binds anything.
        /// </summary>
        public virtual void LoadData()
        {
            try
            {
                BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
                // A clause that says not to run the query leaves only an empty array plus whatever
                // AddNewRecords adds. A null clause skips this branch and goes on to the count.
                if (wc != null && ! wc.RunQuery)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    Type recType = typeof(DepartmentsRecord);
                    this.DataSource = (DepartmentsRecord[])(alist.ToArray(recType));
                    this.AddNewRecords();
                    return;
                }

                OrderBy orderBy = this.CreateOrderBy();
                
                // GetPageSize is an empty hook here; an override can change PageSize at this
                // point, before the record count is turned into a page count.
                this.GetPageSize();

                // Setting TotalRecords also recomputes TotalPages from PageSize, for example 1201
                // records at 500 per page gives 3 pages.
                this.TotalRecords = DepartmentsTable.GetRecordCount(wc);

                // If require, correct the page number or set it to the last page.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                {
                    // With no pages at all, or a negative index, the table starts at the first
                    // page.
                    this.PageIndex = 0;
                }
                else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                {
                    // Clamps to the last page, for example 3 pages with PageIndex 5 gives
                    // PageIndex 2; DisplayLastPage forces the last page even when the index is in
                    // range.
                    this.PageIndex = this.TotalPages - 1;
                }


                if (this.TotalRecords <= 0)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    Type recType = typeof(DepartmentsRecord);
                    this.DataSource = (DepartmentsRecord[])(alist.ToArray(recType));
                }
                else if (this.AddNewRecord > 0)
                {
                    // Get the records from the posted data
                    ArrayList _tmpList = new ArrayList(0);
                    // When blank rows are being added, the existing rows are rebuilt from the
                    // posted row controls and not reread from the database, so edits on the page
                    // are kept. New rows are skipped here because AddNewRecords collects them
                    // again.
                    foreach (DepartmentsTableControlRow _rc in this.GetRecordControls())
                    {
                        if (! _rc.IsNewRecord)
                        {              
                            // Each row gets its record before GetUIData runs on it.
                            _rc.DataSource = _rc.GetRecord();

                            _rc.GetUIData();
                        
                            _tmpList.Add(_rc.DataSource);
                            // Each preserved UI hashtable is added at the same position as its
                            // record, so DataBind can pair the two by index.
                            this.UIData.Add(_rc.PreservedUIData());
                        }
                    }
                    Type recType = typeof(DepartmentsRecord);
                    this.DataSource = (DepartmentsRecord[])(_tmpList.ToArray(recType));
                }
                else
                {
                    // Get the records from the database
                    this.DataSource = DepartmentsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Add new empty record to the newly displayed page or a previously partially filled page.
                this.AddNewRecords();
            }
            catch (Exception ex)
            {
                // The rethrown message joins both messages, for example "A InnerException: B", and
                // the new exception takes ex.InnerException as its inner exception.
                string exceptionMessage = ex.Message;
                if (ex.InnerException != null)
                {
                    exceptionMessage += " InnerException: " + ex.InnerException.Message;
                }

                throw new Exception(exceptionMessage, ex.InnerException);
            }
        }

        /// <summary>
        /// Binds the repeater to DataSource and then binds each row control to the record at the
        /// same index.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
                return;

            // Set the pagination controls.
            BindPaginationControls();

            // Bind the repeater with the list of records to expand the UI.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("DepartmentsTableControlRepeater"));
            // Pagination is already bound at this point; without the repeater no rows are bound.
            if(rep == null)  
                              return;

            rep.DataSource = this.DataSource;
            rep.DataBind();

            int index = 0;
            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)(repItem.FindControl("DepartmentsTableControlRow"));
                // The repeater was just bound to this same array, so item positions match record
                // positions.
                recControl.DataSource = this.DataSource[index];
                // UIData can be shorter than DataSource; rows past its end get no previous UI
                // data.
                if (this.UIData.Count > index)
                    recControl.PreviousUIData = this.UIData[index] as Hashtable;

                recControl.DataBind();
                // Rows listed in DeletedRecordIds stay hidden after every rebind, so a deletion
                // that was put off stays out of sight until SaveData runs.
                recControl.Visible = !this.InDeletedRecordIds(recControl);

                index += 1;
            }

            // Both hooks are empty here and run only after all rows are bound.
            this.SetNameLabel1();

            this.SetFormulaControls();
        }

        public virtual void SetFormulaControls()
        {
        }
            
        public virtual void RegisterPostback()
        {
        }

        /// <summary>
        /// Evaluates a formula containing {} expressions by substituting them with field values of the dataSourceForEvaluate record.
        /// </summary>
        /// <param name="formula">The formula containing {} expressions.</param>
        /// <param name="dataSourceForEvaluate">The BaseRecord that will be used as the data source to evaluate the formula.</param>
        /// <param name="format">Optional format string to be used to format the result value.</param>
        /// <returns>The result of the formula as a string.</returns>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
            // Returns an empty string when the result is null, and formats through
            // BaseFormulaUtils.Format only when a format string is given; otherwise it returns
            // ToString of the value.
            FormulaEvaluator fe = new FormulaEvaluator();
            fe.DataSource = dataSourceForEvaluate;
            fe.CallingControl = this;
            object val =  fe.Evaluate(formula);
            if (val == null)
                return "";
            if (format != null)
                return JobApplication.Data.BaseFormulaUtils.Format(val, format);

            return val.ToString();
        }

        /// <summary>
        /// Evaluates a formula containing {} expressions by substituting them with field values of the current record.
        /// </summary>
        /// <param name="formula">The formula containing {} expressions.</param>
        /// <returns>The result of the formula as a string.</returns>
        public virtual string EvaluateFormula(string formula)
        {
            // Passes null for both the record and the format to the three-argument overload.
            return this.EvaluateFormula(formula, null, null);
        }

        /// <summary>
        /// Evaluates a formula containing {} expressions by substituting them with field values of the dataSourceForEvaluate record.
        /// </summary>
        /// <param name="formula">The formula containing {} expressions.</param>
        /// <param name="dataSourceForEvaluate">The BaseRecord that will be used as the data source to evaluate the formula.</param>
        /// <returns>The result of the formula as a string.</returns>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
            return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        /// <summary>
        /// Resets the control to its blank state: sort order and pagination parameters are defaulted.
        /// </summary>
        public virtual void ResetControl()
        {
            // Remove sorting
            this.CurrentSortOrder.Reset();
            // The reset sort order is then replaced: a sort order saved in session wins, otherwise
            // a new OrderBy(true, true) is used.
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            // Reset to page 1
            this.PageIndex = 0;
        }


        // Pagination methods.
        protected virtual void BindPaginationControls()
        {
        }

        /// <summary>
        /// Saves the data on this page by updating existing rows, inserting new rows and/or deleting rows.
        /// </summary>
        public virtual void SaveData()
        {
            // Rows are handled in repeater order: listed rows are deleted, other hidden rows are
            // skipped, and the rest are saved.
            foreach (DepartmentsTableControlRow recCtl in this.GetRecordControls())
            {
                // Is the record deleted?
                if (this.InDeletedRecordIds(recCtl)) {
                    // Checked before visibility because DeleteSelectedRecords also hides the rows
                    // it lists; without this order they would be skipped and never deleted.
                    recCtl.Delete();
                    continue;
                }

                // Catches new rows removed with a deferred delete: they are hidden but
                // AddToDeletedRecordIds never lists them, so they are dropped without being saved.
                if (! recCtl.Visible)
                {
                    continue;
                }
                
                    recCtl.SaveData();
            }
            // These flags make Control_PreRender reload and rebind. ResetData also makes
            // AddNewRecords ignore posted new rows, so saved rows come back once from the database
            // and are not shown twice.
            this.DataChanged = true;
            this.ResetData = true;
            
            foreach (DepartmentsTableControlRow recCtl in this.GetRecordControls())
            {
                // Every row is marked as stored once the save is done.
                recCtl.IsNewRecord = false;
            }
            
            // The listed rows have now been deleted, so the list is cleared and stops hiding rows.
            this.DeletedRecordIds = null;
        }


        /// <summary>
        /// Returns the CurrentSortOrder object itself, so changing the result changes the table's
        /// sort order.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }
      
        private string parentSelectedKeyValue;
        /// <summary>
        /// Plain storage; nothing in this class reads it.
        /// </summary>
        public string ParentSelectedKeyValue
        {
            get { return this.parentSelectedKeyValue; }
            set { this.parentSelectedKeyValue = value; }
        }


        public virtual WhereClause CreateWhereClause() 
        {
          
          // Clears InnerFilter on DepartmentsTable.Instance before every query and returns a
          // clause with no conditions added, so the count and the page cover the table without
          // filtering.
          JobApplication.Business.DepartmentsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          
          return wc;
        }

        /// <summary>
        /// The search arguments are not used; the result is the same clause with no conditions as
        /// the other overload.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
          
          JobApplication.Business.DepartmentsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          
		  string appRelativeVirtualPath = HttpContext.Current.Session["AppRelativeVirtualPath"] as string;
          return wc;
        }

		/// <summary>
		/// Builds display text for one type-ahead result, cut to about columnLength characters with
		/// "..." marks, and adds it to resultList in double quotes. Returns true only when a new
		/// entry was added.
		/// </summary>
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
		{
            // Case-insensitive position of the prefix under the current culture, or -1 when it is
            // absent.
            int foundIndex = resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            string temp = null;
			bool fontBoldOn = false;
			bool HasMatches = false;

            // AutoTypeAheadWordSeparators goes into the pattern as a regex, not escaped, so it
            // must be a valid pattern such as a character class. Example with "[ ]", item "Car
            // Parts" and prefix "pa": the start index is 4, "[ ]pa" matches at 3, and the match is
            // marked as found.
            if ((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) && foundIndex != 0)
            {
                Regex regex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (regex.IsMatch(resultItem))
                {
                    foundIndex = regex.Match(resultItem).Index;
                    fontBoldOn = true;
                }

                // When the match does not start on a space, the index moves back to the start of
                // the run of non-space characters. Example with "[-]", item "Co-pay" and prefix
                // "pa": the first match is at 2 on '-', and "\S*[-]pa" matches at 0.
                if (resultItem[foundIndex].ToString() != " ")
                {
                    Regex regexSpace = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText),RegexOptions.IgnoreCase);
                    if (regexSpace.IsMatch(resultItem))
                    {
                        foundIndex = regexSpace.Match(resultItem).Index;
                        fontBoldOn = true;
                    }
                }
            }

            // Text is built only for a match at the start, a word match found above, or the
            // anywhere-in-string mode; otherwise nothing is added and false is returned.
            if (foundIndex == 0 || fontBoldOn || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {

                // Display Found text with the match starting at beginning of the string.
                if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")))
                {
                    // Build the prefixText string
                    Regex regex = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    // In anywhere mode the index moves back to the start of the word that holds
                    // the match, for example "Payroll" with prefix "roll" gives index 0.
                    if (StringUtils.InvariantLCase((autoTypeAheadSearch)).Equals("anywhereinstring") && regex.IsMatch(resultItem))
                    {
                        foundIndex = regex.Match(resultItem).Index;
                        fontBoldOn = true;
                    }
                    if ((resultItem.Length - foundIndex) <= columnLength)
                    {
                        if (foundIndex == 0)
                            temp = resultItem;
                        else
                            temp = "..." + resultItem.Substring(foundIndex, resultItem.Length - foundIndex);
                    }
                    else
                    {
                        if (foundIndex == 0)
                            temp = resultItem.Substring(foundIndex, columnLength - 3) + "...";
                        else
                            temp = "..." + resultItem.Substring(foundIndex, columnLength - 6) + "...";
                    }
                }

                // Display Found text with the match in middle of the string.
                if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")))
                {
                    // Centres the match. Example with columnLength 10, item "Regional Sales Team"
                    // and foundIndex 9: none of the first three cases apply and 9 is more than 5,
                    // so the result is "..." + Substring(4, 10) + "..." = "...onal Sales...".
                    int half_columnLength = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        temp = resultItem;
                    }
                    else if ((foundIndex + prefixText.Length) == columnLength)
                    {
                        // The match ends exactly at columnLength, so the first columnLength
                        // characters hold it.
                        temp = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - foundIndex) < half_columnLength)
                    {
                        // The match lies in the last half-column, so the last columnLength
                        // characters are shown.
                        temp = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    }
                    else
                    {
                        if (foundIndex <= half_columnLength) { 
                            temp = resultItem.Substring(0, columnLength) + "...";
                        }
                        else {
                            temp = "..." + resultItem.Substring(foundIndex - half_columnLength, columnLength) + "...";
                        }
                    }
                }

                // Display Found text with the match at end of the matched string.
                if ((StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")))
                {
                    // Ends the text at the first whitespace after the match, or at the end of the
                    // string. Example with columnLength 12, item "Customer Service Desk" and
                    // prefix "serv" at 9: matchEnd is 13, the space is at 16, and the result is
                    // "..." + Substring(10, 6) + "..." = "...ervice...".
                    Regex regexHasSpace = new Regex("\\s", RegexOptions.IgnoreCase);
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(foundIndex, 0), StringComparison.CurrentCultureIgnoreCase);
                    // When the prefix is not found from foundIndex on, the whitespace search
                    // starts one character past foundIndex.
                    matchEnd = (matchEnd < 0) ? foundIndex + 1 : matchEnd + prefixText.Length;
                    if (regexHasSpace.IsMatch(resultItem, matchEnd))
                        foundIndex = regexHasSpace.Match(resultItem, matchEnd).Index;
                    else
                        foundIndex = resultItem.Length;
                    // Keeps the end index within the string before the substrings below.
                    if (foundIndex > resultItem.Length)
                        foundIndex = resultItem.Length;
                    if (foundIndex <= columnLength)
                    {
                        if (foundIndex == resultItem.Length)
                            temp = resultItem.Substring(0, foundIndex);
                        else
                            temp = resultItem.Substring(0, foundIndex) + "...";
                    }
                    else
                    {
                        if (foundIndex == resultItem.Length)
                            temp = "..." + resultItem.Substring(foundIndex - (columnLength - 3), columnLength - 3);
                        else
                            temp = "..." + resultItem.Substring(foundIndex - (columnLength - 6), columnLength - 6) + "...";
                    }
                }

                // Remove any line feed and return characters ahead of match
                int lenOfSearchString = temp.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
                // Searching from where the prefix sits in the text, a line break after it cuts the
                // text there, and a trailing "..." is kept.
                System.Text.RegularExpressions.Regex lineFeedReturn = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int lineFeedReturnIndex = -1;
                if (lineFeedReturn.IsMatch(temp, lenOfSearchString))
                {
                    lineFeedReturnIndex = lineFeedReturn.Match(temp, lenOfSearchString).Index;
                }
                if (lineFeedReturnIndex > -1)
                {
                    if (temp.EndsWith("..."))
                    {
                        temp = temp.Substring(0, lineFeedReturnIndex) + "...";
                    }
                    else
                    {
                        temp = temp.Substring(0, lineFeedReturnIndex);
                    }
                }
                // Remove any line feed and return characters behind of match
                System.Text.RegularExpressions.Regex lineFeedReturnReverse = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                int lineFeedReturnIndexReverse = -1;
                // A right-to-left search from the same position finds the last line break before
                // the match; everything up to and including it is dropped and a leading "..." is
                // kept. Example: "Line1\nPayroll" with prefix "pay" becomes "Payroll".
                if (lineFeedReturnReverse.IsMatch(temp, lenOfSearchString))
                {
                    lineFeedReturnIndexReverse = lineFeedReturnReverse.Match(temp, lenOfSearchString).Index;
                }
                if (lineFeedReturnIndexReverse > -1)
                {
                    if (temp.StartsWith("..."))
                    {
                        temp = "..." + temp.Substring(lineFeedReturnIndexReverse + lineFeedReturnReverse.Match(temp, lenOfSearchString).Length);
                    }
                    else
                    {
                        temp = temp.Substring(lineFeedReturnIndexReverse + lineFeedReturnReverse.Match(temp, lenOfSearchString).Length);
                    }
                }
				// Entries are compared in their quoted form, so the same text is never added
				// twice.
				if (temp != null && !resultList.Contains("\"" + temp + "\""))              
				{
                    resultList.Add("\"" + temp + "\"");
					HasMatches = true;
				}
            }

			return HasMatches;
		}
		
		// Pagination methods.
        protected virtual void GetPageSize()
		{
		}

        /// <summary>
        /// This method takes the posted records  and adds them as non-deleted, not-yet-persisted
        /// records in the data source.
        /// 
        /// (the Data Source will later be used to populate the rows of the control.)
        /// 
        /// NOTE: Overriders cannot fully remove the code below as the code down _might_ be necessary.
        ///       They can, however, rewrite the code to fit your needs
        /// </summary>
        protected virtual void AddNewRecords()
        {
            // Get the records from the posted data
            ArrayList postedRecordList = new ArrayList();

            // Kept in step with postedRecordList by index, so UI data and records stay paired when
            // both are inserted at the front.
            List<System.Collections.Hashtable> _postedUIData = new List<System.Collections.Hashtable >();

            // After a save or an immediate delete, ResetData is set and posted new rows are not
            // collected again.
            if (!this.ResetData)
            {
                System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("DepartmentsTableControlRepeater"));
                if (rep == null)
                    return;

                foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
                {
                    // Loop through all rows in the table and collect the visible new records.
                    DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)(repItem.FindControl("DepartmentsTableControlRow"));

                    // Hidden new rows were removed with a deferred delete and are left out.
                    if ((recControl.Visible) && (recControl.IsNewRecord))
                    {
                        DepartmentsRecord rec = new DepartmentsRecord();
                        
                        // Only the Name text is copied into the new record; empty text leaves that
                        // field unparsed.
                        if (recControl.Name.Text != "")
                        {
                            rec.Parse(recControl.Name.Text, DepartmentsTable.Name);

                        }
                        
                        _postedUIData.Add(recControl.PreservedUIData());
                        postedRecordList.Add(rec);
                    }
                }
            }
            
            // Add the new empty records to the top of the array.
            
            int i;
                
            // Inserts one blank record at the front per requested row, for example 2 requested and
            // 1 posted row gives [blank, blank, posted].
            for (i = 1; i <= this.AddNewRecord; i++)
            {
                postedRecordList.Insert(0, new DepartmentsRecord());
                _postedUIData.Insert(0, new Hashtable());
            }
            
            // Reset so that the next load does not add the same blank rows again.
            this.AddNewRecord = 0;
            
            if (postedRecordList.Count > 0)
            {
                // Merge the list with data in data source.
                ArrayList _tmpList = new ArrayList(this.DataSource);
                // LoadData assigns DataSource before each call; the posted and blank rows go ahead
                // of the loaded records.
                _tmpList.InsertRange(0, postedRecordList);
                Type recType = typeof(DepartmentsRecord);
                this.DataSource = (DepartmentsRecord[])(_tmpList.ToArray(recType));
                
            }
            if (_postedUIData.Count > 0)
            {
                // Inserted at the front as well, so UIData positions still line up with DataSource
                // in DataBind.
                this.UIData.InsertRange(0, _postedUIData);
            }
        }

        /// <summary>
        /// Builds a list in the form "[5],[9]"; new rows are skipped because DeleteSelectedRecords
        /// only hides them.
        /// </summary>
        public void AddToDeletedRecordIds(DepartmentsTableControlRow rec)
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
        /// Searches for the id in brackets, so "[5]" does not match inside "[15]".
        /// </summary>
        protected virtual bool InDeletedRecordIds(DepartmentsTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        /// <summary>
        /// Kept in view state and session so deletions that were put off survive postbacks until
        /// SaveData clears the list.
        /// </summary>
        private string _DeletedRecordIds ;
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


        /// <summary>
        /// One hashtable per row, matched by index with DataSource.
        /// </summary>
        private List<System.Collections.Hashtable> _UIData = new List<System.Collections.Hashtable>();
        public List<System.Collections.Hashtable> UIData
        {
            get { return this._UIData; }
            set { this._UIData = value; }
        }


        public virtual  void SetNameLabel1 ()
        {
        }

        // Event handler for the PreRender event.
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                // The transaction is always closed in the finally block, also on an early return
                // or an exception.
                DbUtils.StartTransaction();

                this.RegisterPostback();

                // With an error on the page the rows are not reloaded or rebound.
                if (this.Page.ErrorOnPage)
                {
                    return;
                }
                
                // Otherwise the table keeps the rows it already has.
                if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user as a script alert and not rethrown.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
                
        }

         /// <summary>
         /// This function is used to save control property values to view state.
         /// </summary>
        protected override void  SaveControlsToSession()
        {
            // Uses the same keys that ClearControlsFromSession removes.
            base.SaveControlsToSession();

            // Save pagination state.
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());

            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            
            // Save deleted row ids.
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }


        protected void SaveControlsToSession_Ajax()
        {
			// Read back by the search overload of CreateWhereClause.
			HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

         /// <summary>
         /// This function is used to clear control property values from session.
         /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear pagination state.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            
            // Clear deleted row ids.
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// On a postback this runs after Control_Init, so view state values replace the ones read
        /// from session. The sort order uses a different key here than in session.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // Load Order By state.
            string orderByStr = (string)ViewState["DepartmentsTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // Page index and size are stored as boxed ints and restored only when present.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];

            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            // Restores the deferred deletion list so DataBind keeps those rows hidden.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// The values are written before base.SaveViewState runs so that they are part of the saved
        /// state.
        /// </summary>
        protected override object SaveViewState()
        {
            // Save the Order By in the view state.
            if (this.CurrentSortOrder != null)
            {
                ViewState["DepartmentsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }

            // Save the pagination state.
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            // Save deleted row ids.
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }
         
        /// <summary>
        /// Get the total number of records to be displayed.
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// Zero-based current page; LoadData keeps it within 0 to TotalPages - 1.
        /// </summary>
        public int PageIndex { get; set; }
              
        /// <summary>
        /// Total number of records in all the pages.
        /// </summary>
        private int _TotalRecords ;
        public int TotalRecords 
        {
            get
            {
                return this._TotalRecords;
            }
            
            set
            {
                if (this.PageSize > 0)
                {
                    // Rounds up, so 1000 records at 500 per page gives 2 pages and 1001 gives 3.
                    // PageSize has to be set first; with PageSize 0, TotalPages keeps its old
                    // value.
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                }
                this._TotalRecords = value;
            }
        }

        
        private int _TotalPages ;
        public int TotalPages 
        {
            get { return this._TotalPages; }
            set { this._TotalPages = value; }
        }


        private bool _DisplayLastPage ;
        /// <summary>
        /// When true, LoadData always shows the last page.
        /// </summary>
        public bool DisplayLastPage 
        {
            get { return this._DisplayLastPage; }
            set { this._DisplayLastPage = value; }
        }
        
        private bool _DataChanged ;
        /// <summary>
        /// Set by saves and immediate deletes; it makes Control_PreRender reload the data.
        /// </summary>
        public bool DataChanged 
        {
            set { this._DataChanged = value; }
            get { return this._DataChanged; }
        }


        private bool _ResetData ;
        /// <summary>
        /// Also makes AddNewRecords drop posted new rows.
        /// </summary>
        public bool ResetData 
        {
            set { this._ResetData = value; }
            get { return this._ResetData; }
        }


        private int _AddNewRecord ;
        /// <summary>
        /// Number of blank rows LoadData adds on the next load; AddNewRecords sets it back to 0.
        /// </summary>
        public int AddNewRecord 
        {
            set { this._AddNewRecord = value; }
            get { return this._AddNewRecord; }
        }


        // Create a member variable to store the sort order.
        private OrderBy _CurrentSortOrder ;
        public OrderBy CurrentSortOrder 
        {
            get { return this._CurrentSortOrder; }
            set { this._CurrentSortOrder = value; }
        }

        private DepartmentsRecord[] _DataSource ;
        /// <summary>
        /// The records bound to the rows, with new rows at the front.
        /// </summary>
        public DepartmentsRecord[] DataSource 
        {
            get { return this._DataSource; }
            set { this._DataSource = value; }
        }


          
        /// <summary>
        /// Looked up by id on every access rather than stored.
        /// </summary>
        public System.Web.UI.WebControls.Literal DepartmentsTitle
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DepartmentsTitle")));
            }
        }

        public System.Web.UI.WebControls.Literal NameLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "NameLabel1")));
            }
        }


        /// <summary>
        /// Passes this control to the page as the context for expression evaluation.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this as System.Web.UI.Control);
        }

        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // Only URLs whose parameters refer to this control need a selected record.
            bool needsRecord = this.AreAnyUrlParametersForMe(url, arg);

            if (needsRecord)
            {
                DepartmentsTableControlRow recControl = this.GetSelectedRecordControl();
                
                // GetSelectedRecordControl returns null here, so unless it is overridden a URL
                // containing "{" that needs a record always throws.
                if (recControl == null && url.IndexOf("{") >= 0)
                {
                   throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }

                DepartmentsRecord rec = null;
                if (recControl != null)
                {
                    rec = recControl.GetRecord();
                }

                return this.EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            
            // URLs with no parameters for this control are returned unchanged.
            return url;
        }

        /// <summary>
        /// Returns no selection here; an override supplies the selected row.
        /// </summary>
        public virtual DepartmentsTableControlRow GetSelectedRecordControl()
        {
            return null;
        }

        public virtual DepartmentsTableControlRow[] GetSelectedRecordControls()
        {
            return new DepartmentsTableControlRow[]{};
        }

        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // The selection is checked for being empty before any row is touched.
            DepartmentsTableControlRow[] recList = this.GetSelectedRecordControls();
            
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            
            foreach (DepartmentsTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    if (! recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    // Both new and stored rows are hidden, but only stored rows are listed for
                    // deletion in SaveData.
                    recCtl.Visible = false;
                }
                else
                {
                
                    recCtl.Delete();
                    // An immediate delete sets the same flags as SaveData, so PreRender reloads
                    // the page from the database.
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        /// <summary>
        /// Returns null when the repeater is missing; otherwise one row control for each repeater
        /// item, in display order.
        /// </summary>
        public DepartmentsTableControlRow[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)this.FindControl("DepartmentsTableControlRepeater");
            if (rep == null)
                return null;

            foreach (RepeaterItem repItem in rep.Items)
            {
                DepartmentsTableControlRow recControl = (DepartmentsTableControlRow)repItem.FindControl("DepartmentsTableControlRow");
                recList.Add(recControl);
            }

            return (DepartmentsTableControlRow[])recList.ToArray(typeof(DepartmentsTableControlRow));


        }


        /// <summary>
        /// Hides the inherited Page with a cast, which throws InvalidCastException if the host page
        /// is not a BaseApplicationPage.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get { return (BaseApplicationPage)base.Page; }
        }

}
    
#endregion
    
} // JobApplication.UI.Controls.PrintDepartmentsTable
