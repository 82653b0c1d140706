/*
 * Runs one row of a positions table: it loads a positions record by a key kept in view state,
 * shows its title, and drives a job openings table nested inside the row. The constructor hooks
 * the page events. Load wires the delete and expand/collapse buttons. PreRender reloads and
 * rebinds inside a transaction when the page is refreshed or the data changed or was reset.
 * LoadData, DataBind and SaveData each also reach the nested job openings control, marking it
 * changed, rebinding it or saving it after the row. Delete and a successful save set the changed
 * and reset flags on the parent positions table.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using Utils = BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;


namespace JobApplication.UI.Controls.ShowPositionsTableInSeparateRow
{
public class BasePositionsTableControlRow : BaseApplicationRecordControl
{
        public BasePositionsTableControlRow()
        {
            // The handlers are attached in the constructor, so every instance, including the
            // derived template row, has them before the page lifecycle starts; overriding the
            // virtual handlers changes behaviour without re-wiring.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in PositionsTableControlRow.
        protected virtual void Control_Init(object sender, System.EventArgs e){
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
      
            Page.LoadFocusScripts(this);

            
                
            // Returning the result of confirm from onClick cancels the postback when the user
            // declines, so the server Click handler below never runs in that case.
            PositionsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");

                
                    // Handlers are added again on every Load because event subscriptions are not
                    // kept between requests; button click events are raised after Load, so
                    // attaching them here is in time.
                    PositionsRowDeleteButton.Click += new ImageClickEventHandler(PositionsRowDeleteButton_Click);
        
      

                
                    PositionsRowExpandCollapseRowButton.Click += new ImageClickEventHandler(PositionsRowExpandCollapseRowButton_Click);
        
      

        }
	


        // Read data from database. To customize, override this method in PositionsTableControlRow.
        public virtual void LoadData()
        {
         // The row requires a control with this ID inside it, since the cast result is used
         // directly; marking it changed before the row's own record loads means it is flagged
         // whichever branch below runs.
         JobOpeningsTableControl inx =
         (JobOpeningsTableControl)Utils.MiscUtils.FindControlRecursively(this,"JobOpeningsTableControl");
         inx.DataChanged =true;
    		    

            // With a stored key the record is fetched from the table; otherwise an unsaved
            // PositionsRecord is used, which DataBind then treats as new because it is not yet
            // created.
            if (RecordUniqueId != null && RecordUniqueId.Length > 0)
            {
                DataSource = BasePositionsTable.GetRecord(RecordUniqueId, true);
                return;
            }

                DataSource = new PositionsRecord();
                
        }


        /// <summary>
        /// Binds the title first, then decides IsNewRecord and stores the record's key as XML in
        /// view state so later postbacks can refetch it, and finally reloads and rebinds the nested
        /// job openings table.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();
            
            // Make sure that the DataSource is initialized.
            if (DataSource == null)
                return;
            
        
        this.SetTitle();
        


                // For each field, check to see if a value is specified.  If a value is specified,
                // then format the value for display.  If no value is specified, use the default value (formatted).
        IsNewRecord = true;
        // A record fetched by key is created, so IsNewRecord becomes false and its ID is saved;
        // the fresh PositionsRecord from LoadData keeps IsNewRecord true, which later makes Delete
        // return early.
        if (DataSource.IsCreated)            
        {
            IsNewRecord = false;
            RecordUniqueId = DataSource.GetID().ToXmlString();
        }
        JobOpeningsTableControl inx =
      (JobOpeningsTableControl)Utils.MiscUtils.FindControlRecursively(this,"JobOpeningsTableControl");
         
            inx.LoadData();
            inx.DataBind();
        }

        public virtual void SetTitle()
        {
                    
                // The stored value is HTML-encoded because a Literal writes its Text straight into
                // the page; the default-value branch assigns the formatted default without
                // encoding.
                if (DataSource != null && DataSource.TitleSpecified)
                    {
                        string formattedValue = DataSource.Format(BasePositionsTable.Title);
                        formattedValue = HttpUtility.HtmlEncode(formattedValue);
                        Title.Text = formattedValue;
                    }
                else
                    {
                        Title.Text = BasePositionsTable.Title.Format(BasePositionsTable.Title.DefaultValue);
                    }
                // Because an empty label won't render in some browsers, make sure we put a non-breaking space in it.
                if (Title.Text == null || Title.Text.Trim().Length == 0)
			    {
				    // This is markup, not text, and it renders as a space only because the Literal
				    // does not encode it.
				    Title.Text = "&nbsp;";
				}
        }
        
 

        /// <summary>
        /// Evaluates against the given record, or the row's DataSource when null is passed; a null
        /// result yields an empty string, and without a format the value's ToString is used, so a
        /// result of 5 with format null returns "5".
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
        {
            FormulaEvaluator eval = new FormulaEvaluator();
            if (dataSourceForEvaluate == null)
                eval.DataSource = DataSource;
            else
                eval.DataSource = dataSourceForEvaluate;
            eval.CallingControl = this;

            object val = eval.Evaluate(formula);
            if (val == null) return "";
            if (format != null)
                return BaseFormulaUtils.Format(val, format);
            else
                return val.ToString();
        }
        

        /// <summary>
        /// Uses the row's DataSource and no format, so the result is the plain ToString of the
        /// evaluated value.
        /// </summary>
        public virtual string EvaluateFormula(string formula)
        {
            return EvaluateFormula(formula, DataSource, null);
        }

        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
        {
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        public virtual void RegisterPostback()
        {
        
        }

         #region Save Methods
         
        /// <summary>
        /// Order matters: LoadData first refetches the record by its stored key or creates a new
        /// one, then Validate runs, then GetUIData copies the row's inputs onto that record; the
        /// nested job openings table is saved only after the row.
        /// </summary>
        public virtual void SaveData()
        {

            LoadData();
            
            Validate();

         

            GetUIData();
            
            // Save runs only when a value changed, and the parent positions table is flagged to
            // reload only in that case.
            if (DataSource.IsAnyValueChanged)
            {
                DataSource.Save();
    		((PositionsTableControl)Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).DataChanged = true;
                 ((PositionsTableControl)Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).ResetData = true;
            }

            // Set unconditionally, so Control_PreRender reloads and rebinds this row even when
            // nothing was saved.
            DataChanged = true;
            ResetData = true;
 
            JobOpeningsTableControl inx =
            (JobOpeningsTableControl)Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsTableControl");
            inx.SaveData();

        }

        /// <summary>
        /// GetTitle has an empty body here, so nothing is copied onto the record unless a subclass
        /// overrides it; IsAnyValueChanged in SaveData then decides whether a save happens.
        /// </summary>
        public virtual void GetUIData()
        {
            GetTitle();
        }
        
              
        public virtual void GetTitle()
        {
                
        }



        public virtual WhereClause CreateWhereClause()
	    {
		  
            return null;
	    }


        public virtual void Validate()
        {
        }


        /// <summary>
        /// New records have no stored key, so Delete returns without touching the database;
        /// otherwise the XML key from view state becomes a KeyValue again and the parent table gets
        /// the same flags SaveData sets.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord)
                return;

            KeyValue pk = KeyValue.XmlToKey(RecordUniqueId);
            BasePositionsTable.DeleteRecord(pk);

            ((PositionsTableControl)Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).DataChanged = true;
            ((PositionsTableControl)Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).ResetData = true;
        }


        /// <summary>
        /// DataChanged and ResetData are plain fields, not view state, so each request starts with
        /// both false and they only affect that request's PreRender.
        /// </summary>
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
        	private bool _DataChanged = false;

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
        	private bool _ResetData = false;

       

        /// <summary>
        /// Kept in view state under a fixed key so it survives postbacks; it stays null until
        /// DataBind sees a created record, which is what makes LoadData create a new record.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BasePositionsTableControlRow_Rec"];
            }
            
            set
            {
                this.ViewState["BasePositionsTableControlRow_Rec"] = value;
            }
        }
        
        /// <summary>
        /// The record is held only in memory, so on each postback it is empty until LoadData or a
        /// caller sets it.
        /// </summary>
        protected PositionsRecord _DataSource = null;

        public PositionsRecord DataSource
        {
            get
            {
                return (PositionsRecord)this._DataSource;
            }

            set
            {
                _DataSource = value;
            }
        }


    /// <summary>
    /// Round-trips through SaveViewState and LoadViewState; an empty value is not restored, leaving
    /// the empty-string default.
    /// </summary>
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
		}       	private string _checkSum = "";
 
 
    public virtual System.Collections.Hashtable PreviousUIData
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
           private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    /// <summary>
    /// Defaults to true and is written to view state as "True" or "False", so it survives postbacks
    /// even though DataSource does not.
    /// </summary>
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
    private bool _IsNewRecord = true;
	#endregion

		#region State Management

		/// <summary>
		/// These paging values are in-memory defaults (one page, index zero, not showing the last
		/// page) and are not written to view state.
		/// </summary>
		public virtual  int TotalPages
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
		private int _TotalPages = 1;

		public virtual  int PageIndex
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
		private int _PageIndex = 0;
		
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
		private bool _DisplayLastPage = false;

        

        /// <summary>
        /// The base state is loaded first so ViewState holds the posted values before they are
        /// read; missing or empty entries leave the defaults in place.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            
            string sCheckSum = (string)ViewState["CheckSum"];
            if (sCheckSum != null && sCheckSum.Length > 0)
                this.CheckSum = sCheckSum;
        }

        /// <summary>
        /// The values are written before calling the base so they are included in the state it
        /// returns.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = IsNewRecord.ToString();
            ViewState["CheckSum"] = CheckSum;
            return (base.SaveViewState());
        }

        private KeyValue selectedParentKeyValue;
        public KeyValue SelectedParentKeyValue
        {
            get { return selectedParentKeyValue; }
            set { selectedParentKeyValue = value; }
        } 

        #endregion

#region "Helper Properties"

        
        
        /// <summary>
        /// Each of these helper properties repeats the recursive search by ID on every access;
        /// nothing is cached.
        /// </summary>
        public JobOpeningsTableControl JobOpeningsTableControl
        {
            get
            {
                return (JobOpeningsTableControl)Utils.MiscUtils.FindControlRecursively(this, "JobOpeningsTableControl");
            }
        }
        
        
        public System.Web.UI.WebControls.CheckBox PositionsRecordRowSelection
        {
            get
            {
                return (System.Web.UI.WebControls.CheckBox)Utils.MiscUtils.FindControlRecursively(this, "PositionsRecordRowSelection");
            }
        }
        
        
        public System.Web.UI.WebControls.ImageButton PositionsRowDeleteButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)Utils.MiscUtils.FindControlRecursively(this, "PositionsRowDeleteButton");
            }
        }
        
        
        public System.Web.UI.WebControls.ImageButton PositionsRowExpandCollapseRowButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton)Utils.MiscUtils.FindControlRecursively(this, "PositionsRowExpandCollapseRowButton");
            }
        }
        
        
        public System.Web.UI.WebControls.Literal Title
        {
            get
            {
                return (System.Web.UI.WebControls.Literal)Utils.MiscUtils.FindControlRecursively(this, "Title");
            }
        }
        


        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            return Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        /// <summary>
        /// Errors from GetRecord are swallowed, so a missing record is only fatal when the URL
        /// contains a brace and thus has expressions to substitute; a URL with no brace is passed
        /// on with a null record.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg,  bool bEncrypt)
        {
            JobApplication.Business.PositionsRecord rec = null;
        
            try
            {
                rec = GetRecord();
            }
            catch (Exception)
            {
            }
            if (rec == null && url.IndexOf("{") >= 0)
                throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));

            return this.EvaluateExpressions(url, arg, rec, bEncrypt);
        }
        
         
         
        /// <summary>
        /// Lookup order is the in-memory DataSource, then a fetch by the stored key, else an
        /// exception with the resource message.
        /// </summary>
        public virtual PositionsRecord GetRecord()
        {

            if (DataSource != null)
                return DataSource;
                
              
            if (RecordUniqueId != null)
                return BasePositionsTable.GetRecord(RecordUniqueId, true);            
           
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
        }  
         




        public new BaseApplicationPage Page
        {
            get
            {
                return ((BaseApplicationPage)base.Page);
            }
        }

#endregion

        /// <summary>
        /// Reload and rebind run inside a transaction, and only when no error is flagged, so after
        /// a failed button action the row keeps its posted state; any exception becomes a script
        /// alert, and the transaction is ended in finally.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            try {
                
                DbUtils.StartTransaction();

                RegisterPostback();
                
                
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                    
                    
                    this.LoadData();
                    this.DataBind();                  
                    
                }
            }
            catch (Exception ex) {
                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally {
                DbUtils.EndTransaction();
            }
        }




				#region Event Handlers

        /// <summary>
        /// When the page reports IsPageRefresh the delete is skipped but the commit still runs; on
        /// failure the transaction is rolled back and ErrorOnPage stops PreRender from rebinding.
        /// </summary>
        public virtual void PositionsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
		{
			try
			{
				DbUtils.StartTransaction();

				if(!this.Page.IsPageRefresh)
				{
				    this.Delete();
 
          
				}
				this.Page.CommitTransaction(sender);
			}
			catch(Exception ex)
			{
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
        /// Walks every row of the parent table: only the row whose button raised the event toggles
        /// its alternate row, while every row's icon is set to match its own alternate row's
        /// visibility. With three rows and row 2's hidden alternate row clicked, row 2 shows it and
        /// gets the first icon, and rows 1 and 3 keep their state.
        /// </summary>
        public virtual void PositionsRowExpandCollapseRowButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                PositionsTableControl positionsTableControlObject = Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl") as PositionsTableControl;
                PositionsTableControlRow[] records = positionsTableControlObject.GetRecordControls();
                foreach (PositionsTableControlRow record in records)
                {
                    System.Web.UI.Control colControl = Utils.MiscUtils.FindControlRecursively(record, "PositionsTableControlAltRow");
                    if (colControl != null)
                    {
                        if (sender == record.PositionsRowExpandCollapseRowButton)
                        {
                            colControl.Visible = !colControl.Visible;
                        }
                        if (colControl.Visible)
                        {
                            record.PositionsRowExpandCollapseRowButton.ImageUrl = "../Images/icon_expandcollapserow.gif";
                        }
                        else
                        {
                            record.PositionsRowExpandCollapseRowButton.ImageUrl = "../Images/icon_expandcollapserow2.gif";
                        }
                    }
                    else
                    {
                        // Reached only for a row that has no alternate-row control, which sends
                        // the browser to a shared configuration page.
                        this.Page.Response.Redirect("../Shared/ConfigureCollapseExpandRowBtn.aspx");
                    }
                }
                // Marks the row changed so Control_PreRender reloads and rebinds it.
                DataChanged = true;
            }
            catch (Exception ex)
            {
                this.Page.ErrorOnPage = true;

                Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
        


        #endregion

	  

        

   }


  
  /// <summary>
  /// Adds no members, so each row instance behaves exactly as the base class.
  /// </summary>
  public class PositionsTableControlRow: BasePositionsTableControlRow
  {
        // The PositionsTableControlRow class is created so that it can be used as a template to create multiple instances of the row control.
        // The BasePositionsTableControlRow class will always be recreated if you regenerate the project.
        // The PositionsTableControlRow class is not created if it already exists.
        // To customize this file, add your customizations here.
  }




}
