/*
 * Drives a paged, sortable and filterable grid of position records in an ASP.NET Web Forms page.
 * It offers a free-text title search, a title drop-down filter, row selection and deletion, and
 * CSV, Excel, PDF and Word export. Init restores filter, sort and paging state from session (on
 * postbacks view state then replaces it), Load wires the button handlers, and most handlers only
 * set DataChanged or ResetData. PreRender checks those flags and runs LoadData, which builds a
 * where clause and fetches one page, and then DataBind, which pushes each record into a repeater
 * row. Deferred deletions are tracked in a bracketed ID string kept in view state, and type-ahead
 * suggestions come from GetAutoCompletionList_PositionsSearch, with FormatSuggestions trimming
 * each match for display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using JobApplication.UI;
using JobApplication.Business;
using JobApplication.Data;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

namespace JobApplication.UI.Controls.ShowPositionsScrollableTable
{
/// <summary>
/// Holds the table-level state that the row controls under the PositionsTableControlRepeater
/// repeater are bound from: page size and index, totals, sort order, data source, pending new rows,
/// preserved UI values and deferred deletions. Every accessor for a child control searches the
/// control tree by ID, so the markup must keep those IDs.
/// </summary>
public class BasePositionsTableControl : BaseApplicationTableControl
{
        
        /// <summary>
        /// The lifecycle handlers are attached in the constructor so they are in place before
        /// ASP.NET raises Init; attaching them any later would miss the Init event of this request.
        /// </summary>
        public BasePositionsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Register the event handler for the TitleFilter drop-down



            this.TitleFilter.SelectedIndexChanged += new System.EventHandler(this.TitleFilter_SelectedIndexChanged);

            // Only on the first request does the session copy of the search text matter; on
            // postbacks the text box keeps its posted value. An empty or missing stored value
            // leaves the box untouched.
            if (!Page.IsPostBack)
            {
                string searchText = "";
                if (this.InSession(this.PositionsSearch))
                    searchText = this.GetFromSession(this.PositionsSearch);
                if (searchText != null && searchText != "")
                    this.PositionsSearch.Text = searchText;
            }

            if (!Page.IsPostBack)
            {
                string strTitleFilter = "";
                if (this.InSession(this.TitleFilter))
                    strTitleFilter = this.GetFromSession(this.TitleFilter);
                if (strTitleFilter != null && strTitleFilter != "")
                {
                    // The stored value is added as a temporary item because SelectedValue can only
                    // be set to a value already in the list. PopulateTitleFilter later clears the
                    // items and rebuilds them during DataBind.
                    this.TitleFilter.Items.Add(new ListItem(strTitleFilter, strTitleFilter));
                    this.TitleFilter.SelectedValue = strTitleFilter;
                }
            }

            // Setup default sorting
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);

            // Set the number of records displayed per page

            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "50"));
            // Page size and index come back from session as strings, with 50 and 0 passed as the
            // fallback strings. On postbacks LoadViewState runs after Init and overwrites both
            // with the values saved in view state. Convert.ToInt32 throws if a stored string is
            // not numeric.
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            // The stored filter, sort and paging entries are removed right after being read, so
            // they act as a one-time hand-off into this request; later postbacks rely on view
            // state instead.
            this.ClearControlsFromSession();
        }

        /// <summary>
        /// Runs on every request, postbacks included, so the click handlers are attached before
        /// ASP.NET raises postback events, which come after Load. Wiring them later would make the
        /// buttons do nothing.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Save data for Ajax calls
            SaveControlsToSession_Ajax();
        
            // Show confirmation message on Click
            this.PositionsDeleteButton.Attributes.Add("onClick", "return (confirm('" 
              + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

            // Register event handlers.
            this.PositionsPagination.FirstPage.Click
              += new ImageClickEventHandler(this.PositionsPagination_FirstPage_Click);
            this.PositionsPagination.LastPage.Click
              += new ImageClickEventHandler(this.PositionsPagination_LastPage_Click);
            this.PositionsPagination.NextPage.Click
              += new ImageClickEventHandler(this.PositionsPagination_NextPage_Click);
            this.PositionsPagination.PageSizeButton.Click
              += new EventHandler(this.PositionsPagination_PageSizeButton_Click);
            this.PositionsPagination.PreviousPage.Click
              += new ImageClickEventHandler(this.PositionsPagination_PreviousPage_Click);
            this.TitleLabel1.Click += new System.EventHandler(this.TitleLabel1_Click);
            this.PositionsDeleteButton.Click
              += new ImageClickEventHandler(this.PositionsDeleteButton_Click);
            this.PositionsExportCSVButton.Click
              += new ImageClickEventHandler(this.PositionsExportCSVButton_Click);
            this.PositionsExportExcelButton.Click
              += new ImageClickEventHandler(this.PositionsExportExcelButton_Click);
            // The import URL is stored in PostBackUrl and read back, encrypted, by the onClick
            // script. The script opens it in a pop-up centred by halving the free screen space
            // around a 700 by 500 window, and its trailing return false cancels the button's own
            // submit in the browser.
            this.PositionsImportButton.PostBackUrl =
              "../Shared/SelectFileToImport.aspx?TableName=Positions";
            this.PositionsImportButton.Attributes["onClick"] =
              "window.open('" + Page.EncryptUrlParameter(this.PositionsImportButton.PostBackUrl) + 
                "','importWindow', " + 
                "'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + " +
                  "(screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
            this.PositionsImportButton.Click
              += new ImageClickEventHandler(this.PositionsImportButton_Click);
            this.PositionsPDFButton.Click
              += new ImageClickEventHandler(this.PositionsPDFButton_Click);
            this.PositionsRefreshButton.Click
              += new ImageClickEventHandler(this.PositionsRefreshButton_Click);
            this.PositionsResetButton.Click
              += new ImageClickEventHandler(this.PositionsResetButton_Click);
            this.PositionsWordButton.Click
              += new ImageClickEventHandler(this.PositionsWordButton_Click);
            // The search button only sets DataChanged; the query reads the text box when LoadData
            // calls CreateWhereClause at PreRender.
            this.PositionsSearchButton.Button.Click += new EventHandler(this.PositionsSearchButton_Click);
        }

        // Read data from database and assign the resulting array of records
        // to the DataSource table control property.
        public virtual void LoadData()
        {
            // Any failure is rethrown as a new Exception whose message joins the original message
            // with its inner exception's message, so the PreRender alert shows both; the new
            // exception's inner exception is the original's inner exception.
            try
            {
                WhereClause wc = this.CreateWhereClause();
                // A where clause whose RunQuery is false yields an empty page with no count or
                // fetch, but pending new rows are still added so they stay on screen.
                if (wc != null && !wc.RunQuery)
                {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (PositionsRecord[])(alist.ToArray(typeof(PositionsRecord)));
                    AddNewRecords();
                    return;
                }

                OrderBy orderBy = CreateOrderBy();
                this.GetPageSize();

                // Assigning TotalRecords also recomputes TotalPages from PageSize, so PageSize
                // must already be set; 120 records with a page size of 50 give ceiling(2.4) = 3
                // pages.
                this.TotalRecords = BasePositionsTable.GetRecordCount(wc);
                // The page index is clamped into range. With 3 pages, an index of 5 left by
                // repeated Next clicks becomes 2, a negative index becomes 0, and DisplayLastPage
                // forces 2 whatever the stored index is. When there are no pages the index becomes
                // 0.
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
                    // No records were found, initialize the DataSource to an empty array
                    ArrayList alist = new ArrayList(0);
                    this.DataSource = (PositionsRecord[])(alist.ToArray(typeof(PositionsRecord)));
              
                }
                else if (this.AddNewRecord > 0)
                {
                    // Do not query the database for existing records.
                    // Initial the data source an empty array.
                    ArrayList alist = new ArrayList(0);
                  	// While rows are being added, existing rows are rebuilt from their controls
                  	// instead of from the database. Each non-new row takes its record from
                  	// GetRecord, applies its UI values through GetUIData and keeps its preserved
                  	// UI data, so unsaved edits survive the extra round trip. New rows are skipped
                  	// here because AddNewRecords puts them back.
                  	PositionsTableControlRow ctl;
                  	foreach(BaseApplicationRecordControl recCtl in this.GetRecordControls())
                  	{
												ctl = (PositionsTableControlRow)recCtl;
												if(!ctl.IsNewRecord)
												{
													ctl.DataSource = ctl.GetRecord();
                        	ctl.GetUIData();
                        	alist.Add(ctl.DataSource);
                            UIData.Add(ctl.PreservedUIData());
                        }
                  	}
                    this.DataSource = (PositionsRecord[])(alist.ToArray(typeof(PositionsRecord)));
                }
                else
                {
                    // On the normal path only one page is fetched, using the clamped PageIndex and
                    // PageSize with the current sort order.
                    this.DataSource = BasePositionsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }
                // AddNewRecords runs after the count-based branches, so blank and unsaved new rows
                // appear at the top of whichever page was loaded.
                AddNewRecords();
                // The select-all check box is cleared so it does not stay checked against a
                // freshly loaded set of rows.
                PositionsToggleAll.Checked = false;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg += " InnerException: " + ex.InnerException.Message;
                }

                throw new Exception(msg, ex.InnerException);
            }
        }

        /// <summary>
        /// base.DataBind runs first. When DataSource is null the method stops before binding
        /// anything else; when the repeater cannot be found it stops after binding only the
        /// pagination.
        /// </summary>
        public override void DataBind()
        {
            

            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
            {
                return;
            }

            // Setup the pagination controls.

            BindPaginationControls();

            // Bind the repeater with the list of records to expand the UI.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("PositionsTableControlRepeater"));
            if (rep == null)
            {
                return;
            }

            // Binding the repeater to the array creates one item per record, so repeater items and
            // DataSource share indices, which the loop below relies on.
            rep.DataSource = this.DataSource;
            rep.DataBind();

            int index = 0;
            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                PositionsTableControlRow recControl = (PositionsTableControlRow)(repItem.FindControl("PositionsTableControlRow"));
                recControl.DataSource = this.DataSource[index];
                // UIData is aligned with DataSource by index. Rows beyond its length, such as rows
                // fetched fresh from the database, get no previous UI values.
                if (this.UIData.Count > index)
                    recControl.PreviousUIData = this.UIData[index];
                recControl.DataBind();
                // Rows queued for deferred deletion stay in the repeater but are hidden, so their
                // IDs remain available until SaveData deletes them.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                index++;
            }

            // Set the properties of the other controls
            this.SetPositionsSearch();
            // The filter drop-down is repopulated on every bind, so its choices follow the current
            // table values.
            this.SetTitleFilter();
            this.SetTitleLabel();
            this.SetTitleLabel1();
            this.SetFormulaControls();
        }

        /// <summary>
        /// Called last in DataBind; the version here does nothing.
        /// </summary>
        public virtual void SetFormulaControls()
        {

        }

        /// <summary>
        /// The four export buttons write a file straight into the response, so they are registered
        /// on the page as full postback triggers. PreRender calls this on every request, and
        /// FindControlRecursively locates each button by ID anywhere under this control.
        /// </summary>
        public virtual void RegisterPostback()
        {
                

        		// Register the export buttons as post back controls
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsExportCSVButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsExportExcelButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsPDFButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsWordButton"));
        	}


  
        /// <summary>
        /// Evaluates the formula against the given record with this control as the caller. A null
        /// result becomes an empty string, a non-null format sends the result through
        /// BaseFormulaUtils.Format, and otherwise the result's ToString is returned.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
            FormulaEvaluator evaluator = new FormulaEvaluator();
            evaluator.DataSource = dataSourceForEvaluate;
            evaluator.CallingControl = this;
            
            object result = evaluator.Evaluate(formula);
            if (result == null)
            {
                return "";
            }
            if (format != null)
            {
                return JobApplication.Data.BaseFormulaUtils.Format(result, format);
            }
            return result.ToString();
        }
        
        public virtual string EvaluateFormula(string formula)
        {
            // This is required for formulas that don't take parameters
            return this.EvaluateFormula(formula, null, null);
        }

        /// <summary>
        /// Same as the three-argument form with no format, so the result is plain ToString output.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
            return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        
        /// <summary>
        /// Clears the search text and the filter selection, restores the sort order from session
        /// when one is stored and otherwise uses a new default OrderBy, and returns to the first
        /// page. It does not set DataChanged, so a caller must do that for PreRender to reload.
        /// </summary>
        public virtual void ResetControl()
        {
            this.TitleFilter.ClearSelection();
            this.PositionsSearch.Text = "";
            this.CurrentSortOrder.Reset();
            if (this.InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            this.PageIndex = 0;
        }

        /// <summary>
        /// With 3 pages and PageIndex 2, First and Previous are enabled, Next and Last are disabled
        /// and the current page reads 3. With zero pages, Next and Last are forced off, because
        /// index 0 would otherwise differ from TotalPages - 1 (which is -1), and the current page
        /// reads 0.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for PositionsTablePagination pagination.
            this.PositionsPagination.FirstPage.Enabled = (this.PageIndex != 0);
            this.PositionsPagination.LastPage.Enabled = (this.PageIndex != this.TotalPages - 1);
            if (this.TotalPages == 0) {
                this.PositionsPagination.LastPage.Enabled = false;
            }
            this.PositionsPagination.NextPage.Enabled = (this.PageIndex != this.TotalPages - 1);
            if (this.TotalPages == 0) {
                this.PositionsPagination.NextPage.Enabled = false;
            }
            this.PositionsPagination.PreviousPage.Enabled = (this.PageIndex != 0);

            // Bind the pagination labels.
            if (this.TotalPages > 0) {
                this.PositionsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            }
            else {
                this.PositionsPagination.CurrentPage.Text = "0";
            }
            this.PositionsPagination.PageSize.Text = this.PageSize.ToString();
            this.PositionsPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.PositionsPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        /// <summary>
        /// Rows queued in DeletedRecordIds are deleted inside the same loop and visible rows save
        /// their own edits. Hidden rows that are not in the ID list, such as new rows hidden by
        /// deferred deletion, are neither saved nor deleted.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record back to the database
            //    and not only the changed fields. If we skip this step there is a possiblity that we may overwrite
            //    some fields changed by some other user. In order to determine which fields have changed, we
            //    will have to read the old values from the database and compare them with the new values.
            //
            // 2. For can edit fields the value of the existing record will be overwritten with the new value from user
            //    interface.
            // 3. Finally, the existing record will be saved back to the database.
    
            PositionsTableControlRow[] recordControls = this.GetRecordControls();
            foreach (PositionsTableControlRow recControl in recordControls)
            {
                if (this.InDeletedRecordIds(recControl))
                {
                    recControl.Delete();
                }
                else if (recControl.Visible)
                {
                    recControl.SaveData();
                }
            }
            // Setting both flags makes PreRender reload from the database. ResetData also makes
            // AddNewRecords skip rebuilding pending new rows, since the saved rows are now
            // ordinary records.
            this.DataChanged = true;
            this.ResetData = true;
            foreach (PositionsTableControlRow recControl in this.GetRecordControls())
            {
                recControl.IsNewRecord = false;
            }
            // Clearing the ID list after the deletes stops the same IDs from hiding rows or being
            // deleted again on the next save.
            this.DeletedRecordIds = null;
        }        


        /// <summary>
        /// Returns the live CurrentSortOrder object itself, so a caller that changes the returned
        /// OrderBy changes the table's sort.
        /// </summary>
        public virtual BaseClasses.Data.OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;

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
        /// Resets InnerFilter on the shared PositionsTable instance, then builds the filter from
        /// the live controls: a Contains match on Title for the search text, ANDed with an exact
        /// Title match for the drop-down value. With both controls empty the clause has no
        /// conditions.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            PositionsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Create the where clause for PositionsSearch.

            if (MiscUtils.IsValueSelected(PositionsSearch)) {
                // Get the text inside PositionsSearch.
                if (this.PositionsSearch.Text.StartsWith("..."))
                {
                    // Suggestion strings from FormatSuggestions can start or end with '...', so
                    // those markers are cut from the text box itself. The second check tests the
                    // already shortened Text, so '...developer...' becomes 'developer'.
                    this.PositionsSearch.Text = this.PositionsSearch.Text.Substring(3, this.PositionsSearch.Text.Length - 3);
                }
                if (this.PositionsSearch.Text.EndsWith("..."))
                {
                    this.PositionsSearch.Text = this.PositionsSearch.Text.Substring(0, this.PositionsSearch.Text.Length - 3);
                }
                // Get the selected value inside PositionsSearch.

                String PositionsSearch_Text = MiscUtils.GetSelectedValue(PositionsSearch, GetFromSession(PositionsSearch));
                // The value used in the filter comes from MiscUtils.GetSelectedValue with the
                // session copy as its second argument, read after the markers were removed.
                if (MiscUtils.IsValueSelected(PositionsSearch)) {
                    // Set a where clause on the inner filter of query object with OR filter for each field being searched on.

                    WhereClause searchWhereClause = new WhereClause();
                    searchWhereClause.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, PositionsSearch_Text, true, false);

                    wc.iAND(searchWhereClause);
                }
            }
            // Create the where clause for TitleFilter.
            if (MiscUtils.IsValueSelected(TitleFilter))
            {
                // The drop-down value is ANDed with the search condition, so a record must satisfy
                // both.
                wc.iAND(BasePositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(TitleFilter, GetFromSession(TitleFilter)), false, false);
            }
            return wc;
        }

        /// <summary>
        /// Used on the type-ahead path. The search text arrives as a parameter, and the title
        /// filter is read from session under a key built from the session ID, the page path stored
        /// by SaveControlsToSession_Ajax and the suffix TitleFilter_Ajax.
        /// </summary>
        public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
        {
            PositionsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            String currentAppRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
            // The search condition is added only when the caller identifies itself as
            // PositionsSearch; any other caller gets just the title filter.
            if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "PositionsSearch")
            {
                String PositionsSearch_Text = searchText;
                // Remove "..." characters from the beginning and end of the search text
                if (searchText.StartsWith("..."))
                {
                    PositionsSearch_Text = searchText.Substring(3, searchText.Length - 3);
                }
                if (searchText.EndsWith("..."))
                {
                    PositionsSearch_Text = searchText.Substring(0, searchText.Length - 3);
                }
                // Leading and trailing whitespace is trimmed before the text is used in a
                // condition.
                PositionsSearch_Text = PositionsSearch_Text.Trim();

                if (MiscUtils.IsValueSelected(searchText))
                {
                    WhereClause searchWhereClause = new WhereClause();
                    // The mode name is compared in lower case. In WordsStartingWithSearchString
                    // mode a title matches if it starts with the text or contains the separator
                    // string followed by the text; GetAutoCompletionList_PositionsSearch passes
                    // '[!a-zA-Z0-9]' as that string. Any other mode uses a plain Contains.
                    if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
                        // Use 'Starts With' and 'Contains' search filters to match preceeding word separators with the search text. Spaces are the most common, but carriage returns and line feeds may also be used as word separators.
                        searchWhereClause.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Starts_With, PositionsSearch_Text, true, false);
                        searchWhereClause.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + PositionsSearch_Text, true, false);
                    }
                    else {
                        searchWhereClause.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, PositionsSearch_Text, true, false);
                    }
                    wc.iAND(searchWhereClause);
                }
            }

            // If the AppRelativeVirtualPath entry is missing, the key is built with an empty path
            // part, because C# string concatenation treats null as empty.
            string TitleFilter_Ajax = (String)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + currentAppRelativeVirtualPath + "TitleFilter_Ajax"];
            if (MiscUtils.IsValueSelected(TitleFilter_Ajax))
            {
                wc.iAND(BasePositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo, TitleFilter_Ajax, false, false);
            }
            return wc;
        }

        /// <summary>
        /// Scans at most five pages of 100 matching records, 500 in all, and stops early once count
        /// suggestions are gathered or a page comes back short. For example, count 10 with 230
        /// matches reads no more than pages 0, 1 and 2, ending on the 30-record page. Records are
        /// fetched with no sort order, and the final list is sorted as strings, surrounding quotes
        /// included.
        /// </summary>
        public virtual String[] GetAutoCompletionList_PositionsSearch(String prefixText, int count)
        {
            ArrayList resultItems = new ArrayList();

            ArrayList resultList = new ArrayList();
            int pageIndex = 0;
            // The search clause and the session title filter narrow the query; the check below
            // then re-tests each formatted title against the prefix.
            WhereClause wc = CreateWhereClause((string)(prefixText), "PositionsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
            while (resultItems.Count < count && pageIndex < 5)
            {
                // Retrieve a blocks of 100 records (or three times what is needed) from the database. If there are extra matching records on the page, save the extra matches for use in case there are not enough records on the next page. Limit the number of trips to the database to five. This extra code is needed as the display text may alter the sort order from the database, so a arevesal of the sort order won't provide very accurate results.
                PositionsRecord[] positionsPageData = BasePositionsTable.GetRecords(wc, null, pageIndex, 100);
                string resultItem = "";
                foreach (PositionsRecord positions in positionsPageData)
                {
                    if (resultItems.Count >= count)
                    {
                        break;
                    }
                    // If we are dealing with date data, it needs to be formatted so that it displays correctly, 
                    // otherwise dates will be shown in database format. Also, a non-text field type can be 
                    // a drop-down list. In that case, we want the textual choice to be shown instead of the 
                    // value.
                    resultItem = positions.Format(BasePositionsTable.Title);

                    // The formatted title must contain the prefix once both are upper-cased in the
                    // current culture. FormatSuggestions may still reject it or drop it as a
                    // duplicate, so resultItems can grow by less than one entry per record.
                    if (resultItem != null && resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture))) {
                        // This shared function formats the values for display. It modifies the value based on additional provided coding style. This generic function has access to all of the field values and can be modified to provide additional formatting or other functionality.
                        bool success = FormatSuggestions(prefixText, resultItem, 50 /* length of 'Title' column */, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultItems);
                    }
                }
                // A page shorter than 100 records means no further matches exist.
                if (positionsPageData.Length < 100)
                {
                    // Okay, we have reached the end of the table.
                    break;
                }
                pageIndex++;
            }

            resultItems.Sort();
            String[] resultItemsArray = new String[resultItems.Count];
            System.Array.Copy(resultItems.ToArray(), resultItemsArray, resultItems.Count);
            return resultItemsArray;
        }

        /// <summary>
        /// Finds where prefixText occurs in resultItem, decides whether that occurrence qualifies,
        /// and cuts a window of at most columnLength characters around it according to
        /// AutoTypeAheadDisplayFoundText. It then keeps only the line that holds the match and adds
        /// the result, wrapped in double quotes, to resultList unless it is already there. Returns
        /// true only when an entry was added.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength,
          string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, 
    	    string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
            // AutoTypeAheadDisplayFoundText string is provided by the Web.config file as an appSetting.
            // "AtBeginningOfMatchedString" option makes the TypeAhead display begin with the string matching the entered text and then show some text following the match.
            // "InMiddleOfMatchedString" option makes the TypeAhead display show some text preceeding the match, followed by the matched string and then show some text following.
            // "AtEndOfMatchedString" option makes the TypeAhead display show some text preceeding the match and ending with the matched string.
            // The AutoTypeAheadDisplayFoundText string is ignored when there is a word separator before an interior word being matched and the AutoTypeAheadSearch string is 'WordsStartingWithSearchString'. In this case there is no need to change the sort order, as the match string is at the beginning of an interior word in the displayed string.
        
            int originalMatchIndex = resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture));
            String matchedResultItem = null;
            bool foundWordSeparator = false;
            bool foundMatch = false;
            
            // In word-start mode a match not at index 0 must follow a separator. For 'Senior
            // developer' and prefix 'dev' with separator '[^a-zA-Z0-9]', the plain match is at 7
            // and the separator pattern matches the space at 6, so the index becomes 6 and
            // foundWordSeparator is set. For 'Product' and 'duct' neither pattern matches, so
            // nothing is added and false is returned.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && originalMatchIndex != 0) {
                // This is not optimal when an interior word begins with the same characters as a word at the beginning.
                Regex wordSearch2 = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (wordSearch2.IsMatch(resultItem))
                {
                    originalMatchIndex = wordSearch2.Match(resultItem).Index;
                    foundWordSeparator = true;
                }
                // When the index does not land on a space, a second pattern that allows a run of
                // non-space characters before the separator is tried, which moves the index back
                // to the start of that run. For 'A-dev' and 'dev' the first pattern gives 1 and
                // this one gives 0.
                if (resultItem[originalMatchIndex].ToString()!=" ") {
                    Regex wordSearch = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (wordSearch.IsMatch(resultItem))
                    {
                        originalMatchIndex = wordSearch.Match(resultItem).Index;
                        foundWordSeparator = true;
                    }
                }
            }
            // Only qualifying matches are formatted: those at index 0, those after a separator, or
            // any match when the mode is AnywhereInString.
            if (originalMatchIndex == 0 || foundWordSeparator || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
                // AtBeginningOfMatchedString shows the text from the match onward. In the 'Senior
                // developer' example, 16 - 6 = 10 characters fit within 50, so the entry is '...'
                // followed by ' developer'. When the rest is too long it is cut to columnLength -
                // 3 characters with '...' appended, or columnLength - 6 characters between two
                // '...' markers, so the total stays at columnLength.
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                    Regex wordSearch = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    // In AnywhereInString mode the index moves back to the start of the non-space
                    // run holding the match, so a match inside a word shows the whole word: 'duct'
                    // in 'Product' starts the entry at 0.
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && wordSearch.IsMatch(resultItem)) {
                        originalMatchIndex = wordSearch.Match(resultItem).Index;
                        foundWordSeparator = true;
                    }
                    if (resultItem.Length - originalMatchIndex <= columnLength)
                    {
                        if (originalMatchIndex == 0)
                            matchedResultItem = resultItem;
                        else
                            matchedResultItem = "..." + resultItem.Substring(originalMatchIndex, resultItem.Length - originalMatchIndex);
                    }
                    else if (originalMatchIndex == 0)
                        matchedResultItem = resultItem.Substring(originalMatchIndex, columnLength - 3) + "...";
                    else
                        matchedResultItem = "..." + resultItem.Substring(originalMatchIndex, columnLength - 6) + "...";
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                    // With columnLength 50, halfColumnLength is 25. A title of 50 characters or
                    // fewer is shown whole. For an 80-character title with the match at 40, none
                    // of the earlier cases apply, so the window starts 25 characters before the
                    // match: '...', then characters 15 to 64, then '...'.
                    int halfColumnLength = columnLength / 2;
                    if (resultItem.Length <= columnLength)
                    {
                        //      [-------------------------]
                        // [-------------------------]
                        matchedResultItem = resultItem;
                    }
                    else if (originalMatchIndex + prefixText.Length == columnLength)
                    {
                        //      [-------------------------]
                        // [-------------------------]...
                        matchedResultItem = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if (resultItem.Length - originalMatchIndex < halfColumnLength)
                    {
                        
                        //      [-------------------------]
                        //            [-------------------------]
                        matchedResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    }
                    else if (originalMatchIndex <= halfColumnLength)
                    {
                        //      [-------------------------]
                        // [-------------------------]...
                        matchedResultItem = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        //      [-------------------------]
                        //...     [-------------------------]...
                        matchedResultItem = "..." + resultItem.Substring(originalMatchIndex - halfColumnLength, columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // AtEndOfMatchedString ends the entry at the first whitespace after the
                    // matched text. For 'Senior developer role' and 'dev' at 7, matchEnd is 10 and
                    // the next whitespace is at 16, which is within 50 but short of the length 21,
                    // so the entry is 'Senior developer...'. With no later whitespace the cut
                    // point is the end of the string.
                    Regex wordSearch = new Regex("\\s", RegexOptions.IgnoreCase);
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(originalMatchIndex, 0), StringComparison.CurrentCultureIgnoreCase);
                    // If the prefix is not found from that index, the search for whitespace starts
                    // one character past the match index instead.
                    matchEnd = (matchEnd < 0) ? originalMatchIndex + 1 : matchEnd + prefixText.Length;
                    if (wordSearch.IsMatch(resultItem, matchEnd))
                    {
                        originalMatchIndex = wordSearch.Match(resultItem, matchEnd).Index;
                    }
                    else
                    {
                        originalMatchIndex = resultItem.Length;
                    }

                    if (originalMatchIndex > resultItem.Length) {
                        originalMatchIndex = resultItem.Length;
                    }
                    // When the cut point lies beyond columnLength, the entry shows the
                    // columnLength - 3 characters ending at the cut point with a leading '...', or
                    // columnLength - 6 characters with '...' on both sides when text remains after
                    // the cut.
                    if (originalMatchIndex <= columnLength)
                    {
                        if (originalMatchIndex == resultItem.Length)
                            matchedResultItem = resultItem.Substring(0, originalMatchIndex);
                        else
                            matchedResultItem = resultItem.Substring(0, originalMatchIndex) + "...";
                    }
                    else if (originalMatchIndex == resultItem.Length)
                        matchedResultItem = "..." + resultItem.Substring(originalMatchIndex - (columnLength - 3), columnLength - 3);
                    else
                        matchedResultItem = "..." + resultItem.Substring(originalMatchIndex - (columnLength - 6), columnLength - 6) + "...";
                }

                // Elimate newline \n combination, which is accepted in the Windows enviroment but not in the Linux environment
                // Retain only the first line before the first newline after match point
                int indexOfResultItemMatch = matchedResultItem.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
                // Newline handling works on the trimmed entry: the first line break at or after
                // the match removes everything from it on, keeping a trailing '...' if there was
                // one, so 'dev team\nRemote' becomes 'dev team'.
                Regex newLineSearch = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int newlineIndex = -1;
                if (newLineSearch.IsMatch(matchedResultItem, indexOfResultItemMatch))
                {
                    newlineIndex = newLineSearch.Match(matchedResultItem, indexOfResultItemMatch).Index;
                }
                if (newlineIndex > -1)
                {
                    if (matchedResultItem.EndsWith("..."))
                    {
                        matchedResultItem = matchedResultItem.Substring(0, newlineIndex) + "...";
                    }
                    else
                    {
                        matchedResultItem = matchedResultItem.Substring(0, newlineIndex);
                    }
                }
                    
                // Retain only the first line following the first newline before match point if there is a newline character before the match point
                Regex newLineSearchReverse = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase|RegexOptions.RightToLeft);
                int newlineIndexReverse = -1;
                if (newLineSearchReverse.IsMatch(matchedResultItem, indexOfResultItemMatch))
                {
                    newlineIndexReverse = newLineSearchReverse.Match(matchedResultItem, indexOfResultItemMatch).Index;
                }
                if (newlineIndexReverse > -1)
                {
                    if (matchedResultItem.StartsWith("..."))
                    {
                        matchedResultItem = "..." + matchedResultItem.Substring(newlineIndexReverse + newLineSearchReverse.Match(matchedResultItem, indexOfResultItemMatch).Length);
                    }
                    else
                    {
                        matchedResultItem = matchedResultItem.Substring(newlineIndexReverse + newLineSearchReverse.Match(matchedResultItem, indexOfResultItemMatch).Length);
                    }
                }
                    
                // Entries are stored and compared in their quoted form, so the same display text
                // coming from two records appears only once.
                if (matchedResultItem != null && !resultList.Contains("\"" + matchedResultItem + "\""))
                { 
                    // Add double quotes around string for JSON format from Webservice, which doesn't support single quotes. This avoids space characters from being removed from the array.
                    resultList.Add("\"" + matchedResultItem + "\"");
                    foundMatch = true;
                }
            }
            return foundMatch;
    	}


      protected virtual void GetPageSize()
      {

        if (this.PositionsPagination.PageSize.Text.Length > 0)
        {
        }
      }
  

        /// <summary>
        /// Rebuilds the rows that exist only on screen and puts them ahead of the loaded records.
        /// Unless ResetData is set, each visible new row becomes a fresh PositionsRecord holding
        /// its parsed Title text, and its preserved UI data is kept. AddNewRecord blank records are
        /// then inserted at the front. With one pending new row and AddNewRecord 2, DataSource
        /// starts with two blank records followed by that row's record.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();
            List<Hashtable> newUIDataList = new List<Hashtable>();
  

            // Loop through all the record controls and if the record control
            // is a new record, add a new record initialized 
            // with the control data.
  
            if (!this.ResetData) {
                Repeater rep = (Repeater)this.FindControl("PositionsTableControlRepeater");
                if (rep == null) { return; }

                foreach (RepeaterItem repItem in rep.Items)
                {
                    PositionsTableControlRow recControl = (PositionsTableControlRow)repItem.FindControl("PositionsTableControlRow");
                    // Loop through all rows in the table, process only the new records.

                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        PositionsRecord rec = new PositionsRecord();

                        if (recControl.Title.Text != "") 
                            rec.Parse(recControl.Title.Text, BasePositionsTable.Title);

                        // Preserve UI data inside the same call of web method.
                        newUIDataList.Add(recControl.PreservedUIData());

                        // Add the new record to the data source.
                        newRecordList.Add(rec);
                    }
                }
            }
            // AddNewRecord is consumed here and reset to 0, so each request adds the requested
            // blank rows once; a zero or negative value adds none. UIData gets one empty Hashtable
            // per blank row to keep both lists aligned by index.
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                newRecordList.Insert(0, new PositionsRecord());
                newUIDataList.Insert(0, new Hashtable());
            }
            this.AddNewRecord = 0;

            // Add the new records at the beggining of the datasource.
            if (newRecordList.Count > 0)
            {
                // new ArrayList(this.DataSource) needs a non-null DataSource; LoadData assigns
                // DataSource before calling this method.
                ArrayList list = new ArrayList(this.DataSource);
                list.InsertRange(0, newRecordList);
                this.DataSource = (PositionsRecord[])(list.ToArray(typeof(PositionsRecord)));
            }
            // Preserve data in PreviousUIData for use in the next round trip.
            if (newUIDataList.Count > 0)
                this.UIData.InsertRange(0, newUIDataList);
        }


        /// <summary>
        /// Appends the row's RecordUniqueId in brackets, separated by commas, so after two calls
        /// the string reads '[7],[12]'. New rows are not added. Appending to a null string works
        /// because C# concatenation treats null as empty.
        /// </summary>
        public void AddToDeletedRecordIds(PositionsTableControlRow rec)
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
        /// The brackets make the lookup match whole IDs only: with '[12]' stored, a row whose ID is
        /// 1 searches for '[1]' and is not found.
        /// </summary>
        protected virtual bool InDeletedRecordIds(PositionsTableControlRow rec)
        {
            if (DeletedRecordIds == null || DeletedRecordIds.Length == 0)
            {
                return false;
            }

            return DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0;
        }
        private string _DeletedRecordIds;
        /// <summary>
        /// Carried across postbacks through SaveViewState and LoadViewState, and also written to
        /// and cleared from session alongside the other table state.
        /// </summary>
        public string DeletedRecordIds
        {
            get
            {
                return _DeletedRecordIds;
            }
            set
            {
                _DeletedRecordIds = value;
            }
        }


        public virtual void SetTitleLabel()
        {
        }

        public virtual void SetTitleLabel1()
        {
        }

        public virtual void SetPositionsSearch()
        {
        }

        private int _PageSize;
        // Maintains the state of how many records per page will be shown.

  
        private int _PageIndex;
        // Maintains the state for the index of the page being displayed.

  
        private int _TotalRecords;
        // Maintains the state of how many records are in the Data Source.

  
        private int _TotalPages;
        // Maintains the state of how many pages worth of records are in the Data Source (ie how many pages
        //  there are based on the _PageSize and the _TotalRecords).

  
        private bool _DisplayLastPage;
        // Internal variable used by the framework.  
        // If false, the page index may be changed during LoadData and a new set of data retrieved.
        // If true, LoadData knows not to retrieve a new set of data even if the PageIndex changes because the
        // PageIndex has already been adjusted to the new position and the appropriate dataset is already loaded.

  
        private bool _DataChanged;
        // If true, indicates that some parameter has changed, and data must be loaded from
        // the database.  This is checked in the PreRender method.

  
        private bool _ResetData;
        // If true, indicates that some parameter has changed, and the existing data should be
        // cleared out.  This is checked in the PreRender method.
  
  
        private int _AddNewRecord;
        // If > 0, indicates the number of new records to insert to the set of displayed records.
        // if < 0, indicates the number of existing records to delete.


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
                // TotalPages is recomputed only when PageSize is positive; with PageSize 0 the
                // previous TotalPages remains.
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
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

        /// <summary>
        /// One Hashtable of preserved UI values per displayed row, in the same order as DataSource;
        /// DataBind hands entry i to row i as PreviousUIData.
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

        private OrderBy _CurrentSortOrder;

        // Sort expression that is stored in view state.
        public OrderBy CurrentSortOrder {
            get {
                return _CurrentSortOrder;
            }
            set {
                _CurrentSortOrder = value;
            }
        }

        // Read/Write property that store the data source for the table control.
        // The data source is an array of PositionsRecord instances.
        private PositionsRecord[] _DataSource;

        public PositionsRecord[] DataSource
        {
            get {
                return this._DataSource;
            }

            set {
                this._DataSource = value;
            }
        }

    
