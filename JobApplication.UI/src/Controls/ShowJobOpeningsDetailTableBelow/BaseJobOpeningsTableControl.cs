/*
 * Runs a paged, sortable, filterable grid of job-opening records and keeps a detail table of
 * applications beneath it in step with the row picked in the grid. Init restores filter choices,
 * sort order, page size and page index from session, then removes those entries; Load wires the
 * paging, sort, export and filter handlers. The handlers mostly change state and raise the
 * DataChanged or ResetData flags. PreRender then, inside a transaction, calls LoadData to fetch
 * the current page and DataBind to fill rows, rebuild the filter lists, choose the highlighted row
 * and reload the detail table. Sort, paging and pending deletions are carried between postbacks in
 * view state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Threading;
using JobApplication.UI;
using JobApplication.Business;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using ReportTools.ReportCreator;

namespace JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow
{
/// <summary>
/// Most members are virtual hook points. SetFormulaControls and the Set*Label methods are empty
/// here, and the event handlers can be overridden instead of being wired again.
/// </summary>
public class BaseJobOpeningsTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Comma-separated list of bracketed row ids, such as "[7],[12]". The brackets let
        /// InDeletedRecordIds match a whole id, so "[1]" is not found inside "[12]".
        /// </summary>
        private string _DeletedRecordIds;
        /// <summary>
        /// Number of records per page. It is restored from session in Init and from view state on
        /// postback, and it must be set before TotalRecords, because TotalPages is computed from
        /// it.
        /// </summary>
        private int _PageSize;
        /// <summary>
        /// Zero-based page number. Event handlers can push it out of range, and LoadData clamps it
        /// against TotalPages.
        /// </summary>
        private int _PageIndex;
        /// <summary>
        /// Written only through the TotalRecords setter, which recomputes TotalPages at the same
        /// time.
        /// </summary>
        private int _TotalRecords;
        private int _TotalPages;
        /// <summary>
        /// Set by the LastPage button. While it is true, LoadData moves PageIndex to TotalPages - 1
        /// whatever its current value.
        /// </summary>
        private bool _DisplayLastPage;
        /// <summary>
        /// When true, PreRender reloads and rebinds. Paging, sorting, filter and button handlers
        /// set it.
        /// </summary>
        private bool _DataChanged;
        /// <summary>
        /// Also forces a reload in PreRender. In addition, it makes AddNewRecords drop unsaved new
        /// rows instead of carrying them into the reloaded data.
        /// </summary>
        private bool _ResetData;
        /// <summary>
        /// Count of blank records to put at the front of the grid on the next load. AddNewRecords
        /// sets it back to 0 once the blanks are added.
        /// </summary>
        private int _AddNewRecord;
        private OrderBy _CurrentSortOrder;
        /// <summary>
        /// The records for the current page, with any new rows in front. Item i belongs to repeater
        /// item i and to UIData[i].
        /// </summary>
        private JobApplication.Business.JobOpeningsRecord[] _DataSource;

        /// <summary>
        /// The lifecycle handlers are virtual, so a derived class can override them without
        /// subscribing again.
        /// </summary>
        public BaseJobOpeningsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
  
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // The filter handlers are attached during Init so they are in place before ASP.NET
            // raises SelectedIndexChanged for the postback.
            this.DepartmentIDFilter.SelectedIndexChanged += new EventHandler(DepartmentIDFilter_SelectedIndexChanged);
            this.JobPositionFilter.SelectedIndexChanged += new EventHandler(JobPositionFilter_SelectedIndexChanged);
    
            // Try to reinitialize page controls from Session. It will work only if it is not a Post Back.
            if (!this.Page.IsPostBack)
            {
                // An empty or null result from session means nothing was stored, and the dropdown
                // is left alone.
                string stringValue = "";

                if (InSession(this.DepartmentIDFilter))
                {
                    stringValue = (string)GetFromSession(this.DepartmentIDFilter);
                }

                if (stringValue != null && stringValue != "")
                {
                    // On a first request the dropdown has no items yet, so the stored value is
                    // added as a temporary item whose text is the value itself. This lets
                    // SelectedValue accept it. SetDepartmentIDFilter later rebuilds the list
                    // during DataBind and reselects the same value.
                    this.DepartmentIDFilter.Items.Add(new ListItem((string)stringValue, (string)stringValue));
                    this.DepartmentIDFilter.SelectedValue = (string)stringValue;
                }
            }
            // Try to reinitialize page controls from Session. It will work only if it is not a Post Back.
            if (!this.Page.IsPostBack)
            {
                string stringValue = "";

                if (InSession(this.JobPositionFilter))
                {
                    stringValue = (string)GetFromSession(this.JobPositionFilter);
                }

                if (stringValue != null && stringValue != "")
                {
                    // Same temporary-item approach as for the department filter. The real item
                    // text comes from PopulateJobPositionFilter.
                    this.JobPositionFilter.Items.Add(new ListItem((string)stringValue, (string)stringValue));
                    this.JobPositionFilter.SelectedValue = (string)stringValue;
                }
            }

            // The sort order is read from session on every request, postback or not. On a
            // postback, LoadViewState runs after Init and replaces it with the view-state copy.
            if (InSession(this, "Order_By"))
            {
                this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }
            // Defaults apply when session lacks the keys: page size "10" and page index "0". On a
            // postback, LoadViewState overwrites both if view state holds them.
            this.PageSize = System.Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
            this.PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
            
            // Session values are read once and then removed. A later visit sees them again only if
            // SaveControlsToSession writes them anew.
            this.ClearControlsFromSession();
        }
        
        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Stores the filter selections under the "_Ajax" keys, along with the page path, on
            // every load. The four-argument CreateWhereClause reads them back from session rather
            // than from the dropdowns.
            this.SaveControlsToSession_Ajax();
    
            // Show confirmation message on Click
            this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + ((BaseApplicationPage)this.Page).GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
    
            // Setup Pagination events
            this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
            // ASP.NET raises postback events after Load, so handlers attached here still receive
            // the click that caused this postback.
            this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
            this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
            this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
            this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);

            // Setup Sorting events
            this.DepartmentIDLabel1.Click  += new EventHandler(DepartmentIDLabel1_Click);
            // Each sortable header toggles or replaces CurrentSortOrder in its own handler. The
            // new order takes effect in PreRender's LoadData.
            this.ExpirationDateLabel.Click  += new EventHandler(ExpirationDateLabel_Click);
            this.JobPositionLabel1.Click  += new EventHandler(JobPositionLabel1_Click);
            this.OpenDateLabel.Click  += new EventHandler(OpenDateLabel_Click);
            this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(JobOpeningsDeleteButton_Click);
            this.JobOpeningsExportCSVButton.Click += new ImageClickEventHandler(JobOpeningsExportCSVButton_Click);
            this.JobOpeningsExportExcelButton.Click += new ImageClickEventHandler(JobOpeningsExportExcelButton_Click);
            // The import URL is set as PostBackUrl only so the next line can read it, encrypt it
            // and place it in the script.
            this.JobOpeningsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=JobOpenings";
            // Opens the import page in a 700x500 window centred on screen; for example, an
            // availHeight of 1080 gives top = 290. The trailing "return false" stops the browser
            // from submitting the form for this click.
            this.JobOpeningsImportButton.Attributes["onClick"] = "window.open('" + this.Page.EncryptUrlParameter(this.JobOpeningsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top=' +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes, scrollbars=yes,modal=yes'); return false;";
            this.JobOpeningsImportButton.Click += new ImageClickEventHandler(JobOpeningsImportButton_Click);
            this.JobOpeningsPDFButton.Click += new ImageClickEventHandler(JobOpeningsPDFButton_Click);
            this.JobOpeningsRefreshButton.Click += new ImageClickEventHandler(JobOpeningsRefreshButton_Click);
            this.JobOpeningsResetButton.Click += new ImageClickEventHandler(JobOpeningsResetButton_Click);
            this.JobOpeningsWordButton.Click += new ImageClickEventHandler(JobOpeningsWordButton_Click);
        }
        
        /// <summary>
        /// Builds the where clause, counts matching records, clamps the page index, then fills
        /// DataSource. The source is empty, the rows rebuilt from the grid, or a database page, and
        /// in each case new rows are then put in front. DataBind relies on DataSource being set
        /// here.
        /// </summary>
        public virtual void LoadData()
        {
            try
            {
            
               WhereClause wc = this.CreateWhereClause();
               // RunQuery false means the clause should not be run. The grid gets an empty source
               // plus any new rows, and the count and clamping steps are skipped.
               if (wc != null && !wc.RunQuery)
               {
                   // initialize an empty array
                   ArrayList arrList = new ArrayList(0);
                   Type objType = typeof(JobOpeningsRecord);
                   this.DataSource = (JobOpeningsRecord[])arrList.ToArray(objType);
        
                   this.AddNewRecords();
                   return;
               }
        
               // CreateOrderBy hands back the live CurrentSortOrder, so any sort header clicks on
               // this postback are already in it.
               OrderBy orderBy = CreateOrderBy();

               GetPageSize();
               
               // Setting TotalRecords also sets TotalPages; for example, 23 records at page size
               // 10 give 3 pages.
               this.TotalRecords = BaseJobOpeningsTable.GetRecordCount(wc);
               // Clamp rules: no pages or a negative index gives page 0, and a last-page request
               // or an index past the end gives the final page. For example, index 5 with 3 pages
               // becomes 2.
               if (this.TotalPages <= 0 || this.PageIndex < 0)
               {
                 this.PageIndex = 0;
               }
               else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages)
               {
                 this.PageIndex = this.TotalPages - 1;
               }
               // When no records match, the source starts empty, and only new rows from
               // AddNewRecords will show.
               if (this.TotalRecords <= 0)
               {
                   // initialize an empty array
                   ArrayList arrList = new ArrayList(0);
                   Type objType = typeof(JobOpeningsRecord);
                   this.DataSource = (JobOpeningsRecord[])arrList.ToArray(objType);
               }
               else if (this.AddNewRecord > 0)
               {
                   // When blank rows are being added, the existing saved rows are rebuilt from the
                   // repeater instead of queried again, so unsaved edits kept by GetUIData and
                   // PreservedUIData survive. New rows are skipped here because AddNewRecords
                   // re-collects them. UIData entries are appended in the same order as the
                   // records.
                   ArrayList arrList = new ArrayList(0);
                   foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
                   {
                       if (!recControl.IsNewRecord)
                       {
                           recControl.DataSource = recControl.GetRecord();
                           recControl.GetUIData();
                           arrList.Add(recControl.DataSource);
                           this.UIData.Add(recControl.PreservedUIData());
                       }
                   }
                   Type objType = typeof(JobOpeningsRecord);
                   this.DataSource = (JobOpeningsRecord[])arrList.ToArray(objType);
               }
               else
               {
                   // Get the records from the database
                 this.DataSource = BaseJobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
               }
        
               // Add new empty records to the newly loaded data
               this.AddNewRecords();
        
               //  Uncheck all RecordSelection checkbox
               this.JobOpeningsToggleAll.Checked = false;
            }
            catch (Exception ex)
            {
                // The new exception carries the outer message joined with the inner one. Its inner
                // exception is ex.InnerException, not ex.
                string message = ex.Message;
                if (ex.InnerException != null)
                    message = message + " InnerException: " + ex.InnerException.Message;
                throw new Exception(message, ex.InnerException);
            }
        }   
        
        
        /// <summary>
        /// Binds the repeater rows from DataSource, rebuilds the filter dropdowns, keeps a selected
        /// row key in session, and reloads and binds the detail ApplicationsTableControl. The
        /// detail table is refreshed inside this method, so it always follows the master's current
        /// page.
        /// </summary>
        public override void DataBind()
        {
            // The base binding runs first. Returning early below then leaves only that binding
            // done.
            base.DataBind();
      
            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
            {
                // With no DataSource, nothing is bound and the detail table is not reloaded.
                return;
            }
      
            // Runs before the rows bind, passing the whole page of records for each foreign-key
            // column the grid shows.
            this.PreFetchForeignKeyValues();
            
            this.BindPaginationControls();
            
            // Iterate through the Rows property by index, as this avoids calling the create child control
            // again

            Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
            // No repeater means no row template is present, so the row, filter and detail steps
            // are all skipped.
            if (rep == null)
            {
                // There are no records, so don't do anything.
                return;
            }

            // Binding the repeater creates one item per record. The loop below then pairs item i
            // with DataSource[i].
            rep.DataSource = this.DataSource;
            rep.DataBind();

            int index = 0;
            foreach (RepeaterItem repItem in rep.Items)
            {

                JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");

                recControl.DataSource = this.DataSource[index];
                // UIData can be shorter than DataSource. Rows past its end get no preserved UI
                // data.
                if (this.UIData.Count > index)
                {
                    recControl.PreviousUIData = this.UIData[index];
                }
                recControl.DataBind();
                // Rows queued for deferred deletion stay hidden until SaveData removes them.
                recControl.Visible = !this.InDeletedRecordIds(recControl);

                index += 1;
            }
        
            
    
            // Setup the filter and search events.
            this.SetDepartmentIDFilter();
            // The Set*Label methods are empty hooks here. SetDepartmentIDFilter and
            // SetJobPositionFilter rebuild their lists and keep the current selection.
            this.SetDepartmentIDLabel();
            this.SetDepartmentIDLabel1();
            this.SetDescriptionLabel();
            this.SetExpirationDateLabel();
            this.SetJobPositionFilter();
            this.SetJobPositionLabel();
            this.SetJobPositionLabel1();
            this.SetOpenDateLabel();

            // Stays true unless the key stored in session matches a row on this page. When true,
            // the first row becomes the selection and the detail table is reset.
            bool shouldResetSelectedRecord = true; 
            if (rep.Items.Count > 0) 
            { 
                // Start of the code that aligns the detail table  below with the selected record.
                // This code will choose the row that has been previously selected and save the 
                // corresponding ID value to the Session. The ID value will be used to choose the   
                // record to display when the detail table gets populated with data. 
            
                // if there isn't any row that was previously selected, then we can chose the first row.
                JobOpeningsTableControlRow selRecordControl = (JobOpeningsTableControlRow)rep.Items[0].FindControl("JobOpeningsTableControlRow"); 
                // The key is the XML form of a KeyValue holding the row's ID0. A row without ID0
                // produces a key with no elements.
                string selectedRowId = (string)GetFromSession(this, "selectedRowID", null); 
                // check if the selected row is or is not in this page of the table we are on. 
                if (selectedRowId != null)
                { 
                    foreach (RepeaterItem repItem in rep.Items) 
                    { 
                        KeyValue newKey = new KeyValue(); 
                        JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                        if (recControl.GetRecord().ID0Specified == true)
                        { 
                            newKey.AddElement(((BaseColumn)(BaseJobOpeningsTable.ID0)).InternalName, recControl.GetRecord().ID0.ToString() ); 
                        }
                        // A match requires both string equality with this row's key and a stored
                        // value that parses back into a KeyValue.
                        if (selectedRowId == newKey.ToXmlString() && KeyValue.XmlToKey(selectedRowId) != null)
                        {
                            // if yes, we don't have to select any record by default. 
                            shouldResetSelectedRecord = false; 
                        } 
                    } 
                }
                // The first row becomes the selection. Its key is saved so the detail table can
                // read which record to show.
                if (shouldResetSelectedRecord)
                { 
                    // create a key that will store the table's key data.
                    KeyValue newKey = new KeyValue(); 
                    
                    if (selRecordControl.GetRecord().ID0Specified == true)
                    { 
                        newKey.AddElement(((BaseColumn)(BaseJobOpeningsTable.ID0)).InternalName, selRecordControl.GetRecord().ID0.ToString() ); 
                    } 
                    SaveToSession(this, "selectedRowID", newKey.ToXmlString()); 
                    selectedRowId = newKey.ToXmlString(); 
                }
                // align the detail table below with the selected record. 
                foreach (RepeaterItem repItem in rep.Items) 
                { 
                    // Rebuilds each row's key the same way as above. The first row whose key
                    // equals selectedRowId gets the highlighted button image, and the loop stops
                    // there.
                    KeyValue newKey = new KeyValue(); 
                    JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                    if (recControl.GetRecord().ID0Specified == true)
                    { 
                        newKey.AddElement(((BaseColumn)(BaseJobOpeningsTable.ID0)).InternalName, recControl.GetRecord().ID0.ToString() ); 
                    } 
                    if (selectedRowId == newKey.ToXmlString() || (newKey.Count == 0 && selectedRowId == null ))
                    { // Change the image 
                        recControl.JobOpeningsRowUpdatePanelsButton.ImageUrl = "../Images/icon_updatepanels2.gif"; 
                        break; 
                    } 
                } 
            } 
            else 
            { 
                // An empty page removes the stored selection, so the detail table does not keep
                // using a key from an earlier page.
                this.RemoveFromSession(this, "selectedRowID"); 
            }
            ApplicationsTableControl detailT1 = (ApplicationsTableControl)MiscUtils.FindControlRecursively(this.Page, "ApplicationsTableControl");
            // The detail table is reset when the selection was chosen by default or the page was
            // refreshed, so its own paging and filters start over for the new master row.
            if (shouldResetSelectedRecord || this.Page.IsPageRefresh)
                detailT1.ResetControl();
            // The detail table loads and binds straight away, after the master selection has been
            // saved to session.
            detailT1.LoadData();
            detailT1.DataBind();
            // Called last, once all rows are bound.
            this.SetFormulaControls();
        }
        
      
        public virtual void SetFormulaControls()
        {
          // Override in the derived class to set data on special formula columns.
        }

        public void PreFetchForeignKeyValues()
        {
            if (this.DataSource == null)
            {
                return;
            }

            // Called from DataBind before rows bind, once for each foreign-key column shown, with
            // the whole page of records.
            this.Page.PregetDfkaRecords(BaseJobOpeningsTable.DepartmentID, this.DataSource);
            this.Page.PregetDfkaRecords(BaseJobOpeningsTable.JobPosition, this.DataSource);
          
        }
      
        /// <summary>
        /// Called from PreRender on every request. The four download buttons write a file to
        /// Response, which cannot be delivered through a partial-page update, so each is registered
        /// as a full postback trigger.
        /// </summary>
        public virtual void RegisterPostback()
        {
            // By registering the control as a PostBackTrigger, the button click will force the UpdatePanel to update.
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton"));
            
            // By registering the control as a PostBackTrigger, the button click will force the UpdatePanel to update.
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton"));
            
            // By registering the control as a PostBackTrigger, the button click will force the UpdatePanel to update.
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton"));
            
            // By registering the control as a PostBackTrigger, the button click will force the UpdatePanel to update.
            this.Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton"));
            
        }

        

        /// <summary>
        /// Evaluates a formula against the given record with this control as the caller. A null
        /// result gives "". If a format is given, the result is formatted with
        /// BaseFormulaUtils.Format; otherwise ToString is used.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
          FormulaEvaluator evaluator = new FormulaEvaluator();
          evaluator.DataSource = dataSourceForEvaluate;
          evaluator.CallingControl = this;
          
          object objValue = evaluator.Evaluate(formula);
          if (objValue == null)
          {
            return "";
          }
      
          if (format != null)
          {
            return JobApplication.Data.BaseFormulaUtils.Format(objValue, format);
          }
          else
          {
            return objValue.ToString();
          }
        }
        /// <summary>
        /// Shorthand that passes no record and no format.
        /// </summary>
        public virtual string EvaluateFormula(string formula)
        {
          return this.EvaluateFormula(formula, null, null);
        }

        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
          return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }
        /// <summary>
        /// Clears both filter selections, restores the session sort order (or the default when none
        /// is stored), and goes back to page 0. It does not set DataChanged, so the caller decides
        /// when to reload.
        /// </summary>
        public virtual void ResetControl()
        {
            this.DepartmentIDFilter.ClearSelection();
            this.JobPositionFilter.ClearSelection();

            // The current order is reset before it is replaced. Any other holder of the old object
            // sees it emptied.
            this.CurrentSortOrder.Reset();
            if (this.InSession(this, "Order_By"))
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
        /// Enables the buttons and sets the pager text from PageIndex, TotalPages, PageSize and
        /// TotalRecords. LoadData must have run first so these values are current.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
            // Setup the pagination controls
    
            // Bind the buttons for JobOpeningsTableControl pagination.
            this.JobOpeningsPagination.FirstPage.Enabled = !(this.PageIndex == 0);
            // PageIndex 0 with TotalPages 1 disables all four buttons: First and Previous because
            // the index is 0, Next and Last because it is the final page.
            this.JobOpeningsPagination.LastPage.Enabled = !(this.PageIndex == this.TotalPages - 1);
            // With 0 pages, PageIndex 0 is not TotalPages - 1 (-1), so Last and Next are disabled
            // explicitly.
            if (this.TotalPages == 0)
                this.JobOpeningsPagination.LastPage.Enabled = false;
            this.JobOpeningsPagination.NextPage.Enabled = !(this.PageIndex == this.TotalPages - 1);          
            if (this.TotalPages == 0)
                this.JobOpeningsPagination.NextPage.Enabled = false;
            this.JobOpeningsPagination.PreviousPage.Enabled = !(this.PageIndex == 0);
            if (this.TotalPages > 0)
            {
                // The pager shows a one-based page number, so PageIndex 2 displays "3". With no
                // pages it shows "0".
                this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            }
            else
            {
                this.JobOpeningsPagination.CurrentPage.Text = "0";
            }
    
            this.JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();
            this.JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();
            this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
        }
        
        /// <summary>
        /// Deletes rows queued in DeletedRecordIds and saves every other visible row, all in one
        /// pass. Rows hidden but not queued are skipped. It then forces a full reload, marks all
        /// rows as existing, and clears the queue.
        /// </summary>
        public virtual void SaveData()
        {
    
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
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
    
            // Together these make PreRender reload from the database. ResetData also stops
            // AddNewRecords from carrying the just-saved rows as new ones.
            this.DataChanged = true;
            this.ResetData = true;
    
            foreach (JobOpeningsTableControlRow recCtl in this.GetRecordControls())
            {
                // Rows saved above are marked as existing, so AddToDeletedRecordIds and
                // AddNewRecords treat them as stored records from now on.
                recCtl.IsNewRecord = false;
            }
    
            this.DeletedRecordIds = null;
        }

        /// <summary>
        /// Returns the live sort object itself, not a copy, so later changes by the sort handlers
        /// show up in every clause that uses it.
        /// </summary>
        public virtual OrderBy CreateOrderBy()
        {
            return this.CurrentSortOrder;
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
        /// <summary>
        /// Adds one equality condition per selected filter, on the department or position ID. With
        /// no filter selected, the clause has no conditions and every record matches. The same
        /// clause drives the grid, the count and all four exports.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            // The shared table instance's InnerFilter is cleared first, so a filter left from an
            // earlier use does not narrow this query.
            JobOpeningsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
      
            // Check to see if a value is selected
            if (MiscUtils.IsValueSelected(this.DepartmentIDFilter))
            {
                // The dropdown's value is used, and GetSelectedValue is given the session value as
                // a second source.
                wc.iAND(BaseJobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.DepartmentIDFilter, (string)this.GetFromSession(this.DepartmentIDFilter)), false, false);
            }
      
            // Check to see if a value is selected
            if (MiscUtils.IsValueSelected(this.JobPositionFilter))
            {
                wc.iAND(BaseJobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.JobPositionFilter, (string)this.GetFromSession(this.JobPositionFilter)), false, false);
            }
            return (wc);
        }
        

        /// <summary>
        /// Builds the same filters without using this control's dropdowns. The values come from
        /// session keys built from the session id, the page path stored in Load, and the filter
        /// name. Results therefore depend on SaveControlsToSession_Ajax having run on an earlier
        /// load of this page.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch,string AutoTypeAheadWordSeparators)
        {
          JobOpeningsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();

          // The page path saved by SaveControlsToSession_Ajax becomes part of each session key
          // below.
          string appRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
        
          // Check that a value is Selected
          string searchStr_DepartmentIDFilter = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "DepartmentIDFilter_Ajax"];
          if (MiscUtils.IsValueSelected(searchStr_DepartmentIDFilter))
            wc.iAND(BaseJobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, searchStr_DepartmentIDFilter, false, false);
        
          // Check that a value is Selected
          string searchStr_JobPositionFilter = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "JobPositionFilter_Ajax"];
          if (MiscUtils.IsValueSelected(searchStr_JobPositionFilter))
            wc.iAND(BaseJobOpeningsTable.JobPosition, BaseFilter.ComparisonOperator.EqualsTo, searchStr_JobPositionFilter, false, false);
        
          return (wc);
        }
        
        /// <summary>
        /// Builds the text shown for one type-ahead suggestion. It finds prefixText in resultItem,
        /// cuts a window of about columnLength characters around it, marks cut ends with "...", and
        /// keeps only the line holding the match. The result is added in quotes to resultList
        /// unless already present, and the method returns true only when it added something.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem,
        int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch,
        string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
          // Case-insensitive position of the prefix in the current culture, or -1 when absent.
          int startIndexForFormat = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
          string formattedItem=null;
          bool matchFound = false;
          bool validResultItem = false;
          // if the found string is not beginning of string, then select the right index from where to start the TypeAheadSearchText
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && startIndexForFormat != 0)
          {
            // AutoTypeAheadWordSeparators is put into the pattern unescaped, so it acts as a regex
            // fragment placed before the escaped prefix. The match index therefore points at the
            // separator, not at the prefix.
            Regex wordsStartingWithSearchStringRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (wordsStartingWithSearchStringRegex.IsMatch(resultItem))
            {
              startIndexForFormat = wordsStartingWithSearchStringRegex.Match(resultItem).Index;
              matchFound = true;
            }
            // When the character at that index is not a space, the search is widened with \S* so
            // the index moves back to the start of the run of non-space characters before the
            // separator.
            if(resultItem[startIndexForFormat].ToString() != (" "))
            {
              Regex wordsContainingSearchStringRegex = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (wordsContainingSearchStringRegex.IsMatch(resultItem))
              {
                startIndexForFormat = wordsContainingSearchStringRegex.Match(resultItem).Index;
                matchFound = true;
              }
            }
          }
          // A suggestion is made only when the prefix starts the item, a word-start match was
          // found, or the mode is "anywhereinstring". Otherwise the method returns false without
          // touching resultList.
          if (startIndexForFormat == 0 || matchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
          {
            if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
            {
              // In "anywhereinstring" mode this moves the start back to the beginning of the word
              // holding the match.
              Regex matchedBeginningRegex = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
              if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && matchedBeginningRegex.IsMatch(resultItem))
              {
                startIndexForFormat = matchedBeginningRegex.Match(resultItem).Index;
                matchFound = true;
              }
              // If the text from the start index fits in columnLength, it is kept whole. For
              // example, length 40, start 25 and columnLength 20 leave 15 characters, giving "..."
              // + Substring(25, 15).
              if (resultItem.Length - startIndexForFormat <= columnLength)
              {
                if (startIndexForFormat == 0)
                {
                  formattedItem = resultItem;
                }
                else
                {
                  formattedItem = "..." + resultItem.Substring(startIndexForFormat, resultItem.Length - startIndexForFormat);
                }
              }
              else
              {
                // Truncated forms keep the total at columnLength. With columnLength 20, the result
                // is 17 characters plus "...", or "..." plus 14 characters plus "...".
                if (startIndexForFormat == 0)
                {
                  formattedItem = resultItem.Substring(startIndexForFormat, columnLength - 3) + "...";
                }
                else
                {
                  formattedItem = "..." + resultItem.Substring(startIndexForFormat, columnLength - 6) + "...";
                }
              }
            }
            else if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
            {
              // Centres the window on the match. For length 100, columnLength 20 and start 50,
              // half is 10, giving "..." + Substring(40, 20) + "...".
              int halfColumnLength = columnLength / 2;
              if (resultItem.Length <= columnLength)
              {
                formattedItem = resultItem;
              }
              else if (startIndexForFormat + prefixText.Length == columnLength)
              {
                // When the match ends exactly at columnLength, the first columnLength characters
                // already contain it.
                formattedItem = resultItem.Substring(0, columnLength) + "...";
              }
              else if (resultItem.Length - startIndexForFormat < halfColumnLength)
              {
                // When fewer than half a column of characters follow the match start, the last
                // columnLength characters are shown.
                formattedItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength); 
              }
              else if (startIndexForFormat <= halfColumnLength)
              {
                // When the match starts within the first half column, the window starts at 0.
                formattedItem = resultItem.Substring(0, columnLength) + "...";
              }
              else
              {
                formattedItem = "..." + resultItem.Substring(startIndexForFormat - halfColumnLength, columnLength) + "...";
              }
            }
            else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
            {
              // Moves the end to the first whitespace after the match, or to the end of the
              // item, then keeps the text up to there, trimmed from the left to fit. Example: end
              // 30, columnLength 20, not at the item's end gives "..." + Substring(16, 14) +
              // "...".
              Regex spaceRegex = new Regex(@"\s", RegexOptions.IgnoreCase);
              // When the prefix is not found from the start index onward, the match end falls back
              // to one character past the start index.
              int matchEnd = resultItem.IndexOf(prefixText, Math.Max(startIndexForFormat, 0), StringComparison.CurrentCultureIgnoreCase);
              matchEnd = (matchEnd < 0) ? startIndexForFormat + 1 : matchEnd + prefixText.Length;
              if (spaceRegex.IsMatch(resultItem, matchEnd))
              {
                startIndexForFormat = spaceRegex.Match(resultItem,matchEnd).Index;
              }
              else
              {
                startIndexForFormat = resultItem.Length;
              }
              // Keeps the cut point no further than the end of the item before Substring uses it.
              if (startIndexForFormat > resultItem.Length)
              {
                startIndexForFormat = resultItem.Length;
              }
              if (startIndexForFormat <= columnLength)
              {
                if (startIndexForFormat == resultItem.Length)
                {
                  formattedItem = resultItem.Substring(0, startIndexForFormat);
                }
                else
                {
                  formattedItem = resultItem.Substring(0, startIndexForFormat) + "...";
                }
              }
              else
              {
                if (startIndexForFormat == resultItem.Length)
                {
                  formattedItem = "..." + resultItem.Substring(startIndexForFormat - (columnLength - 3), columnLength - 3);
                }
                else
                {
                  formattedItem = "..." + resultItem.Substring(startIndexForFormat - (columnLength - 6), columnLength - 6) + "...";
                }
              }
            }
            // Position of the prefix inside the shortened text. The two newline steps below are
            // measured from here.
            int formattedIndex = formattedItem.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);

            Regex newLineRegex = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
            int m = -1;
            // A newline after the match ends the suggestion there. A trailing "..." is put back if
            // the text had one.
            if(newLineRegex.IsMatch(formattedItem, formattedIndex))
            {
              m = newLineRegex.Match(formattedItem, formattedIndex).Index;
            }
            if (m > -1)
            {
              if (formattedItem.EndsWith("..."))
              {
                formattedItem = formattedItem.Substring(0, m) + "...";
              }
              else
              {
                formattedItem = formattedItem.Substring(0, m);
              }
            }
            
            // Searching right to left from the match finds the last newline before it. The text up
            // to and including that newline is dropped, and a leading "..." is kept, so only the
            // line containing the match remains.
            Regex newLineRegexBackwards = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            int startingIndex = -1;
            if(newLineRegexBackwards.IsMatch(formattedItem, formattedIndex))
            {
              startingIndex = newLineRegexBackwards.Match(formattedItem, formattedIndex).Index;
            }
            if (startingIndex > -1)
            {
              if (formattedItem.StartsWith("..."))
              {
                formattedItem = "..." + formattedItem.Substring(startingIndex + newLineRegexBackwards.Match(formattedItem, formattedIndex).Length);
              }
              else
              {
                formattedItem = formattedItem.Substring(startingIndex + newLineRegexBackwards.Match(formattedItem, formattedIndex).Length);
              }
            }
      
            if (formattedItem != null)
            {
              // Duplicates are checked in their quoted form. A repeated suggestion is not added
              // and the method returns false.
              if (!resultList.Contains("\"" + formattedItem + "\""))
              {
                resultList.Add("\"" + formattedItem + "\"");
                validResultItem = true;
              }
            }
          }
          return validResultItem;
        }
        protected virtual void GetPageSize()
        {
          // Get the PageSize

          if (this.JobOpeningsPagination.PageSize.Text.Length > 0)
          {
          }
        }
        
        /// <summary>
        /// Puts new rows at the front of DataSource and UIData. Unsaved new rows still visible in
        /// the grid are carried over unless ResetData is set, and AddNewRecord blank records go in
        /// front of those. For example, two carried rows plus AddNewRecord 1 give [blank, new1,
        /// new2, page records...].
        /// </summary>
        protected virtual void AddNewRecords()
        {

            ArrayList newRecordList = new ArrayList();

            // This ArrayList is used to keep track of the new records that are created in order to preserve their state.
            List<Hashtable> newUIData = new List<Hashtable>();

            // Only do this if not resetting the data
            if (!this.ResetData)
            {
              // Iterate through the Rows collection finding the NEW records.
              Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
              // Without a repeater the method returns here, so no blank rows are added on this
              // call and AddNewRecord keeps its value.
              if (rep == null)
              {
                  return;
              }
              foreach (RepeaterItem repItem in rep.Items)
              {
                
                
                  // Only visible rows still marked as new are carried over. Hidden ones, such as
                  // rows removed by deferred deletion, are dropped.
                  JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                  // If this is an empty 'new' record, then create a corresponding record
                  if (recControl.Visible && recControl.IsNewRecord)
                  {
                      // The record is rebuilt from the row's text controls. Empty fields are not
                      // parsed and keep the new record's defaults.
                      JobOpeningsRecord rec = new JobOpeningsRecord();
        
                      if (recControl.DepartmentID.Text != "") {
                        rec.Parse(recControl.DepartmentID.Text, BaseJobOpeningsTable.DepartmentID);
                      }
                      if (recControl.Description.Text != "") {
                        rec.Parse(recControl.Description.Text, BaseJobOpeningsTable.Description);
                      }
                      if (recControl.ExpirationDate.Text != "") {
                        rec.Parse(recControl.ExpirationDate.Text, BaseJobOpeningsTable.ExpirationDate);
                      }
                      if (recControl.JobPosition.Text != "") {
                        rec.Parse(recControl.JobPosition.Text, BaseJobOpeningsTable.JobPosition);
                      }
                      if (recControl.OpenDate.Text != "") {
                        rec.Parse(recControl.OpenDate.Text, BaseJobOpeningsTable.OpenDate);
                      }
                      // The row's preserved UI data is stored at the same position as its record,
                      // so DataBind can restore it.
                      newUIData.Add(recControl.PreservedUIData());
                      newRecordList.Add(rec);
                  }
              }
            }

            // Add any new record to the list.
            for (int count = 1; count <= this.AddNewRecord; count++)
            {
                // Each blank is inserted at index 0, which puts all blanks ahead of the
                // carried-over rows.
                newRecordList.Insert(0, new JobOpeningsRecord());
                newUIData.Insert(0, new Hashtable());
            }
            // Reset so the next load does not add the same blanks again.
            this.AddNewRecord = 0;
    
            // Finally , add any new records to the DataSource.
            if (newRecordList.Count > 0)
            {
                // Convert the DataSource to an ArrayList so that we can use its convenient methods.
                ArrayList dataSource = new ArrayList(this.DataSource);
                // LoadData sets DataSource before calling this method, so the array passed here is
                // already set.
                dataSource.InsertRange(0, newRecordList);
        
                // Convert the ArrayList back to the DataSource
                Type objType = typeof(JobOpeningsRecord);
                this.DataSource = (JobOpeningsRecord[])dataSource.ToArray(objType);
    
                // Inserting at the same front positions keeps UIData in step with DataSource index
                // by index.
                if (newUIData.Count > 0)
                    this.UIData.InsertRange(0, newUIData);
            }
        }

        /// <summary>
        /// Queues a row for deletion at the next SaveData. New rows are ignored because they have
        /// no stored record. Appending builds "[5]", then "[5],[9]"; a null list acts as empty when
        /// concatenated.
        /// </summary>
        public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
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
        /// Checks for the bracketed id anywhere in the list. An empty or null list means no row is
        /// queued.
        /// </summary>
        protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
        {
            if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            {
                return false;
            }

            return(this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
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
        /// The Set*Label methods are empty hooks that DataBind calls on every bind, in case header
        /// text needs to be set.
        /// </summary>
        public virtual void SetDepartmentIDLabel()
        {
        }

        public virtual void SetDepartmentIDLabel1()
        {
        }

        public virtual void SetDescriptionLabel()
        {
        }

        public virtual void SetExpirationDateLabel()
        {
        }

        public virtual void SetJobPositionLabel()
        {
        }

        public virtual void SetJobPositionLabel1()
        {
        }

        public virtual void SetOpenDateLabel()
        {
        }
  
        public virtual void SetDepartmentIDFilter()
        {
      
            // Rebuilds the list while keeping the current choice, and reads at most 500
            // departments.
            this.PopulateDepartmentIDFilter(MiscUtils.GetSelectedValue(this.DepartmentIDFilter, (string)GetFromSession(this.DepartmentIDFilter)), 500);
        }
      
        public virtual void SetJobPositionFilter()
        {
      
            this.PopulateJobPositionFilter(MiscUtils.GetSelectedValue(this.JobPositionFilter, (string)GetFromSession(this.JobPositionFilter)), 500);
        }
      
        /// <summary>
        /// Clears the list, adds an "All" item with value "--ANY--", then reads departments ordered
        /// by Name and adds one item per record that has an ID. The ID is the value and the
        /// formatted Name is the text, with the ID used when the Name is blank. Finally the given
        /// value is reselected.
        /// </summary>
        protected virtual void PopulateDepartmentIDFilter(string selectedValue, int maxItems)
        {
          this.DepartmentIDFilter.Items.Clear();
          WhereClause wc = CreateWhereClause_DepartmentIDFilter();
          // Each rebuild starts from a new sort on Name ascending, independent of the grid's own
          // sort order.
          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(JobApplication.Business.BaseDepartmentsTable.Name, OrderByItem.OrderDir.Asc);
          this.DepartmentIDFilter.Items.Insert(0, new ListItem(this.Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
          string otherValue = this.Page.GetResourceValue("Txt:Other", "JobApplication");
          JobApplication.Business.DepartmentsRecord[] itemValues = null; 
          if (wc.RunQuery)
          {
            int itemCount = 0;
            int pIndex = 0;
            do
            {
              // Records are fetched in pages of maxItems. The loop stops after a short page or
              // once maxItems items have been counted; for example, 1200 departments with maxItems
              // 500 stop after the first page of 500.
              itemValues = BaseDepartmentsTable.GetRecords(wc, orderBy, pIndex, maxItems);
              foreach (JobApplication.Business.DepartmentsRecord itemValue in itemValues)
              {
                // Create the item and add to the list.
                string value = null;
                string format = null;
                if (itemValue.ID0Specified)
                {
                  value = itemValue.ID0.ToString();
                  format = itemValue.Format(BaseDepartmentsTable.Name);
                  if (format == null || format.Trim() == "")
                    format = value;
                  ListItem newItem = new ListItem(format, value);
                  if (itemCount < maxItems)
                  {
                    // ListItem equality compares both text and value, so only exact duplicates are
                    // skipped.
                    if (!this.DepartmentIDFilter.Items.Contains(newItem))
                    {
                      this.DepartmentIDFilter.Items.Add(newItem);
                    }
                  }
                  itemCount++;
                }
              }
              pIndex++;
            } while ((itemValues.Length == maxItems) && (itemCount < maxItems));
          }
          // Restores the earlier selection after the rebuild, since clearing the items removed it.
          MiscUtils.SetSelectedValue(this.DepartmentIDFilter, selectedValue);
        }

        /// <summary>
        /// Works like PopulateDepartmentIDFilter, but for positions ordered by Title.
        /// </summary>
        protected virtual void PopulateJobPositionFilter(string selectedValue, int maxItems)
        {
          this.JobPositionFilter.Items.Clear();
          WhereClause wc = CreateWhereClause_JobPositionFilter();
          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(JobApplication.Business.BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
          this.JobPositionFilter.Items.Insert(0, new ListItem(this.Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
          string otherValue = this.Page.GetResourceValue("Txt:Other", "JobApplication");
          JobApplication.Business.PositionsRecord[] itemValues = null; 
          if (wc.RunQuery)
          {
            int itemCount = 0;
            int pIndex = 0;
            do
            {
              itemValues = BasePositionsTable.GetRecords(wc, orderBy, pIndex, maxItems);
              foreach (JobApplication.Business.PositionsRecord itemValue in itemValues)
              {
                // Create the item and add to the list.
                string value = null;
                string format = null;
                if (itemValue.ID0Specified)
                {
                  value = itemValue.ID0.ToString();
                  format = itemValue.Format(BasePositionsTable.Title);
                  if (format == null || format.Trim() == "")
                    format = value;
                  ListItem newItem = new ListItem(format, value);
                  if (itemCount < maxItems)
                  {
                    if (!this.JobPositionFilter.Items.Contains(newItem))
                    {
                      this.JobPositionFilter.Items.Add(newItem);
                    }
                  }
                  itemCount++;
                }
              }
              pIndex++;
            } while ((itemValues.Length == maxItems) && (itemCount < maxItems));
          }
          MiscUtils.SetSelectedValue(this.JobPositionFilter, selectedValue);
        }
      
        /// <summary>
        /// An empty clause here means every department is offered. Overriding it narrows the
        /// dropdown's choices.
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

        /// <summary>
        /// Runs after all postback events. Inside a transaction it registers the download triggers,
        /// then reloads and rebinds only when no error was flagged and something changed, a reset
        /// was asked for, or the page was refreshed. Otherwise the rows keep the state rebuilt from
        /// view state.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();
        
                this.RegisterPostback();
        
        
                // A handler that set ErrorOnPage blocks the reload, so the user's entries stay on
                // screen together with the alert.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
  
            }
            catch (Exception ex)
            {
                // Errors during reload are shown as a browser alert rather than thrown, and
                // EndTransaction still runs.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        
      
        /// <summary>
        /// Writes the filters, sort XML, paging and deletion queue to session. Init reads the
        /// filters back only on a first request, but reads the sort and paging on every request.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            // Call the base class' method first.

            base.SaveControlsToSession();
            
            this.SaveToSession(this.DepartmentIDFilter, this.DepartmentIDFilter.SelectedValue);
            this.SaveToSession(this.JobPositionFilter, this.JobPositionFilter.SelectedValue);
            if (this.CurrentSortOrder != null)
            {
                // A null sort order is not written. Init then falls back to the default order on
                // the next visit.
                this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            }
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
        
        /// <summary>
        /// Stores values that the four-argument CreateWhereClause reads later. The page path is
        /// stored under a plain session key so those readers can rebuild the filter keys.
        /// </summary>
        protected void SaveControlsToSession_Ajax()
        {
            // To supported cases if Ajax is disabled
            this.SaveToSession("DepartmentIDFilter_Ajax", this.DepartmentIDFilter.SelectedValue);

            this.SaveToSession("JobPositionFilter_Ajax", this.JobPositionFilter.SelectedValue);
            System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the same keys that SaveControlsToSession writes, so values restored once in Init
        /// are not applied again.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            // Call the base class' method first.
            base.ClearControlsFromSession();
    
            this.RemoveFromSession(this.DepartmentIDFilter);
            this.RemoveFromSession(this.JobPositionFilter);
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");
            this.RemoveFromSession(this, "DeletedRecordIds");            
        }
  
        /// <summary>
        /// Runs after Init on postbacks, so the view-state sort, paging and deletion queue replace
        /// what Init restored from session.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // The sort is stored as XML under a key specific to this control. A missing or empty
            // value gives the default order.
            string orderByStr = (string)ViewState["JobOpeningsTableControl_OrderBy"];
            if (orderByStr != null && orderByStr.Length > 0)
            {
                this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            }
            else
            {
                this.CurrentSortOrder = new OrderBy(true, true);
            }

            // Paging values are stored as ints by SaveViewState and are only applied when present.
            if (ViewState["Page_Index"] != null)
                this.PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
                this.PageSize = (int)ViewState["Page_Size"];

            // Restores the queue of rows awaiting deferred deletion, so hidden rows stay hidden
            // across postbacks until SaveData.
            this.DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
        }

        /// <summary>
        /// The values are written before the base call, so they are part of the view state it
        /// returns.
        /// </summary>
        protected override object SaveViewState()
        {
            if (this.CurrentSortOrder != null)
            {
                ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
            }
            ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

          return (base.SaveViewState());
        }

        // Generate the event handling functions for pagination events.
        
        public virtual void JobOpeningsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Paging handlers only change state and set DataChanged. The actual page is
                // fetched in PreRender's LoadData, which also clamps the index.
                this.PageIndex = 0;
                this.DataChanged = true;
            }
            catch (Exception __ex)
            {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
        }
        
        public virtual void JobOpeningsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // LoadData moves to the last page while this flag is set, whatever PageIndex
                // holds.
                this.DisplayLastPage = true;
                this.DataChanged = true;
            }
            catch (Exception __ex)
            {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
        }
        
        public virtual void JobOpeningsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // There is no upper check here. LoadData clamps an index past the end, so index 2
                // of 3 pages becomes 3 and then goes back to 2.
                this.PageIndex += 1;
                this.DataChanged = true;
            }
            catch (Exception __ex)
            {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
        }
        
        public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
            try
            {
                this.DataChanged = true;
            
                // Non-numeric text makes Convert.ToInt32 throw. The catch flags the error, which
                // stops the reload in PreRender.
                this.PageSize = System.Convert.ToInt32(this.JobOpeningsPagination.PageSize.Text);
                // The pager shows one-based pages, so a typed "3" becomes PageIndex 2.
                this.PageIndex = System.Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
            }
            catch (Exception __ex)
            {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
        }
        
        public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // The index never goes below 0 here, and no reload is asked for when already on
                // the first page.
                if (this.PageIndex > 0) { 
                    this.PageIndex -= 1;
                    this.DataChanged = true;
                }
            }
            catch (Exception __ex)
            {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
        }
        
        // Generate the event handling functions for sorting events.
        
        public virtual void DepartmentIDLabel1_Click(object sender, EventArgs args)
        {
            // Sort header rule: clicking a column not in the current order replaces the whole
            // order with that column ascending, and clicking it again reverses its direction. For
            // example, OpenDate clicked twice sorts ascending, then descending.
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseJobOpeningsTable.DepartmentID);
            if (sd == null)
            {
                  this.CurrentSortOrder.Reset();
                  this.CurrentSortOrder.Add(JobApplication.Business.BaseJobOpeningsTable.DepartmentID, OrderByItem.OrderDir.Asc);
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;

        }
        
        public virtual void ExpirationDateLabel_Click(object sender, EventArgs args)
        {
            // Follows the same rule as DepartmentIDLabel1_Click for ExpirationDate.
            // JobPositionLabel1_Click and OpenDateLabel_Click below do the same for their columns.
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate);
            if (sd == null)
            {
                  this.CurrentSortOrder.Reset();
                  this.CurrentSortOrder.Add(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;

        }
        
        public virtual void JobPositionLabel1_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseJobOpeningsTable.JobPosition);
            if (sd == null)
            {
                  this.CurrentSortOrder.Reset();
                  this.CurrentSortOrder.Add(JobApplication.Business.BaseJobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;

        }
        
        public virtual void OpenDateLabel_Click(object sender, EventArgs args)
        {
            OrderByItem sd = this.CurrentSortOrder.Find(JobApplication.Business.BaseJobOpeningsTable.OpenDate);
            if (sd == null)
            {
                  this.CurrentSortOrder.Reset();
                  this.CurrentSortOrder.Add(JobApplication.Business.BaseJobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
            }
            else
            {
              sd.Reverse();
            }

            this.DataChanged = true;

        }
        
        // Generate the event handling functions for button events.
        
        public virtual void JobOpeningsDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            // Deletes the checked rows at once rather than queuing them. The transaction is
            // committed on success and rolled back with an alert on failure.
            try
            {
                DbUtils.StartTransaction();

                // A page refresh resubmits the same postback, so skipping the deletion stops a
                // browser refresh from deleting again.
                if (!this.Page.IsPageRefresh)
                {
                    this.DeleteSelectedRecords(false);
                }
        
                this.Page.CommitTransaction(sender);
            }
            catch (Exception __ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        public virtual void JobOpeningsExportCSVButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Each export covers every record matching the current filters and sort, not just
                // the page on screen.
                DbUtils.StartTransaction();

                WhereClause wc = this.CreateWhereClause();

                OrderBy orderBy = this.CreateOrderBy();


                // The array order sets the CSV column order.
                BaseColumn[] fields = new BaseColumn[] { 
                  BaseJobOpeningsTable.JobPosition,
                  BaseJobOpeningsTable.OpenDate,
                  BaseJobOpeningsTable.ExpirationDate,
                  BaseJobOpeningsTable.Description,
                  BaseJobOpeningsTable.DepartmentID };
                ExportDataToCSV export = new ExportDataToCSV(JobOpeningsTable.Instance, wc, orderBy, fields);
                export.Export(this.Page.Response);
        
                this.Page.CommitTransaction(sender);
            }
            catch (Exception __ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        public virtual void JobOpeningsExportExcelButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();

                // The second argument of each ExcelColumn is the display format for that column;
                // the two date columns use "Short Date".
                ExportDataToExcel export = new ExportDataToExcel(JobOpeningsTable.Instance, wc, orderBy);
                export.AddColumn(new ExcelColumn(JobApplication.Business.BaseJobOpeningsTable.JobPosition, "Default"));
                export.AddColumn(new ExcelColumn(JobApplication.Business.BaseJobOpeningsTable.OpenDate, "Short Date"));
                export.AddColumn(new ExcelColumn(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate, "Short Date"));
                export.AddColumn(new ExcelColumn(JobApplication.Business.BaseJobOpeningsTable.Description, "Default"));
                export.AddColumn(new ExcelColumn(JobApplication.Business.BaseJobOpeningsTable.DepartmentID, "Default"));
                export.Export(this.Page.Response);
        
                this.Page.CommitTransaction(sender);
            }
            catch (Exception __ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        public virtual void JobOpeningsImportButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();
        
                this.Page.CommitTransaction(sender);
            }
            catch (Exception __ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        public virtual void JobOpeningsPDFButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                // Builds a PDF of all matching records from a report layout file next to the page.
                // Each column gets a header, a placeholder and a width; the widths are 28, 20, 20,
                // 30 and 30.
                PDFReport p = new PDFReport();
                p.SpecificReportFileName = this.Page.Server.MapPath("ShowJobOpeningsDetailTableBelow.JobOpeningsPDFButton.report");
                p.Title = "JobOpenings";
        
                // Table-level (control-level) report controls
                p.AddColumn(JobApplication.Business.BaseJobOpeningsTable.JobPosition.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobPosition}", ReportTools.Shared.ReportEnum.Align.Left, 28f);
                p.AddColumn(JobApplication.Business.BaseJobOpeningsTable.OpenDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${OpenDate}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
                p.AddColumn(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ExpirationDate}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
                p.AddColumn(JobApplication.Business.BaseJobOpeningsTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Description}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
                p.AddColumn(JobApplication.Business.BaseJobOpeningsTable.DepartmentID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DepartmentID}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
                // Records are read in chunks of 5000. For example, 12000 matches take three reads
                // of 5000, 5000 and 2000.
                int pageSize = 5000;
                int recordNumber = 0;
                p.Page = this.Page.GetResourceValue("Txt:Page", "JobApplication");
                p.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
                JobApplication.Business.BaseJobOpeningsTable.GetColumnList();
                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();
                int pIndex = 0;
                int recordCount = JobApplication.Business.BaseJobOpeningsTable.GetRecordCount(wc);
                JobApplication.Business.JobOpeningsRecord[] itemValues;
                do
                {
                    itemValues = JobApplication.Business.BaseJobOpeningsTable.GetRecords(wc, orderBy, pIndex, pageSize);
                    // Nothing is written when a chunk is empty or RunQuery is false. In both cases
                    // the loop condition also ends the loop.
                    if (itemValues != null && itemValues.Length > 0 && wc.RunQuery)
                    {
                        foreach (JobApplication.Business.JobOpeningsRecord itemValue in itemValues)
                        {
                            p.AddData("${JobPosition}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.JobPosition), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            p.AddData("${OpenDate}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.OpenDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            p.AddData("${ExpirationDate}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            p.AddData("${Description}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            p.AddData("${DepartmentID}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.DepartmentID), ReportTools.Shared.ReportEnum.Align.Left);
                            p.WriteRow();
                        }
                        pIndex++;
                        recordNumber += itemValues.Length;
                    }
                } while (itemValues != null && itemValues.Length > 0 && (recordNumber < recordCount && wc.RunQuery));
                
                // The report must be closed before its bytes are read. They are sent as an
                // attachment named from the title plus ".pdf".
                p.Close();
                NetUtils.WriteResponseBinaryAttachment(this.Page.Response, p.Title + ".pdf", p.ReportInByteArray, 0, true);
        
        
                this.Page.CommitTransaction(sender);
            }
            catch (Exception __ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        public virtual void JobOpeningsRefreshButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Marks the detail table for reset and drops its queued deletions, both in session
                // and in memory. PreRender reloads it.
                ApplicationsTableControl detailT1 = (ApplicationsTableControl)this.Page.FindControlRecursively("ApplicationsTableControl");
                detailT1.ResetData = true;
                detailT1.RemoveFromSession(detailT1, "DeletedRecordIds");
                detailT1.DeletedRecordIds = null;
                // The master grid is found by id on the page and gets the same reset, which also
                // discards any rows queued for deferred deletion.
                JobOpeningsTableControl masterT1 = (JobOpeningsTableControl)this.Page.FindControlRecursively("JobOpeningsTableControl");
                masterT1.ResetData = true;
                masterT1.RemoveFromSession(masterT1, "DeletedRecordIds");
                masterT1.DeletedRecordIds = null;
            }
            catch (Exception __ex)
            {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
        }
        
        public virtual void JobOpeningsResetButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Unlike ResetControl, this keeps PageIndex and sets DataChanged. LoadData then
                // clamps the index against the unfiltered page count.
                this.DepartmentIDFilter.ClearSelection();
                this.JobPositionFilter.ClearSelection();
        
                this.CurrentSortOrder.Reset();
                if (this.InSession(this, "Order_By"))
                {
                    this.CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
                }
                else
                {
                    this.CurrentSortOrder = new OrderBy(true, true);
                }
        
                this.DataChanged = true;

            }
            catch (Exception __ex)
            {
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
        }
        
        public virtual void JobOpeningsWordButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                // Follows the same steps as the PDF export, but fills a Word report, calls save
                // before reading the bytes, and names the file with ".doc".
                WordReport w = new WordReport();
                w.SpecificReportFileName = this.Page.Server.MapPath("ShowJobOpeningsDetailTableBelow.JobOpeningsWordButton.word");
                w.Title = "JobOpenings";
        
                // Table-level (control-level) report controls
                w.AddColumn(JobApplication.Business.BaseJobOpeningsTable.JobPosition.Name, ReportTools.Shared.ReportEnum.Align.Left, "${JobPosition}", ReportTools.Shared.ReportEnum.Align.Left, 28f);
                w.AddColumn(JobApplication.Business.BaseJobOpeningsTable.OpenDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${OpenDate}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
                w.AddColumn(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ExpirationDate}", ReportTools.Shared.ReportEnum.Align.Left, 20f);
                w.AddColumn(JobApplication.Business.BaseJobOpeningsTable.Description.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Description}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
                w.AddColumn(JobApplication.Business.BaseJobOpeningsTable.DepartmentID.Name, ReportTools.Shared.ReportEnum.Align.Left, "${DepartmentID}", ReportTools.Shared.ReportEnum.Align.Left, 30f);
                WhereClause wc = this.CreateWhereClause();
                OrderBy orderBy = this.CreateOrderBy();
                int pageSize = 5000;
                int pIndex = 0;
                int recordNumber = 0;
                int recordCount = JobApplication.Business.BaseJobOpeningsTable.GetRecordCount(wc);
                w.Page = this.Page.GetResourceValue("Txt:Page", "JobApplication");
                w.ApplicationPath = this.Page.MapPath(this.Page.Request.ApplicationPath);
                JobApplication.Business.BaseJobOpeningsTable.GetColumnList();
                JobApplication.Business.JobOpeningsRecord[] itemValues;
                do
                {
                    itemValues = JobApplication.Business.BaseJobOpeningsTable.GetRecords(wc, orderBy, pIndex, pageSize);
                    if (itemValues != null && itemValues.Length > 0 && wc.RunQuery)
                    {
                        foreach (JobApplication.Business.JobOpeningsRecord itemValue in itemValues)
                        {
                            w.AddData("${JobPosition}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.JobPosition), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            w.AddData("${OpenDate}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.OpenDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            w.AddData("${ExpirationDate}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.ExpirationDate), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            w.AddData("${Description}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.Description), ReportTools.Shared.ReportEnum.Align.Left, 100);
                            w.AddData("${DepartmentID}", itemValue.Format(JobApplication.Business.BaseJobOpeningsTable.DepartmentID), ReportTools.Shared.ReportEnum.Align.Left);
                            w.WriteRow();
                        }
                        pIndex++;
                        recordNumber += itemValues.Length;
                    }
                } while (itemValues != null && itemValues.Length > 0 && (recordNumber < recordCount && wc.RunQuery));
                w.save();
                NetUtils.WriteResponseBinaryAttachment(this.Page.Response, w.Title + ".doc", w.ReportInByteArray, 0, true);
        
                this.Page.CommitTransaction(sender);
            }
            catch (Exception __ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", __ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
  
        // Generate the event handling functions for filter and search events.

        protected virtual void DepartmentIDFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
          // The new selection is applied when PreRender's LoadData calls CreateWhereClause.
          this.DataChanged = true;
      
        }

        protected virtual void JobPositionFilter_SelectedIndexChanged(object sender, EventArgs args)
        {
          this.DataChanged = true;
      
        }

        /// <summary>
        /// Holds one hashtable of preserved row UI state per record, matching DataSource by index.
        /// AddNewRecords and LoadData fill it, and DataBind passes each entry to its row.
        /// </summary>
        private List<Hashtable> _UIData = new List<Hashtable>();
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
                // TotalPages is only recomputed when PageSize is positive, otherwise it keeps its
                // old value. For example, 21 records at size 10 give Ceiling(2.1) = 3, and 0
                // records give 0 pages.
                if (this.PageSize > 0)
                    this.TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(this.PageSize)));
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

        // JobOpeningsRecord implementation

        public JobApplication.Business.JobOpeningsRecord[] DataSource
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
        /// Each accessor searches the control tree by id on every use, so a control missing from
        /// the markup yields null.
        /// </summary>
        public System.Web.UI.WebControls.DropDownList DepartmentIDFilter
        {
            get
            {
                return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "DepartmentIDFilter")));
            }
        }

        public System.Web.UI.WebControls.Literal DepartmentIDLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DepartmentIDLabel")));
            }
        }

        public System.Web.UI.WebControls.LinkButton DepartmentIDLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "DepartmentIDLabel1")));
            }
        }

        public System.Web.UI.WebControls.Literal DescriptionLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "DescriptionLabel")));
            }
        }

        public System.Web.UI.WebControls.LinkButton ExpirationDateLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "ExpirationDateLabel")));
            }
        }

        public System.Web.UI.WebControls.ImageButton JobOpeningsDeleteButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton")));
            }
        }

        public System.Web.UI.WebControls.ImageButton JobOpeningsExportCSVButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsExportCSVButton")));
            }
        }

        public System.Web.UI.WebControls.ImageButton JobOpeningsExportExcelButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsExportExcelButton")));
            }
        }

        public System.Web.UI.WebControls.ImageButton JobOpeningsImportButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsImportButton")));
            }
        }

        /// <summary>
        /// The pager is reached through the IPagination interface, which provides its buttons and
        /// text fields.
        /// </summary>
        public IPagination JobOpeningsPagination
        {
            get
            {
                return ((IPagination)(MiscUtils.FindControlRecursively(this, "JobOpeningsPagination")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton JobOpeningsPDFButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsPDFButton")));
            }
        }

        public System.Web.UI.WebControls.ImageButton JobOpeningsRefreshButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsRefreshButton")));
            }
        }

        public System.Web.UI.WebControls.ImageButton JobOpeningsResetButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton")));
            }
        }

        public System.Web.UI.WebControls.Literal JobOpeningsTitle
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "JobOpeningsTitle")));
            }
        }

        public System.Web.UI.WebControls.CheckBox JobOpeningsToggleAll
        {
            get
            {
                return ((System.Web.UI.WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "JobOpeningsToggleAll")));
            }
        }

        public System.Web.UI.WebControls.ImageButton JobOpeningsWordButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "JobOpeningsWordButton")));
            }
        }

        public System.Web.UI.WebControls.DropDownList JobPositionFilter
        {
            get
            {
                return ((System.Web.UI.WebControls.DropDownList)(MiscUtils.FindControlRecursively(this, "JobPositionFilter")));
            }
        }

        public System.Web.UI.WebControls.Literal JobPositionLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "JobPositionLabel")));
            }
        }

        public System.Web.UI.WebControls.LinkButton JobPositionLabel1
        {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "JobPositionLabel1")));
            }
        }

        public System.Web.UI.WebControls.LinkButton OpenDateLabel
        {
            get
            {
                return ((System.Web.UI.WebControls.LinkButton)(MiscUtils.FindControlRecursively(this, "OpenDateLabel")));
            }
        }

        /// <summary>
        /// Hands URL expressions to the page, passing this control so that EvaluateExpressions
        /// below can supply the selected record.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
          return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            // Only URLs carrying parameters for this control are processed; any other URL is
            // returned unchanged.
            bool needToProcess = AreAnyUrlParametersForMe(url, arg);
            if (needToProcess)
            {
                JobOpeningsTableControlRow recCtl = this.GetSelectedRecordControl();
                // A URL containing "{" needs a record to fill it, so having no checked row raises
                // a localized error.
                if (recCtl == null && url.IndexOf("{") >= 0)
                {
                    // Localization.
                    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
                }
                
                JobApplication.Business.JobOpeningsRecord rec = null;
                if (recCtl != null)
                {
                    rec = recCtl.GetRecord();
                }
                // Uses the first checked row's record, or null when none is checked and the URL
                // has no "{".
                return this.EvaluateExpressions(url, arg, rec, bEncrypt);
            }
            return url;
        }

    
        /// <summary>
        /// Returns the zero-based position of the first checked row among the repeater rows, or -1
        /// when none is checked.
        /// </summary>
        public virtual int GetSelectedRecordIndex()
        {
            int counter = 0;
            foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.JobOpeningsRecordRowSelection.Checked)
                {
                    return counter;
                }
                counter += 1;
            }
            return -1;
        }
        
        /// <summary>
        /// Returns the first checked row in repeater order, or null when none is checked.
        /// </summary>
        public virtual JobOpeningsTableControlRow GetSelectedRecordControl()
        {
            JobOpeningsTableControlRow[] selectedList = this.GetSelectedRecordControls();
            if (selectedList.Length == 0){
                return null;
            }
            else{
                return selectedList[0];
            }
        }
        
        public virtual JobOpeningsTableControlRow[] GetSelectedRecordControls()
        {
            
            // The capacity of 25 is only an initial size; the list grows as needed.
            ArrayList selectedList = new ArrayList(25);
            foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
            {
                if (recControl.JobOpeningsRecordRowSelection.Checked)
                {
                    selectedList.Add(recControl);
                }
            }
            // The element type is resolved from its full name, so renaming the row class or its
            // namespace requires changing this string.
            return (JobOpeningsTableControlRow[])selectedList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow.JobOpeningsTableControlRow"));
        }
        
        /// <summary>
        /// Throws a localized error when nothing is checked. With deferDeletion, rows are hidden
        /// and existing ones are queued for SaveData. Otherwise each row is deleted at once and a
        /// full reload is requested.
        /// </summary>
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
            JobOpeningsTableControlRow[] recList = this.GetSelectedRecordControls();
            if (recList.Length == 0)
            {
                // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
        
            foreach (JobOpeningsTableControlRow recCtl in recList)
            {
                if (deferDeletion)
                {
                    if (!recCtl.IsNewRecord)
                    {
                        this.AddToDeletedRecordIds(recCtl);
                    }
                    // A hidden new row is dropped by AddNewRecords on the next load, because only
                    // visible new rows are carried over.
                    recCtl.Visible = false;
        
                    // Unchecking the row keeps it out of later selection-based actions such as the
                    // URL expressions.
                    recCtl.JobOpeningsRecordRowSelection.Checked = false;
                }
                else
                {
        
                    // Deleted one row at a time; the delete button's transaction covers all of
                    // them.
                    recCtl.Delete();
                    this.DataChanged = true;
                    this.ResetData = true;
                }
            }
        }
        
        public JobOpeningsTableControlRow[] GetRecordControls()
        {
            ArrayList recCtls = new ArrayList();

            // get the repeater control
            Repeater rep = (Repeater)this.FindControl("JobOpeningsTableControlRepeater");
            // Returns null rather than an empty array when the repeater is absent, so callers that
            // loop over the result need the repeater to exist.
            if (rep == null)
            {
                return null;
            }

            foreach (RepeaterItem repItem in rep.Items)
            {
                JobOpeningsTableControlRow recControl = (JobOpeningsTableControlRow)repItem.FindControl("JobOpeningsTableControlRow");
                recCtls.Add(recControl);
            }

            return (JobOpeningsTableControlRow[])recCtls.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow.JobOpeningsTableControlRow"));
        }
        
        /// <summary>
        /// Hides the base Page property and casts it to BaseApplicationPage. That type provides the
        /// ErrorOnPage flag, the transaction helpers and the resource lookups used throughout.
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
