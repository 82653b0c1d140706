#region Using directives

using System;

using BaseClasses.Data;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Collections;
using System.Text.RegularExpressions;
using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
#region "Section 1: Place your customizations here."

/// <summary>
/// Table of education rows shown inside one application row. Sort order, page index, page size and
/// pending deletions live in view state between postbacks, and in the session when the page is left
/// and re-entered.
/// </summary>
public class BaseEducationTableControl : BaseApplicationTableControl
{
        
      // To customize, override this method in EducationTableControl.

#endregion  //End of customizable content

        public BaseEducationTableControl()
        {
            // Connect Page events to the control's functions
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
  
  #region "Event handlers" 
  
  
                /// <summary>
                /// Restores sort and paging saved by SaveControlsToSession. With nothing saved, it
                /// falls back to a default OrderBy, page size 10 and page index 0.
                /// </summary>
                protected virtual void Control_Init(object sender, System.EventArgs e){
                                  // Read the sort from the session
                        if (InSession(this, "Order_By")) 
                            CurrentSortOrder = OrderBy.FromXmlString((string)GetFromSession(this, "Order_By", null));
                        else
                            CurrentSortOrder = new OrderBy(true, true);

                         // Set the current page index from the session
                        PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
                        PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
                        // The session copy is cleared right after it is read, so saved state
                        // applies to one Init only. Later requests rely on view state.
                        ClearControlsFromSession();
                    }
  
  #endregion

         protected virtual void Control_Load(object sender, EventArgs e){
                  // Stores the page path in the session before the column click handlers are wired
                  // up, so it is present on Ajax postbacks such as delete.
                  SaveControlsToSession_Ajax(); // needed for delete event
 
              // Each header label is a LinkButton whose click changes the sort order and marks the
              // data for reload in PreRender.
              AttendedFromLabel.Click += new EventHandler(AttendedFromLabel_Click);
              AttendedToLabel.Click += new EventHandler(AttendedToLabel_Click);
              CreditHoursCompletedLabel.Click += new EventHandler(CreditHoursCompletedLabel_Click);
              GraduateLabel.Click += new EventHandler(GraduateLabel_Click);
              MajorLabel.Click += new EventHandler(MajorLabel_Click);
              MinorLabel.Click += new EventHandler(MinorLabel_Click);
              SchoolLocationLabel1.Click += new EventHandler(SchoolLocationLabel1_Click);
              SchoolNameLabel1.Click += new EventHandler(SchoolNameLabel1_Click);
      }
      
      
      #region "Helper functions"
      
      

      /// <summary>
      /// Builds DataSource for the current page. DataSource is non-null on every path that returns
      /// normally, and AddNewRecords and DataBind depend on that.
      /// </summary>
      public virtual void LoadData()
      {
        
        try
        {
            // Compose the WHERE clause and the ORDER BY clause of
						// the SQL SELECT statement used for searching, sorting and
						// pagination.

						WhereClause wc = CreateWhereClause();
						
					  // RunQuery is false when there is no parent application record. The table
					  // then shows only the requested blank rows and makes no database query.
					  if (wc != null && wc.RunQuery == false)
						{
							// Initialize an empty array of records
							ArrayList alist = new ArrayList(0);
                            Type recType = typeof(EducationRecord);
							DataSource = (EducationRecord[])(alist.ToArray(recType));

							// Add new rows based on the Add New Rows property 
							AddNewRecords();

							// Return without populating the repeater
							return;
						}

            // GetPageSize must run before TotalRecords is set, because the TotalRecords setter
            // divides by PageSize to work out TotalPages.
            OrderBy orderBy = CreateOrderBy();

                
            // Get the pagesize from the pagesize control
						GetPageSize();
            
            // Get the total number of records to be displayed
            TotalRecords = EducationTable.GetRecordCount(wc);
						
						// If there are no pages to display or the page index is
						// negative, go to the first page.
						if (this.TotalPages <= 0 || this.PageIndex < 0)
							this.PageIndex = 0;

						// Go to the last page if specified (or) if the page index is
						// greater than the total pages.
						else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
							this.PageIndex = this.TotalPages - 1;

						// If there are no records in the database to display
						if (this.TotalRecords <= 0)
						{
							// Initialize an empty array of records
							ArrayList alist = new ArrayList(0);
                            Type recType = typeof(EducationRecord);
                            DataSource = (EducationRecord[])(alist.ToArray(recType));
						}

						// If the page is being refreshed and there are records being
						// newly added through the AddNewRecord row,
						// retrieve the existing records from the UI and add to this list
						else if (this.AddNewRecord > 0)
						{
							// When new rows are being added, existing rows are rebuilt from what
							// the user typed rather than reloaded, so unsaved edits survive the
							// postback. The database page is not read in this case.
							ArrayList alist = new ArrayList(this.TotalRecords);

							EducationTableControlRow[] recControls = GetRecordControls();
							foreach (EducationTableControlRow recControl in recControls)
							{
								// Do not add new rows. Rows will be added automatically
								// after this if AddNewRecord property is > 0
								if (recControl.IsNewRecord == false)
								{
									// New rows are skipped here because AddNewRecords puts them
									// back at the front. Taking them here as well would duplicate
									// them.
									recControl.DataSource = recControl.GetRecord();
									recControl.GetUIData();
									alist.Add(recControl.DataSource);
                                    // add hashtables from preserved UI data
                                    UIData.Add(recControl.PreservedUIData());
                                  
								}
							}
                            Type recType = typeof(EducationRecord);
                            DataSource = (EducationRecord[])(alist.ToArray(recType));
						}
						else
						{
							// Retrieve the records and set the table DataSource.
							// Only PageSize records are fetched starting at PageIndex (zero based)
              this.DataSource = EducationTable.GetRecords(wc,  orderBy, PageIndex,PageSize);
              
              
						}

						// Add new rows based on the Add New Rows property 
						AddNewRecords();
        }
        catch(Exception ex)
        {
            string error = ex.Message;
            if(ex.InnerException != null)
              error += " InnerException: " + ex.InnerException.Message;
            // The message joins the outer and inner messages. The inner exception passed on is
            // ex.InnerException, not ex itself.
            throw new Exception(error, ex.InnerException);
        }
      }


      /// <summary>
      /// Binds the repeater, then hands each row its record and its saved UI data by position. Both
      /// lists must therefore stay in the same order.
      /// </summary>
      public override void  DataBind()
      {
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
          return;

        // Setup the pagination controls.
        BindPaginationControls();

        // Bind the repeater with the list of records to expand the UI.
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("EducationTableControlRepeater"));
        if (rep == null) return;
        rep.DataSource = DataSource;
        rep.DataBind();

        
        // Set the data bound controls.
        int index = 0;

				foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
				{
					EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
            // The repeater was bound to this same array, so item n matches DataSource[n].
            recControl.DataSource = this.DataSource[index];
            // UIData can be shorter than DataSource. Rows past its end get no PreviousUIData.
            if (UIData.Count > index) recControl.PreviousUIData = UIData[index];
          recControl.DataBind();
					// Rows marked for deletion stay bound but hidden until SaveData deletes them.
					recControl.Visible = !InDeletedRecordIds(recControl);
					index += 1;
				}


              SetAttendedFromLabel();
                SetAttendedToLabel();
                SetCreditHoursCompletedLabel();
                SetGraduateLabel();
                SetMajorLabel();
                SetMinorLabel();
                SetSchoolLocationLabel1();
                SetSchoolNameLabel1();
        
                SetFormulaControls();
      }

