/*
 * Shows and edits one Positions row at a time, where each "page" of the pager is a single matching
 * row. The row set is narrowed by a free-text search box, a multi-select title list and a
 * "Positions" query-string key. Control_Init restores the filters, sort order and page index from
 * session. Control_Load records the filter state for the auto-complete path and wires the buttons.
 * The button handlers only change PageIndex or set the DataChanged and ResetData flags;
 * Control_PreRender then runs LoadData and DataBind inside a transaction. DataBind also reloads
 * the child JobOpeningsTableControl, and SaveData asks that child to save after this row. The
 * auto-complete path builds its filter from session values, and FormatSuggestions cuts each
 * matching title down to a short display string.
 */
#region "Imports"

using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using JobApplication.Business;
using JobApplication.Data;
using BaseClasses.Utils;
using BaseClasses.Data;

using JobApplication;
#endregion

namespace JobApplication.UI.Controls.SelectEditPositions
{
//Code behind for Controls/SelectEditPositions.ascx
public class BasePositionsRecordControl
                        :
        BaseApplicationRecordControl
  
{
	#region "Constructors and Init Method"
	
  /// <summary>
  /// The three handlers run in page order. Init restores the saved state, Load wires the button
  /// events, and PreRender reloads the data after any click handler has changed the flags or the
  /// page index.
  /// </summary>
  public BasePositionsRecordControl()
  {
    this.Init += Control_Init;
    this.Load += Control_Load;
    // event for AutoComplete
    this.PreRender += Control_PreRender;
  }

  /// <summary>
  /// On the first request, restores the search text and the title selections from session. On every
  /// request, it restores the sort order and the page index, then clears the saved filter entries.
  /// </summary>
  protected virtual void Control_Init(object sender, System.EventArgs e)
  {
    // A change in the title selection only sets DataChanged, so the new filter is applied when
    // PreRender reloads.
    TitleFilter.SelectedIndexChanged += TitleFilter_SelectedIndexChanged;

    // Read from control, query storage and set initial values
    if (!Page.IsPostBack)
    {
      string selectContainer = "";
      // The search text is restored only on the initial request; on a postback the textbox keeps
      // the value the browser posted.
      if (this.InSession(this.PositionsSearch))
      {
        selectContainer = this.GetFromSession(this.PositionsSearch);
      }
      if (selectContainer != null && selectContainer != "")
      {
        PositionsSearch.Text = selectContainer; //new search control
      }
    }

    if (!Page.IsPostBack)
    {
      string selectContainer = "";
      if (this.InSession(this.TitleFilter))
      {
        selectContainer = this.GetFromSession(this.TitleFilter);
      }
      if (selectContainer != null && selectContainer != "")
      {
        // you had a list ...
        string postedValues = selectContainer;
        // The saved value has a leading comma (see SaveControlsToSession), so ",Clerk,Driver"
        // splits into "", "Clerk" and "Driver". The test skips empty entries only while nothing
        // has been added yet, so only the leading blank is dropped.
        string[] valueList = postedValues.Split(',');
        int count = 0;
        foreach (string value in valueList)
        {
          if (count != 0 || !value.ToString().Equals(""))
          {
            // Items[count] addresses the item just added, which relies on the list holding nothing
            // before this loop.
            TitleFilter.Items.Add(value);
            TitleFilter.Items[count].Selected = true;
            count++;
          }
        }

        // Every item, including any item that was already in the list, ends up selected.
        foreach (ListItem listItem in this.TitleFilter.Items)
        {
          listItem.Selected = true;
        }
      }
    }

    //Set The SortOrder for the table only when not returning from secondary or detail window
    if (this.InSession(this, "Order_By"))
    {
      // The sort order comes from the "Order_By" session entry when one exists; otherwise a fresh
      // OrderBy(true, true) is used.
      this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    }
    else
    {
      this.CurrentSortOrder = new OrderBy(true, true);
    }

    // The page index defaults to "0" when nothing is saved. Convert.ToInt32 throws on text that is
    // not numeric.
    this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));

