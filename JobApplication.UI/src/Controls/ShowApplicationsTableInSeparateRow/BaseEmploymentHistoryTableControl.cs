/*
 * Lists, as a sortable and paged repeater of editable rows, the employment-history records that
 * belong to the record of the enclosing ApplicationsTableControlRow. Init restores sort order,
 * page size and page index from session and then clears those entries, Load attaches the sort
 * handlers to the header link buttons, and PreRender reloads and rebinds inside a database
 * transaction when the page is refreshed or a flag asks for it. LoadData filters on the parent
 * record's ID0, counts and fetches one page, and prepends blank or still-unsaved new rows, which
 * DataBind then hands to the row controls together with preserved UI data. Sort order, paging and
 * pending deletions also round-trip through view state, and deletions are held as a string of
 * bracketed row ids until SaveData applies them.
 */
using System;
using System.Collections.Generic;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.UI;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Threading;

namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
public class BaseEmploymentHistoryTableControl : BaseApplicationTableControl
{
        
    /// <summary>
    /// Attaches the three lifecycle handlers; ASP.NET raises them in the order Init, Load,
    /// PreRender, and the rest of the class relies on that order.
    /// </summary>
    public BaseEmploymentHistoryTableControl()
    {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
    }

#region Public Properties
      string parentSelectedKeyValue;
  public string ParentSelectedKeyValue
      {
      get {
          return parentSelectedKeyValue;
      }
      set {
          this.parentSelectedKeyValue = value;
      }
  }
  /// <summary>
  /// Builds the query filter from the nearest ancestor ApplicationsTableControlRow. With a parent
  /// record it filters ApplicantID to that record's ID0 and stores the same condition as XML in
  /// session for the search overload. Without one it returns a clause with RunQuery set to false,
  /// and LoadData turns that into an empty table.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    // Resets the InnerFilter on the shared table instance, so that no inner filter set earlier
    // stays on it while this clause is built.
    EmploymentHistoryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
      // Create a where clause to filter result. 
      KeyValue filterKey = new KeyValue();
      
      // Retrieve the applicant id from the enclosing application row.

      ApplicationsTableControlRow rowControlCol = BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow") as ApplicationsTableControlRow;
      if (rowControlCol != null && rowControlCol.GetRecord() != null) {
         wc.iAND(EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, rowControlCol.GetRecord().ID0.ToString());
         filterKey.AddElement(EmploymentHistoryTable.ApplicantID.InternalName, rowControlCol.GetRecord().ID0.ToString());
      }
      else
      {
          // LoadData checks RunQuery and skips both the count and the fetch. The session entry is
          // left unchanged on this path.
          wc.RunQuery = false;
          return wc;
      }

      