      /// <summary>
      /// Empty hook for subclasses, called after the labels are set.
      /// </summary>
      public virtual void  SetFormulaControls()
      {
      }

      
      public virtual void  RegisterPostback()
      {
          // If the control has event handlers for controls which are defined in 
          // parent controls, then register the controls for postback events.
          // This is needed to make the events work.
      }

      /// <summary>
      /// Returns "" when the formula evaluates to null. It uses BaseFormulaUtils.Format only when a
      /// format is given, and ToString otherwise.
      /// </summary>
      public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
      {
          // Evaluate the formula in the context of this control and the given record.
          FormulaEvaluator evaluator = new FormulaEvaluator();
          evaluator.DataSource = dataSourceForEvaluate;
          evaluator.CallingControl = this;

          object resultObj = evaluator.Evaluate(formula);
          if (resultObj == null)
              return "";

          if (format != null)
              return BaseFormulaUtils.Format(resultObj, format);
          else
              return resultObj.ToString();
      }

      public virtual string EvaluateFormula(string formula)
      {
          return EvaluateFormula(formula, null, null);
      }

      public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
      {
          return EvaluateFormula(formula, dataSourceForEvaluate, null);
      }

      /// <summary>
      /// Discards the current sort, then reloads the sort saved in the session if there is one,
      /// otherwise the default. Paging goes back to the first page.
      /// </summary>
      public virtual void ResetControl()
      {
          // Reset the sort order and go back to the first page.
          this.CurrentSortOrder.Reset();
          if (InSession(this, "Order_By"))
              CurrentSortOrder = OrderBy.FromXmlString((string)GetFromSession(this, "Order_By", null));
          else
              CurrentSortOrder = new OrderBy(true, true);

          this.PageIndex = 0;
      }

