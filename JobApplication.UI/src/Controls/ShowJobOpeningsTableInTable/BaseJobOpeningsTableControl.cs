/*
 * Shows a paged, sortable table of job-opening records, filtered by two dropdowns for department
 * and position, with row deletion, import, and export to CSV, Excel, PDF and Word. The constructor
 * hooks Init, Load and PreRender. Init restores filter, sort and paging state from session. Load
 * wires the click handlers. The handlers mostly just set flags such as DataChanged, ResetData,
 * PageIndex or DisplayLastPage. Control_PreRender then, inside a transaction, runs LoadData
 * followed by DataBind when a flag calls for it. Sort, page index, page size and deferred
 * deletions travel between postbacks in view state, and filter values also go through session.
 */
namespace JobApplication.UI.Controls.ShowJobOpeningsTableInTable {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;
    using System.Threading;
    using BaseClasses;
    using BaseClasses.Data;
    using BaseClasses.Utils;
    using JobApplication;
    using JobApplication.Business;
    using JobApplication.Data;
    
    
    // ***********************************************************************
    //  <summary>
    //    Base class for the JobOpeningsTableControl control on the 
    //    ShowJobOpeningsTableInTable page.
    //  </summary>
    //  <remarks>
    //  </remarks>
    // ***********************************************************************
    public class BaseJobOpeningsTableControl : BaseApplicationTableControl
    {
        
        // ************************************************************
        //  <summary>
        //    Class constructor
        //  </summary>
        // ************************************************************
        public BaseJobOpeningsTableControl()
        {
            // The three handlers split the work across the page life cycle. Init restores saved
            // state, Load wires the child controls' events, and PreRender reloads data once all
            // postback handlers have had their chance to set flags.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new System.EventHandler(Control_PreRender);
        }
        
        // ************************************************************
        //  <summary>
        //    Initialize the control
        //  </summary>
        // ************************************************************
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Setup the filter and search controls.
            this.DepartmentIDFilter.SelectedIndexChanged += new EventHandler(DepartmentIDFilter_SelectedIndexChanged);
            // A filter change only marks the data as changed. The query is rerun later in
            // Control_PreRender, not here.
            this.JobPositionFilter.SelectedIndexChanged += new EventHandler(JobPositionFilter_SelectedIndexChanged);

            // On the first request the dropdown has no posted value, so any selection saved in
            // session is restored instead. On postbacks the posted selection is kept as is.
            if (!this.Page.IsPostBack)
            {

                String selectedDepartmentIDFilterValue = "";
                if (this.InSession(this.DepartmentIDFilter)) {
                    
                    selectedDepartmentIDFilterValue = this.GetFromSession(this.DepartmentIDFilter);
                }
                
                // The list has not been filled yet at Init. A placeholder item whose text and
                // value are both the saved value is added so that SelectedValue can point at it.
                // PopulateDepartmentIDFilter later clears the list, rebuilds it and reselects this
                // value.
                if (selectedDepartmentIDFilterValue != null  && selectedDepartmentIDFilterValue != "") {
                    // Add the selected value to the combo box.
                    DepartmentIDFilter.Items.Add(new ListItem(selectedDepartmentIDFilterValue, 
                        selectedDepartmentIDFilterValue));
                    DepartmentIDFilter.SelectedValue = selectedDepartmentIDFilterValue;
                }
            }

            // Same first-request restore as above, for the position filter.
            if (!this.Page.IsPostBack)
            {

                String selectedJobPositionFilterValue = "";
                if (this.InSession(this.JobPositionFilter)) {
                    
                    selectedJobPositionFilterValue = this.GetFromSession(this.JobPositionFilter);
                }
                
                if (selectedJobPositionFilterValue != null  && selectedJobPositionFilterValue != "") {
                    // Add the selected value to the combo box.
                    JobPositionFilter.Items.Add(new ListItem(selectedJobPositionFilterValue, 
                        selectedJobPositionFilterValue));
                    JobPositionFilter.SelectedValue = selectedJobPositionFilterValue;
                }
            }


            // The sort saved in session is stored as XML and parsed back here. Without a saved
            // sort, a new default OrderBy is used.
            if (InSession(this, "Order_By")) {
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            } else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // Page size falls back to "10" and page index to "0" when session holds nothing. A
            // non-numeric stored value makes Convert.ToInt32 throw. ClearControlsFromSession then
            // removes all these keys at the end of Init, so a saved state is applied only once.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            // On a postback, LoadViewState runs after Init, so page index, page size and sort read
            // from view state replace the values set here.
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

            // Now, clear the session param.
			this.ClearControlsFromSession();
        }

        // ************************************************************
        //  <summary>
        //    Setup the event handling for controls
        //  </summary>
        // ************************************************************
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Runs on every Load, before any click handler. It copies the current filter values to
            // session keys ending in "_Ajax", along with the page path. The search-text overload
            // of CreateWhereClause reads both back.
            this.SaveControlsToSession_Ajax();