      // The session key is a fixed name, so every instance in the session writes the same entry
      // and the one built last replaces the others.
      HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] = filterKey.ToXmlString();

    return wc;
  }

 /// <summary>
 /// Used for search and type-ahead queries. The filter comes only from the XML key that the
 /// parameterless overload stored in session. If that entry is missing or is not an XML key, the
 /// returned clause carries no condition.
 /// </summary>
 public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    EmploymentHistoryTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

    string EmploymentHistoryTableControlWhereClause = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
    string strKey = HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] as string;

    if (strKey != null && KeyValue.IsXmlKey(strKey))
    {
      KeyValue filterKey = KeyValue.XmlToKey(strKey);
      // There was a filter specified.
      if (filterKey != null && filterKey.ContainsColumn(EmploymentHistoryTable.ApplicantID))
          wc.iAND(EmploymentHistoryTable.ApplicantID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, filterKey.GetColumnValue(EmploymentHistoryTable.ApplicantID).ToString());
    }

     

    return wc;
  }

  /// <summary>
  /// Builds one type-ahead suggestion. It finds the prefix case-insensitively under the current
  /// culture and checks that the item qualifies under the search mode. It then cuts the item to
  /// about columnLength characters, marking each cut with "...", trims at line breaks, and adds the
  /// quoted text to resultList. It returns true only when a new entry was added.
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
    // Gives -1 when the prefix is absent and 0 when the item starts with it; later branches treat
    // 0 as a match at the start.
    int foundStartPositionResult = resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture));
    string result = null;
    bool matchFound = false;

    // The separators string is placed in front of the escaped prefix as a regex fragment, so it
    // must be valid regex syntax and not plain text.
    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundStartPositionResult != 0)
    {
      Regex regexp = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      if (regexp.IsMatch(resultItem))
      {
        foundStartPositionResult = regexp.Match(resultItem).Index;
        matchFound = true;
      }
      // When the separator match does not begin on a space, the search widens to the start of the
      // non-space run before the separator, so the shown text begins at that whole word.
      if (resultItem[foundStartPositionResult].ToString() != " ")
      {
          Regex regexp1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (regexp1.IsMatch(resultItem))
          {
              foundStartPositionResult = regexp1.Match(resultItem).Index;
              matchFound = true;
          }   
      }
    }
    // The item qualifies if it starts with the prefix, if a word-start match was found above, or
    // if the mode is anywhere-in-string.
    if(foundStartPositionResult == 0 || matchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        // In anywhere mode the start moves back to the beginning of the word that contains the
        // prefix; for "Senior Developer" and prefix "velo", \S*velo matches at index 7, the start
        // of "Developer".
        Regex regexpFound = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regexpFound.IsMatch(resultItem))
        {
          foundStartPositionResult = regexpFound.Match(resultItem).Index;
          matchFound = true;
        }
        // Example: with columnLength 10, item "Senior Developer" (16 chars) and start 7, 16-7=9
        // fits, giving "...Developer". The ellipsis is added on top of the columnLength budget, so
        // that result has 12 characters.
        if(resultItem.Length - foundStartPositionResult <= columnLength)
        {
          if(foundStartPositionResult == 0)
          {
            result = resultItem;
          }
          else
          {
            result = "..." + resultItem.Substring(foundStartPositionResult, resultItem.Length - foundStartPositionResult);
          }
        }
        else
        {
          // Example: with columnLength 10 and item "Developer in Chicago" (20 chars), start 0
          // keeps 7 characters and gives "Develop...". A later start keeps columnLength-6
          // characters between two ellipses.
          if(foundStartPositionResult == 0)
          {
            result = resultItem.Substring(foundStartPositionResult, columnLength - 3) + "...";
          }
          else
          {
            result = "..." + resultItem.Substring(foundStartPositionResult, columnLength - 6) + "...";
          }
        }
      }
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // Centres the window on the match. Example: columnLength 10 gives middle 5; for a 30-char
        // item with a 3-char prefix at 12, no earlier case applies, so the result is "..." +
        // Substring(7, 10) + "...".
        int middle = columnLength / 2;
        if(resultItem.Length <= columnLength)
        {
          result = resultItem;
        }
        else if(foundStartPositionResult + prefixText.Length == columnLength)
        {
          result = resultItem.Substring(0, columnLength) + "...";
        }
        else if(resultItem.Length - foundStartPositionResult < middle)
        {
          // The match lies within half a window of the end, so the last columnLength characters
          // are shown with a leading ellipsis.
          result = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
        }
        else if(foundStartPositionResult <= middle)
        {
          result = resultItem.Substring(0, columnLength) + "...";
        }
        else
        {
          result = "..." + resultItem.Substring(foundStartPositionResult - middle, columnLength) + "...";
        }
      }
      else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        // In "at end" mode the cut point moves to the first whitespace after the match, or
        // to the end of the item, so the matched word is shown whole.
        Regex regexpFound = new Regex(@"\s", RegexOptions.IgnoreCase);
        // Searches for the prefix again from the found position (clamped to 0 when it was -1) to
        // get the index just past the match. If the prefix is not found there, the index is one
        // past the start. Example: "Senior Developer Chicago", prefix "dev", start 7 gives
        // matchEnd 10, and the next whitespace moves the cut to 16.
        int matchEnd = resultItem.IndexOf(prefixText, Math.Max(foundStartPositionResult, 0), StringComparison.CurrentCultureIgnoreCase);
        matchEnd = (matchEnd < 0) ? foundStartPositionResult + 1 : matchEnd + prefixText.Length;
        if(regexpFound.IsMatch(resultItem, matchEnd))
        {
          foundStartPositionResult = regexpFound.Match(resultItem, matchEnd).Index;
        }
        else
        {
          foundStartPositionResult = resultItem.Length;
        }
        if(foundStartPositionResult > resultItem.Length)
        {
          foundStartPositionResult = resultItem.Length;
        }
        // Continuing the example with columnLength 20: the cut at 16 fits and is not the end of
        // the item, so the result is "Senior Developer...".
        if(foundStartPositionResult <= columnLength)
        {
          if(foundStartPositionResult == resultItem.Length)
          {
            result = resultItem.Substring(0, foundStartPositionResult);
          }
          else
          {
            result = resultItem.Substring(0, foundStartPositionResult) + "...";
          }
        }
        else
        {
          // The cut point lies beyond the window, so the text is taken as the columnLength-3 (or
          // -6 with two ellipses) characters ending at the cut.
          if(foundStartPositionResult == resultItem.Length)
          {
            result = "..." + resultItem.Substring(foundStartPositionResult - (columnLength - 3), columnLength - 3);
          }
          else
          {
            result = "..." + resultItem.Substring(foundStartPositionResult - (columnLength - 6), columnLength - 6) + "...";
          }
        }
      }
      // check for end of lines
      int found = result.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
      // Finds the first line break at or after the match and drops everything from there, keeping
      // a trailing ellipsis if the result had one.
      Regex whereRegexp = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
      int whereIndex = -1;
      if(whereRegexp.IsMatch(result, found))
      {
          whereIndex = whereRegexp.Match(result, found).Index;
      }
      if(whereIndex > -1)
      {
        if(result.EndsWith("..."))
        {  
          result = result.Substring(0, whereIndex) + "...";
        }
        else
        {
          result = result.Substring(0, whereIndex);
        }
      }
      // RightToLeft searching from the match position finds the last line break before the match;
      // that break and everything before it are dropped, keeping a leading ellipsis.
      Regex whereRegexp1 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      int whereIndex1 = -1;
      if(whereRegexp1.IsMatch(result, found))
      {
          whereIndex1 = whereRegexp1.Match(result, found).Index;
      }
      if(whereIndex1 > -1)
      {
        if(result.StartsWith("..."))
        {  
          result = "..." + result.Substring(whereIndex1 + whereRegexp1.Match(result, found).Length);
        }
        else
        {
          result = result.Substring(whereIndex1 + whereRegexp1.Match(result, found).Length);
        }
      }

      // The quoted form is used for both the duplicate check and the stored entry, so an item that
      // formats to text already in the list adds nothing and returns false.
      if (result != null && !resultList.Contains("\"" + result + "\""))
      {
        resultList.Add("\"" + result + "\"");
        // Return value of true, means that at least one item has been added.
        return true;
      }
    }                          
    return false;
  }

  #endregion
  
    
	#region " Data Properties "

  /// <summary>
  /// Preserved per-row UI state, kept index-aligned with DataSource: DataBind gives row i the entry
  /// UIData[i] when one exists, and AddNewRecords inserts entries at the front in step with the
  /// records it prepends.
  /// </summary>
  protected List<Hashtable> _UIData = new List<Hashtable>();
  public List<Hashtable> UIData
      {
      get {
          return this._UIData;
      }
      set {
          this._UIData = value;
      }
  }

    
    
    
    /// <summary>
    /// Restored from session in Init (default 10) and from view state on postback. GetPageSize is
    /// the hook that may change it before records are counted.
    /// </summary>
    protected int _PageSize;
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

    protected int _PageIndex;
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

    /// <summary>
    /// Setting this also recomputes TotalPages as a ceiling, so PageSize must be set first.
    /// Example: 23 records with PageSize 10 gives 3 pages. When PageSize is 0 or less, TotalPages
    /// keeps its previous value.
    /// </summary>
    protected int _TotalRecords;
    public int TotalRecords
    {
      get
      {
        return this._TotalRecords;
      }
      set
      {
        if(PageSize > 0) 
          TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
        this._TotalRecords = value;
      }
    }
  
    protected int _TotalPages;
    public int TotalPages
    {
      get
      {
        return this._TotalPages;
      }
      set
      {
        this._TotalPages  = value;
      }
    }


    /// <summary>
    /// When true, LoadData moves PageIndex to the last page, whatever index was requested.
    /// </summary>
    protected bool _DisplayLastPage;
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

    /// <summary>
    /// Set by the sort handlers, by SaveData and by immediate deletions, and read in PreRender to
    /// decide whether to reload and rebind.
    /// </summary>
    protected bool _DataChanged = false;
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

    /// <summary>
    /// Also triggers a reload in PreRender. While true, AddNewRecords drops unsaved new rows
    /// instead of carrying them over.
    /// </summary>
    protected bool _ResetData = false;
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

    /// <summary>
    /// Number of blank rows to prepend on the next load. When it is above zero, LoadData rebuilds
    /// from the existing rows without querying; AddNewRecords sets it back to 0 after use.
    /// </summary>
    protected int _AddNewRecord = 0;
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

    /// <summary>
    /// Init assigns it from session or a default, and on postback LoadViewState runs after Init and
    /// replaces it with the view-state value. That makes it non-null by the time the sort handlers
    /// call Find on it.
    /// </summary>
    protected OrderBy _CurrentSortOrder = null;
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

    /// <summary>
    /// Null until LoadData runs, and DataBind does nothing further while it is null.
    /// </summary>
    protected EmploymentHistoryRecord[] _DataSource = null;
    public  EmploymentHistoryRecord[] DataSource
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
    
