/*
 * Shows one job opening as a read-only row of a JobOpeningsTableControl. The row keeps only its
 * record key across postbacks, in view state, and rebuilds the JobOpeningsRecord from that key. At
 * PreRender, inside a database transaction, it reloads and rebinds when the page is refreshed or a
 * flag says the data changed. DataBind runs one Set method per column, and each writes HTML-ready
 * text into a Literal it finds by ID. SaveData and Delete write through the business table and
 * then flag both this row and its parent table control, so the next PreRender reloads them.
 */
namespace JobApplication.UI.Controls.JobOpeningsWebReport
{
  #region Using directives

  using System;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;
using JobApplication.Business;
using JobApplication.Data;
using Utils = BaseClasses.Utils;

  #endregion
  
  
  #region Include Files
    
  #endregion

  /// <summary>
  ///The code-behind class for the JobOpeningsTableControlRow Control.
  /// </summary>
  public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
  {
        /// <summary>
        /// Wires the page lifecycle events to virtual handlers, so a subclass that overrides
        /// Control_Init, Control_Load or Control_PreRender is called without adding handlers of its
        /// own.
        /// </summary>
        public BaseJobOpeningsTableControlRow()
        {
          this.Init += new EventHandler(Control_Init);
          this.Load += new EventHandler(Control_Load);
          this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in JobOpeningsTableControlRow.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

        // To customize, override this method in JobOpeningsTableControlRow.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
          this.Page.LoadFocusScripts(this);
        }

        // To customize, override this method in JobOpeningsTableControlRow.
    public virtual void LoadData()
    {
      // A non-empty key means an existing row, which is re-read from the table. Otherwise a blank
      // JobOpeningsRecord is used, so DataBind shows column defaults instead of stopping at a null
      // DataSource.
      if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      {
        this.DataSource = BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
        return;
      }
      this.DataSource = new JobOpeningsRecord();
    }

        
    // To customize, override this method in JobOpeningsTableControlRow.
            public override void DataBind()
            {
              // The base binding runs first, and the fields are filled only when a record is
              // present. A null DataSource leaves the literals as they are.
              base.DataBind();
        
              // Make sure that the DataSource is initialized.
              if (this.DataSource == null)
              {
                return;
              }
              // DepartmentID

              
              this.SetDepartmentID();
              // Description

              
              this.SetDescription();
              // ExpirationDate

              
              this.SetExpirationDate();
              // JobPosition

              
              this.SetJobPosition();
              // NumberOfApplications

              
              this.SetNumberOfApplications();
              // OpenDate

              
              this.SetOpenDate();
              // Status

              
              this.SetStatus();

              // IsNewRecord starts as true and turns false only for a record that already exists
              // in the database. Delete relies on this flag to skip rows that were never stored.
              this.IsNewRecord = true;

              if (this.DataSource.IsCreated)
              {
                this.IsNewRecord = false;

                
                // The key is stored as XML in view state. LoadData and Delete read it back on
                // later requests, because the DataSource object itself is not kept between
                // requests.
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
              }
            }
        

        public virtual void SetDepartmentID()
        {
          if (this.DataSource != null ==true && this.DataSource.DepartmentIDSpecified == true)
          {
            // A value that is present is formatted by the record and then HTML-encoded. A missing
            // value falls back to the column's formatted default.
            string formattedValue = this.DataSource.Format(JobOpeningsTable.DepartmentID);
            
            #region optional: string modifications after formatting
            
            
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                  
            #endregion
          
            this.DepartmentID.Text = formattedValue;
          }
          else
          {
            this.DepartmentID.Text = JobOpeningsTable.DepartmentID.Format(JobOpeningsTable.DepartmentID.DefaultValue);
          }

          // A blank result becomes a non-breaking space, so the literal never writes empty content
          // into the row.
          if (this.DepartmentID.Text == null || this.DepartmentID.Text.Trim().Length ==0)
          { 
          
            this.DepartmentID.Text = "&nbsp;";
          }
        }
        public virtual void SetDescription()
        {
          if (this.DataSource != null ==true && this.DataSource.DescriptionSpecified == true)
          {
            string formattedValue = this.DataSource.Format(JobOpeningsTable.Description);
            
            #region optional: string modifications after formatting
            
            
            // Descriptions of 100 characters or more are cut to their first 100 characters,
            // followed by an ellipsis. For example, a 150-character text shows 100 characters and
            // then "...". Shorter text is HTML-encoded whole and wrapped in a one-cell table.
            if (formattedValue != null)
            {
               int LenBeforeTrim = 100;
               int adjustedLength = ((formattedValue.Length > LenBeforeTrim) ? LenBeforeTrim: formattedValue.Length);
               
               if (formattedValue.Length >= LenBeforeTrim) 
               {
                  
                 // The cut text is wrapped in an anchor whose mouse handlers call
                 // PageMethods.GetRecordFieldValue with this record's URL-encoded ID and the
                 // Description field. Each backslash in the ID becomes four, because the ID sits
                 // inside two levels of nested script string literals within the attribute.
                 formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.JobOpeningsTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"Description\\\", \\\"Description\\\", \\\"Description\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, adjustedLength));
                 // This branch is only reached when the length is at least 100, so adjustedLength
                 // is always 100 here, and "...</a>" closes the link, including for text of
                 // exactly 100 characters.
                 if (adjustedLength == LenBeforeTrim)
                 {
                   formattedValue = formattedValue  + "...</a>";
                 }
                 else
                 {
                   formattedValue = formattedValue  + "</a>";
                   formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue  + "</td></tr></table>";
                 }                                
               }
               else if (adjustedLength == LenBeforeTrim)
               {
                 formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, adjustedLength));
                 formattedValue = formattedValue  + "...";
               }
               else
               {
                 formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + System.Web.HttpUtility.HtmlEncode(formattedValue)  + "</td></tr></table>";
               }
            }
                  
            #endregion
          
            this.Description.Text = formattedValue;
          }
          else
          {
            this.Description.Text = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
          }

