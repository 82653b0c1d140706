using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.AddDepartments
{
// Base class for the JobOpeningsTableControlRow control on the AddDepartments page.
// Do not modify this class. Instead override any method in JobOpeningsTableControlRow.

public class BaseJobOpeningsTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Lifecycle events are wired here once. Derived classes change behaviour by overriding the
        /// virtual handlers.
        /// </summary>
        public BaseJobOpeningsTableControlRow()
        {
			this.Init += new EventHandler(Control_Init);
			this.Load += new EventHandler(Control_Load);
			this.PreRender += new EventHandler(Control_PreRender);
		}

		
		protected virtual void Control_Init(object sender, System.EventArgs e)
		{
          }
	
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
			Page.LoadFocusScripts(this);    
            
            // Register the event handlers.

          this.JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + ((BaseApplicationPage)this.Page).GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
          ((System.Web.UI.Page)this.Page).ClientScript.RegisterOnSubmitStatement(((object)this.Description).GetType(), "Description", "FCKUpdateLinkedField('" + ((System.Web.UI.Control)this.Description).ClientID + "');");
          // Postback events are raised after Load, so handlers attached here still catch this
          // request's clicks and changes.
          this.JobOpeningsRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.JobOpeningsRowDeleteButton_Click);
          this.JobPosition.SelectedIndexChanged += new System.EventHandler(this.JobPosition_SelectedIndexChanged);
          this.ExpirationDate.TextChanged += new System.EventHandler(this.ExpirationDate_TextChanged);
          this.OpenDate.TextChanged += new System.EventHandler(this.OpenDate_TextChanged);
          
		}
		
		
		/// <summary>
		/// Loads the data from the database and into the DataSource.
		/// </summary>
		public virtual void LoadData()
		{
            // A row with a stored key is reloaded from the database. Any other row gets an empty
            // new record.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
                return;
            }           
            this.DataSource = new JobOpeningsRecord();
            
      }
      
      /// <summary>
      /// Populates the form with values from the DataSource.
      /// </summary>
		
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that the DataSource is initialized.
            if (this.DataSource == null)
            {
                // Without a DataSource, the fields keep what they show and IsNewRecord is left
                // unchanged.
                return;
            }
            
	        this.SetDescription();
        	
	        this.SetExpirationDate();
        	
	        this.SetJobPosition();
        	
	        this.SetOpenDate();
        	
            // This will tell us if this is a NEW row or not
            this.IsNewRecord = true;
            // A record that exists in the database keeps its key in ViewState, so later postbacks,
            // Delete and GetRecord can find it.
            if (DataSource.IsCreated)
            {
              this.IsNewRecord = false;  
              this.RecordUniqueId = DataSource.GetID().ToXmlString();
            }
            
        }
	
		#region "SetFormValue methods"
        
        /// <summary>
        /// Each SetXxx method shows, in this order, the value posted in a previous round trip
        /// (PreviousUIData), the record's formatted value, or the formatted column default.
        /// DefaultLanguage is set in every branch so the editor follows the current UI culture.
        /// </summary>
        public virtual void SetDescription()
        {
            if (this.PreviousUIData.ContainsKey(this.Description.ID))
            {
              this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
	            this.Description.Value = this.PreviousUIData[this.Description.ID].ToString();            
	            return;
            }
            if ((this.DataSource != null) && this.DataSource.DescriptionSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseJobOpeningsTable.Description);
	            this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
	            this.Description.Value = formattedValue;           
	            return;
	        }	        
	        this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
	        this.Description.Value = BaseJobOpeningsTable.Description.Format(BaseJobOpeningsTable.Description.DefaultValue);
        }
        
        public virtual void SetExpirationDate()
        {
            // AutoPostBack makes an edit to the expiration date post back at once, so
            // ExpirationDate_TextChanged runs. It is set again on every bind because DataBind
            // calls this method.
            this.ExpirationDate.AutoPostBack = true;
            if (this.PreviousUIData.ContainsKey(this.ExpirationDate.ID))
            {
	            this.ExpirationDate.Text = this.PreviousUIData[this.ExpirationDate.ID].ToString();            
	            return;
            }
            if ((this.DataSource != null) && this.DataSource.ExpirationDateSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseJobOpeningsTable.ExpirationDate);
	            this.ExpirationDate.Text = formattedValue;           
	            return;
	        }	        
	        this.ExpirationDate.Text = BaseJobOpeningsTable.ExpirationDate.Format(BaseJobOpeningsTable.ExpirationDate.DefaultValue);
        }
        
        /// <summary>
        /// Sources in order: the value from a previous round trip, then the record's position, then
        /// no selection for a saved record without one. The column default is used only for a new
        /// record. A null entry in PreviousUIData also leaves no preselection. Every branch caps
        /// the list at 100 positions.
        /// </summary>
        public virtual void SetJobPosition()
        {
            if (this.PreviousUIData.ContainsKey(this.JobPosition.ID))
            {
                if (PreviousUIData[this.JobPosition.ID] == null)
                {
                    this.PopulateJobPositionDropDownList(null, 100);
                }
                else
                {
                    this.PopulateJobPositionDropDownList(PreviousUIData[this.JobPosition.ID].ToString(), 100);
                }
	            return;
            }
            if ((this.DataSource != null) && this.DataSource.JobPositionSpecified)
            {
                this.PopulateJobPositionDropDownList(this.DataSource.JobPosition.ToString(), 100);
	            return;
	        }            
            if ((this.DataSource != null) && this.DataSource.IsCreated)
            {
                this.PopulateJobPositionDropDownList(null, 100);
	            return;
	        }	        
	        this.PopulateJobPositionDropDownList(BaseJobOpeningsTable.JobPosition.DefaultValue, 100);
        }
        
        public virtual void SetOpenDate()
        {
            if (this.PreviousUIData.ContainsKey(this.OpenDate.ID))
            {
	            this.OpenDate.Text = this.PreviousUIData[this.OpenDate.ID].ToString();            
	            return;
            }
            if ((this.DataSource != null) && this.DataSource.OpenDateSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseJobOpeningsTable.OpenDate);
	            this.OpenDate.Text = formattedValue;           
	            return;
	        }	        
	        this.OpenDate.Text = BaseJobOpeningsTable.OpenDate.Format(BaseJobOpeningsTable.OpenDate.DefaultValue);
        }
		#endregion
		
        public virtual string EvaluateFormula(
            string formula
            , BaseRecord dataSourceForEvaluate
            , string format)
        {
             FormulaEvaluator dynEval = new FormulaEvaluator();
             if (dataSourceForEvaluate == null)
             {
                dynEval.DataSource = this.DataSource;
             }
             else
             {
                dynEval.DataSource = dataSourceForEvaluate;
             }
             dynEval.CallingControl = this;
             object result = dynEval.Evaluate(formula);
             if (result == null)
             {
                return "";
             }
             if (format != null)
             {
                return BaseFormulaUtils.Format(result, format);
             }
             return result.ToString();
        }
        
        public virtual string EvaluateFormula(
            string formula)
		{
             return this.EvaluateFormula(
                formula
                , this.DataSource
                , null);
		}
		
        public virtual string EvaluateFormula(
            string formula
            , BaseRecord dataSourceForEvaluate)
		{
             return this.EvaluateFormula(
                formula
                , dataSourceForEvaluate
                , null);
		}

		public virtual void RegisterPostback()
		{
            
        }
    
        /// <summary>
        /// Steps must run in this order. First reload the record so fields not on the form keep
        /// their stored values, then tie it to the parent department, then validate, then copy the
        /// form values in. Throws when no DepartmentsRecordControl with a record is found on the
        /// page.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed are also properly initialized.
                this.LoadData();

                DepartmentsRecordControl parentControl = (DepartmentsRecordControl)this.Page.FindControlRecursively("DepartmentsRecordControl");
                if (parentControl != null && parentControl.DataSource == null)
                {
                    parentControl.LoadData();
                };

                if (parentControl == null || (parentControl.DataSource == null))
                {
                    throw new Exception(((BaseApplicationPage)this.Page).GetResourceValue("Err:NoParentRecId", "JobApplication"));
                };

                // GetUIData sets only the description, dates and position, so this department ID
                // survives into the save.
                this.DataSource.DepartmentID = parentControl.DataSource.ID0;
                // Validate the data before saving.
                this.Validate();
                
                // 2. Read the values from the form into the record.
                this.GetUIData();
                
                // The table is told to reload only when a value changed. The row's own flags are
                // always set, so Control_PreRender rebinds it from the database.
                if (this.DataSource.IsAnyValueChanged)
                {	
	                // *** 4. Save the record to the database.
	                this.DataSource.Save();
	                ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
	                ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
                }
                this.DataChanged = true;
                this.ResetData = true;
        }
        public virtual void GetUIData()
		{
            
            this.GetDescription();
            this.GetExpirationDate();
            this.GetJobPosition();
            this.GetOpenDate();
        }

        public virtual void GetDescription()
        {
            this.DataSource.Parse(this.Description.Value, BaseJobOpeningsTable.Description);
	    }

        public virtual void GetExpirationDate()
        {
            this.DataSource.Parse(this.ExpirationDate.Text, BaseJobOpeningsTable.ExpirationDate);
	    }

        public virtual void GetJobPosition()
        {
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.JobPosition), BaseJobOpeningsTable.JobPosition);
	    }

        public virtual void GetOpenDate()
        {
            this.DataSource.Parse(this.OpenDate.Text, BaseJobOpeningsTable.OpenDate);
	    }
        public virtual WhereClause CreateWhereClause()
        {  
            return null;
        }
        
        public virtual void Validate()
        {
            string errInformationMessage = "";
            string formulaError = null;
            // (char)34 is a double quote. The formula reads the form's text, which has not yet
            // been parsed into the record. If either date is empty, the result is "" and the check
            // is skipped. An open date even one day after the expiration date yields the error
            // text, while equal dates pass.
            formulaError = this.EvaluateFormula("IF(JobOpeningsTableControlRow.OpenDate.Text ="+((char)34)+((char)34)+" OR JobOpeningsTableControlRow.ExpirationDate.Text = "+((char)34)+((char)34)+","+((char)34)+((char)34)+", IF(ParseDate(JobOpeningsTableControlRow.OpenDate.Text) >ParseDate(JobOpeningsTableControlRow.ExpirationDate.Text) ,"+((char)34)+"Error: Open Date cannot be after expiration date"+((char)34)+", "+((char)34)+((char)34)+"))", this.DataSource);
            // A result of "" or "true" in any letter case counts as success. Anything else becomes
            // part of the exception message.
            if (formulaError != "" && formulaError.ToLower() != "true")
            {
                errInformationMessage += formulaError + "\r\n";
            }
            if (errInformationMessage != "")
            {
                throw new Exception(errInformationMessage);
            }
        }

	    public virtual void Delete()
        {
            // A row that was never saved has no key, so there is nothing to delete.
            if (this.IsNewRecord)
            {
                return;
            }
            
            // RecordUniqueId holds the key as XML, written by DataBind from GetID().ToXmlString().
            KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
            
            BaseJobOpeningsTable.DeleteRecord(pkValue);
            ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).DataChanged = true;
            ((JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")).ResetData = true;
	    }
	    protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {                        
            try
            {
                DbUtils.StartTransaction();

                this.RegisterPostback();

                // Rebinding is skipped when an earlier handler set ErrorOnPage, so the posted
                // values stay on screen. Otherwise, a page refresh or a save in this request
                // reloads the row from the database.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    this.LoadData();
                    this.DataBind();
                }
     
            }

            catch(Exception ex)
            {
                // A failure while reloading is shown as a browser alert instead of escaping the
                // page. The transaction is ended in every case.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
          
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // IsNewRecord and CheckSum round-trip through ViewState as strings. A missing or empty
            // entry keeps the current value, so a row with no saved state counts as new.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string myCheckSum = (string)this.ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0)
            {
                this.CheckSum = myCheckSum;
            }
        }

        protected override object SaveViewState()
        {
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            this.ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

		
    #region "Helper Properties"
    
        public virtual System.Collections.Hashtable PreviousUIData
        {
            get
            {
                return this._PreviousUIData;
            }
            set
            {
                this._PreviousUIData = value;
            }
        }
        private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
        
        public virtual bool IsNewRecord
        {
            get {
                return this._IsNewRecord;
            }
            set {
                 this._IsNewRecord = value;
            }
        }
        private bool _IsNewRecord = true;
        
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
    
  #endregion
  
  #region "Helper Functions"

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
          return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
          JobOpeningsRecord rec = null;
          BaseJobOpeningsTableControlRow ctl = this;
          try
          {
            rec = ctl.GetRecord(); // live DB load
          }
          catch (Exception ae) { /* stifle */}
          // A failed record load is ignored. Only a URL containing a "{" placeholder needs a
          // record, so other URLs go on with rec null.
          if (rec == null && url.IndexOf("{") >= 0) 
          {
            throw new Exception(((BaseApplicationPage)this.Page).GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
          }
          return EvaluateExpressions(url, arg, rec, bEncrypt);
        }
  
  
        
        /// <summary>
        /// Prefers the bound record, otherwise loads by RecordUniqueId. Returns null when neither
        /// is set.
        /// </summary>
        public virtual JobOpeningsRecord GetRecord()
        {          
          if (this.DataSource != null) 
          {
            return this.DataSource;
          }
          
          // Retrieve a live record from the database
          if (this.RecordUniqueId != null) // should be initialized within constructor for new records
          {
            return BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
          }
          
          return null;
        }

        /// <summary>
        /// Hides Control.Page behind a cast, so the row works only inside a BaseApplicationPage.
        /// </summary>
        public new BaseApplicationPage Page
        {
          get
          {
            return (BaseApplicationPage)base.Page;
          }
        }

    #endregion
      
        
	#region "Properties"
    
  public string RecordUniqueId
  {
    get
    {
      // Kept in ViewState so the key survives postbacks. It is null until DataBind binds a saved
      // record or a caller sets it.
      return (string)this.ViewState["BaseJobOpeningsTableControlRow_Rec"];
    }
    set
    {
      this.ViewState["BaseJobOpeningsTableControlRow_Rec"] = value;
    }
  }
	
  private JobOpeningsRecord _DataSource = null;

  public JobOpeningsRecord DataSource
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
	private string _checkSum;
	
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
  private int _TotalPages = 0;
  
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
  
  public KeyValue SelectedParentKeyValue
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
  private BaseClasses.Data.KeyValue selectedParentKeyValue;
    



  

    // Controls

        public FredCK.FCKeditorV2.FCKeditor Description
        {
            get
            {
                // Each control property searches the row's control tree again on every access.
                return (FredCK.FCKeditorV2.FCKeditor ) MiscUtils.FindControlRecursively(this, "Description");
            }
        }
    
        public System.Web.UI.WebControls.TextBox ExpirationDate
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox ) MiscUtils.FindControlRecursively(this, "ExpirationDate");
            }
        }
    
        public System.Web.UI.WebControls.CheckBox JobOpeningsRecordRowSelection
        {
            get
            {
                return (System.Web.UI.WebControls.CheckBox ) MiscUtils.FindControlRecursively(this, "JobOpeningsRecordRowSelection");
            }
        }
    
        public System.Web.UI.WebControls.ImageButton JobOpeningsRowDeleteButton
        {
            get
            {
                return (System.Web.UI.WebControls.ImageButton ) MiscUtils.FindControlRecursively(this, "JobOpeningsRowDeleteButton");
            }
        }
    
        public System.Web.UI.WebControls.DropDownList JobPosition
        {
            get
            {
                return (System.Web.UI.WebControls.DropDownList ) MiscUtils.FindControlRecursively(this, "JobPosition");
            }
        }
    
        public System.Web.UI.WebControls.TextBox OpenDate
        {
            get
            {
                return (System.Web.UI.WebControls.TextBox ) MiscUtils.FindControlRecursively(this, "OpenDate");
            }
        }
    
	
	#endregion

	
		public virtual WhereClause CreateWhereClause_JobPositionDropDownList()
		{
			WhereClause wc = new WhereClause();
			
			return wc;
		}
		
		/// <summary>
		/// Rebuilds the list from scratch. It adds a Please Select entry first, then up to maxItems
		/// positions ordered by title, then the selected value on its own if it is not among them.
		/// When wc.RunQuery is false, no positions are read, and only Please Select and the
		/// selected value can appear.
		/// </summary>
		protected virtual void PopulateJobPositionDropDownList(string selectedValue, int maxItems)
		{ 
		
			this.JobPosition.Items.Clear();
					
			// Add the Please Select item, which gets set as the selected item if the DataSource is null.
			this.JobPosition.Items.Add(new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));
				
			WhereClause wc = CreateWhereClause_JobPositionDropDownList();
			OrderBy orderBy = new OrderBy(false, true);			
			orderBy.Add(BasePositionsTable.Title, OrderByItem.OrderDir.Asc);
			
			PositionsRecord[] itemValues = null;
			
			// To be compatible with MySql 4.0 we will not use MySql 4.1 style subqueries.
			// The downside to the following code is that it can potentially bring back a lot
			// of records just to populate the dropdown list, but the benefit is the application
			// will run on more databases.
			if(wc.RunQuery)
			{
				int pageIndex = 0;
				int itemCount = 0;
			
				// Run the loop at least once to populate the DropDownList or until 
				// we hit the maximum or we run out of data, 
				// but ignore records beyond the maximum number.
				do
				{
					// Get a batch of records that match the filter
					// starting from the specified index.
					itemValues = BasePositionsTable.GetRecords(wc, orderBy, pageIndex, maxItems);

					// remove duplicates from what is used for the combobox					
					foreach(PositionsRecord itemValue in itemValues)
					{
						String formattedValue_JobPosition = null;
						String formattedValue_JobPositionDropDownList = null;
						// Create the item and add to the list.
						// In case the value is null just skip this value
						if (itemValue.ID0Specified) 
						{
							formattedValue_JobPosition = itemValue.ID0.ToString();
							formattedValue_JobPositionDropDownList = itemValue.Format(BasePositionsTable.Title);
							// A position with a blank or missing title is shown by its ID, so no
							// entry has empty text.
							if (formattedValue_JobPositionDropDownList == null || formattedValue_JobPositionDropDownList.Trim() == "")
							{
								formattedValue_JobPositionDropDownList = formattedValue_JobPosition;
							}
							ListItem newItem = new ListItem(formattedValue_JobPositionDropDownList, formattedValue_JobPosition);
					
							// Add the item if it is not already in the list,
							// but dont exceed the maximum.
							if (itemCount < maxItems)
							{
								// ListItem.Contains compares both text and value, so two positions
								// with the same title but different IDs are both kept.
								if(!this.JobPosition.Items.Contains(newItem)) 
								{
									this.JobPosition.Items.Add(newItem);
								}
							}
							// itemCount rises for every record with an ID, including ones skipped
							// as duplicates, so duplicates use up the maxItems budget. With
							// maxItems 100 and a first batch of 100 records that all have IDs,
							// itemCount reaches 100 and the loop stops after one batch, even if
							// some of them were duplicates.
							itemCount += 1;
						}
					}
					

					// Another batch is fetched only when the last one was full and fewer than
					// maxItems IDs have been counted, so a batch of 40 rows ends the loop.
					pageIndex++;
				}
				while (itemValues.Length == maxItems && itemCount < maxItems);
			}
        		
			// Now make sure that the currently selected value is in the list   
			if ((selectedValue != null) && 
				(selectedValue.Trim() != "") &&
				(!MiscUtils.SetSelectedValue(this.JobPosition, selectedValue)) &&
				(!MiscUtils.SetSelectedDisplayText(this.JobPosition, selectedValue)) )
			{
				// The value isn't in the list so we will need to add it in and select it.
				CompoundFilter additionalFilter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
				// Reached only when the value matches neither an item's value nor its text, for
				// example a saved position beyond the first maxItems entries. The entry is added
				// only if a position with that ID exists.
				WhereClause whereClauseForSelectedValue = new WhereClause();
					
				// Add a filter for the currently selected value.
				additionalFilter.AddFilter(new BaseClasses.Data.ColumnValueFilter(BasePositionsTable.ID0, selectedValue, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, false));

				// Add the item to the where clause
				whereClauseForSelectedValue.AddFilter(additionalFilter, CompoundFilter.CompoundingOperators.And);

				// If looking up the selected position fails, the list is left without that value
				// and no error reaches the user.
				try
				{
					// Get the records that match the selected value.
					// There should only ever be 1 so don't bother ordering it.
					PositionsRecord[] recValues = BasePositionsTable.GetRecords(whereClauseForSelectedValue, new OrderBy(false, false), 0, 1);

					// Create the item and add to the list.
					//Ensure that a record is returned from the query
					if (recValues != null && recValues.Length == 1)
					{						
						// The text of this added entry comes from formatting the value with the
						// job-openings JobPosition column, not from the position's Title as in the
						// list built above.
						string formattedValue = BaseJobOpeningsTable.JobPosition.Format(selectedValue);
						ListItem newItem = new ListItem(formattedValue, selectedValue);
						newItem.Selected = true;
						
						this.JobPosition.Items.Add(newItem);
					};
				}
				catch
				{
					// Swallow the error so that we don't show a dropdownlist related error instead of the real
					// error that caused this to happen.
				}
		
			}
		}			
			
        public virtual void JobOpeningsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {

            try
            {
              DbUtils.StartTransaction();
      
              // On a page refresh the click is ignored, so a resubmitted request does not queue
              // the row again. Otherwise the row is hidden, and a saved row's ID is handed to the
              // parent table. This handler itself removes nothing from the database.
              if (!this.Page.IsPageRefresh)
              {
	              JobOpeningsTableControl parentCtl = 
	              	(JobOpeningsTableControl)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl");
	              if (parentCtl != null)
	              {
		              if (!this.IsNewRecord)
		              {
			              parentCtl.AddToDeletedRecordIds((JobOpeningsTableControlRow)this);
		              }
		              this.Visible = false;
		          }
              }
              this.Page.CommitTransaction(sender);
            }
            catch (Exception ex)
            {
              this.Page.RollBackTransaction(sender);
              // ErrorOnPage stops Control_PreRender from rebinding over the posted values.
              this.Page.ErrorOnPage = true;
            
              MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
              DbUtils.EndTransaction();
            }
        }
        
		/// <summary>
		/// Re-selects the posted position after a change. When the position is not in the list, it
		/// is looked up and added the same way as in PopulateJobPositionDropDownList.
		/// </summary>
		protected virtual void JobPosition_SelectedIndexChanged(object sender, System.EventArgs args)
		{
            // This checks to see if a SelectedIndexChange is actually a change
            // since SelectedIndexChanged is fired when the list is being loaded
            if (this.JobPosition.Items.Count > 1)
            {
				// Now make sure that the currently selected value is in the list  
				string selectedValue = MiscUtils.GetValueSelectedPageRequest(this.JobPosition);
				if ( (selectedValue != null) && 
					(selectedValue.Trim() != "") &&
					(!MiscUtils.SetSelectedValue(this.JobPosition, selectedValue)) &&
					(!MiscUtils.SetSelectedDisplayText(this.JobPosition, selectedValue)) )
				{
					// The value isn't in the list so we will need to add it in and select it.
					CompoundFilter additionalFilter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
					WhereClause whereClauseForSelectedValue = new WhereClause();
						
					// Add a filter for the currently selected value.
					additionalFilter.AddFilter(new BaseClasses.Data.ColumnValueFilter(BasePositionsTable.ID0, selectedValue, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, false));

					// Add the item to the where clause
					whereClauseForSelectedValue.AddFilter(additionalFilter, CompoundFilter.CompoundingOperators.And);

					try
					{
						// Get the records that match the selected value.
						// There should only ever be 1 so don't bother ordering it.
						PositionsRecord[] recValues = BasePositionsTable.GetRecords(whereClauseForSelectedValue, new OrderBy(false, false), 0, 1);

						// Create the item and add to the list.
						//Ensure that a record is returned from the query
						if (recValues != null && recValues.Length == 1)
						{						
							string formattedValue = BaseJobOpeningsTable.JobPosition.Format(selectedValue);
							ListItem newItem = new ListItem(formattedValue, selectedValue);
							newItem.Selected = true;
					
							this.JobPosition.Items.Add(newItem);
						};
					}
					catch
					{
						// Swallow the error so that we don't show a dropdownlist related error instead of the real
						// error that caused this to happen.
					}
				}
				
              }
		}

		
		protected virtual void Description_TextChanged(object sender, EventArgs args)
		{
		}
		
		protected virtual void ExpirationDate_TextChanged(object sender, EventArgs args)
		{
          try
          {
            DbUtils.StartTransaction();
            
            // Refreshes the open date from the current record after the expiration date changes;
            // a row not yet saved has none and keeps the open date the user typed.
            // Failures are rolled back and not shown.
            this.DataSource = this.GetRecord();
	        
	          if (this.DataSource != null) this.SetOpenDate();
        	
            this.Page.CommitTransaction(sender);
          }
          catch(Exception ex)
          {
            this.Page.RollBackTransaction(sender);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
    	
		}
		
		protected virtual void OpenDate_TextChanged(object sender, EventArgs args)
		{
		}
		



}
  

// Customizations for the JobOpeningsTableControlRow control on the AddDepartments page.
public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
{
		/// <summary>
		/// Overrides the base handler so that SetOpenDate runs after the transaction has ended,
		/// outside the try block. The base version calls it inside the transaction and skips it on an error.
		/// </summary>
		protected override void ExpirationDate_TextChanged(object sender, EventArgs args)
		{
          try
          {
            DbUtils.StartTransaction();
            
            this.DataSource = this.GetRecord();
          
            this.Page.CommitTransaction(sender);
          }
          catch(Exception ex)
          {
            this.Page.RollBackTransaction(sender);
          }
          finally
          {
            DbUtils.EndTransaction();
          }
          // A row not yet saved has no record (GetRecord is null): it keeps the open date the
          // user typed rather than the column default SetOpenDate would show.
          if (this.DataSource != null) this.SetOpenDate();      	
		}
}
  

}