      protected virtual void BindPaginationControls()
      {
      }
      
      
      /// <summary>
      /// Deletes rows marked for deletion and saves visible rows. Hidden rows that are not marked
      /// are neither saved nor deleted.
      /// </summary>
      public virtual void  SaveData()
      {
        // For all record controls in the table, save changes.
        foreach (EducationTableControlRow recCtl in this.GetRecordControls())
        {
					// If the record is marked for deletion, delete, other wise save
					if (InDeletedRecordIds(recCtl))
						recCtl.Delete();
					else if(recCtl.Visible)
						recCtl.SaveData();
        }
        
        // Reset the data when SaveData event is called.
        // This will cause the data to be recomputed (returned from the database) the next
        // time it's accesed, including any changes from the current AddNewRows.
        this.DataChanged = true;
        // DataChanged and ResetData make PreRender reload from the database. ResetData also stops
        // AddNewRecords from re-adding the typed new rows, since they are now saved.
        this.ResetData = true;

        // Clear the flags for all the data rows to indicate they are not newly added.
        foreach(EducationTableControlRow recCtl in GetRecordControls()){
            recCtl.IsNewRecord  = false;
          }
        
        // The pending-deletion list is emptied only after every marked row has had Delete called.
        this.DeletedRecordIds = null;
        
      }
      
 

      public virtual OrderBy CreateOrderBy()
      {
        return CurrentSortOrder;
      }
      
      // Added to store the parent control's selected key value for use in where clause parent reference
      private string parentSelectedKeyValue;
      public string ParentSelectedKeyValue 
      {
          get 
          {
              return parentSelectedKeyValue;
          }
          set 
          {
              parentSelectedKeyValue = value;
          }
      }
      
      public virtual WhereClause CreateWhereClause()
      {
        // ----------------------------------------------------------
        // You can customize this routine by changing the following:
        // 1. The list of fields present in the list is what can used
        // both in the filter and the search capabilities.
        // 2. Modify the list of columns in the select
        EducationTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // CreateWhereClause() Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected filter criteria.
        // 3. User selected search criteria.

        KeyValue selectedRecordKeyValue = new KeyValue();

        // Show only the records that belong to the parent application row.
        ApplicationsTableControlRow parentRecordControl = MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow") as ApplicationsTableControlRow;
        if ((parentRecordControl != null) && parentRecordControl.GetRecord() != null)
        {
            // Limits rows to the parent application through its ID0 value.
            wc.iAND(BaseEducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, parentRecordControl.GetRecord().ID0.ToString());
            selectedRecordKeyValue.AddElement(BaseEducationTable.ApplicationID.InternalName, parentRecordControl.GetRecord().ID0.ToString());
        }
        else
        {
            // Without a parent record, RunQuery is set to false and LoadData shows no stored rows.
            wc.RunQuery=false;
            return wc;
        }

        
        // Save wc in the session for future use by this class. This is useful when
        // the xml data list is to be exported from this class or when calculating the
        // statistics summary.
        System.Web.HttpContext.Current.Session["EducationTableControlWhereClause"] = selectedRecordKeyValue.ToXmlString();

        return wc;

      }
      
      
      
