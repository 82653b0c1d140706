/*
 * Shows, pages, sorts, adds and deletes the job openings that belong to the department shown by a
 * DepartmentsRecordControl elsewhere on the page. Click handlers mostly just set state such as
 * PageIndex, CurrentSortOrder, AddNewRecord, DisplayLastPage or DataChanged. Control_PreRender
 * then runs LoadData and DataBind when the page is a refresh or data changed or was reset, as long
 * as no handler flagged an error. Sort order, page index, page size and pending deleted row ids go
 * into ViewState between postbacks, and into session through SaveControlsToSession, which
 * Control_Init reads back and then clears. Deletion is deferred: hidden rows are listed in
 * DeletedRecordIds until SaveData deletes them and saves the remaining visible rows.
 * FormatSuggestions separately shapes type-ahead suggestion text to fit a column width.
 */
namespace JobApplication.UI.Controls.EditDepartments
{
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JobApplication.UI;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

#endregion

  
// Encapsulates the table-based functionality for the object.
public class BaseJobOpeningsTableControl : BaseApplicationTableControl
{
        
  /// <summary>
  /// Hooks the three lifecycle handlers. Init restores state from session, Load attaches the click
  /// handlers, and PreRender reloads and binds data after those click handlers have changed the
  /// paging, sort or add flags.
  /// </summary>
  public BaseJobOpeningsTableControl()
  {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
  }
  
  // Read the ViewState for all the table properties
  protected override void LoadViewState(Object savedState)
  {
      // The base call comes first because it restores the ViewState bag that the following reads
      // depend on.
      base.LoadViewState(savedState);                  
      
          // The sort order is kept as an XML string. A missing or empty value falls back to a
          // fresh OrderBy(true, true) rather than keeping whatever Control_Init set.
          String orderByStr = (String)ViewState["JobOpeningsTableControl_OrderBy"];
          if (orderByStr != null && orderByStr.Length > 0)
            this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
          else
            this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);

      // Page index and size are assigned only when a saved value exists. Otherwise the values
      // Control_Init read from session, or its defaults of 0 and 10, stay in place.
      if (ViewState["Page_Index"] != null)
          this.PageIndex = (int)ViewState["Page_Index"];

      if (ViewState["Page_Size"] != null)
          this.PageSize = (int)ViewState["Page_Size"];
      
      // Restored as-is, so it is null when nothing was saved.
      this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
  }
    
          
  // Write the ViewState for all the table properties
  protected override object SaveViewState()  
  {                                
        
          // The values go into ViewState before base.SaveViewState is called, which is the call
          // that returns the saved bag. A null sort order leaves any earlier saved order in place.
          if (this.CurrentSortOrder != null)
              ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

      ViewState["Page_Index"] = this.PageIndex;
      ViewState["Page_Size"] = this.PageSize;
            
      ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      return (base.SaveViewState());
  }
  
  /// <summary>
  /// Writes the same state as ViewState, but as strings in session keyed to this control.
  /// Control_Init is the reader, and it parses the page values back with Convert.ToInt32.
  /// </summary>
  protected override void SaveControlsToSession()
  {
      base.SaveControlsToSession();
      
      // Save sorting controls to values
          if (this.CurrentSortOrder != null)
              this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());

      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
      