#endregion 

#region " Buttons Properties "

  
    /// <summary>
    /// Each header button is located by a recursive ID search on every access, and not cached. Load
    /// attaches the matching sort handler to each one.
    /// </summary>
    public LinkButton DateLeftLabel
    {
      get
      {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "DateLeftLabel")));
      }
    }
    
    public LinkButton DateStartedLabel
    {
      get
      {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "DateStartedLabel")));
      }
    }
    
    public LinkButton EmployerLocationLabel1
    {
      get
      {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerLocationLabel1")));
      }
    }
    
    public LinkButton EmployerNameLabel1
    {
      get
      {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerNameLabel1")));
      }
    }
    
    public LinkButton JobTitleLabel
    {
      get
      {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "JobTitleLabel")));
      }
    }

	#endregion
	
  /// <summary>
  /// Hands the URL to the page's expression evaluator and passes this control, so the page can
  /// route the placeholders back to EvaluateExpressions.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }
  
  /// <summary>
  /// Acts only when the URL has parameters addressed to this control. A URL containing "{" needs a
  /// selected row; as defined here GetSelectedRecordControl returns null, so such a URL makes this
  /// throw the no-record-selected message.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    bool needToProcess = AreAnyUrlParametersForMe(url, arg);
    if (needToProcess)
    {
      EmploymentHistoryTableControlRow recCtl = this.GetSelectedRecordControl();
      if (recCtl == null && url.IndexOf("{") >= 0) {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }

      EmploymentHistoryRecord rec = null;
      if (recCtl != null) {
      rec = recCtl.GetRecord();
      }
      return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    return url;  
  }

