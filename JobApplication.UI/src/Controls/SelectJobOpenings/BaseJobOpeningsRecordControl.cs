#region "Imports"
using System;
using System.Web;
using System.Collections;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;

#endregion

namespace JobApplication.UI.Controls.SelectJobOpenings
{
#region "Class BaseJobOpeningsRecordControl"

/// <summary>
/// Controls and code in this class will automatically be carried forward
/// into newly generated pages.
/// Changes to this file can be preserved when code is re-generated.
/// This class serves as a wrapper around JobApplication.Business.JobOpeningsRecord
/// </summary>
  
public class BaseJobOpeningsRecordControl : JobApplication.UI.BaseApplicationRecordControl
{
        //  The design assumes that the following methods or event handlers are defined in subclasses:

        //  (1A) protected void Control_Init(object sender, System.EventArgs e)  
        //  (1B) protected void Control_Load(object sender, System.EventArgs e)  
        //  (1C) protected void Control_PreRender(object sender, System.EventArgs e)  

        //  (2) public void LoadData()  
        //  (3) public override void DataBind()  
        //  (4) public void SetDescription()  
        //  (5) public void SetExpirationDate()  
        //  (6) public void SetOpenDate()  
        //  (7) public void SetDepartmentIDLabel()  
        //  (8) public void SetDescriptionLabel()  
        //  (9) public void SetExpirationDateLabel()  
        //  (10) public void SetJobPositionLabel()  
        //  (11) public void SetOpenDateLabel()  
        //  (12) public string AssignUpperLowerCase(object value)  
        //  (13A) public string EvaluateFormula(string formula)  
        //  (13B) public string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)  
        //  (13C) public string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)  
        //  (14) public virtual void ResetControl()  
        //  (15) public virtual void RegisterPostback()   
        //  (16) protected virtual void BindPaginationControls()   
        //  (17) public virtual void SaveData()
        //  (18) public virtual void GetUIData()
        //  (19) public void GetDescription()  
        //  (20) public void GetExpirationDate()  
        //  (21) public void GetOpenDate()  
        //  (22) public virtual BaseClasses.Data.OrderBy CreateOrderBy()
        //  (23) public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        //  (24) public virtual BaseClasses.Data.WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        //  (25) public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        //  (26) public void SetDepartmentIDFilter()
        //  (27) public void SetJobPositionFilter()
        //  (28) protected virtual void PopulateDepartmentIDFilter(ArrayList selectedValue, int maxItems)
        //  (29) protected virtual void PopulateJobPositionFilter(ArrayList selectedValue, int maxItems)
        //  (30) public virtual WhereClause CreateWhereClause_DepartmentIDFilter()
        //  (31) public virtual WhereClause CreateWhereClause_JobPositionFilter()
        //  (32) public virtual void Validate()
        //  (33) public virtual void Delete()
        //  (34) protected override void SaveControlsToSession()
        //  (35) protected void SaveControlsToSession_Ajax()
        //  (36) protected override void ClearControlsFromSession()
        //  (37) protected override void LoadViewState(object savedState)
        //  (38) protected override object SaveViewState()
        //  (39) public virtual void JobOpeningsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)  
        //  (40) public virtual void JobOpeningsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)  
        //  (41) public virtual void JobOpeningsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)  
        //  (42) public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, System.EventArgs args)  
        //  (43) public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)  
        //  (44) protected virtual void DepartmentIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)  
        //  (45) protected virtual void JobPositionFilter_SelectedIndexChanged(object sender, System.EventArgs args)  
        //  (46) public virtual void JobOpeningsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)  
        //  (47) public virtual void JobOpeningsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)  
        //  (48) public virtual void JobOpeningsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)  
        //  (49) public virtual void JobOpeningsFilterButton_Click(object sender, System.EventArgs args)  

        #region "Section 1: Variables, Properties"

        // To customize, override this value in JobOpeningsRecordControl.
        public virtual Hashtable PreviousUIData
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
        private Hashtable _PreviousUIData = new Hashtable();

        // To customize, override this value in JobOpeningsRecordControl.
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
        /// Starts true and is recomputed by every DataBind: it stays true unless the bound
        /// DataSource reports IsCreated. SaveViewState and LoadViewState carry it across postbacks,
        /// and Delete does nothing while it is true.
        /// </summary>
        private bool _IsNewRecord = true;

        // To customize, override this value in JobOpeningsRecordControl.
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
        /// <summary>
        /// Set by the pager, list and button handlers and by SaveData; Control_PreRender reloads
        /// and rebinds the record when it is true. It is not kept in view state or session, so it
        /// lasts for one request.
        /// </summary>
        protected bool _DataChanged = false;

        // To customize, override this value in JobOpeningsRecordControl.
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
        /// Also asks Control_PreRender to reload and rebind; set by SaveData, the delete handler
        /// and the refresh button, which sets it on the sibling controls too. Like DataChanged it
        /// lives for one request only.
        /// </summary>
        protected bool _ResetData = false;



        // This property stores the RecordUniqueId for the displayed record.
        public string RecordUniqueId
        {
            get
            {
                // Kept in view state, so the id of the displayed record survives postbacks even
                // though DataSource is rebuilt on each request. DataBind sets it from a created
                // record; Delete always reads it, and GetRecord falls back to it when DataSource
                // is null.
                return (string)this.ViewState["BaseJobOpeningsRecordControl_Rec"];
            }

            set
            {
                this.ViewState["BaseJobOpeningsRecordControl_Rec"] = value;
            }
        }

        // This property stores the data record object for the currently displayed record.
        public JobApplication.Business.JobOpeningsRecord DataSource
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
        /// <summary>
        /// Null until LoadData runs. When nothing matches, LoadData leaves an empty
        /// JobOpeningsRecord rather than null, so DataBind still binds and the fields show their
        /// column defaults.
        /// </summary>
        protected JobApplication.Business.JobOpeningsRecord _DataSource = null;

        // To customize, override this value in JobOpeningsRecordControl.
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
        /// <summary>
        /// Written to view state by SaveViewState; LoadViewState in this class does not read it
        /// back.
        /// </summary>
        private string _checkSum = "";

        // To customize, override this value in JobOpeningsRecordControl.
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
        /// <summary>
        /// LoadData assigns the count of matching records straight to this, and each pager step
        /// moves by one record, so here a page is one record. Stays -1 until a query actually runs.
        /// </summary>
        protected int _TotalPages = -1;

        // To customize, override this value in JobOpeningsRecordControl.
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
        /// <summary>
        /// Zero-based position of the shown record in the matching list. Control_Init reads it from
        /// session with a default of 0, LoadViewState overrides it on postback, and LoadData clamps
        /// it into range, e.g. index 7 with 5 matches becomes 4.
        /// </summary>
        protected int _PageIndex = -1;

        // To customize, override this value in JobOpeningsRecordControl.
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
        /// <summary>
        /// At -1 the TotalRecords setter skips its page calculation, and nothing in this class sets
        /// it.
        /// </summary>
        protected int _PageSize = -1;

        // To customize, override this value in JobOpeningsRecordControl.
        public int TotalRecords
        {
            get
            {
                return _TotalRecords;
            }

            set
            {
                // TotalPages is derived only when PageSize is positive, rounding up: 23 records
                // with PageSize 10 gives ceil(2.3) = 3. PageSize must be set before TotalRecords,
                // or TotalPages keeps its old value.
                if (this.PageSize > 0)
                    this.TotalPages = System.Convert.ToInt32((Math.Ceiling((System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)))));

                _TotalRecords = value;
            }
        }
        protected int _TotalRecords = -1;

        // To customize, override this value in JobOpeningsRecordControl.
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
        /// <summary>
        /// Set by the last-page button; after counting, LoadData moves PageIndex to TotalPages - 1.
        /// It is not persisted, so it is false again on the next request.
        /// </summary>
        protected bool _DisplayLastPage = false;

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
        /// Filled from session in Control_Init, replaced from view state on postback, and returned
        /// as is by CreateOrderBy for LoadData's query. When nothing is stored the default new
        /// OrderBy(true, true) is used.
        /// </summary>
        private BaseClasses.Data.OrderBy _CurrentSortOrder = null;

