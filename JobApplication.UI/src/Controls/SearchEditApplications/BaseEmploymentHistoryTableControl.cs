/*
 * Shows the employment-history rows that belong to the record held by an ApplicationsRecordControl
 * on the page, as a paged and sortable table with inline adding, deferred deletion and saving. The
 * click handlers wired in Control_Load only change state, such as PageIndex, DisplayLastPage, the
 * sort order, AddNewRecord and DataChanged. Control_PreRender then calls LoadData to build
 * DataSource and DataBind to push it into the repeater rows, but only when no error occurred and
 * something asked for a reload. Sort order, page index, page size and the ids of rows marked for
 * deletion survive postbacks through view state, and the first three can be seeded once from
 * session in Control_Init. Rows marked for deletion are only hidden until SaveData deletes them.
 * FormatSuggestions builds the display text for type-ahead suggestions.
 */
namespace JobApplication.UI.Controls.SearchEditApplications
{
#region Using directives

using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using JobApplication.Business;
using JobApplication.Data;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication;
using System.Collections.Generic;
#endregion

/// <summary>
/// The base class for the EmploymentHistoryTableControl control on the SearchEditApplications page.
/// Do not modify this class. Instead override any method in EmploymentHistoryTableControl.
/// </summary>
public class BaseEmploymentHistoryTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Hooks the three lifecycle handlers for every instance. The handlers are virtual, so an
        /// override in a derived class runs in place of these bodies.
        /// </summary>
        public BaseEmploymentHistoryTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
        
        // To customize, override this method in EmploymentHistoryTableControl.

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Session values seed the state only on this request; on a postback, LoadViewState
            // runs after Init and overwrites CurrentSortOrder, PageIndex and PageSize with the
            // view-state copies.
            if (InSession(this, "Order_By")) {
                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            } else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

                    // Defaults are a page size of 10 and the first page. Convert.ToInt32 throws if
                    // a stored session string is not numeric.
                    this.PageSize = System.Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

