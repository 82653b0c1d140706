/*
 * Shows the job applications that belong to one job opening as a paged, sortable table nested
 * inside that opening's row. The constructor wires Init, Load and PreRender. Init restores sort
 * and paging from session, and Load connects the column-header sort clicks. PreRender, inside a
 * database transaction, calls LoadData and then DataBind when the page is refreshed, data changed
 * or a reset was requested. LoadData builds the filter and order, counts rows, clamps the page
 * index, fetches one page and prepends blank rows; DataBind pushes each record and its preserved
 * input to the repeater rows. Sort order, paging and pending deletions survive postbacks through
 * view state and session.
 */
#region "Imports"

using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using JobApplication.Business;
using BaseClasses.Data;
using BaseClasses.Utils;

#endregion

namespace JobApplication.UI.Controls.ShowJobOpeningsTableInTable {
	
	#region "Class BaseApplicationsTableControl"
	
	/// <summary>
	/// The BaseApplicationsTableControl class for the BaseApplicationsTable DataBound control.
	/// </summary>
	public class BaseApplicationsTableControl : BaseApplicationTableControl
	{
	
		/// <summary>
		/// Registering the handlers here makes them run in ASP.NET lifecycle order: Control_Init,
		/// then Control_Load, then Control_PreRender, which performs the actual data load.
		/// </summary>
		public BaseApplicationsTableControl()
		{
			this.Init += new EventHandler(Control_Init);
			this.Load += new EventHandler(Control_Load);
			this.PreRender += new EventHandler(Control_PreRender);
		}
	
		#region "Earlier versions of Control methods"
		
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			// A sort order saved in session under "Order_By" wins; otherwise the table defaults to
			// a single ascending sort on Address.
			if (InSession(this, "Order_By"))
					CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
			else {
				CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
				CurrentSortOrder.Add(BaseApplicationsTable.Address, OrderByItem.OrderDir.Asc);
			}
			// Missing session values give page size 10 and page 0; a stored value that is not an
			// integer makes Convert.ToInt32 throw.
			this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
			this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
	
