namespace JobApplication.UI.Controls.ShowDepartmentsTable
{
    #region Section 1: Class Declaration

    using System;

    /// <summary>
    /// The BaseDepartmentsTableControlRow class is the "code behind" class for the DepartmentsTableControlRow Row component  
    /// that is associated with the DepartmentsTableControlRow.ascx user control.
    /// The DepartmentsTableControlRow.ascx.cs file contains the DepartmentsTableControlRow class
    /// that is inherited from this class to handle Row level events.
    /// </summary>
    /// <remarks>
    /// </remarks>
    public class BaseDepartmentsTableControlRow : BaseApplicationRecordControl
    {
        private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
        private bool _DataChanged = false;
        private bool _ResetData = false;
        /// <summary>
        /// A row counts as new until DataBind finds a created record or ViewState restores the
        /// flag.
        /// </summary>
        private bool _IsNewRecord = true;

        public BaseDepartmentsTableControlRow() {
            this.Init += new System.EventHandler(this.Control_Init);
            this.Load += new System.EventHandler(this.Control_Load);
            this.PreRender += new System.EventHandler(this.Control_PreRender);
        }

        // To customize, override this method in DepartmentsTableControlRow.
        public virtual System.Collections.Hashtable PreviousUIData { get { return _PreviousUIData; } set { _PreviousUIData = value; } }
        public virtual bool IsNewRecord { get { return _IsNewRecord; } set { _IsNewRecord = value; } }
        public virtual bool DataChanged { get { return _DataChanged; } set { _DataChanged = value; } }
        public virtual bool ResetData { get { return _ResetData; } set { _ResetData = value; } }

        #region Section 2: Web Properties

        public string RecordUniqueId {
            get {
                // The id is kept in ViewState, so it survives postbacks while DataSource must be
                // loaded again on each request.
                return (string)this.ViewState["BaseDepartmentsTableControlRow_Rec"];
            } 
            set {
                this.ViewState["BaseDepartmentsTableControlRow_Rec"] = value;
            } 
        }

        public JobApplication.Business.DepartmentsRecord DataSource { 
            get {
                return this._DataSource;
            } set {
                this._DataSource = value;
            } 
        } private JobApplication.Business.DepartmentsRecord _DataSource;

        // To customize, override this method in DepartmentsTableControlRow.
        public virtual string CheckSum {
            get {
                return this._checkSum;
            } 
            set {
                this._checkSum = value;
            } 
        } private string _checkSum;

        // To customize, override this method in DepartmentsTableControlRow.
        public virtual int TotalPages { 
            get {
                return this._TotalPages;
            } set {
                this._TotalPages = value;
            } 
        } private int _TotalPages;

        // To customize, override this method in DepartmentsTableControlRow.
        public virtual int PageIndex { 
            get {
                return this._PageIndex;
            } set {
                this._PageIndex = value;
            } 
        } private int _PageIndex;

        // To customize, override this method in DepartmentsTableControlRow.
        public virtual bool DisplayLastPage { 
            get {
                return this._DisplayLastPage;
            } set {
                this._DisplayLastPage = value;
            } 
        } private bool _DisplayLastPage;

        public BaseClasses.Data.KeyValue SelectedParentKeyValue {
            get {
                return this.selectedParentKeyValue;
            } set {
                this.selectedParentKeyValue = value;
            }
        } private BaseClasses.Data.KeyValue selectedParentKeyValue;

