/*
 * Shows a paged, sortable and editable grid of education records that belong to the application
 * record found elsewhere on the page. Control_Init restores sort order, page size and page index
 * from session, and view state overrides them on postback. Load wires the buttons, whose handlers
 * mostly just set flags such as DataChanged, AddNewRecord, DisplayLastPage or PageIndex.
 * Control_PreRender then reloads inside a database transaction by calling LoadData and then
 * DataBind. LoadData builds the filter from the master record, counts and clamps pages, fetches
 * one page and puts unsaved or blank rows in front. Deletions are deferred through the
 * DeletedRecordIds string, which hides rows at bind time and drives SaveData.
 */
namespace JobApplication.UI.Controls.AddApplications
{
#region Using directives

using System;
using System.Collections;
using System.Web;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Data;
using JobApplication.Business;

using Utils = BaseClasses.Utils;
using JobApplication.UI;
using System.Collections.Generic;

#endregion

/// <summary>
/// BaseEducationTableControl provides the base functionality
/// for the "EducationTableControl" custom control class.
/// </summary>
/// 
public class BaseEducationTableControl : JobApplication.UI.BaseApplicationTableControl
{
        #region Class Members
  
  /// <summary>
  /// Backing store for the ParentSelectedKeyValue property.
  /// </summary>
  private string parentSelectedKeyValue;
  
  
  /// <summary>
  /// Comma-joined list of bracketed row ids, for example "[12],[5]". AddToDeletedRecordIds builds
  /// it and InDeletedRecordIds searches it. It round-trips through view state and session, and
  /// SaveData clears it after deleting.
  /// </summary>
  protected string _DeletedRecordIds;
  
  /// <summary>
  /// Rows per page, used for the record query and to derive TotalPages.
  /// </summary>
  protected int _PageSize;
  /// <summary>
  /// Zero-based index of the page shown. LoadData clamps it into the range 0 to TotalPages - 1.
  /// </summary>
  protected int _PageIndex;
  /// <summary>
  /// Set through TotalRecords, whose setter also recomputes TotalPages.
  /// </summary>
  protected int _TotalRecords;
  /// <summary>
  /// Derived page count. It is 0 when no records match.
  /// </summary>
  protected int _TotalPages;
  /// <summary>
  /// Set by the last-page button. LoadData then jumps to TotalPages - 1 once the count is known.
  /// </summary>
  protected bool _DisplayLastPage = false;

  /// <summary>
  /// Raised by handlers to request a reload and rebind in Control_PreRender.
  /// </summary>
  protected bool _DataChanged = false;
  /// <summary>
  /// Raised after saving or an immediate delete. It makes AddNewRecords skip copying unsaved new
  /// rows from the grid, so the reload shows database contents only.
  /// </summary>
  protected bool _ResetData = false;

  /// <summary>
  /// Per-row preserved UI state, kept index-aligned with DataSource. DataBind hands entry i to row
  /// i as PreviousUIData.
  /// </summary>
  protected List<System.Collections.Hashtable> _UIData = new List<System.Collections.Hashtable>();
  
  /// <summary>
  /// Number of blank rows to place in front on the next LoadData. The Add button sets it to 1 and
  /// AddNewRecords sets it back to 0.
  /// </summary>
  protected int _AddNewRecord = 0;
  
  /// <summary>
  /// Current sort, persisted as XML in view state under "EducationTableControl_OrderBy" and in
  /// session under "Order_By".
  /// </summary>
  protected OrderBy _CurrentSortOrder = null;

  /// <summary>
  /// Rows to bind: the current page plus any prepended new records. It stays null until LoadData
  /// runs, and DataBind does nothing while it is null.
  /// </summary>
  protected EducationRecord[] _DataSource = null;

        #endregion
  
          
#region Constructor

  /// <summary>
  /// Hooks the ASP.NET lifecycle. Init restores state, Load wires events, and PreRender reloads and
  /// binds after postback events have set their flags.
  /// </summary>
  public BaseEducationTableControl()
  {
    this.Init += new EventHandler(Control_Init);
    this.Load += new EventHandler(Control_Load);
    this.PreRender += new EventHandler(Control_PreRender);
  }
#endregion

#region Event Handlers

  /// <summary>
  /// The session values read here apply to this request only, because they are removed at the end.
  /// On postback, LoadViewState runs after Init and replaces them with view state values. A missing
  /// Page_Size gives 10 and a missing Page_Index gives 0.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    
    // Read the sorting expression from Session.
    if (this.InSession(this, "Order_By"))
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    else
        this.CurrentSortOrder = new OrderBy(true, true);

    // Set the Page Size from the session.
    this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));

    // Set the Page Index from the session.
    this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

    // Removes the keys just read so that a later request does not reapply stale sort or paging.
    this.ClearControlsFromSession();
  }

  /// <summary>
  /// Handlers are attached again on every request because ASP.NET does not persist event wiring.
  /// They must be attached before postback events are raised, which happens after Load.
  /// </summary>
  protected virtual void Control_Load(object sender, System.EventArgs e)
  {
    // Stores the page path under "AppRelativeVirtualPath". The search overload of
    // CreateWhereClause reads it back.
    SaveControlsToSession_Ajax();

    // Show confirmation message on Click
    this.EducationDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

    // 
    // Register the event handlers.
    // 

          this.EducationPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.EducationPagination_FirstPage_Click);
          this.EducationPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.EducationPagination_LastPage_Click);
          this.EducationPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.EducationPagination_NextPage_Click);
          this.EducationPagination.PageSizeButton.Click += new System.EventHandler(this.EducationPagination_PageSizeButton_Click);
          this.EducationPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.EducationPagination_PreviousPage_Click);
          // Each column header link sorts by its column. See the *_Click handlers further down for
          // the toggle rule.
          this.AttendedFromLabel.Click += new System.EventHandler(this.AttendedFromLabel_Click);
          this.AttendedToLabel.Click += new System.EventHandler(this.AttendedToLabel_Click);
          this.CreditHoursCompletedLabel.Click += new System.EventHandler(this.CreditHoursCompletedLabel_Click);
          this.GraduateLabel.Click += new System.EventHandler(this.GraduateLabel_Click);
          this.MajorLabel.Click += new System.EventHandler(this.MajorLabel_Click);
          this.MinorLabel.Click += new System.EventHandler(this.MinorLabel_Click);
          this.SchoolLocationLabel1.Click += new System.EventHandler(this.SchoolLocationLabel1_Click);
          this.SchoolNameLabel1.Click += new System.EventHandler(this.SchoolNameLabel1_Click);
          // Add only requests a blank row, Delete hides the checked rows pending SaveData, and
          // Reset restores the sort order.
          this.EducationAddButton.Click += new System.Web.UI.ImageClickEventHandler(this.EducationAddButton_Click);
          this.EducationDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.EducationDeleteButton_Click);
          this.EducationResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.EducationResetButton_Click);
          
  }

