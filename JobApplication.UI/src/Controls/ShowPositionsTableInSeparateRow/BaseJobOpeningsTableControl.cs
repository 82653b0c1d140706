using System;
using System.Web.UI;

namespace JobApplication.UI.Controls.ShowPositionsTableInSeparateRow
{

#region Section 1: Place your customizations here

/// <summary>
/// Keeps the table's paging, sorting, deletion and data state in plain properties that the session
/// and view-state overrides further down persist between requests; many virtual methods are left
/// empty as hooks for subclasses.
/// </summary>
public class BaseJobOpeningsTableControl : BaseApplicationTableControl
{
    private string parentSelectedKeyValue;

        
        
  // Base class for the JobOpeningsTableControl control on the Public_UI web page.
  // Do not modify this class. Instead override any method in JobOpeningsTableControl.
  
  
        
#endregion  
  
  
      private System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>();
    
        /// <summary>
        /// Handlers are attached in the constructor so they are in place before the page raises
        /// Init, Load and PreRender on this control.
        /// </summary>
        public BaseJobOpeningsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }            

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        // Session values written by SaveControlsToSession are read here only once, because
        // ClearControlsFromSession below removes them in the same step; without a stored order the
        // default OrderBy(true, true) is used.
        if (this.InSession(this, "Order_By"))
          this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
          this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
                                                      // Convert.ToInt32 throws FormatException for a
                                                      // non-numeric stored string, so only values written
                                                      // by SaveControlsToSession should live under these
                                                      // keys.
                                                      this.PageSize = System.Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
              this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
        // Must run after the reads above, since clearing first would lose the restored sort and
        // paging. On postback LoadViewState runs after Init and overwrites these values with the
        // view-state copies.
        this.ClearControlsFromSession();
        }

        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        // Stores the page's app-relative path in session under the key that the search overload of
        // CreateWhereClause reads.
        SaveControlsToSession_Ajax();
        

            // Setup the sorting events.
          DepartmentIDLabel1.Click += new System.EventHandler(this.DepartmentIDLabel1_Click);
          // Each header getter looks its LinkButton up by id on every access, so a missing header
          // control makes these subscriptions throw NullReferenceException.
          ExpirationDateLabel.Click += new System.EventHandler(this.ExpirationDateLabel_Click);
          OpenDateLabel1.Click += new System.EventHandler(this.OpenDateLabel1_Click);
          }

      public virtual void LoadData() {
        try 
        {
          BaseClasses.Data.WhereClause wc = this.CreateWhereClause();
          // A where clause with RunQuery false means no master position row was found, so no count
          // or fetch runs and the table holds only the new rows AddNewRecords may add.
          if (wc != null && !wc.RunQuery)
          {
            // Initialize an empty array of records
            System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
            Type t = typeof(JobApplication.Business.JobOpeningsRecord);
            this.DataSource = (JobApplication.Business.JobOpeningsRecord[])(alist.ToArray(t));

            this.AddNewRecords();
            return;  
          }
        
          BaseClasses.Data.OrderBy orderBy = CreateOrderBy();

          // GetPageSize is an empty hook here; PageSize must be final before TotalRecords is set,
          // because that setter derives TotalPages from it.
          this.GetPageSize();

          
                    this.TotalRecords = JobApplication.Business.JobOpeningsTable.GetRecordCount(wc);

          // Clamps the page index: with 25 records and PageSize 10, TotalPages is 3, so a stored
          // PageIndex of 5, or DisplayLastPage, gives 2; with no records TotalPages is 0 and the
          // index becomes 0.
          if (this.TotalPages <= 0 || this.PageIndex < 0)            
            this.PageIndex = 0;                
          else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) 
            this.PageIndex = this.TotalPages - 1;
            
          if (this.TotalRecords <= 0) {
            // Initialize an empty array of records
            System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
            Type t = typeof(JobApplication.Business.JobOpeningsRecord);
            this.DataSource = (JobApplication.Business.JobOpeningsRecord[])(alist.ToArray(t));
          } else if (this.AddNewRecord > 0) {
            // Save the new record to the data source.
            System.Collections.ArrayList alist = new System.Collections.ArrayList(0);
            // When blank rows were requested the page is not re-queried: existing rows re-read
            // their records through GetRecord and keep their typed input in UIData, so edits
            // survive while AddNewRecords prepends the blank rows. Rows still marked new are left
            // to AddNewRecords.
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
              if (!recCtl.IsNewRecord) {                
                recCtl.DataSource = recCtl.GetRecord();
                recCtl.GetUIData();
                alist.Add(recCtl.DataSource);                
                // Appended in the same order as alist, so UIData entry i belongs to DataSource
                // record i.
                UIData.Add(recCtl.PreservedUIData());
              }
            }
            Type t = typeof(JobApplication.Business.JobOpeningsRecord);
            DataSource = (JobApplication.Business.JobOpeningsRecord[])(alist.ToArray(t));
          } else {
            // Normal path: one page of records for a zero-based PageIndex, sorted by
            // CurrentSortOrder.
            this.DataSource = JobApplication.Business.JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
          }

          // Runs after every data-producing path, so new rows always sit in front of the fetched
          // records.
          AddNewRecords();
          
                                                }             
        catch (Exception ex) 
        {
          // Rethrows with the inner message appended to the outer one; the new exception's inner
          // exception is the caught exception's inner one, not the caught exception itself, and is
          // null when there was none.
          string errorMessage = ex.Message;
          if (ex.InnerException != null)
            errorMessage += " InnerException: " + ex.InnerException.Message;

          throw new Exception(errorMessage, ex.InnerException);                            
        }
      }

      public override void DataBind()
      {
        base.DataBind();

        // Nothing is bound until LoadData has set a data source.
        if (this.DataSource == null)
          return;

        // Runs before the rows bind, so the page receives the department values of all records of
        // this page in a single call.
        this.PreFetchForeignKeyValues();

        

        this.BindPaginationControls();

        // Populate the repeater control with the records
        System.Web.UI.WebControls.Repeater rep = ((System.Web.UI.WebControls.Repeater)(Control)this.FindControl("JobOpeningsTableControlRepeater"));

        // Without the repeater nothing is rendered and the header setters below are not reached.
        if (rep == null)
          return;

        rep.DataSource = this.DataSource;
        rep.DataBind();
        
        // Rows are matched to records by position: repeater item i gets DataSource[i] and, when
        // present, UIData[i], which is why AddNewRecords prepends records and UI data together.
        int index = 0;
        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
        {
          // Loop through all rows in the table, set its DataSource and call DataBind().
          JobOpeningsTableControlRow recControl = ((JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow")));
          recControl.DataSource = this.DataSource[index];
          if (UIData.Count > index)
            recControl.PreviousUIData = UIData[index];
          recControl.DataBind();          
          // Rows pending deferred deletion stay bound but hidden, so SaveData can still find and
          // delete them.
          recControl.Visible = !this.InDeletedRecordIds(recControl);
          index += 1;
        }
        // The header setters and SetFormulaControls are empty hooks called after all rows are
        // bound.
        this.SetDepartmentIDLabel1();
        this.SetDescriptionLabel();
        this.SetExpirationDateLabel();
        this.SetOpenDateLabel1();
        this.SetFormulaControls();
      }

      public virtual void SetFormulaControls()
      {
      }

      

      public void PreFetchForeignKeyValues() {
        if (this.DataSource == null)
          return;
        
        this.Page.PregetDfkaRecords(JobApplication.Business.BaseJobOpeningsTable.DepartmentID, this.DataSource);
      }

        

      public virtual void RegisterPostback() 
      {

                
      }
      

      /// <summary>
      /// Evaluates the formula with a fresh FormulaEvaluator bound to this control and the given
      /// record; a null result becomes an empty string, otherwise the result goes through
      /// BaseFormulaUtils.Format when a format is given, or ToString when format is null.
      /// </summary>
      public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
      {
        FormulaEvaluator evaluator = new FormulaEvaluator();
        evaluator.DataSource = dataSourceForEvaluate;
        evaluator.CallingControl = this;
        object result = evaluator.Evaluate(formula);
        if (result == null)
          return "";
        if (format != null)
          return JobApplication.Data.BaseFormulaUtils.Format(result, format);
        else
          return result.ToString();
      }

      /// <summary>
      /// Evaluates with no record and no format, so the result is converted with ToString.
      /// </summary>
      public virtual string EvaluateFormula(string formula)
      {
        return EvaluateFormula(formula, null, null);     
      }
      
      /// <summary>
      /// Evaluates against the given record without a format.
      /// </summary>
      public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
      {
        return EvaluateFormula(formula, dataSourceForEvaluate, null);     
      }
      
    
      /// <summary>
      /// Requires CurrentSortOrder to be non-null, since Reset is called on it before it is
      /// replaced by the session value or a default OrderBy(true, true); paging returns to the
      /// first page while PageSize is kept.
      /// </summary>
      public virtual void ResetControl()

      {
          this.CurrentSortOrder.Reset();


        if (this.InSession(this, "Order_By"))
          this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
          this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
    this.PageIndex = 0;
      }

            protected virtual void BindPaginationControls()
            {
      }

      public virtual void SaveData() 
      {
        // Rows pending deferred deletion are deleted and other visible rows save themselves;
        // hidden rows not in the list, such as new rows hidden by deferred deletion, are neither
        // saved nor deleted. The loops rely on the repeater existing, since GetRecordControls
        // returns null otherwise.
        foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
        {
          if (this.InDeletedRecordIds(recCtl)) {
            recCtl.Delete();
          } else if (recCtl.Visible) {
            recCtl.SaveData();
          }
        }

        // Setting both flags makes PreRender reload from the database and makes AddNewRecords drop
        // unsaved new rows instead of carrying them over.
        this.DataChanged = true;
        this.ResetData = true;
        foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
        {
          // After saving, no row counts as new, so a later deferred delete records its id.
          recCtl.IsNewRecord = false;
        }

        // Cleared so already-deleted ids no longer hide rows after the reload.
        this.DeletedRecordIds = null;
      }
      

      /// <summary>
      /// Returns the live CurrentSortOrder object, so changes made by the sort click handlers apply
      /// to the next query directly.
      /// </summary>
      public virtual BaseClasses.Data.OrderBy CreateOrderBy()
      {
        return this.CurrentSortOrder;
      }   
      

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

    

      public virtual BaseClasses.Data.WhereClause CreateWhereClause()
      {
        // Clears InnerFilter on the shared JobOpeningsTable.Instance first, so no filter set there
        // by earlier code is combined with this query.
        JobApplication.Business.JobOpeningsTable.Instance.InnerFilter = null;
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
        // Compose the WHERE clause.
                  BaseClasses.Data.KeyValue selectedKeyValue = new BaseClasses.Data.KeyValue();
            
          
          BaseClasses.Data.KeyValue whereClauseKeyValue = null;
          

            whereClauseKeyValue = null;
            whereClauseKeyValue = null;
                              // The master is the nearest enclosing PositionsTableControlRow;
                              // openings are kept whose JobPosition equals that row's ID0, and the
                              // same column and value go into selectedKeyValue.
                              PositionsTableControlRow masterControl = BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControlRow") as PositionsTableControlRow;
            if (masterControl != null && masterControl.GetRecord() != null)
            {
              wc.iAND(JobApplication.Business.BaseJobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, masterControl.GetRecord().ID0.ToString());
              selectedKeyValue.AddElement(JobApplication.Business.BaseJobOpeningsTable.JobPosition.InternalName, masterControl.GetRecord().ID0.ToString());
            }
            else
            {
              // Without a master row or record, RunQuery false tells LoadData to skip querying;
              // the session key below is then left unchanged.
              wc.RunQuery = false;
              return wc;
            }
                    

        // The XML key saved here is what the four-argument CreateWhereClause reads back.
        System.Web.HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] = selectedKeyValue.ToXmlString();
        return wc;
      }

      /// <summary>
      /// Rebuilds the master filter from the session key saved by the parameterless overload; the
      /// search text, search-control and type-ahead arguments do not shape this clause. A missing,
      /// non-string or non-XML session value gives a clause with no conditions.
      /// </summary>
      public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
      {
        JobApplication.Business.JobOpeningsTable.Instance.InnerFilter = null;
        BaseClasses.Data.WhereClause wc = new BaseClasses.Data.WhereClause();
        // Create the where clause
        
          string appRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
          
        object whereClauseObj = System.Web.HttpContext.Current.Session["JobOpeningsTableControlWhereClause"];
        if (whereClauseObj != null && whereClauseObj is string && BaseClasses.Data.KeyValue.IsXmlKey((string)whereClauseObj)) {
          BaseClasses.Data.KeyValue whereClauseKeyValue = BaseClasses.Data.KeyValue.XmlToKey((string)whereClauseObj);
          if (whereClauseKeyValue != null) {
            if (whereClauseKeyValue.ContainsColumn(JobApplication.Business.BaseJobOpeningsTable.JobPosition)) {
               wc.iAND(JobApplication.Business.BaseJobOpeningsTable.JobPosition, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, whereClauseKeyValue.GetColumnValue(JobApplication.Business.BaseJobOpeningsTable.JobPosition).ToString());
            }
          }
        }
          
        return wc;
      }

#region "Per Row Functions"
      /// <summary>
      /// Decides whether resultItem matches prefixText under the search mode in
      /// autoTypeAheadSearch, shapes a display string of about columnLength characters around the
      /// match according to AutoTypeAheadDisplayFoundText, and adds it to resultList in quotes.
      /// </summary>
      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
      {
        // Starting point: position of prefixText in resultItem, compared in upper case under the
        // current culture, or -1 when absent.
        int matchIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
        string newSuggestion = null;
        bool foundWordMatch = false;
        bool addedToList = false;

        // In word-start mode a match inside a word does not count; AutoTypeAheadWordSeparators is
        // inserted as a raw regex fragment before the escaped prefix, so callers pass a pattern,
        // and a hit moves matchIndex to the separator in front of the prefix.
        if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchIndex != 0)
        {
          System.Text.RegularExpressions.Regex doubleCheck = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (doubleCheck.IsMatch(resultItem))
          {
            matchIndex = doubleCheck.Match(resultItem).Index;
            foundWordMatch = true;
          }
          // If the character at matchIndex is not a space, the second pattern moves matchIndex
          // back over the preceding non-whitespace run to the start of that token.
          if (!" ".Equals(resultItem[matchIndex].ToString()))
          {
            System.Text.RegularExpressions.Regex doubleCheck2 = new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (doubleCheck2.IsMatch(resultItem))
            {
              matchIndex = doubleCheck2.Match(resultItem).Index;
              foundWordMatch = true;
            }
          }
        }
        // The item is accepted when the prefix starts it, when a word match was found, or in
        // anywhere-in-string mode; otherwise the method returns false without touching resultList.
        if (matchIndex == 0 || foundWordMatch || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
          if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
          {
            // In anywhere-in-string mode this moves matchIndex back to the start of the
            // whitespace-free run that contains the prefix.
            System.Text.RegularExpressions.Regex doubleCheck = new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && doubleCheck.IsMatch(resultItem))
            {
              matchIndex = doubleCheck.Match(resultItem).Index;
              foundWordMatch = true;
            }
            // With columnLength 20, a 50-character item and a match at 10, the text is too long,
            // so the result is "..." plus 14 characters plus "...", 20 in all; a match at 0 gives
            // the first 17 characters plus "...".
            if (resultItem.Length - matchIndex <= columnLength)
            {
              if (matchIndex == 0)
              {
                newSuggestion = resultItem;
              }
              else
              {
                newSuggestion = "..." + resultItem.Substring(matchIndex, resultItem.Length - matchIndex);
              }
            }
            else
            {
              if (matchIndex == 0)
              {
                newSuggestion = resultItem.Substring(matchIndex, columnLength - 3) + "...";
              }
              else
              {
                newSuggestion = "..." + resultItem.Substring(matchIndex, columnLength - 6) + "...";
              }
            }
          }
          else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
          {
            // Centers the match in a window of columnLength: with columnLength 20, a 50-character
            // item and a match at 30, no edge case applies, so characters 20 to 39 are shown
            // between two "..." markers; a match within the last 10 characters shows the final 20
            // instead.
            int columnLengthHalf = columnLength / 2;
            if (resultItem.Length <= columnLength)
            {
              newSuggestion = resultItem;
            }
            else if (matchIndex + prefixText.Length == columnLength)
            {
              newSuggestion = resultItem.Substring(0, columnLength) + "...";
            }
            else if (resultItem.Length - matchIndex < columnLengthHalf)
            {
              newSuggestion = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
            }
            else if (matchIndex <= columnLengthHalf)
            {
              newSuggestion = resultItem.Substring(0, columnLength) + "...";
            }
            else
            {
              newSuggestion = "..." + resultItem.Substring(matchIndex - columnLengthHalf, columnLength) + "...";
            }
          }
          else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
          {
            // Shows text ending at the first whitespace after the matched prefix: matchEnd is the
            // end of the prefix occurrence found from matchIndex, or matchIndex + 1 if none is
            // found, and matchIndex becomes that whitespace position or the item length.
            System.Text.RegularExpressions.Regex doubleCheck = new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int matchEnd = resultItem.IndexOf(prefixText, Math.Max(matchIndex, 0), StringComparison.CurrentCultureIgnoreCase);
            matchEnd = (matchEnd < 0) ? matchIndex + 1 : matchEnd + prefixText.Length;
            if (doubleCheck.IsMatch(resultItem, matchEnd))
            {
              matchIndex = doubleCheck.Match(resultItem, matchEnd).Index;
            }
            else
            {
              matchIndex = resultItem.Length;
            }
            if (matchIndex > resultItem.Length)
            {
              matchIndex = resultItem.Length;
            }
            // With columnLength 20 and a 50-character item, a cut point of 15 shows the first 15
            // characters followed by "...", while a cut point of 35 shows "..." plus the 14
            // characters before it plus "...".
            if (matchIndex <= columnLength)
            {
              if (matchIndex == resultItem.Length)
              {
                newSuggestion = resultItem.Substring(0, matchIndex);
              }
              else
              {
                newSuggestion = resultItem.Substring(0, matchIndex) + "...";
              }
            }
            else
            {
              if (matchIndex == resultItem.Length)
              {
                newSuggestion = "..." + resultItem.Substring(matchIndex - (columnLength - 3), columnLength - 3);
              }
              else
              {
                newSuggestion = "..." + resultItem.Substring(matchIndex - (columnLength - 6), columnLength - 6) + "...";
              }
            }
          }
          // The suggestion is then trimmed to the line holding the prefix: text from the first
          // line break at or after the prefix is dropped, keeping a trailing "..." if there was
          // one.
          int newPrefixIndex = newSuggestion.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
          System.Text.RegularExpressions.Regex returnFind = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          int endOfGoodDataIndex = -1;
          if (returnFind.IsMatch(newSuggestion, newPrefixIndex))
          {
            endOfGoodDataIndex = returnFind.Match(newSuggestion, newPrefixIndex).Index;
          }
          if (endOfGoodDataIndex > -1)
          {
            if (newSuggestion.EndsWith("..."))
            {
              newSuggestion = newSuggestion.Substring(0, endOfGoodDataIndex) + "...";
            }
            else
            {
              newSuggestion = newSuggestion.Substring(0, endOfGoodDataIndex);
            }
          }
          // RightToLeft makes the search run leftward from the prefix position, finding the last
          // line break before it; everything up to and including that break is dropped, keeping a
          // leading "..." if there was one.
          System.Text.RegularExpressions.Regex returnFindRev = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
          int startOfGoodDataIndex = -1;
          if (returnFindRev.IsMatch(newSuggestion, newPrefixIndex))
          {
            startOfGoodDataIndex = returnFindRev.Match(newSuggestion, newPrefixIndex).Index;
          }
          if (startOfGoodDataIndex > -1)
          {
            if (newSuggestion.StartsWith("..."))
            {
              newSuggestion = "..." + newSuggestion.Substring(startOfGoodDataIndex + returnFindRev.Match(newSuggestion, newPrefixIndex).Length);
            }
            else
            {
              newSuggestion = newSuggestion.Substring(startOfGoodDataIndex + returnFindRev.Match(newSuggestion, newPrefixIndex).Length);
            }
          }
          // Suggestions are stored wrapped in double quotes and duplicates are skipped, so the
          // return value is true only when a new entry was added.
          if (newSuggestion != null && !resultList.Contains("\"" + newSuggestion + "\""))
          {
            resultList.Add("\"" + newSuggestion + "\"");
            addedToList = true;
          }
        }
        return addedToList;
      }

        