#region "Helper Properties"
  
        /// <summary>
        /// Each helper property searches this control's tree by ID on every access and casts the
        /// result, so the markup must keep these IDs and control types; a control of another type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton PositionsDeleteButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsDeleteButton"));
            }
        }
  
        public System.Web.UI.WebControls.ImageButton PositionsExportCSVButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsExportCSVButton"));
            }
        }
  
        public System.Web.UI.WebControls.ImageButton PositionsExportExcelButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsExportExcelButton"));
            }
        }
  
        public System.Web.UI.WebControls.ImageButton PositionsImportButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsImportButton"));
            }
        }
  
        /// <summary>
        /// The pagination control is reached through the IPagination interface, which exposes the
        /// page buttons and the text fields that BindPaginationControls fills and the page-size
        /// handler reads.
        /// </summary>
        public JobApplication.UI.IPagination PositionsPagination {
            get {
                return (JobApplication.UI.IPagination)(MiscUtils.FindControlRecursively(this, "PositionsPagination"));
            }
        }
  
        public System.Web.UI.WebControls.ImageButton PositionsPDFButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsPDFButton"));
            }
        }
  
        public System.Web.UI.WebControls.ImageButton PositionsRefreshButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsRefreshButton"));
            }
        }
  
        public System.Web.UI.WebControls.ImageButton PositionsResetButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsResetButton"));
            }
        }
  
        public System.Web.UI.WebControls.TextBox PositionsSearch {
            get {
                return (System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "PositionsSearch"));
            }
        }
  
        public JobApplication.UI.IThemeButton PositionsSearchButton {
            get {
                return (JobApplication.UI.IThemeButton)(MiscUtils.FindControlRecursively(this, "PositionsSearchButton"));
            }
        }
  
        public System.Web.UI.WebControls.Literal PositionsTitle {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PositionsTitle"));
            }
        }
  
        public System.Web.UI.WebControls.CheckBox PositionsToggleAll {
            get {
                return (System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "PositionsToggleAll"));
            }
        }
  
        public System.Web.UI.WebControls.ImageButton PositionsWordButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsWordButton"));
            }
        }
  
        public System.Web.UI.WebControls.DropDownList TitleFilter {
            get {
                return (System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "TitleFilter"));
            }
        }
  
        public System.Web.UI.WebControls.Literal TitleLabel {
            get {
                return (System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TitleLabel"));
            }
        }
  
        public System.Web.UI.WebControls.LinkButton TitleLabel1 {
            get {
                return (System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "TitleLabel1"));
            }
        }

