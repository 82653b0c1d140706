namespace JobApplication.UI.Controls.ShowApplicationsRecordInTable
{
  #region Section 1: Using Directives
  using System;
  using System.Configuration;
  using System.Collections;
  using System.Collections.Generic;
  using System.Threading;
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Text.RegularExpressions;

  using BaseClasses;
  using BaseClasses.Utils;
  using BaseClasses.Data;

  using JobApplication.Business;
  using JobApplication.Data;
  using JobApplication.UI;
  
  
  #endregion

  #region Section 2: Class Declaration

  /// <summary>
  /// The table keeps page, sort, filters and rows marked for deletion in view state across
  /// postbacks and in session across redirects. Its rows are ApplicationsTableControlRow items
  /// inside "ApplicationsTableControlRepeater".
  /// </summary>
  public class BaseApplicationsTableControl : BaseApplicationTableControl
    {
    #endregion

    #region Section 3: Class Constructor
    //
    // Class Constructor
    //
    // Define the constructor for this class.
    //
    public BaseApplicationsTableControl() {
      // These are attached in the constructor so they are in place before this control's Init is
      // raised.
      this.Init += new System.EventHandler(Control_Init);
      this.Load += new System.EventHandler(Control_Load);
      this.PreRender += new System.EventHandler(Control_PreRender);      
    }
    #endregion
  
    #region Section 4: Reading Data from Other Controls
    //
    // The code in the Control_Init event handler is executed in the Init event 
    // of the standard ASP.NET life-cycle. During the Init event of the
    // ASP.NET control life-cycle, you should only put code that does not borrow
    // values from other controls, as this may cause bugs. This section is for 
    // code you want to execute on each invocation of this page.
    //
    // The UI displays information that is calculated based on user input, or
    // on variables from the parent page or other web UI user controls. For this 
    // best case practice implementation, you should complete the following three 
    // steps, so the values in the UI are available when this user control is 
    // initializing:
    //
    // 1) Override the OnInit method of the parent page, and and put
    //    code there to copy the control values you want to access to the 
    //    target control's (this user control's) values. 
    // 2) Override the OnInit method of the target control (this user control) 
    //    to set up references to any other web UI controls on the page
    //    whose state you set from the parent page (control initialization step 2)
    // 3) Read values from the target controls (this user control) in the
    //    Control_Init event. 
    //

    
    #endregion

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
      // 
      // If any event handlers are declared in the .aspx file, and these are
      // causing an error, it may be caused by the event handler being called
      // in the constructor.
      // 
      CityFilter.SelectedIndexChanged += new System.EventHandler(this.CityFilter_SelectedIndexChanged);
      // Event handlers are not kept between requests, so they are attached on every Init.
      StateFilter.SelectedIndexChanged += new System.EventHandler(this.StateFilter_SelectedIndexChanged);

      // Values are restored from session only on the first request. On postbacks the posted value
      // is kept.
      if (!Page.IsPostBack) 
      {
        // Control's value was saved in the session
        string initValue = null;

        if (InSession(this.ApplicationsSearch))
        {
          initValue = GetFromSession(this.ApplicationsSearch);
        }
                
        // An empty saved value is ignored, so the box keeps what the markup gave it.
        if (initValue != null && 
            initValue !="")
        {
          this.ApplicationsSearch.Text = initValue; 
        }
      }

      if (!Page.IsPostBack) 
      {
        // Control's value was saved in the session
        string initValue = null;

        if (InSession(this.AvaliableToStartFromFilter))
        {
          initValue = GetFromSession(this.AvaliableToStartFromFilter);
        }
                
        if (initValue != null && 
            initValue !="")
        {
          this.AvaliableToStartFromFilter.Text = initValue; 
        }
      }

      if (!Page.IsPostBack) 
      {
        // Control's value was saved in the session
        string initValue = null;

        if (InSession(this.AvaliableToStartToFilter))
        {
          initValue = GetFromSession(this.AvaliableToStartToFilter);
        }
                
        if (initValue != null && 
            initValue !="")
        {
          this.AvaliableToStartToFilter.Text = initValue; 
        }
      }

      if (!Page.IsPostBack) 
      {
        // Control's value was saved in the session
        string initValue = null;

        if (InSession(this.CityFilter))
        {
          initValue = GetFromSession(this.CityFilter);
        }
                
        if (initValue != null && 
            initValue !="")
        {
          // The saved value is added as an item first so SelectedValue has an entry to match.
          // PopulateCityFilter later clears the list, rebuilds it and selects the value again.
          CityFilter.Items.Add(new ListItem(initValue, initValue));
          CityFilter.SelectedValue = initValue; 
        }
      }

      if (!Page.IsPostBack) 
      {
        // Control's value was saved in the session
        string initValue = null;

        if (InSession(this.StateFilter))
        {
          initValue = GetFromSession(this.StateFilter);
        }
                
        if (initValue != null && 
            initValue !="")
        {
          StateFilter.Items.Add(new ListItem(initValue, initValue));
          StateFilter.SelectedValue = initValue; 
        }
      }

      // On a postback, LoadViewState runs after Init and replaces the sort order, page index and
      // page size read here.
      if (InSession(this, "Order_By"))
      {
        // A sort order saved to session before a redirect is restored. Otherwise the default is
        // AvaliableToStart ascending, the same default used by ResetControl and the Reset button.
        CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null)); 
      }
      else
      {
        CurrentSortOrder = new OrderBy(true, true);
        CurrentSortOrder.Add(ApplicationsTable.AvaliableToStart, OrderByItem.OrderDir.Asc);
      }

      // Page size defaults to 10 and page index to 0 when nothing was saved. A non-numeric stored
      // value makes Convert.ToInt32 throw.
      PageSize = System.Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
      PageIndex = System.Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
      // Session values are used once: after being copied into the controls above they are removed.
      // This must run after all the reads above.
      ClearControlsFromSession();
    }

    #region Section 6: Initializing the Web User Controls
    //
    // The code in this Control_Load event handler is executed in the Load event 
    // of the standard ASP.NET life-cycle. If you want to generate any HTML 
    // output, use the Control_PreRender event, not the Control_Load event.
    //
    // Typically, you should put event handler initialization code in the 
    // Control_Load event handler; you can call event handlers in Section 11 and
    // implement custom event behavior in Sections 13, 14, and 19.
    // The code in the Control_Load event runs on every invocation of this 
    // control, whereas the code in the Control_Init event only runs
    // once when this user control runs. 
    //
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      // Setup the click handlers here.

      SaveControlsToSession_Ajax();
      // The resource text is placed inside single quotes in the script, so it must not contain a
      // single quote or a line break.
      ApplicationsDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");
      // Click handlers are attached on every Load. They must be in place before postback events
      // are raised, which happens after Load.
      ApplicationsPagination.FirstPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_FirstPage_Click);
      ApplicationsPagination.LastPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_LastPage_Click);
      ApplicationsPagination.NextPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_NextPage_Click);
      ApplicationsPagination.PageSizeButton.Click += new System.EventHandler(this.ApplicationsPagination_PageSizeButton_Click);
      ApplicationsPagination.PreviousPage.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPagination_PreviousPage_Click);
      this.AddressLabel.Click += new System.EventHandler(this.AddressLabel_Click);
      this.AvaliableToStartLabel.Click += new System.EventHandler(this.AvaliableToStartLabel_Click);
      this.ImageLabel.Click += new System.EventHandler(this.ImageLabel_Click);
      this.SSNLabel.Click += new System.EventHandler(this.SSNLabel_Click);
      this.ApplicationsCopyButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsCopyButton_Click);
      this.ApplicationsDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsDeleteButton_Click);
      this.ApplicationsEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsEditButton_Click);
      this.ApplicationsExportCSVButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsExportCSVButton_Click);
      this.ApplicationsExportExcelButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsExportExcelButton_Click);
      this.ApplicationsImportButton.PostBackUrl = "../Shared/SelectFileToImport.aspx?TableName=Applications";
      // The script opens the encrypted import URL in a 700 by 500 popup centered on screen and
      // returns false so the button does not post back. An availWidth of 1920 gives left = (1920 -
      // 700) / 2 = 610.
      this.ApplicationsImportButton.Attributes["onClick"] = "window.open('" + Page.EncryptUrlParameter(this.ApplicationsImportButton.PostBackUrl) + "','importWindow', 'width=700, height=500,top='" + 
      " +(screen.availHeight-500)/2 + ',left=' + (screen.availWidth-700)/2+ ', resizable=yes"+ 
      ", scrollbars=yes,modal=yes'); return false;";
      this.ApplicationsImportButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsImportButton_Click);
      this.ApplicationsNewButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsNewButton_Click);
      this.ApplicationsPDFButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsPDFButton_Click);
      this.ApplicationsRefreshButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsRefreshButton_Click);
      this.ApplicationsResetButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsResetButton_Click);
      this.ApplicationsWordButton.Click += new System.Web.UI.ImageClickEventHandler(this.ApplicationsWordButton_Click);
      // Theme buttons expose the inner button through Button, and the handler is attached there.
      this.ApplicationsFilterButton.Button.Click += new System.EventHandler(this.ApplicationsFilterButton_Click);
      this.ApplicationsSearchButton.Button.Click += new System.EventHandler(this.ApplicationsSearchButton_Click);
    }
    #endregion
  
    #region Section 7: Setting the Control Properties
    // 
    // Sections 8, 9, 10, 11, 12, 13, and 14 are where you customize the
    // data in the page. Section 8 needs to be completed first; then you
    // can choose the order in which you want to complete the others.
    //
    //
    // Section 8: Code to read data from database and write to user controls
    //
    // This section contains methods that access the underlying ADO.NET
    // layer, and display data in the user interface. The BaseTable object auto
    // generated by BaseBuilder contains method to read, insert, modify and delete
    // from a database table. Any changes to the database should be made by calling
    // the methods in BaseTable objects contained in the businessLogic directory.
    //
    public virtual void LoadData()
    {
      try
      {
        WhereClause wc = CreateWhereClause();
        // A clause with RunQuery off means no query runs. The table shows no records, but
        // AddNewRecords still runs so blank entry rows can appear.
        if(wc != null && !(wc.RunQuery))
        {
          // Initialize an empty array of records
          ArrayList alist = new ArrayList(0);
          Type recordType = typeof(JobApplication.Business.ApplicationsRecord);
          DataSource = (JobApplication.Business.ApplicationsRecord[])(alist.ToArray(recordType));
          AddNewRecords();
          // Note: there are no records, so no need to call GetUIData(); 
          // no record controls are created.   
          return;
        }
        // Retrieve the records and set the table DataSource 
        // Only PageSize records are fetch starting at PageIndex

        OrderBy orderBy = CreateOrderBy();
        GetPageSize();

        // TotalRecords is assigned only after the page size is settled, because its setter derives
        // TotalPages from the current PageSize.
        TotalRecords = ApplicationsTable.GetRecordCount(wc);
        // The requested page is forced into range here. If the last page was asked for, or the
        // index lies past the end (index 5 with 3 pages), it becomes TotalPages - 1, here 2. With
        // no pages, or a negative index, it falls back to 0.
        if (TotalPages > 0 && PageIndex >= 0)
        {
          if (DisplayLastPage || PageIndex >= TotalPages)
          {
            PageIndex = TotalPages - 1;
          }
        }
        else
        {
          PageIndex = 0;
        }

        if(TotalRecords <= 0)
        {
          // Initialize an empty array of records
          ArrayList alist = new ArrayList(0);
          Type recordType = typeof(JobApplication.Business.ApplicationsRecord);
          DataSource = (JobApplication.Business.ApplicationsRecord[])(alist.ToArray(recordType));
        }
        else if (AddNewRecord > 0)
        {
          // We are adding a new record, so get all of the records within the 
          // current range (do not move to the first page)
          ArrayList alist = new ArrayList(0);
          // While rows are being added, the page is rebuilt from the records already shown instead
          // of being queried again. The user stays on the same rows and keeps unsaved edits
          // through PreservedUIData. New rows are skipped here because AddNewRecords puts them
          // back in front.
          foreach (ApplicationsTableControlRow recCtl in GetRecordControls())
          {
            if (!recCtl.IsNewRecord)
            {
              recCtl.DataSource = recCtl.GetRecord();
              recCtl.GetUIData();
              alist.Add(recCtl.DataSource);
              UIData.Add(recCtl.PreservedUIData());
            }
          }
          Type recordType = typeof(JobApplication.Business.ApplicationsRecord);    
          DataSource = (JobApplication.Business.ApplicationsRecord[])(alist.ToArray(recordType));
        }
        else
        {
          // Get the records from the database
          DataSource = ApplicationsTable.GetRecords(wc, orderBy, PageIndex, PageSize);
        }

        // This runs in every branch, including an empty result, so blank entry rows appear even
        // when no record matches.
        AddNewRecords();   
        // Initialize the page's state of selected records, if it is not already set.
        ApplicationsToggleAll.Checked = false;
      }
      catch (Exception ex)
      {
        // The inner message is folded into the text so the single alert raised in
        // Control_PreRender shows both. The new exception wraps ex.InnerException, not ex itself.
        string exMessage = ex.Message;
        if (ex.InnerException != null)
        {
          exMessage += " InnerException: " + ex.InnerException.Message;
        }
        throw new Exception(exMessage, ex.InnerException);
      }
    }

    public override void DataBind()
    {
      //
      // Bind the data to the UI controls in this panel
      // 
      base.DataBind();

      if (this.DataSource == null)
      {
        return;
      }

      // The pagination display is set before the rows are bound.
      BindPaginationControls();

      // For each table row, call that rows DataBind() method, which sets the rows visibility and 
      // ensures that each row's UI is set consistent with the data in the row's record.
      System.Web.UI.WebControls.Repeater rep = 
        (System.Web.UI.WebControls.Repeater)this.FindControl("ApplicationsTableControlRepeater");
      if (rep == null)
      {
        return;
      }
      rep.DataSource = this.DataSource;      
      rep.DataBind();

      int index = 0;      
      foreach (RepeaterItem repItem in rep.Items)
      {
        ApplicationsTableControlRow recControl =
          (ApplicationsTableControlRow)(repItem.FindControl("ApplicationsTableControlRow"));        
        // Repeater items are created from the DataSource just bound, so an item's position equals
        // its array index.
        recControl.DataSource = this.DataSource[index];
        // UIData can be shorter than DataSource, for example after a plain database load. Rows
        // past its end get no previous UI state.
        if (this.UIData.Count > index)
        {
          recControl.PreviousUIData = UIData[index];
        }
        recControl.DataBind();
        // Rows marked for deferred deletion stay in the data but are hidden until SaveData deletes
        // them.
        recControl.Visible = !InDeletedRecordIds((ApplicationsTableControlRow)recControl);
        index += 1;
      }
      // Filter lists are rebuilt after the rows on every bind.
      SetAddressLabel();
      SetApplicationsSearch();
      SetAvaliableToStartLabel();
      SetAvaliableToStartLabel1();
      SetCityFilter();
      SetCityLabel();
      SetContactLabel();
      SetImageLabel();
      SetJobOpeningsRecordControlLabel();
      SetNameLabel();
      SetSSNLabel();
      SetStateFilter();
      SetStateLabel();
      SetFormulaControls();
    }

    //
    // Each of these methods can be overridden in form ApplicationsTableControl 
    // which can refine functionality, which is found in the 
    // Controls subdirectory, file ShowApplicationsRecordInTable\ApplicationsTableControl.cs
    //

    public virtual void SetFormulaControls()
    {
    }

    public virtual void RegisterPostback()
    {
      // Export buttons are full postback triggers because their handlers write a file into the
      // response, which a partial update cannot deliver.
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsExportCSVButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsExportExcelButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsPDFButton"));
      Page.RegisterPostBackTrigger(MiscUtils.FindControlRecursively(this, "ApplicationsWordButton"));
    }

    // Use this overload
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      // The result is "" when the formula yields null. With a format it goes through
      // BaseFormulaUtils.Format, otherwise through ToString.
      FormulaEvaluator evaluator = new FormulaEvaluator();
      evaluator.DataSource = dataSourceForEvaluate;
      evaluator.CallingControl = this;
      object evalResult = evaluator.Evaluate(formula);
      if (evalResult == null) return "";
      else if (format != null)
        return BaseFormulaUtils.Format(evalResult, format);
      else
        return evalResult.ToString();
    }

    public virtual string EvaluateFormula(string formula)
    {
      // The formula is evaluated with no record and no format.
      return EvaluateFormula(formula, (BaseRecord)null, (string)null);
    }

    // Or this overload
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) {
      return EvaluateFormula(formula, dataSourceForEvaluate, (string)null);
    }
        
    public virtual void ResetControl()
    {
      this.CityFilter.ClearSelection();
      this.StateFilter.ClearSelection();
      this.ApplicationsSearch.Text = "";
      this.AvaliableToStartFromFilter.Text = "";
      this.AvaliableToStartToFilter.Text = "";
      // The sort is emptied, then replaced by the session copy if one exists, otherwise by the
      // default AvaliableToStart ascending.
      CurrentSortOrder.Reset();

      if (InSession(this, "Order_By"))
      {
        CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null)); 
      }
      else
      {
        CurrentSortOrder = new OrderBy(true, true);
        CurrentSortOrder.Add(ApplicationsTable.AvaliableToStart, OrderByItem.OrderDir.Asc);
      }

      this.PageIndex = 0;
    }
    
    #endregion

    #region Section 9: Code to Read Filter and Sort Expression and get Records
    // THis sections gets records from the database using the businessLogic layer,
    // as well as the filter and sorting information used for searching and sorting. 
    //
    protected virtual void BindPaginationControls()
    {
      // With 3 pages and index 2, First and Previous are enabled, Next and Last are disabled, and
      // the box shows "3". With no records, all four are disabled and the box shows "0".
      if (this.PageIndex == 0)
      {
        this.ApplicationsPagination.FirstPage.Enabled = false;
      }
      else
      {
        this.ApplicationsPagination.FirstPage.Enabled = true;
      }

      if (this.PageIndex == TotalPages - 1)
      {
        this.ApplicationsPagination.LastPage.Enabled = false;
      }
      else
      {
        this.ApplicationsPagination.LastPage.Enabled = true;
      }
      if (this.TotalPages == 0)
      {
        this.ApplicationsPagination.LastPage.Enabled = false;
      }

      if (this.PageIndex == TotalPages - 1)
      {
        this.ApplicationsPagination.NextPage.Enabled = false;
      }
      else
      {
        this.ApplicationsPagination.NextPage.Enabled = true;
      }
      if (this.TotalPages == 0)
      {
        this.ApplicationsPagination.NextPage.Enabled = false;
      }

      if (this.PageIndex == 0)
      {
        this.ApplicationsPagination.PreviousPage.Enabled = false;
      }
      else
      {
        this.ApplicationsPagination.PreviousPage.Enabled = true;
      }

      if (TotalPages > 0)
      {
        this.ApplicationsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      }
      else
      {
        this.ApplicationsPagination.CurrentPage.Text = "0";
      }
      this.ApplicationsPagination.PageSize.Text= this.PageSize.ToString();
      this.ApplicationsPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.ApplicationsPagination.TotalPages.Text = this.TotalPages.ToString();
    }

    public virtual void SaveData()
    {
      // Rows marked for deletion are deleted and visible rows are saved. Hidden rows that are not
      // marked are left alone.
      foreach (ApplicationsTableControlRow recControl in this.GetRecordControls())
      {
        if (InDeletedRecordIds(recControl))
        {
          recControl.Delete();
        }
        else if (recControl.Visible)
        {
          recControl.SaveData();
        }
      }

      // After saving, every row counts as stored and the deletion list is emptied. ResetData makes
      // the next load reload from the database and drop unsaved new rows.
      this.DataChanged = true;
      this.ResetData = true;
      foreach (ApplicationsTableControlRow recCtrl in GetRecordControls())
      {
        recCtrl.IsNewRecord = false;
      }
      this.DeletedRecordIds = null;
    }

    public virtual OrderBy CreateOrderBy()
    {
      return CurrentSortOrder;
    }

    /// <summary>
    /// Property: ParentSelectedKeyValue
    /// Purpose: Tracks the value in the parent table
    /// DB table that's is used by this table control on the current page.
    /// </summary>
    public string ParentSelectedKeyValue
    {
      get { return parentSelectedKeyValue; }
      set { parentSelectedKeyValue = value; }
    }

    /// <summary>
    /// Create a where clause for the filter.
    /// </summary>
    /// <returns>
    /// An instance of the WhereClause class that contains the filter parameters
    /// currently selected on the page.
    /// </returns>
    /// Normally you would want to override this method at the control level
    /// <example>
    /// If the returned WhereClause object is null, then no query will be run.
    /// This code snippet shows how to have no records returned when this page loads.
    /// <code>
    /// if(NotFirstLoad)
    /// {
    ///   return null;
    /// }
    /// </code>
    /// </example>
    /// 
    public virtual WhereClause CreateWhereClause()
    {
      // Any inner filter left on the shared table instance is cleared before a new clause is
      // built.
      JobApplication.Business.ApplicationsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause() Compose the WHERE clause consisting of:
      // 1. Static clause defined at design time.
      // 2. User selected filter criteria.
      // 3. User selected search text.

      // Static Where Clause expressions. 
      // ApplicationsSearch: CreateWhereClause

      // Start ApplicationsSearch clause.
      if(MiscUtils.IsValueSelected(ApplicationsSearch))
      {
        string searchText = null;
          
        // Strip of the transparent search selection indicators "..." if one exist in 
        // either end of the ApplicationsSearch control. They are shown to the user as a visual anchor 
        // for the search text.
        if (ApplicationsSearch.Text.StartsWith("..."))  
        {
          // Suggestions carry "..." where text was cut, and picking one puts them into the box.
          // They are removed here and the box text is updated, so "...Smith" becomes "Smith".
          ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(3, ApplicationsSearch.Text.Length - 3);
        }
        if (ApplicationsSearch.Text.EndsWith("...")) 
        {
          ApplicationsSearch.Text = ApplicationsSearch.Text.Substring(0, ApplicationsSearch.Text.Length - 3);
        }

        searchText = MiscUtils.GetSelectedValue(ApplicationsSearch, GetFromSession(this.ApplicationsSearch));
        if(MiscUtils.IsValueSelected(ApplicationsSearch))
        {
          WhereClause tmpWC;
          tmpWC = new WhereClause();
          // First name OR last name containing the text forms its own clause, which is ANDed with
          // the other filters.
          tmpWC.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
          tmpWC.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, searchText, true, false);
          wc.iAND(tmpWC);
        }
      }      // End ApplicationsSearch clause.
  
      // Compose filter expression from FilterPanel
      if(MiscUtils.IsValueSelected(AvaliableToStartFromFilter))
      {
        string avaliableToStartFromFilterValue = MiscUtils.GetSelectedValue(AvaliableToStartFromFilter, GetFromSession(this.AvaliableToStartFromFilter));
        System.DateTime avaliableToStartFromFilterValueTemp = DateParser.ParseDate(avaliableToStartFromFilterValue, "G");
        // The from date is widened to the start of its day, so a value entered with a time such as
        // 14:30 still includes that whole day.
        avaliableToStartFromFilterValue = avaliableToStartFromFilterValueTemp.ToShortDateString() + " 00:00:00";
        wc.iAND(ApplicationsTable.AvaliableToStart, BaseClasses.Data.BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, avaliableToStartFromFilterValue, false, false);
      }
  
      // Compose filter expression from FilterPanel
      if(MiscUtils.IsValueSelected(AvaliableToStartToFilter))
      {
        string avaliableToStartToFilterValue = MiscUtils.GetSelectedValue(AvaliableToStartToFilter, GetFromSession(this.AvaliableToStartToFilter));
        // The to date is moved to 23:59:59 of its day so records on the end date itself are
        // included. The date part follows the current culture's short date format.
        avaliableToStartToFilterValue = DateParser.ParseDate(avaliableToStartToFilterValue, "G").ToShortDateString() + " 23:59:59";
        wc.iAND(ApplicationsTable.AvaliableToStart, BaseClasses.Data.BaseFilter.ComparisonOperator.Less_Than_Or_Equal, avaliableToStartToFilterValue, false, false);
      }
  
      // Compose filter expression from FilterPanel
      if(MiscUtils.IsValueSelected(CityFilter)) 
      {
        // City and State must match exactly.
        wc.iAND(ApplicationsTable.City, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(CityFilter, GetFromSession(this.CityFilter)), false, false);
      }
  
      // Compose filter expression from FilterPanel
      if(MiscUtils.IsValueSelected(StateFilter)) 
      {
        wc.iAND(ApplicationsTable.State, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, MiscUtils.GetSelectedValue(StateFilter, GetFromSession(this.StateFilter)), false, false);
      }
  
      // Return the Where clause to be used in the search
      return wc;
    } // CreateWhereClause
    
    // Generates the WHERE clause that filters the records returned to those in the list
    // of auto-suggested items that match the search text in 
    // control ApplicationsSearch.
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      JobApplication.Business.ApplicationsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();

      // CreateWhereClause() Compose the WHERE clause consisting of:
      // 1. Static clause defined at design time.
      // 2. User selected filter criteria.
      // 3. User selected search text.


      // Static Where Clause expressions. 
          
      // ApplicationsSearch: GetAutoCompletionList

      // Start Search clause.
      string _AppRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];

      // The search clause applies only when the call comes from the ApplicationsSearch box.
      if(MiscUtils.IsValueSelected(searchText) && fromSearchControl == "ApplicationsSearch")
      {
        string origSearchText = searchText;
        // Strip of the transparent search selection indicators "..." if one exist in 
        // either end of the ApplicationsSearch control. They are shown to the user as a visual anchor 
        // for the search text.
        if (searchText.StartsWith("..."))  
        {
          origSearchText = searchText.Substring(3, searchText.Length - 3);
        }
        if (searchText.EndsWith("...")) 
        {
          origSearchText = searchText.Substring(0, searchText.Length - 3);
        }
        origSearchText = origSearchText.Trim();
        
        if(MiscUtils.IsValueSelected(searchText))
        {
          WhereClause tmpWC = new WhereClause();
          // In word-start mode, a name matches when it begins with the text or contains the
          // separator pattern followed by the text.
          if (StringUtils.InvariantLCase(AutoTypeAheadSearch) == "wordsstartingwithsearchstring")
          {
            tmpWC.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Starts_With, origSearchText, true, false);
            tmpWC.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators+origSearchText, true, false);
            tmpWC.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Starts_With, origSearchText, true, false);
            tmpWC.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, AutoTypeAheadWordSeparators+origSearchText, true, false);
          }
          else
          {
            tmpWC.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, origSearchText, true, false);
            tmpWC.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, origSearchText, true, false);
          }
          wc.iAND(tmpWC);
        }
      }      // End ApplicationsSearch clause.
  
      // Compose filter expression from "AvaliableToStart" filter popup, if one exists.
      string avaliableToStartFromFilterValue = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + _AppRelativeVirtualPath + "AvaliableToStartFromFilter_Ajax"];
      if(MiscUtils.IsValueSelected(avaliableToStartFromFilterValue))  
      {
        System.DateTime avaliableToStartFromFilterValueTemp = DateParser.ParseDate(avaliableToStartFromFilterValue, "G");
        avaliableToStartFromFilterValue = avaliableToStartFromFilterValueTemp.ToShortDateString() + " 00:00:00";
        wc.iAND(ApplicationsTable.AvaliableToStart, BaseClasses.Data.BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, avaliableToStartFromFilterValue, false, false);
      }
  
      // Compose filter expression from "AvaliableToStart" filter popup, if one exists.
      string avaliableToStartToFilterValue = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + _AppRelativeVirtualPath + "AvaliableToStartToFilter_Ajax"];
      if(MiscUtils.IsValueSelected(avaliableToStartToFilterValue))  
      {
        System.DateTime avaliableToStartToFilterValueTemp = DateParser.ParseDate(avaliableToStartToFilterValue, "G");
        avaliableToStartToFilterValue = avaliableToStartToFilterValueTemp.ToShortDateString() + " 23:59:59";
        wc.iAND(ApplicationsTable.AvaliableToStart, BaseClasses.Data.BaseFilter.ComparisonOperator.Less_Than_Or_Equal, avaliableToStartToFilterValue, false, false);
      }
  
      
      string cityFilterValue = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + _AppRelativeVirtualPath + "CityFilter_Ajax"];
      
      if(MiscUtils.IsValueSelected(cityFilterValue))  
      {
        
        wc.iAND(ApplicationsTable.City, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, cityFilterValue, false, false);
      }
      
  
      
      string stateFilterValue = (string)System.Web.HttpContext.Current.Session[System.Web.HttpContext.Current.Session.SessionID + _AppRelativeVirtualPath + "StateFilter_Ajax"];
      
      if(MiscUtils.IsValueSelected(stateFilterValue))  
      {
        
        wc.iAND(ApplicationsTable.State, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, stateFilterValue, false, false);
      }
      

      // Return the Where clause to be used in the search
      return wc;
    } // CreateWhereClause
    

    // Gets the list of items for the auto-completion list for the ApplicationsSearch control.
    // By default, the list is built from ApplicationsSearch with a limit of five records';
    // however, you can customize the function by modifing its data member values, business logic, or 
    // any other code here.
    // 
    // The following section is prebuild to populate the auto-completion selection list from the search control
    // by querying the database for records that contain the text typed in by the user.
    //
    // This method is called each time when the user is typing in the ApplicationsSearch
    // search control --- automatically no user code is required.
    //
    // You do not have to use the following section to build this list. You can delete this method
    // thereby overriding the auto-generated method in Base class, and
    // write your own code to populate the ApplicationsSearch selection list
    // --- but you must follow the format of the String.
    // 
    public virtual String[] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)
    {
      ArrayList resultList = new ArrayList();

      int rowNumber = 0;

      // Suggestions use word-start matching. The separator pattern given here goes into the query,
      // while FormatSuggestions gets its own regex pattern.
      WhereClause wc = CreateWhereClause(prefixText, "ApplicationsSearch", "WordsStartingWithSearchString", "[!a-zA-Z0-9]");
      // At most 5 batches of 100 records are read, so no more than 500 records are examined per
      // call. The loop ends once count suggestions exist.
      while (resultList.Count < count && rowNumber < 5)
      {

        // rowNumber is the page index at a page size of 100, so batch 0 covers records 1 to 100
        // and batch 1 covers 101 to 200.
        ApplicationsRecord[] recordList = ApplicationsTable.GetRecords(wc, null, rowNumber, 100);
        string resultItem="";

        foreach(ApplicationsRecord rec in recordList)
        {
          if (resultList.Count >= count)
          {
            break;
          }

          resultItem = rec.Format(ApplicationsTable.FirstName);
          // The contains check guarantees FormatSuggestions finds the text. It needs this because
          // it indexes resultItem at the match position.
          if ((resultItem != null) && (resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture))))
          {
            if (FormatSuggestions(prefixText, resultItem, 50,"AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList))
            {
              // Once the first name has given a suggestion, the same record's last name is
              // skipped.
              continue;
            }
          }

          resultItem = rec.Format(ApplicationsTable.LastName);
          if ((resultItem != null) && (resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).Contains(prefixText.ToUpper(Thread.CurrentThread.CurrentCulture))))
          {
            bool breakIssued4 = FormatSuggestions(prefixText, resultItem, 50,"AtBeginningOfMatchedString", "WordsStartingWithSearchString", "[^a-zA-Z0-9]", resultList);
          }
        }
        // A batch shorter than 100 means the end of the results.
        if (recordList.Length < 100)
        {
          break;
        }
        rowNumber++;
      }
      // The result is sorted. Each entry is already wrapped in double quotes by FormatSuggestions.
      resultList.Sort();
      String[] resultArray = new String[resultList.Count];
      Array.Copy(resultList.ToArray(), resultArray, resultList.Count);
      return resultArray;
    }

    /// <summary>
    /// One display string for resultItem is added to resultList. The method returns true only when
    /// a new entry was added, and false when the match does not qualify or the entry already
    /// exists. resultItem must contain prefixText (ignoring case), because the match position is
    /// used as an index.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
      int prefixIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
      String resultString = null;
      bool bSkipFormatting = false;
      bool resultValue = false;

      // In word-start mode, a match not at position 0 counts only when it follows a separator.
      // Without one, nothing is added, so a match inside a word gives no suggestion.
      if ((StringUtils.InvariantLCase(autoTypeAheadSearch) == "wordsstartingwithsearchstring") && (prefixIndex != 0))
      {
        Regex expression = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (expression.IsMatch(resultItem))
        {
          prefixIndex = expression.Match(resultItem).Index;
          bSkipFormatting = true;
        }

        // If the character at the match is a separator other than a space, the start moves back to
        // the first of the non-space characters before it. For "Mary-Ann" with "Ann", the first
        // pattern matches "-Ann" at 4. Since '-' is not a space, the second pattern matches from 0
        // and the whole "Mary-Ann" is shown.
        if (resultItem[prefixIndex].ToString() != " ")
        {
          Regex expression1 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (expression1.IsMatch(resultItem))
          {
            prefixIndex = expression1.Match(resultItem).Index;
            bSkipFormatting = true;
          }
        }
      }

      if((prefixIndex == 0) || (bSkipFormatting) || (StringUtils.InvariantLCase(autoTypeAheadSearch) == "anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText) == "atbeginningofmatchedstring")
        {
          Regex expression = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if ((StringUtils.InvariantLCase(autoTypeAheadSearch) == "anywhereinstring") && expression.IsMatch(resultItem))
          {
            prefixIndex = expression.Match(resultItem).Index;
            bSkipFormatting = true;
          }
          // The width of 50 includes the markers. A 60-character item matched at 0 shows its first
          // 47 characters plus "...". A 100-character item matched at 20 shows "..." plus 44
          // characters plus "...", both 50 long.
          if ((resultItem.Length - prefixIndex) <= columnLength) 
          {
            if (prefixIndex == 0)
            {
              resultString = resultItem;
            }
            else
            {
              resultString = "..." + resultItem.Substring(prefixIndex, resultItem.Length - prefixIndex);
            }
          }
          else
          {
            if (prefixIndex == 0)
            {
              resultString = resultItem.Substring(prefixIndex, (columnLength - 3)) + "...";
            }
            else
            {
              resultString = "..." + resultItem.Substring(prefixIndex, (columnLength - 6)) + "...";
            }
          }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText) == "inmiddleofmatchedstring")
        {
          // The match is placed near the middle of a window of columnLength characters.
          int halfColumnLength = (columnLength/2);
          if (resultItem.Length <= columnLength) 
          {
            resultString = resultItem;
          } 
          else if ((prefixIndex + prefixText.Length) == columnLength)
          {
            resultString = resultItem.Substring(0, columnLength) + "...";
          } 
          else if ((resultItem.Length - prefixIndex) < halfColumnLength)
          {
            resultString = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
          }
          else if (prefixIndex <= halfColumnLength)
          {
            resultString = resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
            resultString = "..." + resultItem.Substring((prefixIndex - halfColumnLength), columnLength) + "..."; 
          }   
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText) == "atendofmatchedstring") 
        {
          // The shown text ends at the first whitespace after the match, or at the end of
          // the item.
          Regex expression = new Regex("\\s", RegexOptions.IgnoreCase);
          int matchEnd = resultItem.IndexOf(prefixText, Math.Max(prefixIndex, 0), StringComparison.CurrentCultureIgnoreCase);
          matchEnd = (matchEnd < 0) ? prefixIndex + 1 : matchEnd + prefixText.Length;
          if(expression.IsMatch(resultItem, matchEnd))
          {
            prefixIndex = expression.Match(resultItem,matchEnd).Index;
          }
          else
          {
            prefixIndex = resultItem.Length;
          }
          if(prefixIndex > resultItem.Length)
          {
            prefixIndex = resultItem.Length;
          }
          if (prefixIndex <= columnLength) 
          {
            if (prefixIndex == resultItem.Length)
            {
              resultString = resultItem.Substring(0, prefixIndex) ;
            }
            else 
            {
              resultString = resultItem.Substring(0, prefixIndex) + "...";
            }
          }
          else 
          {
            if (prefixIndex == resultItem.Length) 
            {
              resultString = "..." + resultItem.Substring((prefixIndex - (columnLength-3)), (columnLength-3));
            }
            else 
            {
              resultString = "..." + resultItem.Substring((prefixIndex - (columnLength-6)), (columnLength-6)) + "...";
            }
          }
        }
        
        int prefixIndex1 = resultString.IndexOf(prefixText,StringComparison.CurrentCultureIgnoreCase);  

        // Text after the first line break following the match is dropped, keeping a trailing "..."
        // if there was one.
        Regex expression1 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
        int matchIndex = -1;
        if (expression1.IsMatch(resultString, prefixIndex1))
        {
          matchIndex = expression1.Match(resultString, prefixIndex1).Index;
        }
        if (matchIndex > -1)
        {
          if(resultString.EndsWith("...")) 
          {
            resultString = resultString.Substring(0,matchIndex) + "...";
          }
          else 
          {
            resultString = resultString.Substring(0,matchIndex);
          }
        }

        // Text up to and including the last line break before the match is dropped, so the
        // suggestion shows a single line.
        Regex expression2 = new Regex("(\r\n|\n)", RegexOptions.RightToLeft | RegexOptions.IgnoreCase);
        int matchIndex1 = -1;
        if (expression2.IsMatch(resultString, prefixIndex1))
        {
          matchIndex1 = expression2.Match(resultString, prefixIndex1).Index;
        }
        if (matchIndex1 > -1)
        {
          if(resultString.StartsWith("...")) 
          {
            resultString = "..." + resultString.Substring(matchIndex1 + expression2.Match(resultString, prefixIndex1).Length);
          }
          else
          {
            resultString = resultString.Substring(matchIndex1 + expression2.Match(resultString, prefixIndex1).Length);
          }
        }

        // Duplicates are checked on the quoted form, which is the form that is stored.
        if (resultString != null && !resultList.Contains("\"" + resultString + "\""))
        {
          resultList.Add("\"" + resultString + "\"");
          resultValue = true;
        }
      }
      return resultValue;
    }
    
    protected virtual void GetPageSize()
    {
      if (ApplicationsPagination.PageSize.Text.Length > 0)
      {
      }
    }

    protected virtual void AddNewRecords()
    {
      ArrayList newRecordList = new ArrayList();
      List<Hashtable> newUIDataList = new List<Hashtable>();
      // With ResetData set, rows the user added but did not save are dropped instead of carried
      // over.
      if (!ResetData)
      {
        // Loop though all of the rows in the table, if the row is new, then
        // add instantiate a new Record object for it. Populae this record with the
        // data from the row.
        System.Web.UI.WebControls.Repeater rep = 
          (System.Web.UI.WebControls.Repeater)this.FindControl("ApplicationsTableControlRepeater");
        if (rep == null)
        {
          return;
        }
        foreach (RepeaterItem repItem in rep.Items)
        {
          ApplicationsTableControlRow recControl =
            (ApplicationsTableControlRow)(repItem.FindControl("ApplicationsTableControlRow"));
          if (recControl.Visible && recControl.IsNewRecord)
          {
            ApplicationsRecord rec = new ApplicationsRecord();
        
            // Only non-empty boxes are parsed, so an empty field leaves that record column unset.
            if (recControl.Address.Text != "")
            {
              rec.Parse(recControl.Address.Text, ApplicationsTable.Address);
            }
            if (recControl.AvaliableToStart.Text != "")
            {
              rec.Parse(recControl.AvaliableToStart.Text, ApplicationsTable.AvaliableToStart);
            }
            if (recControl.City.Text != "")
            {
              rec.Parse(recControl.City.Text, ApplicationsTable.City);
            }
            if (recControl.EmailAddress.Text != "")
            {
              rec.Parse(recControl.EmailAddress.Text, ApplicationsTable.EmailAddress);
            }
            if (recControl.FirstName.Text != "")
            {
              rec.Parse(recControl.FirstName.Text, ApplicationsTable.FirstName);
            }
            if (recControl.HomePhone.Text != "")
            {
              rec.Parse(recControl.HomePhone.Text, ApplicationsTable.HomePhone);
            }
            if (recControl.Image.Text != "")
            {
              rec.Parse(recControl.Image.Text, ApplicationsTable.Image);
            }
            if (recControl.LastName.Text != "")
            {
              rec.Parse(recControl.LastName.Text, ApplicationsTable.LastName);
            }
            if (recControl.SSN.Text != "")
            {
              rec.Parse(recControl.SSN.Text, ApplicationsTable.SSN);
            }
            if (recControl.State.Text != "")
            {
              rec.Parse(recControl.State.Text, ApplicationsTable.State);
            }
            if (recControl.WorkPhone.Text != "")
            {
              rec.Parse(recControl.WorkPhone.Text, ApplicationsTable.WorkPhone);
            }
            if (recControl.ZIP.Text != "")
            {
              rec.Parse(recControl.ZIP.Text, ApplicationsTable.ZIP);
            }
            newUIDataList.Add(recControl.PreservedUIData());
            newRecordList.Add(rec);
          }
        }
      }
      // Add any new record templates
      for (int addCount = 1; addCount <= AddNewRecord; addCount++)
      {
        // Each template goes in at position 0. Blank rows therefore come first, then new rows
        // carried over from the last request, then the records loaded for the page. UIData gets an
        // empty entry at the same position, so both lists keep the same index for the same row.
        newRecordList.Insert(0, new ApplicationsRecord());
        newUIDataList.Insert(0, new Hashtable());
      }
      // This is cleared so the templates are added only once. A second call in the same request
      // adds none.
      AddNewRecord = 0;
      if (newRecordList.Count > 0)
      {
        // Add these records to the list
        ArrayList combinedList = new ArrayList(this.DataSource);
        combinedList.InsertRange(0, newRecordList);
        Type recordType = typeof(JobApplication.Business.ApplicationsRecord);
        this.DataSource = (JobApplication.Business.ApplicationsRecord[])(combinedList.ToArray(recordType));
      }
      if (newUIDataList.Count > 0)
      {
        // UIData must stay aligned with DataSource, because DataBind gives UIData[i] to the row
        // bound to DataSource[i].
        UIData.InsertRange(0, newUIDataList);
      }
    }

    // This function takes a row in the table (recControl), and a deleted record id to the
    // the deleted record id list, if the passed in record control corresponds to a record that
    // has been deleted. Otherwise, it does nothing.
    public void AddToDeletedRecordIds(ApplicationsTableControlRow rec)
    {
      // A new row has no stored record yet, so no id is recorded for it.
      if (rec.IsNewRecord)
      {  
        return;
      }
  
      if (DeletedRecordIds != null && DeletedRecordIds.Length > 0)
      {
        DeletedRecordIds += ",";
      }

      // One bracketed id is appended. A comma goes in front only when the list already holds an
      // entry, so the first id gives "[3]" and the second gives "[3],[12]".
      DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
    }

    protected virtual bool InDeletedRecordIds(ApplicationsTableControlRow rec)
    {
      if (DeletedRecordIds == null || DeletedRecordIds.Length == 0)
      {
        return false;
      }

      // Ids are kept in brackets and joined by commas, as in "[3],[12]". Matching on the bracketed
      // form stops id 1 from matching inside "[12]".
      return DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0;
    }

    // The DeletedRecordIds is a private variable in the base class and not
    // availabe in the .aspx files. This property makes the value avaliable.
    public string DeletedRecordIds
    {
      get { return _DeletedRecordIds;}
      set { _DeletedRecordIds = value; }
    }
  
    #endregion
    #region Section 10: Code to data bind and set user control properties

    public virtual void SetAddressLabel()
    {
    }
    public virtual void SetAvaliableToStartLabel()
    {
    }
    public virtual void SetAvaliableToStartLabel1()
    {
    }
    public virtual void SetCityLabel()
    {
    }
    public virtual void SetContactLabel()
    {
    }
    public virtual void SetImageLabel()
    {
    }
    public virtual void SetJobOpeningsRecordControlLabel()
    {
    }
    public virtual void SetNameLabel()
    {
    }
    public virtual void SetSSNLabel()
    {
    }
    public virtual void SetStateLabel()
    {
    }
    public virtual void SetApplicationsSearch()
    {
    }
    /// <summary>
    /// The current selection, or the session value when there is none, is read before the list is
    /// rebuilt.
    /// </summary>
    public virtual void SetCityFilter()
    {
      // Setup the CityFilter control's associated dropdown, select single selection (and sub-class). 
      // By default, it is populated with all of the items from the lookup table,
      // ordered in the order specified in the Query Designer.
      // You can replace this function with your own code to customize the control
      // behavior.  
      // The filter dropdown has two dependencies: 
      // 1. A WHERE filter that can also be dependent
      // on the search text in the ApplicationsSearch control.
      // 2. The sort order, which decides which N number of items to show; N is a matter
      // of performance.
      this.PopulateCityFilter(MiscUtils.GetSelectedValue(CityFilter, GetFromSession(this.CityFilter)), 500);
    }
    public virtual void SetStateFilter()
    {
      // Setup the StateFilter control's associated dropdown, select single selection (and sub-class). 
      // By default, it is populated with all of the items from the lookup table,
      // ordered in the order specified in the Query Designer.
      // You can replace this function with your own code to customize the control
      // behavior.  
      // The filter dropdown has two dependencies: 
      // 1. A WHERE filter that can also be dependent
      // on the search text in the ApplicationsSearch control.
      // 2. The sort order, which decides which N number of items to show; N is a matter
      // of performance.
      this.PopulateStateFilter(MiscUtils.GetSelectedValue(StateFilter, GetFromSession(this.StateFilter)), 500);
    }

    // These two functions are necessary to allow you to reuse the funcitons below
    // in the pre-generated code in ShowApplicationsRecordInTable.PreRender.cs
    // Instead this code calls the method defined at the page level which calls the 
    // methods defined below.
    protected virtual void PopulateCityFilter(string selectedValue, int maxItems)
    {
      CityFilter.Items.Clear();
      WhereClause wc = CreateWhereClause_CityFilter();
  
      bool addSpecialItem=true;
      // add "All" item to show results from showing all.
      if(addSpecialItem)
      {
        // "All" always comes first, with value "--ANY--", and the loaded values follow.
        CityFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
      }
  
      
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(JobApplication.Business.ApplicationsTable.City, OrderByItem.OrderDir.Asc);
      
  
      // At most maxItems distinct cities are loaded (500 from SetCityFilter), sorted ascending.
      string[] CityFilterData = ApplicationsTable.GetValues(ApplicationsTable.City, wc, orderBy, maxItems);
      foreach (string itemValue in CityFilterData)
      {
        string itemDisplayValue;
        // Boolean columns show the raw value and others use the column's display format. The item
        // value stays raw, so filtering compares stored values.
        if (ApplicationsTable.City.IsColumnValueTypeBoolean())
        {
          itemDisplayValue = itemValue;
        }
        else
        {
          itemDisplayValue = ApplicationsTable.City.Format(itemValue);
        }
        ListItem newItem = new ListItem(itemDisplayValue, itemValue);
        CityFilter.Items.Add(newItem);
      }
  
      // Clearing the list dropped the selection, so it is restored from the value read before the
      // rebuild.
      MiscUtils.SetSelectedValue(CityFilter, selectedValue);
    } // PopulateCityFilter
    
    // These two functions are necessary to allow you to reuse the funcitons below
    // in the pre-generated code in ShowApplicationsRecordInTable.PreRender.cs
    // Instead this code calls the method defined at the page level which calls the 
    // methods defined below.
    protected virtual void PopulateStateFilter(string selectedValue, int maxItems)
    {
      // This follows the same rules as PopulateCityFilter: "All" first, then up to maxItems sorted
      // states, then the earlier selection restored.
      StateFilter.Items.Clear();
      WhereClause wc = CreateWhereClause_StateFilter();
  
      bool addSpecialItem=true;
      // add "All" item to show results from showing all.
      if(addSpecialItem)
      {
        StateFilter.Items.Insert(0, new ListItem(Page.ExpandResourceValue("{Txt:All}"), "--ANY--"));
      }
  
      
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(JobApplication.Business.ApplicationsTable.State, OrderByItem.OrderDir.Asc);
      
  
      string[] StateFilterData = ApplicationsTable.GetValues(ApplicationsTable.State, wc, orderBy, maxItems);
      foreach (string itemValue in StateFilterData)
      {
        string itemDisplayValue;
        if (ApplicationsTable.State.IsColumnValueTypeBoolean())
        {
          itemDisplayValue = itemValue;
        }
        else
        {
          itemDisplayValue = ApplicationsTable.State.Format(itemValue);
        }
        ListItem newItem = new ListItem(itemDisplayValue, itemValue);
        StateFilter.Items.Add(newItem);
      }
  
      MiscUtils.SetSelectedValue(StateFilter, selectedValue);
    } // PopulateStateFilter
    
    // Generates the WHERE clause that filters the records returned to those in the list
    // of auto-suggested items that match the search text in the 
    // control CityFilter.
    public virtual WhereClause CreateWhereClause_CityFilter()
    { 
      // Compose where clause in addition to the TextBox value
      WhereClause wc = new WhereClause();
  
      return wc;
    }
    
    // Generates the WHERE clause that filters the records returned to those in the list
    // of auto-suggested items that match the search text in the 
    // control StateFilter.
    public virtual WhereClause CreateWhereClause_StateFilter()
    { 
      // Compose where clause in addition to the TextBox value
      WhereClause wc = new WhereClause();
  
      return wc;
    }
  #endregion

  #region Section 11: Code to Bind Web Controls to Database Events
    //
    // You do not need to wire up the event handlers or set up data bindings
    // they are already wired up when the events were declared in the .aspx file
    //
  #endregion
  #region Section 12: Reading the UI Inputs in the PreRender Event Handler
    //
    // The PreRender event occurs during the WebForms ASP.NET Life-cycle
    // during the PreRender event. In this method, you can take the values 
    // that the user entered in the page UI (on the browser) and
    // get them into the database.
    //

    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        // Open the database connection. 
        DbUtils.StartTransaction();

        // Postback triggers are registered on every request.
        RegisterPostback();

        // Data is reloaded only when something changed and no handler flagged an error. On an
        // error, rows keep the values the user posted.
        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
        {
          this.LoadData();
          this.DataBind();
        }
      }
      catch (Exception ex)
      {
        // A failure during load or bind becomes a script alert. The transaction is ended either
        // way.
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
    #endregion

  #region Section 13: Handling incoming events on the Page
    //
    // This section contains the events that are raised declaratively 
    // (have no code behind the event). 
    //
    protected override void SaveControlsToSession()
    {
      // These values are read once by Control_Init on the next first load and removed there.
      base.SaveControlsToSession();
      // Save filter controls to values to session.
      
      // ApplicationsSearch: SaveControlsToSession_Ajax
      this.SaveToSession(this.ApplicationsSearch, this.ApplicationsSearch.Text);
      this.SaveToSession(this.AvaliableToStartFromFilter, this.AvaliableToStartFromFilter.Text);
      this.SaveToSession(this.AvaliableToStartToFilter, this.AvaliableToStartToFilter.Text);
      this.SaveToSession(this.CityFilter, this.CityFilter.SelectedValue);
      this.SaveToSession(this.StateFilter, this.StateFilter.SelectedValue);
      // Save table control properties to the session.
      if (CurrentSortOrder != null)
      {
        // The sort is saved only when set. A missing entry makes Init fall back to the default.
        SaveToSession(this, "Order_By", CurrentSortOrder.ToXmlString());
      }
      SaveToSession(this, "Page_Index", PageIndex.ToString());
      SaveToSession(this, "Page_Size", PageSize.ToString());
      SaveToSession(this, "DeletedRecordIds", DeletedRecordIds);
    }    
    
    // This saves the ApplicationsSearch auto-generated search control's contents
    // and the filter values to session.
    // This enables the typeahead service to have access to the context of the list.
    protected void SaveControlsToSession_Ajax()
    {
      // This runs on every Load so the type-ahead request, which cannot reach these controls,
      // finds the current search text and filters in session. Values are stored as typed,
      // unparsed. The page path is stored under a fixed key because CreateWhereClause(string, ...)
      // builds its session keys from SessionID, that path and the filter name.
      SaveToSession("ApplicationsSearch_Ajax", this.ApplicationsSearch.Text);
      SaveToSession("AvaliableToStartFromFilter_Ajax", this.AvaliableToStartFromFilter.Text);
      SaveToSession("AvaliableToStartToFilter_Ajax", this.AvaliableToStartToFilter.Text);
      SaveToSession("CityFilter_Ajax", this.CityFilter.SelectedValue);
      SaveToSession("StateFilter_Ajax", this.StateFilter.SelectedValue);

      // Save this value for other AJAX calls to be able to access them.  
      // These can be accessed under Session.SessionID + _AppRelativeVirtualPath, and
      // HttpContext.Current.Session[]
      System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = Page.AppRelativeVirtualPath;
    }

    // Remove all session variable assoicated with this table
    protected override void ClearControlsFromSession()
    {
      base.ClearControlsFromSession();

      // Clear the controls from the session.
      
      // ApplicationsSearch: ClearControlsFromSession.
      this.RemoveFromSession(this.ApplicationsSearch);
      this.RemoveFromSession(this.AvaliableToStartFromFilter);
      this.RemoveFromSession(this.AvaliableToStartToFilter);
      this.RemoveFromSession(this.CityFilter);
      this.RemoveFromSession(this.StateFilter);

      // Clear the table properties from the session.
      RemoveFromSession(this, "Order_By"); 
      RemoveFromSession(this, "Page_Index");
      RemoveFromSession(this, "Page_Size");
      RemoveFromSession(this, "DeletedRecordIds");
    }
    #endregion

    #region Section 14: Control Events

    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
  
      string orderByStr = (string)ViewState["ApplicationsTableControl_OrderBy"];
      if (orderByStr != null && orderByStr.Length > 0)
      {
        CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
      }
      else
      {
        // With nothing stored, the sort order is empty and has no columns. The default column is
        // added only in Init and in the reset paths.
        CurrentSortOrder = new OrderBy(true, true);
      }
      if (ViewState["Page_Index"] != null)
        PageIndex = (int)ViewState["Page_Index"];
      if (ViewState["Page_Size"] != null)
        PageSize = (int)ViewState["Page_Size"];
      // Page index, page size and deletion marks survive postbacks through view state and
      // redirects through session.
      DeletedRecordIds = (string)ViewState["DeletedRecordIds"];
    }

    protected override object SaveViewState()
    {
      if (CurrentSortOrder != null)
      {
        ViewState["ApplicationsTableControl_OrderBy"] = CurrentSortOrder.ToXmlString();
      }
      ViewState["Page_Index"] = PageIndex;
      ViewState["Page_Size"] = PageSize;
      ViewState["DeletedRecordIds"] = DeletedRecordIds;
      // Entries are written before base.SaveViewState so they are part of the saved state.
      return base.SaveViewState();
    }  

    public virtual void ApplicationsPagination_FirstPage_Click(object sender, ImageClickEventArgs args) 
    {
      try
      {
        // Go to the first page
        PageIndex = 0; 
        DataChanged = true;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
    
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }            
          
    /// <summary>
    /// A flag is set instead of an index because the number of pages is known only once LoadData
    /// counts the records.
    /// </summary>
    public virtual void ApplicationsPagination_LastPage_Click(object sender, ImageClickEventArgs args) 
    {
      try
      {
        // Go to the last page
        DisplayLastPage = true;
        DataChanged = true;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
    
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }           
          
    /// <summary>
    /// There is no upper bound here. LoadData moves an index past the end back to the last page.
    /// </summary>
    public virtual void ApplicationsPagination_NextPage_Click(object sender, ImageClickEventArgs args) 
    {
      try
      {
        // Go to the next page
        PageIndex += 1;
        DataChanged = true;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
    
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }             
    public virtual void ApplicationsPagination_PageSizeButton_Click(object sender, EventArgs args) 
    {
      try
      {
        DataChanged = true;
        PageSize = System.Convert.ToInt32(ApplicationsPagination.PageSize.Text);
        // The page box is 1-based, so "3" means index 2. Non-numeric text throws, and the handler
        // sets ErrorOnPage, so PreRender skips the reload even though DataChanged is already set.
        PageIndex = System.Convert.ToInt32(ApplicationsPagination.CurrentPage.Text) - 1;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;  
         
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }

    
    public virtual void ApplicationsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args) 
    {
      try
      {
        // Go to the previous page
        if (PageIndex > 0)
        {
          // The index stops at 0, and DataChanged is set only when the page actually moves.
          PageIndex += -1;
          DataChanged = true;
        }
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
    
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }          
    
    public virtual void AddressLabel_Click(object sender, System.EventArgs args) 
    {
      // A column not already in the sort replaces the whole sort with that column ascending.
      // Clicking it again reverses it, so two clicks on Address give Address descending.
      OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.Address);

      // By default, most columns will be sorted in ascending order when they
      // are toggled the first time. This is customizable.

      if (sd == null) 
      { 
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(JobApplication.Business.ApplicationsTable.Address, OrderByItem.OrderDir.Asc);
      } 
      else 
      {
        sd.Reverse();
      }

      DataChanged = true; 
    }               
    
    public virtual void AvaliableToStartLabel_Click(object sender, System.EventArgs args) 
    {
      OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.AvaliableToStart);

      // By default, most columns will be sorted in ascending order when they
      // are toggled the first time. This is customizable.

      if (sd == null) 
      { 
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(JobApplication.Business.ApplicationsTable.AvaliableToStart, OrderByItem.OrderDir.Asc);
      } 
      else 
      {
        sd.Reverse();
      }

      DataChanged = true; 
    }              
    
    public virtual void ImageLabel_Click(object sender, System.EventArgs args) 
    {
      OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.Image);

      // By default, most columns will be sorted in ascending order when they
      // are toggled the first time. This is customizable.

      if (sd == null) 
      { 
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(JobApplication.Business.ApplicationsTable.Image, OrderByItem.OrderDir.Asc);
      } 
      else 
      {
        sd.Reverse();
      }

      DataChanged = true; 
    }              
    
    public virtual void SSNLabel_Click(object sender, System.EventArgs args) 
    {
      OrderByItem sd = CurrentSortOrder.Find(ApplicationsTable.SSN);

      // By default, most columns will be sorted in ascending order when they
      // are toggled the first time. This is customizable.

      if (sd == null) 
      { 
        CurrentSortOrder.Reset();
        CurrentSortOrder.Add(JobApplication.Business.ApplicationsTable.SSN, OrderByItem.OrderDir.Asc);
      } 
      else 
      {
        sd.Reverse();
      }

      DataChanged = true; 
    }                   
      
    public virtual void ApplicationsCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      // If the two arguments (pageToNavigateTo, and navigateUrl), are equal then we can simply use the one
      // in NavigateUrl.AppRelativeVirtualPath. If the two arguments are different, then we need to decide how to
      // handle this. By default, we simply use the user defined page, specified in NavigateUrl. However,
      // the user may not want to support this for security reasons; in that case, he/she should override
      // this method and decide what page should be used. Likely, they would either use the pageToNavigateTo
      // attribute, or dynamically choose a page based on the current page that the user is on, versus the
      // table that the link is on.
      string NavigateUrl = "../Applications/AddApplications.aspx?Applications={PK}";
      bool redirect = true;
      string redirectArg = null;

      redirectArg = null;
      try
      {
        DbUtils.StartTransaction();
        // {PK} in the URL is filled from the selected row. With no row selected,
        // EvaluateExpressions throws, the alert is shown and no redirect happens.
        NavigateUrl = ModifyRedirectUrl(NavigateUrl, "", false);
        NavigateUrl = Page.ModifyRedirectUrl(NavigateUrl, "", false);
        Page.CommitTransaction(sender);
      }
      catch (Exception exp)
      {
        Page.RollBackTransaction(sender);
        redirect = false;
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", exp.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }

      if (redirect) 
      {
        // Save current values in controls.
        Page.ShouldSaveControlsToSession = true;
        // The save flag is set before redirecting, since Redirect ends the request. Control_Init
        // restores the saved values on the next first load.
        Page.Response.Redirect(NavigateUrl);
      }
      else if (redirectArg != null)
      {
        // Save current values in controls.
        Page.ShouldSaveControlsToSession = true;
        Page.CloseWindow(true);
      }
    }
        
    public virtual void ApplicationsDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      try
      {
        DbUtils.StartTransaction();
        
        // If the operation is a transfer of data to the next or previous, we don't
        // need to test for page refresh. If it is a delete, we need to test.
        if(!this.Page.IsPageRefresh)
        {
          // The refresh check keeps a browser refresh from repeating the delete. Records are
          // deleted at once, inside the transaction committed below.
          DeleteSelectedRecords(false);
        }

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
      
    public virtual void ApplicationsEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      // If the two arguments (pageToNavigateTo, and navigateUrl), are equal then we can simply use the one
      // in NavigateUrl.AppRelativeVirtualPath. If the two arguments are different, then we need to decide how to
      // handle this. By default, we simply use the user defined page, specified in NavigateUrl. However,
      // the user may not want to support this for security reasons; in that case, he/she should override
      // this method and decide what page should be used. Likely, they would either use the pageToNavigateTo
      // attribute, or dynamically choose a page based on the current page that the user is on, versus the
      // table that the link is on.
      string NavigateUrl = "../Applications/EditApplications.aspx?Applications={PK}";
      bool redirect = true;
      string redirectArg = null;

      redirectArg = null;
      try
      {
        DbUtils.StartTransaction();
        NavigateUrl = ModifyRedirectUrl(NavigateUrl, "", false);
        NavigateUrl = Page.ModifyRedirectUrl(NavigateUrl, "", false);
        Page.CommitTransaction(sender);
      }
      catch (Exception exp)
      {
        Page.RollBackTransaction(sender);
        redirect = false;
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", exp.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }

      if (redirect) 
      {
        // Save current values in controls.
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(NavigateUrl);
      }
      else if (redirectArg != null)
      {
        // Save current values in controls.
        Page.ShouldSaveControlsToSession = true;
        Page.CloseWindow(true);
      }
    }
        
    public virtual void ApplicationsExportCSVButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      try
      {
        DbUtils.StartTransaction();

        // Retrieve the current filter of the form.
        WhereClause wc = null;
        // Exports use the same filter and sort as the screen.
        wc = CreateWhereClause();
      
        OrderBy orderBy = null;
        orderBy = CreateOrderBy();

        ExportDataToCSV exporter = new ExportDataToCSV(JobApplication.Business.ApplicationsTable.Instance, wc, orderBy, 
                  new BaseColumn[] { 
                      ApplicationsTable.FirstName, 
                      ApplicationsTable.LastName, 
                      ApplicationsTable.Address, 
                      ApplicationsTable.City, 
                      ApplicationsTable.State, 
                      ApplicationsTable.ZIP, 
                      ApplicationsTable.EmailAddress, 
                      ApplicationsTable.HomePhone, 
                      ApplicationsTable.WorkPhone, 
                      ApplicationsTable.SSN, 
                      ApplicationsTable.Image, 
                      ApplicationsTable.AvaliableToStart, 
                      null
                      });
        exporter.Export(Page.Response);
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

    public virtual void ApplicationsExportExcelButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      try
      {
        DbUtils.StartTransaction();

        // Retrieve the current filter of the form.
        WhereClause wc = null;
        wc = CreateWhereClause();
      
        OrderBy orderBy = null;
        orderBy = CreateOrderBy();

        ExportDataToExcel exporter = new ExportDataToExcel(JobApplication.Business.ApplicationsTable.Instance, wc, orderBy);
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.FirstName, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.LastName, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.Address, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.City, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.State, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.ZIP, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.EmailAddress, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.HomePhone, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.WorkPhone, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.SSN, "Default"));
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.Image, "Default"));
        // The start date gets a short date format, and the other columns use default formatting.
        exporter.AddColumn(new ExcelColumn(JobApplication.Business.ApplicationsTable.AvaliableToStart, "Short Date"));
        exporter.Export(Page.Response);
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
    public virtual void ApplicationsImportButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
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
        
    public virtual void ApplicationsNewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      // If the two arguments (pageToNavigateTo, and navigateUrl), are equal then we can simply use the one
      // in NavigateUrl.AppRelativeVirtualPath. If the two arguments are different, then we need to decide how to
      // handle this. By default, we simply use the user defined page, specified in NavigateUrl. However,
      // the user may not want to support this for security reasons; in that case, he/she should override
      // this method and decide what page should be used. Likely, they would either use the pageToNavigateTo
      // attribute, or dynamically choose a page based on the current page that the user is on, versus the
      // table that the link is on.
      string NavigateUrl = "../Applications/AddApplications.aspx";
      bool redirect = true;
      string redirectArg = null;

      redirectArg = null;
      try
      {
        DbUtils.StartTransaction();
        NavigateUrl = ModifyRedirectUrl(NavigateUrl, "", false);
        NavigateUrl = Page.ModifyRedirectUrl(NavigateUrl, "", false);
        Page.CommitTransaction(sender);
      }
      catch (Exception exp)
      {
        Page.RollBackTransaction(sender);
        redirect = false;
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", exp.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }

      if (redirect) 
      {
        // Save current values in controls.
        Page.ShouldSaveControlsToSession = true;
        Page.Response.Redirect(NavigateUrl);
      }
      else if (redirectArg != null)
      {
        // Save current values in controls.
        Page.ShouldSaveControlsToSession = true;
        Page.CloseWindow(true);
      }
    }
        
    public virtual void ApplicationsPDFButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      try
      {
        DbUtils.StartTransaction();
        //-----------------------------------------------------
        // Report PDF is active
        // Create and prepare report instance
        //-----------------------------------------------------
        ReportTools.ReportCreator.PDFReport report = new ReportTools.ReportCreator.PDFReport();
        // The layout comes from a report file beside the page.
        report.SpecificReportFileName = Page.Server.MapPath("ShowApplicationsRecordInTable.ApplicationsPDFButton.report");
        report.Title = "Applications";
        
        report.AddColumn(ApplicationsTable.FirstName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${FirstName}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.LastName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${LastName}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.Address.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Address}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.City.Name, ReportTools.Shared.ReportEnum.Align.Left, "${City}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.State.Name, ReportTools.Shared.ReportEnum.Align.Left, "${State}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        report.AddColumn(ApplicationsTable.ZIP.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ZIP}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        report.AddColumn(ApplicationsTable.EmailAddress.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmailAddress}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.HomePhone.Name, ReportTools.Shared.ReportEnum.Align.Left, "${HomePhone}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        report.AddColumn(ApplicationsTable.WorkPhone.Name, ReportTools.Shared.ReportEnum.Align.Left, "${WorkPhone}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        report.AddColumn(ApplicationsTable.SSN.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SSN}", ReportTools.Shared.ReportEnum.Align.Left, 15.0f);
        report.AddColumn(ApplicationsTable.Image.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Image}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.AvaliableToStart.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AvaliableToStart}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        int MaxNumberOfRecordsRead = 5000;
        int StartReadAt = 0;
        report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");

        report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

        ApplicationsTable.GetColumnList();
        WhereClause wc = null;
        wc = CreateWhereClause();
      
        OrderBy orderBy = CreateOrderBy();
        int curPos = 0;

        // The count decides when batching stops. Every matching record is written, not only the
        // current page.
        int recordCount = ApplicationsTable.GetRecordCount(wc);
        ApplicationsRecord[] records = null;        
        do
        {
        // curPos is the batch number at 5000 records per batch. 12000 records take three reads of
        // 5000, 5000 and 2000.
        records = ApplicationsTable.GetRecords(wc, orderBy, curPos, MaxNumberOfRecordsRead);
        // Draw the records 
        if (records != null && records.Length > 0 && wc.RunQuery )
        {
          foreach(ApplicationsRecord rec in records)
          {
            report.AddData("${FirstName}", rec.Format(ApplicationsTable.FirstName), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${LastName}", rec.Format(ApplicationsTable.LastName), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${Address}", rec.Format(ApplicationsTable.Address), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${City}", rec.Format(ApplicationsTable.City), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${State}", rec.Format(ApplicationsTable.State), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${ZIP}", rec.Format(ApplicationsTable.ZIP), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${EmailAddress}", rec.Format(ApplicationsTable.EmailAddress), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${HomePhone}", rec.Format(ApplicationsTable.HomePhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${WorkPhone}", rec.Format(ApplicationsTable.WorkPhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${SSN}", rec.Format(ApplicationsTable.SSN), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${Image}", rec.Format(ApplicationsTable.Image), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${AvaliableToStart}", rec.Format(ApplicationsTable.AvaliableToStart), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.WriteRow();
          }
          // The loop moves to the next batch only after one has been drawn.
          curPos += 1;
          StartReadAt += records.Length;
        }
        }
        while( records != null && records.Length > 0 && StartReadAt < recordCount && wc.RunQuery );
        

        report.Close();
  
        // The file name follows the title, giving "Applications.pdf".
        NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".pdf", report.ReportInByteArray, 0, true);
  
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
        
    public virtual void ApplicationsRefreshButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      try
      {
        // By setting ResetData = true the data will be reloaded from the database.
        ApplicationsTableControl ctrl = (ApplicationsTableControl)Page.FindControlRecursively("ApplicationsTableControl");
        // This works on the control found by ID from the page. Clearing the deleted ids in both
        // session and the property brings hidden rows back on reload.
        ctrl.ResetData = true;
        // Clear the records that are to be deleted.. Since the records are not rebound
        // after deleting them, a deleted record will seem to remain in the UI until refresh.
        ctrl.RemoveFromSession(ctrl, "DeletedRecordIds");
        ctrl.DeletedRecordIds = null;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
      
    public virtual void ApplicationsResetButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      try
      {
        this.CityFilter.ClearSelection();
        this.StateFilter.ClearSelection();
        this.ApplicationsSearch.Text = "";
        this.AvaliableToStartFromFilter.Text = "";
        this.AvaliableToStartToFilter.Text = "";
        // Unlike ResetControl, the page index is left unchanged here, and LoadData brings it back
        // into range.
        CurrentSortOrder.Reset();

        if (InSession(this, "Order_By"))
        {
          CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null)); 
        }
        else
        {
          CurrentSortOrder = new OrderBy(true, true);
          CurrentSortOrder.Add(ApplicationsTable.AvaliableToStart, OrderByItem.OrderDir.Asc);
        }

        this.DataChanged = true;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
      
    public virtual void ApplicationsWordButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) 
    {
      try
      {
        DbUtils.StartTransaction();
        //-----------------------------------------------------
        // Report Word is active
        // Create and prepare report instance
        //-----------------------------------------------------
        ReportTools.ReportCreator.WordReport report = new ReportTools.ReportCreator.WordReport();
        report.SpecificReportFileName = Page.Server.MapPath("ShowApplicationsRecordInTable.ApplicationsWordButton.word");
        report.Title = "Applications";
        
        report.AddColumn(ApplicationsTable.FirstName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${FirstName}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.LastName.Name, ReportTools.Shared.ReportEnum.Align.Left, "${LastName}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.Address.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Address}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.City.Name, ReportTools.Shared.ReportEnum.Align.Left, "${City}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.State.Name, ReportTools.Shared.ReportEnum.Align.Left, "${State}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        report.AddColumn(ApplicationsTable.ZIP.Name, ReportTools.Shared.ReportEnum.Align.Left, "${ZIP}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        report.AddColumn(ApplicationsTable.EmailAddress.Name, ReportTools.Shared.ReportEnum.Align.Left, "${EmailAddress}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.HomePhone.Name, ReportTools.Shared.ReportEnum.Align.Left, "${HomePhone}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        report.AddColumn(ApplicationsTable.WorkPhone.Name, ReportTools.Shared.ReportEnum.Align.Left, "${WorkPhone}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);
        report.AddColumn(ApplicationsTable.SSN.Name, ReportTools.Shared.ReportEnum.Align.Left, "${SSN}", ReportTools.Shared.ReportEnum.Align.Left, 15.0f);
        report.AddColumn(ApplicationsTable.Image.Name, ReportTools.Shared.ReportEnum.Align.Left, "${Image}", ReportTools.Shared.ReportEnum.Align.Left, 30.0f);
        report.AddColumn(ApplicationsTable.AvaliableToStart.Name, ReportTools.Shared.ReportEnum.Align.Left, "${AvaliableToStart}", ReportTools.Shared.ReportEnum.Align.Left, 20.0f);

    
        WhereClause wc = null;
        wc = CreateWhereClause();
      
        OrderBy orderBy = CreateOrderBy();

        int MaxNumberOfRecordsRead = 5000;
        int curPos = 0;
        int StartReadAt = 0;

        int recordCount = ApplicationsTable.GetRecordCount(wc);
        
        report.Page = Page.GetResourceValue("Txt:Page", "JobApplication");

        report.ApplicationPath = Page.MapPath(Page.Request.ApplicationPath);

        ApplicationsTable.GetColumnList();
        ApplicationsRecord[] records = null;        
        do
        {
        // Batching works as in the PDF export: curPos is the batch number at 5000 records each.
        records = ApplicationsTable.GetRecords(wc, orderBy, curPos, MaxNumberOfRecordsRead);
         // Draw the records 
         if (records != null && records.Length > 0 && wc.RunQuery )
         {
          foreach(ApplicationsRecord rec in records)
          {
            report.AddData("${FirstName}", rec.Format(ApplicationsTable.FirstName), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${LastName}", rec.Format(ApplicationsTable.LastName), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${Address}", rec.Format(ApplicationsTable.Address), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${City}", rec.Format(ApplicationsTable.City), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${State}", rec.Format(ApplicationsTable.State), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${ZIP}", rec.Format(ApplicationsTable.ZIP), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${EmailAddress}", rec.Format(ApplicationsTable.EmailAddress), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${HomePhone}", rec.Format(ApplicationsTable.HomePhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${WorkPhone}", rec.Format(ApplicationsTable.WorkPhone), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${SSN}", rec.Format(ApplicationsTable.SSN), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${Image}", rec.Format(ApplicationsTable.Image), ReportTools.Shared.ReportEnum.Align.Left, 100);
            report.AddData("${AvaliableToStart}", rec.Format(ApplicationsTable.AvaliableToStart), ReportTools.Shared.ReportEnum.Align.Left, 100);
          
            report.WriteRow();
          }
          curPos += 1;
          StartReadAt += records.Length;
         }
        }
        while( records != null && records.Length > 0 && StartReadAt < recordCount && wc.RunQuery );
        

        report.save();
   
        // The file name follows the title, giving "Applications.doc".
        NetUtils.WriteResponseBinaryAttachment(Page.Response, report.Title + ".doc", report.ReportInByteArray, 0, true);
  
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
    public virtual void ApplicationsFilterButton_Click(object sender, EventArgs args) 
    {
      try
      {
        // Force the component to reload it's data by setting the DataChanged property; putting the data 
        // in the session is not done until PreRender().
        DataChanged = true;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }              
    
    public virtual void ApplicationsSearchButton_Click(object sender, EventArgs args) 
    {
      try
      {
        // Force the component to reload it's data by setting the DataChanged property; putting the data 
        // in the session is not done until PreRender().
        DataChanged = true;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }        
    
    protected virtual void CityFilter_SelectedIndexChanged(
      object sender, System.EventArgs args)
    {
      // A changed selection reloads the table, and the value reaches the query through
      // CreateWhereClause.
      DataChanged = true;
    }

    protected virtual void StateFilter_SelectedIndexChanged(
      object sender, System.EventArgs args)
    {
      DataChanged = true;
    }

    #endregion
    #region Section 15: Data Properties

    private string parentSelectedKeyValue;
    private string _DeletedRecordIds;

    // UIData contains account information for each item - e.g, checked checkboxes, selected radio buttons, etc

    private List<Hashtable> _UIData = new List<Hashtable>();


    /// <summary>
    /// UIData runs parallel to DataSource by index.
    /// </summary>
    public List<Hashtable> UIData
    {
      get { return this._UIData; }
      set { this._UIData = value; }
    }

    // Variable declaration for the PageSize property
    private int _PageSize;

    /// <summary>
    /// This property makes the current value available.
    /// Datatype: integer
    /// </summary>
    public int PageSize
    {
      // Get the value of the data member _PageSize
      get
      {
        return _PageSize;
      }

      // Set the data member _PageSize to the user selected value
      set
      {
        _PageSize = value;
      }
    }
    
    // Variable declaration for the PageIndex property
    private int _PageIndex;

    // This property makes the current value availale.
    public int PageIndex
    {
      // Get the value of the data member _PageIndex
      get
      {
        return _PageIndex;
      }

      // Set the data member _PageIndex to the user selected value
      set
      {
        _PageIndex = value;
      }
    }

    // Variable declaration for the TotalRecords property
    private int _TotalRecords;

    // This property makes the current value available.
    public int TotalRecords
    {
      // Get the value of the data member _TotalRecords. If it has already been 
      // initialized, then return the current value.
      get
      {
        return _TotalRecords;
      }

      // Set the data member _TotalRecords to the user selected value
      set
      {
        // Recalculate the total pages
        if (PageSize > 0)
        {
          // Page count is the record count divided by PageSize, rounded up. For example, 23
          // records at PageSize 10 give 3 pages, 20 give 2 and 0 give 0. With PageSize 0 or less,
          // TotalPages keeps its previous value, so PageSize must be final before TotalRecords is
          // assigned.
          TotalPages = System.Convert.ToInt32(Math.Ceiling(System.Convert.ToDouble(value) / System.Convert.ToDouble(PageSize)));
        }
        _TotalRecords = value;
      }
    }
    
    // Variable declaration for the TotalPages property
    private int _TotalPages;

    // This property makes the current value available.
    public int TotalPages
    {
      // Get the value of the data member _TotalPages. If it has already been 
      // initialized, then return the current value.
      get
      {
        return _TotalPages;
      }

      // Set the data member _TotalPages to the user selected value
      set
      {
        _TotalPages = value;
      }
    }
    
    // Variable declaration for the DisplayLastPage property
    private bool _DisplayLastPage;

    // This property makes the current value available.
    public bool DisplayLastPage
    {
      // Get the value of the data member _DisplayLastPage. If it has already been 
      // initialized, then return the current value.
      get
      {
        return _DisplayLastPage;
      }

      // Set the data member _DisplayLastPage to the user selected value
      set
      {
        _DisplayLastPage = value;
      }
    }
    
    // Variable declaration for the DataChanged property
    private bool _DataChanged;

    // This property makes the current value available.
    public bool DataChanged
    {
      // Get the value of the data member _DataChanged. If it has already been 
      // initialized, then return the current value.
      get
      {
        return _DataChanged;
      }

      // Set the data member _DataChanged to the user selected value
      set
      {
        _DataChanged = value;
      }
    }
    
    // Variable declaration for the ResetData property
    private bool _ResetData;

    // This property makes the current value available.
    public bool ResetData
    {
      // Get the value of the data member _ResetData. If it has already been 
      // initialized, then return the current value.
      get
      {
        return _ResetData;
      }

      // Set the data member _ResetData to the user selected value
      set
      {
        _ResetData = value;
      }
    }
    
    // Variable declaration for the AddNewRecord property
    private int _AddNewRecord;

    // This property makes the current value available.
    public int AddNewRecord
    {
      // Get the value of the data member _AddNewRecord. If it has already been 
      // initialized, then return the current value.
      get
      {
        return _AddNewRecord;
      }

      // Set the data member _AddNewRecord to the user selected value
      set
      {
        _AddNewRecord = value;
      }
    }
    
    // Variable declaration for the CurrentSortOrder property
    private OrderBy _CurrentSortOrder;

    // This property makes the current value available.
    public OrderBy CurrentSortOrder
    {
      // Get the value of the data member _CurrentSortOrder. If it has already been 
      // initialized, then return the current value.
      get
      {
        return _CurrentSortOrder;
      }

      // Set the data member _CurrentSortOrder to the user selected value
      set
      {
        _CurrentSortOrder = value;
      }
    }
    
    // Variable declaration for the DataSource property
    private JobApplication.Business.ApplicationsRecord[] _DataSource;

    // This property makes the current value available.
    public JobApplication.Business.ApplicationsRecord[] DataSource
    {
      // Get the value of the data member _DataSource. If it has already been 
      // initialized, then return the current value.
      get
      {
        return _DataSource;
      }

      // Set the data member _DataSource to the user selected value
      set
      {
        _DataSource = value;
      }
    }
    #endregion

    #region Section 16: Manage Data Storage and Application State

    #endregion

    #region Section 17: Supporting Properties and Methods

    /// <summary>
    /// Each access searches the control tree again. If the ID belongs to a control of another type,
    /// the cast throws.
    /// </summary>
    public LinkButton AddressLabel
    {
      get { 
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "AddressLabel")));
      }
    }

    public ImageButton ApplicationsCopyButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsCopyButton")));
      }
    }

    public ImageButton ApplicationsDeleteButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsDeleteButton")));
      }
    }

    public ImageButton ApplicationsEditButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsEditButton")));
      }
    }

    public ImageButton ApplicationsExportCSVButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsExportCSVButton")));
      }
    }

    public ImageButton ApplicationsExportExcelButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsExportExcelButton")));
      }
    }

    public IThemeButton ApplicationsFilterButton
    {
      get { 
        return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "ApplicationsFilterButton")));
      }
    }

    public ImageButton ApplicationsImportButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsImportButton")));
      }
    }

    public ImageButton ApplicationsNewButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsNewButton")));
      }
    }

    public IPagination ApplicationsPagination
    {
      get { 
        return ((IPagination)(MiscUtils.FindControlRecursively(this, "ApplicationsPagination")));
      }
    }

    public ImageButton ApplicationsPDFButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsPDFButton")));
      }
    }

    public ImageButton ApplicationsRefreshButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsRefreshButton")));
      }
    }

    public ImageButton ApplicationsResetButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsResetButton")));
      }
    }

    public TextBox ApplicationsSearch
    {
      get { 
        return ((TextBox)(MiscUtils.FindControlRecursively(this, "ApplicationsSearch")));
      }
    }

    public IThemeButton ApplicationsSearchButton
    {
      get { 
        return ((IThemeButton)(MiscUtils.FindControlRecursively(this, "ApplicationsSearchButton")));
      }
    }

    public Literal ApplicationsTitle
    {
      get { 
        return ((Literal)(MiscUtils.FindControlRecursively(this, "ApplicationsTitle")));
      }
    }

    public CheckBox ApplicationsToggleAll
    {
      get { 
        return ((CheckBox)(MiscUtils.FindControlRecursively(this, "ApplicationsToggleAll")));
      }
    }

    public ImageButton ApplicationsWordButton
    {
      get { 
        return ((ImageButton)(MiscUtils.FindControlRecursively(this, "ApplicationsWordButton")));
      }
    }

    public TextBox AvaliableToStartFromFilter
    {
      get { 
        return ((TextBox)(MiscUtils.FindControlRecursively(this, "AvaliableToStartFromFilter")));
      }
    }

    public LinkButton AvaliableToStartLabel
    {
      get { 
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel")));
      }
    }

    public Literal AvaliableToStartLabel1
    {
      get { 
        return ((Literal)(MiscUtils.FindControlRecursively(this, "AvaliableToStartLabel1")));
      }
    }

    public TextBox AvaliableToStartToFilter
    {
      get { 
        return ((TextBox)(MiscUtils.FindControlRecursively(this, "AvaliableToStartToFilter")));
      }
    }

    public DropDownList CityFilter
    {
      get { 
        return ((DropDownList)(MiscUtils.FindControlRecursively(this, "CityFilter")));
      }
    }

    public Literal CityLabel
    {
      get { 
        return ((Literal)(MiscUtils.FindControlRecursively(this, "CityLabel")));
      }
    }

    public Label ContactLabel
    {
      get { 
        return ((Label)(MiscUtils.FindControlRecursively(this, "ContactLabel")));
      }
    }

    public LinkButton ImageLabel
    {
      get { 
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "ImageLabel")));
      }
    }

    public Literal JobOpeningsRecordControlLabel
    {
      get { 
        return ((Literal)(MiscUtils.FindControlRecursively(this, "JobOpeningsRecordControlLabel")));
      }
    }

    public Label NameLabel
    {
      get { 
        return ((Label)(MiscUtils.FindControlRecursively(this, "NameLabel")));
      }
    }

    public LinkButton SSNLabel
    {
      get { 
        return ((LinkButton)(MiscUtils.FindControlRecursively(this, "SSNLabel")));
      }
    }

    public DropDownList StateFilter
    {
      get { 
        return ((DropDownList)(MiscUtils.FindControlRecursively(this, "StateFilter")));
      }
    }

    public Literal StateLabel
    {
      get { 
        return ((Literal)(MiscUtils.FindControlRecursively(this, "StateLabel")));
      }
    }



    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    public override string EvaluateExpressions(
      string url, string arg, bool bEncrypt)
    {
      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
      if (needToProcess)
      {
        ApplicationsTableControlRow recControl = (ApplicationsTableControlRow)
          this.GetSelectedRecordControl();
        // A "{" in the URL means it refers to the selected row. With no row selected it cannot be
        // filled in, so the user gets an error. A URL without "{" is evaluated with a null record.
        if (recControl == null  && url.IndexOf("{") >= 0)
        {
          // There is no selected row, yet the url contains parameters for the a selected row.
          // The parameters can't be evaluated, and the link would be invalid; throw an error.
          throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
        }
        JobApplication.Business.ApplicationsRecord rec = null;
        if (recControl != null) 
        {
          rec = recControl.GetRecord();
        }
        return EvaluateExpressions(url, arg, rec, bEncrypt);
      }
      return url;
    }

    // Returns the rows that are selected. By default only one row can be active at a time; so
    // the array returned will only contain one item. To allow multiple rows to be selected,
    // set the RowSelectorColumn on the Table Panel, then check the field in the Field Explorer
    // that corresponds to the check box in the ASPX page.
    public virtual int GetSelectedRecordIndex()
    {
      // The position counts all rows, hidden ones included, and is -1 when nothing is checked.
      int counter = 0;
      foreach (ApplicationsTableControlRow recControl in GetRecordControls())
      {
        if (recControl.ApplicationsRecordRowSelection.Checked)
        {
          return counter;
        }
        counter += 1;
      }
      return -1;
    }

    // Returns the rows that are selected. By default only one row can be active at a time; so
    // the array returned will only contain one item. To allow multiple rows to be selected,
    // set the RowSelectorColumn on the Table Panel, then check the field in the Field Explorer
    // that corresponds to the check box in the ASPX page.
    public virtual ApplicationsTableControlRow GetSelectedRecordControl()
    {
      ApplicationsTableControlRow[] selectedList = GetSelectedRecordControls();
      if (selectedList.Length == 0)
      {
        return null;
      }
      else
      {
        // The first checked row in repeater order is returned.
        return selectedList[0];
      }
    }
    
    // Returns the rows that are selected. By default only one row can be active at a time; so
    // the array returned will only contain one item. To allow multiple rows to be selected,
    // set the RowSelectorColumn on the Table Panel, then check the field in the Field Explorer
    // that corresponds to the check box in the ASPX page.
    public virtual ApplicationsTableControlRow[] GetSelectedRecordControls()
    {
      ArrayList selectedList = new ArrayList(25);
      foreach (ApplicationsTableControlRow recControl in GetRecordControls())
      {
        if (recControl.ApplicationsRecordRowSelection.Checked)
        {
          selectedList.Add(recControl);
        }
      }

      // The row type is looked up by its full name, so this string must follow any rename or move
      // of the row class.
      return (ApplicationsTableControlRow[])selectedList.ToArray(
        Type.GetType("JobApplication.UI.Controls.ShowApplicationsRecordInTable.ApplicationsTableControlRow"));
    }

    // This method makes it simple to delete the selected records. Essentially,
    // it is a macro that gets the selected record(s), loops through it, and 
    // deletes each object, then resets the DataChanged and ResetData properties.
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
      ApplicationsTableControlRow[] recordList = this.GetSelectedRecordControls();
      // Deleting with nothing selected is reported to the user as an error.
      if(recordList.Length == 0)
      {
        // Nothing is selected, throw an error to the user 
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }
      
      // Loop there through the list of partecipants selected and delete them all.
      foreach(ApplicationsTableControlRow recControl in recordList)
      {
        // With deferral, the row is hidden and unchecked and its id is recorded, and the database
        // delete waits for SaveData. Without deferral, each record is deleted now and the table
        // reloads from the database.
        if (deferDeletion)
        {
          if (!recControl.IsNewRecord)
          {
            AddToDeletedRecordIds(recControl);
          }
          recControl.Visible = false;
          recControl.ApplicationsRecordRowSelection.Checked = false;
        }
        else
        {
          // Delete the item. No save needed.
          recControl.Delete();

        // After deleting data, reset the control back to the initial state.
        DataChanged = true;
        ResetData = true;
        }
      }
    }

    // This function can be called to get all the ApplicationsTableControlRow childcontrol. This
    // can be used to perform a function on all the records displayed by the table control.
    // By encapsulating this in a function, should the way the records are contained change, or
    // how they are found, will only need to be changed in one place, thereby minimizing the changes
    // that need to be made.
    public ApplicationsTableControlRow[] GetRecordControls()
    {
      ArrayList recList = new ArrayList();
      System.Web.UI.WebControls.Repeater rep = 
        (System.Web.UI.WebControls.Repeater)this.FindControl("ApplicationsTableControlRepeater");

      if (rep == null)
      {
        // The method returns null, not an empty array, when the repeater is missing. Rows come
        // back in repeater order, which matches DataSource.
        return null;
      }

      foreach (RepeaterItem repItem in rep.Items)
      {
        ApplicationsTableControlRow recControl =
          (ApplicationsTableControlRow)(repItem.FindControl("ApplicationsTableControlRow"));
        recList.Add(recControl);
      }
      
      return (ApplicationsTableControlRow[])recList.ToArray(Type.GetType("JobApplication.UI.Controls.ShowApplicationsRecordInTable.ApplicationsTableControlRow"));
    }
    #endregion
    
    public BaseApplicationPage Page
    {
      get
      {
        // The cast requires this control to sit on a BaseApplicationPage.
        return ((BaseApplicationPage)base.Page);
      }
    }
  }

}
