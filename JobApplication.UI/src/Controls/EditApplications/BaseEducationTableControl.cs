#region "Imports"
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;
#endregion

namespace JobApplication.UI.Controls.EditApplications
{
	#region "Class BaseEducationTableControl"

	/// <summary>
	/// The BaseEducationTableControl class is the base class for the education table control.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class BaseEducationTableControl : 
			BaseApplicationTableControl
	{
	
	#region "Event Handlers"


		public BaseEducationTableControl()
		{
			this.Init += Control_Init;
			this.Load += Control_Load;
			this.PreRender += Control_PreRender;
		}
		
		
		/// <summary>
		///  The Page calls this method as part of the loading process.
		/// </summary>
		protected virtual void Control_Init(System.Object sender, System.EventArgs e)
		{
			// Read sort order from session variable.
			if(InSession(this, "Order_By"))
				this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
			else
				this.CurrentSortOrder = new OrderBy(true,true);			
			
			// Page size defaults to 10 and page index to 0. These values must be read before
			// ClearControlsFromSession, which removes the same keys.
			this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
			this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
			
			// Clear other session variables if the page wasn't reloaded as a result of a button click. This could be a new page load or a page refresh.
			ClearControlsFromSession();
		}

		// To customize, override this method in EducationTableControl.
		/// <summary>
		///  The Page calls this method as part of the loading process.
		/// </summary>
		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
			SaveControlsToSession_Ajax(); // this section gets the current context

			// The resource text is placed inside a single-quoted script string, so it must not
			// contain an unescaped single quote. Returning false from the confirm cancels the
			// postback.
			this.EducationDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
			
			// Add buttons click event handlers
			
			EducationPagination.FirstPage.Click += new ImageClickEventHandler(this.EducationPagination_FirstPage_Click);
			EducationPagination.LastPage.Click += new ImageClickEventHandler(this.EducationPagination_LastPage_Click);
			EducationPagination.NextPage.Click += new ImageClickEventHandler(this.EducationPagination_NextPage_Click);
			EducationPagination.PageSizeButton.Click += new EventHandler(this.EducationPagination_PageSizeButton_Click);
			EducationPagination.PreviousPage.Click += new ImageClickEventHandler(this.EducationPagination_PreviousPage_Click);
			this.AttendedFromLabel.Click += new EventHandler(this.AttendedFromLabel_Click);
			this.AttendedToLabel.Click += new EventHandler(this.AttendedToLabel_Click);
			this.CreditHoursCompletedLabel.Click += new EventHandler(this.CreditHoursCompletedLabel_Click);
			this.GraduateLabel.Click += new EventHandler(this.GraduateLabel_Click);
			this.MajorLabel.Click += new EventHandler(this.MajorLabel_Click);
			this.MinorLabel.Click += new EventHandler(this.MinorLabel_Click);
			this.SchoolLocationLabel1.Click += new EventHandler(this.SchoolLocationLabel1_Click);
			this.SchoolNameLabel1.Click += new EventHandler(this.SchoolNameLabel1_Click);
			this.EducationAddButton.Click += new ImageClickEventHandler(this.EducationAddButton_Click);
			this.EducationDeleteButton.Click += new ImageClickEventHandler(this.EducationDeleteButton_Click);
			this.EducationResetButton.Click += new ImageClickEventHandler(this.EducationResetButton_Click);
		}
		

		/// <summary>
		/// This method is called to set the data source of the control.
		/// </summary>
		public virtual void LoadData()
		{
			try
			{
			WhereClause wc = CreateWhereClause();
			
			// RunQuery is false when no application record is on the page. The table then shows
			// only rows being added and does not query the database.
			if (wc != null && wc.RunQuery == false)
			{
				this.DataSource = new EducationRecord[] {};
				AddNewRecords();
				return;
			}

			OrderBy orderBy = CreateOrderBy();

			// Retrieve the total count of records (for pagination)
			this.GetPageSize();

			// This setter also sets TotalPages, which the clamp below depends on. For example,
			// with 3 pages a PageIndex of 5 becomes 2, and with 0 pages it becomes 0.
			this.TotalRecords = BaseEducationTable.GetRecordCount(wc);

			// Except in the case where the user enters a number for current page, we should always respect 
			// DisplayLastPage setting at this final place where number of pages are known and
			// the PageIndex is to be set (PageIndex = Last page index)
			if (this.TotalPages <= 0 || this.PageIndex < 0)
				this.PageIndex = 0;
			else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
				this.PageIndex = this.TotalPages - 1;

			if (this.TotalRecords <= 0)
			{	// No records were retrieved
				// Populate the records with an empty data source
				this.DataSource = new	EducationRecord[] {};
			} 
			else if  (this.AddNewRecord > 0)
			{  // New records are being added
			 	// Existing rows are rebuilt from their controls rather than re-queried, so unsaved
			 	// edits survive the added row. New rows are skipped here because AddNewRecords
			 	// adds them back. UIData gets one entry per kept record so its indexes stay
			 	// aligned with DataSource.
			 	ArrayList newDataSource = new ArrayList(0); 
				foreach(EducationTableControlRow recControl in this.GetRecordControls())
				{
					if (!recControl.IsNewRecord)
					{
						// Populate the record from the control to prevent loosing the changes the user
						// has made
						recControl.DataSource = recControl.GetRecord();
						recControl.GetUIData();
						newDataSource.Add(recControl.DataSource);
						this.UIData.Add(recControl.PreservedUIData());
					}
				}
				this.DataSource = (EducationRecord[])(newDataSource.ToArray(typeof(EducationRecord)));
			}
			else
			{	
				this.DataSource = BaseEducationTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
			}

			AddNewRecords();
			
            EducationToggleAll.Checked = false;
		}
		catch(Exception ex)
		{
			// The outer message is combined with the inner one. The new exception keeps only the
			// inner exception as its cause.
			String msg = ex.Message;
			if (ex.InnerException != null)
				msg += " InnerException: " + ex.InnerException.Message;
			throw new Exception(msg, ex.InnerException);
		}
	}


