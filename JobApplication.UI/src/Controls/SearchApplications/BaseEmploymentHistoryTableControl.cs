/*
 * Shows the employment-history rows that belong to the application record displayed by an
 * ApplicationsRecordControl elsewhere on the same page, with paging, column sorting, row deletion,
 * CSV, Excel, PDF and Word output, and formatting of type-ahead suggestions. The constructor wires
 * Init, Load and PreRender. Init restores sort and paging from session, and LoadViewState then
 * overrides them on postbacks. Click handlers change only state: PageIndex, CurrentSortOrder,
 * DeletedRecordIds, DataChanged or ResetData. Control_PreRender, inside a database transaction,
 * turns that state into a reload by calling LoadData and then DataBind. Rows are reached through
 * the EmploymentHistoryTableControlRepeater, and UIData holds per-row UI snapshots kept at the
 * same positions as DataSource.
 */
namespace JobApplication.UI.Controls.SearchApplications
{
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

#endregion

/// <summary>
/// Base class for the EmploymentHistoryTableControl control on the SearchApplications page.
/// Do not modify this class. Instead override any method in EmploymentHistoryTableControl.
/// </summary>
public class BaseEmploymentHistoryTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Wires the three page-lifecycle handlers: Init restores state, Load attaches the click
        /// handlers and PreRender loads and binds data. The handlers are virtual, so a derived
        /// class changes their behavior by overriding them rather than by rewiring events.
        /// </summary>
        public BaseEmploymentHistoryTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in EmploymentHistoryTableControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Restore the sort order and paging from the session.
            if (this.InSession(this, "Order_By"))
            {
                // The sort order is stored in session as XML by SaveControlsToSession, and
                // FromXmlString rebuilds it, so returning to the page keeps the last chosen sort.
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                // With no saved sort, a new default OrderBy is used. ResetControl, LoadViewState
                // and the reset button fall back to the same default.
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            // The defaults "10" and "0" apply when session holds no value. Convert.ToInt32 throws
            // FormatException on non-numeric text, and nothing in this method catches it.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            // The session values are removed as soon as they are read, so they restore state only
            // on this Init. On postbacks LoadViewState runs after Init and replaces PageIndex,
            // PageSize and the sort with the values from view state.
            this.ClearControlsFromSession();
        }

        // To customize, override this method in EmploymentHistoryTableControl.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Stores the page's app-relative path under a fixed session key. The search-text
            // overload of CreateWhereClause reads that key.
            this.SaveControlsToSession_Ajax();

            // Show confirmation message on Click
            this.EmploymentHistoryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

            // Setup the pagination events.
            
                        this.EmploymentHistoryPagination.FirstPage.Click += new ImageClickEventHandler(EmploymentHistoryPagination_FirstPage_Click);;
            // Each pagination handler only changes PageIndex, PageSize or DisplayLastPage and sets
            // DataChanged. The reload itself happens later, in Control_PreRender.
            this.EmploymentHistoryPagination.LastPage.Click += new ImageClickEventHandler(EmploymentHistoryPagination_LastPage_Click);;
            this.EmploymentHistoryPagination.NextPage.Click += new ImageClickEventHandler(EmploymentHistoryPagination_NextPage_Click);;
            this.EmploymentHistoryPagination.PageSizeButton.Click += new EventHandler(EmploymentHistoryPagination_PageSizeButton_Click);;
            this.EmploymentHistoryPagination.PreviousPage.Click += new ImageClickEventHandler(EmploymentHistoryPagination_PreviousPage_Click);;

            // Register the event handlers.
            
            this.DateLeftLabel.Click += new EventHandler(DateLeftLabel_Click);
            // Each header link either replaces the sort with its column or flips that column's
            // direction. DateLeftLabel_Click shows the pattern.
            this.DateStartedLabel.Click += new EventHandler(DateStartedLabel_Click);
            this.EmployerLocationLabel1.Click += new EventHandler(EmployerLocationLabel1_Click);
            this.EmployerNameLabel1.Click += new EventHandler(EmployerNameLabel1_Click);
            this.JobTitleLabel.Click += new EventHandler(JobTitleLabel_Click);
            // The confirm script added above returns false when the user declines, which stops the
            // postback, so this handler runs only after the user agrees.
            this.EmploymentHistoryDeleteButton.Click += new ImageClickEventHandler(EmploymentHistoryDeleteButton_Click);
            this.EmploymentHistoryExportCSVButton.Click += new ImageClickEventHandler(EmploymentHistoryExportCSVButton_Click);
            this.EmploymentHistoryExportExcelButton.Click += new ImageClickEventHandler(EmploymentHistoryExportExcelButton_Click);
            // The import page path is kept in PostBackUrl and is also the target that the next
            // line encrypts and opens in a popup.
            this.EmploymentHistoryImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=EmploymentHistory";
            // Opens the import page in a 700 by 500 window centered on the screen; for example, on
            // a screen 1920 wide the left edge is (1920-700)/2 = 610. The script ends with return
            // false, so the browser does not post the page back.
            this.EmploymentHistoryImportButton.Attributes["onClick"] = "window.open('" + this.Page.EncryptUrlParameter(this.EmploymentHistoryImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;"; 
            this.EmploymentHistoryImportButton.Click += new ImageClickEventHandler(EmploymentHistoryImportButton_Click);
            this.EmploymentHistoryPDFButton.Click += new ImageClickEventHandler(EmploymentHistoryPDFButton_Click);
            this.EmploymentHistoryRefreshButton.Click += new ImageClickEventHandler(EmploymentHistoryRefreshButton_Click);
            this.EmploymentHistoryResetButton.Click += new ImageClickEventHandler(EmploymentHistoryResetButton_Click);
            this.EmploymentHistoryWordButton.Click += new ImageClickEventHandler(EmploymentHistoryWordButton_Click);
        }

