/*
 * Shows, pages, sorts, adds and deletes employment-history rows in an ASP.NET repeater, filtered
 * to the applicant whose record an ApplicationsRecordControl elsewhere on the page holds. The
 * constructor hooks the page lifecycle. Control_Init restores sort order, page size and page index
 * from session and clears those keys, and LoadViewState later overrides them on postbacks when
 * view state holds them. Click handlers attached in Control_Load only change paging or sort state
 * and set flags such as DataChanged or AddNewRecord; Control_PreRender then runs LoadData and
 * DataBind between DbUtils.StartTransaction and EndTransaction when a refresh or change is
 * flagged. LoadData builds the filter, counts rows, clamps the page index and fills DataSource
 * with new rows at its front, DataBind pairs each record with the preserved UI data at the same
 * index, and SaveData deletes the rows queued for deletion and saves the visible ones.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using BaseClasses;
using BaseClasses.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Utils;
using System.Data.Common;
using System.Data.SqlClient;
using System.Web;
using System.Web.Services;
using System.Text.RegularExpressions;
using JobApplication.Data;
using JobApplication.Business;
using JobApplication.UI.Controls.AddApplications;
using JobApplication;

#endregion

namespace JobApplication.UI.Controls.AddApplications
{
#region "Section 2: Do not modify this section."
    
    /// <summary>
    /// Nearly every member is virtual, so a subclass can replace one step, such as the filter, the
    /// sort order or a label hook, and keep the rest of the load, bind and save cycle.
    /// </summary>
    public class BaseEmploymentHistoryTableControl : BaseApplicationTableControl
    {
        
        /// <summary>
        /// The three handlers run in page lifecycle order: session state is restored at Init,
        /// handlers are wired at Load before postback click events are raised, and data is loaded
        /// and bound at PreRender, after those events have set their flags.
        /// </summary>
        public BaseEmploymentHistoryTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in EmploymentHistoryTableControl.
        public virtual void SetFormulaControls()
        {
        }

		// Type-specific Formula evaluator. Assumes data will be coming from a contained loader.
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
			// A new evaluator is built for each call and given the record, which is null when
			// called through the one-argument overload, and this control before the formula is
			// evaluated.
			FormulaEvaluator evaluatorFor = new FormulaEvaluator();
			evaluatorFor.DataSource = dataSourceForEvaluate;
			evaluatorFor.CallingControl = this;
			object obj = evaluatorFor.Evaluate(formula);

            // A null result becomes an empty string, so callers never get null back.
            if (obj == null) return "";

            // Return a formatted string.
            if (format != null) return BaseFormulaUtils.Format(obj, format);

            // Return as is.
            return obj.ToString();
        }

        /// <summary>
        /// Evaluates with no record and no format, so the result is the plain ToString of the
        /// value, or "" for null.
        /// </summary>
        public virtual string EvaluateFormula(string formula)
        {
            return this.EvaluateFormula(formula, null, null);
        }

        /// <summary>
        /// Same as the three-argument form with no format, so no BaseFormulaUtils.Format call is
        /// made.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
            return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

		/// <summary>
		/// Empty hook, called at the start of Control_PreRender before any data is loaded or bound.
		/// </summary>
		public virtual void RegisterPostback()
        {
        }

        string parentSelectedKeyValue;

        public string ParentSelectedKeyValue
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
		/// Restores the sort order saved in session under "Order_By", or falls back to a new
		/// default OrderBy, and returns to the first page; the data is only reloaded if a caller
		/// also sets a flag that Control_PreRender checks.
		/// </summary>
		public virtual void ResetControl()
        {
            this.CurrentSortOrder.Reset();
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            this.PageIndex = 0;
        }

        /// <summary>
        /// Derives each pager button's enabled state from PageIndex and TotalPages as LoadData left
        /// them. With 3 pages and PageIndex 0, First and Previous are off and Next and Last are on;
        /// with PageIndex 2 the reverse holds.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for EmploymentHistoryTableControl pagination.
            this.EmploymentHistoryPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            this.EmploymentHistoryPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            // On an empty table TotalPages - 1 is -1, which never equals PageIndex 0, so without
            // this check Last would stay enabled; the same holds for Next below.
            if (this.TotalPages == 0)
            {
                this.EmploymentHistoryPagination.LastPage.Enabled = false;
            }

            this.EmploymentHistoryPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
            {
                this.EmploymentHistoryPagination.NextPage.Enabled = false;
            }

            // Previous is off only on the first page and needs no empty-table check, since
            // PageIndex is 0 then anyway.
            this.EmploymentHistoryPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

            // Bind the pagination labels.
            if (this.TotalPages > 0)
            {
                // The shown page number is one-based: PageIndex 0 displays "1". An empty table
                // shows "0", which EmploymentHistoryPagination_PageSizeButton_Click turns back
                // into index -1 for LoadData to reset to 0.
                this.EmploymentHistoryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            }
            else
            {
                this.EmploymentHistoryPagination.CurrentPage.Text = "0";
            }
            // TotalItems shows the record count from the query, so blank rows added for editing
            // are not counted.
            this.EmploymentHistoryPagination.PageSize.Text = this.PageSize.ToString();
            this.EmploymentHistoryPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.EmploymentHistoryPagination.TotalPages.Text = this.TotalPages.ToString();
        }

		/// <summary>
		/// Returns the CurrentSortOrder object itself, so changes made to the result also change
		/// the control's sort order.
		/// </summary>
		public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
        }

		/// <summary>
		/// Filters rows by the ID0 of the record held by the first ApplicationsRecordControl found
		/// in the page's control tree. Without that control or its record, the clause is returned
		/// with RunQuery false, which LoadData treats as a request for no database rows.
		/// </summary>
		public virtual WhereClause CreateWhereClause()
        {
            // InnerFilter on the shared table Instance is set to null before every clause is
            // built, in this overload and the next.
            JobApplication.Business.EmploymentHistoryTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            KeyValue xmlKey = new KeyValue();
            ApplicationsRecordControl recordControl = MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
            // The "as" cast above gives null when no control with that ID exists or it has another
            // type; both cases, and a control without a record, end in the else branch.
            if (recordControl != null && recordControl.GetRecord() != null)
            {
                // The applicant ID is compared in its string form; the same value is stored in the
                // XML key below.
                wc.iAND(JobApplication.Business.EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, recordControl.GetRecord().ID0.ToString());
                xmlKey.AddElement(JobApplication.Business.EmploymentHistoryTable.ApplicantID.InternalName, recordControl.GetRecord().ID0.ToString());
            }
            else
            {
                // RunQuery false makes LoadData skip the count and fetch and show only new rows.
                wc.RunQuery = false;
                return wc;
            }


            // The session key is written only when an applicant was found; on the early return
            // above any value stored by an earlier request stays in session.
            HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] = xmlKey.ToXmlString();
            return wc;
        }

        /// <summary>
        /// Builds the filter from the XML key that the parameterless overload stored in session,
        /// rather than from the page's controls. If no key was stored, it is not a valid XML key,
        /// or it lacks ApplicantID, the clause is returned with no condition added.
        /// </summary>
        public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
        {
            JobApplication.Business.EmploymentHistoryTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            String pageUrlInSession = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
            String whereClauseXMLStr = HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] as System.String;
            // IsXmlKey is checked before XmlToKey so a session value in another format is not
            // parsed.
            if (whereClauseXMLStr != null && KeyValue.IsXmlKey(whereClauseXMLStr))
            {
                KeyValue xmlKey = KeyValue.XmlToKey(whereClauseXMLStr);
                if (xmlKey != null && xmlKey.ContainsColumn(JobApplication.Business.EmploymentHistoryTable.ApplicantID))
                    wc.iAND(JobApplication.Business.EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, xmlKey.GetColumnValue(JobApplication.Business.EmploymentHistoryTable.ApplicantID).ToString());
            }

            return wc;
        }

        /// <summary>
        /// Builds a type-ahead suggestion from resultItem: a snippet about columnLength characters
        /// long that shows where prefixText occurs, with "..." marking cut text.
        /// autoTypeAheadSearch chooses where a match may occur and AutoTypeAheadDisplayFoundText
        /// chooses which part of the item is shown. The snippet is added to resultList in double
        /// quotes and true is returned only when it was added.
        /// </summary>
        public virtual bool FormatSuggestions(String prefixText, String resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, String AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
            // Culture-aware upper-casing of both strings makes the search case-insensitive; 0
            // means the item starts with the prefix and -1 means it does not contain it.
            int foundText = resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture));
            String resultString = null;
            bool foundWord = false;
            bool resultFound = false;
            // In word-start mode the regex search runs only when the item does not already start
            // with the prefix.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundText != 0)
            {
                // AutoTypeAheadWordSeparators goes into the pattern unescaped.
                // Separators must therefore be valid regex, such as a character class, while
                // characters typed by the user are escaped and matched literally.
                Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                // The match index is that of the separator in front of the prefix, not of the
                // prefix itself.
                if (r.IsMatch(resultItem))
                {
                    foundText = r.Match(resultItem).Index;
                    foundWord = true;
                }
                // When the character at the match is not a space, the second pattern lets \S* pull
                // the start back to the beginning of the run of non-space characters. With
                // separators "[-]", item "Jean-Paul" and prefix "pa", the first match starts at 4,
                // at the hyphen, and the second starts at 0.
                if (!resultItem[foundText].ToString().Equals(" "))
                {
                    r = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (r.IsMatch(resultItem))
                    {
                        foundText = r.Match(resultItem).Index;
                        foundWord = true;
                    }

                }

            }
            // An item that neither starts with the prefix nor matched a word start is shown only
            // in anywhere mode; otherwise nothing is added and false is returned.
            if (foundText == 0 || foundWord == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {

                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // In anywhere mode \S* moves foundText back to the start of the word that
                    // holds the match. With "Senior Developer" and prefix "vel", foundText becomes
                    // 7, the start of "Developer".
                    Regex r = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r.IsMatch(resultItem))
                    {
                        foundText = r.Match(resultItem).Index;
                        foundWord = true;
                    }
                    // When the text from foundText to the end fits in columnLength, all of it is
                    // shown. Otherwise columnLength - 3 characters are kept plus "..." for a match
                    // at 0, or columnLength - 6 characters between two "..." marks. Continuing the
                    // example with columnLength 10, 16 - 7 = 9 fits and the result is
                    // "...Developer".
                    if ((resultItem.Length - foundText) <= columnLength)
                    {
                        if (foundText == 0)                        
                            resultString = resultItem;                        
                        else                        
                            resultString = "..." + resultItem.Substring(foundText, (resultItem.Length - foundText));                        
                    }
                    else if (foundText == 0)                    
                        resultString = resultItem.Substring(foundText, columnLength - 3) + "...";                    
                    else                    
                        resultString = "..." + resultItem.Substring(foundText, columnLength - 6) + "...";                    
                }

                //Where the matched rows must be displayed in the middle of the resultItem
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // factor is half the column, rounded down by integer division: columnLength 15
                    // gives 7.
                    int factor = columnLength / 2;
                    // The branches below are tried in order: match ending exactly at the column
                    // edge, match within factor characters of the item's end, match within the
                    // first factor characters, and otherwise a window that starts factor
                    // characters before the match. With columnLength 10, item length 30, foundText
                    // 12 and a 3-character prefix, the last case applies and yields "..." +
                    // Substring(7, 10) + "...".
                    if (resultItem.Length <= columnLength)
                    {
                        resultString = resultItem;
                    }
                    else
                    {
                        if ((foundText + prefixText.Length) == columnLength)
                        {
                            resultString = resultItem.Substring(0, columnLength) + "..."; // for extreme right
                        }
                        else if ((resultItem.Length - foundText) < factor)
                        {
                            resultString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength); //for >last
                        }
                        else if (foundText <= factor)
                        {
                            resultString = resultItem.Substring(0, columnLength) + "..."; // for extreme left
                        }
                        else
                        {
                           resultString = "..." + resultItem.Substring(foundText - (factor), columnLength) + "..."; // for middle
                        }
                    }
                }

                // Where the mathced rows must be displayed at the end of the resultItem
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // Moves foundText to the first whitespace after the match, which ends
                    // the matched word, or to the end of the item. The text shown then ends with
                    // that word.
                    Regex r = new Regex("\\s", RegexOptions.IgnoreCase);
                    // With item "Project Manager North Region", prefix "man", foundText 8 and
                    // columnLength 20, matchEnd becomes 11 and the first whitespace from there is
                    // at 15. Since 15 <= 20 the result is "Project Manager...". Math.Max keeps the
                    // search start at 0 or more when foundText is -1.
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(foundText, 0), StringComparison.CurrentCultureIgnoreCase);
                    matchEnd = (matchEnd < 0) ? foundText + 1 : matchEnd + prefixText.Length;
                    if (r.IsMatch(resultItem, matchEnd))
                        foundText = r.Match(resultItem, matchEnd).Index;
                    else
                        foundText = resultItem.Length;
                    if (foundText > resultItem.Length)                    
                        foundText = resultItem.Length;                    
                    // When the end point lies within the column, the item is shown from its start;
                    // otherwise only the columnLength - 3 or columnLength - 6 characters ending at
                    // that point are kept.
                    if (foundText <= columnLength)
                    {
                        if (foundText == resultItem.Length)                        
                            resultString = resultItem.Substring(0, foundText);                        
                        else                        
                            resultString = resultItem.Substring(0, foundText) + "...";                        
                    }
                    else if (foundText == resultItem.Length)                    
                        resultString = "..." + resultItem.Substring(foundText - (columnLength - 3), (columnLength - 3));                    
                    else                    
                        resultString = "..." + resultItem.Substring(foundText - (columnLength - 6), (columnLength - 6)) + "...";                    
                }

                // To ensure no carriage returns and new lines appear in the result string
                int temp = resultString.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
                // The search starts at the prefix's position in the snippet, so the first line
                // break after the match is found, and the text from it onward is cut while a
                // trailing "..." is kept. With "Acme\nLtd" and prefix "ac" the snippet becomes
                // "Acme".
                Regex r1 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int eol = -1;
                if (r1.IsMatch(resultString, temp))                
                    eol = r1.Match(resultString, temp).Index;
                if (eol > -1)
                    if (resultString.EndsWith("..."))
                        resultString = resultString.Substring(0, eol) + "...";
                    else
                        resultString = resultString.Substring(0, eol);
                // RightToLeft starting at the prefix finds the last line break before it, and that
                // break and everything in front of it are dropped; the match length covers both
                // "\r\n" characters. With "Head Office\r\nLondon" and prefix "lon", bol is 11 and
                // "London" remains.
                Regex r2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int bol = -1;
                if (r2.IsMatch(resultString, temp))
                    bol = r2.Match(resultString, temp).Index;
                if (bol > -1)
                    if (resultString.StartsWith("..."))
                        resultString = "..." + resultString.Substring(bol + r2.Match(resultString, temp).Length);
                    else
                        resultString = resultString.Substring(bol + r2.Match(resultString, temp).Length);

                // The duplicate check compares the quoted form, so identical snippets from
                // different items are added once and the second call returns false.
                if (resultString != null && resultList.Contains("\"" + resultString + "\"") == false)
                {
                    resultList.Add("\"" + resultString + "\"");
                    resultFound = true;
                }

            }
            return resultFound;
        }	


        protected virtual void GetPageSize()
        {
            
                if (this.EmploymentHistoryPagination.PageSize.Text.Length > 0)
                {
                }
            
        }

        // Add new records and any unsaved new rows to the data source.
        protected virtual void AddNewRecords()
        {
            // Two parallel lists are built: records and their preserved UI data. They must stay in
            // step, since DataBind pairs DataSource[i] with UIData[i] by index.
            ArrayList newRecordList = new ArrayList();
            List<Hashtable> newRecordListUI = new List<Hashtable>();

            // Loop though all the record controls and if the record
            // control does not have a unique record id set then
            // create a record bean and add to the list
            if (!this.ResetData)
            {
                // Without the repeater the method returns at once, which also skips the blank-row
                // loop and leaves AddNewRecord unchanged.
                Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");
                if (rep == null)
                  return;
                
                foreach (RepeaterItem repItem in rep.Items)
                {
                    EmploymentHistoryTableControlRow recCtl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");

                    // Only visible rows that are still new carry over; a new row hidden by
                    // deferred deletion is dropped at this point.
                    if(recCtl.Visible==true && recCtl.IsNewRecord == true)
                    {
                        EmploymentHistoryRecord rec = new EmploymentHistoryRecord();						

                        // Only non-empty boxes are parsed, so an empty box leaves that field at
                        // the new record's default.
                        if (recCtl.DateLeft.Text != "")
                        {
                            rec.Parse(recCtl.DateLeft.Text, JobApplication.Business.EmploymentHistoryTable.DateLeft);
                        }
                        if (recCtl.DateStarted.Text != "")
                        {
                            rec.Parse(recCtl.DateStarted.Text, JobApplication.Business.EmploymentHistoryTable.DateStarted);
                        }
                        if (recCtl.EmployerLocation.Text != "")
                        {
                            rec.Parse(recCtl.EmployerLocation.Text, JobApplication.Business.EmploymentHistoryTable.EmployerLocation);
                        }
                        if (recCtl.EmployerName.Text != "")
                        {
                            rec.Parse(recCtl.EmployerName.Text, JobApplication.Business.EmploymentHistoryTable.EmployerName);
                        }
                        if (recCtl.JobTitle.Text != "")
                        {
                            rec.Parse(recCtl.JobTitle.Text, JobApplication.Business.EmploymentHistoryTable.JobTitle);
                        }

                        // The row's UI data is taken together with the record so the user's input
                        // can be restored after the rows are rebound.
                        newRecordListUI.Add(recCtl.PreservedUIData());
                        newRecordList.Add(rec);
                    }
                }
            }						

            // Add as many new records as requested by the user
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                // Insert at 0 puts blank rows in front of the carried-over ones. With AddNewRecord
                // 1 and two unsaved rows the order is blank, first unsaved, second unsaved, and an
                // empty Hashtable is inserted at the same index each time.
                newRecordList.Insert(0, new EmploymentHistoryRecord());
                newRecordListUI.Insert(0, new Hashtable());
            }

            // Set back to 0 so the next load does not add another blank row unless the add button
            // is clicked again.
            this.AddNewRecord = 0;    		
			
            // Add the new records to the data source
            if (newRecordList.Count > 0)
            {
                // New rows go in front of the records already in DataSource: 2 new rows and 10
                // fetched records give 12 entries, with the new ones at 0 and 1. DataSource is set
                // by LoadData before every call, so it is not null here.
                ArrayList oldList = new ArrayList(this.DataSource);
                oldList.InsertRange(0, newRecordList);
                this.DataSource = (EmploymentHistoryRecord[])(oldList.ToArray(typeof(EmploymentHistoryRecord)));
            }
            if (newRecordListUI.Count > 0)
            {
                // UI data is prepended the same way, keeping it aligned with DataSource; in
                // LoadData's add branch the entries for existing rows are already in the list and
                // end up after the new ones.
                this.UIData.InsertRange(0, newRecordListUI);
            }
        }

        /// <summary>
        /// One entry per row, in DataSource order; a new instance starts with an empty list.
        /// </summary>
        private List<Hashtable> _UIData = new List<Hashtable>();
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

        /// <summary>
        /// Builds a comma-separated list of bracketed IDs, for example "[5],[9]". New rows are
        /// skipped because they have no stored record to delete.
        /// </summary>
        public void AddToDeletedRecordIds(EmploymentHistoryTableControlRow rec)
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
        /// The brackets make the substring check match whole IDs: "[1]" is not found in "[12]". A
        /// null or empty list means nothing is queued.
        /// </summary>
        protected virtual bool InDeletedRecordIds(EmploymentHistoryTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        /// <summary>
        /// Carried across postbacks through view state and session by the methods below, and
        /// cleared by SaveData once the deletions have run.
        /// </summary>
        private string _DeletedRecordIds;

        ///////////////////////////////////////////////////////
        // Event Handler  Properties
        ///////////////////////////////////////////////////////

        public string DeletedRecordIds
        {
            get
            {
                return (string)_DeletedRecordIds;
            }
            set
            {
                _DeletedRecordIds = value;
            }
        }

        ///////////////////////////////////////////////////////
        // Event Handlers
        ///////////////////////////////////////////////////////

		protected virtual void Control_Init(object sender, System.EventArgs e)
        {
			
            // The following code sets the PageSize and restores moving to different pages
            // from another page.
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            // Defaults are page size 10 and page 0 when session holds no value; a non-numeric
            // stored value makes Convert.ToInt32 throw.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            // The keys are removed right after being read, so the stored values are restored only
            // once; on postbacks LoadViewState, which runs after Init, then sets the values kept
            // in view state.
            this.ClearControlsFromSession();
        }

		protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Stores the page's app-relative path in session under "AppRelativeVirtualPath" on
            // every load.
            this.SaveControlsToSession_Ajax();
                    
            // When the browser's confirm box is cancelled, the script returns false and the click
            // is not posted, so the server delete handler does not run.
            this.EmploymentHistoryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
            // Handlers are attached during Load, before ASP.NET raises postback events, so a click
            // on this request still reaches them.
            this.EmploymentHistoryPagination.FirstPage.Click += new ImageClickEventHandler(this.EmploymentHistoryPagination_FirstPage_Click);
			this.EmploymentHistoryPagination.LastPage.Click += new ImageClickEventHandler(this.EmploymentHistoryPagination_LastPage_Click);
			this.EmploymentHistoryPagination.NextPage.Click += new ImageClickEventHandler(this.EmploymentHistoryPagination_NextPage_Click);
			this.EmploymentHistoryPagination.PageSizeButton.Click += new EventHandler(this.EmploymentHistoryPagination_PageSizeButton_Click);
			this.EmploymentHistoryPagination.PreviousPage.Click += new ImageClickEventHandler(this.EmploymentHistoryPagination_PreviousPage_Click);
			this.DateLeftLabel.Click += new EventHandler(this.DateLeftLabel_Click);
			this.DateStartedLabel.Click += new EventHandler(this.DateStartedLabel_Click);
			this.EmployerLocationLabel1.Click += new EventHandler(this.EmployerLocationLabel1_Click);
			this.EmployerNameLabel1.Click += new EventHandler(this.EmployerNameLabel1_Click);
			this.JobTitleLabel.Click += new EventHandler(this.JobTitleLabel_Click);
			this.EmploymentHistoryAddButton.Click += new ImageClickEventHandler(this.EmploymentHistoryAddButton_Click);
			this.EmploymentHistoryDeleteButton.Click += new ImageClickEventHandler(this.EmploymentHistoryDeleteButton_Click);
			this.EmploymentHistoryResetButton.Click += new ImageClickEventHandler(this.EmploymentHistoryResetButton_Click);
					
        }

        ///////////////////////////////////////////////////////
        // Methods that can be Called in an Event Handler
        // -------------------------------------------------
        // These methods can be called in an event handler to control
        // how the current record is changed.
        ///////////////////////////////////////////////////////

        public virtual void LoadData()
        {
            try
            {
                // With no applicant the count and fetch are skipped: DataSource becomes empty and
                // only new rows are added.
                WhereClause wc = this.CreateWhereClause();
                if (wc != null && wc.RunQuery == false)
                {
                    ArrayList recordList = new ArrayList(0);
                    this.DataSource = (EmploymentHistoryRecord[])recordList.ToArray(typeof(EmploymentHistoryRecord));
                    // Add new records to the DataSource
                    this.AddNewRecords();
                    return;
                }
                OrderBy orderBy = CreateOrderBy();
                this.GetPageSize();

                // Setting TotalRecords also recomputes TotalPages, so PageSize must already be
                // set. With 25 records and size 10 there are 3 pages, and a PageIndex of 5 or a
                // set DisplayLastPage becomes 2; a negative index or no pages gives 0.
                this.TotalRecords = EmploymentHistoryTable.GetRecordCount(wc);
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                {
                    this.PageIndex = 0;
                }
                else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                {
                    this.PageIndex = this.TotalPages - 1;
                }

                if (this.TotalRecords <= 0)
                {
                    // no records to display
                    ArrayList recordList = new ArrayList(0);
                    this.DataSource = (EmploymentHistoryRecord[])recordList.ToArray(typeof(EmploymentHistoryRecord));
                }
                else if (this.AddNewRecord > 0)
                {
                    // When a row is being added, the existing rows are rebuilt from the controls
                    // instead of re-queried, so edits typed into them are kept. New rows are
                    // skipped here because AddNewRecords carries them over from the repeater.
                    ArrayList recordList = new ArrayList(0);

                    foreach (EmploymentHistoryTableControlRow rc in GetRecordControls())
                    {
                        if (!rc.IsNewRecord)
                        {
                            // Each existing row's record is made its DataSource, its UI values are
                            // read, and the record and preserved UI data are appended in the same
                            // order.
                            rc.DataSource = rc.GetRecord();
                            rc.GetUIData();
                            recordList.Add(rc.DataSource);
                            this.UIData.Add(rc.PreservedUIData());
                        }
                    }

                    this.DataSource = (EmploymentHistoryRecord[])recordList.ToArray(typeof(EmploymentHistoryRecord));
                }
                else
                {
                    // Normal path: one page of records, fetched with the filter, the current sort,
                    // the page index and the page size.
                    this.DataSource = EmploymentHistoryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Add new records to the DataSource
                AddNewRecords();


                // The select-all box is cleared after each reload, matching the freshly bound
                // rows.
                this.EmploymentHistoryToggleAll.Checked = false;
            }
            catch (Exception ex)
            {
                // The message of the exception and of its inner exception are joined, for example
                // "Load failed InnerException: Timeout", and the new exception carries ex's inner
                // exception.
                string errorMessage = ex.Message;
                if (ex.InnerException != null)
                {
                    errorMessage += " InnerException: " + ex.InnerException.Message;
                }
                throw new Exception(errorMessage, ex.InnerException);
            }
        }

		public override void DataBind()
        {
            
            // base.DataBind runs first; with a null DataSource the method stops there and the
            // pager and rows keep their previous state.
            base.DataBind();

            // Make sure that the data source is set before binding.
            if (this.DataSource == null)
                return;
						

            // Set the pagination controls
            this.BindPaginationControls();

            Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");

            if (rep == null)
                return;

            // The repeater creates one item per record, so item index and DataSource index match
            // in the loop below.
            rep.DataSource = this.DataSource;
            rep.DataBind();
            int index = 0;

            foreach (RepeaterItem repItem in rep.Items)
            {
                EmploymentHistoryTableControlRow rc = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
                rc.DataSource = this.DataSource[index];

                // UIData can be shorter than DataSource; rows past its end are bound without
                // previous UI data.
                if(this.UIData.Count > index)
                {
                    rc.PreviousUIData = this.UIData[index];   
                }
                rc.DataBind();

                // Rows queued for deletion are still bound but hidden, so they can be deleted in
                // SaveData or shown again if the queue is cleared.
                rc.Visible = !this.InDeletedRecordIds(rc);

                index++;
            }


          
            // Label hooks run after all rows are bound, followed by the formula hook.
            this.SetDateLeftLabel();
            this.SetDateStartedLabel();
            this.SetEmployerLocationLabel1();
            this.SetEmployerNameLabel1();
            this.SetJobTitleLabel();

            SetFormulaControls();

        }

        ////////////////////////////////////////////////////////
        // Methods to set formatting for the DisplayText of the
        // record fields
        ////////////////////////////////////////////////////////

        public virtual void SetDateLeftLabel()
        {
        }
        
        public virtual void SetDateStartedLabel()
        {
        }

        public virtual void SetEmployerLocationLabel1()
        {
        }

        public virtual void SetEmployerNameLabel1()
        {
        }

        public virtual void SetJobTitleLabel()
        {
        }

        /// <summary>
        ///* Function to save the data to the database
        /// </summary>
        public virtual void SaveData()
        {
            // Queued rows are deleted and visible rows saved; a hidden new row is in neither group
            // and is not stored.
            foreach (EmploymentHistoryTableControlRow recCtl in this.GetRecordControls())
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

            // All records have been saved for this page so re-show all records
            this.DataChanged = true;
            // Both flags make Control_PreRender reload; ResetData also stops AddNewRecords from
            // carrying over unsaved rows, which have just been saved.
            this.ResetData = true;

            // No longer new
            foreach (EmploymentHistoryTableControlRow recCtl in this.GetRecordControls())
            {
                // Rows are marked as no longer new so later calls treat them as stored records.
                recCtl.IsNewRecord = false;
            }

            // The queue is cleared after the deletions have run so they are not repeated.
            this.DeletedRecordIds = null;
        }

		protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
			
            try
            {
                // DbUtils.EndTransaction in the finally block runs even when loading fails.
                DbUtils.StartTransaction();

                this.RegisterPostback();

                // No reload after a handler reported an error, so the posted rows and the user's
                // input stay on screen.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    // Read before LoadData, because AddNewRecords sets AddNewRecord back to 0.
                    bool wasAddClicked = (this.AddNewRecord > 0);

                    this.LoadData();
                    this.DataBind();

                    if (wasAddClicked)
                        this.SetFocusToAddedRow();
                }
            }
            catch (Exception ex)
            {
                // A load or bind failure is shown as a script alert instead of being thrown out of
                // the page.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Moves focus to the first visible editable control among the direct child controls of the
        /// first new row found in repeater order.
        /// </summary>
        protected virtual void SetFocusToAddedRow()
        {
            Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");
            if (rep == null || rep.Items.Count == 0)
                return;

            foreach (RepeaterItem repItem in rep.Items)
            {
                // LoadFocusScripts is called for each item visited until the new row is reached.
                this.Page.LoadFocusScripts(repItem);

                EmploymentHistoryTableControlRow recCtl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
                if (recCtl.IsNewRecord)
                {
                    foreach (System.Web.UI.Control ctrl in recCtl.Controls)
                    { 
                        if (ctrl.Visible && this.Page.IsControlEditable(ctrl, false))
                        {
                            ctrl.Focus();
                            // If an UpdatePanel with ID "UpdatePanel1" is found, its Update is
                            // called after Focus.
                            UpdatePanel updatePanel = this.Page.FindControlRecursively("UpdatePanel1") as UpdatePanel;
                            if (updatePanel != null)                            
                                updatePanel.Update();
                            return;
                        }
                    }
                    // Stops after the first new row even when none of its controls can take focus.
                    return;
                }
            }
        }

        /// <summary>
        /// Saves the control state to the session.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Call the base class to save basic view properties
            base.SaveControlsToSession();

            // Save table state information
            if (this.CurrentSortOrder != null)
            {
                // These keys are the ones Control_Init reads and then clears; the sort order is
                // written only when it is not null.
                SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            SaveToSession(this, "Page_Size", this.PageSize.ToString());
            SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
        /// <summary>
        /// To resolve session issues while using window.open and postback on AJAX enabled pages.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
            // The session key is shared by every control that writes it, so its value is the path
            // of the last page loaded in this session.
            HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes all the controls from session.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Call the base class to clear base properties
            base.ClearControlsFromSession();

			// Clear table state information
            this.RemoveFromSession(this, "Order_By");
            // The same four keys that SaveControlsToSession writes are removed, after the base
            // class clears its own.
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        ///////////////////////////////////////////////////////
        // ViewState Related Methods
        ///////////////////////////////////////////////////////

         /// <summary>
        /// Restores control state information from view state.
        /// </summary>
        /// <param name="savedState"> state</param>
        protected override void LoadViewState(object savedState)
        {
            // base.LoadViewState runs first so ViewState holds the saved values read below.
            base.LoadViewState(savedState);

            // A missing or empty stored sort order gives a new default OrderBy.
            string orderByStr = (string)ViewState["EmploymentHistoryTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length != 0)
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            // When page index or size were not stored, the values set in Control_Init from session
            // or defaults stay.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
            // Restored without a check, so a missing entry sets the queue to null.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// Save the control state to view state before the view is unloaded.
        /// </summary>
        /// <returns>state object</returns>
        protected override object SaveViewState()
        {
            // Values are written before base.SaveViewState so they are part of the state it
            // returns.
            if (this.CurrentSortOrder != null)
            {
                ViewState["EmploymentHistoryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }

        public virtual void EmploymentHistoryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Paging handlers only change state and set DataChanged; Control_PreRender does
                // the reload, and an exception sets ErrorOnPage, which stops that reload.
                this.PageIndex = 0;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void EmploymentHistoryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // DisplayLastPage makes LoadData use TotalPages - 1 once the count is known.
                this.DisplayLastPage = true;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void EmploymentHistoryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // No upper bound here: an index past the last page is set to the last page by
                // LoadData.
                this.PageIndex++;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void EmploymentHistoryPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
            try
            {
                this.DataChanged = true;
                // A non-numeric entry makes Convert.ToInt32 throw and ends in the alert with
                // ErrorOnPage set, so the reload is skipped even though DataChanged is already
                // true. CurrentPage is one-based, so "3" gives index 2.
                this.PageSize = Convert.ToInt32(this.EmploymentHistoryPagination.PageSize.Text);
                this.PageIndex = Convert.ToInt32(this.EmploymentHistoryPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void EmploymentHistoryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // The index never goes below 0, and on the first page no reload is requested.
                if (this.PageIndex > 0)
                {
                    this.PageIndex--;
                    this.DataChanged = true;
                }
            }
            catch (Exception ex)
            {

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void DateLeftLabel_Click(object sender, EventArgs args)
        {
            // A click on a column not in the sort order replaces the whole order with that column
            // ascending; a click on a column already in it reverses its direction. Clicking
            // DateLeft twice gives ascending, then descending. The other four label handlers
            // follow the same pattern.
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.DateLeft);

            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.DateLeft, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;

        }

        public virtual void DateStartedLabel_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.DateStarted);

            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.DateStarted, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;

        }

        public virtual void EmployerLocationLabel1_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.EmployerLocation);

            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.EmployerLocation, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;

        }

        public virtual void EmployerNameLabel1_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.EmployerName);

            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.EmployerName, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;

        }

        public virtual void JobTitleLabel_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.JobTitle);

            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.JobTitle, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;

        }

        public virtual void EmploymentHistoryAddButton_Click(object sender, ImageClickEventArgs args)
        {
            try
			{
                DbUtils.StartTransaction();
                // The blank row is created at PreRender: LoadData keeps the existing rows and
                // AddNewRecords puts one blank row first.
                this.AddNewRecord = 1;
                this.DataChanged = true;
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        public virtual void EmploymentHistoryDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            try
			{
                DbUtils.StartTransaction();
                // Deletion is skipped when the page reports a refresh.
                if (!this.Page.IsPageRefresh)
                {
                    // Deferred deletion: selected rows are hidden and existing ones queued, and
                    // the database delete happens in SaveData. With nothing selected,
                    // DeleteSelectedRecords throws and the message is shown as an alert.
                    this.DeleteSelectedRecords(true);
                }
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                this.Page.RollBackTransaction(sender);

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        public virtual void EmploymentHistoryResetButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Only the sort order is restored; page index and the deletion queue are
                // unchanged.
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By"))
                    this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
                else
                    this.CurrentSortOrder = new OrderBy(true, true);

                this.DataChanged = true;
            }
            catch (Exception ex)
            {

                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        /// <summary>
        /// Number of records per page on this control.
        /// </summary>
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
        /// Index of the data source page selected.
        /// </summary>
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
        /// Total number of records.
        /// </summary>
         public int TotalRecords
        {
            get
            {
                return _TotalRecords;
            }
            set
            {
                // TotalPages is records divided by page size, rounded up: 21 records with size 10
                // give 3, and 0 records give 0. With a page size of 0 or less, TotalPages keeps
                // its previous value.
                if (this.PageSize > 0)
                {
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                }

                _TotalRecords = value;
            }
        }

        /// <summary>
        /// Total number of pages.
        /// </summary>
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

        /// <summary>
        /// This is a helper property to display the last page of the data source
        /// repeater.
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
        /// <summary>
        /// This property set determines whether the control has changed the view.
        /// </summary>
        public bool DataChanged
        {
            // Set by the paging, sorting, add and reset handlers and by SaveData;
            // Control_PreRender reloads when it is true.
            get
            {
                return this._DataChanged;
            }
            set
            {
                this._DataChanged = value;
            }
        }

        /// <summary>
        /// This property set determines whether the control has changed the view because of user response.
        /// </summary>
        public bool ResetData
        {
            get
            {
                // Set by SaveData and immediate deletion; it triggers a reload and makes
                // AddNewRecords skip carrying over unsaved rows.
                return this._ResetData;
            }
            set
            {
                this._ResetData = value;
            }
        }

        /// <summary>
        /// This property holds the number of new records to add to the data source for each 
        /// postback.
        /// </summary>
        public int AddNewRecord
        {
            get
            {
                // Count of blank rows AddNewRecords puts in front of the data; that method sets it
                // back to 0.
                return this._AddNewRecord;
            }
            set
            {
                this._AddNewRecord = value;
            }
        }
        /// <summary>
        /// Determines the current sort order of records in the datasource.
        /// </summary>
        public OrderBy CurrentSortOrder
        {
            get
            {
                return (this._CurrentSortOrder);
            }
            set
            {
                this._CurrentSortOrder = value;
            }
        }
        /// <summary>
        /// This property returns an array of EmploymentHistoryRecord that represents the records 
        /// currently being displayed.
        /// </summary>
        public EmploymentHistoryRecord[] DataSource
        {
            get
            {
                // Holds the rows to bind, in the order of repeater items and of UIData.
                return this._DataSource;
            }
            set
            {
                this._DataSource = value;
            }
        }

        /// <summary>
        /// Determines whether the last data source page will be forcefully
        /// displayed in this control.
        /// </summary>
        private bool _DisplayLastPage;

        /// <summary>
        /// Determines whether data has changed in the back-end due to a form
        /// event that requires refreshing of the data.
        /// </summary>
        private bool _DataChanged;

        /// <summary>
        /// Determines whether to reset data because of user response.
        /// </summary>
        private bool _ResetData;

        /// <summary>
        /// Holds current sort order key.
        /// </summary>
        private OrderBy _CurrentSortOrder;

        /// <summary>
        /// This property holds the number of new records to add to the user
        /// interface for editing. This is typically set before loading data.
        /// </summary>
        private int _AddNewRecord;

        /// <summary>
        /// This is the array of records in the data source. It represents the
        /// records that are be displayed.
        /// </summary>
        private EmploymentHistoryRecord[] _DataSource;
		
		/// <summary>
		/// Page fields start at 0 until Control_Init sets them from session or defaults.
		/// </summary>
		private int _PageSize;
        private int _PageIndex;
        private int _TotalRecords;
        private int _TotalPages;

        ///////////////////////////////////////////////////////
        // This region includes properties for all of the form's controls.
        // You shouldn't have to modify any thing in this region.
        ///////////////////////////////////////////////////////

        #region Control Properties

        public LinkButton DateLeftLabel
        {
            get
            {
                // Each access searches this control's tree again; the result is null when no
                // control has this ID, and the cast throws when the control found has another
                // type. The other control properties below work the same way.
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "DateLeftLabel")));
            }
        }
        
        public LinkButton DateStartedLabel
        {
            get
            {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "DateStartedLabel")));
            }
        }

        public LinkButton EmployerLocationLabel1
        {
            get
            {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerLocationLabel1")));
            }
        }

        public LinkButton EmployerNameLabel1
        {
            get
            {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerNameLabel1")));
            }
        }

        public ImageButton EmploymentHistoryAddButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryAddButton")));
            }
        }

        public ImageButton EmploymentHistoryDeleteButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryDeleteButton")));
            }
        }

        public IPagination EmploymentHistoryPagination
        {
            get
            {
                // Cast to the IPagination interface, through which the pager's buttons and labels
                // are reached.
                return ((IPagination)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPagination")));
            }
        }

        public ImageButton EmploymentHistoryResetButton
        {
            get
            {
                return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryResetButton")));
            }
        }

        public System.Web.UI.WebControls.CheckBox EmploymentHistoryToggleAll
        {
            get
            {
                return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryToggleAll")));
            }
        }

        public LinkButton JobTitleLabel
        {
            get
            {
                return ((LinkButton)(MiscUtils.FindControlRecursively(this, "JobTitleLabel")));
            }
        }
        
        #endregion

		

        ///////////////////////////////////////////////////////
        // Methods which you may override.
        // -------------------------------------------------
        // If you want to add logic to this web control, override the methods
        // below.
        ///////////////////////////////////////////////////////

        #region this.ModifyRedirectURL


         public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)            
        {
            // Hands the URL to the page, passing this control so expressions can be evaluated
            // against it.
            return Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // URLs without parameters for this control are returned as given. Otherwise the first
            // selected row's record is used, or null when none is selected, and a URL holding "{"
            // with no selected row throws the localized no-record error.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                EmploymentHistoryTableControlRow recCtl = this.GetSelectedRecordControl();
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // There is no current record, but an expression was used
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }
                EmploymentHistoryRecord rec = null;
                if (recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                return EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            return url;
        }

        #endregion
        

        #region Helper Properties and Functions

        /// <summary>
        /// Returns the slected record index from the table's current page.
        /// </summary>
        /// <returns>-1 if no record is selected, or the index of the selected record</returns>
        public virtual int GetSelectedRecordIndex()
        {
            // Counts every row in repeater order, hidden ones too, and returns the index of the
            // first checked one.
            int counter = 0;
            foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.EmploymentHistoryRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }

        /// <summary>
        /// Returns the first selected EmploymentHistoryTableControlRow on the page, or null.
        /// </summary>
        /// <returns></returns>
        public virtual EmploymentHistoryTableControlRow GetSelectedRecordControl()
        {
            // Returns the first checked row in repeater order, or null when none is checked.
            EmploymentHistoryTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0)
            {
                return null;
            }
            return selectedList[0];
        }

        /// <summary>
        /// Returns an EmploymentHistoryTableControlRow array of the selected records
        /// </summary>
        /// <returns></returns>
        public virtual EmploymentHistoryTableControlRow[] GetSelectedRecordControls()
        {
            ArrayList selectedList = new ArrayList(25);
            foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.EmploymentHistoryRecordRowSelection.Checked)
                {
                    selectedList.Add(recControl);
                }
            }
            // Type.GetType with a name that is not assembly-qualified finds the type in the
            // calling assembly, giving a typed array of the checked rows.
            return (EmploymentHistoryTableControlRow[])selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.AddApplications.EmploymentHistoryTableControlRow"));
        }

        /// <summary>
        /// Deletes the selected records in this table.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // With no row checked, a localized error is thrown before any row is touched.
            EmploymentHistoryTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }

            foreach (EmploymentHistoryTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    // New rows are only hidden, since nothing has been stored for them; existing
                    // rows are also queued for SaveData.
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }

                    recCtl.Visible = false;
                    // The check is cleared so a hidden row is not picked up again by later
                    // selection calls.
                    recCtl.EmploymentHistoryRecordRowSelection.Checked = false;
                }
                else
                {
                    // Immediate deletion: each row is deleted at once and both flags force a
                    // reload.
                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }
        
        /// <summary>
        /// Returns all record controls in this table.
        /// </summary>
        /// <returns> Returns all record controls in this table.</returns>
        public EmploymentHistoryTableControlRow[] GetRecordControls()
        {
            // Returns null when the repeater is missing; otherwise one entry per repeater item in
            // order, including hidden rows.
            ArrayList recCtlList = new ArrayList();
            Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");
            if (rep == null)
                return null;
            
            foreach (RepeaterItem repItem in rep.Items)
            {
                EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
                recCtlList.Add(recControl);
            }
            return (EmploymentHistoryTableControlRow[])recCtlList.ToArray(Type.GetType("JobApplication.UI.Controls.AddApplications.EmploymentHistoryTableControlRow"));
        }

        /// <summary>
        /// Returns the page on which this table control is located.
        /// </summary>
        public new BaseApplicationPage Page
        {
            get
            {
                // Hides the base Page with a cast to BaseApplicationPage, which throws when the
                // hosting page is of another type.
                return ((BaseApplicationPage)base.Page);
            }
        }


        #endregion
        
    }

#endregion
}
