/*
 * Shows a paged, sortable grid of job-opening records for the department record on the same page,
 * filtering rows by that department's ID. The ASP.NET lifecycle drives it: Init restores sort
 * order, page size and page index from session and then clears them, Load wires the header and
 * button handlers, and PreRender reloads and rebinds only when a handler has set DataChanged or
 * ResetData, or the page reports a refresh. LoadData builds the where clause, record count,
 * clamped page index and record array, and DataBind pushes that array into the repeater rows along
 * with each row's preserved UI state. Sort order, page position and pending deletions survive
 * postbacks in ViewState, and the export buttons stream CSV, Excel, PDF or Word files built from
 * the same filter and sort inside a transaction.
 */
#region "Imports"

using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using ReportTools.Shared;
using JobApplication.Business;

using JobApplication.UI;


#endregion

namespace JobApplication.UI.Controls.ShowDepartments
{
	#region Section 1: Class Declaration, Event Handlers, Page Event Handlers, and Event Raisers

	// Base class for the JobOpeningsTableControl control on the ShowDepartments page.
	// Do not modify this class. Instead override any method in JobOpeningsTableControl.
	public class BaseJobOpeningsTableControl : BaseApplicationTableControl
	{
        // To customize, override this value in JobOpeningsTableControl.
        private string parentSelectedKeyValue;


        /// <summary>
        /// Subscribing here means every instance, including subclasses, gets the three lifecycle
        /// handlers; because the handlers are virtual, a subclass can replace their bodies without
        /// subscribing again.
        /// </summary>
        public BaseJobOpeningsTableControl()
		{
			Init += new EventHandler(Control_Init);
			Load += new EventHandler(Control_Load);
			PreRender += new EventHandler(Control_PreRender);
		}

		/// <summary>
		/// Falls back to a default OrderBy, a page size of 10 and page index 0 when nothing was
		/// saved. On postbacks, LoadViewState runs after Init, so the values restored there replace
		/// the ones set here.
		/// </summary>
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			if (InSession(this, "Order_By")) {
				this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
			} else {
				this.CurrentSortOrder = new OrderBy(true, true);
			}
			this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
			this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

			// Clearing right after reading makes saved session state apply to a single load only;
			// a later request without a fresh save starts from the defaults.
			this.ClearControlsFromSession();
		}