        public BaseClasses.Data.KeyValue SelectedParentKeyValue
        {
            get
            {
                return this.selectedParentKeyValue;
            }

            set
            {
                this.selectedParentKeyValue = value;
            }
        }
        protected BaseClasses.Data.KeyValue selectedParentKeyValue = null;
        #endregion

    #region "Helper Properties"
    
    /// <summary>
    /// Each accessor below searches the control subtree by id on every call rather than caching the
    /// result, so code that reads one repeatedly repeats the search.
    /// </summary>
    public System.Web.UI.WebControls.ListBox DepartmentIDFilter
    {
        get
        {
            return (System.Web.UI.WebControls.ListBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentIDFilter"));
        }
    }

    public System.Web.UI.WebControls.Literal DepartmentIDLabel
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentIDLabel"));
        }
    }

    public System.Web.UI.WebControls.Literal Description
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Description"));
        }
    }

    public System.Web.UI.WebControls.Literal DescriptionLabel
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DescriptionLabel"));
        }
    }

    public System.Web.UI.WebControls.Literal ExpirationDate
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpirationDate"));
        }
    }

    public System.Web.UI.WebControls.Literal ExpirationDateLabel
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "ExpirationDateLabel"));
        }
    }

    public System.Web.UI.WebControls.ImageButton JobOpeningsDeleteButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton"));
        }
    }

    /// <summary>
    /// The filter button is reached through the theme button interface; Control_Load attaches its
    /// handler to the inner Button.
    /// </summary>
    public JobApplication.UI.IThemeButton JobOpeningsFilterButton
    {
        get
        {
            return (JobApplication.UI.IThemeButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsFilterButton"));
        }
    }

    /// <summary>
    /// The pager exposes FirstPage, LastPage, NextPage, PreviousPage, PageSizeButton, CurrentPage
    /// and TotalPages through this interface; Control_Load wires the buttons and
    /// BindPaginationControls sets their state and text.
    /// </summary>
    public JobApplication.UI.IPaginationShort JobOpeningsPagination
    {
        get
        {
            return (JobApplication.UI.IPaginationShort)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsPagination"));
        }
    }

    public System.Web.UI.WebControls.ImageButton JobOpeningsRefreshButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRefreshButton"));
        }
    }

    public System.Web.UI.WebControls.ImageButton JobOpeningsResetButton
    {
        get
        {
            return (System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton"));
        }
    }

    public System.Web.UI.WebControls.Literal JobOpeningsTitle
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsTitle"));
        }
    }

    public System.Web.UI.WebControls.ListBox JobPositionFilter
    {
        get
        {
            return (System.Web.UI.WebControls.ListBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobPositionFilter"));
        }
    }

    public System.Web.UI.WebControls.Literal JobPositionLabel
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobPositionLabel"));
        }
    }

    public System.Web.UI.WebControls.Literal OpenDate
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDate"));
        }
    }

    public System.Web.UI.WebControls.Literal OpenDateLabel
    {
        get
        {
            return (System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "OpenDateLabel"));
        }
    }
    #endregion

    #region "Methods"

    /// <summary>
    /// Lifecycle handlers are attached in the constructor so every instance gets them; since they
    /// are virtual, subclass overrides run through the same wiring.
    /// </summary>
    public BaseJobOpeningsRecordControl()
    {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    #region "Control_Init"

    protected virtual void Control_Init(object sender, System.EventArgs e)
               {
      
     // The two blocks below treat each list the same way: attach its change handler on every
     // request, and on a first, non-postback load rebuild its selection from the string saved in
     // session. The restore must run before the session entries are cleared at the end of this
     // method.
     string selectedValue;
     string[] selectedValues;
     int index;
      //  Dynamically retrieve value of the DepartmentIDFilter filter
    this.DepartmentIDFilter.SelectedIndexChanged += new System.EventHandler(DepartmentIDFilter_SelectedIndexChanged);
    
    // On postback the list keeps the items and selection ASP.NET restores for it, so session is
    // not consulted.
    if (!Page.IsPostBack)
    {
        
        selectedValue = "";
        if (this.InSession(DepartmentIDFilter))
        {
            selectedValue = this.GetFromSession(DepartmentIDFilter);
        }
        // The saved string is comma-joined with a leading comma, e.g. ",3,7", so Split gives "",
        // "3", "7". The test below drops an empty entry only while no item has been added yet,
        // then adds "3" and "7" as items whose text and value are both the id.
        if (selectedValue != null && selectedValue != "")
        {
            selectedValues = selectedValue.Split(',');
            index = 0;
            foreach (String val in selectedValues)
            {
                if (((index != 0) || (!val.ToString().Equals(""))))
                {
                    this.DepartmentIDFilter.Items.Add(val);
                    this.DepartmentIDFilter.Items[index].Selected = true;
                    index++;
                }
            }

            // Marks every restored item selected, so the list holds only the saved choices until
            // SetDepartmentIDFilter clears and repopulates it with display names during DataBind.
            foreach (ListItem li in this.DepartmentIDFilter.Items)
            {
                li.Selected = true;
            }
        }
    }
      //  Dynamically retrieve value of the JobPositionFilter filter
    this.JobPositionFilter.SelectedIndexChanged += new System.EventHandler(JobPositionFilter_SelectedIndexChanged);
    
    if (!Page.IsPostBack)
    {
        
        selectedValue = "";
        if (this.InSession(JobPositionFilter))
        {
            selectedValue = this.GetFromSession(JobPositionFilter);
        }
        // Same restore as for the department list, using the JobPositionFilter session entry.
        if (selectedValue != null && selectedValue != "")
        {
            selectedValues = selectedValue.Split(',');
            index = 0;
            foreach (String val in selectedValues)
            {
                if (((index != 0) || (!val.ToString().Equals(""))))
                {
                    this.JobPositionFilter.Items.Add(val);
                    this.JobPositionFilter.Items[index].Selected = true;
                    index++;
                }
            }

            foreach (ListItem li in this.JobPositionFilter.Items)
            {
                li.Selected = true;
            }
        }
    }
    
  // Read persisted sort order
    if (this.InSession(this, "Order_By"))
    {
      // The stored sort order is the XML text SaveControlsToSession writes. Next, Page_Index is
      // read with a default of "0", and then this control's session entries are cleared, so the
      // restored values live on only in the lists and properties; SaveControlsToSession must store
      // them again for a later first load to find them. Order_By is not among the entries
      // ClearControlsFromSession removes, so it stays.
      this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
    }
    else
    {
      this.CurrentSortOrder = new OrderBy(true, true);
    }
    
  // Read persisted property value
    this.PageIndex = System.Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
    
    // Clear all session data for this control
    this.ClearControlsFromSession();
  }      
    #endregion
  

    #region "Control_Load"

    /// <summary>
    /// Saves the current list selections for the session-based CreateWhereClause first, then gives
    /// the delete button a client confirm built from the DeleteConfirm resource; when the user
    /// cancels, the handler returns false and the postback does not happen.
    /// </summary>
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      //  Save any values in session that back data driven options
      this.SaveControlsToSession_Ajax();
      
      //  Register a postback condition for the delete confirm message.
      this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
      
      // Setup the pagination events.
      this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
      // Pager and button handlers are attached on every Load because event subscriptions are not
      // kept between requests, and ASP.NET raises postback click events after Load, so they must
      // be in place by now.
      this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
      this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
      this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
      this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);
      this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(JobOpeningsDeleteButton_Click);
      this.JobOpeningsRefreshButton.Click += new ImageClickEventHandler(JobOpeningsRefreshButton_Click);
      this.JobOpeningsResetButton.Click += new ImageClickEventHandler(JobOpeningsResetButton_Click);
      this.JobOpeningsFilterButton.Button.Click += new EventHandler(JobOpeningsFilterButton_Click);
    }
    #endregion
  

    #region "LoadData, DataBind methods"

    // To customize, override this method in JobOpeningsRecordControl.
   public virtual void LoadData()
  {
      // A null clause, or one with RunQuery false, means nothing should be queried, so an empty
      // record is bound and the panel is hidden. Otherwise the panel is made visible first so a
      // hidden state from an earlier step does not stick.
      WhereClause wc = CreateWhereClause();
      Panel PanelUpdate = (Panel)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRecordControlPanel"));
      if (PanelUpdate != null)
      {
          PanelUpdate.Visible = true;
      }

      if (wc == null || wc.RunQuery == false)
      {
        // Initialize an empty record
        this.DataSource = new JobOpeningsRecord();
        if (PanelUpdate != null)
        {
            PanelUpdate.Visible = false;
        }
        return;
      }
      
     // The count of matching records becomes TotalPages, one record per page. DisplayLastPage uses
     // it to jump to the final record, e.g. 12 matches gives PageIndex 11.
     TotalPages = JobOpeningsTable.GetRecordCount(wc); 
      if (DisplayLastPage)
      {
          PageIndex = TotalPages - 1;
      }
      
       OrderBy orderBy = CreateOrderBy();

       // The matching rows are read in one batch of up to MAX_BATCH_SIZE in CreateOrderBy order,
       // and PageIndex picks one of them; the chosen record is then fetched again by its id as
       // XML.
       JobOpeningsRecord[] recordList = JobOpeningsTable.GetRecords(wc, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);

        // With no match the position and stored id are reset and the panel is hidden, but an empty
        // record is still bound so DataBind shows the defaults.
        if (recordList.Length == 0)
        {
            this.PageIndex = 0;
            this.DataSource = new JobOpeningsRecord();
            this.RecordUniqueId = null;
            if (PanelUpdate != null)
            {
                PanelUpdate.Visible = false;
            }
            return;
        }

          // Clamps PageIndex into 0 to Length - 1 so an index from session, view state or the Next
          // button cannot run past the list: index 9 with 6 matches becomes 5, and -1 becomes 0.
          if (this.PageIndex >= recordList.Length)
        {
            this.PageIndex = recordList.Length - 1;
        }
        else if (this.PageIndex < 0)
        {
            this.PageIndex = 0;
        }

        // Retrieve the record and setup the value list to page through.
        this.DataSource = JobOpeningsTable.GetRecord(recordList[this.PageIndex].GetID().ToXmlString(), true);
    }
    
    /// <summary>
    /// Stops after the base bind when LoadData has not set a record. Otherwise the pager is bound
    /// before the field setters, and both lists are repopulated from the database on every bind.
    /// </summary>
    public override void DataBind()
    {
        // The following code helps to ensure that the data for the control be loaded only once even if the
        // DataBind method is called explicitly in the user code along with the call in the PreRender stage.

        base.DataBind();

        if (this.DataSource == null)
        {
            // No records to load in the control.
            return;
        }

      this.BindPaginationControls();

      // Call set methods for all visible columns
      this.SetDepartmentIDFilter();
      this.SetDepartmentIDLabel();
      this.SetDescription();
      this.SetDescriptionLabel();
      this.SetExpirationDate();
      this.SetExpirationDateLabel();
      this.SetJobPositionFilter();
      this.SetJobPositionLabel();
      this.SetOpenDate();
      this.SetOpenDateLabel();

      // IsNewRecord stays true for the empty placeholder record LoadData builds when nothing
      // matches; only a created record sets it false and refreshes RecordUniqueId, which Delete
      // later reads.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated)
      {
        this.IsNewRecord = false;
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }

        // conditional populate for DepartmentsSearch
        DepartmentsRecordControl control1 = ((DepartmentsRecordControl)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "DepartmentsRecordControl")));
        // The departments and positions record controls are looked up anywhere on the page and
        // loaded and bound each time this control binds, so they refresh together with it.
        control1.LoadData();
        control1.DataBind();

        // conditional populate for PositionsSearch
        PositionsRecordControl control2 = ((PositionsRecordControl)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "PositionsRecordControl")));
        control2.LoadData();
        control2.DataBind();
    

    }
    #endregion

    #region "SetDescription method"

    /// <summary>
    /// Shows at most the first 100 characters of the formatted Description. At 100 or more
    /// characters, e.g. 250, the HTML-encoded first 100 plus "..." go inside a link whose hover
    /// starts a delayed popup that fetches the whole field through PageMethods.GetRecordFieldValue;
    /// a value of exactly 100 gets the same link and "...". Shorter text, e.g. 40 characters, is
    /// HTML-encoded whole and wrapped in a borderless one-cell table.
    /// </summary>
    public virtual void SetDescription()
    {
      if (this.DataSource != null && this.DataSource.DescriptionSpecified)
      {
        System.String formattedValue = this.DataSource.Format(JobOpeningsTable.Description);
        
          if (formattedValue != null)
          {
              // temp ends up as min(length, 100), the number of characters shown.
              int readMoreLength = 100;
              int temp = formattedValue.Length;
              if (temp > readMoreLength)
              {
                  temp = readMoreLength;
              }

              if (formattedValue.Length >= readMoreLength)
              {
            // The record id is URL-encoded and each backslash becomes four, since the id sits
            // inside JavaScript string literals nested in the onmouseover code, which is itself
            // inside a single-quoted HTML attribute.
            formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace(@"\", @"\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,temp));
        
            if (temp == readMoreLength){ formattedValue = formattedValue + "...</a>";
            }else{
                // expanded text is less than readMore length, so no read More link shown.
                // To preserve spacing in link end's place, wrap content in a borderless table
                formattedValue = formattedValue + "</a>";
                formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
            }
              }
            else if (temp == readMoreLength){ 
                formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0,temp));
                formattedValue = formattedValue + "...";
            }else{
                // no read more link shown, so wrap content in a borderless table
                // to preserve spacing in link end's place,
                formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + HttpUtility.HtmlEncode(formattedValue) + "</td></tr></table>";
            }
              }
          
        this.Description.Text = formattedValue;
      }
      else
      {
        // Without a value the column default is formatted instead, and this branch does not
        // HTML-encode it.
        this.Description.Text = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
      }
      // A blank result becomes a non-breaking space so the literal never renders as empty text.
      if (Description.Text == null || Description.Text.Trim().Length == 0) 
        Description.Text = "&nbsp;";
    }
    #endregion
  
    #region "SetExpirationDate method"
    
    public virtual void SetExpirationDate()
    {
      if (this.DataSource != null && this.DataSource.ExpirationDateSpecified)
      {
        // The formatted date is HTML-encoded before display; the default-value branch below is
        // not.
        System.String formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.ExpirationDate.Text = formattedValue;
      }
      else
      {
        this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
      }
      if (ExpirationDate.Text == null || ExpirationDate.Text.Trim().Length == 0) 
        ExpirationDate.Text = "&nbsp;";
    }
    #endregion
  
    #region "SetOpenDate method"
    
    /// <summary>
    /// Follows the same steps as SetExpirationDate for the OpenDate column.
    /// </summary>
    public virtual void SetOpenDate()
    {
      if (this.DataSource != null && this.DataSource.OpenDateSpecified)
      {
        System.String formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate);
        formattedValue = HttpUtility.HtmlEncode(formattedValue);
        this.OpenDate.Text = formattedValue;
      }
      else
      {
        this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
      }
      if (OpenDate.Text == null || OpenDate.Text.Trim().Length == 0) 
        OpenDate.Text = "&nbsp;";
    }
    #endregion
  

    #region "SetDepartmentIDLabel method"
    
    /// <summary>
    /// The label setters are empty and DataBind calls them on every bind, so the labels keep their
    /// markup text unless a subclass fills them.
    /// </summary>
    public virtual void SetDepartmentIDLabel()
    {
    }
    #endregion
  
    #region "SetDescriptionLabel method"

    public virtual void SetDescriptionLabel()
    {
    }
    #endregion
  
    #region "SetExpirationDateLabel method"

    public virtual void SetExpirationDateLabel()
    {
    }
    #endregion
  
    #region "SetJobPositionLabel method"
    
    public virtual void SetJobPositionLabel()
    {
    }
    #endregion
  
    #region "SetOpenDateLabel method"

    public virtual void SetOpenDateLabel()
    {
    }
    #endregion
  
    #region "Evaluate methods"

    /// <summary>
    /// Evaluates the formula against the given record, or against DataSource when none is passed,
    /// with this control as the caller. A null result gives an empty string; otherwise the value
    /// goes through BaseFormulaUtils.Format when a format is given, else through ToString.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
    {         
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
        
        if (val == null)
        {
            return "";
        }
        
        if (format != null)
        {
            return BaseFormulaUtils.Format(val, format);
        }
        else{
            return val.ToString();
        }
    }

    /// <summary>
    /// The shorter overloads pass DataSource or the given record on with no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return EvaluateFormula(formula, this.DataSource, null);
    }

    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
        return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }
    #endregion


    #region "ResetControl methods"
    
    /// <summary>
    /// Clears both list selections, forgets the displayed record's id and returns to the first
    /// position; unlike the reset button handler it sets PageIndex to 0 and does not set
    /// DataChanged.
    /// </summary>
    public virtual void ResetControl()
    {
      // Reset any data-specific logic here
      this.DepartmentIDFilter.ClearSelection();
        
      this.JobPositionFilter.ClearSelection();
        
      // Clear session that holds individual page state      
      this.RecordUniqueId = null;      
      this.PageIndex = 0;
    }
    #endregion
    #region "RegisterPostback method"

    public virtual void RegisterPostback()
    {
    }
    #endregion
    #region "BindPaginationControls method"

    // Binds the JobOpeningsPagination button controls to the correct values from the datasource record.
    protected virtual void BindPaginationControls()
    {
        // FirstPage Button
        this.JobOpeningsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
        
        // LastPage Button
        this.JobOpeningsPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
        // Next and Last are disabled on the final record or when nothing matched. Example:
        // TotalPages 5 and PageIndex 4 disable both; PageIndex 0 disables First and Previous.
        if(TotalPages == 0){
          this.JobOpeningsPagination.LastPage.Enabled = false;
        }
        
        // NextPage Button
        this.JobOpeningsPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
        if(TotalPages == 0){
          this.JobOpeningsPagination.NextPage.Enabled = false;
        }
        
        // PreviousPage Button
        this.JobOpeningsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);

        // PageSize TextBox        
        if(TotalPages > 0){
          // The pager box shows the one-based position, e.g. PageIndex 2 shows "3", which the
          // page-size handler turns back into index 2; "0" is shown when TotalPages is not
          // positive.
          this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
        } else {
          this.JobOpeningsPagination.CurrentPage.Text = "0";
        }
        
        this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
    }
    #endregion
    #region "SaveData, GetUIData methods"

    /// <summary>
    /// Reloads the record from the current filters before saving and stops if that left the panel
    /// hidden, which LoadData does when nothing matched or the clause was not run. Validate and
    /// GetUIData are hooks; the record is saved only if a value changed, yet the change flags are
    /// set whenever the method gets this far. The two sibling record controls then save as well,
    /// outside any check on this record.
    /// </summary>
    public virtual void SaveData()
    {
      this.LoadData();

      Panel PanelUpdate = (Panel)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsRecordControlPanel"));
      if (PanelUpdate != null && !PanelUpdate.Visible) 
      { 
        return; 
      } 

      if (this.DataSource == null)
      {
        return;
      }

      this.Validate();
      this.GetUIData();
      
      if (this.DataSource.IsAnyValueChanged)
      {
        this.DataSource.Save();
      }

      // Set flag for data change.
      this.DataChanged = true;
      // Set flag for controls to reset.
      this.ResetData = true;
      DepartmentsRecordControl control1 = ((DepartmentsRecordControl)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "DepartmentsRecordControl")));
      control1.SaveData();

      PositionsRecordControl control2 = ((PositionsRecordControl)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this.Page, "PositionsRecordControl")));
      control2.SaveData();
    
    }

    // Read data from all fields on the control that map to non-primary key fields in the data source
    public virtual void GetUIData()
    {
      // Each getter is empty here, so until overridden GetUIData copies nothing from the form into
      // DataSource.
      this.GetDescription();
      this.GetExpirationDate();
      this.GetOpenDate();
    }

    #endregion
  
    #region "GetDescription method"

    public virtual void GetDescription()
    {
    }
    #endregion
  
    #region "GetExpirationDate method"

    public virtual void GetExpirationDate()
    {
    }
    #endregion
  
    #region "GetOpenDate method"

    public virtual void GetOpenDate()
    {
    }
    #endregion
  
  #region "CreateOrderBy method"

    /// <summary>
    /// Returns the shared sort order itself; LoadData passes it to the record query.
    /// </summary>
    public virtual OrderBy CreateOrderBy()
    {
      return this.CurrentSortOrder;
    }
    #endregion

    #region "CreateWhereClause methods"

    // To customize, override this method in JobOpeningsRecordControl.
    public virtual WhereClause CreateWhereClause()
    {
        // Create a where clause for the ComponentName table, containing the selection parameters.

        JobOpeningsTable.Instance.InnerFilter = null;
        // Clears the table's inner filter, then ANDs one OR group per list that has a selection;
        // comparisonFieldCount totals the selected items across both lists.
        WhereClause wc = new WhereClause();
        int comparisonFieldCount = 0;

      if(BaseClasses.Utils.MiscUtils.IsValueSelected(DepartmentIDFilter))
      {
            int selectionCount = 0;
            foreach (ListItem item in this.DepartmentIDFilter.Items)
            {
                if (item.Selected)
                {
                    selectionCount++;
                    comparisonFieldCount++;
                }
            }
            
            // When more than one item is selected, the All and please-select placeholders are
            // deselected in the list itself, so only real ids reach the clause. Example: All, 3
            // and 7 selected gives DepartmentID = 3 OR DepartmentID = 7, and All is no longer
            // selected on the page.
            WhereClause subClauseDepartmentIDFilter = new WhereClause();
            foreach (ListItem item in this.DepartmentIDFilter.Items)
            {
                if (item.Selected)
                {
                    if ((item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") && selectionCount > 1) 
                    {
                        item.Selected = false;
                    }
                }
                
                if (item.Selected)
                {
                    subClauseDepartmentIDFilter.iOR(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
                    
                }
            }

            wc.iAND(subClauseDepartmentIDFilter);
      }
		
      if(BaseClasses.Utils.MiscUtils.IsValueSelected(JobPositionFilter))
      {
            int selectionCount = 0;
            foreach (ListItem item in this.JobPositionFilter.Items)
            {
                if (item.Selected)
                {
                    selectionCount++;
                    comparisonFieldCount++;
                }
            }
            
            // Same handling for the position list against the JobPosition column.
            WhereClause subClauseJobPositionFilter = new WhereClause();
            foreach (ListItem item in this.JobPositionFilter.Items)
            {
                if (item.Selected)
                {
                    if ((item.Value == "--ANY--" || item.Value == "--PLEASE_SELECT--") && selectionCount > 1) 
                    {
                        item.Selected = false;
                    }
                }
                
                if (item.Selected)
                {
                    subClauseJobPositionFilter.iOR(JobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, item.Value, false, false);
                    
                }
            }

            wc.iAND(subClauseJobPositionFilter);
      }
        // The count includes placeholders, since it was taken before they were deselected; 30
        // department and 21 position selections, 51 in all, raise the over-limit message with
        // {Limit} and {SelectedCount} filled in.
        if (comparisonFieldCount > 50)
        {
            throw new Exception(Page.GetResourceValue("Err:SelectedItemOverLimit", "JobApplication").Replace("{Limit}", "50").Replace("{SelectedCount}", comparisonFieldCount.ToString()));
        }
      
		
      // Once either list has a selection or still has a session entry, the lists decide the result
      // and the query-string record id is ignored.
      bool filterWasSpecified = false;
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.DepartmentIDFilter) || this.InSession(this.DepartmentIDFilter))
        filterWasSpecified = true;
      if (BaseClasses.Utils.MiscUtils.IsValueSelected(this.JobPositionFilter) || this.InSession(this.JobPositionFilter))
        filterWasSpecified = true;
      if (filterWasSpecified)
        return wc;

        // retrieve the record id from the URL parameter
        string recId = Page.Request.QueryString["JobOpenings"];
        

        
        // Without list filters, the JobOpenings query-string value narrows the result to one ID0.
        // It is also kept in session so the session-based overload can apply the same id later.
        // With neither filters nor a query value, the clause is returned with no conditions added.
        if (recId != null && recId.Length != 0) {
            System.Web.HttpContext.Current.Session["QueryString in SelectJobOpenings"] = recId;
            if (KeyValue.IsXmlKey(recId)) {
                // An XML key is parsed and its ID0 column value compared; any other text is
                // compared to ID0 directly.
                KeyValue pkValue = KeyValue.XmlToKey(recId);
                wc.iAND(JobOpeningsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(JobOpeningsTable.ID0).ToString());
            } else {
                // The URL parameter contains only the foreign key.
                wc.iAND(JobOpeningsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
            return wc;
        }

        return wc;
    }

    /// <summary>
    /// Rebuilds the same department and position filters from session values instead of from the
    /// list controls. The key joins the session id, the page path that SaveControlsToSession_Ajax
    /// stores, and the _Ajax suffix that method also uses. Unlike the other overload, the stored
    /// query-string id is ANDed in whenever present, filters or not, and there is no selection
    /// limit.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
      // Create a where clause for the ComponentName table, containing the search parameters.
      // This can create a where clause for a specified action, and can be used to 
      // power dependent lists with valid values. 
    {
        JobOpeningsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();

      string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];

      //  Apply filter based on SearchText on the dependent column filter "DepartmentID" 
      string selectedValueDepartmentIDFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "DepartmentIDFilter_Ajax"];
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(selectedValueDepartmentIDFilter) && selectedValueDepartmentIDFilter != null)
    {
      string[] selectedValuesDepartmentIDFilter = selectedValueDepartmentIDFilter.Split(',');
      int indexDepartmentIDFilter = 0;
      WhereClause subClause = new WhereClause();
      foreach (String thisSelectedValueDepartmentIDFilter in selectedValuesDepartmentIDFilter)
      {
        // Only an empty entry met before any value has been added is skipped, which drops the
        // leading empty from the ",3,7" format.
        if ((indexDepartmentIDFilter != 0) || (!thisSelectedValueDepartmentIDFilter.ToString().Equals("")))
        {
           subClause.iOR(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, thisSelectedValueDepartmentIDFilter, false, false);
           indexDepartmentIDFilter++;
        }
      }
      wc.iAND(subClause);
    }		

      //  Apply filter based on SearchText on the dependent column filter "JobPosition" 
      string selectedValueJobPositionFilter = (string)HttpContext.Current.Session[HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "JobPositionFilter_Ajax"];
    // Same for the JobPosition column, using the JobPositionFilter_Ajax entry.
    if (BaseClasses.Utils.MiscUtils.IsValueSelected(selectedValueJobPositionFilter) && selectedValueJobPositionFilter != null)
    {
      string[] selectedValuesJobPositionFilter = selectedValueJobPositionFilter.Split(',');
      int indexJobPositionFilter = 0;
      WhereClause subClause = new WhereClause();
      foreach (String thisSelectedValueJobPositionFilter in selectedValuesJobPositionFilter)
      {
        if ((indexJobPositionFilter != 0) || (!thisSelectedValueJobPositionFilter.ToString().Equals("")))
        {
           subClause.iOR(JobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, thisSelectedValueJobPositionFilter, false, false);
           indexJobPositionFilter++;
        }
      }
      wc.iAND(subClause);
    }		
        // retrieve the record id from the URL parameter.
        string recId = System.Web.HttpContext.Current.Session["QueryString in SelectJobOpenings"] as string;
        

        
        if (recId != null && recId.Trim() != "")
        {
            if (KeyValue.IsXmlKey(recId)) {
                KeyValue pkValue = KeyValue.XmlToKey(recId);
                wc.iAND(JobOpeningsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(JobOpeningsTable.ID0).ToString());
            } else {
                // The URL parameter contains only the foreign key.
                wc.iAND(JobOpeningsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, recId);
            }
        }

        return wc;
  }

    /// <summary>
    /// Decides whether resultItem matches prefixText under the search mode and, if so, cuts it into
    /// a display string of about columnLength characters placed by the display mode, then adds it
    /// to resultList unless it is already there. Returns true only when something was added.
    /// resultItemIndex starts as the case-insensitive position of the prefix under the current
    /// culture, -1 when absent.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText,string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
        int resultItemIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
        string displayString = null;
        bool matchFound = false;
        bool suggestionAdded = false;

        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && resultItemIndex != 0)
        {
            // The separator pattern is concatenated into the regex unescaped, so it must already
            // be valid regex syntax. prefixText is escaped so it matches literally.
            Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            // In word-start mode a match not at the very start has to follow a separator; the
            // first regex finds separator plus prefix and moves the index to the separator.
            if (r.IsMatch(resultItem))
            {
                resultItemIndex = r.Match(resultItem).Index;
                matchFound = true;
            }

            // When the character at the index is not a space, the index moves back to the start of
            // the non-space run holding it. Example: separator "-", prefix "end" and "Top
            // Back-End" move it from 8 to 4, the start of "Back-End".
            if(resultItem[resultItemIndex].ToString() != " "){ 
                    Regex r1 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (r1.IsMatch(resultItem))
                    {
                        resultItemIndex = r1.Match(resultItem).Index;
                        matchFound = true;
                    }
                }
            }        

        // A suggestion is built when the match is at the start, a word-start match was found, or
        // the mode allows any position.
        if (resultItemIndex == 0 || matchFound == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
        {
            if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
            {
              // In anywhere mode the index moves back to the start of the non-space run containing
              // the first match.
              Regex r2 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r2.IsMatch(resultItem))
              {
                resultItemIndex = r2.Match(resultItem).Index;
                matchFound = true;
              }

              // The text from the index either fits whole, or keeps the start with a trailing
              // "...", or is marked at both ends. Example: columnLength 20, a 50-character item
              // and index 10 give "..." plus 14 characters plus "...", 20 in all.
              if ((resultItem.Length - resultItemIndex) <= columnLength)
              {
                if (resultItemIndex == 0)
                {
                  displayString = resultItem;
                }
                else
                {
                  displayString = "..." + resultItem.Substring(resultItemIndex, resultItem.Length - resultItemIndex);
                }
              }
              else if (resultItemIndex == 0)
              {
                displayString = resultItem.Substring(resultItemIndex, columnLength - 3) + "...";
              }
              else
              {
                displayString = "..." + resultItem.Substring(resultItemIndex, columnLength - 6) + "...";
              }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
              // Centres a window of columnLength characters on the match when it can. Example:
              // columnLength 20, a 60-character item and index 30 give half 10, so characters 20
              // to 39 show between two "..."; a match within the first 10 characters shows the
              // first 20 instead, and one within the last 10 shows the last 20.
              int columnLengthMiddle = columnLength / 2;

              if (resultItem.Length <= columnLength)
              {
                displayString = resultItem;
              }
              else if ((resultItemIndex + prefixText.Length) == columnLength)
              {
                displayString = resultItem.Substring(0, columnLength) + "...";
              }
              else if ((resultItem.Length - resultItemIndex) < columnLengthMiddle)
              {
                displayString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
              }
              else if (resultItemIndex <= columnLengthMiddle)
              {
                displayString = resultItem.Substring(0, columnLength) + "...";
              }
              else
              {
                displayString = "..." + resultItem.Substring(resultItemIndex - columnLengthMiddle, columnLength) + "...";
              }  
            }                       
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
              Regex r2 = new Regex(@"\s", RegexOptions.IgnoreCase);

              // find next blank
              int matchEnd = resultItem.IndexOf(prefixText, Math.Max(resultItemIndex, 0), StringComparison.CurrentCultureIgnoreCase);
              // End mode moves the index to the first whitespace after the matched prefix, or to
              // the end of the item, and shows text ending there. If the prefix is not found
              // again, the whitespace search starts one past the index.
              matchEnd = (matchEnd < 0) ? resultItemIndex + 1 : matchEnd + prefixText.Length;
              if(r2.IsMatch(resultItem, matchEnd))
              {
                resultItemIndex =  r2.Match(resultItem, matchEnd).Index;
              }
              else
              {
                resultItemIndex = resultItem.Length;
              }
              if (resultItemIndex > resultItem.Length){
                  resultItemIndex = resultItem.Length;
              }
              // Example: columnLength 20 and a cut point of 30 that is not the end give "..." plus
              // the 14 characters from 16 to 29 plus "..."; a cut point of 12 gives the first 12
              // characters and "...".
              if (resultItemIndex <= columnLength)
              {
                if (resultItemIndex == resultItem.Length)
                {
                  displayString = resultItem.Substring(0, resultItemIndex);
                }
                else
                {
                  displayString = resultItem.Substring(0, resultItemIndex) + "...";
                }
              }
              else if (resultItemIndex == resultItem.Length)
              {
                displayString = "..." + resultItem.Substring(resultItemIndex - (columnLength - 3), columnLength - 3);
              }
              else
              {
                displayString = "..." + resultItem.Substring(resultItemIndex - (columnLength - 6), columnLength - 6)
                + "...";
              } 
            }    

            // odd logic to make sure matched string is not split through newLine char.
            // if matched string is split through newLine char find first occurrance of newLine char in front of matched string index and return substring before such occurrance
            int displayItemFoundIndex = displayString.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
            // Trims the display string at line breaks around the prefix: text from the first line
            // break after the prefix's position onward is dropped, keeping a trailing "...", so
            // the shown line holds the match.
            Regex r3 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
            int newLineIndex = -1;
            if(r3.IsMatch(displayString, displayItemFoundIndex))
            {
              newLineIndex = r3.Match(displayString, displayItemFoundIndex).Index;
            }

            if(newLineIndex > -1)
            { 
              if(displayString.EndsWith("..."))
              {
                displayString = displayString.Substring(0,newLineIndex) + "...";
              }
              else
              {
                displayString = displayString.Substring(0,newLineIndex);
              }
            }
            // RightToLeft searches back from the prefix's position to the nearest line break
            // before it; everything up to and including that break is dropped, keeping a leading
            // "...".
            Regex r4 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
            int newLineIndexAfter = -1;
            if (r4.IsMatch(displayString, displayItemFoundIndex))
            {
              newLineIndexAfter = r4.Match(displayString, displayItemFoundIndex).Index;
            }

            if(newLineIndexAfter > -1)
            { 
              if(displayString.StartsWith("..."))
              {
                displayString = "..." + displayString.Substring(newLineIndexAfter + r4.Match(displayString, displayItemFoundIndex).Length);
              }
              else
              {
                displayString = displayString.Substring(newLineIndexAfter + r4.Match(displayString, displayItemFoundIndex).Length);
              }
            }                 


           // An item whose display string is already in resultList is not added again, and the
           // method then returns false for it.
           if (displayString != null  && !resultList.Contains(displayString) )
            {              
              resultList.Add(displayString);
              suggestionAdded = true;
            }
        }
        return suggestionAdded;
    }        
    #endregion
    #region "SetDepartmentIDFilter, JobPositionFilter methods"

    /// <summary>
    /// Reads the comma-joined selection saved in session, if any, hands it with the list to
    /// GetSelectedValueList, and repopulates the list with up to 500 entries using that result as
    /// the selection.
    /// </summary>
    public virtual void SetDepartmentIDFilter()
    {
      // A dependent ddl is being set by the Page_Load method.  This is 
      // used to re-retrieves its data source and re-binds it to the list.  
      // This is useful for cascading style lists.  Note that this is 
      // called where IsPostBack = false and IsPostBack = true.
      
      // To customize, override this method in JobOpeningsRecordControl.  
      
      // NOTE: This method may be called multiple times on the same page.

      // Get the currently selected item values, and re-bind to the list.
      ArrayList itemValues = new ArrayList();

      
      string selectedValue = null;
      if (this.InSession(DepartmentIDFilter))
      {
        selectedValue = this.GetFromSession(DepartmentIDFilter);
      }
      // Unlike Control_Init, entries are not filtered, so the leading empty entry of the saved
      // format goes into itemValues too.
      if (selectedValue != null)
      {
        string[] selectedValues = selectedValue.Split(',');
        foreach (String val in selectedValues)
        {
          itemValues.Add(val);
        }
      }
    
      PopulateDepartmentIDFilter(BaseClasses.Utils.MiscUtils.GetSelectedValueList(DepartmentIDFilter, itemValues), 500);
    }
    
    /// <summary>
    /// Same as SetDepartmentIDFilter for the position list.
    /// </summary>
    public virtual void SetJobPositionFilter()
    {
      // A dependent ddl is being set by the Page_Load method.  This is 
      // used to re-retrieves its data source and re-binds it to the list.  
      // This is useful for cascading style lists.  Note that this is 
      // called where IsPostBack = false and IsPostBack = true.
      
      // To customize, override this method in JobOpeningsRecordControl.  
      
      // NOTE: This method may be called multiple times on the same page.

      // Get the currently selected item values, and re-bind to the list.
      ArrayList itemValues = new ArrayList();

      
      string selectedValue = null;
      if (this.InSession(JobPositionFilter))
      {
        selectedValue = this.GetFromSession(JobPositionFilter);
      }
      if (selectedValue != null)
      {
        string[] selectedValues = selectedValue.Split(',');
        foreach (String val in selectedValues)
        {
          itemValues.Add(val);
        }
      }
    
      PopulateJobPositionFilter(BaseClasses.Utils.MiscUtils.GetSelectedValueList(JobPositionFilter, itemValues), 500);
    }
    
    /// <summary>
    /// Rebuilds the department list from scratch: an All entry first, then departments ordered by
    /// Name, each shown by its formatted Name or by its ID0 when the name is blank; records without
    /// an ID0 are skipped.
    /// </summary>
    protected virtual void PopulateDepartmentIDFilter(ArrayList selectedValue, int maxItems)
    {
      this.DepartmentIDFilter.Items.Clear();
      WhereClause wc = CreateWhereClause_DepartmentIDFilter();
      OrderBy orderBy = new OrderBy(false, true);
      
      orderBy.Add(JobApplication.Business.DepartmentsTable.Name, OrderByItem.OrderDir.Asc);
      // The All entry goes in before any record so it stays at index 0 with value --ANY--, the
      // placeholder CreateWhereClause drops when other items are selected too.
      this.DepartmentIDFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));

      int itemCount = 0;
      JobApplication.Business.DepartmentsRecord[] itemValues=null;
      
      // Reads records in batches of maxItems, startIndex counting batches, and stops once a batch
      // comes back short or itemCount reaches maxItems. With maxItems 500, a first full batch of
      // 500 ends the loop.
      if(wc.RunQuery == true)
      {
        int startIndex = 0;
        // Populate the first items based on the page size & put a selector 
        do {
          itemValues = JobApplication.Business.DepartmentsTable.GetRecords(wc, orderBy, startIndex, maxItems);
          foreach(JobApplication.Business.DepartmentsRecord rec in itemValues)
          {
            string value = null;
            string displayField = null;
            if (rec.ID0Specified)
            {
              value = rec.ID0.ToString();
              displayField = rec.Format(JobApplication.Business.DepartmentsTable.Name);
              if (displayField == null || displayField.Trim() == "") {
                  displayField = value;
              }
              ListItem item = new ListItem(displayField, value);
              // ListItem equality compares text and value, so the same name and id are listed
              // once; itemCount still counts the repeat, and records past maxItems are counted but
              // not added.
              if (itemCount < maxItems && DepartmentIDFilter.Items.Contains(item) == false)
              {
                DepartmentIDFilter.Items.Add(item);
              }
              itemCount++;
            }
          }
          startIndex++;
        } while(itemValues.Length == maxItems && itemCount < maxItems);
      

      }
      // Applies the requested selection; when the requested list is null or empty, All is
      // selected.
      BaseClasses.Utils.MiscUtils.SetSelectedValue(DepartmentIDFilter, selectedValue);    
      //If All Else Fails, Select --ANY--
      if(this.DepartmentIDFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0){
        this.DepartmentIDFilter.SelectedValue = "--ANY--";
      }
    }

    /// <summary>
    /// Same as PopulateDepartmentIDFilter over positions, ordered and shown by Title.
    /// </summary>
    protected virtual void PopulateJobPositionFilter(ArrayList selectedValue, int maxItems)
    {
      this.JobPositionFilter.Items.Clear();
      WhereClause wc = CreateWhereClause_JobPositionFilter();
      OrderBy orderBy = new OrderBy(false, true);
      
      orderBy.Add(JobApplication.Business.PositionsTable.Title, OrderByItem.OrderDir.Asc);
      this.JobPositionFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));

      int itemCount = 0;
      JobApplication.Business.PositionsRecord[] itemValues=null;
      
      if(wc.RunQuery == true)
      {
        int startIndex = 0;
        // Populate the first items based on the page size & put a selector 
        do {
          itemValues = JobApplication.Business.PositionsTable.GetRecords(wc, orderBy, startIndex, maxItems);
          foreach(JobApplication.Business.PositionsRecord rec in itemValues)
          {
            string value = null;
            string displayField = null;
            if (rec.ID0Specified)
            {
              value = rec.ID0.ToString();
              displayField = rec.Format(JobApplication.Business.PositionsTable.Title);
              if (displayField == null || displayField.Trim() == "") {
                  displayField = value;
              }
              ListItem item = new ListItem(displayField, value);
              if (itemCount < maxItems && JobPositionFilter.Items.Contains(item) == false)
              {
                JobPositionFilter.Items.Add(item);
              }
              itemCount++;
            }
          }
          startIndex++;
        } while(itemValues.Length == maxItems && itemCount < maxItems);
      

      }
      BaseClasses.Utils.MiscUtils.SetSelectedValue(JobPositionFilter, selectedValue);    
      //If All Else Fails, Select --ANY--
      if(this.JobPositionFilter.SelectedValue == null || selectedValue == null || selectedValue.Count == 0){
        this.JobPositionFilter.SelectedValue = "--ANY--";
      }
    }
    #endregion

    #region "CreateWhereClause_DepartmentIDFilter, CreateWhereClause_JobPositionFilter methods"

    /// <summary>
    /// Returns a clause with no conditions, so the lists are filled from whatever the empty clause
    /// returns; a subclass can narrow them here.
    /// </summary>
    public virtual WhereClause CreateWhereClause_DepartmentIDFilter()
    {
        WhereClause wc = new WhereClause();
      
      return wc;
    }

    public virtual WhereClause CreateWhereClause_JobPositionFilter()
    {
        WhereClause wc = new WhereClause();
      
      return wc;
    }
    #endregion
    #region "Validate method"
    
    /// <summary>
    /// Empty; SaveData calls it before reading the form, and an exception thrown from an override
    /// stops the save since SaveData does not catch it.
    /// </summary>
    public virtual void Validate()
    {
    }

    #endregion
    #region "Delete methods"

    /// <summary>
    /// Deletes by the key parsed from RecordUniqueId, not from DataSource, so it relies on a bind
    /// that stored the id of a created record.
    /// </summary>
    public virtual void Delete()
    {
      if (this.IsNewRecord == true)
      {
          return;
      }
      
      KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
      
      JobOpeningsTable.DeleteRecord(pk);
    
    }
    #endregion

    
    #region "Event Handlers"

    /// <summary>
    /// Runs the reload inside a database transaction ended in finally. The record is reloaded and
    /// rebound only when no earlier handler set ErrorOnPage and the request is a page refresh or a
    /// handler set DataChanged or ResetData; errors become a client alert instead of an exception.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();

        this.RegisterPostback();

        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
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
    #endregion

      #region "SaveControlsToSession, ClearControlsFromSession, LoadViewState, SaveViewState methods"
      
      /// <summary>
      /// Stores each list's selected values as one comma-joined string with a leading comma, e.g. 3
      /// and 7 give ",3,7", which Control_Init and SetDepartmentIDFilter split again.
      /// </summary>
      protected override void SaveControlsToSession()
      {
          base.SaveControlsToSession();

          // Save filter controls to values to session
          
          ArrayList DepartmentIDFilterSelectedVals = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.DepartmentIDFilter, null);
          string DepartmentIDFilter_SelectedVals = "";
          if (DepartmentIDFilterSelectedVals != null)
          {
            foreach (string val in DepartmentIDFilterSelectedVals)
            {
                DepartmentIDFilter_SelectedVals = DepartmentIDFilter_SelectedVals + "," + val;
            }
          }
          this.SaveToSession(this.DepartmentIDFilter, DepartmentIDFilter_SelectedVals);
          ArrayList JobPositionFilterSelectedVals = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.JobPositionFilter, null);
          string JobPositionFilter_SelectedVals = "";
          if (JobPositionFilterSelectedVals != null)
          {
            foreach (string val in JobPositionFilterSelectedVals)
            {
                JobPositionFilter_SelectedVals = JobPositionFilter_SelectedVals + "," + val;
            }
          }
          this.SaveToSession(this.JobPositionFilter, JobPositionFilter_SelectedVals);

          // Save current sort order to session
          if (this.CurrentSortOrder != null)
          {
            // The sort order is stored as XML only when set, and PageIndex always, as text, for
            // Control_Init to read back.
            this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
          }
          
          // A property is being stored in session (Property Name: Page_Index, Column Name: Null);  
          this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      }
      
      // BEGIN ANCILLARY AJAX CODE
      protected void SaveControlsToSession_Ajax()
      {
          // Save filter controls to values to session
          ArrayList DepartmentIDFilterSelectedVals = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.DepartmentIDFilter, null);
          // Saves the same joined strings under the _Ajax names, plus the page path, which the
          // session-based CreateWhereClause overload reads back. Control_Load calls it on every
          // request, so the values match the selection as it stands at Load.
          string DepartmentIDFilter_SelectedVals = "";
          if (DepartmentIDFilterSelectedVals != null)
          {
            foreach (string val in DepartmentIDFilterSelectedVals)
            {
                DepartmentIDFilter_SelectedVals = DepartmentIDFilter_SelectedVals + "," + val;
            }
          }
          this.SaveToSession("DepartmentIDFilter_Ajax", DepartmentIDFilter_SelectedVals);
          ArrayList JobPositionFilterSelectedVals = BaseClasses.Utils.MiscUtils.GetSelectedValueList(this.JobPositionFilter, null);
          string JobPositionFilter_SelectedVals = "";
          if (JobPositionFilterSelectedVals != null)
          {
            foreach (string val in JobPositionFilterSelectedVals)
            {
                JobPositionFilter_SelectedVals = JobPositionFilter_SelectedVals + "," + val;
            }
          }
          this.SaveToSession("JobPositionFilter_Ajax", JobPositionFilter_SelectedVals);

          HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
      }
      // END ANCILLARY AJAX CODE

      protected override void ClearControlsFromSession()
      {
          // Removes both list entries and Page_Index; the Order_By entry is left in place.
          base.ClearControlsFromSession();

          this.RemoveFromSession(this.DepartmentIDFilter);
          this.RemoveFromSession(this.JobPositionFilter);
          
            // Clear all the persisted properties
      this.RemoveFromSession(this, "Page_Index");
    }

      protected override void LoadViewState(object savedState)
      {
          // The base state is loaded first so ViewState holds the entries read below. On postback
          // these values replace what Control_Init took from session; with no stored order the
          // default OrderBy(true, true) is used.
          base.LoadViewState(savedState);

          string isNewRecord = (string)ViewState["IsNewRecord"];
          if (isNewRecord != null && isNewRecord.Length > 0)
          {
            // Boolean.Parse reads back the "True" or "False" text SaveViewState writes.
            this.IsNewRecord = Boolean.Parse(isNewRecord);
          }

          // Load view state for pagination control.
          string pageIndex = (string)this.ViewState["Page_Index"];
          if (pageIndex != null)
              this.PageIndex = Int32.Parse(pageIndex);
          
          string orderByStr = (string)ViewState["JobOpeningsRecordControl_OrderBy"];
          if (orderByStr != null && orderByStr.Length > 0 )
          {
            this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
          }
          else
          {
            this.CurrentSortOrder = new OrderBy(true, true);
          }
      }
      
      protected override object SaveViewState()
      {
          // Entries are written before base.SaveViewState is called so they are part of the saved
          // state; PageIndex is stored as text and parsed back by LoadViewState.
          ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
          //Save the Control State
           ViewState["CheckSum"] = this.CheckSum;
           ViewState["Page_Index"] = PageIndex.ToString();
          if (this.CurrentSortOrder != null)
          {
            ViewState["JobOpeningsRecordControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
          }
          
          return (base.SaveViewState()); 
      }
      #endregion

      #region "Pagination methods"
      
      /// <summary>
      /// Each pager handler only moves PageIndex or sets DisplayLastPage and raises DataChanged;
      /// Control_PreRender does the reload, where LoadData clamps the index. An error sets
      /// ErrorOnPage, which also stops that reload, and shows a client alert.
      /// </summary>
      public virtual void JobOpeningsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)       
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
        finally
        {
        }
      }
      
      public virtual void JobOpeningsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)       
      {
        try
        {
          // The actual index is set by LoadData once the record count is known.
          this.DisplayLastPage = true;
          this.DataChanged = true;
        }
        catch (Exception ex)
        {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
        }
      }
      
      public virtual void JobOpeningsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)       
      {
        try
        {
          // No upper bound is checked here; stepping past the last record is pulled back by
          // LoadData's clamp.
          this.PageIndex += 1 ;
          this.DataChanged = true;
        }
        catch (Exception ex)
        {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
        }
      }
      public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
      {
        try
        {
          this.DataChanged = true;
          // The one-based page typed in the pager box becomes the index, e.g. "3" gives 2.
          // Non-numeric text makes Convert.ToInt32 throw; DataChanged is already set, but
          // ErrorOnPage then stops the reload.
          this.PageIndex = System.Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
        }
        catch (Exception ex)
        {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
        }
      }
      
      public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)       
      {
        try
        {
          // Moves back only from a positive index, so at the first record DataChanged stays false
          // and no reload happens.
          if (this.PageIndex > 0){
            this.PageIndex -= 1;
            this.DataChanged = true;
          }
        }
        catch (Exception ex)
        {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
        }
      }
      #endregion

      #region "Filtering event handler"

      /// <summary>
      /// Attached in Control_Init; a changed selection only marks the data as changed, and the new
      /// filter is read in the PreRender reload.
      /// </summary>
      protected virtual void DepartmentIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
      {
          this.DataChanged = true;
      }
      
      protected virtual void JobPositionFilter_SelectedIndexChanged(object sender, System.EventArgs args)
      {
          this.DataChanged = true;
      }
      #endregion

      #region "Button event handler"
      
      /// <summary>
      /// Deletes inside a transaction committed on success, rolled back on error and ended in
      /// finally. On a page refresh nothing is deleted but the commit still runs. A null from
      /// GetRecord, when neither DataSource nor RecordUniqueId is set, raises the NoRecSelected
      /// message.
      /// </summary>
      public virtual void JobOpeningsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)       
      {
        try
        {
          DbUtils.StartTransaction();
      
          if (this.Page.IsPageRefresh)
          {
          }
          else 
          {
            // Read current record before deleting (to support AuditTrail)
            if (this.GetRecord() == null){
              throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            
            this.Delete();
            this.DataChanged = true;
            this.ResetData = true;
          }

          this.Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
          this.Page.RollBackTransaction(sender);

          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();
        }
      }
      
      public virtual void JobOpeningsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)       
      {
        try
        {
          
          // Sets ResetData on the departments, job openings and positions record controls found on
          // the page, so each sees it set when its PreRender runs.
          DepartmentsRecordControl DepartmentsRecordControl1 = (DepartmentsRecordControl)this.Page.FindControlRecursively("DepartmentsRecordControl");
          DepartmentsRecordControl1.ResetData = true;

          JobOpeningsRecordControl JobOpeningsRecordControl1 = (JobOpeningsRecordControl)this.Page.FindControlRecursively("JobOpeningsRecordControl");
          JobOpeningsRecordControl1.ResetData = true;

          PositionsRecordControl PositionsRecordControl1 = (PositionsRecordControl)this.Page.FindControlRecursively("PositionsRecordControl");
          PositionsRecordControl1.ResetData = true;

        }
        catch (Exception ex)
        {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
        }
      }
      
      public virtual void JobOpeningsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)       
      {
        try
        {
          // Clears both list selections and the displayed record's id, then asks for a reload;
          // PageIndex is kept and LoadData clamps it to the new result.
          this.DepartmentIDFilter.ClearSelection();
          this.JobPositionFilter.ClearSelection();
          // Clear session state for this control
          this.RecordUniqueId = null;
          this.DataChanged = true;
        }
        catch (Exception ex)
        {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
        }
      }
      
      public virtual void JobOpeningsFilterButton_Click(object sender, System.EventArgs args)       
      {
        try
        {
          // The lists are read during the PreRender reload, so the button only raises DataChanged.
          this.DataChanged = true;
        }
        catch (Exception ex)
        {
          Page.ErrorOnPage = true;

          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
        }
      }
      #endregion

      #region "Methods"
    
   public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) 
   {
        // Passes this control along so the page evaluates the URL expressions against it.
        return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
    
    /// <summary>
    /// Any error while fetching the current record is ignored; a URL containing "{" then needs a
    /// record and raises the no-record message without one. Otherwise the record, possibly null,
    /// goes to the overload that takes it.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt) 
    {
        JobOpeningsRecord rec = null;
        // Try to get record, but don't throw an error if not found.
        try{ rec = this.GetRecord(); }catch(Exception){}
        
        // If { indicates expression, throw error.
        if (rec == null && url.IndexOf("{") >= 0)
        {
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
        
        return EvaluateExpressions(url, arg, rec, bEncrypt);
   }
    
    /// <summary>
    /// Prefers the loaded DataSource, otherwise fetches by the id kept in view state, and returns
    /// null when neither exists.
    /// </summary>
    public virtual JobOpeningsRecord GetRecord()
    {
        if (this.DataSource != null)
        {
          return this.DataSource;
        }
        
        // Get the record based on the current UniqueID.
        if (this.RecordUniqueId != null) {
          return JobOpeningsTable.GetRecord(this.RecordUniqueId, true);
        }
        
        return null;
    }
    #endregion
    #region "Helper Properties"
    
    /// <summary>
    /// Hides the base Page property with the application page type so members such as
    /// GetResourceValue, ErrorOnPage and the transaction calls can be used; the cast throws if the
    /// hosting page is of another type.
    /// </summary>
    public new JobApplication.UI.BaseApplicationPage Page
    {
        get
        {
            return ((JobApplication.UI.BaseApplicationPage)base.Page);
        }
    }
    #endregion

#endregion
}

#endregion

}
