/*
 * Lists the employment-history rows that belong to the applicant shown by the page's
 * ApplicationsRecordControl, with paging, column sorting, row insertion, deletion and export to
 * CSV, Excel, PDF and Word. Init restores the sort order and paging from session and then clears
 * those keys, Load wires the click handlers, and PreRender, inside a DbUtils transaction, calls
 * LoadData and then DataBind when a page refresh, DataChanged or ResetData asks for it. Most event
 * handlers only change PageIndex, PageSize, CurrentSortOrder or those flags, so the re-query
 * happens later in PreRender. Sort, paging and pending-delete state also round-trip through
 * ViewState and session. Rows are EmploymentHistoryTableControlRow controls inside the repeater
 * named EmploymentHistoryTableControlRepeater.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;
using JobApplication.Business;
using JobApplication.UI;

namespace JobApplication.UI.Controls.ShowApplications
{
// Base class for the ApplicationsEmploymentHistoryTableControl control on the ShowApplications page.
// Do not modify this class. Instead override any method in ApplicationsEmploymentHistoryTableControl.
public class BaseEmploymentHistoryTableControl : BaseApplicationTableControl
{
    /// <summary>
    /// Hooks the three page-lifecycle handlers on construction, so they are attached before Init
    /// fires and run on every request, GET or postback.
    /// </summary>
    public BaseEmploymentHistoryTableControl()
    {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }
        
        // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
        // Restore pagination settings from the session.
        
        if (this.InSession(this, "Order_By"))
          this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
          this.CurrentSortOrder = new OrderBy(true, true);
        // The defaults passed here apply when session holds no value: page size "10" and page
        // index "0". Convert.ToInt32 throws FormatException if a stored value is not numeric.
        this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
        this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
        
            // The session keys are removed right after they are read, so a later Init falls back
            // to the defaults unless SaveControlsToSession stores them again; on postbacks
            // LoadViewState, which runs after Init, can overwrite these values.
            this.ClearControlsFromSession();
    }
        
        // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      
      
      // Stores the page's app-relative path under "AppRelativeVirtualPath";
      // CreateWhereClause(searchText, ...) reads this key back from session.
      this.SaveControlsToSession_Ajax();
      
      

      // Setup OnClick event for EmploymentHistoryDeleteButton.
      this.EmploymentHistoryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

      // Handlers are attached in Load on every request because ASP.NET raises postback click
      // events after Load; a handler attached later would miss the click. The controls are looked
      // up by ID through the getter properties below.
      this.EmploymentHistoryPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryPagination_FirstPage_Click);
      this.EmploymentHistoryPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryPagination_LastPage_Click);
      this.EmploymentHistoryPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryPagination_NextPage_Click);
      this.EmploymentHistoryPagination.PageSizeButton.Click += new System.EventHandler(EmploymentHistoryPagination_PageSizeButton_Click);
      this.EmploymentHistoryPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryPagination_PreviousPage_Click);
      this.DateLeftLabel.Click += new EventHandler(DateLeftLabel_Click);
      this.DateStartedLabel.Click += new EventHandler(DateStartedLabel_Click);
      this.EmployerLocationLabel1.Click += new EventHandler(EmployerLocationLabel1_Click);
      this.EmployerNameLabel1.Click += new EventHandler(EmployerNameLabel1_Click);
      this.JobTitleLabel.Click += new EventHandler(JobTitleLabel_Click);
      this.EmploymentHistoryDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryDeleteButton_Click);
      this.EmploymentHistoryExportCSVButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryExportCSVButton_Click);
      this.EmploymentHistoryExportExcelButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryExportExcelButton_Click);
      // The import URL carries the table name so the shared import page knows which table to fill.
      this.EmploymentHistoryImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=EmploymentHistory";
      // The client onClick opens the encrypted import URL in a centred 700x500 window and returns
      // false, which cancels the postback. For example, with screen.availHeight 1000 the window
      // top is (1000-500)/2 = 250.
      this.EmploymentHistoryImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(this.EmploymentHistoryImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
      this.EmploymentHistoryImportButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryImportButton_Click);
      this.EmploymentHistoryPDFButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryPDFButton_Click);
      this.EmploymentHistoryRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryRefreshButton_Click);
      this.EmploymentHistoryResetButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryResetButton_Click);
      this.EmploymentHistoryWordButton.Click += new System.Web.UI.ImageClickEventHandler(EmploymentHistoryWordButton_Click);

    }

    
    /// <summary>
    /// Builds the filter, counts matching rows, clamps PageIndex into range, fills DataSource from
    /// one of three sources, and finally puts any new rows in front. PreRender calls it just before
    /// DataBind.
    /// </summary>
    public virtual void LoadData()
    {
      
      try
      {
        
        WhereClause wc = this.CreateWhereClause();
        // RunQuery is false when CreateWhereClause found no applicant record. DataSource becomes
        // an empty array without any count or query, and AddNewRecords can still add blank rows.
        if(wc != null && wc.RunQuery == false)
        {
          // Results from the last query were cached. We can reuse them.
          System.Collections.ArrayList _recordList = new System.Collections.ArrayList(0);
          System.Type _itemType = typeof(JobApplication.Business.EmploymentHistoryRecord);
          this.DataSource = (JobApplication.Business.EmploymentHistoryRecord[])_recordList.ToArray(_itemType);
          this.AddNewRecords();
          return;
        }
        OrderBy orderBy = this.CreateOrderBy();
        GetPageSize();
            // Setting TotalRecords also recomputes TotalPages in its setter from the current
            // PageSize, so PageSize must already hold its final value. Example: 23 records with
            // PageSize 10 give TotalPages 3.
            this.TotalRecords = EmploymentHistoryTable.GetRecordCount(wc);
        // Clamps the page. With TotalPages 0 or a negative index the page becomes 0;
        // DisplayLastPage or an index past the end moves it to the last page. Example: TotalPages
        // 3 and PageIndex 5 give PageIndex 2.
        if (this.TotalPages <= 0 || this.PageIndex < 0)
        {
          this.PageIndex = 0;
        }
        else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
        {
          this.PageIndex = this.TotalPages - 1;
        }
        // With zero matches the table gets an empty array rather than null, so DataBind still
        // binds the pager and an empty repeater.
        if (this.TotalRecords <= 0)
        {

          // No records matched query
          System.Collections.ArrayList _recordList = new System.Collections.ArrayList(0);
          System.Type _itemType = typeof(JobApplication.Business.EmploymentHistoryRecord);
          this.DataSource = (JobApplication.Business.EmploymentHistoryRecord[])_recordList.ToArray(_itemType);
        }
        else if (this.AddNewRecord > 0)
        {

          // Some new records were added. Rebuild the list from the displayed records
          // in order to reflect these insertions.
          System.Collections.ArrayList _recordList = new System.Collections.ArrayList(0);
          // The list is rebuilt from the current rows instead of re-querying, so edits the user
          // has not saved survive the insertion. New rows are skipped here because AddNewRecords
          // adds them again from their text boxes.
          foreach (EmploymentHistoryTableControlRow _rc in GetRecordControls())
          {
            if (!_rc.IsNewRecord)
            {
              _rc.DataSource = _rc.GetRecord();
              _rc.GetUIData();
              _recordList.Add(_rc.DataSource);
              // One UIData entry is appended per kept record, in the same order, so DataBind can
              // pair UIData[i] with DataSource[i].
              UIData.Add(_rc.PreservedUIData());
            }
          }
          System.Type _itemType = typeof(JobApplication.Business.EmploymentHistoryRecord);
          this.DataSource = (JobApplication.Business.EmploymentHistoryRecord[])_recordList.ToArray(_itemType);
 
        }
        else
        {
          // Retrieve the records and set the table DataSource.
          // Only PageSize records are fetched starting at PageIndex (zero based).

          this.DataSource = EmploymentHistoryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);

          
        }
         // New rows are added on every branch after the records are fetched; the select-all
         // checkbox is then cleared so it does not stay checked over a newly loaded set of rows.
         this.AddNewRecords();
        this.EmploymentHistoryToggleAll.Checked = false;
            
      }
      catch (Exception ex)
      {
        // The message is flattened to include the inner exception's message. The rethrown
        // exception takes ex.InnerException as its inner exception, which is null when ex had
        // none.
        string errMsg = ex.Message;
        if (ex.InnerException != null)
        {
          errMsg += " InnerException: " + ex.InnerException.Message;
        }

        throw new Exception(errMsg, ex.InnerException);
      }
    }

    /// <summary>
    /// After the base binding, returns early if LoadData has not set DataSource. Otherwise it binds
    /// the pager, binds the repeater to the array, then gives each row its record by position and
    /// binds it.
    /// </summary>
    public override void DataBind()
    {
      base.DataBind();


      // Make sure that the DataSource is initialized.
      if (this.DataSource == null)
      {
        return;
      }

      BindPaginationControls();

      // Set the data source for each repeated item.
      Repeater _tableRepeater = (Repeater)this.FindControl("EmploymentHistoryTableControlRepeater");
      // Without the repeater there is nothing to bind the rows to, so the header labels and the
      // total are left unset too.
      if (_tableRepeater == null)
      {
        return;
      }
      _tableRepeater.DataSource = this.DataSource;
      _tableRepeater.DataBind();
      // index walks the repeater items in step with DataSource and UIData; this works because the
      // repeater was just bound to the same array, so the item count equals its length.
      int index = 0;
      foreach (RepeaterItem _repItem in _tableRepeater.Items)
      {

        // Loop through all rows in the table, set its DataSource and call DataBind().
        EmploymentHistoryTableControlRow _rowControl = ((EmploymentHistoryTableControlRow)(_repItem.FindControl("EmploymentHistoryTableControlRow")));
        _rowControl.DataSource = this.DataSource[index];
        // UIData can be shorter than DataSource, for example when all rows came straight from a
        // query, so only rows with a stored entry get PreviousUIData.
        if (UIData.Count > index)
          _rowControl.PreviousUIData = UIData[index];
        _rowControl.DataBind();
        // Rows marked for deferred deletion stay bound but are hidden; SaveData deletes them later
        // through the same DeletedRecordIds check.
        _rowControl.Visible = !this.InDeletedRecordIds(_rowControl);

        index += 1;
      }

      // The header labels and formula controls are set after the rows are bound because the total
      // formula sums over the rows of this table.
      this.SetDateLeftLabel();
      this.SetDateStartedLabel();
      this.SetEmployerLocationLabel1();
      this.SetEmployerNameLabel1();
      this.SetJobTitleLabel();
      this.SetTotalWorkExperienceLabel();
      this.SetWorkExperienceLabel();
      SetFormulaControls();
    }

    public virtual void SetFormulaControls()
    {
      foreach (EmploymentHistoryTableControlRow rc in this.GetRecordControls())
      {
      }
      // The footer total is computed after the rows are bound, at the end of DataBind.
      this.SetTotalWorkExperience();
    }

    /// <summary>
    /// Called from PreRender on each request. These four buttons write a file attachment into the
    /// Response in their click handlers, so they are registered as postback triggers with the page.
    /// </summary>
    public virtual void RegisterPostback()
    {
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportCSVButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportExcelButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPDFButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "EmploymentHistoryWordButton"));
    }

    /// <summary>
    /// Evaluates a formula against an optional record, with this control as the calling context. A
    /// null result gives "", a non-null format is applied through BaseFormulaUtils.Format, and
    /// otherwise ToString() is used.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      FormulaEvaluator _evaluator = new FormulaEvaluator();
      _evaluator.DataSource = dataSourceForEvaluate;
      _evaluator.CallingControl = this;
      object _retObj = _evaluator.Evaluate(formula);
      if (_retObj == null)
      {
        return "";
      }
      if (format != null)
      {
        return JobApplication.Data.BaseFormulaUtils.Format(_retObj, format);
      }
      else
      {
        return _retObj.ToString();
      }
    }

    /// <summary>
    /// Shortcut with no record and no format; SetTotalWorkExperienceLabel and
    /// SetTotalWorkExperience use it.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
      return this.EvaluateFormula(formula, null, null);
    }

    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }
    #region Utility Functions
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void ResetControl()
    {
      // The sort order is replaced by the copy stored in session, or by a new default OrderBy when
      // none is stored. Only PageIndex returns to 0; PageSize and the deleted-row list keep their
      // values.
      this.CurrentSortOrder.Reset();
        if (this.InSession(this, "Order_By"))
          this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
          this.CurrentSortOrder = new OrderBy(true, true);
      this.PageIndex = 0;
      
    }

    /// <summary>
    /// Enables the pager buttons and fills the pager labels from PageIndex, TotalPages, PageSize
    /// and TotalRecords. It relies on LoadData having already clamped PageIndex.
    /// </summary>
    protected virtual void BindPaginationControls()
    {
      // Bind the buttons for JobApplication.UI.Controls.ShowApplications.BaseEmploymentHistoryTableControl pagination.
      this.EmploymentHistoryPagination.FirstPage.Enabled = !(this.PageIndex == 0);
      // With TotalPages 0, PageIndex 0 differs from -1 and the button would be enabled, so the
      // check that follows turns it off. The same holds for NextPage.
      this.EmploymentHistoryPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0)
      {
        this.EmploymentHistoryPagination.LastPage.Enabled = false;
      }
      this.EmploymentHistoryPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
      if (this.TotalPages == 0)
      {
        this.EmploymentHistoryPagination.NextPage.Enabled = false;
      }
      this.EmploymentHistoryPagination.PreviousPage.Enabled = !(PageIndex == 0);

      // Bind the pagination labels.
      if (this.TotalPages > 0)
      {
        // The pager shows one-based page numbers: PageIndex 0 shows as 1. When there are no pages
        // it shows 0.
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

    /// <summary>
    /// Rows listed in DeletedRecordIds are deleted, visible rows are saved, and rows that are
    /// hidden but not listed are skipped. All rows are handled before the flags are changed.
    /// </summary>
    public virtual void SaveData()
    {
      // Set the values in the record with the values entered by the end-user
      // and save the data to the database.
      foreach (EmploymentHistoryTableControlRow _rc in this.GetRecordControls())
      {
        // Save the record control.
        if (this.InDeletedRecordIds(_rc))
          _rc.Delete();
        else if (_rc.Visible)
          _rc.SaveData();
      }


      // Both flags make PreRender reload, and ResetData also makes AddNewRecords drop the saved
      // rows from the new-row list. Rows are no longer treated as new, and the pending-delete list
      // is cleared because those deletions are done.
      this.DataChanged = true;
      this.ResetData = true;
      foreach (EmploymentHistoryTableControlRow _rc in this.GetRecordControls())
      {
        _rc.IsNewRecord = false;
      }
      this.DeletedRecordIds = null;
    }
    #endregion

    
    // This method returns the BaseClasses.Data.OrderBy object.
    // Retrieves an BaseClasses.Data.OrderBy object, which is an instanceof BaseClasses.Data.OrderBy.  
    // The OrderBy object can be used to set the sort order based on any number of columns from JobApplication.EmploymentHistoryRecord as well as which sort direction should be used.

    public virtual BaseClasses.Data.OrderBy CreateOrderBy()
    {
      // Returns the CurrentSortOrder object itself, so a caller that changes the returned OrderBy
      // changes this control's sort as well.
      return (OrderBy)this.CurrentSortOrder;
    }

    string _ParentSelectedKeyValue;
    public string ParentSelectedKeyValue
    {
      set { _ParentSelectedKeyValue = value; }
      get { return _ParentSelectedKeyValue; }
    }
    
    // This method returns the WhereClause object for the query that BaseClasses.Data.WhereClause.  
    // The WhereClause object can be used to set the where clause on any number of columns from JobApplication.EmploymentHistoryRecord.

    public virtual BaseClasses.Data.WhereClause CreateWhereClause()
    {
      // The InnerFilter on the table's Instance is cleared before each build, so a filter left on
      // that instance does not combine with this clause.
      EmploymentHistoryTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause() Compose the WHERE clause consiting of:
      // 1. Static clause defined at design time.
      // 2. User selected search criteria.

      KeyValue searchKey = new KeyValue();
      // The rows are filtered to the applicant of the page's ApplicationsRecordControl:
      // ApplicantID must equal that record's ID0.
      ApplicationsRecordControl applicationsRecordControl = MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
      if (applicationsRecordControl != null && applicationsRecordControl.GetRecord() != null)
      {
        wc.iAND(JobApplication.Business.BaseEmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, applicationsRecordControl.GetRecord().ID0.ToString());
        searchKey.AddElement(JobApplication.Business.BaseEmploymentHistoryTable.ApplicantID.InternalName, applicationsRecordControl.GetRecord().ID0.ToString());
      }
      else
      {
        // When there is no such control or record, the clause is returned with RunQuery false and
        // no key is stored in session; LoadData then shows an empty table.
        wc.RunQuery = false;
        return wc;
      }
      
      // The applicant key is stored in session as XML so the overload that takes search text can
      // rebuild the same ApplicantID condition on a later request.
      HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] = searchKey.ToXmlString();
      return wc;
    }

    /// <summary>
    /// Rebuilds the ApplicantID condition from the key that CreateWhereClause() stored in session.
    /// The search-text parameters are not used in the condition; with no stored or readable key,
    /// the returned clause has no condition.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      EmploymentHistoryTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause(searchText) Create a WHERE clause based on the text entered on the PageHeader.
      // It always returns a WHERE clause.

      string header = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
      string key = HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] as string;
      if (key != null && KeyValue.IsXmlKey(key))
      {
        KeyValue keyValue = KeyValue.XmlToKey(key);
        if (keyValue != null && keyValue.ContainsColumn(JobApplication.Business.BaseEmploymentHistoryTable.ApplicantID))
          wc.iAND(JobApplication.Business.BaseEmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, keyValue.GetColumnValue(JobApplication.Business.BaseEmploymentHistoryTable.ApplicantID).ToString());
      }
      return wc;
    }

    /// <summary>
    /// Decides whether resultItem matches prefixText under the search mode, trims it to
    /// columnLength characters with "..." markers, and adds it to resultList in double quotes.
    /// Returns true only when a new entry was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
    {
      // the default implementation will check if the text appears at the beginning or inside the string
      // based on the Auto Type Ahead * Search and Display type mappings.
    
      int position = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
      string value = null;
      bool found = false;
      bool addItem = false;

    
      // In word-start mode, a match that is not at index 0 is searched again as separator plus
      // prefix. AutoTypeAheadWordSeparators goes into the pattern unescaped, so it is read as
      // regex syntax, while the prefix itself is escaped.
      if (
          StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") &&
          position != 0)
      {
        Regex regEx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (regEx.IsMatch(resultItem))
        {
          position = regEx.Match(resultItem).Index;
          found = true;
        }
        // When the character at the match is not a space, a second pattern that allows non-space
        // characters before the separator moves position back to the start of the word that
        // contains the match.
        if (resultItem[position].ToString() != " ")
        {
          Regex wordRegEx = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (wordRegEx.IsMatch(resultItem))
          {
            position = wordRegEx.Match(resultItem).Index;
            found = true;
          }
        }
      }

      // The item is kept when the prefix starts it, when the word search found it, or in
      // anywhere-in-string mode; every other item is left out of resultList.
      if (position == 0 || found || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          Regex beginRegEx = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && beginRegEx.IsMatch(resultItem))
          {
            position = beginRegEx.Match(resultItem).Index;
            found = true;
          }
          // Example with columnLength 20 and a 50-character item: a match at 0 gives
          // Substring(0,17)+"..." (20 characters); a match at 10 gives
          // "..."+Substring(10,14)+"..." (also 20). A tail that fits is shown whole after "...".
          if (resultItem.Length - position <= columnLength)
          {
            if (position == 0)
              value = resultItem;
            else
              value = "..." + resultItem.Substring(position, resultItem.Length - position);
          }
          else
          {
            if (position == 0)
              value = resultItem.Substring(position, columnLength-3) + "...";
            else
              value = "..." + resultItem.Substring(position, columnLength-6) + "...";
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // The window is centred on the match. Example: columnLength 20, item length 60, match at
          // 30: 60-30 is not below 10 and 30 is above 10, so the result is
          // "..."+Substring(20,20)+"...".
          int columnLengthDiv2 = columnLength / 2;
          if (resultItem.Length <= columnLength)
            value = resultItem;
          else if (position + prefixText.Length == columnLength)
            value = resultItem.Substring(0, columnLength) + "...";
          else if ((resultItem.Length - position) < columnLengthDiv2)
            value = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          else if (position <= columnLengthDiv2)
            value = resultItem.Substring(0, columnLength) + "...";
          else
            value = "..." + resultItem.Substring(position - columnLengthDiv2, columnLength) + "...";
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          // The shown text runs to the first whitespace after the match, or to the end of
          // the item.
          Regex regEx = new Regex("\\s", RegexOptions.IgnoreCase);
          // matchEnd is the index just past the prefix, searched from position. If the prefix is
          // not found it falls back to position+1.
          int matchEnd = resultItem.IndexOf(prefixText, Math.Max(position, 0), StringComparison.CurrentCultureIgnoreCase);
          matchEnd = (matchEnd < 0) ? position + 1 : matchEnd + prefixText.Length;
          // The shown text ends at the first whitespace at or after matchEnd. Example: "senior
          // software engineer" with prefix "soft" gives matchEnd 11 and whitespace at 15, so with
          // columnLength 20 the value is "senior software...".
          if (regEx.IsMatch(resultItem, matchEnd))
            position = regEx.Match(resultItem, matchEnd).Index;
          else
            position = resultItem.Length;
          if (position > resultItem.Length)
            position = resultItem.Length;
          if (position <= columnLength)
          {
            if (position == resultItem.Length)
              value = resultItem.Substring(0, position);
            else
              value = resultItem.Substring(0, position) + "...";
          }
          else
          {
            // When the end point is past columnLength, only the characters just before it are
            // kept. Example: columnLength 10, end 15 not at the item's end gives
            // "..."+Substring(11,4)+"...".
            if (position == resultItem.Length)
              value = "..." + resultItem.Substring(position - (columnLength-3), columnLength-3);
            else
              value = "..." + resultItem.Substring(position - (columnLength-6), columnLength-6) + "...";
          }
        }
        

        // The value is then cut at line breaks around the match: text after the first break
        // following the match is dropped, keeping a trailing "..." when present.
        int temp = value.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
        Regex regEx1 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
        int match1 = -1;
        if (regEx1.IsMatch(value, temp))
        {
          match1 = regEx1.Match(value, temp).Index;
        }

        if (match1 > -1)
        {
          if (value.EndsWith("..."))
          {
            value = value.Substring(0, match1) + "...";
          }
          else
            value = value.Substring(0, match1);
        }
        // The RightToLeft option makes the search run leftward from temp, so it finds the nearest
        // break before the match, and the text up to and including that break is dropped.
        Regex regEx2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        int match2 = -1;
        if (regEx2.IsMatch(value, temp))
        {
          match2 = regEx2.Match(value, temp).Index;
        }

        if (match2 > -1)
        {
          if (value.StartsWith("..."))
            value = "..." + value.Substring(match2 + regEx2.Match(value, temp).Length);
          else
            value = value.Substring(match2 + regEx2.Match(value, temp).Length);
        }

        // Quoted values are compared before adding, so two items that trim to the same text appear
        // only once and the second call returns false.
        if (value != null && !resultList.Contains("\"" + value + "\""))
        {
          resultList.Add("\"" + value + "\"");
          addItem = true;
        }
      }
      return addItem;
    }

    // Get the filter that is used by PageSize
    protected virtual void GetPageSize()
    {
      if (this.EmploymentHistoryPagination.PageSize.Text.Length > 0)
      {
      }
    }

    // Add new records
    protected virtual void AddNewRecords()
    {
      // New-row records and their UI state are collected in parallel lists so they can be put in
      // front of DataSource and UIData at matching positions.
      System.Collections.ArrayList _newRecordList = new System.Collections.ArrayList();
      List<Hashtable> _newRecordUIList = new List<Hashtable>();
      // When ResetData is true, unsaved new rows on screen are dropped; otherwise each visible row
      // still marked new is rebuilt as a fresh record.
      if (this.ResetData == false)
      {
        Repeater _tableControl = (Repeater)this.FindControl("EmploymentHistoryTableControlRepeater");
        if (_tableControl == null)
        {
          return;
        }

        foreach (RepeaterItem _repItem in _tableControl.Items)
        {
          // Loop through all rows in the table and collect the new records.
          EmploymentHistoryTableControlRow _rc = ((EmploymentHistoryTableControlRow)(_repItem.FindControl("EmploymentHistoryTableControlRow")));

          if (_rc.Visible && _rc.IsNewRecord == true)
          {
            EmploymentHistoryRecord _newRecord = new EmploymentHistoryRecord();
            // Empty text boxes are skipped, so a field left blank keeps the new record's default
            // value instead of having "" passed to Parse.
            if (_rc.DateLeft.Text != "")
            {
              _newRecord.Parse(_rc.DateLeft.Text, JobApplication.Business.BaseEmploymentHistoryTable.DateLeft);
            }

            if (_rc.DateStarted.Text != "")
            {
              _newRecord.Parse(_rc.DateStarted.Text, JobApplication.Business.BaseEmploymentHistoryTable.DateStarted);
            }

            if (_rc.EmployerLocation.Text != "")
            {
              _newRecord.Parse(_rc.EmployerLocation.Text, JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation);
            }

            if (_rc.EmployerName.Text != "")
            {
              _newRecord.Parse(_rc.EmployerName.Text, JobApplication.Business.BaseEmploymentHistoryTable.EmployerName);
            }

            if (_rc.JobTitle.Text != "")
            {
              _newRecord.Parse(_rc.JobTitle.Text, JobApplication.Business.BaseEmploymentHistoryTable.JobTitle);
            }

            // UI state and record are added at the same position in their lists so they stay
            // paired after the insertions below.
            _newRecordUIList.Add(_rc.PreservedUIData());
            _newRecordList.Add(_newRecord);
          }
        }
      }

      // Add any new record to the list.
      for (int count = 1; count <= this.AddNewRecord; count++)
      {
        // Insert(0) places the requested blank rows before the carried-over new rows. Example:
        // AddNewRecord 2 with one carried row gives [blank, blank, carried]. The counter is then
        // zeroed so the blanks are not added again.
        _newRecordList.Insert(0, new EmploymentHistoryRecord());
       _newRecordUIList.Insert(0,new Hashtable());
      }
      this.AddNewRecord = 0;

      // Finally , Add any new records to the DataSource.
      if (_newRecordList.Count > 0)
      {
        // New records go before the fetched or rebuilt records. This relies on LoadData having set
        // DataSource first; each of its branches does so before calling this method.
        System.Collections.ArrayList _recordList = new System.Collections.ArrayList(this.DataSource);
        _recordList.InsertRange(0, _newRecordList);
        System.Type _itemType = typeof(JobApplication.Business.EmploymentHistoryRecord);
        this.DataSource = (JobApplication.Business.EmploymentHistoryRecord[])_recordList.ToArray(_itemType);
      }

      if (_newRecordUIList.Count > 0)
      {
        // UIData receives the same number of entries at the front, keeping UIData[i] aligned with
        // DataSource[i] for DataBind.
        this.UIData.InsertRange(0, _newRecordUIList);
      }

    }

    /// <summary>
    /// Preserved UI state per row, indexed like DataSource. LoadData and AddNewRecords fill it and
    /// DataBind reads it as each row's PreviousUIData.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Hashtable> UIData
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

    private System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new List<Hashtable>();

    /// <summary>
    /// Appends the row's id in brackets to a comma-separated list, for example "[12],[15]". Rows
    /// still marked new are never added, since they have nothing stored to delete.
    /// </summary>
    public void AddToDeletedRecordIds(EmploymentHistoryTableControlRow rec )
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
    /// Membership is a substring search for "[id]". The brackets keep id 1 from matching inside
    /// "[12]". Null or empty means no row is pending deletion.
    /// </summary>
    protected virtual bool InDeletedRecordIds(EmploymentHistoryTableControlRow rec)
    {
      if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
      {
      return false;
      }

      return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }

    /// <summary>
    /// Pending deferred deletions. The value is kept in ViewState and session across requests and
    /// set back to null by SaveData and by the refresh button.
    /// </summary>
    private string _DeletedRecordIds = null;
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


    // To customize, override this method in ApplicationsEmploymentHistoryTableControl
    public virtual void SetDateLeftLabel()
    {

    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl
    public virtual void SetDateStartedLabel()
    {

    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl
    public virtual void SetEmployerLocationLabel1()
    {

    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl
    public virtual void SetEmployerNameLabel1()
    {

    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl
    public virtual void SetJobTitleLabel()
    {

    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl
    public virtual void SetTotalWorkExperienceLabel()
    {
      // The label shows the result of evaluating the string literal "Total" as a formula.
      this.TotalWorkExperienceLabel.Text = this.EvaluateFormula("\"Total\"");
    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl
    public virtual void SetWorkExperienceLabel()
    {

    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl
    public virtual void SetTotalWorkExperience()
    {
      // Sums the WorkExperience values across the rows of EmploymentHistoryTableControl through
      // the formula evaluator.
      this.TotalWorkExperience.Text = this.EvaluateFormula(@"EmploymentHistoryTableControl.SUM(""WorkExperience"")");
    }
    

    /// <summary>
    /// Runs last in the request cycle, after any click handler has set the flags, so data is loaded
    /// and bound only once per request inside a transaction.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();

      
        // Register the event handlers.
        this.RegisterPostback();
        // Reload is skipped when a handler has set ErrorOnPage, so the user's input stays on
        // screen with the alert; otherwise it needs a page refresh, DataChanged or ResetData.
        if (!Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged == true || this.ResetData == true))
        {
          this.LoadData();
          this.DataBind();
        }
      }
      catch (Exception ex)
      {
        // Load or bind failures become a client alert instead of an unhandled exception;
        // EndTransaction in finally runs either way.
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }

    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    protected override void SaveControlsToSession()
    {
      // Call the base class method.
      base.SaveControlsToSession();

      // Save filter controls to values to session.
      if (this.CurrentSortOrder != null)
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      // Page index, page size and pending deletions are saved as strings; the sort order is
      // written only when it is not null. Control_Init reads the first three keys back.
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
      this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
    }
    
    /// <summary>
    /// Saves only the virtual path. It is called from Load, so the session value reflects the most
    /// recent request.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
    {
      HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
    }
    
    
   

    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    protected override void ClearControlsFromSession()
    {
      // Clear the base class controls from session.
      base.ClearControlsFromSession();

      // Clear filter controls values from session.
      this.RemoveFromSession(this, "Order_By");
      // Removes the same four keys that SaveControlsToSession writes.
      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");
      this.RemoveFromSession(this, "DeletedRecordIds");
    }

    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    protected override void LoadViewState(object savedState)
    {
      // Runs after Init on postback, so values found in ViewState win over those Init read from
      // session. A missing or empty sort entry gives a new default OrderBy.
      base.LoadViewState(savedState);

      string orderByStr = (string)ViewState["EmploymentHistoryTableControl_OrderBy"];
      if (orderByStr != null && orderByStr.Length > 0) 
      {
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
      }
      else
      {
        this.CurrentSortOrder = new OrderBy(true, true);
      }

      
      // Page index and size are replaced only when ViewState holds them, otherwise the values from
      // Init remain.
      if (ViewState["Page_Index"] != null)
        this.PageIndex = (int)ViewState["Page_Index"];      
      if (ViewState["Page_Size"] != null)
        this.PageSize= (int)ViewState["Page_Size"];      
      // A missing entry sets DeletedRecordIds to null, which clears any pending deletions.
      this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
    }
    
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    protected override object SaveViewState()
    {
      // The values are written into ViewState before base.SaveViewState() serialises it; writing
      // them after that call would leave them out of the saved state.
      if (this.CurrentSortOrder != null) 
      {
        ViewState["EmploymentHistoryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }

      ViewState["Page_Index"] = this.PageIndex;
        ViewState["Page_Size"] = this.PageSize;
      ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      return (base.SaveViewState());
    }

    #region Event Handlers

    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
      // Moves to page 0; DataChanged makes PreRender reload that page.
      PageIndex = 0;
      this.DataChanged = true;
      
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
      // The last page index is not known until the record count is read, so this only sets
      // DisplayLastPage and LoadData computes TotalPages-1.
      DisplayLastPage = true;
      this.DataChanged = true;
      
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
      // There is no upper bound here; LoadData moves an index past the end back to the last page.
      PageIndex = PageIndex + 1;
      this.DataChanged = true;
      
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
      try
      {
      this.DataChanged = true;
      // The user types a one-based page number, hence the -1. Non-numeric text throws; the catch
      // sets ErrorOnPage, so PreRender skips the reload and shows the alert.
      PageSize = System.Convert.ToInt32(this.EmploymentHistoryPagination.PageSize.Text);
      PageIndex = System.Convert.ToInt32(this.EmploymentHistoryPagination.CurrentPage.Text) - 1;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
      try
      {
      // Already on page 0, nothing changes and DataChanged stays false, so no reload is requested.
      if (PageIndex > 0)
      {
        PageIndex = PageIndex - 1;
        this.DataChanged = true;
      }
      
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void DateLeftLabel_Click(object sender, System.EventArgs args)
    {
      // Clicking a column not in the sort resets the sort to that column ascending; clicking it
      // again reverses its item. Example: two clicks on DateLeft sort ascending, then reversed.
      OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      this.DataChanged = true;
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void DateStartedLabel_Click(object sender, System.EventArgs args)
    {
      // Same toggle pattern on DateStarted; any other sort column is dropped on the first click.
      OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      this.DataChanged = true;
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmployerLocationLabel1_Click(object sender, System.EventArgs args)
    {
      // Same toggle pattern on EmployerLocation.
      OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      this.DataChanged = true;
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmployerNameLabel1_Click(object sender, System.EventArgs args)
    {
      // Same toggle pattern on EmployerName.
      OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      this.DataChanged = true;
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void JobTitleLabel_Click(object sender, System.EventArgs args)
    {
      // Same toggle pattern on JobTitle.
      OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle);
      if (sd == null)
      {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle, OrderByItem.OrderDir.Asc);
      }
      else
      {
        sd.Reverse();
      }

      this.DataChanged = true;
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // Deletes checked rows at once inside a transaction. The IsPageRefresh check keeps a
      // reposted refresh from deleting again; with no rows checked the error is rolled back and
      // shown as an alert.
      try
      {
        DbUtils.StartTransaction();

        if (!this.Page.IsPageRefresh)
        {
          // Passing false makes DeleteSelectedRecords delete immediately and set DataChanged and
          // ResetData, so PreRender reloads.
          this.DeleteSelectedRecords(false);
        }

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }


    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();

        WhereClause wc = null;
        wc = this.CreateWhereClause();
        OrderBy orderBy = null;
        orderBy = this.CreateOrderBy();
        // Exported columns in order: employer name, employer location, date started, date left,
        // job title, with the same filter and sort as the table.
        BaseColumn[] columns = new BaseColumn[] { JobApplication.Business.BaseEmploymentHistoryTable.EmployerName, JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation, JobApplication.Business.BaseEmploymentHistoryTable.DateStarted, JobApplication.Business.BaseEmploymentHistoryTable.DateLeft, JobApplication.Business.BaseEmploymentHistoryTable.JobTitle, null };
        ExportDataToCSV exporter = new ExportDataToCSV(JobApplication.Business.EmploymentHistoryTable.Instance,  wc, orderBy, columns);
        // The file is written into Page.Response; the commit follows only when the export call
        // does not throw.
        exporter.Export(Page.Response);
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();

        WhereClause wc = null;
        wc = this.CreateWhereClause();
        OrderBy orderBy = null;
        orderBy = this.CreateOrderBy();
        ExportDataToExcel exporter = new ExportDataToExcel(JobApplication.Business.EmploymentHistoryTable.Instance,  wc, orderBy);
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation, "Default"));
        // Both date columns use the "Short Date" format; the text columns use "Default".
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted, "Short Date"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft, "Short Date"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle, "Default"));
        exporter.Export(Page.Response);
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
      try
      {
        // Nothing is done inside the transaction; the import itself runs in the window that the
        // client onClick set in Control_Load opens.
        DbUtils.StartTransaction();

        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();

        ReportTools.ReportCreator.PDFReport report = new ReportTools.ReportCreator.PDFReport();
        // The report template is mapped relative to the current page. The column widths 28, 30,
        // 20, 20 and 28 are passed as the last argument of each AddColumn.
        report.SpecificReportFileName = Page.Server.MapPath("ShowApplications.EmploymentHistoryPDFButton.report");

        report.Title = "EmploymentHistory";
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmployerName}", ReportTools.Shared.ReportEnum.Align.Left, 28);
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmployerLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30);
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DateStarted}", ReportTools.Shared.ReportEnum.Align.Left, 20);
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DateLeft}", ReportTools.Shared.ReportEnum.Align.Left, 20);
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobTitle}", ReportTools.Shared.ReportEnum.Align.Left, 28);

        // Set the Page numbers and report size.
        int pageSize = 5000;
        int pageIndex = 0;
        report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
        report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

        // Get a list of columns used to set up the OrderBy clause.
        System.Collections.ArrayList _ignored = JobApplication.Business.BaseEmploymentHistoryTable.GetColumnList();

        // Create the WHERE and ORDER BY clauses.
        WhereClause wc = null;
        wc = this.CreateWhereClause();
        OrderBy orderBy = this.CreateOrderBy();

        //Set the Pagination properties to start at the beginning
        int currentPageIndex = 0;
        // Records are fetched in batches of 5000 with currentPageIndex as the batch number, while
        // pageIndex counts records written. Example: 12000 records give batches of 5000, 5000 and
        // 2000, after which pageIndex 12000 ends the loop.
        int originalRecordCount = JobApplication.Business.BaseEmploymentHistoryTable.GetRecordCount(wc);
        int recordCount = originalRecordCount;
        EmploymentHistoryRecord[] recordList= null;
        do
        {
          recordList = JobApplication.Business.BaseEmploymentHistoryTable.GetRecords(wc, orderBy, currentPageIndex, pageSize);

          // The query could have returned ZERO records if the DataSource was changed on the UI page directly
          // in the DataSource properties.  This change would have been post query.
          if (recordList != null && recordList.Length > 0 && wc.RunQuery)
          {
            foreach (EmploymentHistoryRecord rec in recordList)
            {
              report.AddData("${EmployerName}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName), ReportTools.Shared.ReportEnum.Align.Left, 100);
              report.AddData("${EmployerLocation}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
              report.AddData("${DateStarted}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted), ReportTools.Shared.ReportEnum.Align.Left, 100);
              report.AddData("${DateLeft}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft), ReportTools.Shared.ReportEnum.Align.Left, 100);
              report.AddData("${JobTitle}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle), ReportTools.Shared.ReportEnum.Align.Left, 100);

              report.WriteRow();
            }
            currentPageIndex++;
            pageIndex += recordList.Length;
          }
        }
        while (recordList != null && recordList.Length > 0 && pageIndex < recordCount && wc.RunQuery);
        // The report is closed before its bytes are read and sent as "EmploymentHistory.pdf".
        report.Close();
        NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);

        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        // Sets ResetData on the application record and both table controls found on the page. For
        // the two tables it also drops pending deletions, so hidden rows return and unsaved new
        // rows are dropped on reload.
        ApplicationsRecordControl ctl1 = (ApplicationsRecordControl)this.Page.FindControlRecursively("ApplicationsRecordControl");
        ctl1.ResetData = true;
        EducationTableControl ctl2 = (EducationTableControl)this.Page.FindControlRecursively("EducationTableControl");
        ctl2.ResetData = true;
        ctl2.RemoveFromSession(ctl2, "DeletedRecordIds");
        ctl2.DeletedRecordIds = null;
        EmploymentHistoryTableControl ctl3 = (EmploymentHistoryTableControl)this.Page.FindControlRecursively("EmploymentHistoryTableControl");
        ctl3.ResetData = true;
        ctl3.RemoveFromSession(ctl3, "DeletedRecordIds");
        ctl3.DeletedRecordIds = null;
      }
      catch (Exception ex)
      {
        // A missing control makes the cast or member access throw; the catch turns that into an
        // alert.
        Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
      // Restores the sort from session, or the default when none is stored. Unlike ResetControl,
      // PageIndex is left unchanged.
      this.CurrentSortOrder.Reset();
        if (this.InSession(this, "Order_By"))
          this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
        else
          this.CurrentSortOrder = new OrderBy(true, true);
      this.DataChanged = true;
      
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
  
    // To customize, override this method in ApplicationsEmploymentHistoryTableControl.
    public virtual void EmploymentHistoryWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();

        // Builds the Word document with the same columns, batching and loop as the PDF handler,
        // then calls save() and sends "EmploymentHistory.doc".
        ReportTools.ReportCreator.WordReport report= new ReportTools.ReportCreator.WordReport();
        report.SpecificReportFileName = Page.Server.MapPath("ShowApplications.EmploymentHistoryWordButton.word");

        report.Title = "EmploymentHistory";
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmployerName}", ReportTools.Shared.ReportEnum.Align.Left, 28);
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmployerLocation}", ReportTools.Shared.ReportEnum.Align.Left, 30);
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DateStarted}", ReportTools.Shared.ReportEnum.Align.Left, 20);
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DateLeft}", ReportTools.Shared.ReportEnum.Align.Left, 20);
        report.AddColumn(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobTitle}", ReportTools.Shared.ReportEnum.Align.Left, 28);

        WhereClause wc = null;
        wc = this.CreateWhereClause();
        OrderBy orderBy = this.CreateOrderBy();
        int pageSize = 5000;
        int pageIndex = 0;
        int currentPageIndex = 0;
        int recordCount = JobApplication.Business.BaseEmploymentHistoryTable.GetRecordCount(wc);

        report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
        report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

        // Get a list of columns used to set up the OrderBy clause.
        System.Collections.ArrayList _ignored = JobApplication.Business.BaseEmploymentHistoryTable.GetColumnList();

        EmploymentHistoryRecord[] recordList= null;
        do
        {
          recordList = JobApplication.Business.BaseEmploymentHistoryTable.GetRecords(wc, orderBy, currentPageIndex, pageSize);

          // The query could have returned ZERO records if the DataSource was changed on the UI page directly
          // in the DataSource properties.  This change would have been post query.
          if (recordList != null && recordList.Length > 0 && wc.RunQuery)
          {
            foreach (EmploymentHistoryRecord rec in recordList)
            {
              report.AddData("${EmployerName}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.EmployerName), ReportTools.Shared.ReportEnum.Align.Left, 100);
              report.AddData("${EmployerLocation}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.EmployerLocation), ReportTools.Shared.ReportEnum.Align.Left, 100);
              report.AddData("${DateStarted}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.DateStarted), ReportTools.Shared.ReportEnum.Align.Left, 100);
              report.AddData("${DateLeft}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.DateLeft), ReportTools.Shared.ReportEnum.Align.Left, 100);
              report.AddData("${JobTitle}", rec.Format(JobApplication.Business.BaseEmploymentHistoryTable.JobTitle), ReportTools.Shared.ReportEnum.Align.Left, 100);

              report.WriteRow();
            }

            currentPageIndex++;
            pageIndex += recordList.Length;
          }
        }
        while (recordList != null && recordList.Length > 0 && pageIndex < recordCount && wc.RunQuery);
        report.save();

        NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }

    #endregion

    #region Paging and Sorting properties

  
    /// <summary>
    /// Rows per page. TotalRecords recomputes TotalPages only while this is above 0.
    /// </summary>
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
    private int _PageSize;
  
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
    private int _PageIndex;
  
    /// <summary>
    /// Setting this recomputes TotalPages as the ceiling of records divided by PageSize. Example: 0
    /// records give 0 pages, 10 give 1, 11 give 2 with PageSize 10.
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
    private int _TotalRecords;
  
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
    private int _TotalPages;
  
    /// <summary>
    /// Set by the last-page button; LoadData reads it to jump to TotalPages-1.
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
    private bool _DisplayLastPage;

    #endregion Paging and Sorting properties

    #region Properties
  
    /// <summary>
    /// Set by handlers to ask PreRender to load and bind again.
    /// </summary>
    private bool _DataChanged = false;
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
    /// Asks PreRender to reload as well, and also makes AddNewRecords drop unsaved new rows.
    /// </summary>
    private bool _ResetData = false;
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
    /// Number of blank rows to add at the front on the next LoadData; AddNewRecords sets it back to
    /// 0.
    /// </summary>
    private int _AddNewRecord = 0;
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
    /// Holds the sort that CreateOrderBy returns and the sort-label handlers change; it is stored
    /// in ViewState and session as XML.
    /// </summary>
    private BaseClasses.Data.OrderBy _CurrentSortOrder = null;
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
    
    /// <summary>
    /// Records for the current page plus any new rows in front; DataBind gives them to the rows by
    /// position.
    /// </summary>
    private JobApplication.Business.EmploymentHistoryRecord[] _DataSource = null;
    public JobApplication.Business.EmploymentHistoryRecord[] DataSource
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
  
    #region Helper Functions

    #region Getter Methods

    /// <summary>
    /// Each getter searches the control tree by ID on every access. It yields null when no control
    /// has that ID, and the cast throws when the control found has another type.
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

    public ImageButton EmploymentHistoryDeleteButton
    {
      get
      {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryDeleteButton")));
      }
    }

    public ImageButton EmploymentHistoryExportCSVButton
    {
      get
      {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportCSVButton")));
      }
    }

    public ImageButton EmploymentHistoryExportExcelButton
    {
      get
      {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryExportExcelButton")));
      }
    }

    public ImageButton EmploymentHistoryImportButton
    {
      get
      {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryImportButton")));
      }
    }

    
    /// <summary>
    /// The pager is reached through the IPagination interface, so any control that implements it
    /// can fill this role.
    /// </summary>
    public IPagination EmploymentHistoryPagination
    {
      get
      {
        return ((IPagination)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPagination")));
      }
    }

    public ImageButton EmploymentHistoryPDFButton
    {
      get
      {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPDFButton")));
      }
    }

    public ImageButton EmploymentHistoryRefreshButton
    {
      get
      {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryRefreshButton")));
      }
    }

    public ImageButton EmploymentHistoryResetButton
    {
      get
      {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryResetButton")));
      }
    }

    public CheckBox EmploymentHistoryToggleAll
    {
      get
      {
        return ((CheckBox)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryToggleAll")));
      }
    }

    public ImageButton EmploymentHistoryWordButton
    {
      get
      {
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryWordButton")));
      }
    }

    public LinkButton JobTitleLabel
    {
      get
      {
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "JobTitleLabel")));
      }
    }

    public Literal TotalWorkExperienceLabel
    {
      get
      {
        return ((Literal)(MiscUtils.FindControlRecursively(this, "TotalWorkExperienceLabel")));
      }
    }

    public Label WorkExperienceLabel
    {
      get
      {
        return ((Label)(MiscUtils.FindControlRecursively(this, "WorkExperienceLabel")));
      }
    }
    public Literal TotalWorkExperience
    {
      get
      {
        return ((Literal)(MiscUtils.FindControlRecursively(this, "TotalWorkExperience")));
      }
    }
    #endregion

    #region Helper methods

    /// <summary>
    /// Hands URL expression evaluation to the page with this control as the context.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      // URLs without parameters for this control come back unchanged. Otherwise the first checked
      // row's record is used, and a URL containing "{" with no checked row throws the localized
      // no-selection error.
      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
      if (needToProcess)
      {
        EmploymentHistoryTableControlRow recCtl = this.GetSelectedRecordControl();
        if (recCtl == null && url.IndexOf("{") >= 0)
        {
           // The url contains parameters but no record is selected.
           throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
        EmploymentHistoryRecord rec = null;
        if (recCtl != null)
        {
          rec = recCtl.GetRecord();
        }

        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
      }
      return url;
    }

    /// <summary>
    /// Zero-based position of the first checked row among all rows, or -1 when none is checked.
    /// </summary>
    public virtual int GetSelectedRecordIndex()
    {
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

    /// <summary>
    /// Only the first checked row is returned when several are checked; null when none is.
    /// </summary>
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

    public virtual EmploymentHistoryTableControlRow[] GetSelectedRecordControls()
    {
      System.Collections.ArrayList selectedList = new System.Collections.ArrayList(25);
      foreach (EmploymentHistoryTableControlRow recControl in GetRecordControls())
      {
        if (recControl.EmploymentHistoryRecordRowSelection.Checked)
        {
          selectedList.Add(recControl);
        }
      }
      // The type name is not assembly-qualified, so Type.GetType resolves it only from the calling
      // assembly or mscorlib.
      return (EmploymentHistoryTableControlRow[])selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowApplications.EmploymentHistoryTableControlRow"));
    }
    
    /// <summary>
    /// With deferDeletion true, checked rows are hidden, unchecked and listed for SaveData, and new
    /// rows are only hidden. With false they are deleted now. No checked row throws the localized
    /// no-selection error.
    /// </summary>
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
      EmploymentHistoryTableControlRow[] recList = this.GetSelectedRecordControls();
      if (recList.Length == 0)
      {
        // Localized Text: Err:NoRecSelected
        // Please select a record.
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }

      foreach (EmploymentHistoryTableControlRow recCtl in recList)
      {
        if (deferDeletion)
        {
          if (!recCtl.IsNewRecord)
          {
            this.AddToDeletedRecordIds(recCtl);
          }

          recCtl.Visible = false;

          recCtl.EmploymentHistoryRecordRowSelection.Checked = false;
        }
        else
        {
          recCtl.Delete();
          // Setting the following fields to true will cause a fetch
          // of the data in the next PostBack.

          this.DataChanged = true;
          this.ResetData = true;
        }
      }
    }

    /// <summary>
    /// Returns the row control of each repeater item in display order, or null when the repeater is
    /// absent.
    /// </summary>
    public EmploymentHistoryTableControlRow[] GetRecordControls()
    {
      System.Collections.ArrayList recList = new System.Collections.ArrayList();
      Repeater rep = (Repeater)this.FindControl("EmploymentHistoryTableControlRepeater");
      if (rep == null)
      {
        return null;
      }
      foreach (RepeaterItem repItem in rep.Items)
      {
        EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
        recList.Add(recControl);
      }
      
      return (EmploymentHistoryTableControlRow[])recList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowApplications.EmploymentHistoryTableControlRow"));
    }


    #endregion

    /// <summary>
    /// Hides base.Page with a cast to BaseApplicationPage so this control can call members such as
    /// GetResourceValue and the transaction methods.
    /// </summary>
    public BaseApplicationPage Page
    {
      get
      {
        return ((BaseApplicationPage)base.Page);
      }
    }

    #endregion

}
  
}
