using System;
using System.Data.Common;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication;
using JobApplication.UI;

namespace JobApplication.UI.Controls.SearchEditPositions
{
#region "BasePositionsRecordControl Class"

////
/// Base class for the PositionsRecordControl class.
/// <remarks>
///		The PositionsRecordControl class loads the UI for editing 
///		records in the Positions table, 
///		both singly and in batches. The layout of the generated UI can
///		be customized by modifying the associated .ascx file whereas
///		the business logic can be customized by modifying this file.
/// </remarks>
////
public class BasePositionsRecordControl : BaseApplicationRecordControl
{

#region "Constructor"

		////
		/// Initializes a new instance of the BasePositionsRecordControl class.
		////
		public BasePositionsRecordControl()
		{
			// The handlers are wired in the constructor so they run for every instance. A subclass
			// changes behaviour by overriding the virtual handlers, not by re-subscribing.
			this.Init += new EventHandler(Control_Init);
			this.Load += new EventHandler(Control_Load);
			this.PreRender += new EventHandler(Control_PreRender);
		}
	
#endregion

#region "Event Handlers"

		////
		// To customize, override this method in PositionsRecordControl.
		////
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			// Setup the filter events.
			TitleFilter.SelectedIndexChanged += new System.EventHandler(TitleFilter_SelectedIndexChanged);
			

			// Read from session
			if (!Page.IsPostBack)
			{
				string PositionsSearch_fromSession = "";
				if (this.InSession(this.PositionsSearch))
					PositionsSearch_fromSession = GetFromSession(this.PositionsSearch);
				if (PositionsSearch_fromSession != null && PositionsSearch_fromSession != "") 
					this.PositionsSearch.Text = PositionsSearch_fromSession;

			}

			if (!Page.IsPostBack)
			{
				string TitleFilter_fromSession = "";

				if (this.InSession(TitleFilter))
					TitleFilter_fromSession = GetFromSession(TitleFilter);

				if (TitleFilter_fromSession != null && TitleFilter_fromSession != "")
				{   
					string TitleFilter_stringSelectedValuesFromSession = TitleFilter_fromSession;
					string[] TitleFilterStringArray = TitleFilter_stringSelectedValuesFromSession.Split(',');
					// The saved filter string is built with a comma before every value. For
					// example, ",Clerk,Manager" splits into "", "Clerk" and "Manager". The empty
					// first element is skipped, so i only counts the values actually added.
					int i = 0;
					foreach (string stringOption in TitleFilterStringArray)
					{
						if (i == 0 && stringOption.ToString().Equals(""))
						{ }
						else
						{

							TitleFilter.Items.Add(stringOption);
							// i indexes the items added in this loop. It assumes the list box is
							// empty at this point on a first load.
							TitleFilter.Items[i].Selected = true;
							i = i + 1;
						}
					}
					//Selecting all the modified options
					foreach (ListItem li in TitleFilter.Items)
					{
						li.Selected = true;
					}
				}
			}


			// Without a saved sort order, a fresh OrderBy is used. The order of records then
			// depends on what that default produces.
			if (InSession(this,"Order_By"))
				CurrentSortOrder =  OrderBy.FromXmlString(GetFromSession(this,"Order_By", null));
			else
				CurrentSortOrder = new OrderBy(true, true); 