    // Removing the entries means the restored values are used once. A later request starts from
    // defaults unless the values are saved to session again.
    ClearControlsFromSession();
  }

	protected virtual void Control_Load(object sender, EventArgs e)
	{
		// Runs on every request so that the auto-complete overload of CreateWhereClause, which
		// cannot read the controls, finds the current title selection and page path in session.
		this.SaveControlsToSession_Ajax();

    // Register the event handlers.

		PositionsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

    // ASP.NET does not keep event subscriptions between requests, and postback click events are
    // raised after Load, so the handlers must be attached here on every request.
    this.PositionsPagination.FirstPage.Click += PositionsPagination_FirstPage_Click;

    this.PositionsPagination.LastPage.Click += PositionsPagination_LastPage_Click;

    this.PositionsPagination.NextPage.Click += PositionsPagination_NextPage_Click;

    this.PositionsPagination.PageSizeButton.Click += PositionsPagination_PageSizeButton_Click;

    this.PositionsPagination.PreviousPage.Click += PositionsPagination_PreviousPage_Click;

    this.PositionsDeleteButton.Click += PositionsDeleteButton_Click;

    this.PositionsRefreshButton.Click += PositionsRefreshButton_Click;

    this.PositionsResetButton.Click += PositionsResetButton_Click;

    this.PositionsSaveButton.Click += PositionsSaveButton_Click;
    // The client-side onclick calls SubmitHRefOnce with the localized "Txt:SaveRecord" text.
    this.PositionsSaveButton.Attributes.Add("onclick", "SubmitHRefOnce(this, \"" + Page.GetResourceValue("Txt:SaveRecord", "JobApplication") + "\");");

    // The themed buttons expose an inner Button, and the click handler is attached to that inner
    // control.
    this.PositionsFilterButton.Button.Click += PositionsFilterButton_Click;

    this.PositionsSearchButton.Button.Click += PositionsSearchButton_Click;

    // The Title textbox's TextChanged event goes to an empty handler.
    this.Title.TextChanged += Title_TextChanged;

	}

  /// <summary>
  /// Builds the filter and counts the matches, then picks the row at PageIndex. If the clause says
  /// not to query, or nothing matches, it hides the panel and leaves a new empty record as
  /// DataSource. DataSource is then not null, so DataBind still runs.
  /// </summary>
  public virtual void LoadData()
  {
    WhereClause wc = CreateWhereClause();
    
    // The panel is made visible first and hidden again only in the two empty cases below. SaveData
    // relies on this visibility to decide whether to save.
    System.Web.UI.WebControls.Panel controlPanel = (System.Web.UI.WebControls.Panel)MiscUtils.FindControlRecursively(this, "PositionsRecordControlPanel");
    if (controlPanel != null)
    {
        controlPanel.Visible = true;
    }

    // An empty PositionsRecord is used instead of null, so the fields still bind, to their default
    // values.
    if (wc == null || wc.RunQuery == false)
    {
      DataSource = new PositionsRecord();
      if (controlPanel != null)
      {
          controlPanel.Visible = false;
      }
      return;
    }

    // TotalPages holds the record count because each page shows exactly one record.
    TotalPages = PositionsTable.GetRecordCount(wc);
    if (this.DisplayLastPage)
    {
      // Set by the Last Page button. With 7 matches, PageIndex becomes 6.
      this.PageIndex = TotalPages - 1;
    }

    OrderBy orderBy = CreateOrderBy();

    PositionsRecord[] recordList = PositionsTable.GetRecords(wc, orderBy, 
        BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
    if (recordList.Length == 0)
    {
      // With no matches, the position and the stored record key are both cleared, so GetRecord and
      // Delete have nothing to act on.
      this.PageIndex = 0;
      DataSource = new PositionsRecord();
      RecordUniqueId = null;
      if (controlPanel != null)
      {
          controlPanel.Visible = false;
      }
      return;
    }

    // The index is clamped to the fetched list. With 5 rows, a PageIndex of 7 (for example after
    // several Next clicks) becomes 4, and -1 becomes 0.
    if (this.PageIndex >= recordList.Length)
    {
      this.PageIndex = recordList.Length - 1;
    }    else if (this.PageIndex < 0)
    {
        this.PageIndex = 0;
    }

    // The chosen row is fetched again by its key, passed as an XML string, instead of using the
    // list entry directly.
    DataSource = PositionsTable.GetRecord(recordList[this.PageIndex].GetID().ToXmlString(), true);
  }
  /// <summary>
  /// Binds the pager and the fields, records whether the row already exists in the database, then
  /// reloads and rebinds the child job openings table.
  /// </summary>
  public override void DataBind()
  {
    // Call this Base class method also gets called on each child keeping the small detail
    base.DataBind();
    // Exit if there is no database record selected
    if (DataSource == null)
    {
      // With no record at all, nothing is bound, not even the child table.
      return;
		}

    this.BindPaginationControls();

    this.SetPositionsSearch();

    this.SetTitle();

    this.SetTitleFilter();

    this.SetTitleLabel();

    this.SetTitleLabel1();

    // A record that is not yet created stays flagged as new, and Delete then does nothing. For a
    // stored row, its key is kept in ViewState so that GetRecord and Delete can find it on the
    // next postback.
    this.IsNewRecord = true;
    if (this.DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      this.RecordUniqueId =
        this.DataSource.GetID().ToXmlString();
    }
    JobOpeningsTableControl ChildControl;
    bool reset = false;
    
    // The child is looked up from the whole Page, not only inside this control. It is reset only
    // on a page refresh, but it is always reloaded and rebound.
    ChildControl = (JobOpeningsTableControl)MiscUtils.FindControlRecursively(Page, "JobOpeningsTableControl");
    if (reset || Page.IsPageRefresh)
    {
      ChildControl.ResetControl();
    }
    ChildControl.LoadData();
    ChildControl.DataBind();
    

  }
  #endregion
  #region "Helper Properties"
  
  /// <summary>
  /// Each helper property searches the control tree recursively by ID on every access, with no
  /// caching, and casts the result to the expected type.
  /// </summary>
  public System.Web.UI.WebControls.ImageButton PositionsDeleteButton
  {
    get
    {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsDeleteButton")));
    }
  }

  /// <summary>
  /// A themed button wrapper; its inner Button raises the click event.
  /// </summary>
  public IThemeButton PositionsFilterButton
  {
    get
    {
      return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "PositionsFilterButton")));
    }
  }

  /// <summary>
  /// The pager, which exposes First, Previous, Next and Last buttons, the page-size button and the
  /// CurrentPage and TotalPages text.
  /// </summary>
  public IPaginationShort PositionsPagination
  {
    get
    {
      return ((IPaginationShort)(MiscUtils.FindControlRecursively(this, "PositionsPagination")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsRefreshButton
  {
    get
    {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsRefreshButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsResetButton
  {
    get
    {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsResetButton")));
    }
  }

  public System.Web.UI.WebControls.ImageButton PositionsSaveButton
  {
    get
    {
      return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsSaveButton")));
    }
  }

  /// <summary>
  /// The free-text search box. CreateWhereClause may rewrite its Text to strip leading and trailing
  /// ellipses.
  /// </summary>
  public System.Web.UI.WebControls.TextBox PositionsSearch
  {
    get
    {
      return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "PositionsSearch")));
    }
  }

  public IThemeButton PositionsSearchButton
  {
    get
    {
      return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "PositionsSearchButton")));
    }
  }

  public System.Web.UI.WebControls.Literal PositionsTitle
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "PositionsTitle")));
    }
  }

  /// <summary>
  /// The editable title field. SetTitle writes it and GetTitle parses it back into the record.
  /// </summary>
  public System.Web.UI.WebControls.TextBox Title
  {
    get
    {
      return ((System.Web.UI.WebControls.TextBox)(MiscUtils.FindControlRecursively(this, "Title")));
    }
  }

  /// <summary>
  /// The multi-select title filter. PopulateTitleFilter fills it, and its first item has the value
  /// "--ANY--".
  /// </summary>
  public System.Web.UI.WebControls.ListBox TitleFilter
  {
    get
    {
      return ((System.Web.UI.WebControls.ListBox)(MiscUtils.FindControlRecursively(this, "TitleFilter")));
    }
  }

  public System.Web.UI.WebControls.Literal TitleLabel
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TitleLabel")));
    }
  }

  public System.Web.UI.WebControls.Literal TitleLabel1
  {
    get
    {
      return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "TitleLabel1")));
    }
  }


  #region Section 2
  /// <summary>
  /// Shows the record's formatted title when one is set. A new empty record, such as the one
  /// LoadData uses when nothing matches, falls back to the column's formatted default value.
  /// </summary>
  public virtual void SetTitle()
  {
    if (DataSource != null && ((BasePositionsRecord)DataSource).TitleSpecified)
    {
      string formattedValue = DataSource.Format(PositionsTable.Title);
      this.Title.Text = formattedValue;
      return;
    }
    this.Title.Text = PositionsTable.Title.Format(PositionsTable.Title.DefaultValue);
  }

  //This function is called from SetTitleLabel function and will execute 
	// the code in the Set Behavior event in the formatting studio
	 public virtual void SetTitleLabel()
	{
	}

	//This function is called from SetTitleLabel1 function and will execute 
	// the code in the Set Behavior event in the formatting studio
	 public virtual void SetTitleLabel1()
	{
	}

	// this function is used for evaluating simple expressions in formulae
   public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
  {
    // A null record argument means the control's own DataSource is evaluated.
    FormulaEvaluator evaluator = new FormulaEvaluator();
    if (dataSourceForEvaluate == null)
    {
      evaluator.DataSource = this.DataSource;
    }
    else
    {
      evaluator.DataSource = dataSourceForEvaluate;
    }
    evaluator.CallingControl = this;
    object val = evaluator.Evaluate(formula);
    // A null result becomes an empty string. A non-null result is formatted only when a format
    // string is given.
    if (val == null)
    {
      return "";
    }

    if (format != null)
    {
      return BaseFormulaUtils.Format(val, format);
    }

    return val.ToString();
  }
	/// <summary>
	/// Evaluates against the current DataSource with no format.
	/// </summary>
	public virtual string EvaluateFormula(string formula)
  {
    return this.EvaluateFormula(formula, this.DataSource, null);
  }
	/// <summary>
	/// Evaluates against the given record with no format.
	/// </summary>
	public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
  {
    return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
  }

	/// <summary>
	/// Clears the filters and the position the same way the Reset button does, but it does not set
	/// DataChanged, so by itself it does not trigger a reload in PreRender.
	/// </summary>
	public virtual void ResetControl()
  {
		TitleFilter.ClearSelection();
    PositionsSearch.Text = "";
    RecordUniqueId = null;
    PageIndex = 0;
  }

	/// <summary>
	/// Registers the save button with the page through RegisterPostBackTrigger. PreRender calls
	/// this on every request.
	/// </summary>
	public virtual void RegisterPostback()
  {
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsSaveButton"));
  }
	#endregion
  #endregion
    
  /// <summary>
  /// With 3 pages and PageIndex 0, First and Previous are disabled, Next and Last are enabled, and
  /// the pager shows "1" of "3".
  /// </summary>
  protected virtual void BindPaginationControls()
  {
    // Set Pagination Buttons
    this.PositionsPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
    this.PositionsPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
    // With 0 pages, PageIndex 0 does not equal -1, so Last and Next would stay enabled; these
    // checks turn them off explicitly.
    if (TotalPages == 0)
    {
      this.PositionsPagination.LastPage.Enabled = false;
    }
    this.PositionsPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
    if (TotalPages == 0)
    {
      this.PositionsPagination.NextPage.Enabled = false;
    }
    this.PositionsPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);
    // Populate Pagination Controls
    if (this.TotalPages > 0)
    {
      // The page number is shown 1-based. PageSizeButton_Click subtracts 1 when it reads the
      // number back.
      this.PositionsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    }
    else
    {
      this.PositionsPagination.CurrentPage.Text = "0";
    }

    this.PositionsPagination.TotalPages.Text = this.TotalPages.ToString();

  }

  //Save control content into the database
  public virtual void SaveData()
  {
    // Load the record in the event it is not loaded.
    LoadData();
    // LoadData runs first, so the row being saved is the one the current filter and PageIndex
    // select, freshly read, before the posted values are copied onto it.
    System.Web.UI.WebControls.Panel controlPanel = (System.Web.UI.WebControls.Panel)MiscUtils.FindControlRecursively(this, "PositionsRecordControlPanel");
    // If the data is not loaded, or the controls is currently invisible because the wherecluase is false, return without saving.
    if ((controlPanel != null && !controlPanel.Visible) || this.DataSource == null)
    {
      return;
    }
    // Validate is an empty hook here; a subclass can throw from it to stop the save.
    this.Validate();

    // Setting Values from UIControls
    this.GetUIData();
    // Saving Record
    if (this.DataSource.IsAnyValueChanged)
    {
      // The row is written only when a parsed value differs. The flags below are set either way,
      // so PreRender reloads the row.
      this.DataSource.Save();
    }
    DataChanged = true;
    this.ResetData = true;
    JobOpeningsTableControl ChildControl;
    
    // tell the JobOpeningsTableControl to save
    ChildControl = (JobOpeningsTableControl)MiscUtils.FindControlRecursively(Page, ("JobOpeningsTableControl"));
    // The child table saves after this row, inside the same transaction opened by
    // PositionsSaveButton_Click.
    ChildControl.SaveData();
  }

  /// <summary>
  /// Title is the only column read back from the form.
  /// </summary>
  public virtual void GetUIData()
  {
    this.GetTitle();
  }

  public virtual void GetTitle()
  {
    // Parses the textbox text into the Title column of the current DataSource. The record must
    // already be loaded.
    this.DataSource.Parse(this.Title.Text, PositionsTable.Title);
  }
	#region "Methods to create DataSource(Records)"

	/// <summary>
	/// Returns the sort order that Control_Init or LoadViewState set.
	/// </summary>
	public virtual OrderBy CreateOrderBy()
  {
    return CurrentSortOrder;
  }

	// Create a where clause that will filter data in the control
  public virtual WhereClause CreateWhereClause()
  {
    // Clears any InnerFilter left on the shared PositionsTable.Instance before the clause is
    // composed.
    PositionsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    // CreateWhereClause() Compose the WHERE clause consiting of:
    // 1. Static clause defined at design time.
    // 2. User selected search criteria.
    // 3. User selected filter criteria.
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.PositionsSearch))
    {
      // the PositionSearch control doesn't use delimiters, so remove any ellipsis
      if (PositionsSearch.Text.StartsWith("..."))
        PositionsSearch.Text = PositionsSearch.Text.Substring(3, PositionsSearch.Text.Length - 3);
      // Ellipses come from auto-complete suggestions. "...Manager..." becomes "Manager" after both
      // trims, and the trimmed text is written back into the textbox.
      if (PositionsSearch.Text.EndsWith("..."))
        PositionsSearch.Text = PositionsSearch.Text.Substring(0, PositionsSearch.Text.Length - 3);
      // The value used for the filter comes from MiscUtils.GetSelectedValue, given the control and
      // the saved session value, and is matched with Contains on Title.
      string postedValue = BaseClasses.Utils.MiscUtils.GetSelectedValue(this.PositionsSearch, this.GetFromSession(this.PositionsSearch));
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.PositionsSearch))
      {
          WhereClause PositionsSearchFilter = new WhereClause();
          PositionsSearchFilter.iOR(PositionsTable.Title, BaseFilter.ComparisonOperator.Contains, postedValue, true, false);
          wc.iAND(PositionsSearchFilter);
      }
    }
    // Counts the selected titles before any are cleared, both to decide whether "All" is dropped
    // and to enforce the limit of 50 selections below.
    int selectedPositionsTitleFilterCount = 0;
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(TitleFilter))
    {
      int tmpCount = 0;
      foreach (ListItem existingFilter in TitleFilter.Items)
      {
        if (existingFilter.Selected)
        {
          tmpCount += 1;
          selectedPositionsTitleFilterCount += 1;
        }
      }

      WhereClause newWc = new WhereClause();
      // When "All" or "Please select" is selected together with real titles, it is deselected, so
      // "All" plus "Clerk" filters on Clerk only.
      foreach (ListItem li in TitleFilter.Items)
      {
        // the "any" option is dropped when other titles are selected too
        if (li.Selected == true && (li.Value == "--ANY--" || li.Value == "--PLEASE_SELECT--"))
        {
          if (tmpCount > 1)
          {
            li.Selected = false;
          }
        }
        if (li.Selected)
        {
            newWc.iOR(PositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo, li.Value, false, false);
        }
      }
      // The selected titles are joined with OR and then with AND to the search. Search "man" with
      // Clerk and Driver gives Title contains "man" AND (Title = Clerk OR Title = Driver).
      wc.iAND(newWc);
    }
    // If tocount limit of 50 that is recommended for most providers.
    if (selectedPositionsTitleFilterCount > 50) { throw new Exception(Page.GetResourceValue("Err:SelectedItemOverLimit", "JobApplication").Replace("{Limit}", "50").Replace("{SelectedCount}", selectedPositionsTitleFilterCount.ToString())); }
    // When a filter is set in the controls or saved in session, the query-string key is ignored.
    bool filterIsSet = false;
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(PositionsSearch) || this.InSession(PositionsSearch))
    {
      filterIsSet = true;
    }
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(TitleFilter) || this.InSession(TitleFilter))
    {
      filterIsSet = true;
    }
    if (filterIsSet)
    {
      // Filter criteria selected
      return wc;
    }
    string dbValue;
    // Reached only with no filter. The "Positions" key narrows the result to one ID and is also
    // kept in session for the auto-complete overload.
    dbValue = Page.Request.QueryString["Positions"];
    KeyValue selectedKeyValue;
    if (dbValue != null && dbValue.Length > 0)
    {
      System.Web.HttpContext.Current.Session["QueryString in SelectEditPositions"] = dbValue;
      // The key may be an XML key, in which case its ID0 column value is used, or the raw ID
      // value.
      if (KeyValue.IsXmlKey(dbValue) == true)
      {
        selectedKeyValue = KeyValue.XmlToKey(dbValue);
        wc.iAND(PositionsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, selectedKeyValue.GetColumnValue(PositionsTable.ID0).ToString());
      }
      else
      {
        wc.iAND(PositionsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, dbValue);
      }
      return wc;
    }
    // With no filter and no key, the clause is returned with no conditions added.
    return wc;
  }

  /// <summary>
  /// The auto-complete version builds the filter from its arguments and from session, not from the
  /// controls. The search text applies only when fromSearchControl is "PositionsSearch".
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    PositionsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();
    // The page path saved by SaveControlsToSession_Ajax forms part of the session key read below.
    string appRelativeVDir = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText) && fromSearchControl == "PositionsSearch")
    {
      // the PositionSearch control doesn't use delimiters, so remove any ellipsis
      string trimmedSearchText = searchText;
      if (trimmedSearchText.StartsWith("..."))
        trimmedSearchText = trimmedSearchText.Substring(3, trimmedSearchText.Length - 3);
      if (trimmedSearchText.EndsWith("..."))
        trimmedSearchText = trimmedSearchText.Substring(0, trimmedSearchText.Length - 3);
      trimmedSearchText = trimmedSearchText.Trim();
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(searchText))
      {
          WhereClause PositionsSearchFilter = new WhereClause();
          // In word-start mode, Title either starts with the text, or contains the separator
          // string followed by the text.
          if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
          {
              // match both the beginning of the string and at the beginning of words in the string
              PositionsSearchFilter.iOR(PositionsTable.Title, BaseFilter.ComparisonOperator.Starts_With, trimmedSearchText, true, false);
              PositionsSearchFilter.iOR(PositionsTable.Title, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + trimmedSearchText, true, false);
          }
          else
          {
              // match anywhere in the string
              PositionsSearchFilter.iOR(PositionsTable.Title, BaseFilter.ComparisonOperator.Contains, trimmedSearchText, true, false);
          }
          wc.iAND(PositionsSearchFilter);
      }
    }
    // The title selection comes from a session entry named by the session ID, the app-relative
    // path and "TitleFilter_Ajax". It is split with the same leading-comma rule as in
    // Control_Init.
    string selectContainer = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativeVDir + "TitleFilter_Ajax"];
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(selectContainer) && selectContainer != null)
    {
      // you had a list ...
      string postedValues = selectContainer;
      string[] valueList = postedValues.Split(',');
      int count = 0;
      WhereClause orContainer = new WhereClause();
      foreach (string value in valueList)
      {
        if (count != 0 || !value.ToString().Equals(""))
        {
          orContainer.iOR(PositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo, value, false, false);
          count++;
        }
      }
      wc.iAND(orContainer);
    }
    string dbValue;
    // Unlike the other overload, this one applies the stored query-string key even when filters
    // are set.
    dbValue = System.Web.HttpContext.Current.Session["QueryString in SelectEditPositions"] as string;
    KeyValue selectedKeyValue;
    if (dbValue != null && dbValue.Trim() != "")
    {
      if (KeyValue.IsXmlKey(dbValue) == true)
      {
        selectedKeyValue = KeyValue.XmlToKey(dbValue);
        wc.iAND(PositionsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, selectedKeyValue.GetColumnValue(PositionsTable.ID0).ToString());
      }
      else
      {
        wc.iAND(PositionsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, dbValue);
      }
    }
    return wc;
  }
  /// <summary>
  /// Reads pages of 100 rows, at most 5 pages (500 rows). It keeps titles that contain the prefix,
  /// compared case-insensitively in the current culture, and stops at count suggestions, which come
  /// back sorted.
  /// </summary>
  public virtual string[] GetAutoCompletionList_PositionsSearch(string prefixText, int count)
  {
    ArrayList resultList = new ArrayList();
    int pageIndex = 0;
    // The separator text passed to the where clause, "[!a-zA-Z0-9]", differs from the regex class
    // "[^a-zA-Z0-9]" that FormatSuggestions receives below.
    WhereClause wc = this.CreateWhereClause(prefixText, "PositionsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");

    while (resultList.Count < count && pageIndex < 5)
    {
      // execute select query
      PositionsRecord[] Records = JobApplication.Business.BasePositionsTable.GetRecords(wc, null, pageIndex, 100);
      string resultItem = "";
      bool match = false;
      foreach (PositionsRecord record in Records)
      {
        // abort if we've hit our count limit
        if (resultList.Count >= count)
          break;
        resultItem = record.Format(PositionsTable.Title);

        // if the resultItem isn't null and has the search string ...
        if (resultItem != null && resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
        {
            // Each suggestion is cut to 50 characters, starting at the beginning of the matched
            // word.
            match = this.FormatSuggestions(prefixText, resultItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
        }
      }
      // break out of the loop if we have returned less results than requested,
      // since this means that all results have been returned
      if (Records.Length < 100)
        break;
      pageIndex++;
    }
    // return any results found (suppresses empty results)
    resultList.Sort();
    string[] result = new string[resultList.Count];
    Array.Copy(resultList.ToArray(), result, resultList.Count);
    return result;
  }

  // formate the string as specified using the parameters selected
  public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
  {
    // Callers pass only titles that contain the prefix under the same culture comparison, so
    // found_index is at least 0 here.
    int found_index = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));

    string resultString = null;
    bool foundFirstOccurance = false;
    bool valuesAdded = false;
    // if found_index is not 0, start checking the beginning of words to find the prefixtext
    if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && found_index != 0)
    {
        // For "Sales Manager" and "man", IndexOf gives 6. The pattern "[^a-zA-Z0-9]man" matches "
        // Man" at 5, so found_index becomes 5.
        Regex newRegExp = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (newRegExp.IsMatch(resultItem))
        {
            found_index = newRegExp.Match(resultItem).Index;
            foundFirstOccurance = true;
        }

        // When the matched character is not a space, such as "-", the match is widened back to the
        // start of the non-space run. For "Part-manager", "\S*[^a-zA-Z0-9]man" matches at 0. For
        // "Chairman", neither pattern matches, so it is not suggested in word mode.
        if (resultItem[found_index].ToString() != " ")    // this will be space if found
        {
            // IsMatch(<word containing spaces>*separators*prefix)
            Regex newRegExp2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (newRegExp2.IsMatch(resultItem))
            {
                found_index = newRegExp2.Match(resultItem).Index;
                foundFirstOccurance = true;
            }
        }
    }

    // if the prefixText has been found OR 'WordsStartingWithSearchString' was selected when there was no
    // prefixText found or 'AnywhereInString' was selected first instance of prefixText in resultItem,
    // create the AutoComplete string for display in the auto-suggest list
    if (found_index == 0 || foundFirstOccurance || BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
    {
      // if "multiple words following the search string should be displayed"
      if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        // find all characters in between the prefixText, which is the beginning of the matched string
        Regex newRegExp = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        // this occurs when searching for "anyWhereInString" and the first character match is capitalized;
        // otherwise, the string was not trimmed when "anyWhereInString" was compared to 'resultItem'
        if (BaseClasses.Utils.StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && newRegExp.IsMatch(resultItem))
        {
            found_index = newRegExp.Match(resultItem).Index;
            foundFirstOccurance = true;
        }
        // If the rest of the title fits, it is shown after "..." (or whole at 0), so "Sales
        // Manager" gives "... Manager". Otherwise it is cut to columnLength including markers: 47
        // characters plus "..." at 0, or "..." plus 44 plus "..." elsewhere.
        if (resultItem.Length - found_index <= columnLength)
          if (found_index == 0)
            resultString = resultItem;
          else
            resultString = "..." + resultItem.Substring(found_index, resultItem.Length - found_index);
        else
          if (found_index == 0)
            resultString = resultItem.Substring(found_index, columnLength - 3) + "...";
          else
            resultString = "..." + resultItem.Substring(found_index, columnLength - 6) + "...";

      } // else if "some characters before and after the search string should be displayed"
      else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // With columnLength 50, halfColumn is 25. For an 80-character title with the match at 40:
        // 40+3 is not 50, 80-40 is not below 25, and 40 is above 25, so the result is "..." plus
        // Substring(15, 50) plus "...".
        int halfColumn = columnLength / 2;

        if (resultItem.Length <= columnLength)
          resultString = resultItem;
        else
          if (found_index + prefixText.Length == columnLength)
            resultString = resultItem.Substring(0, columnLength) + "...";
          else
            // if the found index is very near the end ...
            if ((resultItem.Length - found_index) < halfColumn)
              resultString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
            else
              // if the found index is near the beginning, don't put the beginning ellipsis
              if (found_index <= halfColumn)
                resultString = resultItem.Substring(0, columnLength) + "...";
              else
              {
                // found index is in the middle of resultItem
                // extract columnLength worth of characters with the found index in the middle
                resultString = "..." + resultItem.Substring(found_index - halfColumn, columnLength) + "...";
              }
      } // else if "all characters after the search string should be displayed"
      else if (BaseClasses.Utils.StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        // Cuts at the first whitespace after the matched prefix. For "Sales Manager Office" with
        // found_index 5, the prefix ends at 9 and the next space is at 13, so the result is "Sales
        // Manager...".
        Regex newRegExp = new Regex(@"\s", RegexOptions.IgnoreCase);
        int matchEnd = resultItem.IndexOf(prefixText, Math.Max(found_index, 0), StringComparison.CurrentCultureIgnoreCase);
        // If the prefix is not found from found_index onward, the search for whitespace starts one
        // character past found_index.
        matchEnd = (matchEnd < 0) ? found_index + 1 : matchEnd + prefixText.Length;
        if (newRegExp.IsMatch(resultItem, matchEnd))
          found_index = newRegExp.Match(resultItem, matchEnd).Index;
        else
          found_index = resultItem.Length;
        // fail-safe for IE - make sure that index doesn't exceed string length
        if (found_index > resultItem.Length)
            found_index = resultItem.Length;

        // When the cut point lies beyond columnLength, only the last columnLength-3 characters
        // before it are kept, or columnLength-6 when text follows.
        if (found_index <= columnLength)
          if (found_index == resultItem.Length)
            resultString = resultItem.Substring(0, found_index);
          else
            resultString = resultItem.Substring(0, found_index) + "...";
        else
          if (found_index == resultItem.Length)
            resultString = "..." + resultItem.Substring(found_index - (columnLength - 3), columnLength - 3);
          else
            resultString = "..." + resultItem.Substring(found_index - (columnLength - 6), columnLength - 6) + "...";
      }

      // ensure that the search string will be visible in the resultString before continuing
      int tmp_index = resultString.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);

      // change line breaks to empty string, since auto-suggest list displays linebreaks as X's
      // substring the expression up to the first carriage return or new line expression
      // find the line feed or carriage return at the end of the resultString
      Regex forwardCRLFRegex = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
      // The first line break after the prefix ends the suggestion. A trailing "..." is kept when
      // the string had one.
      int forwardReturnIndex = -1;    // start with a negative index value
      //if searching for search string located later in the string, use that index value, otherwise use 0
      if (forwardCRLFRegex.IsMatch(resultString, tmp_index))
      {
        forwardReturnIndex = forwardCRLFRegex.Match(resultString, tmp_index).Index;
      }
      if (forwardReturnIndex > -1)
      {
        if (resultString.EndsWith("..."))
        {
          // crlfIndex is index of first instance of "\r\n", include it in strings that end with "..."
          resultString = resultString.Substring(0, forwardReturnIndex) + "...";
        }
        else
          resultString = resultString.Substring(0, forwardReturnIndex);
      }
      // find the line feed or carriage return at the beginning of the resultString
      Regex backwardCRLFRegex = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      // The right-to-left search from the prefix finds the last line break before it, and
      // everything up to and including that break is dropped. "...one\nManager" becomes
      // "...Manager".
      int backwardReturnIndex = -1;    // start with a negative index value
      //if searching for search string located later in the string, use that index value, otherwise use 0
      if (backwardCRLFRegex.IsMatch(resultString, tmp_index))
      {
        backwardReturnIndex = backwardCRLFRegex.Match(resultString, tmp_index).Index;
      }
      if (backwardReturnIndex > -1)
      {
        if (resultString.StartsWith("..."))
        {
          // crlfMatch is an array
          // resultString starts with "..." so after the index plus length of new line char, add "..." and the
          // rest of the result string after the crlfIndex
          resultString = "..." + resultString.Substring(backwardReturnIndex + backwardCRLFRegex.Match(resultString, tmp_index).Length);
        }
        else
          // result string doesn't start with "..." so add substring after the index of new line char
          resultString = resultString.Substring(backwardReturnIndex + backwardCRLFRegex.Match(resultString, tmp_index).Length);
      }


      // only want unique and non-null strings added to our results
      if (resultString != null && !resultList.Contains(resultString))
      {
        resultList.Add(resultString);
        valuesAdded = true;
      }
    }

    return valuesAdded;
  }

  /// <summary>
  /// An empty hook; the search box keeps whatever Text it already has.
  /// </summary>
  public virtual void SetPositionsSearch()
  {
  }
  /// <summary>
  /// Reads the saved comma list, including its leading blank entry, passes it to
  /// MiscUtils.GetSelectedValueList with the list box, and rebuilds the list with up to 500 titles.
  /// </summary>
  public virtual void SetTitleFilter()
  {
    ArrayList selectedValuesArrayList = new ArrayList();
    string postedValue = null;
    if (this.InSession(this.TitleFilter))
    {
      postedValue = this.GetFromSession(this.TitleFilter);

    }
    if (postedValue != null)
    {
      string[] valueList = postedValue.Split(',');
      foreach (string val in valueList)
      {
        selectedValuesArrayList.Add(val);
      }
    }
    this.PopulateTitleFilter(BaseClasses.Utils.MiscUtils.GetSelectedValueList(TitleFilter, selectedValuesArrayList), 500);
  }

  protected virtual void PopulateTitleFilter(ArrayList selectedValue, int maxItems)
  {
    // The list is rebuilt on every bind. "All" (value "--ANY--") is inserted first, followed by
    // the Title values in ascending order, up to maxItems.
    TitleFilter.Items.Clear();
    // 1. Setup the static list items
    // Read filter values from database table Positions
    WhereClause wc = CreateWhereClause_TitleFilter();
    TitleFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
    // Create the Order By clause for the filter
    BaseClasses.Data.OrderBy orders = new OrderBy(false, true);
    orders.Add(JobApplication.Business.PositionsTable.Title, OrderByItem.OrderDir.Asc);

    string[] values = JobApplication.Business.PositionsTable.GetValues(JobApplication.Business.PositionsTable.Title, wc, orders, maxItems);
    string itemText;
    // Populate the drop down with values
    foreach (string colVal in values)
    {
      // Boolean columns show their raw value; other columns show the formatted title.
      itemText = JobApplication.Business.PositionsTable.Title.IsColumnValueTypeBoolean() ? colVal : JobApplication.Business.PositionsTable.Title.Format(colVal);
      ListItem item = new ListItem(itemText, colVal);
      TitleFilter.Items.Add(item);
    }
    // set the selected items
    BaseClasses.Utils.MiscUtils.SetSelectedValue(TitleFilter, selectedValue);
    // When the list of values to select is null or empty, "All" ends up selected.
    if (TitleFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0) 
    {
      TitleFilter.SelectedValue = "--ANY--";
    }
  }
  /// <summary>
  /// No condition is added, so the title list is not narrowed beyond maxItems.
  /// </summary>
  public virtual WhereClause CreateWhereClause_TitleFilter()
  {
    WhereClause wc = new WhereClause();
    return wc;
  }
	/// <summary>
	/// An empty validation hook called by SaveData before the form values are read.
	/// </summary>
	public virtual void  Validate()
	{
	}

  /// <summary>
  /// A new record has no stored key, so nothing is deleted. Otherwise the key kept in ViewState by
  /// DataBind identifies the row.
  /// </summary>
  public virtual void Delete()
  {
    // Delete only if this is not a new record. 
    if(this.IsNewRecord)
    {
      return;
    }

    KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
    
    JobApplication.Business.BasePositionsTable.DeleteRecord(pk);
  }
  #endregion

  #region "Event Handlers"

	
  
  /// <summary>
  /// Reloads and rebinds only when no handler reported an error and a refresh, a change or a reset
  /// was flagged. Errors here appear as a script alert, and the transaction is always ended.
  /// </summary>
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    try
    {
      DbUtils.StartTransaction();
        this.RegisterPostback();
        if (!this.Page.ErrorOnPage && (Page.IsPageRefresh || this.DataChanged || this.ResetData))
      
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
      DbUtils.EndTransaction();
    }
  }

	// Event Handler for all Event button's Click event
	
  protected override void SaveControlsToSession()
	{
		// Call the base class to perform basic saving
		base.SaveControlsToSession();

		// Save filter controls to sesssion
    SaveToSession(this.PositionsSearch, this.PositionsSearch.Text);
    // Selected titles are joined with a leading comma: Clerk and Driver become ",Clerk,Driver",
    // and no selection becomes "". Control_Init expects this form.
    ArrayList selectedArrayValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(TitleFilter, null);
    string valueToSaveFortitleFilter = "";
    if (selectedArrayValues != null)
    {
      foreach (string s in selectedArrayValues)
      {
        valueToSaveFortitleFilter = valueToSaveFortitleFilter + "," + s;
      }
    }
    SaveToSession(this.TitleFilter, valueToSaveFortitleFilter);
    // Sort order and page index go to session so that Control_Init can restore them on a later
    // first visit.
    if (this.CurrentSortOrder != null)
    {
      this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
    }
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
	}

	/// <summary>
	/// Called from Control_Load on every request. It writes the search text, the titles (in the
	/// same leading-comma form) and the page's app-relative path, which the auto-complete overload
	/// reads.
	/// </summary>
	protected void SaveControlsToSession_Ajax()
	{
		// Save filter controls to sesssion
    SaveToSession("PositionsSearch_Ajax", this.PositionsSearch.Text);
    ArrayList selectedArrayValues = BaseClasses.Utils.MiscUtils.GetSelectedValueList(TitleFilter, null);
    string valueToSaveFortitleFilter = "";
    if (selectedArrayValues != null)
    {
      foreach (string s in selectedArrayValues)
      {
        valueToSaveFortitleFilter = valueToSaveFortitleFilter + "," + s;
      }
    }
    SaveToSession("TitleFilter_Ajax", valueToSaveFortitleFilter);

    // Get App Relative Path
    System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
	}
	//  Remove the session variables for the filter and search.
	
  protected override void ClearControlsFromSession()
	{
		// This override removes the search text, the title selection and the page index.
		// "Order_By" is not among the entries it removes.
		base.ClearControlsFromSession();

    RemoveFromSession(this.PositionsSearch);
    RemoveFromSession(this.TitleFilter);
    RemoveFromSession(this, "Page_Index");
	}

	/// <summary>
	/// ViewState loads after Init and before Load on a postback, so these values replace the page
	/// index and sort order that Control_Init took from session.
	/// </summary>
	protected override void LoadViewState(Object savedState)
	{
		base.LoadViewState(savedState);
    // load view state for pagination control

    string isNewRecord = (string)ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
    {
      // Boolean.Parse reads the text written by SaveViewState with ToString, "True" or "False".
      IsNewRecord = Boolean.Parse(isNewRecord);
    }
    string val;
    val = (string)ViewState["Page_Index"];
    if (val != null)
    {
      this.PageIndex = int.Parse(val);
    }
    string orderByStr = (string)ViewState["PositionsRecordControl_OrderBy"];
    if (orderByStr != null && orderByStr.Length > 0)
    {
      this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
    }
    else
    {
      this.CurrentSortOrder = new OrderBy(true, true);
    }
	}

  /// <summary>
  /// The values go into ViewState before base.SaveViewState runs, so they are part of the state it
  /// returns.
  /// </summary>
  protected override object SaveViewState()
	{
    ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
    ViewState["CheckSum"] = this.CheckSum;
    ViewState["Page_Index"] = this.PageIndex.ToString();
    if (CurrentSortOrder != null)
    {
      ViewState["PositionsRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
    }

  
    return base.SaveViewState();
	}

  /// <summary>
  /// Like the other pager handlers, this one only changes state. The reload happens in PreRender,
  /// and setting ErrorOnPage on failure stops that reload.
  /// </summary>
  public virtual void PositionsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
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

  public virtual void PositionsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      // LoadData turns this flag into PageIndex = TotalPages - 1 once the count is known.
      this.DisplayLastPage = true;
      this.DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  public virtual void PositionsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      // No upper check here; LoadData clamps the index to the last row.
      this.PageIndex += 1;
      this.DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  public virtual void PositionsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
  {
    try
    {
      this.DataChanged = true;
      // The number typed into the pager is 1-based. Text that is not a number throws, and the
      // error is shown as an alert.
      this.PageIndex = Convert.ToInt32(this.PositionsPagination.CurrentPage.Text) - 1;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  public virtual void PositionsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      // DataChanged is set only when the index actually moves, so a click on the first row does
      // not reload.
      if (PageIndex > 0)
      {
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

  protected virtual void TitleFilter_SelectedIndexChanged(object sender, System.EventArgs args)
  {
    DataChanged = true;
  }

  /// <summary>
  /// Deletes inside a transaction. On a page refresh the delete is skipped but the commit still
  /// runs. After a delete, the flags make PreRender reload, and the remaining rows are clamped to
  /// the same index.
  /// </summary>
  public virtual void PositionsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      if (!this.Page.IsPageRefresh)
      {
        if (this.GetRecord() == null)
        {
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
        this.Delete();
        DataChanged = true;
        this.ResetData = true;
      }

      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);

    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  public virtual void PositionsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      // Get the Child Table Controls Control
            JobOpeningsTableControl rc1 = ((JobOpeningsTableControl)Page.FindControlRecursively("JobOpeningsTableControl"));
            // Marks the child table for reset and clears its deleted-record IDs, both in session
            // and on the control.
            rc1.ResetData = true;
            rc1.RemoveFromSession(rc1, "DeletedRecordIds");
            rc1.DeletedRecordIds = null;

      // Get the record control
            PositionsRecordControl MyControl = ((PositionsRecordControl)Page.FindControlRecursively("PositionsRecordControl"));
            // The record control is found by ID on the page and marked for reset.
            MyControl.ResetData = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
  }

  /// <summary>
  /// Clears both filters, the stored key and the position, then flags a reload so the unfiltered
  /// first row is shown.
  /// </summary>
  public virtual void PositionsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      this.TitleFilter.ClearSelection();
      this.PositionsSearch.Text = "";
      this.RecordUniqueId = null;
      this.PageIndex = 0;
      this.DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  public virtual void PositionsSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
  {
    try
    {
      DbUtils.StartTransaction();

      // A refreshed request does not save again, but the commit still runs.
      if (!Page.IsPageRefresh)
      {
        this.SaveData();
      }
      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      // On failure the transaction is rolled back, and ErrorOnPage stops the PreRender reload, so
      // the posted values stay on screen.
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }

  public virtual void PositionsFilterButton_Click(object sender, System.EventArgs args)
  {
    try
    {
      // The filter itself is read from the controls when PreRender calls LoadData; this handler
      // only flags the reload.
      this.DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  public virtual void PositionsSearchButton_Click(object sender, System.EventArgs args)
  {
    try
    {
      // As with the filter button, the search text is applied by CreateWhereClause during the
      // PreRender reload.
      this.DataChanged = true;
    }
    catch (Exception ex)
    {
      Page.ErrorOnPage = true;
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }

  }

  protected virtual void Title_TextChanged(object sender, System.EventArgs args)
  {
  }
	#endregion
  #region "Event Handler"

  public virtual System.Collections.Hashtable PreviousUIData
  {
    get
    {
      return _PreviousUIData;
    }
    set
    {
      _PreviousUIData = value;
    }
  }
  private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
  /// <summary>
  /// Starts true and is set by DataBind. It survives postbacks through ViewState.
  /// </summary>
  private bool _IsNewRecord = true;
  public virtual bool IsNewRecord
  {
    get
    {
      return _IsNewRecord;
    }
    set
    {
      _IsNewRecord = value;
    }
  }
  /// <summary>
  /// These flags live only for one request, since the control is rebuilt each time. They are set by
  /// handlers and read in PreRender and DataBind.
  /// </summary>
  private bool _DataChanged = false;
  public virtual bool DataChanged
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
  private bool _ResetData = false;
  public virtual bool ResetData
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
  /// The current row's key as an XML string, kept in ViewState so that GetRecord and Delete work on
  /// a postback before LoadData has run.
  /// </summary>
  public string RecordUniqueId
  {
    get
    {
      return (string)ViewState["BasePositionsRecordControl_Rec"];
    }

    set
    {
      ViewState["BasePositionsRecordControl_Rec"] = value;
    }
  }

  /// <summary>
  /// Null until LoadData runs in this request. GetRecord falls back to RecordUniqueId.
  /// </summary>
  private JobApplication.Business.PositionsRecord _DataSource = null;

  public JobApplication.Business.PositionsRecord DataSource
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

  private string _checkSum;

  public virtual string CheckSum
  {
    get
    {
      return _checkSum;
    }
    set
    {
      _checkSum = value;
    }
  }
  private int _TotalPages;
  private int _PageIndex;
  private int _PageSize;
  private int _TotalRecords = 0;
  private bool _DisplayLastPage = false;
  
  /// <summary>
  /// In this control TotalPages holds the number of matching records, since one record makes one
  /// page.
  /// </summary>
  public virtual int TotalPages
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
  public virtual int PageIndex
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

  public int TotalRecords
  {
    get
    {
      return _TotalRecords;
    }
    
    // Recomputes TotalPages only when PageSize is positive: 45 records at a page size of 10 give
    // ceil(4.5) = 5. PageSize defaults to 0, so by default nothing is recomputed.
    set
    {
      if (this.PageSize > 0)
      {
        this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
      }

      _TotalRecords = value;
    }
  }
  
  /// <summary>
  /// Consumed by LoadData to jump to the last record.
  /// </summary>
  public virtual bool DisplayLastPage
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

  private BaseClasses.Data.OrderBy _CurrentSortOrder = null;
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

  private BaseClasses.Data.KeyValue selectedParentKeyValue = null;
  public BaseClasses.Data.KeyValue SelectedParentKeyValue
  {
    get
    {
      return selectedParentKeyValue;
    }
    set
    {
      selectedParentKeyValue = value;
    }
  }
  #endregion
  

  #region "Utility Functions"


  // Methods to override IRecord
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    // Hands the URL to the page for expansion, with this control as the source of record values.
    return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }
  /// <summary>
  /// A failure while loading the record is ignored. An error is raised only when there is no record
  /// and the URL contains "{", since a URL with no "{" can be expanded without a record.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    JobApplication.Business.PositionsRecord rec = null;
    try
    {
      rec = GetRecord();
    }
    catch (Exception)
    {
      //No Record to redirect with
    }
    if (rec == null && url.IndexOf("{") >= 0)
    {
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }
    return this.EvaluateExpressions(url, arg, (BaseClasses.IRecord)rec, bEncrypt);
  }

  /// <summary>
  /// Prefers the loaded DataSource, then the key in ViewState, and otherwise returns null.
  /// </summary>
  public virtual JobApplication.Business.PositionsRecord GetRecord()
  {
    if (DataSource!= null)
    {
      return DataSource;
    }

    // Load the record based on the record id stored in viewstate.
    if (RecordUniqueId != null)
    {
      return JobApplication.Business.BasePositionsTable.GetRecord(RecordUniqueId, true);
    }

    return null;
  }
  /// <summary>
  /// Hides the base Page with the typed application page, so that calls such as GetResourceValue
  /// and the transaction methods are available. The cast throws if the hosting page is of another
  /// type.
  /// </summary>
  public new BaseApplicationPage Page
  {
    get
    {
      return (BaseApplicationPage)base.Page;
    }
  }
  #endregion

}
}
