/*
 * Shows the education rows that belong to the application row this control sits inside, and
 * handles sorting, paging, adding blank rows and deferred deletion. Control_Init restores the sort
 * order and page settings from session, Control_Load hooks the column-header buttons to sort
 * handlers, and Control_PreRender runs LoadData and DataBind inside a transaction when something
 * changed. LoadData filters by the parent's ApplicationID, counts the rows, clamps the page index
 * and fetches one page. AddNewRecords then puts pending and blank rows at the front, so
 * DataSource, UIData and the repeater rows stay aligned by index. SaveData deletes rows listed in
 * DeletedRecordIds, saves the rest and flags a reload. View state carries the sort order, page and
 * deleted ids across postbacks, and FormatSuggestions trims matched text for type-ahead lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Threading;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using JobApplication.Business;
using StringUtils = BaseClasses.Utils.StringUtils;

namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
  

/// <summary>
/// Keeps the paging, sorting, pending-new-row and deleted-id state for the education grid. Each row
/// is an EducationTableControlRow inside the repeater "EducationTableControlRepeater", and row i is
/// bound to DataSource[i] and, when present, UIData[i].
/// </summary>
public class BaseEducationTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// The handlers follow the page lifecycle Init, Load, PreRender. Saved state is restored
        /// before the click handlers run, and data is loaded at PreRender, after those handlers
        /// have set DataChanged.
        /// </summary>
        public BaseEducationTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // Read the sort order, page size and page index from the session.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // A stored sort order is rebuilt from its XML form; otherwise a fresh OrderBy(true,
            // true) is used.
            if (this.InSession(this, "Order_By")) {
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            } else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            // Session values are strings. A missing page size falls back to "10" and a missing
            // index to "0", so a first visit shows page 0 with ten rows.
            this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
            // The session entries are removed right after they are read, so they apply to this
            // request only; later postbacks get these values from view state through
            // LoadViewState.
            this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Stores the page's app-relative virtual path in session on every load.
            this.SaveControlsToSession_Ajax();

            // Setup the sorting events.
            this.AttendedFromLabel.Click += new EventHandler(AttendedFromLabel_Click);
            // The handlers are attached during Load, which comes before ASP.NET raises postback
            // click events, so a header click on this request still reaches its sort handler.
            this.AttendedToLabel.Click += new EventHandler(AttendedToLabel_Click);
            this.CreditHoursCompletedLabel.Click += new EventHandler(CreditHoursCompletedLabel_Click);
            this.GraduateLabel.Click += new EventHandler(GraduateLabel_Click);
            this.MajorLabel.Click += new EventHandler(MajorLabel_Click);
            this.MinorLabel.Click += new EventHandler(MinorLabel_Click);
            this.SchoolLocationLabel1.Click += new EventHandler(SchoolLocationLabel1_Click);
            this.SchoolNameLabel1.Click += new EventHandler(SchoolNameLabel1_Click);
        }

        // To customize, override this method in EducationTableControl.
        public virtual void LoadData()
        {
          try {
            // If there is no parent application row, CreateWhereClause sets RunQuery to false. The
            // grid then gets an empty DataSource plus any blank rows, and no count or query runs.
            WhereClause wc = CreateWhereClause();
            if(wc != null && !wc.RunQuery) {
                // Initialize an empty array of records
                ArrayList alist = new ArrayList(0);
                Type recType = typeof(EducationRecord);
                this.DataSource = (EducationRecord[])(alist.ToArray(recType));
                AddNewRecords();

                return;
            }
            // Returns CurrentSortOrder itself, so changes made by the sort handlers are applied to
            // this query.
            OrderBy orderBy = CreateOrderBy();
            // Figure out how many pages are displayed.
            GetPageSize();
            // Get the total number of records to be displayed.
            this.TotalRecords = EducationTable.GetRecordCount(wc);
            // Setting TotalRecords above also recomputed TotalPages, e.g. 23 records at page size
            // 10 gives 3 pages. A missing or negative index becomes 0; DisplayLastPage or an index
            // past the end jumps to the last page, so index 5 with 3 pages becomes 2.
            if (this.TotalPages <= 0 || this.PageIndex < 0) {
                // The current page has not yet been specified.
                this.PageIndex = 0;
            } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
                // Display the last page.
                this.PageIndex = this.TotalPages - 1;
            }
            // With no matching records the grid starts from an empty array, to which AddNewRecords
            // may still add rows.
            if(this.TotalRecords <= 0) {
                // Initialize an empty array of records
                ArrayList alist = new ArrayList(0);                Type recordType = typeof(EducationRecord);
                this.DataSource = ((EducationRecord[])alist.ToArray(recordType));
            } else if (this.AddNewRecord > 0) {
                // Add New is clicked
                // Create an array list of primary keys
                ArrayList pkList = new ArrayList(0);
                // When Add New was clicked, saved rows are not queried again. Each row's record is
                // rebuilt from its control with GetRecord and GetUIData, so unsaved edits survive,
                // and its preserved UI values go into UIData at the same index as the record.
                foreach (EducationTableControlRow recControl in this.GetRecordControls())
                {
                    if(!recControl.IsNewRecord) {
                        recControl.DataSource = recControl.GetRecord();
                        recControl.GetUIData();
                        
                        pkList.Add(recControl.DataSource);
                        this.UIData.Add(recControl.PreservedUIData());
                    }
                }
                Type recordType = typeof(EducationRecord);
                // The rebuilt records become the DataSource in repeater order; new rows are
                // skipped here because AddNewRecords collects them.
                this.DataSource = ((EducationRecord[])pkList.ToArray(recordType));
      
            } else {
                // Get the records from the database.
                this.DataSource = EducationTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
            }

            // Add any new empty records to the display.
            AddNewRecords();
          } catch (Exception ex) {
            // The new exception's message joins the outer and inner messages. Its inner exception
            // is the original's inner exception, which may be null.
            string strMessage = ex.Message;
            if (ex.InnerException != null) {
                strMessage = strMessage + " InnerException: " + ex.InnerException.Message;
            }
            throw new Exception(strMessage, ex.InnerException);
          }
        }

        public override void DataBind()
        {
            // The base binding runs first. A null DataSource means LoadData has not run on this
            // request, so nothing else is bound.
            base.DataBind();

            // Make sure that the DataSource has been set.
            if(this.DataSource == null) {
                return;
            }
    
            this.BindPaginationControls();

            // Initialize the repeater control.
            Repeater rep = ((Repeater)FindControl("EducationTableControlRepeater"));

            if (rep == null)
            {
              return;
            }
            // The repeater makes one item per record. The loop below then hands each item's row
            // control the record at the same index.
            rep.DataSource = this.DataSource;
            rep.DataBind();
            int recordIndex = 0;

            // Loop through all rows in the table, set its DataSource and call DataBind().
            foreach (RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
                
                recControl.DataSource = this.DataSource[recordIndex];
               // UIData can be shorter than DataSource, because it is only filled for preserved
               // and new rows, so earlier UI values are passed only where an entry exists.
               if(this.UIData.Count > recordIndex) {
                 recControl.PreviousUIData = this.UIData[recordIndex];
               }
                recControl.DataBind();
                // Rows whose ids are in DeletedRecordIds are still bound but hidden, so a deferred
                // delete stays out of view until SaveData removes the record.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                recordIndex += 1;
            }
            // The header label hooks run after every row is bound; they are empty here and meant
            // to be overridden.
            this.SetAttendedFromLabel();
            this.SetAttendedToLabel();
            this.SetCreditHoursCompletedLabel();
            this.SetGraduateLabel();
            this.SetMajorLabel();
            this.SetMinorLabel();
            this.SetSchoolLocationLabel1();
            this.SetSchoolNameLabel1();
        
            this.SetFormulaControls();
        }

        public virtual void SetFormulaControls()
        {
        }
        
        public virtual void RegisterPostback()
        {
        }
        

        /// <summary>
        /// A null result gives an empty string; with a format the value goes through
        /// BaseFormulaUtils.Format, otherwise ToString is used. The evaluator gets this control as
        /// caller and the record, if any, as data source.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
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
            // Evaluates without a record or a format.
            return this.EvaluateFormula(formula, null, null);
        }

        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
            // Evaluates against the given record without a format.
            return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        // Resets the control.
        public virtual void ResetControl()
        {
            // The current order is cleared, then replaced by the session copy if one exists, or
            // else by a new default. The page index goes back to the first page.
            this.CurrentSortOrder.Reset();
            if (this.InSession(this, "Order_By")) {
                this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
            } else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            this.PageIndex = 0;
        }

        

        protected virtual void BindPaginationControls()
        {
        }
        

        // Saves the control and any child controls to data store if needed.
        public virtual void SaveData()
        {
            // Save the repeater and its rows
            foreach (EducationTableControlRow recCtl in this.GetRecordControls())
            {
                // Call the delete method on the records that should be deleted.
                if (this.InDeletedRecordIds(recCtl)) {
                    // Rows marked for deferred deletion are deleted. Visible rows are saved, and
                    // hidden rows that are not marked are skipped.
                    recCtl.Delete();
                } else if (recCtl.Visible) {
                    recCtl.SaveData();
                }
            }
    
            // update data source for the repeater
            this.DataChanged = true;
            // Tell the control to refresh whenever the page is reloaded.
            this.ResetData = true;
    
            foreach (EducationTableControlRow recCtl in this.GetRecordControls())
            {
                // Saved rows no longer count as new, so a later AddToDeletedRecordIds will accept
                // them.
                recCtl.IsNewRecord = false;
            }
    
            // clear the deleted row ids.
            this.DeletedRecordIds = null;
        }

        public virtual OrderBy CreateOrderBy()
        {
            // Returns the live sort object, not a copy, so callers that change it change the
            // grid's order.
            return this.CurrentSortOrder;
        }

        /// <summary>
        /// Holds whatever value is assigned; no other member shown here reads or writes it.
        /// </summary>
        private string parentSelectedKeyValue;
        public string ParentSelectedKeyValue
        {
            get {
                return this.parentSelectedKeyValue;
            }
            set {
                this.parentSelectedKeyValue = value;
            }
        }

        /// <summary>
        /// Clears the InnerFilter on the shared EducationTable instance and then builds a filter
        /// from the enclosing ApplicationsTableControlRow.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            // since this is the child table then we set the innerfilter explicitly
            EducationTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            KeyValue localKey = new KeyValue();

            // Walks up the control tree to the enclosing application row. It is null when this
            // grid is not inside one.
            ApplicationsTableControlRow rec = MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow") as ApplicationsTableControlRow;

            if (rec != null && rec.GetRecord() != null) {
              // For example, a parent record with ID0 42 gives ApplicationID = "42", and the same
              // pair is stored in localKey.
              wc.iAND(BaseEducationTable.ApplicationID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, rec.GetRecord().ID0.ToString());
              localKey.AddElement(BaseEducationTable.ApplicationID.InternalName, rec.GetRecord().ID0.ToString());
            } else {
              // Without a parent record the clause is returned at once, so the session entry below
              // is not written or updated.
              wc.RunQuery = false;
              return wc;
            }
            // localKey holds the parent ApplicationID. The
            // search overload reads ApplicationID from this same session entry.
            Context.Session["EducationTableControlWhereClause"] = localKey.ToXmlString();
            return wc;
        }

        
        /// <summary>
        /// The search text and type-ahead arguments are not used. The filter comes only from the
        /// ApplicationID that the other overload stored in session.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, 
                  string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
              // since this is the child table then we set the innerfilter explicitly
            EducationTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            
            string cookie;
            KeyValue locCookie;

            // If the session entry is missing, not an XML key, or has no ApplicationID column, the
            // clause is returned without conditions.
            cookie = (this.Context.Session["EducationTableControlWhereClause"] as string);
            // retreive this keyvalue if XmlKey is passed else return original
            if (cookie != null && KeyValue.IsXmlKey(cookie)) {
                locCookie = KeyValue.XmlToKey(cookie);
                if (locCookie != null && locCookie.ContainsColumn(BaseEducationTable.ApplicationID)) {
                    wc.iAND(BaseEducationTable.ApplicationID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, locCookie.GetColumnValue(BaseEducationTable.ApplicationID).ToString());
                }
            }
            
            return wc;
        }

        public virtual bool FormatSuggestions(string prefixText, 
                  string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, 
                  string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // Culture-aware, case-insensitive position of the prefix in the item, or -1 if it is
            // absent. For example, "Main Street" with prefix "str" gives 5.
            int indexFound = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            string formattedResult = null;
            bool anyResultFound = false;
            bool fullResultFound = false;

            // In words-starting mode, a match that is not at position 0 must follow one of the
            // word separators. The separators are read as regex syntax, and the prefix is
            // escaped so it matches literally.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && 
                indexFound != 0) 
            {
              // The separator text is joined in front of the escaped prefix as a regex pattern, so
              // the match index points at the separator, not at the prefix.
              Regex regMatchingWord = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (regMatchingWord.IsMatch(resultItem)) {
                indexFound = regMatchingWord.Match(resultItem).Index;
                anyResultFound = true;
              }

              // If the character at the match is not a space, the \S* pattern moves the index back
              // to the start of the non-space run that holds the separator and the prefix.
              if (resultItem[indexFound].ToString() != " ") {
                regMatchingWord = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (regMatchingWord.IsMatch(resultItem)) {
                  indexFound = regMatchingWord.Match(resultItem).Index;
                  anyResultFound = true;
                }
              }
            }

            // Formatting goes ahead when the item starts with the prefix, when a word-start match
            // was found, or always in "anywhereinstring" mode.
            if (indexFound == 0 ||  
                anyResultFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {

                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                  // In "anywhereinstring" mode the index moves back to the start of the word that
                  // contains the prefix.
                  Regex regResultItem = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                  if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regResultItem.IsMatch(resultItem)) {
                    indexFound = regResultItem.Match(resultItem).Index;
                    anyResultFound = true;
                  }
                  // Text shown from the match onward must fit in columnLength. The ellipses take 3
                  // or 6 of those characters. For example, with columnLength 20, a 30-character
                  // item and indexFound 0, the result is the first 17 characters followed by
                  // "...".
                  if ((resultItem.Length - indexFound) <= columnLength) {
                    if (indexFound == 0) {
                      formattedResult = resultItem;
                    } else {
                      formattedResult = "..." + resultItem.Substring(indexFound, resultItem.Length-indexFound);
                    }

                  } else {
                    if (indexFound == 0) {
                      formattedResult = resultItem.Substring(indexFound, columnLength-3) + "...";
                    } else {
                      formattedResult = "..." + resultItem.Substring(indexFound, columnLength-6) + "...";


                    }
                  }

                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                  // This mode centres the match in the window. For example, with columnLength 20
                  // (midPoint 10), a 50-character item and indexFound 30: 50-30 is not below 10
                  // and 30 is above 10, so the result is "..." plus characters 20 to 39 plus
                  // "...".
                  int midPoint = columnLength / 2;


                  if (resultItem.Length <= columnLength) {
                    formattedResult = resultItem;
                  } else {
                    // If the prefix ends exactly at the column edge, the window starts at the
                    // beginning of the item.
                    if ((indexFound + prefixText.Length) == columnLength) {
                       formattedResult = resultItem.Substring(0, columnLength) + "...";

                    } else if ((resultItem.Length - indexFound) < midPoint) {
                       // If the match is in the last half-window of the item, the window shows the
                       // last columnLength characters.
                       formattedResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    } else if (indexFound <= midPoint) {
                       formattedResult = resultItem.Substring(0, columnLength) + "...";
                     } else {
                          formattedResult = "..." + resultItem.Substring(indexFound - midPoint, columnLength) + "...";
                     }
                  }

                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                  // This mode cuts the text after the word that holds the match. It finds where
                  // the prefix ends, then the first whitespace after that.
                  Regex regResultItem = new Regex(@"\s", RegexOptions.IgnoreCase);
                  int matchEnd = resultItem.IndexOf(prefixText, Math.Max(indexFound, 0), StringComparison.CurrentCultureIgnoreCase);
                  // For example, "Main Street North" with prefix "str" and indexFound 5 gives
                  // matchEnd 8. The next whitespace is at 11, so with columnLength 20 the result
                  // is "Main Street...".
                  matchEnd = (matchEnd < 0) ? indexFound + 1 : matchEnd + prefixText.Length;
                  if (regResultItem.IsMatch(resultItem, matchEnd)) {
                    indexFound = regResultItem.Match(resultItem, matchEnd).Index;

                  } else {
                    // With no whitespace after the match, the cut point is the end of the item, so
                    // no trailing ellipsis is added.
                    indexFound = resultItem.Length;
                  }

                  if (indexFound > resultItem.Length) {
                    indexFound = resultItem.Length;
                  }

                  if (indexFound <= columnLength) {
                       if (indexFound == resultItem.Length) {
                          formattedResult = resultItem.Substring(0, indexFound);
                       } else {
                          formattedResult = resultItem.Substring(0, indexFound) + "...";
                       }
                  } else {
                      if (indexFound == resultItem.Length) {
                          // If the cut point is past columnLength, the window ends at the cut
                          // point and its start is replaced by "...".
                          formattedResult = "..." + resultItem.Substring(indexFound - (columnLength - 3), columnLength - 3);
                       } else {
                          formattedResult = "..." + resultItem.Substring(indexFound - (columnLength - 6), columnLength - 6) + "...";

                       }
 
                  }
                }

                // if suggestion contains new line stop at the end of that line

                int indexNewLine;
                int indexLookFor;

                // Multi-line items are cut to the line that holds the prefix. The search runs
                // forward from the prefix to the next newline, then backward from it to the
                // previous one.
                indexLookFor = formattedResult.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
                Regex reg = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                indexNewLine = -1;
                if (reg.IsMatch(formattedResult, indexLookFor)) {
                  indexNewLine = reg.Match(formattedResult, indexLookFor).Index;
                }

                if (indexNewLine > -1) {
                  if (formattedResult.EndsWith("...")) {
                    // A trailing "..." is kept when the text after the newline is dropped.
                    formattedResult = formattedResult.Substring(0, indexNewLine) + "...";
                  } else {
                    formattedResult = formattedResult.Substring(0, indexNewLine);
                  }
                }

                // RightToLeft scans left from the prefix position, so this finds the last newline
                // before the match.
                reg = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);

                indexNewLine = -1;
                if (reg.IsMatch(formattedResult, indexLookFor)) {
                  indexNewLine = reg.Match(formattedResult, indexLookFor).Index;
                }

                if (indexNewLine > -1) {
                  if (formattedResult.StartsWith("...")) {
                    // The newline itself (one or two characters) is skipped, so the kept text
                    // starts on the prefix's line.
                    formattedResult = "..." + formattedResult.Substring(indexNewLine + reg.Match(formattedResult, indexLookFor).Length);
                  } else {
                    formattedResult = formattedResult.Substring(indexNewLine + reg.Match(formattedResult, indexLookFor).Length);
                  }
                }

                // Suggestions are stored in double quotes and duplicates are skipped. The method
                // returns true only when it added a new entry.
                if (formattedResult != null && !resultList.Contains("\"" + formattedResult +  "\"")) {
                  
                  resultList.Add("\"" + formattedResult +  "\"");
                  fullResultFound = true;
                  }
                
                }
              return fullResultFound;
            }


        
        // To customize, override this method in EducationTableControl.
        protected virtual void GetPageSize()
        {
            //Just use the PageSize as set at design time.
            // No need for this method to do anything.
        }


        // Create a dummy row with empty data.
        protected virtual void AddNewRecords()
        {
            // Create an array list of new records.
            ArrayList newRecordList = new ArrayList();
            // Built in step with newRecordList so each pending record keeps its UI values at the
            // same index.
            List<Hashtable> newUIRecordList = new List<Hashtable>();

            // When ResetData is set, pending rows typed into the form are dropped and only blank
            // rows are added.
            if (!this.ResetData) {
                Repeater rep = ((Repeater)FindControl("EducationTableControlRepeater"));
                if (rep == null)
                {
                    return;
                }
                // Loop on all the repeater items, get the data in the controls
                // and then add them to the DataSource.
                foreach (RepeaterItem repItem in rep.Items)
                {
                    EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));

                    // If the record is visible, get the values.
                    if (recControl.Visible && recControl.IsNewRecord) {
                      // Each visible unsaved row is rebuilt as a new record from its text boxes,
                      // so its input survives the reload.
                      EducationRecord rec = new EducationRecord();
                      // Empty text is skipped so that the field stays unset instead of being
                      // parsed from "".
                      if (recControl.AttendedFrom.Text != "") {
                        rec.Parse(recControl.AttendedFrom.Text, BaseEducationTable.AttendedFrom);
                      }
                      if (recControl.AttendedTo.Text != "") {
                        rec.Parse(recControl.AttendedTo.Text, BaseEducationTable.AttendedTo);
                      }
                      if (recControl.CreditHoursCompleted.Text != "") {
                        rec.Parse(recControl.CreditHoursCompleted.Text, BaseEducationTable.CreditHoursCompleted);
                      }
                      if (recControl.Graduate.Text != "") {
                        rec.Parse(recControl.Graduate.Text, BaseEducationTable.Graduate);
                      }
                      if (recControl.Major.Text != "") {
                        rec.Parse(recControl.Major.Text, BaseEducationTable.Major);
                      }
                      if (recControl.Minor.Text != "") {
                        rec.Parse(recControl.Minor.Text, BaseEducationTable.Minor);
                      }
                      if (recControl.SchoolLocation.Text != "") {
                        rec.Parse(recControl.SchoolLocation.Text, BaseEducationTable.SchoolLocation);
                      }
                      if (recControl.SchoolName.Text != "") {
                        rec.Parse(recControl.SchoolName.Text, BaseEducationTable.SchoolName);
                      }
                      newUIRecordList.Add(recControl.PreservedUIData());

                      newRecordList.Add(rec);
                    }
                }
            }

            // Add any new empty records to the display.
            for (int i = 1; i <= this.AddNewRecord; i++) {
                // Blank rows are inserted at the front, one per pending Add New click.
                newRecordList.Insert(0, new EducationRecord());
                newUIRecordList.Insert(0, new Hashtable());
            }
            // Reset so that the next load does not add the same blank rows again.
            this.AddNewRecord = 0;

            // Add the new records to the DataSource
            if(newRecordList.Count > 0) {
                // The extra rows go in front of the fetched records. For example, two fetched
                // records, one pending row and AddNewRecord 1 give [blank, pending, r1, r2].
                // DataSource must already be set, which LoadData always does before calling here.
                ArrayList existingList = new ArrayList(this.DataSource);
                existingList.InsertRange(0, newRecordList);
                Type recordType = typeof(EducationRecord);
                this.DataSource = ((EducationRecord[])existingList.ToArray(recordType));
            }

            if(newUIRecordList.Count > 0) {
              // UIData gets the same front entries in the same order, so it stays index-aligned
              // with DataSource for DataBind.
              this.UIData.InsertRange(0, newUIRecordList);
            }
        }

        // To customize, override this method in EducationTableControl.
        public void AddToDeletedRecordIds(EducationTableControlRow rec)
        {
            // Unsaved rows have no database id, so they are never listed.
            if (rec.IsNewRecord) {
                return;
            }

            if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
                this.DeletedRecordIds += ",";
            }
            // Ids are bracketed and comma-joined, e.g. "[7],[12]".
            this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

        protected virtual bool InDeletedRecordIds(EducationTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
                return false;
            }
            // The brackets stop id 1 from matching inside "[12]" in this substring check.
            return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }
        private string _DeletedRecordIds;
        public string DeletedRecordIds
        {
            get {
                return this._DeletedRecordIds;
            }
            set {
                this._DeletedRecordIds = value;
            }
        }

        // To customize, override this method in EducationTableControl.
        public virtual void SetAttendedFromLabel()
        {
        }

        // To customize, override this method in EducationTableControl.
        public virtual void SetAttendedToLabel()
        {
        }

        // To customize, override this method in EducationTableControl.
        public virtual void SetCreditHoursCompletedLabel()
        {
        }

        // To customize, override this method in EducationTableControl.
        public virtual void SetGraduateLabel()
        {
        }

        // To customize, override this method in EducationTableControl.
        public virtual void SetMajorLabel()
        {
        }

        // To customize, override this method in EducationTableControl.
        public virtual void SetMinorLabel()
        {
        }

        // To customize, override this method in EducationTableControl.
        public virtual void SetSchoolLocationLabel1()
        {
        }

        // To customize, override this method in EducationTableControl.
        public virtual void SetSchoolNameLabel1()
        {
        }
        

        // To customize, override this method in EducationTableControl.
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                // A transaction is opened on every PreRender. The finally block closes it,
                // including on the early return.
                DbUtils.StartTransaction();
                this.RegisterPostback();

                // Reloading is skipped when the page has an error, or when this is not a page
                // refresh and neither DataChanged nor ResetData is set.
                if (this.Page.ErrorOnPage || (!this.Page.IsPageRefresh && this.DataChanged == false && this.ResetData == false)) {
                    return;
                }
                this.LoadData();
                this.DataBind();
            } catch (Exception ex) {
                // Load and bind errors are shown to the user as a script alert instead of being
                // thrown further.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }


        
        protected override void SaveControlsToSession()
        {
            // Call the base methods.

            base.SaveControlsToSession();

            if (this.CurrentSortOrder != null) {
                // Control_Init reads Order_By, Page_Size and Page_Index back on the next request
                // and then clears them.
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            // DeletedRecordIds is written here and removed by ClearControlsFromSession, but
            // Control_Init does not read it back.
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }

        protected void SaveControlsToSession_Ajax()
        {
            // save the current path to session
            this.Context.Session["AppRelativeVirtualPath"] = ((System.Web.UI.TemplateControl) this.Page).AppRelativeVirtualPath;
          
        }
        
        protected override void ClearControlsFromSession()
        {
            // Call the base methods.
            base.ClearControlsFromSession();

            // Removes each key that SaveControlsToSession writes, after the base removals.
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // The sort order uses a key specific to this control; a missing or empty value falls
            // back to a default OrderBy.
            string orderByStr = (string)ViewState["EducationTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0) {
                    this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            } else {
                    this.CurrentSortOrder = new OrderBy(true, true);
            }
            // Page index and size change only when view state holds them, so otherwise the values
            // from Control_Init stay.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
            
        }

        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null) {
                // The values are stored before base.SaveViewState runs, so they are part of the
                // state it returns.
                ViewState["EducationTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            

            return (base.SaveViewState());
        }
        

        // Generate the event handling functions for sorting and pagination.
        
        public virtual void AttendedFromLabel_Click(object sender, System.EventArgs args)
        {
            
            // A click on a column that is not in the sort replaces the whole sort with that column
            // ascending; a second click on the same column reverses its direction. DataChanged
            // makes PreRender reload with the new order.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.AttendedFrom);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseEducationTable.AttendedFrom, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }
            this.DataChanged = true;

        }

        public virtual void AttendedToLabel_Click(object sender, System.EventArgs args)
        {
            
            // Same toggle as AttendedFromLabel_Click, for AttendedTo.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.AttendedTo);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseEducationTable.AttendedTo, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }
            this.DataChanged = true;

        }

        public virtual void CreditHoursCompletedLabel_Click(object sender, System.EventArgs args)
        {
            
            // Same toggle, for CreditHoursCompleted.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.CreditHoursCompleted);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseEducationTable.CreditHoursCompleted, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }
            this.DataChanged = true;

        }

        public virtual void GraduateLabel_Click(object sender, System.EventArgs args)
        {
            
            // Same toggle, for Graduate.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.Graduate);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseEducationTable.Graduate, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }
            this.DataChanged = true;

        }

        public virtual void MajorLabel_Click(object sender, System.EventArgs args)
        {
            
            // Same toggle, for Major.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.Major);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseEducationTable.Major, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }
            this.DataChanged = true;

        }

        public virtual void MinorLabel_Click(object sender, System.EventArgs args)
        {
            
            // Same toggle, for Minor.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.Minor);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseEducationTable.Minor, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }
            this.DataChanged = true;

        }

        public virtual void SchoolLocationLabel1_Click(object sender, System.EventArgs args)
        {
            
            // Same toggle, for SchoolLocation.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.SchoolLocation);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseEducationTable.SchoolLocation, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }
            this.DataChanged = true;

        }

        public virtual void SchoolNameLabel1_Click(object sender, System.EventArgs args)
        {
            
            // Same toggle, for SchoolName.
            OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.SchoolName);
            if (sd == null)
            {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(BaseEducationTable.SchoolName, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }
            this.DataChanged = true;

        }

        /// <summary>
        /// One hashtable of preserved UI values per leading DataSource entry, by index; blank new
        /// rows get empty tables.
        /// </summary>
        private List<Hashtable> _UIData = new List<Hashtable>();
        public List<Hashtable> UIData
        {
            get {
                return this._UIData;
            }
            set {
                this._UIData = value;
            }
        }
        

        
        private int _PageSize;
        public int PageSize
        {
            get {
                return this._PageSize;
            }
            set {
                this._PageSize = value;
            }
        }

        private int _PageIndex;
        public int PageIndex
        {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }

        private int _TotalRecords;
        public int TotalRecords
        {
            get {
                return this._TotalRecords;
            }
            set {
                // TotalPages is recomputed only when PageSize is above zero, so PageSize must be
                // set first; with PageSize 0, TotalPages keeps its earlier value.
                if (this.PageSize > 0) this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }

        private int _TotalPages;
        public int TotalPages
        {
            get {
                return this._TotalPages;
            }
            set {
                this._TotalPages = value;
            }
        }

        private bool _DisplayLastPage;
        /// <summary>
        /// When true, LoadData always moves to the last page.
        /// </summary>
        public bool DisplayLastPage
        {
            get {
                return this._DisplayLastPage;
            }
            set {
                this._DisplayLastPage = value;
            }
        }

        
        private bool _DataChanged;
        /// <summary>
        /// Set by the sort handlers, SaveData and immediate deletes to make PreRender reload.
        /// </summary>
        public bool DataChanged
        {
            get {
                return this._DataChanged;
            }
            set {
                this._DataChanged = value;
            }
        }

        private bool _ResetData ;
        /// <summary>
        /// Besides forcing a reload, this makes AddNewRecords drop pending new rows.
        /// </summary>
        public bool ResetData
        {
            get {
                return this._ResetData;
            }
            set {
                this._ResetData = value;
            }
        }

        private int _AddNewRecord = 0;
        /// <summary>
        /// Number of blank rows to prepend on the next load; AddNewRecords sets it back to 0.
        /// </summary>
        public int AddNewRecord
        {
            get {
                return this._AddNewRecord;
            }
            set {
                this._AddNewRecord = value;
            }
        }

        private OrderBy _CurrentSortOrder;
        public OrderBy CurrentSortOrder
        {
            get {
                return this._CurrentSortOrder;
            }
            set {
                this._CurrentSortOrder = value;
            }
        }

        private EducationRecord[] _DataSource = null;
        /// <summary>
        /// Null until LoadData runs; DataBind does nothing while it is null.
        /// </summary>
        public   EducationRecord[] DataSource
        {
            get {
                return this._DataSource ;
            }
            set {
                this._DataSource = value;
            }
        }

        public LinkButton AttendedFromLabel
        {
            get {
                // Found by a recursive search on every access; nothing is cached.
                return (LinkButton)MiscUtils.FindControlRecursively(this, "AttendedFromLabel");
            }
        }

        public LinkButton AttendedToLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "AttendedToLabel");
            }
        }

        public LinkButton CreditHoursCompletedLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "CreditHoursCompletedLabel");
            }
        }

        public LinkButton GraduateLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "GraduateLabel");
            }
        }

        public LinkButton MajorLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "MajorLabel");
            }
        }

        public LinkButton MinorLabel
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "MinorLabel");
            }
        }

        public LinkButton SchoolLocationLabel1
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "SchoolLocationLabel1");
            }
        }

        public LinkButton SchoolNameLabel1
        {
            get {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "SchoolNameLabel1");
            }
        }

        public BaseApplicationPage Page
        {
            get {
                // Hides the base Page property with the application's page type, so page helpers
                // such as GetResourceValue can be called.
                return ((BaseApplicationPage)base.Page);
            }
        }

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Hands URL expressions to the page, with this control as the source.
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // Check if current page has any dependencies on EducationTableControl
            bool bDependsOnMe = this.AreAnyUrlParametersForMe(url, arg);
            // Only URLs with parameters aimed at this control are changed; others come back as
            // given.
            if (bDependsOnMe) {
                // Get current record
                EducationTableControlRow recCtl = this.GetSelectedRecordControl();
                // A URL with "{" placeholders needs a selected row. In this class
                // GetSelectedRecordControl always returns null, so such URLs throw unless a
                // subclass overrides it.
                if (recCtl == null && url.IndexOf("{") >= 0) {
                    // The urls does have some parameters, but no records are selected, throw an error.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }

                EducationRecord rec = null;
                if (recCtl != null) {
                    rec = recCtl.GetRecord();
                }
                return (this.EvaluateExpressions(url, arg, rec, bEncrypt));
            }
            return url;
        }


        public virtual EducationTableControlRow GetSelectedRecordControl()
        {
            // Returns null here; a subclass is expected to override it.
            return null;
        }

        public virtual EducationTableControlRow[] GetSelectedRecordControls()
        {
            // Returns an empty typed array; the element type is found by its full name with
            // Type.GetType.
            return ((EducationTableControlRow[])(new ArrayList().ToArray(Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow.EducationTableControlRow"))));
        }

        // To customize, override this method in EducationTableControl.
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // Selection comes from GetSelectedRecordControls, which returns an empty array here,
            // so this throws the no-selection message unless that method is overridden.
            EducationTableControlRow[] recList = this.GetSelectedRecordControls();
            if(recList.Length == 0) {
                throw (new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication")));
            }

            foreach (EducationTableControlRow recCtl in recList)
            {
                // Deferred mode only records the id and hides the row, so the database delete
                // waits for SaveData; otherwise the row is deleted now and a full reload is
                // flagged.
                if (deferDeletion) {
                    if(!recCtl.IsNewRecord) {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    // Hide the record
                    recCtl.Visible = false;
                } else {
                    recCtl.Delete();
                    // Refresh the data
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }

        public EducationTableControlRow[] GetRecordControls()
        {
            // Returns null when the repeater is missing, or else one row control per repeater item
            // in display order.
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)FindControl("EducationTableControlRepeater");
            if (rep == null)
            {
                return null;
            }

            foreach (RepeaterItem repItem in rep.Items)
            {
              EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
              recList.Add(recControl);
            }
            
            return ((EducationTableControlRow[])(recList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow.EducationTableControlRow"))));
        }
}
}