		/// <summary>
		/// Binds the data source to the pagination controls and to each row of the repeater.
		/// </summary>
		public override void DataBind()
		{
			base.DataBind();
			if (DataSource == null)
				return;			
			
			// Bind the buttons for EducationTableControl pagination.
			BindPaginationControls();
			
			Repeater rep = ((Repeater)FindControl("EducationTableControlRepeater"));
			if (rep == null)
				return;
			
			// Bind the repeater with the list of records to expand the UI.
			rep.DataSource = DataSource;
			rep.DataBind();
			
			// Initialize the repeater and databind each row.
			int index = 0;
			foreach (RepeaterItem repItem in rep.Items)
			{
				// Loop through all rows in the table, set its DataSource and call DataBind().
				EducationTableControlRow rec = ((EducationTableControlRow)(repItem.FindControl("EducationTableControlRow")));
				// Rows pair with DataSource and UIData by position. This relies on AddNewRecords
				// prepending the same number of items to both.
				rec.DataSource = this.DataSource[index];
				if (UIData.Count > index)
					rec.PreviousUIData = this.UIData[index];
				rec.DataBind();
		        // Rows pending deletion stay in the repeater and are only hidden, so their ids are
		        // still found when SaveData runs.
		        rec.Visible = !InDeletedRecordIds(rec);
				index++;
			}
			
			// Hook-up aggregate labels and buttons.
			this.SetAttendedFromLabel();
			this.SetAttendedToLabel();
			this.SetCreditHoursCompletedLabel();
			this.SetGraduateLabel();
			this.SetMajorLabel();
			this.SetMinorLabel();
			this.SetSchoolLocationLabel1();
			this.SetSchoolNameLabel1();
			
			// Set the properties of the data labels and other controls
			this.SetFormulaControls();
		}


		/// <summary>
		/// Sets the properties of the formula controls on this panel.
		/// </summary>
		public virtual void SetFormulaControls()
		{
		}

		/// <summary>
		/// This method is called after the LoadData event has concluded, but before the DataBind method.
		/// In this method:
		///  You can register Post Back Control IDs for a control, if it was necessary.
		/// </summary>
		public virtual void RegisterPostback()
		{
		}


		/// <summary>
		/// Evaluates the formula written for the total controls on this panel.
		/// </summary>
		/// <returns>string</returns>
		public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
		{
			FormulaEvaluator eval = new FormulaEvaluator();
			eval.DataSource = dataSourceForEvaluate;
			eval.CallingControl = this;
			object value = eval.Evaluate(formula);

			// A null result becomes an empty string. A format is applied only when one is given.
			if (value == null)
				return "";
			else if (format != null)
				return BaseFormulaUtils.Format(value, format);
			else
				return value.ToString();
		}


		/// <summary>
		/// Evaluates the formula written for the total controls on this panel.
		/// </summary>
		/// <returns>string</returns>
		public virtual string EvaluateFormula(string formula)
		{
			return EvaluateFormula(formula, null, null);
		}
		
		/// <summary>
		/// Evaluates the formula written for the total controls on this panel.
		/// </summary>
		/// <returns>string</returns>
		public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
		{
			return EvaluateFormula(formula, dataSourceForEvaluate, null);
		}
		
		/// <summary>
		/// Reset the control, force a new query.
		/// </summary>
		public virtual void ResetControl()
		{
			// The sort is replaced with the session copy if present, or otherwise the default, and
			// paging returns to the first page.
			this.CurrentSortOrder.Reset();
		
			//  Read sort order from session variable.
			if(InSession(this, "Order_By"))
				this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
			else
				this.CurrentSortOrder = new OrderBy(true,true);			
			
			this.PageIndex = 0;
		}

		/// <summary>
		/// Binds the pagination buttons and labels to the current page state.
		/// </summary>
		protected virtual void BindPaginationControls()
		{
			this.EducationPagination.FirstPage.Enabled = !(this.PageIndex == 0);
			// When there are no pages, PageIndex 0 differs from TotalPages - 1 (which is -1).
			// Without the checks below, Last and Next would stay enabled.
			this.EducationPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
			if (this.TotalPages == 0)
				this.EducationPagination.LastPage.Enabled = false;
			this.EducationPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
			if (this.TotalPages == 0)
				this.EducationPagination.NextPage.Enabled = false;
			this.EducationPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

			// Bind the pagination labels.
			if (this.TotalPages > 0)
				this.EducationPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
			else
				this.EducationPagination.CurrentPage.Text = "0";
			this.EducationPagination.PageSize.Text = this.PageSize.ToString();
			this.EducationPagination.TotalItems.Text = this.TotalRecords.ToString();
			this.EducationPagination.TotalPages.Text = this.TotalPages.ToString();
		}

		/// <summary>
		/// Saves the visible rows and deletes the rows marked for deletion.
		/// </summary>
		public virtual void SaveData()
		{
			// Rows marked for deletion are hidden but still in the repeater, so they are deleted
			// here. Hidden rows that are not in the list are new rows the user removed, and they
			// are skipped so they are never inserted.
			foreach (EducationTableControlRow recCtl in this.GetRecordControls())
			{
				if (this.InDeletedRecordIds(recCtl))
					recCtl.Delete();
				else if (recCtl.Visible)
					recCtl.SaveData();
			}

			// Set flags to reload the data from the database.
			this.DataChanged = true;
			this.ResetData = true;

			// Saved rows are no longer new, so a later reload does not treat them as additions.
			foreach (EducationTableControlRow recCtl in this.GetRecordControls())
				recCtl.IsNewRecord = false;

			// The list is cleared so rows deleted in this save are not deleted again on the next
			// one.
			this.DeletedRecordIds = null;
		}

		/// <summary>
		/// Returns the sort order used to retrieve the records.
		/// </summary>
		public virtual OrderBy CreateOrderBy()
		{
			return this.CurrentSortOrder;
		}
		