        public System.Web.UI.WebControls.CheckBox DepartmentsRecordRowSelection {
            get {
                // The control is looked up again on every access. The cast throws if a control
                // with this id has a different type.
                return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentsRecordRowSelection")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton DepartmentsRowDeleteButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentsRowDeleteButton")));
            }
        }
        
        public System.Web.UI.WebControls.ImageButton DepartmentsRowEditButton {
            get {
                return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "DepartmentsRowEditButton")));
            }
        }
        
        public System.Web.UI.WebControls.Literal Name {
            get {
                return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Name")));
            }
        }
        #endregion

        #region Section 3: Event Handlers
        
        /// <summary>
        /// This event method initializes the page and prepares it for display.
        /// </summary>
        /// <param name="sender">The source object that references the DepartmentsTableControlRow Row page.</param>
        /// <param name="e">The EventArgs object that contains the event data.</param>
        /// <remarks>To customize, override the Control_Init method in the DepartmentsTableControlRow class.</remarks>
        protected virtual void Control_Init(object sender, System.EventArgs e) {
        }
        
        /// <summary>
        /// This event method initializes the Row object and prepares it for use.
        /// </summary>
        /// <param name="sender">The source object that references the DepartmentsTableControlRow Row object.</param>
        /// <param name="e">The EventArgs object that contains the event data.</param>
        /// <remarks>To customize, override the Control_Load method in the DepartmentsTableControlRow class.</remarks>
        protected virtual void Control_Load(object sender, System.EventArgs e) {
            // Register the event handlers.
            
            this.Page.LoadFocusScripts(this);
            // Returning the result of confirm() from onClick cancels the postback when the user
            // declines, so the server-side Click handler runs only after the user confirms.
            DepartmentsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
            // The Click handlers are attached again on every Load because handlers are not kept
            // across requests. Postback events are raised after Load, so the handlers must be in
            // place by then.
            this.DepartmentsRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.DepartmentsRowDeleteButton_Click);
            this.DepartmentsRowEditButton.Click += new System.Web.UI.ImageClickEventHandler(this.DepartmentsRowEditButton_Click);
        }
        #region Load/Save and DataBinding Methods
        
        /// <summary>
        /// This method loads the data for the record that corresponds to its Primary Key(s) specified
        /// in its viewState. This data is made available in this.DataSource which is an instance of
        /// the Business namespace's DepartmentsRecord class.
        /// </summary>
        public virtual void LoadData() {
            // A null or empty id, as for a row never bound to a saved record, yields a blank new
            // record instead of a lookup.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
                this.DataSource = JobApplication.Business.BaseDepartmentsTable.GetRecord(this.RecordUniqueId, true);
                return;
            }
            this.DataSource = new JobApplication.Business.DepartmentsRecord();
        }
        
        /// <summary>
        /// This method binds data to the Row object.
        /// </summary>
        public override void DataBind() {
            // The base class is bound first. With no DataSource, nothing in the row is set and
            // IsNewRecord keeps its previous value.
            base.DataBind();
            
            if (this.DataSource == null)
                return;
            
            this.SetName();
            
            // IsNewRecord is reset on every bind. Only a record already created in the database
            // gets a key.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated) {
                this.IsNewRecord = false;
                // The key is stored in ViewState as an XML string, so LoadData, Delete and
                // GetRecord can find the record on the next postback.
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
        
        /// <summary>
        /// This method sets the data in the Name control.
        /// </summary>
        public virtual void SetName() {
            if (this.DataSource != null && this.DataSource.NameSpecified)
            {
                string formattedValue = this.DataSource.Format(JobApplication.Business.BaseDepartmentsTable.Name);
                // The formatted value is HTML-encoded because a Literal writes its text without
                // encoding.
                formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                this.Name.Text = formattedValue;
            } else {
                
                this.Name.Text = JobApplication.Business.BaseDepartmentsTable.Name.Format(JobApplication.Business.BaseDepartmentsTable.Name.DefaultValue);
            }
            // Empty or whitespace-only text becomes a non-breaking space, so the table cell still
            // renders with content.
            if ((this.Name.Text == null || this.Name.Text.Trim().Length == 0)) {
                this.Name.Text = "&nbsp;";
            }
        }
        
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format) { 
            JobApplication.Business.DepartmentsRecord dataSourceCurrent = this.DataSource;
            BaseClasses.Data.BaseRecord dataSourceToSet = dataSourceForEvaluate;
            // A null record means the row's own DataSource is used.
            if (dataSourceForEvaluate == null) {
                dataSourceToSet = dataSourceCurrent;
            }
            FormulaEvaluator evaluator = new FormulaEvaluator();
            evaluator.DataSource = dataSourceToSet;
            evaluator.CallingControl = this;
            object result = evaluator.Evaluate(formula);
            // A null result gives an empty string. Without a format, the result's ToString() is
            // returned.
            if (result == null) {
                return "";
            }
            if ((format != null)) {
                return JobApplication.Data.BaseFormulaUtils.Format(result, format);
            }
            return result.ToString(); 
        } 
        
        public virtual string EvaluateFormula(string formula) {
            return this.EvaluateFormula(formula, this.DataSource, null); 
        }
        
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate) {
            return this.EvaluateFormula(formula, dataSourceForEvaluate, null); 
        }
        /// <summary>
        /// This method generates postbacks for controls that do not have built in postback mechanism.
        /// </summary>
        public virtual void RegisterPostback() {
        }

        /// <summary>
        /// This method saves the data in the controls to the database.
        /// </summary>
        public virtual void SaveData() {
            // The order matters. The record is reloaded from the database, then validated, then UI
            // values are copied onto it, so only fields changed in the UI count as changes.
            this.LoadData();
            this.Validate();
            this.GetUIData();
            
            // The record is saved, and the parent list reloaded, only when a field actually
            // changed.
            if (this.DataSource.IsAnyValueChanged) {
                this.DataSource.Save();

                // configure parent table reset to force reload of data
                DepartmentsTableControl parentTable = 
                  (DepartmentsTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "DepartmentsTableControl"));
                parentTable.DataChanged = true; 
                parentTable.ResetData = true; 
            }
            // The row is flagged even when nothing was saved, so PreRender still reloads and
            // rebinds it.
            this.DataChanged = true; 
            this.ResetData = true; 
        }
        
        /// <summary>
        /// This method retrieves UI data from controls.
        /// </summary>
        public virtual void GetUIData() {
            this.GetName();
        }
        
        /// <summary>
        /// This method retrieves data for the Name control.
        /// </summary>
        public virtual void GetName() {
            
        }
        
        /// <summary>
        /// This method creates a WhereClause based on the control's primary keys
        /// to match the database record corresponding to the control.
        /// </summary>
        /// <returns>A WhereClause specifying the primary keys for the control.</returns>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause() {
            return null;
        }
        
        /// <summary>
        /// This method performs any user-defined validation on the user interface
        /// prior to committing changes to the database.
        /// </summary>
        public virtual void Validate() {
        }
        #endregion
        /// <summary>
        /// This method deletes the data record that corresponds to this control from
        /// the database.
        /// </summary>
        public virtual void Delete() {
            // A new record was never saved and has no RecordUniqueId, so there is nothing to
            // delete.
            if (this.IsNewRecord) {
                return;
            }
            // This parses the XML key string that DataBind stored in RecordUniqueId.
            BaseClasses.Data.KeyValue pk = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
            
            JobApplication.Business.BaseDepartmentsTable.DeleteRecord(pk);

            // configure parent table reset to force reload of data
                DepartmentsTableControl parentTable = 
                  (DepartmentsTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "DepartmentsTableControl"));
                // Flagging the parent table makes it reload, so the deleted row drops out of the
                // list.
                parentTable.DataChanged = true; 
                parentTable.ResetData = true; 
        }
        #endregion

        #region Section 4: Control Methods, Validation, and Custom Validators

        /// <summary>
        /// This method handles the control PreRender event.
        /// </summary>
        /// <param name="sender">The source object that references the Row page.</param>
        /// <param name="e">The EventArgs object that contains the event data.</param>
        /// <remarks>
        /// Override the Control_PreRender method in the DepartmentsTableControlRow class 
        /// to perform additional logic if necessary.
        /// </remarks>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            // Any exception is shown as a script alert instead of failing the request.
            // EndTransaction runs in every case, including the early return.
            try {
                BaseClasses.Utils.DbUtils.StartTransaction();
                this.RegisterPostback();
                
                // Rebinding is skipped when the page has an error, so the user's input and the
                // error state stay visible. Otherwise the row reloads only on a page refresh or
                // after SaveData or Delete set the flags.
                if (this.Page.ErrorOnPage || (!this.Page.IsPageRefresh && !this.DataChanged && !this.ResetData)) 
                    return;
                this.LoadData();
                this.DataBind();
            
            } catch (Exception ex) {
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }

        #endregion

        #region Section 5: Personalization Methods
        /// <summary>
        /// This method initializes the control with the values saved in the
        /// view state from the previous request.
        /// </summary>
        /// <param name="savedState">An Object representing the control state from a previous request.</param>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
            // ViewState holds these as strings written by SaveViewState ("True"/"False"). A
            // missing or empty entry leaves the current value, which defaults to true.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if ((isNewRecord != null) && (isNewRecord.Length > 0)) { this.IsNewRecord = Boolean.Parse(isNewRecord); }
            
            string checkSum = (string)ViewState["CheckSum"];
            if ((checkSum != null) && (checkSum.Length > 0)) { this.CheckSum = checkSum; }
        }

        /// <summary>
        /// This method returns a Control state to be saved for the
        /// user control used to display this record.
        /// </summary>
        /// <returns>An object representing the control state to be saved.</returns>
        protected override object SaveViewState()
        {
            // These entries are set before base.SaveViewState is called, so they are included in
            // the state it saves.
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            
            return base.SaveViewState();
        }
        #endregion

        #region Section 6: Methods To Overide in DepartmentsTableControlRow Class

        public virtual void DepartmentsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            try {
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // A repeated submit from a browser refresh skips the delete but still commits the
                // empty transaction.
                if (!this.Page.IsPageRefresh) {
                    this.Delete();
                }
                this.Page.CommitTransaction(sender);
                return;
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
        }
        
        public virtual void DepartmentsRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args) {
            // {PK} is a placeholder that EvaluateExpressions replaces with this row's record key.
            string url = "../Departments/EditDepartments.aspx?Departments={PK}";
			bool retVal = true;
			string confirmMsg = null; confirmMsg = null;
            try {
                BaseClasses.Utils.DbUtils.StartTransaction();
                
                // The row expands the placeholders against its own record first. The page then
                // expands whatever expressions remain.
                url = this.ModifyRedirectUrl(url, "", false);
                url = this.Page.ModifyRedirectUrl(url, "", false);
                this.Page.CommitTransaction(sender);
            } catch (Exception ex) {
                this.Page.RollBackTransaction(sender);
                retVal = false;
                this.Page.ErrorOnPage = true;
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                BaseClasses.Utils.DbUtils.EndTransaction();
            }
            // Navigation happens only when the URL was built and the transaction committed. On
            // failure the user stays on the list and sees the alert.
            if (retVal) {
                this.Page.ShouldSaveControlsToSession = true;
                // The redirect sits outside the try block. With endResponse true,
                // Response.Redirect raises ThreadAbortException, and inside the try that would be
                // caught as a failure, rolled back and shown as an alert.
                this.Page.Response.Redirect(url);
            } else  if ((confirmMsg != null)) {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.CloseWindow(true);
            }
        }
        
        #endregion

        #region Utility Functions
        
        public virtual JobApplication.Business.DepartmentsRecord GetRecord() {
            // The record already bound is preferred. Without it, the record is fetched by the
            // stored id; with neither, an exception is thrown.
            if (this.DataSource != null) {
                return this.DataSource;
            }
            if (this.RecordUniqueId != null) {
                return JobApplication.Business.BaseDepartmentsTable.GetRecord(this.RecordUniqueId, true);
            }
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
        
        }
        
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
        
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }
        
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt) {
            JobApplication.Business.DepartmentsRecord rec = null;
            // check if this record is not DepartmentsTableControl's DataSource
            try {
                // A missing record is tolerated here. It becomes an error below only if the URL
                // still holds a "{" placeholder, so URLs without placeholders work even with no
                // record.
                rec = this.GetRecord();
            } catch (Exception) {
            }
            // still no record - this should not happen in Update mode
            if (rec == null && url.IndexOf("{") >= 0) {
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
            }
            
            return this.EvaluateExpressions(url, arg, rec, bEncrypt);
        }
        
        /// <summary>
        /// Gets a reference to the BaseApplicationPage class which is the Page class for
        /// this Row.
        /// </summary>
        public BaseApplicationPage Page { get { return ((BaseApplicationPage)base.Page); } }
        
        #endregion

    }

    #endregion

    #region Section 7: Class Declaration
    
    /// <summary>
    /// The DepartmentsTableControlRow class is defined in both DepartmentsTableControlRowBase.cs
    /// and in DepartmentsTableControlRow.cs.  The base class (BaseDepartmentsTableControlRow)
    /// defines all the UI handling logic.  This (the subclass) contains any customizations to the
    /// base class.  This allows you to regenerate the base class, without losing customizations
    /// to the base class.
    /// </summary>
    
    public class DepartmentsTableControlRow : BaseDepartmentsTableControlRow
    {
    }
    #endregion
}