        /// <summary>
        ///  Populates this control's DataSource property with records based on the criteria specified.  
        /// </summary>
        public virtual void LoadData()
        {
            // Any failure below is rethrown as a new exception whose message also carries the
            // inner exception's message. Control_PreRender catches it and shows it as an alert.
            try
            {
                // When no application record is on the page, CreateWhereClause returns a clause
                // with RunQuery false. The table then shows only blank new rows, and the database
                // is not queried.
                WhereClause wc = CreateWhereClause();
                if (wc != null && wc.RunQuery == false) {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    // The typed empty array keeps DataSource non-null, which DataBind needs before
                    // it binds the pagination and the repeater.
                    Type recType = typeof(EmploymentHistoryRecord);
                    this.DataSource = (EmploymentHistoryRecord[])(alist.ToArray(recType));
                    // AddNewRecords still runs here, so requested blank rows and unsaved new rows
                    // survive even when there is no parent record.
                    this.AddNewRecords();
                    return;
                }

                OrderBy orderBy = CreateOrderBy();

                // Called before the record count because the TotalRecords setter divides by
                // PageSize. Any change an override makes to PageSize therefore reaches the
                // TotalPages calculation.
                this.GetPageSize();

                // Setting TotalRecords also sets TotalPages. For example, 23 records with PageSize
                // 10 give ceiling(2.3) = 3 pages.
                this.TotalRecords = EmploymentHistoryTable.GetRecordCount(wc);

                // Clamps PageIndex into range. With 3 pages, a PageIndex of 5 or a pending
                // DisplayLastPage becomes 2. With 0 records TotalPages is 0, so the index becomes
                // 0.
                if (this.TotalPages <= 0 || this.PageIndex < 0) {
                    this.PageIndex = 0;
                } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
                    this.PageIndex = this.TotalPages - 1;
                }

                // Three cases follow. With no matching records the result is an empty array. When
                // blank rows were requested, the existing rows are rebuilt from their row controls
                // so unsaved edits survive. Otherwise the current page is read from the database.
                if (this.TotalRecords <= 0) {
                    // Initialize an empty array of records
                    ArrayList alist = new ArrayList(0);
                    Type recType = typeof(EmploymentHistoryRecord);
                    this.DataSource = (EmploymentHistoryRecord[])(alist.ToArray(recType));
                } else if (this.AddNewRecord > 0) {
                    // Save the existing records
                    ArrayList alist = new ArrayList(0);
                    // Only rows that already exist are copied here. New rows are collected again
                    // by AddNewRecords, which reads them from the repeater.
                    foreach (EmploymentHistoryTableControlRow tcr in this.GetRecordControls()) {
                        if (!tcr.IsNewRecord) 
                        {
                            // The row's record is fetched again and then given the row's UI values
                            // through GetUIData. The record and the PreservedUIData snapshot are
                            // appended at the same position, so UIData[i] stays paired with
                            // DataSource[i] for DataBind.
                            tcr.DataSource = tcr.GetRecord();
                            tcr.GetUIData();
                            alist.Add(tcr.DataSource);
                            this.UIData.Add(tcr.PreservedUIData());
                        }
                    }
                    Type recType = typeof(EmploymentHistoryRecord);
                    DataSource = (EmploymentHistoryRecord[])(alist.ToArray(recType));
                }
                else {
                    // Get the records from the database
                    DataSource = EmploymentHistoryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }

                // Add new records to the DataSource if the control is in AddNew mode.
                this.AddNewRecords();

                // The select-all box is cleared after every reload, so it never stays checked over
                // a freshly loaded set of rows.
                this.EmploymentHistoryToggleAll.Checked = false;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                if (ex.InnerException != null) {
                    message += " InnerException: " + ex.InnerException.Message;
                }
                // The new exception keeps the original's InnerException, not the original
                // exception itself.
                throw new Exception(message, ex.InnerException);
            }
        }

        /// <summary>
        /// This method sets the control's public properties and loads the return row.
        /// </summary>
        /// <remarks>Uses the DataSource property as the return row.</remarks>
        public override void DataBind()
        {
            // Binding stops early when DataSource is null. LoadData sets it on every path, so this
            // case arises only when DataBind runs without LoadData.
            base.DataBind();

            // Stop here if the datasource is not set
            if (this.DataSource == null)
                return;

            // Bind the pagination controls.
            this.BindPaginationControls();

            // Setup the repeater.
            Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");

            // Without the repeater, the pagination is already bound, but the row binding and the
            // header hooks below are skipped.
            if (rep == null)
                return;

            // Binding the repeater creates one item per record. The loop below then pairs each
            // item with the record at the same index.
            rep.DataSource = this.DataSource;
            rep.DataBind();

            int index = 0;

            // Items come back in DataSource order, so index walks the records in step with the
            // repeater items.
            foreach (RepeaterItem repItem in rep.Items)
            {
            // Loop through all rows in the table, set its DataSource and call DataBind().
                EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)(repItem.FindControl("EmploymentHistoryTableControlRow"));

                recControl.DataSource = this.DataSource[index];
                // UIData can hold fewer entries than there are records, for example after a plain
                // database fetch. Only rows with a matching entry get PreviousUIData.
                if (this.UIData.Count > index) {
                    recControl.PreviousUIData = (Hashtable)this.UIData[index];
                }
                recControl.DataBind();
                // Rows marked for deferred deletion stay in the repeater but are hidden, so
                // SaveData can still find them and delete them.
                recControl.Visible = !this.InDeletedRecordIds(recControl);

                index += 1;
            }

            // These header setters do nothing in this class. They run after the rows are bound so
            // a derived class can change the header labels.
            SetDateLeftLabel();
            SetDateStartedLabel();
            SetEmployerLocationLabel1();
            SetEmployerNameLabel1();
            SetJobTitleLabel();

            // SetFormulaControls is an empty hook here and is called last, after all rows and
            // headers are bound.
            this.SetFormulaControls();
        }

        /// <summary>
        /// Set the formula controls in the EmploymentHistory table control.
        /// </summary>
        public virtual void SetFormulaControls()
        {
            
        }

        /// <summary>
        /// Registers the export buttons as full postback triggers.
        /// </summary>
        public virtual void RegisterPostback()
        {
            // The export and report buttons write a file straight to Response. Registering them as
            // postback triggers makes each click a full postback in which that is possible.
            // Control_PreRender calls this method on every request.
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportCSVButton"));
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportExcelButton"));
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPDFButton"));
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryWordButton"));
            
        }
        /// <summary>
        /// Evaluate the formula entered and produce the formula result string.
        /// </summary>
        /// <param name="formula">the formula string to evaluate.</param>
        /// <param name="dataSourceForEvaluate">the data to use when evaluating the formula. Pass null to use the control's data</param>
        /// <param name="format">a format string to use when converting the formula result to a string. Pass null to have no formatting</param>
        /// <returns>The result of the formula evaluate.</returns>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, String format)
        {
            // The evaluator gets the record to read values from (null is passed through as given)
            // and this control as its calling context. A null result becomes an empty string. Any
            // other result goes through BaseFormulaUtils.Format when a format is given, and
            // through ToString otherwise.
            FormulaEvaluator ev = new FormulaEvaluator();
                    ev.DataSource = dataSourceForEvaluate;
                    ev.CallingControl = this;
                    object result = ev.Evaluate(formula);
            if (result == null) {
                return "";
            }
            if (format != null) {
                        return JobApplication.Data.BaseFormulaUtils.Format(result, format);
                    }
            return result.ToString();
        }
        public virtual string EvaluateFormula(string formula)
        {
            // Passes null data and no format, so the evaluation works from the control itself and
            // the result is returned unformatted.
            return EvaluateFormula(formula, null, null);
        }
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
            // Same as the three-argument version, with no format applied to the result.
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        /// <summary>
        /// Reset the control's state.
        /// </summary>
        public virtual void ResetControl()
        {
                // The current order is reset first and then replaced by the session copy or a new
                // default, and paging returns to the first page. Unlike Control_Init, this method
                // leaves the session keys in place.
                CurrentSortOrder.Reset();
            if (this.InSession(this, "Order_By"))
            {
                CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            }
            else
            {
                CurrentSortOrder = new OrderBy(true, true);
            }
                this.PageIndex = 0;
        }

        /// <summary>
        /// With PageIndex 0 and 3 pages, First and Previous are disabled, Next and Last are
        /// enabled, and the current page shows "1". With 0 pages all four buttons are disabled and
        /// the page shows "0".
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.
            
            // Bind the buttons for EmploymentHistoryTableControl pagination.
            this.EmploymentHistoryPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            // With TotalPages 0 the test becomes PageIndex == -1, which is false, so the separate
            // zero-pages check below is what disables the button.
            this.EmploymentHistoryPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0) {
                this.EmploymentHistoryPagination.LastPage.Enabled = false;
            }
            this.EmploymentHistoryPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0) {
                this.EmploymentHistoryPagination.NextPage.Enabled = false;
            }
            this.EmploymentHistoryPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
            
            // Bind the pagination labels.
            if (this.TotalPages > 0) {
                // The page number is shown 1-based.
                // EmploymentHistoryPagination_PageSizeButton_Click subtracts 1 when it reads the
                // number back.
                this.EmploymentHistoryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            }
            else {
                this.EmploymentHistoryPagination.CurrentPage.Text = "0";
            }
            this.EmploymentHistoryPagination.PageSize.Text = this.PageSize.ToString();
            this.EmploymentHistoryPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.EmploymentHistoryPagination.TotalPages.Text = this.TotalPages.ToString();

            
        }

        /// <summary>
        /// Saves the control with the changed data.
        /// </summary>
        /// <remarks>Override this method in EmploymentHistoryTableControl to provide custom saving logic.</remarks>
        public virtual void SaveData()
        {
            
            // Each row is handled once. A row listed in DeletedRecordIds is deleted, a visible row
            // is saved, and a hidden row that is not listed is skipped.
            foreach (EmploymentHistoryTableControlRow rc in this.GetRecordControls())
            {
                if (this.InDeletedRecordIds(rc))
                {
                    rc.Delete();
                }
                else if (rc.Visible)
                {
                    rc.SaveData();
                }
            }
                        // DataChanged makes Control_PreRender reload. ResetData also makes
                        // AddNewRecords drop the new rows that were just saved instead of carrying
                        // them forward.
                        DataChanged = true;
                        ResetData = true;
            // The rows now exist in the database, so none of them counts as new any more.
            foreach (EmploymentHistoryTableControlRow rc in this.GetRecordControls()) {
                 rc.IsNewRecord = false;
            }
            // The pending deletions have been carried out, so the list is cleared. The cleared
            // value then reaches view state through SaveViewState.
            DeletedRecordIds = null;
        }

        /// <summary>
        /// Returns the sort expression that the records will be ordered by.
        /// This method is useful if you need to apply the same sort expression when
        /// loading something other than this table control.
        /// </summary>
        /// <returns>OrderBy object populated with the sorting from the UI.</returns>
        public virtual OrderBy CreateOrderBy()
        {
            // Exports and reports call this too, so files and reports follow the sort chosen in
            // the grid.
            return CurrentSortOrder;
        }
        /// <summary>
        /// Backing field for ParentSelectedKeyValue, a plain get-and-set holder with no other
        /// logic.
        /// </summary>
        private string parentSelectedKeyValue;
        public string ParentSelectedKeyValue {
            get {
        return parentSelectedKeyValue; 
    }
            set {
        parentSelectedKeyValue = value;
    }
}

        /// <summary>
        /// Returns the WHERE clause that will be used when loading the data for this table control.
        /// This method is useful if you need to apply the same WHERE clause when
        /// loading something other than this table control; for example: populating the records 
        /// for a rollup type lookup.
        /// </summary>
        /// <returns>WhereClause object to be used in the Select call.</returns>
        public virtual WhereClause CreateWhereClause()
        {
            
            // Clears any inner filter left on the table's Instance by an earlier call, so it does
            // not add to this query.
            EmploymentHistoryTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
                KeyValue kv = new KeyValue();
            					// Searches the whole page for the applications record control.
            					// Without it, or without its record, there is no parent to filter
            					// by.
            					ApplicationsRecordControl recordControl = 
						MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
					if (recordControl != null && recordControl.GetRecord() != null){
						// Restricts the rows to the current application. For example, a record
						// whose ID0 is 42 yields ApplicantID = "42".
						wc.iAND(EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, ((ApplicationsRecord)recordControl.GetRecord()).ID0.ToString() );
						// The same column and value are kept in a key so the search-text overload
						// can rebuild this filter from session.
						kv.AddElement((EmploymentHistoryTable.ApplicantID.InternalName), ((ApplicationsRecord)recordControl.GetRecord()).ID0.ToString() );
                                        }
                                        else {
                        // RunQuery false tells LoadData and the report loops to skip the database
                        // and return no rows.
                        wc.RunQuery = false;
                        return wc;
                    }
            // Saved as XML under one fixed session key, so each call overwrites the key saved by
            // the previous one.
            HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] = kv.ToXmlString();
            
            return wc;
        }

        /// <summary>
        /// Returns the WHERE clause that is applied before the visual user filters in the UI. The filters that 
        /// are applied after are visual and do not effect the underlying Filter collection; they are used for the purpose of a single search.
        /// This Filter can be used for rendering hyperlinks and derrived field values.
        /// </summary>
        public virtual WhereClause CreateWhereClause (string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            
            // Clears the shared inner filter, as the parameterless overload does.
            EmploymentHistoryTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Reads the path stored by SaveControlsToSession_Ajax in Control_Load.
            string strLinkValue = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
            string liskKey = HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] as String;
            
            // Proceeds only when the saved key exists and is valid key XML. Otherwise the clause
            // is returned with no conditions.
            if (!(liskKey == null || !KeyValue.IsXmlKey(liskKey))) {
                KeyValue kvLinkMaster = KeyValue.XmlToKey(liskKey);

                    // Of the saved key, only the ApplicantID value is turned into a condition.
                    if (kvLinkMaster != null && kvLinkMaster.ContainsColumn(EmploymentHistoryTable.ApplicantID)) {
                            wc.iAND(EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, kvLinkMaster.GetColumnValue(EmploymentHistoryTable.ApplicantID).ToString());
                    }
            }
            
            return wc;
        }

        /// <summary>
        /// Builds a display string of at most about columnLength characters around where prefixText
        /// occurs in resultItem. It adds the string, wrapped in double quotes, to resultList. It
        /// returns true only when a new entry was added. autoTypeAheadSearch chooses where a match
        /// may occur, and AutoTypeAheadDisplayFoundText chooses which part of the item is shown.
        /// </summary>
        public virtual bool FormatSuggestions (string prefixText, string resultItem, int columnLength,string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // Finds the match case-insensitively under the current culture. For example, "dev" in
            // "Senior Developer" gives 7. A missing match gives -1.
            int startIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf (prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            string result = null;
            bool bFoundWord = false;
            bool bResult = false;
            
            // In word-start mode a match that is not at position 0 must follow a separator.
            // AutoTypeAheadWordSeparators is inserted into the pattern unescaped, so it is a regex
            // fragment, while the prefix is escaped.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(("WordsStartingWithSearchString").ToLower()) && startIndex != 0) {
                Regex rx = new Regex(AutoTypeAheadWordSeparators+Regex.Escape(prefixText), RegexOptions.IgnoreCase); 
                if (rx.IsMatch(resultItem)) {
                    startIndex = rx.Match(resultItem).Index;
                    bFoundWord = true;
                }
                // When the character at startIndex is not a space, a pattern with a leading \S* is
                // tried, which moves the start back to the beginning of the non-space run. For
                // example, in "abc-dev" with separator "-" and prefix "dev", the first pattern
                // gives 3 and this one gives 0.
                if (resultItem[startIndex].ToString() != " ") {
                    Regex rx1 = new Regex("\\S*"+AutoTypeAheadWordSeparators+Regex.Escape(prefixText), RegexOptions.IgnoreCase); 
                    if (rx1.IsMatch(resultItem)) {
                        startIndex = rx1.Match(resultItem).Index;
                        bFoundWord = true;
                    }
                }

            }
            
            // Formats only when the match is at the start, a word match was found, or matches are
            // allowed anywhere in the string.
            if (startIndex == 0 || bFoundWord || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(("AnywhereInString").ToLower())) {
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(("AtBeginningOfMatchedString").ToLower())) {
                    Regex rx2 = new Regex("\\S*"+Regex.Escape(prefixText), RegexOptions.IgnoreCase); 
                    // In anywhere mode the start moves back to the beginning of the word that
                    // contains the match. For example, "vel" in "Senior Developer" moves the start
                    // to 7.
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(("AnywhereInString").ToLower()) && rx2.IsMatch(resultItem)) {
                        startIndex = rx2.Match(resultItem).Index;
                        bFoundWord = true;
                    }
                    // The "..." markers count against columnLength. With "Senior Developer" (16
                    // characters) and columnLength 10: from start 7 the remaining 9 fit, giving
                    // "...Developer". From start 0 it becomes "Senior " plus "...". A start inside
                    // a long tail gives "..." plus 4 characters plus "...".
                    if (resultItem.Length - startIndex <= columnLength) {
                        if (startIndex == 0) {
                            result =  resultItem;
                        } else {
                            result =  "..."+resultItem.Substring(startIndex, resultItem.Length-startIndex);
                        }
                    } else {
                        if (startIndex == 0) {
                            result =  resultItem.Substring(startIndex, columnLength-3)+"...";
                        } else {
                            result =  "..."+resultItem.Substring(startIndex,columnLength-6)+"...";
                        }
                    }
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(("InMiddleOfMatchedString").ToLower())) {
                    // Centers a window of columnLength characters on the match. For example, with
                    // a 30-character item, columnLength 10 and a match at 12, the result is "..."
                    // plus Substring(7, 10) plus "...".
                    int halfOfColumn = columnLength/2;
                    if (resultItem.Length <= columnLength) {
                        result =  resultItem;
                    } else {
                        // When the match ends exactly at columnLength, the first columnLength
                        // characters already contain it.
                        if (startIndex+prefixText.Length == columnLength) {
                            result =  resultItem.Substring(0,columnLength)+"...";
                        } else if (resultItem.Length-startIndex < halfOfColumn) {
                            result =  "..."+resultItem.Substring(resultItem.Length-columnLength,columnLength);
                        } else if (startIndex <= halfOfColumn) {
                            result =  resultItem.Substring(0,columnLength)+"...";
                        } else {
                            result =  "..."+resultItem.Substring(startIndex-halfOfColumn,columnLength)+"...";
                        }
                    }
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(("AtEndOfMatchedString").ToLower())) {

                    Regex rx3 = new Regex("\\s", RegexOptions.IgnoreCase); 
                    // Extends the shown text to the first whitespace after the match,
                    // or to the end of the item if there is none.
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(startIndex, 0), StringComparison.CurrentCultureIgnoreCase);
                    // Falls back to one past startIndex when the prefix is not found again from
                    // there. For example, in "Senior Developer Lead" with "dev" at 7, the match
                    // ends at 10, and the first whitespace at or after 10 is at 16.
                    matchEnd = (matchEnd < 0) ? startIndex + 1 : matchEnd + prefixText.Length;
                    if (rx3.IsMatch(resultItem, matchEnd)) {
                        startIndex = rx3.Match(resultItem, matchEnd).Index;
                    } else {
                        startIndex = resultItem.Length;
                    }
                    // Keeps the cut point within the string, so the Substring calls below stay in
                    // range.
                    if (startIndex > resultItem.Length) {
                        startIndex = resultItem.Length;
                    }
                    // Continuing the example with columnLength 10: 16 is more than 10 and not the
                    // end of the item, so the result is "..." plus Substring(12, 4) plus "...",
                    // which is "...oper...".
                    if (startIndex <= columnLength) {
                        if (startIndex == resultItem.Length) {
                            result =  resultItem.Substring(0, startIndex);
                        } else {
                            result =  resultItem.Substring(0, startIndex)+"...";
                        }
                    } else {
                        if (startIndex == resultItem.Length) {
                            result =  "..."+resultItem.Substring(startIndex-(columnLength-3),(columnLength-3));
                        } else {
                            result =  "..."+resultItem.Substring(startIndex-(columnLength-6),(columnLength-6))+"...";
                        }
                    }
                }

                // The rest trims the result to the single line that holds the match. Text after
                // the first line break that follows the match is dropped, keeping a trailing
                // "...". Text before the last line break that precedes the match is dropped,
                // keeping a leading "...".
                int startIndexforSearchString = result.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
                Regex rxNewLine2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase); 
                int endofnewline = -1;
                // The search starts at the match, so only a line break after it is found here.
                if (rxNewLine2.IsMatch(result, startIndexforSearchString)) {
                    endofnewline = rxNewLine2.Match(result, startIndexforSearchString).Index;
                }

                if (endofnewline > -1) {
                    if (result.EndsWith("...")) {
                        result = result.Substring(0, endofnewline)+"...";
                    } else {
                        result = result.Substring(0, endofnewline);
                    }
                }

                // RightToLeft scans leftward from the start position, so the match is the line
                // break nearest before the search text.
                Regex rxNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int beginofnewline = -1;
                if (rxNewLine.IsMatch(result, startIndexforSearchString)) {
                    beginofnewline = rxNewLine.Match(result, startIndexforSearchString).Index;
                }
                if (beginofnewline > -1) {
                    if (result.StartsWith("...")) {
                        // Adding the match length, 1 for "\n" and 2 for "\r\n", removes the line
                        // break itself from the result.
                        result = "..."+result.Substring(beginofnewline + rxNewLine.Match(result, startIndexforSearchString).Length);
                    } else {
                        result = result.Substring(beginofnewline + rxNewLine.Match(result, startIndexforSearchString).Length);
                    }
                }

                // Entries are compared and stored in their quoted form, so an item whose display
                // text is already in the list is not added twice.
                if (result != null && !resultList.Contains("\""+result+"\""))
                {
                    resultList.Add("\""+result+"\"");
                    bResult = true;
                }
            }
            return bResult;
        }
        
        protected virtual void GetPageSize() {
        
                if (this.EmploymentHistoryPagination.PageSize.Text.Length > 0) {
                }
            

        }
        
        
        /// <summary>
        /// Puts blank rows and unsaved new rows at the front of DataSource and puts their UI
        /// snapshots at the front of UIData, keeping both lists aligned by position.
        /// </summary>
        protected virtual void AddNewRecords()
        {
            ArrayList newRecordList = new ArrayList();
            List<Hashtable> newUIDataList = new List<Hashtable>();

            // Loop though all the record controls and if the record control
            // does not have a record set and it is visible then it must be a new record.
            if (!this.ResetData) {
                
                // Runs only when ResetData is false. After a save or a refresh, new rows from the
                // previous request are discarded rather than carried forward.
                Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");
                if (rep == null) return;
                        foreach(RepeaterItem repItem in rep.Items)
                {
                
                    EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)(repItem.FindControl("EmploymentHistoryTableControlRow"));

                    // A row counts as new only if it is visible and flagged as new. Hidden new
                    // rows, such as those removed with deferred deletion, are dropped.
                    if (recControl.Visible && recControl.IsNewRecord) {
                        EmploymentHistoryRecord rec = new EmploymentHistoryRecord();
                            
                        
                        
                        // Empty text boxes are skipped, so those fields keep the new record's
                        // defaults. Filled ones are passed to Parse together with the target
                        // column.
                        if (recControl.DateLeft.Text != "") {
                            rec.Parse(recControl.DateLeft.Text, EmploymentHistoryTable.DateLeft);
                        }
                        if (recControl.DateStarted.Text != "") {
                            rec.Parse(recControl.DateStarted.Text, EmploymentHistoryTable.DateStarted);
                        }
                        if (recControl.EmployerLocation.Text != "") {
                            rec.Parse(recControl.EmployerLocation.Text, EmploymentHistoryTable.EmployerLocation);
                        }
                        if (recControl.EmployerName.Text != "") {
                            rec.Parse(recControl.EmployerName.Text, EmploymentHistoryTable.EmployerName);
                        }
                        if (recControl.JobTitle.Text != "") {
                            rec.Parse(recControl.JobTitle.Text, EmploymentHistoryTable.JobTitle);
                        }
                        // The snapshot and the record are appended in the same order, so their
                        // positions match.
                        newUIDataList.Add(recControl.PreservedUIData());
                        newRecordList.Add(rec);
                                            
                    }
                }
            }

            // Add any new record to the list.
            for (int i = 1; i <= this.AddNewRecord; i++)
            {
                // Each requested blank record goes to the front. For example, AddNewRecord 2 with
                // one carried-over new row gives blank, blank, then the carried-over row.
                newRecordList.Insert(0, new EmploymentHistoryRecord());
                newUIDataList.Insert(0, new Hashtable());
            }
            // Cleared so that later reloads do not add the same blank rows again.
            this.AddNewRecord = 0;

            // Finally , add any new records to the DataSource.
            if (newRecordList.Count > 0) {
                // LoadData sets DataSource on every path before calling this method. The new rows
                // come first, then the loaded records.
                ArrayList finalList = new ArrayList(DataSource);
                finalList.InsertRange(0, newRecordList);

                Type recType = typeof(EmploymentHistoryRecord);
                this.DataSource = (EmploymentHistoryRecord[])(finalList.ToArray(recType));

            }
            if (newUIDataList.Count > 0) {
                // Inserted at index 0, matching the records just placed at the front of
                // DataSource.
                this.UIData.InsertRange(0, newUIDataList);
            }
        }

        /// <summary>
        /// Adds a row's id to the comma-separated deletion list, for example "[5],[9]". New rows
        /// never enter the list.
        /// </summary>
        public void AddToDeletedRecordIds(EmploymentHistoryTableControlRow rec)
        {
            
            if (rec.IsNewRecord) {
                return ;
            }

            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
                this.DeletedRecordIds += ",";
            }
            
            // The brackets mark where each id starts and ends, so the substring test in
            // InDeletedRecordIds finds "[5]" but not a match inside "[15]".
            this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        protected virtual bool InDeletedRecordIds(EmploymentHistoryTableControlRow rec)
        {

            // A null or empty list means no row is marked for deletion.
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
                return false;
            }

            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }
        
        /// <summary>
        /// Holds the deletion list between postbacks through view state, and it is also written to
        /// session.
        /// </summary>
        private string _DeletedRecordIds;
        public string DeletedRecordIds {
            get { return _DeletedRecordIds; }
            set { _DeletedRecordIds = value; }
        }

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
        /// Runs late in the request, after all click handlers, so it sees the final state they set.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                // The transaction covers the data load, so the count and the page of records are
                // read inside it.
                DbUtils.StartTransaction();
                this.RegisterPostback();

                // Reloads only when no error was flagged and the request is a page refresh or a
                // handler set DataChanged or ResetData. Otherwise the rows keep their posted
                // state, so a failed click does not replace what is on screen.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
            	// Load errors are shown to the user as a script alert, and the page still renders.
            	MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                // Ends the transaction whether the load succeeded or failed.
                DbUtils.EndTransaction();
            }
        }
        
        /// <summary>
        /// Control_Init reads back the sort, page index and page size on its next run, and then
        /// removes all four keys.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            // Save table control properties to the session.
            if (this.CurrentSortOrder != null) {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            // DeletedRecordIds is written to session here, while Control_Init only removes it and
            // does not restore it.
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {
            HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
            
        }
        
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear table control properties from the session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// On postbacks this runs after Init, so view state takes precedence over the values
        /// restored from session.
        /// </summary>
        protected override void  LoadViewState(object savedState)
        {
 	        base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["EmploymentHistoryTableControl_OrderBy"];

            // A missing or empty saved sort falls back to the same default OrderBy used in
            // Control_Init.
            if (orderByStr != null && orderByStr.Length > 0) { 
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
            else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // SaveViewState stored these as ints, so the casts match. When a value is absent, the
            // property keeps its current value.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            // Becomes null when nothing was saved, which means no pending deletions.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// The values are written into ViewState before base.SaveViewState runs, so they are part
        /// of the state it serializes.
        /// </summary>
        protected override object SaveViewState()
        {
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
                // Sets page 0 and asks Control_PreRender to reload.
                this.PageIndex = 0;
                DataChanged = true;            
            }
            catch (Exception ex)
            {
            	this.Page.ErrorOnPage = true;
            	MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        
        public virtual void EmploymentHistoryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // The last page is not known until the record count is read, so LoadData sets
                // PageIndex to TotalPages - 1 while this flag is true.
                this.DisplayLastPage = true;
                DataChanged = true;            
            }
            catch (Exception ex)
            {
            	this.Page.ErrorOnPage = true;
            	MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        
        public virtual void EmploymentHistoryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Moves one page on. If this goes past the last page, LoadData clamps PageIndex
                // back to the last page.
                this.PageIndex++;
                DataChanged = true;            
            }
            catch (Exception ex)
            {
            	this.Page.ErrorOnPage = true;
            	MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        
        public virtual void EmploymentHistoryPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
            try
            {
                // DataChanged is set before parsing. If parsing fails, ErrorOnPage makes
                // Control_PreRender skip the reload anyway.
                DataChanged = true;            
                this.PageSize = Convert.ToInt32(this.EmploymentHistoryPagination.PageSize.Text);
                // The typed page number is 1-based. For example, "3" becomes PageIndex 2.
                // Non-numeric text throws FormatException, which the catch below shows as an
                // alert.
                this.PageIndex = Convert.ToInt32(this.EmploymentHistoryPagination.CurrentPage.Text) - 1;
            }
            catch (Exception ex)
            {
            	this.Page.ErrorOnPage = true;
            	MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        
        public virtual void EmploymentHistoryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Stops at the first page, and no reload is requested when already there.
                if (this.PageIndex > 0)
                {
                    this.PageIndex -= 1;
                    DataChanged = true;
                }
            }
            catch (Exception ex)
            {
            	this.Page.ErrorOnPage = true;
            	MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

        
        public virtual void DateLeftLabel_Click(object sender, EventArgs args)
        {
            // If this column is not in the current sort, the sort is replaced by this column
            // ascending. If it is, its direction flips. So clicking DateLeft twice gives
            // ascending, then descending.
            OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.DateLeft);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EmploymentHistoryTable.DateLeft, OrderByItem.OrderDir.Asc);
            } 
            else {
                sd.Reverse();
            }
            DataChanged = true;
        }

        public virtual void DateStartedLabel_Click(object sender, EventArgs args)
        {
            // Same toggle as DateLeftLabel_Click, for DateStarted.
            OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.DateStarted);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EmploymentHistoryTable.DateStarted, OrderByItem.OrderDir.Asc);
            } 
            else {
                sd.Reverse();
            }
            DataChanged = true;
        }

        public virtual void EmployerLocationLabel1_Click(object sender, EventArgs args)
        {
            // Same toggle, for EmployerLocation.
            OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.EmployerLocation);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EmploymentHistoryTable.EmployerLocation, OrderByItem.OrderDir.Asc);
            } 
            else {
                sd.Reverse();
            }
            DataChanged = true;
        }

        public virtual void EmployerNameLabel1_Click(object sender, EventArgs args)
        {
            // Same toggle, for EmployerName.
            OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.EmployerName);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EmploymentHistoryTable.EmployerName, OrderByItem.OrderDir.Asc);
            } 
            else {
                sd.Reverse();
            }
            DataChanged = true;
        }

        public virtual void JobTitleLabel_Click(object sender, EventArgs args)
        {
            // Same toggle, for JobTitle.
            OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.JobTitle);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EmploymentHistoryTable.JobTitle, OrderByItem.OrderDir.Asc);
            } 
            else {
                sd.Reverse();
            }
            DataChanged = true;
        }

        public virtual void EmploymentHistoryDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                // The deletion runs inside a transaction that is committed on success and rolled
                // back on any exception.
                DbUtils.StartTransaction();

                // A page refresh repeats the earlier post, so the deletion is skipped to avoid
                // running it twice. The transaction is still committed.
                if (!this.Page.IsPageRefresh)
                {    
                    // Deletes the selected rows immediately, not deferred. With no row selected it
                    // throws, and the catch turns that into an alert.
                    this.DeleteSelectedRecords(false);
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
    
        public virtual void EmploymentHistoryExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                WhereClause wc = null;

                // The export uses the same filter and sort as the grid.
                wc = this.CreateWhereClause();
                                OrderBy orderBy = null;

                orderBy = this.CreateOrderBy();
                
                // Columns are written in this array's order: name, location, start, end, title.
                BaseColumn[] exportColumns = new BaseColumn[]
                {EmploymentHistoryTable.EmployerName,EmploymentHistoryTable.EmployerLocation,EmploymentHistoryTable.DateStarted,EmploymentHistoryTable.DateLeft,EmploymentHistoryTable.JobTitle,null
                };
                ExportDataToCSV exportData = new ExportDataToCSV(JobApplication.Business.EmploymentHistoryTable.Instance, wc, orderBy, exportColumns);
                exportData.Export(this.Page.Response);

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
    
        public virtual void EmploymentHistoryExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
                WhereClause wc = null;

                wc = this.CreateWhereClause();
                                OrderBy orderBy = null;

                orderBy = this.CreateOrderBy();
                // The export follows the grid's filter and sort, and each column is given a
                // display format.
                ExportDataToExcel exportData = new ExportDataToExcel(JobApplication.Business.EmploymentHistoryTable.Instance, wc, orderBy);
                exportData.AddColumn(new ExcelColumn(EmploymentHistoryTable.EmployerName, "Default"));
                exportData.AddColumn(new ExcelColumn(EmploymentHistoryTable.EmployerLocation, "Default"));
                // The two date columns use the "Short Date" format, and the text columns use
                // "Default".
                exportData.AddColumn(new ExcelColumn(EmploymentHistoryTable.DateStarted, "Short Date"));
                exportData.AddColumn(new ExcelColumn(EmploymentHistoryTable.DateLeft, "Short Date"));
                exportData.AddColumn(new ExcelColumn(EmploymentHistoryTable.JobTitle, "Default"));
                exportData.Export(this.Page.Response);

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
    
        public virtual void EmploymentHistoryImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                // The import itself runs in the popup opened by the client script set in
                // Control_Load. This handler commits an empty transaction.
                DbUtils.StartTransaction();
                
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
    
        public virtual void EmploymentHistoryPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

    			ReportTools.ReportCreator.PDFReport report = new ReportTools.ReportCreator.PDFReport();

                // MapPath resolves the report template name relative to the current page's folder.
                report.SpecificReportFileName = Page.Server.MapPath("SearchApplications.EmploymentHistoryPDFButton.report");

                report.Title = "EmploymentHistory";
    		    report.AddColumn(EmploymentHistoryTable.EmployerName.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${EmployerName}", ReportTools.Shared.ReportEnum.Align.NotSet, 28);
    		    report.AddColumn(EmploymentHistoryTable.EmployerLocation.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${EmployerLocation}", ReportTools.Shared.ReportEnum.Align.NotSet, 30);
    		    report.AddColumn(EmploymentHistoryTable.DateStarted.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${DateStarted}", ReportTools.Shared.ReportEnum.Align.NotSet, 20);
    		    report.AddColumn(EmploymentHistoryTable.DateLeft.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${DateLeft}", ReportTools.Shared.ReportEnum.Align.NotSet, 20);
    		    report.AddColumn(EmploymentHistoryTable.JobTitle.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${JobTitle}", ReportTools.Shared.ReportEnum.Align.NotSet, 28);
    		    // Records are read in batches of this size rather than all at once.
    		    int iRecordCount = 5000;
                int iRecordIndex = 0;

                report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
                report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

                EmploymentHistoryTable.GetColumnList();

                WhereClause wc = null;

                wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();    			
    			
                int startingIndex = 0;
                int maxRecords = EmploymentHistoryTable.GetRecordCount(wc);

                EmploymentHistoryRecord[] records = null;
                do {
                    // The third argument of GetRecords is a page index, as in LoadData, so
                    // startingIndex counts batches, not rows. With 12000 records the batches are
                    // 5000, 5000 and 2000, and iRecordIndex reaches 12000, which ends the loop.
                    records = EmploymentHistoryTable.GetRecords(wc, orderBy, startingIndex, iRecordCount);
                    // With RunQuery false nothing is added, the loop ends, and an empty report is
                    // still sent.
                    if (records != null && records.Length > 0 && wc.RunQuery) {
                        foreach (EmploymentHistoryRecord rec in records)
                        {
                            report.AddData("${EmployerName}", rec.Format(EmploymentHistoryTable.EmployerName), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                            report.AddData("${EmployerLocation}", rec.Format(EmploymentHistoryTable.EmployerLocation), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                            report.AddData("${DateStarted}", rec.Format(EmploymentHistoryTable.DateStarted), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                            report.AddData("${DateLeft}", rec.Format(EmploymentHistoryTable.DateLeft), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                            report.AddData("${JobTitle}", rec.Format(EmploymentHistoryTable.JobTitle), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                            report.WriteRow();
                        }
                        startingIndex++;
                        iRecordIndex = iRecordIndex + records.Length;
                    }
                } while (records != null && records.Length > 0 && iRecordIndex < maxRecords && wc.RunQuery);
                // The report is closed before its bytes are read for the response.
                report.Close();
                // Sends the report as a downloadable attachment named after the title, here
                // "EmploymentHistory.pdf".
                NetUtils.WriteResponseBinaryAttachment(this.Page.Response, report.Title +".pdf", report.ReportInByteArray, 0, true);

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
    
        public virtual void EmploymentHistoryRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                
					// Marks the applications record and both table controls on the page for
					// reload, and discards their pending deferred deletions. If any of them is
					// missing or of another type, the cast or the dereference throws, and the
					// catch shows an alert.
					ApplicationsRecordControl recControl = (ApplicationsRecordControl)this.Page.FindControlRecursively("ApplicationsRecordControl");
					recControl.ResetData = true;
					EducationTableControl tableControl = (EducationTableControl)this.Page.FindControlRecursively("EducationTableControl");
					tableControl.ResetData = true;
					tableControl.RemoveFromSession(tableControl, "DeletedRecordIds");
					tableControl.DeletedRecordIds = null;
					// This lookup by ID finds the employment-history table control itself when its
					// ID on the page is EmploymentHistoryTableControl.
					EmploymentHistoryTableControl tableControl1 = (EmploymentHistoryTableControl)this.Page.FindControlRecursively("EmploymentHistoryTableControl");
					tableControl1.ResetData = true;
					tableControl1.RemoveFromSession(tableControl1, "DeletedRecordIds");
					tableControl1.DeletedRecordIds = null;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                    
            }
        }
    
        public virtual void EmploymentHistoryResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                // Restores the sort from session or the default and requests a reload. Unlike
                // ResetControl, this leaves PageIndex unchanged.
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By"))
                {
                    CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                }
                else
                {
                    CurrentSortOrder = new OrderBy(true, true);
                }
                                DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;
                
                    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                    
            }
        }
    
        public virtual void EmploymentHistoryWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                ReportTools.ReportCreator.WordReport report = new ReportTools.ReportCreator.WordReport();

                report.SpecificReportFileName = Page.Server.MapPath("SearchApplications.EmploymentHistoryWordButton.word");

                report.Title = "EmploymentHistory";
                report.AddColumn(EmploymentHistoryTable.EmployerName.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${EmployerName}", ReportTools.Shared.ReportEnum.Align.NotSet, 28);
                report.AddColumn(EmploymentHistoryTable.EmployerLocation.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${EmployerLocation}", ReportTools.Shared.ReportEnum.Align.NotSet, 30);
                report.AddColumn(EmploymentHistoryTable.DateStarted.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${DateStarted}", ReportTools.Shared.ReportEnum.Align.NotSet, 20);
                report.AddColumn(EmploymentHistoryTable.DateLeft.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${DateLeft}", ReportTools.Shared.ReportEnum.Align.NotSet, 20);
                report.AddColumn(EmploymentHistoryTable.JobTitle.Name, ReportTools.Shared.ReportEnum.Align.NotSet, "${JobTitle}", ReportTools.Shared.ReportEnum.Align.NotSet, 28);
                WhereClause wc = null;
                wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();
                
                // Batching matches the PDF handler: iSheetIndex is the page index given to
                // GetRecords, and each batch holds up to 5000 records.
                int iRecordCount = 5000;
                int iRecordIndex = 0;
                int iSheetIndex = 0;
                int maxRecords = EmploymentHistoryTable.GetRecordCount(wc);

                report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
                report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

                EmploymentHistoryTable.GetColumnList();

                EmploymentHistoryRecord[] records = null;
                do
                {
                    records = EmploymentHistoryTable.GetRecords(wc, orderBy, iSheetIndex, iRecordCount);
                    if (records != null && records.Length > 0 && wc.RunQuery) {
                        foreach (EmploymentHistoryRecord rec in records)
                        {
                                    report.AddData("${EmployerName}", rec.Format(EmploymentHistoryTable.EmployerName), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                                    report.AddData("${EmployerLocation}", rec.Format(EmploymentHistoryTable.EmployerLocation), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                                    report.AddData("${DateStarted}", rec.Format(EmploymentHistoryTable.DateStarted), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                                    report.AddData("${DateLeft}", rec.Format(EmploymentHistoryTable.DateLeft), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                                    report.AddData("${JobTitle}", rec.Format(EmploymentHistoryTable.JobTitle), ReportTools.Shared.ReportEnum.Align.NotSet, 100);
                            report.WriteRow();
                        }
                        iSheetIndex++;
                        iRecordIndex = iRecordIndex + records.Length;
                    }
                } while (records != null && records.Length > 0 && iRecordIndex < maxRecords && wc.RunQuery);
                // Saves the document before its bytes are read, then sends it as an attachment
                // with a ".doc" name.
                report.save();
                NetUtils.WriteResponseBinaryAttachment(this.Page.Response, report.Title +".doc", report.ReportInByteArray, 0, true);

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
    
        // Methods to access the UI.
        
        
        protected List<Hashtable> _UIData = new List<Hashtable>();
        /// <summary>
        /// Per-row UI snapshots kept at the same positions as DataSource. LoadData and
        /// AddNewRecords fill it, and DataBind passes each entry to its row. It starts empty on
        /// each request and is not kept in view state.
        /// </summary>
        public List<Hashtable> UIData {
            get { return this._UIData; }
            set { this._UIData = value; }
        }

        

#region "Helper Properties"
        
        /// <summary>
        /// Set from session in Control_Init, from view state, or from the pagination box.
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
        
        /// <summary>
        /// TotalPages is computed only when PageSize is above 0, so PageSize must be set before
        /// TotalRecords. For example, 20 records with PageSize 10 give 2 pages. With PageSize 0,
        /// TotalPages keeps its previous value.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return this._TotalRecords;
            }
            set
            {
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
        /// Set by the last-page button. It is not kept in view state, so it affects only the
        /// LoadData call of the same request.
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
        /// Any handler sets this to ask Control_PreRender to reload and rebind. It starts false on
        /// each request.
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
        /// Also forces a reload, and makes AddNewRecords discard the new rows carried over from the
        /// previous request.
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
        /// The number of blank rows to add on the next load. AddNewRecords sets it back to 0 after
        /// adding them.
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
        /// Kept across requests as XML, both in view state and in session. CreateOrderBy returns it
        /// for the grid, the exports and the reports.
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
        /// The records currently bound: new rows first, then the current page of records from the
        /// database.
        /// </summary>
        public EmploymentHistoryRecord[] DataSource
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
        private EmploymentHistoryRecord[] _DataSource;

#endregion

        
#region "Helper Properties"
        
        /// <summary>
        /// This accessor and the others below search this control's subtree by ID every time they
        /// are read, then cast the result to the expected type.
        /// </summary>
        public System.Web.UI.WebControls.LinkButton DateLeftLabel {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DateLeftLabel")));
            }
        
}
        
        public System.Web.UI.WebControls.LinkButton DateStartedLabel {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DateStartedLabel")));
            }
        
}
        
        public System.Web.UI.WebControls.LinkButton EmployerLocationLabel1 {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerLocationLabel1")));
            }
        
}
        
        public System.Web.UI.WebControls.LinkButton EmployerNameLabel1 {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerNameLabel1")));
            }
        
}
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryDeleteButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryDeleteButton")));
            }
        
}
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryExportCSVButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportCSVButton")));
            }
        
}
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryExportExcelButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportExcelButton")));
            }
        
}
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryImportButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryImportButton")));
            }
        
}
        
        /// <summary>
        /// Gives access to the pagination buttons and labels that BindPaginationControls and the
        /// pagination handlers use.
        /// </summary>
        public IPagination EmploymentHistoryPagination {
            get {
                return ((IPagination)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPagination")));
            }
        
}
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryPDFButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPDFButton")));
            }
        
}
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryRefreshButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryRefreshButton")));
            }
        
}
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryResetButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryResetButton")));
            }
        
}
        
        public System.Web.UI.WebControls.CheckBox EmploymentHistoryToggleAll {
            get {
                return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryToggleAll")));
            }
        
}
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryWordButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryWordButton")));
            }
        
}
        
        public System.Web.UI.WebControls.LinkButton JobTitleLabel {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "JobTitleLabel")));
            }
        
}
        