#region Postback Handling

    #region Events Preloaded

    /// <summary>
    /// Session values are read once and then removed, so a later Init falls back to the defaults
    /// (10 per page, first page) unless SaveControlsToSession has written them again.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
	{
        // Read the sort values from session.
        
    if (InSession(this, "Order_By"))
    {
      CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    }
    else
    {
      CurrentSortOrder = new OrderBy(true, true);
    }
    PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
    PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
        this.ClearControlsFromSession();
	}

	/// <summary>
	/// Handlers attached in code must be attached again on every request for ASP.NET to raise the
	/// header buttons' postback click events.
	/// </summary>
	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
    this.SaveControlsToSession_Ajax();


    

    DateLeftLabel.Click += new EventHandler(this.DateLeftLabel_Click);
    DateStartedLabel.Click += new EventHandler(this.DateStartedLabel_Click);
    EmployerLocationLabel1.Click += new EventHandler(this.EmployerLocationLabel1_Click);
    EmployerNameLabel1.Click += new EventHandler(this.EmployerNameLabel1_Click);
    JobTitleLabel.Click += new EventHandler(this.JobTitleLabel_Click);
	}
        
    
    
    
    #endregion

  #region " LoadData "
  
    
    /// <summary>
    /// Loads the rows to show. A clause with RunQuery false yields an empty table. Otherwise the
    /// count sets TotalPages and PageIndex is clamped: with 3 pages, an index of 5 or
    /// DisplayLastPage gives 2, and 0 pages gives 0. Records then come from the current rows when
    /// AddNewRecord is set, or from one fetched page. New rows are prepended last.
    /// </summary>
    public virtual void LoadData()
    {
      try
      {
        WhereClause wc = this.CreateWhereClause();
        // AddNewRecords still runs before returning, so any requested blank rows appear even when
        // there is no parent record.
        if (wc != null && !wc.RunQuery)
        {
            // Initialize an empty array of records
            ArrayList alist = new ArrayList(0);
            System.Type arrayType = typeof(EmploymentHistoryRecord);
            this.DataSource = (EmploymentHistoryRecord[])(alist.ToArray(arrayType));
            
            this.AddNewRecords();
            return;
        }

        OrderBy orderBy  = CreateOrderBy();

        // Runs before TotalRecords is set because the page count is computed from PageSize at that
        // moment.
        this.GetPageSize();
            
        // Get the total number of records to be displayed (based on the where clause).
        this.TotalRecords = EmploymentHistoryTable.GetRecordCount(wc);
            
        // Keep the page index within the available pages.
        if (this.TotalPages <= 0 || this.PageIndex < 0)
        {
          // Start from the first page.
          this.PageIndex = 0;
        }
        else if (DisplayLastPage || this.PageIndex >= this.TotalPages) 
        {
          // Display the last page.
          this.PageIndex = TotalPages - 1;
        }
        
        // The empty array and not null keeps DataBind going, so pagination and header hooks still
        // run for an empty table.
        if (this.TotalRecords <= 0) 
        {
            // No records were returned. Initialize an empty array of records.
            ArrayList alist = new ArrayList(0);
            System.Type arrayType = typeof(EmploymentHistoryRecord);
            this.DataSource = (EmploymentHistoryRecord[])alist.ToArray(arrayType);
        }
         else if (this.AddNewRecord > 0) 
        {
            // Adding blank rows keeps the rows already on screen, with their typed input, and does
            // not query again. Only saved rows are collected here; unsaved new rows come back
            // through AddNewRecords.
            ArrayList alist = new ArrayList(0);
            foreach(EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
            {
                if(!recControl.IsNewRecord)
                {
                    recControl.DataSource = recControl.GetRecord();
                    recControl.GetUIData();
                    alist.Add(recControl.DataSource);
                    // Added in the same order as alist, so UIData[i] stays matched to
                    // DataSource[i].
                    UIData.Add(recControl.PreservedUIData());
                }
            }
            System.Type arrayType = typeof(EmploymentHistoryRecord);
            this.DataSource = (EmploymentHistoryRecord[])(alist.ToArray(arrayType));
          }
        else
        {
            // Retrieve the records and set the table DataSource.
            // Only PageSize records are fetched starting at PageIndex (zero based).
            this.DataSource = EmploymentHistoryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }

        // Runs after every path that reaches here, so requested blank rows and unsaved new rows
        // always end up at the front.
        this.AddNewRecords();
      }

      catch (Exception ex)
      {
        
        // The replacement exception carries the combined message and wraps ex.InnerException, not
        // ex itself.
        string errorMessage = ex.Message;
        if (ex.InnerException != null) {
          errorMessage += " InnerException: " + ex.InnerException.Message;
        }
        throw new Exception(errorMessage, ex.InnerException);
      }
    }

   
    
  #endregion

  #region " DataBind "
  /// <summary>
  /// Binds the repeater to DataSource and then walks its items by index. That works because the
  /// repeater was bound to the same array, so item i pairs with DataSource[i] and, when present,
  /// UIData[i].
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null) {
      return;
    }

    this.BindPaginationControls();

    // Set the data source for the repeater child control.
    Repeater childRepeater = (Repeater)this.FindControl("EmploymentHistoryTableControlRepeater");
    if (childRepeater == null) { 
      return;
    }
    childRepeater.DataSource = DataSource;  
    childRepeater.DataBind();
     
    int index = 0;
    
    foreach (RepeaterItem item in childRepeater.Items)
    {
        EmploymentHistoryTableControlRow rowControl = ((EmploymentHistoryTableControlRow)(item.FindControl("EmploymentHistoryTableControlRow")));
        rowControl.DataSource = this.DataSource[index];
        if(this.UIData.Count > index)
        {
            rowControl.PreviousUIData = this.UIData[index];
        }
        rowControl.DataBind();
        
          
          
        // Rows marked for deferred deletion are bound but hidden until SaveData deletes them.
        rowControl.Visible = !this.InDeletedRecordIds(rowControl);
        index  += 1;
    }

    // These label hooks and SetFormulaControls are empty here, so overriding them is the way to
    // adjust headers after binding.
    this.SetDateLeftLabel();
    this.SetDateStartedLabel();
    this.SetEmployerLocationLabel1();
    this.SetEmployerNameLabel1();
    this.SetJobTitleLabel();

    
    
    this.SetFormulaControls();
    
    
    
        
  } 
  public virtual void SetFormulaControls()
  {
  
  }
    
    
    public virtual void RegisterPostback() 
    {
    	
        
    }

    /// <summary>
    /// Evaluates a formula against an optional record with this control as the caller. A null
    /// result becomes an empty string, and otherwise the value is formatted when a format is given
    /// or converted with ToString. The two shorter overloads pass null for the missing arguments.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      FormulaEvaluator fe = new FormulaEvaluator();
      fe.DataSource = dataSourceForEvaluate;
      fe.CallingControl = this;
      object result = fe.Evaluate(formula);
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
      return this.EvaluateFormula(formula, null, null);
    }

    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

    
    
    /// <summary>
    /// Reloads the sort order from session, falling back to the default, and returns to the first
    /// page. It does not set DataChanged, so PreRender does not reload because of this call alone.
    /// </summary>
    public virtual void ResetControl()
    {
        // Read the sort values from session.
        
    CurrentSortOrder.Reset();
    if (InSession(this, "Order_By"))
    {
      CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    }
    else
    {
      CurrentSortOrder = new OrderBy(true, true);
    }
    PageIndex = 0;
    }
    
    
    
    protected virtual void BindPaginationControls()
    {
        
    }
