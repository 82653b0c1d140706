/*
 * Drives a paged, sortable grid of education records tied to the application shown in the page's
 * ApplicationsRecordControl, and exports the same filtered rows as CSV, Excel, PDF or Word. Init
 * restores sort order and paging from Session, view state can then override them on postback, and
 * Load wires up the buttons. The event handlers mostly just set flags such as DataChanged,
 * ResetData or DisplayLastPage. PreRender acts on those flags by calling LoadData, which builds
 * the filter and order, clamps the page index and fills DataSource, and then DataBind, which
 * pushes each record and its preserved UI values into the repeater rows. Deletions can be deferred
 * as a bracketed ID list that SaveData later applies, and FormatSuggestions trims matched text for
 * a type-ahead list.
 */
#region "Imports"

using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using JobApplication.UI;
using JobApplication.Business;
using JobApplication.Data;

#endregion

  
namespace JobApplication.UI.Controls.SearchApplications
{
/// <summary>
/// Base grid control for the education table. It holds the paging, sort, deletion and new-row state
/// that the lifecycle handlers and button handlers below share through properties rather than
/// parameters.
/// </summary>
public class BaseEducationTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Hooks the three lifecycle handlers in the constructor, so they run for every instance
        /// without any markup wiring.
        /// </summary>
        public BaseEducationTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
        
        #region "Event Handlers"

  /// <summary>
  /// Runs before view state is loaded. The values read here apply on a first request, and on
  /// postback LoadViewState can replace them.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    
        // Read the sort order for this page
        if (InSession(this, "Order_By"))
            this.CurrentSortOrder = OrderBy.FromXmlString((string)GetFromSession(this, "Order_By", null));
        else
            this.CurrentSortOrder = new OrderBy(true, true);
        // Falls back to "10" rows and page "0" when Session holds nothing. Convert.ToInt32 throws
        // if the stored text is not numeric.
        this.PageSize = System.Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
        // The page index is zero-based here, while the pager shows it one-based (see
        // BindPaginationControls).
        this.PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

