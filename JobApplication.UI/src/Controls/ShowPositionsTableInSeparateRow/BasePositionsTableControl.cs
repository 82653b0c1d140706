/*
 * Shows the Positions table as a paged, sortable, filterable repeater of rows, each with a detail
 * row that can be expanded. Control_Init restores the search text, title filter, sort order and
 * paging from session. Control_Load wires the button, pager and sort handlers, and those handlers
 * only change PageIndex, the sort order or the DataChanged and ResetData flags. Control_PreRender
 * then runs LoadData and DataBind inside a transaction, so the query always uses the settings left
 * by the handlers. Sort, paging and pending deletions also travel in view state; the export
 * buttons write every matching record to the response as CSV, Excel, PDF or Word.
 */
#region "Imports"

using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;

#endregion

namespace JobApplication.UI.Controls.ShowPositionsTableInSeparateRow
{
/// <summary>
/// Holds the state of one table instance: paging numbers, the current sort, the records for the
/// shown page in DataSource, and per-row UI snapshots in UIData that are index-aligned with
/// DataSource.
/// </summary>
public class BasePositionsTableControl : BaseApplicationTableControl
{
        
  #region "Section 1: Place your customizations here."

  private string parentSelectedKeyValue;
  /// <summary>
  /// Entry i is handed to row i as PreviousUIData in DataBind, so insertions at the front of
  /// DataSource must insert matching entries here, as AddNewRecords does.
  /// </summary>
  private List<System.Collections.Hashtable> _UIData = new List<System.Collections.Hashtable>();

  private int _PageSize;
  private int _PageIndex;
  private int _TotalRecords;
  private int _TotalPages;
  /// <summary>
  /// Set by the last-page button; LoadData turns it into PageIndex = TotalPages - 1 once the record
  /// count is known.
  /// </summary>
  private bool _DisplayLastPage;
  /// <summary>
  /// DataChanged or ResetData makes Control_PreRender reload and rebind; ResetData also makes
  /// AddNewRecords skip re-collecting unsaved new rows from the repeater.
  /// </summary>
  private bool _DataChanged;
  private bool _ResetData;
  /// <summary>
  /// Number of blank records AddNewRecords puts at the top of DataSource; AddNewRecords sets it
  /// back to zero.
  /// </summary>
  private int _AddNewRecord;
  private OrderBy _CurrentSortOrder;
  private PositionsRecord[] _DataSource;

  /// <summary>
  /// The handlers are attached here so that every instance runs its own restore, wiring and reload
  /// steps through the page lifecycle.
  /// </summary>
  public BasePositionsTableControl()
  {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
  }

       public List<System.Collections.Hashtable> UIData {
            get { return _UIData; }
            set { _UIData = value; }
        }

       public string ParentSelectedKeyValue {
            get { return parentSelectedKeyValue; }
            set { parentSelectedKeyValue = value; }
        }

  #endregion
  

        #region "Public Properties"
  
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }


        public int PageIndex
        {
            get { return _PageIndex; }
            set { _PageIndex = value; }
        }