      /// <summary>
      /// Filter used for type-ahead searches. It is rebuilt from the session because these calls do
      /// not go through this control's normal load.
      /// </summary>
      public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
      {
        // ----------------------------------------------------------
        // You can customize this routine by changing the following:
        // 1. The list of fields present in the list is what can used
        // both in the filter and the search capabilities.
        // 2. Modify the list of columns in the select
        EducationTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // CreateWhereClause(string searchText, string fromSearchControl, AutoTypeAheadSearch, AutoTypeAheadWordSeparators) Compose the WHERE clause consiting of:
        // 1. Static clause defined at design time.
        // 2. User selected filter criteria.
        // 3. User selected search criteria (AutoTypeAhead).

        string appRelativeVirtualPath = (string)(System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"]);
        string wcString = System.Web.HttpContext.Current.Session["EducationTableControlWhereClause"] as string;
        if(wcString != null && KeyValue.IsXmlKey(wcString))
        {
          KeyValue savedWhereParameters = KeyValue.XmlToKey(wcString);
           if(savedWhereParameters != null && 
             savedWhereParameters.ContainsColumn( EducationTable.ApplicationID))
            wc.iAND(EducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, savedWhereParameters.GetColumnValue(EducationTable.ApplicationID).ToString());
        }
     
        return wc;
      }
      
      /// <summary>
      /// Adds one quoted suggestion, trimmed to columnLength and cut at line breaks, to resultList.
      /// Returns true only if a new entry was added.
      /// </summary>
      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
      {
          // Case-insensitive position of the prefix under the current culture. It is -1 when there
          // is no match, and the mode checks below decide whether the item is still used.
          int index = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
          string buffer = null;
          bool matchFound = false;
          bool addedItem = false;
          
					// Display words starting with search text for individual words
					if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0)
					{
					  // search for the term at the beginning of the a word in the result item
					  Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					  if(r.IsMatch(resultItem))
					  {
					    index = r.Match(resultItem).Index;
					    matchFound=true;
					  }
            
            // if match is not found then the match could be the first word 
            // (begining of the resultitem) and the first character is a hidden separator
            if(resultItem[index].ToString()!=" ")
            {
              // search for the term as the first word
              Regex r1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					    if(r1.IsMatch(resultItem))
					    {
					      index = r1.Match(resultItem).Index;
					      matchFound=true;
					    }

            }
					}

          // Items are formatted only if the match is at the start, a word-start match was found,
          // or the mode is anywhere-in-string.
          if (index == 0 || matchFound || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
          {
              // trim first/last word if those are not complete word
              // get the complete first word
              
              // search for the prefixtext and display characters before 
              // any space character that occurs before this match
              if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
              {
                  // find the first space before the match is found
                  Regex r = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
												
                  if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r.IsMatch(resultItem))
						      {
						          index = r.Match(resultItem).Index;
						          matchFound=true;
						      }

                  // Example with columnLength 20 and the match at index 10 of a 50-character item:
                  // 40 characters remain, so the result is "..." plus 14 characters plus "...",
                  // which is 20 in all.
                  if (resultItem.Length - index <= columnLength)
                  {
                      if (index == 0)
                          buffer = resultItem;
                      else
                          buffer = "..." + resultItem.Substring(index, resultItem.Length - index);
                  }
                  else
                  {
                      if (index == 0)
                          buffer = resultItem.Substring(index, columnLength - 3) + "...";
                      else
                          buffer = "..." + resultItem.Substring(index, columnLength - 6) + "...";
                  }
              }
				
              // search for the prefixtext and display characters before and after the match
              else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
              {                      
                  // middle is half the column width. With columnLength 20, a match past index 10
                  // is shown centred, with 10 characters before it.
                  int middle = columnLength / 2;
                  if (resultItem.Length <= columnLength)
                      buffer = resultItem; // display the entire result item
                  else if (index + prefixText.Length == columnLength) // the match occurs at the end
                      buffer = resultItem.Substring(0, columnLength) + "...";
                  else if (resultItem.Length - index < middle) // you are near the end
                      buffer = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                  else if (index <= middle)
                      buffer = resultItem.Substring(0, columnLength) + "...";
                  else
                      buffer = "..." + resultItem.Substring(index - middle, columnLength) + "...";
              }
                  
              // search for the prefixtext and display characters after 
              // any space character that occurs after the match
              else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
              {
                  // find a space character after the index
                  Regex r = new Regex(@"\s", RegexOptions.IgnoreCase);
                  // Searching starts at the end of the matched text, so neither a space just before
                  // it nor one inside it is taken as the end of the word.
                  int matchEnd = resultItem.IndexOf(prefixText, Math.Max(index, 0), StringComparison.CurrentCultureIgnoreCase);
                  matchEnd = (matchEnd < 0) ? index + 1 : matchEnd + prefixText.Length;
                  if (r.IsMatch(resultItem, matchEnd))
                      index = r.Match(resultItem, matchEnd).Index;
                  else
                      index = resultItem.Length;
                  if (index > resultItem.Length) index = resultItem.Length;

                  // index is now the end of the word that contains the match. Text up to there is
                  // kept, and the left side is cut with "..." if it is longer than columnLength.
                  if (index <= columnLength)
                  {
                      if (index == resultItem.Length)
                          buffer = resultItem.Substring(0, index);
                      else
                          buffer = resultItem.Substring(0, index) + "...";
                  }
                  else
                  {
                      if (index == resultItem.Length)
                          buffer = "..." + resultItem.Substring(index - (columnLength - 3), columnLength - 3);
                      else
                          buffer = "..." + resultItem.Substring(index - (columnLength - 6), columnLength - 6) + "...";
                  }
                  
              }
              
              // The match is located again inside the trimmed buffer, because the earlier index
              // referred to the full item.
              index = buffer.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
              
              // Do not display results spanning multiple lines in the autocomplete list
              Regex r1 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
              int index1;
              index1 = -1;
              // Cuts the text at the first line break after the match and keeps a trailing "..."
              // if there was one.
              if (r1.IsMatch(buffer, index))
                  index1 = r1.Match(buffer, index).Index; // match starting at the search text and after
              if (index1 > -1)
              {
                  if (buffer.EndsWith("..."))
                      buffer = buffer.Substring(0, index1) + "...";
                  else
                      buffer = buffer.Substring(0, index1);
              }

              // Searches right to left from the match, so only the last line break before the
              // match is cut away, keeping a leading "..." if there was one.
              Regex r2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                
              // Do not display results spanning multiple lines in the autocomplete list
              int index2;
              index2 = -1;
              if (r2.IsMatch(buffer, index))
                  index2 = r2.Match(buffer, index).Index; // match starting at the end of search text and before
              if (index2 > -1)
              {
                  if (buffer.StartsWith("..."))
                      buffer = "..." + buffer.Substring(index2 + r2.Match(buffer, index).Length);
                  else
                      buffer = buffer.Substring(index2 + r2.Match(buffer, index).Length);
              }
                
              // Do not add duplicate results.
				      if (buffer != null && !resultList.Contains("\"" + buffer + "\""))
				      {
                  resultList.Add("\"" + buffer + "\"");
                  addedItem = true;
              }
	    
		      }
		      return addedItem;
      }                
      