#endregion

#region Data Handling Functions

  /// <summary>
  /// Fills DataSource for the current request. The three branches are: no master record, no records
  /// at all, and new rows being added, which rebuilds from the rows already on screen instead of
  /// requerying. Every path ends in AddNewRecords, so requested blank rows appear even when the
  /// query is skipped.
  /// </summary>
  public virtual void LoadData()
  {
    try
    {
      // Load Data for Education Table Control
      WhereClause wc = this.CreateWhereClause();

      // RunQuery false means CreateWhereClause found no application record. The query is skipped,
      // the grid starts empty, and only new rows are shown.
      if (wc != null && wc.RunQuery == false)
      {
        // Initialize an empty array of records
        ArrayList alist = new ArrayList(0);
        Type recType = typeof(EducationRecord);
        this.DataSource = (EducationRecord[])(alist.ToArray(recType));

        this.AddNewRecords();

        return;
      }

      OrderBy orderBy = this.CreateOrderBy();

      // The version of GetPageSize here leaves PageSize unchanged. PageSize must be final before
      // TotalRecords is assigned, because that setter divides by it to get TotalPages.
      this.GetPageSize();
          
      // Get the total number of records to be displayed.
      this.TotalRecords = EducationTable.GetRecordCount(wc);

      // Set PageIndex.
      if (this.TotalPages <= 0 || this.PageIndex < 0)
      {
        // With no pages, or a negative index, paging falls back to the first page.
        this.PageIndex = 0;
      }
      else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
      {
        // For example, 23 records at 10 per page give 3 pages. A requested index of 5, or the
        // last-page flag, becomes 2.
        this.PageIndex = this.TotalPages - 1;
      }

      // With nothing found, an empty array still lets new rows be prepended and bound.
      if (this.TotalRecords <= 0)
      { // No records were found
        // Initialize an empty array of records
        ArrayList alist = new ArrayList(0);
        Type recType = typeof(EducationRecord);
        this.DataSource = (EducationRecord[])(alist.ToArray(recType));
      }
      else if (this.AddNewRecord > 0)
      {
        // Re-loading the "old" values when new records are added.
        ArrayList recordList = new ArrayList(0);
        // When rows are being added, the saved rows are not requeried. Each row's current edits
        // are read through GetUIData and kept with PreservedUIData, so typed values survive the
        // rebind. New rows are skipped here because AddNewRecords collects them itself.
        foreach (EducationTableControlRow recCtl in this.GetRecordControls())
        {
          if (!recCtl.IsNewRecord)
          {
            recCtl.DataSource = recCtl.GetRecord();
            recCtl.GetUIData();
            recordList.Add(recCtl.DataSource);
            this.UIData.Add(recCtl.PreservedUIData());
          }
        }
        Type recType = typeof(EducationRecord);
        
        this.DataSource = (EducationRecord[])(recordList.ToArray(recType));
      }
      else
      {
        
        // Fetches only the rows of the current page, in the current sort order.
        this.DataSource = EducationTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        
      }

      // Puts unsaved and blank rows in front of the fetched ones. The header toggle-all box is
      // unchecked afterwards because the row set has changed.
      this.AddNewRecords();

      // Reset the header check box
      this.EducationToggleAll.Checked = false;
      
    }
    catch (Exception ex)
    {
      // The inner exception's message is appended to the outer one.
      string errorMessage = ex.Message;
      if (ex.InnerException != null)
        errorMessage += " InnerException: " + ex.InnerException.Message;
      
      // The rethrown exception keeps the original's InnerException as its inner exception, not the
      // original exception itself.
      throw new Exception(errorMessage, ex.InnerException);
    }
  }

  /// <summary>
  /// Binds the pagination bar, then the repeater, then each row with its record and preserved UI
  /// state. After that it calls the label and formula hooks. Rows listed in DeletedRecordIds are
  /// bound but hidden.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();
    
    // Make sure that the data source has been set.
    if (this.DataSource == null)
    {
      // A null DataSource means LoadData did not run this request, so the rows keep what view
      // state restored.
      return;
    }

    this.BindPaginationControls();

    // Get a reference to the repeater control.
    System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)this.FindControl("EducationTableControlRepeater");
    // Without the repeater there is nothing to bind rows into.
    if(rep == null)
      return;

    // Set the repeater data source and call its DataBind method.
    rep.DataSource = this.DataSource;
    // The repeater creates one item per record. The loop below relies on item i matching
    // DataSource[i].
    rep.DataBind();
    
    // Bind each row
    int index = 0;
    foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
    {
      EducationTableControlRow recCtl = (EducationTableControlRow)repItem.FindControl("EducationTableControlRow");
      recCtl.DataSource = this.DataSource[index];
      // UIData can be shorter than DataSource, for example on a fresh load where it is empty. Only
      // rows that have saved state receive it.
      if (this.UIData.Count > index)
        recCtl.PreviousUIData = UIData[index];
      recCtl.DataBind();
      // Rows are hidden rather than removed, so SaveData can still find them and call Delete on
      // them.
      recCtl.Visible = !this.InDeletedRecordIds(recCtl);
      index++;
    }

    
    // These Set* methods are virtual hooks with empty bodies here, called after every row is
    // bound.
    this.SetAttendedFromLabel();
    this.SetAttendedToLabel();
    this.SetCreditHoursCompletedLabel();
    this.SetGraduateLabel();
    this.SetMajorLabel();
    this.SetMinorLabel();
    this.SetSchoolLocationLabel1();
    this.SetSchoolNameLabel1();

    // Virtual hook for computed controls, called last in DataBind.
    this.SetFormulaControls();

  }

  /// <summary>
  /// Empty in this class. DataBind calls it after the label hooks.
  /// </summary>
  public virtual void SetFormulaControls()
  {
    
    
  }

  /// <summary>
  /// Empty in this class. Control_PreRender calls it first, inside the transaction.
  /// </summary>
  public virtual void RegisterPostback()
  {
    
  }


  /// <summary>
  /// Evaluates the formula against the given record, with this control as calling context. A null
  /// result gives "". When format is non-null the value goes through BaseFormulaUtils.Format;
  /// otherwise ToString is used.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
  {
    FormulaEvaluator evaluator = new FormulaEvaluator();

    // Set the data source and the calling control.
    evaluator.DataSource = dataSourceForEvaluate;
    evaluator.CallingControl = this;

    object result = evaluator.Evaluate(formula);

    if (result == null)
      return "";

    if (format != null)
      return BaseFormulaUtils.Format(result, format);

    return result.ToString();
  }

  /// <summary>
  /// Overload with no record and no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula)
  {
    return EvaluateFormula(formula, null, null);
  }

  /// <summary>
  /// Overload with a record but no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
  {
    return EvaluateFormula(formula, dataSourceForEvaluate, null);
  }

  /// <summary>
  /// Plain get/set over parentSelectedKeyValue.
  /// </summary>
  public string ParentSelectedKeyValue
  {
      set { this.parentSelectedKeyValue = value; }
      get { return this.parentSelectedKeyValue; }
  }

  /// <summary>
  /// Restores the sort order the same way Control_Init does and returns to page 0. It does not set
  /// DataChanged, so it does not by itself trigger a reload in PreRender.
  /// </summary>
  public virtual void ResetControl()
  {
    this.CurrentSortOrder.Reset();
    if (this.InSession(this, "Order_By"))
      this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    else
      this.CurrentSortOrder = new OrderBy(true, true);

      this.PageIndex = 0;
    
    
  }

  /// <summary>
  /// Enables the navigation buttons from PageIndex and TotalPages. With 0 pages and index 0, the
  /// test 0 == -1 is false and would leave Last and Next enabled, which is why those two are
  /// switched off explicitly when TotalPages is 0.
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    // Set Pagination Buttons
    this.EducationPagination.FirstPage.Enabled = !(this.PageIndex == 0);
    this.EducationPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0) 
      this.EducationPagination.LastPage.Enabled = false;
    this.EducationPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (this.TotalPages == 0) 
      this.EducationPagination.NextPage.Enabled = false;
    
    
    this.EducationPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
    
    if (this.TotalPages > 0)
    {
      // Shows a one-based page number, or "0" when there are no pages.
      this.EducationPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    }
    else 
    {
      this.EducationPagination.CurrentPage.Text = "0";
    }
        
    // Echoes size and totals back into the pagination text boxes. The page-size button later reads
    // PageSize and CurrentPage from them.
    this.EducationPagination.PageSize.Text = this.PageSize.ToString();
    this.EducationPagination.TotalItems.Text = this.TotalRecords.ToString();
    this.EducationPagination.TotalPages.Text = this.TotalPages.ToString();
  }

  /// <summary>
  /// Rows in DeletedRecordIds are deleted and visible rows are saved. Hidden new rows match neither
  /// test, so they are dropped without a database call. The flags and resets afterwards make
  /// PreRender reload from the database.
  /// </summary>
  public virtual void SaveData()
  {
    // 
    // saves data into the database, translates values from string to their native format.
    // Override this function to perform custom actions saving data.
    // 
    
    foreach (EducationTableControlRow recCtl in this.GetRecordControls())
    {
      // Delete Mode
      if (this.InDeletedRecordIds(recCtl))
      {
        recCtl.Delete();
      }
      else if (recCtl.Visible)
      {  
        // Update Mode
        recCtl.SaveData();
      }
    }

    // ResetData keeps AddNewRecords from re-adding the just-saved rows as new ones.
    this.DataChanged = true;
    this.ResetData = true;
    foreach (EducationTableControlRow recCtl in this.GetRecordControls())
    {
      // Saved rows stop counting as new, so a later deferred delete records their ids.
      recCtl.IsNewRecord = false;
    }

    // Pending deletions have been carried out, so the list starts empty.
    this.DeletedRecordIds = null;
        
    
  }
  /// <summary>
  /// Returns the CurrentSortOrder instance itself.
  /// </summary>
  public virtual OrderBy CreateOrderBy()
  {
    return this.CurrentSortOrder;
  }
    
  /// <summary>
  /// Filters education rows by ApplicationID equal to ID0 of the record in the page's
  /// ApplicationsRecordControl. It also stores that master key in session for the search overload.
  /// With no such control or record, RunQuery is set to false instead.
  /// </summary>
  public virtual WhereClause CreateWhereClause()
  {
    // Clears any inner filter set on the shared table instance so that it does not narrow this
    // query.
    EducationTable.Instance.InnerFilter = null;

	// Create a new WhereClause instance.
	WhereClause wc = new WhereClause();

    KeyValue masterKeys = new KeyValue();
    // The master record control is searched for anywhere in the page's control tree.
    ApplicationsRecordControl recCtl = BaseClasses.Utils.MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
    if (recCtl!=null && (recCtl.GetRecord() != null))
    {
      wc.iAND(BaseEducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, recCtl.GetRecord().ID0.ToString());
      // The same key goes into a KeyValue that is serialised to XML below.
      masterKeys.AddElement(EducationTable.ApplicationID.InternalName, recCtl.GetRecord().ID0.ToString());
    }
    else
    {
      // Returned without storing the session key. LoadData sees RunQuery false and skips the
      // query.
      wc.RunQuery = false;
      return wc;
    }
    // Read back by CreateWhereClause(searchText, ...) under this key.
    HttpContext.Current.Session["EducationTableControlWhereClause"] = masterKeys.ToXmlString();
		return wc;
  }

  /// <summary>
  /// Rebuilds the ApplicationID filter from the master key XML that the other overload stored in
  /// session. When the value is missing, is not a key, or lacks ApplicationID, wc is returned with
  /// no condition added.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    EducationTable.Instance.InnerFilter = null;

  	// Create a new WhereClause instance.
    WhereClause wc = new WhereClause();

    string rcId = (string) HttpContext.Current.Session["AppRelativeVirtualPath"];
      
    string recordControl1_ctl08_MasterKeys = HttpContext.Current.Session["EducationTableControlWhereClause"] as string;
    if (recordControl1_ctl08_MasterKeys != null)
    {
      // Only parses the value when KeyValue recognises it as a serialised key.
      if (BaseClasses.Data.KeyValue.IsXmlKey(recordControl1_ctl08_MasterKeys))
      {
        BaseClasses.Data.KeyValue recordControl1_ctl08_MasterKeysKeys = BaseClasses.Data.KeyValue.XmlToKey(recordControl1_ctl08_MasterKeys);
        if (recordControl1_ctl08_MasterKeysKeys != null && recordControl1_ctl08_MasterKeysKeys.ContainsColumn(EducationTable.ApplicationID))
        {
          // Adds the same equality filter that the parameterless overload adds.
          wc.iAND(BaseEducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, recordControl1_ctl08_MasterKeysKeys.GetColumnValue(EducationTable.ApplicationID).ToString());
        }
      }
    }

    return wc;
  }

	/// <summary>
	/// This function is responsible for formating the contents of a suggestion in a autotype ahead
	/// control when rows have more than one column
	/// </summary>	
	/// <returns>Returns true if a suggestion was added to the result list</returns>
	public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, 
			string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
	{	    
		// if the search string was found in the suggestion
    int startLoc = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
		// strItem receives the display text from whichever display mode applies. bItemAdded is the
		// return value. The line above found the prefix by comparing upper-cased strings in the
		// current culture, giving -1 when the prefix is absent.
		string strItem = null;
		bool useItem = false;
		bool bItemAdded = false;
    // In words-starting mode with the prefix not at index 0, AutoTypeAheadWordSeparators is used
    // as a regex fragment in front of the escaped prefix. Example: separators "[ ,]", prefix
    // "sci", item "Computer Science". IndexOf gives 9, the regex matches " Sci" at 8, so startLoc
    // becomes 8 and useItem becomes true.
    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") 
     && startLoc != 0)
		{
			// do a regular expression search to see if a word starts with the prefix text
			System.Text.RegularExpressions.Regex sepRegex = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			if (sepRegex.IsMatch(resultItem))
			{
				startLoc = sepRegex.Match(resultItem).Index;
				useItem = true;
			}
			// if there is a space at the index, then this is not the first word in the sentence	
			if (resultItem[startLoc].ToString() != " ")
			{
				sepRegex = new System.Text.RegularExpressions.Regex(@"\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					  if (sepRegex.IsMatch(resultItem))
					  {
						  startLoc = sepRegex.Match(resultItem).Index;
						  useItem = true;
					  }
			}
		}
		// if the default setting for startLoc is still good, or 
		// this is a special search method and a valid startLocc was found
		if (startLoc == 0 || useItem == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
		{
			// The item is used when the prefix starts it, a word start was found, or the mode is
			// anywhereinstring. The display mode then decides how it is trimmed to columnLength.
			if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
			{
				// extract the info to display
				System.Text.RegularExpressions.Regex matchWord = new System.Text.RegularExpressions.Regex(@"\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				// In anywhereinstring mode, the display start moves back to the start of the word
				// containing the prefix. Example: "Applied Mathematics" with prefix "them" has
				// IndexOf 11, and "\S*them" matches at 8.
				if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && matchWord.IsMatch(resultItem))
				{
					startLoc = matchWord.Match(resultItem).Index;
					useItem = true;
				}
				// if the rest of the string will fit in the column, 
				// just copy everything that follows the startLoc
				if ((resultItem.Length - startLoc) <= columnLength )
				{
					// if no text will be cut off
					if (startLoc == 0)
					{
						// The rest fits in the column. From index 0 the item is shown whole;
						// otherwise it is shown from startLoc with a leading "...".
						strItem = resultItem;
					}
					else
					{
						// if the string was cut off
						strItem = "..." + resultItem.Substring(startLoc, (resultItem.Length - startLoc));
					}
				}
				else
				{
					// if no text will be cut off
					if (startLoc == 0)
					{
						// The rest does not fit. From index 0, the first columnLength - 3
						// characters plus "..." are shown: with columnLength 20, that is 17
						// characters + 3. From a later start, columnLength - 6 characters are
						// shown between two ellipses.
						strItem = resultItem.Substring(startLoc, columnLength - 3) + "...";
					}
					else
					{
						// if the string was cut off
						strItem = "..." + resultItem.Substring(startLoc, columnLength - 6) + "...";
					}
				}

			}
			else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
			{
				// extract the info to display
				int halfColumn = columnLength / 2;

				// In middle mode, items no longer than the column are shown unchanged. halfColumn
				// on the line above is columnLength / 2 by integer division.
				if (resultItem.Length <= columnLength)
				{
					strItem = resultItem;
				}
				// if the string is long enough that needs to be shorten
				else
				{
					// if the search string is at the end
					if ((startLoc + prefixText.Length) == columnLength)
					{
						// When the prefix ends exactly at the column edge (startLoc 16, prefix
						// length 4, columnLength 20), the first 20 characters are shown with a
						// trailing "...".
						strItem = resultItem.Substring(0, columnLength) + "...";
					}
					// if the search string is near the end of the string
					else if ((resultItem.Length - startLoc) < halfColumn)
					{
						// When less than half a column remains after the match, the last
						// columnLength characters are shown. Example: length 50, column 20,
						// startLoc 42: 8 < 10, so Substring(30, 20).
						strItem = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
					}
					// if the search string is near the beginning
					else if (startLoc <= halfColumn)
					{
						// A match within the first half column keeps the item's start.
						strItem = resultItem.Substring(0, columnLength) + "...";
					}
					else
					{
						// Otherwise the window starts halfColumn before the match. Example:
						// startLoc 25, column 20: characters 15 to 34, with ellipses on both
						// sides.
						strItem = "..." + resultItem.Substring(startLoc - halfColumn, columnLength) + "...";
					}
				}
			}
			else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
			{
				// extract the info to display
				// look for the next space after the search text
System.Text.RegularExpressions.Regex matchWord = new System.Text.RegularExpressions.Regex(@"\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				// if there is text following the prefix 
				int matchEnd = resultItem.IndexOf(prefixText, Math.Max(startLoc, 0), StringComparison.CurrentCultureIgnoreCase);
				// matchEnd is the index just past the prefix, searched from startLoc. When no
				// match is found it becomes startLoc + 1. Example: "Bachelor of Arts in History"
				// with prefix "arts" found at 12 gives matchEnd 16.
				matchEnd = (matchEnd < 0) ? startLoc + 1 : matchEnd + prefixText.Length;
				// The first whitespace at or after matchEnd marks where the display ends. In the
				// example, that is the space at 16.
				if (matchWord.IsMatch(resultItem, matchEnd))
				{
					startLoc = matchWord.Match(resultItem, matchEnd).Index;
				}
				// if the prefix is the last text in the record
				else
				{
					// With no whitespace after the prefix, the display runs to the end of the
					// item.
					startLoc = resultItem.Length;
				}
				// if startLoc ended up 
				if (startLoc > resultItem.Length)
				{
					// Keeps the end point inside the string for the Substring calls below.
					startLoc = resultItem.Length;
				}
				// if the end of the string is close to the beginning
				if (startLoc <= columnLength)
				{
					// if the end of the string is the end of the sentece
					if (startLoc == resultItem.Length)
					{
						// When the end point lies within the column, text from index 0 is shown.
						// "..." is added when more text follows, for example "Bachelor of
						// Arts...".
						strItem = resultItem.Substring(0, startLoc);
					}
					else
					{
						strItem = resultItem.Substring(0, startLoc) + "...";
					}
				}
				else
				{
					// if the end of the string is the end of the sentece
					if (startLoc == resultItem.Length)
					{
						// When the end point is beyond the column, the columnLength - 3 characters
						// ending there are shown after "...". When text also follows, columnLength
						// - 6 characters are shown between two ellipses.
						strItem = "..." + resultItem.Substring((startLoc - (columnLength - 3)), (columnLength - 3));
					}
					else
					{
						strItem = "..." + resultItem.Substring((startLoc - (columnLength - 6)), (columnLength - 6)) + "...";
					}
				}
			}
			// we must eliminate the space therefore the actual start of the prefix 
			// after the string is formatted
			startLoc = strItem.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
			// see if there is a carrageReturn after the search string and cut it from the display if there is
			System.Text.RegularExpressions.Regex cR = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			// The line above locates the prefix again inside the trimmed text, because the
			// ellipses shift positions. Anything from the first line break after the prefix is
			// then cut. Example: "History\nMinor: Art" becomes "History".
			int carrageReturn = -1;

			// The search for a line break starts at the prefix, so earlier breaks are handled by
			// the backward pass below.
			if (cR.IsMatch(strItem, startLoc))
			{
				carrageReturn = cR.Match(strItem, startLoc).Index;
			}
			if (carrageReturn > -1)
			{
				// A trailing ellipsis is kept after cutting.
				if (strItem.EndsWith("..."))
				{
					strItem = strItem.Substring(0,carrageReturn) + "...";
				}
				else
				{
					strItem = strItem.Substring(0,carrageReturn);
				}
			}
			// see if there is a carrageReturn before the search string and cut it from the display if there is
			System.Text.RegularExpressions.Regex cRBackwards = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
			// The right-to-left regex finds the last line break before the prefix. The text up to
			// and including it is dropped, using the match length so that "\r\n" counts as 2.
			// Example: "Notes\r\nHistory" with the prefix at 7 has its break at 5 and becomes
			// "History".
			int carrageReturnBackwards = -1;
			if (cRBackwards.IsMatch(strItem, startLoc))
			{
				carrageReturnBackwards = cRBackwards.Match(strItem, startLoc).Index;
			}

			if (carrageReturnBackwards > -1)
			{
				// A leading ellipsis is put back in front of the remaining line.
				if (strItem.StartsWith("..."))
				{	strItem = "..." + strItem.Substring(carrageReturnBackwards + cRBackwards.Match(strItem, startLoc).Length);
				}
				else
				{	strItem = strItem.Substring(carrageReturnBackwards + cRBackwards.Match(strItem, startLoc).Length);
				}
			}
			// if the suggestion is not null and the suggestion is not already in the list
			if(strItem != null && !resultList.Contains("\"" + strItem + "\""))
			{
				// Suggestions are stored in double quotes, and the duplicate check uses the quoted
				// form. The same display text produced by two records is therefore listed once.
				resultList.Add("\"" + strItem + "\"");
				bItemAdded = true;
			}
		}
		// True only when this call added a new entry to resultList.
		return bItemAdded;
	}

  /// <summary>
  /// The body only tests the pagination text length and changes nothing. Overrides can read a page
  /// size here before LoadData computes totals.
  /// </summary>
  protected virtual void GetPageSize()
  {
    if (this.EducationPagination.PageSize.Text.Length > 0)
    {
    }
  }
  
  /// <summary>
  /// Unless ResetData is set, rebuilds a record from every visible new row still in the grid. It
  /// then adds AddNewRecord blank records, and puts them all in front of DataSource with matching
  /// UIData entries. Example: unsaved rows N1 and N2 with AddNewRecord 1 give [blank, N1, N2, page
  /// rows...].
  /// </summary>
  protected virtual void AddNewRecords()
  {
    ArrayList newRecordList = new ArrayList();
    List<System.Collections.Hashtable> UIDataList = new List<System.Collections.Hashtable>();

    // Loop through all the record controls and if the record control
    // is new and visible then get the record from the record control
    // and add it to the list
    if (!this.ResetData)
    {
      //Identify and loop through each Table Control row.
      global::System.Web.UI.WebControls.Repeater tableControlRepeater = (global::System.Web.UI.WebControls.Repeater)this.FindControl("EducationTableControlRepeater");
      // With no repeater this returns before the blank rows are added, leaving AddNewRecord
      // unchanged.
      if (tableControlRepeater == null)
      {
          return;
      }
      
      EducationTableControlRow recControl;
      EducationRecord rec;


      foreach (System.Web.UI.WebControls.RepeaterItem repItem in tableControlRepeater.Items)
      {
        recControl = (EducationTableControlRow)repItem.FindControl("EducationTableControlRow");

        // If the record is new and visible
        if (recControl.Visible && recControl.IsNewRecord)
        {
          
          // Only visible new rows are collected. A new row hidden by a deferred delete never
          // received an id, so leaving it out here is what removes it.
          rec = new EducationRecord();
          
          
          // Empty boxes are skipped, so the field is left unset instead of being parsed from "".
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
          
          // UI state is collected in the same order as the records to keep UIData aligned with
          // DataSource.
          UIDataList.Add(recControl.PreservedUIData());
          
          newRecordList.Add(rec);
        }        
      }
    }

    // Add any new record to the list.
    for (int count = 1; count <= this.AddNewRecord; count++)
    {

      // Each blank record goes in at index 0, ahead of the collected unsaved rows.
      newRecordList.Insert(0, new EducationRecord());
      UIDataList.Insert(0, new System.Collections.Hashtable());
    }
    // Reset so each Add request gives exactly one batch of blank rows.
    this.AddNewRecord = 0;

    // Finally , Add any new records to the DataSource.
    if (newRecordList.Count > 0)
    {
      // Get the "old" records from the datasource
      ArrayList finalList = new ArrayList(this.DataSource);

      // Add the newly created records to the old record list.
      finalList.InsertRange(0, newRecordList);

      // Convert the list into an array and 
      // set the array as the datasource for the Data Grid control.
      Type recType = typeof(EducationRecord);
      // The ArrayList constructor rejects null, and LoadData always assigns DataSource before
      // calling here. New records are placed first so they render at the top of the grid.
      this.DataSource = (EducationRecord[])(finalList.ToArray(recType));
    }

    // Puts the UI state entries in front in the same way, keeping index i of UIData matched to
    // DataSource.
    if (UIDataList.Count > 0)
      UIData.InsertRange(0, UIDataList);


  }

#endregion

      #region "Helper Properties"

        /// <summary>
        /// Per-row UI state list. See _UIData.
        /// </summary>
        public List<System.Collections.Hashtable> UIData
        {
            get { return this._UIData; }
            set { this._UIData = value; }
        }

        /// <summary>
        /// Rows per page, restored from session or view state.
        /// </summary>
        public int PageSize
        {
            get { return this._PageSize; }
            set { this._PageSize = value; }
        }

        /// <summary>
        /// Zero-based current page.
        /// </summary>
        public int PageIndex
        {
            get { return this._PageIndex; }
            set { this._PageIndex = value; }
        }

        /// <summary>
        /// Setting the total also recomputes TotalPages as the ceiling of total over PageSize. For
        /// example, 23 at 10 gives 3 and 0 gives 0. When PageSize is 0, TotalPages keeps its
        /// previous value.
        /// </summary>
        public int TotalRecords
        {
            get { return this._TotalRecords; }
            set 
            {
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }

        public int TotalPages
        {
            get { return this._TotalPages; }
            set { this._TotalPages = value; }
        }

        /// <summary>
        /// When true, LoadData moves to the last page once the record count is known.
        /// </summary>
        public bool DisplayLastPage
        {
            get { return this._DisplayLastPage; }
            set { this._DisplayLastPage = value; }
        }

        public bool DataChanged
        {
            get { return this._DataChanged;  }
            set { this._DataChanged = value; }
        }

        /// <summary>
        /// See _ResetData for how this changes AddNewRecords.
        /// </summary>
        public bool ResetData
        {
            get { return this._ResetData; }
            set { this._ResetData = value; }
        }

        /// <summary>
        /// Count of blank rows to add on the next LoadData.
        /// </summary>
        public int AddNewRecord
        {
            get { return this._AddNewRecord; }
            set { this._AddNewRecord = value; }
        }

        public OrderBy CurrentSortOrder
        {
            get { return this._CurrentSortOrder; }
            set { this._CurrentSortOrder = value; }
        }

        /// <summary>
        /// Records bound to the repeater, or null before LoadData.
        /// </summary>
        public EducationRecord[] DataSource
        {
            get { return this._DataSource; }
            set { this._DataSource = value; }
        }

      // Helper functions.

  public System.Web.UI.WebControls.LinkButton AttendedFromLabel
  {
    get
    {
          // Each of these accessors searches the control tree again on every access and casts the
          // result. Nothing is cached, so repeated use in a loop repeats the search.
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AttendedFromLabel")));
    } 
  }
  
  public System.Web.UI.WebControls.LinkButton AttendedToLabel
  {
    get
    {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AttendedToLabel")));
    } 
  }
  
  public System.Web.UI.WebControls.LinkButton CreditHoursCompletedLabel
  {
    get
    {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "CreditHoursCompletedLabel")));
    } 
  }
  
  public System.Web.UI.WebControls.ImageButton EducationAddButton
  {
    get
    {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationAddButton")));
    } 
  }
  
  public System.Web.UI.WebControls.ImageButton EducationDeleteButton
  {
    get
    {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationDeleteButton")));
    } 
  }
  
  public IPagination EducationPagination
  {
    get
    {
          // Cast to the IPagination interface, which exposes the navigation buttons and text boxes
          // used by BindPaginationControls and the pagination handlers.
          return ((IPagination)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationPagination")));
    } 
  }
  
  public System.Web.UI.WebControls.ImageButton EducationResetButton
  {
    get
    {
          return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationResetButton")));
    } 
  }
  
  public System.Web.UI.WebControls.CheckBox EducationToggleAll
  {
    get
    {
          return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationToggleAll")));
    } 
  }
  
  public System.Web.UI.WebControls.LinkButton GraduateLabel
  {
    get
    {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "GraduateLabel")));
    } 
  }
  
  public System.Web.UI.WebControls.LinkButton MajorLabel
  {
    get
    {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "MajorLabel")));
    } 
  }
  
  public System.Web.UI.WebControls.LinkButton MinorLabel
  {
    get
    {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "MinorLabel")));
    } 
  }
  
  public System.Web.UI.WebControls.LinkButton SchoolLocationLabel1
  {
    get
    {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SchoolLocationLabel1")));
    } 
  }
  
  public System.Web.UI.WebControls.LinkButton SchoolNameLabel1
  {
    get
    {
          return ((System.Web.UI.WebControls.LinkButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SchoolNameLabel1")));
    } 
  }
  
  
  /// <summary>
  /// Lets the page evaluate the URL, with this control as the expression context.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  /// <summary>
  /// When AreAnyUrlParametersForMe returns true, the first checked row supplies the record for
  /// expression evaluation. A URL containing "{" with no checked row raises the localised
  /// no-selection error. Otherwise the URL is returned unchanged.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    bool needToProcess = AreAnyUrlParametersForMe(url, arg);
    if (needToProcess)
    {
        EducationTableControlRow recCtl = this.GetSelectedRecordControl();
        if (recCtl == null && url.IndexOf("{") >= 0)
        {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
       
        EducationRecord rec = null;
        if (recCtl != null)
        {
            rec = recCtl.GetRecord();
        }
        // rec is null when no row is checked and the URL has no "{".
        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    return url;
  }

  /// <summary>
  /// Position of the first checked row in repeater order, or -1. Hidden rows count toward the
  /// position.
  /// </summary>
  public virtual int GetSelectedRecordIndex()
  {
    int counter = 0;
    foreach (EducationTableControlRow recCtl in this.GetRecordControls())
    {
      if (recCtl.EducationRecordRowSelection.Checked)
      {
        return counter;
      }
      counter += 1;
    }
    return -1;
  }

  /// <summary>
  /// First checked row, or null when none are checked.
  /// </summary>
  public virtual EducationTableControlRow GetSelectedRecordControl()
  {
      EducationTableControlRow[] selectedRows = this.GetSelectedRecordControls();
      if (selectedRows.Length == 0)
          return null;
      else
          return selectedRows[0];
  }
  
  /// <summary>
  /// Gathers checked rows in repeater order, including hidden ones. 25 is only the initial
  /// capacity.
  /// </summary>
  public virtual EducationTableControlRow[] GetSelectedRecordControls()
  {
    
      ArrayList selectedList = new ArrayList(25);
      foreach (EducationTableControlRow recCtl in this.GetRecordControls())
      {
        if (recCtl.EducationRecordRowSelection.Checked)
        {
            selectedList.Add(recCtl);
        }
      }
      // The element type is looked up by its full name for the typed array conversion.
      return (EducationTableControlRow[])(selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.AddApplications.EducationTableControlRow")));
  }
  
  /// <summary>
  /// Throws the localised no-selection error when nothing is checked. When deferred, saved rows are
  /// queued in DeletedRecordIds and every selected row is hidden. Otherwise each row is deleted at
  /// once, and the flags force a reload.
  /// </summary>
  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    EducationTableControlRow[] recCtlArr = this.GetSelectedRecordControls();

    if (recCtlArr.Length == 0)
    {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }

    foreach (EducationTableControlRow recCtl in recCtlArr)
    {
      if (deferDeletion)
      {
        if (!recCtl.IsNewRecord)
        {
          this.AddToDeletedRecordIds(recCtl);
        }
          // Hidden rows stay in the repeater. DataBind and SaveData then act on them through
          // DeletedRecordIds.
          recCtl.Visible = false;
        
          // GetSelectedRecordControls ignores visibility, so unchecking keeps a hidden row out of
          // later selections.
          recCtl.EducationRecordRowSelection.Checked = false;
      }
      else
      {
        
          // Immediate path: the row deletes its own record and PreRender reloads from the
          // database.
          recCtl.Delete();
          this.DataChanged = true;
          this.ResetData = true;
        
      }
    }
  }
    
  /// <summary>
  /// One row control per repeater item, in order, including hidden rows. Returns null when the
  /// repeater is not found.
  /// </summary>
  public EducationTableControlRow[] GetRecordControls()
  {
    ArrayList recCtlList = new ArrayList();
    System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)this.FindControl("EducationTableControlRepeater");

    if (rep == null)
    {
      return null;
    }
    
    foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
    {
      EducationTableControlRow recControl = (EducationTableControlRow)repItem.FindControl("EducationTableControlRow");
      
      recCtlList.Add(recControl);
    }
    
    return (EducationTableControlRow[])(recCtlList.ToArray(Type.GetType("JobApplication.UI.Controls.AddApplications.EducationTableControlRow")));
  }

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
  /// New rows are skipped because they have no stored id. Each id is added as "[id]", with a comma
  /// before it when the list is non-empty. Example: 12 then 5 gives "[12],[5]". A null list works
  /// because string + null in C# yields the string.
  /// </summary>
  public void AddToDeletedRecordIds(EducationTableControlRow rec)
  {
      if (rec.IsNewRecord)
      {
          return;
      }

      if (DeletedRecordIds != null && DeletedRecordIds.Length > 0)
      {
          DeletedRecordIds += ",";
      }

      DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }

  /// <summary>
  /// Substring test on the bracketed id. The brackets stop "[1]" from matching inside "[12]".
  /// </summary>
  protected virtual bool InDeletedRecordIds(EducationTableControlRow rec)
  {
    if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
    {
      return false;
    }
    return (DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }

      #endregion

    #region "Operation Handlers"

            //Bind various label controls.
    
    public virtual void SetAttendedFromLabel()
    {
      
      
    }
    
    /// <summary>
    /// Empty virtual hook, like the other label Set* methods, called by DataBind after the rows are
    /// bound.
    /// </summary>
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
          /// Runs after the postback handlers. Inside one transaction it calls RegisterPostback and
          /// then, unless the page has an error, reloads and rebinds when the page is refreshed or
          /// a handler set DataChanged or ResetData. Errors become a script alert, and the
          /// transaction is always ended.
          /// </summary>
          protected virtual void Control_PreRender(object sender, System.EventArgs e)
          {
              try
              {
                  Utils.DbUtils.StartTransaction();

                  this.RegisterPostback();
                  
                  if (!Page.ErrorOnPage && (Page.IsPageRefresh || 
                         this.DataChanged || 
                         this.ResetData))
                  {
                      // Captured before LoadData, because AddNewRecords resets AddNewRecord to 0.
                      bool additionalNewRecord = (this.AddNewRecord > 0);
                      this.LoadData();
                      this.DataBind();

                      if (additionalNewRecord)
                      {
                        // Moves the cursor into the row just added.
                        this.SetFocusToAddedRow();
                      }


                  }
              }
              catch (Exception ex)
              {
                  // The exception text is shown to the user as a JavaScript alert instead of
                  // failing the request.
                  Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
              finally
              {
                Utils.DbUtils.EndTransaction();
              }
          }

          /// <summary>
          /// Finds the first new row in the repeater and focuses its first visible, editable direct
          /// child. It refreshes "UpdatePanel1" when present so that the focus also applies in a
          /// partial postback. Focus scripts are loaded for each item visited up to that row.
          /// </summary>
          protected virtual void SetFocusToAddedRow()
          {
            // Get a reference to the repeater control.
            System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)this.FindControl("EducationTableControlRepeater");
            if (rep == null || rep.Items.Count == 0)
              return;

            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items)
            {
              Page.LoadFocusScripts(repItem);

              EducationTableControlRow recCtl = (EducationTableControlRow) repItem.FindControl("EducationTableControlRow");
              if (recCtl.IsNewRecord)
              {
                foreach (System.Web.UI.Control ctl in recCtl.Controls)
                {
                  if (ctl.Visible && Page.IsControlEditable(ctl, false))
                  {
                    ctl.Focus();
                    
                    System.Web.UI.UpdatePanel nestedUp = (System.Web.UI.UpdatePanel)Page.FindControlRecursively("UpdatePanel1");
                    if(nestedUp != null)
                      nestedUp.Update();

                    return;
                  }
                }
                // Stops at the first new row even when none of its children can take focus.
                return;
              }
            }
          }

    #endregion

      #region State Management

      /// <summary>
      /// Writes sort order, page index, page size and pending deletions under this control's
      /// session keys. Control_Init reads back the first three. The sort order is written only when
      /// it is non-null.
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

      //Keeps the page's virtual path in the session during AJAX posts.

      protected void SaveControlsToSession_Ajax()
      {
        // Refreshed on every Load so the search overload of CreateWhereClause can read it.
        HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;

        
      }


      /// <summary>
      /// Removes the same four keys that SaveControlsToSession writes.
      /// </summary>
      protected override void ClearControlsFromSession()
      {
        base.ClearControlsFromSession();

        this.RemoveFromSession(this, "Order_By");

        this.RemoveFromSession(this, "Page_Index");
        this.RemoveFromSession(this, "Page_Size");

        this.RemoveFromSession(this, "DeletedRecordIds");
      }
      
      /// <summary>
      /// On postback this restores the sort order, falling back to the default when none was saved.
      /// Page index and size are replaced only when saved, and DeletedRecordIds becomes null when
      /// absent.
      /// </summary>
      protected override void LoadViewState(object savedState)
      {
        base.LoadViewState(savedState);

        string orderByStr = (string)ViewState["EducationTableControl_OrderBy"];

        if (orderByStr != null && orderByStr.Length > 0)
          this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
        else
          this.CurrentSortOrder = new OrderBy(true, true);

        if (ViewState["Page_Index"] != null)
          this.PageIndex = (int)ViewState["Page_Index"];
        
        if (ViewState["Page_Size"] != null)
          this.PageSize = (int)ViewState["Page_Size"];

        this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
      }

      /// <summary>
      /// The values are written before base.SaveViewState so that they are included in the state it
      /// returns.
      /// </summary>
      protected override object SaveViewState()
      {
        if (this.CurrentSortOrder != null)
          ViewState["EducationTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        
        ViewState["Page_Index"] = this.PageIndex;
        ViewState["Page_Size"] = this.PageSize;

        ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
        
        return (base.SaveViewState());
      }
    #endregion

          /// <summary>
          /// Jumps to page 0. The reload happens in PreRender.
          /// </summary>
          public virtual void EducationPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
          {
              try
              {
                  this.PageIndex = 0;
                  this.DataChanged = true;
              }
              catch (Exception ex)
              {
                  Page.ErrorOnPage = true;

                  Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
          }
  
          public virtual void EducationPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
          {
              try
              {
                  // The page index is unknown until LoadData counts records, so only a flag is set
                  // here.
                  this.DisplayLastPage = true;
                  this.DataChanged = true;
              }
              catch (Exception ex)
              {
                  Page.ErrorOnPage = true;

                  Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
          }
  
          public virtual void EducationPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
          {
              try
              {
                  // Can pass the last page. LoadData clamps it, so index 3 of 3 pages becomes 2.
                  this.PageIndex = this.PageIndex + 1;
                  this.DataChanged = true;
              }
              catch (Exception ex)
              {
                  Page.ErrorOnPage = true;

                  Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
          }
  
          /// <summary>
          /// Reads the page size and the one-based page number typed by the user. For example, page
          /// "2" gives index 1. Non-numeric text throws, which is caught and sets ErrorOnPage, so
          /// PreRender skips the reload even though DataChanged is already set.
          /// </summary>
          public virtual void EducationPagination_PageSizeButton_Click(object sender, System.EventArgs args)
          {
              try
              {
                  this.DataChanged = true;

                  this.PageSize = System.Convert.ToInt32(this.EducationPagination.PageSize.Text);

                  this.PageIndex = System.Convert.ToInt32(this.EducationPagination.CurrentPage.Text) - 1;
              }
              catch (Exception ex)
              {
                  Page.ErrorOnPage = true;

                  Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
          }
  
          public virtual void EducationPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
          {
              try
              {
                  // Already on the first page: no change and no reload.
                  if (this.PageIndex > 0)
                  {
                    this.PageIndex = this.PageIndex - 1;
                    this.DataChanged = true;
                  }
              }
              catch (Exception ex)
              {
                  Page.ErrorOnPage = true;

                  Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
          }

          /// <summary>
          /// When the column is already in the sort, its direction flips. Otherwise the whole sort
          /// is replaced by this column in ascending order. The other header handlers below follow
          /// the same rule for their own columns.
          /// </summary>
          public virtual void AttendedFromLabel_Click(object sender, System.EventArgs args)
          {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EducationTable.AttendedFrom);
            
            if (sd == null)
            {
              this.CurrentSortOrder.Reset();
              this.CurrentSortOrder.Add(JobApplication.Business.EducationTable.AttendedFrom, OrderByItem.OrderDir.Asc); 
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;
            
            
          }
          
          /// <summary>
          /// Same toggle rule, applied to AttendedTo.
          /// </summary>
          public virtual void AttendedToLabel_Click(object sender, System.EventArgs args)
          {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EducationTable.AttendedTo);
            
            if (sd == null)
            {
              this.CurrentSortOrder.Reset();
              this.CurrentSortOrder.Add(JobApplication.Business.EducationTable.AttendedTo, OrderByItem.OrderDir.Asc); 
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;
            
            
          }
          
          public virtual void CreditHoursCompletedLabel_Click(object sender, System.EventArgs args)
          {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EducationTable.CreditHoursCompleted);
            
            if (sd == null)
            {
              this.CurrentSortOrder.Reset();
              this.CurrentSortOrder.Add(JobApplication.Business.EducationTable.CreditHoursCompleted, OrderByItem.OrderDir.Asc); 
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;
            
            
          }
          
          public virtual void GraduateLabel_Click(object sender, System.EventArgs args)
          {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EducationTable.Graduate);
            
            if (sd == null)
            {
              this.CurrentSortOrder.Reset();
              this.CurrentSortOrder.Add(JobApplication.Business.EducationTable.Graduate, OrderByItem.OrderDir.Asc); 
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;
            
            
          }
          
          public virtual void MajorLabel_Click(object sender, System.EventArgs args)
          {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EducationTable.Major);
            
            if (sd == null)
            {
              this.CurrentSortOrder.Reset();
              this.CurrentSortOrder.Add(JobApplication.Business.EducationTable.Major, OrderByItem.OrderDir.Asc); 
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;
            
            
          }
          
          public virtual void MinorLabel_Click(object sender, System.EventArgs args)
          {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EducationTable.Minor);
            
            if (sd == null)
            {
              this.CurrentSortOrder.Reset();
              this.CurrentSortOrder.Add(JobApplication.Business.EducationTable.Minor, OrderByItem.OrderDir.Asc); 
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;
            
            
          }
          
          public virtual void SchoolLocationLabel1_Click(object sender, System.EventArgs args)
          {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EducationTable.SchoolLocation);
            
            if (sd == null)
            {
              this.CurrentSortOrder.Reset();
              this.CurrentSortOrder.Add(JobApplication.Business.EducationTable.SchoolLocation, OrderByItem.OrderDir.Asc); 
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;
            
            
          }
          
          public virtual void SchoolNameLabel1_Click(object sender, System.EventArgs args)
          {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EducationTable.SchoolName);
            
            if (sd == null)
            {
              this.CurrentSortOrder.Reset();
              this.CurrentSortOrder.Add(JobApplication.Business.EducationTable.SchoolName, OrderByItem.OrderDir.Asc); 
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;
            
            
          }
          
          /// <summary>
          /// Requests one blank row for PreRender to add. The transaction is committed on success
          /// and rolled back on failure, and it is always ended.
          /// </summary>
          public virtual void EducationAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
          {
              try
              {
                  try
                  {
                    Utils.DbUtils.StartTransaction();

                    this.AddNewRecord = 1;
                    
                    this.DataChanged = true;

                    Page.CommitTransaction(sender);
                  }
                  catch (Exception ex)
                  {
                    Page.RollBackTransaction(sender);
                    Page.ErrorOnPage = true;
    
                    Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                  }
              }
              finally
              {
                Utils.DbUtils.EndTransaction();
              }
          }
  
          public virtual void EducationDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
          {
              try
              {
                  try
                  {
                    Utils.DbUtils.StartTransaction();

                            // Skipped when Page.IsPageRefresh is true, so a resubmitted request
                            // does not queue the deletion again.
                            if (!Page.IsPageRefresh) 
                            {
                              // Deferred: rows are only hidden and queued, and the database delete
                              // happens in SaveData.
                              this.DeleteSelectedRecords(true);
                            }
                    
                    Page.CommitTransaction(sender);
                  }
                  catch (Exception ex)
                  {
                    Page.RollBackTransaction(sender);
                    Page.ErrorOnPage = true;
    
                    Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                  }
              }
              finally
              {
                Utils.DbUtils.EndTransaction();
              }
          }
  
          /// <summary>
          /// Restores the sort order from session, or the default, and reloads. The page index is
          /// left unchanged.
          /// </summary>
          public virtual void EducationResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
          {
              try
              {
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

                  Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
          }


    /// <summary>
    /// Hides the base Page property with a cast to BaseApplicationPage, which the resource,
    /// transaction and focus calls in this class rely on.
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