#endregion

            
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Delegates to the page and passes this control as the context for resolving the URL's
            // expressions.
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // When the URL has parameters for this control, they are filled from the first
            // selected row's record. A URL with "{" placeholders but no selected row throws the
            // no-record-selected message.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if(needToProcess)
            {
                EmploymentHistoryTableControlRow recControl = this.GetSelectedRecordControl();
                if(recControl == null && url.IndexOf("{") >= 0)
                {
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }
                JobApplication.Business.EmploymentHistoryRecord rec = null;
                if(recControl != null)
                {
                    rec = recControl.GetRecord();
                }

                return EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            return url;

        }

        public virtual int GetSelectedRecordIndex()
        {
            // Counts all rows, hidden ones included, so the index matches the repeater position.
            // Returns -1 when no row is checked.
            int counter = 0;
            foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
            {
                if(recControl.EmploymentHistoryRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }
                
        public virtual EmploymentHistoryTableControlRow GetSelectedRecordControl()
        {
            // When several rows are checked, the first one in repeater order is returned. When
            // none are, the result is null.
            EmploymentHistoryTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if(selectedList.Length == 0)
            {
                return null;
            }
            else
            {
                return selectedList[0];
            }
        }

        public virtual EmploymentHistoryTableControlRow[] GetSelectedRecordControls()
        {
            
            ArrayList selectedList = new ArrayList(25);
            foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
            {
                if(recControl.EmploymentHistoryRecordRowSelection.Checked)
                {
                    selectedList.Add(recControl);
                }
            }
            // Type.GetType resolves this unqualified name from the calling assembly, and ToArray
            // uses the type to build a typed array of rows.
            return (EmploymentHistoryTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControlRow")));
        }
                
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // With no row selected this throws the no-record-selected message, which callers turn
            // into an alert.
            EmploymentHistoryTableControlRow[] recList = this.GetSelectedRecordControls();
            if(recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            
            foreach (EmploymentHistoryTableControlRow recControl in recList)
            {
                // With deferred deletion, existing rows are added to the list and every selected
                // row is hidden and unchecked. SaveData later deletes the listed rows.
                if (deferDeletion) {
                    if (!recControl.IsNewRecord) {
                        this.AddToDeletedRecordIds(recControl);
                    }
                    recControl.Visible = false;

                    recControl.EmploymentHistoryRecordRowSelection.Checked = false;
                }
                else {
                    // Otherwise each row is deleted now, and both flags make Control_PreRender
                    // reload from the database.
                    recControl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }
                
        public EmploymentHistoryTableControlRow[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");

            // Returns null, not an empty array, when the repeater is absent.
            if (rep == null)
                return null;

            foreach(RepeaterItem repItem in rep.Items)
            {
                EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)(repItem.FindControl("EmploymentHistoryTableControlRow"));
               
                recList.Add(recControl);
            }

            return (EmploymentHistoryTableControlRow[])(recList.ToArray(Type.GetType("JobApplication.UI.Controls.SearchApplications.EmploymentHistoryTableControlRow")));
        }
        /// <summary>
        /// Hides the base Page property with a cast to the application's page type. Its methods,
        /// such as ErrorOnPage and the transaction calls, are used throughout this control.
        /// </summary>
        public new JobApplication.UI.BaseApplicationPage Page
        {
            get
            {
                return ((JobApplication.UI.BaseApplicationPage)(base.Page));
            }
        }

}

}