              protected virtual void  GetPageSize()
              {
              }
            
      /// <summary>
      /// Puts new rows at the front of DataSource and UIData. It keeps rows the user has already
      /// typed unless ResetData is set, then adds AddNewRecord blank rows before those.
      /// </summary>
      protected virtual void  AddNewRecords()
      {
        // 1. Create an array list of new records.
        ArrayList newRecordList = new ArrayList();
        // 1.1. Add a the number of new rows as specified in AddNewRecords.
        // 2. Add any new rows entered by the user
        // 3. Add the new records to the array list for databinding.
        // Create an array list to store the UI data
        List<Hashtable> newRecordDataList = new List<Hashtable>();

        // Add any new record from rows that the user may have added.
        if (this.ResetData == false)
        {
            System.Web.UI.WebControls.Repeater recRepeater = (System.Web.UI.WebControls.Repeater)(this.FindControl("EducationTableControlRepeater"));
          if (recRepeater == null) return;
          foreach (System.Web.UI.WebControls.RepeaterItem recItem in recRepeater.Items)
          {
            EducationTableControlRow recControl = (EducationTableControlRow)(recItem.FindControl("EducationTableControlRow"));
            // Only visible rows still marked as new are carried over. Rows already saved come from
            // the database instead.
            if (recControl.Visible && recControl.IsNewRecord)
            {
              EducationRecord rec = new EducationRecord();
     
              // Empty fields are left unparsed, so the field keeps the default value of a new
              // record.
              if (recControl.AttendedFrom.Text != "") {
                  rec.Parse(recControl.AttendedFrom.Text, EducationTable.AttendedFrom);
              }
              if (recControl.AttendedTo.Text != "") {
                  rec.Parse(recControl.AttendedTo.Text, EducationTable.AttendedTo);
              }
              if (recControl.CreditHoursCompleted.Text != "") {
                  rec.Parse(recControl.CreditHoursCompleted.Text, EducationTable.CreditHoursCompleted);
              }
              if (recControl.Graduate.Text != "") {
                  rec.Parse(recControl.Graduate.Text, EducationTable.Graduate);
              }
              if (recControl.Major.Text != "") {
                  rec.Parse(recControl.Major.Text, EducationTable.Major);
              }
              if (recControl.Minor.Text != "") {
                  rec.Parse(recControl.Minor.Text, EducationTable.Minor);
              }
              if (recControl.SchoolLocation.Text != "") {
                  rec.Parse(recControl.SchoolLocation.Text, EducationTable.SchoolLocation);
              }
              if (recControl.SchoolName.Text != "") {
                  rec.Parse(recControl.SchoolName.Text, EducationTable.SchoolName);
              }
              newRecordDataList.Add(recControl.PreservedUIData());
              newRecordList.Add(rec);
            }
          }
        }

        // Add as many rows as specified in AddNewRecord property
				for (int i=1; i <= this.AddNewRecord; i++)
				{
          // Add a hashtable for each new record that may be added
          newRecordDataList.Insert(0, new Hashtable());
					newRecordList.Insert(0, (new EducationRecord()));
					
				}
        // Reset to 0 so that the blank rows are added only once per request.
        this.AddNewRecord = 0;
				
        // Finally , add any new records to the DataSource.
				if (newRecordList.Count > 0)
				{
					// Needs a non-null DataSource. Every path in LoadData sets one before calling
					// this.
					ArrayList finalList = new ArrayList((System.Collections.ICollection)this.DataSource);
					finalList.InsertRange(0, newRecordList);
                    Type recType = typeof(EducationRecord);
					DataSource = (EducationRecord[])(finalList.ToArray(recType));
				}
        // Add any new hashtables from the UI
        if (newRecordDataList.Count > 0)
        {
            this.UIData.InsertRange(0, newRecordDataList); 
        }
      }