      this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }

  /// <summary>
  /// Stores the page path under one fixed session key that any control in the same session shares.
  /// The search overload of CreateWhereClause reads it back.
  /// </summary>
  protected void SaveControlsToSession_Ajax()
  { 
      // Save AppRelativeVirtualPath to view Session
      HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
  }

  /// <summary>
  /// Removes every key that SaveControlsToSession writes. Control_Init calls this right after
  /// reading, so session state applies to one request only.
  /// </summary>
  protected override void ClearControlsFromSession()
  {
      base.ClearControlsFromSession();
      
      // Clear sorting controls from values
          this.RemoveFromSession(this, "Order_By");

      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");
      this.RemoveFromSession(this, "DeletedRecordIds");
  }

  // 'Initalization
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
          // Read from the session table properties: CurrentSortOrder, PageNumber, PageSize.
          if (this.InSession(this, "Order_By"))
              this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
          else
              this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);

      // Falls back to 10 rows and page 0 when nothing was saved. A non-numeric saved string would
      // make Convert.ToInt32 throw a FormatException.
      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      this.ClearControlsFromSession();
          
  }
  
  // Load event handler
  protected virtual void Control_Load(object sender, EventArgs e)
  {
     
      // Runs on every Load, postback or not, so the session always holds the current page's path.
      this.SaveControlsToSession_Ajax();
      // Show confirmation message on Click
      this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

            
      // Register the event handlers.
      this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
      // Together with the FirstPage handler above, these are attached on every request because
      // event wiring is not persisted. ASP.NET raises postback events after Load, so handlers
      // attached here fire on the same request.
      this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
      this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
      this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
      this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);
      // The three header link buttons toggle sorting on their columns; see
      // ExpirationDateLabel_Click.
      this.ExpirationDateLabel.Click += new EventHandler(ExpirationDateLabel_Click);
      this.JobPositionLabel1.Click += new EventHandler(JobPositionLabel1_Click);
      this.OpenDateLabel1.Click += new EventHandler(OpenDateLabel1_Click);
      this.JobOpeningsAddButton.Click += new ImageClickEventHandler(JobOpeningsAddButton_Click);
      this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(JobOpeningsDeleteButton_Click);
      this.JobOpeningsResetButton.Click += new ImageClickEventHandler(JobOpeningsResetButton_Click);
  }

  // Read data from database.
  public virtual void LoadData()
  {
      // Any failure is rethrown as a plain Exception whose message also carries the inner
      // exception's message. Control_PreRender catches it and shows it as an alert.
      try
      {                         
          WhereClause wc = this.CreateWhereClause();
          // RunQuery is false when CreateWhereClause found no parent department. The table then
          // gets an empty array plus any blank rows requested, and the count and fetch are
          // skipped.
          if (wc != null && ! wc.RunQuery) {
            // Initialize an empty array of records
            ArrayList alist = new ArrayList(0);
            Type recType = typeof(JobOpeningsRecord);
            // ArrayList.ToArray(Type) builds a JobOpeningsRecord array, which can be cast directly
            // to the DataSource type.
            this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));

            AddNewRecords();
                            return;
          }
        
          OrderBy orderBy = CreateOrderBy();
          
          this.GetPageSize();

          // The TotalRecords setter derives TotalPages from PageSize, so PageSize must already be
          // set. For example, 23 records at 10 per page gives Ceiling(2.3) = 3 pages.
          this.TotalRecords = JobOpeningsTable.GetRecordCount(wc);
          // Clamps the page index to a valid page. No pages or a negative index gives 0.
          // DisplayLastPage, or an index past the end, gives the last page. For example, with 3
          // pages a PageIndex of 5 becomes 2.
          if (this.TotalPages <= 0 || this.PageIndex < 0)
              this.PageIndex = 0;
          else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
              this.PageIndex = this.TotalPages - 1;

          // Nothing matches, so the table gets an empty array. AddNewRecords below can still add
          // blank rows.
          if (this.TotalRecords <= 0) {
              // No records were found. Initialize an empty array of records. 
              ArrayList alist = new ArrayList(0);
              Type recType = typeof(JobOpeningsRecord); 
              this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));

          }
          else if (this.AddNewRecord > 0) {
                // New records were added through the Insert UI. We need to rebind the data source and also
                // preserve the UI data for the new records.
                ArrayList alist = new ArrayList(0);
                // When a blank row is requested, the current rows are rebuilt from themselves
                // instead of fetching the page again. Each saved row reloads its record and keeps
                // the user's entries in UIData at the same index. New rows are skipped here, and
                // AddNewRecords puts them back from their inputs.
                foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
                {
                    if (! recCtl.IsNewRecord) {
                        // Load the record from the database 
                        recCtl.DataSource = recCtl.GetRecord();
                        recCtl.GetUIData();
                        alist.Add(recCtl.DataSource);
                        this.UIData.Add(recCtl.PreservedUIData());
                    }
                }

                Type recType = typeof(JobOpeningsRecord); 
                this.DataSource = (JobOpeningsRecord[])(alist.ToArray(recType));
                             
          }
          else {
              // Get the records from the database
              this.DataSource = JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
          }
         
          // Runs on every path that reaches here, so blank rows and unsaved new rows are put in
          // front of whatever the branches above produced.
          this.AddNewRecords();         
          // Clears the select-all box because the row set was just rebuilt.
          this.JobOpeningsToggleAll.Checked = false;
                                              

       }
       catch (Exception e)
       {
           // Report the error message to the end user
           string message = e.Message;
           if (e.InnerException != null)
               message += " InnerException: " + e.InnerException.Message;

           // Only e.InnerException is passed on as the inner exception; e itself is not attached.
           throw new Exception(message, e.InnerException);
       }                                                     
  }

  // Populate the UI controls using the DataSource
  public override void DataBind()
  {
      // Returns without touching the repeater when LoadData has not produced a DataSource.
      base.DataBind();

      // Make sure that the DataSource is initialized.
      if (this.DataSource == null)
          return;

      // Passes the JobPosition column and the whole DataSource to the page in one call before any
      // row binds.
      this.PreFetchForeignKeyValues();         

      // Setup the pagination controls
      BindPaginationControls();
          
      // Bind the repeater with the list of records to expand the UI.
      System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(FindControl("JobOpeningsTableControlRepeater"));
      // Without the repeater the method stops here, so the label and formula methods below are not
      // called either.
      if (rep == null)
          return;

      rep.DataSource = this.DataSource;
      // The repeater makes one item per record. The loop below then gives each row the record at
      // the same index, which assumes the items keep DataSource order.
      rep.DataBind();

      int index = 0;
      foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
      {
          // Loop through all rows in the table, set its DataSource and call DataBind().
          JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));
          recControl.DataSource = this.DataSource[index];
          // UIData is set before the row binds so the row can restore values the user typed. Rows
          // beyond the UIData list get none.
          if (this.UIData.Count > index)
              recControl.PreviousUIData = this.UIData[index];
          recControl.DataBind();
          // Rows listed in DeletedRecordIds stay hidden on every rebind until SaveData actually
          // deletes them.
          recControl.Visible = !InDeletedRecordIds(recControl);
          index += 1;
      }

      // These label setters and SetFormulaControls have empty bodies here. They are virtual so an
      // override can fill them in after the rows are bound.
      this.SetDescriptionLabel();
      this.SetExpirationDateLabel();
      this.SetJobPositionLabel1();
      this.SetOpenDateLabel1();

        this.SetFormulaControls();
  }

    public virtual void SetFormulaControls()
    {
    }

  // Get data from the database for all the foreign keys in the UI.
  public void PreFetchForeignKeyValues() {
    // Skips the foreign-key prefetch when there are no records.
    if (this.DataSource == null)
      return;

    this.Page.PregetDfkaRecords(JobOpeningsTable.JobPosition, this.DataSource);
  }

    /// <summary>
    /// Empty here; Control_PreRender calls it inside its transaction before any reload.
    /// </summary>
    public virtual void RegisterPostback() {
    
    }

    /// <summary>
    /// Evaluates the formula against the given record, with this control as the caller. A null
    /// result becomes an empty string. A non-null format goes through BaseFormulaUtils.Format;
    /// otherwise ToString is used.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, String format) {
        FormulaEvaluator evaluator = new FormulaEvaluator();
        evaluator.DataSource = dataSourceForEvaluate;
        evaluator.CallingControl = this;
        object result = evaluator.Evaluate(formula);
        if (result == null)
        {
            return "";
        }
        if (format != null)
            return BaseFormulaUtils.Format(result, format);

        return result.ToString();
    }

    /// <summary>
    /// Evaluates with no record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return EvaluateFormula(formula, null, null);
    }

    /// <summary>
    /// Evaluates against the record with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
        return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

    /// <summary>
    /// Resets the existing order object, then replaces it with the session copy or a default, and
    /// returns to the first page. Unlike LoadData, this sets no reload flag.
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

    /// <summary>
    /// First and Previous are disabled on page 0. Next and Last are disabled on the last page and
    /// when there are no pages. With TotalPages 0, TotalPages - 1 is -1, so the extra checks are
    /// what turn Next and Last off.
    /// </summary>
    protected virtual void BindPaginationControls()
    {
      // Setup the pagination controls.
      
      // Bind the buttons for JobOpeningsTableControl pagination.
      this.JobOpeningsPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
      this.JobOpeningsPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0)
          this.JobOpeningsPagination.LastPage.Enabled = false;      
      this.JobOpeningsPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0)
          this.JobOpeningsPagination.NextPage.Enabled = false;      
      this.JobOpeningsPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);

      // Bind the pagination labels.
      if (this.TotalPages > 0)
          this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      else
          this.JobOpeningsPagination.CurrentPage.Text = "0";          

      // The page box shows the 1-based current page, or "0" when there are no pages, so the
      // page-size handler subtracts 1 when reading it back.
      this.JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();
      this.JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
    }

  // Save all rows to the database
  public virtual void SaveData()
  {
      // Rows in DeletedRecordIds are deleted even though they are hidden. Other rows are saved
      // only if visible, so hidden new rows, which never get an id, are dropped without being
      // saved.
      foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
      {
          if (this.InDeletedRecordIds(recCtl)) {
              // this row is actually marked as deleted
              recCtl.Delete();
          }
          else if (recCtl.Visible)
          {
              recCtl.SaveData();
          }
      }

      // DataChanged makes PreRender reload the data. ResetData also stops AddNewRecords from
      // collecting new rows, because those rows have just been saved.
      DataChanged = true;
      ResetData = true;
      foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls()) {
          recCtl.IsNewRecord = false;
      }
      // Every pending deletion has now been carried out, so the list starts empty again.
      this.DeletedRecordIds = null;
  }

  /// <summary>
  /// Returns the CurrentSortOrder object itself, so the sort handlers' in-place changes affect the
  /// next query.
  /// </summary>
  public virtual OrderBy CreateOrderBy()
  {
      return CurrentSortOrder;
  }

    // Variable for ParentSelectedKeyValue
    private string parentSelectedKeyValue;
    public string ParentSelectedKeyValue {
      get {
        return parentSelectedKeyValue;
      }
      set {
        this.parentSelectedKeyValue = value;
      }
    }
    
  /// <summary>
  /// Clears the table's inner filter, then filters on DepartmentID = the ID0 of the record shown by
  /// the DepartmentsRecordControl found anywhere on the page. Without such a control or record, the
  /// query is suppressed and LoadData shows only blank rows.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
      
      JobOpeningsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      KeyValue deptKeyValue = new KeyValue();

      // Get the parent record 
      DepartmentsRecordControl parentRecord = BaseClasses.Utils.MiscUtils.FindControlRecursively(Page, "DepartmentsRecordControl") as DepartmentsRecordControl;
      if (parentRecord != null && parentRecord.GetRecord() != null)
      {
      wc.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, parentRecord.GetRecord().ID0.ToString());
                deptKeyValue.AddElement(JobOpeningsTable.DepartmentID.InternalName, parentRecord.GetRecord().ID0.ToString());
      }
      else
      {
          // Suppress query if there is no master record
          wc.RunQuery = false;
          return wc;
      }
      // The department key is saved as XML in session for the search overload below. This happens
      // only when a parent was found, so any older value stays otherwise.
      HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] = deptKeyValue.ToXmlString();

      return wc;
  }

    /// <summary>
    /// Builds the filter only from the department key that the other overload stored in session. It
    /// adds DepartmentID equality when that key is valid XML and contains the column, and otherwise
    /// returns an empty where clause.
    /// </summary>
    public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
  {

      JobOpeningsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
      string whereClause = HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] as string;
      if (whereClause != null) {
        if (KeyValue.IsXmlKey(whereClause)) {
          KeyValue kv = KeyValue.XmlToKey(whereClause);
          if (kv != null) {
            if (kv.ContainsColumn(JobOpeningsTable.DepartmentID))
            {
              wc.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(JobOpeningsTable.DepartmentID).ToString());
            }
          }
        }
      }

      return wc;
  }
    /// <summary>
    /// Adds the suggestion to resultList in quotes when the prefix matches under
    /// autoTypeAheadSearch, and returns true only when a new entry was added. The prefix position
    /// is a case-insensitive search using the current culture, and it is -1 when the prefix is
    /// absent.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, String autoTypeAheadSearch, String AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
    {
        
        int locationOfPrefix = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
        string displayText = null;
        bool isStartOfWord = false;
        bool hasMatch = false;
        if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && locationOfPrefix != 0)
        { //see if there is a word in the string that starts with the prefix text
            // AutoTypeAheadWordSeparators is put into the pattern unescaped, so it must be valid
            // regex text, and the match index points at the separator before the prefix.
            System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (pattern.IsMatch(resultItem))
            {
                locationOfPrefix = pattern.Match(resultItem).Index;
                isStartOfWord = true;
            }
            if (!(resultItem[locationOfPrefix].ToString() == " "))
            { //see if prefix is the start of the string
                // The leading \S* pulls the match start back to the beginning of the non-space run
                // that ends in the separator.
                System.Text.RegularExpressions.Regex pattern2 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (pattern2.IsMatch(resultItem))
                {
                    locationOfPrefix = pattern2.Match(resultItem).Index;
                    isStartOfWord = true;
                }
            }
        }
        // The suggestion is kept if the prefix starts the item, starts a word, or the mode allows
        // a match anywhere in the string.
        if (locationOfPrefix == 0 || isStartOfWord || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {//make sure that prefix is at the start of the string, is the start of a new word on the string, or that it is anywhere in the string
            if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
            { //start the string at the beggining of the matching text
                // In anywhere mode, \S* moves the start back to the beginning of the word that
                // contains the match.
                System.Text.RegularExpressions.Regex firstSpace = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && firstSpace.IsMatch(resultItem))
                {
                    locationOfPrefix = firstSpace.Match(resultItem).Index;
                    isStartOfWord = true;
                }
                // If the rest of the item fits, it is shown with a leading ellipsis unless it
                // starts at 0. Otherwise it is cut to fit. For example, with columnLength 20 and a
                // match at 10 in a 50-character item, the result is "..." plus 14 characters plus
                // "...", 20 in all.
                if (resultItem.Length - locationOfPrefix <= columnLength)
                {
                    if (locationOfPrefix == 0)
                    {
                        displayText = resultItem;
                    }
                    else{
                        displayText = "..." + resultItem.Substring(locationOfPrefix, resultItem.Length - locationOfPrefix);
                    }
                }
                else
                {
                    if (locationOfPrefix == 0)
                    {
                        displayText = resultItem.Substring(locationOfPrefix, columnLength - 3) + "...";
                    }
                    else
                    {
                        displayText = "..." + resultItem.Substring(locationOfPrefix, columnLength - 6) + "...";
                    }
                }
            }
            else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            { //display the matching text in the middle of the string
                // Tries to centre the match in a window of columnLength characters. For example,
                // with columnLength 20, an item of 60 characters and a match at 30, wordLength is
                // 10, and the result is "..." + Substring(20, 20) + "...".
                int wordLength = columnLength / 2;
                if (resultItem.Length <= columnLength)
                {
                    displayText = resultItem;
                }
                else if (locationOfPrefix + prefixText.Length == columnLength)
                {
                    displayText = resultItem.Substring(0, columnLength) + "...";
                }
                else if (resultItem.Length - locationOfPrefix < wordLength)
                {
                    displayText = "..." + resultItem.Substring(resultItem.Length-columnLength, columnLength);
                }
                else if (locationOfPrefix <= wordLength)
                {
                    displayText = resultItem.Substring(0, columnLength) + "...";
                }
                else
                {
                    displayText = "..." + resultItem.Substring(locationOfPrefix - wordLength, columnLength) + "...";
                }
            }
            else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {//display the matching text at the end of the string
                // The cut point moves to the first whitespace after the match, or to
                // the end of the item, so the matched word is shown whole.
                System.Text.RegularExpressions.Regex firstSpace = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Finds where the match ends, searching from the prefix position. If the prefix is
                // not found there, the search resumes one character past the position.
                int matchEnd = resultItem.IndexOf(prefixText, Math.Max(locationOfPrefix, 0), StringComparison.CurrentCultureIgnoreCase);
                matchEnd = (matchEnd < 0) ? locationOfPrefix + 1 : matchEnd + prefixText.Length;
                if (firstSpace.IsMatch(resultItem, matchEnd))
                {
                    locationOfPrefix = firstSpace.Match(resultItem, matchEnd).Index;
                }
                else
                {
                    locationOfPrefix = resultItem.Length;
                }
                if (locationOfPrefix > resultItem.Length)
                {
                    locationOfPrefix = resultItem.Length;
                }
                // Keeps the text from the start up to the cut when it fits. Otherwise it keeps the
                // last columnLength - 3, or columnLength - 6, characters before the cut, with
                // ellipses. For example, "Senior Software Engineer" with prefix "soft" and
                // columnLength 30 cuts at 15 and gives "Senior Software...".
                if (locationOfPrefix <= columnLength)
                {
                    if (locationOfPrefix == resultItem.Length)
                    {
                        displayText = resultItem.Substring(0, locationOfPrefix);
                    }
                    else
                    {
                        displayText = resultItem.Substring(0, locationOfPrefix) + "...";
                    }
                }
                else
                {
                    if (locationOfPrefix == resultItem.Length)
                    {
                        displayText = "..." + resultItem.Substring(locationOfPrefix - (columnLength - 3), columnLength - 3);
                    }
                    else
                    {
                        displayText = "..." + resultItem.Substring(locationOfPrefix - (columnLength - 6), columnLength - 6) + "...";
                    }
                }
            }
            // Keeps only the line that holds the match. The first line break after the match cuts
            // off the tail, keeping a trailing ellipsis if there was one.
            int prefixLocationBeforeCarriageReturns = displayText.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
            System.Text.RegularExpressions.Regex firstCarriageReturn = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int index = -1;
            if (firstCarriageReturn.IsMatch(displayText, prefixLocationBeforeCarriageReturns))
            {
                index = firstCarriageReturn.Match(displayText, prefixLocationBeforeCarriageReturns).Index;
            }
            if (index > -1)
            {
                if (displayText.EndsWith("..."))
                {
                    displayText = displayText.Substring(0, index) + "...";
                }
                else
                {
                    displayText = displayText.Substring(0, index);
                }
            }

            // With RightToLeft, the search starts at the match and moves left, so this finds the
            // last line break before the match. The head up to and including that break is
            // removed, keeping a leading ellipsis if there was one.
            System.Text.RegularExpressions.Regex lastCarriageReturn = new System.Text.RegularExpressions.Regex(@"(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
            int index2 = -1;

            if (lastCarriageReturn.IsMatch(displayText, prefixLocationBeforeCarriageReturns))
            {
                index2 = lastCarriageReturn.Match(displayText, prefixLocationBeforeCarriageReturns).Index;
            }
            if (index2 > -1)
            {
                if (displayText.StartsWith("..."))
                {
                    displayText = "..." + displayText.Substring(index2 + lastCarriageReturn.Match(displayText, prefixLocationBeforeCarriageReturns).Length);
                }
                else
                {
                    displayText = displayText.Substring(index2 + lastCarriageReturn.Match(displayText, prefixLocationBeforeCarriageReturns).Length);
                }
            }

            // The quoted text is compared against entries already added, so a duplicate suggestion
            // is not added again and returns false.
            if (displayText != null && !resultList.Contains("\"" + displayText + "\""))
            {
                resultList.Add("\"" + displayText + "\"");
                hasMatch = true;
            }
        }
        return hasMatch;
    }
    
    protected virtual void GetPageSize() {
        if (this.JobOpeningsPagination.PageSize.Text.Length > 0) {
        }
    }

  /// <summary>
  /// The paging handlers only change state and set DataChanged. The reload happens in
  /// Control_PreRender. On error, ErrorOnPage is set, which also stops that reload.
  /// </summary>
  public virtual void JobOpeningsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
      try
      {
      this.PageIndex = 0;
      this.DataChanged = true;
      }
      catch (Exception ex)
      {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
        
  }
  
  /// <summary>
  /// The last page number is not known until the records are counted, so LoadData resolves this
  /// flag after the count.
  /// </summary>
  public virtual void JobOpeningsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
      try
      {
      this.DisplayLastPage = true;
      this.DataChanged = true;
      }
      catch (Exception ex)
      {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
        
  }
  
  public virtual void JobOpeningsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
      try
      {
      // There is no upper bound check here; LoadData clamps an index past the end to the last
      // page.
      this.PageIndex += 1;
      this.DataChanged = true;
      }
      catch (Exception ex)
      {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
        
  }
  
  public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
  {
      try
      {
      this.DataChanged = true;
      // DataChanged is set before parsing, but if either box is not numeric, the FormatException
      // sets ErrorOnPage and PreRender skips the reload. The page box is 1-based, hence the - 1.
      this.PageSize = Convert.ToInt32(this.JobOpeningsPagination.PageSize.Text);
      this.PageIndex = Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
      }
      catch (Exception ex)
      {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
        
  }
  
  public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
      try
      {
      // Pressing Previous on page 0 changes nothing and triggers no reload.
      if (this.PageIndex > 0) {
        this.PageIndex -= 1;
        this.DataChanged = true;
      }
      }
      catch (Exception ex)
      {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
        
  }
  
  /// <summary>
  /// Unless ResetData is set, each visible new row becomes a record parsed from its inputs, with
  /// its UI state kept. Then AddNewRecord blank records go to the front, and the combined list is
  /// put in front of DataSource and UIData. This keeps both lists aligned by index.
  /// </summary>
  protected virtual void AddNewRecords()
  {
  
    ArrayList newRecordList = new ArrayList();
    List<Hashtable> newUIDataList = new List<Hashtable>();

    // Loop though all the record controls and if the record control
    // does not have a unique record id set, then create a record
    // and add to to the list. 
    if (! this.ResetData) {
      Repeater rep = (Repeater)(this.FindControl("JobOpeningsTableControlRepeater"));
      // A missing repeater returns before blank rows are added and before AddNewRecord is reset.
      if (rep == null)
        return;

      foreach (RepeaterItem repItem in rep.Items)
      {
          JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));
          if (recControl.Visible && recControl.IsNewRecord) {
              JobOpeningsRecord rec = new JobOpeningsRecord();
          
              // Only filled-in inputs are parsed, and JobPosition only when an item is selected,
              // so empty inputs leave those fields unset.
              if (recControl.Description.Value != "") {
                rec.Parse(recControl.Description.Value, JobOpeningsTable.Description);
              }
              if (recControl.ExpirationDate.Text != "") {
                rec.Parse(recControl.ExpirationDate.Text, JobOpeningsTable.ExpirationDate);
              }
              if (MiscUtils.IsValueSelected(recControl.JobPosition)) {
                rec.Parse(recControl.JobPosition.SelectedItem.Value, JobOpeningsTable.JobPosition);
              }
              if (recControl.OpenDate.Text != "") {
                rec.Parse(recControl.OpenDate.Text, JobOpeningsTable.OpenDate);
              }
              newUIDataList.Add(recControl.PreservedUIData());
              newRecordList.Add(rec);
          }
      }
    }

    // Add any new record to the list.
    for (int i = 1; i <= this.AddNewRecord; i++) {
      // Each blank record is inserted at index 0, so blank rows end up ahead of the new rows
      // collected above.
      newRecordList.Insert(0, new JobOpeningsRecord());
      newUIDataList.Insert(0, new Hashtable());
    }
    // Reset so the same request does not add the same blank rows twice.
    this.AddNewRecord = 0;

    // Finally , add any new records to the DataSource.
    if (newRecordList.Count > 0) {
      // Add the newly created records to the DataSource.
      ArrayList finalList = new ArrayList(this.DataSource);
      // New rows go at the top of the table, ahead of the fetched records.
      finalList.InsertRange(0, newRecordList);

      Type recType = typeof(JobOpeningsRecord);
      this.DataSource = (JobOpeningsRecord[])(finalList.ToArray(recType));
    }
      if (newUIDataList.Count > 0)
          this.UIData.InsertRange(0, newUIDataList);
  }
  
  public virtual void JobOpeningsAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
      try
      {
         DbUtils.StartTransaction();
         
         // Nothing is written to the database here. PreRender sees AddNewRecord, adds a blank row
         // through LoadData and focuses it.
         this.AddNewRecord = 1;
         this.DataChanged = true;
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
  
  // Mark the selected rows as deleted
  public virtual void JobOpeningsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
      try
      {
         DbUtils.StartTransaction();
         
         // Skipped when Page.IsPageRefresh is true. With deferDeletion, rows are only hidden and
         // recorded here; SaveData deletes them. No selection throws, which rolls back and shows
         // an alert.
         if (! this.Page.IsPageRefresh) {
                  
           this.DeleteSelectedRecords(true);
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
  
  /// <summary>
  /// A comma-separated list of bracketed unique ids, such as "[5],[12]". It is kept in ViewState
  /// and session and emptied by SaveData.
  /// </summary>
  private string _DeletedRecordIds;
  public string DeletedRecordIds {
    get {
      return _DeletedRecordIds;
    }
    set {
      _DeletedRecordIds = value;
    }
  }

  public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
  {
      // New rows have no stored record to delete, so they are only hidden by
      // DeleteSelectedRecords.
      if (rec.IsNewRecord) {
        return;
      } 

      if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
          this.DeletedRecordIds += ",";

  	  this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }

  protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
  {
  	if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
	  return false;

      // The brackets keep ids from matching inside other ids. For example, "[1]" is not found in
      // "[12]", while a plain search for "1" would match.
      return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }

  public virtual void JobOpeningsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
      try
      {
      // Replaces the sort order with the session copy or a default and sets DataChanged. The page
      // index is left unchanged.
      this.CurrentSortOrder.Reset();
      
        if (this.InSession(this, "Order_By"))
            this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
            this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);


      this.DataChanged = true;
      }
      catch (Exception ex)
      {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
        
  }
  
  public virtual void SetDescriptionLabel()
  {
	  
  }
  

  public virtual void SetExpirationDateLabel()
  {
	  
  }
  

  public virtual void SetJobPositionLabel1()
  {
	  
  }
  

  public virtual void SetOpenDateLabel1()
  {
	  
  }
  
  /// <summary>
  /// A column that is not in the current order replaces the whole order, ascending. Clicking the
  /// same header again reverses its direction, so repeated clicks go Asc, Desc, Asc.
  /// </summary>
  public virtual void ExpirationDateLabel_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.ExpirationDate);
    if (sd == null)
    {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(JobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
    }
    else 
        sd.Reverse();

    this.DataChanged = true;
      
  }
  
  public virtual void JobPositionLabel1_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.JobPosition);
    if (sd == null)
    {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);
    }
    else 
        sd.Reverse();

    this.DataChanged = true;
      
  }
  
  public virtual void OpenDateLabel1_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(JobOpeningsTable.OpenDate);
    if (sd == null)
    {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(JobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
    }
    else 
        sd.Reverse();

    this.DataChanged = true;
      
  }
  
        
  // Handler for Control.PreRender - bind child list controls
  //   PreRender is called just before any method that renders.
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    // Everything runs inside one transaction, and errors become alerts instead of propagating.
    // Data is reloaded only when no handler reported an error and the page is a refresh, data
    // changed or data was reset.
    try {
        DbUtils.StartTransaction();
        this.RegisterPostback();
        
      if (! this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          // Captured before LoadData, because AddNewRecords resets AddNewRecord to 0.
          bool addNewRecordIsSet = this.AddNewRecord > 0;

          this.LoadData();
          this.DataBind();

          if (addNewRecordIsSet)
              SetFocusToAddedRow();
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

  /// <summary>
  /// New rows are put at the top, so the first new row in the repeater is the one just added. Focus
  /// goes to its first visible editable control, and UpdatePanel1, if found, is refreshed. If that
  /// row has no such control, nothing is focused.
  /// </summary>
  protected virtual void SetFocusToAddedRow()
  {
      Repeater rep = (Repeater)(this.FindControl("JobOpeningsTableControlRepeater"));
      if (rep == null || rep.Items.Count == 0)
          return;

      foreach (RepeaterItem repItem in rep.Items) {
          Page.LoadFocusScripts(repItem);

          JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));

          if (recControl.IsNewRecord) {
              foreach (Control ctl in recControl.Controls) {
                  if (ctl.Visible && Page.IsControlEditable(ctl, false)) {
                      ctl.Focus();
                      UpdatePanel updatePanel = (UpdatePanel)Page.FindControlRecursively("UpdatePanel1");
                      if (updatePanel != null)
                        updatePanel.Update();
                      return;
                  }
              }
              break;
          }
      }
  }

      

    /// <summary>
    /// Entered UI values for each row, at the same index as DataSource. It is not saved in
    /// ViewState, so each request starts with an empty list.
    /// </summary>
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

    private List<Hashtable> _UIData = new List<Hashtable>();

    // To store the current page size.
    private int _PageSize;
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
                       
  // To store the current page index.
  private int _PageIndex;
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
       
  // To store the total records available.
   private int _TotalRecords;
   /// <summary>
   /// TotalPages is recalculated only when PageSize is positive; with PageSize 0 it keeps its
   /// previous value.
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
  
  // To store the total pages available.
  private int _TotalPages;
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

  // Indicate if we need to redirect to the last page.
  private bool _DisplayLastPage;
  /// <summary>
  /// Read by LoadData to jump to the last page once the record count is known. It is not saved
  /// between requests.
  /// </summary>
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

  // When a record is deleted and this value is set, the control will 
  // re-fetch the data from the data base and recalculate the current 
  // page number. This should be done on insert/update/delete.
  private bool _DataChanged;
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
  
  private bool _ResetData;
  /// <summary>
  /// Set by SaveData and by immediate deletion. It forces a reload and stops AddNewRecords from
  /// collecting new-row inputs.
  /// </summary>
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

  private int _AddNewRecord;
  /// <summary>
  /// How many blank rows the next LoadData should add at the top. AddNewRecords sets it back to 0.
  /// </summary>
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

  // Holds the current sort order for this table.
  private OrderBy _CurrentSortOrder;
  /// <summary>
  /// One shared object that the sort handlers change in place and CreateOrderBy passes to the
  /// query.
  /// </summary>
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

  // Holds the DataSource for this table.
  private JobApplication.Business.JobOpeningsRecord[] _DataSource;
  public JobApplication.Business.JobOpeningsRecord[] DataSource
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

  /// <summary>
  /// Each of these accessors searches the control tree again on every access and returns null if
  /// the named control is not found.
  /// </summary>
  public System.Web.UI.WebControls.Literal DescriptionLabel
  {
      get
      {
          return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DescriptionLabel")));
      }
  }

  public System.Web.UI.WebControls.LinkButton ExpirationDateLabel
  {
      get
      {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpirationDateLabel")));
      }
  }

  public System.Web.UI.WebControls.ImageButton JobOpeningsAddButton
  {
      get
      {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsAddButton")));
      }
  }

  public System.Web.UI.WebControls.ImageButton JobOpeningsDeleteButton
  {
      get
      {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton")));
      }
  }

  public IPagination JobOpeningsPagination
  {
      get
      {
          return ((IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsPagination")));
      }
  }

  public System.Web.UI.WebControls.ImageButton JobOpeningsResetButton
  {
      get
      {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton")));
      }
  }

  public System.Web.UI.WebControls.CheckBox JobOpeningsToggleAll
  {
      get
      {
          return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsToggleAll")));
      }
  }

  public System.Web.UI.WebControls.LinkButton JobPositionLabel1
  {
      get
      {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobPositionLabel1")));
      }
  }

  public System.Web.UI.WebControls.LinkButton OpenDateLabel1
  {
      get
      {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDateLabel1")));
      }
  }

  /// <summary>
  /// Hands the URL to the page's expression evaluator, passing this control as the context.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  /// <summary>
  /// Only when the URL has parameters for this control does it use the first checked row's record.
  /// If no row is checked and the URL contains "{", it throws. Otherwise it evaluates with the
  /// record, or with null.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    bool needToProcess = AreAnyUrlParametersForMe(url, arg);
    if (needToProcess) {
      JobOpeningsTableControlRow recCtl = this.GetSelectedRecordControl();
      if (recCtl == null && url.IndexOf("{") >= 0)
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      
      JobApplication.Business.JobOpeningsRecord rec = null;
      if (recCtl != null)
        rec = recCtl.GetRecord();
      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    return url;
  }

  /// <summary>
  /// The index of the first checked row in repeater order, or -1 if none is checked.
  /// </summary>
  public virtual int GetSelectedRecordIndex()
  {
      int counter = 0;
      foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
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
  /// Returns the first checked row, or null when none is checked.
  /// </summary>
  public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
  {
    JobOpeningsTableControlRow[] selectedList = this.GetSelectedRecordControls();
    if (selectedList.Length == 0)
      return null;
    else
      return selectedList[0];
  }
                    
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
      // Type.GetType with a name but no assembly only looks in the calling assembly and mscorlib.
      return (JobOpeningsTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.EditDepartments.JobOpeningsTableControlRow")));
  }

  /// <summary>
  /// Throws a localized error when nothing is selected. Deferred mode records non-new rows, then
  /// hides and unchecks all selected rows. Immediate mode deletes each row and sets the reload
  /// flags.
  /// </summary>
  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    JobOpeningsTableControlRow[] recList = this.GetSelectedRecordControls();

    if (recList.Length == 0) {
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }

    foreach (JobOpeningsTableControlRow recCtl in recList)
    {
        if (deferDeletion) {
            if (! recCtl.IsNewRecord) {
                this.AddToDeletedRecordIds(recCtl);
            } 
            recCtl.Visible = false;

            // Reset the selected row
            recCtl.JobOpeningsRecordRowSelection.Checked = false;
        }
        else {
            recCtl.Delete();
            this.DataChanged = true;
            this.ResetData = true;
        }
    }
  }
                
  public JobOpeningsTableControlRow[] GetRecordControls()
  {
    ArrayList recList = new ArrayList();
    Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
    // Returns null instead of an empty array when the repeater is missing; otherwise the rows come
    // back in repeater order.
    if (rep == null) return null;

    foreach (RepeaterItem repItem in rep.Items)
    {
        JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)(repItem.FindControl("JobOpeningsTableControlRow"));
        recList.Add(recControl);
    }
    
    return (JobOpeningsTableControlRow[])(recList.ToArray(Type.GetType("JobApplication.UI.Controls.EditDepartments.JobOpeningsTableControlRow")));
  }

  /// <summary>
  /// Hides the base Page property with the application page type; the cast throws if the host page
  /// is not a BaseApplicationPage.
  /// </summary>
  public new BaseApplicationPage Page
  {
      get { 
          return ((BaseApplicationPage)base.Page);
      }
  }
}

}
