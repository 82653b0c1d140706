/*
 * Runs an editable, paged and sortable grid of ApplicationsRecord rows. A search box and two
 * drop-down filters build a WhereClause, LoadData fetches one page into DataSource, and DataBind
 * hands each record to an ApplicationsTableControlRow inside the repeater. Button, pager and
 * header handlers mostly change state (page index, sort order, AddNewRecord, DataChanged or
 * ResetData), and Control_PreRender then reloads and rebinds once when one of those flags is set.
 * Sort, paging and deleted-row state survives postbacks through view state and crosses page visits
 * through session keys that Control_Init reads once and then clears. Deletes are deferred:
 * selected rows are hidden and their ids collected in DeletedRecordIds until SaveData runs, and
 * the search box also feeds an autocomplete list built by GetAutoCompletionList_ApplicationsSearch
 * and FormatSuggestions.
 */
#region "Imports"

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.Common;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.EditApplicationsTable
{
#region "Section 1: Place your customizations here."

    
/// <summary>
/// Table logic for the applications grid. Nearly every member is virtual so a derived control can
/// replace a single step. Row controls are looked up by the fixed ids
/// "ApplicationsTableControlRepeater" and "ApplicationsTableControlRow", so the markup must use
/// those ids.
/// </summary>
public class BaseApplicationsTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Wires the three lifecycle stages: Init restores saved filter, sort and paging state,
        /// Load attaches the click handlers, and PreRender reloads and rebinds when a handler has
        /// flagged a change.
        /// </summary>
        public BaseApplicationsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

      // To customize, override this method in ApplicationsTableControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
           // Register the event handlers.
      
    this.FirstNameFilter.SelectedIndexChanged += new System.EventHandler(this.FirstNameFilter_SelectedIndexChanged);
    // Changing either drop-down only sets DataChanged; the query runs later in Control_PreRender,
    // after every event handler of the postback has run.
    this.JobOpeningIDFilter.SelectedIndexChanged += new System.EventHandler(this.JobOpeningIDFilter_SelectedIndexChanged);
	
			// Only on the first request is the search text restored from session. On a postback
			// the posted textbox value is already present and must not be overwritten.
			if (! Page.IsPostBack)
			{
  string searchStr = "";
        if (this.InSession(this.ApplicationsSearch)) searchStr = this.GetFromSession(this.ApplicationsSearch);
        if (searchStr != null && searchStr != "") this.ApplicationsSearch.Text = searchStr;
      
			}
			if (! Page.IsPostBack)
			{
  string selectedVal = "";
        if (this.InSession(this.FirstNameFilter)) selectedVal = this.GetFromSession(this.FirstNameFilter);
        if (selectedVal != null && selectedVal != "")
        {
            // The saved value is added as a lone list item so that SelectedValue can be set before
            // the list is filled. SetFirstNameFilter later clears and refills the list, passing
            // this selection back in so it survives.
            this.FirstNameFilter.Items.Add(new ListItem(selectedVal, selectedVal));
            this.FirstNameFilter.SelectedValue = selectedVal;
        }
      
			}
			if (! Page.IsPostBack)
			{
  string selectedVal = "";
        if (this.InSession(this.JobOpeningIDFilter)) selectedVal = this.GetFromSession(this.JobOpeningIDFilter);
        if (selectedVal != null && selectedVal != "")
        {
            // Same one-item trick as for the first-name filter: the saved job opening id is kept
            // selected until PopulateJobOpeningIDFilter rebuilds the list around it.
            this.JobOpeningIDFilter.Items.Add(new ListItem(selectedVal, selectedVal));
            this.JobOpeningIDFilter.SelectedValue = selectedVal;
        }
      
			}

  // This runs on every Init, postbacks included. On a postback LoadViewState runs after Init and
  // replaces the sort order and paging values set here with the ones from view state.
  if (InSession(this, "Order_By"))
    CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
  else
    CurrentSortOrder = new OrderBy(true, true);

  // Page size falls back to 10 and page index to 0 when nothing was saved. Convert.ToInt32 throws
  // on text that is not a number.
  PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
  PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

  // Clearing right after reading makes the session values a one-time hand-off between visits.
  // SaveControlsToSession writes them again when the page saves its state.
  ClearControlsFromSession();
        }
      
        // To customize, override this method in ApplicationsTableControl.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
    // The "_Ajax" copies are rewritten on every load so that the string-based CreateWhereClause
    // overload, used for autocomplete, can read the current filter values from session without
    // these control instances.
    SaveControlsToSession_Ajax();
    
    // Register the Event handler (ApplicationsPagination_FirstPage_Click) for ApplicationsPagination.FirstPage.
    this.ApplicationsPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_FirstPage_Click);
    
    // Register the Event handler (ApplicationsPagination_LastPage_Click) for ApplicationsPagination.LastPage.
    this.ApplicationsPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_LastPage_Click);

    // Register the Event handler (ApplicationsPagination_NextPage_Click) for ApplicationsPagination.NextPage.
    this.ApplicationsPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_NextPage_Click);

    // Register the Event handler (ApplicationsPagination_PageSizeButton_Click) for ApplicationsPagination.PageSizeButton.
    this.ApplicationsPagination.PageSizeButton.Click += new System.EventHandler(this.ApplicationsPagination_PageSizeButton_Click);

    // Register the Event handler (ApplicationsPagination_PreviousPage_Click) for ApplicationsPagination.PreviousPage.
    this.ApplicationsPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_PreviousPage_Click);

    // Register the Event handler (AddressLabel_Click) for LinkButton control AddressLabel.
    this.AddressLabel.Click += new System.EventHandler(this.AddressLabel_Click);

    // Register the Event handler (AvaliableToStartLabel_Click) for LinkButton control AvaliableToStartLabel.
    this.AvaliableToStartLabel.Click += new System.EventHandler(this.AvaliableToStartLabel_Click);

    // Register the Event handler (CityLabel_Click) for LinkButton control CityLabel.
    this.CityLabel.Click += new System.EventHandler(this.CityLabel_Click);

    // Register the Event handler (EmailAddressLabel_Click) for LinkButton control EmailAddressLabel.
    this.EmailAddressLabel.Click += new System.EventHandler(this.EmailAddressLabel_Click);

    // Register the Event handler (FirstNameLabel1_Click) for LinkButton control FirstNameLabel1.
    this.FirstNameLabel1.Click += new System.EventHandler(this.FirstNameLabel1_Click);

    // Register the Event handler (HomePhoneLabel_Click) for LinkButton control HomePhoneLabel.
    this.HomePhoneLabel.Click += new System.EventHandler(this.HomePhoneLabel_Click);

    // Register the Event handler (ImageLabel_Click) for LinkButton control ImageLabel.
    this.ImageLabel.Click += new System.EventHandler(this.ImageLabel_Click);

    // Register the Event handler (JobOpeningIDLabel1_Click) for LinkButton control JobOpeningIDLabel1.
    this.JobOpeningIDLabel1.Click += new System.EventHandler(this.JobOpeningIDLabel1_Click);

    // Register the Event handler (LastNameLabel_Click) for LinkButton control LastNameLabel.
    this.LastNameLabel.Click += new System.EventHandler(this.LastNameLabel_Click);

    // Register the Event handler (SSNLabel_Click) for LinkButton control SSNLabel.
    this.SSNLabel.Click += new System.EventHandler(this.SSNLabel_Click);

    // Register the Event handler (StateLabel_Click) for LinkButton control StateLabel.
    this.StateLabel.Click += new System.EventHandler(this.StateLabel_Click);

    // Register the Event handler (WorkPhoneLabel_Click) for LinkButton control WorkPhoneLabel.
    this.WorkPhoneLabel.Click += new System.EventHandler(this.WorkPhoneLabel_Click);

    // Register the Event handler (ZIPLabel_Click) for LinkButton control ZIPLabel.
    this.ZIPLabel.Click += new System.EventHandler(this.ZIPLabel_Click);

    // Register the Event handler (ApplicationsAddButton_Click) for ImageButton control ApplicationsAddButton.
    this.ApplicationsAddButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsAddButton_Click);

    // Register the Event handler (ApplicationsDeleteButton_Click) for ImageButton control ApplicationsDeleteButton.
    this.ApplicationsDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsDeleteButton_Click);

    // Ask for confirmation before the delete is really done.
    this.ApplicationsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
    

    // Register the Event handler (ApplicationsEditButton_Click) for ImageButton control ApplicationsEditButton.
    this.ApplicationsEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsEditButton_Click);

    // Register the Event handler (ApplicationsRefreshButton_Click) for ImageButton control ApplicationsRefreshButton.
    this.ApplicationsRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsRefreshButton_Click);

    // Register the Event handler (ApplicationsResetButton_Click) for ImageButton control ApplicationsResetButton.
    this.ApplicationsResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsResetButton_Click);

    // Register the Event handler (ApplicationsSaveButton_Click) for ImageButton control ApplicationsSaveButton.
    this.ApplicationsSaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsSaveButton_Click);
    // The client-side onclick hands the button and the localized "Txt:SaveRecord" text to the page
    // script function SubmitHRefOnce before the server-side Click handler runs.
    this.ApplicationsSaveButton.Attributes.Add("onclick", "SubmitHRefOnce(this, \"" + Page.GetResourceValue("Txt:SaveRecord", "JobApplication") + "\");");

    // Register the Event handler (ApplicationsSearchButton_Click) for Button control ApplicationsSearchButton.
    this.ApplicationsSearchButton.Button.Click += new System.EventHandler(this.ApplicationsSearchButton_Click);


        }
      
        /// <summary>
        /// Fills DataSource for the current page. It builds the filter, counts the matching rows,
        /// clamps PageIndex, and then picks one of three sources: an empty array, the posted rows
        /// when new rows are being added, or a page fetched from the table. It always ends by
        /// prepending any new blank rows. Any failure is rethrown with the inner exception's
        /// message appended.
        /// </summary>
        public virtual void LoadData()
        {
          try
          {
            WhereClause wc = CreateWhereClause();
            // RunQuery false means the grid must stay empty. AddNewRecords still runs so that
            // blank rows requested by the add button still appear.
            if (wc != null && wc.RunQuery == false)
            {
              //one of the parents is not selected
              //we should not run the query
              ArrayList _ar = new ArrayList(0);
              System.Type _typ = typeof(ApplicationsRecord);
              this.DataSource = ((ApplicationsRecord[])(_ar.ToArray(_typ)));
              AddNewRecords();
              return;
            }

            OrderBy orderBy = CreateOrderBy();

            GetPageSize();

            

            // The TotalRecords setter also computes TotalPages from PageSize, so PageSize must
            // already hold its final value here. For example, 23 matching records with PageSize 10
            // gives TotalPages 3.
            TotalRecords = ApplicationsTable.GetRecordCount(wc);
            // Clamps the index into range. With TotalPages 3: PageIndex -1 becomes 0, PageIndex 5
            // becomes 2, and DisplayLastPage forces 2. With TotalPages 0 the index becomes 0,
            // never -1.
            if (TotalPages <= 0 || PageIndex < 0)
              PageIndex = 0;
            else if (DisplayLastPage || PageIndex >= TotalPages)
              PageIndex = TotalPages - 1;

            if (TotalRecords <= 0)
            {
              // No records match the filter criteria.

              ArrayList _ar = new ArrayList(0);
              System.Type _typ = typeof(ApplicationsRecord);
              this.DataSource = ((ApplicationsRecord[])(_ar.ToArray(_typ)));
            }
            else if (this.AddNewRecord > 0)
            {
              // While rows are being added, the grid is rebuilt from the existing saved rows'
              // posted values instead of being re-queried, so unsaved edits in those rows survive
              // the rebind. UIData gets one entry per kept row, in the same order.
              ArrayList _newArray = new ArrayList(0);
              foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
              {
                            // If this is an empty (new) record, do not add it to the DataSource.

                            if (recCtl.IsNewRecord == false)
                {
                  // GetRecord supplies the row's stored record and GetUIData then copies the row's
                  // current control values onto it.
                  recCtl.DataSource = recCtl.GetRecord();
                  recCtl.GetUIData();
                  _newArray.Add(recCtl.DataSource);
                              UIData.Add(recCtl.PreservedUIData());
                }
              }
              System.Type _typ = typeof(ApplicationsRecord);
              this.DataSource = ((ApplicationsRecord[])(_newArray.ToArray(_typ)));
            }
            else
            {
              // Normal case: fetch only the rows of the current page, using the clamped PageIndex
              // and the current sort order.
              this.DataSource = ApplicationsTable.GetRecords(wc, orderBy, PageIndex, PageSize);
            }

            AddNewRecords();

            // After a reload no row is selected, so the select-all checkbox is cleared to match.
            this.ApplicationsToggleAll.Checked = false;
          }
          catch (Exception ex)
          {
            // The message combines the outer and inner messages. The new exception carries
            // ex.InnerException as its inner exception, and that may be null.
            string resourceMessage = ex.Message;
            if (ex.InnerException != null)
              resourceMessage += " InnerException: " + ex.InnerException.Message;
                
            throw new Exception(resourceMessage, ex.InnerException);
          }

        }

        /// <summary>
        /// Binds DataSource to the repeater, then pairs each repeater item with the record at the
        /// same index. It returns early when there is no DataSource or no repeater, and in that
        /// case the pagination labels may or may not have been refreshed.
        /// </summary>
        public override void DataBind()
        {
          base.DataBind();

          // Make sure that the DataSource is initialized.
          if (this.DataSource == null)
            return;

          // The job opening foreign-key values for all records are fetched in one call before any
          // row binds, instead of one lookup per row.
          PreFetchForeignKeyValues();

          BindPaginationControls();

          Repeater __repeater = ((Repeater)(this.FindControl("ApplicationsTableControlRepeater")));
          if (__repeater == null)
            return;
          __repeater.DataSource = this.DataSource;
          __repeater.DataBind();

          // The index pairs repeater item i with DataSource[i] and UIData[i], so the repeater
          // items must stay in DataSource order. When UIData has fewer entries, the later rows get
          // no PreviousUIData.
          int index = 0;
          foreach (RepeaterItem __item in __repeater.Items)
          {
              ApplicationsTableControlRow recControl = ((ApplicationsTableControlRow)(__item.FindControl("ApplicationsTableControlRow")));

              // Set the DataSource for each row
              recControl.DataSource = this.DataSource[index];
              if (this.UIData.Count > index)
                  recControl.PreviousUIData = this.UIData[index];
              // Call this Row's DataBind method (to set all the field and other controls)
              recControl.DataBind();

              // Rows whose id is in DeletedRecordIds stay hidden across rebinds until SaveData
              // deletes them or the refresh button clears the list.
              recControl.Visible = !this.InDeletedRecordIds(recControl);
              index += 1;
          }
              // The header and filter setters run after the rows are bound. SetFirstNameFilter and
              // SetJobOpeningIDFilter query the database to refill their lists, while the other
              // setters have empty bodies here and are left for overriding.
              SetAddressLabel();
      SetApplicationsSearch();
      SetAvaliableToStartLabel();
      SetCityLabel();
      SetEmailAddressLabel();
      SetFirstNameFilter();
      SetFirstNameLabel();
      SetFirstNameLabel1();
      SetHomePhoneLabel();
      SetImageLabel();
      SetJobOpeningIDFilter();
      SetJobOpeningIDLabel();
      SetJobOpeningIDLabel1();
      SetLastNameLabel();
      SetSSNLabel();
      SetStateLabel();
      SetWorkPhoneLabel();
      SetZIPLabel();
      SetFormulaControls();
          }
      
        /// <summary>
        /// Empty hook, called last in DataBind, for setting controls whose values come from
        /// formulas.
        /// </summary>
        public virtual void SetFormulaControls(){}

        public void PreFetchForeignKeyValues()
        {
          if (this.DataSource == null)
            return;

            // Passes the JobOpeningID column and the current record array to
            // Page.PregetDfkaRecords.
            Page.PregetDfkaRecords(ApplicationsTable.JobOpeningID, this.DataSource);
      
        }
      
        /// <summary>
        /// Called on every PreRender. It looks up the save button by id anywhere under this control
        /// and registers it with Page.RegisterPostBackTrigger.
        /// </summary>
        public virtual void RegisterPostback()
        {
          // This event will only fire if one of these controls exists
          // on the page.
          
          Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsSaveButton"));

        }

        /// <summary>
        /// Runs a FormulaEvaluator with the given record as its data source and this control as the
        /// caller. A null result becomes "", a non-null format goes through
        /// BaseFormulaUtils.Format, and otherwise the result's ToString is returned.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
            FormulaEvaluator evaluator = new FormulaEvaluator();
            evaluator.DataSource = dataSourceForEvaluate;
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
            else
            {
                return val.ToString();
            }
        }

        /// <summary>
        /// Evaluates without a record or a format, so the formula cannot read record fields.
        /// </summary>
        public virtual string EvaluateFormula(string formula)
        {
          return EvaluateFormula(formula, null, null);
        }
        
        /// <summary>
        /// Evaluates against the given record and returns the raw ToString of the result.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
          return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }
        
              
        /// <summary>
        /// Clears the search and both filters, restores the sort order, and goes back to page 0.
        /// Unlike the reset button handler it does not set DataChanged, so the caller must trigger
        /// a reload itself.
        /// </summary>
        public virtual void ResetControl()
        {
            // Reset the filter and search controls.
      this.FirstNameFilter.ClearSelection();
      this.JobOpeningIDFilter.ClearSelection();
          this.ApplicationsSearch.Text = "";

          // Reset empties the current object first. The session lookup that follows may then
          // replace it with a saved sort order or with a new default OrderBy.
          this.CurrentSortOrder.Reset();
          if (InSession(this, "Order_By"))
            CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
          else
            CurrentSortOrder = new OrderBy(true,true);

            this.PageIndex = 0;
        }
      
        /// <summary>
        /// Enables the pager buttons from PageIndex and TotalPages, and shows a 1-based page
        /// number. With TotalPages 1 and PageIndex 0 all four buttons are disabled. With TotalPages
        /// 0, Last and Next need the extra checks because PageIndex 0 does not equal TotalPages -
        /// 1, which is -1.
        /// </summary>
        protected virtual void BindPaginationControls()
        {
          // Setup the pagination controls.

          // bind the buttons for ApplicationsTableControl pagination
            this.ApplicationsPagination.FirstPage.Enabled = ! (this.PageIndex == 0);
            this.ApplicationsPagination.LastPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
                this.ApplicationsPagination.LastPage.Enabled = false;
            this.ApplicationsPagination.NextPage.Enabled = ! (this.PageIndex == this.TotalPages - 1);
            if (this.TotalPages == 0)
                this.ApplicationsPagination.NextPage.Enabled = false;
            this.ApplicationsPagination.PreviousPage.Enabled = ! (this.PageIndex == 0);

            // bind the pager labels for ApplicationsTableControl pagination
            // user perceives a 1 based index
            if (this.TotalPages > 0)
        this.ApplicationsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
            else
        this.ApplicationsPagination.CurrentPage.Text = "0";
      
      this.ApplicationsPagination.PageSize.Text = this.PageSize.ToString();
      this.ApplicationsPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.ApplicationsPagination.TotalPages.Text = this.TotalPages.ToString();

        }

        /// <summary>
        /// Deletes rows listed in DeletedRecordIds and saves the visible ones; hidden rows that are
        /// not in the list are skipped. It then flags a reload with ResetData, so that
        /// AddNewRecords does not collect the just-saved rows again as pending new rows.
        /// </summary>
        public virtual void SaveData()
        {
          foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
          {
            if (this.InDeletedRecordIds(recCtl)) 
              recCtl.Delete();
            else if (recCtl.Visible) 
              recCtl.SaveData();
          }

          this.DataChanged = true;
          this.ResetData = true;
          foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
          {
              // Once saved, the rows count as existing records, so a later AddNewRecords or
              // AddToDeletedRecordIds treats them that way.
              recCtl.IsNewRecord = false ;
          }
          // The deletions are done, so the pending list is emptied. Otherwise InDeletedRecordIds
          // would keep hiding rows with reused ids.
          this.DeletedRecordIds = null;

        }

        /// <summary>
        /// Returns the live CurrentSortOrder object, not a copy, so changes made by a caller also
        /// change the grid's sort.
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
                return parentSelectedKeyValue;
            }
            set
            {
                parentSelectedKeyValue = value;
            }
        }

        /// <summary>
        /// Builds the grid filter from the controls: an OR of Contains on FirstName and LastName
        /// for the search text, ANDed with an equality test for each filter that has a selection.
        /// With no input it returns an empty WhereClause, which matches all rows.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
          // The table's InnerFilter is cleared before each build, so no filter left from an
          // earlier call is added to this query.
          ApplicationsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();


              if (MiscUtils.IsValueSelected(this.ApplicationsSearch)){
        // Strips the "..." that FormatSuggestions puts on suggestions, and writes the result back
        // into the textbox. For example, picking "... Ann" leaves " Ann" in the box.
        if (ApplicationsSearch.Text.StartsWith("..."))
        {
            ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(3, ApplicationsSearch.Text.Length - 3);
        }
        if (ApplicationsSearch.Text.EndsWith("..."))
        {
            ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(0, ApplicationsSearch.Text.Length - 3);
        }
                // Uses the textbox value, falling back to the value saved in session for the
                // control.
                string searchString = MiscUtils.GetSelectedValue(this.ApplicationsSearch, GetFromSession(this.ApplicationsSearch));
        if (MiscUtils.IsValueSelected(this.ApplicationsSearch)) {
          WhereClause search_WhereClause = new WhereClause();
          // The two iOR terms are grouped in their own clause and then ANDed with the others, so
          // the filters do not turn into an OR with the name search.
          search_WhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchString, true, false);

          search_WhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, searchString, true, false);

          wc.iAND(search_WhereClause);
        }
              }

              // The value is compared with EqualsTo, so the selection must exactly match the
              // stored FirstName.
              if (MiscUtils.IsValueSelected(this.FirstNameFilter)){
              wc.iAND(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.FirstNameFilter, GetFromSession(this.FirstNameFilter)), false, false);
            }
              if (MiscUtils.IsValueSelected(this.JobOpeningIDFilter)){
              wc.iAND(ApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(this.JobOpeningIDFilter, GetFromSession(this.JobOpeningIDFilter)), false, false);
            }

    return wc;

        }

    /// <summary>
    /// Filter used by the autocomplete service, which has no posted control values. The search text
    /// arrives as an argument and the filter selections are read from the "_Ajax" session entries
    /// written by SaveControlsToSession_Ajax. The search part is added only when the call comes
    /// from "ApplicationsSearch".
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {

            ApplicationsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
            // The page path saved by SaveControlsToSession_Ajax is part of the session key, so
            // filters from another page using this control are not mixed in.
            string appRelativeVirtualPath = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
             
            if (MiscUtils.IsValueSelected(searchText) && fromSearchControl == "ApplicationsSearch")
        {
            string modifiedSearchString = searchText;
            // For example, "...Ann" becomes "Ann". The trimmed string is used only in the query;
            // the searchText argument itself is left unchanged.
            if (searchText.StartsWith("..."))
        {
                modifiedSearchString = searchText.Substring(3,searchText.Length-3);
            }
            if (searchText.EndsWith("..."))
            {
                modifiedSearchString = searchText.Substring(0,searchText.Length-3);
            }
            modifiedSearchString = modifiedSearchString.Trim();

            if (MiscUtils.IsValueSelected(searchText))
            {
                WhereClause search_WhereClause = new WhereClause();
          // In word-start mode a name matches when it starts with the text, or contains the
          // separator argument directly followed by the text. The separator string is prefixed as
          // given and passed to the filter.
          if (StringUtils.InvariantLCase(AutoTypeAheadSearch).Equals("wordsstartingwithsearchstring")){
                    search_WhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Starts_With, modifiedSearchString, true, false);
                    search_WhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + modifiedSearchString, true, false);

                    search_WhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Starts_With, modifiedSearchString, true, false);
                    search_WhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators + modifiedSearchString, true, false);
          } else {
                    search_WhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, modifiedSearchString, true, false);
                    search_WhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, modifiedSearchString, true, false);
          }
                wc.iAND(search_WhereClause);
            }
        }

            // The key joins the session id, the page path and "FirstNameFilter_Ajax". An unset or
            // empty value adds no condition.
            string FirstNameFilter_ajaxString = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "FirstNameFilter_Ajax"];
            if (MiscUtils.IsValueSelected(FirstNameFilter_ajaxString))
            wc.iAND(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.EqualsTo, FirstNameFilter_ajaxString, false, false);

            string JobOpeningIDFilter_ajaxString = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + appRelativeVirtualPath + "JobOpeningIDFilter_Ajax"];
            if (MiscUtils.IsValueSelected(JobOpeningIDFilter_ajaxString))
            wc.iAND(ApplicationsTable.JobOpeningID, BaseFilter.ComparisonOperator.EqualsTo, JobOpeningIDFilter_ajaxString, false, false);
            
        return wc;

        }
        /// <summary>
        /// Collects up to count quoted suggestions. It reads matching records in pages of 100 and
        /// stops after 5 pages (500 records), after a short page, or once count is reached. For
        /// each record FirstName is tried first, and LastName is considered only when FirstName
        /// added nothing. The list is sorted before it is returned.
        /// </summary>
        public virtual string[] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)
        {
            ArrayList resultList = new ArrayList();
            int pageIndex = 0;
      WhereClause wc = CreateWhereClause(prefixText, "ApplicationsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
            while(resultList.Count < count) {

                string columnValue = "";

                // Caps the scan at pages 0 to 4, so a prefix that matches many records does at
                // most five queries.
                if (pageIndex == 5)
                    break;
                ApplicationsRecord[] records = ApplicationsTable.GetRecords(wc, null, pageIndex, 100);

        foreach (ApplicationsRecord rec in records)
        {
          if (resultList.Count >= count) {
            break;
          }

                    columnValue = rec.Format(ApplicationsTable.FirstName);
                    // Upper-casing both strings in the current culture makes this pre-check
                    // case-insensitive, matching the case-insensitive searches inside
                    // FormatSuggestions.
                    if (columnValue != null && columnValue.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
            {
              // The arguments 50, "AtBeginningOfMatchedString" and "WordsStartingWithSearchString"
              // mean at most 50 characters, shown from where the match starts, matching only at
              // word starts.
              bool match = FormatSuggestions(prefixText, columnValue, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
              if (match)
                continue;
            }
                   columnValue = rec.Format(ApplicationsTable.LastName);
                    if (columnValue != null && columnValue.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture)))
                    {
                       bool match = FormatSuggestions(prefixText, columnValue, 50, "AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
                    }

        }
                // A page with fewer than 100 records is the last one, so no further query is
                // needed.
                if (records.Length < 100)
                    break;
                pageIndex++;
            }
            // ArrayList.Sort orders the quoted strings with the default comparer, so the order is
            // alphabetical and not by relevance.
            resultList.Sort();
            string[] results = new string[resultList.Count];
            Array.Copy(resultList.ToArray(), results, resultList.Count);
            return results;
        }

        /// <summary>
        /// Turns one matching column value into a display snippet and adds it, wrapped in double
        /// quotes, to resultList. It first finds the match, moving to a word start in word mode,
        /// then cuts a window around it by display mode, trims away other lines, and skips
        /// duplicates. It returns true only when a new entry was added.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText,string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList) {

            int index = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
            string selectedResult = null;
            bool match = false;
            bool addToList = false;
            // Example: "Mary Ann" with prefix "ann". IndexOf gives 5, and the regex built from the
            // separators plus "ann" matches " Ann" at 4, so index becomes 4 and match is true. A
            // prefix found at position 0 skips this block.
            if (StringUtils.InvariantLCase (autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && index != 0) {
                Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (r.IsMatch(resultItem)) {
                    index = r.Match(resultItem).Index;
                    match = true;
                }
                // When the character at index is not a space, for example the "-" in "Jo-ann", r1
                // extends the match back over the whole run of non-space characters. "Jo-ann" then
                // gets index 0, so the snippet starts at the beginning of that word.
                if(resultItem[index].ToString() != " ") {
                    Regex r1 = new Regex(@"\S*"+AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (r1.IsMatch(resultItem)) {
                    index = r1.Match(resultItem).Index;
                    match = true;
                    }
                }
            }
            // A suggestion is built when the text starts the value, when a word-start match was
            // found, or in "anywhereinstring" mode. In word mode, a value containing the text only
            // mid-word is skipped.
            if (index == 0 || match || StringUtils.InvariantLCase (autoTypeAheadSearch).Equals("anywhereinstring")) {

                if (StringUtils.InvariantLCase (AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                    Regex r = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && r.IsMatch(resultItem)) {
                        index = r.Match(resultItem).Index;
                        match = true;
                    }
                    // Window of columnLength characters from index. With 50: a tail of up to 50
                    // characters is shown whole, with "..." added in front unless index is 0. A
                    // longer tail is cut to 47 characters plus "...", or to "..." plus 44 plus
                    // "..." when index is greater than 0. "Mary Ann" at index 4 gives "... Ann".
                    if (resultItem.Length - index <= columnLength ) {
                        if (index == 0) {
                            selectedResult = resultItem;
                        } else {
                            selectedResult = "..." + resultItem.Substring(index, resultItem.Length - index);
                        }
                    } else {
                        if (index == 0) {
                            selectedResult = resultItem.Substring(index, columnLength - 3) + "...";
                        } else {
                            selectedResult = "..." + resultItem.Substring(index, columnLength - 6) + "...";
                        }
                    }
                    
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring")) {
          // Centers the match in a window of columnLength, with half-width length. Values no
          // longer than columnLength are shown whole. When the match is within the first half, the
          // window starts at 0, and near the end it takes the last columnLength characters.
          int length = columnLength / 2;
                    if (resultItem.Length <= columnLength) {
                        selectedResult = resultItem;
                    } else {
                        if ((index + prefixText.Length) == columnLength) {
                            selectedResult = resultItem.Substring(0, columnLength) + "...";
                        } else {
                            if ((resultItem.Length - index) < length) {
                             selectedResult = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
                            } else {
                                if (index <= length) {
                                    selectedResult = resultItem.Substring(0, columnLength) + "...";
                                } else {
                                    selectedResult = "..." + resultItem.Substring(index - length, columnLength) + "...";
                                }
                            }
                        }
                    }
                } else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring")) {
                    // Shows the text up to the end of the word that holds the match. It finds the
                    // match end, moves forward to the next whitespace or the end of the string,
                    // and keeps the last columnLength characters before that point, marking cut
                    // ends with "...".
                    Regex r = new Regex(@"\s", RegexOptions.IgnoreCase );
                    int matchEnd = resultItem.IndexOf(prefixText, Math.Max(index, 0), StringComparison.CurrentCultureIgnoreCase);
                    // When the text cannot be found again from index, the search resumes one
                    // character after index.
                    matchEnd = (matchEnd < 0) ? index + 1 : matchEnd + prefixText.Length;
                    if (r.IsMatch(resultItem, matchEnd)) {
                        index = r.Match(resultItem, matchEnd).Index;
                    } else {
                        index = resultItem.Length;
                    }
                    if (index > resultItem.Length) {
                        index = resultItem.Length;
                    }
                     if (index <= columnLength) {
                        if (index == resultItem.Length) {
                            selectedResult = resultItem.Substring(0, index);
                        } else {
                            selectedResult = resultItem.Substring(0, index) + "...";
                        }
                    } else {
                        if (index == resultItem.Length) {
                            selectedResult = "..." + resultItem.Substring(index - (columnLength - 3), columnLength - 3);
                        } else {
                            selectedResult = "..." + resultItem.Substring(index - (columnLength -6) , columnLength - 6) + "...";
                        }
                    }
                }

                // Keeps only the line that holds the match. For example, a value "Ann\nSmith" with
                // prefix "ann" is cut at the first line break after the match, giving "Ann".
                int indexInSelectedString = selectedResult.IndexOf(prefixText,StringComparison.CurrentCultureIgnoreCase);

                Regex r1 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
                int indexToTrim = -1;
                if (r1.IsMatch(selectedResult, indexInSelectedString)) {
                    indexToTrim = r1.Match(selectedResult, indexInSelectedString).Index;
                }
                if (indexToTrim > -1) {
                    if (selectedResult.EndsWith("...")) {
                    selectedResult = selectedResult.Substring(0, indexToTrim) + "...";
                } else {
                    selectedResult = selectedResult.Substring(0, indexToTrim);
                    }
                }

                // RightToLeft searches backwards from the match, so this finds the last line break
                // before it. For example, "Notes\nAnn" drops "Notes\n" and leaves "Ann", keeping a
                // leading "..." if the snippet had one.
                Regex r2 = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft );
                int indexToTrimCR = -1;
                if (r2.IsMatch(selectedResult, indexInSelectedString)) {
                    indexToTrimCR = r2.Match(selectedResult, indexInSelectedString).Index;
                }
                if (indexToTrimCR > -1) {
                    if (selectedResult.StartsWith("...")) {
                        selectedResult = "..." + selectedResult.Substring(indexToTrimCR + r2.Match(selectedResult, indexInSelectedString).Length );
                    } else {
                        selectedResult = selectedResult.Substring(indexToTrimCR + r2.Match(selectedResult, indexInSelectedString).Length);
                    }
                }
                

                // Entries are stored with double quotes around them, and the duplicate check uses
                // the same quoted form, so the same snippet from two records is listed once.
                if ( selectedResult != null && !resultList.Contains("\"" + selectedResult + "\"")){
                    resultList.Add("\"" + selectedResult + "\"");
                    addToList = true;
                }

            }
            return addToList;
        }

        protected virtual void GetPageSize()
        {
          if ((this.ApplicationsPagination.PageSize.Text.Length > 0))
          {           
          }
        }

    /// <summary>
    /// Adds the rows that are not saved yet in front of the fetched records. Unless ResetData is
    /// set, it rebuilds each visible new row from its controls' current text, then puts
    /// AddNewRecord blank records before those. UIData gets a matching entry for every added
    /// record, so indexes keep lining up with DataSource.
    /// </summary>
    protected virtual void AddNewRecords()
        {
          ArrayList newRecordList = new ArrayList();
          List<Hashtable> newUIDataList = new List<Hashtable>();

          // Loop though all the record controls and if the record control
          // does not have a unique record id set, then create a record
          // and add to the list.
          if (!this.ResetData)
          {
            // Without the repeater there are no rows to carry over, so the method returns here and
            // no blank rows are added on this pass.
            Repeater rep = ((Repeater)(this.FindControl("ApplicationsTableControlRepeater")));
            if (rep == null)
                return;
            foreach (RepeaterItem repItem in rep.Items)
            {
              ApplicationsTableControlRow recControl = ((ApplicationsTableControlRow)(repItem.FindControl("ApplicationsTableControlRow")));

              // Hidden rows (deleted in this session) and rows that already exist in the database
              // are not carried over as new records.
              if ( ! recControl.Visible) continue; //non displayed rows  in this repeater
              if ( ! recControl.IsNewRecord) continue;
              
              ApplicationsRecord rec = new ApplicationsRecord();
				
          // Only non-empty text is parsed, so blank fields stay unset on the new record and do not
          // become empty values.
          if (recControl.Address.Text != "")
              rec.Parse(recControl.Address.Text, ApplicationsTable.Address);
				
          if (recControl.AvaliableToStart.Text != "")
              rec.Parse(recControl.AvaliableToStart.Text, ApplicationsTable.AvaliableToStart);
				
          if (recControl.City.Text != "")
              rec.Parse(recControl.City.Text, ApplicationsTable.City);
				
          if (recControl.EmailAddress.Text != "")
              rec.Parse(recControl.EmailAddress.Text, ApplicationsTable.EmailAddress);
				
          if (recControl.FirstName.Text != "")
              rec.Parse(recControl.FirstName.Text, ApplicationsTable.FirstName);
				
          if (recControl.HomePhone.Text != "")
              rec.Parse(recControl.HomePhone.Text, ApplicationsTable.HomePhone);
				
          if (recControl.Image.Text != "")
              rec.Parse(recControl.Image.Text, ApplicationsTable.Image);
				
              // Drop-down fields take the selected item's value only when the helper reports a
              // real selection.
              if (MiscUtils.IsValueSelected(recControl.JobOpeningID))
                rec.Parse(recControl.JobOpeningID.SelectedItem.Value, ApplicationsTable.JobOpeningID);
				
          if (recControl.LastName.Text != "")
              rec.Parse(recControl.LastName.Text, ApplicationsTable.LastName);
				
          if (recControl.SSN.Text != "")
              rec.Parse(recControl.SSN.Text, ApplicationsTable.SSN);
				
              if (MiscUtils.IsValueSelected(recControl.State))
                rec.Parse(recControl.State.SelectedItem.Value, ApplicationsTable.State);
				
          if (recControl.WorkPhone.Text != "")
              rec.Parse(recControl.WorkPhone.Text, ApplicationsTable.WorkPhone);
				
          if (recControl.ZIP.Text != "")
              rec.Parse(recControl.ZIP.Text, ApplicationsTable.ZIP);
				
                
                newUIDataList.Add(recControl.PreservedUIData());              
              
              newRecordList.Add(rec);
            }
          }

          // Add any new record to the list.
          for (int i = 1; i <= this.AddNewRecord; i++)
          {
            // Insert(0) puts blank rows first. For example, with AddNewRecord 1 and two pending
            // rows the order is [blank, pending1, pending2], followed by the page from the
            // database.
            newRecordList.Insert(0, new ApplicationsRecord());
                newUIDataList.Insert(0, new System.Collections.Hashtable());
          }
          // Reset so that one add click gives one blank row and does not add it again on the next
          // reload.
          this.AddNewRecord = 0;

          // Finally , Add any new records to the DataSource.
          if (newRecordList.Count > 0)
          {
              // Some records were added. Rebind to include the added records.
              ArrayList _ar = new ArrayList(this.DataSource);
              // LoadData has set DataSource before calling this, so the copy starts from the
              // fetched or rebuilt records and puts the new ones in front.
              _ar.InsertRange(0, newRecordList);
              System.Type _typ = typeof(ApplicationsRecord);
              this.DataSource = ((ApplicationsRecord[])(_ar.ToArray(_typ)));
          }
          if (newUIDataList.Count > 0)
          {
              // Inserted at 0 in the same order as newRecordList, so UIData[i] still belongs to
              // DataSource[i].
              this.UIData.InsertRange(0, newUIDataList);
          }


        
        }

        /// <summary>
        /// Marks a saved row for deletion on the next SaveData. New rows have nothing in the
        /// database and are skipped. Ids are kept bracketed and comma-separated, for example
        /// "[12],[7]" after rows 12 and 7 are marked.
        /// </summary>
        public void AddToDeletedRecordIds(ApplicationsTableControlRow rec)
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

        protected virtual bool InDeletedRecordIds(ApplicationsTableControlRow rec )
        {
          if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
            return false;

          // The brackets keep one id from matching inside a longer one: looking for "[1]" does not
          // match "[12]".
          return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
        }

        private string _DeletedRecordIds = null;
        /// <summary>
        /// Pending deletions as a bracketed id list. It is kept in view state and session, is null
        /// when nothing is pending, and is cleared by SaveData, the save handler and the refresh
        /// button.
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
      
      
    
  
        
        
        // ------ Stuff related to the UIData --//
        private System.Collections.Generic.List<System.Collections.Hashtable> _UIData = new System.Collections.Generic.List<System.Collections.Hashtable>();
        /// <summary>
        /// Holds one entry per DataSource row, in the same order, with the preserved UI values of
        /// that row. DataBind gives entry i to row i as PreviousUIData.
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

        /// <summary>
        /// Empty hooks called from DataBind, one per header or label control, to override when a
        /// label needs setting.
        /// </summary>
        public virtual void SetAddressLabel() {}
        public virtual void SetAvaliableToStartLabel() {}
        public virtual void SetCityLabel() {}
        public virtual void SetEmailAddressLabel() {}
        public virtual void SetFirstNameLabel() {}
        public virtual void SetFirstNameLabel1() {}
        public virtual void SetHomePhoneLabel() {}
        public virtual void SetImageLabel() {}
        public virtual void SetJobOpeningIDLabel() {}
        public virtual void SetJobOpeningIDLabel1() {}
        public virtual void SetLastNameLabel() {}
        public virtual void SetSSNLabel() {}
        public virtual void SetStateLabel() {}
        public virtual void SetWorkPhoneLabel() {}
        public virtual void SetZIPLabel() {}
        public virtual void SetApplicationsSearch() {}

        /// <summary>
        /// Refills the list with up to 500 values and keeps the current selection, falling back to
        /// the one saved in session.
        /// </summary>
        public virtual void SetFirstNameFilter() {
            this.PopulateFirstNameFilter(MiscUtils.GetSelectedValue(this.FirstNameFilter, GetFromSession(this.FirstNameFilter)), 500);
        }

        public virtual void SetJobOpeningIDFilter() {
            this.PopulateJobOpeningIDFilter(MiscUtils.GetSelectedValue(this.JobOpeningIDFilter, GetFromSession(this.JobOpeningIDFilter)), 500);
        }

      
        /// <summary>
        /// Rebuilds the first-name list. It puts an "All" entry with value "--ANY--" first, then up
        /// to maxItems distinct FirstName values in ascending order, each shown formatted except
        /// for booleans. Finally it reselects selectedValue.
        /// </summary>
        protected virtual void PopulateFirstNameFilter(string selectedValue, int maxItems) {
          this.FirstNameFilter.Items.Clear();
          WhereClause wc = CreateWhereClause_FirstNameFilter();

          FirstNameFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));

          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(ApplicationsTable.FirstName, OrderByItem.OrderDir.Asc);
          string[] list = ApplicationsTable.GetValues(ApplicationsTable.FirstName, wc, orderBy, maxItems);
          foreach (string itemValue in list)
          {
            string formattedValue;
          if (ApplicationsTable.FirstName.IsColumnValueTypeBoolean()) {
             formattedValue  = itemValue;
          } else {
             formattedValue  = ApplicationsTable.FirstName.Format(itemValue);
          }
          ListItem item = new ListItem(formattedValue, itemValue);
            FirstNameFilter.Items.Add(item);
            }
        
        MiscUtils.SetSelectedValue(FirstNameFilter, selectedValue);
        }
        
        /// <summary>
        /// Rebuilds the job opening list from JobOpeningsTable. Each item shows JobPosition (or the
        /// id when that is blank) and uses the ID0 value, sorted by JobPosition. Pages of maxItems
        /// records are read until a short page comes back or maxItems records with ids have been
        /// seen.
        /// </summary>
        protected virtual void PopulateJobOpeningIDFilter(string selectedValue, int maxItems) {
          this.JobOpeningIDFilter.Items.Clear();
          WhereClause wc = CreateWhereClause_JobOpeningIDFilter();
          OrderBy orderBy = new OrderBy(false, true);
          orderBy.Add(JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);

          JobOpeningIDFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
          string otherDisplayText = Page.GetResourceValue("Txt:Other", "JobApplication");

      JobOpeningsRecord[] recordList = null;

    // When the filter says not to run, the list holds only the "All" entry.
    if (wc.RunQuery)
    {
    int totalItemsFound = 0;
    int page = 0;
      do {
         recordList = JobOpeningsTable.GetRecords(wc, orderBy, page, maxItems);

            foreach (JobOpeningsRecord rec in recordList)
            {
                        string fkValue = null;
              string displayText = null;
              
                        // Records without ID0 are skipped and are not counted toward maxItems.
                        if (rec.ID0Specified)
                        {
                            fkValue = rec.ID0.ToString();
            displayText = rec.Format(JobOpeningsTable.JobPosition);
                                                
                  if (displayText == null || displayText.Trim() == "") 
                    displayText = fkValue;
                
                      ListItem newItem = new ListItem(displayText, fkValue);
                      // Duplicate items are not added but still count toward totalItemsFound, so
                      // the list can end up with fewer than maxItems entries.
                      if (totalItemsFound < maxItems && ! this.JobOpeningIDFilter.Items.Contains(newItem))
                            this.JobOpeningIDFilter.Items.Add(newItem);
                      totalItemsFound++;
                        }
              }
      // The next page is read only when the last one was full and the limit has not been reached,
      // for example 500 records on a full page with maxItems 500.
      page++;
      } while (recordList.Length == maxItems && totalItemsFound < maxItems);
    }
      MiscUtils.SetSelectedValue(JobOpeningIDFilter, selectedValue);
        }
        
        /// <summary>
        /// An empty clause places no limit on the filter list; override this to narrow the values
        /// offered.
        /// </summary>
        public virtual WhereClause CreateWhereClause_FirstNameFilter() {
          WhereClause wc = new WhereClause();
        
          return wc;
        }

        /// <summary>
        /// Empty clause whose RunQuery decides whether PopulateJobOpeningIDFilter queries at all.
        /// </summary>
        public virtual WhereClause CreateWhereClause_JobOpeningIDFilter() {
          WhereClause wc = new WhereClause();
        
          return wc;
        }
        

        /// <summary>
        /// Reloads and rebinds inside a database transaction, but only when no error was flagged
        /// and a refresh, data change or reset has been signalled. A failure becomes a script alert
        /// instead of an error page, and the transaction is ended in every case.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e) 
        {
          try
          {
            DbUtils.StartTransaction();

            RegisterPostback();

            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
            {
              // Read before LoadData because AddNewRecords sets AddNewRecord back to 0, and then
              // it could no longer be known that a row was just added.
              bool _addNewRecordFlag = this.AddNewRecord > 0;
              this.LoadData();
              this.DataBind();
              if (_addNewRecordFlag == true)
                  SetFocusToAddedRow();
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
        /// Gives focus to the first visible, editable control of the first new row. The search
        /// stops at the first new row even when none of its controls can take focus.
        /// </summary>
        protected virtual void SetFocusToAddedRow()
        {
            Repeater rep = ((Repeater)(this.FindControl("ApplicationsTableControlRepeater")));
            if (rep == null || rep.Items.Count == 0)
                return;
            foreach (RepeaterItem repItem in rep.Items)
            {
                this.Page.LoadFocusScripts(repItem);
                ApplicationsTableControlRow recControl = ((ApplicationsTableControlRow)(repItem.FindControl("ApplicationsTableControlRow")));
                if (recControl.IsNewRecord)
                {
                    foreach (Control c in recControl.Controls)
                    {
                        if (c.Visible && this.Page.IsControlEditable(c, false))
                        {
                            c.Focus();
                            // When an UpdatePanel with id "UpdatePanel1" exists it is updated, so
                            // the focus change is sent in a partial page update as well.
                            UpdatePanel u = (UpdatePanel)this.Page.FindControlRecursively("UpdatePanel1");
                            if (u != null)
                                u.Update();
                            return;
                        }
                    }
                    return;
                }
            }
        }
        
        /// <summary>
        /// Writes the values that Control_Init reads back on the next first request: search text,
        /// both filter selections, sort order as XML, page index, page size and pending deletions.
        /// </summary>
        protected override void SaveControlsToSession()
        {
            base.SaveControlsToSession();

            // Save filter controls to values to session.

            this.SaveToSession(this.ApplicationsSearch, this.ApplicationsSearch.Text);
            this.SaveToSession(this.FirstNameFilter, this.FirstNameFilter.SelectedValue);
            this.SaveToSession(this.JobOpeningIDFilter, this.JobOpeningIDFilter.SelectedValue);
            // The sort order is saved only when one exists. Without it, Init falls back to a new
            // default OrderBy.
            if (this.CurrentSortOrder != null)
              SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
            
            this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
            this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

            this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
        }
      
    /// <summary>
    /// Stores the current filter values for the autocomplete filter, together with the page path
    /// that is part of its session keys.
    /// </summary>
    protected void SaveControlsToSession_Ajax()
        {
            this.SaveToSession("ApplicationsSearch_Ajax", this.ApplicationsSearch.Text);
            this.SaveToSession("FirstNameFilter_Ajax", this.FirstNameFilter.SelectedValue);
            this.SaveToSession("JobOpeningIDFilter_Ajax", this.JobOpeningIDFilter.SelectedValue);
            System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
        }

        /// <summary>
        /// Removes the same keys that SaveControlsToSession writes, so a later first request starts
        /// from defaults unless they are saved again.
        /// </summary>
        protected override void ClearControlsFromSession()
        {
            base.ClearControlsFromSession();

            // Clear filter controls values from session.
            this.RemoveFromSession(this.ApplicationsSearch);
            this.RemoveFromSession(this.FirstNameFilter);
            this.RemoveFromSession(this.JobOpeningIDFilter);
            this.RemoveFromSession(this, "Order_By");
            this.RemoveFromSession(this, "Page_Index");
            this.RemoveFromSession(this, "Page_Size");

            this.RemoveFromSession(this, "DeletedRecordIds");
        }

        /// <summary>
        /// Restores postback state after Init, replacing the values read from session there. An
        /// empty or missing sort string gives a new default OrderBy. Page values are unboxed as int
        /// and are changed only when present.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
            string orderByStr = (string)ViewState["ApplicationsTableControl_OrderBy"];

            if (orderByStr != null && orderByStr.Length > 0)
              CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
            else
              CurrentSortOrder = new OrderBy(true,true);

            if (ViewState["Page_Index"] != null)
              PageIndex = (int)ViewState["Page_Index"];
            if (ViewState["Page_Size"] != null)
              PageSize = (int)ViewState["Page_Size"];
            // Set unconditionally, so a missing entry leaves DeletedRecordIds null.
            DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
        }
        
        /// <summary>
        /// The values are written before base.SaveViewState runs, so they are part of the saved
        /// state.
        /// </summary>
        protected override object SaveViewState()
        {
          if (this.CurrentSortOrder != null)
              ViewState["ApplicationsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
          ViewState["Page_Index"] = this.PageIndex;
            ViewState["Page_Size"] = this.PageSize;

            ViewState["DeletedRecordIds"] = this.DeletedRecordIds;

            return (base.SaveViewState());
        }
        
        /// <summary>
        /// The pager handlers only change the paging state and set DataChanged. Any exception sets
        /// ErrorOnPage, which stops the reload in PreRender, and is shown as an alert.
        /// </summary>
        public virtual void ApplicationsPagination_FirstPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try {
            this.PageIndex = 0;
            this.DataChanged = true;
          } catch (Exception ex) {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        public virtual void ApplicationsPagination_LastPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try {
                // A flag is used instead of setting an index because TotalPages is only known
                // after LoadData counts the rows. LoadData then moves to the last page.
                this.DisplayLastPage = true;
                this.DataChanged = true;
          } catch (Exception ex) {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        public virtual void ApplicationsPagination_NextPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try {
            // There is no upper bound here. LoadData clamps the index, so Next on the last of 3
            // pages (index 2 to 3) falls back to 2.
            PageIndex += 1;
            this.DataChanged = true;
          } catch (Exception ex) {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        /// <summary>
        /// Applies the page size and page number typed into the pager. A typed page "2" becomes
        /// index 1. Text that is not a number throws, and the catch turns it into an alert with
        /// ErrorOnPage set, so the grid is not reloaded.
        /// </summary>
        public virtual void ApplicationsPagination_PageSizeButton_Click(object sender, System.EventArgs args)
        {
          try {
            this.DataChanged = true;
                this.PageSize = Convert.ToInt32(this.ApplicationsPagination.PageSize.Text);
                this.PageIndex = Convert.ToInt32(this.ApplicationsPagination.CurrentPage.Text) - 1;
          } catch (Exception ex) {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        public virtual void ApplicationsPagination_PreviousPage_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try {
            // At index 0 nothing changes and no reload is flagged.
            if (PageIndex > 0)
            {
              PageIndex -= 1;
              this.DataChanged = true;
            }
          } catch (Exception ex) {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        /// <summary>
        /// A header click sorts by that column alone, ascending, unless the column is already in
        /// the sort, in which case its direction is reversed. Clicking Address twice gives
        /// ascending, then descending. The handlers below follow the same pattern for their own
        /// columns.
        /// </summary>
        public virtual void AddressLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.Address);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.Address, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void AvaliableToStartLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.AvaliableToStart);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.AvaliableToStart, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void CityLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.City);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.City, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void EmailAddressLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.EmailAddress);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.EmailAddress, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        /// <summary>
        /// FirstNameLabel1 (not FirstNameLabel, which is a Literal) is the clickable header that
        /// sorts by FirstName.
        /// </summary>
        public virtual void FirstNameLabel1_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.FirstName);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.FirstName, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void HomePhoneLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.HomePhone);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.HomePhone, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void ImageLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.Image);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.Image, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        /// <summary>
        /// Sorts by the stored JobOpeningID value, not by the job position text shown in the filter
        /// list.
        /// </summary>
        public virtual void JobOpeningIDLabel1_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.JobOpeningID);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.JobOpeningID, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void LastNameLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.LastName);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.LastName, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void SSNLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.SSN);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.SSN, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void StateLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.State);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.State, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void WorkPhoneLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.WorkPhone);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.WorkPhone, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        public virtual void ZIPLabel_Click(object sender, System.EventArgs args)
        {
          // Find the matching sort order item.

          OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.ZIP);
          if (sd == null)
          {
            CurrentSortOrder.Reset();
            CurrentSortOrder.Add(ApplicationsTable.ZIP, OrderByItem.OrderDir.Asc);
          }
          else
          {
            sd.Reverse();
          }

          DataChanged = true;
        }
        /// <summary>
        /// Asks for one blank row. The row is created later by AddNewRecords during the PreRender
        /// reload, so no database work happens inside this transaction.
        /// </summary>
        public virtual void ApplicationsAddButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
        
          try {
            DbUtils.StartTransaction();

            AddNewRecord = 1;
            DataChanged = true;
            
            this.Page.CommitTransaction(sender);
            
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);

            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        /// <summary>
        /// Deletion is deferred: the selected rows are hidden and their ids recorded, and the
        /// database is changed only by a later SaveData. Nothing happens on a page refresh. An
        /// empty selection throws and is shown as an alert.
        /// </summary>
        public virtual void ApplicationsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
        
          try {
            DbUtils.StartTransaction();

            if(!this.Page.IsPageRefresh)
            {
              DeleteSelectedRecords(true);
            }

            this.Page.CommitTransaction(sender);

          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);

            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        /// <summary>
        /// Goes to the edit page for the selected record. The "{PK}" token is filled in through
        /// this control's expression evaluation and then the page's. When no row is selected the
        /// URL still holds "{", so EvaluateExpressions throws, the catch shows an alert, and no
        /// redirect happens.
        /// </summary>
        public virtual void ApplicationsEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          string url = @"../Applications/EditApplications.aspx?Applications={PK}";
          bool _shouldApplyUrlFilters = true;
          string errorMessage = null;
            
          // OPEN DETAILS PAGE IN EDIT MODE
        
          try {
            DbUtils.StartTransaction();

            url = this.ModifyRedirectUrl(url, "", false);
            url = this.Page.ModifyRedirectUrl(url, "", false);
            this.Page.CommitTransaction(sender);

          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);
              _shouldApplyUrlFilters = false;
              Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          if (_shouldApplyUrlFilters) {
            
            // Controls are saved to session before leaving, so filters, sort and paging come back
            // through Control_Init when the user returns.
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.Response.Redirect(url);
          }
          else if (errorMessage != null && !_shouldApplyUrlFilters)
          {
            this.Page.ShouldSaveControlsToSession = true;
            this.Page.CloseWindow(true);
          }
        }

        /// <summary>
        /// Finds the table control by id on the page, forces a reset reload, and drops pending
        /// deletions from both session and memory, so rows hidden by Delete show again and unsaved
        /// new rows are discarded.
        /// </summary>
        public virtual void ApplicationsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try {
            ApplicationsTableControl ctl = (ApplicationsTableControl) this.Page.FindControlRecursively("ApplicationsTableControl");
            ctl.ResetData = true;
            
            ctl.RemoveFromSession(ctl, "DeletedRecordIds");
            ctl.DeletedRecordIds = null;
          } catch (Exception ex) {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        /// <summary>
        /// Clears search and filters and restores the sort order like ResetControl, but keeps
        /// PageIndex and sets DataChanged so PreRender reloads. LoadData clamps the index if the
        /// unfiltered result has fewer pages.
        /// </summary>
        public virtual void ApplicationsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
          try {
            this.FirstNameFilter.ClearSelection();
            this.JobOpeningIDFilter.ClearSelection();
            this.ApplicationsSearch.Text = "";
            this.CurrentSortOrder.Reset();
            if (InSession(this, "Order_By"))
              CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            else
              CurrentSortOrder = new OrderBy(true,true);
            this.DataChanged = true;
          } catch (Exception ex) {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        /// <summary>
        /// Saves inside a transaction and skips the work on a page refresh. When a row save throws,
        /// the rollback runs and ErrorOnPage stops the reload, so the user's edits stay on screen.
        /// The new-record flags and pending deletions are cleared only after the commit succeeds.
        /// </summary>
        public virtual void ApplicationsSaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
        
          try {
            DbUtils.StartTransaction();

            if(!this.Page.IsPageRefresh)
            {
              this.SaveData();
            }

            this.Page.CommitTransaction(sender);
foreach (ApplicationsTableControlRow recCtl in this.GetRecordControls())
              {
                  recCtl.IsNewRecord = false ;
              }
              this.DeletedRecordIds = null;
            
          } catch (Exception ex) {
            this.Page.RollBackTransaction(sender);

            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        /// <summary>
        /// Only flags a reload. CreateWhereClause reads the search text when LoadData runs in
        /// PreRender.
        /// </summary>
        public virtual void ApplicationsSearchButton_Click(object sender, System.EventArgs args)
        {
        
          try {
            DataChanged = true;
          } catch (Exception ex) {
            Page.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          }
        }

        protected virtual void FirstNameFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
          DataChanged = true;
        }

        protected virtual void JobOpeningIDFilter_SelectedIndexChanged(object sender, System.EventArgs args)
        {
          DataChanged = true;
        }

    #region Section 2: Public properties and methods and data members.

    
    /// <summary>
    /// Rows per page. The TotalRecords setter recomputes TotalPages only when this is greater than
    /// 0.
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
    private int _PageSize;
    
    /// <summary>
    /// Zero-based index of the page shown. Handlers may set it out of range, and LoadData clamps it
    /// after counting.
    /// </summary>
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
    private int _PageIndex;
    
    /// <summary>
    /// Setting the count also sets TotalPages by rounding up. For example, 0 records gives 0 pages,
    /// 10 gives 1 and 11 gives 2 with PageSize 10. With PageSize 0 or less, TotalPages keeps its
    /// old value.
    /// </summary>
    public int TotalRecords
    {
      get
      {
        return _TotalRecords;
      }
      set
      {
        if (PageSize > 0)
          TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(PageSize)));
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
    /// Set by the Last button; LoadData then moves PageIndex to the last page after counting.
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
    /// <summary>
    /// Tells Control_PreRender to reload and rebind. Event handlers set it so the query runs once,
    /// after every change in the postback has been applied.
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
      private bool _DataChanged;

      /// <summary>
      /// Like DataChanged, it forces a reload, and it also makes AddNewRecords drop the pending new
      /// rows instead of carrying them over.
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
        
      private bool _ResetData;

      /// <summary>
      /// Number of blank rows to add on the next reload. AddNewRecords sets it back to 0.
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
      private int _AddNewRecord;

      /// <summary>
      /// The sort used by LoadData. Header clicks change this object in place, and it is saved as
      /// XML in view state and session.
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
      private OrderBy _CurrentSortOrder;
    
      /// <summary>
      /// Records in the order their rows are shown: new rows first, then the fetched page. DataBind
      /// pairs them with repeater items by index.
      /// </summary>
      public ApplicationsRecord[] DataSource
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
      private ApplicationsRecord[] _DataSource;
      
        /// <summary>
        /// Each control property searches the control tree by id on every access and casts the
        /// result directly, so a control of another type under that id throws.
        /// </summary>
        public System.Web.UI.WebControls.LinkButton AddressLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("AddressLabel")));
          }
        }

        public System.Web.UI.WebControls.ImageButton ApplicationsAddButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("ApplicationsAddButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton ApplicationsDeleteButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("ApplicationsDeleteButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton ApplicationsEditButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("ApplicationsEditButton")));
          }
        }

        /// <summary>
        /// The pager is used through the IPagination interface; its buttons and textboxes drive the
        /// paging handlers and BindPaginationControls.
        /// </summary>
        public IPagination ApplicationsPagination
        {
          get
          {
            return ((IPagination)(this.FindControlRecursively("ApplicationsPagination")));
          }
        }

        public System.Web.UI.WebControls.ImageButton ApplicationsRefreshButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("ApplicationsRefreshButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton ApplicationsResetButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("ApplicationsResetButton")));
          }
        }

        public System.Web.UI.WebControls.ImageButton ApplicationsSaveButton
        {
          get
          {
            return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("ApplicationsSaveButton")));
          }
        }

        public System.Web.UI.WebControls.TextBox ApplicationsSearch
        {
          get
          {
            return ((System.Web.UI.WebControls.TextBox)(this.FindControlRecursively("ApplicationsSearch")));
          }
        }

        public IThemeButton ApplicationsSearchButton
        {
          get
          {
            return ((IThemeButton)(this.FindControlRecursively("ApplicationsSearchButton")));
          }
        }

        public System.Web.UI.WebControls.Literal ApplicationsTitle
        {
          get
          {
            return ((System.Web.UI.WebControls.Literal)(this.FindControlRecursively("ApplicationsTitle")));
          }
        }

        /// <summary>
        /// The select-all checkbox; LoadData unchecks it after each reload.
        /// </summary>
        public System.Web.UI.WebControls.CheckBox ApplicationsToggleAll
        {
          get
          {
            return ((System.Web.UI.WebControls.CheckBox)(this.FindControlRecursively("ApplicationsToggleAll")));
          }
        }

        public System.Web.UI.WebControls.LinkButton AvaliableToStartLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("AvaliableToStartLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton CityLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("CityLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton EmailAddressLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("EmailAddressLabel")));
          }
        }

        public System.Web.UI.WebControls.DropDownList FirstNameFilter
        {
          get
          {
            return ((System.Web.UI.WebControls.DropDownList)(this.FindControlRecursively("FirstNameFilter")));
          }
        }

        public System.Web.UI.WebControls.Literal FirstNameLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.Literal)(this.FindControlRecursively("FirstNameLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton FirstNameLabel1
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("FirstNameLabel1")));
          }
        }

        public System.Web.UI.WebControls.LinkButton HomePhoneLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("HomePhoneLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton ImageLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("ImageLabel")));
          }
        }

        public System.Web.UI.WebControls.DropDownList JobOpeningIDFilter
        {
          get
          {
            return ((System.Web.UI.WebControls.DropDownList)(this.FindControlRecursively("JobOpeningIDFilter")));
          }
        }

        public System.Web.UI.WebControls.Literal JobOpeningIDLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.Literal)(this.FindControlRecursively("JobOpeningIDLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton JobOpeningIDLabel1
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("JobOpeningIDLabel1")));
          }
        }

        public System.Web.UI.WebControls.LinkButton LastNameLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("LastNameLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton SSNLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("SSNLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton StateLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("StateLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton WorkPhoneLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("WorkPhoneLabel")));
          }
        }

        public System.Web.UI.WebControls.LinkButton ZIPLabel
        {
          get
          {
            return ((System.Web.UI.WebControls.LinkButton)(this.FindControlRecursively("ZIPLabel")));
          }
        }

        
        /// <summary>
        /// Hands the URL to the page's expression evaluation with this control as the source, so
        /// tokens can come from the selected row.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
            return Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        /// <summary>
        /// When the URL has parameters meant for this control, the first selected row's record
        /// fills them. With no selected row and a "{" in the URL it throws the localized
        /// "Err:NoRecSelected" message, and otherwise the URL is passed through unchanged.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
          bool iSA = this.AreAnyUrlParametersForMe(url,arg);
          if (iSA) {
            ApplicationsTableControlRow rec = GetSelectedRecordControl();
            if (rec == null && url.IndexOf("{") >= 0) {
              // Localization.
                throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
            }
            
                      ApplicationsRecord urlParam = null;
                      if (rec != null) {
                      urlParam = rec.GetRecord();
            }
                      return EvaluateExpressions(url, arg, urlParam, bEncrypt);
          }
          return url;
        }
      
        // ShowSelectedRecords
        public virtual int GetSelectedRecordIndex()
        {
          
	  // Returns the repeater position of the first checked row, or -1 when none is checked. Hidden
	  // rows are counted too, so the result is a position among all items.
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

        // ShowSelectedRecords
        public virtual ApplicationsTableControlRow GetSelectedRecordControl()
        {
          // Returns only the first checked row in repeater order, or null when none is checked;
          // the other checked rows are ignored.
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

        // ShowSelectedRecords
        public virtual ApplicationsTableControlRow[] GetSelectedRecordControls()
        {
          
          // Collects checked rows in repeater order. Deferred deletion unchecks the rows it hides,
          // so they are not picked up again.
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

        // ShowSelectedRecords
        public virtual void DeleteSelectedRecords(bool deferDeletion)
        {
          // Throws the localized no-selection error when nothing is checked, before any row is
          // touched.
          ApplicationsTableControlRow[] recList = this.GetSelectedRecordControls();
          if (recList.Length == 0)
          {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
          }
          
          foreach (ApplicationsTableControlRow recCtl in recList)
          {
            // Deferred mode hides and unchecks each row and records only the saved rows for
            // deletion; new rows just disappear. Immediate mode deletes each row at once and flags
            // a reset reload.
            if (deferDeletion)
            {
              if (!recCtl.IsNewRecord)
              {
                this.AddToDeletedRecordIds(recCtl);
              }
              recCtl.Visible = false;
              
                  recCtl.ApplicationsRecordRowSelection.Checked = false;
            }
            else
            {

              recCtl.Delete();
              this.DataChanged = true;
              this.ResetData = true;
            }
          }
        }
		

        // ShowSelectedRecords_ReturnsArray
        public ApplicationsTableControlRow[] GetRecordControls()
        {
          // Returns every row control in repeater order, hidden ones included. It returns null
          // when the repeater is not found and an empty array when it has no items.
          ArrayList recList = new ArrayList();
          Repeater rep = ((Repeater)(this.FindControl("ApplicationsTableControlRepeater")));

          if (rep == null)
            return null;

          foreach (RepeaterItem repItem in rep.Items)
          {
            
            ApplicationsTableControlRow recControl = ((ApplicationsTableControlRow)(repItem.FindControl("ApplicationsTableControlRow")));
                  recList.Add(recControl);
          }

          return (ApplicationsTableControlRow[])(recList.ToArray(typeof(ApplicationsTableControlRow)));
        }
      


        /// <summary>
        /// Hides the base Page with the application page type so its helpers can be called. The
        /// direct cast throws when the control sits on any other kind of page.
        /// </summary>
        public new JobApplication.UI.BaseApplicationPage Page 
        {
          get {
            return ((JobApplication.UI.BaseApplicationPage)(base.Page));
          }
        }
        
      #endregion
  
    }
  

#endregion

}