      /// <summary>
      /// Builds a list such as "[12],[7]". The brackets keep id 1 from matching inside [12]. New
      /// rows have no stored record and are never added.
      /// </summary>
      public void AddToDeletedRecordIds(EducationTableControlRow rec)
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
			/// Returns true when the row's bracketed id appears in the list. An empty or null list
			/// means no row is pending deletion.
			/// </summary>
			protected virtual bool  InDeletedRecordIds(EducationTableControlRow rec)
			{
				if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
					return false;

				return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
			}

			string _DeletedRecordIds;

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


      #region "Event handlers"

        /// <summary>
        /// Reloads and rebinds only when there is no page error and the page was refreshed or the
        /// data was changed or reset. Any exception becomes a script alert, and the transaction is
        /// ended in every case.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            // PreRender event is raised just before the page is being displayed.
            try
            {
                DbUtils.StartTransaction();
                this.RegisterPostback();

                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    // Re-load the data and update the web page if necessary.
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
        /// Clicking a column that is not in the current sort replaces the whole sort with that
        /// column ascending. Clicking it again flips its direction.
        /// </summary>
        public virtual void AttendedFromLabel_Click(object sender, EventArgs args)
        {
            // Sort results based on the current sort order
            OrderByItem sortItem = CurrentSortOrder.Find(EducationTable.AttendedFrom);
            if (sortItem == null)
            {
                CurrentSortOrder.Reset();
                CurrentSortOrder.Add(EducationTable.AttendedFrom, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sortItem.Reverse();
            }

            // Make sure data is reloaded on postback
            this.DataChanged = true;

        }
    
        public virtual void AttendedToLabel_Click(object sender, EventArgs args)
        {
            // Sort results based on the current sort order
            OrderByItem sortItem = CurrentSortOrder.Find(EducationTable.AttendedTo);
            if (sortItem == null)
            {
                CurrentSortOrder.Reset();
                CurrentSortOrder.Add(EducationTable.AttendedTo, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sortItem.Reverse();
            }

            // Make sure data is reloaded on postback
            this.DataChanged = true;

        }
    
        public virtual void CreditHoursCompletedLabel_Click(object sender, EventArgs args)
        {
            // Sort results based on the current sort order
            OrderByItem sortItem = CurrentSortOrder.Find(EducationTable.CreditHoursCompleted);
            if (sortItem == null)
            {
                CurrentSortOrder.Reset();
                CurrentSortOrder.Add(EducationTable.CreditHoursCompleted, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sortItem.Reverse();
            }

            // Make sure data is reloaded on postback
            this.DataChanged = true;

        }
    
        public virtual void GraduateLabel_Click(object sender, EventArgs args)
        {
            // Sort results based on the current sort order
            OrderByItem sortItem = CurrentSortOrder.Find(EducationTable.Graduate);
            if (sortItem == null)
            {
                CurrentSortOrder.Reset();
                CurrentSortOrder.Add(EducationTable.Graduate, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sortItem.Reverse();
            }

            // Make sure data is reloaded on postback
            this.DataChanged = true;

        }
    
        public virtual void MajorLabel_Click(object sender, EventArgs args)
        {
            // Sort results based on the current sort order
            OrderByItem sortItem = CurrentSortOrder.Find(EducationTable.Major);
            if (sortItem == null)
            {
                CurrentSortOrder.Reset();
                CurrentSortOrder.Add(EducationTable.Major, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sortItem.Reverse();
            }

            // Make sure data is reloaded on postback
            this.DataChanged = true;

        }
    
        public virtual void MinorLabel_Click(object sender, EventArgs args)
        {
            // Sort results based on the current sort order
            OrderByItem sortItem = CurrentSortOrder.Find(EducationTable.Minor);
            if (sortItem == null)
            {
                CurrentSortOrder.Reset();
                CurrentSortOrder.Add(EducationTable.Minor, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sortItem.Reverse();
            }

            // Make sure data is reloaded on postback
            this.DataChanged = true;

        }
    
        public virtual void SchoolLocationLabel1_Click(object sender, EventArgs args)
        {
            // Sort results based on the current sort order
            OrderByItem sortItem = CurrentSortOrder.Find(EducationTable.SchoolLocation);
            if (sortItem == null)
            {
                CurrentSortOrder.Reset();
                CurrentSortOrder.Add(EducationTable.SchoolLocation, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sortItem.Reverse();
            }

            // Make sure data is reloaded on postback
            this.DataChanged = true;

        }
    
        public virtual void SchoolNameLabel1_Click(object sender, EventArgs args)
        {
            // Sort results based on the current sort order
            OrderByItem sortItem = CurrentSortOrder.Find(EducationTable.SchoolName);
            if (sortItem == null)
            {
                CurrentSortOrder.Reset();
                CurrentSortOrder.Add(EducationTable.SchoolName, OrderByItem.OrderDir.Asc);
            }
            else
            {
                sortItem.Reverse();
            }

            // Make sure data is reloaded on postback
            this.DataChanged = true;

        }
    
      #endregion


        #region "Data Members"

                  /// <summary>
                  /// Saved UI data for each row, by the same position as DataSource. New rows are
                  /// inserted at index 0 in both.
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

  

      
        private int _PageSize;
        private int _PageIndex;
        private int _TotalRecords;
        private int _TotalPages;
        private bool _DisplayLastPage;
        private bool _DataChanged;
        private bool _ResetData;
        private int _AddNewRecord;
        private OrderBy _CurrentSortOrder;
        private EducationRecord[] _DataSource;



        public int PageSize
        {
            get 
            { 
                return _PageSize;
            }
            set 
            { 
                _PageSize= value; 
            }
        }
        
        public int PageIndex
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
        
        /// <summary>
        /// Setting this also sets TotalPages, for example 25 records at PageSize 10 gives 3 pages.
        /// With PageSize 0 or less, TotalPages keeps its old value.
        /// </summary>
        public int TotalRecords
        {
            get 
            { 
                return _TotalRecords; 
            }
            set 
            {    
                if (this.PageSize > 0)
                   this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize))); 
		            
                _TotalRecords = value;
            }
        }
        
        public int TotalPages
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
        
        public bool DisplayLastPage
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
        
        public bool DataChanged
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
        
        public bool ResetData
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
        
		public int AddNewRecord
		{
			get 
            {
                return _AddNewRecord;
            }
			
            set 
            {
                _AddNewRecord = value;
            }
		}
			
        public OrderBy CurrentSortOrder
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

        public EducationRecord[] DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                _DataSource = value;
            }
        }

        public System.Web.UI.WebControls.LinkButton AttendedFromLabel
        {
            get
            {
                // Looked up again on every access. A missing control or a control of another type
                // fails here or at the caller.
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "AttendedFromLabel");
            }
        }

        public System.Web.UI.WebControls.LinkButton AttendedToLabel
        {
            get
            {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "AttendedToLabel");
            }
        }

        public System.Web.UI.WebControls.LinkButton CreditHoursCompletedLabel
        {
            get
            {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "CreditHoursCompletedLabel");
            }
        }

