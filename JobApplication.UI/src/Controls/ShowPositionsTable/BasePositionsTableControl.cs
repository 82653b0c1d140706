namespace JobApplication.UI.Controls.ShowPositionsTable
{
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;

#endregion

  
//
// This is the base user control class for the PositionsTableControl user control.  
// The MyPositionsTableControl(user control class) subclasses this
// base class to customize the html and logic.  
//
// In the .aspx, .aspx.cs, and BasePositionsTableControl.cs a naming convention is 
// used. This base class name is built up from the following:
// 'Base' [Table Name (PositionsTable)] 'TableControl'
//
public class BasePositionsTableControl            : BaseApplicationTableControl
{
        
      
  
    // Variable to store the parent selected value in a master/detail relationship.
    private string parentSelectedKeyValue;

    private string _DeletedRecordIds;
    private int _PageSize;
    private int _PageIndex;
    private int _TotalRecords;
    private int _TotalPages;
    private bool _DisplayLastPage;
    private bool _DataChanged;
    private bool _ResetData;
    private int _AddNewRecord;
    private OrderBy _CurrentSortOrder;
    private PositionsRecord[] _DataSource;
    private List<Hashtable> _UIData = new List<Hashtable>();
  
  
        #region "Constructor and initialization code"
  
  /// <summary>
  /// Wires this control's page lifecycle handlers; subclasses override them.
  /// </summary>
  public BasePositionsTableControl()
  {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
  }
    
    // To customize, override this method in PositionsTableControl.
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // Register the event handlers.
          this.TitleFilter.SelectedIndexChanged += new EventHandler(this.TitleFilter_SelectedIndexChanged);

    // Reload the state in case this was a cross page post back.
      if (!Page.IsPostBack)
      {
        // Get the state from session
        string wherePositionsSearch="";
        if (InSession(this.PositionsSearch))
        {
          wherePositionsSearch= this.GetFromSession(this.PositionsSearch);
        }

        if (wherePositionsSearch!= null &&
            wherePositionsSearch!= "")
        {
          this.PositionsSearch.Text= wherePositionsSearch;
        }
      }

    // Reload the state in case this was a cross page post back.
      if (!Page.IsPostBack)
      {
        // Get the state from session
        string whereTitleFilter="";
        if (InSession(this.TitleFilter))
        {
          whereTitleFilter= this.GetFromSession(this.TitleFilter);
        }

        if (whereTitleFilter!= null &&
            whereTitleFilter!= "")
        {
          {
            string[] keys = whereTitleFilter.Split(new char[] {','});
            int j = 0;
            foreach (string key in keys)
            {
              // The saved value starts with a comma, so splitting ",Clerk,Driver" gives "",
              // "Clerk", "Driver". Empty tokens are skipped until the first value is added, which
              // drops the leading empty one.
              if (j != 0 || !key.ToString().Equals("")) {
              // Create an ListItem object instead of string.
                TitleFilter.Items.Add(key);
                // Items[j] is the item just added only while the list starts empty. j counts the
                // added items, not the tokens.
                this.TitleFilter.Items[j].Selected = true;
                j += 1;
              }
            }
          }

            // Every restored title is left selected.
            foreach (ListItem key in this.TitleFilter.Items)
            {
              key.Selected = true;
            }
        }
      }

    // Get the current sort order from session.
    if (InSession(this, "Order_By"))
    {
      CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    }
    else
    {
      // The default sort is used when no sort was saved.
      CurrentSortOrder = new OrderBy(true, true);
    }

    // Defaults to 10 rows on page 0 when nothing is in session.
    this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));

    this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
    // Session state is used once. Later postbacks get paging and sort from view state.
    this.ClearControlsFromSession();
  }
        
        // To customize, override this method in PositionsTableControl.
  protected virtual void Control_Load(object sender, EventArgs e)
  {
    SaveControlsToSession_Ajax();

    // Show confirmation message on Click
    this.PositionsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
    
    // Setup the pagination events.
    this.PositionsPagination.FirstPage.Click += new ImageClickEventHandler(PositionsPagination_FirstPage_Click);
    this.PositionsPagination.LastPage.Click += new ImageClickEventHandler(PositionsPagination_LastPage_Click);
    this.PositionsPagination.NextPage.Click += new ImageClickEventHandler(PositionsPagination_NextPage_Click);
    this.PositionsPagination.PageSizeButton.Click += new EventHandler(PositionsPagination_PageSizeButton_Click);
    this.PositionsPagination.PreviousPage.Click += new ImageClickEventHandler(PositionsPagination_PreviousPage_Click);

        // Setup the filter and search events.
          this.TitleLabel1.Click += new EventHandler(TitleLabel1_Click);
          this.PositionsDeleteButton.Click += new ImageClickEventHandler(PositionsDeleteButton_Click);
        
          this.PositionsExportCSVButton.Click += new ImageClickEventHandler(PositionsExportCSVButton_Click);


          this.PositionsExportExcelButton.Click += new ImageClickEventHandler(PositionsExportExcelButton_Click);


          this.PositionsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Positions";
          // Opens the import page in a centered 700x500 window and returns false so the button
          // does not post. With availHeight 1000, top is (1000 - 500) / 2 = 250.
          this.PositionsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(PositionsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
          this.PositionsImportButton.Click += new ImageClickEventHandler(PositionsImportButton_Click);
        
          this.PositionsPDFButton.Click += new ImageClickEventHandler(PositionsPDFButton_Click);


        
          this.PositionsRefreshButton.Click += new ImageClickEventHandler(PositionsRefreshButton_Click);


          this.PositionsResetButton.Click += new ImageClickEventHandler(PositionsResetButton_Click);
        
          this.PositionsWordButton.Click += new ImageClickEventHandler(PositionsWordButton_Click);


          this.PositionsFilterButton.Button.Click += new System.EventHandler(this.PositionsFilterButton_Click);
          
          this.PositionsSearchButton.Button.Click += new System.EventHandler(this.PositionsSearchButton_Click);
  }
        
        #endregion

        #region "Helper functions"
  
  public virtual void LoadData()
  {
    try
    {
      // Set the update mode, the current page index for the data grid,
      // and the sort expression.
      WhereClause wc = this.CreateWhereClause();
      // When the filter says not to query, only the unsaved new rows are shown, on top of an empty
      // list.
      if(wc != null && !wc.RunQuery)
      {
        ArrayList joinTemp = new ArrayList(0);
        Type typeClass=typeof(PositionsRecord);
        this.DataSource = (PositionsRecord[])joinTemp.ToArray(typeClass);  
        this.AddNewRecords();  
        return;
      }
      OrderBy orderBy = CreateOrderBy();
      GetPageSize();
        
      // Get the total number of records to be displayed.
      this.TotalRecords = BasePositionsTable.GetRecordCount(wc);

      // Set the page index in case the tables is filtered and
      // the index is not valid any more.
      if (this.TotalPages <= 0 || this.PageIndex < 0)
      {
        PageIndex = 0;
      }
      else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
      {
        // We are going to the last page in case the new total pages is
        // less than the original count.
        PageIndex = this.TotalPages - 1;
      }
      
      // Retreive the records and set the table DataSource.
      // Only PageSize records are fetcheds starting at PageIndex (zero based).
      if (this.TotalRecords <= 0)
      {
        // No records were returned.
        ArrayList join = new ArrayList(0);
        Type type=typeof(PositionsRecord);
        this.DataSource = (PositionsRecord[])join.ToArray(type);
      }
      else if (this.AddNewRecord > 0)
      {
        // get the undisplayed records in the current page and re-insert them into the table.
        ArrayList join = new ArrayList(0);
        foreach (PositionsTableControlRow recCtl in GetRecordControls())
        {
          if (recCtl.IsNewRecord == false)
          {
            recCtl.DataSource = recCtl.GetRecord();
            recCtl.GetUIData();
            join.Add(recCtl.DataSource);
            this.UIData.Add(recCtl.PreservedUIData());
            
          }
        }
        Type type=typeof(PositionsRecord);
        this.DataSource = (PositionsRecord[])join.ToArray(type);
      }
      else
      {
        this.DataSource = BasePositionsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
      }
      
      // Add any new record to the array list.
      this.AddNewRecords();
      
      // reset the select all checkbox
        PositionsToggleAll.Checked = false;
    }
    
    catch (Exception ex)
    {
        // The new exception keeps the inner exception's message in its own message.
        string message = ex.Message;
        if (ex.InnerException != null)
            message += " InnerException: " + ex.InnerException.Message;
            throw new Exception(message, ex.InnerException);
    }
  }

  public override void DataBind()
  {
    // The following code helps to reduce the time required to data bind
    // the control.  If the data has not changed then there is no need to 
    // requery and databind the data from the database.  In order to make 
    // dynamically added rows to be persisted each time, we need to save their info.
    base.DataBind();

    if (this.DataSource == null)
    {
      return;
    }

    this.BindPaginationControls();

    // Populate all of the repeaters.
    Repeater rep = (Repeater)FindControl("PositionsTableControlRepeater");
    if (rep == null)
      return;
    rep.DataSource = this.DataSource;
    rep.DataBind();
    
    // Loop through all the items in the Repeater and databind each one.
    int index = 0;
    foreach (RepeaterItem repItem in rep.Items)
    {
      PositionsTableControlRow recControl = (PositionsTableControlRow)repItem.FindControl("PositionsTableControlRow");
      recControl.DataSource = this.DataSource[index];
      // UIData lines up with DataSource by position. AddNewRecords prepends to both lists so the
      // positions stay aligned.
      if (this.UIData.Count > index)
        recControl.PreviousUIData = this.UIData[index];
      recControl.DataBind();
      // Rows queued for deferred deletion stay bound but hidden until SaveData runs.
      recControl.Visible = !this.InDeletedRecordIds(recControl);
      index += 1;
    }

    this.SetPositionsSearch();
    this.SetTitleFilter();
    
    this.SetTitleLabel();

    this.SetTitleLabel1();
    
    this.SetFormulaControls();
  }

  public virtual void SetFormulaControls()
  {
  }

  public virtual void RegisterPostback()
  {
    // These buttons write a file to the response, so they must cause a full postback and not a
    // partial one.
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsExportCSVButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsExportExcelButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsPDFButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsWordButton"));
  }

  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
  {
    FormulaEvaluator fe = new FormulaEvaluator();
    fe.DataSource = dataSourceForEvaluate;
    fe.CallingControl = this;
    object o = fe.Evaluate(formula);
    if (o == null)
      return "";
    if (format != null)
      return JobApplication.Data.BaseFormulaUtils.Format(o, format);
    return o.ToString();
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
  /// Sets the controls on the panel based on the filters and sorts applied to the table control.
  /// </summary>
  public virtual void ResetControl()
  {
    // Reset the filter fields.
    this.TitleFilter.ClearSelection();    
    this.PositionsSearch.Text = ""; 

    // Reset sort fields and current sort view.
    this.CurrentSortOrder.Reset();
    if (InSession(this, "Order_By"))
    {
      CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    }
    else
    {
      CurrentSortOrder = new OrderBy(true, true);
    }               

    this.PageIndex = 0;
  }

  protected virtual void BindPaginationControls()
  {
      // Set the pagination controls.
      PositionsPagination.FirstPage.Enabled = (this.PageIndex != 0);
      PositionsPagination.LastPage.Enabled = (this.PageIndex != this.TotalPages-1);
      
      // With zero pages the index 0 is never equal to TotalPages - 1 (which is -1), so Last and
      // Next would stay enabled without this.
      if (this.TotalPages == 0)
        PositionsPagination.LastPage.Enabled = false;

      PositionsPagination.NextPage.Enabled = (this.PageIndex != this.TotalPages-1);
      
      if (this.TotalPages == 0)
        PositionsPagination.NextPage.Enabled = false;

      PositionsPagination.PreviousPage.Enabled = (this.PageIndex != 0);
      
      // Page numbers are shown 1-based, and "0" is shown when there are no rows.
      if (this.TotalPages > 0)        
        PositionsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      else
        PositionsPagination.CurrentPage.Text = "0";
        
      PositionsPagination.PageSize.Text = this.PageSize.ToString();
      PositionsPagination.TotalItems.Text = this.TotalRecords.ToString();
      PositionsPagination.TotalPages.Text = this.TotalPages.ToString();

  }

  public virtual void SaveData()
  {
    // Delete the rows marked as deleted and save the visible ones.
    foreach (PositionsTableControlRow recCtl in GetRecordControls())
    {
      if (this.InDeletedRecordIds(recCtl))
      {
        recCtl.Delete();
      }
      else if (recCtl.Visible)
      {
        recCtl.SaveData();
      }
    }

    // Reset the data in the grid to force it to requery the database.
    this.DataChanged = true;
    this.ResetData = true;

    // All rows are now stored in the database.
    foreach (PositionsTableControlRow recCtl in GetRecordControls())
    {
      recCtl.IsNewRecord = false;
    }

    // Clearing the queue here keeps the deleted rows from being deleted again on the next save.
    this.DeletedRecordIds = null;
  }

  public virtual OrderBy CreateOrderBy()
  {
    // The CurrentSortOrder property is of type OrderBy, and it is initialized either
    // on Control_Init, by the previous Sort Order, or by clicking on a column header.
    return this.CurrentSortOrder; 
  }

  public string ParentSelectedKeyValue
  {
    get { return this.parentSelectedKeyValue; }
    set { this.parentSelectedKeyValue = value; }
  }
  
  /// <summary>
  /// Creates the where clause using the current filter controls on the page.
  /// </summary>
  /// <returns>a where clause generated from the page values.</returns>
  public virtual WhereClause CreateWhereClause()
  {
      // The table instance is shared, so its inner filter is cleared before each clause is built.
      PositionsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause() Compose the WHERE clause consiting of:
      // 1. Static clause defined at design time.
      // 2. User selected search criteria.

    if (MiscUtils.IsValueSelected(this.PositionsSearch))
    {
      // Suggestions are shown with "..." added by FormatSuggestions. Stripping three leading and
      // three trailing dots turns a picked "...Engineer..." back into "Engineer".
      if (this.PositionsSearch.Text.StartsWith("...")) {
        this.PositionsSearch.Text = this.PositionsSearch.Text.Substring(3, this.PositionsSearch.Text.Length - 3);
      }
      if (this.PositionsSearch.Text.EndsWith("...")) {
        this.PositionsSearch.Text = this.PositionsSearch.Text.Substring(0, this.PositionsSearch.Text.Length - 3);
      }
      
      string matchText= MiscUtils.GetSelectedValue(PositionsSearch, GetFromSession(this.PositionsSearch));
      
      if (MiscUtils.IsValueSelected(this.PositionsSearch))
      {
        WhereClause joinTemp2 = new WhereClause();
         joinTemp2.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, matchText, true, false);          
         wc.iAND(joinTemp2);
        
      }
    }

    int selectedTitleFilterCount=0;
    if (MiscUtils.IsValueSelected(TitleFilter))
    {
      // Check if "any" was selected - if not then construct the filter.
      
      int numSelected=0;        
      for (int i = 0; i < this.TitleFilter.Items.Count; i++) {
        if (this.TitleFilter.Items[i].Selected) {
          numSelected++;
          selectedTitleFilterCount++;
        }
      }
      
      {
        WhereClause joinTemp2 = new WhereClause();
        foreach (ListItem item in this.TitleFilter.Items) {
          if (item.Selected) {
            if (item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") {
              // "Any" or "Please Select" is dropped when other titles are also chosen, so the
              // filter matches only real titles.
              if (numSelected > 1) {
                // Deselect this item.
                item.Selected = false;
              } else {
                // Any is selected, don't bother to filter on this.
              }
            }
          }
          if (item.Selected) {
            joinTemp2.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
          }
        }
        wc.iAND(joinTemp2);
      }
    }

    // The limit is checked after the clause is built. More than 50 titles throws a localized error
    // that carries the limit and the count.
    if (selectedTitleFilterCount > 50) {
      // Log an error since user attempted to select too many items.
      throw new Exception(Page.GetResourceValue("Err:SelectedItemOverLimit", "JobApplication").Replace("{Limit}", "50").Replace("{SelectedCount}", selectedTitleFilterCount.ToString()));
    }

        // Check that we should run the query based on the filters selected.
        bool RunQuery = false;
        if (MiscUtils.IsValueSelected(this.PositionsSearch) || InSession(this.PositionsSearch)) {
          RunQuery = true;
        }
        
        if (MiscUtils.IsValueSelected(this.TitleFilter) || InSession(this.TitleFilter)) {
          RunQuery = true;
        }
        
        // With no search text and no title filter, whether posted or in session, LoadData shows an
        // empty table and does not query.
        if (!RunQuery)
          wc.RunQuery = false;
        return wc;
  }
  
  public virtual WhereClause CreateWhereClause(String searchText, String fromSearchControl, String AutoTypeAheadSearch, String AutoTypeAheadWordSeparators)
  {
    PositionsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    // CreateWhereClause() Compose the WHERE clause consiting of:
    // 1. Static clause defined at design time.
    // 2. User selected search criteria.

      // Try to get the appRelativeVirtualPath name for this application.
      String appRelativeVirtualPathName = (String)HttpContext.Current.Session["AppRelativeVirtualPath"];
        
      // The search text is used only when the request comes from the PositionsSearch box. The
      // title filter below applies either way.
      if (MiscUtils.IsValueSelected(searchText) && (fromSearchControl == "PositionsSearch")) {
        String callerSearchText = searchText;
        if (searchText.StartsWith("...")) {
          callerSearchText = searchText.Substring(3, searchText.Length - 3);
        }
        if (searchText.EndsWith("...")) {
          callerSearchText = searchText.Substring(0, searchText.Length - 3);
        }

        callerSearchText = callerSearchText.Trim();  
          
        if (MiscUtils.IsValueSelected(searchText))
        {
          {
            WhereClause joinTemp2 = new WhereClause();
            // In word-start mode a title matches when it begins with the text, or when the text
            // follows a separator. "Dev" matches "Lead Developer" through " Dev".
            if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
              joinTemp2.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Starts_With, callerSearchText, true, false);
              joinTemp2.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + callerSearchText, true, false);
            } else {
              joinTemp2.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, callerSearchText, true, false);
            }
            wc.iAND(joinTemp2);
          }
        }
      }
    {
    // This key must match the one SaveControlsToSession_Ajax writes on each load: session id, then
    // application-relative page path, then "TitleFilter_Ajax".
    string selectedTitleFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelativeVirtualPathName+"TitleFilter_Ajax"];
    if (MiscUtils.IsValueSelected(selectedTitleFilter) && selectedTitleFilter != null) {
      {
        string[] keys = selectedTitleFilter.Split(new char[] {','});
        int j = 0;

        WhereClause joinTemp2 = new WhereClause();
        foreach (string key in keys)
        {
          if (j != 0 || !key.ToString().Equals("")) {
            joinTemp2.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo, key, false, false);
            j += 1;
          }
        }
        wc.iAND(joinTemp2);
      }
    }
    }
    
    return wc;
  }

  public virtual string[] GetAutoCompletionList_PositionsSearch(string prefixText, int count)
  {
    System.Collections.ArrayList resultList = new System.Collections.ArrayList();
    int pageIndex = 0;
    
    WhereClause wc = CreateWhereClause(prefixText, "PositionsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
  
    // Scans at most 5 pages of 100 records, so 500 titles. It stops early when enough suggestions
    // are found or a page returns fewer than 100.
    while (resultList.Count < count && pageIndex < 5)
    {
      PositionsRecord[] records = BasePositionsTable.GetRecords(wc, null, pageIndex, 100);   
      string potentialMatchText = "";
      
      foreach (PositionsRecord rec in records)
      {
        if (resultList.Count >= count)
          break;
          
        potentialMatchText = rec.Format(BasePositionsTable.Title);
        // Extra check to ensure that the first ColumnLength characters of the text contain the search string.
        if (potentialMatchText != null && potentialMatchText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
        {
          // The separator here is a .NET regex class: any character that is not an ASCII letter or
          // digit. Suggestions are cut to 50 characters.
          bool formatResult = FormatSuggestions(prefixText, potentialMatchText, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
          
        }
        
      }
      
      if (records.Length < 100) {
        // No more records.
        break;
      }

      pageIndex += 1;
    }
    resultList.Sort();  
    string[] results = new string[resultList.Count];
    System.Array.Copy(resultList.ToArray(), results, resultList.Count);
    return results;
  }

  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList) {
    // The caller guarantees that resultItem contains prefixText ignoring case, so this index is
    // not -1 before it is used to read a character.
    int index = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
    string itemToAdd = null;
    bool isFound = false;
    bool isAdded = false;
    string escapedPrefixText = Regex.Escape(prefixText);

    // Look for the search text at the beginning of a word.
    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0) {
      // The separator class is part of the pattern, so the match index points at the separator.
      // For "Lead Developer" and prefix "dev", " Dev" is found at index 4.
      Regex wordStartRegex = new Regex(AutoTypeAheadWordSeparators + escapedPrefixText, RegexOptions.IgnoreCase);
      if (wordStartRegex.IsMatch(resultItem)) {
        index = wordStartRegex.Match(resultItem).Index;
        isFound = true;
      }
      // When the character found is not a space, the start widens to the whole preceding non-space
      // run. For "Senior-Developer" and prefix "dev", the index becomes 0 and the full title is
      // shown.
      if (resultItem[index].ToString() != " ") {
        Regex wordRegex = new Regex("\\S*" + AutoTypeAheadWordSeparators + escapedPrefixText, RegexOptions.IgnoreCase);
        if (wordRegex.IsMatch(resultItem)) {
          index = wordRegex.Match(resultItem).Index;
          isFound = true;
        }
      }
    }

    // Without a word-start match, and outside anywhere mode, nothing is added and the method
    // returns false.
    if (index == 0 || isFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
        // Display the text starting at the matched word.
        Regex anywhereRegex = new Regex("\\S*" + escapedPrefixText, RegexOptions.IgnoreCase);
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && anywhereRegex.IsMatch(resultItem)) {
          // In anywhere mode the display starts at the non-space run that holds the match, not at
          // the match itself.
          index = anywhereRegex.Match(resultItem).Index;
          isFound = true;
        }
        if (resultItem.Length - index <= columnLength) {
          if (index == 0) {
            itemToAdd = resultItem;
          } else {
            itemToAdd = "..." + resultItem.Substring(index, resultItem.Length - index);
          }
        } else if (index == 0) {
          // Both cases cut to exactly columnLength characters. At 50 and an 80-character title:
          // index 0 gives 47 characters plus "..."; index 10 gives "..." plus 44 characters plus
          // "...".
          itemToAdd = resultItem.Substring(index, columnLength - 3) + "...";
        } else {
          itemToAdd = "..." + resultItem.Substring(index, columnLength - 6) + "...";
        }
      } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
        // Display the text with the match in the middle.
        int halfLength = columnLength / 2;
        if (resultItem.Length <= columnLength) {
          itemToAdd = resultItem;
        } else if (index + prefixText.Length == columnLength) {
          itemToAdd = resultItem.Substring(0, columnLength) + "...";
        } else if (resultItem.Length - index < halfLength) {
          itemToAdd = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
        } else if (index <= halfLength) {
          itemToAdd = resultItem.Substring(0, columnLength) + "...";
        } else {
          itemToAdd = "..." + resultItem.Substring(index - halfLength, columnLength) + "...";
        }
      } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
        // Display the text ending at the end of the matched word.
        Regex spaceRegex = new Regex("\\s", RegexOptions.IgnoreCase);
        int matchEnd = resultItem.IndexOf(prefixText, Math.Max(index, 0), StringComparison.CurrentCultureIgnoreCase);
        matchEnd = (matchEnd < 0) ? index + 1 : matchEnd + prefixText.Length;
        if (spaceRegex.IsMatch(resultItem, matchEnd)) {
          index = spaceRegex.Match(resultItem, matchEnd).Index;
        } else {
          index = resultItem.Length;
        }
        if (index > resultItem.Length) {
          index = resultItem.Length;
        }
        if (index <= columnLength) {
          if (index == resultItem.Length) {
            itemToAdd = resultItem.Substring(0, index);
          } else {
            itemToAdd = resultItem.Substring(0, index) + "...";
          }
        } else if (index == resultItem.Length) {
          itemToAdd = "..." + resultItem.Substring(index - (columnLength - 3), columnLength - 3);
        } else {
          itemToAdd = "..." + resultItem.Substring(index - (columnLength - 6), columnLength - 6) + "...";
        }
      }

      // Cut the text at the line breaks around the matched text.
      int prefixTextIndex = itemToAdd.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
      Regex lineBreakRegex = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
      int lineBreakIndex = -1;
      if (lineBreakRegex.IsMatch(itemToAdd, prefixTextIndex)) {
        lineBreakIndex = lineBreakRegex.Match(itemToAdd, prefixTextIndex).Index;
      }
      if (lineBreakIndex > -1) {
        if (itemToAdd.EndsWith("...")) {
          itemToAdd = itemToAdd.Substring(0, lineBreakIndex) + "...";
        } else {
          itemToAdd = itemToAdd.Substring(0, lineBreakIndex);
        }
      }

      Regex previousLineBreakRegex = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      int previousLineBreakIndex = -1;
      if (previousLineBreakRegex.IsMatch(itemToAdd, prefixTextIndex)) {
        previousLineBreakIndex = previousLineBreakRegex.Match(itemToAdd, prefixTextIndex).Index;
      }
      if (previousLineBreakIndex > -1) {
        if (itemToAdd.StartsWith("...")) {
          itemToAdd = "..." + itemToAdd.Substring(previousLineBreakIndex + previousLineBreakRegex.Match(itemToAdd, prefixTextIndex).Length);
        } else {
          itemToAdd = itemToAdd.Substring(previousLineBreakIndex + previousLineBreakRegex.Match(itemToAdd, prefixTextIndex).Length);
        }
      }

      // Entries are stored in double quotes, and a duplicate display text is added only once.
      if (itemToAdd != null && !resultList.Contains("\"" + itemToAdd + "\"")) {
        resultList.Add("\"" + itemToAdd + "\"");
        isAdded = true;
      }
    }
    return isAdded;
  }


  /// <summary>
  /// Checks the number of rows set on the pagination control.
  /// </summary>
  protected virtual void GetPageSize()
  {
            if (PositionsPagination.PageSize.Text.Length > 0) {
              // Use the value set on the Pagination control.
            }
  }

  /// <summary>
  /// Use the rows that are persisted on the client by iterating
  /// the rows and creating additional rows for them.  This is used by
  /// to preseve dynamic rows on postbacks.
  /// </summary>
  protected virtual void AddNewRecords()
  {
    ArrayList newRecordList = new ArrayList();
    List<Hashtable> newUIRecordList = new List<Hashtable>();
    
    // Loop though all the record controls and if the record control
    // does not have a unique record id set, then create a record
    // and add it to the list.
    if (!this.ResetData)
    {
      Repeater rep = (Repeater)FindControl("PositionsTableControlRepeater");
      if (rep == null)
      {
        return;
      }
      foreach (RepeaterItem repItem in rep.Items)
      {
        PositionsTableControlRow recControl = (PositionsTableControlRow)repItem.FindControl("PositionsTableControlRow");
        
        if (recControl.Visible == false)
        {
          continue;
        }
        
        if(recControl.IsNewRecord)
        {
          PositionsRecord rec = new PositionsRecord();
          
        if (recControl.Title.Text != "") {
          rec.Parse(recControl.Title.Text, BasePositionsTable.Title);
        }
          newUIRecordList.Add(recControl.PreservedUIData());
          newRecordList.Add(rec);
        }
        
      }
    }

    // Add the new records one by one so they appear at the top of the
    // list.  This is done this way because we get them from the database
    // alphabetically and easier to add them this way.
    for (int i = 1; i <= this.AddNewRecord; i++)
    {
      newRecordList.Insert(0, new PositionsRecord());
      newUIRecordList.Insert(0, new Hashtable());
    }
    // The request is used once; the next load adds no more blank rows.
    this.AddNewRecord = 0;
    
    // Add the new records to the array list.
    if (newRecordList.Count > 0)
    {
      ArrayList existingList = new ArrayList(this.DataSource);
      existingList.InsertRange(0, newRecordList);

      Type typeClass=typeof(PositionsRecord);
      this.DataSource = (PositionsRecord[])existingList.ToArray(typeClass);
    }
    
    // Add the new ui records to the existing ui records hashtable.
    if (newUIRecordList.Count > 0)
    {
      this.UIData.InsertRange(0, newUIRecordList);
    }
  }

  public void AddToDeletedRecordIds(PositionsTableControlRow rec)
  {
    // New rows have no stored record, so there is nothing to delete later. Hiding them is enough.
    if (rec.IsNewRecord) {
      return;
    }

    if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
      this.DeletedRecordIds += ",";
    }
    
    // Ids are appended as "[id]", joined by commas. The bracket form is what InDeletedRecordIds
    // searches for.
    this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }

  protected virtual bool InDeletedRecordIds(PositionsTableControlRow rec)
  {
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
      return false;
    }
    
    // Ids are wrapped in brackets so the substring test matches whole ids only: "[1]" is not found
    // in "[11],[12]".
    return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }

  /// <summary>
  /// Returns a comma separated list of deleted records that were displayed in the 
  /// table.  This is used to know which records to remove when the records are
  /// actually persisted.  This really is a list of primary keys that are separated 
  /// by square brackets.  For example, a three part key would look like the following
  /// '[Part1,Part2,Part3],[Part1,Part2,Part3],[Part1,Part2,Part3]'.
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

  public virtual void SetTitleLabel()
  {
  }

  public virtual void SetTitleLabel1()
  {
  }

  public virtual void SetPositionsSearch()
  {
  }

  public virtual void SetTitleFilter()
  {
    ArrayList selectedValues = new ArrayList();
    string whereTitleFilter = null;
    if (InSession(this.TitleFilter))
    {
      whereTitleFilter= this.GetFromSession(this.TitleFilter);
      
    }
    if (whereTitleFilter!= null)
    {
      {
        string[] keys = whereTitleFilter.Split(new char[] {','});
        foreach (string key in keys)
        {
          selectedValues.Add(key);
        }
      }

    }
    // The list is limited to 500 distinct titles, and the saved selection is restored.
    PopulateTitleFilter(MiscUtils.GetSelectedValueList(this.TitleFilter, selectedValues), 500);
  }
  
  protected virtual void PopulateTitleFilter(ArrayList selectedValue, int maxItems)
  {
    this.TitleFilter.Items.Clear();

    WhereClause wc = this.CreateWhereClause_TitleFilter();
    // Add a default "Please Select" item.
    this.TitleFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"),
      "--PLEASE_SELECT--"));
    
    OrderBy orderBy = new OrderBy(false, true);
    orderBy.Add(BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
    string[] values = BasePositionsTable.GetValues(BasePositionsTable.Title, wc, orderBy, maxItems);

    // Populate the TitleFilter list with the possible values.
    foreach (string itemValue in values)
    { 
      // Create an ListItem object instead of string. 
      string formattedValue;
      // Boolean values are listed raw and not formatted.
      if(BasePositionsTable.Title.IsColumnValueTypeBoolean())
        formattedValue = itemValue;
      else
        formattedValue = BasePositionsTable.Title.Format(itemValue);
      ListItem itemFormattedValue = new ListItem(formattedValue, itemValue);
      this.TitleFilter.Items.Add(itemFormattedValue); 
    }
    
    MiscUtils.SetSelectedValue(TitleFilter, selectedValue);

    // For DropDownLists if there is no selected value then we default to the '--PLEASE_SELECT' value.
    if (this.TitleFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0)
      this.TitleFilter.SelectedValue = "--PLEASE_SELECT--";
  }
  
  public virtual WhereClause CreateWhereClause_TitleFilter()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }

  /// <summary>
  /// Performs the custom logic after the PreRender event.
  /// </summary>
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try {
      DbUtils.StartTransaction();
      RegisterPostback();
      
      // Data is reloaded only on a page refresh or after a handler marks it changed or reset.
      // Otherwise rows come from view state. After a handler error the rows keep their posted
      // values.
      if (!Page.ErrorOnPage && (Page.IsPageRefresh == true || 
        this.DataChanged == true || 
        this.ResetData == true)) {
        // Load Data from the database
        this.LoadData(); 
        // Data Bind the template row.
        this.DataBind();
      }
    }
    catch (Exception ex) {
      // Load errors are shown as a script alert instead of failing the page.
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }

  /// <summary>
  /// Saves control state for this data bound control.  This state
  /// is saved to the session.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    // Call the base class to save base properties.
    base.SaveControlsToSession();

    // Save filter controls to values to session.
    this.SaveToSession(this.PositionsSearch, this.PositionsSearch.Text);        
    
    ArrayList selectedValue = MiscUtils.GetSelectedValueList(TitleFilter, null);
    string filterTitleFilter = "";
    if (selectedValue != null)
    {
      foreach (string key in selectedValue)
      {
        // Produces a leading comma, e.g. {"Clerk","Driver"} becomes ",Clerk,Driver". Every reader
        // of this value skips the first empty token, so the format must stay as it is.
        filterTitleFilter = filterTitleFilter + "," + key;
      }
    }
    this.SaveToSession(this.TitleFilter, filterTitleFilter);
        
    
    // Save table control properties to the session.
    if (this.CurrentSortOrder != null)
    {
      this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    }
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
    this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }

  /// <summary>
  /// Saves the filter under session keys that the type-ahead lookup reads.
  /// </summary>
  protected void SaveControlsToSession_Ajax()
  {
    // Save filter controls to values to session.
    this.SaveToSession("PositionsSearch_Ajax", this.PositionsSearch.Text);

      ArrayList selectedValue = MiscUtils.GetSelectedValueList(TitleFilter, null);
      string filterTitleFilter = "";
      if (selectedValue != null)
      {
        foreach (string key in selectedValue)
        {
          filterTitleFilter = filterTitleFilter + "," + key;
        }
      }

      this.SaveToSession("TitleFilter_Ajax", filterTitleFilter);
      // Store the AppRelativeVirtualPath value in the session to use it in the AjaxControlToolkit methods
      System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
    

  }

  /// <summary>
  /// Clear the saved values from the last save to session.
  /// </summary>
  protected override void ClearControlsFromSession()
  {
    // Call the base class to clear base properties.
    base.ClearControlsFromSession();

    // Clear filter controls values from session.
    this.RemoveFromSession(this.PositionsSearch);        
    this.RemoveFromSession(this.TitleFilter);        
    
    // Clear table properties from the session.
    this.RemoveFromSession(this, "Order_By");
    this.RemoveFromSession(this, "Page_Index");
    this.RemoveFromSession(this, "Page_Size");
    this.RemoveFromSession(this, "DeletedRecordIds");
  }

  /// <summary>
  /// Loads control state for this data bound control.  Loads the state
  /// from the control tree.
  /// </summary>
  protected override void LoadViewState(Object savedState)
  {
    base.LoadViewState(savedState);

    // A missing sort in view state falls back to the default sort.
    string orderByStr = (string)ViewState["PositionsTableControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0)
      CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
    else
      CurrentSortOrder = new OrderBy(true, true);

    // View state holds these as ints, while session holds them as strings.
    if (ViewState["Page_Index"] != null)
      PageIndex = (int)ViewState["Page_Index"];

    if (ViewState["Page_Size"] != null)
      PageSize = (int)ViewState["Page_Size"];

    DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
  }

  /// <summary>
  /// Retrieves control state for this data bound control.  Stores the state
  /// to the control tree.
  /// </summary>
  protected override object SaveViewState()
  {
    // Written before base.SaveViewState so these values are saved with it.
    if (this.CurrentSortOrder != null)
      ViewState["PositionsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

    ViewState["Page_Index"] = PageIndex;

    ViewState["Page_Size"] = PageSize;

    ViewState["DeletedRecordIds"] = DeletedRecordIds;

    return (base.SaveViewState());
  }
  
        #endregion

        #region "Event handlers"
  
      
  
  public virtual void PositionsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      PageIndex = 0;
      
      DataChanged = true;   
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  public virtual void PositionsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // The last page is known only after the count, so LoadData resolves it.
      DisplayLastPage = true;
      
      DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }
  
  public virtual void PositionsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // There is no upper bound here; LoadData clamps the index to the last page.
      PageIndex = PageIndex + 1;
      
      DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }
  
  public virtual void PositionsPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try
    {
      // Do any logic in save prior to reloading the datagrid.  For example,
      // it is necessary to save changes prior to reloading the datagrid because
      // changes could affect whether a record still appears in the datagrid.  
      // Reload the data in the grid because the search expression could have changed.
      DataChanged = true;
      PageSize = System.Convert.ToInt32(PositionsPagination.PageSize.Text);
      // Refresh the current page number to the first page.
      PageIndex = System.Convert.ToInt32(PositionsPagination.CurrentPage.Text) - 1;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }
  
  public virtual void PositionsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      // Keeps the index from going below 0.
      if (PageIndex > 0)
      {
        PageIndex = PageIndex - 1;
        DataChanged = true;
      }
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }
  
      
  
  public virtual void TitleLabel1_Click(object sender, EventArgs args)
  {
    // Toggle the sort order.
    OrderByItem sd = CurrentSortOrder.Find(BasePositionsTable.Title);
    // Clicking Title when it is not sorted replaces the whole sort with Title ascending. Otherwise
    // its direction flips.
    if (sd == null)
    {
      CurrentSortOrder.Reset();
      CurrentSortOrder.Add(BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
    }
    else
    {
      sd.Reverse();
    }

    DataChanged = true;    
  }

  public virtual void PositionsDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();
      // Skipped when Page.IsPageRefresh is set, so a repeated post does not delete again.
      if (!Page.IsPageRefresh) {
        this.DeleteSelectedRecords(false);
      }
      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }
  public virtual void PositionsExportCSVButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = null;
      orderBy = CreateOrderBy();

      BaseColumn[] columns = new BaseColumn[] { BasePositionsTable.Title, null };
      ExportDataToCSV export = new ExportDataToCSV(PositionsTable.Instance, wc, orderBy,
        columns);
      export.Export(Page.Response);
      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }
  
  public virtual void PositionsExportExcelButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = null;
      orderBy = CreateOrderBy();

      ExportDataToExcel export = new ExportDataToExcel(PositionsTable.Instance, wc, orderBy);
      export.AddColumn(new ExcelColumn(BasePositionsTable.Title, "Default"));
      export.Export(Page.Response);
      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  public virtual void PositionsImportButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();
      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }
  public virtual void PositionsPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      ReportTools.ReportCreator.PDFReport pdfReport = new ReportTools.ReportCreator.PDFReport();
      pdfReport.SpecificReportFileName = Page.Server.MapPath("ShowPositionsTable.PositionsPDFButton.report");
      pdfReport.Title = "Positions";

      pdfReport.AddColumn(BasePositionsTable.Title.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Title}", ReportTools.Shared.ReportEnum.Align.Left, 28);

      // Write the report header
      int totalRowsPerPage = 5000;
      int recordsRetreived = 0;
      pdfReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
      pdfReport.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = CreateOrderBy();

      int pageIndex = 0;
      int totalRecords = BasePositionsTable.GetRecordCount(wc);
      PositionsRecord[] records = null;


      // Pages of 5000 rows are fetched until the count is reached. 12000 records take fetches of
      // 5000, 5000 and 2000. When the query is not to run, the report is empty.
      do 
      {
        records = BasePositionsTable.GetRecords(wc, orderBy, pageIndex, totalRowsPerPage);
        if(records != null && records.Length > 0 && wc.RunQuery)
        {
          foreach (PositionsRecord rec in records)
          {
            pdfReport.AddData("${Title}", rec.Format(BasePositionsTable.Title), ReportTools.Shared.ReportEnum.Align.Left, 100);

            pdfReport.WriteRow();
          }
          pageIndex += 1;
          recordsRetreived += records.Length;
        }
      }
      while (records != null && records.Length > 0 && recordsRetreived < totalRecords && wc.RunQuery);

      

      pdfReport.Close();

      NetUtils.WriteResponseBinaryAttachment(Page.Response, pdfReport.Title + ".pdf", pdfReport.ReportInByteArray, 0, true);
      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  public virtual void PositionsRefreshButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      PositionsTableControl Control=(PositionsTableControl)Page.FindControlRecursively("PositionsTableControl");
      // The control is found on the page by id. Clearing the deleted ids brings the rows hidden
      // for deletion back.
      Control.ResetData = true;
        // Remove deleted records from the session if any.
        Control.RemoveFromSession(Control, "DeletedRecordIds");
        Control.DeletedRecordIds = null;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  public virtual void PositionsResetButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      this.TitleFilter.ClearSelection();    
      this.PositionsSearch.Text = ""; 

      // Unlike ResetControl, this keeps the current page index.
      this.CurrentSortOrder.Reset();
      if (InSession(this, "Order_By"))
      {
        CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      }
      else
      {
        CurrentSortOrder = new OrderBy(true, true);
      }
      
      DataChanged = true;    
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }
  public virtual void PositionsWordButton_Click(object sender, ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      ReportTools.ReportCreator.WordReport wordReport = new ReportTools.ReportCreator.WordReport();
      wordReport.SpecificReportFileName = Page.Server.MapPath("ShowPositionsTable.PositionsWordButton.word");
      wordReport.Title = "Positions";

      // Add the columns
      wordReport.AddColumn(BasePositionsTable.Title.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Title}", ReportTools.Shared.ReportEnum.Align.Left, 28);


      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = CreateOrderBy();


      // Write the report header
      int totalRowsPerPage = 5000;
      int pageIndex = 0;
      int recordsRetreived = 0;
      int totalRecords = BasePositionsTable.GetRecordCount(wc);
      wordReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
      wordReport.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
      PositionsRecord[] records = null;
      
            
      // The same paging as the PDF export: 5000 rows per fetch until the count is reached.
      do
      {
        records = BasePositionsTable.GetRecords(wc, orderBy, pageIndex, totalRowsPerPage);
        if (records != null && records.Length > 0 && wc.RunQuery)
        {
          foreach (PositionsRecord rec in records)
          {
            // Add the data
            wordReport.AddData("${Title}", rec.Format(BasePositionsTable.Title), ReportTools.Shared.ReportEnum.Align.Left, 100);
            wordReport.WriteRow();
            
          }
          pageIndex += 1;
          recordsRetreived += records.Length;
        }
      }
      while (records != null && records.Length > 0 && recordsRetreived < totalRecords && wc.RunQuery);
            
      wordReport.save();
      NetUtils.WriteResponseBinaryAttachment(Page.Response, wordReport.Title + ".doc", wordReport.ReportInByteArray, 0, true);
      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }
  public virtual void PositionsFilterButton_Click(object sender, EventArgs args)
  {
    // Reload the data in the grid.
    try
    {
      DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }
  
  public virtual void PositionsSearchButton_Click(object sender, EventArgs args)
  {
    try
    {
      // Do any logic in save prior to reloading the datagrid.  For example,
      // it is necessary to save changes prior to reloading the datagrid because
      // changes could affect whether a record still appears in the datagrid.  
      // Reload the data in the grid because the search expression could have changed.
      DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }
  
      
  
  protected virtual void TitleFilter_SelectedIndexChanged(object sender, EventArgs args)
  {
    // Reload the data in the grid.  
    DataChanged = true;
  }

  
        #endregion

        #region "Properties"
  
  public List<Hashtable> UIData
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
      if (PageSize > 0) {
        // TotalPages is derived here and only when PageSize is positive; otherwise it keeps its
        // old value, so PageSize must be set before TotalRecords. Example: 23 records at page size
        // 10 gives ceil(2.3) = 3 pages.
        this.TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)));
      }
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

  public PositionsRecord[] DataSource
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

      

  public System.Web.UI.WebControls.ImageButton PositionsDeleteButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsDeleteButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsExportCSVButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsExportCSVButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsExportExcelButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsExportExcelButton")));
    }
  }

  public IThemeButton PositionsFilterButton
  {
    get {
      return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "PositionsFilterButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsImportButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsImportButton")));
    }
  }

  public IPagination PositionsPagination
  {
    get {
      return ((IPagination)(MiscUtils.FindControlRecursively(this, "PositionsPagination")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsPDFButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsPDFButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsRefreshButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsRefreshButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsResetButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsResetButton")));
    }
  }

  public System.Web.UI.WebControls.TextBox PositionsSearch
  {
    get {
      return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "PositionsSearch")));
    }
  }

  public IThemeButton PositionsSearchButton
  {
    get {
      return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "PositionsSearchButton")));
    }
  }

  public System.Web.UI.WebControls.Literal PositionsTitle
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PositionsTitle")));
    }
  }

  public System.Web.UI.WebControls.CheckBox PositionsToggleAll
  {
    get {
      return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "PositionsToggleAll")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsWordButton
  {
    get {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsWordButton")));
    }
  }

  public System.Web.UI.WebControls.ListBox TitleFilter
  {
    get {
      return ((System.Web.UI.WebControls.ListBox)(MiscUtils.FindControlRecursively(this, "TitleFilter")));
    }
  }

  public System.Web.UI.WebControls.Literal TitleLabel
  {
    get {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TitleLabel")));
    }
  }

  public System.Web.UI.WebControls.LinkButton TitleLabel1
  {
    get {
      return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "TitleLabel1")));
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
      PositionsTableControlRow recCtl = this.GetSelectedRecordControl();
      // URL parameters in braces need a record. The first checked row is used, and none checked is
      // an error.
      if (recCtl == null && url.IndexOf("{") >= 0)
      {
         // No record selected and there are parameters to be processed
         throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }
      PositionsRecord rec = null;
      if (recCtl != null)
      {
        rec = recCtl.GetRecord();
      }
      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    return url;
  }

  public virtual int GetSelectedRecordIndex()
  {
    // The position counts every row, hidden ones included.
    int counter = 0;
    foreach (PositionsTableControlRow recControl in GetRecordControls())
    {
      if (recControl.PositionsRecordRowSelection.Checked)
      {
        return counter;
      }
      counter += 1;
    }
    return -1;
  }

  public virtual PositionsTableControlRow GetSelectedRecordControl()
  {
    PositionsTableControlRow[] selectedRows = GetSelectedRecordControls();
    if(selectedRows.Length == 0)
      return null;
    else
      return selectedRows[0];
  }

  public virtual PositionsTableControlRow[] GetSelectedRecordControls()
  {
    ArrayList selectedList = new ArrayList(25);
    foreach (PositionsTableControlRow recControl in GetRecordControls())
    {
      if (recControl.PositionsRecordRowSelection.Checked)
      {
        selectedList.Add(recControl);
      }
    }
    // The row type is looked up by its full name, so renaming or moving the class makes this
    // lookup fail.
    return (PositionsTableControlRow[])selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowPositionsTable.PositionsTableControlRow"));
  }

  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    PositionsTableControlRow[] recList = this.GetSelectedRecordControls();
    // An empty selection is an error, not a no-op.
    if (recList.Length == 0) {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }
    
    foreach (PositionsTableControlRow recCtl in recList)
    {
      if (deferDeletion)
      {
        if (!recCtl.IsNewRecord) {
          this.AddToDeletedRecordIds(recCtl);
        }
        recCtl.Visible = false;
        
        recCtl.PositionsRecordRowSelection.Checked = false;
      }
      else
      {
        
        // Immediate deletion forces a requery and drops unsaved new rows.
        recCtl.Delete();
        this.DataChanged = true;        
        this.ResetData = true;
      }
    }
  }
  
  public PositionsTableControlRow[] GetRecordControls()
  {
    ArrayList recList = new ArrayList();
    Repeater rep = (Repeater)FindControl("PositionsTableControlRepeater");
    if (rep == null)
    {
      // Returns null, not an empty array, when the repeater is absent.
      return null;
    }

    foreach (RepeaterItem repItem in rep.Items)
    {
      PositionsTableControlRow recControl = (PositionsTableControlRow)repItem.FindControl("PositionsTableControlRow");      
      recList.Add(recControl);
    }

    return (PositionsTableControlRow[])recList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowPositionsTable.PositionsTableControlRow"));
  }

  public new JobApplication.UI.BaseApplicationPage Page
  {
    get
    {
      return ((JobApplication.UI.BaseApplicationPage)base.Page);
    }
  }
}

}