            // The browser shows a confirm box with the localized DeleteConfirm text. Returning
            // false from onClick stops the postback, so JobOpeningsDeleteButton_Click runs only
            // after the user confirms.
            this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
            // Pagination buttons only change PageIndex, PageSize or DisplayLastPage. The page
            // itself is fetched later in LoadData.
            this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
            this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
            this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
            this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
            this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);

            // Column header link buttons change CurrentSortOrder. Each of them toggles the
            // direction when clicked again.
            this.DepartmentIDLabel1.Click += new EventHandler(DepartmentIDLabel1_Click);

            this.ExpirationDateLabel.Click += new EventHandler(ExpirationDateLabel_Click);

            this.JobPositionLabel1.Click += new EventHandler(JobPositionLabel1_Click);

            this.OpenDateLabel.Click += new EventHandler(OpenDateLabel_Click);
            this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(JobOpeningsDeleteButton_Click);

            this.JobOpeningsExportCSVButton.Click += new ImageClickEventHandler(JobOpeningsExportCSVButton_Click);

            this.JobOpeningsExportExcelButton.Click += new ImageClickEventHandler(JobOpeningsExportExcelButton_Click);

            // Setup a javascript event to show the import window.
            this.JobOpeningsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=JobOpenings";
            // onClick opens SelectFileToImport.aspx for the JobOpenings table in a 700 by 500
            // window centred on the screen. The URL passes through Page.EncryptUrlParameter first.
            // The script ends with "return false", so the click does not post back the page in the
            // browser.
            this.JobOpeningsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(JobOpeningsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
            this.JobOpeningsImportButton.Click += new ImageClickEventHandler(JobOpeningsImportButton_Click);

            this.JobOpeningsPDFButton.Click += new ImageClickEventHandler(JobOpeningsPDFButton_Click);

            this.JobOpeningsRefreshButton.Click += new ImageClickEventHandler(JobOpeningsRefreshButton_Click);

            
            // Reset clears the filters and the sort. Refresh, wired just above, only discards
            // deferred deletions and forces a reload.
            this.JobOpeningsResetButton.Click += new ImageClickEventHandler(JobOpeningsResetButton_Click);

            this.JobOpeningsWordButton.Click += new ImageClickEventHandler(JobOpeningsWordButton_Click);
        }
        
        // ************************************************************
        //  <summary>
        //    Read data from database
        //  </summary>
        //  <remarks>
        //    Populates the UI controls with data
        //  </remarks>
        // ************************************************************
        public virtual void LoadData()
        {
            try
            {
                    // If the filters produce a clause whose RunQuery is false, no database query
                    // is made. The table is bound to an empty record array, plus any new rows that
                    // AddNewRecords supplies.
                    WhereClause wc = this.CreateWhereClause();
                    if (wc != null && !wc.RunQuery) {
                        // Initialize an empty array of records
                        ArrayList alist = new ArrayList(0);
                        Type recType = typeof(JobOpeningsRecord);

                        this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));
                        // AddNewRecords still runs on this early-return path, so blank rows
                        // requested through AddNewRecord appear even when the query is skipped.
                        this.AddNewRecords();
                        return;
                    }

                    // The sort is read before counting so that the paging and the fetch below use
                    // the same clause and order.
                    OrderBy orderBy = CreateOrderBy();

                    // Get the pagesize from the pagesize control.
                    this.GetPageSize();
            
                    // Get the total number of records (to be used by the pagination control).
                    this.TotalRecords = JobOpeningsTable.GetRecordCount(wc);

                    // Go to the last page.
                    if (this.TotalPages <= 0 || this.PageIndex < 0) {
				        // Setting TotalRecords just above also recomputes TotalPages as the
				        // ceiling of records divided by PageSize; 23 records at size 10 gives 3
				        // pages. With no pages, or a negative index, the index snaps to 0.
				        this.PageIndex = 0;
                    } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
                        // The last-page button, or an index past the end, moves to the final page.
                        // For example, PageIndex 5 with 3 pages becomes 2, which is also how
                        // NextPage on the last page stays in range.
                        this.PageIndex = this.TotalPages - 1;
                    }

                    // Get the records from the database
                    if (this.TotalRecords <= 0) {  
                      // Initialize an empty array of records
                      ArrayList alist = new System.Collections.ArrayList(0);
                      // No matching rows gives an empty typed array rather than null, so later
                      // steps such as AddNewRecords and DataBind can still work with it.
                      Type recType = typeof(JobOpeningsRecord);
                      this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));
                    } else if (this.AddNewRecord > 0) {
	                  // Get current records 
                      ArrayList postdata = new ArrayList(0);

                      // While blank rows are being added, the database is not queried again. The
                      // rows already on screen are rebuilt from what the user posted, so unsaved
                      // edits survive. Rows still flagged new are skipped here because
                      // AddNewRecords re-creates them.
                      foreach (JobOpeningsTableControlRow rc in this.GetRecordControls()){
                        if(!rc.IsNewRecord)
                        {
                            // The record is loaded first and then overwritten by GetUIData with
                            // the posted field values. Reversing these two calls would discard the
                            // user's edits.
                            rc.DataSource = rc.GetRecord();
                            rc.GetUIData();
							// Each row's preserved UI values are also stored in UIData, in the
							// same order as postdata. DataBind pairs them up by index.
							postdata.Add(rc.DataSource);

                            //Store UI data to keep changes on Postback
                            this.UIData.Add(rc.PreservedUIData());
                        }
                      }

                      Type recType = typeof(JobOpeningsRecord);
                      // Only rows still present on screen are kept, in repeater order. This also
                      // keeps the rows that were hidden by a deferred delete.
                      this.DataSource = (JobOpeningsRecord[])(postdata.ToArray(recType));

                    } else {
					  // The normal path fetches just the current page, using PageIndex (0-based)
					  // and PageSize.
					  this.DataSource = JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                    }

                    // New and blank rows are placed in front of the fetched records, and their UI
                    // data in front of UIData.
                    this.AddNewRecords();

                    
                // Turn the Off the ToggleAll checkbox.
                this.JobOpeningsToggleAll.Checked = false;
			} catch (Exception ex) {
                // The message of ex and, when present, of its inner exception are joined. The new
                // exception is thrown with ex.InnerException as its inner exception, not ex.
                string exceptionMessage = ex.Message;
                if (ex.InnerException != null)
                    exceptionMessage += " InnerException: " + ex.InnerException.Message;
                throw new Exception(exceptionMessage, ex.InnerException);
			}
        }
        
        // ************************************************************
        //  <summary>
        //    Binds the read data to the UI controls
        //  </summary>
        // ************************************************************
        public override void DataBind()
        {
            // Base binding runs first. Then, if LoadData has not set DataSource, nothing more is
            // bound.
            base.DataBind();
            
            if (this.DataSource == null)
                return;

            // Prefetch FK values for optimal performance.
            this.PreFetchForeignKeyValues();

	        // Setup the pagination controls.
	        BindPaginationControls();

            // Make sure we have a repeater to bind to.
            Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
            // Without the repeater there are no rows to bind, and the filters and labels are not
            // set either.
            if (rep == null) { return; }

            // Bind the repeater with the list of records to expand the UI.
            rep.DataSource = this.DataSource;
            // Binding the repeater creates one RepeaterItem per record. This is why item position
            // and DataSource index match in the loop below.
            rep.DataBind();

            // index walks DataSource and UIData alongside rep.Items.
            int index = 0;
            
            // Loop through all the repeated controls and bind each row to its record.
            foreach (RepeaterItem ri in rep.Items) {
			
                // Load the default row.
                JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)ri.FindControl("JobOpeningsTableControlRow");                
                // Each row control receives the record at the same position as its repeater item.
                recControl.DataSource = this.DataSource[index];
                
				
                // UIData may be shorter than DataSource, since only rebuilt or new rows have
                // entries. Rows past its end get no previous UI data.
                if (this.UIData.Count > index)
                    recControl.PreviousUIData = this.UIData[index];
                
                // Call to Bind to the Grid controls happens here...
                recControl.DataBind();
                // Make sure it is not in the deleted list.
                recControl.Visible = !this.InDeletedRecordIds(recControl);

                // Rows whose ids are in DeletedRecordIds were set invisible just above, so a
                // deferred delete hides them without removing them.
                index++;
            }


			// Call to Bind to the Table controls here...
            this.SetChildTableLabel();

            // The filter lists are rebuilt from the database on every bind, keeping the current
            // selection.
            this.SetDepartmentIDFilter();

            // The Set...Label methods called here are empty virtual hooks in this class. A
            // subclass can override them to fill the header labels.
            this.SetDepartmentIDLabel();

            this.SetDepartmentIDLabel1();

            this.SetDescriptionLabel();
   
            this.SetExpirationDateLabel();

            this.SetJobPositionFilter();

            this.SetJobPositionLabel();

            this.SetJobPositionLabel1();
            

            this.SetOpenDateLabel();
            // SetFormulaControls is called last, after the rows and labels are bound.
            this.SetFormulaControls();
        }

        // ************************************************************
        //  <summary>
        //    Sets any UI controls which use formulas to their value
        //  </summary>
        // ************************************************************
        public virtual void SetFormulaControls() {
        }

        // ************************************************************
        //  <summary>
        //    Prefetches the data for Foreign Key fields for reocrds being
        //    shown on this panel
        //  </summary>
        // ************************************************************
        public void PreFetchForeignKeyValues()
        {
            // Called from DataBind before the repeater binds rows. Without a data source there is
            // nothing to prefetch.
            if (this.DataSource == null)
                return;

            // The DepartmentID and JobPosition lookups for every record of the page are fetched in
            // one call per column through Page.PregetDfkaRecords.
            this.Page.PregetDfkaRecords(JobOpeningsTable.DepartmentID, this.DataSource);
            this.Page.PregetDfkaRecords(JobOpeningsTable.JobPosition, this.DataSource);
        }
        
        
        // ************************************************************
        //  <summary>
        //    Registers postbacks from export buttons with the page 
        //    manager to ensure exports work correctly
        //  </summary>
        // ************************************************************
        public virtual void RegisterPostback()
        {
            // Each export button is looked up by ID anywhere below this control and registered
            // with Page.RegisterPostBackTrigger. Control_PreRender calls this on every request.
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton"));
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton"));
        }
	



		/// <summary>
		/// The evaluator receives the record and this control as context. A null result becomes "".
		/// A non-null format is applied through BaseFormulaUtils.Format, and otherwise ToString is
		/// used.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) {
            FormulaEvaluator evaluator = new FormulaEvaluator();
            evaluator.DataSource = dataSourceForEvaluate;
            evaluator.CallingControl = this;                
            object evaluateResult = evaluator.Evaluate(formula);
            if (evaluateResult == null)
                return "";
                
            if (format != null)
                return BaseFormulaUtils.Format(evaluateResult, format);

            return evaluateResult.ToString();
        }
        
        /// <summary>
        /// Evaluates with no record and no format.
        /// </summary>
        public virtual string EvaluateFormula(string formula) {
            return EvaluateFormula(formula, null, null);
        }
        
        /// <summary>
        /// Evaluates against the given record, with no format.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }
        

		/// <summary>
		/// Clears both filter selections, restores the sort from session or else a default OrderBy,
		/// and returns to the first page. Unlike JobOpeningsResetButton_Click, it does not set
		/// DataChanged, so it does not by itself trigger a reload in PreRender.
		/// </summary>
		public virtual void ResetControl()
		{
			this.DepartmentIDFilter.ClearSelection();

			this.JobPositionFilter.ClearSelection();
        
            // The current sort is reset first and then replaced, either by the sort saved in
            // session or by a new default.
            this.CurrentSortOrder.Reset();
            if (this.InSession(this, "Order_By")) {
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            } else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            this.PageIndex = 0;
		}
        
        // ************************************************************
        //  <summary>
        //    Sets up the pagination UI
        //  </summary>
        // ************************************************************
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.

            // Bind the buttons for JobOpeningsTableControl pagination.
            this.JobOpeningsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            // Last and Next are disabled on the final page. With 3 pages and PageIndex 2 both are
            // off, and with PageIndex 1 both are on.
            this.JobOpeningsPagination.LastPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
            // With zero pages, PageIndex 0 does not equal TotalPages - 1 (-1), so the test above
            // would leave Last enabled. This check turns it off.
            if (this.TotalPages == 0) {
                this.JobOpeningsPagination.LastPage.Enabled = false;
            }
            this.JobOpeningsPagination.NextPage.Enabled = !(this.PageIndex == (this.TotalPages - 1));
            if (this.TotalPages == 0) {
                this.JobOpeningsPagination.NextPage.Enabled = false;
            }

            // First and Previous are off on the first page, including when there are no records at
            // all.
            this.JobOpeningsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

            // Set the pagination label.
            if(this.TotalPages > 0) {
                // The shown page number is 1-based, so PageIndex 0 shows "1". "0" appears only
                // when there are no pages.
                this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            } else {
                this.JobOpeningsPagination.CurrentPage.Text = "0";
            }

            // Set the page size.
            this.JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();

            // Set the total items.
            this.JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();

            // Set the total pages.
            this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        // ************************************************************
        //  <summary>
        //    Save all changes made in UI to the database
        //  </summary>
        // ************************************************************
        public virtual void SaveData()
        {
            // Save data for each record
            foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
            {
                // Delete if this is a deleted record
                if (InDeletedRecordIds(recControl))
                    recControl.Delete();

                // Otherwise save subtables and then the record itself
                else if (recControl.Visible)
                    recControl.SaveData();
            }

            // After saving, both flags make PreRender reload from the database. ResetData also
            // stops AddNewRecords from re-creating the posted new rows.
            this.DataChanged = true;
            this.ResetData = true;

            // Rows that were inserted are no longer new after the save. DeletedRecordIds is then
            // cleared, because the deferred deletions above have now been carried out.
            foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
            {
				//Reset the is new Flag
                recControl.IsNewRecord = false;
            }

            
            // Reset the deleted records
            DeletedRecordIds = null;
        }

        /// <summary>
        /// LoadData and every export use this method, so the table and the exported files follow
        /// the same sort.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
              return this.CurrentSortOrder;

        }
        
        private string _ParentSelectedKeyValue;
        public string ParentSelectedKeyValue
        {
            get { return _ParentSelectedKeyValue; }
            set { _ParentSelectedKeyValue = value; }
        }

        /// <summary>
        /// The InnerFilter of the JobOpeningsTable.Instance object is cleared before the clause is
        /// built, and the exports pass that same instance. Each filter adds an EqualsTo condition,
        /// joined with AND, only when MiscUtils.IsValueSelected reports a selection. With neither
        /// filter set, the clause has no conditions.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            JobApplication.Business.JobOpeningsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            if (MiscUtils.IsValueSelected(this.DepartmentIDFilter)) {
                // The department value is taken from the dropdown, with the value saved in session
                // as fallback.
                wc.iAND(BaseJobOpeningsTable.DepartmentID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.DepartmentIDFilter, this.GetFromSession(this.DepartmentIDFilter)), false, false);
            }
            if (MiscUtils.IsValueSelected(this.JobPositionFilter)) {
                wc.iAND(BaseJobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.JobPositionFilter, this.GetFromSession(this.JobPositionFilter)), false, false);
            }
            return wc;
        }

        /// <summary>
        /// Variant used on Ajax requests, which reads the filter values from session instead of the
        /// dropdowns. Each key is made of the session ID, the page path stored under
        /// "AppRelativeVirtualPath", and the filter name with "_Ajax". The values are written by
        /// SaveControlsToSession_Ajax.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            JobApplication.Business.JobOpeningsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            string tableName = (string) HttpContext.Current.Session["AppRelativeVirtualPath"];
            string searchFieldValue_DepartmentIDFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + tableName + "DepartmentIDFilter_Ajax"];
            if (MiscUtils.IsValueSelected(searchFieldValue_DepartmentIDFilter)) {
                wc.iAND(BaseJobOpeningsTable.DepartmentID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, searchFieldValue_DepartmentIDFilter, false, false);
            }
            string searchFieldValue_JobPositionFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + tableName + "JobPositionFilter_Ajax"];
            if (MiscUtils.IsValueSelected(searchFieldValue_JobPositionFilter)) {
                wc.iAND(BaseJobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, searchFieldValue_JobPositionFilter, false, false);
            }
            return wc;
        }

        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
        {
            // Match position of the typed prefix in the candidate, compared in upper case for the
            // current culture. The result is -1 when the prefix does not occur and 0 when the
            // candidate starts with it.
            int indexFound = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            string suggestion = null;
            bool found2 = false;
            bool found = false;

            // In words-starting mode, a match that is not at the very start counts only if it
            // follows a word separator. AutoTypeAheadWordSeparators is inserted into the pattern
            // unescaped, so it must itself be valid regex, such as a character class.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && indexFound != 0) {
                System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (regex1.IsMatch(resultItem)) {
                    indexFound = regex1.Match(resultItem).Index;
                    found2 = true;
                }
                // When the separator before the word is not a space, the match is moved back to
                // the start of the non-space run containing it. For example, "Sr.Engineer" with
                // prefix "eng" and separators "[.]" first finds "." at 2, then regex2 matches from
                // 0.
                if (resultItem[indexFound].ToString() != " ") {
                    System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (regex2.IsMatch(resultItem)) {
                        indexFound = regex2.Match(resultItem).Index;
                        found2 = true;
                    }
                }
            }
            // A suggestion is built only for a match at the start, a separator-led match, or
            // anywhere-in-string mode. Each display mode then cuts the candidate to at most
            // columnLength characters, marking cut ends with "...".
            if ((indexFound == 0 || found2) || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
                //**** Format and return the matched string ****//
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                    // In anywhere mode, the start moves back to the beginning of the word
                    // containing the match.
                    System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regex1.IsMatch(resultItem)) {
                        indexFound = regex1.Match(resultItem).Index;
                        found2 = true;
                    }
                    // If the text from the match onward fits, it is shown whole, with a leading
                    // "..." when text before it was dropped. Longer text is cut to exactly
                    // columnLength characters. At 0 that means columnLength - 3 characters plus
                    // "...". Otherwise it is "..." + (columnLength - 6) characters + "...".
                    // Example: length 50, column 20, match at 10 gives "..." plus 14 characters
                    // plus "...".
                    if ((resultItem.Length - indexFound) <= columnLength) {
                        if (indexFound == 0) {
                            suggestion = resultItem;
                        } else {
                            suggestion = "..." + resultItem.Substring(indexFound, resultItem.Length - indexFound);
                        }
                    } else if (indexFound == 0) {
                        suggestion = resultItem.Substring(indexFound, columnLength - 3) + "...";
                    } else {
                        suggestion = "..." + resultItem.Substring(indexFound, columnLength - 6) + "...";
                    }
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                    // This mode keeps the match near the middle of the shown window. Example:
                    // length 60, column 20, match at 30 falls to the last branch and shows "..." +
                    // characters 20 to 39 + "...".
                    int middleOfColumn = columnLength / 2;
                    if (resultItem.Length <= columnLength) {
                        suggestion = resultItem;
                    } else if ((indexFound + prefixText.Length) == columnLength) {
                        suggestion = resultItem.Substring(0, columnLength) + "...";
                    } else if ((resultItem.Length - indexFound) < middleOfColumn) {
                        suggestion = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    } else if (indexFound <= middleOfColumn) {
                        suggestion = resultItem.Substring(0, columnLength) + "...";
                    } else {
                        suggestion = "..." + resultItem.Substring((indexFound - middleOfColumn), columnLength) + "...";
                    }
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                    // Moves indexFound to the first whitespace after the match, i.e. the end
                    // of the matched word, or to the string end. Example: "Senior Software
                    // Engineer", match at 7, width 20: the space at 15 gives "Senior Software...".
                    System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(indexFound, 0), StringComparison.CurrentCultureIgnoreCase);
                    matchEnd = (matchEnd < 0) ? indexFound + 1 : matchEnd + prefixText.Length;
                    if (regex1.IsMatch(resultItem, matchEnd)) {
                        indexFound = regex1.Match(resultItem, matchEnd).Index;
                    } else {
                        indexFound = resultItem.Length;
                    }
                    // indexFound now marks where the shown text ends, so the branches below cut
                    // backward from it.
                    if (indexFound > resultItem.Length) {
                        indexFound = resultItem.Length;
                    }
                    // If the end falls within the width, the text up to it is shown, with "..."
                    // unless that is the whole string. Otherwise a window ending at indexFound is
                    // shown. For example, end 30 with width 20 shows "..." + 14 characters
                    // starting at 16 + "...".
                    if (indexFound <= columnLength) {
                        if (indexFound == resultItem.Length) {
                            suggestion = resultItem.Substring(0, indexFound);
                        } else{
                            suggestion = resultItem.Substring(0, indexFound) + "...";
                        } 
                    } else if (indexFound == resultItem.Length) {
                        suggestion = "..." + resultItem.Substring((indexFound) - (columnLength - 3), columnLength - 3);
                    } else {
                        suggestion = "..." + resultItem.Substring((indexFound) - (columnLength - 6), columnLength - 6) + "...";
                    }
                }
                // Position of the prefix inside the cut suggestion. The two newline searches below
                // start from here.
                int formatStart = suggestion.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
                System.Text.RegularExpressions.Regex regex3 = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int indexToTruncate = -1;
                
                // Searching forward, the first line break after the match ends the suggestion, and
                // a trailing "..." is kept if there was one.
                if (regex3.IsMatch(suggestion, formatStart)){
                    indexToTruncate = regex3.Match(suggestion, formatStart).Index;
                }
                if (indexToTruncate >-1){
                    if (suggestion.EndsWith("...")) {
                        suggestion = suggestion.Substring(0, indexToTruncate) + "...";
                    }else{
                        suggestion = suggestion.Substring(0, indexToTruncate) ;
                    }
                }
                // The RightToLeft regex, started at the match, finds the nearest line break before
                // it. Text up to and including that break is dropped, and a leading "..." is kept.
                // Together with the cut above, this leaves only the line holding the match.
                System.Text.RegularExpressions.Regex regexReverse = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft );

                int indexOfStart = -1;
                
                if (regexReverse.IsMatch(suggestion, formatStart)){
                    indexOfStart = regexReverse.Match(suggestion, formatStart).Index;
                }
                if (indexOfStart > -1){
                    if (suggestion.StartsWith("...")) {
                        suggestion = "..." + suggestion.Substring(indexOfStart + regexReverse.Match(suggestion, formatStart).Length);
                    } else {
                        suggestion = suggestion.Substring(indexOfStart + regexReverse.Match(suggestion, formatStart).Length);
                    }
                }
                
                // Suggestions are stored wrapped in double quotes, and an identical quoted entry
                // is not added twice. The method returns true only when it actually added an
                // entry, so a duplicate gives false.
                if ((suggestion != null) && !resultList.Contains("\"" + suggestion + "\"")) {
                    resultList.Add("\"" + suggestion + "\"");  
                    found = true;
                }
            }
            
            return found;
        }

        

        /// <summary>
        /// The PageSize used by LoadData is the value already set by the page-size button handler,
        /// view state or session. This method leaves it as it is.
        /// </summary>
        protected virtual void GetPageSize()
        {
            if (this.JobOpeningsPagination.PageSize.Text.Length > 0) {
            }
        }

        /// <summary>
        /// Adds new rows to the front of DataSource from two sources. Unless ResetData is set, rows
        /// still marked new and visible are rebuilt from their text boxes. Then AddNewRecord blank
        /// records are added. Matching UIData entries are prepended so the indexes stay aligned for
        /// DataBind.
        /// </summary>
        protected virtual void AddNewRecords()
        {
       
            ArrayList newRecordList = new ArrayList();
            System.Collections.Generic.List<System.Collections.Hashtable> newUIDataList = new System.Collections.Generic.List<System.Collections.Hashtable>();
        
            // Loop though all the record controls and if the record control
            // does not have a record set then create a record and
            // set it to the record control.
            if (!this.ResetData)
            {
                Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
                if (rep == null) {
                    return; 
                }

                foreach (RepeaterItem ri in rep.Items)
                {
                    // Load the record from the container.
                    JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)ri.FindControl("JobOpeningsTableControlRow");

                    // Add a new record to the list.
                    if (recControl.Visible && recControl.IsNewRecord)
                    {
                        JobOpeningsRecord rec = new JobOpeningsRecord();
                            // Empty text boxes leave the field unset, so Parse is called only for
                            // fields the user filled in. Parse converts the text to the type of
                            // the named column.
                            if (recControl.DepartmentID.Text != "") {
                              rec.Parse(recControl.DepartmentID.Text, JobOpeningsTable.DepartmentID);
                              }
                            if (recControl.Description.Text != "") {
                              rec.Parse(recControl.Description.Text, JobOpeningsTable.Description);
                              }
                            if (recControl.ExpirationDate.Text != "") {
                              rec.Parse(recControl.ExpirationDate.Text, JobOpeningsTable.ExpirationDate);
                              }
                            if (recControl.JobPosition.Text != "") {
                              rec.Parse(recControl.JobPosition.Text, JobOpeningsTable.JobPosition);
                              }
                            if (recControl.OpenDate.Text != "") {
                              rec.Parse(recControl.OpenDate.Text, JobOpeningsTable.OpenDate);
                              }


                        //Preserve UI Data
                        newUIDataList.Add(recControl.PreservedUIData());
                        

                        // Posted new rows are collected in repeater order, so they keep the order
                        // they had on screen.
                        newRecordList.Add(rec);
                    }
                }
            }
            
            // Add any new record to the list.
            for (int count = 1; count <= this.AddNewRecord; count++)
            {
                // Each blank record is inserted at position 0, so blank rows end up before the
                // rebuilt posted rows. For example, two posted new rows and AddNewRecord = 1 give
                // [blank, posted1, posted2, fetched...].
                newRecordList.Insert(0, new JobOpeningsRecord());
                newUIDataList.Insert(0, new System.Collections.Hashtable());
            }
            // The counter is cleared so the next LoadData does not add the same blank rows again.
            this.AddNewRecord = 0;

            // Finally , add any new records to the DataSource.
            if (newRecordList.Count > 0)
            {
                // Add the new records to the Datasource.
                ArrayList finalList = new ArrayList(this.DataSource);
                // DataSource is set by LoadData before this is called, and the new rows are placed
                // in front of those records.
                finalList.InsertRange(0, newRecordList);
            

                Type recType = typeof(JobOpeningsRecord);
                this.DataSource = (JobOpeningsRecord[])(finalList.ToArray(recType));
            }

            // UIData receives the same prepend, one entry per new row, so UIData[i] still belongs
            // to DataSource[i]. Blank rows get an empty Hashtable.
            if (newUIDataList.Count > 0)
                this.UIData.InsertRange(0, newUIDataList);
        }


        /// <summary>
        /// New rows have no database record yet, so there is nothing to mark for a later delete.
        /// The other ids are kept as a comma-separated list of bracketed values, for example
        /// "[3],[17]".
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
        /// Membership is tested by a substring search for the bracketed id. The brackets stop "[1]"
        /// from matching inside "[12]". An empty or null list means nothing is deleted.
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
        /// DeletedRecordIds is saved in view state and in session, so rows hidden by a deferred
        /// delete stay hidden across postbacks until SaveData or Refresh clears them.
        /// </summary>
        private string _DeletedRecordIds;
        public string DeletedRecordIds
        {
            get {  return _DeletedRecordIds; }
            set { _DeletedRecordIds = value; }
        }

        public virtual void SetChildTableLabel() {
        }

        public virtual void SetDepartmentIDLabel() {
        }

        public virtual void SetDepartmentIDLabel1() {
        }

        public virtual void SetDescriptionLabel() {
        }

        public virtual void SetExpirationDateLabel() {
        }

        public virtual void SetJobPositionLabel() {
        }

        public virtual void SetJobPositionLabel1() {
        }

        public virtual void SetOpenDateLabel() {
        }

        /// <summary>
        /// Rebuilds the department list with at most 500 entries. The current dropdown value, with
        /// session as fallback, is passed in so it can be reselected.
        /// </summary>
        public virtual void SetDepartmentIDFilter() {
            this.PopulateDepartmentIDFilter(MiscUtils.GetSelectedValue(DepartmentIDFilter, this.GetFromSession(DepartmentIDFilter)), 500);
        }

        /// <summary>
        /// Rebuilds the position list in the same way, with at most 500 entries.
        /// </summary>
        public virtual void SetJobPositionFilter() {
            this.PopulateJobPositionFilter(MiscUtils.GetSelectedValue(JobPositionFilter, this.GetFromSession(JobPositionFilter)), 500);
        }

        /// <summary>
        /// The list is cleared and rebuilt on every bind. It starts with an "All" entry whose value
        /// is "--ANY--", followed by department names sorted ascending, each carrying its ID0 as
        /// value. The query runs only when the clause from CreateWhereClause_DepartmentIDFilter has
        /// RunQuery set.
        /// </summary>
        protected virtual void PopulateDepartmentIDFilter(string selectedValue, int maxItems) {
            // Functionality for 'where clause' and 'order by' properties are handled in the CreateWhereClause_DepartmentIDFilter function in .cs file.
            // First, Clear the dropdownlist.
            DepartmentIDFilter.Items.Clear();
            WhereClause wc = this.CreateWhereClause_DepartmentIDFilter();

            OrderBy orderBy = new OrderBy(false,true);
                        orderBy.Add(JobApplication.Business.BaseDepartmentsTable.Name, OrderByItem.OrderDir.Asc);
                                DepartmentIDFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
            String maxItemValue = Page.GetResourceValue("Txt:Other", "JobApplication");

            DepartmentsRecord[] itemValues = null;
            if (wc.RunQuery) {
                int maxItemCount = 0;
                int pageIndex = 0;
                do {
                    itemValues = JobApplication.Business.BaseDepartmentsTable.GetRecords(wc, orderBy, pageIndex, maxItems);
                    foreach (DepartmentsRecord itemValue in itemValues) {
                        String value = null;
                        String text = null;
                        // Records without ID0 are skipped and do not count toward maxItems. A
                        // blank name falls back to the ID as display text.
                        if (itemValue.ID0Specified) {
                            value = itemValue.ID0.ToString();
                            text = itemValue.Format(JobApplication.Business.BaseDepartmentsTable.Name);
                            if (text == null || text.Trim() == "") {
                                text = value;
                            }
                            ListItem newItem = new ListItem(text, value);
                            // Entries past maxItems, and entries equal in both text and value to
                            // one already listed, are not added. They are still counted.
                            if (maxItemCount < maxItems && !DepartmentIDFilter.Items.Contains(newItem)) {
                                DepartmentIDFilter.Items.Add(newItem);
                            }
                            maxItemCount++;
                        }
                    }
                    // A further page is fetched only if the last page came back full and fewer
                    // than maxItems records were counted. With 500 and a full first page of IDs,
                    // that is one query. Selection is reapplied after the loop.
                    pageIndex++;
                } while (itemValues.Length == maxItems && maxItemCount < maxItems);
            }

            // And finally, set the selected filter
            MiscUtils.SetSelectedValue(DepartmentIDFilter, selectedValue);

        }

        /// <summary>
        /// Same as the department list, but reads positions ordered by Title. The value is ID0 and
        /// the text is the formatted Title, falling back to the ID.
        /// </summary>
        protected virtual void PopulateJobPositionFilter(string selectedValue, int maxItems) {
            // Functionality for 'where clause' and 'order by' properties are handled in the CreateWhereClause_JobPositionFilter function in .cs file.
            // First, Clear the dropdownlist.
            JobPositionFilter.Items.Clear();
            WhereClause wc = this.CreateWhereClause_JobPositionFilter();

            OrderBy orderBy = new OrderBy(false,true);
                        orderBy.Add(JobApplication.Business.BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
                                JobPositionFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
            String maxItemValue = Page.GetResourceValue("Txt:Other", "JobApplication");

            PositionsRecord[] itemValues = null;
            if (wc.RunQuery) {
                int maxItemCount = 0;
                int pageIndex = 0;
                do {
                    itemValues = JobApplication.Business.BasePositionsTable.GetRecords(wc, orderBy, pageIndex, maxItems);
                    foreach (PositionsRecord itemValue in itemValues) {
                        String value = null;
                        String text = null;
                        // As for departments, records without ID0 are skipped and blank titles
                        // fall back to the ID.
                        if (itemValue.ID0Specified) {
                            value = itemValue.ID0.ToString();
                            text = itemValue.Format(JobApplication.Business.BasePositionsTable.Title);
                            if (text == null || text.Trim() == "") {
                                text = value;
                            }
                            ListItem newItem = new ListItem(text, value);
                            if (maxItemCount < maxItems && !JobPositionFilter.Items.Contains(newItem)) {
                                JobPositionFilter.Items.Add(newItem);
                            }
                            maxItemCount++;
                        }
                    }
                    // Paging stops after a short page or once maxItems records are counted.
                    pageIndex++;
                } while (itemValues.Length == maxItems && maxItemCount < maxItems);
            }

            // And finally, set the selected filter
            MiscUtils.SetSelectedValue(JobPositionFilter, selectedValue);

        }

        /// <summary>
        /// Empty clause for the department list. A subclass can override it to limit which
        /// departments appear.
        /// </summary>
        public virtual WhereClause CreateWhereClause_DepartmentIDFilter()
        {
            WhereClause wc = new WhereClause();
            return wc;
        }

        /// <summary>
        /// Empty clause for the position list. A subclass can override it to limit which positions
        /// appear.
        /// </summary>
        public virtual WhereClause CreateWhereClause_JobPositionFilter()
        {
            WhereClause wc = new WhereClause();
            return wc;
        }      

        /// <summary>
        /// All click and filter handlers have already run by PreRender. The reload therefore sees
        /// their flags, and it happens once per request, inside a database transaction.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
              

              
                DbUtils.StartTransaction();
                

                // The export buttons are registered on every request, whether or not data is
                // reloaded.
                this.RegisterPostback();

                
                // A handler that failed sets ErrorOnPage, which suppresses the reload. Otherwise
                // data is reloaded on a page refresh, a data change or a reset, and left as bound
                // on other postbacks.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                    this.DataChanged || 
                    this.ResetData)) {
                    this.LoadData();
                    this.DataBind();
                }
              

            } catch (Exception ex) {
                // Errors during loading are shown as a script alert, and the transaction is ended
                // in finally whether or not loading failed.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }

        }

        
        /// <summary>
        /// Writes the state that Control_Init reads back on the next first request: both filter
        /// values, the sort as XML, page index, page size and deferred deletions.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            // Save filter controls to session.
            this.SaveToSession(this.DepartmentIDFilter, this.DepartmentIDFilter.SelectedValue);
            // A null sort order is not saved, so Init falls back to the default sort.
            this.SaveToSession(this.JobPositionFilter, this.JobPositionFilter.SelectedValue);


            // Save table control properties to the session.
            if (this.CurrentSortOrder != null)
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        // ************************************************************
        //  <summary>
        //    Save controls to temp session to work with Ajax
        //  </summary>
        // ************************************************************
        protected void SaveControlsToSession_Ajax()
        {
            // Save filter controls to session.
            this.SaveToSession("DepartmentIDFilter_Ajax", this.DepartmentIDFilter.SelectedValue);
            // These "_Ajax" values are refreshed on every Load, so Ajax searches see the selection
            // from the latest postback.
            this.SaveToSession("JobPositionFilter_Ajax", this.JobPositionFilter.SelectedValue);

            // The page path goes under a single session key shared by all pages. The Ajax overload
            // of CreateWhereClause uses it to build its keys.
            HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the keys written by SaveControlsToSession. Control_Init calls this after reading
        /// them, so saved state is applied once.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear filter controls from session.
            RemoveFromSession(this.DepartmentIDFilter);
            RemoveFromSession(this.JobPositionFilter);


            // Clear table properties from session.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        // ************************************************************
        //  <summary>
        //    Load saved view state from the ASPX file
        //  </summary>
        // ************************************************************
        protected override void LoadViewState(object savedState)
        {
            // View state, if present, overrides the sort, page index and page size set from
            // session during Init. A missing sort string gives the default OrderBy, while missing
            // page values leave the current ones.
            base.LoadViewState(savedState);
            string orderByStr = (string)ViewState["JobOpeningsTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0) {
                this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            } else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            // A missing entry sets DeletedRecordIds to null, meaning no deferred deletions.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];

        }

        /// <summary>
        /// The values must be put into ViewState before base.SaveViewState runs, or they would not
        /// be persisted with this request.
        /// </summary>
        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null) {
                ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return base.SaveViewState();
        }

        private int _PageSize;
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }
        
        private int _PageIndex;
        public int PageIndex
        {
            get { return _PageIndex; }
            set { _PageIndex = value; }
        }

        /// <summary>
        /// Page size must be set before TotalRecords, because the setter derives TotalPages from
        /// it. For example, 21 records at size 10 give ceiling(2.1) = 3 pages. With PageSize 0,
        /// TotalPages keeps its previous value.
        /// </summary>
        private int _TotalRecords;
        public int TotalRecords
        {
            get { return _TotalRecords; } 
            set { 
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                _TotalRecords = value; 
            }
        }
        
        private int _TotalPages;
        public int TotalPages
        {
            get { return _TotalPages; } 
            set { _TotalPages = value; }
        }
        
        /// <summary>
        /// Set by the last-page button. LoadData then jumps to TotalPages - 1 once the record count
        /// is known.
        /// </summary>
        private bool _DisplayLastPage;
        public bool DisplayLastPage
        {
            get { return _DisplayLastPage; }
            set { _DisplayLastPage = value; }
        }
        
        /// <summary>
        /// Set by the sort, filter, paging and reset handlers, and by saves and immediate deletes.
        /// It tells Control_PreRender to reload.
        /// </summary>
        private bool _DataChanged;
        public bool DataChanged
        {
            get { return _DataChanged; }
            set { _DataChanged = value; }
        }
        
        /// <summary>
        /// Set by saves, immediate deletes and Refresh. Besides forcing a reload, it stops
        /// AddNewRecords from re-creating posted new rows.
        /// </summary>
        private bool _ResetData;
        public bool ResetData
        {
            get { return _ResetData; }
            set { _ResetData = value; }
        }
        
        /// <summary>
        /// Number of blank rows to add on the next LoadData. A positive value also makes LoadData
        /// rebuild on-screen rows from posted values instead of querying.
        /// </summary>
        private int _AddNewRecord;
        public int AddNewRecord
        {
            get { return _AddNewRecord; }
            set { _AddNewRecord = value; }
        }
        
        private OrderBy _CurrentSortOrder;
        public OrderBy CurrentSortOrder
        {
            get { return _CurrentSortOrder; }
            set { _CurrentSortOrder = value; }
        }
        
        private JobOpeningsRecord[] _DataSource;
        public JobOpeningsRecord[] DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }

        /// <summary>
        /// One Hashtable of preserved UI values per row, in the same order as DataSource. LoadData
        /// and AddNewRecords fill it, and DataBind reads it by index.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>();
        public System.Collections.Generic.List<System.Collections.Hashtable> UIData
        {
            get { return _UIData; }
            set { _UIData = value; }
        }

        /// <summary>
        /// Each accessor searches the control tree by ID every time it is read. The cast fails at
        /// runtime if a control with that ID has a different type.
        /// </summary>
        public Literal ChildTableLabel { 
            get { return ((Literal)(MiscUtils.FindControlRecursively(this, "ChildTableLabel"))); }
        }

        public DropDownList DepartmentIDFilter { 
            get { return ((DropDownList)(MiscUtils.FindControlRecursively(this, "DepartmentIDFilter"))); }
        }

        public Literal DepartmentIDLabel { 
            get { return ((Literal)(MiscUtils.FindControlRecursively(this, "DepartmentIDLabel"))); }
        }

        public LinkButton DepartmentIDLabel1 { 
            get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "DepartmentIDLabel1"))); }
        }

        public Literal DescriptionLabel { 
            get { return ((Literal)(MiscUtils.FindControlRecursively(this, "DescriptionLabel"))); }
        }

        public LinkButton ExpirationDateLabel { 
            get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "ExpirationDateLabel"))); }
        }

        public ImageButton JobOpeningsDeleteButton { 
            get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton"))); }
        }

        public ImageButton JobOpeningsExportCSVButton { 
            get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton"))); }
        }

        public ImageButton JobOpeningsExportExcelButton { 
            get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton"))); }
        }

        public ImageButton JobOpeningsImportButton { 
            get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsImportButton"))); }
        }

        public IPagination JobOpeningsPagination { 
            get { return ((IPagination)(MiscUtils.FindControlRecursively(this, "JobOpeningsPagination"))); }
        }

        public ImageButton JobOpeningsPDFButton { 
            get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton"))); }
        }

        public ImageButton JobOpeningsRefreshButton { 
            get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsRefreshButton"))); }
        }

        public ImageButton JobOpeningsResetButton { 
            get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton"))); }
        }

        public Literal JobOpeningsTitle { 
            get { return ((Literal)(MiscUtils.FindControlRecursively(this, "JobOpeningsTitle"))); }
        }

        public CheckBox JobOpeningsToggleAll { 
            get { return ((CheckBox)(MiscUtils.FindControlRecursively(this, "JobOpeningsToggleAll"))); }
        }

        public ImageButton JobOpeningsWordButton { 
            get { return ((ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton"))); }
        }

        public DropDownList JobPositionFilter { 
            get { return ((DropDownList)(MiscUtils.FindControlRecursively(this, "JobPositionFilter"))); }
        }

        public Literal JobPositionLabel { 
            get { return ((Literal)(MiscUtils.FindControlRecursively(this, "JobPositionLabel"))); }
        }

        public LinkButton JobPositionLabel1 { 
            get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "JobPositionLabel1"))); }
        }

        public LinkButton OpenDateLabel { 
            get { return ((LinkButton)(MiscUtils.FindControlRecursively(this, "OpenDateLabel"))); }
        }



        /// <summary>
        /// Delegates to the page, passing this control so URL expressions can be resolved against
        /// the selected row.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            return Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }
        /// <summary>
        /// When the URL has parameters meant for this control, they are filled from the first
        /// checked row. If none is checked and the URL contains "{", the localized NoRecSelected
        /// message is thrown. Otherwise the record may be null.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                JobOpeningsTableControlRow recCtl = this.GetSelectedRecordControl();
                if (recCtl == null && url.IndexOf("{") >= 0)
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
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
		/// Position of the first checked row among all rows, counting hidden ones. Returns -1 when
		/// no row is checked.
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
        /// Returns the first checked row in repeater order, or null when none is checked.
        /// </summary>
        public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
        {
            JobOpeningsTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0)
            {
                //No record selected
				return null;
            }
            return selectedList[0];
        }

        /// <summary>
        /// Collects every row whose selection checkbox is checked, including rows that are hidden.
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

            return (JobOpeningsTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowJobOpeningsTableInTable.JobOpeningsTableControlRow")));
        }



        /// <summary>
        /// With deferDeletion, rows are only hidden and unchecked, and existing ones are recorded
        /// for SaveData to delete later. Otherwise each row is deleted at once and a reload is
        /// flagged. With no row checked, nothing happens and the localized error is thrown.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            JobOpeningsTableControlRow[] recordList = this.GetSelectedRecordControls();

            if (recordList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            

            foreach (JobOpeningsTableControlRow recCtl in recordList)
            {
                if (deferDeletion)
                {
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    recCtl.Visible = false;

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

        /// <summary>
        /// Returns the row controls in repeater order, or null when the repeater is not found.
        /// </summary>
        public JobOpeningsTableControlRow[] GetRecordControls()
        {
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");

            if (rep == null) {
                return null; 
            }

            foreach (RepeaterItem ri in rep.Items)
            {
                JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)ri.FindControl("JobOpeningsTableControlRow");
                recList.Add(recControl);
            }

            return (JobOpeningsTableControlRow[])(recList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowJobOpeningsTableInTable.JobOpeningsTableControlRow")));
        }

        

        /// <summary>
        /// Hides the base Page property with a typed one. Hosting this control on a page of another
        /// type makes the cast throw.
        /// </summary>
        public BaseApplicationPage Page { get { return ((BaseApplicationPage)base.Page); } }

        #region BaseJobOpeningsTableControl event functions.

        /// <summary>
        /// The index only changes here. The new page is fetched in PreRender.
        /// </summary>
        public virtual void JobOpeningsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                this.PageIndex = 0;
    
                this.DataChanged = true;


            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        /// <summary>
        /// The last index is not known until LoadData counts the records, so only DisplayLastPage
        /// is set.
        /// </summary>
        public virtual void JobOpeningsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                this.DisplayLastPage = true;
    
                this.DataChanged = true;


            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        /// <summary>
        /// There is no upper bound check here. LoadData clamps an index past the end to the last
        /// page.
        /// </summary>
        public virtual void JobOpeningsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                this.PageIndex = this.PageIndex + 1;
    
                this.DataChanged = true;


            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        /// <summary>
        /// Reads the page size and the 1-based page number typed into the pager. Non-numeric text
        /// throws FormatException, which the catch turns into an alert and ErrorOnPage, so
        /// PreRender skips the reload.
        /// </summary>
        public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
            try {
                this.DataChanged = true;

                this.PageSize = Convert.ToInt32( this.JobOpeningsPagination.PageSize.Text);

                this.PageIndex = Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;


            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        /// <summary>
        /// The index does not go below 0, and no reload is flagged when already on the first page.
        /// </summary>
        public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                if(this.PageIndex > 0)
                {
                    this.PageIndex = this.PageIndex - 1;
        
                    this.DataChanged = true;

                }


            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        /// <summary>
        /// A column already in the sort gets its direction reversed. Any other column replaces the
        /// whole sort, ascending. For example, sorting by OpenDate and then clicking the department
        /// header gives department ascending alone. Clicking it again gives descending.
        /// </summary>
        public virtual void DepartmentIDLabel1_Click(object sender, System.EventArgs args)
        {
            // Reverse the sort direction if sorting on the same column else Set sort to Ascending

            OrderByItem sortItem = this.CurrentSortOrder.Find(BaseJobOpeningsTable.DepartmentID);
            if (sortItem == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseJobOpeningsTable.DepartmentID, OrderByItem.OrderDir.Asc);
            } else {
                sortItem.Reverse();
            }

    
            this.DataChanged = true;
        }
        /// <summary>
        /// Same sort toggle, for ExpirationDate.
        /// </summary>
        public virtual void ExpirationDateLabel_Click(object sender, System.EventArgs args)
        {
            // Reverse the sort direction if sorting on the same column else Set sort to Ascending

            OrderByItem sortItem = this.CurrentSortOrder.Find(BaseJobOpeningsTable.ExpirationDate);
            if (sortItem == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseJobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
            } else {
                sortItem.Reverse();
            }

    
            this.DataChanged = true;
        }
        /// <summary>
        /// Same sort toggle, for JobPosition.
        /// </summary>
        public virtual void JobPositionLabel1_Click(object sender, System.EventArgs args)
        {
            // Reverse the sort direction if sorting on the same column else Set sort to Ascending

            OrderByItem sortItem = this.CurrentSortOrder.Find(BaseJobOpeningsTable.JobPosition);
            if (sortItem == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseJobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);
            } else {
                sortItem.Reverse();
            }

    
            this.DataChanged = true;
        }
        /// <summary>
        /// Same sort toggle, for OpenDate.
        /// </summary>
        public virtual void OpenDateLabel_Click(object sender, System.EventArgs args)
        {
            // Reverse the sort direction if sorting on the same column else Set sort to Ascending

            OrderByItem sortItem = this.CurrentSortOrder.Find(BaseJobOpeningsTable.OpenDate);
            if (sortItem == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseJobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
            } else {
                sortItem.Reverse();
            }

    
            this.DataChanged = true;
        }
        public virtual void JobOpeningsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                
              

                DbUtils.StartTransaction();
            
                // When Page.IsPageRefresh is true, no rows are deleted, but the transaction is
                // still committed. Otherwise checked rows are deleted at once.
                if(!this.Page.IsPageRefresh)
                {
                    this.DeleteSelectedRecords(false);
                }
                this.Page.CommitTransaction(sender);
                
              

            } catch (Exception ex) {
                // Any failure rolls back the deletes, shows the message as an alert and sets
                // ErrorOnPage so PreRender does not reload.
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }
        public virtual void JobOpeningsExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                
              

                DbUtils.StartTransaction();
            
                WhereClause wcExport = null;
                // The export uses the same where clause and sort as the table, but no page index
                // or page size.
                wcExport = CreateWhereClause();
                OrderBy orderByCSV = null;
                orderByCSV = CreateOrderBy();
                BaseColumn[] columns =  {
                     JobOpeningsTable.JobPosition, 
                     JobOpeningsTable.OpenDate, 
                     JobOpeningsTable.ExpirationDate, 
                     JobOpeningsTable.Description, 
                     JobOpeningsTable.DepartmentID, 
                     null};
                // The exporter writes its output straight to the page response. Errors roll back
                // and show an alert.
                ExportDataToCSV exp = new ExportDataToCSV(JobApplication.Business.JobOpeningsTable.Instance, wcExport, orderByCSV, columns);
                exp.Export(this.Page.Response);
                this.Page.CommitTransaction(sender);
                
              

            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }
        public virtual void JobOpeningsExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                
              

                DbUtils.StartTransaction();
            
                WhereClause wcExport = null;
                wcExport = CreateWhereClause();
                OrderBy orderByExcel = null;
                orderByExcel = CreateOrderBy();

                // Same filters and sort as the table. Each column is added with an Excel format
                // name, with the two dates as "Short Date".
                ExportDataToExcel exp = new ExportDataToExcel(JobApplication.Business.JobOpeningsTable.Instance, wcExport, orderByExcel);
                exp.AddColumn(new ExcelColumn(JobOpeningsTable.JobPosition, "Default"));
                exp.AddColumn(new ExcelColumn(JobOpeningsTable.OpenDate, "Short Date"));
                exp.AddColumn(new ExcelColumn(JobOpeningsTable.ExpirationDate, "Short Date"));
                exp.AddColumn(new ExcelColumn(JobOpeningsTable.Description, "Default"));
                exp.AddColumn(new ExcelColumn(JobOpeningsTable.DepartmentID, "Default"));
                exp.Export(this.Page.Response);
                this.Page.CommitTransaction(sender);
                
              

            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }
        public virtual void JobOpeningsImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                
              

                DbUtils.StartTransaction();
            
                // The click only opens and commits a transaction. The import itself is handled by
                // the window opened from the onClick script.
                this.Page.CommitTransaction(sender);
                
              

            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }
        public virtual void JobOpeningsPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                
              

                DbUtils.StartTransaction();
            
                ReportTools.ReportCreator.PDFReport pdfReport = new ReportTools.ReportCreator.PDFReport();
                // The layout file is resolved with Server.MapPath relative to the current page.
                pdfReport.SpecificReportFileName = Page.Server.MapPath("ShowJobOpeningsTableInTable.JobOpeningsPDFButton.report");

                pdfReport.Title = "JobOpenings";

                pdfReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.JobPosition.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobPosition}", ReportTools.Shared.ReportEnum.Align.Left, 28);

                pdfReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.OpenDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${OpenDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);

                pdfReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ExpirationDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);

                pdfReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Description}", ReportTools.Shared.ReportEnum.Align.Left, 30);

                pdfReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.DepartmentID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DepartmentID}", ReportTools.Shared.ReportEnum.Align.Left, 30);
                // Records are read in chunks of 5000 rows to fill the report.
                int pageSize = 5000;
                int itemsDisplayed = 0;
                pdfReport.Page = this.Page.GetResourceValue("Txt:Page", "JobApplication"); 
                pdfReport.ApplicationPath =  Page.MapPath(Page.Request.ApplicationPath);
                JobApplication.Business.JobOpeningsRecord rec = null;
                BaseColumn[] selectColumns = JobApplication.Business.BaseJobOpeningsTable.GetColumns();
            
                WhereClause wc = null;
                wc = CreateWhereClause();
                OrderBy orderBy = CreateOrderBy();
                int pageNumber = 0;
                // The total row count bounds the loop below.
                int totalRowCount = JobApplication.Business.BaseJobOpeningsTable.GetRecordCount(wc);
                JobOpeningsRecord[] recList = null;
                do {
                    recList = JobApplication.Business.BaseJobOpeningsTable.GetRecords(wc, orderBy, pageNumber, pageSize);
                    // A chunk is written only if it has rows and the clause allows querying.
                    if (recList != null && recList.Length > 0 && wc.RunQuery) {
                        foreach (JobOpeningsRecord rec_loopVariable in recList) {
                            rec = rec_loopVariable; 
                            pdfReport.AddData("${JobPosition}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.JobPosition), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            pdfReport.AddData("${OpenDate}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.OpenDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            pdfReport.AddData("${ExpirationDate}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            pdfReport.AddData("${Description}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            pdfReport.AddData("${DepartmentID}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.DepartmentID), ReportTools.Shared.ReportEnum.Align.Left);
                            pdfReport.WriteRow();
                        }
                        // Example: 12000 matching rows are read as pages 0, 1 and 2 with 5000,
                        // 5000 and 2000 rows. The loop stops when itemsDisplayed reaches 12000, or
                        // earlier on an empty page.
                        pageNumber++;
                        itemsDisplayed += recList.Length;
                    }
                } while (recList != null && recList.Length > 0 && itemsDisplayed < totalRowCount && wc.RunQuery);
                
                pdfReport.Close();
                // The finished report bytes are sent as an attachment named from Title, here
                // "JobOpenings.pdf".
                NetUtils.WriteResponseBinaryAttachment(this.Page.Response, pdfReport.Title + ".pdf", pdfReport.ReportInByteArray, 0, true);
                
                this.Page.CommitTransaction(sender);
                
              

            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }
        public virtual void JobOpeningsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // The table control is found on the page by ID. Setting ResetData forces a reload
                // in PreRender.
                JobOpeningsTableControl ctl = (JobOpeningsTableControl)(this.Page.FindControlRecursively("JobOpeningsTableControl"));
                ctl.ResetData = true;
                ctl.RemoveFromSession(ctl, "DeletedRecordIds");
        
                // Deferred deletions are dropped from both session and the property, so hidden
                // rows come back unchanged.
                ctl.DeletedRecordIds = null;


            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        public virtual void JobOpeningsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                // Filters and sort are cleared as in ResetControl, but PageIndex is kept, and
                // DataChanged is set so PreRender reloads.
                this.DepartmentIDFilter.ClearSelection();

                this.JobPositionFilter.ClearSelection();
        
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By")) {
                    this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
                } else {
                    this.CurrentSortOrder = new OrderBy(true, true);
                }
    
                this.DataChanged = true;


            } catch (Exception ex) {
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        public virtual void JobOpeningsWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try {
                
              

                DbUtils.StartTransaction();
            
                // Built like the PDF export, with the same columns and widths, the same 5000-row
                // chunks and the same stopping rule.
                ReportTools.ReportCreator.WordReport wordReport = new ReportTools.ReportCreator.WordReport();
                wordReport.SpecificReportFileName = Page.Server.MapPath("ShowJobOpeningsTableInTable.JobOpeningsWordButton.word");

                wordReport.Title = "JobOpenings";

                wordReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.JobPosition.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobPosition}", ReportTools.Shared.ReportEnum.Align.Left, 28);

                wordReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.OpenDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${OpenDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);

                wordReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ExpirationDate}", ReportTools.Shared.ReportEnum.Align.Left, 20);

                wordReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Description}", ReportTools.Shared.ReportEnum.Align.Left, 30);

                wordReport.AddColumn(JobApplication.Business.BaseJobOpeningsTable.DepartmentID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DepartmentID}", ReportTools.Shared.ReportEnum.Align.Left, 30);
                JobApplication.Business.JobOpeningsRecord rec = null;
                WhereClause wc = null;
                wc = CreateWhereClause();
                OrderBy orderByWord = CreateOrderBy();
                int pageSize = 5000;
                int pageNumber = 0;
                int itemsDisplayed = 0;
                int totalRowCount = JobApplication.Business.BaseJobOpeningsTable.GetRecordCount(wc);
                wordReport.Page = this.Page.GetResourceValue("Txt:Page", "JobApplication"); 
                wordReport.ApplicationPath =  Page.MapPath(Page.Request.ApplicationPath);
                BaseColumn[] selectColumns = JobApplication.Business.BaseJobOpeningsTable.GetColumns();
                JobOpeningsRecord[] recList = null;
                do {
                    // The same chunked read as the PDF export: stop on an empty chunk, once the
                    // count is reached, or when RunQuery is false.
                    recList = JobApplication.Business.BaseJobOpeningsTable.GetRecords(wc, orderByWord, pageNumber, pageSize);
                    if (recList != null && recList.Length > 0 && wc.RunQuery) {
                        foreach (JobOpeningsRecord rec_loopVariable in recList) {
                            rec = rec_loopVariable; 
                            wordReport.AddData("${JobPosition}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.JobPosition), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            wordReport.AddData("${OpenDate}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.OpenDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            wordReport.AddData("${ExpirationDate}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            wordReport.AddData("${Description}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            wordReport.AddData("${DepartmentID}", rec.Format(JobApplication.Business.BaseJobOpeningsTable.DepartmentID), ReportTools.Shared.ReportEnum.Align.Left);
                            wordReport.WriteRow();
                        }
                        pageNumber++;
                        itemsDisplayed += recList.Length;
                    }
                } while (recList != null && recList.Length > 0 && itemsDisplayed < totalRowCount && wc.RunQuery);
                
                wordReport.save();
                // save() finishes the document before its bytes are sent as "JobOpenings.doc".
                NetUtils.WriteResponseBinaryAttachment(this.Page.Response, wordReport.Title + ".doc", wordReport.ReportInByteArray, 0, true);
                
                this.Page.CommitTransaction(sender);
                
              

            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }
        /// <summary>
        /// Only flags the change. The reload uses the newly selected value in CreateWhereClause.
        /// </summary>
        protected virtual void DepartmentIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            this.DataChanged = true;
        }
        /// <summary>
        /// Only flags the change for the position filter. The reload happens in PreRender.
        /// </summary>
        protected virtual void JobPositionFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            this.DataChanged = true;
        }

        
        #endregion
        
        
    }

}