        public System.Web.UI.WebControls.LinkButton GraduateLabel
        {
            get
            {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "GraduateLabel");
            }
        }

        public System.Web.UI.WebControls.LinkButton MajorLabel
        {
            get
            {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "MajorLabel");
            }
        }

        public System.Web.UI.WebControls.LinkButton MinorLabel
        {
            get
            {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "MinorLabel");
            }
        }

        public System.Web.UI.WebControls.LinkButton SchoolLocationLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "SchoolLocationLabel1");
            }
        }

        public System.Web.UI.WebControls.LinkButton SchoolNameLabel1
        {
            get
            {
                return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "SchoolNameLabel1");
            }
        }
        #endregion
          
				#region "Expression handlers"

				// The following routines handle referenced expressions

				public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
				{
          // Replace the url expressions for this control, for its pagemethods as well as all its parent contols.
          // Expressions for row buttons will be replaced when the row record is being databound.
          return Page.EvaluateExpressions(url, arg, bEncrypt, this);
       }

        /// <summary>
        /// Replaces {…} expressions in a URL with values from the selected row. It throws when the
        /// URL has an expression but no row is selected.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // The following code parses the URL to search for expressions. Expressions are  
            // sql select statements enclosed in {}. These select expressions from the value of the control the expression is 
            // refering to. For example, {tcProducts.SKU} refers to the SKU value of the currently selected record in table control tcProducts.
            bool bFound = AreAnyUrlParametersForMe(url, arg);
            
            // If this control is in a dependent region, expressions can refer to the controls in the master control. 
            // Expressions in the master control will have already been replaced when the master's table control row was databound.

            // Return the modified url here.
            if (bFound)
            {
                EducationTableControlRow selectedRecordControl = this.GetSelectedRecordControl();
                if (selectedRecordControl == null && url.IndexOf("{") >= 0)
                {
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }
				EducationRecord selectedRecord = null;
                if (selectedRecordControl != null) selectedRecord = selectedRecordControl.GetRecord();
                return this.EvaluateExpressions( url, arg, selectedRecord, bEncrypt);
            }
            return url;
        }
        #endregion
        
        #region "Methods to get selected records/selected record control"
        
        /// <summary>
        /// This base class never has a selected row. Subclasses must override it for row-based
        /// expressions to work.
        /// </summary>
        public virtual EducationTableControlRow GetSelectedRecordControl()
        {
            return null;
        }
        
        public virtual EducationTableControlRow[] GetSelectedRecordControls()
        {
            return (new System.Collections.ArrayList()).ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInTable.EducationTableControlRow")) as EducationTableControlRow[];
        }
        
        /// <summary>
        /// With deferDeletion, rows are only hidden and listed for SaveData to delete. Otherwise
        /// they are deleted at once and the table is reloaded. An empty selection throws.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            EducationTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            
            foreach(EducationTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    // add row to deleted list and remove from ViewState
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
        }
        
        /// <summary>
        /// Returns rows in repeater order, or null when the repeater is not found.
        /// </summary>
        public EducationTableControlRow[] GetRecordControls()
        {
            ArrayList recControls = new ArrayList();
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("EducationTableControlRepeater"));
            if (rep == null) return null;

            foreach (System.Web.UI.WebControls.RepeaterItem recItem in rep.Items)
            {
                EducationTableControlRow recControl = (EducationTableControlRow)(recItem.FindControl("EducationTableControlRow"));
                recControls.Add(recControl);
            }

            return (EducationTableControlRow[])(recControls.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInTable.EducationTableControlRow")));
        }
        
        /// <summary>
        /// Hides the base Page so callers get BaseApplicationPage. The cast fails if the control is
        /// hosted on any other page type.
        /// </summary>
        public BaseApplicationPage Page
        {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
        }
        #endregion
        
        #region "State Management"
        
        /// <summary>
        /// On postback, view state overrides the sort and paging that Init read from the session.
        /// Paging values are replaced only when they were saved.
        /// </summary>
        protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
      
			string orderByStr = (string)ViewState["EducationTableControl_OrderBy"];
			
			if (orderByStr != null && orderByStr.Length > 0)
				CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
			else
				CurrentSortOrder = new OrderBy(true, true);

			// Load the Pagination state
			
			if (ViewState["Page_Index"] != null)
				PageIndex = (int)ViewState["Page_Index"];
			
			if (ViewState["Page_Size"] != null)
				PageSize = (int)ViewState["Page_Size"];
			
			DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
			
		}

		/// <summary>
		/// Writes the same keys that Control_Init reads and ClearControlsFromSession removes.
		/// Renaming one requires renaming all three.
		/// </summary>
		protected override void SaveControlsToSession()
		{
			base.SaveControlsToSession();

			// Save the current sort order
			if (CurrentSortOrder != null)
				SaveToSession(this, "Order_By", CurrentSortOrder.ToXmlString());

			// Save the pagination state
			
			SaveToSession(this, "Page_Index", PageIndex.ToString());
			SaveToSession(this, "Page_Size", this.PageSize.ToString());

			SaveToSession(this, "DeletedRecordIds", DeletedRecordIds);
		}
	protected void SaveControlsToSession_Ajax() {
                    // controls ares not savedbecause of the way Ajax posts back.  This is called from at the start of the Page_Load.
                    System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
                }
                

		/// <summary>
		/// Stores the sort as XML and the page values as ints, matching the casts in LoadViewState.
		/// </summary>
		protected override object SaveViewState()
		{
			if (CurrentSortOrder != null)
				ViewState["EducationTableControl_OrderBy"] = CurrentSortOrder.ToXmlString();

			// Save the pagination state
			
			ViewState["Page_Index"] = PageIndex;
			ViewState["Page_Size"] = PageSize;
			
			ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
			
			return (base.SaveViewState());
		}


		protected override void ClearControlsFromSession()
		{
			base.ClearControlsFromSession();

			// Clear the current sort order
			RemoveFromSession(this, "Order_By");
    
			// Clear the pagination state
			
			RemoveFromSession(this, "Page_Index");
			RemoveFromSession(this, "Page_Size");

			RemoveFromSession(this, "DeletedRecordIds");
		}

        #endregion
}
}