#endregion Postback Handling

#region "Methods"

    
    /// <summary>
    /// Deletions go first; visible rows are saved and hidden rows that are not marked for deletion
    /// are skipped. The flags make PreRender reload from the database, and ResetData keeps
    /// AddNewRecords from carrying the now-saved rows over as new. The deletion list is cleared so
    /// the same rows are not deleted twice.
    /// </summary>
    public virtual void SaveData()
    {
        foreach(EmploymentHistoryTableControlRow recCtl in this.GetRecordControls())
        {
            if(this.InDeletedRecordIds(recCtl))
            {
                recCtl.Delete();
            }
            else if(recCtl.Visible)
            {
                recCtl.SaveData();
            }
        }
        DataChanged = true;
        ResetData = true;
        foreach (EmploymentHistoryTableControlRow recCtl in this.GetRecordControls())
        {
            recCtl.IsNewRecord = false;
        }
        DeletedRecordIds = null;
    }

    /// <summary>
    /// Returns the same instance, not a copy, so changes the sort handlers make to CurrentSortOrder
    /// reach the next query directly.
    /// </summary>
    public virtual OrderBy CreateOrderBy()
    {
        // Use the Session or Default Sort Order
        return CurrentSortOrder;
    }

    protected virtual void GetPageSize()
    {
        
    }

    /// <summary>
    /// Builds the rows to put in front of the loaded records. Unless ResetData is set, visible
    /// unsaved rows are rebuilt from their text fields, and then AddNewRecord blank records go in
    /// front of those. Example: 2 requested, 1 unsaved, 3 loaded gives blank, blank, unsaved, then
    /// the 3 loaded rows.
    /// </summary>
    protected virtual void AddNewRecords()
    {
        ArrayList newRecordList = new ArrayList();
        List<Hashtable> newUIDataList = new List<Hashtable>();
        if(!this.ResetData)
        {
            Repeater repeaterCtl = ((Repeater)this.FindControl("EmploymentHistoryTableControlRepeater"));
            if (repeaterCtl  == null)
            {
                // Returns before AddNewRecord is reset, so a request for blank rows carries over
                // when the repeater cannot be found.
                return;
            }
            foreach (RepeaterItem repeatItem in repeaterCtl.Items)
            {
                EmploymentHistoryTableControlRow rowCtl = ((EmploymentHistoryTableControlRow)repeatItem.FindControl("EmploymentHistoryTableControlRow"));
                if(rowCtl.Visible && rowCtl.IsNewRecord)
                {
                  EmploymentHistoryRecord rec = new EmploymentHistoryRecord();
                    // Only fields with entered text are parsed into the new record; empty fields
                    // keep the record's default values.
                    if(rowCtl.DateLeft.Text != "") {
                      rec.Parse(rowCtl.DateLeft.Text, EmploymentHistoryTable.DateLeft);
                    }
                    if(rowCtl.DateStarted.Text != "") {
                      rec.Parse(rowCtl.DateStarted.Text, EmploymentHistoryTable.DateStarted);
                    }
                    if(rowCtl.EmployerLocation.Text != "") {
                      rec.Parse(rowCtl.EmployerLocation.Text, EmploymentHistoryTable.EmployerLocation);
                    }
                    if(rowCtl.EmployerName.Text != "") {
                      rec.Parse(rowCtl.EmployerName.Text, EmploymentHistoryTable.EmployerName);
                    }
                    if(rowCtl.JobTitle.Text != "") {
                      rec.Parse(rowCtl.JobTitle.Text, EmploymentHistoryTable.JobTitle);
                    }
                    newUIDataList.Add(rowCtl.PreservedUIData());
                    newRecordList.Add(rec);
                }
            }
        }
        for (int ctr = 1; ctr <= this.AddNewRecord; ctr++)
        {
            newRecordList.Insert(0, new EmploymentHistoryRecord());
            newUIDataList.Insert(0, new Hashtable());
        }
        this.AddNewRecord = 0;

        if (newRecordList.Count > 0)
        {
          // Get the current DataSource as an ArrayList
          ArrayList listDataSource = new ArrayList(this.DataSource);

          // Insert the new rows at the beginning of the ArrayList
          listDataSource.InsertRange(0, newRecordList);

          // Create the underlying Array of Business Record objects
          System.Type arrayType = typeof(EmploymentHistoryRecord);
          this.DataSource = (EmploymentHistoryRecord[]) listDataSource.ToArray(arrayType);
        }
        if (newUIDataList.Count > 0)
        {
            this.UIData.InsertRange(0, newUIDataList);
        }
    }

    /// <summary>
    /// Appends the row's id as "[id]", separated by commas, for example "[5],[9]". New rows are
    /// skipped because they have no stored record to delete.
    /// </summary>
    public void AddToDeletedRecordIds(EmploymentHistoryTableControlRow rec)
    {
        if (rec.IsNewRecord) {
            return;
        }

        if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
            this.DeletedRecordIds += ",";
        }
        this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
    }

    protected string _DeletedRecordIds = null;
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

    /// <summary>
    /// Matching the bracketed form means "[1]" does not match inside "[12]".
    /// </summary>
    protected virtual bool InDeletedRecordIds(EmploymentHistoryTableControlRow rec)
    {
        if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
            return false;
        }

        return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }

     
     
     
     
     
     /// <summary>
     /// Empty per-column hooks that DataBind calls after the rows are bound.
     /// </summary>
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
                    
     
     
  /// <summary>
  /// Reload and rebind run inside a database transaction that is always ended in finally. Any
  /// exception is shown to the user as a script alert and is not rethrown.
  /// </summary>
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      DbUtils.StartTransaction();
      
      
      this.RegisterPostback();

      
      
      
      // Skips the reload when the page already reports an error, so the rows keep what the user
      // entered.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
         this.LoadData();
         this.DataBind();
      }

    }
    catch(Exception ex)
    {
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }
  

    
    
    /// <summary>
    /// Writes the same keys that Control_Init reads and then removes, so they carry sort order,
    /// paging and pending deletions across to the next Init.
    /// </summary>
    protected override void SaveControlsToSession()
    {
        base.SaveControlsToSession();
        
    // Save sort and paging values to session.
    
    if (this.CurrentSortOrder != null) {
      this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    }
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
    this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }

  /// <summary>
  /// Stores the page's app-relative path under a fixed session key that any control in the session
  /// can read.
  /// </summary>
  protected void SaveControlsToSession_Ajax()
  {
      HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
  }

   
    protected override void ClearControlsFromSession()
    {
        base.ClearControlsFromSession();
        
    // Clear sort and paging values from session.
    
    RemoveFromSession(this, "Order_By");
    RemoveFromSession(this, "Page_Index");
    RemoveFromSession(this, "Page_Size");
    RemoveFromSession(this, "DeletedRecordIds");
  }
    
    /// <summary>
    /// View state is kept per control, so the plain "Page_Index" and "Page_Size" keys are not
    /// shared with other controls. A missing sort entry falls back to the default order.
    /// </summary>
    protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    
    string orderByStr = (string)ViewState["EmploymentHistoryTableControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0)
    {
      CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
    }
    else
    {
      CurrentSortOrder = new OrderBy(true, true);
    }
    if(ViewState["Page_Index"] != null)
      this.PageIndex = (int)ViewState["Page_Index"];
    if(ViewState["Page_Size"] != null)
      this.PageSize = (int)ViewState["Page_Size"];
    this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
  }
  
   /// <summary>
   /// The values are written before calling the base so they are included in the state it returns.
   /// </summary>
   protected override object SaveViewState()
  {
    
    if (this.CurrentSortOrder != null)
    {
      this.ViewState["EmploymentHistoryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    }
    this.ViewState["Page_Index"] = this.PageIndex;
    this.ViewState["Page_Size"] = this.PageSize;
    this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
    return (base.SaveViewState());
  }

    
    
    
    
    
    
    /// <summary>
    /// The first click on a column not in the sort replaces the whole sort with that column
    /// ascending, and each later click reverses its direction. DataChanged makes PreRender reload
    /// with the new order. The other four header handlers follow the same pattern.
    /// </summary>
    public virtual void DateLeftLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(EmploymentHistoryTable.DateLeft);
      if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EmploymentHistoryTable.DateLeft, OrderByItem.OrderDir.Asc);
      }
      else {
        sd.Reverse();
      }
      DataChanged = true;
    }
    
    
    
    public virtual void DateStartedLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(EmploymentHistoryTable.DateStarted);
      if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EmploymentHistoryTable.DateStarted, OrderByItem.OrderDir.Asc);
      }
      else {
        sd.Reverse();
      }
      DataChanged = true;
    }
    
    
    
    public virtual void EmployerLocationLabel1_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(EmploymentHistoryTable.EmployerLocation);
      if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EmploymentHistoryTable.EmployerLocation, OrderByItem.OrderDir.Asc);
      }
      else {
        sd.Reverse();
      }
      DataChanged = true;
    }
    
    
    
    public virtual void EmployerNameLabel1_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(EmploymentHistoryTable.EmployerName);
      if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EmploymentHistoryTable.EmployerName, OrderByItem.OrderDir.Asc);
      }
      else {
        sd.Reverse();
      }
      DataChanged = true;
    }
    
    
    
    public virtual void JobTitleLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = CurrentSortOrder.Find(EmploymentHistoryTable.JobTitle);
      if (sd == null) {
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(EmploymentHistoryTable.JobTitle, OrderByItem.OrderDir.Asc);
      }
      else {
        sd.Reverse();
      }
      DataChanged = true;
    }
    