            // Removing the keys right after reading them means a session seed is used once, and
            // later requests rely on view state.
            this.ClearControlsFromSession();
        }
        
        // To customize, override this method in EmploymentHistoryTableControl.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {

            // Stores the page path that the four-argument CreateWhereClause reads back from the
            // "AppRelativeVirtualPath" session key.
            this.SaveControlsToSession_Ajax();

            // Show confirmation message on Click
            this.EmploymentHistoryDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
            // Setup the pagination events
                    this.EmploymentHistoryPagination.FirstPage.Click += new ImageClickEventHandler(EmploymentHistoryPagination_FirstPage_Click);
                    // Delegates are not kept between requests, so the handlers are attached again
                    // on every request. Load runs before ASP.NET raises postback click events, so
                    // attaching them here is early enough for the clicks to reach these handlers.
                    this.EmploymentHistoryPagination.LastPage.Click += new ImageClickEventHandler(EmploymentHistoryPagination_LastPage_Click);
                    this.EmploymentHistoryPagination.NextPage.Click += new ImageClickEventHandler(EmploymentHistoryPagination_NextPage_Click);
                    this.EmploymentHistoryPagination.PageSizeButton.Click += new EventHandler(EmploymentHistoryPagination_PageSizeButton_Click);
                    this.EmploymentHistoryPagination.PreviousPage.Click += new ImageClickEventHandler(EmploymentHistoryPagination_PreviousPage_Click);

            // Setup the sorting events
            this.DateLeftLabel.Click += new EventHandler(DateLeftLabel_Click);
            // Each sortable column header is a LinkButton whose handler toggles or replaces the
            // sort column and sets DataChanged.
            this.DateStartedLabel.Click += new EventHandler(DateStartedLabel_Click);
            this.EmployerLocationLabel1.Click += new EventHandler(EmployerLocationLabel1_Click);
            this.EmployerNameLabel1.Click += new EventHandler(EmployerNameLabel1_Click);
            this.JobTitleLabel.Click += new EventHandler(JobTitleLabel_Click);
                    // Setup the button events.
        this.EmploymentHistoryAddButton.Click += new ImageClickEventHandler(EmploymentHistoryAddButton_Click);
        // Because of the client-side confirm added to the delete button, its server handler runs
        // only when the user accepts the prompt.
        this.EmploymentHistoryDeleteButton.Click += new ImageClickEventHandler(EmploymentHistoryDeleteButton_Click);
        this.EmploymentHistoryResetButton.Click += new ImageClickEventHandler(EmploymentHistoryResetButton_Click);
        }
        #region Public Properties
        /// <summary>
        /// Holds preserved per-row UI values that line up by index with DataSource. DataBind passes
        /// UIData[i] to row i as PreviousUIData, and AddNewRecords prepends entries at the same
        /// positions where it prepends records.
        /// </summary>
        public List<Hashtable> UIData {
            get {
                return this._UIData;
            }
            set {
                this._UIData = value;
            }
        }
        
        private List<Hashtable> _UIData = new List<Hashtable>();

        
        /// <summary>
        /// Rows per page. It must be set before TotalRecords, because the TotalRecords setter
        /// divides by it.
        /// </summary>
        public int PageSize {
            get {
                return this._PageSize;
            }
            set {
                this._PageSize = value;
            }
        }
        private int _PageSize;

        public int PageIndex {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }
        private int _PageIndex;

        /// <summary>
        /// Setting TotalRecords also derives TotalPages by rounding up, e.g. 23 records at PageSize
        /// 10 gives ceil(2.3) = 3 pages, and 0 records gives 0 pages. If PageSize is zero or
        /// negative, TotalPages keeps its old value.
        /// </summary>
        public int TotalRecords {
            get {
                return this._TotalRecords;
            }
            set {
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }
        private int _TotalRecords;

        public int TotalPages {
            get {
                return _TotalPages;
            }
            set {
                this._TotalPages = value;
            }
        }
        private int _TotalPages;

        /// <summary>
        /// Set by the last-page click. LoadData answers it by moving PageIndex to TotalPages - 1
        /// once the record count is known.
        /// </summary>
        public bool DisplayLastPage {
            get {
                return this._DisplayLastPage;
            }
            set {
                this._DisplayLastPage = value;
            }
        }
        private bool _DisplayLastPage;

        /// <summary>
        /// Asks Control_PreRender to reload and rebind. Sort, paging, add and reset handlers set
        /// it, and so do immediate deletes and SaveData.
        /// </summary>
        public bool DataChanged {
            get {
                return this._DataChanged;
            }
            set {
                this._DataChanged = value;
            }
        }
        private bool _DataChanged;

        /// <summary>
        /// True after a save or an immediate delete. When true, AddNewRecords does not rebuild
        /// unsaved new rows from the repeater, so the reload shows only what the database returns.
        /// </summary>
        public bool ResetData {
            get {
                return this._ResetData;
            }
            set {
                this._ResetData = value;
            }
        }
        private bool _ResetData;

        /// <summary>
        /// Number of blank rows to insert at the top on the next LoadData. AddNewRecords sets it
        /// back to 0 after inserting them, and Control_PreRender checks it beforehand to decide
        /// whether to move focus.
        /// </summary>
        public int AddNewRecord {
            get {
                return this._AddNewRecord;
            }
            set {
                this._AddNewRecord = value;
            }
        }
        private int _AddNewRecord;

        /// <summary>
        /// The live sort state. CreateOrderBy hands this same object to the query, and the header
        /// click handlers change it in place.
        /// </summary>
        public OrderBy CurrentSortOrder {
            get {
                return this._CurrentSortOrder;
            }
            set {
                this._CurrentSortOrder = value;
            }
        }
        private OrderBy _CurrentSortOrder;

        /// <summary>
        /// Records bound to the repeater: any new-record rows first, then the saved records for the
        /// current page. While it is null, DataBind does nothing beyond the base call.
        /// </summary>
        public JobApplication.Business.EmploymentHistoryRecord[] DataSource {
            get {
                return this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }

        private JobApplication.Business.EmploymentHistoryRecord[] _DataSource;
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.DateLeftLabel
        public System.Web.UI.WebControls.LinkButton DateLeftLabel {
            get {
                // Each of these wrapper properties searches the control tree by id on every access
                // rather than caching the result, and casts it to the expected control type.
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DateLeftLabel")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.DateStartedLabel
        public System.Web.UI.WebControls.LinkButton DateStartedLabel {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DateStartedLabel")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.EmployerLocationLabel1
        public System.Web.UI.WebControls.LinkButton EmployerLocationLabel1 {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerLocationLabel1")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.EmployerNameLabel1
        public System.Web.UI.WebControls.LinkButton EmployerNameLabel1 {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "EmployerNameLabel1")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.EmploymentHistoryAddButton
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryAddButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryAddButton")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.EmploymentHistoryDeleteButton
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryDeleteButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryDeleteButton")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.EmploymentHistoryPagination
        public IPagination EmploymentHistoryPagination {
            get {
                // The pager is reached through the IPagination interface, which supplies its
                // first, previous, next and last buttons, the page-size button and the text fields
                // that BindPaginationControls fills.
                return ((IPagination)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryPagination")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.EmploymentHistoryResetButton
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryResetButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryResetButton")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.EmploymentHistoryToggleAll
        public System.Web.UI.WebControls.CheckBox EmploymentHistoryToggleAll {
            get {
                return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "EmploymentHistoryToggleAll")));
            }
        }
        // Wrap JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControl.JobTitleLabel
        public System.Web.UI.WebControls.LinkButton JobTitleLabel {
            get {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "JobTitleLabel")));
            }
        }

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            // Delegates to the page's expression evaluation, passing this control so that URL
            // parameters aimed at it resolve through the EvaluateExpressions override below.
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }
        
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // Find out if there are any expressions for this control.
            bool bExpressionsFound = this.AreAnyUrlParametersForMe(url, arg);
            // When no parameter in the URL targets this control, the URL is returned unchanged and
            // no row needs to be selected.
            if (!bExpressionsFound)
            {
                return url;
            }

            EmploymentHistoryTableControlRow rec = null;
            // Parse for {} expressions and evaluate them.
            rec = this.GetSelectedRecordControl();
            // A URL containing "{" needs a record to fill it in, so having no checked row is
            // reported with a localized error. Without "{", evaluation goes on with a null record.
            if (rec == null && url.IndexOf("{") >= 0) {
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            
            JobApplication.Business.EmploymentHistoryRecord rec2 = null;
            if (rec != null)
            {
            rec2 = (JobApplication.Business.EmploymentHistoryRecord)rec.GetRecord();
            }
            // Only the first checked row supplies the values; any other checked rows are ignored.
            return this.EvaluateExpressions(url, arg, rec2, bEncrypt);
        }

        public virtual int GetSelectedRecordIndex()
        {
            // Returns the position of the first checked row in repeater order, or -1 when no row
            // is checked.
            EmploymentHistoryTableControlRow[] recCtl = this.GetRecordControls();
            for (int i = 0; i < recCtl.Length; i++)
            {
                if (recCtl[i].EmploymentHistoryRecordRowSelection.Checked)
                {
                    return i;
                }
            }

            return -1;
        }

        public virtual EmploymentHistoryTableControlRow GetSelectedRecordControl()
        {
            // Returns the first checked row in repeater order, or null when none is checked.
            EmploymentHistoryTableControlRow[] selectedList = this.GetSelectedRecordControls();

            if (selectedList.Length == 0)
            {
                return null;
            }
                    
            return selectedList[0];
        }

        public virtual EmploymentHistoryTableControlRow[] GetSelectedRecordControls()
        {

            // Gathers the checked rows in repeater order, hidden rows included. The capacity of 25
            // only presizes the list.
            EmploymentHistoryTableControlRow[] recControls = this.GetRecordControls();
            ArrayList selectedList = new ArrayList(25);
            for (int i = 0; i < recControls.Length; i++)
            {
                if (recControls[i].EmploymentHistoryRecordRowSelection.Checked)
                {
                    selectedList.Add(recControls[i]);
                }
            }
        
            // ToArray with the row type produces a strongly typed
            // EmploymentHistoryTableControlRow[] rather than object[].
            return (EmploymentHistoryTableControlRow[])selectedList.ToArray(Type.GetType("JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControlRow"));
        }

        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            // 1. Setup the static list of records to be deleted.
            // Get selected records
            EmploymentHistoryTableControlRow[] recList = this.GetSelectedRecordControls();
            // Throws a localized error when no row is checked. The delete button's handler catches
            // it and shows it as an alert.
            if (recList.Length == 0) {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }

            // 2. Loop on the static list, because the list control may be modified during the loop.
            for (int i = 0; i < recList.Length; i++) {
                EmploymentHistoryTableControlRow rec = recList[i];

                // Deferred mode only hides rows. Saved rows have their ids recorded so SaveData
                // deletes them later. Unsaved new rows are just hidden, and since AddNewRecords
                // and SaveData both skip invisible rows, they drop out at the next reload without
                // reaching the database.
                if (deferDeletion) {
                    if (!rec.IsNewRecord) {
                        // Mark this record to be deleted later, during the Save operation.
                        this.AddToDeletedRecordIds(rec);
                    }
                    rec.Visible = false;
                    // Since this row will be deleted later, we must ensure that the selection checkbox
                    // is uncheked so that if we hit the delete button again we don't process this row again.
                    rec.EmploymentHistoryRecordRowSelection.Checked = false;
                } else {
            
                    // Immediate mode deletes at once and sets both flags, so PreRender reloads
                    // from the database without rebuilding unsaved new rows.
                    rec.Delete();
                    DataChanged = true;
                    ResetData = true;

                }
            }
        }

        public EmploymentHistoryTableControlRow[] GetRecordControls()
        {
            // Returns null when the repeater is absent. Otherwise it returns one row control per
            // repeater item, in order and including hidden rows, which SaveData needs in order to
            // find rows marked for deletion.
            ArrayList recList = new ArrayList();
            Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");

            if (rep == null) {
                return null;
            }

            foreach (RepeaterItem repItem in rep.Items)
            {
                EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)repItem.FindControl("EmploymentHistoryTableControlRow");
                recList.Add(recControl);
            }

            return (EmploymentHistoryTableControlRow[])recList.ToArray(Type.GetType("JobApplication.UI.Controls.SearchEditApplications.EmploymentHistoryTableControlRow"));
        }
        public BaseApplicationPage Page {
            get {
                // Hides the base Page property with a cast to BaseApplicationPage. The cast throws
                // if the control is hosted on any other page type.
                return ((BaseApplicationPage)(base.Page));
            }
        }
        #endregion
        #region Helper Functions
        
        // To customize, override this method in EmploymentHistoryTableControl.
        public virtual void LoadData()
        {
            // Builds DataSource in one of four ways: empty when the where clause says not to
            // query, which happens when there is no parent record; empty when the count is zero;
            // the rows already on screen when an add is pending; or one page from the database. In
            // every case AddNewRecords then prepends the new-record rows. Any failure is rethrown
            // with its inner message appended.
            try {
                WhereClause wc;
                OrderBy orderBy;

                wc = CreateWhereClause();
                // If the where clause is false then it indicates that no records should
                // be returned from this query. We can skip a trip to the database in this
                // case and simply set DataSource to an empty list.
                if (wc != null && !wc.RunQuery) {
                    // This early exit sets neither TotalRecords nor PageIndex, and it leaves the
                    // select-all box unchanged.
                    ArrayList recList = new ArrayList(0);
                    Type arrType = typeof(JobApplication.Business.EmploymentHistoryRecord);
                    DataSource = (JobApplication.Business.EmploymentHistoryRecord[])(recList.ToArray(arrType));

                    AddNewRecords();
                    return;
                }
                
                orderBy = this.CreateOrderBy();
                // The page size is read before the record count, so the TotalRecords setter
                // computes TotalPages with the final PageSize.
                this.GetPageSize();
                this.TotalRecords = JobApplication.Business.EmploymentHistoryTable.GetRecordCount(wc);

                // Clamps the page index. With 23 rows at 10 per page there are 3 pages, so a
                // PageIndex of 5, or DisplayLastPage, becomes 2. A negative index, or having no
                // pages, gives 0.
                if (this.TotalPages <= 0 || this.PageIndex < 0) {
                    this.PageIndex = 0;
                } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
                    this.PageIndex = this.TotalPages - 1;
                }

                if (this.TotalRecords <= 0) {
                    ArrayList recList = new ArrayList(0);
                    Type arrType = typeof(JobApplication.Business.EmploymentHistoryRecord);
                    this.DataSource = (JobApplication.Business.EmploymentHistoryRecord[])(recList.ToArray(arrType));
                } else if (this.AddNewRecord > 0) {
                    // Keep the rows already shown, together with their current UI values,
                    // so that the new records can be inserted in front of them.
                    ArrayList recList = new ArrayList(0);
                    // No query is made while an add is pending. The saved rows already on screen
                    // are rebuilt from their controls so that unsaved edits survive, and new rows
                    // are left for AddNewRecords to rebuild.
                    foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
                    {
                        if (!recControl.IsNewRecord) {
                            // The record is taken and assigned before GetUIData is called, and
                            // PreservedUIData is appended per row, so UIData[i] lines up with the
                            // i-th record kept here.
                            recControl.DataSource = recControl.GetRecord();
                            recControl.GetUIData();
                            recList.Add(recControl.DataSource);
                            this.UIData.Add(recControl.PreservedUIData());
                        }
                    }
                    Type arrType = typeof(JobApplication.Business.EmploymentHistoryRecord);
                    this.DataSource = (JobApplication.Business.EmploymentHistoryRecord[])(recList.ToArray(arrType));
                }
                else {
                    // Get the records from the database.
                    this.DataSource = JobApplication.Business.EmploymentHistoryTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
                }
                    
                AddNewRecords();
                // Clears the select-all box after each completed reload.
                EmploymentHistoryToggleAll.Checked = false;
            }
            catch (Exception ex) {
                // The new exception carries the combined text, e.g. "Failed InnerException:
                // Timeout", and keeps the original's inner exception rather than the original
                // itself.
                string msg = ex.Message;
                if (ex.InnerException != null) {
                    msg += " InnerException: " + ex.InnerException.Message;
                }
                throw new Exception(msg, ex.InnerException);
            }
        }

        public override void DataBind()
        {
            // The base binding runs first. A null DataSource, which is the case before any
            // LoadData, stops here and leaves the pager and repeater untouched.
            base.DataBind();

            if (this.DataSource == null) {
                return;
            }

            this.BindPaginationControls();
            Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");
            if (rep == null) {
                return;
            }
            // The repeater creates one item per element of DataSource in the same order, which is
            // what makes the index pairing below line up.
            rep.DataSource = this.DataSource;
            rep.DataBind();

            int index = 0;
            foreach (RepeaterItem repItem in rep.Items)
            {
                // Loop through all rows in the table, set its DataSource and call DataBind().
                EmploymentHistoryTableControlRow recControl = (EmploymentHistoryTableControlRow)(repItem.FindControl("EmploymentHistoryTableControlRow"));                
                recControl.DataSource = this.DataSource[index];
                // UIData may be shorter than DataSource, e.g. on a plain database load where it
                // holds entries only for new rows at the front, so later rows get no previous UI
                // data.
                if (this.UIData.Count > index)
                    recControl.PreviousUIData = this.UIData[index];
                
                recControl.DataBind();
                // Rows marked for deferred deletion are rebound but kept hidden, so they stay in
                // the repeater for SaveData to find and delete.
                recControl.Visible = !this.InDeletedRecordIds(recControl);
                index++;
            }
            // Setup the labels in the palceholders.
            this.SetDateLeftLabel();
            this.SetDateStartedLabel();
            this.SetEmployerLocationLabel1();
            this.SetEmployerNameLabel1();
            this.SetJobTitleLabel();
            SetFormulaControls();
        }
        
        // To customize, override this method in EmploymentHistoryTableControl.
        public virtual void SetFormulaControls()
        {
        }

        /// <summary>
        /// Empty here. Control_PreRender calls it on every request before deciding whether to
        /// reload.
        /// </summary>
        public virtual void RegisterPostback()
        {
        }

        // To customize, override this method in EmploymentHistoryTableControl.
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
            // Evaluates the formula against the given record, with this control as the caller. A
            // null result becomes an empty string; otherwise the result is formatted when a format
            // is given, or converted with ToString.
            FormulaEvaluator eval = new FormulaEvaluator();
            eval.DataSource = dataSourceForEvaluate;
            eval.CallingControl = this;
            object result = eval.Evaluate(formula);
            if (result == null)
            {
                return "";
            }

            // if format is specified, apply it based on the type of the result.
            if (format != null)
            {
                return BaseFormulaUtils.Format(result, format);
            }
            else
            {
                // No format has been specified, simply convert the result to a string.
                return result.ToString();
            }
        }

        // To customize, override this method in EmploymentHistoryTableControl.
        public virtual string EvaluateFormula(string formula)
        {
            // Shorthand that evaluates with no record and no format.
            return EvaluateFormula(formula, null, null);
        }

        // To customize, override this method in EmploymentHistoryTableControl.
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
            // Shorthand that evaluates against a record with no format.
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        // To customize, override this method in EmploymentHistoryTableControl.
        //---------------------------------------------------------
        // Maintain the ResetControl methos.
        //---------------------------------------------------------
        public virtual void ResetControl()
        {
            // Restores the sort order from the session seed, or a default OrderBy, and returns to
            // the first page. DataChanged is not set here, so a reload happens only if something
            // else requests one.
            this.CurrentSortOrder.Reset();
            if (InSession(this, "Order_By")) {
                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            } else {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            this.PageIndex = 0;
        }

        /// <summary>
        /// With PageIndex 2 of 3 pages, First and Previous are enabled, Next and Last are disabled,
        /// and the page shows "3". With no records, Next and Last are disabled and the page shows
        /// "0".
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls.
            this.EmploymentHistoryPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            this.EmploymentHistoryPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
                this.EmploymentHistoryPagination.LastPage.Enabled = false;
            this.EmploymentHistoryPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
                this.EmploymentHistoryPagination.NextPage.Enabled = false;
            this.EmploymentHistoryPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
            if (this.TotalPages > 0)
                this.EmploymentHistoryPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            else
                this.EmploymentHistoryPagination.CurrentPage.Text = "0";
            // Writes the page size, total items and total pages back into the pager's text fields
            // for display.
            this.EmploymentHistoryPagination.PageSize.Text = this.PageSize.ToString();
            this.EmploymentHistoryPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.EmploymentHistoryPagination.TotalPages.Text = this.TotalPages.ToString();
        }

        public virtual void SaveData()
        {
            // Rows marked for deferred deletion are deleted, and other visible rows are saved.
            // Hidden rows that were never saved are skipped.
            foreach (EmploymentHistoryTableControlRow recCtl in this.GetRecordControls())
            {
                // Check if this record must be deleted.
                if (this.InDeletedRecordIds(recCtl))
                {
                    recCtl.Delete();
                }
                // Only rows that are still visible are saved.
                else if (recCtl.Visible)
                {
                    recCtl.SaveData();
                }
            }

            // Both flags are set so that PreRender reloads from the database instead of rebuilding
            // unsaved rows.
            DataChanged = true;
            ResetData = true;
            // After the save no row counts as new, so AddNewRecords will not rebuild any of them
            // as pending inserts.
            foreach (EmploymentHistoryTableControlRow recCtl in this.GetRecordControls())
            {
                recCtl.IsNewRecord = false;
            }

            // The pending-delete list is emptied because every id in it has just been deleted.
            this.DeletedRecordIds = null;
        }
        
        // To customize, override this method in EmploymentHistoryTableControl.
        public virtual OrderBy CreateOrderBy()
        {
            // Returns the live CurrentSortOrder object itself, so the sort handlers' changes apply
            // to the next query.
            return CurrentSortOrder;
        }

        public string ParentSelectedKeyValue {
            get {
                return parentSelectedKeyValue;
            }
            set {
                parentSelectedKeyValue = value;
            }
        }
        private string parentSelectedKeyValue;

    // To customize, override this method in EmploymentHistoryTableControl.
        public virtual WhereClause CreateWhereClause()
        {
            // Clears the table's shared InnerFilter and then filters on ApplicantID equal to the
            // parent record's ID0. With no parent control or no parent record, RunQuery is set to
            // false and LoadData shows an empty table without querying.
            JobApplication.Business.EmploymentHistoryTable.Instance.InnerFilter = null;
                WhereClause wc = new WhereClause();
            KeyValue rfkey = new KeyValue();

            ApplicationsRecordControl rtc =
                Page.FindControlRecursively("ApplicationsRecordControl") as ApplicationsRecordControl;

            if (rtc != null && rtc.GetRecord() != null) {
                wc.iAND(JobApplication.Business.EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, rtc.GetRecord().ID0.ToString());
                rfkey.AddElement(JobApplication.Business.EmploymentHistoryTable.ApplicantID.InternalName, rtc.GetRecord().ID0.ToString());
            } else {
                // No parent record is selected and hence no records should be
                // returned.
                wc.RunQuery = false;
                return wc;
            }
            // Save the parameters to Session so that whenever we perform AutoTypeAhead search functionality, we can
            // use these values in our Query.
            HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] = rfkey.ToXmlString();
            // The parent key is written to session as XML only when a parent exists, and the
            // four-argument overload reads it back from there.
            return wc;
        }

    // To customize, override this method in EmploymentHistoryTableControl.
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
            // Builds the type-ahead filter from the parent key saved in session rather than from
            // the page. It returns an empty clause when nothing valid was saved, and the
            // search-text arguments are not added to the filter.
            JobApplication.Business.EmploymentHistoryTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            string relativePath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
            string savedKeyValue = HttpContext.Current.Session["EmploymentHistoryTableControlWhereClause"] as string;
            if (savedKeyValue != null && KeyValue.IsXmlKey(savedKeyValue)) {
                KeyValue rfkey = KeyValue.XmlToKey(savedKeyValue);
                if (rfkey != null && rfkey.ContainsColumn(JobApplication.Business.EmploymentHistoryTable.ApplicantID)) {
                    wc.iAND(JobApplication.Business.EmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, rfkey.GetColumnValue(JobApplication.Business.EmploymentHistoryTable.ApplicantID).ToString());
                }
            }
            return wc;
        }

        /// <summary>
        /// Turns one candidate value into display text for the type-ahead list. The text is cut to
        /// about columnLength characters with "..." marking cut ends, cut again at line breaks
        /// around the match, and added in double quotes unless that quoted text is already in the
        /// list. It returns true only when an entry was added.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // The first match position is found case-insensitively by comparing upper-cased copies
            // in the current culture. It is 0 when the value starts with the prefix and -1 when
            // the prefix is absent.
            int match = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            // build the service message based on the properties set... 
            string serviceNameString = null;
            // first check to see if a match has been found within the given string...
            bool wordFound=false;
            bool wordBoundaryFound=false;
    
            // A new emum property 'AutoTypeAheadSearch' determines the search method
            // 'WordsStartingWithSearchString' = search matches based on the 'AutoTypeAheadWordSeparators' string.
            // 'AcrossEntireString'			   = search matches based from beginning of string            
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
            {
                // In word-start mode, a match that is not at the very start is accepted only if
                // the prefix follows the separator pattern. AutoTypeAheadWordSeparators is used as
                // regex syntax, not escaped, e.g. a character class such as "[ -]".
                if (match!=0)
                {
                    Regex expWordsStart = new Regex(AutoTypeAheadWordSeparators+Regex.Escape(prefixText),RegexOptions.IgnoreCase);
                    if (expWordsStart.IsMatch(resultItem))
                    {
                        match = expWordsStart.Match(resultItem).Index;
                        wordFound = true;
                    }
                    // When the found position is not a space, the match is widened back to the
                    // start of the non-space run before the separator. E.g. "Senior-Developer"
                    // with separators "[-]" and prefix "dev" first matches at 6, then at 0 for
                    // "Senior-Dev".
                    if(resultItem[match].ToString()!=" ")
                    {
                        Regex expWordsStartWithSeparator = new Regex(@"\S*"+AutoTypeAheadWordSeparators+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                        if (expWordsStartWithSeparator.IsMatch(resultItem))
                        {
                            match = expWordsStartWithSeparator.Match(resultItem).Index;
                            wordFound = true;
                        }
                    }
                }
            }
            
            // Text is built only for a start-of-string match, a word-start match, or the anywhere
            // mode. Otherwise the method returns false without adding anything.
            if (match==0 || wordFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                 // The below code of lines determine what to display in the suggestion list
                 // There are three options provided as an enum (AutoTypeAheadDisplayFoundText)
                 // AtEndOfMatchedString          		- Text preceeds the matched string
                 // AtBeginningOfMatchedString    		- Text proceeds the matched string
                 // InMiddleOfMatchedString			- Text is displayed from the middle of matched string

                 // Display Text from the beginning of matched string
                 if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                 {
                    // In the anywhere mode the match moves back to the start of the word holding
                    // the prefix. E.g. "Software Engineer" with the match at 9 and columnLength 10
                    // leaves 8 characters, which fit, so the result is "...Engineer". Longer tails
                    // are cut to columnLength - 3 or columnLength - 6 characters so that the added
                    // ellipses keep the total at columnLength.
                    Regex expBeginning = new Regex(@"\S*"+Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && expBeginning.IsMatch(resultItem))
                    {
                        match = expBeginning.Match(resultItem).Index;
                        wordFound = true;
                    }
                    if (resultItem.Length - match <= columnLength)
                    {
                        if (match == 0)
                        {
                            serviceNameString = resultItem;
                        }
                        else
                        {
                            serviceNameString = "..." + resultItem.Substring(match, resultItem.Length - match);
                        }
                    }
                    else if (match == 0)
                    {
                        serviceNameString = resultItem.Substring(match, columnLength - 3) + "...";
                    }
                    else
                    {
                        serviceNameString = "..." + resultItem.Substring(match, columnLength - 6) + "...";
                    }
                 }

                 // Display Text from the middle of matched string
                 else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                 {
                 
                    // get the middle of the 'ColumnLength' (if ColumnLength = 10 then the middle is 5).
                    int iMiddle = (columnLength / 2);
                    // With columnLength 10 the half width is 5. A 30-character value with a
                    // 3-letter prefix matched at 15 reaches the last branch and shows "..." + the
                    // characters from 10 to 19 + "...".
                    if (resultItem.Length <= columnLength)
                    {
                        serviceNameString = resultItem;
                    }
                    // if the 'resultItem.Length' matches the match index exactly...
                    else if (match + prefixText.Length == columnLength)
                    {
                        serviceNameString = resultItem.Substring(0, columnLength) + "...";
                    }
                    // If the remainder of the string after match occurred is less than half the column length
                    else if (resultItem.Length - match < iMiddle)
                    {
                        serviceNameString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                    }
                    // if the matched index is at the beginning of the list...
                    else if (match <= iMiddle)
                    {
                        serviceNameString = resultItem.Substring(0, columnLength) + "...";
                    }
                    else
                    {
                        serviceNameString = "..." + resultItem.Substring(match - iMiddle, columnLength) + "...";
                    }
                 }
                 // Display Text till the end of matched string
                 else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                 {
                    // In end mode the text runs from the start to the end of the word containing
                    // the match. E.g. "Project Manager Lead" with prefix "man" matched at 8: the
                    // prefix ends at 11, the next whitespace is at 15, and with columnLength 20
                    // the result is "Project Manager...".
                    Regex expEnd = new Regex(@"\s", RegexOptions.IgnoreCase);
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(match, 0), StringComparison.CurrentCultureIgnoreCase);
                    matchEnd = (matchEnd < 0) ? match + 1 : matchEnd + prefixText.Length;
                    if (expEnd.IsMatch(resultItem, matchEnd))
                    {
                        match = expEnd.Match(resultItem,matchEnd).Index;
                    }
                    else
                    {
                        match = resultItem.Length;
                    }
                    // Keeps the end position within the string before it is used as a substring
                    // length.
                    if(match > resultItem.Length)
                    {
                        match = resultItem.Length;
                    }
                    if(match<=columnLength)
                    {
                        if (match == resultItem.Length)
                        {
                            serviceNameString = resultItem.Substring(0, match);
                        }
                        else
                        {
                            serviceNameString = resultItem.Substring(0, match) + "...";
                        }
                    }
                    else if(match==resultItem.Length)
                    {
                        // When the word end is beyond columnLength, the tail just before it is
                        // kept, cut to columnLength - 3 characters, or to columnLength - 6 when
                        // text also follows it.
                        serviceNameString = "..." + resultItem.Substring(match - (columnLength - 3), columnLength - 3);
                    }
                    else
                    {
                        serviceNameString = "..." + resultItem.Substring(match - (columnLength - 6), columnLength - 6) + "...";
                    }
                 }
                 
                // Post Processing to suppress any new lines strings
                // Get the segment of the FoundText string that contains the fragment of resultItem
                int start = serviceNameString.IndexOf(prefixText,System.StringComparison.CurrentCultureIgnoreCase);
                // pre-truncation parse 
                Regex preRegex = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                // Finds the first line break at or after the prefix's position in the built text
                // and cuts there, keeping a trailing "..." if the text had one.
                int post = -1;
                if (preRegex.IsMatch(serviceNameString,start))
                {
                    post = preRegex.Match(serviceNameString,start).Index;
                }
                if (post > -1)
                {
                    if (serviceNameString.EndsWith("..."))
                    {
                        serviceNameString = serviceNameString.Substring(0, post) + "...";
                    }
                    else
                    {
                        serviceNameString = serviceNameString.Substring(0, post);
                    }
                }
                // preTruncation parse for new line
                Regex postEnd = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                // A right-to-left regex started at the prefix's position finds the last line break
                // before it. Only the text after that break is kept, with a leading "..." restored
                // when present.
                int postEndIndexOf = -1;
                if (postEnd.IsMatch(serviceNameString,start))
                {
                    postEndIndexOf = postEnd.Match(serviceNameString,start).Index;
                }
                if (postEndIndexOf > -1)
                {
                    if (serviceNameString.StartsWith("..."))
                    {
                        serviceNameString = "..." + serviceNameString.Substring(postEndIndexOf + postEnd.Match(serviceNameString,start).Length);
                    }
                    else
                    {
                        serviceNameString = serviceNameString.Substring(postEndIndexOf + postEnd.Match(serviceNameString,start).Length);
                    }
                }
                // Avoid duplicates in the results
                if (serviceNameString!=null && !resultList.Contains(@"""" + serviceNameString + @""""))
                {
                    // Suggestions are stored in double quotes, and duplicates are checked on that
                    // quoted form, so the same display text is added at most once per list.
                    resultList.Add(@"""" + serviceNameString + @"""");
                    wordBoundaryFound=true;
                }
            }
            return wordBoundaryFound;
        }
        protected virtual void GetPageSize()
        {
            // Retrieve the pagination information from the pagination user control.
            if (this.EmploymentHistoryPagination.PageSize.Text.Length > 0)
            {
            }
        }
        // Creates any records added through inline adding. 
        // Modify AddNewRecords() to initialize any default fields for the new records.
        protected virtual void AddNewRecords()
        {
            // Rebuilds records for unsaved new rows and adds blank ones, both at the front of
            // DataSource. E.g. with AddNewRecord 1, unsaved rows A and B, and page records R1 to
            // R3, the result is blank, A, B, R1, R2, R3. UIData receives a matching entry for each
            // of them at the same positions.
            ArrayList recordsToAdd = new ArrayList();
            List<Hashtable> uiDataToAdd = new List<Hashtable>();

            // Get the new record rows if the ResetData = false. If its true then data is refreshed from the db so
            // we don't need to incorporate the user changes.
            // Create new records for each visible row that is a new record.
            // These records are created in the order that they appear, and they are inserted in this order into the record list;
            if (!ResetData) {
                Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");
                if (rep == null) {
                    // Without a repeater it returns early, before the blank records are added and
                    // before AddNewRecord is reset.
                    return;
                }
                foreach (RepeaterItem repItem in rep.Items)
                {
                    EmploymentHistoryTableControlRow tRow = (EmploymentHistoryTableControlRow)(repItem.FindControl("EmploymentHistoryTableControlRow"));
                    // Hidden rows, whether deleted in deferred mode or otherwise, and already
                    // saved rows are skipped.
                    if (!tRow.Visible || !tRow.IsNewRecord)
                        continue;

                    JobApplication.Business.EmploymentHistoryRecord rec = new JobApplication.Business.EmploymentHistoryRecord();

                    // Only non-empty fields are parsed into the new record, so blank inputs leave
                    // those columns at the record's defaults.
                    if (tRow.DateLeft.Text != "") {
                        rec.Parse(tRow.DateLeft.Text, JobApplication.Business.EmploymentHistoryTable.DateLeft);
                    }
                    if (tRow.DateStarted.Text != "") {
                        rec.Parse(tRow.DateStarted.Text, JobApplication.Business.EmploymentHistoryTable.DateStarted);
                    }
                    if (tRow.EmployerLocation.Text != "") {
                        rec.Parse(tRow.EmployerLocation.Text, JobApplication.Business.EmploymentHistoryTable.EmployerLocation);
                    }
                    if (tRow.EmployerName.Text != "") {
                        rec.Parse(tRow.EmployerName.Text, JobApplication.Business.EmploymentHistoryTable.EmployerName);
                    }
                    if (tRow.JobTitle.Text != "") {
                        rec.Parse(tRow.JobTitle.Text, JobApplication.Business.EmploymentHistoryTable.JobTitle);
                    }

                    uiDataToAdd.Add(tRow.PreservedUIData());
                    recordsToAdd.Add(rec);
                }
            }
            
            // Process newly added records. Add them to the
            // list in the beginning.
            for (int i = 1;  i <= AddNewRecord;  i++) {
                // Each blank record and its empty UI data are inserted at position 0 together, so
                // the two lists stay aligned.
                recordsToAdd.Insert(0, new JobApplication.Business.EmploymentHistoryRecord());
                uiDataToAdd.Insert(0, new Hashtable());
            }
            
            // Reset AddNewRecord so that we don't add anymore new records next time.
            AddNewRecord = 0;
            

            // Append the new records into the DataSource.
            if (recordsToAdd.Count > 0) {
                // DataSource is always assigned by LoadData before this runs, so the copy here has
                // something to start from.
                ArrayList arrListExistingData = new ArrayList(DataSource);
                arrListExistingData.InsertRange(0, recordsToAdd);
                Type arrType = typeof(JobApplication.Business.EmploymentHistoryRecord);
                DataSource = (JobApplication.Business.EmploymentHistoryRecord[])(arrListExistingData.ToArray(arrType));
            }

            // Add in the uiData
            if (uiDataToAdd.Count > 0) {
                // Prepending the same number of UI entries as records keeps UIData[i] matched to
                // DataSource[i] for the leading new rows.
                this.UIData.InsertRange(0, uiDataToAdd);
            }
        }
        
        #region Section for the following events for the sorting image buttons.
        // Click events for sorting image buttons

                public virtual void DateLeftLabel_Click(object sender, System.EventArgs args)
                {
                    // Clicking a column not in the current sort replaces the whole sort with that
                    // column ascending. Clicking it again reverses its direction, e.g. Asc to
                    // Desc. DataChanged triggers the reload in PreRender.
                    OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.DateLeft);
                    if (sd == null)
                    {
                        this.CurrentSortOrder.Reset();
                        this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.DateLeft, OrderByItem.OrderDir.Asc);
                    }
                    else
                    {
                        sd.Reverse();
                    }
                    
                    this.DataChanged = true;
                }
                    
                public virtual void DateStartedLabel_Click(object sender, System.EventArgs args)
                {
                    // Same replace-or-reverse toggle as the handler above, applied to the
                    // DateStarted column. The next three handlers do the same for their own
                    // columns.
                    OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.DateStarted);
                    if (sd == null)
                    {
                        this.CurrentSortOrder.Reset();
                        this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.DateStarted, OrderByItem.OrderDir.Asc);
                    }
                    else
                    {
                        sd.Reverse();
                    }
                    
                    this.DataChanged = true;
                }
                    
                public virtual void EmployerLocationLabel1_Click(object sender, System.EventArgs args)
                {
                    OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.EmployerLocation);
                    if (sd == null)
                    {
                        this.CurrentSortOrder.Reset();
                        this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.EmployerLocation, OrderByItem.OrderDir.Asc);
                    }
                    else
                    {
                        sd.Reverse();
                    }
                    
                    this.DataChanged = true;
                }
                    
                public virtual void EmployerNameLabel1_Click(object sender, System.EventArgs args)
                {
                    OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.EmployerName);
                    if (sd == null)
                    {
                        this.CurrentSortOrder.Reset();
                        this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.EmployerName, OrderByItem.OrderDir.Asc);
                    }
                    else
                    {
                        sd.Reverse();
                    }
                    
                    this.DataChanged = true;
                }
                    
                public virtual void JobTitleLabel_Click(object sender, System.EventArgs args)
                {
                    OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.EmploymentHistoryTable.JobTitle);
                    if (sd == null)
                    {
                        this.CurrentSortOrder.Reset();
                        this.CurrentSortOrder.Add(JobApplication.Business.EmploymentHistoryTable.JobTitle, OrderByItem.OrderDir.Asc);
                    }
                    else
                    {
                        sd.Reverse();
                    }
                    
                    this.DataChanged = true;
                }
                    #endregion
                #region Section for the following events for the pagination image buttons.
        // Click events for pagination image buttons
        
                    public virtual void EmploymentHistoryPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
                    {
                        try {
                            
                            // Only the state changes here; LoadData in PreRender fetches the first
                            // page.
                            this.PageIndex = 0;
                            this.DataChanged = true;
                            
                        } catch (Exception ex) {
                            Page.ErrorOnPage = true;
                            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                        }
                    }
                    public virtual void EmploymentHistoryPagination_LastPage_Click(object sender, ImageClickEventArgs args)
                    {
                        try {
                            
                            // A flag is set instead of a page index because TotalPages is known
                            // only after LoadData counts the records.
                            this.DisplayLastPage = true;
                            this.DataChanged = true;
                            
                        } catch (Exception ex) {
                            Page.ErrorOnPage = true;
                            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                        }
                    }
                    public virtual void EmploymentHistoryPagination_NextPage_Click(object sender, ImageClickEventArgs args)
                    {
                        try {
                            
                            // No upper bound is checked here; LoadData clamps an index past the
                            // end to the last page.
                            this.PageIndex += 1;
                            this.DataChanged = true;
                        } catch (Exception ex) {
                            Page.ErrorOnPage = true;
                            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                        }
                    }
                    public virtual void EmploymentHistoryPagination_PageSizeButton_Click(object sender, System.EventArgs args)
                    {
                        try {
                            this.DataChanged = true;
                            // Reads the size and the 1-based page number typed into the pager.
                            // Non-numeric text throws, and the catch sets ErrorOnPage, which stops
                            // PreRender from reloading even though DataChanged is already true. A
                            // typed page of 0 gives -1, which LoadData resets to 0.
                            this.PageSize = Convert.ToInt32(EmploymentHistoryPagination.PageSize.Text);
                            this.PageIndex = Convert.ToInt32(EmploymentHistoryPagination.CurrentPage.Text) - 1;
                        } catch (Exception ex) {
                            Page.ErrorOnPage = true;
                            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                        }
                    }
                    public virtual void EmploymentHistoryPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
                    {
                        try {
                            
                            // On the first page this does nothing and requests no reload.
                            if (this.PageIndex > 0) {
                                this.PageIndex -= 1;
                                this.DataChanged = true;
                            }
                        } catch (Exception ex) {
                            Page.ErrorOnPage = true;
                            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                        }
                    }
                    #endregion
        // Click events for action image buttons
        
                public virtual void EmploymentHistoryAddButton_Click(object sender, ImageClickEventArgs args)
                {
                    try {
                        DbUtils.StartTransaction();
                        
                        // Only requests one blank row. It is created in PreRender when LoadData
                        // runs AddNewRecords, and focus then moves to it.
                        this.AddNewRecord = 1;
                        this.DataChanged = true;

                        Page.CommitTransaction(sender);
                    } catch (Exception ex) {
                        Page.RollBackTransaction(sender);
                        Page.ErrorOnPage = true;

                        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                    } finally {
                        DbUtils.EndTransaction();
                    }
                }
                    public virtual void EmploymentHistoryDeleteButton_Click(object sender, ImageClickEventArgs args)
                    {
                        try {
                            DbUtils.StartTransaction();

                            // Deletion is skipped when the page reports IsPageRefresh. Deferred
                            // deletion only hides rows and records ids, so nothing reaches the
                            // database until SaveData.
                            if (!this.Page.IsPageRefresh) {
                                this.DeleteSelectedRecords(true);
                            }

                        Page.CommitTransaction(sender);
                        } catch (Exception ex) {
                            Page.RollBackTransaction(sender);
                            Page.ErrorOnPage = true;
                            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                        } finally {
                            DbUtils.EndTransaction();
                        }
                    }
                    public virtual void EmploymentHistoryResetButton_Click(object sender, ImageClickEventArgs args)
                    {
                        try {
                            // Restores the sort from the session seed or a default, and requests a
                            // reload. The page index is left as it is.
                            this.CurrentSortOrder.Reset();
                            if (InSession(this, "Order_By")) {
                                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
                            } else {
                                this.CurrentSortOrder = new OrderBy(true, true);
                            }

                            this.DataChanged = true;
                        } catch (Exception ex) {
                            Page.ErrorOnPage = true;
                            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                        }
                    }
    #endregion
	#region AddToDeletedRecordIds methods
    public void AddToDeletedRecordIds(EmploymentHistoryTableControlRow rec)
	{
		// New rows have no stored record, so only saved rows get an id. The list is
		// comma-separated, e.g. "[12],[15]".
		if (rec.IsNewRecord) {
			return;
		}
	
		if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
		{
			this.DeletedRecordIds += ",";
		}

		this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
	}

	protected virtual bool InDeletedRecordIds(EmploymentHistoryTableControlRow rec)
	{
		if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
		{
			return false;
		}
		
		// The brackets make the substring test exact, so the id 1 ("[1]") does not match inside
		// "[12]".
		return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
	}

	/// <summary>
	/// Persisted through view state and session, read by DataBind and SaveData, and set to null by
	/// SaveData after deleting.
	/// </summary>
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
	
	private string _DeletedRecordIds;
    
	#endregion
    /// <summary>
    /// Empty label hooks that DataBind calls after the rows are bound.
    /// </summary>
    public virtual void SetDateLeftLabel()
    {
    }
    
    public virtual void SetDateStartedLabel()
    {
    }
    
    public virtual void SetEmployerLocationLabel1()
    {
    }
    
    public virtual void SetEmployerNameLabel1()
    {
    }
    
    public virtual void SetJobTitleLabel()
    {
    }

        protected virtual void Control_PreRender(object sender, EventArgs e)
        {
            // Reloads inside a database transaction that is always ended. A reload happens only
            // when no handler reported an error and the page was refreshed, the data changed, or a
            // reset was requested. Errors are shown to the user as a script alert.
            try {
                // Rebind the data source because the page state has been loaded.
                DbUtils.StartTransaction();

                RegisterPostback();
                
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    // AddNewRecord is captured before LoadData, because AddNewRecords resets it to
                    // 0.
                    bool bNewRecordNeedsFocus = this.AddNewRecord > 0;
                    this.LoadData();
                    this.DataBind();
                    if (bNewRecordNeedsFocus)
                        SetFocusToAddedRow();
                }
            } 
            catch (Exception ex) {
                // Report the error message to the user.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

        protected virtual void SetFocusToAddedRow()
        {
            // Focus scripts are loaded for each item up to the first new row. The first visible,
            // editable control in that row gets focus, and the method stops after that row even if
            // it has no such control.
            Repeater rep = (Repeater)FindControl("EmploymentHistoryTableControlRepeater");
            // Loop through each item. If there is a new record item, focus on that control.
            if (rep == null || rep.Items.Count == 0)
                return;
            foreach (RepeaterItem item in rep.Items) {
                Page.LoadFocusScripts(item);
                EmploymentHistoryTableControlRow row = (EmploymentHistoryTableControlRow)item.FindControl("EmploymentHistoryTableControlRow");
                if (row.IsNewRecord) {
                    // Loop through all the controls in the row.
                    foreach (Control ctl in row.Controls) {
                        if (!ctl.Visible || !Page.IsControlEditable(ctl, false))
                            continue;

                        // This will focus on the first column in the row.
                        ctl.Focus();
                        // When UpdatePanel1 exists, it is refreshed in this request so the focus
                        // change reaches the browser. The cast throws if a control with that id is
                        // not an UpdatePanel.
                        UpdatePanel panel = (UpdatePanel)Page.FindControlRecursively("UpdatePanel1");
                        if (panel != null)
                            panel.Update();
                        return;
                    }

                    // if we got here it means there were no editable controls in the row.
                    return;
                }
            }


        }

        protected override void SaveControlsToSession()
        {
            // Control_Init reads back the sort, page index and page size. DeletedRecordIds is
            // written here but is not read back in Control_Init.
            base.SaveControlsToSession();

            if (this.CurrentSortOrder != null) {
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
        
        // (Ajax Functionality) Added to save the Session variables on loading a page after Ajax Postback.
        // This is generally done inside Control_Load event when after the control is partially loaded... 
        // But in our case, we need to load up the Session variables almost immediately 
        // to ensure embedded UserControls Scripts are fired at the right time (OnLoad).
        protected void SaveControlsToSession_Ajax()
        {
            HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }
        
        protected override void ClearControlsFromSession()
        {
            // Removes the same four keys that SaveControlsToSession writes.
            base.ClearControlsFromSession();

            RemoveFromSession(this, "Order_By");
            RemoveFromSession(this, "Page_Index");
            RemoveFromSession(this, "Page_Size");
            RemoveFromSession(this, "DeletedRecordIds");
        }

        protected override void LoadViewState(object savedState)
        {
            // The base state is loaded first so ViewState holds this postback's values. A missing
            // or empty sort string gives a default OrderBy, page values change only when present,
            // and DeletedRecordIds can become null.
            base.LoadViewState(savedState);

            string orderByStr = (string)ViewState["EmploymentHistoryTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
            {
                CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
        }

        protected override object SaveViewState()
        {
            // The values are written into ViewState before base.SaveViewState runs, so they are
            // part of the state it returns.
            if (this.CurrentSortOrder != null)
            {
                ViewState["EmploymentHistoryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }

            ViewState["Page_Index"] =this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }

}

}
