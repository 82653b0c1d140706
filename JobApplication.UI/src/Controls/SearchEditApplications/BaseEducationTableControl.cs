/*
 * Shows a paged, sortable, editable grid of education records that belong to the application held
 * by the page's ApplicationsRecordControl. Init restores sort order and paging from session, Load
 * wires the pagination, column-sort and add/delete/reset buttons, and view state carries sort,
 * paging and pending deletions between postbacks. The button handlers mostly set flags such as
 * DataChanged, AddNewRecord, DisplayLastPage or PageIndex. PreRender then runs LoadData and
 * DataBind inside a transaction when a flag or a page refresh asks for it. Deletion is deferred:
 * selected rows are hidden and their ids collected, and SaveData later deletes those rows and
 * saves the visible ones. FormatSuggestions builds the trimmed, quoted snippets shown in a
 * type-ahead list.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Data.SqlClient;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using JobApplication.Data;
using JobApplication.Business;
using BaseClasses.Utils;


#endregion

namespace JobApplication.UI.Controls.SearchEditApplications
{

  

// 
// Base TableControl class for the 'EducationTable' table.
// --------- API Documentation ---------
//
//
// public void EducationTableControl.LoadData()
//
//    Reads database records and assigns them to DataSource array.
//
//
// public void EducationTableControl.DataBind()
//
//    Binds the data loaded in DataSource to the Repeater
//    on this control. It also sets the visibility of the 
//    buttons and wires any client side events.
//
//
// public void EducationTableControl.SaveData()
//
//    Saves only the displayed data
//
//
// public string EducationTableControl.EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
//
//    Evaluates the <%# %> server tags in the given string,
//       and formats the result according to the given format.
//
//
// public void EducationTableControl.ResetControl()
//
//    Resets the controls to its initial state.
//
//



public class BaseEducationTableControl : JobApplication.UI.BaseApplicationTableControl
{
        

		/// <summary>
		/// Hooks the three lifecycle handlers once per instance; because the handlers are virtual,
		/// overrides in a subclass run through these same subscriptions.
		/// </summary>
		public BaseEducationTableControl()
		{
			Init += Control_Init;
			Load += Control_Load;
			PreRender += Control_PreRender;

		}
		
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
					
			//Try to sort by the last sort order saved in session
			
			if(InSession(this, "Order_By")) {
				// Restores the OrderBy from the XML string that SaveControlsToSession wrote under
				// "Order_By".
				this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null ));
			}else{
				// Used when no sort order was saved; the meaning of the two flags belongs to
				// OrderBy.
				this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
			}

			// Setup default pagination settings
        
			this.PageSize=Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
			// The defaults "10" and "0" apply when the session has no value under these keys.
			this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
			// The session values are removed right after being read, so they carry over only into
			// one Init. On a postback LoadViewState runs after Init and overwrites these values
			// from view state.
			this.ClearControlsFromSession();
		}

		// To customize, override this method in EducationTableControl.
		protected virtual void Control_Load(object sender, System.EventArgs e)
		{
							// Stores the page's app-relative path under "AppRelativeVirtualPath";
							// the search-text overload of CreateWhereClause reads that key back.
							SaveControlsToSession_Ajax();
			// Show confirmation message on Click
			EducationDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
			// Setup the pagination events
        
			this.EducationPagination.FirstPage.Click += new ImageClickEventHandler(EducationPagination_FirstPage_Click);
			// Each pagination button only changes PageIndex, PageSize or DisplayLastPage and sets
			// DataChanged; the reload happens later in Control_PreRender.
			this.EducationPagination.LastPage.Click += new ImageClickEventHandler(EducationPagination_LastPage_Click);
			this.EducationPagination.NextPage.Click += new ImageClickEventHandler(EducationPagination_NextPage_Click);
			this.EducationPagination.PageSizeButton.Click += new EventHandler(EducationPagination_PageSizeButton_Click);
			this.EducationPagination.PreviousPage.Click += new ImageClickEventHandler(EducationPagination_PreviousPage_Click);
		
			// Setup the sorting events
			
			this.AttendedFromLabel.Click += new EventHandler(AttendedFromLabel_Click);
			
			// Each header LinkButton sorts by its own column through a handler of the same shape;
			// see AttendedFromLabel_Click.
			this.AttendedToLabel.Click += new EventHandler(AttendedToLabel_Click);
			
			this.CreditHoursCompletedLabel.Click += new EventHandler(CreditHoursCompletedLabel_Click);
			
			this.GraduateLabel.Click += new EventHandler(GraduateLabel_Click);
			
			this.MajorLabel.Click += new EventHandler(MajorLabel_Click);
			
			this.MinorLabel.Click += new EventHandler(MinorLabel_Click);
			
			this.SchoolLocationLabel1.Click += new EventHandler(SchoolLocationLabel1_Click);
			
			this.SchoolNameLabel1.Click += new EventHandler(SchoolNameLabel1_Click);
			

			// Setup the button events.
			
			this.EducationAddButton.Click += new ImageClickEventHandler(EducationAddButton_Click);

			// The delete button only hides rows and records their ids; the database delete happens
			// later in SaveData.
			this.EducationDeleteButton.Click += new ImageClickEventHandler(EducationDeleteButton_Click);
			this.EducationResetButton.Click += new ImageClickEventHandler(EducationResetButton_Click);
			
		}

		#region Public Properties

		
		/// <summary>
		/// Holds one preserved UI-value table per row, in the same order as DataSource. DataBind
		/// gives entry i to row i as PreviousUIData, and AddNewRecords prepends entries for new
		/// rows so the two lists stay aligned.
		/// </summary>
		protected List<Hashtable> _UIData = new List<Hashtable>();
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

		
		/// <summary>
		/// Comes from session in Init, from view state in LoadViewState, or from the page-size box
		/// in EducationPagination_PageSizeButton_Click.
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
		/// Setting TotalRecords also recomputes TotalPages, so PageSize must be set first.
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
				// Rounds up: 23 records with PageSize 10 gives 23/10 = 2.3, so 3 pages. When
				// PageSize is zero or negative, TotalPages keeps its previous value.
				if(PageSize > 0)				
					TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(PageSize)));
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
				this._TotalPages = value;
			}
		}

		
		/// <summary>
		/// Set by the last-page button and read in LoadData, where it moves PageIndex to TotalPages
		/// - 1. SaveViewState does not store it, so it lasts only for the current request.
		/// </summary>
		protected bool _DisplayLastPage;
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
		/// Set by the handlers whenever the grid must be reloaded; Control_PreRender reloads and
		/// rebinds when it is true.
		/// </summary>
		protected bool _DataChanged = false;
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
		/// Set after SaveData or an immediate delete. Besides forcing a reload, it makes
		/// AddNewRecords drop unsaved new rows instead of carrying them from the repeater.
		/// </summary>
		protected bool _ResetData = false;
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
		/// Number of blank records that the next AddNewRecords call prepends; that call resets it
		/// to 0. The add button sets it to 1.
		/// </summary>
		protected int _AddNewRecord = 0;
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
		/// Null until Control_Init or LoadViewState assigns it; the sort and reset handlers call
		/// methods on it directly.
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
		/// Null until LoadData runs; DataBind returns early while it is null.
		/// </summary>
		protected EducationRecord[] _DataSource = null;
  		public  EducationRecord[] DataSource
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

		/// <summary>
		/// This property and the other control properties below search the control tree by ID on
		/// every read; the result is not cached.
		/// </summary>
		public LinkButton AttendedFromLabel
		{
			get
			{
				return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AttendedFromLabel");
			}
		}

		public LinkButton AttendedToLabel
		{
			get
			{
				return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AttendedToLabel");
			}
		}

		public LinkButton CreditHoursCompletedLabel
		{
			get
			{
				return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "CreditHoursCompletedLabel");
			}
		}

		public ImageButton EducationAddButton
		{
			get
			{
				return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationAddButton");
			}
		}

		public ImageButton EducationDeleteButton
		{
			get
			{
				return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationDeleteButton");
			}
		}

		/// <summary>
		/// Cast to IPagination, which exposes the page buttons and the text boxes that
		/// BindPaginationControls fills and the page-size handler reads.
		/// </summary>
		public IPagination EducationPagination
		{
			get
			{
				return (IPagination)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationPagination");
			}
		}

		public ImageButton EducationResetButton
		{
			get
			{
				return (ImageButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationResetButton");
			}
		}

		/// <summary>
		/// LoadData clears this checkbox after each successful load.
		/// </summary>
		public CheckBox EducationToggleAll
		{
			get
			{
				return (CheckBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationToggleAll");
			}
		}

		public LinkButton GraduateLabel
		{
			get
			{
				return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "GraduateLabel");
			}
		}

		public LinkButton MajorLabel
		{
			get
			{
				return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "MajorLabel");
			}
		}

		public LinkButton MinorLabel
		{
			get
			{
				return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "MinorLabel");
			}
		}

		public LinkButton SchoolLocationLabel1
		{
			get
			{
				return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SchoolLocationLabel1");
			}
		}

		public LinkButton SchoolNameLabel1
		{
			get
			{
				return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SchoolNameLabel1");
			}
		}

		#endregion

        /// <summary>
        /// Hands URL expression evaluation to the page, passing this control as the context.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            return (this.Page as BaseApplicationPage).EvaluateExpressions(url, arg, bEncrypt, this);
        }

        /// <summary>
        /// When the URL carries parameters for this control, they are evaluated against the record
        /// of the first checked row. A localized error is thrown only when no row is checked and
        /// the URL contains "{"; otherwise evaluation runs with a null record. A URL with no
        /// parameters for this control is returned unchanged.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            bool hasParameters = this.AreAnyUrlParametersForMe(url, arg);
            if (hasParameters)
            {
                EducationTableControlRow ctl = this.GetSelectedRecordControl();
                if (ctl == null && url.IndexOf("{") >= 0)
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                    
                EducationRecord rec = null;
                if (ctl != null)
                    rec = ctl.GetRecord();
                return this.EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            return url;
        }

		// Get Index of checkbox checked
        public virtual int GetSelectedRecordIndex() {
            // Returns the zero-based repeater position of the first checked row, or -1 when no row
            // is checked.
            int counter = 0;
            foreach (EducationTableControlRow recCtl in this.GetRecordControls()) {
                if (recCtl.EducationRecordRowSelection.Checked) {
                    return counter;
                }
                counter += 1;
            }
            return -1;
		}
		// Returns the row which is selected for editing
        public virtual EducationTableControlRow GetSelectedRecordControl() {
			// When several rows are checked, the first one in repeater order wins.
			EducationTableControlRow[] selectedControls = 
				this.GetSelectedRecordControls();
            if (selectedControls.Length == 0)
                return null;
			else
				return selectedControls[0];
		}

		// Returns all the rows that are selected
        public virtual EducationTableControlRow[] GetSelectedRecordControls()
        {
			// The capacity of 25 is only a starting size; the list grows as needed.
			ArrayList selectedList = new ArrayList(25);
            foreach (EducationTableControlRow recCtl in this.GetRecordControls()) {
                if (recCtl.EducationRecordRowSelection.Checked) {
                    selectedList.Add(recCtl);
                }
            }
            // Passing the row type, looked up by its full name, to ToArray yields a typed array
            // that the cast accepts.
            return (EducationTableControlRow[])(selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.SearchEditApplications.EducationTableControlRow")));
        }

       // For deleting the row

		public virtual void DeleteSelectedRecords(bool deferDeletion)
		{
			// Throws a localized "no record selected" error when no row is checked, before
			// anything is changed.
			EducationTableControlRow[] recList = this.GetSelectedRecordControls();
			
			if (recList.Length == 0) {
					// Localization.
				throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
			}

			foreach (EducationTableControlRow recCtl in recList) {
				// Deferred mode: saved rows get their id added to DeletedRecordIds, and every
				// selected row is hidden. A hidden new row simply vanishes, because SaveData and
				// AddNewRecords both skip invisible rows.
				if(deferDeletion)
				{
					if (!recCtl.IsNewRecord)
					{
						this.AddToDeletedRecordIds(recCtl);
					}
					recCtl.Visible = false;

					// Setting the Record Selector to false so that if the user does a
					// Delete and then a Save, deleted records will not be re-saved.
					recCtl.EducationRecordRowSelection.Checked = false;
				}
				else
				{
					// Immediate mode: deletes the row now and flags a full reload in PreRender.
					recCtl.Delete();
					this.DataChanged = true;
					this.ResetData = true;
				}
			}
		}

        // Returns all the records in the table
        // This function could be expensive since it does not read the data from viewstate or session.
        // Try and use GetSelectedRecordControls most of the times.
        public EducationTableControlRow[] GetRecordControls() {
            // Returns one entry per repeater item, hidden rows included, or null when the repeater
            // is missing.
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)FindControl("EducationTableControlRepeater");
            if (rep == null) {
                return null;
            }
            foreach (RepeaterItem repItem in rep.Items) {
                EducationTableControlRow recControl = (EducationTableControlRow)repItem.FindControl("EducationTableControlRow");
                recList.Add(recControl);
            }
            return (EducationTableControlRow[])(recList.ToArray(System.Type.GetType("JobApplication.UI.Controls.SearchEditApplications.EducationTableControlRow")));
        }

	
	/// <summary>
	/// Hides the base Page with a cast to BaseApplicationPage; reading it on any other page type
	/// throws InvalidCastException.
	/// </summary>
	public new JobApplication.UI.BaseApplicationPage Page
	{
		get
		{
			return ((JobApplication.UI.BaseApplicationPage)base.Page);
		}
	}

	
		// Read data from database and calls DataBind().
		public virtual void LoadData() {
			try {
				// CreateWhereClause also decides whether a query runs at all.
				WhereClause wc = this.CreateWhereClause();
				// RunQuery is false when no parent application record is present. The grid then
				// holds only new blank rows, and TotalRecords and the toggle-all box are left as
				// they were.
				if(wc != null && !wc.RunQuery)
				{
					// Initialize an empty array of records
					ArrayList alist = new ArrayList(0);
					Type arrayType = typeof(EducationRecord);
					this.DataSource = (EducationRecord[])(alist.ToArray(arrayType));
					this.AddNewRecords();
					return;
				}

				OrderBy orderBy = this.CreateOrderBy();
				this.GetPageSize();
				// Counts the records first; the TotalRecords setter turns the count into
				// TotalPages, which the clamp below needs.
				this.TotalRecords = EducationTable.GetRecordCount(wc);

				// Clamp example: with TotalPages 3, a PageIndex of 5 or DisplayLastPage gives 2.
				// With TotalPages 0 or a negative index, it gives 0.
				if(this.TotalPages <= 0 || this.PageIndex < 0)
					this.PageIndex = 0;
				else if(this.DisplayLastPage || this.PageIndex >= this.TotalPages)
					this.PageIndex = this.TotalPages-1;
                   
				if(this.TotalRecords <= 0) {
					// Initialize an empty array of records
					ArrayList alist = new ArrayList(0);
					Type arrayType = typeof(EducationRecord);
					this.DataSource = (EducationRecord[])(alist.ToArray(arrayType));
                } else if(this.AddNewRecord > 0) {
                    ArrayList recordList = new ArrayList(0);

                    EducationTableControlRow[] recControls = this.GetRecordControls();
                    foreach (EducationTableControlRow recControl in recControls) {
                        if (recControl.IsNewRecord == false) {
                            // Each row returns its record and captures its current UI values
                            // before they are collected.
                            recControl.DataSource = recControl.GetRecord();
                            recControl.GetUIData();

                            recordList.Add(recControl.DataSource);
                            UIData.Add(recControl.PreservedUIData());
                        }
                    }
                    // When adding a new record, the number of records becomes PageSize + 1
                    Type arrayType = typeof(EducationRecord);
                    this.DataSource = (EducationRecord[])(recordList.ToArray(arrayType));
                }
                else
                {                    
                    // Normal path: fetches one page of records using the current filter, sort and
                    // page.
                    this.DataSource = EducationTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                } 
				// Add new empty records to the repeater.
				this.AddNewRecords();

				EducationToggleAll.Checked = false;
			} catch (Exception ex) {
                // Rethrows with the inner message added to the text; the new exception wraps
                // ex.InnerException, not ex itself.
                string exceptionMessage = ex.Message;
                if (ex.InnerException != null)
                {
                    exceptionMessage = exceptionMessage + " InnerException: " +ex.InnerException.Message;
                }
                throw new Exception(exceptionMessage, ex.InnerException);
			}

		}

		// Populate the UI controls using the DataSource.
        // To customize, override this method in EducationTableControl.
		public override void DataBind() {
			// The base binding runs first; rows are bound only once data exists.
			base.DataBind();

			if(this.DataSource == null)
				// No need to databind - the data will be loaded at page load
				return;

			// Setup pagination section
            BindPaginationControls();

			// Iterate through the Repeater - Rows.
			System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)FindControl("EducationTableControlRepeater");
			if(rep == null)
				return;

			// Binding the repeater first creates one item per record, so item i can then be given
			// DataSource[i].
			rep.DataSource = this.DataSource;
			rep.DataBind();
			int i = 0;
			foreach(System.Web.UI.WebControls.RepeaterItem repItem in rep.Items) {
				EducationTableControlRow recControl = (EducationTableControlRow)repItem.FindControl("EducationTableControlRow");
				recControl.DataSource = this.DataSource[i];
				// Rows without a matching UIData entry keep whatever PreviousUIData they already
				// had.
				if (this.UIData.Count > i)
					recControl.PreviousUIData = this.UIData[i];

				// Call DataBind on that child control. This will bind all the
				// child controls in that web server control
				recControl.DataBind();
 
                // Rows listed in DeletedRecordIds stay hidden across rebinds until SaveData clears
                // the list.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                i++;
            }
			// Now, setup non - repeater fields

		
          // Setup labels's headers

			SetAttendedFromLabel();
		
			SetAttendedToLabel();
		
			SetCreditHoursCompletedLabel();
		
			SetGraduateLabel();
		
			SetMajorLabel();
		
			SetMinorLabel();
		
			SetSchoolLocationLabel1();
		
			SetSchoolNameLabel1();
		
			// SetFormulaControls, like the label setters above, is an empty hook that subclasses
			// override.
			this.SetFormulaControls();
		}

		public virtual void SetFormulaControls()
		{
		}

		public virtual void RegisterPostback()
		{
		}

		// Takes a string with expressions (e.g. <%# %>), evaluates and formats it.

		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) {
			// Returns "" for a null result, BaseFormulaUtils.Format output when a format is given,
			// and ToString otherwise.
			FormulaEvaluator eval = new FormulaEvaluator();
			eval.DataSource = dataSourceForEvaluate;
			eval.CallingControl = this;
			object result = eval.Evaluate(formula);
			if(result == null)
				return "";
			if(format != null)
				return JobApplication.Data.BaseFormulaUtils.Format(result, format);
			return result.ToString();
		}

		/// <summary>
		/// Evaluates with no record and no format.
		/// </summary>
		public virtual string EvaluateFormula(string formula) {
			return EvaluateFormula(formula, null, null);
		}

		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
			return EvaluateFormula(formula, dataSourceForEvaluate, null);
		}
		
        /// <summary>
        /// Replaces the sort order with the one saved in session, or a new default, and goes back
        /// to the first page. It does not set DataChanged, so it triggers no reload by itself.
        /// </summary>
        public virtual void ResetControl()
        {
			this.CurrentSortOrder.Reset();
			if(InSession(this, "Order_By")) {
				this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null ));
			}else{
				this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
			}
			this.PageIndex = 0;
        }

        /// <summary>
        /// With PageIndex 0 and TotalPages 1, all four page buttons are disabled. With TotalPages
        /// 0, Next and Last are turned off explicitly, because 0 never equals TotalPages - 1 = -1,
        /// and the current page shows "0".
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls

			EducationPagination.FirstPage.Enabled = !(PageIndex == 0);
			EducationPagination.LastPage.Enabled = !(PageIndex == (TotalPages - 1));
			if(TotalPages == 0)
				EducationPagination.LastPage.Enabled = false;
			EducationPagination.NextPage.Enabled = !(PageIndex == (TotalPages - 1));
			if(TotalPages == 0)
				EducationPagination.NextPage.Enabled = false;
			EducationPagination.PreviousPage.Enabled = !(PageIndex == 0);
        
            if(TotalPages > 0)
				EducationPagination.CurrentPage.Text = (PageIndex+1).ToString();
			else
		        EducationPagination.CurrentPage.Text = "0";
			EducationPagination.PageSize.Text = this.PageSize.ToString();
        
			EducationPagination.TotalItems.Text = this.TotalRecords.ToString();
			EducationPagination.TotalPages.Text = this.TotalPages.ToString();
        }

			

		/// <summary>
		/// Walks every row. Rows listed for deletion are deleted, visible rows are saved, and
		/// hidden rows that are not listed are skipped. Afterwards it flags a reload, marks every
		/// row as no longer new and empties the deletion list.
		/// </summary>
		public virtual void SaveData()
		{
			
			EducationTableControlRow[] recList = this.GetRecordControls();
					
			foreach (EducationTableControlRow recCtl in recList)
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
			this.DataChanged = true;
			this.ResetData = true;
			foreach (EducationTableControlRow recCtl in recList)
			{
				recCtl.IsNewRecord = false; 
			}
			this.DeletedRecordIds = null;
		}

		

		/// <summary>
		/// Returns the live sort object itself, so changes made to it later also affect what
		/// LoadData uses.
		/// </summary>
		public virtual OrderBy CreateOrderBy()
		{
			return this.CurrentSortOrder;
		}
		// Get the parent selected key value using session
		private string parentSelectedKeyValue;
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

		/// <summary>
		/// Clears InnerFilter on the shared table instance, then filters on ApplicationID equal to
		/// the ID0 of the parent record found anywhere on the page. With no parent record, RunQuery
		/// is set to false and the session key is left unchanged.
		/// </summary>
		public virtual WhereClause CreateWhereClause()
		{
				EducationTable.Instance.InnerFilter = null;
				WhereClause wc = new WhereClause();
				// Compose the WHERE clause consiting of:
				// 1. Static clause defined at design time.

				//code for getting parent selected key value using session
				 KeyValue searchControlKey= new KeyValue();	

													
				ApplicationsRecordControl recCtl = BaseClasses.Utils.MiscUtils.FindControlRecursively(Page, "ApplicationsRecordControl") as ApplicationsRecordControl;
				if( recCtl != null && recCtl.GetRecord() != null)
				{
					wc.iAND(EducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, 
						(recCtl.GetRecord().ID0.ToString()));
					searchControlKey.AddElement(EducationTable.ApplicationID.InternalName, (recCtl.GetRecord().ID0.ToString()));
						

				}
				else
				{
					wc.RunQuery = false;
					return wc;
				}
												
			// Stores the filter key as XML so that the search-text overload below can rebuild the
			// same filter.
			HttpContext.Current.Session["EducationTableControlWhereClause"] = searchControlKey.ToXmlString();
			return wc;
		}



		/// <summary>
		/// The search-text and type-ahead arguments do not enter the clause here. Only the
		/// ApplicationID stored in session by the overload above is turned back into a filter, and
		/// the clause stays empty when that key is missing or not XML.
		/// </summary>
		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl,string AutoTypeAheadSearch,string AutoTypeAheadWordSeparators)
		{
			EducationTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
			string relativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
			string currentPageEducationTableControlSearchControlKey = HttpContext.Current.Session["EducationTableControlWhereClause"] as string;
			if(currentPageEducationTableControlSearchControlKey  != null && KeyValue.IsXmlKey(currentPageEducationTableControlSearchControlKey ))
			{
			KeyValue searchControlKey = KeyValue.XmlToKey(currentPageEducationTableControlSearchControlKey);
			if(searchControlKey !=null)
				{
			if(searchControlKey.ContainsColumn(EducationTable.ApplicationID))
						wc.iAND(EducationTable.ApplicationID, BaseFilter.ComparisonOperator.EqualsTo, 
							searchControlKey.GetColumnValue(EducationTable.ApplicationID).ToString());
			
					}
				
			}
			return wc;
		}
		/// <summary>
		/// Builds a display snippet of resultItem around prefixText, no wider than columnLength,
		/// wraps it in double quotes and adds it to resultList. Returns true only when it was
		/// added.
		/// </summary>
		public virtual bool FormatSuggestions(string prefixText, string resultItem,int columnLength,string AutoTypeAheadDisplayFoundText,string autoTypeAheadSearch,string AutoTypeAheadWordSeparators, ArrayList resultList )
			{
				// Matches case-insensitively in the current culture; index is -1 when the prefix
				// is absent.
				int index = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
				string strRes = null;
				bool foundIndex = false;
				bool result = false;

				// In word-start mode, when the match is not at position 0, the separator pattern
				// followed by the escaped prefix finds the prefix at the start of a word. The
				// separators are inserted as a raw regex pattern, so they must form a valid
				// pattern.
				if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0)
				{
					Regex regExpr = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText),RegexOptions.IgnoreCase);
					if (regExpr.IsMatch(resultItem))
					{
						index = regExpr.Match(resultItem).Index;
						foundIndex = true;
					}
					// When the character at the match is not a space, a \S* prefix moves the index
					// back to the start of that run of non-space characters.
					if(resultItem[index].ToString() != " ")
					{
						Regex regExpr1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText),RegexOptions.IgnoreCase);
						if (regExpr1.IsMatch(resultItem))
						{
							index = regExpr1.Match(resultItem).Index;
							foundIndex = true;
						}
					}
				}

				// A snippet is built only for a match at the start, a word-start match found
				// above, or the anywhere-in-string mode.
				if(index == 0 || foundIndex == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
				{
					// Example: for "Bachelor of Science" with prefix "sci" in anywhere mode and
					// columnLength 20, \S*sci matches at 12. Since 19 - 12 = 7 fits, the result is
					// "...Science".
					if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
					{
						Regex regExpr = new Regex( @"\S*" + Regex.Escape(prefixText),RegexOptions.IgnoreCase);
						if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && regExpr.IsMatch(resultItem))
						{
							index = regExpr.Match(resultItem).Index;
							foundIndex = true;
						}

						if( (resultItem.Length - index) <= columnLength)
						{
							if(index == 0)
								strRes=resultItem;
							else
								strRes = "..." + resultItem.Substring(index, resultItem.Length - index);
						}
						else
						{
							// Each ellipsis counts toward columnLength: 3 characters are kept free
							// for one and 6 for two.
							if(index == 0)
								strRes=resultItem.Substring(index, columnLength - 3) + "...";
							else
								strRes = "..." + resultItem.Substring(index, columnLength - 6) + "...";
						}
					}
					else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
					{
						// Centres the window on the match. Example: a 30-character item with
						// columnLength 10 and index 20 gives half width 5; since 30 - 20 = 10 is
						// not below 5 and 20 > 5, the result is "..." + characters 15 to 24 +
						// "...".
						int actColumnLength =  columnLength/2;
						if(resultItem.Length <= columnLength)
							strRes=resultItem;
						else if((index + prefixText.Length) == columnLength)
							strRes = resultItem.Substring(0, columnLength) + "...";
						else if((resultItem.Length - index) < actColumnLength)
							strRes = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
						else if(index <= actColumnLength)
							strRes=resultItem.Substring(0, columnLength) + "...";
						else
							strRes = "..." + resultItem.Substring(index - actColumnLength, columnLength) + "...";
					}
					else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
					{
						// Cuts at the first whitespace after the end of the matched prefix.
						// Example: "Bachelor of Science" with prefix "bach" gives a match end of 4
						// and the next space at 8, so the result is "Bachelor...".
						Regex reg1= new Regex(@"\s",RegexOptions.IgnoreCase);
						int matchEnd = resultItem.IndexOf(prefixText, Math.Max(index, 0), StringComparison.CurrentCultureIgnoreCase);
						matchEnd = (matchEnd < 0) ? index + 1 : matchEnd + prefixText.Length;
						if(reg1.IsMatch(resultItem, matchEnd))
							index = reg1.Match(resultItem,matchEnd).Index;					
						else
							index=resultItem.Length;

						if(index > resultItem.Length)
							index=resultItem.Length;
						if(index <= columnLength)
						{
							if(index==resultItem.Length)
								strRes=resultItem.Substring(0, index);
							else
								strRes=resultItem.Substring(0, index) + "...";
						}
						else
						{
							if(index==resultItem.Length)
								strRes="..." + resultItem.Substring( index - (columnLength - 3), columnLength - 3);
							else
								strRes="..." + resultItem.Substring( index - (columnLength - 6), columnLength - 6) + "...";
						}
					}

					// The line-break handling below works around the prefix's position in the
					// snippet. Text after the next newline is cut, keeping a trailing ellipsis,
					// and the right-to-left search drops everything up to and including the
					// previous newline, keeping a leading ellipsis.
					int pos=strRes.IndexOf(prefixText,StringComparison.CurrentCultureIgnoreCase);

					Regex str1=new Regex("(\r\n|\n)",RegexOptions.IgnoreCase);
					int found1=-1;
					if(str1.IsMatch(strRes,pos))
					{
						found1=str1.Match(strRes,pos).Index;
					}

					if(found1 > -1)
					{
						if(strRes.EndsWith("..."))
							strRes = strRes.Substring(0,found1) + "...";
						else
							strRes = strRes.Substring(0,found1);
					}

					Regex str2=new Regex("(\r\n|\n)",RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
					int found2=-1;
					if(str2.IsMatch(strRes,pos))
					{
						found2=str2.Match(strRes,pos).Index;
					}

					if(found2 > -1)
					{
						if(strRes.StartsWith("..."))
							strRes = "..." + strRes.Substring(found2 + str2.Match(strRes,pos).Length);
						else
							strRes = strRes.Substring(found2 + str2.Match(strRes,pos).Length);
					}

					
					// Duplicates are caught by ArrayList.Contains, which compares the quoted
					// strings exactly and case-sensitively.
					if(strRes != null)
					{
						if (!resultList.Contains("\"" + strRes + "\""))
						{
							resultList.Add("\"" + strRes + "\"");
							result=true;
						}
					}
					
				}
				return result;
			}

		
		/// <summary>
		/// Leaves PageSize as it is; PageSize changes only through session, view state or the
		/// page-size button.
		/// </summary>
		protected virtual void GetPageSize() {
			if(this.EducationPagination.PageSize.Text.Length > 0){
			}
		}

		/// <summary>
		/// Unless ResetData is set, visible new rows from the repeater are rebuilt as records from
		/// their text boxes so their input survives a reload. Then AddNewRecord blank records are
		/// added, and all new records are put in front of DataSource.
		/// </summary>
		protected virtual void AddNewRecords() {
			ArrayList newRecordList = new ArrayList();
			List<Hashtable> newRecordUIDataList = new List<Hashtable>();
			// Loops through all the recordcontrols on the page and creates an array of records
			// that need to be persisted
			if(!this.ResetData)
			{
				System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)FindControl("EducationTableControlRepeater");
				if(rep == null)
					return;
				foreach(System.Web.UI.WebControls.RepeaterItem repItem in rep.Items) {
					EducationTableControlRow recControl = (EducationTableControlRow)repItem.FindControl("EducationTableControlRow");
					// Each field is parsed only when its text is non-empty, so empty fields keep
					// the new record's defaults.
					if(recControl.Visible && recControl.IsNewRecord == true)
					{
					    EducationRecord rec = new EducationRecord();
	if (recControl.AttendedFrom.Text != "")
	{
			rec.Parse(recControl.AttendedFrom.Text, EducationTable.AttendedFrom);
	}
	if (recControl.AttendedTo.Text != "")
	{
			rec.Parse(recControl.AttendedTo.Text, EducationTable.AttendedTo);
	}
	if (recControl.CreditHoursCompleted.Text != "")
	{
			rec.Parse(recControl.CreditHoursCompleted.Text, EducationTable.CreditHoursCompleted);
	}
	if (recControl.Graduate.Text != "")
	{
			rec.Parse(recControl.Graduate.Text, EducationTable.Graduate);
	}
	if (recControl.Major.Text != "")
	{
			rec.Parse(recControl.Major.Text, EducationTable.Major);
	}
	if (recControl.Minor.Text != "")
	{
			rec.Parse(recControl.Minor.Text, EducationTable.Minor);
	}
	if (recControl.SchoolLocation.Text != "")
	{
			rec.Parse(recControl.SchoolLocation.Text, EducationTable.SchoolLocation);
	}
	if (recControl.SchoolName.Text != "")
	{
			rec.Parse(recControl.SchoolName.Text, EducationTable.SchoolName);
	}

						newRecordUIDataList.Add(recControl.PreservedUIData());
						newRecordList.Add(rec);
					}
				}
			}

			// Add any new record to the list.


			for(int i = 1; i <= this.AddNewRecord; i++) {
				// Inserting at 0 places the blank records ahead of any carried-over new rows, with
				// their UI tables kept in step.
				newRecordList.Insert(0, new EducationRecord());
				newRecordUIDataList.Insert(0, new Hashtable());
			}
			this.AddNewRecord = 0;



			// Finally , Add any new records to the DataSource.
			if(newRecordList.Count > 0) {
				// Example: 10 fetched records, 1 carried-over new row and AddNewRecord 1 give 12
				// entries: blank, carried-over, then the 10.
				ArrayList destList = new ArrayList(this.DataSource);
				destList.InsertRange(0, newRecordList);
				Type arrayType = typeof(EducationRecord);
				this.DataSource = (EducationRecord[])(destList.ToArray(arrayType));
			}

			if (newRecordUIDataList.Count > 0)
			{
				// Prepending the same number of UI tables keeps UIData index-aligned with
				// DataSource for DataBind.
				this.UIData.InsertRange(0, newRecordUIDataList);
			}

        
		}

		/// <summary>
		/// Builds a list of the form "[id1],[id2]"; new rows have nothing in the database and are
		/// skipped.
		/// </summary>
		public void AddToDeletedRecordIds(EducationTableControlRow rec) {
			if(rec.IsNewRecord)
				return;

			if(this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
		    {
				this.DeletedRecordIds += ",";
		    }
		    this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
        }

		protected virtual bool InDeletedRecordIds(EducationTableControlRow rec) {
			if(this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
		        return false;
			// The brackets keep id 1 from matching inside "[12]".
			return this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0;
        }

		
		protected string _DeletedRecordIds;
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
        // To customize, override this method in EducationTableControl.
        public virtual void SetAttendedFromLabel()
        {
		}
		
        // To customize, override this method in EducationTableControl.
        public virtual void SetAttendedToLabel()
        {
		}
		
        // To customize, override this method in EducationTableControl.
        public virtual void SetCreditHoursCompletedLabel()
        {
		}
		
        // To customize, override this method in EducationTableControl.
        public virtual void SetGraduateLabel()
        {
		}
		
        // To customize, override this method in EducationTableControl.
        public virtual void SetMajorLabel()
        {
		}
		
        // To customize, override this method in EducationTableControl.
        public virtual void SetMinorLabel()
        {
		}
		
        // To customize, override this method in EducationTableControl.
        public virtual void SetSchoolLocationLabel1()
        {
		}
		
        // To customize, override this method in EducationTableControl.
        public virtual void SetSchoolNameLabel1()
        {
		}
		

        // To customize, override this method in EducationTableControl.
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            // Read the data for all controls on the page.
            // To change the behavior, override the DataBind method.
            try {
                // All loading runs inside one transaction that finally always ends. Errors become
                // a JavaScript alert instead of propagating.
                DbUtils.StartTransaction();
                RegisterPostback();

                // Skips the reload when a handler reported an error, so the user's input and the
                // alert stay on the page.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    // Read before LoadData, because AddNewRecords resets AddNewRecord to 0.
                    bool shouldFocusAddedRow = (AddNewRecord > 0);
                    this.LoadData();
                    this.DataBind();
                    if (shouldFocusAddedRow)
                        this.SetFocusToAddedRow();
                }
            } catch (Exception ex) {
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Focuses the first visible, editable direct child of the first new row and refreshes
        /// "UpdatePanel1" when it exists. LoadFocusScripts runs for each repeater item visited up
        /// to that row.
        /// </summary>
        protected virtual void SetFocusToAddedRow()
        {
            Repeater rep = (Repeater)FindControl("EducationTableControlRepeater");
            if (rep == null || rep.Items.Count == 0)
                return;
            foreach (System.Web.UI.WebControls.RepeaterItem repItem in rep.Items) {
                Page.LoadFocusScripts(repItem);
                EducationTableControlRow recControl = (EducationTableControlRow)repItem.FindControl("EducationTableControlRow");
                if (recControl.IsNewRecord) {

                    // Find the first non-readonly control, give it a focus and return
                    foreach (Control ctl in recControl.Controls) {
                        if (ctl.Visible && this.Page.IsControlEditable(ctl, false)) {
                            ctl.Focus();
                            UpdatePanel up = (UpdatePanel)this.Page.FindControlRecursively("UpdatePanel1");
                            if (up != null)
                                up.Update();
                            return;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the keys that Control_Init reads back on the next request.
        /// </summary>
        protected override void SaveControlsToSession()
        {
			// Call the base class's method first.
			base.SaveControlsToSession();

          //Save data to Session object
			if(this.CurrentSortOrder != null)
				this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            
				this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
			this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
			this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
		}
		protected void SaveControlsToSession_Ajax()
        {   
            HttpContext.Current.Session["AppRelativeVirtualPath"]= Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the same keys that SaveControlsToSession writes.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
			// Call the base class's method first.
			base.ClearControlsFromSession();

			// Clear the associated session values.

			this.RemoveFromSession(this, "Order_By");
			this.RemoveFromSession(this, "Page_Index");
			this.RemoveFromSession(this, "Page_Size");
			this.RemoveFromSession(this, "DeletedRecordIds");

		}

        /// <summary>
        /// Restores sort order, paging and the pending deletion list; a missing or empty sort
        /// string gives a new default order.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string orderByStr = (string)ViewState["EducationTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0) {
                CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            } else {
                CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
            }

            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];

            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// Stores the state before calling the base method, so the values are part of what the base
        /// serializes.
        /// </summary>
        protected override object SaveViewState()
        {
			if(this.CurrentSortOrder != null)
				ViewState["EducationTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;
			this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            return base.SaveViewState();
        }
        
		// event handler for ImageButton
		
        public virtual void EducationPagination_FirstPage_Click(Object sender, ImageClickEventArgs args)
        {
            try { 
            
                // Goes to the first page; the reload happens in PreRender.
                this.PageIndex = 0;

                this.DataChanged = true;
            } catch (Exception ex) {
				// The Page class has NO ERROR HANDLING - all error handling is done in the components.
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for ImageButton
        public virtual void EducationPagination_LastPage_Click(Object sender, ImageClickEventArgs args)
        {
            try { 
            
                // LoadData turns this flag into PageIndex = TotalPages - 1 once the count is
                // known.
                this.DisplayLastPage = true;            

                this.DataChanged = true;
            } catch (Exception ex) {
				// The Page class has NO ERROR HANDLING - all error handling is done in the components.
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for ImageButton
        public virtual void EducationPagination_NextPage_Click(Object sender, ImageClickEventArgs args)
        {
            try { 
            
                // No upper bound is checked here; LoadData clamps an index past the end to the
                // last page.
                this.PageIndex = this.PageIndex + 1;

                this.DataChanged = true;
            } catch (Exception ex) {
				// The Page class has NO ERROR HANDLING - all error handling is done in the components.
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for Button with Layout
        public virtual void EducationPagination_PageSizeButton_Click(Object sender, EventArgs args)
        {
            try { 
            
                this.DataChanged = true;
                // The current-page box is 1-based, so its value minus 1 becomes PageIndex. Bad
                // text throws, which sets ErrorOnPage and so blocks the reload.
                this.PageSize = Convert.ToInt32(this.EducationPagination.PageSize.Text);
                this.PageIndex = (Convert.ToInt32(this.EducationPagination.CurrentPage.Text) - 1);

            } catch (Exception ex) {
				// The Page class has NO ERROR HANDLING - all error handling is done in the components.
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for ImageButton
        public virtual void EducationPagination_PreviousPage_Click(Object sender, ImageClickEventArgs args)
        {
            try { 
            
                // Does nothing on the first page.
                if(this.PageIndex > 0){
                    this.PageIndex  = this.PageIndex  - 1;

                    this.DataChanged = true;
                }
            } catch (Exception ex) {
				// The Page class has NO ERROR HANDLING - all error handling is done in the components.
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        // event handler for LinkButton
        public virtual void AttendedFromLabel_Click(object sender, EventArgs args)
        {
            // A first click on a column replaces the whole sort with ascending on that column;
            // clicking the same column again reverses its direction.
            OrderByItem sd = this.CurrentSortOrder.Find(EducationTable.AttendedFrom);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EducationTable.AttendedFrom, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }

            this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void AttendedToLabel_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(EducationTable.AttendedTo);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EducationTable.AttendedTo, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }

            this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void CreditHoursCompletedLabel_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(EducationTable.CreditHoursCompleted);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EducationTable.CreditHoursCompleted, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }

            this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void GraduateLabel_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(EducationTable.Graduate);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EducationTable.Graduate, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }

            this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void MajorLabel_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(EducationTable.Major);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EducationTable.Major, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }

            this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void MinorLabel_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(EducationTable.Minor);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EducationTable.Minor, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }

            this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void SchoolLocationLabel1_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(EducationTable.SchoolLocation);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EducationTable.SchoolLocation, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }

            this.DataChanged = true;
        }

        // event handler for LinkButton
        public virtual void SchoolNameLabel1_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(EducationTable.SchoolName);
            if (sd == null) {
                this.CurrentSortOrder.Reset();
                this.CurrentSortOrder.Add(EducationTable.SchoolName, OrderByItem.OrderDir.Asc);
            } else {
                sd.Reverse();
            }

            this.DataChanged = true;
        }

        // event handler for ImageButton
        public virtual void EducationAddButton_Click(Object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                // Only requests one blank row for the next LoadData; the transaction holds no
                // database work of its own here.
                this.AddNewRecord = 1;

                this.DataChanged = true;
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
				// The Page class has NO ERROR HANDLING - all error handling is done in the components.
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

        // event handler for ImageButton
        public virtual void EducationDeleteButton_Click(Object sender, ImageClickEventArgs args)
        {
            try {
                DbUtils.StartTransaction();

                // Skipped on a page refresh so that a resubmitted delete is not repeated; rows are
                // only hidden until SaveData.
                if (!this.Page.IsPageRefresh) {
                    this.DeleteSelectedRecords(true);
                }

                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
				// The Page class has NO ERROR HANDLING - all error handling is done in the components.
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

        // event handler for ImageButton
        public virtual void EducationResetButton_Click(Object sender, ImageClickEventArgs args)
        {
            try {
                 // Restores the sort order like ResetControl, but leaves PageIndex unchanged.
                 this.CurrentSortOrder.Reset();
				if(InSession(this, "Order_By")) {
					this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(GetFromSession(this, "Order_By", null ));
				}else{
					this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
				}
                this.DataChanged = true;
            } catch (Exception ex) {
				// The Page class has NO ERROR HANDLING - all error handling is done in the components.
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }

}

}
