#region "Imports"

using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.JobOpeningsWebReport
{
public class BaseJobOpeningsTableControl : BaseApplicationTableControl
{
        

      public BaseJobOpeningsTableControl()
      {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
      }
        
  
// To customize, override this method in JobOpeningsTableControl.
public virtual void SetFormulaControls()
{
}

#region "Helper Properties"
  

public System.Web.UI.WebControls.Literal DepartmentIDLabel1 {
  get {
    return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DepartmentIDLabel1");
  }
}

public System.Web.UI.WebControls.Literal DescriptionLabel {
  get {
    return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
  }
}

public System.Web.UI.WebControls.Literal ExpirationDateLabel {
  get {
    return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ExpirationDateLabel");
  }
}

public System.Web.UI.WebControls.Literal JobOpeningsTitle {
  get {
    return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "JobOpeningsTitle");
  }
}

public System.Web.UI.WebControls.Literal JobPositionLabel1 {
  get {
    return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "JobPositionLabel1");
  }
}

public System.Web.UI.WebControls.Label NumberOfApplicationsLabel {
  get {
    return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "NumberOfApplicationsLabel");
  }
}

public System.Web.UI.WebControls.Literal OpenDateLabel {
  get {
    return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "OpenDateLabel");
  }
}

public System.Web.UI.WebControls.Label StatusLabel {
  get {
    return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "StatusLabel");
  }
}
  
// To customize, override this method in JobOpeningsTableControl.
public virtual void SetDepartmentIDLabel1()
{
}
  
// To customize, override this method in JobOpeningsTableControl.
public virtual void SetDescriptionLabel()
{
}
  
// To customize, override this method in JobOpeningsTableControl.
public virtual void SetExpirationDateLabel()
{
}
  
// To customize, override this method in JobOpeningsTableControl.
public virtual void SetJobPositionLabel1()
{
}
  
// To customize, override this method in JobOpeningsTableControl.
public virtual void SetNumberOfApplicationsLabel()
{
}
  
// To customize, override this method in JobOpeningsTableControl.
public virtual void SetOpenDateLabel()
{
}
  