		/// <summary>
		/// Delegates are not kept between requests, so every handler is attached again on each
		/// Load, before ASP.NET raises the postback events that use them.
		/// </summary>
		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
			// Show confirmation message on Click
			this.SaveControlsToSession_Ajax();
			// Returning the result of confirm from onClick cancels the postback when the user
			// declines, so the server-side delete handler only runs after confirmation.
			this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
			this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
			this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
			this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
			this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
			this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);
			this.ExpirationDateLabel.Click += new EventHandler(ExpirationDateLabel_Click);
			this.JobPositionLabel1.Click += new EventHandler(JobPositionLabel1_Click);
			this.OpenDateLabel1.Click += new EventHandler(OpenDateLabel1_Click);
			this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(JobOpeningsDeleteButton_Click);
			this.JobOpeningsExportCSVButton.Click += new ImageClickEventHandler(JobOpeningsExportCSVButton_Click);
			this.JobOpeningsExportExcelButton.Click += new ImageClickEventHandler(JobOpeningsExportExcelButton_Click);
			this.JobOpeningsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=JobOpenings";
			// Opens the import page in a centred popup and returns false, so the button does not
			// navigate itself. Centring subtracts the window size from the screen's available size
			// and halves it; for example, an available height of 1080 gives a top of (1080-500)/2
			// = 290.
			this.JobOpeningsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(this.JobOpeningsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
			this.JobOpeningsImportButton.Click += new ImageClickEventHandler(JobOpeningsImportButton_Click);
			this.JobOpeningsPDFButton.Click += new ImageClickEventHandler(JobOpeningsPDFButton_Click);
			this.JobOpeningsRefreshButton.Click += new ImageClickEventHandler(JobOpeningsRefreshButton_Click);
			this.JobOpeningsResetButton.Click += new ImageClickEventHandler(JobOpeningsResetButton_Click);
			this.JobOpeningsWordButton.Click += new ImageClickEventHandler(JobOpeningsWordButton_Click);
		}

		/// <summary>
		/// Fills DataSource for the current page. It calls CreateWhereClause, then CreateOrderBy,
		/// then sets TotalRecords, which also recomputes TotalPages. Next it clamps PageIndex and
		/// fetches one page. When AddNewRecord is pending it reuses the rows already on screen
		/// instead of querying. It always finishes through AddNewRecords, so any blank or unsaved
		/// new rows are placed at the top.
		/// </summary>
		public virtual void LoadData()
		{
			try {
				WhereClause wc = this.CreateWhereClause();
				// RunQuery is false when no department record is available; the grid then becomes
				// empty without any database call, but AddNewRecords still runs so requested blank
				// rows can appear.
				if (wc != null && ! wc.RunQuery) {
					// Initialize an empty array of records
					ArrayList alist = new ArrayList(0);
					Type recType = typeof(JobOpeningsRecord);
					this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));
					AddNewRecords();
					return ;
				}

				OrderBy orderBy = this.CreateOrderBy();
				GetPageSize();

				this.TotalRecords = JobOpeningsTable.GetRecordCount(wc);
				// Example: 23 records with a page size of 10 gives 3 pages. A PageIndex of 5, or a
				// pending last-page request, becomes 2, and a negative index or zero pages becomes
				// 0.
				if (this.TotalPages <= 0 || this.PageIndex < 0) {
					this.PageIndex = 0;
				}
				else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
					this.PageIndex = this.TotalPages - 1;
				}

				if (this.TotalRecords <= 0) {
					// No records matched
					ArrayList alist = new ArrayList(0);
					Type recType = typeof(JobOpeningsRecord);
					this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));
				}
				else {
					// Adding rows skips the query: each existing row re-reads its record and
					// current UI values, and its preserved UI data goes into UIData in the same
					// order. This keeps edits in progress. New rows are left out here because
					// AddNewRecords collects them separately.
					if (AddNewRecord > 0) {
						// there is a request to add one or more records to the datasource.
						ArrayList alist = new ArrayList(0);
						foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls()) {
							if (! recControl.IsNewRecord) {
								recControl.DataSource = recControl.GetRecord();
								recControl.GetUIData();
								alist.Add(recControl.DataSource);
							UIData.Add(recControl.PreservedUIData());
							}
						}

						Type recType = typeof(JobOpeningsRecord);
						this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));
					}
					else {
						// Load all the data;
						this.DataSource = JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
					}
				}

				AddNewRecords();

				// Unticks the header select-all box so it does not stay checked against a freshly
				// loaded set of rows.
				JobOpeningsToggleAll.Checked = false;
			}
			catch (Exception ex) {
				// The rethrown exception combines the outer and inner messages. Its inner
				// exception is the original's inner exception, not the original exception itself.
				string msg = ex.Message;
				if (ex.InnerException != null) {
					msg += " InnerException: " + ex.InnerException.Message;
				}
				throw new Exception(msg, ex.InnerException);
			}
		}

		/// <summary>
		/// Calls the base first and returns early when LoadData has not produced a data source.
		/// Otherwise it fetches JobPosition lookups, then pagination, then binds the repeater. Then
		/// it gives each row the record at the same position, so repeater items, DataSource and
		/// UIData must stay aligned by index. Finally it runs the header and formula hooks.
		/// </summary>
		public override void DataBind()
		{
			base.DataBind();

			if (DataSource == null) {
				return ;
			}

			this.PreFetchForeignKeyValues();

			// Setup the pagination controls.
			BindPaginationControls();

			// Bind the repeater with the list of records to expand the UI.
			System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("JobOpeningsTableControlRepeater"));
			// Without the repeater template nothing is bound, and the label and formula hooks
			// below are skipped as well.
			if (rep == null) {
				return;
			}

			rep.DataSource = this.DataSource;
			rep.DataBind();

			int index = 0;
			foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items) {
				// Loop through all rows in the table, set its DataSource and call DataBind().
				JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));

				recControl.DataSource = this.DataSource[index];
				// Pass the previous UI state of the row
				if (UIData.Count > index) {
					recControl.PreviousUIData = (Hashtable)UIData[index];
				}
				recControl.DataBind();
				// Rows whose IDs are listed in DeletedRecordIds are hidden instead of dropped, so
				// a deferred deletion stays hidden across reloads until SaveData removes the
				// record.
				recControl.Visible = ! InDeletedRecordIds(recControl);
				index++;
			}

			this.SetDescriptionLabel();
			this.SetExpirationDateLabel();
			this.SetJobPositionLabel1();
			this.SetOpenDateLabel1();

			SetFormulaControls();
		}

		/// <summary>
		/// An empty hook, called last in DataBind after every row and header label is bound.
		/// </summary>
		public virtual void SetFormulaControls()
		{
		}

		/// <summary>
		/// Passes the JobPosition column and the whole page of records to the page's
		/// PregetDfkaRecords in one call, before any row binds.
		/// </summary>
		public void PreFetchForeignKeyValues() {
			if (this.DataSource == null) {
				return;
			}
			Page.PregetDfkaRecords(JobOpeningsTable.JobPosition, this.DataSource);
		}


		// To customize, override this method in JobOpeningsTableControl.
		public virtual void RegisterPostback()
		{
			// Register the export buttons as Post Back button.
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton"));
			// The four export handlers write a file directly into the response, so each export
			// button is registered as a full postback trigger; this runs on every PreRender.
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton"));
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton"));
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton"));
		}

		/// <summary>
		/// Runs the formula against the given record, with this control as the calling context. A
		/// null result gives an empty string, a non-null format goes through
		/// BaseFormulaUtils.Format, and anything else uses ToString. The two overloads below pass
		/// null for the missing record or format.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) {
			FormulaEvaluator e = new FormulaEvaluator();
			e.DataSource = dataSourceForEvaluate;
			e.CallingControl = this;
			object result = e.Evaluate(formula);
			if (result == null) {
				return "";
			}
			if (format != null) {
				return JobApplication.Data.BaseFormulaUtils.Format(result, format);
			}

			return result.ToString();
		}

		public virtual string EvaluateFormula(string formula) {
			return this.EvaluateFormula(formula, null, null);
		}

		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
			return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
		}

	#endregion

	#region Section 3: Public Methods

		// To customize, override this method in JobOpeningsTableControl.
		public virtual void ResetControl()
		{
			// Discards the current sort, then reloads it from session when an Order_By entry
			// exists or uses the default, and returns to the first page.
			this.CurrentSortOrder.Reset();
			if (InSession(this, "Order_By")) {
				this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
			} else {
				this.CurrentSortOrder = new OrderBy(true, true);
			}
			this.PageIndex = 0;
		}

		/// <summary>
		/// Example: PageIndex 0 of 3 pages disables First and Previous, enables Next and Last, and
		/// shows "1". With zero pages, PageIndex 0 is not equal to TotalPages-1 (-1), so the
		/// explicit checks are what disable Next and Last, and the current page shows "0".
		/// </summary>
		protected virtual void BindPaginationControls()
		{
			// Setup the pagination controls

			// Bind the buttons for JobOpeningsTableControl pagination.
			JobOpeningsPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
			JobOpeningsPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
			if (this.TotalPages == 0) {
				JobOpeningsPagination.LastPage.Enabled = false;
			}
			JobOpeningsPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
			if (this.TotalPages == 0) {
				JobOpeningsPagination.NextPage.Enabled = false;
			}

			JobOpeningsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
			if (this.TotalPages > 0) {
				JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
			} else {
				JobOpeningsPagination.CurrentPage.Text = "0";
			}

			JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();
			JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();
			JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
		}

		/// <summary>
		/// Each row is either deleted (when its ID is in DeletedRecordIds) or saved (when visible).
		/// Hidden rows that are not in the list, such as new rows removed with deferred deletion,
		/// are neither saved nor deleted.
		/// </summary>
		public virtual void SaveData()
		{
			// 1. Load the existing record from the database. Since we save the record and not the table, this will ensure 
			// 		that all the fields are saved as they are, even the ones not on the UI.
			foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls()) {
				if (this.InDeletedRecordIds(recCtl)) {
					recCtl.Delete();
				}
				else {
					if (recCtl.Visible) {
						recCtl.SaveData();
					}
				}
			}

			// 2. Refresh the data so that any filter shows the new changes to the records.
			this.DataChanged = true;
			// Both flags make PreRender reload from the database. ResetData also stops
			// AddNewRecords from carrying the just-saved new rows over as unsaved copies.
			this.ResetData = true;

			// 3. Set IsNewRecord to false for all the JobOpeningsTableControlRow records.
			foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls()) {
				// Once saved, rows no longer count as new, so AddNewRecords will not collect them
				// again as unsaved input.
				recCtl.IsNewRecord = false;
			}

			// Emptying the list ensures the same records are not deleted or hidden again on the
			// next save or bind.
			this.DeletedRecordIds = null;
		}


		// To customize, override this method in JobOpeningsTableControl.
		public virtual OrderBy CreateOrderBy()
		{
			// Returns the live CurrentSortOrder object, so header clicks that change it also
			// change what later queries and exports use.
			return this.CurrentSortOrder;
		}

		public string ParentSelectedKeyValue {
			get {
				return this.parentSelectedKeyValue;
			}
			set {
				this.parentSelectedKeyValue = value;
			}
		}

		// To customize, override this method in JobOpeningsTableControl.
		public virtual WhereClause CreateWhereClause()
		{
			// Clears any InnerFilter on the shared table instance before building a new clause. It
			// then finds the department record control anywhere on the page. With a record, it
			// filters DepartmentID to that record's ID0. With no control or no record, it sets
			// RunQuery to false so LoadData and the exports skip the query.
			JobOpeningsTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
			// CreateWhereClause() Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User selected search criteria.
			// 3. User selected filter criteria.

			KeyValue tempLoadAllColumns = new KeyValue();
			DepartmentsRecordControl recControl = this.Page.FindControlRecursively("DepartmentsRecordControl") as DepartmentsRecordControl;
			if (recControl != null && null != recControl.GetRecord()) {
				wc.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, ((BaseDepartmentsRecord)recControl.GetRecord()).ID0.ToString());
				tempLoadAllColumns.AddElement(JobOpeningsTable.DepartmentID.InternalName, ((BaseDepartmentsRecord)recControl.GetRecord()).ID0.ToString());
			}
			else {
				wc.RunQuery = false;
				return wc;
			}

			// Stores the department key as XML under a fixed session key for the four-argument
			// overload to read. This happens only on the success path, so a missing record leaves
			// the previous value in place.
			HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] = tempLoadAllColumns.ToXmlString();

			return wc;
		}

		// To customize, override this method in JobOpeningsTableControl.
		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
		{
			// Rebuilds the department filter only from the XML that the parameterless overload
			// saved in session. If that entry is missing or not a key, the clause has no
			// department condition, and RunQuery is never set false here.
			JobOpeningsTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
			// CreateWhereClause() Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User selected search criteria.
			// 3. User selected filter criteria.

			string currentApplicationPath = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
			string sTableControlClause = HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] as string;
			if (sTableControlClause != null && KeyValue.IsXmlKey(sTableControlClause)) {
				// LoadAllColumns xml
				KeyValue tempLoadAllColumns = KeyValue.XmlToKey(sTableControlClause);
				if (tempLoadAllColumns != null && tempLoadAllColumns.ContainsColumn(JobOpeningsTable.DepartmentID)) {
					wc.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, tempLoadAllColumns.GetColumnValue(JobOpeningsTable.DepartmentID).ToString());
				}
			}
			return wc;
		}

		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
		{
			// Matching is case-insensitive: both strings are upper-cased in the current culture.
			// The result is -1 when the prefix does not occur in the item.
			int indexOfPrefixText = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
			string autoSuggestResult = null;
			bool hasMatchInWord = false;
			bool hasMatchInResult = false;

			// In word-start mode, when the item does not begin with the prefix, this looks for a
			// separator followed by the prefix. The separator text is inserted into the regex
			// unescaped, so it must itself be a valid pattern. Example: separators "[ ,]" and
			// prefix "ab" in "x, abc" match " ab" at index 2. Because index 2 is a space, the \S*
			// variant below is skipped.
			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && (indexOfPrefixText != 0)) {
				System.Text.RegularExpressions.Regex newLine = new System.Text.RegularExpressions.Regex((string)AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (newLine.IsMatch(resultItem)) {
					indexOfPrefixText = newLine.Match(resultItem).Index;
					hasMatchInWord = true;
				}

				if (!resultItem[indexOfPrefixText].ToString().Equals(" ")) {
					System.Text.RegularExpressions.Regex newLine2 = new System.Text.RegularExpressions.Regex(@"\S*" + (string)AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (newLine2.IsMatch(resultItem)) {
						indexOfPrefixText = newLine2.Match(resultItem).Index;
						hasMatchInWord = true;
					}
				}
			}

			// Formats the item only when the prefix is at the start, a word match was found, or
			// any position is allowed. AutoTypeAheadDisplayFoundText then decides which part of
			// the item fills the columnLength-character window.
			if ((indexOfPrefixText == 0) || hasMatchInWord || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") ) {
				// Shows text from the start of the matched word. Example: "alpha bravo charlie",
				// prefix "bra" in anywhere mode, columnLength 10 gives index 6. Thirteen
				// characters remain, which exceeds 10, so the result is "..." plus Substring(6,4)
				// plus "...", that is "...brav...", ten characters in all.
				if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring") ) {
					System.Text.RegularExpressions.Regex newLine = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
						if (newLine.IsMatch(resultItem)) {
							indexOfPrefixText = newLine.Match(resultItem).Index;
							hasMatchInWord = true;
						}
					}

					if (resultItem.Length - indexOfPrefixText <= columnLength)
					{
						if (indexOfPrefixText == 0) {
							autoSuggestResult = resultItem;
						}
						else {
							autoSuggestResult = "..." + resultItem.Substring(indexOfPrefixText, (resultItem.Length - indexOfPrefixText));
						}
					}
					else if (indexOfPrefixText == 0) {
						autoSuggestResult = resultItem.Substring(indexOfPrefixText, (int)(columnLength - 3)) + "...";
					}
					else {
						autoSuggestResult = "..." + resultItem.Substring(indexOfPrefixText, (int)(columnLength - 6)) + "...";
					}
				} else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
					int half = (int)(columnLength / 2);

					if (resultItem.Length <= columnLength) {
						autoSuggestResult = resultItem;
					}
					else if (((indexOfPrefixText + prefixText.Length) == columnLength)) {
						autoSuggestResult = resultItem.Substring(0, columnLength) + "...";
					}
					else if ((resultItem.Length - indexOfPrefixText) < half) {
						autoSuggestResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
					}
					else if (indexOfPrefixText <= half) {
						autoSuggestResult = resultItem.Substring(0, columnLength) + "...";
					}
					else {
						autoSuggestResult = "..." + resultItem.Substring(indexOfPrefixText - half, columnLength) + "...";
					}
				} else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring") ) {
					System.Text.RegularExpressions.Regex space = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

					int matchEnd = resultItem.IndexOf(prefixText, Math.Max(indexOfPrefixText, 0), StringComparison.CurrentCultureIgnoreCase);
					matchEnd = (matchEnd < 0) ? indexOfPrefixText + 1 : matchEnd + prefixText.Length;
					if (space.IsMatch(resultItem, matchEnd)) {
						indexOfPrefixText = space.Match(resultItem, matchEnd).Index;
					}
					else {
						indexOfPrefixText = resultItem.Length;
					}
					if (indexOfPrefixText > resultItem.Length) {
						indexOfPrefixText = resultItem.Length;
					}
					if (indexOfPrefixText <= columnLength) {
						if (indexOfPrefixText == resultItem.Length) {
							autoSuggestResult = resultItem.Substring(0, indexOfPrefixText);
						}
						else {
							autoSuggestResult = resultItem.Substring(0, indexOfPrefixText) + "...";
						}
					}
					else if (indexOfPrefixText == resultItem.Length) {
						autoSuggestResult = "..." + resultItem.Substring(indexOfPrefixText - (columnLength-3), (columnLength-3));
					}
					else {
						autoSuggestResult = "..." + resultItem.Substring(indexOfPrefixText - (columnLength-6), (columnLength-6)) + "...";
					}
				}

				// Cuts the suggestion down to the single line holding the match. The first line
				// break after the match ends it, and the RightToLeft search finds the last line
				// break before the match, where the text restarts. A "..." already at either end
				// is kept.
				int newLineIndex = autoSuggestResult.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
				System.Text.RegularExpressions.Regex newLine1 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

				int indexOfFisrtNewLine = -1;
				if (newLine1.IsMatch(autoSuggestResult, newLineIndex)) {
					indexOfFisrtNewLine = newLine1.Match(autoSuggestResult, newLineIndex).Index;
				}
				if (indexOfFisrtNewLine > -1) {
					if (autoSuggestResult.EndsWith("...")) {
						autoSuggestResult = autoSuggestResult.Substring(0, indexOfFisrtNewLine) + "...";
					}
					else {
						autoSuggestResult = autoSuggestResult.Substring(0, indexOfFisrtNewLine);
					}
				}

				System.Text.RegularExpressions.Regex newLine2 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", (System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft));

				int indexOfFisrtNewLine2 = -1;
				if (newLine2.IsMatch(autoSuggestResult, newLineIndex)) {
					indexOfFisrtNewLine2 = newLine2.Match(autoSuggestResult, newLineIndex).Index;
				}
				if (indexOfFisrtNewLine2 > -1) {
					if (autoSuggestResult.StartsWith("...")) {
						autoSuggestResult = "..." + autoSuggestResult.Substring(indexOfFisrtNewLine2 + newLine2.Match(autoSuggestResult, newLineIndex).Length);
					}
					else {
						autoSuggestResult = autoSuggestResult.Substring(indexOfFisrtNewLine2 + newLine2.Match(autoSuggestResult, newLineIndex).Length);
					}
				}

				// Entries are stored wrapped in double quotes, and an identical quoted entry is
				// not added twice. The method returns true only when this call added one.
				if ((autoSuggestResult != null) && !resultList.Contains("\"" + autoSuggestResult + "\"")) {
					resultList.Add("\"" + autoSuggestResult + "\"");
					hasMatchInResult = true;
				}

			}
			return hasMatchInResult;
		}

	#endregion

	#region "Helper Functions"

		// To customize, override this method in JobOpeningsTableControl.
		protected virtual void GetPageSize()
		{
			// Get the requested page size
			string sPageSize = this.JobOpeningsPagination.PageSize.Text;
			if (sPageSize.Length > 0) {
			}
		}

		// To customize, override this method in JobOpeningsTableControl.
		protected virtual void AddNewRecords()
		{
			// Unless ResetData is set, each visible new row is rebuilt from its current text
			// boxes, so unsaved new rows survive a reload; empty texts leave that field unset.
			// Example: 10 fetched records, one typed new row and AddNewRecord 2 give blank, blank,
			// typed row, then the 10 fetched records, 13 in all, with 3 UIData entries prepended
			// to match.
			ArrayList newRecordList = new ArrayList();
			List<Hashtable> newUIDataRecordList = new List<Hashtable>();

			if (! this.ResetData) {
				// Loop though all the record controls and if the record control
				// is a new record then add a new record to the list.
				System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("JobOpeningsTableControlRepeater"));
				// Returning here also leaves AddNewRecord unchanged, so requested blank rows are
				// neither added nor cleared.
				if (rep == null) {
					return;
				}

				foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items) {
					JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));

					if (recControl.Visible && recControl.IsNewRecord) {
						JobOpeningsRecord rec = new JobOpeningsRecord();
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

						newUIDataRecordList.Add(recControl.PreservedUIData());
						newRecordList.Add(rec);
					}
				}
			}

			// Add any new record to the list.
			for (int i = 1; i <= this.AddNewRecord; i++) {
				newRecordList.Insert(0, new JobOpeningsRecord());
				newUIDataRecordList.Insert(0, new Hashtable());
			}
			// Zeroing the count means a request for blank rows is used up by one load.
			this.AddNewRecord = 0;

			// Finally , Add any new records to the DataSource.
			if (newRecordList.Count > 0) {
				// LoadData always assigns DataSource before calling this method, so the copy
				// starts from the fetched or rebuilt records.
				ArrayList finalList = new ArrayList(this.DataSource);
				finalList.InsertRange(0, newRecordList);

				Type recType = typeof(JobOpeningsRecord);
				this.DataSource = (JobOpeningsRecord[])(finalList.ToArray(recType));
			}

			if (newUIDataRecordList.Count > 0) {
				UIData.InsertRange(0, newUIDataRecordList);
			}
		}

		public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
		{
			// New rows have no stored record, so hiding them is enough and they never enter the
			// list.
			if (rec.IsNewRecord) {
				return;
			}

			if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
				this.DeletedRecordIds += ",";
			}

			// Builds a comma-separated list of bracketed IDs, such as "[12],[40]". The brackets
			// let InDeletedRecordIds match whole IDs, so "[4]" is not found inside "[40]".
			this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
		}

		protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
		{
			if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) { 
				return false;
			}

			return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
		}

		// To retain the deleted rows when more records are loaded
		private string _DeletedRecordIds;
		/// <summary>
		/// Holds deferred deletions between postbacks through ViewState and session. SaveData
		/// clears it after deleting, and the refresh button clears it to show the hidden rows
		/// again.
		/// </summary>
		public string DeletedRecordIds {
			get {
				return _DeletedRecordIds;
			}
			set {
				_DeletedRecordIds = value;
			}
		}

		/// <summary>
		/// This and the three methods below are empty per-column hooks, called at the end of
		/// DataBind after all rows are bound.
		/// </summary>
		public virtual void SetDescriptionLabel()
		{
			// To customize, override this method in JobOpeningsTableControl.
		}

		public virtual void SetExpirationDateLabel()
		{
			// To customize, override this method in JobOpeningsTableControl.
		}

		public virtual void SetJobPositionLabel1()
		{
			// To customize, override this method in JobOpeningsTableControl.
		}

		public virtual void SetOpenDateLabel1()
		{
			// To customize, override this method in JobOpeningsTableControl.
		}

		// To customize, override this method in JobOpeningsTableControl.
		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			// Runs after the postback handlers, so the flags they set decide whether to reload.
			// When a handler has set ErrorOnPage, the reload is skipped so the user's input and
			// the alert stay visible. Loading runs inside a database transaction, and a failure
			// becomes a script alert instead of an error page.
			try {
				DbUtils.StartTransaction();

				this.RegisterPostback();
				if (!this.Page.ErrorOnPage  && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
					LoadData();
					this.DataBind();
				}
			}
			catch (Exception ex) {
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}

		}

		protected override void SaveControlsToSession()
		{
			// Writes the keys that Control_Init reads and ClearControlsFromSession removes, so
			// another page or control can hand this table's state to the next load.
			base.SaveControlsToSession();

			// Save table control properties to the session.
			if (this.CurrentSortOrder != null) {
				this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
			}
			this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
			this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
			this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
		}
		/// <summary>
		/// Stores the current page's app-relative path under a shared session key; the
		/// four-argument CreateWhereClause reads it. It is called at the start of every Load.
		/// </summary>
		protected void SaveControlsToSession_Ajax()
		{
			// This is a workaround for handling postback sessions in AJAX environment
				string currentPageRelativePath = this.Page.AppRelativeVirtualPath;
			System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = currentPageRelativePath;
		}

		protected override void ClearControlsFromSession()
		{
			// Removes the same four keys that SaveControlsToSession writes.
			base.ClearControlsFromSession();

			// Clear table properties from the session.
			this.RemoveFromSession(this, "Order_By");
			this.RemoveFromSession(this, "Page_Index");
			this.RemoveFromSession(this, "Page_Size");
			this.RemoveFromSession(this, "DeletedRecordIds");
		}

		protected override void LoadViewState(Object savedState)
		{
			// Restores what SaveViewState stored, replacing the session-based values from Init on
			// postbacks. Sort falls back to the default when no string is stored, while page index
			// and size change only when present.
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

			this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];

		}

		protected override Object SaveViewState()
		{
			// Entries must be written before base.SaveViewState serializes the ViewState,
			// otherwise they would not reach the next postback.
			if (this.CurrentSortOrder != null) {
				ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
			}
			ViewState["Page_Index"] = this.PageIndex;
			ViewState["Page_Size"] = this.PageSize;
			ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
			return (base.SaveViewState());

		}

	#endregion

	#region "Event Handlers"

		// Read about event handlers at: http://msdn2.microsoft.com/en-us/library/zsy9zz14.aspx

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			// Pagination handlers only change PageIndex or DisplayLastPage and set DataChanged.
			// The reload happens in PreRender, and LoadData clamps any out-of-range index, so Next
			// on the last page lands back on the last page.
			try {
				this.PageIndex = 0;
				this.DataChanged = true;
			}
			catch (Exception ex) {
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		public virtual void JobOpeningsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				// The page count is known only after LoadData counts records, so this sets a flag
				// that LoadData turns into the last index.
				this.DisplayLastPage = true;
				this.DataChanged = true;
			}
			catch (Exception ex) {
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		public virtual void JobOpeningsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				this.PageIndex = this.PageIndex + 1;
				this.DataChanged = true;
			}
			catch (Exception ex) {
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
		{
			try {
				// Non-numeric text throws FormatException, which becomes an alert and sets
				// ErrorOnPage, which also suppresses the PreRender reload. The displayed page is
				// 1-based: typing 3 sets PageIndex 2, and typing 0 sets -1, which LoadData resets
				// to 0.
				this.DataChanged = true;
				this.PageSize = Convert.ToInt32(this.JobOpeningsPagination.PageSize.Text);
				this.PageIndex = Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
			}
			catch (Exception ex) {
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				// Guards against going below the first page and skips the reload when already
				// there.
				if (this.PageIndex > 0) {
					this.PageIndex = this.PageIndex - 1;
					this.DataChanged = true;
				}
			}
			catch (Exception ex) {
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		// event handler for LinkButton
		public virtual void ExpirationDateLabel_Click(object sender, System.EventArgs args)
		{
			// Clicking a column not in the sort order replaces the whole sort with that column
			// ascending; clicking it again reverses its direction. The next two handlers follow
			// the same rule for their columns.
			OrderByItem currentOrder = this.CurrentSortOrder.Find(JobOpeningsTable.ExpirationDate);
			if (currentOrder == null) {
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(JobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
			} else {
				currentOrder.Reverse();
			}

			this.DataChanged = true;
		}

		// event handler for LinkButton
		public virtual void JobPositionLabel1_Click(object sender, System.EventArgs args)
		{
			OrderByItem currentOrder = this.CurrentSortOrder.Find(JobOpeningsTable.JobPosition);
			if (currentOrder == null) {
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);
			} else {
				currentOrder.Reverse();
			}

			this.DataChanged = true;
		}

		// event handler for LinkButton
		public virtual void OpenDateLabel1_Click(object sender, System.EventArgs args)
		{
			OrderByItem currentOrder = this.CurrentSortOrder.Find(JobOpeningsTable.OpenDate);
			if (currentOrder == null) {
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(JobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
			} else {
				currentOrder.Reverse();
			}

			this.DataChanged = true;
		}

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			// To customize, override this method in JobOpeningsTableControl.
			try {
				// Deletes the selected rows immediately, not deferred, inside one transaction.
				// When IsPageRefresh is true nothing is deleted but the commit still runs. Any
				// error, including no selection, rolls back and shows an alert.
				DbUtils.StartTransaction();

				if (!this.Page.IsPageRefresh)
				{
					this.DeleteSelectedRecords(false);
				}

				Page.CommitTransaction(sender);
			}
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}
		}

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				// Exports with the grid's current filter and sort, but passes no page index or
				// size.
				DbUtils.StartTransaction();

		// To customize the 'where' clause of the query, override CreateWhereClause() in JobOpeningsTableControl.
				WhereClause wc = null;
				wc = this.CreateWhereClause();
		// To customize the 'order by' clause of the query, override CreateOrderBy() in JobOpeningsTableControl.
				OrderBy orderBy = null;
				orderBy = this.CreateOrderBy();

		// To customize, add / remove / modify columns to include in the export.
				BaseColumn[] columns = new BaseColumn[5];
				columns[0] = JobOpeningsTable.JobPosition;
				columns[1] = JobOpeningsTable.OpenDate;
				columns[2] = JobOpeningsTable.ExpirationDate;
				columns[3] = JobOpeningsTable.Description;

				ExportDataToCSV export = new ExportDataToCSV(JobOpeningsTable.Instance, wc, orderBy, columns);
				
				export.Export(((System.Web.UI.Page)this.Page).Response);
				Page.CommitTransaction(sender);
			}
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}
		}

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				// Builds the same kind of export as the CSV button, but as an Excel file. The two
				// date columns use the "Short Date" format and the others "Default".
				DbUtils.StartTransaction();

		// To customize the 'where' clause of the query, override CreateWhereClause() in JobOpeningsTableControl.
				WhereClause wc = null;
				wc = this.CreateWhereClause();
		// To customize the 'order by' clause of the query, override CreateOrderBy() in JobOpeningsTableControl.
				OrderBy orderBy = null;
				orderBy = this.CreateOrderBy();

		// To customize, add / remove / modify columns to include in the export.
				ExportDataToExcel export = new ExportDataToExcel(JobOpeningsTable.Instance, wc, orderBy);
				export.AddColumn(new ExcelColumn(JobOpeningsTable.JobPosition, "Default"));
				export.AddColumn(new ExcelColumn(JobOpeningsTable.OpenDate, "Short Date"));
				export.AddColumn(new ExcelColumn(JobOpeningsTable.ExpirationDate, "Short Date"));
				export.AddColumn(new ExcelColumn(JobOpeningsTable.Description, "Default"));
				
				export.Export(((System.Web.UI.Page)this.Page).Response);
				Page.CommitTransaction(sender);
			}
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}
		}

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				DbUtils.StartTransaction();

				Page.CommitTransaction(sender);
			}
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}
		}

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				// Builds the PDF from a template in the page's folder, with four columns weighted
				// 28, 20, 20 and 30. Records are fetched in pages of 5000, and startIndex is the
				// page index passed to GetRecords. Example: 12,000 matches come back as pages 0, 1
				// and 2 with 5000, 5000 and 2000 rows; recordNumber then reaches 12,000 and the
				// loop stops.
				DbUtils.StartTransaction();

				ReportTools.ReportCreator.PDFReport pdfReport = new ReportTools.ReportCreator.PDFReport();
				pdfReport.SpecificReportFileName = this.Page.Server.MapPath("ShowDepartments.JobOpeningsPDFButton.report");

		// To customize the columns, add / remove PdfColumn when creating the pdfReport.
		// If you add computed and lookup columns, you will have to modify the code to retrieve and set their values.
				pdfReport.Title = "JobOpenings";
				pdfReport.AddColumn(JobOpeningsTable.JobPosition.Name, ReportEnum.Align.NotSet, "${JobPosition}", ReportEnum.Align.NotSet, 28);
				pdfReport.AddColumn(JobOpeningsTable.OpenDate.Name, ReportEnum.Align.NotSet, "${OpenDate}", ReportEnum.Align.NotSet, 20);
				pdfReport.AddColumn(JobOpeningsTable.ExpirationDate.Name, ReportEnum.Align.NotSet, "${ExpirationDate}", ReportEnum.Align.NotSet, 20);
				pdfReport.AddColumn(JobOpeningsTable.Description.Name, ReportEnum.Align.NotSet, "${Description}", ReportEnum.Align.NotSet, 30);

				int maxRecords = 5000;
				int recordNumber = 0;

				pdfReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
				pdfReport.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
				JobOpeningsTable.GetColumnList();

				WhereClause wc = null;
				wc = this.CreateWhereClause();
				OrderBy orderBy = this.CreateOrderBy();
				int startIndex = 0;

				int totalRecords = JobOpeningsTable.GetRecordCount(wc);
				JobOpeningsRecord[] rec = null;

				do {
					// To avoid a runtime 'out of memory' error, get the JobOpenings records in chunks of 5,000.
					rec = JobOpeningsTable.GetRecords(wc, orderBy, startIndex, maxRecords);
					if (rec != null && rec.Length > 0 && wc.RunQuery){
					foreach (JobOpeningsRecord r in rec)
					{
					pdfReport.AddData("${JobPosition}", r.Format(JobOpeningsTable.JobPosition), ReportEnum.Align.NotSet, 100);
					pdfReport.AddData("${OpenDate}", r.Format(JobOpeningsTable.OpenDate), ReportEnum.Align.NotSet, 100);
					pdfReport.AddData("${ExpirationDate}", r.Format(JobOpeningsTable.ExpirationDate), ReportEnum.Align.NotSet, 100);
					pdfReport.AddData("${Description}", r.Format(JobOpeningsTable.Description), ReportEnum.Align.NotSet, 100);

						pdfReport.WriteRow();
					}

						startIndex = startIndex + 1;
						recordNumber += rec.Length;
					}
				} while (rec != null && rec.Length > 0 && (recordNumber < totalRecords && wc.RunQuery));
				
				// Closing finishes the document so ReportInByteArray holds the complete file sent
				// as the attachment, named from the title.
				pdfReport.Close();

				NetUtils.WriteResponseBinaryAttachment(this.Page.Response, pdfReport.Title + ".pdf", pdfReport.ReportInByteArray, 0, true);
				Page.CommitTransaction(sender);
			}
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}
		}

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			// To customize, override this method in JobOpeningsTableControl.
			try {
				// 1. Reset the data of the department record control.

				DepartmentsRecordControl readerControl_DepartmentsRecordControl = ((DepartmentsRecordControl)(this.Page.FindControlRecursively("DepartmentsRecordControl")));
				// Finds both controls by ID on the page instead of using this instance. It marks
				// the department record and the table for reload, and drops pending deferred
				// deletions from session and memory so hidden rows reappear. A missing control
				// causes an error that the catch shows as an alert.
				readerControl_DepartmentsRecordControl.ResetData = true;

				// 2. Refresh the data so that any filter shows the new changes to the records.
				JobOpeningsTableControl tableControl_JobOpeningsTableControl = (JobOpeningsTableControl)this.Page.FindControlRecursively("JobOpeningsTableControl");
				tableControl_JobOpeningsTableControl.ResetData = true;
				tableControl_JobOpeningsTableControl.RemoveFromSession(tableControl_JobOpeningsTableControl, "DeletedRecordIds");
				tableControl_JobOpeningsTableControl.DeletedRecordIds = null;

			}
			catch (Exception ex) {
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				// Restores the sort from session or the default and reloads; unlike ResetControl,
				// it keeps the current page index.
				this.CurrentSortOrder.Reset();
				if (InSession(this, "Order_By")) {
					this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
				} else {
					this.CurrentSortOrder = new OrderBy(true, true);
				}
				this.DataChanged = true;

			}
			catch (Exception ex) {
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		// Handling events of the imagebuttons inside JobOpeningsTableControl.
		public virtual void JobOpeningsWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try {
				// Follows the same paged-fetch loop as the PDF export, but writes a Word report
				// and sends it as a .doc attachment after save().
				DbUtils.StartTransaction();

				ReportTools.ReportCreator.WordReport wordReport = new ReportTools.ReportCreator.WordReport();
				wordReport.SpecificReportFileName = this.Page.Server.MapPath("ShowDepartments.JobOpeningsWordButton.word");

		// To customize the columns, add / remove PdfColumn when creating the pdfReport.
		// If you add computed and lookup columns, you will have to modify the code to retrieve and set their values.
				wordReport.Title = "JobOpenings";
				wordReport.AddColumn(JobOpeningsTable.JobPosition.Name, ReportEnum.Align.NotSet, "${JobPosition}", ReportEnum.Align.NotSet, 28);
				wordReport.AddColumn(JobOpeningsTable.OpenDate.Name, ReportEnum.Align.NotSet, "${OpenDate}", ReportEnum.Align.NotSet, 20);
				wordReport.AddColumn(JobOpeningsTable.ExpirationDate.Name, ReportEnum.Align.NotSet, "${ExpirationDate}", ReportEnum.Align.NotSet, 20);
				wordReport.AddColumn(JobOpeningsTable.Description.Name, ReportEnum.Align.NotSet, "${Description}", ReportEnum.Align.NotSet, 30);

				WhereClause wc = null;
				wc = this.CreateWhereClause();
				OrderBy orderBy = this.CreateOrderBy();

				int maxRecords = 5000;
				int startIndex = 0;
				int recordNumber = 0;

				int totalRecords = JobOpeningsTable.GetRecordCount(wc);
				JobOpeningsRecord[] rec = null;


				wordReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
				wordReport.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
				JobOpeningsTable.GetColumnList();

				do {
					// To avoid a runtime 'out of memory' error, get the JobOpenings records in chunks of 5,000.
					rec = JobOpeningsTable.GetRecords(wc, orderBy, startIndex, maxRecords);
					if (rec != null && rec.Length > 0 && wc.RunQuery){
					foreach (JobOpeningsRecord r in rec)
					{
					wordReport.AddData("${JobPosition}", r.Format(JobOpeningsTable.JobPosition), ReportEnum.Align.NotSet, 100);
					wordReport.AddData("${OpenDate}", r.Format(JobOpeningsTable.OpenDate), ReportEnum.Align.NotSet, 100);
					wordReport.AddData("${ExpirationDate}", r.Format(JobOpeningsTable.ExpirationDate), ReportEnum.Align.NotSet, 100);
					wordReport.AddData("${Description}", r.Format(JobOpeningsTable.Description), ReportEnum.Align.NotSet, 100);

						wordReport.WriteRow();
					}

						startIndex = startIndex + 1;
						recordNumber += rec.Length;
					}
				} while (rec != null && rec.Length > 0 && (recordNumber < totalRecords && wc.RunQuery));

				wordReport.save();
				NetUtils.WriteResponseBinaryAttachment(this.Page.Response, wordReport.Title + ".doc", wordReport.ReportInByteArray, 0, true);

				Page.CommitTransaction(sender);
			}
			catch (Exception ex) {
				Page.RollBackTransaction(sender);
				Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally {
				DbUtils.EndTransaction();
			}
		}

	#endregion

	#region "Control Properties"

		// To retain the pagination states across postbacks and when more records are added into this control at runtime.
		public List<Hashtable> UIData {
			get {
				return _UIData;
			}
			set {
				_UIData = value;
			}
		}
		/// <summary>
		/// Per-row preserved UI state, aligned by index with DataSource. LoadData's add-row path
		/// and AddNewRecords fill it, and DataBind hands each entry to the row at the same
		/// position.
		/// </summary>
		private List<Hashtable> _UIData = new List<Hashtable>();

		// To retain pagination states across post backs and when new records are added at runtime.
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

		public int TotalRecords {
			get {
				return this._TotalRecords;
			}
			set {
				// Example: 23 records with a page size of 10 gives Ceiling(2.3) = 3 pages. A page
				// size of 0 or less leaves TotalPages unchanged.
				if (this.PageSize > 0) {
					this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
				}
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
		/// Set by the Last button and read by LoadData, which then uses the final page index.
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
		/// Set by handlers to make PreRender reload and rebind the grid.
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
		/// Also makes PreRender reload. In addition, AddNewRecords then drops unsaved new rows
		/// instead of rebuilding them.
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
		/// The number of blank rows to put at the top on the next load; AddNewRecords sets it back
		/// to zero.
		/// </summary>
		public int AddNewRecord {
			get {
				return _AddNewRecord;
			}
			set {
				_AddNewRecord = value;
			}
		}
		private int _AddNewRecord;

		public OrderBy CurrentSortOrder {
			get {
				return _CurrentSortOrder;
			}
			set {
				_CurrentSortOrder = value;
			}
		}
		private OrderBy _CurrentSortOrder;

		public JobOpeningsRecord[] DataSource {
			get {
				return this._DataSource;
			}
			set {
				this._DataSource = value;
			}
		}
		private JobOpeningsRecord[] _DataSource = null;

		// Property for the the Control "DescriptionLabel"
		public System.Web.UI.WebControls.Literal DescriptionLabel {
			get {
				// Each control property searches the control tree by ID on every call. The search
				// returns null when the ID is absent, and the cast throws if a control of another
				// type has that ID.
				return ((System.Web.UI.WebControls.Literal)(this.FindControlRecursively("DescriptionLabel")));
			}
		}

		// Property for the the Control "ExpirationDateLabel"
		public System.Web.UI.WebControls.LinkButton ExpirationDateLabel {
			get {
				return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("ExpirationDateLabel")));
			}
		}

		// Property for the the Control "JobOpeningsDeleteButton"
		public System.Web.UI.WebControls.ImageButton JobOpeningsDeleteButton {
			get {
				return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsDeleteButton")));
			}
		}

		// Property for the the Control "JobOpeningsExportCSVButton"
		public System.Web.UI.WebControls.ImageButton JobOpeningsExportCSVButton {
			get {
				return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsExportCSVButton")));
			}
		}

		// Property for the the Control "JobOpeningsExportExcelButton"
		public System.Web.UI.WebControls.ImageButton JobOpeningsExportExcelButton {
			get {
				return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsExportExcelButton")));
			}
		}

		// Property for the the Control "JobOpeningsImportButton"
		public System.Web.UI.WebControls.ImageButton JobOpeningsImportButton {
			get {
				return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsImportButton")));
			}
		}

		/// <summary>
		/// The pager is found by ID and used through IPagination, so any control implementing that
		/// interface can serve.
		/// </summary>
		public IPagination JobOpeningsPagination {
			get {
				return ((IPagination)(this.FindControlRecursively("JobOpeningsPagination")));
			}
		}

		// Property for the the Control "JobOpeningsPDFButton"
		public System.Web.UI.WebControls.ImageButton JobOpeningsPDFButton {
			get {
				return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsPDFButton")));
			}
		}

		// Property for the the Control "JobOpeningsRefreshButton"
		public System.Web.UI.WebControls.ImageButton JobOpeningsRefreshButton {
			get {
				return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsRefreshButton")));
			}
		}

		// Property for the the Control "JobOpeningsResetButton"
		public System.Web.UI.WebControls.ImageButton JobOpeningsResetButton {
			get {
				return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsResetButton")));
			}
		}

		// Property for the the Control "JobOpeningsToggleAll"
		public System.Web.UI.WebControls.CheckBox JobOpeningsToggleAll {
			get {
				return ((System.Web.UI.WebControls.CheckBox)(this.FindControlRecursively("JobOpeningsToggleAll")));
			}
		}

		// Property for the the Control "JobOpeningsWordButton"
		public System.Web.UI.WebControls.ImageButton JobOpeningsWordButton {
			get {
				return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsWordButton")));
			}
		}

		// Property for the the Control "JobPositionLabel1"
		public System.Web.UI.WebControls.LinkButton JobPositionLabel1 {
			get {
				return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("JobPositionLabel1")));
			}
		}

		// Property for the the Control "OpenDateLabel1"
		public System.Web.UI.WebControls.LinkButton OpenDateLabel1 {
			get {
				return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("OpenDateLabel1")));
			}
		}
	#endregion

	#region Utility Functions


		// Read about event handlers at: http://msdn2.microsoft.com/en-us/library/zsy9zz14.aspx

		// Redirects to a specified page.
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			// Hands URL expression evaluation to the page, passing this control so it can answer
			// record-specific parameters.
			return Page.EvaluateExpressions(url, arg, bEncrypt, this);
		}

		public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
		{
			// All record-specific parts of the url will be in this if block
			bool needSelectedRec = AreAnyUrlParametersForMe(url, arg);
			// Uses the record of the first selected row. It throws the localized no-selection
			// error only when nothing is selected and the URL contains "{"; otherwise a null
			// record is passed on.
			if (needSelectedRec) {
		// To customize, adjust the logic to identify the selected record in JobOpeningsTableControl
				JobOpeningsTableControlRow controlForReference = GetSelectedRecordControl();
				if (controlForReference == null && url.IndexOf("{") >= 0) {
					throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
				}
				JobOpeningsRecord rec = null;
				if (controlForReference != null) {
					rec = controlForReference.GetRecord();
				}
				return EvaluateExpressions(url, arg, rec, bEncrypt);
			}

			// if no record-specific parts, the url is returned unchanged.
			return url;
		}

		public virtual int GetSelectedRecordIndex()
		{
			// The position counts every repeater row, hidden ones included; -1 means none is
			// checked.
			int counter = 0;
			foreach (JobOpeningsTableControlRow rec in GetRecordControls())
			{
				if (rec.JobOpeningsRecordRowSelection.Checked)
				{
					return counter;
				}
				counter += 1;
			}
			return -1;
		}

		public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
		{
			JobOpeningsTableControlRow[] selectedList = GetSelectedRecordControls();
			if (selectedList.Length == 0)
			{
				//No selected row - return null;
				return null;
			}
			return selectedList[0];
		}

		public virtual JobOpeningsTableControlRow[] GetSelectedRecordControls()
		{

			ArrayList selectedList = new ArrayList(25);
			foreach (JobOpeningsTableControlRow recControl in GetRecordControls())
			{
				if (recControl.JobOpeningsRecordRowSelection.Checked)
				{
					selectedList.Add(recControl);
				}
			}
			// Type.GetType without an assembly name searches only the calling assembly and the
			// core library, so the row class must sit in this assembly under this exact name.
			return (JobOpeningsTableControlRow[])(selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowDepartments.JobOpeningsTableControlRow")));
		}

		public virtual void DeleteSelectedRecords(bool deferDeletion)
		{
			// Throws the localized no-selection error when nothing is checked. In deferred mode,
			// rows are hidden and remembered for SaveData; otherwise each is deleted at once and
			// the grid is flagged for a full reload.
			JobOpeningsTableControlRow[] recList = this.GetSelectedRecordControls();
			if (recList.Length == 0)
			{
				// Localize this message.
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
			}

			foreach (JobOpeningsTableControlRow recControl in recList)
			{
				if (deferDeletion)
				{
					if (!recControl.IsNewRecord) {
						this.AddToDeletedRecordIds(recControl);
					}
					recControl.Visible = false;

					// Reset the checkbox so that it doesn't stay checked when it is displayed again.
					recControl.JobOpeningsRecordRowSelection.Checked = false;
				}
				else {
					recControl.Delete();
					this.DataChanged = true;
					this.ResetData = true;
				}
			}
		}

		public JobOpeningsTableControlRow[] GetRecordControls()
		{
			ArrayList recList = new ArrayList();
			System.Web.UI.WebControls.Repeater rep =
				((System.Web.UI.WebControls.Repeater)(this.FindControl("JobOpeningsTableControlRepeater")));

			// Returns null, not an empty array, when the repeater is missing.
			if (rep == null) {
				return null;
			}

			foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
			{
				JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));
				recList.Add(recControl);
			}

			return (JobOpeningsTableControlRow[])(recList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowDepartments.JobOpeningsTableControlRow")));
		}
		// Added for compatibility between mobile and desktop UI Controls
		public BaseApplicationPage Page
		{
			get
			{
				// Hides Control.Page with a cast to BaseApplicationPage, so hosting this control
				// on any other page type throws when Page is read.
				return ((BaseApplicationPage)base.Page);
			}
		}


	#endregion

	}

}