#region Helper Functions

  

    /// <summary>
    /// As defined here no row counts as selected, so callers see no selection.
    /// </summary>
    public virtual EmploymentHistoryTableControlRow GetSelectedRecordControl()
    {
        

        return null;
    }

    /// <summary>
    /// Returns an empty array here, so DeleteSelectedRecords as defined here always throws the
    /// no-record-selected message.
    /// </summary>
    public virtual EmploymentHistoryTableControlRow[] GetSelectedRecordControls()
    {
        
        return (EmploymentHistoryTableControlRow[])((new ArrayList()).ToArray(Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow.EmploymentHistoryTableControlRow")));
    }

    /// <summary>
    /// With deferDeletion, saved rows are marked in DeletedRecordIds and every selected row is
    /// hidden until SaveData. Without it, each row is deleted at once and the flags force a fresh
    /// load.
    /// </summary>
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
        EmploymentHistoryTableControlRow[] recList  = this.GetSelectedRecordControls();
        if (recList.Length == 0) {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }

        foreach (EmploymentHistoryTableControlRow recCtl in recList) {
          if (deferDeletion) {
            if (!recCtl.IsNewRecord) {
                this.AddToDeletedRecordIds(recCtl);
            }
            recCtl.Visible = false;
          }
          else {
            recCtl.Delete();
            DataChanged = true;
            ResetData = true;
          }
        }
    }

    /// <summary>
    /// Returns one row control for each repeater item, in repeater order, or null when the repeater
    /// is not found.
    /// </summary>
    public EmploymentHistoryTableControlRow[] GetRecordControls()
    {
        ArrayList recList = new ArrayList();
        Repeater rep = ((Repeater)this.FindControl("EmploymentHistoryTableControlRepeater"));

        if (rep == null)
        {
            return null;
        }
        
        foreach (RepeaterItem repItem in rep.Items)
        {
            EmploymentHistoryTableControlRow recControl = ((EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow"));
            recList.Add(recControl);
        }

        return (EmploymentHistoryTableControlRow[])recList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow.EmploymentHistoryTableControlRow"));
    }
  
  /// <summary>
  /// Hides the base Page with the application page type, so resource lookups, expression evaluation
  /// and the page error flag can be used without casting.
  /// </summary>
  public new JobApplication.UI.BaseApplicationPage Page 
  {
      get {
          return ((JobApplication.UI.BaseApplicationPage)(base.Page));
      }
  }
#endregion
#endregion
#endregion
}

  
}