        #endregion
		#region "Helper Properties"
		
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
		/// This method is called when the record count is needed to establish the number of pages for pagination.
		/// It filters the records by the application shown on the page.
		/// </summary>
public virtual WhereClause CreateWhereClause()
{
	// The shared table instance may carry a filter from an earlier query, so it is cleared first.
	EducationTable.Instance.InnerFilter = null;
	WhereClause wc = new WhereClause();

	KeyValue searchControlkeyValue = new KeyValue();
	
		// Education rows are limited to the application shown by ApplicationsRecordControl.
		// Without that control or its record, nothing is queried.
		ApplicationsRecordControl filter0 = MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
	if (filter0 != null && filter0.GetRecord() != null) {
		wc.iAND(BaseEducationTable.ApplicationID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, filter0.GetRecord().ID0.ToString());
searchControlkeyValue.AddElement(BaseEducationTable.ApplicationID.InternalName, filter0.GetRecord().ID0.ToString());
	} else {
		wc.RunQuery = false;
		return wc;
	}
	  
	  
	// The key is kept in session so the overload that takes search text can rebuild the same
	// application filter.
	System.Web.HttpContext.Current.Session["EducationTableControlWhereClause"] = searchControlkeyValue.ToXmlString();
	 
  return wc;

}

public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
{
	EducationTable.Instance.InnerFilter = null;
	WhereClause wc = new WhereClause();
	
	// CreateWhereClause from session
		String keyValue1 = System.Web.HttpContext.Current.Session["EducationTableControlWhereClause"] as String;
	// Only a valid XML key adds the application condition. Without one, the clause has no
	// condition.
	if (keyValue1 != null && KeyValue.IsXmlKey(keyValue1)) {
		KeyValue key1 = KeyValue.XmlToKey(keyValue1);
		if (key1 != null && key1.ContainsColumn(BaseEducationTable.ApplicationID)) {
		wc.iAND(BaseEducationTable.ApplicationID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, key1.GetColumnValue(BaseEducationTable.ApplicationID).ToString());
	}
}   
	return wc;
}

public virtual bool FormatSuggestions(String prefixText, String resultItem, int columnLength, String AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, String AutoTypeAheadWordSeparators, ArrayList resultList)
{
	// Both strings are upper-cased with the current culture. The result is -1 when the prefix is
	// absent.
	int startPos = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
	string outputString = null;
	bool foundMatch = false;
	bool isSelectionAdded = false;
	
	// In this mode a match that is not at the start counts only when a word separator precedes it.
	// The separators and prefixText are placed into the pattern unescaped, so they act as regex
	// syntax.
	if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && startPos != 0)
	{
		System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators 
			+ prefixText, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		
		if (regex1.IsMatch(resultItem))
		{
			startPos = regex1.Match(resultItem).Index;
			foundMatch = true;
		}
		
		if (resultItem[startPos].ToString() != " ")
		{
			regex1 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators 
				+ prefixText, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			
			if (regex1.IsMatch(resultItem))
			{
				startPos = regex1.Match(resultItem).Index;
				foundMatch = true;
			}
		}
	}
	
	if (startPos == 0 || foundMatch || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
	{
	if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
		{
			System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"\S*" 
				+ prefixText, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			
			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regex1.IsMatch(resultItem))
			{
				startPos = regex1.Match(resultItem).Index;
				foundMatch = true;
			}
			
			// Output is limited to columnLength, with "..." marking cut ends. For example, with
			// columnLength 20: a match at 0 gives 17 characters plus "...", and a match at 5 gives
			// "..." plus 14 characters plus "...".
			if ((resultItem.Length - startPos) <= columnLength)
			{
				if (startPos == 0)
				{
					outputString = resultItem;
				}
				else
				{
					outputString = "..." + resultItem.Substring(startPos, resultItem.Length - startPos);
				}
			}
			else
			{
				if (startPos == 0)
				{
					outputString = resultItem.Substring(startPos, columnLength - 3) + "...";
				}
				else
				{
					outputString = "..." + resultItem.Substring(startPos, columnLength - 6) + "...";
				}
			}
			
		}
		else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
		{
			// The match is centred in the window. For example, with columnLength 20 and a match at
			// 40, characters 30 to 49 are shown between ellipses.
			int stringHalf = columnLength / 2;
			
			if (resultItem.Length <= columnLength)
			{
				outputString = resultItem;
			}
			else if ((startPos + prefixText.Length) == columnLength)
			{
				outputString = resultItem.Substring(0, columnLength) + "...";
			}
			else if ((resultItem.Length - startPos) < stringHalf)
			{
				outputString = "..." 
					+ resultItem.Substring(resultItem.Length - columnLength, columnLength);
			}
			else if (startPos <= stringHalf)
			{
				outputString = resultItem.Substring(0, columnLength) + "...";
			}
			else
			{
				outputString = "..." + resultItem.Substring(startPos - stringHalf, columnLength) + "...";
			}
		}
		else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
		{
			// The cut point moves to the next whitespace after the match, so the matched
			// word is shown whole.
			System.Text.RegularExpressions.Regex regex1 = 
				new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			
			int matchEnd = resultItem.IndexOf(prefixText, Math.Max(startPos, 0), StringComparison.CurrentCultureIgnoreCase);
			matchEnd = (matchEnd < 0) ? startPos + 1 : matchEnd + prefixText.Length;
			if (regex1.IsMatch(resultItem, matchEnd))
			{
				startPos = regex1.Match(resultItem, matchEnd).Index;
			}
			else
			{
				startPos = resultItem.Length;
			}
			
			if (startPos > resultItem.Length)
			{
				startPos = resultItem.Length;
			}
			
			if (startPos <= columnLength)
			{
				if (startPos == resultItem.Length)
				{
					outputString = resultItem.Substring(0, startPos);
				}
				else
				{
					outputString = resultItem.Substring(0, startPos) + "...";
				}
			}
			else
			{
				if (startPos == resultItem.Length)
				{
					outputString = "..." + resultItem.Substring(startPos 
						- (columnLength - 3), columnLength - 3);
				}
				else
				{
					outputString = "..." + resultItem.Substring(startPos 
						- (columnLength - 6), columnLength - 6) + "...";
				}
			}
		}
		
		// The suggestion is then cut to the single line that holds the match. Text after the next
		// line break and before the previous one, searched right to left from the match, is
		// dropped.
		int tempStartPos = outputString.IndexOf(prefixText,System.StringComparison.CurrentCultureIgnoreCase);
		System.Text.RegularExpressions.Regex parseRegex1 = 
			new System.Text.RegularExpressions.Regex(@"(\r\n|\n)",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		
		int endLinePos = -1;
		if (parseRegex1.IsMatch(outputString, tempStartPos))
		{
			endLinePos = (parseRegex1.Match(outputString, tempStartPos).Index);
		}
		if (endLinePos > -1)
		{
			if (outputString.EndsWith("..."))
			{
				outputString = outputString.Substring(0, endLinePos) + "...";
			}
			else
			{
				outputString = outputString.Substring(0, endLinePos);
			}
		}
		
		parseRegex1 = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)",
			System.Text.RegularExpressions.RegexOptions.IgnoreCase 
			| System.Text.RegularExpressions.RegexOptions.RightToLeft);
		