        public int TotalRecords
        {
            get { return _TotalRecords; }
            // Setting the record count also derives TotalPages by rounding up: 23 records with
            // PageSize 10 gives 2.3, so 3 pages; 0 records gives 0 pages. If PageSize is 0 or
            // less, TotalPages keeps its old value.
            set
            {
                if (PageSize > 0)
                    this.TotalPages =
                        Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(PageSize)));
                _TotalRecords = value;
            }
        }


        public int TotalPages
        {
            get { return _TotalPages; }
            set { _TotalPages = value; }
        }
      
        public bool DisplayLastPage
        {
            get { return _DisplayLastPage; }
            set { _DisplayLastPage = value; }
        }


        public bool DataChanged
        {
            get { return _DataChanged; }
            set { _DataChanged = value; }
        }


        public bool ResetData
        {
            get { return _ResetData; }
            set { _ResetData = value; }
        }

        public int AddNewRecord
        {
            get { return _AddNewRecord; }
            set { _AddNewRecord = value; }
        }

        public OrderBy CurrentSortOrder
        {
            get { return _CurrentSortOrder; }
            set { _CurrentSortOrder = value; }
        }

        public PositionsRecord[] DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }

        // Controls -----------------------------------------------
        
        public ImageButton PositionsDeleteButton
        {
            // Each of these accessors searches the control tree by ID on every call and caches
            // nothing; the cast throws if a control with that ID has a different type.
            get
            {
                return
                    (ImageButton)
                      MiscUtils.FindControlRecursively(this, "PositionsDeleteButton");
            }
        }
 
        public ImageButton PositionsExportCSVButton
        {
            get
            {
                return
                    (ImageButton)
                      MiscUtils.FindControlRecursively(this, "PositionsExportCSVButton");
            }
        }
 
        public ImageButton PositionsExportExcelButton
        {
            get
            {
                return
                    (ImageButton)
                      MiscUtils.FindControlRecursively(this, "PositionsExportExcelButton");
            }
        }
 
        public ImageButton PositionsImportButton
        {
            get
            {
                return
                    (ImageButton)
                      MiscUtils.FindControlRecursively(this, "PositionsImportButton");
            }
        }



        /// <summary>
        /// The pager whose First, Last, Next, Previous and page-size buttons are wired in
        /// Control_Load and whose text fields BindPaginationControls fills.
        /// </summary>
        public IPagination PositionsPagination
        {
            get
            {
                return (IPagination)MiscUtils.FindControlRecursively(this, "PositionsPagination");
            }
        }



 
        public ImageButton PositionsPDFButton
        {
            get
            {
                return
                    (ImageButton)
                      MiscUtils.FindControlRecursively(this, "PositionsPDFButton");
            }
        }
 
        public ImageButton PositionsRefreshButton
        {
            get
            {
                return
                    (ImageButton)
                      MiscUtils.FindControlRecursively(this, "PositionsRefreshButton");
            }
        }
 
        public ImageButton PositionsResetButton
        {
            get
            {
                return
                    (ImageButton)
                      MiscUtils.FindControlRecursively(this, "PositionsResetButton");
            }
        }



        public TextBox PositionsSearch
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "PositionsSearch");
            }
        }
 
        public IThemeButton PositionsSearchButton
        {
            get
            {
                return (IThemeButton)MiscUtils.FindControlRecursively(this, "PositionsSearchButton");
            }
        }
 
        public Literal PositionsTitle
        {
            get
            {
                return
                    (Literal)
                    MiscUtils.FindControlRecursively(this, "PositionsTitle");
            }
        }
 
        public CheckBox PositionsToggleAll
        {
            get
            {
                return
                    (CheckBox)
                    MiscUtils.FindControlRecursively(this, "PositionsToggleAll");
            }
        }
 
        public ImageButton PositionsWordButton
        {
            get
            {
                return
                    (ImageButton)
                      MiscUtils.FindControlRecursively(this, "PositionsWordButton");
            }
        }



        public DropDownList TitleFilter
        {
            get
            {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "TitleFilter");
            }
        }



        public Literal TitleLabel
        {
            get
            {
                return (Literal)MiscUtils.FindControlRecursively(this, "TitleLabel");
            }
        }


      
        /// <summary>
        /// The clickable Title column header; its click toggles the sort on Title.
        /// </summary>
        public LinkButton TitleLabel1
        {
            get
            {
                return (LinkButton)MiscUtils.FindControlRecursively(this, "TitleLabel1");
            }
        }






        /// <summary>
        /// Passes the URL to the page together with this control, so that the page's expression
        /// handling can work with this table.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
          return Page.EvaluateExpressions(url, arg, bEncrypt,this);
        }
     
        /// <summary>
        /// Only URLs that carry parameters for this control are changed. The record comes from the
        /// first checked row. A URL with "{" placeholders and no checked row raises the "no record
        /// selected" error; without placeholders a null record is passed on.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                PositionsTableControlRow recCtl = this.GetSelectedRecordControl();

                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // There is no current record and the url contains one or more parameters 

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



        /// <summary>
        /// Position of the first checked row among all repeater rows, hidden rows included; for
        /// example, with rows 0 to 3 and row 2 checked it returns 2, and with none checked it
        /// returns -1.
        /// </summary>
        public virtual int GetSelectedRecordIndex()
        {
            int counter = 0;
            foreach (PositionsTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.PositionsRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }



        /// <summary>
        /// The first checked row in repeater order, or null when none is checked.
        /// </summary>
        public virtual PositionsTableControlRow GetSelectedRecordControl()
        {
            PositionsTableControlRow[] selectedRows = GetSelectedRecordControls();
            if (selectedRows.Length == 0)
                return null;
            else
                return selectedRows[0];
        }

        /// <summary>
        /// Gathers checked rows in repeater order; 25 is only the starting capacity. ToArray with
        /// the row type gives a typed array that the cast accepts.
        /// </summary>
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
            return (PositionsTableControlRow[])selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowPositionsTableInSeparateRow.PositionsTableControlRow"));
        }

        /// <summary>
        /// Throws when nothing is checked. With deferDeletion, existing rows have their ids queued
        /// in DeletedRecordIds and are hidden, and unsaved new rows are only hidden; SaveData later
        /// does the real delete. Without it, each row is deleted at once and a full reload is
        /// flagged.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
          	    PositionsTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0) 
            {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }            
            
            foreach (PositionsTableControlRow recCtl in recList)
            {
              if (deferDeletion)
              {
                if (!recCtl.IsNewRecord)
                {
                  this.AddToDeletedRecordIds(recCtl);         
                }
                recCtl.Visible = false;

                // Unchecking keeps a hidden row from being picked up by later selection calls or
                // deleted twice.
                recCtl.PositionsRecordRowSelection.Checked = false;
              }
              else
              {

                recCtl.Delete();
                this.DataChanged = true;
                this.ResetData = true;
              }
            }
        }

      /// <summary>
      /// Comma-separated "[id]" tokens, such as "[5],[12]", of rows waiting for deletion; it is
      /// kept in view state and session, and null or empty means none.
      /// </summary>
      private string _DeletedRecordIds = null;
      public string DeletedRecordIds
      {
        get{ return _DeletedRecordIds;}
        set{ _DeletedRecordIds = value;}
      }



		/// <summary>
		/// One row control per repeater item, hidden rows included; returns null when the repeater
		/// cannot be found.
		/// </summary>
		public PositionsTableControlRow[] GetRecordControls()
		{
			ArrayList recordList = new ArrayList();
			
			Repeater rep = (Repeater)FindControl("PositionsTableControlRepeater");

			if (rep == null) 
			{
				return null;
			}

			foreach (RepeaterItem repItem in rep.Items)
			{
				PositionsTableControlRow recControl = (PositionsTableControlRow)repItem.FindControl("PositionsTableControlRow");
				recordList.Add(recControl);
			}
			return (PositionsTableControlRow[])recordList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowPositionsTableInSeparateRow.PositionsTableControlRow"));
		}

        #endregion
        
        #region "Helper Functions"

        /// <summary>
        /// Builds the filter, counts matching records, fixes PageIndex into range, then fills
        /// DataSource either from the database page or from the rows already on screen, and finally
        /// puts new rows on top.
        /// </summary>
        public virtual void LoadData()
        {
            //Access the data store and populate the DataSource property.

      	  try
      	  {
           
            WhereClause wc;
            wc = CreateWhereClause();
      	  	
            // RunQuery false means no query should run, so the count and fetch are skipped and
            // only the new blank rows are shown.
            if (wc != null && wc.RunQuery == false)
            {
                DataSource = (PositionsRecord[])(new ArrayList(0).ToArray(typeof(PositionsRecord)));
                AddNewRecords();
                return;
            }

            OrderBy orderBy = CreateOrderBy();

            GetPageSize();
	  	  	
            // The TotalRecords setter also recomputes TotalPages, which the range check below
            // depends on.
            TotalRecords = PositionsTable.GetRecordCount(wc);
            // With 23 records and PageSize 10 there are 3 pages: a PageIndex of 5, or a request
            // for the last page, becomes 2. With 0 records TotalPages is 0, so PageIndex becomes
            // 0.
            if (this.TotalPages <= 0 || PageIndex < 0)
            {
                PageIndex = 0;
            }
            else if (DisplayLastPage || PageIndex >= this.TotalPages)
            {
                PageIndex = this.TotalPages - 1;
            }

	  	  	  	
            
            if (TotalRecords <= 0)
            {
              //No records matched the filter criteria.
              DataSource = (PositionsRecord[])(new ArrayList(0).ToArray(typeof(PositionsRecord)));
            }
            else if (AddNewRecord > 0)
            {
              ArrayList recList = new ArrayList(0);
              foreach (PositionsTableControlRow recCtl in this.GetRecordControls())
              {
                if (recCtl.IsNewRecord == false)
                {
                  recCtl.DataSource = recCtl.GetRecord();
                  recCtl.GetUIData();
                  recList.Add(recCtl.DataSource);
                  UIData.Add(recCtl.PreservedUIData());
                }
              }
              DataSource = (PositionsRecord[])recList.ToArray(typeof(PositionsRecord));
            }
            else
            {
              // Load Data from the Database
              DataSource = PositionsTable.GetRecords(wc, orderBy, PageIndex, PageSize);
            }
            
            // DataSource is non-null here on every path, as AddNewRecords requires when it copies
            // it.
            AddNewRecords();
            PositionsToggleAll.Checked = false;
          } 
          catch (Exception ex)
          {
            // Re-throw error as a more user friendly exception.

            string message = ex.Message;
            if (ex.InnerException != null)
            {
              message += " InnerException: " + ex.InnerException.Message;
            }
            // The new exception's message joins both messages, for example "A InnerException: B",
            // and it wraps the inner exception rather than the caught one.
            throw new Exception(message, ex.InnerException);
          }

        }

		/// <summary>
		/// Rows are paired with DataSource by index after the repeater binds; if LoadData has not
		/// set DataSource this request, nothing is rebound.
		/// </summary>
		public override void DataBind()
		{
			base.DataBind();

			// Make sure that the DataSource is initialized.
			if (this.DataSource == null) return;

            BindPaginationControls();

			Repeater rep = (Repeater)FindControl("PositionsTableControlRepeater");
			if (rep== null) 
			{ 
				return;
			}

			rep.DataSource = this.DataSource;
			rep.DataBind();

			int index = 0;
			foreach (RepeaterItem repItem in rep.Items)
			{
				PositionsTableControlRow recControl = (PositionsTableControlRow)repItem.FindControl("PositionsTableControlRow");
				recControl.DataSource = this.DataSource[index];
				// UIData can be shorter than the row list; only rows with a matching entry get
				// their earlier input restored.
				if (this.UIData.Count > index)
				{
				    recControl.PreviousUIData = this.UIData[index];
				}
				recControl.DataBind();


				// Rows queued for deferred deletion stay hidden after every rebind until SaveData
				// or a refresh clears the list.
				recControl.Visible = !this.InDeletedRecordIds(recControl);
				index += 1;
			}

			  // Of the filter setters, only SetTitleFilter does any work in this class; it
			  // rebuilds the title dropdown.
			  this.SetPositionsSearch();
			
			
			  this.SetTitleFilter();
			
			
			  this.SetTitleLabel();
			
			
			  this.SetTitleLabel1();
			
		
			{
			
  				// Only the first row's detail row is shown, with the expanded icon; every other
  				// row's detail row is hidden and gets the second icon. Rows without a detail
  				// control are left alone.
  				bool showOnlyThisLine = true;
  			
  				PositionsTableControlRow[] recList = GetRecordControls();
			
				for (int i = 0; i < recList.Length; i++) 
                {
				    Control c = MiscUtils.FindControlRecursively(recList[i], "PositionsTableControlAltRow");
				    if (c != null) 
				    {
				        if (showOnlyThisLine && i == 0)
				        {
				            c.Visible = true;
				            recList[i].PositionsRowExpandCollapseRowButton.ImageUrl = "../Images/icon_expandcollapserow.gif";
				        }
				        else
				        {
				            c.Visible = false;
				            recList[i].PositionsRowExpandCollapseRowButton.ImageUrl = "../Images/icon_expandcollapserow2.gif";
				        }
				    }
                }              
			}
			

            // Called after all rows and filters are bound; the version in this class has no body.
            SetFormulaControls();
		}

        public virtual void SetFormulaControls()
        {
        }

        /// <summary>
        /// Hands the four buttons that write files to the response to the page as postback
        /// triggers; Control_PreRender calls this on every request.
        /// </summary>
        public virtual void RegisterPostback()
        {
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsExportCSVButton")); 
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsExportExcelButton")); 
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsPDFButton")); 
            Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "PositionsWordButton")); 
        }

        /// <summary>
        /// A null result gives an empty string; with a format, the value goes through
        /// BaseFormulaUtils.Format, and otherwise through ToString. The two overloads below pass
        /// null for the record and the format.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
        {
            FormulaEvaluator f = new FormulaEvaluator();
            f.DataSource = dataSourceForEvaluate;
            f.CallingControl = this;
            object value = f.Evaluate(formula);

            if (value == null)
                return "";

            if (format != null)
            {
                return BaseFormulaUtils.Format(value, format);
            }

            return value.ToString();

        }
        public virtual string EvaluateFormula(string formula)
        {
            return EvaluateFormula(formula, null, null);
        }
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
        {
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }


        /// <summary>
        /// Clears both filters and restores the sort saved in session, or a new default sort, and
        /// returns to the first page; it sets no reload flag. CurrentSortOrder must be non-null,
        /// because Reset is called on it first.
        /// </summary>
        public virtual void ResetControl()
        {
            this.TitleFilter.ClearSelection();
            this.PositionsSearch.Text = "";
            this.CurrentSortOrder.Reset();
            if (InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            this.PageIndex = 0;
        }


        /// <summary>
        /// With PageIndex 0 and 3 pages, First and Previous are disabled and Next and Last are
        /// enabled. With 0 pages, all four are disabled, because PageIndex is then 0 and Next and
        /// Last are switched off explicitly. The current page is shown 1-based, or "0" when there
        /// are no pages.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
        
          // Bind the buttons for PositionsTableControl pagination.

          this.PositionsPagination.FirstPage.Enabled = !(PageIndex == 0);
          this.PositionsPagination.LastPage.Enabled = !(PageIndex == (TotalPages - 1));
          if (this.TotalPages == 0)
          {
            this.PositionsPagination.LastPage.Enabled = false;
          }
          this.PositionsPagination.NextPage.Enabled = !(PageIndex == (TotalPages - 1));
          if (this.TotalPages == 0)
          {
            this.PositionsPagination.NextPage.Enabled = false;
          }
          this.PositionsPagination.PreviousPage.Enabled = !(PageIndex == 0);

          // PositionsTableControl pagination.

          if (this.TotalPages > 0)
          {
              this.PositionsPagination.CurrentPage.Text = (PageIndex + 1).ToString();
          }
          else
          {
              this.PositionsPagination.CurrentPage.Text = "0";
          }
          this.PositionsPagination.PageSize.Text = this.PageSize.ToString();
          this.PositionsPagination.TotalItems.Text = this.TotalRecords.ToString();
          this.PositionsPagination.TotalPages.Text = this.TotalPages.ToString();
        }


        /// <summary>
        /// Rows queued for deletion are deleted; other visible rows are saved; hidden new rows are
        /// skipped. The ids must still be present during this loop, so they are cleared only at the
        /// end.
        /// </summary>
        public virtual void SaveData()
        {
            foreach (PositionsTableControlRow recCtl in this.GetRecordControls())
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
            // Marking rows as no longer new keeps AddNewRecords from treating just-saved rows as
            // fresh client rows on the coming rebind.
            foreach (PositionsTableControlRow recCtl in this.GetRecordControls())
            {
              recCtl.IsNewRecord = false;
            }
            DeletedRecordIds = null;
        }

        /// <summary>
        /// Returns the current sort object itself, so a caller that changes it also changes
        /// CurrentSortOrder.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {

            return this.CurrentSortOrder;
        }



        /// <summary>
        /// Clears the table's inner filter, then joins the search text and the title dropdown with
        /// AND: the search is a Contains match on Title and the dropdown is an exact match.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
          PositionsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();

          
          if (MiscUtils.IsValueSelected(this.PositionsSearch)) {
          	  // "..." markers left by autocomplete display are stripped from the text box itself,
          	  // for example "...Senior Dev..." becomes "Senior Dev", and the box keeps the
          	  // stripped text.
          	  if (this.PositionsSearch.Text.StartsWith("..."))
          	  this.PositionsSearch.Text = this.PositionsSearch.Text.Substring(3, this.PositionsSearch.Text.Length - 3);
          	  if (this.PositionsSearch.Text.EndsWith("..."))
          	  this.PositionsSearch.Text = this.PositionsSearch.Text.Substring(0, this.PositionsSearch.Text.Length - 3);
          	  string filterValue = MiscUtils.GetSelectedValue(this.PositionsSearch, GetFromSession(this.PositionsSearch));
          	  // Checked again because stripping may have changed the text.
          	  if (MiscUtils.IsValueSelected(this.PositionsSearch))
          	  {
          	  	  WhereClause searchClause = new WhereClause();
          	  	  searchClause.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, filterValue, true, false);
          	  	  wc.iAND(searchClause);
          	  }
          }

          
          if (MiscUtils.IsValueSelected(TitleFilter)) {
          wc.iAND(BasePositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(TitleFilter, GetFromSession(TitleFilter)), false, false);
          }