			// The page index falls back to "0" when nothing is saved. A non-numeric saved value
			// would make Convert.ToInt32 throw here.
			PageIndex = Convert.ToInt32(GetFromSession(this,"Page_Index", "0"));

				
			// Saved search choices are removed from the session right after they are read. They
			// are restored only on the first load after they were saved, and not on later visits.
			ClearControlsFromSession();
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		protected virtual void Control_Load(object sender, EventArgs e)
		{
			// The Ajax copies are written on every load, including postbacks. The type-ahead
			// overload of CreateWhereClause reads them from the session because it has no access
			// to the control's current state.
			this.SaveControlsToSession_Ajax();
		    // Show confirmation message on Click
			PositionsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

			// Setup the pagination events.
			PositionsPagination.FirstPage.Click += new ImageClickEventHandler(PositionsPagination_FirstPage_Click);
			PositionsPagination.LastPage.Click += new ImageClickEventHandler(PositionsPagination_LastPage_Click);
			PositionsPagination.NextPage.Click += new ImageClickEventHandler(PositionsPagination_NextPage_Click);
			PositionsPagination.PageSizeButton.Click += new EventHandler(PositionsPagination_PageSizeButton_Click);
			PositionsPagination.PreviousPage.Click += new ImageClickEventHandler(PositionsPagination_PreviousPage_Click);

			// Setup the button events.
			this.PositionsDeleteButton.Click += new ImageClickEventHandler(PositionsDeleteButton_Click);
			this.PositionsRefreshButton.Click += new ImageClickEventHandler(PositionsRefreshButton_Click);
			this.PositionsResetButton.Click += new ImageClickEventHandler(PositionsResetButton_Click);
			this.PositionsSaveButton.Click += new ImageClickEventHandler(PositionsSaveButton_Click);
			// The save button gets a client script meant to block a second submit while the first
			// one is in progress.
			PositionsSaveButton.Attributes.Add("onclick", "SubmitHRefOnce(this, \"" + Page.GetResourceValue("Txt:SaveRecord", "JobApplication") + "\");");
			this.PositionsFilterButton.Button.Click += new EventHandler(PositionsFilterButton_Click);
			this.PositionsSearchButton.Button.Click += new EventHandler(PositionsSearchButton_Click);

			// Setup the Select events
			this.Title.TextChanged += new System.EventHandler(Title_TextChanged);

		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void LoadData()
		{
			// The where clause decides whether anything loads at all. When RunQuery is false, the
			// control shows an empty record and hides its panel.
			WhereClause wc = CreateWhereClause();

			System.Web.UI.WebControls.Panel RecordControlPanel = (System.Web.UI.WebControls.Panel)MiscUtils.FindControlRecursively(this, "PositionsRecordControlPanel");
			if (RecordControlPanel != null)
				RecordControlPanel.Visible = true;

			if (wc== null || !(wc.RunQuery))
			{
				// There is no filter for this query as no search criteria were entered. Hence cancel Load
				DataSource = new PositionsRecord();
				if (RecordControlPanel != null)
					RecordControlPanel.Visible = false;
	
				return ;
			}

			// Get the total number of records.
			TotalPages = JobApplication.Business.BasePositionsTable.GetRecordCount(wc);
	
			// Init the PageIndex in the control. Do not need to run a query to get the count of rows.
			if (this.DisplayLastPage)
			{
				// Get count of row
				PageIndex = TotalPages - 1;
			}

			// Create the OrderBy clause based on the current { column name, direction }

			OrderBy ob = CreateOrderBy();

			// Run the query.
			JobApplication.Business.PositionsRecord[] recordList =JobApplication.Business.BasePositionsTable.GetRecords(wc, ob, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
			// An empty result clears the record identity as well as the index, so a later delete
			// or save has nothing left to act on.
			if (recordList.Length == 0)
			{
				// The last record was deleted and we are attempting to load the data again. Cancel it.
				PageIndex = 0;
				DataSource = new PositionsRecord();
				this.RecordUniqueId = null;
				if (RecordControlPanel != null)
					RecordControlPanel.Visible = false;

				return ;
			}

			// The stored index can point past the end after the list shrinks. For example, if 5
			// records were found and index 5 was requested, the index becomes 4.
			if (PageIndex >= recordList.Length)
			{
				// This is probably a load after a delete of the last record. So fix the
				// PageIndex.
				PageIndex = recordList.Length - 1;
			}
			// The PageIndex may be written into a view state variable that was used by a 
			// different and earlier version of this control or by a different control in the 
			// same web page. So we need to reset it to some valid value here.
			else if (PageIndex < 0) 
				PageIndex = 0;
			
			// Load the DataSource based on the PageIndex.
			DataSource = JobApplication.Business.BasePositionsTable.GetRecord(recordList[PageIndex].GetID().ToXmlString(), true);
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public override void DataBind()
		{

			// The base binding runs first. Nothing below it runs until a DataSource has been
			// loaded.
			base.DataBind();

			// Make sure that the DataSource has been loaded.
			if (DataSource == null)
				return;

			this.BindPaginationControls();

			this.SetPositionsSearch();
			this.SetTitle();
			this.SetTitleFilter();
			this.SetTitleLabel();
			this.SetTitleLabel1();

			// Setup IsNewRecord to control if a record is added or updated
			this.IsNewRecord = true;
			// A record that already exists in the database is treated as an update, and its key is
			// kept in view state for later postbacks.
			if (DataSource.IsCreated)
			{    
				this.IsNewRecord = false;
				this.RecordUniqueId = DataSource.GetID().ToXmlString();
			}

			// This flag stays false, so the job openings control is reset here only when
			// Page.IsPageRefresh is true.
			bool JobOpeningsTableControlLoaded = false;
	
			// The job openings control is looked up across the whole page and is reloaded on every
			// bind of this record. A missing control would throw a null reference here.
			JobOpeningsTableControl JobOpeningsTableControl = (JobOpeningsTableControl)MiscUtils.FindControlRecursively(Page, "JobOpeningsTableControl");


			if (JobOpeningsTableControlLoaded || Page.IsPageRefresh)
			{
				JobOpeningsTableControl.ResetControl();
			}
			JobOpeningsTableControl.LoadData();
			JobOpeningsTableControl.DataBind();
			
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void SetTitle()
		{
			// A record value takes precedence. Otherwise the column's default value is shown,
			// formatted the same way.
			if (this.DataSource != null && this.DataSource.TitleSpecified)
			{
				string formattedValue = this.DataSource.Format(BasePositionsTable.Title);
				this.Title.Text = formattedValue;
				return ;
			}
		
			this.Title.Text = BasePositionsTable.Title.Format(BasePositionsTable.Title.DefaultValue);
			
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void SetTitleLabel()
		{
		
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void SetTitleLabel1()
		{
		
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
		{
			// When no record is given, the formula is evaluated against the current DataSource. A
			// null result becomes an empty string, and a format string is applied only when one is
			// supplied.
			FormulaEvaluator eval = new FormulaEvaluator();
			if (dataSourceForEvaluate == null)
				eval.DataSource = this.DataSource;
			else
				eval.DataSource = dataSourceForEvaluate;

			eval.CallingControl = this;

			object obj = eval.Evaluate(formula);

			if (obj == null)
				return "";
			else if (format != null)
				return JobApplication.Data.BaseFormulaUtils.Format(obj, format);
			else
				return obj.ToString();

		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual string EvaluateFormula(string formula)
		{
			return EvaluateFormula(formula, this.DataSource, null);
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
		{
			return EvaluateFormula(formula, dataSourceForEvaluate, null);
		}
	
		////	
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void ResetControl()
		{
			
			// Reset clears the search text, the filter selection, the record identity and the
			// index. The next load therefore starts again from the first match.
			TitleFilter.ClearSelection();


			this.PositionsSearch.Text = "";

			this.RecordUniqueId = null;
			this.PageIndex = 0;
		}
	
		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void RegisterPostback()
		{
	
			// The save button is registered for a full postback instead of an asynchronous one.
			this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsSaveButton"));
	
		}
	

#region "BindPagination methods"
	
		////
		/// Updates the pagination buttons to reflect the current page.
		////
		protected virtual void BindPaginationControls()
		{
			
			
			// First and Previous are disabled on index 0. Next and Last are disabled on the final
			// index, and also when there are no records.
			this.PositionsPagination.FirstPage.Enabled = this.PageIndex != 0;
			this.PositionsPagination.LastPage.Enabled = (this.PageIndex != this.TotalPages - 1);
			if (this.TotalPages == 0)
				this.PositionsPagination.LastPage.Enabled = false;

			this.PositionsPagination.NextPage.Enabled = (this.PageIndex != this.TotalPages - 1);
			if (this.TotalPages == 0)
				this.PositionsPagination.NextPage.Enabled = false;

			this.PositionsPagination.PreviousPage.Enabled = (this.PageIndex != 0);
			// The displayed page number is 1-based. With no records it shows "0 of 0".
			if (this.TotalPages > 0)
				this.PositionsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
			else
				this.PositionsPagination.CurrentPage.Text = "0";

			this.PositionsPagination.TotalPages.Text = this.TotalPages.ToString();
	

		}
	
#endregion

		////
		// This method gets called during a save operation.
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void SaveData()
		{
			
			// Data is reloaded before parsing so that the edit applies to the record currently
			// selected by the filters and PageIndex. A hidden panel means no record matched, and
			// nothing is saved.
			this.LoadData();
			
			System.Web.UI.WebControls.Panel RecordControlPanel = (System.Web.UI.WebControls.Panel)MiscUtils.FindControlRecursively(this, "PositionsRecordControlPanel");

			if(RecordControlPanel != null && RecordControlPanel.Visible == false)
				return;

			if (this.DataSource == null)
				return;

			this.Validate();
			this.GetUIData();

			// Only changed values are written. The flags below still force a reload and rebind in
			// PreRender.
			if (this.DataSource.IsAnyValueChanged)
				this.DataSource.Save();

			this.DataChanged = true;
			this.ResetData = true;
			JobOpeningsTableControl JobOpeningsTableControl = (JobOpeningsTableControl)MiscUtils.FindControlRecursively(Page, "JobOpeningsTableControl");
			// The job openings control saves inside the same transaction that the save button
			// opened, so both are committed or rolled back together.
			JobOpeningsTableControl.SaveData();
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void GetUIData()
		{
			GetTitle();
			
		}
	
#region "UI Getters"

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void GetTitle()
		{
			// The text box value is parsed into the Title column of the loaded record. This must
			// run after LoadData has set DataSource.
			this.DataSource.Parse(Title.Text, BasePositionsTable.Title);
		}

		#endregion

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual OrderBy CreateOrderBy()
		{
			return CurrentSortOrder;
		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual WhereClause CreateWhereClause()
		{
			// Create a where clause to filter data for this table.
			
			// Clear the table level filter.

			PositionsTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
	    
	
			// Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User selected search criteria.
			// 3. User selected foreign key relationship.

			
			// Redirect search strings that are selected from Ajax type aheads into their places.
			if (MiscUtils.IsValueSelected(PositionsSearch))
			{
				// Type-ahead suggestions may carry "..." at either end for display. That ellipsis
				// is removed before the text is used as a search value.
				if (PositionsSearch.Text.StartsWith("..."))
				{   PositionsSearch.Text = PositionsSearch.Text.Substring(3, PositionsSearch.Text.Length-3) ;}
				if(PositionsSearch.Text.EndsWith("..."))
				{    PositionsSearch.Text = PositionsSearch.Text.Substring(0, PositionsSearch.Text.Length-3) ; }

				String selectedValuePositionsSearch = MiscUtils.GetSelectedValue(PositionsSearch, GetFromSession(PositionsSearch));		
			
				if (MiscUtils.IsValueSelected(PositionsSearch))
				{
					WhereClause wcPositionsSearch = new WhereClause();

					// The free-text search matches titles containing the text anywhere.
					wcPositionsSearch.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, selectedValuePositionsSearch, true, false);
					wc.iAND(wcPositionsSearch);
				}
			}
				
			
	    
			
			int TitleFilterSelectedCount = 0;
			if (MiscUtils.IsValueSelected(this.TitleFilter))
			{   
				int TitleFilterSelectedValueCount = 0;
				foreach (ListItem li in this.TitleFilter.Items)
				{   if(li.Selected == true)
					{
						TitleFilterSelectedValueCount++;
						TitleFilterSelectedCount++;
					}
				}   
				WhereClause wcTitleFilter = new WhereClause();
				string TitleFilterSelectedValue; 
				foreach (ListItem li in this.TitleFilter.Items)
				{
					if(li.Selected == true)
					{   if(li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--") 
							if(TitleFilterSelectedValueCount > 1)
								li.Selected = false; }
					if (li.Selected == true)
					{
						TitleFilterSelectedValue = li.Value;
						// Selected titles are ORed together, and the group is then ANDed with the
						// text search. For example, selecting "Clerk" and "Manager" matches either
						// title.
						wcTitleFilter.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo,TitleFilterSelectedValue, false, false);
					}
				}
				wc.iAND(wcTitleFilter);

			}

		
			// More than 50 selected titles aborts the query with a localized error. The limit and
			// the actual count are substituted into the message.
			if (TitleFilterSelectedCount > 50)
			{
				 throw new Exception(Page.GetResourceValue("Err:SelectedItemOverLimit", "JobApplication").Replace("{Limit}","50").Replace("{SelectedCount}",TitleFilterSelectedCount.ToString()));
			}
			// The query runs only when a search or filter value is set now or is held in the
			// session. Otherwise RunQuery is false and the panel stays hidden, unless the page URL
			// names a record.
			bool SearchPanelSaved = false;
			if (MiscUtils.IsValueSelected(this.PositionsSearch)||InSession(this.PositionsSearch))
				SearchPanelSaved = true;
			if (MiscUtils.IsValueSelected(this.TitleFilter)||InSession(this.TitleFilter))
				SearchPanelSaved = true;
			
			if (SearchPanelSaved)
				return wc;
			
			
			wc.RunQuery = false;
			
			string qsID = Page.Request.QueryString["Positions"];
			if (qsID != null && qsID.Length > 0)
            {
				// The query-string record is remembered in the session so that the type-ahead
				// overload can apply the same restriction.
				System.Web.HttpContext.Current.Session["QueryString in SearchEditPositions"] = qsID;
				KeyValue ParentPKValues;
				// The Positions parameter may be an XML key or a plain value. Either way, it
				// limits the results to that ID0.
				if (KeyValue.IsXmlKey(qsID))
				{    ParentPKValues = KeyValue.XmlToKey(qsID);
					wc.iAND(BasePositionsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo,((object)(ParentPKValues.GetColumnValue(BasePositionsTable.ID0))).ToString());
					}
				else
				{    wc.iAND(BasePositionsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo,qsID);}
				

				return wc;
            }
            return wc;
		
}

		////
		/// Creates a Where Clause based on the search and child keys selected.
		/// <param name="searchText" type="string">
		///		<i>Required.</i> String entered in the searchText box.
		///	</param>
		///	<param name="fromSearchControl" type="string">
		///		<i>Required.</i> The search control ID which calling this method.
		///	</param>
		///	<param name="AutoTypeAheadSearch" type="string">
		///		<i>Required.</i> Can be "WordsStartingWithSearchString" or "AnywhereInString"
		///	</param>
		///	<param name="AutoTypeAheadWordSeparators" type="string">
		///		<i>Required.</i> A regular expression string that defines the word separators
		///	</param>
		///	<returns>
		///		A WhereClause object.
		///	</returns>
		////
		////
		// This method gets called whenever data is loaded or the filter criteria
		// changes. Search filter drop-down lists which get auto-filled fall in this
		// category.
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
		{
			
			// Create a where clause to filter data for this table.
			
			// Clear the table level filter.
			
			PositionsTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
	    
	
			// Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User selected search criteria.
            // 3. User selected foreign key relationship.
			
	string AppRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];

			// Only the PositionsSearch box contributes text conditions. Other callers get only the
			// session filter and query-string restrictions.
			if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "PositionsSearch")
			{   
				string processedSearchText = searchText;
				if (searchText.StartsWith("..."))
				{   processedSearchText = searchText.Substring(3, searchText.Length-3) ;}
				if(processedSearchText.EndsWith("..."))
				{    processedSearchText = processedSearchText.Substring(0, processedSearchText.Length-3) ; }

				// Ellipses are stripped and the text is trimmed, so a picked suggestion searches
				// on the bare title fragment.
				processedSearchText = processedSearchText.Trim();


				// Setup the WHERE clause.
				if (MiscUtils.IsValueSelected(searchText))
				{
					WhereClause wcPositionsSearch = new WhereClause();

					// In word-start mode, a title matches if it begins with the text, or contains
					// the separator string followed by the text.
					if(StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
					{
						wcPositionsSearch.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Starts_With, processedSearchText, true, false);
						wcPositionsSearch.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + processedSearchText, true, false);
					}
					else
					{
						wcPositionsSearch.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, processedSearchText, true, false);
					}

					wc.iAND(wcPositionsSearch);
				}
			}

	    
			// The filter values come from the Ajax session copy, because a type-ahead request has
			// no posted list box state.
			string TitleFilter_fromSession = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + AppRelativeVirtualPath + "TitleFilter_Ajax"];
	    
			if (MiscUtils.IsValueSelected(TitleFilter_fromSession) && TitleFilter_fromSession != null)
			{    
				string TitleFilter_stringSelectedValuesFromSession = TitleFilter_fromSession;
				string[] TitleFilterSelectedStringArray = TitleFilter_stringSelectedValuesFromSession.Split(',');
				int i = 0;
				WhereClause wcTitleFilter = new WhereClause();
				string TitleFilterSelectedValue; 
				foreach (string stringOption in TitleFilterSelectedStringArray)
				{
					// As at load time, the empty element produced by the leading comma is skipped.
					if (i == 0 && stringOption.ToString().Equals(""))
					{}
					else
					{
						TitleFilterSelectedValue = stringOption; 	
						wcTitleFilter.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo,TitleFilterSelectedValue, false, false);
						i = i+1;
					}
				}
				wc.iAND(wcTitleFilter);
			}
			
			
			// The record restriction from the page URL, stored earlier in the session, also
			// narrows the suggestions.
			string qsID = (string)System.Web.HttpContext.Current.Session["QueryString in SearchEditPositions"];
			
			
            
            if(qsID != null && qsID.Trim() != "")
            {
				KeyValue ParentPKValues;
				if (KeyValue.IsXmlKey(qsID))
				{    ParentPKValues = KeyValue.XmlToKey(qsID);
					wc.iAND(BasePositionsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo,((object)(ParentPKValues.GetColumnValue(BasePositionsTable.ID0))).ToString());
					}
				else
				{    wc.iAND(BasePositionsTable.ID0, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo,qsID);}
				
				return wc;
            }
            return wc;
		
}

		////
		// Gets called as the user types in letter-by-letter into the SearchText fields.
		// (called by the BaseQuickSuggestControl).
		////
	public virtual string[] GetAutoCompletionList_PositionsSearch(string prefixText, int count)
	{
		System.Collections.ArrayList resultList = new System.Collections.ArrayList();

		// Records are fetched in batches of 100, with at most 5 batches, so at most 500 rows are
		// scanned for suggestions.
		int page = 0; // The page being retrieved in this batch

		WhereClause wc = CreateWhereClause(prefixText, "PositionsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]" );

		while (resultList.Count < count)
       	{
			// Fetch maximum of 500 records (5 batches of 100) for suggestion results
			if (page >= 5)
				break;

			// Query the database, one batch at a time until we have sufficient rows
			BaseClasses.Data.BaseRecord[] recordList = JobApplication.Business.BasePositionsTable.GetRecords(wc, null, page, 100);
			
			string resultItem = "";
			bool bFormatSuggestionFlag;
			foreach (JobApplication.Business.PositionsRecord rec in recordList)
			{
				if(resultList.Count >= count)
					break;

				resultItem = rec.Format(BasePositionsTable.Title);
				// A record can pass the database filter without containing the typed text as-is.
				// This check compares both strings in the current culture's upper case before
				// formatting a suggestion.
				if (resultItem != null && resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
				{
					bFormatSuggestionFlag = FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
				}

			}

			// A batch shorter than 100 rows means the results are exhausted, so no further page is
			// requested.
			if (recordList.Length < 100)
				break;

			// Increment the page number
			page++;

       	} // while

		// Suggestions are returned alphabetically, not in database order.
		resultList.Sort();
        
        string [] results = new string[resultList.Count];

		System.Array.Copy(resultList.ToArray(typeof(string)) as string[], results, resultList.Count);

        return results;
    }

	public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
	{
		// pos is the case-insensitive position of the typed text in the title, or -1 when it is
		// absent.
		int pos = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
		string searchKeyValue = null;
		bool bWordStartingWith = false;
		bool returnFlag = false;

		// Match at the beginning of column? 
		//    Yes: It is the first word of the column you are matching, go ahead and display DisplayColumnX and exit
		//    No: Are we trying to match the beginning of a word?
		//	     Yes: look for 'word' in the column you are going to display, if found, display that column and exit
		//	     No: fall thru
		// end if
		// look for the string position of the matched text to start the SearchKeyValue
		if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && pos != 0)
		{
			// In word-start mode, a match not at position 0 is moved to the start of a word that
			// begins with the typed text, when such a word exists.
			Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
			if (r.IsMatch(resultItem)) //Any characters other than whitespace
			{
				pos = r.Match(resultItem).Index;
				bWordStartingWith = true;
			}
			// Check to see if the match was in the middle of a word	
			if (resultItem[pos].ToString() != " ")
			{	
				Regex r2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
				if (r2.IsMatch(resultItem))
				{
					pos = r2.Match(resultItem).Index;
					bWordStartingWith = true;
				}
			} // end if
		} // end if

		// A suggestion is produced only for a match at the start, at a word start, or in
		// any-position mode. Otherwise the item is skipped and false is returned.
		if (pos == 0 || bWordStartingWith || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
		{	
			// Anywhere in the column = "N"      ------>  Just display found matching text
			// Beginning of the Column = "A"     ------>  Display column beginning from string match
			// At the end of the Column = "E"    ------>  Display column so end of match is end of column
			// In the middle of the column = "M" ------>  Display column from N before match to N after match 

			if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
			{	
				Regex beginningRegEx = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
				if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && beginningRegEx.IsMatch(resultItem)) 
				{
					pos = beginningRegEx.Match(resultItem).Index;
					bWordStartingWith = true;
				}
				// Match Found. Show N characters of the full column prior to the match and up to column width(N)
				if ((resultItem.Length - pos) <= columnLength)
				{
					if (pos == 0) 
						searchKeyValue = resultItem;
					else
						searchKeyValue = "..." + resultItem.Substring(pos, resultItem.Length - pos);
				}
				else
				{
					if (pos == 0) 
						searchKeyValue = resultItem.Substring(pos, columnLength - 3) + "...";
					else searchKeyValue = "..." + resultItem.Substring(pos, columnLength - 6) + "...";;
				}
			}

			else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
			{	
				// In middle mode, the visible window is centred on the match using half the column
				// length. For example, 50 gives 25 characters on either side.
				int halfColumn = columnLength/2;
				if( resultItem.Length <= columnLength )
				{
					searchKeyValue = resultItem;
				}
				else if (pos + prefixText.Length == columnLength)
				{
					searchKeyValue = resultItem.Substring(0, columnLength) + "...";
				}
				else if((resultItem.Length - pos < halfColumn))
				{
					searchKeyValue = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
				}
				else if (pos <= halfColumn)
				{
					searchKeyValue = resultItem.Substring(0, columnLength) + "...";
				}
				else 
					searchKeyValue = "..." + resultItem.Substring(pos-halfColumn, columnLength) + "...";
			}

			else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
			{	
				Regex whitespace = new Regex(@"\s", RegexOptions.IgnoreCase);
				// In end mode, the visible text ends at the first whitespace after the match
				// start, or at the end of the title.
				int matchEnd = resultItem.IndexOf(prefixText, Math.Max(pos, 0), StringComparison.CurrentCultureIgnoreCase);
				matchEnd = (matchEnd < 0) ? pos + 1 : matchEnd + prefixText.Length;
				if (whitespace.IsMatch(resultItem, matchEnd))
                {
					pos = whitespace.Match(resultItem, matchEnd).Index;
                }
                else
                {
                    pos = resultItem.Length;
                }

				if (pos > resultItem.Length) pos = resultItem.Length;
                
                if (pos <= columnLength)
                {
					if (pos == resultItem.Length) 
						searchKeyValue = resultItem.Substring(0, pos);
					else 
						searchKeyValue = resultItem.Substring(0, pos) + "...";
                }
                else
                {
					// A long title keeps only the characters before that end point, with ellipses
					// added so the result still fits columnLength.
					if (pos == resultItem.Length) 
						searchKeyValue = "..." + resultItem.Substring(pos - (columnLength - 3), columnLength - 3);
					else 
						searchKeyValue = "..." + resultItem.Substring(pos - (columnLength - 6), columnLength - 6) + "...";
                }

			}

			// Remove New Line characters from the string before returning
			int indexSearchKeyValue = searchKeyValue.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
			// The suggestion is cut at the first line break after the match. This keeps a
			// multi-line title to the line containing the typed text.
			Regex LRtoNewLine = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
			int LRtoNewLineIndexRight = -1;
			if (LRtoNewLine.IsMatch(searchKeyValue, indexSearchKeyValue) )
			{
                            LRtoNewLineIndexRight = LRtoNewLine.Match(searchKeyValue, indexSearchKeyValue).Index;
			}
			if(LRtoNewLineIndexRight > -1) 
			{
                            if (searchKeyValue.EndsWith("..."))
                            {
				                   searchKeyValue = searchKeyValue.Substring(0, LRtoNewLineIndexRight)+"...";	
                            }
                            else
                                searchKeyValue = searchKeyValue.Substring(0, LRtoNewLineIndexRight);	

			}
			
			// Scanning right to left, anything before the last line break ahead of the match is
			// dropped. A leading ellipsis is kept if one was present.
			Regex RLtoNewLine = new Regex(@"(\r\n|\n)", (RegexOptions)((RegexOptions.IgnoreCase | RegexOptions.RightToLeft)));
			int RLtoNewLineIndexRight = -1;
			if (RLtoNewLine.IsMatch(searchKeyValue, indexSearchKeyValue))
			{
                            RLtoNewLineIndexRight = RLtoNewLine.Match(searchKeyValue, indexSearchKeyValue).Index;
			}
			if(RLtoNewLineIndexRight > -1) 
			{
                            if (searchKeyValue.StartsWith("..."))
                            {
				                searchKeyValue = "..."+searchKeyValue.Substring(RLtoNewLineIndexRight + RLtoNewLine.Match(searchKeyValue, indexSearchKeyValue).Length);	
                            }
                            else
                                searchKeyValue = searchKeyValue.Substring(RLtoNewLineIndexRight + RLtoNewLine.Match(searchKeyValue, indexSearchKeyValue).Length);	
					
			}

			// Add the result to the array of results unless it is already there.
			if (searchKeyValue != null && resultList.Contains(searchKeyValue) == false)
			{
				resultList.Add(searchKeyValue);
				returnFlag = true;
				
			}
		
		} // end if

		return returnFlag;

	}
	

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void SetPositionsSearch()
		{}
	
		////
		// To customize, override this method in PositionsRecordControl.
		////
	public virtual void SetTitleFilter()
	{
		
		ArrayList SelectedTitleFilterlist = new ArrayList();

          string searchText_fromSession = null;
	
		// The saved selection is read again here because DataBind rebuilds the list box and would
		// otherwise lose it.
		if(this.InSession(this.TitleFilter))
  			searchText_fromSession = GetFromSession(TitleFilter);
		
		if(searchText_fromSession != null)
		{   string TitleFilter_stringSelectedValues_fromSession = searchText_fromSession;
		    string[] TitleFilterStringArray = TitleFilter_stringSelectedValues_fromSession.Split(',');
		    foreach (string stringOption in TitleFilterStringArray)
			{
				SelectedTitleFilterlist.Add(stringOption);
			}
		}
		// Up to 500 distinct titles are offered in the filter list.
		this.PopulateTitleFilter(MiscUtils.GetSelectedValueList(TitleFilter, SelectedTitleFilterlist), 500);

	
}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		protected virtual void PopulateTitleFilter(ArrayList selectedValue, int maxItems)
		{
			
			// The list is rebuilt from the database on each bind, with the placeholder always at
			// index 0.
			TitleFilter.Items.Clear();
			
			   WhereClause wc = CreateWhereClause_TitleFilter();
				TitleFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));
			
			OrderBy orderBy = new OrderBy(false,true);
			orderBy.Add(BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
			// Distinct titles are fetched in ascending order, limited by maxItems.
			string[] distinctTitleFilterValues = JobApplication.Business.BasePositionsTable.GetValues(BasePositionsTable.Title, wc ,orderBy , maxItems);
			foreach (string singleValue in distinctTitleFilterValues)
			{
				string formattedValue;
				if (BasePositionsTable.Title.IsColumnValueTypeBoolean())
				{
					formattedValue = singleValue;
				}
				else
				{
					formattedValue = BasePositionsTable.Title.Format(singleValue);
				}
			
				// The item value keeps the raw title, which is what the filter matches on. The
				// text shows the formatted title.
				ListItem li = new ListItem(formattedValue, singleValue);
			
				TitleFilter.Items.Add(li);
			}
			MiscUtils.SetSelectedValue(TitleFilter, selectedValue);

			// With no restored selection, the placeholder is selected, so the filter counts as
			// unset.
			if(this.TitleFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0)
			{
				TitleFilter.SelectedValue = "--PLEASE_SELECT--";
			
			}
	}	

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual WhereClause CreateWhereClause_TitleFilter()
		{

			WhereClause wc = new WhereClause();
	
			return wc;
		}


		////
		// Called by the BindRecord (for validation in view/edit mode)
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void Validate()
		{
	}
 

		////
		// To customize, override this method in PositionsRecordControl.
		////
		public virtual void Delete()
		{
			// A record that has never been saved has no key, so there is nothing to delete.
			if (this.IsNewRecord) { return; }

			// The key comes from view state, so the delete targets the record that was displayed
			// when the page was posted.
			KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			JobApplication.Business.BasePositionsTable.DeleteRecord(pk);

		}


		////
		// Event handler for PreRender. Any custom code for page load can 
		// be placed in this event handler.
		////
		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			// If there are errors on the page, make sure not to execute the code.

			try
			{
				// Reloading and binding run inside one database transaction, which the finally
				// block always ends. An error is shown as a browser alert instead of failing the
				// page.
				DbUtils.StartTransaction();

				// This is where you would put page-level code which updates ASP:Literal fields, 
				// or does database operations which modify the DataSource object.
				this.RegisterPostback();

			
				// If there are errors on the page, make sure not to execute the code
				// to load the data. This will allow the user to correct their errors.
				if (Page.ErrorOnPage == true)
					return;

			
				// Data is reloaded only on a page refresh or when a handler set DataChanged or
				// ResetData. A plain postback keeps the controls as they were posted.
				if (Page.IsPageRefresh == true || DataChanged == true || ResetData == true)
				{
		            this.LoadData();
		   			DataBind();

				}
			}
			catch (Exception ex)
			{
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}

		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		protected override void SaveControlsToSession()
		{
			// Call the base class to save base properties, such as pagination info
			base.SaveControlsToSession();
			SaveToSession(PositionsSearch, PositionsSearch.Text);
			ArrayList TitleFilter_selectedValuesArray = MiscUtils.GetSelectedValueList(TitleFilter, null);
			
			string TitleFilter_values="";
			if (TitleFilter_selectedValuesArray != null)
				foreach (string singleValue in TitleFilter_selectedValuesArray)
				{
					// Each value is prefixed with a comma, so the stored string starts with one.
					// For example, Clerk and Manager are stored as ",Clerk,Manager". The readers
					// skip the empty first element.
					TitleFilter_values = TitleFilter_values + ","+ singleValue;
				}
			SaveToSession(this.TitleFilter, TitleFilter_values);

			if(this.CurrentSortOrder != null)
				 SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
			// The page index is saved together with the sort order, so returning to the page
			// resumes at the same record.
			SaveToSession(this, "Page_Index", this.PageIndex.ToString());

		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		protected void SaveControlsToSession_Ajax()
		{
			SaveToSession("PositionsSearch_Ajax", PositionsSearch.Text);
			ArrayList TitleFilter_selectedValuesArray = MiscUtils.GetSelectedValueList(TitleFilter, null);
			
			string TitleFilter_values="";
			if (TitleFilter_selectedValuesArray != null)
				foreach (string singleValue in TitleFilter_selectedValuesArray)
				{
					TitleFilter_values = TitleFilter_values + ","+ singleValue;
				}
			SaveToSession("TitleFilter_Ajax", TitleFilter_values);

			// The page path is stored so that the Ajax where-clause can rebuild the session key
			// for the filter values.
			System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;

		}
		////
		// To customize, override this method in PositionsRecordControl.
		////
		protected override void ClearControlsFromSession()
		{
			// Call the base class to clear base properties, such as pagination info
			base.ClearControlsFromSession();
			RemoveFromSession(PositionsSearch);
			RemoveFromSession(TitleFilter);
			// Order_By is not removed here. The sort order therefore survives longer than the
			// search choices and the page index.
			RemoveFromSession(this, "Page_Index");


		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		// Load ViewState into member variables
		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);  // Load ViewState for pagination properties

			// The record state from the last request is restored. It must match the keys written
			// in SaveViewState.
			string isNewRecord = (string)ViewState["IsNewRecord"];
			if (isNewRecord != null && isNewRecord.Length > 0)
				IsNewRecord = Boolean.Parse(isNewRecord);
		
			// Load view state for pagination control.
			string pageIndex = (string)ViewState["Page_Index"];
			if (pageIndex != null)
				this.PageIndex = Int32.Parse(pageIndex);

			// A missing or empty saved order falls back to the same default OrderBy as on first
			// load.
			string orderByStr = (string)ViewState["PositionsRecordControl_OrderBy"];
			if (orderByStr != null && orderByStr.Length > 0)
			{	
				CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
			}else
				CurrentSortOrder = new OrderBy(true, true); 		

		}

		////
		// To customize, override this method in PositionsRecordControl.
		////
		// Save ViewState
		protected override object SaveViewState()
		{

			ViewState["IsNewRecord"] = IsNewRecord.ToString();
			// The checksum is written to view state on each save. It is not read back in
			// LoadViewState.
			ViewState["CheckSum"] = this.CheckSum;

			ViewState["Page_Index"] = this.PageIndex.ToString();

            if (this.CurrentSortOrder != null)
			   ViewState["PositionsRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

			return base.SaveViewState();
		}

		////
		// Event handler for the first page button of the pagination control.
		////
		public virtual void PositionsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
		{
			try
			{
				this.PageIndex = 0;
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for the last page button of the pagination control.
		////
		public virtual void PositionsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
		{
			try
			{
				// The last page is worked out in LoadData from the record count, since the count
				// is not known yet at this point.
				this.DisplayLastPage = true;
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for the next page button of the pagination control.
		////
		public virtual void PositionsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
		{
			try
			{
				// Next is not bounded here. LoadData clamps an index past the end to the last
				// record.
				this.PageIndex += 1;
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for the page size button of the pagination control.
		////
		public virtual void PositionsPagination_PageSizeButton_Click(object sender, EventArgs args)
		{
			try
			{
				this.DataChanged = true;
				// The number typed into the pager is 1-based. For example, entering 3 gives
				// PageIndex 2. Non-numeric input throws, and the error is shown as an alert.
				this.PageIndex = Convert.ToInt32(this.PositionsPagination.CurrentPage.Text) - 1;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for the previous page button of the pagination control.
		////
		public virtual void PositionsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
		{
			try
			{
				// This guard keeps the index from going below zero, and nothing reloads on page 0.
				if (this.PageIndex > 0)
				{
					this.PageIndex -= 1;
					this.DataChanged = true;
				}
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for a change of the title filter selection.
		////
		protected virtual void TitleFilter_SelectedIndexChanged(object sender, EventArgs args)
		{
			// Changing the filter only flags a reload. The new criteria are read in PreRender
			// through CreateWhereClause.
			this.DataChanged = true;
		}

		////
		// Event handler for the delete button.
		////
		public virtual void PositionsDeleteButton_Click(object sender, ImageClickEventArgs args)
		{
			try
			{
				DbUtils.StartTransaction();

				// A refresh that re-posts the delete is ignored, so the same record is not deleted
				// twice. The transaction is still committed.
				if (!this.Page.IsPageRefresh)
				{
					// GetRecord can fall back to RecordUniqueId, so a delete is possible even
					// before DataSource is loaded.
					if (this.GetRecord() == null)
						throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));

					this.Delete();
					this.DataChanged = true;
					this.ResetData = true;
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

		////
		// Event handler for the refresh button.
		////
		public virtual void PositionsRefreshButton_Click(object sender, ImageClickEventArgs args)
		{
			try
			{
				JobOpeningsTableControl JobOpeningsTableControlObj = (JobOpeningsTableControl)this.Page.FindControlRecursively("JobOpeningsTableControl");
				JobOpeningsTableControlObj.ResetData = true;
				// Pending deletions in the job openings list are discarded, so the refresh reloads
				// the rows as they are stored in the database.
				JobOpeningsTableControlObj.RemoveFromSession(JobOpeningsTableControlObj, "DeletedRecordIds");
				JobOpeningsTableControlObj.DeletedRecordIds = null;

				PositionsRecordControl PositionsRecordControlObj = (PositionsRecordControl)this.Page.FindControlRecursively("PositionsRecordControl");
				PositionsRecordControlObj.ResetData = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for the reset button.
		////
		public virtual void PositionsResetButton_Click(object sender, ImageClickEventArgs args)
		{
			try
			{
				this.TitleFilter.ClearSelection();
				this.PositionsSearch.Text = "";
				// Clearing the record identity with DataChanged makes PreRender load the first
				// match for the now empty criteria.
				this.RecordUniqueId = null;
				this.PageIndex = 0;
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for the save button.
		////
		public virtual void PositionsSaveButton_Click(object sender, ImageClickEventArgs args)
		{
			try
			{
				DbUtils.StartTransaction();

				// A refreshed save is skipped in the same way as a refreshed delete.
				if (!this.Page.IsPageRefresh)
				{
					this.SaveData();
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

		////
		// Event handler for the filter button.
		////
		public virtual void PositionsFilterButton_Click(object sender, EventArgs args)
		{
			try
			{
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for the search button.
		////
		public virtual void PositionsSearchButton_Click(object sender, EventArgs args)
		{
			try
			{
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;
				BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		////
		// Event handler for a change of the title text box.
		////
		protected virtual void Title_TextChanged(object sender, EventArgs args)
		{
		}

#endregion

#region "Helper Properties"
	
		////
		// Holds the prev value for quick compare during save
		////
		private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();

		////
		// Holds the prev value for quick compare during save
		////
		public virtual System.Collections.Hashtable PreviousUIData
		{
			get
			{
				return _PreviousUIData;
			}
			set
			{
				_PreviousUIData = value;
			}
		}

		////
		// Indicates whether the currently loaded record was created since
		// the last save.
		////
		private bool _IsNewRecord = true;

		////
		// Indicates whether the currently loaded record was created since
		// the last save.
		////
		public virtual bool IsNewRecord
		{
			get
			{
				return _IsNewRecord;
			}
	
			set
			{
				_IsNewRecord = value;
			}
		}
		
			
			private bool _DataChanged = false;

			public virtual bool DataChanged
			{
				get
				{
					return _DataChanged;
				}
		
				set
				{
					_DataChanged = value;
				}
			}

			private bool _ResetData = false;

			public virtual bool ResetData
			{
				get
				{
					return _ResetData;
				}
		
				set
				{
					_ResetData = value;
				}
			}

		////
		// The ID of the currently loaded record (or the last loaded record if no record is currently
		// loaded).
		////
		public string RecordUniqueId
		{
			get
			{
				return  (string)ViewState["BasePositionsRecordControl_Rec"];
			}

			set
			{
				ViewState["BasePositionsRecordControl_Rec"] = value;
			}
		}

		////
		// The business object representing the record currently being displayed.
		////
		public PositionsRecord DataSource
		{
			get
			{
				return  _DataSource;
			}

			set
			{
				_DataSource = value;
			}
		}
		private JobApplication.Business.PositionsRecord _DataSource = null;
	
		////
		// To customize, override this method in PositionsRecordControl.
		////
		// Read write property for CheckSum 
		public virtual string CheckSum 
		{
			get
			{
				return _checkSum;
			}
			set
			{
				_checkSum = value;
			}
		}
		private string _checkSum;

		////
		// Holds the total number of records returned by the query.
		////
		private int _TotalPages;

		////
		// Holds the total number of records returned by the query.
		////
		public virtual int TotalPages
		{
			get
			{
				return _TotalPages;
			}
		
			set
			{
				_TotalPages = value;
			}
		}

		////
		// The page number that is currently displayed. Pages are 0..(TotalPages - 1).
		////
		private int _PageIndex = 0;
	
		////
		// The page number that is currently displayed. Pages are 0..(TotalPages - 1).
		////
		public virtual int PageIndex
		{
			get
			{
				return _PageIndex;
			}
		
			set
			{
				_PageIndex = value;
			}
		}


		////
		// The number of rows to fetch in each database query. 
		////
		private int _PageSize;
	
		////
		// The number of rows to fetch in each database query. 
		////
		public int PageSize
		{
			get
			{
				 return _PageSize;
			}
		
			set
			{
				_PageSize = value;
			}
		}
	
		////
		// The total number of records in the database table.
		////
		private int _TotalRecords;
	
		////
		// The total number of records in the database table.
		////
		public int TotalRecords
		{
			get
			{
				return _TotalRecords;
			}
		
			set
			{    
				// The page count is derived only when a page size is set. For example, 101 records
				// with page size 10 give 11 pages.
				if (this.PageSize > 0)
					this.TotalPages = Convert.ToInt32(Math.Ceiling(((double) value) / this.PageSize));

				_TotalRecords = value;
			}
		}
	

		////
		// Whether the last page must be displayed.
		////
		private bool _DisplayLastPage = false;
	
		////
		// Whether the last page must be displayed.
		////
		public virtual bool DisplayLastPage
		{
			get
			{
				return _DisplayLastPage;
			}
	
			set
			{
				_DisplayLastPage = value;
			}
		}

		////
		// Holds the current sort order based on which the record are ordered and displayed
		////
		private BaseClasses.Data.OrderBy _CurrentSortOrder = null;

		////
		// Holds the current sort order based on which the record are ordered and displayed
		////
		public BaseClasses.Data.OrderBy CurrentSortOrder
		{
			get
			{
				return _CurrentSortOrder;
			}
			set
			{
				_CurrentSortOrder = value;
			}
		}

		//
		// Holds the key value of the parent table based on which
		// this page was filtered/reset
		//
		private KeyValue selectedParentKeyValue = null;

		public KeyValue SelectedParentKeyValue
		{
			get
			{
				return selectedParentKeyValue;
			}
			set
			{
				selectedParentKeyValue = value;
			}
		}

#endregion
		
#region "Helper Functions"

	public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
	{
		return Page.EvaluateExpressions(url, arg, bEncrypt, this);
	}
			
	public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
	{
		PositionsRecord rec = null;
		try {
			rec = GetRecord();
		
		} catch(Exception) {
            // Error in finding or loading the record. Redirect without evaluating the 
            // record
		}
	
		// A URL containing "{" needs record values to expand. Without a record, it fails with a
		// localized error instead of redirecting.
		if (rec == null && url.IndexOf("{") >= 0)
		{
			// Localization.
			throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));

		}		
		
		return EvaluateExpressions(url, arg, rec, bEncrypt);
	}
	
	////
	// Returns the current record displayed int the control. 
	////
	public  virtual JobApplication.Business.PositionsRecord GetRecord()
	{
		
		// The loaded DataSource is preferred. Otherwise the record is fetched by the key kept in
		// view state, and null is returned when neither exists.
		if (this.DataSource != null)
			return this.DataSource;

		// This is the first time the record is being loaded, so load
		// it based on the RecordUniqueId.
		if (this.RecordUniqueId != null)
			return JobApplication.Business.BasePositionsTable.GetRecord(this.RecordUniqueId, true);

		return null;

	}

	////
	// Returns a typed reference to the Page object.
	////
	public new BaseApplicationPage Page
	{
		get
		{
			return ((BaseApplicationPage)base.Page);
		}
	}


#endregion


#region "Control Property Layer"

	#region "PositionsDeleteButton Property"
	
	public ImageButton PositionsDeleteButton
	{
		get
		{
			// The control properties search the control tree on every access. They return null or
			// throw a cast error when the markup lacks the expected control.
			return ((ImageButton)MiscUtils.FindControlRecursively(this, "PositionsDeleteButton"));
		}
	}
	#endregion
	#region "PositionsFilterButton Property"
	
	public IThemeButton PositionsFilterButton
	{
		get
		{
			return ((IThemeButton)MiscUtils.FindControlRecursively(this, "PositionsFilterButton"));
		}
	}
	#endregion
	#region "PositionsPagination Property"
	
	public IPaginationShort PositionsPagination
	{
		get
		{
			return ((IPaginationShort)MiscUtils.FindControlRecursively(this, "PositionsPagination"));
		}
	}
	#endregion
	#region "PositionsRefreshButton Property"
	
	public ImageButton PositionsRefreshButton
	{
		get
		{
			return ((ImageButton)MiscUtils.FindControlRecursively(this, "PositionsRefreshButton"));
		}
	}
	#endregion
	#region "PositionsResetButton Property"
	
	public ImageButton PositionsResetButton
	{
		get
		{
			return ((ImageButton)MiscUtils.FindControlRecursively(this, "PositionsResetButton"));
		}
	}
	#endregion
	#region "PositionsSaveButton Property"
	
	public ImageButton PositionsSaveButton
	{
		get
		{
			return ((ImageButton)MiscUtils.FindControlRecursively(this, "PositionsSaveButton"));
		}
	}
	#endregion
	#region "PositionsSearch Property"
	
	public TextBox PositionsSearch
	{
		get
		{
			return ((TextBox)MiscUtils.FindControlRecursively(this, "PositionsSearch"));
		}
	}
	#endregion
	#region "PositionsSearchButton Property"
	
	public IThemeButton PositionsSearchButton
	{
		get
		{
			return ((IThemeButton)MiscUtils.FindControlRecursively(this, "PositionsSearchButton"));
		}
	}
	#endregion
	#region "PositionsTitle Property"
	
	public Literal PositionsTitle
	{
		get
		{
			return ((Literal)MiscUtils.FindControlRecursively(this, "PositionsTitle"));
		}
	}
	#endregion
	#region "Title Property"
	
	public TextBox Title
	{
		get
		{
			return ((TextBox)MiscUtils.FindControlRecursively(this, "Title"));
		}
	}
	#endregion
	#region "TitleFilter Property"
	
	public ListBox TitleFilter
	{
		get
		{
			return ((ListBox)MiscUtils.FindControlRecursively(this, "TitleFilter"));
		}
	}
	#endregion
	#region "TitleLabel Property"
	
	public Literal TitleLabel
	{
		get
		{
			return ((Literal)MiscUtils.FindControlRecursively(this, "TitleLabel"));
		}
	}
	#endregion
	#region "TitleLabel1 Property"
	
	public Literal TitleLabel1
	{
		get
		{
			return ((Literal)MiscUtils.FindControlRecursively(this, "TitleLabel1"));
		}
	}
	#endregion

#endregion

}
#endregion

} // End of namespace
