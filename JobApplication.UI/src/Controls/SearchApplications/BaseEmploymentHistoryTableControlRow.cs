/*
 * Shows one employment-history record as a row of a table and lets the user delete it, with a save
 * path that links the record to a parent application. The row tracks its record through
 * RecordUniqueId, an XML key kept in view state. DataBind writes that key once the record exists,
 * LoadData reads it to fetch the record again, and Delete turns it back into a key. In the Load
 * handler the delete button gets a confirmation prompt and a click handler, and that handler runs
 * the delete inside a transaction and flags the parent table control for reload. PreRender then
 * reloads and rebinds the row when a page refresh or the row's own flags call for it and no error
 * is on the page.
 */
#region "Using statements"    

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI.Controls;

using System;
using System.Collections;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;

#endregion

namespace JobApplication.UI.Controls.SearchApplications
{
   #region Section 2: Do not modify this section.

    
  // Base class for the EmploymentHistoryTableControlRow control.
  // Do not modify this class. Instead override any method in EmploymentHistoryTableControlRow.
public class BaseEmploymentHistoryTableControlRow : BaseApplicationRecordControl
{
        public BaseEmploymentHistoryTableControlRow()
        {
            // The handlers are attached here so that overrides of the virtual Control_ methods in
            // the derived class run at the matching page-lifecycle stages.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
      
        // To customize, override this method in EmploymentHistoryTableControlRow.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }
      
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Lets the page emit its focus-handling script for the controls inside this row.
            Page.LoadFocusScripts(this);
          
            // The prompt text comes from the "DeleteRecordConfirm" resource. Returning the result
            // of confirm() from onClick means a Cancel answer stops the postback in the browser,
            // so the server-side click handler never runs.
            EmploymentHistoryRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
            // The handler is attached again on every load, because event wiring is not kept across
            // postbacks.
            EmploymentHistoryRowDeleteButton.Click += new ImageClickEventHandler(this.EmploymentHistoryRowDeleteButton_Click);
        
        }

        // To customize, override this method in EmploymentHistoryTableControlRow.
         public virtual void LoadData()
         {
           
             // A null or empty key means the row has no stored record. It then gets a blank
             // EmploymentHistoryRecord, so DataBind and the Set methods always have a non-null
             // source to read.
             if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
             {
                 this.DataSource = BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
                 return;
             }
           
             // Since this is a row in the table, the data for this row is loaded by the 
             // LoadData method of the BaseEmploymentHistoryTable when the data for the entire 
             // table is loaded.
             this.DataSource = new EmploymentHistoryRecord();
            
         }
   