#region "Section 2: Place your customizations here."

#endregion

          return wc;
        }

        /// <summary>
        /// Builds the filter for autocompletion from the given text and not from the controls. The
        /// title filter is read from session under a key made of the session id, the stored page
        /// path and "TitleFilter_Ajax".
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
          PositionsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
          string searchSessionId = System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] as string;

          if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "PositionsSearch") {
          	  string filterValue = searchText;
          	  if (searchText.StartsWith("..."))
          	  filterValue = searchText.Substring(3, searchText.Length - 3);
          	  if (searchText.EndsWith("..."))
          	  filterValue = searchText.Substring(0, searchText.Length - 3);
          	  filterValue = filterValue.Trim();
          	  if (MiscUtils.IsValueSelected(searchText))
          	  {
          	  	  WhereClause searchClause = new WhereClause();
          	  	  // Word-start mode ORs two conditions: Title starts with the text, or Title
          	  	  // contains the separator string followed by the text.
          	  	  if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
          	  	  {
          	   searchClause.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Starts_With, filterValue, true, false);
          	   searchClause.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + filterValue, true, false);
          	  	  } else {
          	   searchClause.iOR(BasePositionsTable.Title, BaseFilter.ComparisonOperator.Contains, filterValue, true, false);
          	  }
          	  	  wc.iAND(searchClause);
          	  }
          }

          string filterValue_TitleFilter = System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + searchSessionId + "TitleFilter_Ajax"] as string;
          if (MiscUtils.IsValueSelected(filterValue_TitleFilter))
          	  wc.iAND(BasePositionsTable.Title, BaseFilter.ComparisonOperator.EqualsTo, filterValue_TitleFilter, false, false);
          return wc;
        }


      /// <summary>
      /// Reads up to 5 pages of 100 matching records, stopping once count suggestions are collected
      /// or a page comes back short. With count 10, one full page giving 4 suggestions and a second
      /// page of 37 records, the loop stops after the second page. The results are sorted before
      /// being returned.
      /// </summary>
      public virtual string[] GetAutoCompletionList_PositionsSearch(string prefixText, int count)
      {
      ArrayList resultList = new ArrayList();

      int pageIndex = 0;
      WhereClause wc = CreateWhereClause(prefixText, "PositionsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
      
      while (resultList.Count < count && pageIndex < 5) {
          PositionsRecord[] recordList = PositionsTable.GetRecords(wc, null, pageIndex, 100);
          string resultItem = "";
          foreach (PositionsRecord rec in recordList) {
              if (resultList.Count >= count)
                  break;
              resultItem = rec.Format(BasePositionsTable.Title);
               // Titles are re-checked for the prefix, ignoring case under the current culture,
               // and "[^a-zA-Z0-9]" is passed as a regex class meaning any non-alphanumeric
               // character.
               if (resultItem != null && resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture)))
                   FormatSuggestions(prefixText, resultItem, 50/*column max length*/,"AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
          }
          if (recordList.Length < 100)
              break;
          pageIndex += 1;
      }
      resultList.Sort();
      string [] resultArray = new string[resultList.Count];
      Array.Copy(resultList.ToArray(), resultArray, resultList.Count);
      return resultArray;
      }

      /// <summary>
      /// Finds where the prefix matches in resultItem, cuts a display string of about columnLength
      /// characters around it with "..." markers, cuts that at newlines around the match, and adds
      /// it to resultList in double quotes. Returns true only when a new entry was added.
      /// </summary>
      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
      {
        bool bResult = false;
        int foundTextIndex = resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture));
        string convertedResult = null;
        bool found = false;

        // Word-start mode with no match at index 0: for "Senior Java Dev" and prefix "java", the
        // separator-plus-prefix regex matches the space at index 6, so foundTextIndex becomes 6.
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundTextIndex != 0)
        {
        	System.Text.RegularExpressions.Regex re;
        	System.Text.RegularExpressions.Regex re2;
          re = new System.Text.RegularExpressions.Regex((AutoTypeAheadWordSeparators + Regex.Escape(prefixText)), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (re.IsMatch(resultItem))
          {
            foundTextIndex = re.Match(resultItem).Index;
            found = true;
          }
          // If the matched separator is not a space, the match is widened back over the non-space
          // characters before it: for "Web/Java" the match "/Java" at 3 becomes the whole token at
          // index 0.
          if (resultItem[foundTextIndex].ToString() != " ")
          {
            re2 = new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (re2.IsMatch(resultItem))
            {
              foundTextIndex = re2.Match(resultItem).Index;
              found = true;
            }
          }
        }
        // Display text is built only for a match at the start, a match found by the word regexes,
        // or anywhere mode; otherwise nothing is added.
        if (foundTextIndex == 0 || found || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
          System.Text.RegularExpressions.Regex re3;
          int endPos;
          System.Text.RegularExpressions.Regex re4;
          if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
          {
            re3 = new System.Text.RegularExpressions.Regex("\\S*" + Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && re3.IsMatch(resultItem))
            {
              foundTextIndex = re3.Match(resultItem).Index;
              found = true;
            }
            // If the text from the match to the end fits in columnLength, all of it is kept, with
            // a leading "..." unless it starts at 0; "Senior Java Dev" at index 6 gives "... Java
            // Dev". Longer text is cut so that the markers are counted: with 50, 47 chars plus
            // "..." or "..." plus 44 chars plus "...".
            if (resultItem.Length - foundTextIndex <= columnLength)
            {
              if (foundTextIndex == 0)
              {
                convertedResult = resultItem;
              }
              else
              {
                convertedResult = "..." + resultItem.Substring(foundTextIndex, resultItem.Length - foundTextIndex);
              }
            }
            else if (foundTextIndex == 0)
            {
              convertedResult = resultItem.Substring(foundTextIndex, columnLength - 3) + "...";
            }
            else
            {
              convertedResult = "..." + resultItem.Substring(foundTextIndex, columnLength - 6) + "...";
            }
          }
          else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
          {
            // Centers the match in a 50-character window (endPos 25): short strings are kept
            // whole, a match near the end shows the last 50 characters, a match in the first 25
            // shows the first 50, and otherwise the window starts 25 characters before the match.
            endPos = columnLength/2;
            if (resultItem.Length <= columnLength)
            {
              convertedResult = resultItem;
            }
            else if (foundTextIndex + prefixText.Length == columnLength)
            {
              convertedResult = resultItem.Substring(0, columnLength) + "...";
            }
            else if (resultItem.Length - foundTextIndex < endPos)
            {
              convertedResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
            }
            else if (foundTextIndex <= endPos)
            {
              convertedResult = resultItem.Substring(0, columnLength) + "...";
            }
            else
            {
              convertedResult = "..." + resultItem.Substring(foundTextIndex - columnLength/2, columnLength) + "...";
            }
          }
          else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
          {
            // Cuts at the first whitespace after the matched prefix: for "Senior Java Developer"
            // and "jav", the match ends at 10 and the next space is at 11, giving "Senior
            // Java...". The call in this class passes AtBeginningOfMatchedString, so this branch
            // and the middle one are reached only through other callers.
            re4 = new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int matchEnd = resultItem.IndexOf(prefixText, Math.Max(foundTextIndex, 0), StringComparison.CurrentCultureIgnoreCase);
            matchEnd = (matchEnd < 0) ? foundTextIndex + 1 : matchEnd + prefixText.Length;
            if (re4.IsMatch(resultItem, matchEnd))
            {
              foundTextIndex = re4.Match(resultItem, matchEnd).Index;
            }
            else
            {
              foundTextIndex = resultItem.Length;
            }
            if (foundTextIndex > resultItem.Length)
            {
              foundTextIndex = resultItem.Length;
            }
            if (foundTextIndex <= columnLength)
            {
              if (foundTextIndex == resultItem.Length)
              {
                convertedResult = resultItem.Substring(0, foundTextIndex);
              }
              else
              {
                convertedResult = resultItem.Substring(0, foundTextIndex) + "...";
              }
            }
            else if (foundTextIndex == resultItem.Length)
            {
              convertedResult = "..." + resultItem.Substring(foundTextIndex - (columnLength - 3), columnLength - 3);
            }
            else
            {
              convertedResult = "..." + resultItem.Substring(foundTextIndex - (columnLength - 6), columnLength - 6) + "...";
            }
          }

          // Keeps only the line that holds the match: text after the next newline is dropped, and
          // the right-to-left regex finds the last newline before the match position so that text
          // before it is dropped too, with "..." markers kept.
          int foundTextPosition = convertedResult.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
          System.Text.RegularExpressions.Regex newLineRE = new System.Text.RegularExpressions.Regex("(\r\n|\n)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          int matchPos = -1;
          if (newLineRE.IsMatch(convertedResult, foundTextPosition))
          {
            matchPos = newLineRE.Match(convertedResult, foundTextPosition).Index;
          }
          if (matchPos > -1)
          {
            if (convertedResult.EndsWith("..."))
            {
              convertedResult = convertedResult.Substring(0, matchPos) + "...";
            }
            else
            {
              convertedResult = convertedResult.Substring(0, matchPos);
            }
          }

          System.Text.RegularExpressions.Regex newLineRE2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
          int matchPos2 = -1;
          if (newLineRE2.IsMatch(convertedResult, foundTextPosition))
          {
            matchPos2 = newLineRE2.Match(convertedResult, foundTextPosition).Index;
          }
          if (matchPos2 > -1)
          {
            if (convertedResult.StartsWith("..."))
            {
              convertedResult = "..." + convertedResult.Substring(matchPos2 + newLineRE2.Match(convertedResult, foundTextPosition).Length);
            }
            else
            {
              convertedResult = convertedResult.Substring(matchPos2 + newLineRE2.Match(convertedResult, foundTextPosition).Length);
            }
          }
          // Duplicates are found by comparing the quoted form, the same form that is stored.
          if (convertedResult != null && !resultList.Contains("\"" + convertedResult + "\""))
          {
            resultList.Add("\"" + convertedResult + "\"");
            bResult = true;
          }
        }
        return bResult;
      }

        protected virtual void GetPageSize() 
        {
          if (PositionsPagination.PageSize.Text.Length > 0)
          {
          }
        }
		
		/// <summary>
		/// Unless ResetData is set, each visible unsaved row on screen becomes a fresh record
		/// parsed from its Title text. Then AddNewRecord blank records go in front. For example,
		/// with 10 records, 1 client row and AddNewRecord 2, DataSource grows to 13 and 3 UIData
		/// entries are inserted at the front in the same order.
		/// </summary>
		protected virtual void AddNewRecords()
		{
			ArrayList newRecordList = new ArrayList();
			// This builds an updated list of new records to accomadate changes on the client.
		    List<System.Collections.Hashtable> tempUIData = new List<System.Collections.Hashtable>();
	
			// Add any new record created on the client.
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
			    	if (recControl.Visible && recControl.IsNewRecord)
			    	{
			    		PositionsRecord rec = new PositionsRecord();
                
                      if (recControl.Title.Text != "") {
                        rec.Parse(recControl.Title.Text, BasePositionsTable.Title);
                      }
			    		
			    		tempUIData.Add(recControl.PreservedUIData());
			    		newRecordList.Add(rec);
			    	}
			    }
			}
			
			// Add any new record inserted by AddNewRecord.
			
			for (int i = 1; i <= this.AddNewRecord; i += 1)
			{
				newRecordList.Insert(0, new PositionsRecord());
				tempUIData.Insert(0, new Hashtable());
			}
			
			this.AddNewRecord = 0;	
			
			// Finally , add any new records to the DataSource.

			if (newRecordList.Count > 0)
			{
				ArrayList finalList = new ArrayList(this.DataSource);
				finalList.InsertRange(0, newRecordList);

				this.DataSource = (PositionsRecord[])finalList.ToArray(typeof(PositionsRecord));
			}

            if (tempUIData.Count > 0)
            {
                this.UIData.InsertRange(0, tempUIData);
            }
            
		}

        /// <summary>
        /// Unsaved rows have no id to queue. null becomes "[5]", which then becomes "[5],[12]";
        /// adding to a null string treats it as empty.
        /// </summary>
        public void AddToDeletedRecordIds(PositionsTableControlRow rec)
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
        /// The brackets stop "[1]" from matching inside "[12]".
        /// </summary>
        protected virtual bool InDeletedRecordIds(PositionsTableControlRow rec)
        {
          if (DeletedRecordIds == null || DeletedRecordIds.Length == 0)
          {
            return false;
          }

          return (DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }


        //Methods to populate the filters for this control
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
            // The current choice comes from the control or from session, and the list is capped at
            // 500 distinct titles.
            PopulateTitleFilter(MiscUtils.GetSelectedValue(this.TitleFilter, GetFromSession(this.TitleFilter)), 500);
        }

        /// <summary>
        /// Rebuilds the dropdown: "All" (value "--ANY--") first, then distinct titles in ascending
        /// order. Each item shows the formatted title (the raw value for boolean columns) and keeps
        /// the raw value, and the previous choice is selected again.
        /// </summary>
        protected virtual void PopulateTitleFilter(string selectedValue, int maxItems)
        {
              this.TitleFilter.Items.Clear();
              WhereClause wc = CreateWhereClause_TitleFilter();
              this.TitleFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
              OrderBy orderBy = new OrderBy(false, true);
              orderBy.Add(BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
              string[] distinctTitle = BasePositionsTable.GetValues(BasePositionsTable.Title, wc, orderBy, maxItems);
              foreach (string matchingTitle in distinctTitle)
              {
                  string formattedValueTitle;
                  if (BasePositionsTable.Title.IsColumnValueTypeBoolean())
                  {
                      formattedValueTitle = matchingTitle;
                  }
                  else
                  {
                      formattedValueTitle = BasePositionsTable.Title.Format(matchingTitle);
                  }
                  ListItem item = new ListItem(formattedValueTitle, matchingTitle);
                  this.TitleFilter.Items.Add(item);
              }
              MiscUtils.SetSelectedValue(this.TitleFilter, selectedValue);
        }

        /// <summary>
        /// An empty clause, so the dropdown offers titles from the whole table whatever search is
        /// active.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause_TitleFilter()
        {
            WhereClause wc = new WhereClause();
            return wc;
        }

	#endregion
	
	
        #region "Event Handlers"

        /// <summary>
        /// Runs before view state is loaded, so on postbacks LoadViewState later replaces the sort
        /// and paging read here.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            this.TitleFilter.SelectedIndexChanged += new EventHandler(TitleFilter_SelectedIndexChanged);

            if (!Page.IsPostBack)
            {
            // Load filter either from view state or cookie
                          string fromPositionsSearch = "";

                          if (InSession(this.PositionsSearch))
                            fromPositionsSearch = GetFromSession(this.PositionsSearch);

                          if (fromPositionsSearch != null && fromPositionsSearch != "") {
                             PositionsSearch.Text = fromPositionsSearch;
                          }
            }
            if (!Page.IsPostBack)
            {
            // Load filter either from view state or cookie
                          string fromTitleFilter = "";

                          if (InSession(this.TitleFilter))
                            fromTitleFilter = GetFromSession(this.TitleFilter);

                          // The saved title is added as a temporary item because DropDownList
                          // rejects a SelectedValue that is not in its items; PopulateTitleFilter
                          // later clears and rebuilds the list.
                          if (fromTitleFilter != null && fromTitleFilter != "") {
                            this.TitleFilter.Items.Add(new ListItem(fromTitleFilter, fromTitleFilter));
                            this.TitleFilter.SelectedValue = fromTitleFilter;
                          }
            }

            if (InSession(this, "Order_By"))
                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            else
                this.CurrentSortOrder = new OrderBy(true, true);
            // The defaults are page size 10 and page 0. The session values are then cleared, so
            // each one is used by a single request.
            this.PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

            ClearControlsFromSession();
        }

        /// <summary>
        /// The filters are copied to session on each load for the autocompletion path. Handlers are
        /// attached on each load, which is still before postback events fire.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            SaveControlsToSession_Ajax();

            // Ask for confirmation before deleting.
            this.PositionsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");

            // Setup the pagination events.
            this.PositionsPagination.FirstPage.Click += new ImageClickEventHandler(PositionsPagination_FirstPage_Click);
            this.PositionsPagination.LastPage.Click += new ImageClickEventHandler(PositionsPagination_LastPage_Click);
            this.PositionsPagination.NextPage.Click += new ImageClickEventHandler(PositionsPagination_NextPage_Click);
            this.PositionsPagination.PageSizeButton.Click += new EventHandler(PositionsPagination_PageSizeButton_Click);
            this.PositionsPagination.PreviousPage.Click += new ImageClickEventHandler(PositionsPagination_PreviousPage_Click);

            // Setup the sorting events.
            this.TitleLabel1.Click += new EventHandler(TitleLabel1_Click);

            // Setup the button events.
            this.PositionsDeleteButton.Click += new ImageClickEventHandler(PositionsDeleteButton_Click);
            this.PositionsExportCSVButton.Click += new ImageClickEventHandler(PositionsExportCSVButton_Click);
            this.PositionsExportExcelButton.Click += new ImageClickEventHandler(PositionsExportExcelButton_Click);
            this.PositionsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Positions";
            // The script opens the import page in a centered popup and returns false, so clicking
            // the button itself does not post back.
            this.PositionsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(this.PositionsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
            this.PositionsImportButton.Click += new ImageClickEventHandler(PositionsImportButton_Click);
            this.PositionsPDFButton.Click += new ImageClickEventHandler(PositionsPDFButton_Click);
            this.PositionsRefreshButton.Click += new ImageClickEventHandler(PositionsRefreshButton_Click);
            this.PositionsResetButton.Click += new ImageClickEventHandler(PositionsResetButton_Click);
            this.PositionsWordButton.Click += new ImageClickEventHandler(PositionsWordButton_Click);
            this.PositionsSearchButton.Button.Click += new EventHandler(PositionsSearchButton_Click);
        }


		/// <summary>
		/// Reloads only when no handler reported an error and a refresh or a reload flag asks for
		/// it; any failure is shown as a script alert, and the transaction is ended either way.
		/// </summary>
		protected virtual void Control_PreRender(object sender, System.EventArgs e)
		{
		  try
          {
            DbUtils.StartTransaction();
            RegisterPostback();
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
            {

              
              this.LoadData();
              this.DataBind();
            }

          }
          catch (Exception ex)
          {
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
		}

        /// <summary>
        /// Writes the values that Control_Init reads back: search text, title, sort as XML, page
        /// index and size, and pending deletions.
        /// </summary>
        protected override void SaveControlsToSession()
        {
          base.SaveControlsToSession();

          // Save filter controls to session.

          this.SaveToSession(this.PositionsSearch, this.PositionsSearch.Text);
          this.SaveToSession(this.TitleFilter, this.TitleFilter.SelectedValue);
          
          // Save user control properties to the session.
          if (this.CurrentSortOrder != null)
            SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            SaveToSession(this, "Page_Size", this.PageSize.ToString());
            
            SaveToSession(this, "DeletedRecordIds", DeletedRecordIds);
        }

        /// <summary>
        /// Fixed-name keys plus the page path let the autocompletion overload of CreateWhereClause
        /// find the current filters in session.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
          // Save filter controls to session.

          this.SaveToSession("PositionsSearch_Ajax", this.PositionsSearch.Text);
          this.SaveToSession("TitleFilter_Ajax", this.TitleFilter.SelectedValue);
          System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        protected override void ClearControlsFromSession()
        {
          base.ClearControlsFromSession();
          
          // Clear filter controls values from the session.
          
          this.RemoveFromSession(this.PositionsSearch);
          this.RemoveFromSession(this.TitleFilter);

          // Clear user control properties from the session.
          this.RemoveFromSession(this, "Order_By");
          this.RemoveFromSession(this, "Page_Index");
          this.RemoveFromSession(this, "Page_Size");
          this.RemoveFromSession(this, "DeletedRecordIds");
        }

	    /// <summary>
	    /// A missing sort in view state gives a new default sort; a missing page index or page size
	    /// keeps the values set in Control_Init.
	    /// </summary>
	    protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string orderByStr = (string)ViewState["PositionsTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
              CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
            else
              CurrentSortOrder = new OrderBy(true, true);

            if (ViewState["Page_Index"] != null)
              PageIndex = (int)ViewState["Page_Index"];

            if (ViewState["Page_Size"] != null)
              PageSize = (int)ViewState["Page_Size"];

            // Restores the pending deletions so hidden rows stay hidden across postbacks.
            DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];

        }

        /// <summary>
        /// The values are written before base.SaveViewState so that they are part of the saved
        /// state.
        /// </summary>
        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null)
              ViewState["PositionsTableControl_OrderBy"] =
                this.CurrentSortOrder.ToXmlString();

            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
            return (base.SaveViewState());

        }


        public virtual void PositionsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
          try
          {


            PageIndex = 0;
            this.DataChanged = true;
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


            // The actual index is worked out in LoadData once TotalPages is known.
            DisplayLastPage = true;
            this.DataChanged = true;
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

            // There is no upper bound here; LoadData pulls an index past the end back to the last
            // page, for example 3 becomes 2 with 3 pages.
            PageIndex += 1;
            this.DataChanged = true;
          }
          catch (Exception ex)
          {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }

        }
        
        public virtual void PositionsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
          try
          {

            this.DataChanged = true;
            // The page box is 1-based, hence the minus one. Non-numeric text throws, and the catch
            // sets ErrorOnPage, which stops the PreRender reload even though DataChanged is
            // already set.
            PageSize = Convert.ToInt32(this.PositionsPagination.PageSize.Text);
            PageIndex = Convert.ToInt32(this.PositionsPagination.CurrentPage.Text) - 1; 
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
            if (this.PageIndex > 0)
            {
              PageIndex -= 1;
              this.DataChanged = true;
            }
          }
          catch (Exception ex)
          {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }

        }
        
        public virtual void TitleLabel1_Click(object sender, System.EventArgs args)
        {
          // A first click on the header replaces any sort with Title ascending; later clicks
          // reverse its direction, so ascending becomes descending and back.
          OrderByItem sd = CurrentSortOrder.Find(JobApplication.Business.BasePositionsTable.Title);
          if (sd == null)
          {
            this.CurrentSortOrder.Reset();
            this.CurrentSortOrder.Add(JobApplication.Business.BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }
          this.DataChanged = true;
        }
        
        public virtual void PositionsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();

            // A page refresh repeats the last request, so nothing is deleted on it; the page still
            // commits.
            if (!this.Page.IsPageRefresh)
            {
              this.DeleteSelectedRecords(false);
            }
            this.Page.CommitTransaction(sender);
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

        /// <summary>
        /// Exports every record that matches the current filters, in the current sort, not only the
        /// shown page.
        /// </summary>
        public virtual void PositionsExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();

            WhereClause wc = null;
              	wc = CreateWhereClause();
      	
            OrderBy orderBy = null;
                        orderBy = CreateOrderBy();
      	
      	  	// Get the columns from the columns list  
      	  	BaseColumn[] columnList = new BaseColumn[]
      		{

      	  		JobApplication.Business.BasePositionsTable.Title,
      	  		null
      		};
          	
            ExportDataToCSV exportDataToCSV = 
              new ExportDataToCSV(JobApplication.Business.PositionsTable.Instance, wc, orderBy, 
              columnList);

            exportDataToCSV.Export(Page.Response);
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

        public virtual void PositionsExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try
          {
            DbUtils.StartTransaction();

            WhereClause wc = null;
              	wc = CreateWhereClause();
      	
            OrderBy orderBy = null;
                        orderBy = CreateOrderBy();
      	
            // The workbook has one column, Title, with the "Default" format.
            ExportDataToExcel exportDataToExcel = 
              new ExportDataToExcel(JobApplication.Business.PositionsTable.Instance, wc, orderBy);
          
      	  	// Get the columns from the columns list  
            
	      	  exportDataToExcel.AddColumn(new ExcelColumn(JobApplication.Business.BasePositionsTable.Title, "Default"));

          	  	
            exportDataToExcel.Export(Page.Response);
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

        public virtual void PositionsImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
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
           // Write pdf file.
          
          try
          {
            DbUtils.StartTransaction();

            ReportTools.ReportCreator.PDFReport report = new ReportTools.ReportCreator.PDFReport();
            report.SpecificReportFileName = Page.Server.MapPath("ShowPositionsTableInSeparateRow.PositionsPDFButton.report");
        		report.Title = "Positions";
        		report.AddColumn(JobApplication.Business.BasePositionsTable.Title.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Title}", ReportTools.Shared.ReportEnum.Align.Left, 28);

            // Records are read in batches of 5000 until the count is reached, a batch comes back
            // empty, or RunQuery is false; 12000 records take batches of 5000, 5000 and 2000.
            int pageSize = 5000;
      	  	int recordIndex = 0;
      	  	
            report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
            report.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
            JobApplication.Business.BasePositionsTable.GetColumnList();

            WhereClause wc = null;
              	wc = CreateWhereClause();
      	
            OrderBy orderBy = CreateOrderBy();
      	
      	  	int pageIndex = 0;
      	  	int recordCount = JobApplication.Business.BasePositionsTable.GetRecordCount(wc);
      	  	PositionsRecord[] recList = null;

      	  	do
      	  	{
      	  		recList = JobApplication.Business.BasePositionsTable.GetRecords(
      	  		wc, orderBy, pageIndex, pageSize);

                
      	  		if (recList != null && recList.Length > 0 && wc.RunQuery)
      	  		{
      	  			foreach (PositionsRecord rec in recList)
      	  			{
		  			
              report.AddData("${Title}", rec.Format(BasePositionsTable.Title), ReportTools.Shared.ReportEnum.Align.Left, 100);

      	  				report.WriteRow();
      	  			}
      	  			pageIndex++;
      	  			recordIndex = recordIndex + recList.Length;
      	  		}
      	  	} while (recList != null && recList.Length > 0 && recordIndex < recordCount && wc.RunQuery);

            report.Close();

            // The finished report is sent as the attachment "Positions.pdf".
            BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Page.Response,
              report.Title + ".pdf", report.ReportInByteArray, 0, true);  	  	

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

        public virtual void PositionsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try
          {
          	
            // Works on the table control found on the page by ID. Clearing the deletion list, both
            // here and in session, drops pending deferred deletes; ResetData also stops unsaved
            // new rows from being re-added.
            PositionsTableControl ctl = (PositionsTableControl)this.Page.FindControlRecursively("PositionsTableControl");
            ctl.ResetData = true;
            ctl.RemoveFromSession(ctl, "DeletedRecordIds");
            ctl.DeletedRecordIds = null;
           }
           catch (Exception ex)
            {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        /// <summary>
        /// Unlike ResetControl, this keeps the current page index and flags a reload.
        /// </summary>
        public virtual void PositionsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {



                this.TitleFilter.ClearSelection();
                this.PositionsSearch.Text = "";
                this.CurrentSortOrder.Reset();
                if (InSession(this, "Order_By"))
                {
                    this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
                }
                else
                {
                    this.CurrentSortOrder = new OrderBy(true, true);
                }
                this.DataChanged = true;
            }
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;

                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }


        public virtual void PositionsWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
           // Write Word file.
          try
          {
            DbUtils.StartTransaction();

            ReportTools.ReportCreator.WordReport report = new ReportTools.ReportCreator.WordReport();
            report.SpecificReportFileName = Page.Server.MapPath("ShowPositionsTableInSeparateRow.PositionsWordButton.word");
            report.Title = "Positions";
        		report.AddColumn(JobApplication.Business.BasePositionsTable.Title.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Title}", ReportTools.Shared.ReportEnum.Align.Left, 28);

            WhereClause wc = null;
              	wc = CreateWhereClause();
      	
            OrderBy orderBy = CreateOrderBy();
      	
            // Uses the same batching as the PDF export, then saves the report and sends it as
            // "Positions.doc".
            int pageSize = 5000;
      	  	int pageIndex = 0;
      	  	int recordIndex = 0;
      	  	int recordCount = JobApplication.Business.BasePositionsTable.GetRecordCount(wc);
      	  	
            report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");
            report.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
            JobApplication.Business.BasePositionsTable.GetColumnList();

            PositionsRecord[] recList = null;

      	  	do
      	  	{
      	  		recList = JobApplication.Business.BasePositionsTable.GetRecords(
      	  			wc, orderBy, pageIndex, pageSize);
      	  		
      	  		if (recList != null && recList.Length > 0 && wc.RunQuery)
      	  		{
      	  			foreach (PositionsRecord rec in recList)
      	  			{
		  		
              report.AddData("${Title}", rec.Format(BasePositionsTable.Title), ReportTools.Shared.ReportEnum.Align.Left, 100);

      	  				report.WriteRow();
      	  			}
      	  			pageIndex++;
      	  			recordIndex = recordIndex + recList.Length;
      	  		}
      	  	} while (recList != null && recList.Length > 0 && recordIndex < recordCount && wc.RunQuery);
          
            report.save();

            BaseClasses.Utils.NetUtils.WriteResponseBinaryAttachment(Page.Response,
              report.Title + ".doc", report.ReportInByteArray, 0, true);  	  	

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


        /// <summary>
        /// Only flags a reload; the search text is read from the text box by CreateWhereClause
        /// during PreRender.
        /// </summary>
        public virtual void PositionsSearchButton_Click(object sender, System.EventArgs args)
        {

          try
          {
            
            this.DataChanged = true;
          }
          catch (Exception ex)
          {
            Page.ErrorOnPage = true;

            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }

        }

        protected virtual void TitleFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {

          this.DataChanged = true;
        }

        #endregion

		
                


    #region Utility Functions

    /// <summary>
    /// Hides the base Page with the application page type; the cast throws if the control sits on
    /// any other kind of page.
    /// </summary>
    public new JobApplication.UI.BaseApplicationPage Page
    {
      get
      {
        return ((JobApplication.UI.BaseApplicationPage)base.Page);
      }
    }

    #endregion

}

  

}
