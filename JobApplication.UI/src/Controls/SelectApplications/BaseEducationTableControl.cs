/*
 * Shows a paged, sortable grid of education records tied to the application record displayed
 * elsewhere on the same page. On each request, Init restores sort and paging from session, and
 * ASP.NET then overlays view state. Load wires the pager, column-header and toolbar buttons, whose
 * handlers only change state such as PageIndex, CurrentSortOrder, DataChanged or ResetData.
 * PreRender opens a transaction and, when that state or a page refresh calls for it, runs LoadData
 * to query rows and DataBind to push them into the repeater rows. UIData stays index-aligned with
 * DataSource so typed values on unsaved rows survive a rebind.
 */
#region "Imports"

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication;
using JobApplication.Data;
using JobApplication.Business;
using JobApplication.UI;

#endregion

namespace JobApplication.UI.Controls.SelectApplications
{
  
/// <summary>
/// Base grid control for the education rows. Row controls are found by the ids
/// EducationTableControlRepeater and EducationTableControlRow, so the markup ids must match the
/// strings used throughout this class.
/// </summary>
public class BaseEducationTableControl : BaseApplicationTableControl
{
        
  // Constructor
  public BaseEducationTableControl()
  {
    // Adding event handlers
    this.Init += new EventHandler(Control_Init);
    // Handlers are attached in the constructor, so they are in place before the page lifecycle
    // reaches Init.
    this.Load += new System.EventHandler(Control_Load);
    this.PreRender += new System.EventHandler(Control_PreRender);

  }
  
  //  InitializeViewState is called by ASP.NET to allow the server control to initialize itself for view state. 
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
        //  You can place code here to further initialize your server control before it processes its view state data. Otherwise, it will be initialized after view state has been loaded.
        if (InSession(this, "Order_By")) {
          // Init runs before view state is loaded, so these session values are only a starting
          // point. On a postback, LoadViewState replaces the sort order, and it also replaces page
          // index and size when those are present.
          this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
        } else {
          // Fallback sort order, built the same way as in ResetControl, LoadViewState and the
          // reset button.
          this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
        }
    
        // Session values are read back as text. With nothing stored, the grid starts at page 0
        // with 10 rows. A non-numeric stored value makes Convert throw here.
        this.PageSize = System.Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
        this.PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
    
        // The saved values are removed right after being read, so a session snapshot is applied
        // once and later postbacks rely on view state instead.
        ClearControlsFromSession();
  }

  //  Raises the Load event.
  protected virtual void Control_Load(object sender, EventArgs e)
  {
        // Records the current page's app-relative path in session on every load.
        SaveControlsToSession_Ajax();
            
        // Show confirmation message on Click
        this.EducationDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
        // Setup the pagination events.
        this.EducationPagination.FirstPage.Click += new ImageClickEventHandler(EducationPagination_FirstPage_Click);
        // Handlers are attached on every request because postback control events are raised after
        // Load. Attaching them any later in the lifecycle would miss the click.
        this.EducationPagination.LastPage.Click += new ImageClickEventHandler(EducationPagination_LastPage_Click);
        this.EducationPagination.NextPage.Click += new ImageClickEventHandler(EducationPagination_NextPage_Click);
        this.EducationPagination.PageSizeButton.Click += new EventHandler(EducationPagination_PageSizeButton_Click);
        this.EducationPagination.PreviousPage.Click += new ImageClickEventHandler(EducationPagination_PreviousPage_Click);
            
        // Setup the button events.
        this.AttendedFromLabel.Click += new EventHandler(AttendedFromLabel_Click);
        this.AttendedToLabel.Click += new EventHandler(AttendedToLabel_Click);
        this.CreditHoursCompletedLabel.Click += new EventHandler(CreditHoursCompletedLabel_Click);
        this.GraduateLabel.Click += new EventHandler(GraduateLabel_Click);
        this.MajorLabel.Click += new EventHandler(MajorLabel_Click);
        this.MinorLabel.Click += new EventHandler(MinorLabel_Click);
        this.SchoolLocationLabel1.Click += new EventHandler(SchoolLocationLabel1_Click);
        this.SchoolNameLabel1.Click += new EventHandler(SchoolNameLabel1_Click);
        this.EducationDeleteButton.Click += new ImageClickEventHandler(EducationDeleteButton_Click);
        this.EducationExportCSVButton.Click += new ImageClickEventHandler(EducationExportCSVButton_Click);
        this.EducationExportExcelButton.Click += new ImageClickEventHandler(EducationExportExcelButton_Click);
        // The PostBackUrl carries the table name for the shared import page. The client script
        // below encrypts it, opens it in a 700 by 500 window centred on the screen, and returns
        // false so the browser does not post back.
        this.EducationImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Education";
        this.EducationImportButton.Attributes["onClick"] = "window.open('" + this.Page.EncryptUrlParameter(this.EducationImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
        this.EducationImportButton.Click += new ImageClickEventHandler(EducationImportButton_Click);
        this.EducationPDFButton.Click += new ImageClickEventHandler(EducationPDFButton_Click);
        this.EducationRefreshButton.Click += new ImageClickEventHandler(EducationRefreshButton_Click);
        this.EducationResetButton.Click += new ImageClickEventHandler(EducationResetButton_Click);
        this.EducationWordButton.Click += new ImageClickEventHandler(EducationWordButton_Click);
            
  }

  /// <summary>
  /// Fills DataSource for the current page. The query path counts matching rows, clamps PageIndex
  /// into range and fetches one page. When rows are being added (AddNewRecord &gt; 0), it instead
  /// reuses the records already bound to existing rows, so unsaved edits are not replaced by a
  /// fresh query. In every path, AddNewRecords then prepends the new rows.
  /// </summary>
  public virtual void LoadData()
  {
    try {
       // get the WhereClause from the Page
       WhereClause wc = CreateWhereClause();
       // RunQuery is false when no parent application record was found. In that case the grid
       // holds only new rows and no count or fetch is run.
       if (wc != null && wc.RunQuery == false) {
        ArrayList empty_list = new ArrayList(0);
        Type objType = typeof(JobApplication.Business.EducationRecord);
        // ToArray with the element type yields a typed EducationRecord array, which is what the
        // cast requires; a plain object array would fail the cast.
        DataSource = (JobApplication.Business.EducationRecord[])empty_list.ToArray(objType);
    
        // Add new rows 
        AddNewRecords();
            
        return;
       }
    
       // Create sort
       OrderBy orderBy = CreateOrderBy();
    
       // Get the pagesize from the pagesize control.
       this.GetPageSize();
    
       // Get the total number of records to be displayed
       this.TotalRecords = BaseEducationTable.GetRecordCount(wc);
    
       // Go to the last page.
       if (this.TotalPages <= 0 || this.PageIndex < 0) {
         // TotalPages was just derived by the TotalRecords setter. Example: 23 records at page
         // size 10 gives 3 pages, so a stored PageIndex of 5 becomes 2, as does any index when
         // DisplayLastPage is set. Zero pages or a negative index both go to 0.
         this.PageIndex = 0;
       } else if(this.DisplayLastPage || (this.PageIndex >= this.TotalPages)) {
         this.PageIndex = this.TotalPages - 1;
       }
    
       // Retrieve the records and set the table DataSource.
       if(this.TotalRecords <=0) {
         // No records were found.
         ArrayList list = new ArrayList(0);
         Type objType = typeof(JobApplication.Business.EducationRecord);
         DataSource = (JobApplication.Business.EducationRecord[])list.ToArray(objType);
       } else if(AddNewRecord > 0) {
         // Only rows that are not new are rebuilt here, each from its own record plus the values
         // read back from its inputs. Their preserved UI data is appended to UIData in the same
         // order, so DataBind can hand it back by position.
         ArrayList recordList = new ArrayList();
         foreach (EducationTableControlRow recCtl in this.GetRecordControls())
         {
           if(!recCtl.IsNewRecord) {
             recCtl.DataSource = recCtl.GetRecord();
             recCtl.GetUIData();
    
             recordList.Add(recCtl.DataSource);
             UIData.Add(recCtl.PreservedUIData());
           }
         }
           
         Type objType = typeof(JobApplication.Business.EducationRecord);
         DataSource = (JobApplication.Business.EducationRecord[])recordList.ToArray(objType);
       } else {
         // Normal path: one page of records from the database, with PageIndex zero-based and
         // PageSize rows per page.
         DataSource = JobApplication.Business.BaseEducationTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
       }
    
       // Add new rows 
       AddNewRecords();
    
       // Uncheck all checkboxes.
       EducationToggleAll.Checked = false;
    
    } catch (Exception ex) {
       // PreRender alerts only ex.Message, so folding the inner message into the text makes it
       // visible to the user. The new exception keeps the original inner exception as its own
       // inner exception.
       string errorMessage = ex.Message;
       if (ex.InnerException != null) {
         errorMessage += " InnerException: " + ex.InnerException.Message;
       }
       throw new Exception(errorMessage, ex.InnerException);
    }
  }

  /// <summary>
  /// Binds DataSource to the repeater, then walks the resulting items in order and binds each row
  /// control to the record at the same index. Rows whose ids are queued in DeletedRecordIds are
  /// bound but hidden, so a deferred delete stays invisible until SaveData runs.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null) {
      // Nothing is bound, not even the pager, when LoadData has not set a DataSource.
      return;
    }
	