#endregion
        
 

      protected virtual void GetPageSize()
      {
      }

      /// <summary>
      /// Prepends new rows to DataSource and their UI data to UIData in matching order. Unless
      /// ResetData is set, visible rows still marked new are rebuilt from their input fields so
      /// unsaved entries survive a reload; then AddNewRecord blank records are inserted in front of
      /// them.
      /// </summary>
      protected virtual void AddNewRecords()
      {
        System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();
        System.Collections.Generic.List<System.Collections.Hashtable> newUds = new System.Collections.Generic.List<System.Collections.Hashtable>();

        // Loop though all the record controls and if the record control
        // does not have a unique record id set, then create a record
        // and add to the list.
        if (!this.ResetData)
        {
          System.Web.UI.WebControls.Repeater rep = ((System.Web.UI.WebControls.Repeater)(Control)this.FindControl("JobOpeningsTableControlRepeater"));

          if (rep == null)
            return;
            
          foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
          {
            JobOpeningsTableControlRow recControl = ((JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow")));

            // Hidden new rows, such as those removed by deferred deletion, are not carried over.
            if (recControl.Visible && recControl.IsNewRecord) {
              JobApplication.Business.JobOpeningsRecord rec = new JobApplication.Business.JobOpeningsRecord();

              

                    
              // Only fields with text are parsed into the new record, each into its own column;
              // the others are left unset by Parse.
              if (recControl.DepartmentID.Text != "") {
                rec.Parse(recControl.DepartmentID.Text, JobApplication.Business.BaseJobOpeningsTable.DepartmentID);
              }
              if (recControl.Description.Text != "") {
                rec.Parse(recControl.Description.Text, JobApplication.Business.BaseJobOpeningsTable.Description);
              }
              if (recControl.ExpirationDate.Text != "") {
                rec.Parse(recControl.ExpirationDate.Text, JobApplication.Business.BaseJobOpeningsTable.ExpirationDate);
              }
              if (recControl.OpenDate.Text != "") {
                rec.Parse(recControl.OpenDate.Text, JobApplication.Business.BaseJobOpeningsTable.OpenDate);
              }
              
              newUds.Add(recControl.PreservedUIData());
              
              newRecordList.Add(rec);
            }
          }            
        }
        

        // Add any new record to the list.
        for (int i = 1; i <= this.AddNewRecord; i++) {
          // Each blank record is paired with an empty Hashtable so UIData stays index-aligned with
          // DataSource; with AddNewRecord 2 and one carried-over row the order becomes blank,
          // blank, carried row, then the fetched records.
          newRecordList.Insert(0, new JobApplication.Business.JobOpeningsRecord());                    
          newUds.Insert(0, new System.Collections.Hashtable());                    
        }
        // Reset so a request for blank rows is honoured only once.
        this.AddNewRecord = 0;
              

        // Finally , Add any new records to the DataSource.      
        if (newRecordList.Count > 0)
        {
          // Requires DataSource to be non-null, as ArrayList's collection constructor throws on
          // null; LoadData sets it on every path before calling this.
          System.Collections.ArrayList existingList = new System.Collections.ArrayList(this.DataSource);
          existingList.InsertRange(0, newRecordList);
          Type t = typeof(JobApplication.Business.JobOpeningsRecord);
          DataSource = (JobApplication.Business.JobOpeningsRecord[]) (existingList.ToArray(t));          
        }
        if (newUds.Count > 0) {
            UIData.InsertRange(0, newUds);
        }
      }
        

      /// <summary>
      /// Appends the row's id in brackets, comma separated, for example "[3],[17]"; new rows have
      /// no saved record and are ignored. Adding the same row twice stores it twice, which the
      /// lookup tolerates.
      /// </summary>
      public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
      {
        if (rec.IsNewRecord) {
          return;
        }

        if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
          this.DeletedRecordIds += ",";
        }

        this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
      }

      /// <summary>
      /// Brackets make the substring test match whole ids: "[1]" is not found inside "[11]".
      /// </summary>
      protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
      {
        if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
          return false;
        }

        return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
      }

      // Property for Deletion.
      private string _DeletedRecordIds;
      /// <summary>
      /// Persisted across requests by the session and view-state overrides, and cleared by SaveData
      /// once the deletions are done.
      /// </summary>
      public string DeletedRecordIds
      {
        get {
          return this._DeletedRecordIds;
        }
        set {
          this._DeletedRecordIds = value;
        }
      }

      


  
      
      
      public virtual void SetDepartmentIDLabel1()
      {
        
      }
  
      
  
      
      
      public virtual void SetDescriptionLabel()
      {
        
      }
  
      
  
      
      
      public virtual void SetExpirationDateLabel()
      {
        
      }
  
      
  
      
      
      public virtual void SetOpenDateLabel1()
      {
        
      }
  
      
      
      /// <summary>
      /// Reloading happens late, after postback events such as sort clicks and saves have set
      /// DataChanged or ResetData. EndTransaction sits in finally so it runs even after a failure,
      /// and errors are shown as a script alert instead of propagating.
      /// </summary>
      protected virtual void Control_PreRender(object sender, System.EventArgs e)
      {
        try
        {
          BaseClasses.Utils.DbUtils.StartTransaction();

          this.RegisterPostback();

          // Rows are not reloaded when the page already reports an error, or when nothing marked
          // the data as changed, so the existing row controls and their input are kept.
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
          {
            this.LoadData();
            this.DataBind();
          }
        }
        catch (Exception ex)
        {
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          BaseClasses.Utils.DbUtils.EndTransaction();
        }
      }

      /// <summary>
      /// Writes the four keys that ClearControlsFromSession removes; the sort order is skipped when
      /// it is null.
      /// </summary>
      protected override void SaveControlsToSession()
      {
        base.SaveControlsToSession();

        if (this.CurrentSortOrder != null)
          this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
                          this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
        
        this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
      }
      
      protected void SaveControlsToSession_Ajax()
      {
        System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
      
      }

      protected override void ClearControlsFromSession()
      {
        base.ClearControlsFromSession();

        this.RemoveFromSession(this, "Order_By");
                RemoveFromSession(this, "Page_Index");
        RemoveFromSession(this, "Page_Size");
        
        RemoveFromSession(this, "DeletedRecordIds");
      }

      /// <summary>
      /// On postback this runs after Init, so these values replace any restored from session there.
      /// An empty or missing order string falls back to OrderBy(true, true), and paging values stay
      /// as they were when absent.
      /// </summary>
      protected override void LoadViewState(object savedState)
      {
        base.LoadViewState(savedState);

        string orderByStr = (string)ViewState["JobOpeningsTableControl_OrderBy"];
        if (orderByStr != null && orderByStr.Length > 0)
          this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
        else
          this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);

                    
        if (ViewState["Page_Index"] != null)
          this.PageIndex = ((int)(ViewState["Page_Index"]));
        if (ViewState["Page_Size"] != null)
          this.PageSize = ((int)(ViewState["Page_Size"]));      
        this.DeletedRecordIds = ((string)(ViewState["DeletedRecordIds"]));
      }

      /// <summary>
      /// Entries are written before base.SaveViewState so they are included in the state it
      /// returns; the keys match those read in LoadViewState.
      /// </summary>
      protected override object SaveViewState()
      {
        if (this.CurrentSortOrder != null)
          ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

                            ViewState["Page_Index"] = this.PageIndex;
        ViewState["Page_Size"] = this.PageSize;
        ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
        return base.SaveViewState();
      }

      /// <summary>
      /// Clicking a column that is not in the sort replaces the whole sort with that column
      /// ascending; clicking it again keeps the order and calls Reverse on its existing item.
      /// DataChanged makes PreRender reload with the new order.
      /// </summary>
      public virtual void DepartmentIDLabel1_Click(object sender, EventArgs args)
      {
        BaseClasses.Data.OrderByItem sd;
        sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseJobOpeningsTable.DepartmentID);
        if (sd == null) {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(JobApplication.Business.BaseJobOpeningsTable.DepartmentID, BaseClasses.Data.OrderByItem.OrderDir.Asc);
        } else {
          sd.Reverse();
        }

        this.DataChanged = true;
      }
        
      /// <summary>
      /// Same pattern as DepartmentIDLabel1_Click, applied to the ExpirationDate column.
      /// </summary>
      public virtual void ExpirationDateLabel_Click(object sender, EventArgs args)
      {
        BaseClasses.Data.OrderByItem sd;
        sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate);
        if (sd == null) {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate, BaseClasses.Data.OrderByItem.OrderDir.Asc);
        } else {
          sd.Reverse();
        }

        this.DataChanged = true;
      }
        
      /// <summary>
      /// Same pattern as DepartmentIDLabel1_Click, applied to the OpenDate column.
      /// </summary>
      public virtual void OpenDateLabel1_Click(object sender, EventArgs args)
      {
        BaseClasses.Data.OrderByItem sd;
        sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseJobOpeningsTable.OpenDate);
        if (sd == null) {
          this.CurrentSortOrder.Reset();
          this.CurrentSortOrder.Add(JobApplication.Business.BaseJobOpeningsTable.OpenDate, BaseClasses.Data.OrderByItem.OrderDir.Asc);
        } else {
          sd.Reverse();
        }

        this.DataChanged = true;
      }