#endregion
      
        

#region "Helper Functions"
      
        /// <summary>
        /// Redirect URLs are handed to the page's EvaluateExpressions, passing this control along.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }
      
        /// <summary>
        /// When the URL has parameters for this control, the record of the first checked row
        /// supplies the values. A URL containing '{' with no row checked throws the localized
        /// Err:NoRecSelected message; without '{', a null record is passed on.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                PositionsTableControlRow recCtl = this.GetSelectedRecordControl();
                if (recCtl == null && url.IndexOf("{") >= 0) {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }

                PositionsRecord rec = null;
                if(recCtl != null)
                {
                  rec = recCtl.GetRecord();
                }
                return EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            return url;
        }
        
#region Selection Functions
  
        /// <summary>
        /// Returns the position of the first checked row in repeater order, or -1 when none is
        /// checked.
        /// </summary>
        public virtual int GetSelectedRecordIndex()
        {
            int counter = 0;
            foreach (PositionsTableControlRow recCtl in this.GetRecordControls())
            {
                if (recCtl.PositionsRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }
  
        /// <summary>
        /// Returns the first checked row in repeater order, or null when none is checked.
        /// </summary>
        public virtual PositionsTableControlRow GetSelectedRecordControl()
        {
  
            PositionsTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0)
            {
                return null;
            }
            else
            {
    
                return selectedList[0];
            }
        }
  
        public virtual PositionsTableControlRow[] GetSelectedRecordControls()
        {
  
            ArrayList selectedList = new ArrayList(25);
            foreach (PositionsTableControlRow recCtl in this.GetRecordControls())
            {
                if (recCtl.PositionsRecordRowSelection.Checked)
                {
                    selectedList.Add(recCtl);
                }
            }
            // The element type is resolved by its full name through Type.GetType, which searches
            // the calling assembly; renaming the row class or its namespace means changing this
            // string, or the call fails.
            return (PositionsTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowPositionsScrollableTable.PositionsTableControlRow")));
        }
  
        /// <summary>
        /// Throws the localized Err:NoRecSelected message when nothing is checked. With
        /// deferDeletion, saved rows go into DeletedRecordIds, every selected row is hidden and
        /// unchecked, and the database is untouched until SaveData. Otherwise each row is deleted
        /// at once and both flags force a reload in PreRender.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
  
            PositionsTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
  
            foreach(PositionsTableControlRow recCtl in recList)
            {
                if(deferDeletion)
                {
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    recCtl.Visible = false;
  
                    recCtl.PositionsRecordRowSelection.Checked = false;
                    
                }
                else       
                {
                   
                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }
      
#endregion
      
#region "Get Control Methods"
      
        /// <summary>
        /// Returns the rows in repeater order, or null when the repeater is absent; each item must
        /// contain a control with the ID PositionsTableControlRow.
        /// </summary>
        public PositionsTableControlRow[] GetRecordControls()
        {
            ArrayList recCtls = new ArrayList();
            Repeater rep = (Repeater)this.FindControl("PositionsTableControlRepeater");

            if (rep == null) { return null; }

            foreach (RepeaterItem repItem in rep.Items)
            {
                PositionsTableControlRow recControl = (PositionsTableControlRow)repItem.FindControl("PositionsTableControlRow");
                recCtls.Add(recControl);
            }

            return (PositionsTableControlRow[])(recCtls.ToArray(Type.GetType("JobApplication.UI.Controls.ShowPositionsScrollableTable.PositionsTableControlRow")));
         }


  #endregion
  
  /// <summary>
  /// Hides the base Page property behind a cast to BaseApplicationPage, so every use of Page here
  /// requires the hosting page to derive from it, or the cast throws.
  /// </summary>
  public BaseApplicationPage Page {
    get {
      return ((BaseApplicationPage)base.Page);
    }
  }
  
#endregion

    #region "Events"

        /// <summary>
        /// Runs after all postback event handlers, so the flags they set decide here whether
        /// LoadData and DataBind run. The work sits in one DbUtils transaction that is always ended
        /// in finally. ErrorOnPage, set by a failing handler, skips the reload, and a failure while
        /// loading is shown as a JavaScript alert instead of an error page.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            // Load and bind the data just before the control is rendered.
            try
            {
                DbUtils.StartTransaction();
                this.RegisterPostback();
                if (!this.Page.ErrorOnPage)
                {
                    if (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)
                    {
                        this.LoadData();
                        this.DataBind();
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

        /// <summary>
        /// Called from Load on every request so that Ajax web methods such as the type-ahead search
        /// can read the current search text, title filter and page path from session; the Ajax
        /// CreateWhereClause overload reads the filter under a key that includes this path.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
            this.SaveToSession("PositionsSearch_Ajax", this.PositionsSearch.Text);
            // SelectedValue is stored as it stands, so with the All item selected the stored value
            // is --ANY--.
            this.SaveToSession("TitleFilter_Ajax", this.TitleFilter.SelectedValue);
            HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Writes the filter values and table state to session; Control_Init reads them back on the
        /// next first-time load and then removes them through ClearControlsFromSession.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Call the base class's method first.
            base.SaveControlsToSession();
                
            // Save filter controls to session.
          
            this.SaveToSession(this.PositionsSearch, this.PositionsSearch.Text);
            this.SaveToSession(this.TitleFilter, this.TitleFilter.SelectedValue);

            // Save table control properties to the session.
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
        
        /// <summary>
        /// Removes the same entries that SaveControlsToSession writes, after the base class clears
        /// its own.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Call the base class's method first.
            base.ClearControlsFromSession();
                
            // Clear filter controls values from the session.
            
            this.RemoveFromSession(this.PositionsSearch);
            this.RemoveFromSession(this.TitleFilter);

            // Clear table properties from the session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// Runs on postbacks after Init, so these values override what Init restored from session.
        /// A missing or empty sort string yields a default OrderBy and missing page values leave
        /// the current ones, while DeletedRecordIds is always replaced and becomes null if none was
        /// saved.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["PositionsTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            else 
                this.CurrentSortOrder = new OrderBy(true, true);

            if(ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];

            if(ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        // Save the view state (table properties, including the sort order) in view state.
        protected override object SaveViewState()
        {
            // Values are written before base.SaveViewState runs, so they are part of the state it
            // returns. The keys must match those read in LoadViewState; the sort order uses
            // PositionsTableControl_OrderBy in view state but Order_By in session.
            if (this.CurrentSortOrder != null)
                ViewState["PositionsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            return (base.SaveViewState());
        }

        // Generated event handlers for the buttons in the header and footer, and other events.

        public virtual void PositionsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                // The paging handlers only change state and set DataChanged, and PreRender does
                // the reload. Any exception sets ErrorOnPage, which stops that reload, and is
                // shown as an alert.
                this.PageIndex = 0;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;

              
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              
            }
        }

        public virtual void PositionsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                // The stored index is left as it is; LoadData sees DisplayLastPage and sets
                // PageIndex to TotalPages - 1 once the count is known.
                this.DisplayLastPage = true;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;

              
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              
            }
        }

        public virtual void PositionsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                // There is no upper bound here; LoadData clamps an index past the last page back
                // to TotalPages - 1.
                this.PageIndex += 1;
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;

              
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              
            }
        }

        public virtual void PositionsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try
            {
                this.DataChanged = true;
                // Both values are read from the pagination text fields. The current page is shown
                // 1-based, so entering 3 selects index 2. Non-numeric text makes Convert.ToInt32
                // throw, which is reported as an alert and sets ErrorOnPage, so no reload happens.
                this.PageSize = Convert.ToInt32(this.PositionsPagination.PageSize.Text);
                this.PageIndex = Convert.ToInt32(this.PositionsPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;

              
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              
            }
        }

        public virtual void PositionsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                // The guard keeps the index from going below 0 and avoids a reload when already on
                // the first page.
                if (this.PageIndex > 0)
                {
                    this.PageIndex -= 1;
                    this.DataChanged = true;
                }
                
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;

              
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              
            }
        }

        public virtual void TitleLabel1_Click(object sender, System.EventArgs args)
        {
            // Sort by the Title column when its sort button is clicked.

            OrderByItem sortOrder = this.CurrentSortOrder.Find(BasePositionsTable.Title);
            // Clicking the Title header the first time replaces any existing sort with Title
            // ascending; each later click reverses the existing Title entry, giving ascending,
            // descending, ascending and so on.
            if (sortOrder == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
            }
            else {
                sortOrder.Reverse();
            }
            this.DataChanged = true;
        }

        public virtual void PositionsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

            try {
	            DbUtils.StartTransaction();
                // Deletion is skipped when the request is a page refresh, so re-posting the same
                // form does not delete again; the transaction is still committed.
                if (!this.Page.IsPageRefresh)
                {
                    this.DeleteSelectedRecords(false);
                }
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
	            // If any delete fails the whole transaction is rolled back, ErrorOnPage keeps
	            // PreRender from reloading, and the message is shown as an alert.
	            this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            } finally {
	            DbUtils.EndTransaction();
            }
        }

        public virtual void PositionsExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
	            DbUtils.StartTransaction();

                WhereClause wc = null;
                wc = this.CreateWhereClause();
                OrderBy orderBy = null;
                orderBy = this.CreateOrderBy();

                // The CSV holds only the Title column and uses the same where clause and sort
                // order as the grid.
                BaseColumn[] exportColumns = {
                	BasePositionsTable.Title,
                	null
                };
                ExportDataToCSV exportData = new ExportDataToCSV(PositionsTable.Instance, wc, orderBy, exportColumns);
                exportData.Export(this.Page.Response);

                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
	            this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            } finally {
	            DbUtils.EndTransaction();
            }
        }

        public virtual void PositionsExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
	            DbUtils.StartTransaction();

                WhereClause wc = null;
                wc = this.CreateWhereClause();
                OrderBy orderBy = null;
                orderBy = this.CreateOrderBy();

                // The Excel export adds Title with the Default format and is filtered and sorted
                // like the grid.
                ExportDataToExcel exportData = new ExportDataToExcel(PositionsTable.Instance, wc, orderBy);
                exportData.AddColumn(new ExcelColumn(BasePositionsTable.Title, "Default"));
                exportData.Export(this.Page.Response);

                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
	            this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            } finally {
	            DbUtils.EndTransaction();
            }
        }

        public virtual void PositionsImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
	            // The import itself happens in the pop-up opened by the onClick script, which also
	            // cancels this button's postback, so this handler only opens and commits an empty
	            // transaction.
	            DbUtils.StartTransaction();
                // The post back occurs in the pop-up window. In the onclick event of the button the pop-up window is opened.
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
	            this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                
            } finally {
	            DbUtils.EndTransaction();
            }
        }

        public virtual void PositionsPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
	            DbUtils.StartTransaction();

                {
					      ReportTools.ReportCreator.PDFReport report = new ReportTools.ReportCreator.PDFReport();
					      // The report layout comes from a report file mapped relative to the
					      // current page, and each report row holds the formatted Title.
					      report.SpecificReportFileName = Page.Server.MapPath("ShowPositionsScrollableTable.PositionsPDFButton.report");
					      report.Title = "Positions";
					      report.AddColumn(BasePositionsTable.Title.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Title}", ReportTools.Shared.ReportEnum.Align.Left, 28);
					
					// Records are read in batches of 5000. startRecord is passed in the page-index
					// position of GetRecords and advances by one per batch, so 12000 matches are
					// read as pages 0, 1 and 2 (5000, 5000 and 2000 records), after which
					// recordCount reaches 12000 and the loop ends. A where clause with RunQuery
					// false adds no rows and stops after the first read.
					const int pageSize = 5000;
					int recordCount = 0;
					report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
					report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

                    BasePositionsTable.GetColumnList();

                    WhereClause wc = null;
                    wc = this.CreateWhereClause();
                    OrderBy orderBy = this.CreateOrderBy();
                    int startRecord = 0;
                    int recordsNoTotal = BasePositionsTable.GetRecordCount(wc);
                    PositionsRecord[] records = null;
                    
                    do
                    {
                        records = BasePositionsTable.GetRecords(wc, orderBy, startRecord, pageSize);
                        // Add a row to the detail section of the report for each record.
                        if (records != null && records.Length > 0 && wc.RunQuery)
                        {
                            foreach(PositionsRecord rec in records)
                            {
                                report.AddData("${Title}", rec.Format(BasePositionsTable.Title), ReportTools.Shared.ReportEnum.Align.Left, 100);
                                report.WriteRow();
                            }
                            startRecord += 1;
                            recordCount += records.Length;
                        }
                    } while (records != null && records.Length > 0 && recordCount < recordsNoTotal && wc.RunQuery);

                    report.Close();
                    // The finished PDF is sent as a binary attachment named from the report title,
                    // which gives Positions.pdf.
                    BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);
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

        public virtual void PositionsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                // Finds the table by ID anywhere on the page and sets ResetData, so its PreRender
                // reloads it and AddNewRecords drops unsaved new rows. Clearing DeletedRecordIds
                // in both session and the property brings rows hidden by deferred deletion back
                // into view.
                PositionsTableControl ctl = (PositionsTableControl)this.Page.FindControlRecursively("PositionsTableControl");
			      
					ctl.ResetData = true;
					ctl.RemoveFromSession(ctl, "DeletedRecordIds");
					ctl.DeletedRecordIds = null;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        public virtual void PositionsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
	            // Same steps as ResetControl, except that PageIndex is not reset and DataChanged
	            // is set; the grid reloads with the cleared filters, and LoadData clamps the index
	            // if it is now past the end.
	            this.TitleFilter.ClearSelection();
                this.PositionsSearch.Text = "";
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

              
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              
            }
        }

        public virtual void PositionsWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
	            DbUtils.StartTransaction();

                {
					      // Builds a Word report the same way as the PDF handler, reading 5000
					      // records per batch, and sends it as Positions.doc.
					      ReportTools.ReportCreator.WordReport report = new ReportTools.ReportCreator.WordReport();
					      report.SpecificReportFileName = Page.Server.MapPath("ShowPositionsScrollableTable.PositionsWordButton.word");
					      report.Title = "Positions";
					      report.AddColumn(BasePositionsTable.Title.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Title}", ReportTools.Shared.ReportEnum.Align.Left, 28);
					
                    WhereClause wc = null;
                    wc = this.CreateWhereClause();

                    OrderBy orderBy = this.CreateOrderBy();
                    int startRecord = 0;
					const int pageSize = 5000;
					int recordCount = 0;
                    int recordsNoTotal = BasePositionsTable.GetRecordCount(wc);
					report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
					report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

                    BasePositionsTable.GetColumnList();
                    
                    PositionsRecord[] records = null;
                    do
                    {
                        records = BasePositionsTable.GetRecords(wc, orderBy, startRecord, pageSize);
                        // Add a row to the detail section of the report for each record.
                        if (records != null && records.Length > 0 && wc.RunQuery)
                        {
                            foreach(PositionsRecord rec in records)
                            {
                                report.AddData("${Title}", rec.Format(BasePositionsTable.Title), ReportTools.Shared.ReportEnum.Align.Left, 100);
                                report.WriteRow();
                            }
                            startRecord += 1;
                            recordCount += records.Length;
                        }
                    } while (records != null && records.Length > 0 && recordCount < recordsNoTotal && wc.RunQuery);

                    report.save();
                    BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);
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

        public virtual void PositionsSearchButton_Click(object sender, System.EventArgs args)
        {
            try
            {
              // PageIndex is left unchanged; LoadData clamps it if the narrower result has fewer
              // pages.
              this.DataChanged = true;
            }
            catch (Exception ex)
            {
              this.Page.ErrorOnPage = true;
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }


        // Generated event-handler method for the filter control's post data event.
        protected virtual void TitleFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Wired in Control_Init; a changed selection only triggers a reload with the new
            // filter value.
            this.DataChanged = true;
        }