		int startLinePos = -1;
		if (parseRegex1.IsMatch(outputString, tempStartPos))
		{
			startLinePos = (parseRegex1.Match(outputString, tempStartPos).Index);
		}
		if (startLinePos > -1)
		{
			if (outputString.StartsWith("..."))
			{
				outputString = "..." 
					+ outputString.Substring(startLinePos + parseRegex1.Match(outputString, tempStartPos).Length);
			}
			else
			{
				outputString = outputString.Substring(startLinePos 
					+ parseRegex1.Match(outputString, tempStartPos).Length);
			}
		}
		
		if ((outputString != null) && !resultList.Contains("\"" + outputString + "\""))
		{
			// Suggestions are returned in double quotes. The method returns true only when an
			// entry was added.
			resultList.Add("\"" + outputString + "\"");
			isSelectionAdded = true;
		}
	}
	return isSelectionAdded;
}

		/// <summary>
		/// Get the Page Size from the pagination.
		/// </summary>
		/// <returns>void</returns>
		protected virtual void GetPageSize()
		{
			//Get the items per page value set by the user
			if (EducationPagination.PageSize.Text.Length > 0)
    		{
			}
		}
		
		/// <summary>
        /// Adds the newly added records to the data source
		/// </summary>
		/// <returns>void</returns>
		protected virtual void AddNewRecords()
		{
			// Insert the added records into the data source.
			ArrayList newDataSource = new ArrayList(); 
			List<Hashtable> newUIData = new List<Hashtable>();
			// After a save, ResetData is true and the new rows are already stored, so they are not
			// carried over again. Otherwise each visible new row is rebuilt from its text boxes so
			// typed values survive the rebind. Empty fields are left unset rather than parsed.
			if (this.ResetData == false)
			{
				Repeater rep = ((Repeater)FindControl("EducationTableControlRepeater"));
				if (rep == null)
					return;

				foreach (RepeaterItem repItem in rep.Items)
				{
					EducationTableControlRow rec = ((EducationTableControlRow)(repItem.FindControl("EducationTableControlRow")));
					if (rec.Visible && rec.IsNewRecord)
					{
						EducationRecord newRecord = new EducationRecord();
					
						if (rec.AttendedFrom.Text != "")
							newRecord.Parse(rec.AttendedFrom.Text, BaseEducationTable.AttendedFrom);
						if (rec.AttendedTo.Text != "")
							newRecord.Parse(rec.AttendedTo.Text, BaseEducationTable.AttendedTo);
						if (rec.CreditHoursCompleted.Text != "")
							newRecord.Parse(rec.CreditHoursCompleted.Text, BaseEducationTable.CreditHoursCompleted);
						if (rec.Graduate.Text != "")
							newRecord.Parse(rec.Graduate.Text, BaseEducationTable.Graduate);
						if (rec.Major.Text != "")
							newRecord.Parse(rec.Major.Text, BaseEducationTable.Major);
						if (rec.Minor.Text != "")
							newRecord.Parse(rec.Minor.Text, BaseEducationTable.Minor);
						if (rec.SchoolLocation.Text != "")
							newRecord.Parse(rec.SchoolLocation.Text, BaseEducationTable.SchoolLocation);
						if (rec.SchoolName.Text != "")
							newRecord.Parse(rec.SchoolName.Text, BaseEducationTable.SchoolName);
						newUIData.Add(rec.PreservedUIData());
						newDataSource.Add(newRecord);
					}
				}
			}
			
			// Blank rows go to the front, one per AddNewRecord. The counter is then cleared so the
			// rows are added only once.
			for (int i = 1; i <= this.AddNewRecord; i++)
			{
				newDataSource.Insert(0, new EducationRecord());
				newUIData.Insert(0, new Hashtable());
			}
			this.AddNewRecord = 0;

			if (newDataSource.Count > 0)			
			{ // Assign the new collection to the data source.
				// New rows always precede loaded rows. UIData receives the same number of entries
				// at the same positions, which keeps DataBind's index pairing valid.
				ArrayList arrDataSource = new ArrayList(this.DataSource);
				arrDataSource.InsertRange(0, newDataSource);
				this.DataSource = (EducationRecord[])(arrDataSource.ToArray(typeof(EducationRecord)));
			}
			
			if (newUIData.Count > 0)
				this.UIData.InsertRange(0, newUIData);
		}
		
		public void AddToDeletedRecordIds(EducationTableControlRow rec) 
		{
			if (rec.IsNewRecord)
				return;
				
			if (DeletedRecordIds != null && DeletedRecordIds.Length > 0)
			{
				DeletedRecordIds += ",";
			}
			// Ids are stored as "[id1],[id2]". The brackets keep the substring test in
			// InDeletedRecordIds exact, so "[12]" does not match "[123]". No duplicate check is
			// made, and a repeated id does not change the lookup.
			DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
		}

		protected virtual bool InDeletedRecordIds(EducationTableControlRow rec) 
		{
			if (DeletedRecordIds == null || DeletedRecordIds.Length == 0)
				return false;
				
			return DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0;
		}

		private string _DeletedRecordIds;
		public string DeletedRecordIds {
			get {
				return _DeletedRecordIds;
			}				
			set {
				_DeletedRecordIds = value;
			}
		}
		 
		#endregion
		#region "Helper Functions"
		
		public virtual void SetAttendedFromLabel() 
		{
		}
		
		public virtual void SetAttendedToLabel() 
		{
		}
		
		public virtual void SetCreditHoursCompletedLabel() 
		{
		}
		
		public virtual void SetGraduateLabel() 
		{
		}
		
		public virtual void SetMajorLabel() 
		{
		}
		
		public virtual void SetMinorLabel() 
		{
		}
		
		public virtual void SetSchoolLocationLabel1() 
		{
		}
		
		public virtual void SetSchoolNameLabel1() 
		{
		}
		
		#endregion
		#region "Helper Functions"
		
		/// <summary>
		/// The Page calls this method at the end of the event life cycle.
		/// </summary>
		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			try {
				DbUtils.StartTransaction();
				
				this.RegisterPostback();
				
                // After a handler error nothing is reloaded, so the posted values stay on screen.
                // A reload happens only on refresh or when a handler set DataChanged or ResetData.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
				{
                    // This must be read before LoadData, because AddNewRecords resets AddNewRecord
                    // to 0, and the focus step needs to know whether a row was just added.
                    bool isNavigatingToAddedRow = (AddNewRecord > 0);
                    				
					LoadData();
					DataBind();
                    
                    if (isNavigatingToAddedRow)
                        SetFocusToAddedRow();
				}
			}
			catch (Exception ex) {
				// A failure while loading is shown as a script alert instead of failing the whole
				// page.
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			} finally {
				DbUtils.EndTransaction();
			}
		}
		
		protected virtual void SetFocusToAddedRow()
		{
			Repeater rep = ((Repeater)FindControl("EducationTableControlRepeater"));
			if (rep == null || rep.Items.Count == 0)
				return;

			foreach (RepeaterItem repItem in rep.Items)
			{
				// Focus goes to the first visible editable child of the first new row. New rows
				// are at the top, so the loop stops at the first one found.
				this.Page.LoadFocusScripts(repItem);
				EducationTableControlRow rec = ((EducationTableControlRow)(repItem.FindControl("EducationTableControlRow")));
				if (rec.IsNewRecord)
				{
					foreach (Control childCtrl in rec.Controls)
					{
						if (childCtrl.Visible && (this.Page.IsControlEditable(childCtrl, false)))
						{
							childCtrl.Focus();
							// The update panel is refreshed so the focus also applies on a partial
							// postback.
							UpdatePanel panel = ((UpdatePanel)(this.Page.FindControlRecursively("UpdatePanel1")));
							if (panel != null)
								panel.Update();
							return;
						}
					}
                    return;
				}
			}
		}
		
		/// <summary>
		/// Saves the control properties into the session.
		/// </summary>
		protected override void SaveControlsToSession()
		{
			// Call the base class to save all of the base class properties
			base.SaveControlsToSession();
			
			// Save the properties for this specific control.
			if(this.CurrentSortOrder != null)
			SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
			// These keys match the ones Control_Init reads and ClearControlsFromSession removes.
			SaveToSession(this, "Page_Index", this.PageIndex.ToString());
			SaveToSession(this, "Page_Size", this.PageSize.ToString());
			SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
		}

		/// <summary>
		/// Saves the control properties into the session to work with Ajax
		/// </summary>
		protected void SaveControlsToSession_Ajax()
		{
			// Save the Page AppRelativeVirtualPath
			HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
		}

		/// <summary>
		/// Clear the control properties from the session.
		/// </summary>
		protected override void ClearControlsFromSession()
		{
			// Call the base class to clear all of the base class properties
			base.ClearControlsFromSession();
			
			// Clear the properties for this specific control.
			RemoveFromSession(this, "Order_By");
			RemoveFromSession(this, "Page_Index");
			RemoveFromSession(this, "Page_Size");
			RemoveFromSession(this, "DeletedRecordIds");
		}

		/// <summary>
		/// Loads the control properties back from the ViewState.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
			
			// View state is loaded after Init, so on a postback these values replace the ones read
			// from the session in Control_Init. A missing or empty sort falls back to the default
			// order.
			string orderByStr = (string)ViewState["EducationTableControl_OrderBy"];
			if (orderByStr != null && orderByStr.Length > 0)
				CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
			else
				CurrentSortOrder = new OrderBy(true,true);
			
			if (ViewState["Page_Index"] != null)
				PageIndex = ((int)ViewState["Page_Index"]);
			if (ViewState["Page_Size"] != null)
				PageSize = ((int)ViewState["Page_Size"]);
			// Restoring the ids keeps deferred deletions pending across postbacks until the
			// application is saved.
			DeletedRecordIds = ((string)ViewState["DeletedRecordIds"]);
		}

		/// <summary>
		/// Overrides the base class method and Saves the control properties to the ViewState.
		/// </summary>
		protected override object SaveViewState()
		{
			if(this.CurrentSortOrder != null)
				ViewState["EducationTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
			ViewState["Page_Index"] = this.PageIndex;
			ViewState["Page_Size"] = this.PageSize;
			ViewState["DeletedRecordIds"] = DeletedRecordIds;
			// The base call comes last so the entries written above are part of the returned
			// state.
			return base.SaveViewState();
		}
		#endregion
		#region "Event Handlers"

		
		// Handlers for button push events

        /// <summary>
		/// This method is called when the "First Page" button is clicked.
		/// </summary>
		public virtual void EducationPagination_FirstPage_Click(Object sender, ImageClickEventArgs args)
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
		/// This method is called when the "Last Page" button is clicked.
		/// </summary>
		public virtual void EducationPagination_LastPage_Click(Object sender, ImageClickEventArgs args)
		{
			try {
				// The actual last index is known only after counting, so LoadData resolves it.
				this.DisplayLastPage = true;
				this.DataChanged = true;
			} catch (Exception ex) {
				this.Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}				
		


		/// <summary>
		/// This method is called when the "Next Page" button is clicked.
		/// </summary>
		public virtual void EducationPagination_NextPage_Click(Object sender, ImageClickEventArgs args)
		{
			try {
				// There is no upper bound here. LoadData clamps an index past the last page.
				this.PageIndex += 1;
				this.DataChanged = true;
			} catch (Exception ex) {
				this.Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}				
		


		/// <summary>
		/// This event handler method is called when the value of page size is changed by the user.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>

		public virtual void EducationPagination_PageSizeButton_Click(Object sender, System.EventArgs args)
		{	
			try {
				this.DataChanged = true;
				// Non-numeric input throws. The catch sets ErrorOnPage, so PreRender does not
				// reload.
				this.PageSize = Convert.ToInt32(EducationPagination.PageSize.Text);
				// The page number the user enters starts at 1, so page 3 becomes index 2.
				this.PageIndex = Convert.ToInt32(this.EducationPagination.CurrentPage.Text) - 1;
			} catch (Exception ex) {
				this.Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}				
		


		/// <summary>
		/// This method is called when the "Previous Page" button is clicked.
		/// </summary>
		public virtual void EducationPagination_PreviousPage_Click(Object sender, ImageClickEventArgs args)
		{
			try {
				if(this.PageIndex > 0)
				{
					this.PageIndex -= 1;
					this.DataChanged = true;
				}
			} catch (Exception ex) {
				this.Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}				
		


		/// <summary>
		/// This event method gets called when the control's label is clicked.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="arguments">Events arguments.</param>
		public virtual void AttendedFromLabel_Click(Object sender, EventArgs args)
		{
			// Retrieve the OrderByItem object if it exists in the current sort order collection.
			OrderByItem orderByItem = this.CurrentSortOrder.Find(BaseEducationTable.AttendedFrom);

			// Clicking a column that is not in the sort replaces the whole sort with that column
			// ascending. Clicking a column already in the sort reverses its direction.
			if(orderByItem == null)
			{
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseEducationTable.AttendedFrom, OrderByItem.OrderDir.Asc);
			}
			else
			{
				//Call the helper method that reverses the direction of the sort order of the column that is clicked.
				orderByItem.Reverse();
			}

			this.DataChanged = true;
		}
		


		/// <summary>
		/// This event method gets called when the control's label is clicked.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="arguments">Events arguments.</param>
		public virtual void AttendedToLabel_Click(Object sender, EventArgs args)
		{
			// Retrieve the OrderByItem object if it exists in the current sort order collection.
			OrderByItem orderByItem = this.CurrentSortOrder.Find(BaseEducationTable.AttendedTo);

			if(orderByItem == null)
			{
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseEducationTable.AttendedTo, OrderByItem.OrderDir.Asc);
			}
			else
			{
				//Call the helper method that reverses the direction of the sort order of the column that is clicked.
				orderByItem.Reverse();
			}

			this.DataChanged = true;
		}
		


		/// <summary>
		/// This event method gets called when the control's label is clicked.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="arguments">Events arguments.</param>
		public virtual void CreditHoursCompletedLabel_Click(Object sender, EventArgs args)
		{
			// Retrieve the OrderByItem object if it exists in the current sort order collection.
			OrderByItem orderByItem = this.CurrentSortOrder.Find(BaseEducationTable.CreditHoursCompleted);

			if(orderByItem == null)
			{
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseEducationTable.CreditHoursCompleted, OrderByItem.OrderDir.Asc);
			}
			else
			{
				//Call the helper method that reverses the direction of the sort order of the column that is clicked.
				orderByItem.Reverse();
			}

			this.DataChanged = true;
		}
		


		/// <summary>
		/// This event method gets called when the control's label is clicked.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="arguments">Events arguments.</param>
		public virtual void GraduateLabel_Click(Object sender, EventArgs args)
		{
			// Retrieve the OrderByItem object if it exists in the current sort order collection.
			OrderByItem orderByItem = this.CurrentSortOrder.Find(BaseEducationTable.Graduate);

			if(orderByItem == null)
			{
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseEducationTable.Graduate, OrderByItem.OrderDir.Asc);
			}
			else
			{
				//Call the helper method that reverses the direction of the sort order of the column that is clicked.
				orderByItem.Reverse();
			}

			this.DataChanged = true;
		}
		


		/// <summary>
		/// This event method gets called when the control's label is clicked.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="arguments">Events arguments.</param>
		public virtual void MajorLabel_Click(Object sender, EventArgs args)
		{
			// Retrieve the OrderByItem object if it exists in the current sort order collection.
			OrderByItem orderByItem = this.CurrentSortOrder.Find(BaseEducationTable.Major);

			if(orderByItem == null)
			{
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseEducationTable.Major, OrderByItem.OrderDir.Asc);
			}
			else
			{
				//Call the helper method that reverses the direction of the sort order of the column that is clicked.
				orderByItem.Reverse();
			}

			this.DataChanged = true;
		}
		


		/// <summary>
		/// This event method gets called when the control's label is clicked.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="arguments">Events arguments.</param>
		public virtual void MinorLabel_Click(Object sender, EventArgs args)
		{
			// Retrieve the OrderByItem object if it exists in the current sort order collection.
			OrderByItem orderByItem = this.CurrentSortOrder.Find(BaseEducationTable.Minor);

			if(orderByItem == null)
			{
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseEducationTable.Minor, OrderByItem.OrderDir.Asc);
			}
			else
			{
				//Call the helper method that reverses the direction of the sort order of the column that is clicked.
				orderByItem.Reverse();
			}

			this.DataChanged = true;
		}
		


		/// <summary>
		/// This event method gets called when the control's label is clicked.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="arguments">Events arguments.</param>
		public virtual void SchoolLocationLabel1_Click(Object sender, EventArgs args)
		{
			// Retrieve the OrderByItem object if it exists in the current sort order collection.
			OrderByItem orderByItem = this.CurrentSortOrder.Find(BaseEducationTable.SchoolLocation);

			if(orderByItem == null)
			{
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseEducationTable.SchoolLocation, OrderByItem.OrderDir.Asc);
			}
			else
			{
				//Call the helper method that reverses the direction of the sort order of the column that is clicked.
				orderByItem.Reverse();
			}

			this.DataChanged = true;
		}
		


		/// <summary>
		/// This event method gets called when the control's label is clicked.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="arguments">Events arguments.</param>
		public virtual void SchoolNameLabel1_Click(Object sender, EventArgs args)
		{
			// Retrieve the OrderByItem object if it exists in the current sort order collection.
			OrderByItem orderByItem = this.CurrentSortOrder.Find(BaseEducationTable.SchoolName);

			if(orderByItem == null)
			{
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(BaseEducationTable.SchoolName, OrderByItem.OrderDir.Asc);
			}
			else
			{
				//Call the helper method that reverses the direction of the sort order of the column that is clicked.
				orderByItem.Reverse();
			}

			this.DataChanged = true;
		}
		


        /// <summary>
        /// This event handler method is called when the add button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public virtual void EducationAddButton_Click(Object sender, ImageClickEventArgs args)
		{
			try
			{
				DbUtils.StartTransaction();
				// Only the request is recorded here. The blank row is created when PreRender
				// reloads the data.
				this.AddNewRecord = 1;
				this.DataChanged = true;
				this.Page.CommitTransaction(sender);
			}
			catch(Exception ex)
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
		


        /// <summary>
        /// This event handler method is called when the delete records button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public virtual void EducationDeleteButton_Click(Object sender, ImageClickEventArgs args)
		{
			try
			{
				DbUtils.StartTransaction();

				// A browser refresh re-posts the delete click, so this skip keeps the action from
				// repeating.
				if (!this.Page.IsPageRefresh)
				{
					// Deletion is deferred, so nothing is removed from the database until
					// SaveData.
					this.DeleteSelectedRecords(true);
				}
				this.Page.CommitTransaction(sender);
			}
			catch(Exception ex)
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
		


		/// <summary>
        /// This event handler method is called when the reset button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public virtual void EducationResetButton_Click(Object sender, ImageClickEventArgs args)
		{
			try
			{
				// Retrieve the current ordering of the records from session variable and reset the cached data	
				this.CurrentSortOrder.Reset();
				//  Read sort order from session variable.
				if(InSession(this, "Order_By"))
					this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
				else
					this.CurrentSortOrder = new OrderBy(true,true);			
				
				this.DataChanged = true;
			}
			catch(Exception ex)
			{
				this.Page.ErrorOnPage = true;
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}
		
		#endregion
		
		#region Section 2


        #region "Properties"


		private List<Hashtable> _UIData = new List<Hashtable>();
		/// <summary>
		/// Stores the list of UI values that were set.
		/// </summary>
		public List<Hashtable> UIData {
			get {
				return _UIData;
			}
			set {
				_UIData = value;
			}
		}
		     
		
		
        //  Sets the PageSize property.
		private int _PageSize;
		public int PageSize {
			get {
				return _PageSize;
			}				
			set {
				_PageSize = value;
			}
		}
		 
		
		//  Sets the PageIndex property.
		private int _PageIndex;
		public int PageIndex {
			get {
				return _PageIndex;
			}				
			set {
				_PageIndex = value;
			}
		}
		 
		
		//  Sets the TotalRecords property.
		private int _TotalRecords;
		public int TotalRecords {
			get {
				return _TotalRecords;
			}				
			// TotalPages is recomputed only when PageSize is above 0. Otherwise it keeps its
			// previous value. For example, 23 records with a page size of 10 give 3 pages, and 0
			// records give 0 pages.
			set {
				// Set the total pages whenever the total records are set.
				if (PageSize > 0)
					this.TotalPages = (int)(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(PageSize)));
				_TotalRecords = value;
			}
		}
		
		
		//  Sets the TotalPages property.
		private int _TotalPages;
		public int TotalPages {
			get {
				return _TotalPages;
			}				
			set {
				_TotalPages = value;
			}
		}
		 
		
		
		//  Sets the DisplayLastPage property
		private bool _DisplayLastPage;
		public bool DisplayLastPage {
			get {
				return _DisplayLastPage;
			}				
			set {
				_DisplayLastPage = value;
			}
		}
		 
		
		//  Sets the DataChanged property.
		private bool _DataChanged;
		public bool DataChanged {
			get {
				return _DataChanged;
			}				
			set {
				_DataChanged = value;
			}
		}
		 
		
		//  Sets the ResetData property which forces the data to be reloaded from database.
		private bool _ResetData;
		public bool ResetData {
			get {
				return _ResetData;
			}				
			set {
				_ResetData = value;
			}
		}
		 
		
		//  Sets the AddNewRecord property.
		private int _AddNewRecord;
		public int AddNewRecord {
			get {
				return _AddNewRecord;
			}				
			set {
				_AddNewRecord = value;
			}
		}
		 
		
		//  Sets the CurrentSortOrder object which saves the current ordering of the education records.
		private OrderBy _CurrentSortOrder;
		public OrderBy CurrentSortOrder {
			get {
				return _CurrentSortOrder;
			}				
			set {
				_CurrentSortOrder = value;
			}
		}
		 
		
		
		//  Retrieves the data source that holds the list of education records.
		private EducationRecord[] _DataSource;
		public EducationRecord[] DataSource {
			get {
				return _DataSource;
			}				
			set {
				_DataSource = value;
			}
		}
		 
		
		//  Returns the reference to the generated AttendedFromLabel.
		public LinkButton AttendedFromLabel
		{
			get {
				// The control is searched for on every access. The cast throws if a control with
				// this ID has another type.
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "AttendedFromLabel")));
			}
		}
				
		public LinkButton AttendedToLabel
		{
			get {
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "AttendedToLabel")));
			}
		}
				
		public LinkButton CreditHoursCompletedLabel
		{
			get {
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "CreditHoursCompletedLabel")));
			}
		}
				
		public ImageButton EducationAddButton
		{
			get {
				return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EducationAddButton")));
			}
		}
				
		public ImageButton EducationDeleteButton
		{
			get {
				return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EducationDeleteButton")));
			}
		}
				
		public IPagination EducationPagination
		{
			get {
				return ((IPagination)(MiscUtils.FindControlRecursively(this, "EducationPagination")));
			}
		}
				
		public ImageButton EducationResetButton
		{
			get {
				return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EducationResetButton")));
			}
		}
				
		public CheckBox EducationToggleAll
		{
			get {
				return ((CheckBox)(MiscUtils.FindControlRecursively(this, "EducationToggleAll")));
			}
		}
				
		public LinkButton GraduateLabel
		{
			get {
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "GraduateLabel")));
			}
		}
				
		public LinkButton MajorLabel
		{
			get {
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "MajorLabel")));
			}
		}
				
		public LinkButton MinorLabel
		{
			get {
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "MinorLabel")));
			}
		}
				
		public LinkButton SchoolLocationLabel1
		{
			get {
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "SchoolLocationLabel1")));
			}
		}
				
		public LinkButton SchoolNameLabel1
		{
			get {
				return ((LinkButton)(MiscUtils.FindControlRecursively(this, "SchoolNameLabel1")));
			}
		}
				
        #endregion
		
		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
		{
			return Page.EvaluateExpressions(url, arg, bEncrypt, this);
		}
		
		public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
		{
			bool needToProcess = AreAnyUrlParametersForMe(url, arg);
			if (needToProcess)
			{
				EducationTableControlRow recCtl = GetSelectedRecordControl();
				// The lookup fails only when the URL has "{" placeholders to fill. Without them, a
				// null record is passed on.
				if (recCtl == null && url.IndexOf("{") >= 0) {
				// Localization.
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
				}
				
				EducationRecord rec = null;
				if (recCtl != null)
					rec = recCtl.GetRecord();
					
				return EvaluateExpressions(url, arg, rec, bEncrypt);
			}
			return url;
		}

		
		/// <summary>
		/// The result is the position in repeater order, hidden rows included, or -1 when nothing
		/// is checked.
		/// </summary>
		public virtual int GetSelectedRecordIndex()
		{
			int counter = 0;
			foreach (EducationTableControlRow recControl in this.GetRecordControls())
			{
				if (recControl.EducationRecordRowSelection.Checked)
				{
					return counter;
				}
				counter += 1;
			}
			return -1;
		}
		
		public virtual EducationTableControlRow GetSelectedRecordControl()
		{
			EducationTableControlRow[] selectedList = this.GetSelectedRecordControls();
			if (selectedList.Length == 0)
				return null;
			else
				return selectedList[0];
		}
		
		public virtual EducationTableControlRow[] GetSelectedRecordControls()
		{
			
			ArrayList selectedList = new ArrayList(25);
			foreach(EducationTableControlRow recControl in this.GetRecordControls())
			{
				if (recControl.EducationRecordRowSelection.Checked)
				{
					selectedList.Add(recControl);
				}
			}
			return (EducationTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.EditApplications.EducationTableControlRow")));
		}
		
		public virtual void DeleteSelectedRecords(bool deferDeletion)
		{
			EducationTableControlRow[] recList = this.GetSelectedRecordControls();
			
			// An empty selection is reported as an error rather than ignored.
			if (recList.Length == 0)
			{
				// Localization.
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
			}
		
			foreach (EducationTableControlRow recCtl in recList)
			{
				// With deferred deletion, stored rows are only recorded and hidden until SaveData.
				// New rows are just hidden, which excludes them from saving. Unchecking keeps
				// hidden rows out of later selections.
				if (deferDeletion) {
					if (!recCtl.IsNewRecord) {
						AddToDeletedRecordIds(recCtl);
						}
					recCtl.Visible = false;
					recCtl.EducationRecordRowSelection.Checked = false;
				}
				else
				{
					// Immediate deletion forces a reload from the database so the table reflects
					// it.
					recCtl.Delete();
					this.DataChanged = true;
					this.ResetData = true;
				}
			}
		}
		
		public EducationTableControlRow[] GetRecordControls()
		{
			ArrayList recList = new ArrayList();
			Repeater rep = ((Repeater)FindControl("EducationTableControlRepeater"));
			
			if (rep == null)
			{
				// This returns null rather than an empty array when the repeater is missing.
				return null;
			}
			
			foreach (RepeaterItem repItem in rep.Items)
			{
				EducationTableControlRow recControl = ((EducationTableControlRow)(repItem.FindControl("EducationTableControlRow")));
				recList.Add(recControl);
			}
            return (EducationTableControlRow[])(recList.ToArray(System.Type.GetType("JobApplication.UI.Controls.EditApplications.EducationTableControlRow")));
		}

				// Methods to access the page.
		public new BaseApplicationPage Page
		{
			// The hosting page must derive from BaseApplicationPage, or this cast throws.
			get {
				return ((BaseApplicationPage)base.Page);
			}
		}
		#endregion
		
		
	}
	#endregion
}