/// <summary>
/// Preserved row input, index-aligned with DataSource; DataBind hands UIData[i] to row i only when
/// that entry exists.
/// </summary>
public  System.Collections.Generic.List<System.Collections.Hashtable> UIData
  {
    get{
      return this._UIData;
    }
    set{
      this._UIData = value;
    }
  }
      private int _PageSize;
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
    
              
      private int _PageIndex;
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
    
              
      private int _TotalRecords;
      /// <summary>
      /// Setting it recomputes TotalPages as the ceiling of value divided by PageSize, so 25
      /// records at 10 per page give 3, but only when PageSize is positive; otherwise TotalPages
      /// keeps its earlier value.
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
    
              
      private int _TotalPages;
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
    
  
    
    // Always display the last page.
    private bool _DisplayLastPage;
    /// <summary>
    /// When true, LoadData moves to the last page whenever TotalPages is positive and PageIndex is
    /// not negative.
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

              
      private bool _DataChanged;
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
      
      private bool _ResetData;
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
    
    private int _AddNewRecord;
    /// <summary>
    /// Number of blank rows AddNewRecords prepends on its next run, after which it is reset to 0.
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

    private BaseClasses.Data.OrderBy _CurrentSortOrder;
    /// <summary>
    /// Mutable sort description shared by CreateOrderBy and the sort handlers; it is restored from
    /// session or view state at the start of each request.
    /// </summary>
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

    
    // Data Source Control
    private JobApplication.Business.JobOpeningsRecord[] _DataSource;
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
    /// <summary>
    /// Resolved by id on every access through FindControlRecursively, so it is null when no such
    /// control exists.
    /// </summary>
    public System.Web.UI.WebControls.LinkButton DepartmentIDLabel1
    {
      get {
        return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentIDLabel1")));
      }
    }
    
          
            
    public System.Web.UI.WebControls.Literal DescriptionLabel
    {
      get {
        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DescriptionLabel")));
      }
    }
    
          
      
    public System.Web.UI.WebControls.LinkButton ExpirationDateLabel
    {
      get {
        return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpirationDateLabel")));
      }
    }
    
          
            
    public System.Web.UI.WebControls.LinkButton OpenDateLabel1
    {
      get {
        return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDateLabel1")));
      }
    }
    
          
    
    /// <summary>
    /// Delegates to the page's EvaluateExpressions, passing this control so its own overload below
    /// can supply the selected record.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
    
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      // When the URL parameters concern this control, the selected row's record fills them in. A
      // URL with "{" but no selected row throws the localized error, and since
      // GetSelectedRecordControl returns null here, that happens unless a subclass overrides it.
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
        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
      }
      return url;
    }

    public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
    {
  
      return null;
      
    }
    
    public virtual JobOpeningsTableControlRow[] GetSelectedRecordControls()
    {
  
      // Returns an empty array; Type.GetType with a name that is not assembly-qualified looks only
      // in the executing assembly and mscorlib, so the row type must live in this assembly.
      return new System.Collections.ArrayList().ToArray(Type.GetType("JobApplication.UI.Controls.ShowPositionsTableInSeparateRow.JobOpeningsTableControlRow")) as JobOpeningsTableControlRow[];
      
    }

    /// <summary>
    /// Deferred: non-new rows join DeletedRecordIds and every selected row is hidden until
    /// SaveData; immediate: each row deletes itself and both flags force a reload. With the
    /// GetSelectedRecordControls shown here the list is empty, so this throws the localized error
    /// unless a subclass overrides it.
    /// </summary>
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
      JobOpeningsTableControlRow[] recList = this.GetSelectedRecordControls();      
      if (recList.Length == 0) {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }

      foreach (JobOpeningsTableControlRow recCtl in recList)
      {
        if (deferDeletion) {
          if (!recCtl.IsNewRecord) {
            this.AddToDeletedRecordIds(recCtl);
          }
          recCtl.Visible = false;
        } else {
          recCtl.Delete();
          this.DataChanged = true;
          this.ResetData = true;
        }
      }
    }

    /// <summary>
    /// Returns the row controls in repeater order, which is also DataSource order, or null when the
    /// repeater is not found.
    /// </summary>
    public JobOpeningsTableControlRow[] GetRecordControls()
    {
      System.Collections.ArrayList recList = new System.Collections.ArrayList();
      System.Web.UI.WebControls.Repeater rep = ((System.Web.UI.WebControls.Repeater)(Control)this.FindControl("JobOpeningsTableControlRepeater"));

      if (rep == null)
        return null;
          
      foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
      {
        JobOpeningsTableControlRow recControl = ((JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow")));
        recList.Add(recControl);
      }

      return (JobOpeningsTableControlRow[])recList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowPositionsTableInSeparateRow.JobOpeningsTableControlRow"));
    }

        /// <summary>
        /// Hides Control.Page behind the application's page type; the cast throws
        /// InvalidCastException if the control sits on another kind of page.
        /// </summary>
        public JobApplication.UI.BaseApplicationPage Page
        {
            get {
                return ((JobApplication.UI.BaseApplicationPage)(base.Page));
            }
        }
}

#region Section 2: Do not modify

/// <summary>
/// Concrete subclass that adds nothing to the base; overrides of the base's virtual hooks belong
/// here.
/// </summary>
public class JobOpeningsTableControl : BaseJobOpeningsTableControl {
  public JobOpeningsTableControl(){}
}

#endregion
  
}