			// The session entries are removed right after being read, so they seed only this first
			// load. On postbacks, LoadViewState runs after Init and overwrites these values with
			// the view state copies.
			ClearControlsFromSession();
		}
	
	
		protected virtual void Control_Load(object sender, System.EventArgs e)
		{	
			// The search overload of CreateWhereClause reads the "AppRelativeVirtualPath" session
			// key that is stored here.
			SaveControlsToSession_Ajax();
			// Sort the table when a column header is clicked
			this.AddressLabel.Click += new EventHandler(this.AddressLabel_Click);
			this.AvaliableToStartLabel.Click += new EventHandler(this.AvaliableToStartLabel_Click);
			this.CityLabel.Click += new EventHandler(this.CityLabel_Click);
			this.EmailAddressLabel.Click += new EventHandler(this.EmailAddressLabel_Click);
			this.FirstNameLabel1.Click += new EventHandler(this.FirstNameLabel1_Click);
			this.HomePhoneLabel.Click += new EventHandler(this.HomePhoneLabel_Click);
			this.ImageLabel.Click += new EventHandler(this.ImageLabel_Click);
			this.LastNameLabel1.Click += new EventHandler(this.LastNameLabel1_Click);
			this.SSNLabel.Click += new EventHandler(this.SSNLabel_Click);
			this.StateLabel.Click += new EventHandler(this.StateLabel_Click);
			this.WorkPhoneLabel.Click += new EventHandler(this.WorkPhoneLabel_Click);
			this.ZIPLabel.Click += new EventHandler(this.ZIPLabel_Click);
                
		}
	
	
		/// <summary>
		/// Fills DataSource for the current page. It is called from Control_PreRender right before
		/// DataBind. Paging properties, UIData and AddNewRecord are all read or changed along the
		/// way.
		/// </summary>
		public virtual void LoadData()
		{
		
			try {
	
				// Read the rows from database table.
				WhereClause wc = CreateWhereClause();
				// RunQuery is false when there is no parent job-opening record. No query runs, but
				// AddNewRecords still runs so requested blank rows can appear.
				if(wc != null && !wc.RunQuery)
				{
					ArrayList recs = new ArrayList(0);
					this.DataSource = (ApplicationsRecord[])recs.ToArray(typeof(JobApplication.Business.ApplicationsRecord));
					this.AddNewRecords();
					return;
				}
				OrderBy orderBy = CreateOrderBy();
	
				// GetPageSize is empty here, so PageSize keeps whatever Init or view state gave
				// it. It must be final before TotalRecords is set, because the TotalRecords setter
				// divides by it.
				this.GetPageSize();
				// Setting TotalRecords also recomputes TotalPages. For example, 25 records with
				// PageSize 10 gives 3 pages.
				this.TotalRecords = JobApplication.Business.BaseApplicationsTable.GetRecordCount(wc);
				// With 3 pages, a PageIndex of 5 becomes 2, and a negative index becomes 0. With 0
				// pages the index is 0. DisplayLastPage forces the last page regardless of the
				// current index.
				if (this.TotalPages <= 0 || this.PageIndex < 0) this.PageIndex = 0;
				else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) this.PageIndex = this.TotalPages - 1;
	
				if (this.TotalRecords <= 0) {
					// No records in db.
					ArrayList recs = new ArrayList(0);
					this.DataSource = (ApplicationsRecord[])recs.ToArray(typeof(JobApplication.Business.ApplicationsRecord));
						
				}
				else if (this.AddNewRecord > 0) {
					// Correct the PageIndex in case we are adding new records.
					
					ArrayList newRecords = new ArrayList(0);
					// When blank rows are being added, the page is rebuilt from the rows already
					// on screen instead of the database. This keeps unsaved edits. Each saved
					// row's record and its captured input (PreservedUIData) are collected, and the
					// two lists are kept in the same order.
					foreach(ApplicationsTableControlRow recControl in this.GetRecordControls())
					{
						if (!recControl.IsNewRecord) {
							recControl.DataSource = recControl.GetRecord();
							recControl.GetUIData();
							newRecords.Add(recControl.DataSource);
							this.UIData.Add(recControl.PreservedUIData());
						}
					}
	
					// Rows that are still new are left out here; AddNewRecords rebuilds them from
					// their text boxes and puts them in front.
					this.DataSource = (ApplicationsRecord[])newRecords.ToArray(typeof(JobApplication.Business.ApplicationsRecord));
				} 
				else {
					// Retrieve the records and set the table DataSource.
					// Only PageSize records are fetched starting at PageIndex (zero based).
					
					this.DataSource = JobApplication.Business.BaseApplicationsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
						
				}

				// This runs after every branch, so blank or unsaved new rows end up at the top of
				// DataSource in all cases.
				this.AddNewRecords();

			}
			catch (Exception ex)
			{
				// The rethrown exception combines the outer and inner messages, and passes the
				// original's inner exception as its own inner exception.
				String errorMessage = ex.Message;
				if (ex.InnerException != null)	{
					errorMessage += " InnerException: " + ex.InnerException.Message;
				}
				throw new Exception(errorMessage, ex.InnerException);
			}
				
		} // LoadData
	
	
		/// <summary>
		/// Binds the repeater and then each row control by position. Returns early when LoadData
		/// has not set DataSource.
		/// </summary>
		public override void DataBind()
		{
			base.DataBind();
				
			// Make sure that the DataSource is initialized.
			if (this.DataSource == null) return;
	
			// initialize Pagination buttons/links etc.
			this.BindPaginationControls();

			// The repeater is looked up by its fixed ID. Without it, only pagination binding
			// happens.
			System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)this.FindControl("ApplicationsTableControlRepeater");
			if (rep == null) return;
	
			rep.DataSource = this.DataSource;
			rep.DataBind();
	
			int index = 0;
			// Repeater items are created in DataSource order, so item i receives record i. UIData
			// is prepended in step with DataSource in AddNewRecords, so UIData[i] is that row's
			// preserved input when it exists.
			foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
			{
				// Loop through all rows in the table, set its DataSource and call DataBind().
				ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
				recControl.DataSource = this.DataSource[index];
				if (this.UIData.Count > index)
					recControl.PreviousUIData = this.UIData[index];
				recControl.DataBind();
				// Rows queued for deferred deletion stay bound but hidden; SaveData deletes them
				// later.
				recControl.Visible = !this.InDeletedRecordIds(recControl);
				index++;
			}

			// The label setters below are empty overridable methods; derived classes can customize
			// the header captions after the rows are bound.
			this.SetAddressLabel();
			this.SetAvaliableToStartLabel();
			this.SetCityLabel();
			this.SetEmailAddressLabel();
			this.SetFirstNameLabel1();
			this.SetHomePhoneLabel();
			this.SetImageLabel();
			this.SetLastNameLabel1();
			this.SetSSNLabel();
			this.SetStateLabel();
			this.SetWorkPhoneLabel();
			this.SetZIPLabel();

			this.SetFormulaControls();

		} // DataBind
			
		
		#endregion
		
		                         
		#region "Utility functions"
		
	
		#region "FormulaHelperMethods"
	
		public virtual void SetFormulaControls()
		{
		}
		
	
		#endregion
		
		
	
		public virtual void RegisterPostback()
		{
		}
		
		/// <summary>
		/// A null evaluation result yields "". Otherwise the result is formatted with
		/// BaseFormulaUtils.Format when a format is given, or converted with ToString when it is
		/// not. The control itself is passed as the calling control.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
		{
			FormulaEvaluator fev = new FormulaEvaluator();
			fev.DataSource = dataSourceForEvaluate;
			fev.CallingControl = this;
			object result = fev.Evaluate(formula);
			if (result == null)
				return "";
			else 
			{
				if (format != null) 
					return JobApplication.Data.BaseFormulaUtils.Format(result, format);
				else 
					return result.ToString();
			}
		}
		
		/// <summary>
		/// Evaluates with no record and no format.
		/// </summary>
		public virtual string EvaluateFormula(string formula)
		{
			return EvaluateFormula(formula, null, null);
		}
		                                  
		/// <summary>
		/// Evaluates against the given record with no format.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
		{
			return EvaluateFormula(formula, dataSourceForEvaluate, null);
		}
	
		/// <summary>
		/// Clears the current sort, then replaces it from session or with the default Address
		/// ascending sort. It also returns to the first page.
		/// </summary>
		public virtual void ResetControl()
		{
			// Reset acts on the old OrderBy object before a new one is assigned, so other holders
			// of that object see it emptied.
			this.CurrentSortOrder.Reset();
			if (InSession(this, "Order_By"))
				CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
			else {
				CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
				CurrentSortOrder.Add(BaseApplicationsTable.Address, OrderByItem.OrderDir.Asc);
			}
			this.PageIndex = 0;
		} // ResetControl


		protected virtual void BindPaginationControls()
		{
	
		} // BindPaginationControls
	
		private string _DeletedRecordIds;
		
		/// <summary>
		/// Deletes rows marked for deferred deletion and saves every other visible row. Hidden rows
		/// that are not in the deletion list, such as new rows hidden by DeleteSelectedRecords, are
		/// skipped.
		/// </summary>
		public virtual void SaveData()
		{
			foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
			{
				// delete the selected rows
				if (this.InDeletedRecordIds(recCtl))
				{
					recCtl.Delete();
				}
				
				else if (recCtl.Visible)
				{
					recCtl.SaveData();
				}
			}

			// Both flags make Control_PreRender reload from the database. ResetData also stops
			// AddNewRecords from rebuilding rows out of the old text boxes.
			this.DataChanged = true;
			this.ResetData = true;
			// After the save every row counts as stored, so none is treated as a blank row on the
			// next rebuild.
			foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
			{
				recCtl.IsNewRecord = false;
			}
			// Pending deletions have been carried out, so the list is cleared; it is also cleared
			// from view state when SaveViewState next runs.
			this.DeletedRecordIds = null;

		} // SaveData
	
		                             
		/// <summary>
		/// Returns the live CurrentSortOrder object, so header clicks that change it affect the
		/// next query directly.
		/// </summary>
		public virtual BaseClasses.Data.OrderBy CreateOrderBy()
		{
			return this.CurrentSortOrder;
		}


		private string parentSelectedKeyValue;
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
		/// Limits applications to the job opening of the enclosing JobOpeningsTableControlRow,
		/// using that record's ID0 as the JobOpeningID value.
		/// </summary>
		public virtual BaseClasses.Data.WhereClause CreateWhereClause()
		{
			// The shared table instance's inner filter is cleared so a filter left by an earlier
			// query does not combine with this one.
			ApplicationsTable.Instance.InnerFilter = null;
			WhereClause wc = new BaseClasses.Data.WhereClause();
			
			
			KeyValue jobsKey = new KeyValue();
			JobApplication.UI.Controls.ShowJobOpeningsTableInTable.JobOpeningsTableControlRow jobsControlRow = BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControlRow") as JobApplication.UI.Controls.ShowJobOpeningsTableInTable.JobOpeningsTableControlRow;
			// Get the master's Data Source
			if (jobsControlRow != null && jobsControlRow.GetRecord() != null) {
				
				wc.iAND(BaseApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo, ((BaseJobOpeningsRecord)jobsControlRow.GetRecord()).ID0.ToString());
				jobsKey.AddElement(BaseApplicationsTable.JobOpeningID.InternalName, ((BaseJobOpeningsRecord)jobsControlRow.GetRecord()).ID0.ToString());
			}
			else {
				// There is no master record, so there are no related records to display.
				wc.RunQuery = false;
				// Without a parent record, LoadData sees RunQuery false and shows only blank rows,
				// if any were requested.
				return wc;
			}

			// jobsKey carries the JobOpeningID, so the search overload reading this session entry
			// adds a JobOpeningID filter from it. The entry is shared by every instance of this
			// control in the session.
			System.Web.HttpContext.Current.Session["ApplicationsTableControlWhereClause"] = jobsKey.ToXmlString();
			return wc;
		}

		/// <summary>
		/// Does not use searchText or the type-ahead arguments. It rebuilds only the JobOpeningID
		/// condition from the key that the other overload stored in session.
		/// </summary>
		public virtual BaseClasses.Data.WhereClause CreateWhereClause(
				string searchText, 
				string fromSearchControl,
				string AutoTypeAheadSearch,
   				string AutoTypeAheadWordSeparators)
		{

		 	ApplicationsTable.Instance.InnerFilter = null;
			WhereClause wc = new BaseClasses.Data.WhereClause();
		 
			string appRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
		 
	
			string jobOpeningsTableControlWhereClause = (System.Web.HttpContext.Current.Session["ApplicationsTableControlWhereClause"] as string);
			 
		 
			// If the session value is missing, is not an XML key, or lacks JobOpeningID, the
			// returned WhereClause has no conditions.
			if (jobOpeningsTableControlWhereClause != null && KeyValue.IsXmlKey(jobOpeningsTableControlWhereClause)) {
				KeyValue keyValue = KeyValue.XmlToKey(jobOpeningsTableControlWhereClause);
		 
				if (keyValue != null && keyValue.ContainsColumn(BaseApplicationsTable.JobOpeningID))
					wc.iAND(BaseApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo, keyValue.GetColumnValue(BaseApplicationsTable.JobOpeningID).ToString());
			} 
				
			return wc; 
		}
			
		/// <summary>
		/// Turns one matching value into a quoted suggestion no longer than about columnLength. It
		/// returns true only when a new, non-duplicate entry was added to resultList.
		/// </summary>
		public virtual bool FormatSuggestions(
				string prefixText, 
				string resultItem, 
				int columnLength, 
				string AutoTypeAheadDisplayFoundText, 
				string autoTypeAheadSearch,
   				string AutoTypeAheadWordSeparators,
				ArrayList resultList)
		{
			// This is a case-insensitive position of prefixText in the current culture, or -1 when
			// it is absent.
			int matchPos = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
			string itemForList = null;
			bool anywherematch = false;
			bool addItem = false;
		 
		 
			// if match is anywhere and is autotypeaheadsearch is wordsthatstartwithsearchstring 
			// then find words in resultItem that start with prefixText and set match pos to that;
			if ((BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) && (matchPos != 0)) {
				// AutoTypeAheadWordSeparators is inserted unescaped as a regex fragment placed
				// before the escaped prefix. The match index therefore points at the separator,
				// not at the prefix.
				System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (re.IsMatch(resultItem)) {
					matchPos = re.Match(resultItem).Index;
					anywherematch = true;
				}
				// When the separator found is not a space, the \S* pattern widens the match back
				// to the start of its whole non-space run.
				if (resultItem[matchPos].ToString() != " ") {
					System.Text.RegularExpressions.Regex re1 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (re1.IsMatch(resultItem)) {
						matchPos = re1.Match(resultItem).Index;
						anywherematch = true;
					}
				}
			}

			// get the list item to be added to result list 
			if ((matchPos == 0) || (anywherematch) || (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))) {
				// Shows text from the match onward. For "Senior Software Engineer" with matchPos
				// 7, columnLength 30 gives "...Software Engineer", and columnLength 10 gives "..."
				// + "Soft" + "...", which is 10 characters.
				if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
					System.Text.RegularExpressions.Regex re1 = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if ((BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) && (re1.IsMatch(resultItem))) {
						matchPos = re1.Match(resultItem).Index;
						anywherematch = true;
					}
					if ((resultItem.Length - matchPos) <= columnLength) {
						if (matchPos == 0)
							itemForList = resultItem;
						else
							itemForList = "..." + resultItem.Substring(matchPos, resultItem.Length - matchPos);
					}
					else {
						// add trailing dots to the result item
						if (matchPos == 0)
							itemForList = resultItem.Substring(matchPos, (columnLength - 3)) + "...";
						else
							itemForList = "..." + resultItem.Substring(matchPos, (columnLength - 6)) + "...";
					}
				}
				else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
					// Centers the match. For a 40-character item with columnLength 20, matchPos 25
					// and a 3-character prefix, no earlier case applies, so the result is "..." +
					// characters 15–34 + "...".
					int lengthToTake = columnLength / 2;  // take half the text prior to (and including) and after the matched string part 
					// add trailing dots to the result item
					if (resultItem.Length <= columnLength)
						itemForList = resultItem;
					else {
						// The cases in order are: match ending exactly at columnLength keeps the
						// head; a match within half a column of the end keeps the tail; a match
						// within half a column of the start keeps the head.
						if ((matchPos + prefixText.Length) == columnLength)
							itemForList = resultItem.Substring(0, columnLength) + "...";
						else if ((resultItem.Length - matchPos) < lengthToTake)
							itemForList = "..." + resultItem.Substring((resultItem.Length - (columnLength)), columnLength);
						else if (matchPos <= lengthToTake)
							itemForList = resultItem.Substring(0, columnLength) + "...";
						else
							itemForList = "..." + resultItem.Substring((matchPos - lengthToTake), columnLength) + "...";
					}
				}
				else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
					// remove part next to prefixText by matching whitespace
					System.Text.RegularExpressions.Regex re1 = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					// The item is cut at the first whitespace after the match, or at the end
					// of the string if there is none.
					int matchEnd = resultItem.IndexOf(prefixText, Math.Max(matchPos, 0), StringComparison.CurrentCultureIgnoreCase);
					// matchEnd becomes the index just past the first prefix occurrence at or after
					// matchPos, or matchPos + 1 if none is found.
					matchEnd = (matchEnd < 0) ? matchPos + 1 : matchEnd + prefixText.Length;
					// For "Software Engineer Lead", prefix "eng" and matchPos 9, matchEnd is 12
					// and the next whitespace is at 17. The item is cut to "Software Engineer...".
					if (re1.IsMatch(resultItem, matchEnd))
						matchPos = re1.Match(resultItem, matchEnd).Index;
					else
						matchPos = resultItem.Length;

					// Keeps matchPos in range for the Substring calls below.
					if (matchPos > resultItem.Length)
						matchPos = resultItem.Length;

					// If the cut point fits in the column, the head up to it is shown. Otherwise,
					// the last columnLength - 3 or - 6 characters before the cut are shown with
					// leading dots.
					if (matchPos <= columnLength) {
						if (matchPos == resultItem.Length)
							itemForList = resultItem.Substring(0, matchPos);
						else
							itemForList = resultItem.Substring(0, matchPos) + "...";
					}
					else {	// matchPos > columnLength
						// add trailing dots to the result item
						if (matchPos == resultItem.Length)
							itemForList = "..." + resultItem.Substring((matchPos - (columnLength - 3)), (columnLength - 3));
						else
							itemForList = "..." + resultItem.Substring((matchPos - (columnLength - 6)), (columnLength - 6)) + "...";
					}
				}
				// Remove strings around newlines
				int matchIndex = itemForList.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
				// A newline after the match ends the suggestion there; trailing dots are kept if
				// the text already had them.
				System.Text.RegularExpressions.Regex reBeginning = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				int newlineIndexBeginning = -1;
				if (reBeginning.IsMatch(itemForList, matchIndex))
					newlineIndexBeginning = reBeginning.Match(itemForList, matchIndex).Index;

				if (newlineIndexBeginning > -1) {
					if (itemForList.EndsWith("..."))
						itemForList = itemForList.Substring(0, newlineIndexBeginning) + "...";
					else
						itemForList = itemForList.Substring(0, newlineIndexBeginning);
				}

				// RightToLeft starting at matchIndex finds the last newline before the match.
				// Everything up to and including it is dropped, and Match.Length covers both
				// "\r\n" and "\n".
				System.Text.RegularExpressions.Regex reEnding = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase 
                                                                                | System.Text.RegularExpressions.RegexOptions.RightToLeft);
				int newlineIndexEnding = -1;
				if (reEnding.IsMatch(itemForList, matchIndex))
					newlineIndexEnding = reEnding.Match(itemForList, matchIndex).Index;

				if (newlineIndexEnding > -1) {
					if (itemForList.StartsWith("..."))
						itemForList = "..." + itemForList.Substring(newlineIndexEnding + reEnding.Match(itemForList, matchIndex).Length);
					else
						itemForList = itemForList.Substring(newlineIndexEnding + reEnding.Match(itemForList, matchIndex).Length);
				}
				// Duplicates are compared in their quoted form, so the same display text is never
				// added twice.
				if ((itemForList != null) && (!resultList.Contains("\"" + itemForList + "\""))) {
					// add double quotes to prevent javascript errors when clicking the suggestions
					resultList.Add("\"" + itemForList + "\"");
					addItem = true;
				}
			}
				
			return addItem;
		} // formatsuggestionlist     

	
		protected virtual void GetPageSize()
		{
		}
	
		                                                             
		/// <summary>
		/// Puts AddNewRecord blank records, plus rebuilt copies of unsaved new rows, at the front
		/// of DataSource. Their UI data goes to the front of UIData so both lists stay
		/// index-aligned.
		/// </summary>
		protected virtual void AddNewRecords()
		{
	
			ArrayList newRecordList = new ArrayList();
			List<Hashtable> uiDataList = new List<Hashtable>();

			// Loop though all the record controls and if the record control
			// does not have a record associated, then create a record 
			// and associate it to the record control. 
			if (!this.ResetData)
			{
				System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)this.FindControl("ApplicationsTableControlRepeater");
				if (rep == null) return; 
	
				foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
				{
					ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
	
					// Only visible new rows are rebuilt; rows hidden by deferred deletion are
					// dropped.
					if (recControl.Visible && recControl.IsNewRecord)
					{
						ApplicationsRecord rec = new ApplicationsRecord();
	
						// Empty text boxes are skipped so that field stays unset instead of being
						// parsed from "".
						if (recControl.Address.Text != "") {
							rec.Parse(recControl.Address.Text, BaseApplicationsTable.Address);
						}
						if (recControl.AvaliableToStart.Text != "") {
							rec.Parse(recControl.AvaliableToStart.Text, BaseApplicationsTable.AvaliableToStart);
						}
						if (recControl.City.Text != "") {
							rec.Parse(recControl.City.Text, BaseApplicationsTable.City);
						}
						if (recControl.EmailAddress.Text != "") {
							rec.Parse(recControl.EmailAddress.Text, BaseApplicationsTable.EmailAddress);
						}
						if (recControl.FirstName.Text != "") {
							rec.Parse(recControl.FirstName.Text, BaseApplicationsTable.FirstName);
						}
						if (recControl.HomePhone.Text != "") {
							rec.Parse(recControl.HomePhone.Text, BaseApplicationsTable.HomePhone);
						}
						if (recControl.Image.Text != "") {
							rec.Parse(recControl.Image.Text, BaseApplicationsTable.Image);
						}
						if (recControl.LastName.Text != "") {
							rec.Parse(recControl.LastName.Text, BaseApplicationsTable.LastName);
						}
						if (recControl.SSN.Text != "") {
							rec.Parse(recControl.SSN.Text, BaseApplicationsTable.SSN);
						}
						if (recControl.State.Text != "") {
							rec.Parse(recControl.State.Text, BaseApplicationsTable.State);
						}
						if (recControl.WorkPhone.Text != "") {
							rec.Parse(recControl.WorkPhone.Text, BaseApplicationsTable.WorkPhone);
						}
						if (recControl.ZIP.Text != "") {
							rec.Parse(recControl.ZIP.Text, BaseApplicationsTable.ZIP);
						}
	
						uiDataList.Add(recControl.PreservedUIData());
						newRecordList.Add(rec);
					}
				}
			}
	
			// Add any new record created above to the DataSource.
			for (int i = 1; i <= this.AddNewRecord; i++)
			{
				// Blank rows always go to the very top. With AddNewRecord 2 and one unsaved new
				// row, the order is blank, blank, rebuilt row, then the fetched records.
				newRecordList.Insert(0, new ApplicationsRecord());
				uiDataList.Insert(0, new Hashtable());
			}
			// The counter is zeroed so the blank rows are added only once, not again on the next
			// load.
			this.AddNewRecord = 0;
			
			if(newRecordList.Count > 0)
			{
				// Existing records keep their order after the inserted ones.
				ArrayList finalList = new ArrayList(this.DataSource);
				finalList.InsertRange(0, newRecordList);
				this.DataSource = (ApplicationsRecord[])finalList.ToArray(typeof(JobApplication.Business.ApplicationsRecord));
			}

			if(uiDataList.Count > 0)
				this.UIData.InsertRange(0, uiDataList);
		}

		/// <summary>
		/// New rows have no stored record, so there is nothing to delete and they are skipped.
		/// Stored rows are appended as bracketed, comma-separated IDs, for example "[12],[15]".
		/// </summary>
		public void AddToDeletedRecordIds(ApplicationsTableControlRow rec)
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

		protected virtual bool InDeletedRecordIds(ApplicationsTableControlRow rec)
		{
			if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
			{
				return false;
			}

			// The brackets prevent partial matches, so "[1]" is not found inside "[12]".
			return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
		}

		/// <summary>
		/// Carried across postbacks by SaveViewState/LoadViewState and also written to session in
		/// SaveControlsToSession.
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


		public virtual void SetAddressLabel()
		{
		}
		
		public virtual void SetAvaliableToStartLabel()
		{
		}
		
		public virtual void SetCityLabel()
		{
		}
		
		public virtual void SetEmailAddressLabel()
		{
		}
		
		public virtual void SetFirstNameLabel1()
		{
		}
		
		public virtual void SetHomePhoneLabel()
		{
		}
		
		public virtual void SetImageLabel()
		{
		}
		
		public virtual void SetLastNameLabel1()
		{
		}
		
		public virtual void SetSSNLabel()
		{
		}
		
		public virtual void SetStateLabel()
		{
		}
		
		public virtual void SetWorkPhoneLabel()
		{
		}
		
		public virtual void SetZIPLabel()
		{
		}
		
        #endregion "Utility functions"

		                                                             
		/// <summary>
		/// Per-row preserved input, read by DataBind at the same index as DataSource.
		/// </summary>
		public List<Hashtable> UIData { 
			get{ return _UIData; }
			set{ _UIData = value; }
		}

		private List<Hashtable> _UIData = new List<Hashtable>();
	
		private int _PageSize;
		private int _PageIndex;
		private int _TotalRecords;
		private int _TotalPages;
		private bool _DisplayLastPage;
		private bool _DataChanged;
		private bool _ResetData;
		private int _AddNewRecord;
		private BaseClasses.Data.OrderBy _CurrentSortOrder;
	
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
				// TotalPages is updated only when PageSize is positive; otherwise it keeps its old
				// value. For example, 0 records gives 0 pages, and 10 records with PageSize 10
				// gives 1 page.
				if (this.PageSize > 0) this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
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
	
		/// <summary>
		/// When true, LoadData moves to the last page.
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
		/// Set by sort clicks, saves and immediate deletes; it makes Control_PreRender run LoadData
		/// and DataBind.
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
		
		/// <summary>
		/// Forces a reload in Control_PreRender and makes AddNewRecords ignore rows that are still
		/// on screen.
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
	
		/// <summary>
		/// Number of blank rows to prepend on the next load; AddNewRecords resets it to 0.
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
		
		public BaseClasses.Data.OrderBy CurrentSortOrder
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
		
		ApplicationsRecord[] _DataSource = null;
		/// <summary>
		/// One page of records, possibly with new records in front; DataBind pairs entries with
		/// repeater rows by index.
		/// </summary>
		public ApplicationsRecord[] DataSource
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
		
		/// <summary>
		/// Each header button is found again by a recursive ID search on every access.
		/// </summary>
		public LinkButton AddressLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "AddressLabel")));
			}
		}
		                          
		public LinkButton AvaliableToStartLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel")));
			}
		}
		                          
		public LinkButton CityLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "CityLabel")));
			}
		}
		                          
		public LinkButton EmailAddressLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "EmailAddressLabel")));
			}
		}
		                          
		public LinkButton FirstNameLabel1
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "FirstNameLabel1")));
			}
		}
		                          
		public LinkButton HomePhoneLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "HomePhoneLabel")));
			}
		}
		                          
		public LinkButton ImageLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "ImageLabel")));
			}
		}
		                          
		public LinkButton LastNameLabel1
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "LastNameLabel1")));
			}
		}
		                          
		public LinkButton SSNLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "SSNLabel")));
			}
		}
		                          
		public LinkButton StateLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "StateLabel")));
			}
		}
		                          
		public LinkButton WorkPhoneLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "WorkPhoneLabel")));
			}
		}
		                          
		public LinkButton ZIPLabel
		{
			get
			{
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "ZIPLabel")));
			}
		}
		
		/// <summary>
		/// Runs the data reload inside a database transaction that is always ended in finally. Any
		/// error is shown as a JavaScript alert rather than propagated.
		/// </summary>
		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
				DbUtils.StartTransaction();
	
				this.RegisterPostback();

				// When the page already has an error, no reload happens, so the user's entered
				// values stay. Otherwise a reload happens only on page refresh, a data change or a
				// reset.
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
	
	
		/// <summary>
		/// Stores sort, paging and pending deletions in session for this control. Control_Init
		/// reads the sort and paging values back on the next load.
		/// </summary>
		protected override void SaveControlsToSession()
		{
			base.SaveControlsToSession();
	
			// Save sort and paging values to session.
			
			if (this.CurrentSortOrder != null)
				this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
			this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
			this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
			this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
		}
		
		/// <summary>
		/// Stores the page's app-relative path in session for the search overload of
		/// CreateWhereClause.
		/// </summary>
		protected void SaveControlsToSession_Ajax()
		{
			System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
		}

	
		/// <summary>
		/// Removes the same session entries that SaveControlsToSession writes.
		/// </summary>
		protected override void ClearControlsFromSession()
		{
			base.ClearControlsFromSession();

			// Clear sort and paging values from session.
			
			this.RemoveFromSession(this, "Order_By");
			this.RemoveFromSession(this, "Page_Index");
			this.RemoveFromSession(this, "Page_Size");
			this.RemoveFromSession(this, "DeletedRecordIds");
		}
	
	
		/// <summary>
		/// On postback this replaces the values that Init took from session. A missing sort gives
		/// an empty OrderBy, not the default Address sort.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
	
			// The view state key differs from the "Order_By" session key.
			string orderByStr = (string)ViewState["ApplicationsTableControl_OrderBy"];
			if (orderByStr != null && orderByStr.Length > 0)
				this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
			else
				this.CurrentSortOrder = new OrderBy(true, true);

			if (ViewState["Page_Index"] != null)
				this.PageIndex = (int)ViewState["Page_Index"];
			if (ViewState["Page_Size"] != null)
				this.PageSize = (int)ViewState["Page_Size"];
			this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
		}
	
		/// <summary>
		/// The values are written before base.SaveViewState is called so they are included in the
		/// state it returns.
		/// </summary>
		protected override object SaveViewState()
		{
			if (this.CurrentSortOrder != null)
				this.ViewState["ApplicationsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
			this.ViewState["Page_Index"] = this.PageIndex;
			this.ViewState["Page_Size"] = this.PageSize;
			this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
			return base.SaveViewState();
		}
	
		#region "Event Handlers"


		/// <summary>
		/// If Address is already in the sort, its direction flips. Otherwise the whole sort is
		/// replaced by Address ascending. Starting from Address ascending, a click gives
		/// descending; a later City click gives City ascending only.
		/// </summary>
		public virtual void AddressLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.Address);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.Address, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		/// <summary>
		/// The same toggle-or-replace rule applies for AvaliableToStart; setting DataChanged makes
		/// PreRender reload.
		/// </summary>
		public virtual void AvaliableToStartLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.AvaliableToStart);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.AvaliableToStart, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		public virtual void CityLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.City);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.City, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		public virtual void EmailAddressLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.EmailAddress);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.EmailAddress, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		public virtual void FirstNameLabel1_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.FirstName);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.FirstName, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		/// <summary>
		/// The same toggle-or-replace rule applies for HomePhone.
		/// </summary>
		public virtual void HomePhoneLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.HomePhone);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.HomePhone, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		public virtual void ImageLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.Image);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.Image, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		public virtual void LastNameLabel1_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.LastName);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.LastName, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		/// <summary>
		/// The same toggle-or-replace rule applies for SSN.
		/// </summary>
		public virtual void SSNLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.SSN);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.SSN, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		public virtual void StateLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.State);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.State, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		public virtual void WorkPhoneLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.WorkPhone);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.WorkPhone, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		/// <summary>
		/// The same toggle-or-replace rule applies for ZIP, the last sortable header.
		/// </summary>
		public virtual void ZIPLabel_Click(object sender, EventArgs args)
		{
			OrderByItem sd = this.CurrentSortOrder.Find(BaseApplicationsTable.ZIP);
			if (sd == null) { 
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseApplicationsTable.ZIP, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}

			this.DataChanged = true;

		}

		#endregion
		
		
		#region "Helper properties"
		
		/// <summary>
		/// The page evaluates the URL's expressions with this control as the context.
		/// </summary>
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
		}
		
		/// <summary>
		/// When the URL has parameters for this control, they are evaluated against the selected
		/// row's record. A "{" in the URL with no selected row throws the "Err:NoRecSelected"
		/// resource message.
		/// </summary>
		public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
		{
			// Determine if this url uses any parameters that I can evaluate.
			bool useMe = AreAnyUrlParametersForMe(url, arg);
			if (useMe)
			{
				ApplicationsTableControlRow row = this.GetSelectedRecordControl();
				if (row == null && url.IndexOf("{") >= 0) // if there is any parameter expression for the selected control
				{
					throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
				}
				JobApplication.Business.ApplicationsRecord rec = null;
				if (row != null)
					rec = row.GetRecord();
					
				return EvaluateExpressions(url, arg, rec, bEncrypt);
			}
			else
			{
				return url;
			}
		}
		
		/// <summary>
		/// Returns null here, so no row counts as selected unless a derived class overrides it.
		/// </summary>
		public virtual ApplicationsTableControlRow GetSelectedRecordControl()
		{
			return null;
		}
		
		/// <summary>
		/// Returns an empty array here, so DeleteSelectedRecords throws unless this is overridden.
		/// </summary>
		public virtual ApplicationsTableControlRow[] GetSelectedRecordControls()
		{
			
			return (new ArrayList()).ToArray(Type.GetType("JobApplication.UI.Controls.ShowJobOpeningsTableInTable.ApplicationsTableControlRow")) as ApplicationsTableControlRow[];
		}

		/// <summary>
		/// Deferred mode hides the selected rows and queues stored ones for SaveData. Immediate
		/// mode deletes each row now and flags a reload.
		/// </summary>
		public virtual void DeleteSelectedRecords(bool deferDeletion)
		{
			ApplicationsTableControlRow[] recList = this.GetSelectedRecordControls();
			if (recList.Length == 0)
			{
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
			}
				
			foreach (ApplicationsTableControlRow recCtl in recList)
			{
				if (deferDeletion)
				{
					// New rows are only hidden, since they have no stored record to delete.
					if (!recCtl.IsNewRecord)
					{
						this.AddToDeletedRecordIds(recCtl);
					}
					recCtl.Visible = false;
				}
				else
				{
					recCtl.Delete();
					this.DataChanged = true;
					this.ResetData = true;
				}
			}
		} // DeleteSelectedRecords

		/// <summary>
		/// Returns every repeater row in display order, or null when the repeater is not found.
		/// </summary>
		public ApplicationsTableControlRow[] GetRecordControls()
		{
	
			ArrayList recList = new ArrayList();

			System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)this.FindControl("ApplicationsTableControlRepeater");
			if (rep == null) return null; 
	
			foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
			{
				ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
				recList.Add(recControl);
			}
	
			return (ApplicationsTableControlRow[])recList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowJobOpeningsTableInTable.ApplicationsTableControlRow"));

		}
		#endregion
		
		/// <summary>
		/// Hides the base Page property with one typed as BaseApplicationPage, which is used for
		/// ErrorOnPage, IsPageRefresh and resource lookups.
		/// </summary>
		public new JobApplication.UI.BaseApplicationPage Page
		{
			get
			{
				return ((JobApplication.UI.BaseApplicationPage)base.Page);
			}
		}
		
	}
	#endregion
	
} // namespace JobApplication.UI.Controls.ShowJobOpeningsTableInTable
