/*
 * Binds one employment history record to the row's text boxes, reads edits back into it, saves it
 * under the parent application record, and queues it for deletion. On each request Control_Load
 * wires the delete button and text box handlers. LoadData picks the record: it re-reads a stored
 * key if one exists, and otherwise creates a new empty record. DataBind then fills each box from
 * previously posted text, then the record value, then the column default. SaveData ties the record
 * to the parent ApplicationsRecordControl, parses the boxes and saves. Control_PreRender reloads
 * and rebinds whenever DataChanged, ResetData or a page refresh asks for it, unless the page has
 * an error. IsNewRecord, CheckSum and RecordUniqueId survive postbacks through view state.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using JobApplication.UI;

namespace JobApplication.UI.Controls.EditApplications
{
#region "Section 1: Place your customizations here."

    /// <summary>
    /// Holds all the row behaviour; the delete handler casts this instance to
    /// EmploymentHistoryTableControlRow, so rows are expected to be of that subclass.
    /// </summary>
    public class BaseEmploymentHistoryTableControlRow : JobApplication.UI.BaseApplicationRecordControl
    {
        /// <summary>
        /// The handlers are virtual, so overrides in a subclass still run through these same
        /// subscriptions.
        /// </summary>
        public BaseEmploymentHistoryTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
        
        #region Event Handlers

        // Read about event handlers in the page life-cycle at:
        // http://msdn.microsoft.com/library/en-us/cpguide/html/cpconaspnetpagelifecycle.asp

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        } // Control_Init

        /// <summary>
        /// Runs on every request, so the Click and TextChanged subscriptions are added again each
        /// time; without this the postback events would not reach their handlers.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {

            // The delete button gets a client-side confirm first; when the user cancels, onClick
            // returns false, no postback happens and the Click handler never runs.
            Page.LoadFocusScripts(this);

            // Setup the javascript for any delete button
            this.EmploymentHistoryRowDeleteButton.Attributes.Add("onClick", "return (confirm('"+Page.GetResourceValue("DeleteRecordConfirm", "JobApplication")+"'));");

            // Register the event handlers.
            
            this.EmploymentHistoryRowDeleteButton.Click += new ImageClickEventHandler(this.EmploymentHistoryRowDeleteButton_Click);
      
            this.DateLeft.TextChanged += new EventHandler(DateLeft_TextChanged);
      
            this.DateStarted.TextChanged += new EventHandler(DateStarted_TextChanged);
      
            this.EmployerLocation.TextChanged += new EventHandler(EmployerLocation_TextChanged);
      
            this.EmployerName.TextChanged += new EventHandler(EmployerName_TextChanged);
      
            this.JobTitle.TextChanged += new EventHandler(JobTitle_TextChanged);
      
        } // Control_Load

      #endregion

        #region  Helper Properies

        /// <summary>
        /// Keyed by control ID; the Set methods use an entry here in place of the record value, so
        /// text placed here survives a rebind. Empty by default.
        /// </summary>
        private Hashtable _PreviousUIData = new Hashtable();
        public virtual Hashtable PreviousUIData
        {
            get{ return _PreviousUIData; }
            set{ _PreviousUIData = value; }
        }
        

        /// <summary>
        /// Starts true; DataBind recomputes it from DataSource.IsCreated, and view state carries it
        /// across postbacks as the string "True" or "False". Delete does nothing while it is true,
        /// and the delete button queues no deletion.
        /// </summary>
        private bool _IsNewRecord = true;
        public virtual bool IsNewRecord
		{
			get{ 
				return _IsNewRecord;
			}
			set{ _IsNewRecord = value; }
		}

        /// <summary>
        /// Setting this or ResetData to true makes Control_PreRender call LoadData and DataBind.
        /// SaveData sets both.
        /// </summary>
        private bool _DataChanged = false;
        public virtual bool DataChanged
		{
			get{ return _DataChanged; }
			set{ _DataChanged = value; }
		}
        private bool _ResetData = false;
        public virtual bool ResetData
		{
			get{ return _ResetData; }
			set{ _ResetData = value; }
		}
    
        /// <summary>
        /// XML form of the record key, written by DataBind once the record exists in the table;
        /// LoadData and GetRecord use it to fetch the record again on a postback. Null or empty
        /// means the row is new.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseEmploymentHistoryTableControlRow_Rec"];
            }
            set
            {
                this.ViewState["BaseEmploymentHistoryTableControlRow_Rec"] = value;
            }
        } // RecordUniqueId

        /// <summary>
        /// Lives only for the current request and is not kept in view state; it stays null until
        /// LoadData runs or a caller assigns it.
        /// </summary>
        private JobApplication.Business.EmploymentHistoryRecord _DataSource = null;
		public JobApplication.Business.EmploymentHistoryRecord DataSource
		{
			get {return(_DataSource);}
			set {_DataSource = value;}
		}
        
        /// <summary>
        /// Restored from and written to view state alongside IsNewRecord; this class only stores
        /// it.
        /// </summary>
        private string _checkSum = "";
		public virtual string CheckSum
		{
			get { return (_checkSum); }
			set { _checkSum = value; }
		}
        
        private int _TotalPages = 0;
		public virtual int TotalPages
		{
			get {return(_TotalPages);}
			set {_TotalPages = value;}
		}

		private int _PageIndex = 0;
		public virtual int PageIndex
		{
			get {return(_PageIndex);}
			set {_PageIndex = value;}
		}

        private bool _DisplayLastPage = false;
        public virtual bool DisplayLastPage
        {
            get {return (_DisplayLastPage);}
            set {_DisplayLastPage = value;}
        }

        private BaseClasses.Data.KeyValue selectedParentKeyValue = null;
        public BaseClasses.Data.KeyValue SelectedParentKeyValue
        {
            get { return selectedParentKeyValue; }
            set { selectedParentKeyValue = value; }
        }
  
        #endregion    
        
        #region  Helper Properties

  
        /// <summary>
        /// Each accessor repeats the recursive search by ID on every access, and the explicit cast
        /// throws if a control of another type carries that ID.
        /// </summary>
        public System.Web.UI.WebControls.TextBox DateLeft
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateLeft")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox DateStarted
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DateStarted")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox EmployerLocation
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerLocation")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox EmployerName
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmployerName")));
            }
        }
        
        public System.Web.UI.WebControls.CheckBox EmploymentHistoryRecordRowSelection
        {
            get
            {
                return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRecordRowSelection")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton EmploymentHistoryRowDeleteButton
        {
            get
            {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EmploymentHistoryRowDeleteButton")));
            }
        }
        
        public System.Web.UI.WebControls.TextBox JobTitle
        {
            get
            {
                return ((System.Web.UI.WebControls.TextBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "JobTitle")));
            }
        }

    
  #endregion
    
  #region "Helper Functions"

    /// <summary>
    /// Hands the URL to the page's evaluator and passes this row as the control for the evaluation.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }
    
    /// <summary>
    /// Any exception from GetRecord is swallowed, so a failed lookup just leaves rec null. The
    /// error is raised only when the URL contains '{', because only then does something need record
    /// data. For example, a URL with no braces goes on with a null record.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
        JobApplication.Business.EmploymentHistoryRecord rec = null;
        
        try{rec=GetRecord();}
        catch(System.Exception){}
        
        if (rec == null && url.IndexOf("{") >= 0)
        {
            // this means that GetRecord() could not retrieve the a record and there are some expressions that need evaluation
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }
        

        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the record already loaded. If none is loaded, it fetches the record by
    /// RecordUniqueId without assigning it to DataSource. It returns null for a new row that has no
    /// data source.
    /// </summary>
    public virtual  JobApplication.Business.EmploymentHistoryRecord GetRecord()
    {
        if (this.DataSource != null)
        {
            return this.DataSource;
        }
        
        if (this.RecordUniqueId != null)
        {
            return JobApplication.Business.BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
        }
        return null;
    }

    
    
    
    /// <summary>
    /// Hides Control.Page with a cast to BaseApplicationPage, so the cast throws if the row is
    /// placed on any other page type.
    /// </summary>
    public BaseApplicationPage Page
    {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
    }

#endregion

#region "Event Handlers"

    /// <summary>
    /// Deletes nothing from the database. It adds an existing row to the parent table's
    /// deleted-record list and hides the row. A page refresh skips this step, so a resubmitted
    /// click does not queue the row twice. If the parent is not found, nothing is queued or hidden,
    /// but the commit still runs.
    /// </summary>
    public virtual void EmploymentHistoryRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        try
        {
            try
            {
                BaseClasses.Utils.DbUtils.StartTransaction();
            
                if (!Page.IsPageRefresh)
                {
                    JobApplication.UI.Controls.EditApplications.EmploymentHistoryTableControl parentControl = (JobApplication.UI.Controls.EditApplications.EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl");
                    if (parentControl != null)
                    {
                        if (!this.IsNewRecord)
                        {
                            // A new row has nothing stored to delete, so hiding it is enough.
                            parentControl.AddToDeletedRecordIds((EmploymentHistoryTableControlRow)this);
                        }   
                        this.Visible = false;
                    
                    }
                }
                // You can place any logic to verify the data before commiting the transaction.
                Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
                // After the rollback, ErrorOnPage stops Control_PreRender from reloading, so the
                // page keeps what the user sees, and the message is shown as a script alert rather
                // than rethrown.
                Page.RollBackTransaction(sender);
                Page.ErrorOnPage = true;
            
                
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        finally
        {
            // Runs whether the commit or the rollback happened, closing the transaction opened at
            // the start.
            BaseClasses.Utils.DbUtils.EndTransaction();
        }
    }


    protected virtual void DateLeft_TextChanged(object sender, System.EventArgs args)
    {
    }
    

    protected virtual void DateStarted_TextChanged(object sender, System.EventArgs args)
    {
    }
    

    protected virtual void EmployerLocation_TextChanged(object sender, System.EventArgs args)
    {
    }
    

    protected virtual void EmployerName_TextChanged(object sender, System.EventArgs args)
    {
    }
    

    protected virtual void JobTitle_TextChanged(object sender, System.EventArgs args)
    {
    }
    


#endregion

#region "Methods"

    /// <summary>
    /// With a key, the row is re-read from the table, which replaces any DataSource already set.
    /// Without one, including an empty string, it gets a fresh unsaved record, and SaveData then
    /// inserts that record.
    /// </summary>
    public virtual  void LoadData()
    {
        
        
      if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      {
        this.DataSource = JobApplication.Business.BaseEmploymentHistoryTable.GetRecord(this.RecordUniqueId, true);
        return;
      }
      
      this.DataSource = new JobApplication.Business.EmploymentHistoryRecord();
    }

    /// <summary>
    /// Calls the base first. A null DataSource leaves the boxes untouched. The Set methods fill the
    /// boxes before IsNewRecord is recomputed; they do not read that flag.
    /// </summary>
    public override void DataBind()
    {
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
        {
            return;
        }
        
        this.SetDateLeft();
        this.SetDateStarted();
        this.SetEmployerLocation();
        this.SetEmployerName();
        this.SetJobTitle();

        this.IsNewRecord = true;
        if (this.DataSource.IsCreated)
        {
            this.IsNewRecord = false;
            // Storing the key here lets the next postback reload this same record through
            // LoadData.
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }
    
    /// <summary>
    /// Three-way precedence, the same in every Set method: posted text, then the record value when
    /// Specified, then the column default. For example, a PreviousUIData entry under the control's
    /// ID wins even when the record holds a value.
    /// </summary>
    public virtual void SetDateLeft()
    {
        if (this.PreviousUIData.ContainsKey(this.DateLeft.ID))
        {
            this.DateLeft.Text = this.PreviousUIData[this.DateLeft.ID].ToString();
        }
        else if (this.DataSource != null && this.DataSource.DateLeftSpecified)
        {
            
            string formattedValue = this.DataSource.Format(JobApplication.Business.EmploymentHistoryTable.DateLeft);
            this.DateLeft.Text = formattedValue;
            
        }
        else  
            this.DateLeft.Text = JobApplication.Business.EmploymentHistoryTable.DateLeft.Format(JobApplication.Business.EmploymentHistoryTable.DateLeft.DefaultValue);
               
    }
    public virtual void SetDateStarted()
    {
        if (this.PreviousUIData.ContainsKey(this.DateStarted.ID))
        {
            this.DateStarted.Text = this.PreviousUIData[this.DateStarted.ID].ToString();
        }
        else if (this.DataSource != null && this.DataSource.DateStartedSpecified)
        {
            
            string formattedValue = this.DataSource.Format(JobApplication.Business.EmploymentHistoryTable.DateStarted);
            this.DateStarted.Text = formattedValue;
            
        }
        else  
            this.DateStarted.Text = JobApplication.Business.EmploymentHistoryTable.DateStarted.Format(JobApplication.Business.EmploymentHistoryTable.DateStarted.DefaultValue);
               
    }
    public virtual void SetEmployerLocation()
    {
        if (this.PreviousUIData.ContainsKey(this.EmployerLocation.ID))
        {
            this.EmployerLocation.Text = this.PreviousUIData[this.EmployerLocation.ID].ToString();
        }
        else if (this.DataSource != null && this.DataSource.EmployerLocationSpecified)
        {
            
            string formattedValue = this.DataSource.Format(JobApplication.Business.EmploymentHistoryTable.EmployerLocation);
            this.EmployerLocation.Text = formattedValue;
            
        }
        else  
            this.EmployerLocation.Text = JobApplication.Business.EmploymentHistoryTable.EmployerLocation.Format(JobApplication.Business.EmploymentHistoryTable.EmployerLocation.DefaultValue);
               
    }
    public virtual void SetEmployerName()
    {
        if (this.PreviousUIData.ContainsKey(this.EmployerName.ID))
        {
            this.EmployerName.Text = this.PreviousUIData[this.EmployerName.ID].ToString();
        }
        else if (this.DataSource != null && this.DataSource.EmployerNameSpecified)
        {
            
            string formattedValue = this.DataSource.Format(JobApplication.Business.EmploymentHistoryTable.EmployerName);
            this.EmployerName.Text = formattedValue;
            
        }
        else  
            this.EmployerName.Text = JobApplication.Business.EmploymentHistoryTable.EmployerName.Format(JobApplication.Business.EmploymentHistoryTable.EmployerName.DefaultValue);
               
    }
    public virtual void SetJobTitle()
    {
        if (this.PreviousUIData.ContainsKey(this.JobTitle.ID))
        {
            this.JobTitle.Text = this.PreviousUIData[this.JobTitle.ID].ToString();
        }
        else if (this.DataSource != null && this.DataSource.JobTitleSpecified)
        {
            
            string formattedValue = this.DataSource.Format(JobApplication.Business.EmploymentHistoryTable.JobTitle);
            this.JobTitle.Text = formattedValue;
            
        }
        else  
            this.JobTitle.Text = JobApplication.Business.EmploymentHistoryTable.JobTitle.Format(JobApplication.Business.EmploymentHistoryTable.JobTitle.DefaultValue);
               
    }

    /// <summary>
    /// A null dataSourceForEvaluate falls back to this row's DataSource, and the row itself is
    /// given as the calling control. A null result becomes "". With a null format the result's
    /// ToString is returned; otherwise BaseFormulaUtils.Format applies the format string.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
    {
        // instantiate the formula evaluator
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
          
        // evaluate the forumula
        object result = evaluator.Evaluate(formula);
        if (result == null) return "";
     
        // if it is not to be formatted, return the string value
        if (null == format)
           return (result.ToString());
        
        // format the output according to the specified format string
        return (JobApplication.Data.BaseFormulaUtils.Format(result,format));
    }


    /// <summary>
    /// Both short overloads pass a null format, so they return the raw string form of the result.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
        return this.EvaluateFormula(formula, this.DataSource, null);
    }

    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
    {
        return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

    /// <summary>
    /// Called on every PreRender before any rebind; an override can register postback controls
    /// here.
    /// </summary>
    public virtual  void RegisterPostback()
    {
        // There is no post back control on this panel.
    }
        
    /// <summary>
    /// Order matters. LoadData comes first, so an existing row is edited on a fresh copy from the
    /// table. The parent is found by ID anywhere on the page and loaded if it has no record; the
    /// method throws if it still has none. ApplicantID is then set from the parent's ID0. Validate
    /// runs before GetUIData, so the record does not yet hold the box values when Validate runs.
    /// Only a changed record is saved and flags the parent table. This row's own flags are set in
    /// every case.
    /// </summary>
    public virtual void SaveData()
    {
        
        // Initialize the DataSource
        
        this.LoadData();
         
        JobApplication.UI.Controls.EditApplications.ApplicationsRecordControl parentRecordControl = (JobApplication.UI.Controls.EditApplications.ApplicationsRecordControl)this.Page.FindControlRecursively("ApplicationsRecordControl");
        if (parentRecordControl != null && parentRecordControl.DataSource == null)
        {
            // if the datasource for the parent control was not initialized
                // initialize it
            parentRecordControl.LoadData();
        }
        if (parentRecordControl == null || parentRecordControl.DataSource == null)
        {
            throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
        }
        
        this.DataSource.ApplicantID = parentRecordControl.DataSource.ID0;

        // Validate the data
        this.Validate();

        // Get the data from the UI
        this.GetUIData();

        if (this.DataSource.IsAnyValueChanged) 
        {
            // Save data to database

            this.DataSource.Save();
              
            ((JobApplication.UI.Controls.EditApplications.EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;

            ((JobApplication.UI.Controls.EditApplications.EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
              
        }
        
        // These make Control_PreRender rebind this row from the stored record, even when nothing
        // was saved.
        this.DataChanged = true;
        this.ResetData = true;
    }

    /// <summary>
    /// Parses each text box into its matching column of DataSource, so DataSource has to be loaded
    /// first, as SaveData does.
    /// </summary>
    public virtual void GetUIData() 
    {
        this.GetDateLeft();
        this.GetDateStarted();
        this.GetEmployerLocation();
        this.GetEmployerName();
        this.GetJobTitle();
    }
    
    public virtual void GetDateLeft()
    {
        this.DataSource.Parse(this.DateLeft.Text, JobApplication.Business.EmploymentHistoryTable.DateLeft);
    }
    
    public virtual void GetDateStarted()
    {
        this.DataSource.Parse(this.DateStarted.Text, JobApplication.Business.EmploymentHistoryTable.DateStarted);
    }
    
    public virtual void GetEmployerLocation()
    {
        this.DataSource.Parse(this.EmployerLocation.Text, JobApplication.Business.EmploymentHistoryTable.EmployerLocation);
    }
    
    public virtual void GetEmployerName()
    {
        this.DataSource.Parse(this.EmployerName.Text, JobApplication.Business.EmploymentHistoryTable.EmployerName);
    }
    
    public virtual void GetJobTitle()
    {
        this.DataSource.Parse(this.JobTitle.Text, JobApplication.Business.EmploymentHistoryTable.JobTitle);
    }

    /// <summary>
    /// Returns null because the row loads its record by RecordUniqueId, not by a query.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause()
    {
        
        // This CreateWhereClause is used for loading a single record for the current row.
        // It is unlike the the CreateWhereClause in the Grid which is
        // used for populating the Grid.
        
        return null;
    
    }

    /// <summary>
    /// SaveData calls this before GetUIData, so checks here read the text boxes; the record holds
    /// only loaded values and ApplicantID at that point.
    /// </summary>
    public virtual void Validate()
    {
        // Place any logic to verify that the data is correct. This logic
        // runs before the transaction begins. If you encounter an error you can throw an exception.
    }
    
    /// <summary>
    /// New rows have nothing stored, so they return at once. Otherwise the key is rebuilt from the
    /// XML in RecordUniqueId and the record is deleted. The parent table is then flagged so it
    /// reloads. No transaction is opened here.
    /// </summary>
    public virtual void Delete()
    {
    
      if(this.IsNewRecord) {
        return;
      }

      BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
      JobApplication.Business.EmploymentHistoryTable.DeleteRecord(pk);
        
      ((JobApplication.UI.Controls.EditApplications.EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).DataChanged = true;
      ((JobApplication.UI.Controls.EditApplications.EmploymentHistoryTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EmploymentHistoryTableControl")).ResetData = true;
    }
    


    
    /// <summary>
    /// Runs in its own transaction. Rebinding is skipped when ErrorOnPage is set, so failed input
    /// is not overwritten by stored values. LoadData runs before DataBind so the boxes show what
    /// was saved. Exceptions are shown as an alert, not rethrown.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
        // Call RegisterPostback()

        try
        {
            BaseClasses.Utils.DbUtils.StartTransaction();
            
            this.RegisterPostback();

            if (!Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
            {
            
                this.LoadData();
                this.DataBind();
            }
        }
        catch (System.Exception ex)
        {
            BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            BaseClasses.Utils.DbUtils.EndTransaction();
        }
    }

    /// <summary>
    /// Restores the flags after the base restore. A missing or empty entry keeps the defaults, so
    /// IsNewRecord stays true. Boolean.Parse reads the "True"/"False" strings that SaveViewState
    /// writes.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        string isNewRecord = (string)this.ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0) {
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        }
        string chksum = (string)this.ViewState["CheckSum"];
        if (chksum != null && chksum.Length > 0) {
            this.CheckSum = chksum;
        }
    }

    /// <summary>
    /// The entries are written before the base call so they are part of the state it returns.
    /// </summary>
    protected override object SaveViewState()
    {
        this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        this.ViewState["CheckSum"] = this.CheckSum;
        return base.SaveViewState();
    }
    
    
      #endregion

}

    
#endregion

  
#region "Section 2: Do not modify this section."

    
    
    // Base class for the EmploymentHistoryTableControlRow control on the aspx page costomizing it to the field list
    
public class EmploymentHistoryTableControlRow : BaseEmploymentHistoryTableControlRow
{
    
        // To customize, override this method in EmploymentHistoryTableControlRow.
        // Or override some of the accessors or helper methods instead.
}
    
#endregion

  
}
