/*
 * A base Web Forms control that shows Applications records in a repeater. It supports a name
 * search, a date range, City and State drop-down filters, column sorting, paging, row selection
 * with deferred or immediate deletion, and export to CSV, Excel, PDF and Word. Init restores
 * filter, sort and paging values from session and then removes them; on postbacks, LoadViewState
 * then overrides the sort and paging values from view state. Click and change handlers only adjust
 * state and raise the DataChanged or ResetData flags. PreRender, inside a transaction, runs
 * LoadData and then DataBind when a flag is set or the page is refreshed. A second
 * CreateWhereClause overload and the auto-completion methods read the filter values from session,
 * where Load copies them on every request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Utils;
using BaseClasses.Data;
using ReportTools.ReportCreator;
using ReportTools.Shared;
using JobApplication.UI;
using JobApplication.Business;

namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
/// <summary>
/// Everything here is driven by page-lifecycle events that the constructor wires up. Rows are
/// ApplicationsTableControlRow controls, each found by id inside an item of the repeater
/// "ApplicationsTableControlRepeater". After DataBind, the row at position i of GetRecordControls
/// is bound to DataSource[i] and, when present, to UIData[i].
/// </summary>
public class BaseApplicationsTableControl : BaseApplicationTableControl
{
        

        // To customize, override this method in ApplicationsTableControl.
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Passes this control as the context object to the page's expression evaluator. The
            // Copy, Edit and New handlers call this first and then Page.ModifyRedirectUrl on the
            // result.
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

   	
		/// <summary>
		/// Resolves URL expressions against the first checked row. If AreAnyUrlParametersForMe
		/// reports nothing for this control, the URL comes back unchanged and no row is looked up.
		/// </summary>
		public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // This gate also means a URL without any parameters for this table never raises the
            // no-record error, even when nothing is checked.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                ApplicationsTableControlRow recCtl = this.GetSelectedRecordControl();
                // A brace in the URL marks a placeholder such as {PK} that needs a record. So if
                // no row is checked, a localized error is thrown, and the button handlers turn it
                // into an alert. If no row is checked and the URL has no brace, evaluation goes on
                // with a null record.
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }

                ApplicationsRecord rec = null;
                if(recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                // Delegates to the four-argument overload, passing the record of the first checked
                // row, or null.
                return EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            return url;
        }
        
        
  	  //Ajax
  	
	    private List<Hashtable> _UIData = new List<Hashtable>();

        /// <summary>
        /// Per-row UI state, kept parallel to DataSource by index. LoadData fills it for existing
        /// rows when blank rows are being added, AddNewRecords prepends entries for new rows, and
        /// DataBind hands entry i to row i only when the list is long enough.
        /// </summary>
        public List<Hashtable> UIData {
            get {
                return _UIData;
            }
            set {
                _UIData = value;
            }
        }
  	 
  	

        private string parentSelectedKeyValue;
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

    
        // To customize, override this method in ApplicationsTableControl.
        public virtual int GetSelectedRecordIndex()
        {
            // Walks the rows in repeater order and returns the zero-based position of the first
            // checked row, or -1 when none is checked. For example, with rows 2 and 4 checked it
            // returns 2.
            int counter = 0;
            foreach (ApplicationsTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.ApplicationsRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }

        // To customize, override this method in ApplicationsTableControl.
        public virtual ApplicationsTableControlRow GetSelectedRecordControl()
        {
            // Returns the first checked row in repeater order, or null when the selection is
            // empty. EvaluateExpressions relies on this null to decide whether a record is
            // available.
            ApplicationsTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0)
            {
                return null;
            }
            else
            {
                return selectedList[0];
            }
        }

        // To customize, override this method in ApplicationsTableControl.
        public virtual ApplicationsTableControlRow[] GetSelectedRecordControls()
        {
            // The capacity of 25 only presizes the list. The returned array keeps repeater order
            // and is empty, not null, when nothing is checked.
            ArrayList selectedList = new ArrayList(25);
            foreach (ApplicationsTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.ApplicationsRecordRowSelection.Checked)
                {
                    selectedList.Add(recControl);
                }
            }
            return (ApplicationsTableControlRow[])(selectedList.ToArray(typeof(ApplicationsTableControlRow)));
        }

        // To customize, override this method in ApplicationsTableControl.
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // Throws the localized no-record error when nothing is checked, before any row is
            // touched. The Delete button passes false, so its deletions are immediate and run
            // inside the handler's transaction.
            ApplicationsTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            foreach (ApplicationsTableControlRow recControl in selectedList)
            {
              // Deferred mode only records the row and hides it. The database delete happens later
              // in SaveData, which deletes every row whose id is in DeletedRecordIds.
              if (deferDeletion)
              {
                // A new row has no stored record, so it is only hidden. AddNewRecords collects
                // only visible new rows, so a hidden one is dropped on the next reload.
                if (!recControl.IsNewRecord)
                {
                  this.AddToDeletedRecordIds(recControl);
                }
                recControl.Visible = false;
                // Reset the checkbox so that if deletion fails the item will not be checked.
                recControl.ApplicationsRecordRowSelection.Checked = false;
              }
              else
              {
                // Immediate mode deletes the row, then sets both flags so that PreRender reloads
                // the grid. ResetData also stops AddNewRecords from carrying over unsaved new
                // rows.
                recControl.Delete();
                this.DataChanged = true;
                this.ResetData = true;
              }
            }
        }
		
		
		// Get the list of BaseApplicationRecordControls
		public ApplicationsTableControlRow[] GetRecordControls()
		{	
			// Returns the rows in repeater item order, or null when the repeater cannot be found.
			// Callers such as SaveData and LoadData iterate the result directly.
			ArrayList recList = new ArrayList();
			
			Repeater rep = (Repeater)this.FindControl("ApplicationsTableControlRepeater");
			
			// A missing repeater yields null rather than an empty array, which is unlike
			// GetSelectedRecordControls.
			if (rep == null)
			{
				return null;
			}
						
			foreach (RepeaterItem repItem in rep.Items)
			{	
				ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
				recList.Add(recControl);
			}

			// The typed array has one entry per repeater item, so after DataBind index i lines up
			// with DataSource[i].
			return (ApplicationsTableControlRow[])(recList.ToArray(typeof(ApplicationsTableControlRow)));
		}
    

    // Holds the total number of records.
  	private int _TotalRecords;

  	// Holds the number of records displayed on a page (for pagination).
  	private int _PageSize;
  	
  	// Holds the index of the current page (for pagination).
  	private int _PageIndex;
  	
  	// Holds the page count (for pagination).
  	private int _TotalPages;
  	
  	// Indicates whether the data should be reloaded at prerender.
  	private bool _DataChanged = false;
  	
  	// Indicates whether pagination state (including sorting parameters) should be reset to the default values at prerender.
  	private bool _ResetData = false;

  	
  	// Holds the number of records added in the grid.
  	private int _AddNewRecord = 0;

  	// Holds the records that are deleted.
    private string _DeletedRecordIds;

    // Indicates whether the last page should be displayed.
  	private bool _DisplayLastPage = false;

  	// Holds the current sort order.
  	private OrderBy _CurrentSortOrder;

  	// Holds the records displayed in the table.
  	private ApplicationsRecord[] _DataSource;
    
  	// Default constructor.
  	public BaseApplicationsTableControl()
  	{
  		// Setup the event handlers.
  		
  	  	this.Init += new EventHandler(Control_Init);
	  	
  	  	// The handlers follow the page lifecycle: Init restores state, Load wires events,
  	  	// PreRender reloads and binds. Both button and filter events are raised between Load and
  	  	// PreRender.
  	  	this.Load += new EventHandler(Control_Load);
  	  	this.PreRender += new EventHandler(Control_PreRender);
	}
	
	
	/// <summary>
	/// Runs before view state is loaded. Filter values come from session only on the first request;
	/// sort order and paging come from session on every request, but on postbacks LoadViewState
	/// then replaces them.
	/// </summary>
	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
		// Both drop-down change handlers only set DataChanged. The new selection is read later in
		// CreateWhereClause during PreRender.
		CityFilter.SelectedIndexChanged += new EventHandler(CityFilter_SelectedIndexChanged);
		StateFilter.SelectedIndexChanged += new EventHandler(StateFilter_SelectedIndexChanged);
		
    string defaultValue = "";
	
      // On a postback the posted text box value wins, so the session copy is used only on the
      // first request. The empty-string test keeps a blank saved value from clearing the box.
      if (!Page.IsPostBack && this.InSession(this.ApplicationsSearch))
	       defaultValue = this.GetFromSession((WebControl)this.ApplicationsSearch);
		if (defaultValue != null && defaultValue != "")
	       this.ApplicationsSearch.Text = defaultValue;

	  // The same first-request-only restore is repeated for each filter control. Each block resets
	  // defaultValue first, so a value from a previous filter never leaks into the next one.
	  if (!Page.IsPostBack) {
		defaultValue = "";
        if (this.InSession(AvaliableToStartFromFilter))
	       defaultValue = this.GetFromSession(AvaliableToStartFromFilter);
	    if (defaultValue != null && defaultValue != "")
	       AvaliableToStartFromFilter.Text = defaultValue;
	  }

	  if (!Page.IsPostBack) {
		defaultValue = "";
        if (this.InSession(AvaliableToStartToFilter))
	       defaultValue = this.GetFromSession(AvaliableToStartToFilter);
	    if (defaultValue != null && defaultValue != "")
	       AvaliableToStartToFilter.Text = defaultValue;
	  }

	  if (!Page.IsPostBack) {
		defaultValue = "";
        if (this.InSession(CityFilter))
	       defaultValue = this.GetFromSession(CityFilter);
	    if (defaultValue != null && defaultValue != "") {
	       // The list is not yet filled at Init, because PopulateCityFilter runs from DataBind. So
	       // the saved value is added as an item first, giving SelectedValue something to select;
	       // PopulateCityFilter later clears the items and re-selects the value.
	       CityFilter.Items.Add(new ListItem(defaultValue, defaultValue));
	       CityFilter.SelectedValue = defaultValue;
	    }
	  }

	  if (!Page.IsPostBack) {
		defaultValue = "";
        if (this.InSession(StateFilter))
	       defaultValue = this.GetFromSession(StateFilter);
	    if (defaultValue != null && defaultValue != "") {
	       StateFilter.Items.Add(new ListItem(defaultValue, defaultValue));
	       StateFilter.SelectedValue = defaultValue;
	    }
	  }

      // The sort order is stored in session as XML under "Order_By". When it is absent, a fresh
      // OrderBy(true, true) is used so that CurrentSortOrder is never null for the sort handlers.
      if (InSession(this, "Order_By"))
		  this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
      else
  	      this.CurrentSortOrder = new OrderBy(true, true);

	  // Page size defaults to 10 and page index to 0 when nothing is stored. A stored value that
	  // is not numeric makes Convert.ToInt32 throw here.
	  this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
	  this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
    
		// The entries just read are removed, so each saved state is applied only once. They come
		// back only when SaveControlsToSession runs, for example after a handler sets
		// Page.ShouldSaveControlsToSession before redirecting.
		this.ClearControlsFromSession();
	}

	/// <summary>
	/// Wires every click handler on each request, because event subscriptions do not survive
	/// between requests. Button events are raised after Load, so they must be attached here or
	/// earlier.
	/// </summary>
	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
		// Copies the current filter values to session on every load. The auto-complete overload of
		// CreateWhereClause has no access to these controls and reads those copies instead.
		this.SaveControlsToSession_Ajax();

		// Ask for confirmation before deleting.
		this.ApplicationsDeleteButton.Attributes.Add("onClick", "return (confirm('" + this.Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

		// Setup the pagination events.
		this.ApplicationsPagination.FirstPage.Click += new ImageClickEventHandler(ApplicationsPagination_FirstPage_Click);
		// Each pagination handler only changes PageIndex, PageSize or DisplayLastPage and sets
		// DataChanged. The actual page fetch and clamping happen in LoadData.
		this.ApplicationsPagination.LastPage.Click += new ImageClickEventHandler(ApplicationsPagination_LastPage_Click);
		this.ApplicationsPagination.NextPage.Click += new ImageClickEventHandler(ApplicationsPagination_NextPage_Click);
		this.ApplicationsPagination.PageSizeButton.Click += new EventHandler(ApplicationsPagination_PageSizeButton_Click);
		this.ApplicationsPagination.PreviousPage.Click += new ImageClickEventHandler(ApplicationsPagination_PreviousPage_Click);

		// Setup the sorting events.
		this.AddressLabel.Click += new EventHandler(AddressLabel_Click);
		// Each header link button toggles the sort on one column; see AddressLabel_Click for the
		// rule all of them share.
		this.AvaliableToStartLabel.Click += new EventHandler(AvaliableToStartLabel_Click);
		this.CityLabel1.Click += new EventHandler(CityLabel1_Click);
		this.EmailAddressLabel.Click += new EventHandler(EmailAddressLabel_Click);
		this.FirstNameLabel.Click += new EventHandler(FirstNameLabel_Click);
		this.HomePhoneLabel.Click += new EventHandler(HomePhoneLabel_Click);
		this.ImageLabel.Click += new EventHandler(ImageLabel_Click);
		this.JobOpeningIDLabel1.Click += new EventHandler(JobOpeningIDLabel1_Click);
		this.LastNameLabel.Click += new EventHandler(LastNameLabel_Click);
		this.SSNLabel.Click += new EventHandler(SSNLabel_Click);
		this.StateLabel1.Click += new EventHandler(StateLabel1_Click);
		this.WorkPhoneLabel.Click += new EventHandler(WorkPhoneLabel_Click);
		this.ZIPLabel.Click += new EventHandler(ZIPLabel_Click);

		// Setup the button events.
		this.ApplicationsCopyButton.Click += new ImageClickEventHandler(ApplicationsCopyButton_Click);
		this.ApplicationsDeleteButton.Click += new ImageClickEventHandler(ApplicationsDeleteButton_Click);
		this.ApplicationsEditButton.Click += new ImageClickEventHandler(ApplicationsEditButton_Click);
		this.ApplicationsExportCSVButton.Click += new ImageClickEventHandler(ApplicationsExportCSVButton_Click);
		this.ApplicationsExportExcelButton.Click += new ImageClickEventHandler(ApplicationsExportExcelButton_Click);

		// The import page is addressed relative to this page and receives the table name as a
		// query parameter.
		this.ApplicationsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Applications";
		// The client script opens the encrypted import URL in a centred 700 by 500 window and
		// returns false, which cancels the browser's normal submit of this button.
		this.ApplicationsImportButton.Attributes["onClick"] = "window.open('" + this.Page.EncryptUrlParameter(this.ApplicationsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";

		this.ApplicationsImportButton.Click += new ImageClickEventHandler(ApplicationsImportButton_Click);
		this.ApplicationsNewButton.Click += new ImageClickEventHandler(ApplicationsNewButton_Click);
		this.ApplicationsPDFButton.Click += new ImageClickEventHandler(ApplicationsPDFButton_Click);
		this.ApplicationsRefreshButton.Click += new ImageClickEventHandler(ApplicationsRefreshButton_Click);
		this.ApplicationsResetButton.Click += new ImageClickEventHandler(ApplicationsResetButton_Click);
		this.ApplicationsWordButton.Click += new ImageClickEventHandler(ApplicationsWordButton_Click);
		// The filter and search buttons are theme wrappers, so the click event is taken from their
		// inner Button.
		this.ApplicationsFilterButton.Button.Click += new EventHandler(ApplicationsFilterButton_Click);
		this.ApplicationsSearchButton.Button.Click += new EventHandler(ApplicationsSearchButton_Click);
	}
	
	
	
  // Read data from database. Returns an array of records that can be assigned
  // to the DataSource table control property.
  public virtual void LoadData()
  {
    // Only called from PreRender, after the page size and index have been restored from session or
    // view state and after the handlers have adjusted them.
    try {
        // When the where clause reports RunQuery as false, no count or fetch is done. The data
        // source becomes an empty array, and only the blank or new rows from AddNewRecords are
        // shown.
        WhereClause wc = this.CreateWhereClause();
        if (wc != null && !wc.RunQuery) {
        this.DataSource = (ApplicationsRecord[])(new ArrayList(0).ToArray(typeof(ApplicationsRecord)));
        this.AddNewRecords();
        return;
      }
      OrderBy orderBy = CreateOrderBy();

      // Use pagination if the total number of records is greater than the page size.
        this.GetPageSize();
   
      // The TotalRecords setter also recomputes TotalPages from PageSize, so PageSize must already
      // be set. For example, 23 records at size 10 give 3 pages. The index is then clamped: it
      // becomes 0 when there are no pages or it is negative, and the last page when
      // DisplayLastPage is set or it overshoots, so index 5 with 3 pages becomes 2.
      this.TotalRecords = ApplicationsTable.GetRecordCount(wc);
      
      // Adjust the current page index if it falls outside the collection.
      if (this.TotalPages <= 0 || this.PageIndex < 0)
        this.PageIndex = 0;
      else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
        this.PageIndex = this.TotalPages - 1;
      
      // There are three sources for the rows: none when the count is zero; the rows already on
      // screen when blank rows are being added; otherwise a fresh page from the database using the
      // clamped index and size.
      if (this.TotalRecords <= 0)
      {
        // no records are returned.
        this.DataSource = (ApplicationsRecord[])(new ArrayList(0).ToArray(typeof(ApplicationsRecord)));
      }
      else if(AddNewRecord > 0)
      {
          
          //Cache data in session...need to save in session all the modified records
          //Since this data is spreaded across multiple tables the only way to restore the information is to save it in seesion
          //and restore session in LoadData function
          ArrayList recList = new ArrayList(0);
          
          // When blank rows are requested, the grid is rebuilt from its own existing rows instead
          // of querying. Each row re-reads its record and UI values, so unsaved edits survive when
          // the blank rows are placed on top.
          ApplicationsTableControlRow[] recControls = this.GetRecordControls();
          for (int i = 0; i < recControls.Length; i++)
          {
                 // New rows are skipped here because AddNewRecords rebuilds them from the
                 // repeater, and counting them here too would duplicate them.
                 if(recControls[i].IsNewRecord == false)
                 {                    
                     recControls[i].DataSource = recControls[i].GetRecord();
                     recControls[i].GetUIData();
                     recList.Add(recControls[i].DataSource);
                     UIData.Add(recControls[i].PreservedUIData());
                 }
          }
         
          // In this branch UIData holds one entry per existing row, in the same order as the
          // records. That keeps the two lists aligned after AddNewRecords prepends to both.
          this.DataSource = (ApplicationsRecord[])(recList.ToArray(typeof(ApplicationsRecord)));
      }
      else
      {
          // get the records from the posted data
        this.DataSource = ApplicationsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
      }
      // Runs on every path, including the empty-count path. Pending blank rows and unsaved new
      // rows are therefore always placed at the top of whatever was loaded.
      this.AddNewRecords();
      // Clears the select-all box so it does not stay checked over a freshly loaded set of rows.
      this.ApplicationsToggleAll.Checked = false;
    } catch(Exception ex) {
        // Any failure is rethrown as a new exception. Its message is the original message plus "
        // InnerException: " and the inner message, and it carries the original inner exception
        // rather than the caught one. PreRender shows that message as an alert.
        string msg = ex.Message;
        if (ex.InnerException != null) {
            msg = msg + " InnerException: " + ex.InnerException.Message;
        }        
        throw new Exception(msg, ex.InnerException);
      }
  }
   
  
  // Populate the UI controls.
  public override void DataBind()
  {
    // Returns early when DataSource is null, which happens when LoadData did not run on this
    // request. The rows and headers then keep what view state restored.
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null)
      return;

    // For each record, set the record control's data source and call its DataBind method.
    this.PreFetchForeignKeyValues();

    // Populate the pagination controls.
    this.BindPaginationControls();

    // If the repeater is missing, binding stops after the pagination controls, and the header
    // hooks and alt-row setup are skipped.
    Repeater rep = (Repeater)this.FindControl("ApplicationsTableControlRepeater");
    if (rep == null)
        return;

    rep.DataSource = this.DataSource;
    rep.DataBind();

    int index = 0;
    // Each repeater item's row is bound to the record at the same index. The UIData entry is
    // passed only when one exists at that index, because UIData can be shorter than DataSource.
    foreach (RepeaterItem repItem in rep.Items)
    {
          ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");      
          recControl.DataSource = this.DataSource[index];
          
          //UIData contains the UI information to be preserved
          if(UIData.Count > index)
            recControl.PreviousUIData = UIData[index];    
                      
          recControl.DataBind();
          // Rows recorded for deferred deletion are bound but hidden. This keeps them out of view
          // across rebinds until SaveData deletes them or Refresh clears the list.
          recControl.Visible = !this.InDeletedRecordIds(recControl);
          index += 1;
    }
    
    // call databind for the header controls
    this.SetAddressLabel();
    // The header hooks run after the rows are bound; most are empty and meant to be overridden.
    this.SetApplicationsSearch();
    this.SetAvaliableToStartLabel();
    this.SetAvaliableToStartLabel1();
    // SetCityFilter and SetStateFilter refill their drop-downs from the database on every bind
    // while keeping the current selection.
    this.SetCityFilter();
    this.SetCityLabel();
    this.SetCityLabel1();
    this.SetEmailAddressLabel();
    this.SetFirstNameLabel();
    this.SetHomePhoneLabel();
    this.SetImageLabel();
    this.SetJobOpeningIDLabel1();
    this.SetLastNameLabel();
    this.SetSSNLabel();
    this.SetStateFilter();
    this.SetStateLabel();
    this.SetStateLabel1();
    this.SetWorkPhoneLabel();
    this.SetZIPLabel();
    
    // setup alt rows
	bool shouldSetAlt = true;
	// Only the first row shows its ApplicationsTableControlAltRow, with the first expand/collapse
	// icon. Every other row hides it and gets the second icon, and rows without that control are
	// left as they are.
	ApplicationsTableControlRow[] recCtrlArr = this.GetRecordControls();
    for (int altCounter = 0; altCounter < recCtrlArr.Length; altCounter++) {
        Control altRow = MiscUtils.FindControlRecursively(recCtrlArr[altCounter], "ApplicationsTableControlAltRow");
        if (altRow != null)
        {
            if (shouldSetAlt && altCounter == 0) {
                altRow.Visible = true;
                recCtrlArr[altCounter].ApplicationsRowExpandCollapseRowButton.ImageUrl = "../Images/icon_expandcollapserow.gif";
            } else {
                altRow.Visible = false;
                recCtrlArr[altCounter].ApplicationsRowExpandCollapseRowButton.ImageUrl = "../Images/icon_expandcollapserow2.gif";
            }
        }
    }
    // Called last, so that overrides see fully bound rows and headers.
    this.SetFormulaControls();
    
  }
  public virtual void SetFormulaControls()
  {
  }





  /// <summary>
  /// Does nothing when DataSource is null. Otherwise it hands the whole current data source and the
  /// JobOpeningID column to the page in one call, before any row is bound.
  /// </summary>
  public void PreFetchForeignKeyValues() {
    if (this.DataSource == null) 
        return;
    this.Page.PregetDfkaRecords(ApplicationsTable.JobOpeningID, this.DataSource);
  }
  
  /// <summary>
  /// Called from PreRender on every request. It registers the four export and report buttons as
  /// postback triggers, since their handlers write a file attachment into the Response.
  /// </summary>
  public virtual void RegisterPostback()
  {
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsExportCSVButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsExportExcelButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsPDFButton"));
    Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsWordButton"));
  }    
  
  #region Helper Methods
  
    /// <summary>
    /// A new FormulaEvaluator is created for each call, with the given record and this control as
    /// context. A null result becomes an empty string. A non-null format goes through
    /// BaseFormulaUtils.Format; otherwise ToString is used.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
        FormulaEvaluator fe = new FormulaEvaluator();
        fe.DataSource = dataSourceForEvaluate;
        fe.CallingControl = this;
        object o = fe.Evaluate(formula);
        if (o == null) {
            return "";
        }
        if (format != null) {
            return JobApplication.Data.BaseFormulaUtils.Format(o, format);
        }
        return o.ToString();
    }
    
    /// <summary>
    /// Shorthand for evaluating with no record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return this.EvaluateFormula(formula, null, null);
    }
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
        return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

  // Resets the pagination, sorting and filtering state to the initial state.
  public virtual void ResetControl()
  {
    // Clears every filter, resets the sort and sets PageIndex to 0. Unlike the Reset button
    // handler, it does not set DataChanged, so the caller must request a reload for the grid to
    // reflect the change.
    this.CityFilter.ClearSelection();
    this.StateFilter.ClearSelection();
    this.ApplicationsSearch.Text = "";
    this.AvaliableToStartFromFilter.Text = "";
    this.AvaliableToStartToFilter.Text = "";
    this.CurrentSortOrder.Reset();
    // After resetting the current object, the sort is replaced by the session copy when one
    // exists, otherwise by a fresh default OrderBy.
    if (this.InSession(this, "Order_By"))
      this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    else
  	  this.CurrentSortOrder = new OrderBy(true, true);
    this.PageIndex = 0;
  }
  
  // Populate the pagination controls.
  protected virtual void BindPaginationControls()
  {
    // Populate the pagination controls.
    this.ApplicationsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
     
    // First and Previous are disabled on page 0, and Last and Next on the final page. For example,
    // 23 records at size 10 give 3 pages, so at index 2 Next and Last are off and First and
    // Previous are on.
    this.ApplicationsPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (TotalPages == 0) this.ApplicationsPagination.LastPage.Enabled = false;

    // With zero pages the index is 0, which does not equal TotalPages - 1 (that is, -1). So the
    // following line is what disables Next, and likewise Last, for an empty table.
    this.ApplicationsPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
    if (TotalPages == 0) this.ApplicationsPagination.NextPage.Enabled = false;

    this.ApplicationsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

    // The page number is shown 1-based, so index 2 is displayed as "3". With no pages it shows
    // "0".
    if (this.TotalPages > 0)
      this.ApplicationsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
    else
      this.ApplicationsPagination.CurrentPage.Text = "0";

    // These totals reflect the last LoadData on this request.
    this.ApplicationsPagination.PageSize.Text = this.PageSize.ToString();
    this.ApplicationsPagination.TotalItems.Text = this.TotalRecords.ToString();
    this.ApplicationsPagination.TotalPages.Text = this.TotalPages.ToString();
  }
  
  // Persist the updated information in table rows.
  public virtual void SaveData()
  {
    // Rows listed for deferred deletion are deleted; other visible rows are saved. Hidden rows
    // that are not in the list, such as discarded new rows, are skipped.
    foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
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
    // Forces a reload in PreRender. Because ResetData is set, AddNewRecords will not copy the
    // just-saved rows back in as new records.
    this.DataChanged = true;
    this.ResetData = true;
    // All rows are marked as no longer new only after every save has run. From then on they count
    // as stored records for deferred deletion.
    foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
    {
      recCtl.IsNewRecord = false;
    }
    // The pending deletions have been carried out, so the list is cleared. This also clears it in
    // view state, because SaveViewState writes this property.
    this.DeletedRecordIds = null;   
  }

  // Returns the current sort order.
  public virtual OrderBy CreateOrderBy()
  {
    // Returns the live CurrentSortOrder object, not a copy. A caller that changes the result
    // changes this control's sort.
    return this.CurrentSortOrder;
  }
  
  // Creates a where clause that will filter the table column by the search controls and drop-down filter controls
  public virtual WhereClause CreateWhereClause()
  {
    // Clears the table's InnerFilter before building the clause. The clause combines the search
    // text with the date-range, City and State filters, and each part is added with iAND only when
    // its control has a value.
    ApplicationsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

    // Compose the WHERE clause consisting of:
	  // 1. Static clause defined at design time.
	  // 2. User selected search criteria.
	  // 3. User selected filter criteria.
    
    if (MiscUtils.IsValueSelected(ApplicationsSearch)) {
    // compose search clause
        
        //remove ... from the beginning and end of the text
        if (this.ApplicationsSearch.Text.StartsWith("...")) this.ApplicationsSearch.Text = this.ApplicationsSearch.Text.Substring(3, this.ApplicationsSearch.Text.Length-3);
        // Strips an ellipsis that a chosen auto-complete suggestion may carry, and writes the
        // result back to the text box. For example, "...oak..." becomes "oak...", then "oak". A
        // value of just "..." becomes empty after the first strip.
        if (this.ApplicationsSearch.Text.EndsWith("...")) this.ApplicationsSearch.Text = this.ApplicationsSearch.Text.Substring(0, this.ApplicationsSearch.Text.Length-3);        
        // The selected value falls back to the session copy of the search box.
        string selectedValue = MiscUtils.GetSelectedValue(ApplicationsSearch, GetFromSession(ApplicationsSearch));
        // Checked again after stripping, so text that was only the ellipsis is tested once more
        // before a clause is added.
        if (MiscUtils.IsValueSelected(ApplicationsSearch)) {
          WhereClause searchWhereClause = new WhereClause();
            // One clause matches the search text anywhere in FirstName or LastName (iOR between
            // the two). That group is then combined with the filters through iAND.
            searchWhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, selectedValue, true, false);
            searchWhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, selectedValue, true, false);
            wc.iAND(searchWhereClause);
        }
    }

    // The date text is parsed with the "G" pattern and reduced to its short date string. "
    // 00:00:00" is appended so the lower bound starts at the beginning of the chosen day.
    if (MiscUtils.IsValueSelected(AvaliableToStartFromFilter)) {
      string tmpStr = MiscUtils.GetSelectedValue(AvaliableToStartFromFilter, GetFromSession(AvaliableToStartFromFilter));
      DateTime tmpDate = DateParser.ParseDate(tmpStr, "G");
      // The short date string follows the current culture, so the bound is sent as text in that
      // culture's date format.
      tmpStr = tmpDate.ToShortDateString() + " 00:00:00";
      wc.iAND(ApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, tmpStr, false, false);
    }
    
    if (MiscUtils.IsValueSelected(AvaliableToStartToFilter)) {
      string tmpStr = MiscUtils.GetSelectedValue(AvaliableToStartToFilter, GetFromSession(AvaliableToStartToFilter));
      DateTime tmpDate = DateParser.ParseDate(tmpStr, "G");
      // " 23:59:59" makes the upper bound inclusive of the whole chosen day, so any time on that
      // day still passes.
      tmpStr = tmpDate.ToShortDateString() + " 23:59:59";
      wc.iAND(ApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, tmpStr, false, false);
    }
    // City and State use exact equality with the selected drop-down value, falling back to the
    // session copy of that value.
    if (MiscUtils.IsValueSelected(CityFilter)) {
      wc.iAND(ApplicationsTable.City, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(CityFilter, GetFromSession(CityFilter)), false, false);
    }
    if (MiscUtils.IsValueSelected(StateFilter)) {
      wc.iAND(ApplicationsTable.State, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(StateFilter, GetFromSession(StateFilter)), false, false);
    }
     
    return wc;
  }
  
	/// <summary>
	/// Builds the same kind of clause for auto-completion without touching the page's controls. The
	/// search text comes in as an argument, and the filter values come from session entries written
	/// during Load.
	/// </summary>
	public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
    ApplicationsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

    // The page path that SaveControlsToSession_Ajax stored in session is part of every session key
    // read below.
    string sessionPagePrefix = (string) HttpContext.Current.Session["AppRelativeVirtualPath"];
  
    // Compose the WHERE clause consisting of:
	// 1. Static clause defined at design time.
	// 2. User selected search criteria.
	// 3. User selected filter criteria.
	
    if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "ApplicationsSearch") {
    // compose search clause
    string searchPrefix = searchText;
    // Strips a leading and then a trailing "..." and trims whitespace. The search applies only
    // when fromSearchControl is exactly "ApplicationsSearch".
    if (searchText.StartsWith("...")) searchPrefix = searchText.Substring(3, searchText.Length- 3);
    if (searchPrefix.EndsWith("...")) searchPrefix = searchPrefix.Substring(0, searchPrefix.Length- 3);

    // Trimming happens after the ellipsis strip, so spaces inside "... oak ..." are also removed.
    searchPrefix = searchPrefix.Trim();
       if (MiscUtils.IsValueSelected(searchText)) {
          WhereClause searchWhereClause = new WhereClause();
          // The mode name is compared in lower case, so its capitalization does not matter. In
          // word-start mode each name column matches when it starts with the prefix, or contains
          // the separator string followed by the prefix.
          if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")) {
              searchWhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Starts_With, searchPrefix, true, false);
              // The separator string is placed in front of the prefix exactly as given. With the
              // auto-complete call that string is "[!a-zA-Z0-9]", so the Contains value is that
              // text followed by the prefix.
              searchWhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchPrefix, true, false);
          
              searchWhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Starts_With, searchPrefix, true, false);
              searchWhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + searchPrefix, true, false);

          } else {
              // In any other mode the prefix may appear anywhere in either name column.
              searchWhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchPrefix, true, false);
              searchWhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, searchPrefix, true, false);
          }
          wc.iAND(searchWhereClause);
      }
    }
    // Each filter value is read from a session key made of the session id, the stored page path
    // and the filter name with "_Ajax" appended. The date bounds are widened to the whole day,
    // just as in the control-based overload.
    string AvaliableToStartFromFilter_Ajax = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + sessionPagePrefix + "AvaliableToStartFromFilter_Ajax"];
    if (MiscUtils.IsValueSelected(AvaliableToStartFromFilter_Ajax))
    {

      DateTime tmpDate = DateParser.ParseDate(AvaliableToStartFromFilter_Ajax, "G");
      AvaliableToStartFromFilter_Ajax = tmpDate.ToShortDateString() + " 00:00:00";
      wc.iAND(ApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, AvaliableToStartFromFilter_Ajax, false,                      false);
    }
    string AvaliableToStartToFilter_Ajax = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + sessionPagePrefix + "AvaliableToStartToFilter_Ajax"];
    if (MiscUtils.IsValueSelected(AvaliableToStartToFilter_Ajax))
    {
    
      DateTime tmpDate = DateParser.ParseDate(AvaliableToStartToFilter_Ajax, "G");
      AvaliableToStartToFilter_Ajax = tmpDate.ToShortDateString() + " 23:59:59";
      wc.iAND(ApplicationsTable.AvaliableToStart, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, AvaliableToStartToFilter_Ajax, false,                      false);
    }
    // City and State from session are matched exactly. An empty or missing value adds no
    // condition.
    string CityFilter_Ajax = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + sessionPagePrefix + "CityFilter_Ajax"];
    if (MiscUtils.IsValueSelected(CityFilter_Ajax))
    {
    
      wc.iAND(ApplicationsTable.City, BaseFilter.ComparisonOperator.EqualsTo, CityFilter_Ajax, false, false);
    }
    string StateFilter_Ajax = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + sessionPagePrefix + "StateFilter_Ajax"];
    if (MiscUtils.IsValueSelected(StateFilter_Ajax))
    {
    
      wc.iAND(ApplicationsTable.State, BaseFilter.ComparisonOperator.EqualsTo, StateFilter_Ajax, false, false);
    }
    return wc;
  }

  
    // Creates an auto-completion list
    public virtual string[] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)
    {
        // Suggests up to count distinct values taken from FirstName or LastName for records
        // matching the prefix and the session filters. At most 5 pages of 100 records, 500 in
        // total, are scanned.
        ArrayList resultList = new ArrayList();
        ArrayList resultInMiddleList = new ArrayList();

        int i=0;
        // Word-start mode is used for the query, with "[!a-zA-Z0-9]" as the separator string.
        // FormatSuggestions gets "[^a-zA-Z0-9]" as its separator regex.
        WhereClause wc = this.CreateWhereClause(prefixText, "ApplicationsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
        // The loop stops once enough suggestions exist or after page index 4. For example, with
        // count 10 and ten suggestions found in the first page, only one query runs.
        while (resultList.Count < count && i <5) {
            ApplicationsRecord[] recList = ApplicationsTable.GetRecords(wc, null, i, 100);
            string strItem = "";
            foreach (ApplicationsRecord rec in recList)
            {
                if (resultList.Count >= count)
                        break;
                        
                strItem = rec.Format(ApplicationsTable.FirstName);
                // The first name is used only if it contains the prefix, compared in upper case
                // under the current culture. A null formatted value is skipped.
                if (strItem != null && strItem.ToUpper(Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture)))
                {
                        bool formated = FormatSuggestions(prefixText, strItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                        // When the first name produced a new suggestion, the record's last name is
                        // not examined. So each record adds at most one suggestion.
                        if (formated) continue;
                }
                    
                // Reached when the first name did not match or its suggestion was a duplicate or
                // was rejected.
                strItem = rec.Format(ApplicationsTable.LastName);
                if (strItem != null && strItem.ToUpper(Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture)))
                {
                        bool formated = FormatSuggestions(prefixText, strItem, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                }
              }

              // A page shorter than 100 records is the last one, so no further query is made.
              if (recList.Length < 100) {
                break;
              }
              i++;
        }


        // Every entry starts with the same quote character, so the default sort orders them by the
        // suggestion text.
        resultList.Sort();

        // Copies the sorted list into a string array of exactly the number of suggestions found.
        string[] retList = new string[resultList.Count];
        Array.Copy(resultList.ToArray(), retList, resultList.Count);

        return retList;
    }


    // FormatSuggestions(serchText, resuliItem, columnLength, AutoTypeAheadDisplayFoundText, autoTypeAheadSearch, autoTypeAheadWordSeparators, resultList)

    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText,                               string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {        
        // i is the first case-insensitive position of the prefix in the item, or -1. The rest of
        // the method may move i to the start of the word that holds the match.
        int i = resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture));
        
        string formatedItem = null;
        bool indexFound = false;
        bool added = false;

        Regex regEx;
        Regex regExNoWhiteSpace;

        // In word-start mode a match in the middle of the item counts only after a separator. For
        // example, with item "Red-Oak Lane" and prefix "oak", i is 4, and the separator regex
        // matches "-Oak" at 3.
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && i != 0) {
            regEx = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (regEx.IsMatch(resultItem)) {
                i = regEx.Match(resultItem).Index;
                indexFound = true;
            }

            // Additional check for words that match the search string after a separator
            if (resultItem[i].ToString() != " ") {
                // When the separator is not a space, i moves back to the start of the whole
                // non-space run. In "Red-Oak Lane" the pattern matches "Red-Oak" at 0, so i
                // becomes 0.
                regExNoWhiteSpace = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (regExNoWhiteSpace.IsMatch(resultItem)) {
                    i = regExNoWhiteSpace.Match(resultItem).Index;
                    indexFound = true;
                }
            }
        }
        
        // An item is formatted only when the prefix is at the start, was found after a separator,
        // or the mode is anywhere-in-string. For example, "Broken" with "ok" in word-start mode
        // matches none of these, so nothing is added and false is returned.
        if (i == 0 || indexFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")) {
                    if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                    Regex regExStartWhiteSpace = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regExStartWhiteSpace.IsMatch(resultItem)) {
                        i = regExStartWhiteSpace.Match(resultItem).Index;
                        indexFound = true;
                    }
                    
                    // Text shown from i fits when it is at most columnLength long; otherwise it is
                    // cut, with ellipsis marks counted in the width. With width 50 and a
                    // 70-character item, i = 0 gives 47 characters plus "...", and i = 10 gives
                    // "..." plus 44 characters plus "...".
                    if (resultItem.Length - i <= columnLength) {
                        if (i == 0) {
                            formatedItem = resultItem;
                        } else {
                            formatedItem = "..." + resultItem.Substring(i, resultItem.Length - i);;
                        }
                    } else {
                        if (i == 0) {
                            formatedItem = resultItem.Substring(i, columnLength - 3) + "...";
                        } else {
                            formatedItem = "..." + resultItem.Substring(i, columnLength - 6) + "...";
                        }
                    }
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
                    // Centres the match in a window of columnLength characters. With width 50, a
                    // 120-character item and i = 60, half is 25, so the result is "..." plus the
                    // characters from 35 to 84 plus "...".
                    int halfOfColumnLength = columnLength / 2;
                    if (resultItem.Length <= columnLength) {
                        formatedItem = resultItem;
                    } else if (i + prefixText.Length == columnLength) {
                            //if prefix text ends at columnLength then show the text from the beginning
                            formatedItem = resultItem.Substring(0, columnLength) + "...";
                    } else if (resultItem.Length - i < halfOfColumnLength) {
                        formatedItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    } else if (i <= halfOfColumnLength) {
                        formatedItem = resultItem.Substring(0, columnLength) + "...";
                    } else {
                        formatedItem = "..." + resultItem.Substring(i - halfOfColumnLength, columnLength) + "...";
                    }
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                    // The text is cut at the first whitespace after the match, so it ends
                    // with the matched word.
                    Regex regExAtEnd = new Regex(@"\s", RegexOptions.IgnoreCase);
                    // Finds where the match ends, searching from i, and falls back to i + 1 when
                    // the prefix is not found. i then becomes the first whitespace at or after
                    // that point, or the item length. For example, "Oak Lane" with prefix "Oak"
                    // gives i = 3 and the text "Oak...".
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(i, 0), StringComparison.CurrentCultureIgnoreCase);
                    matchEnd = (matchEnd < 0) ? i + 1 : matchEnd + prefixText.Length;
                    if (regExAtEnd.IsMatch(resultItem, matchEnd)) {
                        i = regExAtEnd.Match(resultItem, matchEnd).Index;
                    } else {
                        i = resultItem.Length;
                    }
                
                    // Keeps i within the item so the substring calls stay in range.
                    if (i > resultItem.Length) {
                        i = resultItem.Length;
                    }
                    // Short enough text is shown from the start up to i. Otherwise the
                    // columnLength - 3, or columnLength - 6, characters ending at i are shown with
                    // leading "...", and with trailing "..." when text was cut after i.
                    if (i <= columnLength) {
                        if (i == resultItem.Length) {
                            formatedItem = resultItem.Substring(0, i);
                        } else {
                            formatedItem = resultItem.Substring(0, i) + "...";
                        }
                    } else {
                        if (i == resultItem.Length) {
                            formatedItem = "..." + resultItem.Substring(i - (columnLength - 3), columnLength - 3);
                        } else {
                            formatedItem = "..." + resultItem.Substring(i - (columnLength - 6), (columnLength - 6)) + "...";                      
                        }
                    }
                }
            
                //get rid of white space and add to the list
                int itemIndex = formatedItem.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
                // Multi-line values are cut back to the single line that holds the match. The
                // first line break after the match ends the text, and a trailing "..." is kept if
                // it was there.
                Regex crlfReg1 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int crlfFoundIndex1 = -1;
                //get the first \n that appears after matched search string
                if (crlfReg1.IsMatch(formatedItem, itemIndex)) {
                        crlfFoundIndex1 = crlfReg1.Match(formatedItem, itemIndex).Index;
                }

                // When a line break follows the match, the suggestion is cut there, so later lines
                // never appear in the list.
                if (crlfFoundIndex1 > -1) {
                    if (formatedItem.EndsWith("...")) {
                        formatedItem = formatedItem.Substring(0, crlfFoundIndex1) + "...";
                    } else {
                        formatedItem = formatedItem.Substring(0, crlfFoundIndex1);
                    }
                }
                    
                    
                // Searching right to left from the match finds the nearest line break before it.
                // Everything up to and including that break is then dropped.
                Regex crlfReg2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase |
                                             RegexOptions.RightToLeft);
                int crlfFoundIndex2 = -1;
                //get the last \n that appears before matched search string
                if (crlfReg2.IsMatch(formatedItem, itemIndex)) {
                    crlfFoundIndex2 = crlfReg2.Match(formatedItem, itemIndex).Index;
                }
                if (crlfFoundIndex2 > -1) {

                    // The leading "..." is put back after the cut, so the suggestion still shows
                    // that text before it was omitted.
                    if (formatedItem.StartsWith("...")) {
                        formatedItem = "..." + formatedItem.Substring(crlfFoundIndex2 + crlfReg2.Match(formatedItem, itemIndex).Length);
                    }
                    else
                    {
                        formatedItem = formatedItem.Substring(crlfFoundIndex2 + crlfReg2.Match(formatedItem, itemIndex).Length);
                    }
                }

                // Suggestions are stored wrapped in double quotes, and an identical quoted entry
                // is never added twice.
                if (formatedItem!= null && !resultList.Contains("\"" + formatedItem + "\""))
                {
                    resultList.Add("\"" + formatedItem + "\"");
                    added = true;
                }
        }
            // Returns true only when a new entry was added. The caller uses this to skip the
            // record's last name.
            return added;
    }
    
	
	protected virtual void GetPageSize()
	{

        if (this.ApplicationsPagination.PageSize.Text.Length > 0) {
        }
	}
	
	
	/// <summary>
	/// Places rows for new records at the top of DataSource and their UI state at the top of
	/// UIData. Pending blank rows come first, then unsaved new rows rebuilt from the repeater, then
	/// the loaded records.
	/// </summary>
	protected virtual void AddNewRecords()
	{
		ArrayList newRecordList = new ArrayList();
        List<Hashtable> newRecordUIData = new List<Hashtable>();    
        
    // Skipped when ResetData is set, as after SaveData, Refresh or an immediate delete. Unsaved
    // new rows are then dropped, while pending blank rows are still added.
    if (!this.ResetData) { 	
		//Iterate over the repeater to find the new records
		// iterate on all the records, load the record from the UI into the table class then save.
        Repeater rep = (Repeater)this.FindControl("ApplicationsTableControlRepeater");
      	    // Make sure that the repeater control was found on the page.
        if (rep == null)
        return;
			int index = 1;
			foreach(RepeaterItem repItem in rep.Items)
			{
  			  	ApplicationsTableControlRow recCtrl = (ApplicationsTableControlRow)repItem.FindControl("ApplicationsTableControlRow");
  			  	// Only visible new rows are carried over, so a new row hidden by deferred deletion
  			  	// disappears here.
  			  	if(recCtrl.Visible && recCtrl.IsNewRecord)
  			  	{
  			  		ApplicationsRecord rec = new ApplicationsRecord();
    // Each non-empty text box is parsed into its column on a fresh record. Empty boxes are
    // skipped, so Parse never receives an empty string.
    if (recCtrl.Address.Text != "") {
              rec.Parse(recCtrl.Address.Text, ApplicationsTable.Address);
    }

    if (recCtrl.AvaliableToStart.Text != "") {
              rec.Parse(recCtrl.AvaliableToStart.Text, ApplicationsTable.AvaliableToStart);
    }

    if (recCtrl.City.Text != "") {
              rec.Parse(recCtrl.City.Text, ApplicationsTable.City);
    }

    if (recCtrl.EmailAddress.Text != "") {
              rec.Parse(recCtrl.EmailAddress.Text, ApplicationsTable.EmailAddress);
    }

    if (recCtrl.FirstName.Text != "") {
              rec.Parse(recCtrl.FirstName.Text, ApplicationsTable.FirstName);
    }

    if (recCtrl.HomePhone.Text != "") {
              rec.Parse(recCtrl.HomePhone.Text, ApplicationsTable.HomePhone);
    }

    if (recCtrl.JobOpeningID.Text != "") {
              rec.Parse(recCtrl.JobOpeningID.Text, ApplicationsTable.JobOpeningID);
    }

    if (recCtrl.LastName.Text != "") {
              rec.Parse(recCtrl.LastName.Text, ApplicationsTable.LastName);
    }

    if (recCtrl.SSN.Text != "") {
              rec.Parse(recCtrl.SSN.Text, ApplicationsTable.SSN);
    }

    if (recCtrl.State.Text != "") {
              rec.Parse(recCtrl.State.Text, ApplicationsTable.State);
    }

    if (recCtrl.WorkPhone.Text != "") {
              rec.Parse(recCtrl.WorkPhone.Text, ApplicationsTable.WorkPhone);
    }

    if (recCtrl.ZIP.Text != "") {
              rec.Parse(recCtrl.ZIP.Text, ApplicationsTable.ZIP);
    }
  			  		// The row's UI state is kept at the same position as its rebuilt record, so
  			  		// the two lists stay aligned.
  			  		newRecordUIData.Add(recCtrl.PreservedUIData());
  			  		newRecordList.Add(rec);
  			  	}
  			  	index += 1;
			}
    }
	  	// Add the newly created records to the DataSource.
	  	for(int addCounter = 1; addCounter<=this.AddNewRecord; addCounter++)
	  	{
	  		// Each requested blank row gets an empty record and an empty Hashtable. For example,
	  		// with AddNewRecord = 2, one unsaved new row and 10 loaded records, the result holds
	  		// 13 records: 2 blank, the typed row, then the 10.
	  		newRecordList.Insert(0, new ApplicationsRecord());
	  		newRecordUIData.Insert(0, new Hashtable());
	  	}
	  	// The request is used up here, so the blank rows are not added again on a later reload.
	  	this.AddNewRecord = 0;
	  	
	  	// The new records go in front of whatever LoadData placed in DataSource, which is a
	  	// non-null array on every path.
	  	if (newRecordList.Count > 0 ) {
			//append the datasource array to the record list	  	
			ArrayList list = new ArrayList(this.DataSource);
			list.InsertRange(0, newRecordList);
			this.DataSource = (ApplicationsRecord[])(list.ToArray(typeof(ApplicationsRecord)));
		}
		
		// UIData entries are prepended in the same order as the records, so DataBind's index
		// lookup still pairs them.
		if (newRecordUIData.Count > 0 ) {
		    // add uiData from newRecordUIData
		    this.UIData.InsertRange(0, newRecordUIData);
		}		
	}


  // keeps track of the deleted rows to delete them when the user clicks save.
  public void AddToDeletedRecordIds(ApplicationsTableControlRow rec)
  {
    // New rows have no stored record to delete, so they are never listed.
    if (rec.IsNewRecord)
	{
		 return;
	}

    // Ids are kept as bracketed entries joined by commas. For example, adding ids 7 and then 12
    // gives "[7],[12]".
    if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0) {
	  this.DeletedRecordIds += ",";
    }
	  
	// The brackets let InDeletedRecordIds match whole ids only, so "[1]" is not found inside
	// "[12]". Adding the same id twice only repeats it, which does not change the lookup.
	this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
  }
  
  // returns true if the row was deleted by the user
  protected virtual bool InDeletedRecordIds(ApplicationsTableControlRow rec)
  {
  	// A null or empty list means no row is pending deletion.
  	if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0) {
		return false;
	}
	    
    // A plain substring search for the bracketed id of the row.
    return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
  }

  /// <summary>
  /// The pending-deletion list. It is saved to and restored from view state, written to session,
  /// and cleared by SaveData and by the Refresh button.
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
 
	 //   Methods  to customize in the code behind file.

        public virtual void SetAddressLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetAvaliableToStartLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetAvaliableToStartLabel1()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetCityLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetCityLabel1()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetEmailAddressLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetFirstNameLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetHomePhoneLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetImageLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetJobOpeningIDLabel1()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetLastNameLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetSSNLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetStateLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetStateLabel1()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetWorkPhoneLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
        public virtual void SetZIPLabel()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
		
		
        public virtual void SetApplicationsSearch()
		{
			// Customize by overriding this method in the ApplicationsTableControl class.
		}
		
        /// <summary>
        /// Refills the list with at most 500 values and keeps the current selection, falling back
        /// to the value saved in session.
        /// </summary>
        public virtual void SetCityFilter()
        {
            this.PopulateCityFilter(MiscUtils.GetSelectedValue(CityFilter, GetFromSession(CityFilter)), 500);
        }

        public virtual void SetStateFilter()
        {
            this.PopulateStateFilter(MiscUtils.GetSelectedValue(StateFilter, GetFromSession(StateFilter)), 500);
        }

	

    // Fill the CityFilter list.
    protected virtual void PopulateCityFilter(string selectedValue, int maxItems)
    {
        // Rebuilds the list from scratch: an "All" entry with value "--ANY--" comes first,
        // followed by the distinct City values in ascending order, up to maxItems.
        this.CityFilter.Items.Clear();
        WhereClause wc = CreateWhereClause_CityFilter();
        // The "All" text comes from the resource entry Txt:All.
        this.CityFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(ApplicationsTable.City, OrderByItem.OrderDir.Asc);
        
        // The where clause from CreateWhereClause_CityFilter limits which values are offered; it
        // is empty unless overridden.
        string[] values = ApplicationsTable.GetValues(ApplicationsTable.City, wc, orderBy, maxItems);
        foreach(string val in values)
        {
            string dispVal;
            // For boolean columns the raw "true" or "false" is shown; other values go through the
            // column's Format. The item value is always the raw string.
            if (ApplicationsTable.City.IsColumnValueTypeBoolean()) {
                //use the "true" or "false" for boolean
                dispVal = val;
            } else {
                dispVal = ApplicationsTable.City.Format(val);
            }            
            ListItem li = new ListItem(dispVal, val);
            this.CityFilter.Items.Add(li);
        }

        // The previous selection is applied again after the items are rebuilt.
        MiscUtils.SetSelectedValue(this.CityFilter, selectedValue);

    }

    /// <summary>
    /// Only flags a reload. The page index is kept, and LoadData moves it to the last page if the
    /// filtered result now has fewer pages.
    /// </summary>
    protected virtual void CityFilter_SelectedIndexChanged(object sender, EventArgs args)
    {
        this.DataChanged = true;
    }

    // Fill the StateFilter list.
    protected virtual void PopulateStateFilter(string selectedValue, int maxItems)
    {
        // Works the same way as PopulateCityFilter, but for the State column and the StateFilter
        // list.
        this.StateFilter.Items.Clear();
        WhereClause wc = CreateWhereClause_StateFilter();
        this.StateFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(ApplicationsTable.State, OrderByItem.OrderDir.Asc);
        
        string[] values = ApplicationsTable.GetValues(ApplicationsTable.State, wc, orderBy, maxItems);
        foreach(string val in values)
        {
            string dispVal;
            if (ApplicationsTable.State.IsColumnValueTypeBoolean()) {
                //use the "true" or "false" for boolean
                dispVal = val;
            } else {
                dispVal = ApplicationsTable.State.Format(val);
            }            
            ListItem li = new ListItem(dispVal, val);
            this.StateFilter.Items.Add(li);
        }

        MiscUtils.SetSelectedValue(this.StateFilter, selectedValue);

    }

    /// <summary>
    /// Same as the City handler: it only flags a reload.
    /// </summary>
    protected virtual void StateFilter_SelectedIndexChanged(object sender, EventArgs args)
    {
        this.DataChanged = true;
    }

            
    /// <summary>
    /// Returns an empty clause, so every City value is offered. Override it to narrow the
    /// drop-down.
    /// </summary>
    public virtual WhereClause CreateWhereClause_CityFilter()
    {
        WhereClause wc = new WhereClause();
        return wc;
    }
    public virtual WhereClause CreateWhereClause_StateFilter()
    {
        WhereClause wc = new WhereClause();
        return wc;
    }


	  /// <summary>
	  /// All reloading happens here, after every event handler has run, so the grid reflects the
	  /// final state of the request.
	  /// </summary>
	  protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      // Any error on the current page should cancel this event.
      try 
      {
        // The reload runs inside a transaction, which is always ended in finally, even after an
        // error.
        DbUtils.StartTransaction();

        // Registered on every request, so the export buttons stay postback triggers however the
        // page was reached.
        this.RegisterPostback();
        // Reloads only when no handler has set ErrorOnPage and a flag or a page refresh calls for
        // it. After an error the grid keeps the rows restored from view state.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
        {
          this.LoadData();
          this.DataBind();
        }
      }
      catch (Exception ex)
      {
        // A load or bind failure becomes a client alert under the "BUTTON_CLICK_MESSAGE" key
        // instead of an error page.
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        // Runs whether or not LoadData and DataBind succeeded.
        DbUtils.EndTransaction();
      }
    }
	 //   To customize, override this method in ApplicationsTableControl.
  protected override void SaveControlsToSession()
  {
    // Call the base class's method first.
    base.SaveControlsToSession();

    // Save filter controls to values to session.
    this.SaveToSession(this.ApplicationsSearch, this.ApplicationsSearch.Text);
    // Writes the state that Control_Init reads back under the same keys. The sort is saved as XML
    // only when one exists.
    this.SaveToSession(this.AvaliableToStartFromFilter, this.AvaliableToStartFromFilter.Text);
    this.SaveToSession(this.AvaliableToStartToFilter, this.AvaliableToStartToFilter.Text);
    this.SaveToSession(this.CityFilter, this.CityFilter.SelectedValue);
    this.SaveToSession(this.StateFilter, this.StateFilter.SelectedValue);
    
    // Save the current sort order to session.
    if (this.CurrentSortOrder != null)
	    this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());

    // Save the current page index.
    this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());

    // Save the number of records to a session.
    this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

    // Save the deleted records to a session.
    this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
  }
  
  /// <summary>
  /// Runs on every Load and writes the current filter values under names ending in "_Ajax".
  /// </summary>
  protected void SaveControlsToSession_Ajax()
  {
    // Save filter controls to values to session.
    this.SaveToSession("ApplicationsSearch_Ajax", this.ApplicationsSearch.Text);
    this.SaveToSession("AvaliableToStartFromFilter_Ajax", this.AvaliableToStartFromFilter.Text);
    this.SaveToSession("AvaliableToStartToFilter_Ajax", this.AvaliableToStartToFilter.Text);
    this.SaveToSession("CityFilter_Ajax", this.CityFilter.SelectedValue);
    this.SaveToSession("StateFilter_Ajax", this.StateFilter.SelectedValue);
    
    // Stores this page's path so the auto-complete overload can rebuild the same session key
    // prefix.
    HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
  }

   //   To customize, override this method in ApplicationsTableControl.
  protected override void ClearControlsFromSession()
  {
    // Call the base class's method first.
    base.ClearControlsFromSession();

    // Clear filter controls values from the session.
    RemoveFromSession(this.ApplicationsSearch);
    // Clears every entry that SaveControlsToSession writes, so a saved state is applied once and
    // then discarded.
    RemoveFromSession(this.AvaliableToStartFromFilter);
    RemoveFromSession(this.AvaliableToStartToFilter);
    RemoveFromSession(this.CityFilter);
    RemoveFromSession(this.StateFilter);
    
    // Clear pagination state
    this.RemoveFromSession(this, "Order_By");
    this.RemoveFromSession(this, "Page_Index");
    this.RemoveFromSession(this, "Page_Size");

    // Clear the deleted records from the session.
    this.RemoveFromSession(this, "DeletedRecordIds");
  }
  
  // To customize, override this method in ApplicationsTableControl.
  protected override void LoadViewState(object savedState)
  {
    // Runs only on postbacks, after Init, so these values replace the sort and paging that Init
    // took from session.
    base.LoadViewState(savedState);

    // Load view state for pagination control.
    string orderByStr = (string)ViewState["ApplicationsTableControl_OrderBy"];
    // An empty or missing order string falls back to a default OrderBy, so CurrentSortOrder is
    // never null after this.
    if (orderByStr != null && orderByStr.Length > 0)
      this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
    else
      this.CurrentSortOrder = new OrderBy(true, true);

    // Page index and size are replaced only when present in view state; otherwise the values from
    // Init stay.
    if (ViewState["Page_Index"] != null)
      this.PageIndex = (int)ViewState["Page_Index"];

    if (ViewState["Page_Size"] != null)
       this.PageSize = (int)ViewState["Page_Size"];

    // Load view state for the DeletedRecordIds control.
    this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
  }

  // To customize, override this method in ApplicationsTableControl.
  protected override object SaveViewState()
  {
    // Save the view state for the pagination control.
    if (this.CurrentSortOrder != null)
     ViewState["ApplicationsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();

    // These entries are written before base.SaveViewState, so they are included in the state it
    // returns.
    ViewState["Page_Index"] = this.PageIndex;
    ViewState["Page_Size"] = this.PageSize;

    // Save the view state for the DeletedRecordIds control.
    ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

    // The deleted-id list is written even when null, which then restores as null on the next
    // postback.
    return (base.SaveViewState());
  }
  

         
    /// <summary>
    /// Each pagination handler changes only paging state and sets DataChanged; a failure sets
    /// ErrorOnPage, which cancels the reload in PreRender.
    /// </summary>
    public virtual void ApplicationsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
    {
    try {
    this.PageIndex = 0;
    this.DataChanged = true;
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
        
    /// <summary>
    /// The last page index is not known until the records are counted, so only a flag is set.
    /// LoadData moves the index to TotalPages - 1.
    /// </summary>
    public virtual void ApplicationsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
    {
    try {
    this.DisplayLastPage = true;
    this.DataChanged = true;
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
        
    /// <summary>
    /// No upper bound is checked here. For example, on index 2 of 3 pages the index becomes 3, and
    /// LoadData clamps it back to 2.
    /// </summary>
    public virtual void ApplicationsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
    {
    try {
    this.PageIndex += 1;
    this.DataChanged = true;
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
          
    /// <summary>
    /// Reads both the page size and the 1-based page number typed into the pager.
    /// </summary>
    public virtual void ApplicationsPagination_PageSizeButton_Click(object sender, EventArgs args)
    {
    try {
    this.DataChanged = true;
    // Non-numeric text throws here. The catch then sets ErrorOnPage, so the reload is skipped even
    // though DataChanged was already set. A size of 0 leaves TotalPages unchanged, because the
    // TotalRecords setter computes pages only for a positive size.
    this.PageSize = System.Convert.ToInt32(this.ApplicationsPagination.PageSize.Text);
    // The typed page number is 1-based, so 1 is subtracted. An out-of-range result is clamped in
    // LoadData.
    this.PageIndex = System.Convert.ToInt32(this.ApplicationsPagination.CurrentPage.Text) - 1;
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
        
    /// <summary>
    /// At index 0 nothing changes and no reload is requested.
    /// </summary>
    public virtual void ApplicationsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
    {
    try {
    if (this.PageIndex > 0) {
    this.PageIndex -= 1;
    this.DataChanged = true;
    }
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
        
            
    /// <summary>
    /// Every header sort handler follows one rule. If the column is not in the current sort, the
    /// sort is cleared and set to that column ascending; otherwise that column's direction is
    /// reversed. For example, clicking Address twice sorts ascending, then descending; clicking
    /// another column next sorts by that column alone.
    /// </summary>
    public virtual void AddressLabel_Click(object sender, EventArgs args)
    {
      // Find returns null when Address is not part of the current sort.
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.Address);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.Address, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void AvaliableToStartLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.AvaliableToStart);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.AvaliableToStart, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void CityLabel1_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.City);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.City, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void EmailAddressLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.EmailAddress);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.EmailAddress, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void FirstNameLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.FirstName);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.FirstName, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void HomePhoneLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.HomePhone);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.HomePhone, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void ImageLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.Image);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.Image, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void JobOpeningIDLabel1_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.JobOpeningID);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.JobOpeningID, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void LastNameLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.LastName);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.LastName, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void SSNLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.SSN);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.SSN, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void StateLabel1_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.State);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.State, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void WorkPhoneLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.WorkPhone);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.WorkPhone, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    public virtual void ZIPLabel_Click(object sender, EventArgs args)
    {
      OrderByItem sd = this.CurrentSortOrder.Find(ApplicationsTable.ZIP);
      if (sd == null) {
        this.CurrentSortOrder.Reset();
        this.CurrentSortOrder.Add(ApplicationsTable.ZIP, OrderByItem.OrderDir.Asc);
      } else {
        sd.Reverse();
      }
      this.DataChanged = true;

    }
        
            
    /// <summary>
    /// Opens the add page with the selected record's key, so the new record starts from a copy of
    /// it.
    /// </summary>
    public virtual void ApplicationsCopyButton_Click(object sender, ImageClickEventArgs args)
    {
    // The {PK} placeholder requires a checked row. Without one, EvaluateExpressions throws, and
    // the catch turns that into an alert with no redirect.
    string destPage = "../Applications/AddApplications.aspx?Applications={PK}";
    bool shouldRedirect = true;
    string errorMessage = null;
    try {
      DbUtils.StartTransaction();
    // The URL passes first through this control's expansion and then through the page's.
    destPage = ModifyRedirectUrl(destPage, "", false);
    destPage = this.Page.ModifyRedirectUrl(destPage, "", false);
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      Page.ErrorOnPage = true;
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    // The redirect runs after the try/finally, so the transaction is already ended. It also keeps
    // the catch block from intercepting the exception that Response.Redirect(string) uses to end
    // the request.
    if (shouldRedirect) {
    Page.ShouldSaveControlsToSession = true;
    this.Page.Response.Redirect(destPage);
    } else {
    if (errorMessage != null && !shouldRedirect) {
    Page.ShouldSaveControlsToSession = true;
    this.Page.CloseWindow(true);
    }
    }
    }
        
            
    /// <summary>
    /// Deletes the checked rows at once, inside one transaction, so a failure on any row rolls back
    /// the whole click.
    /// </summary>
    public virtual void ApplicationsDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
    try {
      DbUtils.StartTransaction();
      // Deletion is skipped when Page.IsPageRefresh is true.
      if (!Page.IsPageRefresh) {
        // Passing false deletes immediately and sets DataChanged and ResetData, so PreRender
        // reloads from the database.
        this.DeleteSelectedRecords(false);
      }
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    }
        
            
    /// <summary>
    /// Works like Copy but targets the edit page; a checked row is again required for {PK}.
    /// </summary>
    public virtual void ApplicationsEditButton_Click(object sender, ImageClickEventArgs args)
    {
    string destPage = "../Applications/EditApplications.aspx?Applications={PK}";
    bool shouldRedirect = true;
    string errorMessage = null;
    try {
      DbUtils.StartTransaction();
    destPage = ModifyRedirectUrl(destPage, "", false);
    destPage = this.Page.ModifyRedirectUrl(destPage, "", false);
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      Page.ErrorOnPage = true;
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    if (shouldRedirect) {
    Page.ShouldSaveControlsToSession = true;
    this.Page.Response.Redirect(destPage);
    } else {
    if (errorMessage != null && !shouldRedirect) {
    Page.ShouldSaveControlsToSession = true;
    this.Page.CloseWindow(true);
    }
    }
    }
        
            
    /// <summary>
    /// Exports with the grid's current where clause and sort order; the page index and size are not
    /// passed to the writer.
    /// </summary>
    public virtual void ApplicationsExportCSVButton_Click(object sender, ImageClickEventArgs args)
    {
    try {
      DbUtils.StartTransaction();
            WhereClause extraWhere = null;
      // Reads the filter controls again, so the export follows the current filters even before a
      // reload has shown them.
      extraWhere = CreateWhereClause();
      OrderBy orderByObj = null;
      orderByObj = CreateOrderBy();
    
      // The exported columns in export order.
      BaseColumn[] cols = {
            ApplicationsTable.FirstName, ApplicationsTable.LastName, ApplicationsTable.Address, ApplicationsTable.City, ApplicationsTable.State, ApplicationsTable.ZIP, ApplicationsTable.EmailAddress, ApplicationsTable.HomePhone, ApplicationsTable.WorkPhone, ApplicationsTable.SSN, ApplicationsTable.Image, ApplicationsTable.AvaliableToStart, ApplicationsTable.JobOpeningID, null
      };
      
      ExportDataToCSV writer = new ExportDataToCSV(ApplicationsTable.Instance, 
                                                   extraWhere, 
                                                   orderByObj, 
                                                   cols);
                                                   
      writer.Export(this.Page.Response);
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    }
        
            
    /// <summary>
    /// Uses the same filter and sort as the grid; each column is added with a display format.
    /// </summary>
    public virtual void ApplicationsExportExcelButton_Click(object sender, ImageClickEventArgs args)
    {
    try {
      DbUtils.StartTransaction();
            WhereClause extraWhere = null;
      extraWhere = CreateWhereClause();
      OrderBy orderByObj = null;
      orderByObj = CreateOrderBy();
    
      ExportDataToExcel excelWriter = new ExportDataToExcel(ApplicationsTable.Instance, 
                                                   extraWhere, 
                                                   orderByObj);
                                                   
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.FirstName,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.LastName,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.Address,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.City,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.State,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.ZIP,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.EmailAddress,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.HomePhone,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.WorkPhone,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.SSN,"Default"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.Image,"Default"));
            // Only AvaliableToStart uses the "Short Date" format; every other column uses
            // "Default".
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.AvaliableToStart,"Short Date"));
            excelWriter.AddColumn(new ExcelColumn(ApplicationsTable.JobOpeningID,"Default"));
                                                   
      excelWriter.Export(this.Page.Response);
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    }
        
            
    public virtual void ApplicationsImportButton_Click(object sender, ImageClickEventArgs args)
    {
    try {
      DbUtils.StartTransaction();
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    }
        
            
    /// <summary>
    /// Opens the add page with no record key, so no checked row is needed.
    /// </summary>
    public virtual void ApplicationsNewButton_Click(object sender, ImageClickEventArgs args)
    {
    // The URL has no brace, so EvaluateExpressions never raises the no-record error for this
    // button.
    string destPage = "../Applications/AddApplications.aspx";
    bool shouldRedirect = true;
    string errorMessage = null;
    try {
      DbUtils.StartTransaction();
    destPage = ModifyRedirectUrl(destPage, "", false);
    destPage = this.Page.ModifyRedirectUrl(destPage, "", false);
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      shouldRedirect = false;
      Page.ErrorOnPage = true;
      
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    if (shouldRedirect) {
    Page.ShouldSaveControlsToSession = true;
    this.Page.Response.Redirect(destPage);
    } else {
    if (errorMessage != null && !shouldRedirect) {
    Page.ShouldSaveControlsToSession = true;
    this.Page.CloseWindow(true);
    }
    }
    }
        
            
    /// <summary>
    /// Builds a PDF of every record matching the current filter and sort, reading them in batches
    /// of 5000, and sends it as an attachment named after the title.
    /// </summary>
    public virtual void ApplicationsPDFButton_Click(object sender, ImageClickEventArgs args)
    {
    try {
      DbUtils.StartTransaction();

    PDFReport pdfReport = new PDFReport();
    // Report layout settings are read from a properties file resolved relative to this page.
    pdfReport.SpecificReportFileName = this.Page.Server.MapPath("ShowApplicationsTableInSeparateRow.ApplicationsPDFButton.report"); // PDF report properties file

      pdfReport.Title = "Applications";

      pdfReport.AddColumn(ApplicationsTable.FirstName.Name, ReportEnum.Align.Left, "${FirstName}", ReportEnum.Align.Left, 30);
      pdfReport.AddColumn(ApplicationsTable.LastName.Name, ReportEnum.Align.Left, "${LastName}", ReportEnum.Align.Left, 30);
      pdfReport.AddColumn(ApplicationsTable.Address.Name, ReportEnum.Align.Left, "${Address}", ReportEnum.Align.Left, 30);
      pdfReport.AddColumn(ApplicationsTable.City.Name, ReportEnum.Align.Left, "${City}", ReportEnum.Align.Left, 30);
      pdfReport.AddColumn(ApplicationsTable.State.Name, ReportEnum.Align.Left, "${State}", ReportEnum.Align.Left, 20);
      pdfReport.AddColumn(ApplicationsTable.ZIP.Name, ReportEnum.Align.Left, "${ZIP}", ReportEnum.Align.Left, 20);
      pdfReport.AddColumn(ApplicationsTable.EmailAddress.Name, ReportEnum.Align.Left, "${EmailAddress}", ReportEnum.Align.Left, 30);
      pdfReport.AddColumn(ApplicationsTable.HomePhone.Name, ReportEnum.Align.Left, "${HomePhone}", ReportEnum.Align.Left, 20);
      pdfReport.AddColumn(ApplicationsTable.WorkPhone.Name, ReportEnum.Align.Left, "${WorkPhone}", ReportEnum.Align.Left, 20);
      pdfReport.AddColumn(ApplicationsTable.SSN.Name, ReportEnum.Align.Left, "${SSN}", ReportEnum.Align.Left, 15);
      pdfReport.AddColumn(ApplicationsTable.Image.Name, ReportEnum.Align.Left, "${Image}", ReportEnum.Align.Left, 30);
      pdfReport.AddColumn(ApplicationsTable.AvaliableToStart.Name, ReportEnum.Align.Left, "${AvaliableToStart}", ReportEnum.Align.Left, 20);
      pdfReport.AddColumn(ApplicationsTable.JobOpeningID.Name, ReportEnum.Align.Center, "${JobOpeningID}", ReportEnum.Align.Center, 15);

      // The batch size for database reads; recordNumber counts the records written so far.
      int pageSize = 5000;
      int recordNumber = 0;
      
      pdfReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
      pdfReport.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);

      BaseColumn[] selectedColumns = BaseApplicationsTable.GetColumns();
      

      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = this.CreateOrderBy();
      int pageIndex = 0;
      // The count is taken once, before fetching, and the loop stops as soon as that many records
      // have been written.
      int calculateTotalRecords = BaseApplicationsTable.GetRecordCount(wc);
      ApplicationsRecord[] recordList = null;
      // For example, 12000 matching records take batches of 5000, 5000 and 2000; the loop ends
      // when recordNumber reaches 12000.
      do {          
        recordList = BaseApplicationsTable.GetRecords(wc, orderBy, pageIndex, pageSize);
        // When RunQuery is false, the first batch is fetched but not written and the loop ends, so
        // the report has no data rows.
        if (recordList != null && recordList.Length > 0 && wc.RunQuery) {

          foreach (ApplicationsRecord rec in recordList) {
            //The record can be accessed over the fields of the record.
            //First TableName should be added then FieldName
            
              pdfReport.AddData("${FirstName}", rec.Format(ApplicationsTable.FirstName), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${LastName}", rec.Format(ApplicationsTable.LastName), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${Address}", rec.Format(ApplicationsTable.Address), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${City}", rec.Format(ApplicationsTable.City), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${State}", rec.Format(ApplicationsTable.State), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${ZIP}", rec.Format(ApplicationsTable.ZIP), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${EmailAddress}", rec.Format(ApplicationsTable.EmailAddress), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${HomePhone}", rec.Format(ApplicationsTable.HomePhone), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${WorkPhone}", rec.Format(ApplicationsTable.WorkPhone), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${SSN}", rec.Format(ApplicationsTable.SSN), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${Image}", rec.Format(ApplicationsTable.Image), ReportEnum.Align.Left);
              pdfReport.AddData("${AvaliableToStart}", rec.Format(ApplicationsTable.AvaliableToStart), ReportEnum.Align.Left, 100);
              pdfReport.AddData("${JobOpeningID}", rec.Format(ApplicationsTable.JobOpeningID), ReportEnum.Align.Center, 100);
              
            pdfReport.WriteRow();
          }        
          // The batch index moves on only after a non-empty batch has been written.
          pageIndex++;
          recordNumber += recordList.Length;                    
        }
      } while (recordList != null && recordList.Length > 0 && recordNumber < calculateTotalRecords && wc.RunQuery);

      // The report must be closed before its bytes are taken from ReportInByteArray.
      pdfReport.Close();
      // Writes the bytes to the response as a ".pdf" attachment named from the report title.
      BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(this.Page.Response, pdfReport.Title + ".pdf", pdfReport.ReportInByteArray, 0, true);
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    }
        
            
    /// <summary>
    /// Discards unsaved changes and reloads the grid.
    /// </summary>
    public virtual void ApplicationsRefreshButton_Click(object sender, ImageClickEventArgs args)
    {
    try {

      // Looks up the ApplicationsTableControl by id from the page root and changes the state of
      // that instance.
      ApplicationsTableControl recCtl = (ApplicationsTableControl)this.Page.FindControlRecursively("ApplicationsTableControl");
      recCtl.ResetData = true;
      // The pending-deletion list is removed from session and from the control, so rows hidden by
      // deferred deletion show again. ResetData makes AddNewRecords drop unsaved new rows on the
      // reload.
      recCtl.RemoveFromSession(recCtl, "DeletedRecordIds");
      recCtl.DeletedRecordIds = null;
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
        
            
    /// <summary>
    /// Clears the search text, the date filters and both drop-downs, restores the sort, and
    /// requests a reload.
    /// </summary>
    public virtual void ApplicationsResetButton_Click(object sender, ImageClickEventArgs args)
    {
    try {
    this.CityFilter.ClearSelection();
    this.StateFilter.ClearSelection();
    this.ApplicationsSearch.Text = "";
    this.AvaliableToStartFromFilter.Text = "";
    this.AvaliableToStartToFilter.Text = "";
    // The sort is reset and then replaced by the session copy when present, otherwise by a fresh
    // default. The page index is left for LoadData to clamp.
    this.CurrentSortOrder.Reset();
    if (this.InSession(this, "Order_By"))
      this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
    else
  	  this.CurrentSortOrder = new OrderBy(true, true);
    // The cleared filters are read again in CreateWhereClause during PreRender.
    this.DataChanged = true;
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
        
            
    /// <summary>
    /// Builds a Word document the same way as the PDF report, in batches of 5000 with the same stop
    /// rules, and sends it as a ".doc" attachment.
    /// </summary>
    public virtual void ApplicationsWordButton_Click(object sender, ImageClickEventArgs args)
    {
    try {
      DbUtils.StartTransaction();

    WordReport wordReport = new WordReport();
    wordReport.SpecificReportFileName = this.Page.Server.MapPath("ShowApplicationsTableInSeparateRow.ApplicationsWordButton.word"); // Word report properties file

      wordReport.Title = "Applications";

    wordReport.AddColumn(ApplicationsTable.FirstName.Name, ReportEnum.Align.Left, "${FirstName}", ReportEnum.Align.Left, 30);
    wordReport.AddColumn(ApplicationsTable.LastName.Name, ReportEnum.Align.Left, "${LastName}", ReportEnum.Align.Left, 30);
    wordReport.AddColumn(ApplicationsTable.Address.Name, ReportEnum.Align.Left, "${Address}", ReportEnum.Align.Left, 30);
    wordReport.AddColumn(ApplicationsTable.City.Name, ReportEnum.Align.Left, "${City}", ReportEnum.Align.Left, 30);
    wordReport.AddColumn(ApplicationsTable.State.Name, ReportEnum.Align.Left, "${State}", ReportEnum.Align.Left, 20);
    wordReport.AddColumn(ApplicationsTable.ZIP.Name, ReportEnum.Align.Left, "${ZIP}", ReportEnum.Align.Left, 20);
    wordReport.AddColumn(ApplicationsTable.EmailAddress.Name, ReportEnum.Align.Left, "${EmailAddress}", ReportEnum.Align.Left, 30);
    wordReport.AddColumn(ApplicationsTable.HomePhone.Name, ReportEnum.Align.Left, "${HomePhone}", ReportEnum.Align.Left, 20);
    wordReport.AddColumn(ApplicationsTable.WorkPhone.Name, ReportEnum.Align.Left, "${WorkPhone}", ReportEnum.Align.Left, 20);
    wordReport.AddColumn(ApplicationsTable.SSN.Name, ReportEnum.Align.Left, "${SSN}", ReportEnum.Align.Left, 15);
    wordReport.AddColumn(ApplicationsTable.Image.Name, ReportEnum.Align.Left, "${Image}", ReportEnum.Align.Left, 30);
    wordReport.AddColumn(ApplicationsTable.AvaliableToStart.Name, ReportEnum.Align.Left, "${AvaliableToStart}", ReportEnum.Align.Left, 20);
    wordReport.AddColumn(ApplicationsTable.JobOpeningID.Name, ReportEnum.Align.Center, "${JobOpeningID}", ReportEnum.Align.Center, 15);

      WhereClause wc = null;
      wc = CreateWhereClause();
      OrderBy orderBy = this.CreateOrderBy();
      // The batch size and counters work exactly as in the PDF handler.
      int pageSize = 5000;
      int pageIndex = 0;
      int recordNumber = 0;
      int calculateTotalRecords = BaseApplicationsTable.GetRecordCount(wc);
      wordReport.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
      wordReport.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);

      BaseColumn[] selectedColumns = BaseApplicationsTable.GetColumns();
      
      ApplicationsRecord[] recordList = null;      
      // Stops on an empty batch, when the pre-counted total has been written, or when RunQuery is
      // false.
      do {
        recordList = BaseApplicationsTable.GetRecords(wc, orderBy, pageIndex, pageSize);
        if (recordList != null && recordList.Length > 0 && wc.RunQuery) {

          foreach (ApplicationsRecord rec in recordList) {

              //The record can be accessed over the fields of the record.
              //First TableName should be added then FieldName

              wordReport.AddData("${FirstName}", rec.Format(ApplicationsTable.FirstName), ReportEnum.Align.Left, 100);
              wordReport.AddData("${LastName}", rec.Format(ApplicationsTable.LastName), ReportEnum.Align.Left, 100);
              wordReport.AddData("${Address}", rec.Format(ApplicationsTable.Address), ReportEnum.Align.Left, 100);
              wordReport.AddData("${City}", rec.Format(ApplicationsTable.City), ReportEnum.Align.Left, 100);
              wordReport.AddData("${State}", rec.Format(ApplicationsTable.State), ReportEnum.Align.Left, 100);
              wordReport.AddData("${ZIP}", rec.Format(ApplicationsTable.ZIP), ReportEnum.Align.Left, 100);
              wordReport.AddData("${EmailAddress}", rec.Format(ApplicationsTable.EmailAddress), ReportEnum.Align.Left, 100);
              wordReport.AddData("${HomePhone}", rec.Format(ApplicationsTable.HomePhone), ReportEnum.Align.Left, 100);
              wordReport.AddData("${WorkPhone}", rec.Format(ApplicationsTable.WorkPhone), ReportEnum.Align.Left, 100);
              wordReport.AddData("${SSN}", rec.Format(ApplicationsTable.SSN), ReportEnum.Align.Left, 100);
              wordReport.AddData("${Image}", rec.Format(ApplicationsTable.Image), ReportEnum.Align.Left);
              wordReport.AddData("${AvaliableToStart}", rec.Format(ApplicationsTable.AvaliableToStart), ReportEnum.Align.Left, 100);
              wordReport.AddData("${JobOpeningID}", rec.Format(ApplicationsTable.JobOpeningID), ReportEnum.Align.Center, 100);
              
            wordReport.WriteRow();
          }        
          pageIndex++;
          recordNumber += recordList.Length;                    
        }
      } while (recordList != null && recordList.Length > 0 && recordNumber < calculateTotalRecords && wc.RunQuery);
    

      // The document is saved before ReportInByteArray is read for the response.
      wordReport.save();
      BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(this.Page.Response, wordReport.Title + ".doc", wordReport.ReportInByteArray, 0, true);
    this.Page.CommitTransaction(sender);
    }
    catch (Exception ex) {
      Page.RollBackTransaction(sender);
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
      DbUtils.EndTransaction();
    }
    }
        
            
    /// <summary>
    /// The filter values are read straight from the controls in CreateWhereClause, so this handler
    /// only needs to request a reload.
    /// </summary>
    public virtual void ApplicationsFilterButton_Click(object sender, EventArgs args)
    {
    try {
    this.DataChanged = true;
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
        
            
    /// <summary>
    /// Same as the filter button: the search text is applied when PreRender reloads.
    /// </summary>
    public virtual void ApplicationsSearchButton_Click(object sender, EventArgs args)
    {
    try {
    this.DataChanged = true;
    }
    catch (Exception ex) {
      Page.ErrorOnPage = true;

      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    } finally {
    }
    }
   
  #endregion

    /// <summary>
    /// Restored from session at Init and from view state on postbacks. It must be positive for
    /// TotalPages to be computed.
    /// </summary>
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

    /// <summary>
    /// Setting this also sets TotalPages when PageSize is positive. For example, 23 records at size
    /// 10 give 3 pages.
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
        {
          // The division is done in doubles and rounded up, so a partial page counts as a whole
          // page.
          this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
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
    /// Not stored in view state, so it is false at the start of every request unless the Last
    /// button sets it.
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
    /// Not stored in view state, so it starts false on each request; only handlers that run before
    /// PreRender can trigger a reload.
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

    /// <summary>
    /// Also per-request. Besides forcing a reload, it makes AddNewRecords drop unsaved new rows.
    /// </summary>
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
    /// The number of blank rows to place on top at the next LoadData; AddNewRecords sets it back to
    /// 0 after use.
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

    /// <summary>
    /// The sort used by CreateOrderBy, the header handlers and the exports. It is saved as XML to
    /// view state and session.
    /// </summary>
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
    /// Not kept in view state. It is filled by LoadData on requests that reload and stays null
    /// otherwise, which makes DataBind return early.
    /// </summary>
    public ApplicationsRecord[] DataSource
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

    #region Section 2: Controls that Require Custom Code
    
    // These properties provide easy access to the HTML elements on the page.
    // When possible, a typed reference is provided as a convenience to the developer.
    public System.Web.UI.WebControls.LinkButton AddressLabel { 
      // Each of these accessors searches the control tree again on every call, with nothing
      // cached, so hold the result in a local when it is used repeatedly. A control of a different
      // type makes the cast throw; a missing one gives null.
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "AddressLabel");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsCopyButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsCopyButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsDeleteButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsDeleteButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsEditButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsEditButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsExportCSVButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsExportCSVButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsExportExcelButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsExportExcelButton");
      }
    }
    
      /// <summary>
      /// Typed as a theme button interface; handlers attach to its inner Button.
      /// </summary>
      public IThemeButton ApplicationsFilterButton { 
        get {
          return (IThemeButton)MiscUtils.FindControlRecursively(this, "ApplicationsFilterButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsImportButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsImportButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsNewButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsNewButton");
      }
    }
    
    /// <summary>
    /// The pager exposes the navigation buttons and the page size, current page and total text
    /// controls used by the pagination methods.
    /// </summary>
    public IPagination ApplicationsPagination { 
        get {
          return (IPagination)MiscUtils.FindControlRecursively(this, "ApplicationsPagination");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsPDFButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsPDFButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsRefreshButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsRefreshButton");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsResetButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsResetButton");
      }
    }
    
    public System.Web.UI.WebControls.TextBox ApplicationsSearch { 
      get {
        return (TextBox)MiscUtils.FindControlRecursively(this, "ApplicationsSearch");
      }
    }
    
      public IThemeButton ApplicationsSearchButton { 
        get {
          return (IThemeButton)MiscUtils.FindControlRecursively(this, "ApplicationsSearchButton");
      }
    }
    
    public System.Web.UI.WebControls.Literal ApplicationsTitle { 
      get {
        return (Literal)MiscUtils.FindControlRecursively(this, "ApplicationsTitle");
      }
    }
    
    /// <summary>
    /// Unchecked by LoadData after every reload.
    /// </summary>
    public System.Web.UI.WebControls.CheckBox ApplicationsToggleAll { 
      get {
        return (CheckBox)MiscUtils.FindControlRecursively(this, "ApplicationsToggleAll");
      }
    }
    
    public System.Web.UI.WebControls.ImageButton ApplicationsWordButton { 
      get {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsWordButton");
      }
    }
    
    public System.Web.UI.WebControls.TextBox AvaliableToStartFromFilter { 
      get {
        return (TextBox)MiscUtils.FindControlRecursively(this, "AvaliableToStartFromFilter");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton AvaliableToStartLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel");
      }
    }
    
    public System.Web.UI.WebControls.Literal AvaliableToStartLabel1 { 
      get {
        return (Literal)MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel1");
      }
    }
    
    public System.Web.UI.WebControls.TextBox AvaliableToStartToFilter { 
      get {
        return (TextBox)MiscUtils.FindControlRecursively(this, "AvaliableToStartToFilter");
      }
    }
    
    /// <summary>
    /// Filled by PopulateCityFilter; its first item is "All", with value "--ANY--".
    /// </summary>
    public System.Web.UI.WebControls.DropDownList CityFilter { 
      get {
        return (DropDownList)MiscUtils.FindControlRecursively(this, "CityFilter");
      }
    }
    
    public System.Web.UI.WebControls.Literal CityLabel { 
      get {
        return (Literal)MiscUtils.FindControlRecursively(this, "CityLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton CityLabel1 { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "CityLabel1");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton EmailAddressLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "EmailAddressLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton FirstNameLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "FirstNameLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton HomePhoneLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "HomePhoneLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton ImageLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "ImageLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton JobOpeningIDLabel1 { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "JobOpeningIDLabel1");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton LastNameLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "LastNameLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton SSNLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "SSNLabel");
      }
    }
    
    public System.Web.UI.WebControls.DropDownList StateFilter { 
      get {
        return (DropDownList)MiscUtils.FindControlRecursively(this, "StateFilter");
      }
    }
    
    public System.Web.UI.WebControls.Literal StateLabel { 
      get {
        return (Literal)MiscUtils.FindControlRecursively(this, "StateLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton StateLabel1 { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "StateLabel1");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton WorkPhoneLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "WorkPhoneLabel");
      }
    }
    
    public System.Web.UI.WebControls.LinkButton ZIPLabel { 
      get {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "ZIPLabel");
      }
    }

  #endregion
    // Returns the page that holds this control.
    public new JobApplication.UI.BaseApplicationPage Page
    {
      // Hides the inherited Page with a typed version. If the control is hosted in a page of
      // another type, the cast throws on first access.
      get
      {
        return ((JobApplication.UI.BaseApplicationPage)base.Page);
      }
    }
}
  
// Base class for the ApplicationsTableControl control on the Applications page.
// Do not modify this class. Instead override any method in ApplicationsTableControl.
}
