/*
 * Drives a paged, sortable, filterable table of job-opening records, with row selection, deletion
 * and export to CSV, Excel, PDF and Word. Init restores the filter selections, sort order and
 * paging from session and then clears those session entries. Load attaches the button, pager and
 * column-header handlers. The handlers only change state and set flags. PreRender then calls
 * LoadData and DataBind when a handler set DataChanged or ResetData, or the page is a refresh, and
 * no error was flagged. LoadData builds the query from CreateWhereClause and CreateOrderBy, counts
 * matches to derive TotalPages, clamps PageIndex and fetches one page; sort order, paging and
 * pending deletions survive postbacks through view state.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;


namespace JobApplication.UI.Controls.ShowJobOpeningsTable
{
// Base class for the JobOpeningsTableControl control on the ShowJobOpenings.aspx page.
// Do not modify this class. Instead override any method in JobOpeningsTableControl.
public class BaseJobOpeningsTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Hooks the three lifecycle handlers. ASP.NET raises Init, Load and PreRender in that
        /// order, so state is restored first, events are wired next, and data is reloaded last,
        /// after every postback handler has run.
        /// </summary>
        public BaseJobOpeningsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs before view state is loaded. On a postback, LoadViewState runs afterwards and
        /// replaces the sort order, and also the page index and size when view state holds them.
        /// The session values read here therefore decide the state mainly on a first request.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the filter events.
            this.DepartmentIDFilter.SelectedIndexChanged += new EventHandler(DepartmentIDFilter_SelectedIndexChanged);
            this.JobPositionFilter.SelectedIndexChanged += new EventHandler(JobPositionFilter_SelectedIndexChanged);

            // Only on the first request, a filter value left in session is added to the list as
            // its own item before being selected. A DropDownList only accepts a SelectedValue that
            // is present among its items. DataBind's SetDepartmentIDFilter later rebuilds the list
            // and carries the selection over.
            if (!Page.IsPostBack) { 
                string RequestedDepartmentIDFilterValue = "";
                if (this.InSession(this.DepartmentIDFilter))
                {
                    RequestedDepartmentIDFilterValue = this.GetFromSession(this.DepartmentIDFilter);
                }
                // Null or empty means no value was stored, so the drop-down keeps whatever
                // selection its markup gives it.
                if (RequestedDepartmentIDFilterValue != null && RequestedDepartmentIDFilterValue != "")
                {
                    DepartmentIDFilter.Items.Add(new ListItem(RequestedDepartmentIDFilterValue, RequestedDepartmentIDFilterValue));
                    DepartmentIDFilter.SelectedValue = RequestedDepartmentIDFilterValue;
                }
            }    
			
            // Same restore step as for the department filter, applied to the job-position
            // drop-down.
            if (!Page.IsPostBack) { 
                string RequestedJobPositionFilterValue = "";
                if (this.InSession(this.JobPositionFilter))
                {
                    RequestedJobPositionFilterValue = this.GetFromSession(this.JobPositionFilter);
                }
                if (RequestedJobPositionFilterValue != null && RequestedJobPositionFilterValue != "")
                {
                    JobPositionFilter.Items.Add(new ListItem(RequestedJobPositionFilterValue, RequestedJobPositionFilterValue));
                    JobPositionFilter.SelectedValue = RequestedJobPositionFilterValue;
                }
            }    
			
            // Retrieve the sorting expression that was stored in the session variable if available
            if (this.InSession(this, "Order_By"))
            {
                // The sort is stored in session as an XML string and rebuilt with
                // OrderBy.FromXmlString. Without a stored sort, a new OrderBy object is created
                // instead.
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }

            // Paging falls back to 50 rows per page and the first page, index 0, when session has
            // no entry. Convert.ToInt32 throws FormatException if the stored text is not a whole
            // number.
            this.PageSize = System.Convert.ToInt32(this.GetFromSession(this, "Page_Size", "50"));
            this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // The session entries are removed right after they are read, so a saved state is
            // consumed by a single Init. The SaveControlsToSession override is what writes these
            // keys.
            this.ClearControlsFromSession();
        }
        
         
        /// <summary>
        /// Runs on every request, so the handlers are attached again each time. ASP.NET raises
        /// postback and change events after the Load phase, so handlers wired here still receive
        /// the click that caused this postback.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Copies the filter selections posted with this request into the session entries that
            // the four-argument CreateWhereClause reads through HttpContext.
            this.SaveControlsToSession_Ajax();
        
            // Adds a browser confirm dialog using the DeleteConfirm resource text. Returning false
            // from onClick cancels the submit, so JobOpeningsDeleteButton_Click only runs when the
            // user accepts.
            this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

            // Setup the pagination events.
            this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
            this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
            this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
            this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
            this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);

            this.DepartmentIDLabel1.Click += new System.EventHandler(this.DepartmentIDLabel1_Click);
            this.ExpirationDateLabel.Click += new System.EventHandler(this.ExpirationDateLabel_Click);
            this.JobPositionLabel1.Click += new System.EventHandler(this.JobPositionLabel1_Click);
            this.OpenDateLabel.Click += new System.EventHandler(this.OpenDateLabel_Click);

            this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(JobOpeningsDeleteButton_Click);
            this.JobOpeningsExportCSVButton.Click += new ImageClickEventHandler(JobOpeningsExportCSVButton_Click);
            this.JobOpeningsExportExcelButton.Click += new ImageClickEventHandler(JobOpeningsExportExcelButton_Click);
            // PostBackUrl names the import page and passes the table name. The click script below
            // opens the encrypted form of that URL instead of posting back.
            this.JobOpeningsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=JobOpenings";
            // Opens the import page in a 700 by 500 popup centred on the screen, then returns
            // false so the browser does not submit the form. For example, an available width of
            // 1920 gives left = (1920 - 700) / 2 = 610.
            this.JobOpeningsImportButton.Attributes["onClick"] = "window.open('" + this.Page.EncryptUrlParameter(this.JobOpeningsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
            this.JobOpeningsImportButton.Click += new ImageClickEventHandler(JobOpeningsImportButton_Click);
            this.JobOpeningsPDFButton.Click += new ImageClickEventHandler(JobOpeningsPDFButton_Click);
            this.JobOpeningsRefreshButton.Click += new ImageClickEventHandler(JobOpeningsRefreshButton_Click);
            this.JobOpeningsResetButton.Click += new ImageClickEventHandler(JobOpeningsResetButton_Click);
            this.JobOpeningsWordButton.Click += new ImageClickEventHandler(JobOpeningsWordButton_Click);
            
        }

        
        // To customize, override this method in JobOpeningsTableControl.
        public virtual void LoadData()
        {
            // Builds DataSource in a fixed order: where clause, sort, record count and page
            // clamping, then the fetch, and finally AddNewRecords to put new-record placeholders
            // in front. DataBind consumes the result.
            try
            {
                WhereClause wc;
                
                wc = CreateWhereClause();
                // A where clause with RunQuery false means no query should run. The table binds an
                // empty array plus any requested new rows, and TotalRecords and PageIndex keep
                // their previous values.
                if (wc != null && wc.RunQuery == false)
                {
                    this.DataSource = new JobApplication.Business.JobOpeningsRecord[0];
                    this.AddNewRecords();
                    return;
                }

                OrderBy orderBy = this.CreateOrderBy();

                this.GetPageSize();

                // Get the total number of records (to be used by the pagination control and set the number of pages.
                this.TotalRecords = JobApplication.Business.JobOpeningsTable.GetRecordCount(wc);

                // Setting TotalRecords just above also recomputes TotalPages when PageSize is
                // positive. For example, 120 records at 50 per page give 3 pages. A stored
                // PageIndex of 5, or a Last click that set DisplayLastPage, moves to index 2. Zero
                // pages or a negative index resets to 0.
                if (this.TotalPages <= 0 || this.PageIndex < 0)
                {
                    this.PageIndex = 0;
                }
                else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
                {
                    this.PageIndex = this.TotalPages - 1;
                }

                // There are three cases. No matches binds an empty array. When new rows are
                // pending (AddNewRecord > 0), the rows already on screen are kept instead of
                // re-querying. Otherwise one page is fetched using PageIndex and PageSize.
                if (this.TotalRecords <= 0)
                {
                    // No records matched the filtering
                    this.DataSource = new JobApplication.Business.JobOpeningsRecord[0];
                }
                else if (this.AddNewRecord > 0)
                {
                    // New records are added to the first page of results
                    ArrayList arrList = new ArrayList(0);
                    
                    // Existing rows are rebuilt from their posted controls, so unsaved edits
                    // survive adding a row. Their UI values go into UIData in the same order as
                    // DataSource. New-record rows are skipped here because AddNewRecords carries
                    // them over itself.
                    foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
                    {
                        if (!recControl.IsNewRecord)
                        {
                            recControl.DataSource = recControl.GetRecord();
                            recControl.GetUIData();
                            arrList.Add(recControl.DataSource);
                            UIData.Add(recControl.PreservedUIData());
                        }
                    }

                    // ArrayList.ToArray with a type returns a typed array, which can then be cast
                    // to the record array type.
                    this.DataSource = (JobApplication.Business.JobOpeningsRecord[])(arrList.ToArray(typeof(JobApplication.Business.JobOpeningsRecord)));
                }
                else
                {
                    this.DataSource = JobApplication.Business.JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Runs for every case above, so requested blank rows and carried-over new rows are
                // always placed ahead of the fetched records.
                this.AddNewRecords();

                // to preseve "Check All" checkbox between post backs
                this.JobOpeningsToggleAll.Checked = false;
            
            }
            catch (Exception ex)
            {
                
                // The rethrown exception joins both messages. For example, an outer message "A"
                // with an inner message "B" becomes "A InnerException: B". The new exception wraps
                // ex.InnerException, which is null when there is none, rather than ex itself.
                string exMessage = ex.Message;
                if (ex.InnerException != null)
                {
                    exMessage += " InnerException: " + ex.InnerException.Message;
                };
                throw new Exception(exMessage, ex.InnerException);
            }
        }

        // To customize, override this method in JobOpeningsTableControl.
        public override void DataBind()
        {
            // base.DataBind runs first. After that, rows are bound only when LoadData supplied a
            // DataSource; a null source leaves the rows, the pager and the filter lists as they
            // were for this request.
            base.DataBind();

            // Check to see if the DataSource is set.
            if (this.DataSource == null)
            {
                return;
            }

            // Set the foreign key labels
            this.PreFetchForeignKeyValues();
            
            // Setup the pagination controls.
            this.BindPaginationControls();

            // Bind the repeater with the list of records to expand the UI.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("JobOpeningsTableControlRepeater"));
            // Without the repeater there is nothing to bind, so the pager and filters set above
            // remain the only changes.
            if (rep == null) return;
            rep.DataSource = this.DataSource;
            rep.DataBind();

            // The repeater was bound to the same array, so its i-th item pairs with DataSource[i]
            // and UIData[i]. UIData may be shorter than DataSource, and rows beyond its end get no
            // previous UI data.
            int i = 0;
            // Loop through all the repeater items and call DataBind for each row.
            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
                // Get a reference to the control.
                JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                // Set the DataSource and call DataBind.
                recControl.DataSource = this.DataSource[i];
                if (UIData.Count > i) recControl.PreviousUIData = this.UIData[i];
                recControl.DataBind();
                // Rows queued for deferred deletion stay hidden after a rebind until SaveData or a
                // refresh clears DeletedRecordIds.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                i++;
            }

            // Call set methods for each control.
            this.SetDepartmentIDFilter();
            // The filter setter just above rebuilds the department drop-down from the database.
            // The label setters that follow are empty hooks in this class.
            this.SetDepartmentIDLabel();
            this.SetDepartmentIDLabel1();
            this.SetDescriptionLabel();
            this.SetExpirationDateLabel();
            this.SetJobPositionFilter();
            this.SetJobPositionLabel();
            this.SetJobPositionLabel1();
            this.SetOpenDateLabel();

            // Called after everything else is bound, so an override can read the final row and
            // control values.
            this.SetFormulaControls();
        }

        /// <summary>
        /// Empty hook for computed controls; DataBind calls it as its last step.
        /// </summary>
        public virtual void SetFormulaControls()
        {
        }

        // Pre-fetch the foreign key values of all the records in the data source for the columns specified
        // in the AutoRefreshFKsOn property in the Data Source Configuration.
        public void PreFetchForeignKeyValues()
        {
            // DataBind calls this after its own null check and before binding rows. The check here
            // covers direct calls. Both key columns of every record in DataSource are passed to
            // the page's PregetDfkaRecords.
            if (this.DataSource == null) return;
        
            this.Page.PregetDfkaRecords((BaseClasses.Data.BaseColumn)JobApplication.Business.JobOpeningsTable.DepartmentID, this.DataSource);
            this.Page.PregetDfkaRecords((BaseClasses.Data.BaseColumn)JobApplication.Business.JobOpeningsTable.JobPosition, this.DataSource);
        }

        // To customise, override this method in JobOpeningsTableControl.
        public virtual void RegisterPostback()
        {
            // The export buttons are registered as postback triggers because their handlers write
            // a file into Page.Response. The buttons are found by searching this control's subtree
            // by ID.
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton"));
        }    
        
        
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
        {
            // The formula is evaluated with this control as caller and the given record, which may
            // be null, as its data.
            FormulaEvaluator evaluator = new FormulaEvaluator();
            evaluator.DataSource = dataSourceForEvaluate;
            evaluator.CallingControl = this;

            object retval = evaluator.Evaluate(formula);
            // A null result becomes an empty string. A non-null format is applied through
            // BaseFormulaUtils.Format; otherwise the value's ToString is returned.
            if (retval == null)
                return "";

            if (format != null)
            {
                return JobApplication.Data.BaseFormulaUtils.Format(retval, format);
            }
            return retval.ToString();
        }

        public virtual string EvaluateFormula(string formula)
        {
            // Evaluates without a record or a format.
            return EvaluateFormula(formula, null, null);
        }

        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
        {
            // Evaluates against the given record, without a format.
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        
        
        // Clear the Filters and reset sorting and pagination to their default state.
        public virtual void ResetControl()
        {
            // Both filter selections are cleared and the sort is reset. The sort is then replaced
            // by the one in session when one is stored. PageSize is left unchanged, and only
            // PageIndex returns to 0. No reload flag is set here.
            DepartmentIDFilter.ClearSelection();
            JobPositionFilter.ClearSelection();
            this.CurrentSortOrder.Reset();
            // Retrieve the sorting expression that was stored in the session variable if available
            if (this.InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
    
            // Setup default pagination settings.
            this.PageIndex = 0;
        }
        
         // Bind the pagination controls to the actual pagination information.
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for JobOpeningsTableControl pagination.
            this.JobOpeningsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
    // With no pages, TotalPages - 1 is -1, which never equals PageIndex, so the lines after it
    // switch Last and Next off for that case. For example, with 3 pages, index 2 disables Last and
    // Next, while index 0 disables First and Previous.
    this.JobOpeningsPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0){this.JobOpeningsPagination.LastPage.Enabled = false;}
    this.JobOpeningsPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0){this.JobOpeningsPagination.NextPage.Enabled = false;}
    this.JobOpeningsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

            // Bind the pagination labels.
            if (this.TotalPages > 0) {
                // The displayed page number is one-based: index 2 shows "3". An empty result shows
                // "0".
                this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            } else { 
                this.JobOpeningsPagination.CurrentPage.Text  = "0";
            }
            // The pager shows PageSize and both totals as plain numbers.
            // JobOpeningsPagination_PageSizeButton_Click reads the size and current-page text
            // boxes back.
            this.JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();
            this.JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures that fields that are not displayed also properly initialized.
            // 2. Validate the data.  Override in JobOpeningsTableControlRow to define custom validation.
            // 3. Set the values in the record with data from UI controls.  Override in JobOpeningsTableControlRow to set additional fields.
            // 4. Insert or update the record in the database.
            // Do this for all the records, then refresh the data from the database.
            
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
                // The deletion check comes first, so a row hidden by deferred deletion is deleted,
                // not saved. Rows hidden for any other reason are skipped, and every visible row
                // saves itself.
                if (this.InDeletedRecordIds(recCtl))
                {
                    recCtl.Delete();
                }
                else if (recCtl.Visible)
                {
                    recCtl.SaveData();
                }
            }
            // DataChanged and ResetData make PreRender reload from the database. ResetData also
            // stops AddNewRecords from carrying the saved rows over again as new rows.
            this.DataChanged = true;
            this.ResetData = true;
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
                // Once saved, no row is treated as new, so the next pass does not treat it as an
                // unsaved placeholder.
                recCtl.IsNewRecord = false;
            }
            // The queued deletions were carried out above, so the queue is emptied.
            this.DeletedRecordIds = null;

        }
        
         // this method is provided to support programmatic sorting.
        public virtual BaseClasses.Data.OrderBy CreateOrderBy()
        {
            // Returns the same OrderBy instance that CurrentSortOrder holds, so a caller that
            // changes it also changes the table's sort.
            return this.CurrentSortOrder;
        }
      private string parentSelectedKeyValue;
        public string ParentSelectedKeyValue {
            get {
            return this.parentSelectedKeyValue;
            }
            set {
            this.parentSelectedKeyValue = value;
            }
        }
        
        // Create a where clause for the filters in the panel.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
            // The shared table instance's InnerFilter is set to null before the clause is built.
            // Only the two drop-downs contribute to the clause. Each adds an equality test, ANDed
            // in, when MiscUtils.IsValueSelected reports a choice. When neither has a choice, the
            // clause carries no filters.
            JobApplication.Business.JobOpeningsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Compose the WHERE clause consiting of:
            // 1. Static clause defined at design time.
            // 2. User selected filter criteria.
            // 3. User selected search criteria.

            if (MiscUtils.IsValueSelected(this.DepartmentIDFilter)) {
				
                // The value comes from MiscUtils.GetSelectedValue, with the session value for this
                // drop-down passed as its second argument.
                wc.iAND(JobApplication.Business.JobOpeningsTable.DepartmentID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.DepartmentIDFilter, GetFromSession(this.DepartmentIDFilter)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.JobPositionFilter)) {
				
                wc.iAND(JobApplication.Business.JobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.JobPositionFilter, GetFromSession(this.JobPositionFilter)), false, false);
            }
            return wc;
        }
        
        // Create a where clause for the filters in the panel.
        // This function is called when fetching suggestions for AutoTypeAheadSearch.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // Rebuilds the same two equality filters without touching the drop-downs. The values
            // are read from session entries keyed by the session ID, the page path saved by
            // SaveControlsToSession_Ajax, and the filter name with "_Ajax" appended.
            JobApplication.Business.JobOpeningsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Compose the WHERE clause consiting of:
            // 1. Static clause defined at design time.
            // 2. User selected filter criteria.
            // 3. User selected search criteria.
        
            string appRelVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
            
            // The session indexer returns null when no entry exists under that key. The cast to
            // string then yields null, and that null is passed to MiscUtils.IsValueSelected.
            string DepartmentIDFilterKeyValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelVirtualPath + "DepartmentIDFilter_Ajax"];
            if (MiscUtils.IsValueSelected(DepartmentIDFilterKeyValue))
            {
                
                wc.iAND(JobApplication.Business.JobOpeningsTable.DepartmentID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, DepartmentIDFilterKeyValue, false, false);
            }
            string JobPositionFilterKeyValue = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelVirtualPath + "JobPositionFilter_Ajax"];
            if (MiscUtils.IsValueSelected(JobPositionFilterKeyValue))
            {
                
                wc.iAND(JobApplication.Business.JobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, JobPositionFilterKeyValue, false, false);
            }
            return wc;
        }

        // To customize, override this method in JobOpeningsTableControl.
        // Format each suggestion string to suit your needs.
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
            // Formats one type-ahead result and adds it, quoted, to resultList unless it is
            // already there. It returns true only when it added the item. The steps are: locate
            // the match, cut a window of about columnLength characters around it according to
            // AutoTypeAheadDisplayFoundText, then trim that window at the line breaks around the
            // match.
            System.Text.RegularExpressions.Regex regex;
            System.Text.RegularExpressions.Regex regexBeginningOfLine;
            System.Text.RegularExpressions.Regex regexEndOfLine;
            
            // Finds the case-insensitive position of the prefix using the current culture. 0 means
            // the item starts with the prefix, and -1 means the prefix does not occur.
            int index = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));    // To search case-insensitive we convert both to be uppercase.
            string displayResult = null;
            bool found = false;
            bool bAddItem = false;

            // If autoTypeAheadSearch is WordsStartingWithSearchString, look for prefixText in all the words.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && (index != 0))
            {
                // For word-start search when the item does not begin with the prefix, the
                // separator pattern is used as raw regex text ahead of the escaped prefix. For
                // example, separators "[ ,]" and prefix "dev" match " dev" in "Senior dev" at
                // index 6.
                regex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (regex.IsMatch(resultItem))
                {
                    index = regex.Match(resultItem).Index;
                    found = true;
                }
                // When the match does not begin with a space, as with a comma separator, the
                // pattern widens to include the non-space run before it. For example, "A,dev"
                // first matches ",dev" at 1; the wider pattern matches "A,dev" at 0, so index
                // becomes 0.
                if (resultItem[index].ToString() != " ")
                {
                    regex = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (regex.IsMatch(resultItem))
                    {
                        index = regex.Match(resultItem).Index;
                        found = true;
                    }
                }
            }
            
            // Continues only when the item starts with the prefix, a word match was found, or
            // any-position search is on. Otherwise nothing is added and the method returns false.
            if ((index == 0) || (found) || (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")))
            {
                // Find the context in which to show prefix string found.
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                {
                    // If AutoTypeAheadSearch is AnywhereInString, we should show what follows the match.  If the string is too long for the result, we should show the match and as much text following the match as will fit in the box.
                    regex = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase); // starting with match plus anything that follows
                    // For any-position search, index moves back to the start of the non-space run
                    // holding the match. For example, "Backend dev" with prefix "end" matches
                    // "Backend" at 0, so the window starts at a word boundary.
                    if ((StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) && (regex.IsMatch(resultItem)))
                    {
                        index = regex.Match(resultItem).Index;
                        found = true;
                    }
                    // If the string is shorter than the requested length of the string (i.e. columnLength), then show it all.  Otherwise, cut it down.
                    if ((resultItem.Length - index) <= columnLength)
                    {
                        // If this matched at beginning of the string, we do not want to show ...
                        if (index == 0)
                        {
                            // The rest of the item fits in columnLength. For example, with
                            // columnLength 20, a 15-character item matched at 0 is shown whole.
                            // Matched at 5, its last 10 characters are shown after "...".
                            displayResult = resultItem;
                        }
                        else
                        {
                            displayResult = "..." + resultItem.Substring(index, (resultItem.Length - index));                        
                        }
                    }
                    else
                    {
                        // If this matched at beginning of the string, we do not want to show ...
                        if (index == 0)
                        {
                            // Too long to fit. Three characters are kept back for one "..." and
                            // six when both ends get one, so the result is exactly columnLength
                            // long. For example, columnLength 20 at index 0 gives 17 characters
                            // plus "...".
                            displayResult = resultItem.Substring(index, (columnLength - 3)) + "...";
                        }
                        else
                        {
                            // For example, columnLength 20 gives "..." followed by 14 characters
                            // from the match onwards, then "...".
                            displayResult = "..." + resultItem.Substring(index, (columnLength - 6)) + "...";
                        }
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                {
                    // If match is not found at the middle due to size constraints, then we show match at the beginning or at the end of the result that is dispalyed.  If it is not at the beginning and not at the end, it is in the middle.
                    int halfColumnLength = (columnLength / 2);
                    // Middle mode with columnLength 20, so half is 10, and a 3-character prefix in
                    // a 50-character item. Matched at 30, it is neither within 10 of the end nor
                    // at 10 or less from the start, so characters 20 to 39 are shown. Matched at
                    // 45, the last 20 are shown. Matched at 8, the first 20 are shown.
                    if (resultItem.Length <= columnLength)
                    {
                        displayResult = resultItem;
                    }
                    else if ((index + prefixText.Length) == columnLength)  // prefixText ends exactly at the end of displayed string.
                    {
                        // The prefix ends exactly at the window edge, so the first columnLength
                        // characters already contain all of it.
                        displayResult = resultItem.Substring(0, columnLength) + "...";
                    }
                    else if ((resultItem.Length - index) < halfColumnLength)  // prefixText is at halfColumnLength or less from the end.
                    {
                        displayResult = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
                    }
                    else if (index <= halfColumnLength)  // prefixText starts at halfColumnLength or less from the beginning.
                    {
                        displayResult = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        displayResult = "..." + resultItem.Substring((index - halfColumnLength), columnLength) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                {
                    // Show the matched item at the end of the displayed string
                    // Find the end of the word in which the match is found.
                    regex = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // End mode: the window ends at the first whitespace after the match, the end
                    // of the matched word. matchEnd is the position just past the prefix, searched
                    // for from index, or from 0 when index is -1. When the prefix is not found
                    // there, index + 1 is used instead.
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(index, 0), StringComparison.CurrentCultureIgnoreCase);
                    matchEnd = (matchEnd < 0) ? index + 1 : matchEnd + prefixText.Length;
                    // For example, "Senior developer role" with prefix "dev" at 7 gives matchEnd
                    // 10. The next whitespace is at 16, so index becomes 16. With no whitespace
                    // after the match, the window runs to the end of the item.
                    if (regex.IsMatch(resultItem, matchEnd))
                    {
                        index = regex.Match(resultItem, matchEnd).Index;
                    }
                    else
                    {
                        index = resultItem.Length;
                    }
                    
                    // Now, limit results to columnLength.
                    if (index > resultItem.Length)
                    {
                        index = resultItem.Length;
                    }
                    
                    // The window ends at index. For example, with columnLength 20 and index 16,
                    // "Senior developer" fits and more text follows, giving "Senior developer...".
                    // When index exceeds columnLength, the last columnLength - 3 characters before
                    // index are kept behind "...", or columnLength - 6 when a trailing "..." is
                    // also needed.
                    if (index <= columnLength)
                    {
                        if (index == resultItem.Length)
                        {
                            displayResult = resultItem.Substring(0, index);
                        }
                        else
                        {
                            displayResult = resultItem.Substring(0, index) + "...";
                        }
                    }
                    else
                    {
                        if (index == resultItem.Length)
                        {
                            displayResult = "..." + resultItem.Substring((index - (columnLength - 3)), (columnLength - 3));
                        }
                        else
                        {
                            displayResult = "..." + resultItem.Substring((index - (columnLength - 6)), (columnLength - 6)) + "...";
                        }
                    }
                }
                
                // Crop result from CR LF
                index = displayResult.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
                // The prefix is located again inside the window. The text is cut at the first line
                // break after it, and a trailing "..." is kept when the window already had one, so
                // a suggestion never spans lines after the match.
                regexEndOfLine = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Start trimming from point where prefixText was found.
                int indexOfCrLf = -1;
                if (regexEndOfLine.IsMatch(displayResult, index))
                {
                    indexOfCrLf = regexEndOfLine.Match(displayResult, index).Index;
                }
                if (indexOfCrLf > -1)
                {
                    if (displayResult.EndsWith("..."))  // The displayResult was cropped at the end.
                    {
                        displayResult = displayResult.Substring(0, indexOfCrLf) + "...";
                    }
                    else
                    {
                        displayResult = displayResult.Substring(0, indexOfCrLf);
                    }
                }
                // Use right to left search for the CR LF.
                regexBeginningOfLine = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
                // A right-to-left search from the match finds the nearest line break before it.
                // Everything up to and including that break is dropped; adding the match length
                // removes "\r\n" as well as "\n" in full. For example, "Line one\nSenior dev" with
                // the match at 16 keeps "Senior dev".
                int indexOfCrLfBeginning = -1;
                if (regexBeginningOfLine.IsMatch(displayResult, index))
                {
                    indexOfCrLfBeginning = regexBeginningOfLine.Match(displayResult, index).Index;
                }
                if (indexOfCrLfBeginning > -1)
                {
                    if (displayResult.StartsWith("..."))  // The displayResult was cropped at the beginning.
                    {
                        displayResult = "..." + displayResult.Substring(indexOfCrLfBeginning + regexBeginningOfLine.Match(displayResult, index).Length);
                    }
                    else
                    {
                        displayResult = displayResult.Substring(indexOfCrLfBeginning + regexBeginningOfLine.Match(displayResult, index).Length);
                    }
                }
                
                // The list holds quoted strings, so the duplicate check compares the quoted form.
                // Identical display text coming from different items is added only once.
                if ((displayResult != null) && (!resultList.Contains("\"" + displayResult + "\"")))
                {
                    resultList.Add("\"" + displayResult + "\"");
                    bAddItem = true;
                }
            }
            return bAddItem;
        }


        // To customize, override this method in JobOpeningsTableControl.
        protected virtual void GetPageSize()
        {
            if (this.JobOpeningsPagination.PageSize.Text.Length > 0) { }
        }

        // To customize, override this method in JobOpeningsTableControl.
        // Add new button handlers to this method to modify data in the bulk edit panel.
        protected virtual void AddNewRecords()
        {
            // Places new-record rows ahead of the fetched rows. First come the visible new rows
            // already on screen, unless ResetData is set, which drops them. Then AddNewRecord
            // blank records are inserted at the very front. UIData gets a matching hashtable for
            // each row, so its indexes keep lining up with DataSource in DataBind.
            ArrayList newRecordList = new ArrayList();
            System.Collections.Generic.List<System.Collections.Hashtable> newRecordListUI = new System.Collections.Generic.List<System.Collections.Hashtable>(); // retain UI data in hashtable

            // Loop there all the rows in the bulk edit table, and get the indexes of ones where CheckBox is checked.
            // Add that number of new records to the table.

            if (!ResetData)
            {
                System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("JobOpeningsTableControlRepeater"));
                if (rep == null) return;

                foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
                {
                    JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                    
                    // Each non-empty text box is parsed into a fresh record, so the user's unsaved
                    // input is shown again after the rebind. Empty boxes leave that field unset.
                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        JobApplication.Business.JobOpeningsRecord rec = new JobApplication.Business.JobOpeningsRecord();

                        {
                            if (recControl.DepartmentID.Text != "") rec.Parse(recControl.DepartmentID.Text, JobApplication.Business.JobOpeningsTable.DepartmentID);
                        }
                        {
                            if (recControl.Description.Text != "") rec.Parse(recControl.Description.Text, JobApplication.Business.JobOpeningsTable.Description);
                        }
                        {
                            if (recControl.ExpirationDate.Text != "") rec.Parse(recControl.ExpirationDate.Text, JobApplication.Business.JobOpeningsTable.ExpirationDate);
                        }
                        {
                            if (recControl.JobPosition.Text != "") rec.Parse(recControl.JobPosition.Text, JobApplication.Business.JobOpeningsTable.JobPosition);
                        }
                        {
                            if (recControl.OpenDate.Text != "") rec.Parse(recControl.OpenDate.Text, JobApplication.Business.JobOpeningsTable.OpenDate);
                        }
                        newRecordListUI.Add(recControl.PreservedUIData()); // retain UI data in hashtable
                        newRecordList.Add(rec);
                    }
                }
            }

          

            // Add records to the list.
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                // Each blank record is inserted at index 0, ahead of the carried-over rows. For
                // example, two carried-over new rows and AddNewRecord 1 give the order: blank,
                // new1, new2, then the fetched records.
                newRecordList.Insert(0, new JobApplication.Business.JobOpeningsRecord());
                newRecordListUI.Insert(0, new Hashtable()); // retain UI data in hashtable
            }
            // Reset to 0 so the same request for blank rows is not applied again on the next load.
            this.AddNewRecord = 0;


        {
            if (newRecordList.Count > 0)
            {
                // new ArrayList(this.DataSource) copies the current records. LoadData assigns
                // DataSource before each of its calls here, and the new rows are then placed in
                // front of them.
                ArrayList finalList = new ArrayList(this.DataSource);
                finalList.InsertRange(0, newRecordList);
                this.DataSource = (JobApplication.Business.JobOpeningsRecord[])(finalList.ToArray(typeof(JobApplication.Business.JobOpeningsRecord)));
             }
             if (newRecordListUI.Count > 0) // retain UI data in hashtable
             {
                 // The UI hashtables go in front in the same order as the records, which keeps
                 // UIData[i] paired with DataSource[i].
                 UIData.InsertRange(0, newRecordListUI);
             }
              
         }
            
        }
        /// <summary>
        /// Holds one hashtable per row in DataSource order. DataBind hands each one to its row as
        /// PreviousUIData. It is kept in neither view state nor session here, so it is rebuilt on
        /// each request.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>(); // retain UI data in hashtable
        public System.Collections.Generic.List<System.Collections.Hashtable> UIData { // retain UI data in hashtable
            get {
            return this._UIData;
            }
            set {
            this._UIData = value;
            }
        }
        // Deleted records are handled differently in Table UIs and Bulk Edit UIs.
        // This shared method is provided to take care of this.
        public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
        {
            // New rows have no stored record, so they are never queued. Ids are kept as one
            // comma-separated string of bracketed values. For example, queuing ids 7 and then 12
            // gives "[7],[12]".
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
        
        // Checks to see if a record is among the deleted records that are not committed to the database yet.
        protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
        {
            // Null or empty means no deletions are pending, so no row is hidden.
            if (DeletedRecordIds == null || DeletedRecordIds.Length == 0)
            {
                return false;
            }

            // The brackets make the search match whole ids only: "[1]" is not found inside "[12]".
            return this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0;
        }

        
        /// <summary>
        /// Pending deferred deletions travel between postbacks through view state, and
        /// SaveControlsToSession also writes them to session. SaveData and the Refresh handler set
        /// the value back to null.
        /// </summary>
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
        private string _DeletedRecordIds;
        

        /// <summary>
        /// Rows per page. Set it before TotalRecords, because TotalPages is only recomputed by the
        /// TotalRecords setter.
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
        private int _PageSize;

        /// <summary>
        /// Zero-based page index. The pager handlers may push it out of range; LoadData clamps it
        /// once TotalPages is known.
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
        private int _PageIndex;

        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
            set
            {
                // Setting the count recomputes TotalPages, rounding up. For example, 101 records
                // at 50 per page give 3 pages. With PageSize 0 or less, TotalPages keeps its
                // previous value.
                if (this.PageSize > 0)
                {
                    this.TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)));
                }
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
        /// Set by the Last-page handler so that LoadData moves PageIndex to the final page. It is
        /// not kept in view state, so it holds only for the request that set it.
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
        private bool _DisplayLastPage;
        
        /// <summary>
        /// Set by handlers that change filters, sort, paging or data. When it is true, PreRender
        /// runs LoadData and DataBind.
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
        private bool _DataChanged;

        /// <summary>
        /// Also makes PreRender reload. In addition, it makes AddNewRecords drop the new rows
        /// carried over from the screen.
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
        private bool _ResetData;

        /// <summary>
        /// Number of blank rows to add on the next AddNewRecords, which sets it back to 0. While it
        /// is above 0, LoadData keeps the rows on screen instead of querying the database.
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
        private int _AddNewRecord;

         /// <summary>
         /// Restored in Init from session and in LoadViewState from view state. The column-header
         /// handlers change this object in place.
         /// </summary>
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
        private OrderBy _CurrentSortOrder;
        

        /// <summary>
        /// The records currently bound, with new-record placeholders first. It stays null until
        /// LoadData runs, and DataBind skips row binding while it is null.
        /// </summary>
        public JobApplication.Business.JobOpeningsRecord[] DataSource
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
        private JobApplication.Business.JobOpeningsRecord[] _DataSource;

      /// <summary>
      /// This and the control properties below search this control's subtree by ID on every access.
      /// The explicit cast throws InvalidCastException if a control with that ID has another type.
      /// </summary>
      public System.Web.UI.WebControls.DropDownList DepartmentIDFilter {
            get {
            	return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "DepartmentIDFilter")));
            }
      }
      
      
        public System.Web.UI.WebControls.Literal DepartmentIDLabel {
            get {
            	return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DepartmentIDLabel")));
            }
      }

        public System.Web.UI.WebControls.LinkButton DepartmentIDLabel1 {
            get {
            	return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DepartmentIDLabel1")));
            }
      }

        public System.Web.UI.WebControls.Literal DescriptionLabel {
            get {
            	return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DescriptionLabel")));
            }
      }

        public System.Web.UI.WebControls.LinkButton ExpirationDateLabel {
            get {
            	return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "ExpirationDateLabel")));
            }
      }

      

        public System.Web.UI.WebControls.ImageButton JobOpeningsDeleteButton {
            get {
            	return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton")));
            }
      }
      
        public System.Web.UI.WebControls.ImageButton JobOpeningsExportCSVButton {
            get {
            	return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton")));
            }
      }
      
        public System.Web.UI.WebControls.ImageButton JobOpeningsExportExcelButton {
            get {
            	return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton")));
            }
      }
      
        public System.Web.UI.WebControls.ImageButton JobOpeningsImportButton {
            get {
            	return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsImportButton")));
            }
      }

        /// <summary>
        /// The pager is reached through the IPagination interface. It provides the buttons and
        /// labels used by BindPaginationControls and the paging handlers.
        /// </summary>
        public IPagination JobOpeningsPagination
        {
            get
            {
            	return ((IPagination)(MiscUtils.FindControlRecursively(this, "JobOpeningsPagination")));
            }
        }
      
        public System.Web.UI.WebControls.ImageButton JobOpeningsPDFButton {
            get {
            	return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton")));
            }
      }
      
        public System.Web.UI.WebControls.ImageButton JobOpeningsRefreshButton {
            get {
            	return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsRefreshButton")));
            }
      }
      
        public System.Web.UI.WebControls.ImageButton JobOpeningsResetButton {
            get {
            	return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton")));
            }
      }
      
        public System.Web.UI.WebControls.Literal JobOpeningsTitle {
            get {
            	return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "JobOpeningsTitle")));
            }
      }

        // Used by Check_All checkbox in Bulk Edit
        public System.Web.UI.WebControls.CheckBox JobOpeningsToggleAll {
            get {
				return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "JobOpeningsToggleAll")));
			}
		}
      
      
        public System.Web.UI.WebControls.ImageButton JobOpeningsWordButton {
            get {
            	return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton")));
            }
      }
      
      
        public System.Web.UI.WebControls.DropDownList JobPositionFilter {
            get {
            	return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "JobPositionFilter")));
            }
      }
      
      
        public System.Web.UI.WebControls.Literal JobPositionLabel {
            get {
            	return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "JobPositionLabel")));
            }
      }

        public System.Web.UI.WebControls.LinkButton JobPositionLabel1 {
            get {
            	return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "JobPositionLabel1")));
            }
      }

        public System.Web.UI.WebControls.LinkButton OpenDateLabel {
            get {
            	return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "OpenDateLabel")));
            }
      }

      
    
    
    /// <summary>
    /// Redirect URLs are evaluated by the page, with this control passed as context.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
         return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    /// <summary>
    /// Only acts when AreAnyUrlParametersForMe reports that the URL or argument refers to this
    /// control. A URL containing "{" needs a selected row; without one, a localized error is
    /// thrown. Otherwise the first selected row's record is used, or null when no row is selected
    /// and the URL has no "{".
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                JobOpeningsTableControlRow recCtl = this.GetSelectedRecordControl();
                if (recCtl == null && url.IndexOf("{") >= 0) {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }

                JobApplication.Business.JobOpeningsRecord rec = null;
                if (recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                return EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            return url;
    }
        
    
    /// <summary>
    /// Returns the zero-based position of the first checked row, counting hidden rows as well, or
    /// -1 when none is checked.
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
    /// Returns the first checked row in repeater order, or null when none is checked.
    /// </summary>
    public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
    {
        
         JobOpeningsTableControlRow[] selectedList = this.GetSelectedRecordControls();
         if (selectedList.Length == 0)
         {
            return null;
         }
         
         return selectedList[0];
    }
    
    
    /// <summary>
    /// Collects the checked rows in repeater order, hidden rows included. It returns an empty array
    /// when no row is checked.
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
        return ((JobOpeningsTableControlRow[])(selectedList.ToArray(typeof(JobOpeningsTableControlRow))));
    }
    
    
    /// <summary>
    /// With no checked row, a localized error is thrown, which the delete handler shows as an
    /// alert. Deferred mode queues each existing row, hides and unchecks every selected row, and
    /// leaves the database unchanged until SaveData. Immediate mode deletes each record now and
    /// flags a reload.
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
            if (deferDeletion)
            {
                if (!recCtl.IsNewRecord)
                {
                    this.AddToDeletedRecordIds(recCtl);
                }
                recCtl.Visible = false;

                // Unchecking the hidden row keeps it out of later lookups such as
                // GetSelectedRecordControl and EvaluateExpressions.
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

    
    //  Get all the records (as JobOpeningsTableControlRow) from the UI.
    public JobOpeningsTableControlRow[] GetRecordControls()
    {
        // Rows are returned in repeater order, hidden ones included. When the repeater cannot be
        // found, the result is null rather than an empty array.
        ArrayList recCtls = new ArrayList();
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("JobOpeningsTableControlRepeater"));
        if (rep == null) {
            return null;
        }
        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
        {
            JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
            recCtls.Add(recControl);
        }
        return (JobOpeningsTableControlRow[])recCtls.ToArray(typeof(JobOpeningsTableControlRow));
    }

    

    /// <summary>
    /// Exposes the hosting page as BaseApplicationPage, so members like ErrorOnPage,
    /// GetResourceValue and the transaction calls are available. The cast throws if the page is of
    /// another type.
    /// </summary>
    public BaseApplicationPage Page { get { return ((BaseApplicationPage)base.Page); } }


        /// <summary>
        /// Writes the filters, the sort as XML, the page index and size, and the pending deletions
        /// to session. These are the keys ClearControlsFromSession removes; Init reads back all of
        /// them except DeletedRecordIds. The sort is skipped when it is null.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            // Save filter controls to values to session.
            this.SaveToSession(this.DepartmentIDFilter, this.DepartmentIDFilter.SelectedValue);
            this.SaveToSession(this.JobPositionFilter, this.JobPositionFilter.SelectedValue);

            // Save sorting to session.
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            
            // Save pagination state to session.
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            // Save Deleted RecordIds state to session.
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
        
        /// <summary>
        /// Called at the start of every Load, so the values stored are the selections posted with
        /// that request, before any handler or repopulation changes them.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
            // This saves controls which are needed in CreateWhereClause for AJAX calls.

            // Save filter controls to values to session.
            this.SaveToSession("DepartmentIDFilter_Ajax", this.DepartmentIDFilter.SelectedValue);
            this.SaveToSession("JobPositionFilter_Ajax", this.JobPositionFilter.SelectedValue);

            // When saving session for AJAX controls, we also need to save Page.AppRelativeVirtualPath which identifies page from when the AutoComplete call comes in.
            HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
        }
        
        /// <summary>
        /// Called at the end of Init, so each session entry written by SaveControlsToSession is
        /// used at most once.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();
            
            // Clear filter controls values from the session.
            this.RemoveFromSession(this.DepartmentIDFilter);
            this.RemoveFromSession(this.JobPositionFilter);

            // Clear sorting from the session.
            this.RemoveFromSession(this, "Order_By");
            
            // Clear pagination state from session.
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");

            // Clear Deleted RecordIds state from session.
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// On a postback this runs after Init, so view state overrides the values Init took from
        /// session. A missing or empty sort string gives a new OrderBy. Page index and size change
        /// only when stored. DeletedRecordIds is always replaced, possibly with null.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["JobOpeningsTableControl_OrderBy"];

            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }
            
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// The entries are written before base.SaveViewState, so they are part of the state it
        /// returns. Page_Index and Page_Size are stored as boxed ints, which LoadViewState unboxes
        /// with an (int) cast.
        /// </summary>
        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null)
            {
                ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }

            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }

   
   // event handler for ValueChanged event of pagination control
  public virtual void JobOpeningsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // Only changes state. DataChanged makes PreRender reload the first page.
      this.PageIndex = 0;
      this.DataChanged = true;
      
    }
    catch (Exception ex)
    {
      // A handler error becomes a browser alert. ErrorOnPage stops PreRender from reloading data
      // on this request.
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

   
   // event handler for ValueChanged event of pagination control
  public virtual void JobOpeningsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // The actual last index is worked out in LoadData once TotalPages is known.
      this.DisplayLastPage = true;
      this.DataChanged = true;
      
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

   
   // event handler for ValueChanged event of pagination control
  public virtual void JobOpeningsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // This may step past the last page, and LoadData clamps it. For example, on index 2 of 3
      // pages, index 3 becomes 2.
      this.PageIndex++;
      this.DataChanged = true;
      
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

   
   // event handler for ValueChanged event of pagination control
  public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try
    {
      this.DataChanged = true;
      // Reads the page size and the one-based page number typed into the pager. For example, a
      // size of "20" and a page of "3" give PageIndex 2. Non-numeric text throws FormatException,
      // which the catch below shows as an alert.
      this.PageSize = Convert.ToInt32(this.JobOpeningsPagination.PageSize.Text);
      this.PageIndex = Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

   
   // event handler for ValueChanged event of pagination control
  public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // On the first page nothing changes and no reload is flagged.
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

        // Event handler for DepartmentIDLabel1 server event.
        public virtual void DepartmentIDLabel1_Click(object sender, System.EventArgs args)
        {
            // If the sort does not yet include this column, the whole sort is replaced by this
            // column ascending. If it does, OrderByItem.Reverse is called on that column's entry.
            // DataChanged then makes PreRender re-query with the new order.
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.JobOpeningsTable.DepartmentID);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.JobOpeningsTable.DepartmentID, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;
        }
        /// <summary>
        /// Same header-click sort logic as DepartmentIDLabel1_Click, applied to ExpirationDate.
        /// </summary>
        public virtual void ExpirationDateLabel_Click(object sender, System.EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.JobOpeningsTable.ExpirationDate);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.JobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;
        }
        /// <summary>
        /// Same header-click sort logic, applied to JobPosition.
        /// </summary>
        public virtual void JobPositionLabel1_Click(object sender, System.EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.JobOpeningsTable.JobPosition);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;
        }
        /// <summary>
        /// Same header-click sort logic, applied to OpenDate.
        /// </summary>
        public virtual void OpenDateLabel_Click(object sender, System.EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.JobOpeningsTable.OpenDate);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(JobApplication.Business.JobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sd.Reverse();
            }

            this.DataChanged = true;
        }
  
  // event handler for ButtonDelete
  
  
  public virtual void JobOpeningsDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    // Deletes the checked rows immediately inside a transaction. When the page reports a refresh,
    // no deletion is attempted, but the commit still runs. Any exception rolls back, flags the
    // page error and shows an alert, and EndTransaction runs in every case.
    try
    {
        DbUtils.StartTransaction();
        if (!Page.IsPageRefresh) {
            this.DeleteSelectedRecords(false);
        }
        Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }
  
  
  public virtual void JobOpeningsExportCSVButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();
        WhereClause wc=null;
      
        // The export gets the current filters and sort but no page index or size. ExportDataToCSV
        // writes the result into the response with the five columns in the order listed below.
        wc = this.CreateWhereClause();
       
          OrderBy orderBy=null;
      
          orderBy = this.CreateOrderBy();
      
          BaseColumn[] cols = new BaseColumn[]
            {JobApplication.Business.JobOpeningsTable.JobPosition,JobApplication.Business.JobOpeningsTable.OpenDate,JobApplication.Business.JobOpeningsTable.ExpirationDate,JobApplication.Business.JobOpeningsTable.Description,JobApplication.Business.JobOpeningsTable.DepartmentID
            };
         ExportDataToCSV exportData = new ExportDataToCSV(JobApplication.Business.JobOpeningsTable.Instance, wc, orderBy, cols);
         exportData.Export(Page.Response);
        Page.CommitTransaction(sender);
        
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;
        
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    
  }
  
  public virtual void JobOpeningsExportExcelButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();
        WhereClause wc=null;
      
        wc = this.CreateWhereClause();
       
          OrderBy orderBy=null;
      
          orderBy = this.CreateOrderBy();
      
            // Runs the same query as the CSV export. Each column carries an Excel format name,
            // with both dates set to "Short Date".
            ExportDataToExcel exportData = new ExportDataToExcel(JobApplication.Business.JobOpeningsTable.Instance, wc, orderBy);
            exportData.AddColumn(new ExcelColumn(JobApplication.Business.JobOpeningsTable.JobPosition, "Default"));
            exportData.AddColumn(new ExcelColumn(JobApplication.Business.JobOpeningsTable.OpenDate, "Short Date"));
            exportData.AddColumn(new ExcelColumn(JobApplication.Business.JobOpeningsTable.ExpirationDate, "Short Date"));
            exportData.AddColumn(new ExcelColumn(JobApplication.Business.JobOpeningsTable.Description, "Default"));
            exportData.AddColumn(new ExcelColumn(JobApplication.Business.JobOpeningsTable.DepartmentID, "Default"));
        exportData.Export(Page.Response);
        Page.CommitTransaction(sender);
        
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;
        
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
    
  }
  
  public virtual void JobOpeningsImportButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();
      Page.CommitTransaction(sender);
      
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }


  public virtual void JobOpeningsPDFButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();

        // The PDF is built from a report template named after this page and button, found next to
        // the page. Each AddColumn registers a "${...}" placeholder that AddData fills for every
        // row.
        ReportTools.ReportCreator.PDFReport pdfr = new ReportTools.ReportCreator.PDFReport();
        pdfr.SpecificReportFileName = Page.Server.MapPath("ShowJobOpeningsTable.JobOpeningsPDFButton.report");
        pdfr.Title = "JobOpenings";		
            pdfr.AddColumn(JobApplication.Business.JobOpeningsTable.JobPosition.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobPosition}", ReportTools.Shared.ReportEnum.Align.Left, 28);
            pdfr.AddColumn(JobApplication.Business.JobOpeningsTable.OpenDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${OpenDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);
            pdfr.AddColumn(JobApplication.Business.JobOpeningsTable.ExpirationDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ExpirationDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);
            pdfr.AddColumn(JobApplication.Business.JobOpeningsTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Description}", ReportTools.Shared.ReportEnum.Align.Left, 30);
            pdfr.AddColumn(JobApplication.Business.JobOpeningsTable.DepartmentID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DepartmentID}", ReportTools.Shared.ReportEnum.Align.Left, 30);
        // Records are read in batches of 5000. index is a page number passed to GetRecords and is
        // incremented once per batch. For example, 12000 matching rows take three batches of 5000,
        // 5000 and 2000.
        int recordsPerQuery = 5000;  // Fetch 5000 records.
        int recordProcessed = 0;
        
        pdfr.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
        pdfr.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

        JobApplication.Business.JobOpeningsTable.GetColumnList();

        WhereClause wc = null;
        wc = CreateWhereClause();
        OrderBy orderBy = CreateOrderBy();
        int index = 0;
        int totalRecords = JobApplication.Business.JobOpeningsTable.GetRecordCount(wc);
        JobApplication.Business.JobOpeningsRecord[] list = null;
        // The loop stops on an empty batch, when recordProcessed reaches the count taken before
        // the loop, or when RunQuery is false. In that last case no data rows are written.
        do {
            list = JobApplication.Business.JobOpeningsTable.GetRecords(wc, orderBy, index, recordsPerQuery);
            if (list != null && list.Length > 0 && wc.RunQuery) {
                foreach(JobApplication.Business.JobOpeningsRecord row in list)
                {
                        pdfr.AddData("${JobPosition}", row.Format(JobApplication.Business.JobOpeningsTable.JobPosition), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        pdfr.AddData("${OpenDate}", row.Format(JobApplication.Business.JobOpeningsTable.OpenDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        pdfr.AddData("${ExpirationDate}", row.Format(JobApplication.Business.JobOpeningsTable.ExpirationDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        pdfr.AddData("${Description}", row.Format(JobApplication.Business.JobOpeningsTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        pdfr.AddData("${DepartmentID}", row.Format(JobApplication.Business.JobOpeningsTable.DepartmentID), ReportTools.Shared.ReportEnum.Align.Left);
                    pdfr.WriteRow();
                }
                index++;
                recordProcessed += list.Length;
            }
        } while (list != null && list.Length > 0 && recordProcessed < totalRecords && wc.RunQuery);
        // The report is closed before its bytes are read for the response.
        pdfr.Close();

        // Sends the bytes as an attachment whose name comes from the title, giving
        // "JobOpenings.pdf".
        BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Page.Response, pdfr.Title + ".pdf", pdfr.ReportInByteArray, 0, true);
        Page.CommitTransaction(sender);
        
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  public virtual void JobOpeningsRefreshButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        // Finds the table through the page by ID and acts on that instance. It drops pending
        // deferred deletions from both session and memory. ResetData makes PreRender reload from
        // the database and discard the carried-over new rows.
        JobOpeningsTableControl control = (JobOpeningsTableControl)Page.FindControlRecursively("JobOpeningsTableControl");
        control.ResetData = true;
        control.RemoveFromSession(control, "DeletedRecordIds");
        control.DeletedRecordIds = null;
      
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  public virtual void JobOpeningsResetButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // Same steps as ResetControl except that PageIndex is left alone. It also sets DataChanged
      // so that PreRender reloads.
      this.DepartmentIDFilter.ClearSelection();
      this.JobPositionFilter.ClearSelection();
      this.CurrentSortOrder.Reset();
      // Retrieve the sorting expression that was stored in the session variable if available
      if (this.InSession(this, "Order_By"))
      {
          this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      }
      else
      {
          this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
      }
      this.DataChanged = true;
      
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  public virtual void JobOpeningsWordButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
        DbUtils.StartTransaction();

      // Follows the same batched loop and column layout as the PDF export. save() runs before the
      // bytes are read, and the result is sent as "JobOpenings.doc".
      ReportTools.ReportCreator.WordReport wordr = new ReportTools.ReportCreator.WordReport();
      
        wordr.SpecificReportFileName = Page.Server.MapPath("ShowJobOpeningsTable.JobOpeningsWordButton.word");
        wordr.Title = "JobOpenings";		
            wordr.AddColumn(JobApplication.Business.JobOpeningsTable.JobPosition.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobPosition}", ReportTools.Shared.ReportEnum.Align.Left, 28);
            wordr.AddColumn(JobApplication.Business.JobOpeningsTable.OpenDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${OpenDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);
            wordr.AddColumn(JobApplication.Business.JobOpeningsTable.ExpirationDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ExpirationDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);
            wordr.AddColumn(JobApplication.Business.JobOpeningsTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Description}", ReportTools.Shared.ReportEnum.Align.Left, 30);
            wordr.AddColumn(JobApplication.Business.JobOpeningsTable.DepartmentID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DepartmentID}", ReportTools.Shared.ReportEnum.Align.Left, 30);
      
        WhereClause wc = null;
        wc = CreateWhereClause();
        OrderBy orderBy = CreateOrderBy();

        int recordsPerQuery = 5000;  // Fetch 5000 records at a time.
        int index = 0;
        int recordProcessed = 0;
        int totalRecords = JobApplication.Business.JobOpeningsTable.GetRecordCount(wc);

        wordr.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
        wordr.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

        JobApplication.Business.JobOpeningsTable.GetColumnList();


        JobApplication.Business.JobOpeningsRecord[] list = null;
        do {
            list = JobApplication.Business.JobOpeningsTable.GetRecords(wc, orderBy, index, recordsPerQuery);
            if (list != null && list.Length > 0 && wc.RunQuery) {
                foreach(JobApplication.Business.JobOpeningsRecord row in list)
                {
                        wordr.AddData("${JobPosition}", row.Format(JobApplication.Business.JobOpeningsTable.JobPosition), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        wordr.AddData("${OpenDate}", row.Format(JobApplication.Business.JobOpeningsTable.OpenDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        wordr.AddData("${ExpirationDate}", row.Format(JobApplication.Business.JobOpeningsTable.ExpirationDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        wordr.AddData("${Description}", row.Format(JobApplication.Business.JobOpeningsTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        wordr.AddData("${DepartmentID}", row.Format(JobApplication.Business.JobOpeningsTable.DepartmentID), ReportTools.Shared.ReportEnum.Align.Left);
                    wordr.WriteRow();
                }
                index++;
                recordProcessed += list.Length;
            }
        } while (list != null && list.Length > 0 && recordProcessed < totalRecords && wc.RunQuery);
        wordr.save();

        BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Page.Response, wordr.Title + ".doc", wordr.ReportInByteArray, 0, true);
        Page.CommitTransaction(sender);
        
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }
  
            
            
            // The following method handles the Select event of the DepartmentIDFilter control.
            protected virtual void DepartmentIDFilter_SelectedIndexChanged(object sender, EventArgs args)
            {
                // Only flags a reload; LoadData rebuilds the query from the drop-downs. PageIndex
                // is kept, so a narrower filter relies on LoadData's clamp. For example, being on
                // index 4 when only 2 pages match lands on index 1.
                this.DataChanged = true;
            }
            
            // The following method handles the Select event of the JobPositionFilter control.
            protected virtual void JobPositionFilter_SelectedIndexChanged(object sender, EventArgs args)
            {
                this.DataChanged = true;
            }
            
            
            // The following methods set the values of the Foreign Keys in the UI controls.

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetDepartmentIDLabel()
        {
            // Empty hook called by DataBind; the six label setters below are the same.
            return;
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetDepartmentIDLabel1()
        {
            return;
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetDescriptionLabel()
        {
            return;
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetExpirationDateLabel()
        {
            return;
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetJobPositionLabel()
        {
            return;
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetJobPositionLabel1()
        {
            return;
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetOpenDateLabel()
        {
            return;
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetDepartmentIDFilter()
        {
            // Passes the selection from MiscUtils.GetSelectedValue, with the session value as its
            // fallback argument, and caps the list at 500 distinct values.
            this.PopulateDepartmentIDFilter(MiscUtils.GetSelectedValue(this.DepartmentIDFilter, GetFromSession(this.DepartmentIDFilter)), 500);
        }


        // To customize, override this method in JobOpeningsTableControl.
        public virtual void SetJobPositionFilter()
        {
            // Same as SetDepartmentIDFilter, applied to the job-position drop-down.
            this.PopulateJobPositionFilter(MiscUtils.GetSelectedValue(this.JobPositionFilter, GetFromSession(this.JobPositionFilter)), 500);
        }


        // To customize, override this method in JobOpeningsTableControl.
        protected virtual void  PopulateDepartmentIDFilter(string selectedValue, int maxItems)
        {
            //Setup the WHERE and the ORDER BY clauses by calling the functions that were setup earlier.
            this.DepartmentIDFilter.Items.Clear();
            // Clears the items, puts the localized All entry with value "--ANY--" at the top, then
            // adds up to maxItems distinct department values ordered by their formatted text. Each
            // key is the formatted text followed by the raw value, so values that format alike
            // stay distinct in the SortedList.
            WhereClause wc = CreateWhereClause_DepartmentIDFilter();
            this.DepartmentIDFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
            OrderBy orderBy = new OrderBy(false, true);
        
            orderBy.Add(JobApplication.Business.JobOpeningsTable.DepartmentID, OrderByItem.OrderDir.Asc);

            string[] distinctValues = JobApplication.Business.JobOpeningsTable.GetValues(JobApplication.Business.JobOpeningsTable.DepartmentID, wc, orderBy, maxItems);
            
            // Prefetch all the foreign keys from the values list.
            Page.PregetDfkaRecords(JobApplication.Business.JobOpeningsTable.DepartmentID, distinctValues);

            // Create a sorted list so that the foreign keys are sorted by their formatted values instead of foreign keys.
            // This is useful for foreign keys that have format that is different from from the actual value.
            SortedList sortedValues = new SortedList();
            string resultItem;
            foreach (string val in distinctValues)
            {
                resultItem = JobApplication.Business.JobOpeningsTable.DepartmentID.Format(val);
                if (val != null || resultItem != null)
                {
                    sortedValues.Add(resultItem + val, val);
                }
            }
            
            // Populate the drop-down
            int i = 0;
            for (i = 0; i < sortedValues.Count; i++)  // Ordered by value against prefix include prefixes first
            {
                string result = (string)sortedValues.GetKey(i);
                string val = (string)sortedValues.GetByIndex(i);
                // Cutting the raw value off the key leaves the label. For example, value "3"
                // formatted as "Sales" gives key "Sales3" and label "Sales". An empty label falls
                // back to the raw value.
                result = result.Substring(0, result.LastIndexOf(val));
                ListItem li;
                if ((result != null) && (result != ""))
                {
                    li = new ListItem(result, val);
                }
                else
                {
                    li = new ListItem(val, val);
                }
                this.DepartmentIDFilter.Items.Add(li);
            }
            // Reselects the earlier choice after the items have been replaced.
            MiscUtils.SetSelectedValue(this.DepartmentIDFilter, selectedValue);

            
        }

        // To customize, override this method in JobOpeningsTableControl.
        protected virtual void  PopulateJobPositionFilter(string selectedValue, int maxItems)
        {
            //Setup the WHERE and the ORDER BY clauses by calling the functions that were setup earlier.
            this.JobPositionFilter.Items.Clear();
            // Same steps as PopulateDepartmentIDFilter, applied to JobPosition, using the clause
            // from CreateWhereClause_JobPositionFilter.
            WhereClause wc = CreateWhereClause_JobPositionFilter();
            this.JobPositionFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
            OrderBy orderBy = new OrderBy(false, true);
        
            orderBy.Add(JobApplication.Business.JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);

            string[] distinctValues = JobApplication.Business.JobOpeningsTable.GetValues(JobApplication.Business.JobOpeningsTable.JobPosition, wc, orderBy, maxItems);
            
            // Prefetch all the foreign keys from the values list.
            Page.PregetDfkaRecords(JobApplication.Business.JobOpeningsTable.JobPosition, distinctValues);

            // Create a sorted list so that the foreign keys are sorted by their formatted values instead of foreign keys.
            // This is useful for foreign keys that have format that is different from from the actual value.
            SortedList sortedValues = new SortedList();
            string resultItem;
            foreach (string val in distinctValues)
            {
                resultItem = JobApplication.Business.JobOpeningsTable.JobPosition.Format(val);
                if (val != null || resultItem != null)
                {
                    sortedValues.Add(resultItem + val, val);
                }
            }
            
            // Populate the drop-down
            int i = 0;
            for (i = 0; i < sortedValues.Count; i++)  // Ordered by value against prefix include prefixes first
            {
                string result = (string)sortedValues.GetKey(i);
                string val = (string)sortedValues.GetByIndex(i);
                result = result.Substring(0, result.LastIndexOf(val));
                ListItem li;
                if ((result != null) && (result != ""))
                {
                    li = new ListItem(result, val);
                }
                else
                {
                    li = new ListItem(val, val);
                }
                this.JobPositionFilter.Items.Add(li);
            }
            MiscUtils.SetSelectedValue(this.JobPositionFilter, selectedValue);

            
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_DepartmentIDFilter()
        {
            // Starts with a job-position equality test when one is selected. It then ANDs in the
            // filter from CreateWhereClause whenever that clause holds any filters.
            WhereClause wc = new WhereClause();
            
            if (MiscUtils.IsValueSelected(JobPositionFilter)) {
                wc.iAND(JobApplication.Business.JobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(JobPositionFilter, GetFromSession(JobPositionFilter)), false, false);
            }
            
            WhereClause tWhere = CreateWhereClause();
            if (tWhere.Count() > 0) {
	            wc.AddFilter(tWhere.GetFilter(), BaseClasses.Data.CompoundFilter.CompoundingOperators.And); 
            }
            return wc;
        }

        // To customize, override this method in JobOpeningsTableControl.
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_JobPositionFilter()
        {
            // Returns a clause with no filters, so the job-position list is not narrowed by any
            // selection.
            WhereClause wc = new WhereClause();
            
            return wc;
        }

        /// <summary>
        /// Runs after every postback handler, so it sees all the flags they set. Postback triggers
        /// are registered on each request. Errors here are shown as an alert and not rethrown, and
        /// EndTransaction always runs.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
           
            try
            {
                
                DbUtils.StartTransaction();
                
                this.RegisterPostback();

                // Data reloads only when no handler flagged an error and either the page is a
                // refresh or DataChanged or ResetData is set. For example, a failed export sets
                // ErrorOnPage, so the table is not rebound on that request.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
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
}
}