	// Setup the pagination controls.
    BindPaginationControls();

    // Perform databinding logic
    Repeater rep = (Repeater)this.FindControl("EducationTableControlRepeater");
    if (rep == null) {
      return;
    }
    rep.DataSource = this.DataSource;
    // The repeater creates one item per record, which is what lets the loop below index DataSource
    // and UIData by position.
    rep.DataBind();
    int index = 0;
    foreach (RepeaterItem repItem in rep.Items)
    {
      // Loop through all rows in the table, set its DataSource and call DataBind().
      EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
      recControl.DataSource = this.DataSource[index];
      // UIData may be shorter than DataSource; rows past its end bind from the record alone.
      if(UIData.Count > index)
        recControl.PreviousUIData = UIData[index];
      recControl.DataBind();
      recControl.Visible = !this.InDeletedRecordIds(recControl);
      index += 1;
    }
    // Set the sort column and direction.    
    SetAttendedFromLabel();
    SetAttendedToLabel();
    SetCreditHoursCompletedLabel();
    SetGraduateLabel();
    SetMajorLabel();
    SetMinorLabel();
    SetSchoolLocationLabel1();
    SetSchoolNameLabel1();
    
    // Setup FormulaControls
    SetFormulaControls();
	
  }

  public virtual void SetFormulaControls()
  {
  }

  /// <summary>
  /// Registers the four buttons that write a file into the response as postback triggers with the
  /// page. PreRender calls this on every request.
  /// </summary>
  public virtual void RegisterPostback()
  {
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationExportCSVButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationExportExcelButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationPDFButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationWordButton"));
  }
  // Formulas
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
  {
    // Evaluates a formula against an optional record, with this control as the calling context. A
    // null result becomes an empty string. Otherwise the value is formatted with the given format
    // string, or converted with ToString when the format is null, as in both shorter overloads.
    FormulaEvaluator fe = new FormulaEvaluator();
    fe.DataSource = dataSourceForEvaluate;
    fe.CallingControl = this;

    Object o = fe.Evaluate(formula);

    if (o == null) {
      return "";
    }

    if (format != null) {
      return JobApplication.Data.BaseFormulaUtils.Format(o, format);
    }

    return o.ToString();
  }
  // Formulas
  public virtual string EvaluateFormula(string formula)
  {
    return EvaluateFormula(formula, null, null);
  }
  // Formulas
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
  {
    return EvaluateFormula(formula, dataSourceForEvaluate, null);
  }

  /// <summary>
  /// Discards the current sort in favour of the one saved in session, or the default when none is
  /// saved, and returns to the first page. CurrentSortOrder must not be null on entry because Reset
  /// is called on it first.
  /// </summary>
  public virtual void ResetControl()
  {
    // Clear the ordering.
    this.CurrentSortOrder.Reset();
    if (InSession(this, "Order_By")) {
      this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    } else {
      this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
    }
    
    // Clear the pagination.
    this.PageIndex = 0;
  }
  // Setup pagination events.
  protected virtual void BindPaginationControls()
  {
    // Setup the pagination buttons.
    EducationPagination.FirstPage.Enabled = !(this.PageIndex == 0);
    // Example: PageIndex 2 of 3 pages disables Last and Next because 2 equals 3 - 1, while First
    // and Previous stay enabled. A single page disables all four buttons.
    EducationPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    // With no records TotalPages is 0, and PageIndex 0 would not equal -1, so Last and Next are
    // switched off explicitly here.
    if (this.TotalPages == 0) {
      EducationPagination.LastPage.Enabled = false;
    }
    EducationPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0) {
      EducationPagination.NextPage.Enabled = false;
    }
    EducationPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

    // Bind the buttons for EducationTableControl pagination.
    if (this.TotalPages > 0) {
      // The pager shows pages one-based, so PageIndex 0 displays as 1; with no pages it shows 0.
      EducationPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    } else {
      EducationPagination.CurrentPage.Text = "0";
    }
    EducationPagination.PageSize.Text = this.PageSize.ToString();
    EducationPagination.TotalItems.Text = this.TotalRecords.ToString();
    EducationPagination.TotalPages.Text = this.TotalPages.ToString();
  }

  // To customize, override this method in EducationTableControl.
  public virtual void SaveData()
  {
    // Rows queued for deferred delete are deleted, and every other visible row saves its own
    // edits. Hidden rows that are not queued are skipped entirely.
    foreach (EducationTableControlRow recCtl in this.GetRecordControls())
    {
      if(this.InDeletedRecordIds(recCtl))
      {
        recCtl.Delete();
      }
      else if (recCtl.Visible)
      {
        recCtl.SaveData();
      }
    }

    // Reload the page if one or more records were deleted.
    this.DataChanged = true;
    // Setting both flags makes PreRender reload from the database. It also makes AddNewRecords
    // ignore the new-row inputs that were just saved.
    this.ResetData = true;
  
    foreach (EducationTableControlRow recCtl in this.GetRecordControls())
    {
      // After the save every row counts as an existing record, and the delete queue is emptied so
      // the same ids are not deleted again on a later save.
      recCtl.IsNewRecord = false;
    }
    this.DeletedRecordIds = null;
  }

  // Create the OrderBy clause to be used in the SELECT SQL statement.
  public virtual OrderBy CreateOrderBy()
  {
    // Sorting comes only from CurrentSortOrder, which the header click handlers, the reset button,
    // ResetControl and state restoration change.
    return this.CurrentSortOrder;
  }

  private string parentSelectedKeyValue = null;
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
    
  // Create a where clause for the filter
  public virtual WhereClause CreateWhereClause()
  {
      // Restricts the grid to education rows whose ApplicationID equals ID0 of the record shown by
      // the page's ApplicationsRecordControl.
      EducationTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause Compose the where clause.
      KeyValue kValue = new KeyValue();
      JobApplication.UI.Controls.SelectApplications.ApplicationsRecordControl recCtl = MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as JobApplication.UI.Controls.SelectApplications.ApplicationsRecordControl;
      // When that control is missing or has no record, the clause comes back with RunQuery false.
      // LoadData then shows no stored rows, and the PDF and Word loops stop without writing rows.
      // The session entry is not updated in that case.
      if (recCtl != null && recCtl.GetRecord() != null)
      {
        wc.iAND(BaseEducationTable.ApplicationID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, ((BaseApplicationsRecord)recCtl.GetRecord()).ID0.ToString());
        kValue.AddElement(BaseEducationTable.ApplicationID.InternalName, ((BaseApplicationsRecord)recCtl.GetRecord()).ID0.ToString());
      }
      else
      {
        wc.RunQuery = false;
        return wc;
      }

      // The parent key is stored as XML in session so the four-argument overload, which does not
      // consult the parent control, can rebuild the same filter.
      System.Web.HttpContext.Current.Session["EducationTableControlWhereClause"] = kValue.ToXmlString();
      return wc;
  }
         
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
		  // Rebuilds the ApplicationID filter solely from the XML saved by the parameterless
		  // overload, so the search arguments do not change the clause. With no saved key, or a
		  // key without ApplicationID, the returned clause has no conditions.
		  EducationTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      string currentFromSearchControl = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];

  // CreateWhereClause(string searchText, string fromSearchControl, string, AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) Compose the where clause.
  string whereClauseWhenComingFromCreateWhereClause = System.Web.HttpContext.Current.Session["EducationTableControlWhereClause"] as string;
  // IsXmlKey is checked before parsing, so a session value that is not a key XML string is
  // ignored.
  if (whereClauseWhenComingFromCreateWhereClause != null && KeyValue.IsXmlKey(whereClauseWhenComingFromCreateWhereClause))
  {
    KeyValue categoryValue = KeyValue.XmlToKey(whereClauseWhenComingFromCreateWhereClause);
    if (categoryValue != null && categoryValue.ContainsColumn(BaseEducationTable.ApplicationID))
    {
      wc.iAND(BaseEducationTable.ApplicationID, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, categoryValue.GetColumnValue(BaseEducationTable.ApplicationID).ToString());
    }
  }
      
      return wc;
  }

  /// <summary>
  /// Turns one matching value into a display snippet of about columnLength characters around the
  /// typed prefix, and adds it in double quotes to resultList. The search mode decides whether the
  /// item qualifies, the display mode picks which window of text is shown, and the snippet is then
  /// cut back to the single line holding the prefix. Returns true only when a new entry was added.
  /// </summary>
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
    // Case-insensitive position of the prefix in the current culture, or -1 when absent; 0 means
    // the item starts with it.
    int indexFound = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
    string formatedText = null;
    bool bMatchFound = false;
    bool bItemAdded = false;

    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
    {
    if (indexFound != 0)
      {
        // The separator setting is placed into the pattern unescaped, so it acts as a regex
        // fragment. Example with a space as separator: for State College and prefix col, the match
        // starts at 5, the space before the word, not at the C.
        System.Text.RegularExpressions.Regex wordStartsWithMatchExpr = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (wordStartsWithMatchExpr.IsMatch(resultItem))
        {
          indexFound = wordStartsWithMatchExpr.Match(resultItem).Index;
          bMatchFound = true;
        }
        // When the found position is not a space, a second pattern lets the match begin anywhere
        // inside the preceding word, and its start replaces indexFound.
        if (resultItem[indexFound].ToString() != " ")
        {
          System.Text.RegularExpressions.Regex wordContainsMiddleMatch = new System.Text.RegularExpressions.Regex("\\S*"+AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (wordContainsMiddleMatch.IsMatch(resultItem))
          {
            indexFound = wordContainsMiddleMatch.Match(resultItem).Index;
            bMatchFound = true;
          }
        }
      }
    }
  
    // An item qualifies when it starts with the prefix, when a word match was found above, or when
    // the mode is anywhere-in-string. Otherwise nothing is added and false is returned.
    if (indexFound == 0 || bMatchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        // In anywhere mode the start moves back to the beginning of the word containing the
        // prefix. Example: State College with prefix col and columnLength 20 gives index 6; the 7
        // remaining characters fit, so the snippet is ...College.
        System.Text.RegularExpressions.Regex wordContainsMiddleMatch = new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && wordContainsMiddleMatch.IsMatch(resultItem))
        {
          indexFound = wordContainsMiddleMatch.Match(resultItem).Index;
          bMatchFound = true;
        }
        // Example for a long item: Annapolis Community College (27 characters) with prefix ann and
        // columnLength 20. The index is 0 and 27 exceeds 20, so the snippet is 17 characters plus
        // an ellipsis: Annapolis Communi... Three characters are reserved for one ellipsis, six
        // when both ends are cut.
        if (resultItem.Length - indexFound <= columnLength)
        {
          if (indexFound == 0)
          {
            formatedText = resultItem;
          }
          else
          {
            formatedText = "..." + resultItem.Substring(indexFound, resultItem.Length - indexFound);
          }
        }
        else
        {
            if (indexFound == 0)
            {
              formatedText = resultItem.Substring(indexFound, columnLength - 3) + "...";
            }
            else
            {
              formatedText = "..." + resultItem.Substring(indexFound, columnLength - 6) + "...";
            }
        }
      }
      
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // Centres the prefix in the window. Example: columnLength 10 gives MiddlePoint 5. For a
        // 30-character item with the prefix at 20, the last branch shows an ellipsis, characters
        // 15 to 24, and another ellipsis. A prefix at 3 would show the first 10 characters and a
        // trailing ellipsis.
        int MiddlePoint = columnLength / 2;
        if (resultItem.Length <= columnLength)
        {
          formatedText = resultItem;
        }
        else if (indexFound + prefixText.Length == columnLength)
        {
          formatedText = resultItem.Substring(0, columnLength) + "...";
        }
        else if (resultItem.Length - indexFound < MiddlePoint)
        {
          // The prefix lies in the last half-window, so the final columnLength characters are
          // shown with a leading ellipsis.
          formatedText = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
        }
        else
        {
          if (indexFound <= MiddlePoint)
          {
            formatedText = resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
            formatedText = "..." + resultItem.Substring(indexFound - MiddlePoint, columnLength) + "...";
          }
        }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        System.Text.RegularExpressions.Regex wordContainsMatch = new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
    
        // The cut point moves to the first whitespace after the match, which is the
        // end of the matched word. If there is none, it moves to the end of the item.
        int matchEnd = resultItem.IndexOf(prefixText, Math.Max(indexFound, 0), StringComparison.CurrentCultureIgnoreCase);
        // When the prefix is not found from indexFound onward, the whitespace search starts one
        // past indexFound. Example: Annapolis Community College with prefix comm found at 10 gives
        // matchEnd 14 and the next space at 19, so with columnLength 25 the snippet is Annapolis
        // Community...
        matchEnd = (matchEnd < 0) ? indexFound + 1 : matchEnd + prefixText.Length;
        if (wordContainsMatch.IsMatch(resultItem, matchEnd))
        {
          indexFound = wordContainsMatch.Match(resultItem, matchEnd).Index;
        }
        else
        {
          indexFound = resultItem.Length;
        }
        // Keeps the cut point within the string so the Substring calls below stay in range.
        if (indexFound > resultItem.Length)
          indexFound = resultItem.Length;
        if (indexFound <= columnLength)
        {
          if (indexFound == resultItem.Length)
          {
            formatedText = resultItem.Substring(0, indexFound);
          }
          else
          {
            formatedText = resultItem.Substring(0, indexFound) + "...";
          }
        }
        else
        {
          // When the cut point lies past columnLength, only the text just before it is kept. That
          // is columnLength - 3 characters when the item ends there, or columnLength - 6 with
          // ellipses on both sides otherwise.
          if (indexFound == resultItem.Length)
          {
            formatedText = "..." + resultItem.Substring(indexFound - (columnLength - 3), columnLength - 3);
          }
          else
          {
            formatedText = "..." + resultItem.Substring(indexFound - (columnLength - 6), columnLength - 6) + "...";
          }
        }
      }

      // Multi-line values are trimmed to the line holding the prefix. First, everything from the
      // next line break after the prefix is dropped, keeping a trailing ellipsis if there was one.
      int iIndexOfRowSeperator = formatedText.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
      System.Text.RegularExpressions.Regex RowsBreakMatch = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      int iIndexOfSucceedingRowSeperator = -1;
      if(RowsBreakMatch.IsMatch(formatedText, iIndexOfRowSeperator)) {
        iIndexOfSucceedingRowSeperator = RowsBreakMatch.Match(formatedText, iIndexOfRowSeperator).Index;
      }

      if (iIndexOfSucceedingRowSeperator > -1)
      {
        if (formatedText.EndsWith("..."))
        {
          formatedText = formatedText.Substring(0, iIndexOfSucceedingRowSeperator) + "...";
        }
        else
        {
          formatedText = formatedText.Substring(0, iIndexOfSucceedingRowSeperator);
        }
      }

      // Next, a right-to-left search from the prefix finds the previous break. Everything up to
      // and including that break (two characters for CRLF, one for LF) is removed, keeping a
      // leading ellipsis.
      System.Text.RegularExpressions.Regex PrecedingRowsBreakMatch = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
      int iIndexOfPrecedingRowSeperator = -1;
      if(PrecedingRowsBreakMatch.IsMatch(formatedText, iIndexOfRowSeperator)) {
        iIndexOfPrecedingRowSeperator = PrecedingRowsBreakMatch.Match(formatedText, iIndexOfRowSeperator).Index;
      }

      if (iIndexOfPrecedingRowSeperator > -1)
      {
        if (formatedText.StartsWith("..."))
        {
          formatedText = "..." + formatedText.Substring(iIndexOfPrecedingRowSeperator + PrecedingRowsBreakMatch.Match(formatedText, iIndexOfRowSeperator).Length);
        }
        else
        {
          formatedText = formatedText.Substring(iIndexOfPrecedingRowSeperator + PrecedingRowsBreakMatch.Match(formatedText, iIndexOfRowSeperator).Length);
        }
      }

      // Entries are stored wrapped in double quotes, and the duplicate check compares the quoted
      // form. Two items that yield the same snippet are therefore added only once.
      if (formatedText != null && !resultList.Contains("\"" + formatedText + "\""))
      {
        resultList.Add("\"" + formatedText + "\"");
        bItemAdded = true;
      }
    }
    
    return bItemAdded;
  }
    
  protected virtual void GetPageSize()
  {
    if (EducationPagination.PageSize.Text.Length > 0) {
    }
  }

  /// <summary>
  /// Prepends new, unsaved rows to DataSource. Unless ResetData is set, every visible row still
  /// marked new is rebuilt into a fresh record by parsing each non-empty input into its column, so
  /// values typed before a postback are kept. AddNewRecord blank records are then put in front, and
  /// the counter is cleared.
  /// </summary>
  protected virtual void AddNewRecords()
  {
    ArrayList newRecordList = new ArrayList();
    List<System.Collections.Hashtable> newUIDataList = new List<System.Collections.Hashtable>();
    
    // Loop though each row and see if new any any records were added.
    if (!this.ResetData)
    {
      Repeater rep = (Repeater)this.FindControl("EducationTableControlRepeater");
      if (rep == null) {
        // Without the repeater there are no rows to read, and the method returns before adding any
        // blank rows.
        return;
      }
      foreach (RepeaterItem repItem in rep.Items)
      {
        EducationTableControlRow tableControlRow = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
          
        if(tableControlRow.Visible && tableControlRow.IsNewRecord) {
          JobApplication.Business.EducationRecord rec = new JobApplication.Business.EducationRecord();
       
          // Empty inputs are left unparsed, so the new record keeps its default for that column.
          if (tableControlRow.AttendedFrom.Text != "")
          {
            rec.Parse(tableControlRow.AttendedFrom.Text, BaseEducationTable.AttendedFrom);
          }
          if (tableControlRow.AttendedTo.Text != "")
          {
            rec.Parse(tableControlRow.AttendedTo.Text, BaseEducationTable.AttendedTo);
          }
          if (tableControlRow.CreditHoursCompleted.Text != "")
          {
            rec.Parse(tableControlRow.CreditHoursCompleted.Text, BaseEducationTable.CreditHoursCompleted);
          }
          if (tableControlRow.Graduate.Text != "")
          {
            rec.Parse(tableControlRow.Graduate.Text, BaseEducationTable.Graduate);
          }
          if (tableControlRow.Major.Text != "")
          {
            rec.Parse(tableControlRow.Major.Text, BaseEducationTable.Major);
          }
          if (tableControlRow.Minor.Text != "")
          {
            rec.Parse(tableControlRow.Minor.Text, BaseEducationTable.Minor);
          }
          if (tableControlRow.SchoolLocation.Text != "")
          {
            rec.Parse(tableControlRow.SchoolLocation.Text, BaseEducationTable.SchoolLocation);
          }
          if (tableControlRow.SchoolName.Text != "")
          {
            rec.Parse(tableControlRow.SchoolName.Text, BaseEducationTable.SchoolName);
          }
          
          // The row's UI data is collected in the same order as its record, keeping UIData aligned
          // with DataSource.
          newUIDataList.Add(tableControlRow.PreservedUIData());
            
          // Add the new record to the DataSource.
          newRecordList.Add(rec);
        }
      }
    }
      
    // Add any new record to the list.
    for (int i = 1; i<= this.AddNewRecord; i++) {
      // Example: two typed new rows and AddNewRecord of 1 give blank, typed1, typed2. These are
      // then placed ahead of ten fetched records, for 13 rows in all.
      newRecordList.Insert(0, new JobApplication.Business.EducationRecord());
      newUIDataList.Insert(0, new System.Collections.Hashtable());
    }
    // Cleared so later calls do not add the same blank rows again.
    this.AddNewRecord = 0;
      
    // Add the new records to the DataSource.
    if (newRecordList.Count > 0)
    {
      // Get the current DataSource as an ArrayList.
      ArrayList dataSourceArrayList = new ArrayList(this.DataSource);

      // Insert the new record at the beginning of the DataSource.
      dataSourceArrayList.InsertRange(0, newRecordList);

      // Convert the ArrayList back to the DataSource.
      Type objType = typeof(JobApplication.Business.EducationRecord);
      this.DataSource = (JobApplication.Business.EducationRecord[])dataSourceArrayList.ToArray(objType);
    }
      
    if (newUIDataList.Count > 0)
    {
      // UIData entries are inserted at the front as well, matching the records just prepended to
      // DataSource.
      this.UIData.InsertRange(0, newUIDataList);
    }
  }
            
  /// <summary>
  /// Queues a row for deferred deletion by appending its id in brackets, comma separated. Example:
  /// ids 7 and 12 give [7],[12]. Rows still marked new are ignored.
  /// </summary>
  public void AddToDeletedRecordIds(EducationTableControlRow rec)
  {
    if (rec.IsNewRecord) {
      return;
    }

    if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
      this.DeletedRecordIds += ",";
    }

    this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }

  // To customize, override this method in EducationTableControl.
  protected virtual bool InDeletedRecordIds(EducationTableControlRow rec)
  {
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
      return false;
    }

    // The brackets make the lookup exact, so searching for [1] does not match [12]. Adding an id
    // twice does not change the result.
    return this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0;
  }

  private string _DeletedRecordIds;
    
  /// <summary>
  /// Kept in both view state and session, so the queue survives postbacks until SaveData or the
  /// refresh button clears it.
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


  // Sets the sort column and sort direction
  public virtual void SetAttendedFromLabel()
  {
  }
  // Sets the sort column and sort direction
  public virtual void SetAttendedToLabel()
  {
  }
  // Sets the sort column and sort direction
  public virtual void SetCreditHoursCompletedLabel()
  {
  }
  // Sets the sort column and sort direction
  public virtual void SetGraduateLabel()
  {
  }
  // Sets the sort column and sort direction
  public virtual void SetMajorLabel()
  {
  }
  // Sets the sort column and sort direction
  public virtual void SetMinorLabel()
  {
  }
  // Sets the sort column and sort direction
  public virtual void SetSchoolLocationLabel1()
  {
  }
  // Sets the sort column and sort direction
  public virtual void SetSchoolNameLabel1()
  {
  }


  // Event Handler for event PreRender.
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    // All loading happens here, after every click handler has set its flags, and inside one
    // transaction that the finally block always ends. Any failure, including the one rethrown by
    // LoadData, is shown as a browser alert rather than an error page.
    try {
      // Open the connection which will be used for all the data operations on this page.
      DbUtils.StartTransaction();
      
      // Register Postback
      RegisterPostback();

      // Rows are reloaded only on a page refresh or when DataChanged or ResetData is set, and the
      // reload is skipped when a handler marked the page in error.
      if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
        this.LoadData();
        this.DataBind();
      }
    } catch (Exception ex) {
      // Notify the user
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      // Close the connection
      DbUtils.EndTransaction();
    }
  }
  
  /// <summary>
  /// Writes sort, page index, page size and the delete queue under this control's session keys.
  /// Control_Init reads the first three back and then clears all four.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    // Call the base implementation
    base.SaveControlsToSession();

    if (this.CurrentSortOrder != null) {
      SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    }
    SaveToSession(this, "Page_Index", this.PageIndex.ToString());
    SaveToSession(this, "Page_Size", this.PageSize.ToString());
    SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }
  
  protected void SaveControlsToSession_Ajax()
  {
    HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
  }

  /// <summary>
  /// Removes exactly the keys SaveControlsToSession writes, after the base class clears its own.
  /// </summary>
  protected override void ClearControlsFromSession()
  {
    // Call the base implementation
    base.ClearControlsFromSession();

    RemoveFromSession(this, "Order_By");
    RemoveFromSession(this, "Page_Index");
    RemoveFromSession(this, "Page_Size");
    RemoveFromSession(this, "DeletedRecordIds");
  }
    
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);
    // Sort order travels in view state as XML under its own key, and a missing or empty value
    // resets it to the default sort. Page index and size are restored only when present; otherwise
    // the values set in Init remain.
    string orderByStr = (string)ViewState["EducationTableControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0) {
      this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
    } else {
      this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
    }
    
    
    if (ViewState["Page_Index"] != null)
      this.PageIndex = (int)ViewState["Page_Index"];
    if (ViewState["Page_Size"] != null)
      this.PageSize = (int)ViewState["Page_Size"];

    // A missing entry sets the queue to null, meaning no deletion is pending.
    this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
  }

  protected override object SaveViewState()
  {
    // Written before the base call, so these entries are part of the state that call returns.
    if (this.CurrentSortOrder != null) {
      this.ViewState["EducationTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    }
    this.ViewState["Page_Index"] = this.PageIndex;
    this.ViewState["Page_Size"] = this.PageSize;
    
    this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
    
    return base.SaveViewState();
  }

  // Generate the event handling functions for pagination events.

  // event handler for FirstPage
  public virtual void EducationPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // Pager handlers only change state, and PreRender performs the reload. Any exception marks
      // the page in error, which suppresses that reload.
      this.PageIndex = 0;
      this.DataChanged = true;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
    }
  }

  // event handler for LastPage
  public virtual void EducationPagination_LastPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // The last page is resolved in LoadData once the page count is known, by clamping to
      // TotalPages - 1.
      this.DisplayLastPage = true;
      this.DataChanged = true;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
    }
  }

  // event handler for NextPage
  public virtual void EducationPagination_NextPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // No upper bound is checked here; LoadData clamps an index past the end back to the last
      // page.
      this.PageIndex = this.PageIndex + 1;
      this.DataChanged = true;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
    }
  }

  // event handler for PageSizeButton
  public virtual void EducationPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try {
      this.DataChanged = true;
      // Both values come from the pager text boxes. The displayed page is one-based, so 3 becomes
      // index 2. Non-numeric text throws and is reported as an alert.
      this.PageSize = System.Convert.ToInt32(EducationPagination.PageSize.Text);
      this.PageIndex = System.Convert.ToInt32(EducationPagination.CurrentPage.Text) - 1;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
    }
  }

  // event handler for PreviousPage
  public virtual void EducationPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // On the first page nothing changes and no reload is requested.
      if (this.PageIndex > 0) {
        this.PageIndex = this.PageIndex - 1;
        this.DataChanged = true;
      }
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
    }
  }

  // Generate the event handling functions for button events.

  // event handler for ButtonAction
  public virtual void AttendedFromLabel_Click(object sender, EventArgs args)
  {
    // Clicking a column that is not in the current sort replaces the whole sort with that column
    // ascending; clicking it again flips its direction. Example: clicking Major, Major, then Minor
    // gives Major ascending, Major descending, then Minor ascending.
    OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.AttendedFrom);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.AttendedFrom, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }

    this.DataChanged = true;
  }

  // event handler for ButtonAction
  public virtual void AttendedToLabel_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.AttendedTo);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.AttendedTo, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }

    this.DataChanged = true;
  }

  // event handler for ButtonAction
  public virtual void CreditHoursCompletedLabel_Click(object sender, EventArgs args)
  {
    // Same replace-or-reverse rule as the other headers. Because each newly clicked column resets
    // the order, these clicks never build a multi-column sort.
    OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.CreditHoursCompleted);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.CreditHoursCompleted, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }

    this.DataChanged = true;
  }

  // event handler for ButtonAction
  public virtual void GraduateLabel_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.Graduate);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.Graduate, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }

    this.DataChanged = true;
  }

  // event handler for ButtonAction
  public virtual void MajorLabel_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.Major);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.Major, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }

    this.DataChanged = true;
  }

  // event handler for ButtonAction
  public virtual void MinorLabel_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.Minor);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.Minor, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }

    this.DataChanged = true;
  }

  // event handler for ButtonAction
  public virtual void SchoolLocationLabel1_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.SchoolLocation);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.SchoolLocation, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }

    this.DataChanged = true;
  }

  // event handler for ButtonAction
  public virtual void SchoolNameLabel1_Click(object sender, EventArgs args)
  {
    OrderByItem sd = this.CurrentSortOrder.Find(BaseEducationTable.SchoolName);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.SchoolName, OrderByItem.OrderDir.Asc);
    } else {
      sd.Reverse();
    }

    this.DataChanged = true;
  }

  // event handler for ButtonAction
  public virtual void EducationDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    // Deletes the checked rows at once inside a transaction. DeleteSelectedRecords throws when no
    // row is checked, which rolls back and shows the no-selection message. On a refresh
    // resubmission the delete is skipped, but the commit still runs.
    try {
      DbUtils.StartTransaction();

      if(!this.Page.IsPageRefresh) {
        // Call the Delete() method for any record control that is checked.
        this.DeleteSelectedRecords(false);
      }
      // The rollback in the catch block undoes the deletes already made if a later one fails.
      this.Page.CommitTransaction(sender);
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
      DbUtils.EndTransaction();
    }
  }

  // event handler for ButtonAction
  public virtual void EducationExportCSVButton_Click(object sender, ImageClickEventArgs args)
  {
    // Builds the CSV export from the grid's current filter and sort; neither the page index nor
    // the page size is passed to it.
    try {
      DbUtils.StartTransaction();

      // Export the data
        // CreateWhereClause() will create a WHERE clause that reflects the filters on the user interface.
      WhereClause wc = null;
      wc = CreateWhereClause();
        
       // Create sort
      OrderBy orderByCriteria = null;
      orderByCriteria = CreateOrderBy();
        
      // Export the data
      ExportDataToCSV exportToCSV = new ExportDataToCSV(EducationTable.Instance, wc, orderByCriteria, 
         new BaseColumn[] {
        BaseEducationTable.SchoolName
        ,
        BaseEducationTable.SchoolLocation
        ,
        BaseEducationTable.AttendedFrom
        ,
        BaseEducationTable.AttendedTo
        ,
        BaseEducationTable.CreditHoursCompleted
        ,
        BaseEducationTable.Graduate
        ,
        BaseEducationTable.Major
        ,
        BaseEducationTable.Minor
        ,
        null
      });
      exportToCSV.Export(Page.Response);
        
      this.Page.CommitTransaction(sender);
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
      DbUtils.EndTransaction();
    }
  }

  // event handler for ButtonAction
  public virtual void EducationExportExcelButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

      // Export the data
        // CreateWhereClause() will create a WHERE clause that reflects the filters on the user interface.
      WhereClause wc = null;
      wc = CreateWhereClause();
        
       // Create sort
      OrderBy orderByCriteria = null;
      orderByCriteria = CreateOrderBy();
        
      // Export the data
      ExportDataToExcel exportToExcel = new ExportDataToExcel(EducationTable.Instance, wc, orderByCriteria);
        
      // Column order matches the CSV export. The second argument names the display format per
      // column, so the date and credit-hour columns are formatted differently from the text
      // columns.
      exportToExcel.AddColumn(new ExcelColumn(BaseEducationTable.SchoolName, "Default"));
      exportToExcel.AddColumn(new ExcelColumn(BaseEducationTable.SchoolLocation, "Default"));
      exportToExcel.AddColumn(new ExcelColumn(BaseEducationTable.AttendedFrom, "Short Date"));
      exportToExcel.AddColumn(new ExcelColumn(BaseEducationTable.AttendedTo, "Short Date"));
      exportToExcel.AddColumn(new ExcelColumn(BaseEducationTable.CreditHoursCompleted, "Standard"));
      exportToExcel.AddColumn(new ExcelColumn(BaseEducationTable.Graduate, "Default"));
      exportToExcel.AddColumn(new ExcelColumn(BaseEducationTable.Major, "Default"));
      exportToExcel.AddColumn(new ExcelColumn(BaseEducationTable.Minor, "Default"));
      exportToExcel.Export(Page.Response);
        
      this.Page.CommitTransaction(sender);
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
      DbUtils.EndTransaction();
    }
  }

  // event handler for ButtonAction
  public virtual void EducationImportButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();
      // Action: CustomEvent
      this.Page.CommitTransaction(sender);
    
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
      DbUtils.EndTransaction();
    }
  }

  // event handler for ButtonAction
  public virtual void EducationPDFButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

          // Builds the PDF from the matching records using the grid's filter and sort, reading
          // them in blocks of 5000. The report template file is resolved relative to the current
          // page.
          ReportTools.ReportCreator.PDFReport PDFReportCreator = new ReportTools.ReportCreator.PDFReport();
          PDFReportCreator.SpecificReportFileName = Page.Server.MapPath("SelectApplications.EducationPDFButton.report"); 
          PDFReportCreator.Title = @"Education";
          PDFReportCreator.AddColumn(BaseEducationTable.SchoolName.Name, ReportTools.Shared.ReportEnum.Align.Left,"${SchoolName}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          PDFReportCreator.AddColumn(BaseEducationTable.SchoolLocation.Name, ReportTools.Shared.ReportEnum.Align.Left,"${SchoolLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          PDFReportCreator.AddColumn(BaseEducationTable.AttendedFrom.Name, ReportTools.Shared.ReportEnum.Align.Left,"${AttendedFrom}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          PDFReportCreator.AddColumn(BaseEducationTable.AttendedTo.Name, ReportTools.Shared.ReportEnum.Align.Left,"${AttendedTo}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          PDFReportCreator.AddColumn(BaseEducationTable.CreditHoursCompleted.Name, ReportTools.Shared.ReportEnum.Align.Right,"${CreditHoursCompleted}", ReportTools.Shared.ReportEnum.Align.Right, 20);
          PDFReportCreator.AddColumn(BaseEducationTable.Graduate.Name, ReportTools.Shared.ReportEnum.Align.Left,"${Graduate}", ReportTools.Shared.ReportEnum.Align.Left, 15);
          PDFReportCreator.AddColumn(BaseEducationTable.Major.Name, ReportTools.Shared.ReportEnum.Align.Left,"${Major}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          PDFReportCreator.AddColumn(BaseEducationTable.Minor.Name, ReportTools.Shared.ReportEnum.Align.Left,"${Minor}", ReportTools.Shared.ReportEnum.Align.Left, 30);

          // recIndex is a zero-based block number, passed where LoadData passes PageIndex, and sz
          // counts the rows written. Example: 12000 matches are read as blocks 0, 1 and 2 of 5000,
          // 5000 and 2000 rows; sz then reaches 12000 and the loop ends.
          const int BLOCK_SIZE = 5000;
    
          int recIndex = 0;
          PDFReportCreator.Page = this.Page.GetResourceValue("Txt:Page", "JobApplication");
          PDFReportCreator.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
          BaseEducationTable.GetColumnList();
          WhereClause ExportReportWhereClause = null;
          ExportReportWhereClause = CreateWhereClause();
          OrderBy ExportReportOrderByClause = CreateOrderBy();

          int sz = 0;
          int totalRecordCount = BaseEducationTable.GetRecordCount(ExportReportWhereClause);

          EducationRecord[] recs = null;
          do {
            // With RunQuery false (no parent application), the loop stops after this first fetch
            // without writing rows. An empty block also ends the loop.
            recs = BaseEducationTable.GetRecords(ExportReportWhereClause, ExportReportOrderByClause, recIndex, BLOCK_SIZE);
            if (recs != null && recs.Length > 0 && ExportReportWhereClause.RunQuery == true) {
              // Populate the data collection of the actual data
              foreach (EducationRecord rec in recs) {
                PDFReportCreator.AddData("${SchoolName}", rec.Format(BaseEducationTable.SchoolName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                PDFReportCreator.AddData("${SchoolLocation}", rec.Format(BaseEducationTable.SchoolLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
                PDFReportCreator.AddData("${AttendedFrom}", rec.Format(BaseEducationTable.AttendedFrom), ReportTools.Shared.ReportEnum.Align.Left, 100);
                PDFReportCreator.AddData("${AttendedTo}", rec.Format(BaseEducationTable.AttendedTo), ReportTools.Shared.ReportEnum.Align.Left, 100);
                PDFReportCreator.AddData("${CreditHoursCompleted}", rec.Format(BaseEducationTable.CreditHoursCompleted), ReportTools.Shared.ReportEnum.Align.Right, 100);
                PDFReportCreator.AddData("${Graduate}", rec.Format(BaseEducationTable.Graduate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                PDFReportCreator.AddData("${Major}", rec.Format(BaseEducationTable.Major), ReportTools.Shared.ReportEnum.Align.Left, 100);
                PDFReportCreator.AddData("${Minor}", rec.Format(BaseEducationTable.Minor), ReportTools.Shared.ReportEnum.Align.Left, 100);
                PDFReportCreator.WriteRow();
              }
              recIndex += 1;
              sz += recs.Length;
            }
          } while (recs != null && recs.Length > 0 && sz < totalRecordCount && ExportReportWhereClause.RunQuery == true);

          PDFReportCreator.Close();

          // The finished document is sent as an attachment named after the report title, giving
          // Education.pdf.
          NetUtils.WriteResponseBinaryAttachment(Page.Response, PDFReportCreator.Title + ".pdf", PDFReportCreator.ReportInByteArray, 0, true);

      this.Page.CommitTransaction(sender);
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
      DbUtils.EndTransaction();
    }
  }

  // event handler for ButtonAction
  public virtual void EducationRefreshButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // Marks the parent record control and both table controls on the page for a reload. It also
      // empties the deferred-delete queues of the two tables in session and in memory, so pending
      // hidden deletions are dropped rather than applied.
      ApplicationsRecordControl applicationsRecordControl = (ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");
      applicationsRecordControl.ResetData = true;
      EducationTableControl educationTableControl = (EducationTableControl)Page.FindControlRecursively("EducationTableControl");
      educationTableControl.ResetData = true;
      educationTableControl.RemoveFromSession(educationTableControl, "DeletedRecordIds");
      educationTableControl.DeletedRecordIds = null;
      EmploymentHistoryTableControl employmentHistoryTableControl = (EmploymentHistoryTableControl)Page.FindControlRecursively("EmploymentHistoryTableControl");
      employmentHistoryTableControl.ResetData = true;
      employmentHistoryTableControl.RemoveFromSession(employmentHistoryTableControl, "DeletedRecordIds");
      employmentHistoryTableControl.DeletedRecordIds = null;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
    }
  }

  // event handler for ButtonAction
  public virtual void EducationResetButton_Click(object sender, ImageClickEventArgs args)
  {
    // Restores the sort saved in session, or the default. Unlike ResetControl, it leaves the page
    // index unchanged.
    try {
      // Reset the sort column and order.
      this.CurrentSortOrder.Reset();
      if (InSession(this, "Order_By")) {
        this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
      }
      this.DataChanged = true;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
    }
  }

  // event handler for ButtonAction
  public virtual void EducationWordButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      DbUtils.StartTransaction();

          // Uses the same block-reading loop as the PDF export, but writes a Word document sent as
          // Education.doc.
          ReportTools.ReportCreator.WordReport WordReportCreator = new ReportTools.ReportCreator.WordReport();
          WordReportCreator.SpecificReportFileName = Page.Server.MapPath("SelectApplications.EducationWordButton.word"); 
          WordReportCreator.Title = @"Education";
          WordReportCreator.AddColumn(BaseEducationTable.SchoolName.Name, ReportTools.Shared.ReportEnum.Align.Left,"${SchoolName}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          WordReportCreator.AddColumn(BaseEducationTable.SchoolLocation.Name, ReportTools.Shared.ReportEnum.Align.Left,"${SchoolLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          WordReportCreator.AddColumn(BaseEducationTable.AttendedFrom.Name, ReportTools.Shared.ReportEnum.Align.Left,"${AttendedFrom}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          WordReportCreator.AddColumn(BaseEducationTable.AttendedTo.Name, ReportTools.Shared.ReportEnum.Align.Left,"${AttendedTo}", ReportTools.Shared.ReportEnum.Align.Left, 20);
          WordReportCreator.AddColumn(BaseEducationTable.CreditHoursCompleted.Name, ReportTools.Shared.ReportEnum.Align.Right,"${CreditHoursCompleted}", ReportTools.Shared.ReportEnum.Align.Right, 20);
          WordReportCreator.AddColumn(BaseEducationTable.Graduate.Name, ReportTools.Shared.ReportEnum.Align.Left,"${Graduate}", ReportTools.Shared.ReportEnum.Align.Left, 15);
          WordReportCreator.AddColumn(BaseEducationTable.Major.Name, ReportTools.Shared.ReportEnum.Align.Left,"${Major}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          WordReportCreator.AddColumn(BaseEducationTable.Minor.Name, ReportTools.Shared.ReportEnum.Align.Left,"${Minor}", ReportTools.Shared.ReportEnum.Align.Left, 30);
          WhereClause ExportReportWhereClause = null;
          ExportReportWhereClause = CreateWhereClause();
          OrderBy ExportReportOrderByClause = CreateOrderBy();
          const int BLOCK_SIZE = 5000;
          int recIndex = 0;
          int sz = 0;
          int totalRecordCount = BaseEducationTable.GetRecordCount(ExportReportWhereClause);
          WordReportCreator.Page = this.Page.GetResourceValue("Txt:Page", "JobApplication");
          WordReportCreator.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);
          BaseEducationTable.GetColumnList();

          EducationRecord[] recs = null;
          do {
            recs = BaseEducationTable.GetRecords(ExportReportWhereClause, ExportReportOrderByClause, recIndex, BLOCK_SIZE);
            if (recs != null && recs.Length > 0 && ExportReportWhereClause.RunQuery == true) {
              // Populate the data collection of the actual data
              foreach (EducationRecord rec in recs) {
                WordReportCreator.AddData("${SchoolName}", rec.Format(BaseEducationTable.SchoolName), ReportTools.Shared.ReportEnum.Align.Left, 100);
                WordReportCreator.AddData("${SchoolLocation}", rec.Format(BaseEducationTable.SchoolLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
                WordReportCreator.AddData("${AttendedFrom}", rec.Format(BaseEducationTable.AttendedFrom), ReportTools.Shared.ReportEnum.Align.Left, 100);
                WordReportCreator.AddData("${AttendedTo}", rec.Format(BaseEducationTable.AttendedTo), ReportTools.Shared.ReportEnum.Align.Left, 100);
                WordReportCreator.AddData("${CreditHoursCompleted}", rec.Format(BaseEducationTable.CreditHoursCompleted), ReportTools.Shared.ReportEnum.Align.Right, 100);
                WordReportCreator.AddData("${Graduate}", rec.Format(BaseEducationTable.Graduate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                WordReportCreator.AddData("${Major}", rec.Format(BaseEducationTable.Major), ReportTools.Shared.ReportEnum.Align.Left, 100);
                WordReportCreator.AddData("${Minor}", rec.Format(BaseEducationTable.Minor), ReportTools.Shared.ReportEnum.Align.Left, 100);
                WordReportCreator.WriteRow();
              }
              recIndex += 1;
              sz += recs.Length;
            }
          } while (recs != null && recs.Length > 0 && sz < totalRecordCount && ExportReportWhereClause.RunQuery == true );

          WordReportCreator.save();

          NetUtils.WriteResponseBinaryAttachment(Page.Response, WordReportCreator.Title + ".doc", WordReportCreator.ReportInByteArray, 0, true);

      this.Page.CommitTransaction(sender);
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message); 
    } finally {
      DbUtils.EndTransaction();
    }
  }


  /// <summary>
  /// Preserved input values per row, aligned by index with DataSource. LoadData and AddNewRecords
  /// fill it, and DataBind hands each entry to the row at the same position.
  /// </summary>
  private List<System.Collections.Hashtable> _UIData = new List<System.Collections.Hashtable>();

  public List<System.Collections.Hashtable> UIData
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
      // TotalPages is derived here, so PageSize must be set before TotalRecords. Example: 23
      // records with page size 10 gives ceil(2.3) = 3, and 0 records give 0. With a page size of 0
      // or less, the previous TotalPages is kept.
      if (this.PageSize > 0) {
        this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble((double)(value)/Convert.ToDouble(this.PageSize))));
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
  
  /// <summary>
  /// Set by the last-page button and read by LoadData, which then jumps to TotalPages - 1.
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
  
  /// <summary>
  /// DataChanged and ResetData are the flags PreRender checks before reloading. ResetData also
  /// makes AddNewRecords discard unsaved new rows.
  /// </summary>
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
  
  /// <summary>
  /// Number of blank rows to add on the next load; AddNewRecords consumes it and resets it to 0.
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
  
  public JobApplication.Business.EducationRecord[] DataSource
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
  
  private int _PageSize;
  private int _PageIndex;
  private int _TotalRecords;
  private int _TotalPages;
  private bool _DisplayLastPage;
  private bool _DataChanged;
  private bool _ResetData;
  private int _AddNewRecord;
  /// <summary>
  /// The sort order starts null and is first set in Control_Init, so nothing may use it before Init
  /// has run.
  /// </summary>
  private BaseClasses.Data.OrderBy _CurrentSortOrder = null;
  private JobApplication.Business.EducationRecord[] _DataSource = null;

  /// <summary>
  /// Each child control is looked up recursively by id on every access rather than cached. A
  /// control missing from the markup makes the property return null.
  /// </summary>
  public System.Web.UI.WebControls.LinkButton AttendedFromLabel
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "AttendedFromLabel");
    }
  }

  public System.Web.UI.WebControls.LinkButton AttendedToLabel
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "AttendedToLabel");
    }
  }

  public System.Web.UI.WebControls.LinkButton CreditHoursCompletedLabel
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "CreditHoursCompletedLabel");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationDeleteButton
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationDeleteButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationExportCSVButton
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationExportCSVButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationExportExcelButton
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationExportExcelButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationImportButton
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationImportButton");
    }
  }

  /// <summary>
  /// The pager is reached through the IPagination interface; BindPaginationControls fills its
  /// buttons and text boxes.
  /// </summary>
  public IPagination EducationPagination
  {
    get
    {
      return (IPagination)MiscUtils.FindControlRecursively(this, "EducationPagination");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationPDFButton
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationPDFButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationRefreshButton
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationRefreshButton");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationResetButton
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationResetButton");
    }
  }

  public System.Web.UI.WebControls.CheckBox EducationToggleAll
  {
    get
    {
      return (CheckBox)MiscUtils.FindControlRecursively(this, "EducationToggleAll");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationWordButton
  {
    get
    {
      return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationWordButton");
    }
  }

  public System.Web.UI.WebControls.LinkButton GraduateLabel
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "GraduateLabel");
    }
  }

  public System.Web.UI.WebControls.LinkButton MajorLabel
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "MajorLabel");
    }
  }

  public System.Web.UI.WebControls.LinkButton MinorLabel
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "MinorLabel");
    }
  }

  public System.Web.UI.WebControls.LinkButton SchoolLocationLabel1
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "SchoolLocationLabel1");
    }
  }

  public System.Web.UI.WebControls.LinkButton SchoolNameLabel1
  {
    get
    {
      return (LinkButton)MiscUtils.FindControlRecursively(this, "SchoolNameLabel1");
    }
  }

  /// <summary>
  /// URLs are evaluated by the page, with this control passed as the context.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
     return Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  /// <summary>
  /// Substitutes values from the first checked row into a URL aimed at this control. If the URL has
  /// placeholders ({) but no row is checked, it throws the no-selection message; without
  /// placeholders, a null record is passed on. URLs with no parameters for this control come back
  /// unchanged.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    // First evaluate static URL parameters.
    bool needToProcess = AreAnyUrlParametersForMe(url, arg);
    if (needToProcess)
    {
      // find the EducationTableControlRow this is in
      EducationTableControlRow recCtl = this.GetSelectedRecordControl();
      if (recCtl == null && url.IndexOf("{") >= 0) {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }
      
      JobApplication.Business.EducationRecord rec = null;
      if (recCtl != null) {
        rec = recCtl.GetRecord();
      }

      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    return url;
  }

  /// <summary>
  /// Zero-based position of the first checked row in repeater order, or -1 when none is checked.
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
  
  /// <summary>
  /// Only the first checked row is returned, in repeater order; null when no row is checked.
  /// </summary>
  public virtual EducationTableControlRow GetSelectedRecordControl()
  {
    EducationTableControlRow[] selectedList = this.GetSelectedRecordControls();
    if (selectedList.Length == 0)
    {
      return null;
    }
    
    return selectedList[0];
  }
  
  public virtual EducationTableControlRow[] GetSelectedRecordControls()
  {
    ArrayList selectedList = new ArrayList(25);
    foreach (EducationTableControlRow recControl in this.GetRecordControls())
    {
      if (recControl.EducationRecordRowSelection.Checked)
      {
        selectedList.Add(recControl);
      }
    }
    
    // The element type is looked up by its full name, so ToArray yields a typed array for the
    // cast.
    return
      (EducationTableControlRow[])(selectedList.ToArray(
        Type.GetType("JobApplication.UI.Controls.SelectApplications.EducationTableControlRow")));
  }
  
  /// <summary>
  /// With deferDeletion, checked rows are hidden and unchecked, and existing ones are queued for
  /// SaveData to delete. Otherwise each row is deleted now and a reload is requested. An empty
  /// selection throws before anything changes.
  /// </summary>
  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    EducationTableControlRow[] recList = this.GetSelectedRecordControls();
    
    if (recList.Length == 0)
    {
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }
    
    foreach (EducationTableControlRow recControl in recList)
    {
      if (deferDeletion)
      {
        if (!recControl.IsNewRecord)
        {
          this.AddToDeletedRecordIds(recControl);
        }
        
        recControl.Visible = false;

        // Reset the checkbox
        recControl.EducationRecordRowSelection.Checked = false;
      }
      else
      {
        recControl.Delete();

        // Reload the page if one or more records were deleted.
        this.DataChanged = true;
        this.ResetData = true;
      }
    }
  }
  
  public EducationTableControlRow[] GetRecordControls()
  {
    ArrayList recControlsList = new ArrayList();
    
    // Returns null, not an empty array, when the repeater is absent.
    Repeater rep = (Repeater)FindControl("EducationTableControlRepeater");
    if (rep == null)
      return null;

    foreach (RepeaterItem repItem in rep.Items)
    {
      EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
      recControlsList.Add(recControl);
    }
    
    return (EducationTableControlRow[])recControlsList.ToArray(Type.GetType("JobApplication.UI.Controls.SelectApplications.EducationTableControlRow"));
  }
  
  /// <summary>
  /// Hides the inherited Page with the application's page type, so its helpers for transactions,
  /// resources and URL evaluation can be called directly.
  /// </summary>
  public BaseApplicationPage Page
  {
    get
    {
      return ((BaseApplicationPage)base.Page);
    }
  }
}

}
