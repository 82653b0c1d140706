using System;
using System.Collections;
using System.Collections.Generic; 
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication;
using JobApplication.UI;


namespace JobApplication.UI.Controls.SelectApplications
{
// Base class for the EmploymentHistoryTableControl control on the SelectApplications page.
// Do not modify this class. Instead override any method in EmploymentHistoryTableControl.
public class BaseEmploymentHistoryTableControl : BaseApplicationTableControl
{
        
		public BaseEmploymentHistoryTableControl()
		{
			// The three page lifecycle events drive this control: Init restores sort and paging,
			// Load wires the handlers, and PreRender reloads and binds data.
			this.Init += new System.EventHandler(this.Control_Init);
			this.Load += new System.EventHandler(this.Control_Load);
			this.PreRender += new System.EventHandler(this.Control_PreRender);
		}

		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
			// Setup the filter and search.
			
			// Setup default sorting on controls that require it.
			// Try and retrieve the last used sort order from Session.
			if (InSession(this, "Order_By"))
			{
				// Session values must be read here before ClearControlsFromSession below removes
				// them. Without a stored sort order, a fresh OrderBy is used.
				CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));				
			}
			else
			{
				CurrentSortOrder = new OrderBy(true,true);
			}
			
			// Setup Pagination on the table control.
			PageSize = System.Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
			// Without session values, page size defaults to 10 and page index to 0.
			PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

			// The IsPageRefresh flag is used by the Event Handlers and Init and PreRender to determine if a post back was a refresh
			//		or a navigation to another page. (A refresh does not cause the event to be fired)

			ClearControlsFromSession();
			
		}

		
		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
			// The DataChanged and ResetData flags are used by the PreRender events to 
			//		determine if a post back is going to need fresh data.
			
			// Save the state of the controls on the panel.
			SaveControlsToSession_Ajax();

			// Add any attributes needed for the Search, and Delete buttons.
			this.EmploymentHistoryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
			
			// Setup Event Handlers for this page.			
			this.EmploymentHistoryPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPagination_FirstPage_Click);
			this.EmploymentHistoryPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPagination_LastPage_Click);
			this.EmploymentHistoryPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPagination_NextPage_Click);
			this.EmploymentHistoryPagination.PageSizeButton.Click += new System.EventHandler(this.EmploymentHistoryPagination_PageSizeButton_Click);
			this.EmploymentHistoryPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPagination_PreviousPage_Click);
			this.DateLeftLabel.Click += new System.EventHandler(this.DateLeftLabel_Click);
			this.DateStartedLabel.Click += new System.EventHandler(this.DateStartedLabel_Click);
			this.EmployerLocationLabel1.Click += new System.EventHandler(this.EmployerLocationLabel1_Click);
			this.EmployerNameLabel1.Click += new System.EventHandler(this.EmployerNameLabel1_Click);
			this.JobTitleLabel.Click += new System.EventHandler(this.JobTitleLabel_Click);
			this.EmploymentHistoryDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryDeleteButton_Click);
			this.EmploymentHistoryExportCSVButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryExportCSVButton_Click);
			this.EmploymentHistoryExportExcelButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryExportExcelButton_Click);
			this.EmploymentHistoryImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=EmploymentHistory";
			// The import button opens a centered popup and returns false, so the postback URL
			// itself is not followed. For example, on a screen 900 high the 500-high window gets
			// top = 200.
			this.EmploymentHistoryImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(this.EmploymentHistoryImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
			this.EmploymentHistoryImportButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryImportButton_Click);
			this.EmploymentHistoryPDFButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryPDFButton_Click);
			this.EmploymentHistoryRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryRefreshButton_Click);
			this.EmploymentHistoryResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryResetButton_Click);
			this.EmploymentHistoryWordButton.Click += new System.Web.UI.ImageClickEventHandler(this.EmploymentHistoryWordButton_Click);
		}

		
		public virtual void LoadData()
		{
			try
			{
				// Create the parameter used for filtering the SQL query
				WhereClause wc = CreateWhereClause();
				// If wc is null, then CreateWhereClause() does not want to run the query
				if (wc != null && wc.RunQuery == false)
				{
					// we'll just create an empty array with no records
					System.Collections.ArrayList recordList = new System.Collections.ArrayList(0);
					Type arrayElementType = typeof(JobApplication.Business.EmploymentHistoryRecord);
					DataSource = (JobApplication.Business.EmploymentHistoryRecord[])recordList.ToArray(arrayElementType);
					
					// we need to add at least one record to the array list
					AddNewRecords();
					return;
				}
				
				OrderBy orderBy = CreateOrderBy();

				// Retrieve the total record count
				
				GetPageSize();

				TotalRecords = EmploymentHistoryTable.GetRecordCount(wc);
				// PageIndex is clamped once the count is known. No pages or a negative index gives
				// 0. A last-page request, or an index past the end, gives TotalPages - 1. For
				// example, with 3 pages and index 5, the index becomes 2.
				if (TotalPages <= 0 || PageIndex < 0)
				{
					PageIndex = 0;
				}
				else if (DisplayLastPage || PageIndex >= TotalPages)
				{
					PageIndex = TotalPages - 1; 
				}
				 
				if (TotalRecords <= 0)
				{ 
					// No records were returned by the query. Create a new view with no records.
					System.Collections.ArrayList recordList = new System.Collections.ArrayList(0);
					Type arrayElementType = typeof(JobApplication.Business.EmploymentHistoryRecord);
					DataSource = (JobApplication.Business.EmploymentHistoryRecord[])recordList.ToArray(arrayElementType);								
				}
				else if (this.AddNewRecord > 0)
				{
					// Insert mode processing - The only records being shown are new records that have not been commited to the DB yet.
					
					System.Collections.ArrayList recordList = new System.Collections.ArrayList(0);
					foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
					{
						if (!recControl.IsNewRecord)
						{							
							recControl.DataSource = recControl.GetRecord();
							recControl.GetUIData();
							recordList.Add(recControl.DataSource);
							this.UIData.Add(recControl.PreservedUIData());						
						}
					}
					Type arrayElementType = typeof(JobApplication.Business.EmploymentHistoryRecord);
					DataSource = (JobApplication.Business.EmploymentHistoryRecord[])recordList.ToArray(arrayElementType);
				}
				else
				{
					DataSource = EmploymentHistoryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
				}
				// This runs after DataSource is assigned on every branch, because AddNewRecords
				// copies DataSource and prepends the new records to it. The select-all box is then
				// cleared for the freshly loaded rows.
				this.AddNewRecords();
				this.EmploymentHistoryToggleAll.Checked = false;
			}
			catch (Exception ex)
			{
				string message = ex.Message;

				if (ex.InnerException != null)
					message += " InnerException: " + ex.InnerException.Message;
				
				// The rethrown exception carries the outer message plus the inner message. Its
				// inner exception is ex's inner exception, not ex.
				Exception newEx = new Exception(message, ex.InnerException);

				throw newEx;
			}
		}

		
		public override void DataBind()
		{
			// The table's inner repeater gets its data in this method. Rather than databind the entire table
			//		call the GetRepeater and bind it. Decendants can override this method to change that behavior.
			base.DataBind();
			
			// Nothing is bound until LoadData has set a DataSource.
			if (this.DataSource == null)
				return;
				
			BindPaginationControls();
			// Bind the repeater with the list of records to expand the UI.
			System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("EmploymentHistoryTableControlRepeater"));							

			// Perform any additional processing that is needed on the list of Records
			if (rep == null)
				return;
			rep.DataSource = this.DataSource;
			rep.DataBind();

			// i walks DataSource in step with rep.Items, because the repeater was bound to that
			// same array. UIData can be shorter, so preserved values are applied only where an
			// entry exists.
			int i = 0;
			foreach (System.Web.UI.WebControls.RepeaterItem Item in rep.Items)
			{
				// Loop through all rows in the table, set its DataSource and call DataBind().
				EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)(Item.FindControl("EmploymentHistoryTableControlRow"));
				
				// The RepeaterItem is a holder and does not have any UI.
				
				recControl.DataSource = this.DataSource[i];
				// Setup the pre-binding values that we are preserving. We do this to preserve state.
				
				// Set any pre-binding values that should be preserved.
				if (this.UIData.Count > i)
					recControl.PreviousUIData = this.UIData[i];
				recControl.DataBind();

				// Rows whose ids are pending in DeletedRecordIds stay bound but hidden until
				// SaveData deletes them.
				recControl.Visible = !this.InDeletedRecordIds(recControl);
				i += 1;
			}

			//  Bind the buttons for Controls.EmploymentHistoryTableControl
			// Call setter for each button
			SetDateLeftLabel();
			SetDateStartedLabel();
			SetEmployerLocationLabel1();
			SetEmployerNameLabel1();
			SetJobTitleLabel();
			SetFormulaControls();
		}

		
		public virtual void SetFormulaControls()
		{

		}

		
		public virtual void RegisterPostback()
		{
			// These buttons write a file into the response, so they are registered to cause a full
			// postback instead of a partial one.
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportCSVButton"));
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportExcelButton"));
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPDFButton"));
			Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryWordButton"));

		}

		// This method is added for the convenience of customers.
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
		{
			FormulaEvaluator eval = new FormulaEvaluator();
			eval.DataSource = dataSourceForEvaluate;
			eval.CallingControl = this;
			object result = eval.Evaluate(formula);

			if (result == null)
				return string.Empty;

			if (format != null)
				return Data.BaseFormulaUtils.Format(result, format);

			return result.ToString();
		}

		// This method is added for the convenience of customers.
		public virtual string EvaluateFormula(string formula)
		{
			return EvaluateFormula(formula, null, null);
		}		

		// This method is added for the convenience of customers.
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
		{
			return EvaluateFormula(formula, dataSourceForEvaluate, null);
		}		

		
		// To customize, override this method in EmploymentHistoryTableControl.
		public virtual void ResetControl()
		{
			this.CurrentSortOrder.Reset();
			// Try and retrieve the last used sort order from Session.
			if (InSession(this, "Order_By"))
			{
				CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));				
			}
			else
			{
				CurrentSortOrder = new OrderBy(true,true);
			}
			// ResetControl also returns to the first page.
			this.PageIndex = 0;			
		}

		
		// Populate the UI controls using the DataSource.
		protected virtual void BindPaginationControls()
		{
			// Setup the pagination controls.
			
			// Bind the buttons for EmploymentHistoryTableControl pagination.
			this.EmploymentHistoryPagination.FirstPage.Enabled = !(this.PageIndex == 0);
			// With no records, TotalPages is 0 and PageIndex is 0, so PageIndex == TotalPages - 1
			// is false. The explicit checks below must then disable Last and Next.
			this.EmploymentHistoryPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
			if (this.TotalPages == 0) {
				this.EmploymentHistoryPagination.LastPage.Enabled = false;
			}
			this.EmploymentHistoryPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
			if (this.TotalPages == 0) {
				this.EmploymentHistoryPagination.NextPage.Enabled = false;
			}
			this.EmploymentHistoryPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
			if (this.TotalPages > 0)
			{
				// The pager shows a 1-based page number and "0" when there are no pages. The
				// page-size handler subtracts 1 when it reads this number back.
				this.EmploymentHistoryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
			}
			else
			{
				this.EmploymentHistoryPagination.CurrentPage.Text = "0";
			}
			this.EmploymentHistoryPagination.PageSize.Text = this.PageSize.ToString();
			this.EmploymentHistoryPagination.TotalItems.Text = this.TotalRecords.ToString();
			this.EmploymentHistoryPagination.TotalPages.Text = this.TotalPages.ToString();						
		}


		// Write out the changes to the database.
		public virtual void SaveData()
		{
		    // For each record in the table, call its Save method.
			foreach (EmploymentHistoryTableControlRow recCtl in GetRecordControls())
			{
               if (this.InDeletedRecordIds(recCtl))
                {
                    // Rows pending deletion are deleted, and visible rows are saved. Hidden rows
                    // that are not pending deletion are left untouched.
                    recCtl.Delete();
				}
				else if (recCtl.Visible)
				{
                    recCtl.SaveData();
				}
		
            }

            this.DataChanged = true;
			this.ResetData = true;

			// Every row is marked as no longer new only after all saves and deletes have run. The
			// pending-delete list is cleared so the next load no longer hides those ids.
			foreach (EmploymentHistoryTableControlRow recCtl in GetRecordControls())
			{
				recCtl.IsNewRecord = false;
			}
			
            this.DeletedRecordIds = null;
		}

		// Create the OrderBy clause appropriate when control is sorted by the user.
		// To customize, override this method in EmploymentHistoryTableControl.
		public virtual OrderBy CreateOrderBy()
		{
			return this.CurrentSortOrder;
		}



		// To customize, override this method in EmploymentHistoryTableControl.
		public virtual WhereClause CreateWhereClause()
		{			
			// Create a where clause for the filter.			
			// This function creates the where for the Panel's Quick Filter.
			//   It will be called automatically when the panel's Go button is
			//   pressed.	
				 ((JobApplication.Business.BaseEmploymentHistoryTable)EmploymentHistoryTable.Instance).InnerFilter = null;
				 // The shared table instance's inner filter is cleared first, so it does not
				 // affect the query.
				 WhereClause wc = new WhereClause();
			
			// Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User selected search criteria.

					KeyValue pp;
					pp = new KeyValue();
				ApplicationsRecordControl appRecControl = MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
				if (appRecControl != null && appRecControl.GetRecord() != null)
				{
					// The list is limited to the applicant of the ApplicationsRecordControl on the
					// page. The same id goes into pp, which is stored in session below.
					wc.iAND(EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, appRecControl.GetRecord().ID0.ToString());
					pp.AddElement(EmploymentHistoryTable.ApplicantID.InternalName, appRecControl.GetRecord().ID0.ToString());
				}
				else
				{
					// Only return the 'no data found' set.
					wc.RunQuery = false;
					// Returning here skips the session write, so any earlier value under that key
					// stays in place.
					return wc;				
				}
				
			// Save the parameters in Session state for display on the Edit/Details page.   
			System.Web.HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] = pp.ToXmlString();
			
			return wc;			
		
		}
	
		// To customize, override this method in EmploymentHistoryTableControl.
		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
		{
			//Takes the parameters searchText, fromSearchControl (which identifies where to search in or what to search for),
			//AutoTypeAheadSearch (where in the string the search should occur), and AutoTypeAheadWordSeparators (the word seperator char)
			//and this method returns the where clause.
			((JobApplication.Business.BaseEmploymentHistoryTable)EmploymentHistoryTable.Instance).InnerFilter = null;
			WhereClause wc = new WhereClause();
			
			string appPath = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];

			//To take the AppliedFilter from UI page's WhereClause and append it to the Where clause
			//we have to get and split UI page's WhereClause for Separating Key and Value
			//eg: AppliedFilter =OrderID=1
			//If Page does not contain Appliedfilter then no need to AND with the search string
			//On Page Entry, The value of the Key will be set from Appliedfilter
			//On Search Click or Form Submit, the value of the Key will be set from the textbox submitted value
			string whereclause = System.Web.HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] as string;
						
			// Only an ApplicantID stored by CreateWhereClause() is applied. If the session holds
			// none, the clause has no conditions.
			if (whereclause != null && KeyValue.IsXmlKey(whereclause))
			{
				KeyValue pk = KeyValue.XmlToKey(whereclause);
				if((pk != null) && pk.ContainsColumn(EmploymentHistoryTable.ApplicantID))
				{
					wc.iAND(EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, pk.GetColumnValue(EmploymentHistoryTable.ApplicantID).ToString());
				}
			}					
						
			return wc;
		}
		
		
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
		{
			//Here we make most of the calculations on how to display the string to the user. Takes the current temporary string that has already
			//been processed and based off the column length and other parameters cuts down on unwanted characters. It then checks to see if the string
			//already exists in the given array to prevent duplicates.
			int lower = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
			String temp = null;
			bool foundMatch = false;
			bool addResult = false;

			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && lower != 0)	 
			{
				Regex reg1 = new Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if(reg1.IsMatch(resultItem)) 
				{
					lower = reg1.Match(resultItem).Index;
					foundMatch = true;
				}
				if(resultItem[lower] != ' ') 
				{
					Regex reg2 = new Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (reg2.IsMatch(resultItem))
					{
						lower = reg2.Match(resultItem).Index;
						foundMatch = true;
					}					
				}					
			} 

			// A suggestion is formatted only when the match is at the start, a word-start match
			// was found, or matching anywhere is allowed.
			if (lower == 0 || foundMatch || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
			{
				if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
				{
					Regex reg3 = new Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && reg3.IsMatch(resultItem)) 
					{
						lower = reg3.Match(resultItem).Index;
						foundMatch = true;
					}

					if (resultItem.Length - lower <= columnLength) 
					{
						if (lower == 0) 
						{
							temp = resultItem;
						} 
						else 
						{
							temp = "..." + resultItem.Substring(lower, (resultItem.Length - lower));
						}
					} 
					else if (lower == 0) 
					{
						// For example, with columnLength 20 and a match at the start of a longer
						// item, this keeps the first 17 characters plus "...", 20 characters in
						// all.
						temp = resultItem.Substring(lower, columnLength - 3) + "...";
					} 
					else 
					{
						// With ellipses on both sides, 14 characters remain for columnLength 20.
						temp = "..." + resultItem.Substring(lower, columnLength - 6) + "...";
					}
				} 
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
				{
					// For columnLength 20, halfWay is 10. A match in the middle is shown with 10
					// characters before it.
					int halfWay = columnLength / 2;
					if (resultItem.Length <= columnLength) 
					{
						temp = resultItem;
					} 
					else if (lower + prefixText.Length == columnLength) 
					{
						temp = resultItem.Substring(0, columnLength) + "...";
					}
					else if ((resultItem.Length - lower) < halfWay)
					{
						temp = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
					}									
					else if (lower <= halfWay) 
					{
						temp = resultItem.Substring(0, columnLength) + "...";
					} 
					else 
					{
						temp = "..." + resultItem.Substring(lower - halfWay, columnLength) + "...";
					}
				} 
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
				{
					Regex reg4 = new Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					int matchEnd = resultItem.IndexOf(prefixText, Math.Max(lower, 0), StringComparison.CurrentCultureIgnoreCase);
					matchEnd = (matchEnd < 0) ? lower + 1 : matchEnd + prefixText.Length;
					if(reg4.IsMatch(resultItem, matchEnd)) 
					{
						lower = reg4.Match(resultItem, matchEnd).Index;
					}
					else 
					{
						lower = resultItem.Length;
					}
					if (lower > resultItem.Length) 
					{
						lower = resultItem.Length;
					}
					if (lower <= columnLength) 
					{
						if (lower == resultItem.Length) 
						{
							temp = resultItem.Substring(0, lower);
						} 
						else 
						{
							temp = resultItem.Substring(0, lower) + "...";
						}
					} 
					else if (lower == resultItem.Length) 
					{
						temp = "..." + resultItem.Substring(lower - (columnLength - 3), columnLength - 3);
					} 
					else 
					{
						temp = "..." + resultItem.Substring(lower - (columnLength - 6), columnLength - 6) + "...";
					}
				}

				// This code gets the substring of the current value based on the prefixText provided. Starts to check where newline characters exist
				// and removes them appropriately.
				lower = temp.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
				// The suggestion is cut to the line holding the match. For example, "Acme\nSales
				// Dept" with prefix "Sal" becomes "Sales Dept", and an existing leading or
				// trailing "..." is kept.
				Regex regex = new Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				int res = -1;
				if(regex.IsMatch(temp, lower))
				{
					res = regex.Match(temp, lower).Index;
				}							
								
				if (res > -1)
				{
					if (temp.EndsWith("..."))
					{
						temp = temp.Substring(0, res) + "...";
					}
					else
					{
						temp = temp.Substring(0, res);
					}
				}

				Regex regexRev = new Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
				int resRev = -1;
				if(regexRev.IsMatch(temp, lower))
				{
					resRev = regexRev.Match(temp, lower).Index;
				}					
							
				if(resRev > -1)
				{
					if (temp.StartsWith("..."))
					{
						temp = "..." + temp.Substring(resRev + regexRev.Match(temp, lower).Length);
					}
					else
					{
						temp = temp.Substring(resRev + regexRev.Match(temp, lower).Length);
					}
				}

				// Check to see if the calculated string already exists in the array given if not push processed string onto it.
				if (temp != null)
				{												
					// Entries are stored wrapped in double quotes, so the duplicate check compares
					// the quoted form.
					if (!resultList.Contains("\"" + temp + "\"")) 
					{
                        resultList.Add("\"" + temp + "\"");
						addResult = true;
					}
				}
			}
			// The result is true only when a new entry was added to resultList.
			return addResult;
		}
		
		
		protected virtual void GetPageSize() 
		{
		 	if (EmploymentHistoryPagination.PageSize.Text.Length > 0) {
			}
		}

		protected virtual void AddNewRecords()
		{
			System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();
			List<Hashtable> newUIData = new List<Hashtable>();

      // When ResetData is set, unsaved new rows are dropped. Otherwise each visible new row's
      // typed values are parsed into a fresh record. Empty text boxes are skipped, so those fields
      // keep the record's defaults.
      if (!ResetData)
      {
        // Loop though all the record control and find all the records that need to be added
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("EmploymentHistoryTableControlRepeater"));
        if (rep == null)
          return;

        foreach (System.Web.UI.WebControls.RepeaterItem Item in rep.Items)
        {
			// Loop through all rows in the table, set its DataSource and call DataBind().
        	EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)(Item.FindControl("EmploymentHistoryTableControlRow"));
        	if (recControl.Visible && recControl.IsNewRecord)
        	{
				EmploymentHistoryRecord rec = new EmploymentHistoryRecord();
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

                newUIData.Add(recControl.PreservedUIData());
        		newRecordList.Add(rec);			
			}
		}
      }

			// Blank records for AddNewRecord are inserted at the front, each with an empty UIData
			// entry to keep both lists the same length. The counter is zeroed so a later load adds
			// no further blank rows.
			for (int i=1;i<=this.AddNewRecord;i++)
			{
				newRecordList.Insert(0, new EmploymentHistoryRecord());
                newUIData.Insert(0, new Hashtable());
            }
			this.AddNewRecord = 0;
							
			// Add all the new records to the beginning of the DataSource.
      {
        if (newRecordList.Count > 0)
        {
          // Records and UIData are both prepended, which keeps UIData[i] matching DataSource[i] as
          // DataBind expects.
          System.Collections.ArrayList recordList = new System.Collections.ArrayList(this.DataSource);
          recordList.InsertRange(0, newRecordList);

          Type arrayElementType = typeof(JobApplication.Business.EmploymentHistoryRecord);

          this.DataSource = (JobApplication.Business.EmploymentHistoryRecord[])recordList.ToArray(arrayElementType);
        }

        if (newUIData.Count > 0)
          this.UIData.InsertRange(0, newUIData);
      }
		}

		
		public void AddToDeletedRecordIds(EmploymentHistoryTableControlRow rec)
		{
			// Unsaved rows have no database id, so there is nothing to record for them.
			if (rec.IsNewRecord) {
				return;
			}

			if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
				this.DeletedRecordIds += ",";
			}

			// Ids are stored as "[id]" joined by commas, e.g. "[3],[12]". The brackets make the
			// IndexOf test in InDeletedRecordIds match whole ids only, so "[1]" is not found
			// inside "[12]".
			this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
		}

		
		protected virtual bool InDeletedRecordIds(EmploymentHistoryTableControlRow rec)
		{
			if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
				return false;
			}

			// A row is treated as deleted when its bracketed id appears in DeletedRecordIds.
			// DataBind hides such rows, and SaveData deletes them instead of saving them.
			return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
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

		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
			try
			{
				DbUtils.StartTransaction();
			
				this.RegisterPostback();
			
				// Data is reloaded only on a page refresh or after a handler set DataChanged or
				// ResetData. A handler error sets ErrorOnPage, which skips the reload so the
				// user's input stays on screen.
				if(!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
				{
						this.LoadData();
					this.DataBind();
				}
			}
			catch(Exception ex)
			{
				// Load errors are shown as a script alert rather than rethrown. The transaction is
				// still ended in finally.
				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
		}
		
		
		// Save the view state of the child Rows in the Table.
		// Always call this method when overriding SaveControlsToSession method.		
		protected override void SaveControlsToSession()
		{
			// Call the base method to just handle this control.
			base.SaveControlsToSession();
			
			//Common to both Search and List mode.
			
			// Save sorting.
			if (CurrentSortOrder != null)
			{
                SaveToSession(this, "Order_By", CurrentSortOrder.ToXmlString());
			}

			// Save pagination state.
			SaveToSession(this, "Page_Index", PageIndex.ToString());
			SaveToSession(this, "Page_Size", PageSize.ToString());

            // Save deleted record ids.
            SaveToSession(this, "DeletedRecordIds", DeletedRecordIds);
		}
		
		// Save the state of the web page controls outside the Table.
		protected void SaveControlsToSession_Ajax()
		{
			// The current page path is stored for CreateWhereClause(string, ...), which reads this
			// key.
			System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
		}
		
		// Clear the state of all the of controls in the page.
		// Always called when NOT returning to the page from a Drill Down.
		// Session["AppRelativeVirtualPath"] private variable is used to keep track of the
		//		UI page that owns the controls that are stored in Session. The 
		//		AppRelativeVirtualPath is also used to determine where the user
		//		is coming from so this private variables needs to be reset to
		//		the relative path to the current page.
		//
		protected override void ClearControlsFromSession()
		{
			// Call the base method to just clear the session values for this control.
			base.ClearControlsFromSession();
			
			//Common to both Search and List mode.
			// Clear sorting.

			RemoveFromSession(this, "Order_By");
			// Clear pagination state.
			RemoveFromSession(this, "Page_Index");
			RemoveFromSession(this, "Page_Size");

            // Clear deleted Ids.
            RemoveFromSession(this, "DeletedRecordIds");
		}

		
		// Restore the view state of the Child Rows in the Table.
		// Always call this method when overriding the LoadViewState method.
		protected override void LoadViewState(object savedState)
		{
			// On postback view state is loaded after Init, so these values replace the sort and
			// paging just read from session in Control_Init.
			base.LoadViewState(savedState);
			
			// Restore CurrentSortOrder
			string orderByStr = (string)(ViewState["EmploymentHistoryTableControl_OrderBy"]);
			if (orderByStr != null && orderByStr.Length > 0)
            {
                CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            }
			else
			{
				CurrentSortOrder = new OrderBy(true,true);
			}

			// Restore Pagination state.
			if (ViewState["Page_Index"] != null) this.PageIndex = (int)ViewState["Page_Index"];
			if (ViewState["Page_Size"] != null) this.PageSize = (int)ViewState["Page_Size"];

            // Retore other state.
            DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

		protected override object SaveViewState()
		{
			//Common to both Search and List mode.
			// Save sorting.
			if (CurrentSortOrder != null)
			{
                // Sort, paging and pending deletions are put into ViewState before
                // base.SaveViewState so they are included in its result.
                ViewState["EmploymentHistoryTableControl_OrderBy"] = CurrentSortOrder.ToXmlString();
			}

			// Save Pagination state.
			ViewState["Page_Index"] = this.PageIndex;
			ViewState["Page_Size"] = this.PageSize;

			// Save other state.
            ViewState["DeletedRecordIds"] = DeletedRecordIds;

			return(base.SaveViewState());
		}


		// event handler for EmploymentHistoryPaginationFirstPage
		public virtual void EmploymentHistoryPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try
			{
				this.PageIndex = 0;
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;

				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}
		
		// event handler for EmploymentHistoryPaginationLastPage
		public virtual void EmploymentHistoryPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try
			{
				// LoadData sees this flag and moves to the last page after counting records.
				this.DisplayLastPage = true;
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;

				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}
		
		// event handler for EmploymentHistoryPaginationNextPage
		public virtual void EmploymentHistoryPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try
			{
				// No upper bound is checked here. LoadData moves an index past the end to the last
				// page.
				this.PageIndex = this.PageIndex + 1;
				this.DataChanged = true;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;

				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}
		
		// event handler for EmploymentHistoryPaginationPageSize1
		public virtual void EmploymentHistoryPagination_PageSizeButton_Click(object sender, System.EventArgs args)
		{
			try
			{
				this.DataChanged = true;
				// Both the page size and the 1-based page number are read from the pager text
				// boxes. Non-numeric text throws, and the catch below alerts and blocks the
				// reload.
				this.PageSize = System.Convert.ToInt32(this.EmploymentHistoryPagination.PageSize.Text);
				this.PageIndex = System.Convert.ToInt32(this.EmploymentHistoryPagination.CurrentPage.Text) - 1;
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;

				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}
		
		// event handler for EmploymentHistoryPaginationPreviousPage
		public virtual void EmploymentHistoryPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try
			{
				// On the first page this handler changes nothing and does not request a reload.
				if (this.PageIndex > 0) {
					this.PageIndex = this.PageIndex - 1;
					this.DataChanged = true;
				}
			}
			catch (Exception ex)
			{
				this.Page.ErrorOnPage = true;

				MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
			}
		}

		
		// event handler for LinkButton
		public virtual void DateLeftLabel_Click(object sender, System.EventArgs args)
		{	
			// Handle Sorting.

			
			OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.DateLeft);
			
			// Clicking a new column replaces the whole sort with that column ascending. Clicking
			// the current column reverses its direction.
			if (sd == null) {
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(EmploymentHistoryTable.DateLeft, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}	
			
			this.DataChanged = true;
		}
		
		// event handler for LinkButton
		public virtual void DateStartedLabel_Click(object sender, System.EventArgs args)
		{	
			// Handle Sorting.

			
			OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.DateStarted);
			
			if (sd == null) {
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(EmploymentHistoryTable.DateStarted, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}	
			
			this.DataChanged = true;
		}
		
		// event handler for LinkButton
		public virtual void EmployerLocationLabel1_Click(object sender, System.EventArgs args)
		{	
			// Handle Sorting.

			
			OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.EmployerLocation);
			
			if (sd == null) {
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(EmploymentHistoryTable.EmployerLocation, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}	
			
			this.DataChanged = true;
		}
		
		// event handler for LinkButton
		public virtual void EmployerNameLabel1_Click(object sender, System.EventArgs args)
		{	
			// Handle Sorting.

			
			OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.EmployerName);
			
			if (sd == null) {
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(EmploymentHistoryTable.EmployerName, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}	
			
			this.DataChanged = true;
		}
		
		// event handler for LinkButton
		public virtual void JobTitleLabel_Click(object sender, System.EventArgs args)
		{	
			// Handle Sorting.

			
			OrderByItem sd = this.CurrentSortOrder.Find(EmploymentHistoryTable.JobTitle);
			
			if (sd == null) {
				this.CurrentSortOrder.Reset();
				this.CurrentSortOrder.Add(EmploymentHistoryTable.JobTitle, OrderByItem.OrderDir.Asc);
			} else {
				sd.Reverse();
			}	
			
			this.DataChanged = true;
		}

		
		public virtual void EmploymentHistoryDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			// Get all the record controls.
			// Loop though the controls, and see which one's were selected.
			// Delete the selected records, and rebind the control.
			try
			{
				DbUtils.StartTransaction();

			// A browser refresh of the page does not repeat the deletion.
			// DeleteSelectedRecords(false) deletes at once, inside the transaction committed
			// below.
			if (!this.Page.IsPageRefresh)
			{
				this.DeleteSelectedRecords(false);
			  
			}
  
			  // The commit is passed the clicked button. The finally block ends the transaction in
			  // every case.
			  this.Page.CommitTransaction(sender);
			}
			catch(Exception __ex)
			{
		      
            // Any failure, including nothing selected, rolls back the transaction and shows the
            // message as an alert.
            this.Page.RollBackTransaction(sender);
			  this.Page.ErrorOnPage = true;
			  
			    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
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
				wc = CreateWhereClause();
				OrderBy orderBy = null;
				orderBy = CreateOrderBy();
				BaseColumn[] columns = new BaseColumn[] {
					JobApplication.Business.BaseEmploymentHistoryTable.EmployerName,
					JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation,
					JobApplication.Business.BaseEmploymentHistoryTable.DateStarted,
					JobApplication.Business.BaseEmploymentHistoryTable.DateLeft,
					JobApplication.Business.BaseEmploymentHistoryTable.JobTitle,
					null
				};
				ExportDataToCSV rce = new ExportDataToCSV(JobApplication.Business.EmploymentHistoryTable.Instance, 
						        wc,
						        orderBy,
						        columns);
				rce.Export(Page.Response);
				this.Page.CommitTransaction(sender);
			}
			catch(Exception __ex)
			{
		      
            this.Page.RollBackTransaction(sender);
			  this.Page.ErrorOnPage = true;
			  
			    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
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
				wc = CreateWhereClause();
				OrderBy orderBy = null;
				orderBy = CreateOrderBy();
				JobApplication.ExportDataToExcel rce = new JobApplication.ExportDataToExcel(JobApplication.Business.EmploymentHistoryTable.Instance, 
						        wc,
						        orderBy);
				// The date columns use "Short Date" and the text columns use "Default", in the
				// same order as the CSV export.
				rce.AddColumn(new JobApplication.ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName,"Default"));
				rce.AddColumn(new JobApplication.ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation,"Default"));
				rce.AddColumn(new JobApplication.ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted,"Short Date"));
				rce.AddColumn(new JobApplication.ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft,"Short Date"));
				rce.AddColumn(new JobApplication.ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle,"Default"));
				rce.Export(Page.Response);
				this.Page.CommitTransaction(sender);
			}
			catch(Exception __ex)
			{
		      
            this.Page.RollBackTransaction(sender);
			  this.Page.ErrorOnPage = true;
			  
			    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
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
				DbUtils.StartTransaction();
				
				this.Page.CommitTransaction(sender);
			}
			catch(Exception __ex)
			{
		      
            this.Page.RollBackTransaction(sender);
			  this.Page.ErrorOnPage = true;
			  
			    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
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
				ReportTools.ReportCreator.PDFReport pdfRep = new ReportTools.ReportCreator.PDFReport();
				pdfRep.SpecificReportFileName = Page.Server.MapPath("SelectApplications.EmploymentHistoryPDFButton.report");
				pdfRep.Title = "EmploymentHistory";
				pdfRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmployerName}", ReportTools.Shared.ReportEnum.Align.Left, 28);
				pdfRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmployerLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30);
				pdfRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DateStarted}", ReportTools.Shared.ReportEnum.Align.Left, 20);
				pdfRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DateLeft}", ReportTools.Shared.ReportEnum.Align.Left, 20);
				pdfRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobTitle}", ReportTools.Shared.ReportEnum.Align.Left, 28);

            // Rows are read in blocks of 5000 until the count taken before the loop is reached.
            // For example, 12,000 rows are read as blocks of 5000, 5000 and 2000. With RunQuery
            // false, no row is written.
            int rowReadBlockSize = 5000;
            int rowsProcessed = 0;
				pdfRep.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
        pdfRep.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

				JobApplication.Business.BaseEmploymentHistoryTable.GetColumnList();
				WhereClause wc = null;
				wc = CreateWhereClause();
				OrderBy orderBy = CreateOrderBy();
				int pageIndex = 0;
        int reportTotalCount = JobApplication.Business.BaseEmploymentHistoryTable.GetRecordCount(wc);

				JobApplication.Business.EmploymentHistoryRecord[] records = null;

				do
                {
					records = JobApplication.Business.BaseEmploymentHistoryTable.GetRecords(wc, orderBy, pageIndex, rowReadBlockSize);
					 if (records != null && records.Length > 0 && wc.RunQuery)
					{
                    foreach (JobApplication.Business.EmploymentHistoryRecord record in records)
                    {
							pdfRep.AddData("${EmployerName}", record.Format(JobApplication.Business.EmploymentHistoryTable.EmployerName), ReportTools.Shared.ReportEnum.Align.Left,100);
							pdfRep.AddData("${EmployerLocation}", record.Format(JobApplication.Business.EmploymentHistoryTable.EmployerLocation), ReportTools.Shared.ReportEnum.Align.Left,100);
							pdfRep.AddData("${DateStarted}", record.Format(JobApplication.Business.EmploymentHistoryTable.DateStarted), ReportTools.Shared.ReportEnum.Align.Left,100);
							pdfRep.AddData("${DateLeft}", record.Format(JobApplication.Business.EmploymentHistoryTable.DateLeft), ReportTools.Shared.ReportEnum.Align.Left,100);
							pdfRep.AddData("${JobTitle}", record.Format(JobApplication.Business.EmploymentHistoryTable.JobTitle), ReportTools.Shared.ReportEnum.Align.Left,100);
						pdfRep.WriteRow();
                    }
						pageIndex++;
                                       rowsProcessed += records.Length;
					}
				}
				 while (records != null && records.Length > 0 && (rowsProcessed < reportTotalCount && wc.RunQuery)) ;
				pdfRep.Close();
				// The file name is the title plus ".pdf", here "EmploymentHistory.pdf".
				NetUtils.WriteResponseBinaryAttachment(
						   this.Page.Response,(pdfRep.Title + ".pdf"),
						   pdfRep.ReportInByteArray, 
						   0,
						   true );
				this.Page.CommitTransaction(sender);
			}
			catch(Exception __ex)
			{
		      
            this.Page.RollBackTransaction(sender);
			  this.Page.ErrorOnPage = true;
			  
			    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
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
				
			// The casts throw if a control is missing from the page. The catch turns that into an
			// alert.
			ApplicationsRecordControl recordControl = (ApplicationsRecordControl)(Page.FindControlRecursively("ApplicationsRecordControl"));
			recordControl.ResetData = true;
                
			EducationTableControl recordControl1 = (EducationTableControl)(Page.FindControlRecursively("EducationTableControl"));
			recordControl1.ResetData = true;
			// Pending deletions are cleared in both session and the field, so hidden rows show
			// again after the reload.
			recordControl1.RemoveFromSession(recordControl1, "DeletedRecordIds");
			recordControl1.DeletedRecordIds = null;

			EmploymentHistoryTableControl recordControl2 = (EmploymentHistoryTableControl)(Page.FindControlRecursively("EmploymentHistoryTableControl"));
			recordControl2.ResetData = true;
			recordControl2.RemoveFromSession(recordControl2, "DeletedRecordIds");
			recordControl2.DeletedRecordIds = null;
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
				
				// Reset the sort order to it's default.
				this.CurrentSortOrder.Reset();
				// Try and retrieve the last used sort order from Session.
				if (InSession(this, "Order_By"))
				{
					CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));				
				}
				else
				{
					CurrentSortOrder = new OrderBy(true,true);
				}
				this.DataChanged = true;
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
				ReportTools.ReportCreator.WordReport wordRep = new ReportTools.ReportCreator.WordReport();
				wordRep.SpecificReportFileName = Page.Server.MapPath("SelectApplications.EmploymentHistoryWordButton.word");
				wordRep.Title = "EmploymentHistory";
				wordRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmployerName}", ReportTools.Shared.ReportEnum.Align.Left, 28);
				wordRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmployerLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30);
				wordRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DateStarted}", ReportTools.Shared.ReportEnum.Align.Left, 20);
				wordRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DateLeft}", ReportTools.Shared.ReportEnum.Align.Left, 20);
				wordRep.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobTitle}", ReportTools.Shared.ReportEnum.Align.Left, 28);

                WhereClause wc = null;
                wc = CreateWhereClause();
                OrderBy orderBy = CreateOrderBy();
                // Rows are read in blocks of 5000 until the count taken before the loop is
                // reached. For example, 12,000 rows are read as blocks of 5000, 5000 and 2000.
                int rowReadBlockSize = 5000;
                int rowsProcessed = 0;
                int pageIndex = 0;
                int reportTotalCount = JobApplication.Business.BaseEmploymentHistoryTable.GetRecordCount(wc);
				wordRep.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
                wordRep.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

                JobApplication.Business.BaseEmploymentHistoryTable.GetColumnList();

				JobApplication.Business.EmploymentHistoryRecord[] records = null;
				
                do
                {
                    records = JobApplication.Business.BaseEmploymentHistoryTable.GetRecords(wc, orderBy, pageIndex, rowReadBlockSize);
					if (records != null && records.Length > 0 && wc.RunQuery)
					{
                    foreach (JobApplication.Business.EmploymentHistoryRecord record in records)
                    {
                        wordRep.AddData("${EmployerName}", record.Format(JobApplication.Business.EmploymentHistoryTable.EmployerName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        wordRep.AddData("${EmployerLocation}", record.Format(JobApplication.Business.EmploymentHistoryTable.EmployerLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        wordRep.AddData("${DateStarted}", record.Format(JobApplication.Business.EmploymentHistoryTable.DateStarted), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        wordRep.AddData("${DateLeft}", record.Format(JobApplication.Business.EmploymentHistoryTable.DateLeft), ReportTools.Shared.ReportEnum.Align.Left, 100);
                        wordRep.AddData("${JobTitle}", record.Format(JobApplication.Business.EmploymentHistoryTable.JobTitle), ReportTools.Shared.ReportEnum.Align.Left, 100);
						wordRep.WriteRow();
                    }
                        pageIndex++;
                        rowsProcessed += records.Length;
					}
				}
                while (records != null && records.Length > 0 && (rowsProcessed < reportTotalCount && wc.RunQuery));
				wordRep.save();
				// The file name is the title plus ".doc", here "EmploymentHistory.doc".
				NetUtils.WriteResponseBinaryAttachment(
						   this.Page.Response,(wordRep.Title + ".doc"),
						   wordRep.ReportInByteArray, 
						   0,
						   true );
				this.Page.CommitTransaction(sender);
			}
			catch(Exception __ex)
			{
		      
            this.Page.RollBackTransaction(sender);
			  this.Page.ErrorOnPage = true;
			  
			    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
			}
			finally
			{
				DbUtils.EndTransaction();
			}
		}  

        // gets the current page size 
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

		// gets the current page index 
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

		// gets the total number of records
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
					// TotalPages is recomputed only while PageSize is above zero, so PageSize must
					// be set before TotalRecords. For example, 23 records at page size 10 give
					// ceil(2.3) = 3 pages. With page size 0, TotalPages keeps its previous value.
					this.TotalPages = System.Convert.ToInt32(System.Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)));
				}
				this._TotalRecords = value;
			}
		}
		
		// gets the total number of pages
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
		
		// gets the display last page.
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
				return _CurrentSortOrder;
			}
			set
			{
				_CurrentSortOrder = value;
			}
		}

		
		public JobApplication.Business.EmploymentHistoryRecord[] DataSource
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
		
		
		
		public System.Web.UI.WebControls.LinkButton DateLeftLabel
		{
			get
			{
				return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DateLeftLabel")));
			}
		}
		
		public System.Web.UI.WebControls.LinkButton DateStartedLabel
		{
			get
			{
				return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DateStartedLabel")));
			}
		}
		
		public System.Web.UI.WebControls.LinkButton EmployerLocationLabel1
		{
			get
			{
				return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerLocationLabel1")));
			}
		}
		
		public System.Web.UI.WebControls.LinkButton EmployerNameLabel1
		{
			get
			{
				return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerNameLabel1")));
			}
		}
		
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryDeleteButton
		{
			get
			{
				return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryDeleteButton")));
			}
		}
		
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryExportCSVButton
		{
			get
			{
				return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportCSVButton")));
			}
		}
		
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryExportExcelButton
		{
			get
			{
				return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportExcelButton")));
			}
		}
		
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryImportButton
		{
			get
			{
				return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryImportButton")));
			}
		}
		
		public JobApplication.UI.IPagination EmploymentHistoryPagination
		{
			get
			{
				return ((JobApplication.UI.IPagination)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPagination")));
			}
		}
		
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryPDFButton
		{
			get
			{
				return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPDFButton")));
			}
		}
		
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryRefreshButton
		{
			get
			{
				return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryRefreshButton")));
			}
		}
		
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryResetButton
		{
			get
			{
				return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryResetButton")));
			}
		}
		
		public System.Web.UI.WebControls.CheckBox EmploymentHistoryToggleAll
		{
			get
			{
				return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryToggleAll")));
			}
		}
		
		public System.Web.UI.WebControls.ImageButton EmploymentHistoryWordButton
		{
			get
			{
				return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryWordButton")));
			}
		}
		
		public System.Web.UI.WebControls.LinkButton JobTitleLabel
		{
			get
			{
				return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "JobTitleLabel")));
			}
		}

		
		// Because the rows are Templated controls, we have to keep a local copy of the UI data
		//	 that is changed by the users. 
		private System.Collections.Generic.List<Hashtable> _UIData = new System.Collections.Generic.List<Hashtable>();

		// Because the rows are Templated controls, we have to keep a local copy of the UI data
		//	 that is changed by the users. The getter/setters get and set the user changed data to this stored copy.
		public System.Collections.Generic.List<Hashtable> UIData
		{
			get
			{
				return this._UIData;
			}
			set
			{
				this._UIData = value;
			}
		}


		// Standard Includes for all Panels
		private int _PageSize;
		private int _PageIndex;
		private int _TotalRecords;
		private int _TotalPages;
		private bool _DisplayLastPage;
		private bool _DataChanged;
		private bool _ResetData;
		private int _AddNewRecord;
		private BaseClasses.Data.OrderBy _CurrentSortOrder = null;
	

		
		// used to track the deleted records in the table.
        public string DeletedRecordIds
        {
            get { return _DeletedRecordIds; }
            set { _DeletedRecordIds = value; }
        }
        public string ParentSelectedKeyValue
        {
            get
            {
            	return parentSelectedKeyValue;
            }
            set
            {
            	this.parentSelectedKeyValue = value;
            }
        }
        // The database records used as the datasource for the table control.
		private JobApplication.Business.EmploymentHistoryRecord[] _DataSource = null;
		private string parentSelectedKeyValue;

		private string _DeletedRecordIds;

		public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) 
		{
		    return Page.EvaluateExpressions(url, arg, bEncrypt, this);
		}
		public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
		{
			// A URL containing "{" needs a selected row, otherwise this throws. When several rows
			// are checked, the first one is used.
			bool needToProcess = AreAnyUrlParametersForMe(url, arg);
			if (needToProcess)
			{
				EmploymentHistoryTableControlRow recCtl = this.GetSelectedRecordControl();
				if(recCtl == null && url.IndexOf("{") >= 0) 
				   throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));

				JobApplication.Business.EmploymentHistoryRecord rec = null;
				if(recCtl != null)
				{
				    rec = recCtl.GetRecord();
 				}
				return this.EvaluateExpressions(url, arg, rec, bEncrypt);
			}
			return url;
		}

		// Functions to support inline editing of records
		// Returns the position (index) of the selected record
		public virtual int GetSelectedRecordIndex()
		{
			// The index counts all rows, hidden ones included. -1 means no row is checked.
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

		// Returns the control for selected record
		public virtual EmploymentHistoryTableControlRow GetSelectedRecordControl()
		{			
			EmploymentHistoryTableControlRow[] selectedList = this.GetSelectedRecordControls();
			if (selectedList.Length == 0)
			{
				return null;
			}
			else
			{
				return selectedList[0];
			}
		}
		
		// Returns a list of the controls of the selected records
		public virtual EmploymentHistoryTableControlRow[] GetSelectedRecordControls()
		{
			
			System.Collections.ArrayList selectedList = new System.Collections.ArrayList(25);
			foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
			{
				if (recControl.EmploymentHistoryRecordRowSelection.Checked)
				{
					selectedList.Add(recControl);
				}
			}
			// Type.GetType with a name that is not assembly-qualified finds only types in this
			// assembly or mscorlib. Renaming or moving the row class requires updating this
			// string.
			return (EmploymentHistoryTableControlRow[])selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.SelectApplications.EmploymentHistoryTableControlRow"));
		}
	
		/// <summary>
		/// This throws when no row is selected. With deferDeletion, rows are only hidden and
		/// unchecked, and saved rows are queued in DeletedRecordIds for SaveData. Without it, each
		/// row is deleted at once and a full reload is flagged.
		/// </summary>
		public virtual void DeleteSelectedRecords(bool deferDeletion)
		{
			EmploymentHistoryTableControlRow[] recList = this.GetSelectedRecordControls();
			if (recList.Length == 0)
			{				
				// Lets make sure the user has selected at least 1 record to delete.
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
			}
			foreach (EmploymentHistoryTableControlRow recCtl in recList)
			{
				if(deferDeletion) {
					if (!recCtl.IsNewRecord) 
					{							
						this.AddToDeletedRecordIds(recCtl);						
					}
					recCtl.Visible = false;

					// The hidden row is unchecked so it is not picked up again by
					// GetSelectedRecordControls.
					recCtl.EmploymentHistoryRecordRowSelection.Checked = false;
				} else {
					// it is not a new record, so it can be deleted.
					recCtl.Delete();
									
					this.DataChanged = true;
				this.ResetData = true;
				}
			}		
		}

		// Returns an array of all the record controls on this table.
		public EmploymentHistoryTableControlRow[] GetRecordControls()
		{			
			System.Collections.ArrayList recList = new System.Collections.ArrayList();
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("EmploymentHistoryTableControlRepeater"));
            // Without the repeater this returns null instead of an empty array.
            if (rep == null)
                return null;
			foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
			{
	            // Loop through all rows in the table, set its DataSource and call DataBind().
		        EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)(repItem.FindControl("EmploymentHistoryTableControlRow"));
				recList.Add(recControl);
			}

          return (EmploymentHistoryTableControlRow[])recList.ToArray(System.Type.GetType("JobApplication.UI.Controls.SelectApplications.EmploymentHistoryTableControlRow"));
				}

		public BaseApplicationPage Page
		{
			get
			{
				return ((BaseApplicationPage)base.Page);
			}
		}
		
}
  

}