// To customize, override this method in JobOpeningsTableControl.
public virtual void SetStatusLabel()
{
}
#endregion

      
        // Previous UI data
    public List<Hashtable> UIData { 
        get { return _UIData; }
        set { _UIData = value; }
    }
    private List<Hashtable> _UIData = new List<Hashtable>();
   
     #region "Events"

      /// <summary>
      /// Sort order, page size and page index come back from session values saved by
      /// SaveControlsToSession, with 500 rows and page 0 as defaults; they are then cleared so they
      /// apply to one request only, and LoadViewState, which runs after Init on postback, can
      /// replace them.
      /// </summary>
      protected virtual void Control_Init(object sender, System.EventArgs e)
      {
        
        // Initialize sort order
        if (InSession(this, "Order_By")) {
          this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
        } else { 
          this.CurrentSortOrder = new OrderBy(true, true);
        }
        
        // Initialize Page Size
        this.PageSize = System.Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));
        
        // Initialize State
        this.PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
        
        ClearControlsFromSession();
                
      }

  
      protected virtual void Control_Load(object sender, System.EventArgs e)
      {
        
        // Since the control is not in the Web Form's viewstate, we have no other way but to save its state into session.
        SaveControlsToSession_Ajax();
      }
  
  
      public virtual void LoadData()
      {
        try {
          
          WhereClause wc = this.CreateWhereClause();
          
          // A where clause that says not to run the query yields an empty page that still receives
          // blank new-record rows.
          if (wc != null && wc.RunQuery == false)
          {
            // Initialize an empty array of records
            ArrayList al = new ArrayList(0);
            Type rt = typeof(JobOpeningsRecord);
            DataSource = (JobOpeningsRecord[])al.ToArray(rt);
          
            // Add new rows as needed for new records if this is the last page
            this.AddNewRecords();
              
            return;
          }
          
          // Create the OrderBy clause
          OrderBy orderBy = this.CreateOrderBy();
          
          // Get the pagesize
          GetPageSize();
      
          // Get the total number of records
          this.TotalRecords = BaseJobOpeningsTable.GetRecordCount(wc);
          
          // if pagesize is larger than the total number of records, force the page index to be zero.
          if (this.TotalPages <= 0 || this.PageIndex < 0) {
            this.PageIndex = 0;
          } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
            this.PageIndex = this.TotalPages - 1;
          }
          
          if (this.TotalRecords <= 0) { 
            // No records were found. 
            
            // Initialize an empty array of records
            ArrayList al = new ArrayList(0);
            Type rt = typeof(JobOpeningsRecord);
            DataSource = (JobOpeningsRecord[])al.ToArray(rt);
          
          } else if (this.AddNewRecord > 0) {
            // Get the current page of data
            ArrayList al = new ArrayList(0);
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
              if (! recCtl.IsNewRecord) {
                // Load the data source of each of the rows
                recCtl.DataSource = recCtl.GetRecord();
                recCtl.GetUIData();
                al.Add(recCtl.DataSource);
                UIData.Add(recCtl.PreservedUIData());
              }
            }
            Type rt = typeof(JobOpeningsRecord);
            DataSource = (JobOpeningsRecord[])al.ToArray(rt);
            
          }  else {
  
            // Get the records
            DataSource = BaseJobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
  
          }
          
          // Add new rows as needed for new records if this is the last page
          this.AddNewRecords();
            
        } catch (Exception ex) {
            // The rethrow keeps the messages of both levels but passes the inner exception, not
            // ex, as the cause, so the outer stack trace is lost.
            var message = ex.Message;
            if (ex.InnerException != null) {
                message += " InnerException: " + ex.InnerException.Message;
            }
            throw new Exception(message, ex.InnerException);
        }
      }
      
      /// <summary>
      /// Rows and UIData are matched by position, so UIData has to stay in the same order as
      /// DataSource, new rows first.
      /// </summary>
      public override void DataBind()
      {
        // DataBind can be called up to three times (on init, load, and prerender).  
        //   Must clear bindings here to prevent doubling of data in the bindings.
        base.DataBind();
  
        // Check to see if the data source is null (this is true when the page first loads).
        if (this.DataSource == null)
          return;
          
        this.PreFetchForeignKeyValues();
        
        this.BindPaginationControls();
        
        // Bind the repeater with the list of records to expand the UI.
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("JobOpeningsTableControlRepeater"));
        if (rep == null) {
          // This page does not contain the expected repeater. 
          // Presumably it has been redesigned without a repeater.
          return;
        }
        
        rep.DataSource = this.DataSource;
        rep.DataBind();
  
        int index = 0;
        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
        {
          // Loop through all rows in the table, set its DataSource and call DataBind().
          JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));
          // This assumes the repeater made exactly one item per DataSource entry and that each
          // item holds a JobOpeningsTableControlRow; if not, the cast or the index fails.
          recControl.DataSource = this.DataSource[index];
          
          if (this.UIData.Count > index) {
            recControl.PreviousUIData = this.UIData[index];
          }

          recControl.DataBind();
          // Rows queued for deferred deletion are still bound but hidden until SaveData deletes
          // them.
          recControl.Visible = !this.InDeletedRecordIds(recControl);
          index += 1;
        }
        
        this.SetDepartmentIDLabel1();
        this.SetDescriptionLabel();
        this.SetExpirationDateLabel();
        this.SetJobPositionLabel1();
        this.SetNumberOfApplicationsLabel();
        this.SetOpenDateLabel();
        this.SetStatusLabel();
        this.SetFormulaControls();

      }
      
      public void PreFetchForeignKeyValues() {
        if (this.DataSource == null) {return;}

        // Department and position records for the whole page are fetched ahead of time so the rows
        // do not each look up their own foreign-key display values.
        this.Page.PregetDfkaRecords(BaseJobOpeningsTable.DepartmentID, DataSource);
        this.Page.PregetDfkaRecords(BaseJobOpeningsTable.JobPosition, DataSource);
      }
    
      #endregion
    
      #region "Methods"
      
      public virtual void RegisterPostback()
      {
      }
  
      public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
      {
        FormulaEvaluator fe = new FormulaEvaluator();
        fe.DataSource = dataSourceForEvaluate;
        fe.CallingControl = this;
        object result = fe.Evaluate(formula);
        if (result == null) 
          return "";
        
        // Format if requested
        
        if (format != null)
        {
          return BaseFormulaUtils.Format(result, format);
        }
  
        return result.ToString();
      }
      
      public virtual string EvaluateFormula(string formula)
      {
        return this.EvaluateFormula(formula, null, null);
      }
  
      public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
      {
        return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
      }
      
      public virtual void ResetControl()
      {
        this.CurrentSortOrder.Reset();
        
        // Initialize sort order
        if (InSession(this, "Order_By")) {
          this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
        } else { 
          this.CurrentSortOrder = new OrderBy(true, true);
        }
        
        this.PageIndex = 0;
      }
      
        
      protected virtual void BindPaginationControls()
      {
      }
      
      /// <summary>
      /// Queued deletions take priority; hidden rows that are not queued are skipped. The flags set
      /// afterwards make PreRender reload from the database.
      /// </summary>
      public virtual void SaveData()
      {
        // Iterate through all TableControlRow controls on the page
        foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls()) {
        
          // If any TableControlRow is in the deleted list, then perform deletion
          if (InDeletedRecordIds(recCtl)) {
            recCtl.Delete();
          } else if (recCtl.Visible) {
            recCtl.SaveData();
          }
        }
        
        // Reset all the record control states and data sources
        this.DataChanged  = true;
        this.ResetData  = true;
        foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls()) {
            // A row left flagged as new after saving would be inserted again on the next save.
            recCtl.IsNewRecord = false; // must be reset after save for multi-save to work
        }
        // Deferred deletions are done, so the list is emptied to stop them running again.
        this.DeletedRecordIds = null;
        
      }
      #endregion

  
      public virtual OrderBy CreateOrderBy()
      {
        return this.CurrentSortOrder;
      }
        
      public String ParentSelectedKeyValue
      {
        get {
          return parentSelectedKeyValue;
        }
        set {
          parentSelectedKeyValue = value;
        }
      }
      
      private string parentSelectedKeyValue = null;
       
      public virtual WhereClause CreateWhereClause()
      {
        JobApplication.Business.JobOpeningsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        
        return wc;
      }
      
      
      public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators )
      {
        JobApplication.Business.JobOpeningsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // path is read but unused; this overload returns the same empty clause as the one without
        // arguments.
        string path = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
        return wc;
      }
   
        
      public virtual bool FormatSuggestions(string prefixText, string resultItem, 
                                            int columnLength, string AutoTypeAheadDisplayFoundText, 
                                            string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) {
        // foundAt is the case-insensitive index of prefixText in resultItem under the current
        // culture, or -1 when absent; the branches below may move it to a word start or a word end
        // before trimming.
        int foundAt = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
        string result = null;
        bool getNext = false;
        bool wordsStartingWithSearchString = false;
        System.Text.RegularExpressions.Regex rxNew;
        System.Text.RegularExpressions.Regex rxCurrent;
        
        //   Check if the column is not null and get the result string
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundAt != 0) {
          rxNew = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase) ;
          
          if (rxNew.IsMatch(resultItem)) {
            foundAt = rxNew.Match(resultItem).Index;
            wordsStartingWithSearchString = true;
          }
          
          // When foundAt is still -1 here, indexing resultItem throws, so this line relies on the
          // prefix occurring somewhere in resultItem.
          if (resultItem[foundAt].ToString() != " "){
            // The \S* prefix widens the match back to the start of the word that holds the
            // separator, so the suggestion is shown from that word onward.
            rxCurrent = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase) ;
            
            if (rxCurrent.IsMatch(resultItem)) {
              foundAt = rxCurrent.Match(resultItem).Index;
              wordsStartingWithSearchString = true;
            }
          }
        }
          
        // A suggestion is produced only for a match at the start, a match at a word start, or any
        // match in anywhere-in-string mode; otherwise result stays null and false is returned.
        if (foundAt == 0 || wordsStartingWithSearchString || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring" )) {
          // The search string is found, now see where exactly is the search string relative to other characters, according to that the search string will be made bold
          
          if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
            rxNew = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase) ;
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring" ) && rxNew.IsMatch(resultItem)){
              // If the search is for any place, then the start point will start at the begining of word
              foundAt = rxNew.Match(resultItem).Index;
              wordsStartingWithSearchString = true;
            }
              
            // Example with columnLength 20: a 50-character item matched at 40 leaves 10
            // characters, which fit, giving "..." plus the last 10; matched at 10 it leaves 40, so
            // 14 characters are shown between two "..." markers, keeping the total at 20.
            if (resultItem.Length - foundAt <= columnLength) {
              // There is enought characters at the right of the search string to show, so show them
              if (foundAt == 0) {
                result = resultItem;
              } else {
                result = "..." + resultItem.Substring(foundAt, resultItem.Length -  foundAt);
              }
            } else {
              // There isn't enought characters to show at the right of the search string so show only some characters
              if (foundAt == 0) {
                // The 3 or 6 subtracted here makes room for one or two "..." markers so the text
                // stays within columnLength characters; columnLength below 6 makes the Substring
                // length negative and throws.
                result = resultItem.Substring(foundAt, columnLength - 3) + "...";
              } else {
                result = "..." + resultItem.Substring(foundAt, columnLength - 6) + "...";
              }
            }
          } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
              // In this case the string will be in the middle, if it is possible (there are enought characters so the string can be in the middle)
              int middle = columnLength / 2;
              
              if (resultItem.Length <= columnLength) {
                result = resultItem;
              } else if (foundAt + prefixText.Length == columnLength) {
                // Substring's second argument is a length and not an end index, so this call and
                // the one two branches down pass columnLength as the length of the shown window.
                result = resultItem.Substring(0, columnLength) + "...";
              } else if (resultItem.Length - foundAt < middle) {
                result = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
              } else if(foundAt <= middle) {
                result = resultItem.Substring(0, columnLength) + "...";
              } else {
                result = "..." + resultItem.Substring(foundAt - middle, columnLength) + "...";
              }
            } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
              // In this case the string will be at the end of the string to show
              rxNew = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              // The search starts at the end of the match, so the match itself is skipped and
              // foundAt moves to the next whitespace, which is the end of the matched word, or to
              // the item's end when there is none.
              int matchEnd = resultItem.IndexOf(prefixText, Math.Max(foundAt, 0), StringComparison.CurrentCultureIgnoreCase);
              matchEnd = (matchEnd < 0) ? foundAt + 1 : matchEnd + prefixText.Length;
              if(rxNew.IsMatch(resultItem, matchEnd)) {
                foundAt = rxNew.Match(resultItem, matchEnd).Index;
              } else {
                foundAt = resultItem.Length;
              }
              if (foundAt > resultItem.Length) {
                foundAt = resultItem.Length;
              }
              if (foundAt <= columnLength) {
                if (foundAt == resultItem.Length) {
                  result = resultItem.Substring(0, foundAt);
                } else {
                  result = resultItem.Substring(0, foundAt) + "...";
                }
              } else {
                if (foundAt == resultItem.Length) {
                  // The window ends at the end of the matched word, so the shown text finishes
                  // with the match; example: a word ending at 40 with columnLength 20 shows
                  // characters 26 to 39 between two markers.
                  result = "..." + resultItem.Substring(foundAt - (columnLength - 3), columnLength - 3);
                } else {
                  result = "..." + resultItem.Substring(foundAt - (columnLength - 6), columnLength - 6) + "...";
                }
              }
            }
         
          // foundAt is recomputed against the trimmed result because the leading "..." and any cut
          // shift every index; the line-break handling below relies on this position.
          foundAt = result.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
          
          // If the the search string found at the end of a line then remove the string from the end of the line
          System.Text.RegularExpressions.Regex rxEndOfLine = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase) ;
          int newLineIndex = -1;
          // If the prefix is missing from the trimmed result, foundAt is -1 and this call throws,
          // so the trimming above must keep the match inside the window.
          if (rxEndOfLine.IsMatch(result, foundAt)) {
            newLineIndex = rxEndOfLine.Match(result, foundAt).Index;
          }
          // The text is cut at the first line break after the match so a suggestion never spans
          // two lines; a trailing "..." is put back if it was there before.
          if (newLineIndex > -1){
            if (result.EndsWith("...")) {
              result = result.Substring(0, newLineIndex) + "..." ;
            } else {
              result = result.Substring(0, newLineIndex);
            }
          }
          // If the the search string found at begining of a line then remove the string from the line
          System.Text.RegularExpressions.Regex rxNewLine = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft)  ;
          int endOfLine = -1;
           if (rxNewLine.IsMatch(result, foundAt)) {
            endOfLine = rxNewLine.Match(result, foundAt).Index;
          }
          if (endOfLine > -1) {
            if (result.StartsWith("...")) {
              result = "..." + result.Substring(endOfLine + rxNewLine.Match(result, foundAt).Length);
            } else {
              result = result.Substring(endOfLine + rxNewLine.Match(result, foundAt).Length);
            }
          }
          // Quoted text is what gets stored, so the duplicate check compares the quoted text; true
          // is returned whenever a suggestion was added.
          if (result != null && !resultList.Contains("\"" + result + "\"")) {
            resultList.Add("\"" + result + "\"");
            getNext = true;
          }
        }
        return getNext;
      }
      
      protected virtual void GetPageSize()
      {
        
      }
  
      
      protected virtual void AddNewRecords()
      {
        ArrayList newRecordList = new ArrayList();
        List<Hashtable> newUIDataList = new List<Hashtable>();
        // When ResetData is set, typed-in new rows are dropped and only the AddNewRecord blank
        // rows are added.
        if (!this.ResetData) {
        
        // Loop though all the record controls and if the record control
        //   does not have a record associated with it, add it.
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("JobOpeningsTableControlRepeater"));
        if (rep == null) {
          // This page does not contain the expected repeater. 
          // Presumably it has been redesigned without a repeater.
          return;
        }
        
        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
        {
          // Loop through all rows in the table, set its DataSource and call DataBind().
          JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));
          // Check if the control is marked as a new record and that the control is visible; rows can be hidden because of a filter on the page
          if (recControl.Visible && recControl.IsNewRecord) {
            // This is a new record row, which means we need to create a new record if data was entered into this record control's inputs
            JobOpeningsRecord rec = new JobOpeningsRecord();
            
            
            // Only fields with text are parsed, so empty inputs keep the new record's defaults.
            if (recControl.DepartmentID.Text != "") {
              rec.Parse(recControl.DepartmentID.Text, BaseJobOpeningsTable.DepartmentID);
            }
            if (recControl.Description.Text != "") {
              rec.Parse(recControl.Description.Text, BaseJobOpeningsTable.Description);
            }
            if (recControl.ExpirationDate.Text != "") {
              rec.Parse(recControl.ExpirationDate.Text, BaseJobOpeningsTable.ExpirationDate);
            }
            if (recControl.JobPosition.Text != "") {
              rec.Parse(recControl.JobPosition.Text, BaseJobOpeningsTable.JobPosition);
            }
            if (recControl.OpenDate.Text != "") {
              rec.Parse(recControl.OpenDate.Text, BaseJobOpeningsTable.OpenDate);
            }

            // Collect UIData before databind
            newUIDataList.Add(recControl.PreservedUIData());
            
            newRecordList.Add(rec);
          }
        }
        }

        // Add any new record rows as neccessary to meet the AddNewRecords requirement.
        for (int newRecords = 1; newRecords <= this.AddNewRecord; newRecords++) {
          newRecordList.Insert(0, new JobOpeningsRecord()); // This record will automatically be in edit mode because it does not exist in the datastore
          newUIDataList.Insert(0, new Hashtable());
        }
        this.AddNewRecord = 0;
        
        // Finally, add any new records to the DataSource.
        {
          if (newRecordList.Count > 0) {
            // New records go in front of the current page's records, matching the UIData insert
            // below.
            ArrayList finalList = new ArrayList(this.DataSource);
            finalList.InsertRange(0, newRecordList);
            Type rt = typeof(JobOpeningsRecord);
            this.DataSource = (JobOpeningsRecord[])finalList.ToArray(rt); // This will force the re-databind of the repeater
          }
          if (newUIDataList.Count > 0) {
            // Maintain a sync'd list of UIData
            UIData.InsertRange(0, newUIDataList);
          }
        }
      }

      // Deleted row ids encoded into a comma-separated string

      public string DeletedRecordIds {
        set
        {
          _DeletedRecordIds = value;
        }
        get
        {
          return _DeletedRecordIds;
        }
      }
      
      public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
      {     
        // New rows have no stored record, so nothing is queued for them.
        if (rec.IsNewRecord) { return; }

        if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
          this.DeletedRecordIds += ",";
        }

        // Each id is wrapped in brackets so that the contains test in InDeletedRecordIds matches
        // whole ids only, e.g. "[12]" never matches inside "[112]".
        this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
      }

      protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
      {
        if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
          return false;
        }

        return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
      }
      
      private string _DeletedRecordIds;
      
      /// <summary>
      /// Data is reloaded only on refresh, change or reset and never after a page error, so entered
      /// values and error messages stay on screen; any failure becomes a script alert, and the
      /// transaction is always ended.
      /// </summary>
      protected virtual void Control_PreRender(object sender, System.EventArgs e)
      {
        try {
          DbUtils.StartTransaction();
          this.RegisterPostback();
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
            this.LoadData();
            this.DataBind();
          }
        } catch (Exception ex) {
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }
      
      protected override void SaveControlsToSession()
      {
        // Call the base class to save basic controls data to Session.
        base.SaveControlsToSession();
        
        // Save column sorting and pagination info to Session.
        if (this.CurrentSortOrder != null)
          this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
        this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
        // Save misc viewstate to session.
        this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        
      }
      
        
      
      protected void SaveControlsToSession_Ajax() 
      {
        string path =  Page.AppRelativeVirtualPath;
        HttpContext.Current.Session["AppRelativeVirtualPath"] = path;
      }
         
   
      
      protected override void ClearControlsFromSession()
      {
        // Call the base class to clear basic controls data from Session.
        base.ClearControlsFromSession();
        
        // Clear column sorting and pagination info from Session.
        this.RemoveFromSession(this, "Order_By");
        this.RemoveFromSession(this, "Page_Index");
        this.RemoveFromSession(this, "Page_Size");

        // Clear misc viewstate from session.
        this.RemoveFromSession(this, "DeletedRecordIds");

      }
      
      protected override void LoadViewState(object savedState)
      {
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
  
        this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
        

      }

      protected override object SaveViewState()
      {
        if (this.CurrentSortOrder != null) {
          this.ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        }
        this.ViewState["Page_Index"] = this.PageIndex;
        this.ViewState["Page_Size"] = this.PageSize;

        this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

        return (base.SaveViewState());
      }


      protected int _PageSize;
      protected int _PageIndex;
      protected int _TotalRecords;
      protected int _TotalPages;
      protected bool _DisplayLastPage;
      protected bool _DataChanged;
      protected bool _ResetData;
      protected int _AddNewRecord;
      protected OrderBy _CurrentSortOrder;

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
          // TotalPages is set only when PageSize is above 0; e.g. 1001 records at 500 per page
          // gives 3 pages. Set PageSize before TotalRecords.
          if (this.PageSize > 0)
            this.TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)));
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

      protected JobOpeningsRecord[] _DataSource = null;
      public JobOpeningsRecord[] DataSource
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

      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
      }

      public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
      {
        bool needSelected = AreAnyUrlParametersForMe(url, arg);
        if (needSelected) {
          JobOpeningsTableControlRow selectedRecordControl = this.GetSelectedRecordControl();
          // Without a selected row, only a url containing "{" is an error; a url without
          // expressions still goes on with a null record.
          if (selectedRecordControl == null && url.IndexOf("{") >= 0) {
            // There is no selected row, yet the url contains an expression.  This is an error
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
          }
          
          JobOpeningsRecord rec = null;
          if (selectedRecordControl != null) {
            rec = selectedRecordControl.GetRecord();
          }
          return EvaluateExpressions(url, arg, rec, bEncrypt);
        }
        return url;
      }

      public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
      {

        return null;
 
      }

      public virtual JobOpeningsTableControlRow[] GetSelectedRecordControls()
      {
      
        return (new ArrayList()).ToArray(Type.GetType("JobApplication.UI.Controls.JobOpeningsWebReport.JobOpeningsTableControlRow")) as JobOpeningsTableControlRow[];
 
      }
  
      public virtual void DeleteSelectedRecords(bool deferDeletion)
      {
        JobOpeningsTableControlRow[] recList = this.GetSelectedRecordControls();
        // Deleting with nothing selected throws a resource-based error message.
        if (recList.Length == 0) 
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        
        
        foreach (JobOpeningsTableControlRow recCtl in recList)
        {
          // A deferred deletion hides the row and queues its id for SaveData; otherwise the row is
          // deleted now and a full reload is requested.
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
      
      public JobOpeningsTableControlRow[] GetRecordControls()
      {
        ArrayList recList = new ArrayList();
        System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)FindControl("JobOpeningsTableControlRepeater");
        // This returns null, not an empty array, when the repeater is missing, and the foreach
        // loops in LoadData and SaveData would then throw.
        if (rep == null) {
          return null;
        }

        foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
        {
          JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
          recList.Add(recControl);
        }

        return (JobOpeningsTableControlRow[])recList.ToArray(Type.GetType("JobApplication.UI.Controls.JobOpeningsWebReport.JobOpeningsTableControlRow"));
      }
      
          
      public new BaseApplicationPage Page {
        get {
          return ((BaseApplicationPage)base.Page);
        }
      }
      

}

  



// Table control for job openings; customizations override methods of BaseJobOpeningsTableControl here.
public class JobOpeningsTableControl : BaseJobOpeningsTableControl
{
    public JobOpeningsTableControl()
    {
    }
}

}