        // The data for this row is loaded by the LoadData method of BaseEmploymentHistoryTable when the 
        // data for the entire table is loaded. This method is only used to populate row level 
        // user interface elements.
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public override void DataBind()
        {
           // The base binding runs first. The field setters below then overwrite the literal texts
           // from the current DataSource.
           base.DataBind();
          
            // Make sure that the DataSource is initialized.
            if (this.DataSource == null) {
              return;
            }

            
              this.SetDateLeft();
            
              this.SetDateStarted();
            
              this.SetEmployerLocation();
            
              this.SetEmployerName();
            
              this.SetJobTitle();
            
            // The row counts as new unless the record already exists in the store. Only then is
            // its key captured, so Delete and a later LoadData can find it again after a postback.
            this.IsNewRecord = true;
                
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;

                // The key is kept in XML form. KeyValue.XmlToKey in Delete parses it back, and
                // BaseEmploymentHistoryTable.GetRecord in LoadData and GetRecord looks the record
                // up by it.
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }

        }
        
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void SetDateLeft()
        {
                // A value that is present is formatted by the record and then HTML-encoded. A
                // missing value falls back to the column's formatted default, which is not encoded
                // here.
                if (this.DataSource != null && this.DataSource.DateLeftSpecified)
                {
                  string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.DateLeft);
                  formattedValue = HttpUtility.HtmlEncode(formattedValue);
                  this.DateLeft.Text = formattedValue;
                }
                else
                {
                  this.DateLeft.Text = BaseEmploymentHistoryTable.DateLeft.Format(BaseEmploymentHistoryTable.DateLeft.DefaultValue);
                }
                // Added to remove a nonbreaking space when explicitly set.
                if (this.DateLeft.Text == null || this.DateLeft.Text.Trim().Length == 0)
                  this.DateLeft.Text = "&nbsp;";
        }
        
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void SetDateStarted()
        {
                if (this.DataSource != null && this.DataSource.DateStartedSpecified)
                {
                  string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.DateStarted);
                  formattedValue = HttpUtility.HtmlEncode(formattedValue);
                  this.DateStarted.Text = formattedValue;
                }
                else
                {
                  this.DateStarted.Text = BaseEmploymentHistoryTable.DateStarted.Format(BaseEmploymentHistoryTable.DateStarted.DefaultValue);
                }
                // Added to remove a nonbreaking space when explicitly set.
                if (this.DateStarted.Text == null || this.DateStarted.Text.Trim().Length == 0)
                  this.DateStarted.Text = "&nbsp;";
        }
        
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void SetEmployerLocation()
        {
                // This follows the same specified, default and blank pattern as the other fields,
                // but long text is shortened and given a hover popup for the full value.
                if (this.DataSource != null && this.DataSource.EmployerLocationSpecified)
                {
                  // The length limit is measured on the encoded text, so entities such as "&amp;"
                  // count as several characters.
                  string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.EmployerLocation);
                  formattedValue = HttpUtility.HtmlEncode(formattedValue);
                  if (formattedValue != null)
                  {
                    // Worked case: an encoded text of 150 characters gives strLength 100, so the
                    // first 100 characters are wrapped in a popup anchor ending in "...". A text
                    // of exactly 100 also takes the anchor branch and gets "...". A text of 40
                    // keeps strLength 40 and is shown as it is.
                    int maxLength = 100;
                    int strLength = formattedValue.Length;
                    
                    if (strLength > 100)
                      strLength = 100;
                    if (formattedValue.Length >= maxLength)
                    {
                      // The record ID is URL-encoded, and its backslashes are multiplied so that
                      // they survive the nested JavaScript string quoting inside the onmouseover
                      // attribute. The popup fetches the full EmployerLocation value from the
                      // server by record ID.
                      formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EmploymentHistoryTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\","\\\\\\\\") + "\\\", \\\"EmployerLocation\\\", \\\"EmployerLocation\\\", \\\"Employer Location\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
                      if (strLength == 100)
                        formattedValue = formattedValue + "...</a>";
                      else
                        formattedValue = formattedValue + "</a>";
                    }
                    else 
                    {
                      // This is reached only when the encoded length is under maxLength. strLength
                      // then equals that length, so the text passes through unchanged.
                      if (strLength == 100)
                      {
                        formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, strLength));
                        formattedValue = formattedValue + "...";
                      }
                    }                    
                    
                  }
                  this.EmployerLocation.Text = formattedValue;
                }
                else
                {
                  this.EmployerLocation.Text = BaseEmploymentHistoryTable.EmployerLocation.Format(BaseEmploymentHistoryTable.EmployerLocation.DefaultValue);
                }
                // Added to remove a nonbreaking space when explicitly set.
                if (this.EmployerLocation.Text == null || this.EmployerLocation.Text.Trim().Length == 0)
                  this.EmployerLocation.Text = "&nbsp;";
        }
        
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void SetEmployerName()
        {
                // A value that is present is HTML-encoded, so a stored name like "A&B" is shown as
                // "A&amp;B" and cannot inject markup.
                if (this.DataSource != null && this.DataSource.EmployerNameSpecified)
                {
                  string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.EmployerName);
                  formattedValue = HttpUtility.HtmlEncode(formattedValue);
                  this.EmployerName.Text = formattedValue;
                }
                else
                {
                  this.EmployerName.Text = BaseEmploymentHistoryTable.EmployerName.Format(BaseEmploymentHistoryTable.EmployerName.DefaultValue);
                }
                // Added to remove a nonbreaking space when explicitly set.
                if (this.EmployerName.Text == null || this.EmployerName.Text.Trim().Length == 0)
                  this.EmployerName.Text = "&nbsp;";
        }
        
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void SetJobTitle()
        {
                // Handled like EmployerName: an encoded value, or the formatted column default
                // when none is specified, with a non-breaking space when the text is blank.
                if (this.DataSource != null && this.DataSource.JobTitleSpecified)
                {
                  string formattedValue = this.DataSource.Format(BaseEmploymentHistoryTable.JobTitle);
                  formattedValue = HttpUtility.HtmlEncode(formattedValue);
                  this.JobTitle.Text = formattedValue;
                }
                else
                {
                  this.JobTitle.Text = BaseEmploymentHistoryTable.JobTitle.Format(BaseEmploymentHistoryTable.JobTitle.DefaultValue);
                }
                // Added to remove a nonbreaking space when explicitly set.
                if (this.JobTitle.Text == null || this.JobTitle.Text.Trim().Length == 0)
                  this.JobTitle.Text = "&nbsp;";
        }
        
        /// <summary>
        /// When no record is passed in, the formula is evaluated against this row's DataSource. A
        /// null result becomes an empty string. A non-null format string is applied through
        /// BaseFormulaUtils.Format; otherwise the result's ToString is returned.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) 
        {
            FormulaEvaluator evaluator = new FormulaEvaluator();
            
            if (dataSourceForEvaluate == null)
                evaluator.DataSource = this.DataSource;
            else
                evaluator.DataSource = dataSourceForEvaluate;

            // Gives the evaluator access to this control as the calling context while it evaluates
            // the formula.
            evaluator.CallingControl = this;
            object result  = evaluator.Evaluate(formula);
            if (result == null)
                return "";
            else if (format != null)
                return BaseFormulaUtils.Format(result, format);
            return result.ToString();
        }
        
        public virtual string EvaluateFormula(string formula) 
        {
          // Evaluates against the row's own record with no format applied.
          return this.EvaluateFormula(formula, this.DataSource, null);
        }

        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) 
        {
            // Evaluates against the given record with no format. A null record still falls back to
            // this.DataSource.
            return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }
      
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void RegisterPostback()
        {
        }
        
        /// <summary>
        /// LoadData runs first, so the record is fetched again by RecordUniqueId, or created blank
        /// for a new row, before any values are applied to it.
        /// </summary>
        public virtual void SaveData()
        {
            this.LoadData();
          
            // The parent is looked up by control ID anywhere on the page. If it has not loaded its
            // record yet, it loads it here so its ID0 can be copied into ApplicantID.
            ApplicationsRecordControl parentRecordControl = (ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");
            if (parentRecordControl != null && parentRecordControl.DataSource == null)
                parentRecordControl.LoadData();
            // If the current record does not exist, and the parent data source object does not allow 
            // the addition of a child record to a detail table list, then throw an exception.
            if (parentRecordControl == null || parentRecordControl.DataSource == null)
                throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
            // initialize the child record from the parent record control's DataSource.
            // This useful for polymorphic data structures to get the right type of child object.
            this.DataSource.ApplicantID = parentRecordControl.DataSource.ID0;
          
              // Validation runs before the UI values are read. An exception thrown from Validate
              // stops the save before anything is written.
              this.Validate();
            
            // Calls the per-field getters in a fixed order to carry the UI values into DataSource.
            this.GetUIData();
            
            
                // Commit all the changes to the Database.
                
            if (this.DataSource.IsAnyValueChanged)
            {
                // The record is written only when a value changed. The enclosing
                // EmploymentHistoryTableControl is then flagged so it reloads its rows.
                this.DataSource.Save();
                    ((EmploymentHistoryTableControl)Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
                    ((EmploymentHistoryTableControl)Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
            }
            
            // These flags are set even when nothing was saved, so PreRender still reloads and
            // rebinds this row.
            this.DataChanged = true;
            this.ResetData = true;
        }
        
        public virtual void GetUIData() 
        {
          
            this.GetDateLeft();
          
            this.GetDateStarted();
          
            this.GetEmployerLocation();
          
            this.GetEmployerName();
          
            this.GetJobTitle();
          
        }
        
        /// <summary>
        /// Each of these per-field getters is the hook that GetUIData calls for one column.
        /// </summary>
        public virtual void GetDateLeft() 
        {
          
        }
        
        public virtual void GetDateStarted() 
        {
          
        }
        
        public virtual void GetEmployerLocation() 
        {
          
        }
        
        public virtual void GetEmployerName() 
        {
          
        }
        
        public virtual void GetJobTitle() 
        {
          
        }

    
        
        /// <summary>
        /// Returns null here, which means no row-level filter is added.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
            
            return null;
        }

        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void Validate()
        {
            
        }
      
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual void Delete()
        {
              // If the primary key is incomplete, return without performing the delete.
              if (this.IsNewRecord)
              {
                // A row never bound to a stored record has no usable key, so there is nothing to
                // delete.
                return;
              }
                
              // Rebuilds the primary key from the XML kept in view state. After the delete, the
              // parent table control is flagged so it reloads without this row.
              KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
              BaseEmploymentHistoryTable.DeleteRecord(pk);
                    ((EmploymentHistoryTableControl)Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
                    ((EmploymentHistoryTableControl)Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
        }
      
        /// <summary>
        /// All work here runs inside one transaction that is always ended in the finally block.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            try
            {
                DbUtils.StartTransaction();

                this.RegisterPostback();
                // A rebind is skipped when an earlier handler set ErrorOnPage, so the values the
                // user entered stay on screen next to the error.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch(Exception ex)
            {
                // A failure is shown to the user as a JavaScript alert under the
                // "BUTTON_CLICK_MESSAGE" key rather than raised to the page.
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

       /// <summary>
       /// Restores the values SaveViewState stored. Each one is applied only when a non-empty
       /// string was saved, so the defaults stay in place otherwise.
       /// </summary>
       protected override void LoadViewState(object savedState)
        {            
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);

            string myCheckSum = (string)ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0)
                this.CheckSum = myCheckSum;
        }

        /// <summary>
        /// The values are written into ViewState before the base call, so they are included in the
        /// state the base call returns.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return (base.SaveViewState());
        }
        
        public virtual void EmploymentHistoryRowDeleteButton_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                // On a page refresh the postback is a resubmission, so the delete is not repeated.
                // The transaction is still committed.
                if (!this.Page.IsPageRefresh)
                {
                  this.Delete();
                
                }
                this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // The rollback undoes any partial delete. ErrorOnPage keeps PreRender from
                // reloading the row, and the exception message is shown as an alert.
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                
                    Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
        
        /// <summary>
        /// Prefers the record that is already loaded. Otherwise it fetches the record by its stored
        /// key, and it returns null when there is neither.
        /// </summary>
        public virtual EmploymentHistoryRecord GetRecord()
        {
            if (this.DataSource != null) return this.DataSource;
            
            if (this.RecordUniqueId != null)
            {
                  return BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
            }
            
            return null;
        }
        #region "Properties"

      
        public virtual bool IsNewRecord {
            get {
                return this._IsNewRecord;
            }
            set {
                this._IsNewRecord = value;
            }
        }
        /// <summary>
        /// Starts true, so a row that was never bound to a stored record is treated as new and
        /// Delete returns early.
        /// </summary>
        private bool _IsNewRecord = true;
    
        
      /// <summary>
      /// Each of these control properties searches the row's child controls by ID on every access;
      /// nothing is cached.
      /// </summary>
      public Literal DateLeft {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "DateLeft");

        }
      }


    

    
      public Literal DateStarted {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "DateStarted");

        }
      }


    

    
      public Literal EmployerLocation {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "EmployerLocation");

        }
      }


    

    
      public Literal EmployerName {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "EmployerName");

        }
      }


    
        
    
        
      public CheckBox EmploymentHistoryRecordRowSelection {
        get {
          return (CheckBox)Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRecordRowSelection");

        }
      }

    

    
      public ImageButton EmploymentHistoryRowDeleteButton {
        get {
          return (ImageButton)Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRowDeleteButton");

        }
      }

    

    
      public Literal JobTitle {
        get {
          return (Literal)Utils.MiscUtils.FindControlRecursively(this, "JobTitle");

        }
      }


    

    
    
        
        
      /// <summary>
      /// Kept in view state under a key tied to this class, so the record key survives postbacks
      /// between DataBind and a later LoadData or Delete.
      /// </summary>
      public string RecordUniqueId {
        get {
          return (string)this.ViewState["BaseEmploymentHistoryTableControlRow_Rec"];
        }
        set {
          this.ViewState["BaseEmploymentHistoryTableControlRow_Rec"] = value;
        }
      }

        
      // To customize, override this method in EmploymentHistoryTableControlRow.
      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
      {
        
        // Hands URL expression evaluation to the page, passing this row as the control whose
        // record supplies the values.
        return Page.EvaluateExpressions(url, arg, bEncrypt, this);
      }

      /// <summary>
      /// Errors while getting the record are ignored here. A URL that contains "{" still needs a
      /// record to fill its placeholders, so a missing record is reported through the
      /// "Err:RecDataSrcNotInitialized" resource message.
      /// </summary>
      public override string EvaluateExpressions(String url, String arg, bool bEncrypt)
      {
        
          EmploymentHistoryRecord rec = null;
          
          try
          {
            rec = GetRecord();
          }
          catch (Exception ){
          }
          if (rec == null && url.IndexOf("{") >= 0)
              throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
          return this.EvaluateExpressions(url, arg, rec, bEncrypt);
      }
              
     /// <summary>
     /// Hides the base Page with a typed view. If the host page is not a BaseApplicationPage, the
     /// cast throws an InvalidCastException.
     /// </summary>
     public new BaseApplicationPage Page
      {
        get {
          return ((BaseApplicationPage)base.Page);
        }
      }
      
    /// <summary>
    /// Typed access to the row's current record. It is set by LoadData and read by DataBind, the
    /// Set methods, SaveData and GetRecord.
    /// </summary>
    public EmploymentHistoryRecord DataSource
    {
        get {
            return (EmploymentHistoryRecord)this._DataSource;
        }
        set {
            this._DataSource = (EmploymentHistoryRecord)value;
        }
    }
    
    private EmploymentHistoryRecord _DataSource = null;
    
    
        public virtual bool DataChanged
        {
            get {
                return _DataChanged;
            }
            set {
                _DataChanged = value;
            }
        }
        /// <summary>
        /// Set to true by SaveData. PreRender reads this flag together with ResetData to decide
        /// whether to reload the row.
        /// </summary>
        private bool _DataChanged = false;
        
        public virtual bool ResetData
        {
            get {
                return _ResetData;
            }
            set {
                _ResetData = value;
            }
        }
        private bool _ResetData = false;
        
        // To customize, override this method in EmploymentHistoryTableControlRow.
        public virtual Hashtable PreviousUIData
        {
            get {
              return _PreviousUIData;
            }
            set {
              _PreviousUIData = value;
            }
        }
        /// <summary>
        /// Each row instance starts with its own empty table.
        /// </summary>
        private Hashtable _PreviousUIData = new Hashtable();
        
      
    public virtual string CheckSum
    {
        get {
            return this._checkSum;
        }
        set {
            this._checkSum = value;
        }
    }
    /// <summary>
    /// Stays null until LoadViewState restores a non-empty saved value or code sets it.
    /// </summary>
    private string _checkSum;
    
      // To customize, override this method in EmploymentHistoryTableControlRow.
      public virtual int TotalPages {
        get {
          return this._TotalPages;
        }
        set {
          this._TotalPages = value;
        }
      }
      private int _TotalPages;
      
      // To customize, override this method in EmploymentHistoryTableControlRow.
      public virtual int PageIndex {
        get {
          return this._PageIndex;
        }
        set {
          this._PageIndex = value;
        }
      }
      private int _PageIndex;
      
       
      // To customize, override this method in EmploymentHistoryTableControlRow.
      public virtual bool DisplayLastPage {
        get {
          return this._DisplayLastPage;
        }
        set {
          this._DisplayLastPage = value;
        }
      }
      private bool _DisplayLastPage;
            
      public KeyValue SelectedParentKeyValue {
        get {
          return this.selectedParentKeyValue;
        }
        set {
          this.selectedParentKeyValue = value;
        }
      }
      
      private KeyValue selectedParentKeyValue = null;
      
      
        #endregion
     }

   #endregion
  
  
    
/// <summary>
/// Declares no members of its own, so all row behavior comes from the base class, whose virtual
/// members are the place to override.
/// </summary>
public class EmploymentHistoryTableControlRow : BaseEmploymentHistoryTableControlRow
{
      
}
  
    
}