#endregion

        // Generated method that sets the properties for the controls.
        public virtual void SetTitleFilter()
        {
            // Refills the drop-down with at most 500 Title values and passes on the current
            // selection, or the session-stored one, for reselection.
            this.PopulateTitleFilter(MiscUtils.GetSelectedValue(this.TitleFilter, GetFromSession(this.TitleFilter)), 500);
        }

        protected virtual void PopulateTitleFilter(string selectedValue, int maxItems)
        {
            this.TitleFilter.Items.Clear();
            WhereClause wcTitleFilter = CreateWhereClause_TitleFilter();
            // The list is rebuilt on every bind and starts with the localized All item, whose
            // value is --ANY--. Values come back ordered by Title ascending. Non-boolean values
            // are passed through the column's Format for display, while the raw value stays the
            // item value so filtering compares against stored data.
            TitleFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--")); // Add the All item.
            // Bind the combo box to the data source using only the display field.
            OrderBy orderByTitleFilter = new OrderBy(false, true);
            orderByTitleFilter.Add(BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
            string[] TitleFilterList = BasePositionsTable.GetValues(BasePositionsTable.Title, wcTitleFilter, orderByTitleFilter, maxItems);
            foreach (string tableValue in TitleFilterList) {
                string tableDisplay;
                if (BasePositionsTable.Title.IsColumnValueTypeBoolean()) {
                    tableDisplay = tableValue;
                } else {
                    tableDisplay = BasePositionsTable.Title.Format(tableValue);
                }
                ListItem newItem = new ListItem(tableDisplay, tableValue);
                this.TitleFilter.Items.Add(newItem);
            }
            MiscUtils.SetSelectedValue(this.TitleFilter, selectedValue);
        }

        /// <summary>
        /// Returns an empty clause, so the drop-down lists Title values from the whole table,
        /// whatever the grid's search and filter are.
        /// </summary>
        public virtual WhereClause CreateWhereClause_TitleFilter()
        {
            WhereClause wc = new WhereClause();
            return wc;
        }
}

}