        // Clear control parameters from Session
        ClearControlsFromSession();
    
  }

  /// <summary>
  /// Handlers added in code are not kept across requests, so every one of them must be attached
  /// again on each Load, before the postback events fire.
  /// </summary>
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    
        // Stores the page's virtual path in Session; the four-argument CreateWhereClause reads it
        // back.
        SaveControlsToSession_Ajax();

        // Show confirmation message on Click
        this.EducationDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

        // Register event handlers.
        
        this.EducationPagination.FirstPage.Click += new ImageClickEventHandler(EducationPagination_FirstPage_Click);
        // The pager sub-controls are found through EducationPagination, which searches the control
        // tree again on each access.
        this.EducationPagination.LastPage.Click += new ImageClickEventHandler(EducationPagination_LastPage_Click);
        this.EducationPagination.NextPage.Click += new ImageClickEventHandler(EducationPagination_NextPage_Click);
        this.EducationPagination.PageSizeButton.Click += new EventHandler(EducationPagination_PageSizeButton_Click);
        this.EducationPagination.PreviousPage.Click += new ImageClickEventHandler(EducationPagination_PreviousPage_Click);
        // Each column header is a LinkButton whose click changes CurrentSortOrder for that one
        // column.
        this.AttendedFromLabel.Click += new EventHandler(AttendedFromLabel_Click);
        this.AttendedToLabel.Click += new EventHandler(AttendedToLabel_Click);
        this.CreditHoursCompletedLabel.Click += new EventHandler(CreditHoursCompletedLabel_Click);
        this.GraduateLabel.Click += new EventHandler(GraduateLabel_Click);
        this.MajorLabel.Click += new EventHandler(MajorLabel_Click);
        this.MinorLabel.Click += new EventHandler(MinorLabel_Click);
        this.SchoolLocationLabel1.Click += new EventHandler(SchoolLocationLabel1_Click);
        this.SchoolNameLabel1.Click += new EventHandler(SchoolNameLabel1_Click);
        // The delete click runs only if the browser-side confirm dialog attached above returns
        // true.
        this.EducationDeleteButton.Click += new ImageClickEventHandler(EducationDeleteButton_Click);
        this.EducationExportCSVButton.Click += new ImageClickEventHandler(EducationExportCSVButton_Click);
        this.EducationExportExcelButton.Click += new ImageClickEventHandler(EducationExportExcelButton_Click);
        // This relative URL is also the text that gets encrypted for the pop-up below.
        EducationImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Education";
        // The client script opens the import page in a 700x500 window centred on screen, for
        // example left = (1920-700)/2 = 610 on a screen 1920 wide. Returning false stops the
        // browser from posting the page back.
        EducationImportButton.Attributes["onClick"] = "window.open('" + this.Page.EncryptUrlParameter(EducationImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
        this.EducationImportButton.Click += new ImageClickEventHandler(EducationImportButton_Click);
        this.EducationPDFButton.Click += new ImageClickEventHandler(EducationPDFButton_Click);
        this.EducationRefreshButton.Click += new ImageClickEventHandler(EducationRefreshButton_Click);
        this.EducationResetButton.Click += new ImageClickEventHandler(EducationResetButton_Click);
        this.EducationWordButton.Click += new ImageClickEventHandler(EducationWordButton_Click);

    
  }
  
  /// <summary>
  /// Fills DataSource for the current page. It is called from PreRender after the handlers have set
  /// their flags. The result is empty when there is no master record, the on-screen rows when new
  /// rows are being added, and otherwise one page read from the database.
  /// </summary>
  public virtual void LoadData()
  {
    
      // Any failure is rethrown with the inner message appended. PreRender catches it and shows it
      // as a script alert.
      try {
        WhereClause wc = CreateWhereClause();
        // RunQuery is false when CreateWhereClause found no master application record, so the grid
        // shows only the blank rows requested through AddNewRecord.
        if (wc != null && ! wc.RunQuery)
        {
          // The Where clause will never result in any records being returned
          this.DataSource = new EducationRecord[0];
          // Blank rows can still be added even though the query is skipped, which is why
          // AddNewRecords runs before this early return.
          AddNewRecords();
          return;
        }

        // Retrieve the order by for this page
        OrderBy orderBy = CreateOrderBy();

        // Retrieve the total count of records
        GetPageSize();
        // TotalRecords must be set after GetPageSize, because its setter divides by PageSize to
        // recompute TotalPages.
        this.TotalRecords = BaseEducationTable.GetRecordCount(wc);

        // Keeps PageIndex in range. For example, with 23 records at 10 per page there are 3 pages,
        // so a PageIndex of 5 (after repeated Next clicks), or a Last click, becomes 2, and a
        // negative index becomes 0.
        if (this.TotalPages <= 0 || this.PageIndex < 0)
          this.PageIndex = 0;
        else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
          this.PageIndex = this.TotalPages -1;

        // Retrieve the records and set the table DataSource
        if (this.TotalRecords <= 0) {
          // No records matched the where clause
          this.DataSource =  new EducationRecord[0];
        } else if (this.AddNewRecord > 0) {
          // Get the on-screen sub-set that represents what is on the screen (and not from the db table).
          EducationTableControlRow[] recCtl = this.GetRecordControls();
          // When rows are being added, existing rows are rebuilt from the screen instead of the
          // database, so edits the user has not saved are kept. UIData receives their preserved
          // values in the same order.
          System.Collections.ArrayList dataList = new System.Collections.ArrayList();
          // GetRecordControls returns null when the repeater cannot be found, and returns an empty
          // array when the repeater has no rows.
          foreach (EducationTableControlRow recControl in recCtl)
          {
            // Rows that are already new are skipped here, because AddNewRecords collects them
            // again and puts them at the front.
            if (! recControl.IsNewRecord) {
              // GetRecord provides the row's base record, and GetUIData then copies the row's
              // edited control values onto it.
              recControl.DataSource = recControl.GetRecord();
              recControl.GetUIData();
              dataList.Add(recControl.DataSource);
              UIData.Add(recControl.PreservedUIData());
            }
          }
          // ToArray with the element type yields a typed EducationRecord array. A plain object
          // array could not be cast to it.
          this.DataSource = (EducationRecord[])(dataList.ToArray(typeof(EducationRecord)));
        } else {
          // Get the required records from the database table.
          this.DataSource = BaseEducationTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }

        // Add any records if needed.
        AddNewRecords();

        // Reset the header checkbox.
        this.EducationToggleAll.Checked = false;

      } catch (Exception ex) {
        // The new exception's message combines both levels, for example "Timeout expired
        // InnerException: ...", and it keeps the original inner exception as its own inner
        // exception.
        string message = ex.Message;
        if (ex.InnerException != null)
          message += " InnerException: " + ex.InnerException.Message;
        throw new Exception(message, ex.InnerException);
      }

  }

  /// <summary>
  /// Binds DataSource into the repeater and then binds each row control itself. It returns early if
  /// LoadData has not run this request, which leaves the rows that were restored from view state.
  /// </summary>
  public override void DataBind()
  {
    // The base bind runs first, before any row receives its record.
    base.DataBind();

    
        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
          return;

        // Setup the pagination controls
        BindPaginationControls();

        // Bind the repeater with the list of records to expand the UI.
        System.Web.UI.WebControls.Repeater repItems = (System.Web.UI.WebControls.Repeater)(this.FindControl("EducationTableControlRepeater"));
        // Without the repeater template there is nothing to bind, so the pager is updated but no
        // rows are produced.
        if (repItems == null)
          return;

        // Binding the repeater creates one item per record. The loop below then depends on item i
        // matching DataSource[i].
        repItems.DataSource = this.DataSource;
        repItems.DataBind();

        // Loop through all rows in the table, set its DataSource and call DataBind().
        int index = 0;
        // UIData is index-aligned with DataSource. LoadData and AddNewRecords both insert into it
        // in the same order as the records.
        foreach (RepeaterItem repItem in repItems.Items)  
        {
          
          // Loop through all rows in the table, set its DataSource and call DataBind().
          EducationTableControlRow recControl = (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
          // A template missing EducationTableControlRow makes recControl null, and this line would
          // then throw.
          recControl.DataSource = this.DataSource[index];
          // Only rows that have preserved values (new rows, or rows rebuilt while adding) get
          // PreviousUIData. The rest bind from the record alone.
          if (UIData.Count > index)
          {
            // PreviousUIData must be set before the row's DataBind so the row can bind the
            // preserved values instead of the record's values.
            recControl.PreviousUIData = this.UIData[index];
          }
          recControl.DataBind();
                    
          // Rows whose IDs are in the deferred deletion list stay hidden after every rebind until
          // SaveData applies or clears the list.
          recControl.Visible = !this.InDeletedRecordIds(recControl);
          index += 1;
        }
      
        // Set the Label properties.
        SetAttendedFromLabel();
        // These header and formula hooks are empty virtual methods. They run after the rows are
        // bound, so overrides can see the final data.
        SetAttendedToLabel();
        SetCreditHoursCompletedLabel();
        SetGraduateLabel();
        SetMajorLabel();
        SetMinorLabel();
        SetSchoolLocationLabel1();
        SetSchoolNameLabel1();

        // Called last in DataBind so formula-driven controls are set after the headers.
        SetFormulaControls();
      
  }

  /// <summary>
  /// Empty hook run at the end of DataBind. An override can fill controls whose text comes from
  /// EvaluateFormula.
  /// </summary>
  public virtual void SetFormulaControls() {
    
  }
        
  /// <summary>
  /// Export buttons write a file to the response. Registering them as full postback triggers keeps
  /// them out of partial, AJAX-style postbacks, which cannot deliver a file download.
  /// </summary>
  public virtual void RegisterPostback() {
    
          // FindControlRecursively searches from this control down, so each button must sit inside
          // this table control.
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationExportCSVButton"));
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationExportExcelButton"));
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationPDFButton"));
          this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EducationWordButton"));
        

    
  }
  
  
  
  #endregion

  
  #region "Methods"

  /// <summary>
  /// Evaluates a formula against an optional record. A null result becomes an empty string, a
  /// non-null format goes through BaseFormulaUtils.Format, and otherwise ToString is used.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
  {
    // A new evaluator is created per call. Passing this as the calling control gives the formula a
    // context to resolve references against.
    FormulaEvaluator feval = new FormulaEvaluator();
    feval.DataSource = dataSourceForEvaluate;
    feval.CallingControl = this;
    // The two overloads below pass null for the record and/or the format, so they take the
    // unformatted ToString branch.
    object val;
    val = feval.Evaluate(formula);
    if (val == null)
      return "";
    else if (format != null)
      return JobApplication.Data.BaseFormulaUtils.Format(val, format);
    else
      return val.ToString();
  }

  /// <summary>
  /// Shortcut with no record and no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula)
  {
    return EvaluateFormula(formula, null, null);
  }

  /// <summary>
  /// Shortcut with a record but no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
  {
    return EvaluateFormula(formula, dataSourceForEvaluate, null);
  }
  /// <summary>
  /// Restores the sort order from Session, or a fresh default, and returns to the first page.
  /// Unlike the Reset button handler, it does not set DataChanged.
  /// </summary>
  public virtual void ResetControl()
  {
    // Clear the sort order.
    this.CurrentSortOrder.Reset();
    
        // Read the sort order for this page
        if (InSession(this, "Order_By"))
          this.CurrentSortOrder = OrderBy.FromXmlString((string)GetFromSession(this, "Order_By", null));
        else
          this.CurrentSortOrder = new OrderBy(true, true);
    
    // PageIndex 0 is the first page. LoadData clamps it again if the table is empty.
    this.PageIndex = 0;
  }
  /// <summary>
  /// Updates the pager from PageIndex, TotalPages and TotalRecords, so it must run after LoadData
  /// has set those values.
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    // Setup the pagination controls.

    // Bind the buttons for EducationTableControl pagination.
    this.EducationPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
    // With TotalPages 0 and PageIndex 0, the test 0 == -1 is false and the button would be left
    // enabled. The check below switches it off for that case.
    this.EducationPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0) {
      this.EducationPagination.LastPage.Enabled = false;
    }
    // Next and Last share the same test. On the last page, for example PageIndex 2 of 3, both are
    // disabled.
    this.EducationPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0) {
      this.EducationPagination.NextPage.Enabled = false;
    }
    // Previous and First are disabled together on the first page.
    this.EducationPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
  
    // Bind the pagination labels.
    if (this.TotalPages > 0)
      this.EducationPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    else
      this.EducationPagination.CurrentPage.Text = "0";
    // The page-size and current-page text boxes are read back by the PageSizeButton handler, so
    // their format must stay numeric.
    this.EducationPagination.PageSize.Text = this.PageSize.ToString();
    this.EducationPagination.TotalItems.Text = this.TotalRecords.ToString();
    this.EducationPagination.TotalPages.Text = this.TotalPages.ToString();
  }
  
  /// <summary>
  /// Applies the grid's pending changes. Rows in the deferred deletion list are deleted and other
  /// visible rows are saved, then the flags are set so PreRender reloads from the database.
  /// </summary>
  public virtual void SaveData()
  {
    // Save to the database.
    foreach (EducationTableControlRow recCtl in this.GetRecordControls())
    {
      // Deletion is checked before Visible because rows marked for deletion are hidden. Testing
      // Visible first would skip them.
      if (this.InDeletedRecordIds(recCtl))
      {
        recCtl.Delete();
      }
      else if (recCtl.Visible)
      {
        // Hidden rows that are not in the deletion list, such as new rows removed before saving,
        // are neither saved nor deleted.
        recCtl.SaveData();
      }
    }
    // DataChanged makes PreRender reload. ResetData also stops AddNewRecords from carrying over
    // on-screen new rows.
    this.DataChanged = true;
    this.ResetData = true;

    // Clear the IsNewRecord flags.
    foreach (EducationTableControlRow recCtl in GetRecordControls())
    {
      recCtl.IsNewRecord = false;
    }  
    // The pending list is cleared once the deletions have run, so they are not repeated.
    this.DeletedRecordIds = null;
  }

  // Create the OrderBy and Where clauses used in LoadData().
  public virtual OrderBy CreateOrderBy()
  {
    
        // Returns the live CurrentSortOrder object, not a copy. Changes made to it later by the
        // sort handlers also affect any caller that keeps it.
        return CurrentSortOrder;
  }

  /// <summary>
  /// Plain backing field with a pass-through property. It is not read anywhere in this control.
  /// </summary>
  private string parentSelectedKeyValue;
  public string ParentSelectedKeyValue
  {
    get { return parentSelectedKeyValue; }
    set { parentSelectedKeyValue = value; }
  }

  /// <summary>
  /// Filters education rows to the application shown in the page's ApplicationsRecordControl. With
  /// no such record, it returns a clause whose RunQuery is false.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    
        // Clears any inner filter left on the shared table instance before the new clause is
        // built.
        EducationTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // Compose the parent key.
        KeyValue foreignKeyValue = new KeyValue();

        // The master control is found by ID anywhere on the page. If the control is missing, or it
        // has no current record, both lead to the no-query branch.
        ApplicationsRecordControl masterRecControl = MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
        if (masterRecControl != null && masterRecControl.GetRecord() != null)
        {
          // The clause compares ApplicationID with the master record's ID0 as text. For example,
          // an ID0 of 42 yields ApplicationID = "42".
          wc.iAND(BaseEducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, masterRecControl.GetRecord().ID0.ToString());
          // The same key goes into a KeyValue so that it can be saved below.
          foreignKeyValue.AddElement(BaseEducationTable.ApplicationID.InternalName, masterRecControl.GetRecord().ID0.ToString());
        }
        else
        {
          // Callers check RunQuery. LoadData shows no rows, and the export loops write no rows.
          wc.RunQuery = false;
          return wc;
        }

        // Store foreign key(s) in Session variable(s).
        HttpContext.Current.Session["EducationTableControlWhereClause"] = foreignKeyValue.ToXmlString();
        
    return wc;
  }

  /// <summary>
  /// Rebuilds the ApplicationID filter from the key saved in Session by the overload above. The
  /// search text and type-ahead arguments are not applied in this method.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    
        EducationTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();

        // Reads the path stored by SaveControlsToSession_Ajax. The value only goes into a local
        // variable here.
        string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];

        string fKeyWhereClause;
        fKeyWhereClause = HttpContext.Current.Session["EducationTableControlWhereClause"] as string;
        // With no saved key the clause stays empty, and RunQuery is not set to false as it is in
        // the other overload.
        if (fKeyWhereClause != null) 
        {
          // IsXmlKey is checked before parsing, so a non-key string in Session leaves the clause
          // unfiltered instead of throwing.
          if (KeyValue.IsXmlKey(fKeyWhereClause))
          {
            KeyValue kVal = KeyValue.XmlToKey(fKeyWhereClause);
            // Only the ApplicationID column is used. A key without that column adds no condition.
            if (kVal != null && kVal.ContainsColumn(BaseEducationTable.ApplicationID))
              {wc.iAND(BaseEducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, kVal.GetColumnValue(BaseEducationTable.ApplicationID).ToString());}
            
          }
        }
        
    return wc;
  }

  // Format the resultList items for each column to display in the auto-suggest control.
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
  {
    // Stays false when the value is skipped, either because its match position does not fit the
    // search mode or because it is already in the list.
    bool completeResultItem = false;
    // Finds the prefix case-insensitively using the current culture. The value is -1 when it is
    // absent and 0 when the value starts with it.
    int placeToSelect = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
    string autoCompleteItem = null;
    bool fndSeparator = false;
    bool fndNewLine = false;
    
    // In the word-start mode, a match that is not at the start must follow one of the word
    // separators. AutoTypeAheadWordSeparators is used as raw regex text, while the prefix is
    // escaped.
    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && placeToSelect != 0)
    {
      // For example, with separators "[ ,]" and prefix "sci", the pattern "[ ,]sci" finds " Sci"
      // in "Bachelor of Science" at index 11, the space before the word.
      System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      if (regex.IsMatch(resultItem))
      {
        placeToSelect = regex.Match(resultItem).Index;
        fndSeparator = true;
      }
      // If the index lands on a non-space character, the pattern is retried with a leading \S* so
      // the match starts at the beginning of the word that holds the separator.
      if (resultItem[placeToSelect].ToString() != " ")
      {
        System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (regex1.IsMatch(resultItem))
        {
          placeToSelect = regex1.Match(resultItem).Index;
          fndSeparator = true;
        }
      }
    }
    // Values that start with the prefix, values matched after a separator, and every value in the
    // anywhere mode are formatted. Other values fall through unchanged and the method returns
    // false.
    if (placeToSelect == 0 || fndSeparator == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      // Beginning mode: the snippet starts at the matched word, with "..." marking any text cut
      // from either end.
      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        // \S* plus the escaped prefix moves the start back to the beginning of the word containing
        // the match.
        System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
          if (regex2.IsMatch(resultItem))
          {
            placeToSelect = regex2.Match(resultItem).Index;
            fndSeparator = true;
          }
        }
        // Example: "Bachelor of Science" (19 chars), prefix "sci" at 12, columnLength 10. Since
        // 19-12 = 7 <= 10, the result is "...Science". A 30-char value matched at 0 with
        // columnLength 20 gives the first 17 chars plus "...".
        if (resultItem.Length - placeToSelect <= columnLength)
        {
            if (placeToSelect == 0)
            {
              autoCompleteItem = resultItem;
            }
            else
            {
              autoCompleteItem = "..." + resultItem.Substring(placeToSelect, resultItem.Length - placeToSelect);
            }
          }
          else
          {
            if (placeToSelect == 0)
            {
              autoCompleteItem = resultItem.Substring(placeToSelect, columnLength - 3) + "...";
            }
            else
            {
              // Both ends are cut, so 6 characters are reserved for the two ellipses, which keeps
              // the text at columnLength-6.
              autoCompleteItem = "..." + resultItem.Substring(placeToSelect, columnLength - 6) + "...";
            }
          }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        int middleOfString = columnLength / 2;
        if (resultItem.Length <= columnLength)
        {
          autoCompleteItem = resultItem;
        }
        else
        {
          // The match ends exactly at the window edge, so the window is taken from the start.
          if (placeToSelect + prefixText.Length == columnLength)
          {
            autoCompleteItem = resultItem.Substring(0, columnLength) + "...";
          }
          else if ((resultItem.Length - placeToSelect) < middleOfString)
          {
            // The match lies near the end, so the last columnLength characters are shown with a
            // leading "...".
            autoCompleteItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          }
          else if (placeToSelect <= middleOfString)
          {
            autoCompleteItem = resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
            // Example: a value of 30 chars, match at 15, columnLength 20, middle 10. None of the
            // earlier tests hold, so the window is Substring(5, 20) with "..." on both sides.
            autoCompleteItem = "..." + resultItem.Substring(placeToSelect - middleOfString, columnLength) + "...";
          }
        }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // Searches again from the match position so that matchEnd points just past the prefix. If
        // it is not found, the search position moves one character on.
        int matchEnd = resultItem.IndexOf(prefixText, Math.Max(placeToSelect, 0), StringComparison.CurrentCultureIgnoreCase);
        matchEnd = (matchEnd < 0) ? placeToSelect + 1 : matchEnd + prefixText.Length;
        // Example: "State University Main Campus", prefix "uni" at 6. matchEnd is 9, the next
        // space is at 16, and with columnLength 20 the result is "State University...".
        if (regex2.IsMatch(resultItem, matchEnd))
        {
          placeToSelect = regex2.Match(resultItem, matchEnd).Index;
        }
        else
        {
          placeToSelect = resultItem.Length;
        }
        // Keeps placeToSelect within the string before it is used as a Substring length.
        if (placeToSelect > resultItem.Length)
        {
          placeToSelect = resultItem.Length;
        }
        if (placeToSelect <= columnLength)
        {
          if (placeToSelect == resultItem.Length)
          {
            autoCompleteItem = resultItem.Substring(0, placeToSelect);
          }
          else
          {
            autoCompleteItem = resultItem.Substring(0, placeToSelect) + "...";
          }
        }
        else
        {
          if (placeToSelect == resultItem.Length)
          {
            // The text is longer than the column, so only its last columnLength-3 characters are
            // kept after a leading "...". One ellipsis is reserved when the value ends there, and
            // two when it does not.
            autoCompleteItem = "..." + resultItem.Substring(placeToSelect - (columnLength - 3), columnLength - 3);
          }
          else
          {
            autoCompleteItem = "..." + resultItem.Substring(placeToSelect - (columnLength - 6), columnLength - 6) + "...";
          }
        }
      }
      // Remove any new lines from autoCompleteItem and strip off extra text.
      int startOfPrefixText = autoCompleteItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
      System.Text.RegularExpressions.Regex regexForNL = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      int posOfNL = -1;
      // Cuts the snippet at the first line break after the prefix, keeping a trailing "..." if the
      // snippet already had one.
      if (regexForNL.IsMatch(autoCompleteItem, startOfPrefixText))
      {
        posOfNL = regexForNL.Match(autoCompleteItem, startOfPrefixText).Index;
      }
      if (posOfNL > -1)
      {
        if (autoCompleteItem.EndsWith("..."))
        {
          autoCompleteItem = autoCompleteItem.Substring(0, posOfNL) + "...";
        }
        else
        {
          autoCompleteItem = autoCompleteItem.Substring(0, posOfNL);
        }
      }
      // RightToLeft searches backwards from the prefix, so this finds the last line break before
      // it. Everything up to and including that break is dropped.
      System.Text.RegularExpressions.Regex regexForNLRev = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
      int posOfNLRev = -1;
      if (regexForNLRev.IsMatch(autoCompleteItem, startOfPrefixText))
      {
        posOfNLRev = regexForNLRev.Match(autoCompleteItem, startOfPrefixText).Index;
      }
      if (posOfNLRev > -1)
      {
        if (autoCompleteItem.StartsWith("..."))
        {
          // The match is re-run to get the break's length, 2 for \r\n and 1 for \n, so that the
          // whole break is skipped.
          autoCompleteItem = "..." + autoCompleteItem.Substring(posOfNLRev + regexForNLRev.Match(autoCompleteItem, startOfPrefixText).Length);
        }
        else
        {
          autoCompleteItem = autoCompleteItem.Substring(posOfNLRev + regexForNLRev.Match(autoCompleteItem, startOfPrefixText).Length);
        }
      }
      // Puts the autoCompleteItem in the resultList if not already there and not empty.
      if (autoCompleteItem != null && !resultList.Contains("\"" + autoCompleteItem + "\""))
      {
        resultList.Add("\"" + autoCompleteItem + "\"");
        completeResultItem = true;
      }
    }
    return completeResultItem;
  }
        
  /// <summary>
  /// Hook run before the record count is taken. Here it only tests the pager's page-size text and
  /// leaves PageSize unchanged.
  /// </summary>
  protected virtual void GetPageSize()
  {
    
        if (this.EducationPagination.PageSize.Text.Length > 0)
        { }
    
  }

  /// <summary>
  /// Puts new rows at the front of DataSource: AddNewRecord blank records first, then any new rows
  /// still visible on screen, then the loaded records. Matching entries are added to UIData.
  /// </summary>
  protected virtual void AddNewRecords()
  {
    System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();
    List<Hashtable> newUIDataList = new List<Hashtable>();
    // The following code takes care of the new records being added.
    if (! this.ResetData)
    {
      System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("EducationTableControlRepeater"));
      if (rep == null)
        return;
      foreach (RepeaterItem repItem in rep.Items)
      {
        EducationTableControlRow recControl =
          (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
        // Hidden new rows are rows the user removed before saving, so they are not rebuilt.
        if (recControl.Visible && recControl.IsNewRecord)
        {
          EducationRecord rec = new EducationRecord();
  
          // Only non-empty fields are parsed, which leaves blank inputs at the record's defaults.
          // Parse uses the column's type, so text that does not fit that type can throw and reach
          // LoadData's catch.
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
          // The UI values are kept next to the record so DataBind can restore exactly what was
          // typed, not the parsed form.
          newUIDataList.Add(recControl.PreservedUIData());
          newRecordList.Add(rec);
        }
      }
    }

    // Add any new record to the list.
    for (int i = 1; i <= this.AddNewRecord; i++)
    {

      // Create a new record and add it to the DataSource.
      EducationRecord rec = new EducationRecord();
      newRecordList.Insert(0, rec);
      newUIDataList.Insert(0, new Hashtable());   
    }
    // The request is used once. Later reloads add no further blank rows unless it is set again.
    this.AddNewRecord = 0;

    //  Finally , add any new records to the DataSource.
    if (newRecordList.Count > 0)
    {
      // new ArrayList(this.DataSource) needs a non-null DataSource. Every branch of LoadData sets
      // it before this call.
      ArrayList finalList = new ArrayList(this.DataSource);
      finalList.InsertRange(0, newRecordList);

      this.DataSource = (EducationRecord[])(finalList.ToArray(typeof(EducationRecord)));
    }

    if (newUIDataList.Count > 0)
    {
      // Inserting at the front keeps UIData aligned with the records that were just put at the
      // front of DataSource.
      UIData.InsertRange(0, newUIDataList);
    }
  }
  
  // Mark a certain row for deletion if user has so chosen.
  public void AddToDeletedRecordIds(EducationTableControlRow rec) {
    // New rows have no stored record, so they are never listed. The caller only hides them.
    if (rec.IsNewRecord) {
      return;
    }
    // IDs are joined as "[a],[b]". The comma goes in only when the list already holds something.
    if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
      this.DeletedRecordIds += ",";
    }
    this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }
  
  // Check if this row was marked for deletion.
  protected virtual bool InDeletedRecordIds(EducationTableControlRow rec) {
    // A null or empty list means nothing is pending, so every row counts as not deleted.
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
      return false;
    }
    // Matching on the bracketed form means "[1]" is not found inside "[12]".
    return this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0;
  }
  
  /// <summary>
  /// Pending deletion list. It is kept in view state and Session between requests, and SaveData and
  /// the Refresh button clear it.
  /// </summary>
  private string _DeletedRecordIds;
  public string DeletedRecordIds 
  {
    get { return _DeletedRecordIds; }
    set { _DeletedRecordIds = value; }
  }

  