          if (this.Description.Text == null || this.Description.Text.Trim().Length ==0)
          { 
          
            this.Description.Text = "&nbsp;";
          }
        }
        public virtual void SetExpirationDate()
        {
          if (this.DataSource != null ==true && this.DataSource.ExpirationDateSpecified == true)
          {
            string formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate);
            
            #region optional: string modifications after formatting
            
            
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                  
            #endregion
          
            this.ExpirationDate.Text = formattedValue;
          }
          else
          {
            this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
          }

          if (this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length ==0)
          { 
          
            this.ExpirationDate.Text = "&nbsp;";
          }
        }
        public virtual void SetJobPosition()
        {
          if (this.DataSource != null ==true && this.DataSource.JobPositionSpecified == true)
          {
            string formattedValue = this.DataSource.Format(JobOpeningsTable.JobPosition);
            
            #region optional: string modifications after formatting
            
            
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                  
            #endregion
          
            this.JobPosition.Text = formattedValue;
          }
          else
          {
            this.JobPosition.Text = JobOpeningsTable.JobPosition.Format(JobOpeningsTable.JobPosition.DefaultValue);
          }

          if (this.JobPosition.Text == null || this.JobPosition.Text.Trim().Length ==0)
          { 
          
            this.JobPosition.Text = "&nbsp;";
          }
        }
        public virtual void SetNumberOfApplications()
        {
          // The formula text is evaluated against this row's record. It asks for values from the
          // Applications table filtered on JobOpeningID equal to this record's ID0, and takes
          // their LENGTH. The result is written unencoded.
          this.NumberOfApplications.Text = this.EvaluateFormula("GETCOLUMNVALUES(\"Applications\", \"ID0\", \"JobOpeningID =\" + ID0).LENGTH");
        }
        public virtual void SetOpenDate()
        {
          if (this.DataSource != null ==true && this.DataSource.OpenDateSpecified == true)
          {
            string formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate);
            
            #region optional: string modifications after formatting
            
            
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                  
            #endregion
          
            this.OpenDate.Text = formattedValue;
          }
          else
          {
            this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
          }

          if (this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length ==0)
          { 
          
            this.OpenDate.Text = "&nbsp;";
          }
        }
        public virtual void SetStatus()
        {
          // Compares the record's ExpirationDate with today's date. The red font markup in the
          // expired branch is written without encoding, so it renders as HTML. A record that has
          // not expired shows "Open".
          this.Status.Text = this.EvaluateFormula("IF(ExpirationDate < Today(), \"<font color = \'red\'>\" + \"Expired\" + \"</font>\", \"Open\")");
        }
        

        /// <summary>
        /// The formula is evaluated against the supplied record, or against this row's DataSource
        /// when none is given, with this control as the calling control. A null result becomes an
        /// empty string. A format string goes through BaseFormulaUtils.Format, and otherwise
        /// ToString is used.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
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
          object result = evaluator.Evaluate(formula);
          if (result == null)
          {
            return "";
          }
          if (format != null)
          {
            return BaseFormulaUtils.Format(result, format);
          }
          else
          {
            return result.ToString();
          }
        }
        
        public virtual string EvaluateFormula(string formula)
        {
          // Always evaluates against this row's own record, with no formatting.
          return this.EvaluateFormula(formula, this.DataSource, null);
        }
        
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
          return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

      public virtual void RegisterPostback()
      {
      }

      public virtual void SaveData()
      {
        // Reloads the stored record from RecordUniqueId before reading the UI, so changes are
        // applied to the current database copy, or to a new record when there is no key. Validate
        // and the Get methods are empty hooks at this level.
        this.LoadData();
        this.Validate();
        this.GetUIData();
        
        // The record is saved only if a value actually changed. In that case the parent table
        // control is also flagged to reload its rows.
        if (this.DataSource.IsAnyValueChanged)
        {
          DataSource.Save();
          ((JobOpeningsTableControl)(MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).DataChanged = true;
          ((JobOpeningsTableControl)(MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).ResetData = true;
        }
        // This row's flags are set even when nothing was saved, so the PreRender check reloads and
        // rebinds the row anyway.
        this.DataChanged = true;
        this.ResetData = true;
      }
      /// <summary>
      /// Calls one Get hook per editable column. NumberOfApplications and Status are left out
      /// because they are computed by formulas.
      /// </summary>
      public virtual void GetUIData()
      {
          this.GetDepartmentID();
          this.GetDescription();
          this.GetExpirationDate();
          this.GetJobPosition();
          this.GetOpenDate();
      }

      public virtual void GetDepartmentID()
      {
        
        
      }
      public virtual void GetDescription()
      {
        
        
      }
      public virtual void GetExpirationDate()
      {
        
        
      }
      public virtual void GetJobPosition()
      {
        
        
      }
      public virtual void GetOpenDate()
      {
        
        
      }
      /// <summary>
      /// Returning null adds no row-level filter.
      /// </summary>
      public virtual WhereClause CreateWhereClause()
      {
        return null;
      }

      public virtual void Validate()
      {
      }

      public virtual void Delete()
      {
        // A row that was never stored has no key to delete, so it returns without touching the
        // database or the parent flags.
        if (this.IsNewRecord == true)
        { 
          return;
        }
        
        KeyValue pkValue = null;
        // Parses the same XML key that DataBind wrote into RecordUniqueId.
        pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
        BaseJobOpeningsTable.DeleteRecord(pkValue);
        ((JobOpeningsTableControl)(MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).DataChanged = true;
        ((JobOpeningsTableControl)(MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).ResetData = true;
      }

      protected virtual void Control_PreRender(object sender, System.EventArgs e)
      {
        try
        {
          // The reload runs inside a transaction that the finally block always ends, even when
          // binding throws.
          DbUtils.StartTransaction();

        
          
          this.RegisterPostback();
        
          // Rebinding is skipped when the page already reports an error, which keeps the values
          // the user posted instead of overwriting them with stored data.
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
          {
            this.LoadData();
            this.DataBind();
          }
        }
        catch (Exception ex)
        {
          // Any failure is reported as a client-side script alert that shows the exception
          // message, instead of propagating out of PreRender.
          Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
          DbUtils.EndTransaction();
        }
      }

      
            // To customize, override this method in JobOpeningsTableControlRow.
      protected override void LoadViewState(object savedState)
      {
        base.LoadViewState(savedState);
        // The value was written with bool.ToString, so Boolean.Parse reads back "True" or "False".
        // A missing or empty entry leaves the default of true.
        string isNewRecord = (string)this.ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
        { 
          this.IsNewRecord = Boolean.Parse(isNewRecord);
        }
        
        // CheckSum is only restored when a non-empty value was saved, so an empty one leaves the
        // field null.
        string cs = (string)this.ViewState["CheckSum"];
        if (cs != null && cs.Length > 0)
        { 
          this.CheckSum = cs;
        }
      }

            // To customize, override this method in JobOpeningsTableControlRow.
      protected override object SaveViewState()
      {
        // Written before the base call, so these entries are included in the state that the base
        // returns.
        this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        this.ViewState["CheckSum"] = this.CheckSum;

        return base.SaveViewState();
      }

      /// <summary>
      /// Defaults to true, so a row that has never been bound counts as new and cannot be deleted.
      /// </summary>
      private bool _IsNewRecord = true;
      virtual public bool IsNewRecord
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

      private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
      virtual public System.Collections.Hashtable PreviousUIData 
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

      private bool _DataChanged = false;
      virtual public bool DataChanged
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
      virtual public bool ResetData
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

      
      
      
      public string RecordUniqueId
      {
        get
        {
          // Kept in view state under a fixed key, so it survives postbacks while DataSource does
          // not.
          return (string)this.ViewState["BaseJobOpeningsTableControlRow_Rec"];
        }
        set
        {
          this.ViewState["BaseJobOpeningsTableControlRow_Rec"] = value;
        }
      }
        
      
      
      /// <summary>
      /// Held only for the current request. After a postback it stays null until LoadData assigns
      /// it.
      /// </summary>
      private JobOpeningsRecord _DataSource = null;
      public JobOpeningsRecord DataSource
      {
        get
        {
          return (JobOpeningsRecord)this._DataSource;
        }
        set
        {
          this._DataSource = value;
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
      
      /// <summary>
      /// Both paging values start at -1, and nothing in this row sets them.
      /// </summary>
      private int _TotalPages = -1;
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

      private int _PageIndex = -1;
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

      private bool _DisplayLastPage = true;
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
      
      private KeyValue selectedParentKeyValue;

      
      public KeyValue SelectedParentKeyValue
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

      public Literal DepartmentID {
        get {
          // Each access searches the control tree again. The cast throws if the control with this
          // ID is not a Literal.
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "DepartmentID");
        }
      }
      
      public Literal Description {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "Description");
        }
      }
      
      public Literal ExpirationDate {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "ExpirationDate");
        }
      }
      
      public Literal JobPosition {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "JobPosition");
        }
      }
      
      public Literal NumberOfApplications {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "NumberOfApplications");
        }
      }
      
      public Literal OpenDate {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "OpenDate");
        }
      }
      
      public Literal Status {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "Status");
        }
      }

      override public string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        // URL expressions are evaluated by the page, with this row passed in as the control that
        // supplies the record.
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
      }

      override public string EvaluateExpressions(string url, string arg, bool bEncrypt)
      {
        JobOpeningsRecord rec = null;
        
        try
        {
          // Failures from GetRecord are swallowed here. A null record only matters when the URL
          // contains a "{" placeholder.
          rec = this.GetRecord();
        }
        catch (Exception)
        {
        }
        
        // A URL without braces is evaluated even when no record could be found.
        if (rec == null && url.IndexOf("{") >= 0)
        {
          // Localization.
          throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }
        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
      }
      
            // To customize, override this method in JobOpeningsTableControlRow.
      public virtual JobOpeningsRecord GetRecord()
      {
        // Prefers the record already in memory. Otherwise it fetches the record by its stored key,
        // and with neither available it throws a localized error.
        if (this.DataSource != null)
        {
          return this.DataSource;
        }
         
        if (this.RecordUniqueId != null)
        {
          return BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
        }
        
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
      }

      #region Helper Properties
      
      /// <summary>
      /// Hides the base Page property with a cast to BaseApplicationPage, which supplies
      /// LoadFocusScripts, ErrorOnPage, IsPageRefresh and the resource lookups used above. The cast
      /// throws if the control is hosted on any other kind of page.
      /// </summary>
      new public JobApplication.UI.BaseApplicationPage Page
      {
        get
        {
          return ((JobApplication.UI.BaseApplicationPage)base.Page);
        }
      }
      
      #endregion

      #region Postback events
      #endregion 
  }
  
  
}