/// <summary>
/// Empty header hooks, one for each sortable column. DataBind calls all of them after the rows are
/// bound, so overrides can change header text or style.
/// </summary>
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
  

/// <summary>
/// Loads and binds the grid once per request, after every event handler has set its flags, and
/// always ends the transaction that it opened.
/// </summary>
protected virtual void Control_PreRender(object sender, System.EventArgs e)
  { 
    
      try {
        // Open connection.
        DbUtils.StartTransaction();

        // Register any postback controls 
        RegisterPostback();

        // Nothing is reloaded after a handler reports an error, so the user's on-screen state
        // stays as it was. A first load or a refresh reloads even without changes.
        if (!Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }
  
      } catch (Exception ex)
      {
        // Errors during the load become a browser alert instead of an error page. ErrorOnPage is
        // not set here.
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        // EndTransaction runs in finally, so the transaction started above is closed whether the
        // load succeeded or failed.
        DbUtils.EndTransaction();
      }

    
  }

  /// <summary>
  /// Stores sort, paging and pending deletions under this control's Session keys, the same keys
  /// that Control_Init reads back and ClearControlsFromSession removes.
  /// </summary>
  protected override void SaveControlsToSession()
  {
    
    // Call the base class's method first.
    base.SaveControlsToSession();

  // A null sort order is not saved, which leaves any earlier Session value in place.
  if (this.CurrentSortOrder != null)
    SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
  // Page values are stored as strings, which is the form that Control_Init converts back with
  // Convert.ToInt32.
  SaveToSession(this, "Page_Index", this.PageIndex.ToString());
  SaveToSession(this, "Page_Size", this.PageSize.ToString());
  SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
    
    
  }

  /// <summary>
  /// Not an override. Control_Load calls it directly on every request.
  /// </summary>
  protected void SaveControlsToSession_Ajax()
  {
    
        // Save the page path to session.
        HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
        
    
  }
    
  /// <summary>
  /// Removes the same four keys that SaveControlsToSession writes. Control_Init calls it right
  /// after reading them, so each saved value is used only once.
  /// </summary>
  protected override void ClearControlsFromSession()
  {
    
    // Call the base class's method first.
    base.ClearControlsFromSession();

    RemoveFromSession(this, "Order_By");
    RemoveFromSession(this, "Page_Index");
    RemoveFromSession(this, "Page_Size");
    RemoveFromSession(this, "DeletedRecordIds");
    
    
  }

  /// <summary>
  /// Runs only on postback, after Init, so values found here replace those restored from Session. A
  /// missing sort order falls back to the default OrderBy(true, true).
  /// </summary>
  protected override void LoadViewState(object savedState)
  {
    base.LoadViewState(savedState);

    string orderByStr = (string)ViewState["EducationTableControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0)
      CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
    else
      CurrentSortOrder = new OrderBy(true, true);
    // The paging values are stored as boxed ints by SaveViewState, so the direct casts match that
    // form.
    if (ViewState["Page_Index"] != null) {
      this.PageIndex = (int)ViewState["Page_Index"];
    }
    if (ViewState["Page_Size"] != null) {
      this.PageSize = (int)ViewState["Page_Size"];
    }
    // A missing entry gives null, which means no pending deletions.
    this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
    
      
  }

  /// <summary>
  /// Writes the state before calling the base method, so that it is included in the view state the
  /// base returns.
  /// </summary>
  protected override object SaveViewState()
  {
    if ( CurrentSortOrder != null)
      ViewState["EducationTableControl_OrderBy"] = CurrentSortOrder.ToXmlString();
    
      // PageIndex, PageSize and DeletedRecordIds are always written. Only the sort order is
      // skipped when it is null.
      ViewState["Page_Index"] = this.PageIndex;
      ViewState["Page_Size"] = this.PageSize;
      ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
          
    return base.SaveViewState();
  }

        #endregion

  #region "Event Handlers"
  
  /// <summary>
  /// Each pager handler only changes state and sets DataChanged. PreRender does the actual reload,
  /// and any exception sets ErrorOnPage so that reload is skipped.
  /// </summary>
  public virtual void EducationPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      this.PageIndex = 0;
      this.DataChanged = true;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  /// <summary>
  /// DisplayLastPage makes LoadData jump to TotalPages-1 once the record count is known.
  /// </summary>
  public virtual void EducationPagination_LastPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      this.DisplayLastPage = true;
      this.DataChanged = true;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  /// <summary>
  /// The index is not checked against TotalPages here. LoadData clamps it after counting the
  /// records.
  /// </summary>
  public virtual void EducationPagination_NextPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      this.PageIndex += 1;
      this.DataChanged = true;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  /// <summary>
  /// Convert.ToInt32 throws on blank or non-numeric text, and the catch then turns that into an
  /// alert. The pager is one-based, so "3" becomes PageIndex 2.
  /// </summary>
  public virtual void EducationPagination_PageSizeButton_Click(object sender, EventArgs args)
  {
    try {
      this.DataChanged = true;
      this.PageSize = System.Convert.ToInt32(this.EducationPagination.PageSize.Text);
      this.PageIndex = System.Convert.ToInt32(this.EducationPagination.CurrentPage.Text) - 1;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  /// <summary>
  /// On the first page, Previous does nothing and leaves DataChanged unset.
  /// </summary>
  public virtual void EducationPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
  {
    try {
      if (this.PageIndex > 0)
      {
        this.PageIndex -= 1;
        this.DataChanged = true;
      }
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  /// <summary>
  /// Clicking a column that is not yet in the sort replaces the whole sort with that column
  /// ascending. Clicking it again flips its direction. The other header handlers follow the same
  /// rule.
  /// </summary>
  public virtual void AttendedFromLabel_Click(object sender, EventArgs args)
  {
    OrderByItem currOrder = CurrentSortOrder.Find(BaseEducationTable.AttendedFrom);
    if (currOrder == null)
    {
      // The user has just clicked the link for sorting in ascending order in this column.
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.AttendedFrom, OrderByItem.OrderDir.Asc);
    }
    else 
    {
      // Call the Reverse method to change the sort direction.
      currOrder.Reverse();
    }
    this.DataChanged = true;
  }

  /// <summary>
  /// Same rule for the AttendedTo column: a new column replaces the sort, a repeat click reverses
  /// it.
  /// </summary>
  public virtual void AttendedToLabel_Click(object sender, EventArgs args)
  {
    OrderByItem currOrder = CurrentSortOrder.Find(BaseEducationTable.AttendedTo);
    if (currOrder == null)
    {
      // The user has just clicked the link for sorting in ascending order in this column.
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.AttendedTo, OrderByItem.OrderDir.Asc);
    }
    else 
    {
      // Call the Reverse method to change the sort direction.
      currOrder.Reverse();
    }
    this.DataChanged = true;
  }

  /// <summary>
  /// Same rule for the CreditHoursCompleted column.
  /// </summary>
  public virtual void CreditHoursCompletedLabel_Click(object sender, EventArgs args)
  {
    OrderByItem currOrder = CurrentSortOrder.Find(BaseEducationTable.CreditHoursCompleted);
    if (currOrder == null)
    {
      // The user has just clicked the link for sorting in ascending order in this column.
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.CreditHoursCompleted, OrderByItem.OrderDir.Asc);
    }
    else 
    {
      // Call the Reverse method to change the sort direction.
      currOrder.Reverse();
    }
    this.DataChanged = true;
  }

  /// <summary>
  /// Same rule for the Graduate column.
  /// </summary>
  public virtual void GraduateLabel_Click(object sender, EventArgs args)
  {
    OrderByItem currOrder = CurrentSortOrder.Find(BaseEducationTable.Graduate);
    if (currOrder == null)
    {
      // The user has just clicked the link for sorting in ascending order in this column.
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.Graduate, OrderByItem.OrderDir.Asc);
    }
    else 
    {
      // Call the Reverse method to change the sort direction.
      currOrder.Reverse();
    }
    this.DataChanged = true;
  }

  /// <summary>
  /// Same rule for the Major column.
  /// </summary>
  public virtual void MajorLabel_Click(object sender, EventArgs args)
  {
    OrderByItem currOrder = CurrentSortOrder.Find(BaseEducationTable.Major);
    if (currOrder == null)
    {
      // The user has just clicked the link for sorting in ascending order in this column.
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.Major, OrderByItem.OrderDir.Asc);
    }
    else 
    {
      // Call the Reverse method to change the sort direction.
      currOrder.Reverse();
    }
    this.DataChanged = true;
  }

  /// <summary>
  /// Same rule for the Minor column.
  /// </summary>
  public virtual void MinorLabel_Click(object sender, EventArgs args)
  {
    OrderByItem currOrder = CurrentSortOrder.Find(BaseEducationTable.Minor);
    if (currOrder == null)
    {
      // The user has just clicked the link for sorting in ascending order in this column.
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.Minor, OrderByItem.OrderDir.Asc);
    }
    else 
    {
      // Call the Reverse method to change the sort direction.
      currOrder.Reverse();
    }
    this.DataChanged = true;
  }

  /// <summary>
  /// The SchoolLocation column is sorted through the SchoolLocationLabel1 header.
  /// </summary>
  public virtual void SchoolLocationLabel1_Click(object sender, EventArgs args)
  {
    OrderByItem currOrder = CurrentSortOrder.Find(BaseEducationTable.SchoolLocation);
    if (currOrder == null)
    {
      // The user has just clicked the link for sorting in ascending order in this column.
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.SchoolLocation, OrderByItem.OrderDir.Asc);
    }
    else 
    {
      // Call the Reverse method to change the sort direction.
      currOrder.Reverse();
    }
    this.DataChanged = true;
  }

  /// <summary>
  /// The SchoolName column is sorted through the SchoolNameLabel1 header.
  /// </summary>
  public virtual void SchoolNameLabel1_Click(object sender, EventArgs args)
  {
    OrderByItem currOrder = CurrentSortOrder.Find(BaseEducationTable.SchoolName);
    if (currOrder == null)
    {
      // The user has just clicked the link for sorting in ascending order in this column.
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(BaseEducationTable.SchoolName, OrderByItem.OrderDir.Asc);
    }
    else 
    {
      // Call the Reverse method to change the sort direction.
      currOrder.Reverse();
    }
    this.DataChanged = true;
  }

  /// <summary>
  /// Deletes the checked rows at once inside a transaction. It commits on success, rolls back and
  /// shows an alert on failure, and always ends the transaction.
  /// </summary>
  public virtual void EducationDeleteButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // Open the connection.
      DbUtils.StartTransaction();
    
      // Skipping the delete on a page refresh keeps a browser refresh from repeating it. The
      // commit still runs.
      if (!this.Page.IsPageRefresh)
      {
        // false means immediate deletion, and DeleteSelectedRecords then sets DataChanged and
        // ResetData so the grid reloads. With nothing checked it throws, and the rollback branch
        // runs.
        this.DeleteSelectedRecords(false);
      }
    
      // Commit all the changes to the database.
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
  /// Exports every row that matches the current filter and sort, across all pages and not only the
  /// visible one, by writing CSV to the response.
  /// </summary>
  public virtual void EducationExportCSVButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // Open the connection.
      DbUtils.StartTransaction();
    
      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = null;
      orderBy = CreateOrderBy();
      // Lists the columns in export order.
      BaseColumn[] columnList = {BaseEducationTable.SchoolName, BaseEducationTable.SchoolLocation, BaseEducationTable.AttendedFrom, BaseEducationTable.AttendedTo, BaseEducationTable.CreditHoursCompleted, BaseEducationTable.Graduate, BaseEducationTable.Major, BaseEducationTable.Minor, null};
      ExportDataToCSV expt = new ExportDataToCSV(EducationTable.Instance, wc, orderBy, columnList);
      expt.Export(Page.Response);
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
  /// Same filter and sort as the CSV export. Each column carries an Excel format name, "Short Date"
  /// for the attendance dates and "Standard" for credit hours.
  /// </summary>
  public virtual void EducationExportExcelButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // Open the connection.
      DbUtils.StartTransaction();
    
      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = null;
      orderBy = CreateOrderBy();
      ExportDataToExcel expt = new ExportDataToExcel(EducationTable.Instance, wc, orderBy);
      expt.AddColumn(new ExcelColumn(BaseEducationTable.SchoolName, "Default"));
      expt.AddColumn(new ExcelColumn(BaseEducationTable.SchoolLocation, "Default"));
      expt.AddColumn(new ExcelColumn(BaseEducationTable.AttendedFrom, "Short Date"));
      expt.AddColumn(new ExcelColumn(BaseEducationTable.AttendedTo, "Short Date"));
      expt.AddColumn(new ExcelColumn(BaseEducationTable.CreditHoursCompleted, "Standard"));
      expt.AddColumn(new ExcelColumn(BaseEducationTable.Graduate, "Default"));
      expt.AddColumn(new ExcelColumn(BaseEducationTable.Major, "Default"));
      expt.AddColumn(new ExcelColumn(BaseEducationTable.Minor, "Default"));
      expt.Export(Page.Response);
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
  /// Only opens and commits an empty transaction. The import page itself is opened by the client
  /// script set in Control_Load.
  /// </summary>
  public virtual void EducationImportButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // Open the connection.
      DbUtils.StartTransaction();
    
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
  /// Builds a PDF of every matching row by reading the table in chunks of 5000 and streaming them
  /// into the report, then sends the file as an attachment.
  /// </summary>
  public virtual void EducationPDFButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // Open the connection.
      DbUtils.StartTransaction();
    
      ReportTools.ReportCreator.PDFReport reportObj = new ReportTools.ReportCreator.PDFReport();
      // The report layout file is resolved relative to the current page's folder.
      reportObj.SpecificReportFileName = this.Page.Server.MapPath("SearchApplications.EducationPDFButton.report");
      reportObj.Title = "Education";
      // Each column ties a header name to a ${...} placeholder. AddData below fills rows by the
      // same placeholder text, so the two must match exactly.
      reportObj.AddColumn(BaseEducationTable.SchoolName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SchoolName}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
      reportObj.AddColumn(BaseEducationTable.SchoolLocation.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SchoolLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
      reportObj.AddColumn(BaseEducationTable.AttendedFrom.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AttendedFrom}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
      reportObj.AddColumn(BaseEducationTable.AttendedTo.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AttendedTo}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
      reportObj.AddColumn(BaseEducationTable.CreditHoursCompleted.Name, ReportTools.Shared.ReportEnum.Align.Right, "${CreditHoursCompleted}", ReportTools.Shared.ReportEnum.Align.Right, 20f);
      reportObj.AddColumn(BaseEducationTable.Graduate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Graduate}", ReportTools.Shared.ReportEnum.Align.Left, 15f);
      reportObj.AddColumn(BaseEducationTable.Major.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Major}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
      reportObj.AddColumn(BaseEducationTable.Minor.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Minor}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
      // Rows are read 5000 at a time to limit memory use.
      int chunkSize = 5000;
      int totalRowsExported = 0;
      
      reportObj.Page = this.Page.GetResourceValue("Txt:Page", "JobApplication");
      reportObj.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);

      BaseEducationTable.GetColumnList();

      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = CreateOrderBy();

      int offset = 0;
      // The total count is read up front and used as one of the stop conditions for the loop.
      int totalCountOfRecords = BaseEducationTable.GetRecordCount(wc);

      // We pull rows from the table in chunks (pages) as opposed to
      // grabbing the full table at once.  This is mainly to conserve
      // memory on the web-server, and increase scalability.
      EducationRecord[] pageOfData = null;
      // The do/while makes at least one GetRecords call, even when the filter has RunQuery false.
      // Rows are written only when RunQuery is true.
      do {

        // Get a chunck of rows from the table.
        pageOfData = BaseEducationTable.GetRecords(wc, orderBy, offset, chunkSize);

        if ( (pageOfData != null) && (pageOfData.Length > 0) && wc.RunQuery)
        {      
          foreach(EducationRecord rec in pageOfData)
          {

            // Add row to the report.
            reportObj.AddData("${SchoolName}", rec.Format(BaseEducationTable.SchoolName), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${SchoolLocation}", rec.Format(BaseEducationTable.SchoolLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${AttendedFrom}", rec.Format(BaseEducationTable.AttendedFrom), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${AttendedTo}", rec.Format(BaseEducationTable.AttendedTo), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${CreditHoursCompleted}", rec.Format(BaseEducationTable.CreditHoursCompleted), ReportTools.Shared.ReportEnum.Align.Right, 100);
            reportObj.AddData("${Graduate}", rec.Format(BaseEducationTable.Graduate), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${Major}", rec.Format(BaseEducationTable.Major), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${Minor}", rec.Format(BaseEducationTable.Minor), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.WriteRow();
          }

          // Increment for the next chunk.
          offset += 1;
          totalRowsExported += pageOfData.Length;
        }
      } while ( (pageOfData != null) && (pageOfData.Length > 0) && (totalRowsExported < totalCountOfRecords) && wc.RunQuery);

      // Close the report.
      reportObj.Close();
      
      // The title gives the download name, so this report downloads as Education.pdf.
      NetUtils.WriteResponseBinaryAttachment(this.Page.Response, reportObj.Title + ".pdf", reportObj.ReportInByteArray, 0, true);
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
  /// Flags the master record control and both detail tables on the page for a full reload, and
  /// drops their pending deletions both in Session and in memory.
  /// </summary>
  public virtual void EducationRefreshButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      
      // Refresh the ApplicationsRecordControl panel.
      ApplicationsRecordControl ApplicationsRecordControl = (ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");
      // Each control is found by ID and cast directly. If a lookup returns nothing, the next
      // assignment throws and the catch shows an alert.
      ApplicationsRecordControl.ResetData = true;
      
      // Refresh the EducationTableControl panel.
      EducationTableControl EducationTableControl = (EducationTableControl)Page.FindControlRecursively("EducationTableControl");
      // Clear any session variables before setting the data-source.
      EducationTableControl.ResetData = true;
      // Both the Session copy and the property are cleared, so neither Init nor view state brings
      // the deletions back.
      EducationTableControl.RemoveFromSession(EducationTableControl, "DeletedRecordIds");
      EducationTableControl.DeletedRecordIds = null; 
      
      // Refresh the EmploymentHistoryTableControl panel.
      EmploymentHistoryTableControl EmploymentHistoryTableControl = (EmploymentHistoryTableControl)Page.FindControlRecursively("EmploymentHistoryTableControl");
      // Clear any session variables before setting the data-source.
      EmploymentHistoryTableControl.ResetData = true;
      EmploymentHistoryTableControl.RemoveFromSession(EmploymentHistoryTableControl, "DeletedRecordIds");
      EmploymentHistoryTableControl.DeletedRecordIds = null; 
      
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  /// <summary>
  /// Restores the sort order from Session, or a fresh default, and sets DataChanged so PreRender
  /// reloads. The page index is left as it is.
  /// </summary>
  public virtual void EducationResetButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      
      
            // Clear the sort order.
            this.CurrentSortOrder.Reset();
            
            // Read the sort order for this page
            if (InSession(this, "Order_By"))
              this.CurrentSortOrder = OrderBy.FromXmlString((string)GetFromSession(this, "Order_By", null));
            else
              this.CurrentSortOrder = new OrderBy(true, true);
      
    
      this.DataChanged = true;
    } catch (Exception ex) {
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  /// <summary>
  /// Same chunked export as the PDF handler, using a Word report. It closes the report with save()
  /// and downloads it as Education.doc.
  /// </summary>
  public virtual void EducationWordButton_Click(object sender, ImageClickEventArgs args)
  {
    try {
      // Open the connection.
      DbUtils.StartTransaction();
    
      ReportTools.ReportCreator.WordReport reportObj = new ReportTools.ReportCreator.WordReport();
      // The Word layout file is also resolved relative to the current page.
      reportObj.SpecificReportFileName = this.Page.Server.MapPath("SearchApplications.EducationWordButton.word");
      reportObj.Title = "Education";
      reportObj.AddColumn(BaseEducationTable.SchoolName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SchoolName}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
      reportObj.AddColumn(BaseEducationTable.SchoolLocation.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SchoolLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
      reportObj.AddColumn(BaseEducationTable.AttendedFrom.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AttendedFrom}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
      reportObj.AddColumn(BaseEducationTable.AttendedTo.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AttendedTo}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
      reportObj.AddColumn(BaseEducationTable.CreditHoursCompleted.Name, ReportTools.Shared.ReportEnum.Align.Right, "${CreditHoursCompleted}", ReportTools.Shared.ReportEnum.Align.Right, 20f);
      reportObj.AddColumn(BaseEducationTable.Graduate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Graduate}", ReportTools.Shared.ReportEnum.Align.Left, 15f);
      reportObj.AddColumn(BaseEducationTable.Major.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Major}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
      reportObj.AddColumn(BaseEducationTable.Minor.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Minor}", ReportTools.Shared.ReportEnum.Align.Left, 30f);

      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = CreateOrderBy();
      
      // Same chunk size and stop rules as the PDF export, and here too offset counts chunks.
      int chunkSize = 5000;
      int totalRowsExported = 0;
      int offset = 0;

      // Get the total count of records.
      int totalCountOfRecords = BaseEducationTable.GetRecordCount(wc);

      // Pass the labels for paging controls.
      reportObj.Page = this.Page.GetResourceValue("Txt:Page", "JobApplication");
      reportObj.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);

      BaseEducationTable.GetColumnList();

      // We pull rows from the table in chunks (pages) as opposed to
      // grabbing the full table at once.  This is mainly to conserve
      // memory on the web-server, and increase scalability.
      EducationRecord[] pageOfData = null;
      do {

        // Get a chunck of rows from the table.
        pageOfData = BaseEducationTable.GetRecords(wc, orderBy, offset, chunkSize);

        if ( (pageOfData != null) && (pageOfData.Length > 0) && wc.RunQuery)
        {      
          foreach(EducationRecord rec in pageOfData)
          {

            // Add row to the report.
            reportObj.AddData("${SchoolName}", rec.Format(BaseEducationTable.SchoolName), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${SchoolLocation}", rec.Format(BaseEducationTable.SchoolLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${AttendedFrom}", rec.Format(BaseEducationTable.AttendedFrom), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${AttendedTo}", rec.Format(BaseEducationTable.AttendedTo), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${CreditHoursCompleted}", rec.Format(BaseEducationTable.CreditHoursCompleted), ReportTools.Shared.ReportEnum.Align.Right, 100);
            reportObj.AddData("${Graduate}", rec.Format(BaseEducationTable.Graduate), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${Major}", rec.Format(BaseEducationTable.Major), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.AddData("${Minor}", rec.Format(BaseEducationTable.Minor), ReportTools.Shared.ReportEnum.Align.Left, 100);
            reportObj.WriteRow();
          }

          // Increment for the next chunk.
          offset += 1;
          totalRowsExported += pageOfData.Length;
        }
      } while ( (pageOfData != null) && (pageOfData.Length > 0) && (totalRowsExported < totalCountOfRecords) && wc.RunQuery);

      // Close the report.
      reportObj.save();
      
      // The Title set above gives the file name, here Education.doc.
      NetUtils.WriteResponseBinaryAttachment(this.Page.Response, reportObj.Title + ".doc", reportObj.ReportInByteArray, 0, true);
      this.Page.CommitTransaction(sender);
    } catch (Exception ex) {
      this.Page.RollBackTransaction(sender);
      this.Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
  }
        #endregion

  /// <summary>
  /// Preserved UI values for each row, held in a list that stays index-aligned with DataSource.
  /// LoadData and AddNewRecords fill it and DataBind reads it.
  /// </summary>
  private List<Hashtable> _UIData = new List<Hashtable>();
  public List<Hashtable> UIData
  {
    get { return _UIData; }
    set { _UIData = value; }
  }
  
          
          /// <summary>
          /// Rows per page. It must be positive for the TotalRecords setter to recompute
          /// TotalPages.
          /// </summary>
          private int _PageSize;
  public int PageSize
  {
    get { return this._PageSize; }
    set { this._PageSize = value; }
  }
          
          /// <summary>
          /// Zero-based current page, kept in Session and view state between requests.
          /// </summary>
          private int _PageIndex;
  public int PageIndex
  {
    get { return this._PageIndex; }
    set { this._PageIndex = value; }
  }
          
          /// <summary>
          /// Setting this also sets TotalPages. For example, 23 records with PageSize 10 gives
          /// ceil(2.3) = 3 pages. With PageSize 0, TotalPages keeps its earlier value.
          /// </summary>
          private int _TotalRecords;
  public int TotalRecords
  {
    get { return this._TotalRecords; }
    set {
    // Converting to double before dividing keeps the remainder, so Ceiling counts a partly filled
    // page. Integer division would give 2 pages for 23/10.
    if (PageSize > 0)  {
      this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(PageSize)));
    }
    this._TotalRecords = value; }
  }
          
          /// <summary>
          /// Set by the TotalRecords setter. LoadData and BindPaginationControls use it to clamp
          /// the index and to switch pager buttons on and off.
          /// </summary>
          private int _TotalPages;
  public int TotalPages
  {
    get { return this._TotalPages; }
    set { this._TotalPages = value; }
  }
          
          /// <summary>
          /// Set by the Last button. LoadData then moves to the last page. Nothing in this control
          /// sets it back to false.
          /// </summary>
          private bool _DisplayLastPage;
  public bool DisplayLastPage
  {
    get { return this._DisplayLastPage; }
    set { this._DisplayLastPage = value; }
  }
          
          /// <summary>
          /// Set by handlers to ask PreRender to reload and rebind during the same request.
          /// </summary>
          private bool _DataChanged;
  public bool DataChanged
  {
    get { return this._DataChanged; }
    set { this._DataChanged = value; }
  }
          
          /// <summary>
          /// Like DataChanged, it triggers a reload. In addition it makes AddNewRecords discard new
          /// rows that are still on screen.
          /// </summary>
          private bool _ResetData;
  public bool ResetData
  {
    get { return this._ResetData; }
    set { this._ResetData = value; }
  }
          
          /// <summary>
          /// Count of blank rows to add at the top on the next LoadData. AddNewRecords sets it back
          /// to 0.
          /// </summary>
          private int _AddNewRecord;
  public int AddNewRecord
  {
    get { return this._AddNewRecord; }
    set { this._AddNewRecord = value; }
  }
          
          /// <summary>
          /// Shared by CreateOrderBy, the header click handlers and the session and view-state
          /// code. It is replaced as a whole on Init, on view-state load and on reset.
          /// </summary>
          private OrderBy _CurrentSortOrder;
  public OrderBy CurrentSortOrder
  {
    get { return this._CurrentSortOrder; }
    set { this._CurrentSortOrder = value; }
  }
          
          /// <summary>
          /// Records for the current page, with any new rows first. It stays null until LoadData
          /// runs, and DataBind returns early in that case.
          /// </summary>
          private EducationRecord[] _DataSource = null;
  public  EducationRecord[] DataSource
  {
    get { return this._DataSource; }
    set { this._DataSource = value; }
  }
  
  /// <summary>
  /// Each of these accessors searches the control tree by ID on every access and casts the result.
  /// A control of a different type makes the cast throw.
  /// </summary>
  public System.Web.UI.WebControls.LinkButton AttendedFromLabel
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "AttendedFromLabel");
    }
  }
  
  public System.Web.UI.WebControls.LinkButton AttendedToLabel
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "AttendedToLabel");
    }
  }
  
  public System.Web.UI.WebControls.LinkButton CreditHoursCompletedLabel
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "CreditHoursCompletedLabel");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton EducationDeleteButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationDeleteButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton EducationExportCSVButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationExportCSVButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton EducationExportExcelButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationExportExcelButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton EducationImportButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationImportButton");
    }
  }
  
  /// <summary>
  /// Returned as the IPagination interface, so any pager control that implements it can be used
  /// here.
  /// </summary>
  public IPagination EducationPagination
  {
    get {
      return (IPagination)MiscUtils.FindControlRecursively(this, "EducationPagination");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton EducationPDFButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationPDFButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton EducationRefreshButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationRefreshButton");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton EducationResetButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationResetButton");
    }
  }
  
  /// <summary>
  /// The header select-all box. LoadData clears it after every reload.
  /// </summary>
  public System.Web.UI.WebControls.CheckBox EducationToggleAll
  {
    get {
      return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "EducationToggleAll");
    }
  }
  
  public System.Web.UI.WebControls.ImageButton EducationWordButton
  {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationWordButton");
    }
  }
  
  public System.Web.UI.WebControls.LinkButton GraduateLabel
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "GraduateLabel");
    }
  }
  
  public System.Web.UI.WebControls.LinkButton MajorLabel
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "MajorLabel");
    }
  }
  
  public System.Web.UI.WebControls.LinkButton MinorLabel
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "MinorLabel");
    }
  }
  
  public System.Web.UI.WebControls.LinkButton SchoolLocationLabel1
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "SchoolLocationLabel1");
    }
  }
  
  public System.Web.UI.WebControls.LinkButton SchoolNameLabel1
  {
    get {
      return (System.Web.UI.WebControls.LinkButton)MiscUtils.FindControlRecursively(this, "SchoolNameLabel1");
    }
  }
  

        // Generate page reference and update postback url.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
          return Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        /// <summary>
        /// Fills in URL expressions from the first checked row's record. If no row is checked and
        /// the URL contains "{", it throws a localized error.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt) {

          // Verify if we need to process this url/parameters for this control.
          bool bProcess = AreAnyUrlParametersForMe(url, arg);

          // URLs or arguments that this control is not involved in are returned unchanged.
          if (bProcess) {
            // Get the Primary Key value or Foreign Key value from the record selected in the 
            // control (if a record is selected).
            
            // Get the selected record (if any).
            EducationTableControlRow ctl = this.GetSelectedRecordControl();
            if (ctl == null && url.IndexOf("{") >= 0)
             throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));

            EducationRecord rec = null;
            // With no row checked and no "{" in the URL, the URL is evaluated with a null record.
            if (ctl != null)
              rec = ctl.GetRecord();
            
            // Evaluate the URL.
            return EvaluateExpressions(url, arg, rec, bEncrypt);
          }
          return url;

        }

        
        /// <summary>
        /// Zero-based position of the first checked row among the repeater rows, or -1 when no row
        /// is checked.
        /// </summary>
        public virtual int GetSelectedRecordIndex() {
          int counter = 0;
          foreach (EducationTableControlRow recControl in GetRecordControls())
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
        /// Returns the first checked row, in repeater order, or null when none is checked.
        /// </summary>
        public virtual EducationTableControlRow GetSelectedRecordControl()
        {
          EducationTableControlRow[] selectedList = GetSelectedRecordControls();
          if (selectedList.Length == 0)
            return null;
          else
            return selectedList[0];
        }

        /// <summary>
        /// Collects the rows whose selection checkbox is checked, in repeater order. The capacity
        /// of 25 only sets the list's starting size.
        /// </summary>
        public virtual EducationTableControlRow[] GetSelectedRecordControls()
        {
          ArrayList selectedList = new ArrayList(25);
          foreach (EducationTableControlRow recControl in GetRecordControls())
          {
            if (recControl.EducationRecordRowSelection.Checked)
            {
              selectedList.Add(recControl);
            }
          }
          // Type.GetType looks the element type up by its full name as a string. If the class or
          // namespace is renamed, this string has to change with it.
          return (EducationTableControlRow[])(selectedList.ToArray(
            Type.GetType("JobApplication.UI.Controls.SearchApplications.EducationTableControlRow")));
        }

        /// <summary>
        /// deferDeletion true hides the checked rows and records their IDs for SaveData. false
        /// deletes them at once and asks for a reload. With no checked rows it throws a localized
        /// error.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
          EducationTableControlRow[] recList = this.GetSelectedRecordControls();
          if (recList.Length == 0)
          {
            // Localize.
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
          }

          foreach (EducationTableControlRow recCtl in recList)
          {
            if (deferDeletion)
            {
              // New rows get no ID entry because they have no stored record. Hiding them is enough
              // to drop them, since AddNewRecords skips hidden rows.
              if (!recCtl.IsNewRecord)
              {
                this.AddToDeletedRecordIds(recCtl);
              }
              recCtl.Visible = false;

              // The row is unchecked, so a later selection or delete does not pick it up again.
              recCtl.EducationRecordRowSelection.Checked = false;
            }
            else
            {
              
              // Each row deletes its own record. The caller's transaction decides whether all of
              // these deletes are committed or rolled back together.
              recCtl.Delete();
              this.DataChanged = true;
              this.ResetData = true;
            }
          }
        }

        /// <summary>
        /// Returns every repeater row control, including hidden ones. It returns null when the
        /// repeater is missing and an empty array when it has no items.
        /// </summary>
        public EducationTableControlRow[] GetRecordControls()
        {
          ArrayList recList = new ArrayList();
          System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("EducationTableControlRepeater"));
          if (rep == null)
            return null;

          foreach (RepeaterItem repItem in rep.Items)
          {
            EducationTableControlRow rec =
              (EducationTableControlRow)(repItem.FindControl("EducationTableControlRow"));
            recList.Add(rec);
          }

          // Uses the same name-based type lookup as GetSelectedRecordControls.
          return (EducationTableControlRow[])(recList.ToArray(
            Type.GetType("JobApplication.UI.Controls.SearchApplications.EducationTableControlRow")));
        }
        /// <summary>
        /// Hides the inherited Page property with a cast to BaseApplicationPage, so the helpers
        /// used in this control (ErrorOnPage, transactions, resources, URL encryption) are
        /// available. Hosting it on any other page type makes the cast throw.
        /// </summary>
        public BaseApplicationPage Page
        {
          get {
            return ((BaseApplicationPage)base.Page);
          }
        }
}

  
}
