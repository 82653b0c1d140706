/*
 * Binds one education row of an editable table to an EducationRecord. For display, it fills eight
 * text boxes from earlier user input, the stored record or the column defaults. For saving, it
 * parses the boxes back, links the record to the parent application and saves it. LoadData picks
 * the record from the key kept in view state, DataBind fills the boxes and refreshes that key, and
 * SaveData or Delete change the store and flag the parent table for reload. PreRender reloads and
 * rebinds inside a database transaction when data changed or the page was refreshed, while the
 * delete button only hides the row and hands its key to the parent table.
 */
#region "Imports"

using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.EditApplications
{
/// <summary>
/// The delete handler casts this to EducationTableControlRow, so rows are expected to be instances
/// of that subclass.
/// </summary>
public class BaseEducationTableControlRow : BaseApplicationRecordControl
{
        #region "Event Handlers"

  
        /// <summary>
        /// Event hooks are attached in the constructor so every instance runs Control_Init,
        /// Control_Load and Control_PreRender as part of the page lifecycle.
        /// </summary>
        public BaseEducationTableControlRow()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        /// <summary>
        /// Runs during Init, before view state is restored; it has no body here, so a subclass can
        /// override it.
        /// </summary>
        protected virtual void Control_Init(System.Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every request, first load or postback, because handler attachments are not kept
        /// between requests; each control property read here searches the row again for its
        /// control.
        /// </summary>
        protected virtual void Control_Load(System.Object sender, EventArgs e)
        {
            // Setup the pagestate of the page
            Page.LoadFocusScripts(this);

              // The browser asks for confirmation with the localized DeleteRecordConfirm text;
              // returning false from onClick stops the postback, so the Click handler does not run
              // when the user cancels.
              this.EducationRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
              this.EducationRowDeleteButton.Click += new ImageClickEventHandler(EducationRowDeleteButton_Click);
              // These TextChanged handlers have no body here, but wiring them means a subclass
              // override is called when a box's posted text differs from before.
              this.AttendedFrom.TextChanged += new EventHandler(this.AttendedFrom_TextChanged);
              this.AttendedTo.TextChanged += new EventHandler(this.AttendedTo_TextChanged);
              this.CreditHoursCompleted.TextChanged += new EventHandler(this.CreditHoursCompleted_TextChanged);
              this.Graduate.TextChanged += new EventHandler(this.Graduate_TextChanged);
              this.Major.TextChanged += new EventHandler(this.Major_TextChanged);
              this.Minor.TextChanged += new EventHandler(this.Minor_TextChanged);
              this.SchoolLocation.TextChanged += new EventHandler(this.SchoolLocation_TextChanged);
              this.SchoolName.TextChanged += new EventHandler(this.SchoolName_TextChanged);
        }

        

        
  
        /// <summary>
        /// Chooses the record for this row: a non-empty key in view state means an existing row
        /// fetched by that key, otherwise a fresh EducationRecord. DataSource itself is not kept in
        /// view state, so it has to be set here again on each request before DataBind or SaveData
        /// use it.
        /// </summary>
        public virtual void LoadData()
        {
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = BaseEducationTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            this.DataSource = new EducationRecord();
        }

        /// <summary>
        /// base.DataBind runs first; with no record, nothing is filled and the new-record flag and
        /// key are left as they were.
        /// </summary>
        public override void DataBind()
        {
          base.DataBind();

          // Make sure that the DataSource has been set.
          if (this.DataSource == null)
          {
            return;
          }
          
              this.SetAttendedFrom();
              this.SetAttendedTo();
              this.SetCreditHoursCompleted();
              this.SetGraduate();
              this.SetMajor();
              this.SetMinor();
              this.SetSchoolLocation();
              this.SetSchoolName();
          // A record not yet stored stays new; once stored, its ID is kept as an XML string in
          // view state, so the next LoadData, GetRecord and Delete can find it again, Delete
          // through KeyValue.XmlToKey.
          this.IsNewRecord = true;
          if (this.DataSource.IsCreated)
          {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
          }
          
        }
	
          /// <summary>
          /// Fills the box by precedence: a value in PreviousUIData under the box's ID wins, so
          /// earlier input can be shown again; next comes the record's formatted value if the field
          /// is set; last comes the column default, formatted the same way. The other seven Set
          /// methods follow this pattern. Example: with PreviousUIData empty, as it starts, and
          /// AttendedFromSpecified false, the box gets the formatted default.
          /// </summary>
          public virtual void SetAttendedFrom()
          {
            if (this.PreviousUIData.ContainsKey(AttendedFrom.ID))
            {
              this.AttendedFrom.Text = this.PreviousUIData[AttendedFrom.ID].ToString();
              
              return;
            }
            if (this.DataSource != null && this.DataSource.AttendedFromSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEducationTable.AttendedFrom);
                   this.AttendedFrom.Text = formattedValue;
              
              return;
            }
            else
            {
              // Reached when DataSource is null or the field has no value; the column formats its
              // own default, so the text matches how stored values look.
              this.AttendedFrom.Text = BaseEducationTable.AttendedFrom.Format(BaseEducationTable.AttendedFrom.DefaultValue);
                
              return;
            }
          }
        
          public virtual void SetAttendedTo()
          {
            if (this.PreviousUIData.ContainsKey(AttendedTo.ID))
            {
              this.AttendedTo.Text = this.PreviousUIData[AttendedTo.ID].ToString();
              
              return;
            }
            if (this.DataSource != null && this.DataSource.AttendedToSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEducationTable.AttendedTo);
                   this.AttendedTo.Text = formattedValue;
              
              return;
            }
            else
            {
              this.AttendedTo.Text = BaseEducationTable.AttendedTo.Format(BaseEducationTable.AttendedTo.DefaultValue);
                
              return;
            }
          }
        
          /// <summary>
          /// Same precedence as SetAttendedFrom; the column's Format decides how the stored credit
          /// hours appear as text.
          /// </summary>
          public virtual void SetCreditHoursCompleted()
          {
            if (this.PreviousUIData.ContainsKey(CreditHoursCompleted.ID))
            {
              this.CreditHoursCompleted.Text = this.PreviousUIData[CreditHoursCompleted.ID].ToString();
              
              return;
            }
            if (this.DataSource != null && this.DataSource.CreditHoursCompletedSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEducationTable.CreditHoursCompleted);
                   this.CreditHoursCompleted.Text = formattedValue;
              
              return;
            }
            else
            {
              this.CreditHoursCompleted.Text = BaseEducationTable.CreditHoursCompleted.Format(BaseEducationTable.CreditHoursCompleted.DefaultValue);
                
              return;
            }
          }
        
          public virtual void SetGraduate()
          {
            if (this.PreviousUIData.ContainsKey(Graduate.ID))
            {
              this.Graduate.Text = this.PreviousUIData[Graduate.ID].ToString();
              
              return;
            }
            if (this.DataSource != null && this.DataSource.GraduateSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEducationTable.Graduate);
                   this.Graduate.Text = formattedValue;
              
              return;
            }
            else
            {
              this.Graduate.Text = BaseEducationTable.Graduate.Format(BaseEducationTable.Graduate.DefaultValue);
                
              return;
            }
          }
        
          public virtual void SetMajor()
          {
            if (this.PreviousUIData.ContainsKey(Major.ID))
            {
              this.Major.Text = this.PreviousUIData[Major.ID].ToString();
              
              return;
            }
            if (this.DataSource != null && this.DataSource.MajorSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEducationTable.Major);
                   this.Major.Text = formattedValue;
              
              return;
            }
            else
            {
              this.Major.Text = BaseEducationTable.Major.Format(BaseEducationTable.Major.DefaultValue);
                
              return;
            }
          }
        
          public virtual void SetMinor()
          {
            if (this.PreviousUIData.ContainsKey(Minor.ID))
            {
              this.Minor.Text = this.PreviousUIData[Minor.ID].ToString();
              
              return;
            }
            if (this.DataSource != null && this.DataSource.MinorSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEducationTable.Minor);
                   this.Minor.Text = formattedValue;
              
              return;
            }
            else
            {
              this.Minor.Text = BaseEducationTable.Minor.Format(BaseEducationTable.Minor.DefaultValue);
                
              return;
            }
          }
        
          public virtual void SetSchoolLocation()
          {
            if (this.PreviousUIData.ContainsKey(SchoolLocation.ID))
            {
              this.SchoolLocation.Text = this.PreviousUIData[SchoolLocation.ID].ToString();
              
              return;
            }
            if (this.DataSource != null && this.DataSource.SchoolLocationSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEducationTable.SchoolLocation);
                   this.SchoolLocation.Text = formattedValue;
              
              return;
            }
            else
            {
              this.SchoolLocation.Text = BaseEducationTable.SchoolLocation.Format(BaseEducationTable.SchoolLocation.DefaultValue);
                
              return;
            }
          }
        
          public virtual void SetSchoolName()
          {
            if (this.PreviousUIData.ContainsKey(SchoolName.ID))
            {
              this.SchoolName.Text = this.PreviousUIData[SchoolName.ID].ToString();
              
              return;
            }
            if (this.DataSource != null && this.DataSource.SchoolNameSpecified)
            {
                string formattedValue = this.DataSource.Format(BaseEducationTable.SchoolName);
                   this.SchoolName.Text = formattedValue;
              
              return;
            }
            else
            {
              this.SchoolName.Text = BaseEducationTable.SchoolName.Format(BaseEducationTable.SchoolName.DefaultValue);
                
              return;
            }
          }
          
  
        /// <summary>
        /// Evaluates a formula against a record: a null dataSourceForEvaluate falls back to this
        /// row's DataSource, and the row is passed as the calling control. A null result becomes an
        /// empty string, a non-null format is applied with BaseFormulaUtils.Format, and otherwise
        /// ToString is used.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
        {
          FormulaEvaluator evaluator = new FormulaEvaluator();
          
          if (dataSourceForEvaluate == null)
          {
            evaluator.DataSource = DataSource;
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
          
          return result.ToString();
        }
        
        /// <summary>
        /// Passes this.DataSource explicitly; when that is null, the main overload falls back to
        /// the same value, so the outcome is the same as passing null.
        /// </summary>
        public virtual string EvaluateFormula(string formula)
        {
          return this.EvaluateFormula(formula, this.DataSource, null);
        }
        
        /// <summary>
        /// Same as the main overload with no format, so the result is plain ToString text or an
        /// empty string.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
        {
          return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }
        
      
        /// <summary>
        /// Called at the start of PreRender's transaction; it has no body here.
        /// </summary>
        public virtual void RegisterPostback()
        {
        }
        
        /// <summary>
        /// Writes the row back: it reloads the record, ties it to the parent application, copies
        /// the boxes into it and saves. LoadData must come first because DataSource is not carried
        /// between requests; it also replaces any record already held in DataSource.
        /// </summary>
        public virtual void SaveData()
        {
          
          this.LoadData();
            // Get the app record control
            ApplicationsRecordControl appRec = (ApplicationsRecordControl)(Page.FindControlRecursively("ApplicationsRecordControl"));
            if (appRec != null && appRec.DataSource == null)
            {
              // We need to load the record if this is the first time that the app is being edited
              // this is indicated by the fact that the RecordUniqueId of the rec has not been initialized
              appRec.LoadData();
            }
            // Without a parent control or record there is no ApplicationID to set, so saving stops
            // with the localized Err:NoParentRecId message.
            if (appRec == null || appRec.DataSource == null)
            {
              throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
            }
            // Set the parent record of the new record                
            this.DataSource.ApplicationID = appRec.DataSource.ID0;
          
              // Validate runs after the parent key is set but before the boxes are parsed, so an
              // override that throws stops the save before anything is written.
              this.Validate();
            this.GetUIData();
            // IsAnyValueChanged lets an unchanged row skip the database write; the parent table is
            // flagged to reload only when a save actually happens.
            if (this.DataSource.IsAnyValueChanged)
            {
              this.DataSource.Save();
              ((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).DataChanged = true;
              ((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).ResetData = true;
            }
            // These flags are set whether or not a save happened, so PreRender reloads and rebinds
            // this row in either case.
            this.DataChanged = true;
            this.ResetData = true;
        }
  
        /// <summary>
        /// Copies all eight boxes into DataSource, each through the record's Parse for its column,
        /// so DataSource must already be set, as SaveData ensures through LoadData.
        /// </summary>
        public virtual void GetUIData()
        {
            this.GetAttendedFrom();
            this.GetAttendedTo();
            this.GetCreditHoursCompleted();
            this.GetGraduate();
            this.GetMajor();
            this.GetMinor();
            this.GetSchoolLocation();
            this.GetSchoolName();
        }
                
        /// <summary>
        /// Hands the raw box text to Parse; converting it to the column's type is left to the
        /// record.
        /// </summary>
        public virtual void GetAttendedFrom()
        {
              
          
            this.DataSource.Parse(AttendedFrom.Text, BaseEducationTable.AttendedFrom);
        }
              
        public virtual void GetAttendedTo()
        {
              
          
            this.DataSource.Parse(AttendedTo.Text, BaseEducationTable.AttendedTo);
        }
              
        public virtual void GetCreditHoursCompleted()
        {
              
          
            this.DataSource.Parse(CreditHoursCompleted.Text, BaseEducationTable.CreditHoursCompleted);
        }
              
        public virtual void GetGraduate()
        {
              
          
            this.DataSource.Parse(Graduate.Text, BaseEducationTable.Graduate);
        }
              
        public virtual void GetMajor()
        {
              
          
            this.DataSource.Parse(Major.Text, BaseEducationTable.Major);
        }
              
        public virtual void GetMinor()
        {
              
          
            this.DataSource.Parse(Minor.Text, BaseEducationTable.Minor);
        }
              
        public virtual void GetSchoolLocation()
        {
              
          
            this.DataSource.Parse(SchoolLocation.Text, BaseEducationTable.SchoolLocation);
        }
              
        public virtual void GetSchoolName()
        {
              
          
            this.DataSource.Parse(SchoolName.Text, BaseEducationTable.SchoolName);
        }
        
        /// <summary>
        /// Returns null, so this row adds no filter of its own.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
          
          return null;
        }
              
        /// <summary>
        /// Has no body here; SaveData calls it after setting ApplicationID and before GetUIData.
        /// </summary>
        public virtual void Validate()
        {
        }
             
        /// <summary>
        /// Deletes the stored record right away, unlike the delete button, which only hands the key
        /// to the parent table. A new row has nothing stored, so it returns at once; otherwise the
        /// view-state key is turned back into a KeyValue, and the parent table is flagged to
        /// reload.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord)
            {
                return;
            }

            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            BaseEducationTable.DeleteRecord(pk);
            ((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).DataChanged = true;
            ((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).ResetData = true;
        }
                
          /// <summary>
          /// Rebinds inside a database transaction that is ended in finally whether or not an error
          /// occurs. The reload and rebind happen only when no error is flagged on the page and the
          /// page was refreshed or this row's DataChanged or ResetData is set; after an error, the
          /// boxes are left as posted.
          /// </summary>
          protected virtual void Control_PreRender(object sender, EventArgs e)
          {
              try
              {
                  DbUtils.StartTransaction();

                  this.RegisterPostback();
                  if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                  this.LoadData();
                  this.DataBind();
                  }

              }
              catch (Exception ex)
              {
                // An error is shown to the user as a browser alert with the exception text instead
                // of propagating out of PreRender.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
              finally
              {
                  DbUtils.EndTransaction();
              }
          }

          /// <summary>
          /// Restores the new-record flag and checksum that SaveViewState stored as strings; a
          /// missing or empty entry keeps the field's current value, which for IsNewRecord starts
          /// as true.
          /// </summary>
          protected override void LoadViewState(object savedState)
          {
              base.LoadViewState(savedState);
              string isNewRecord = (string)ViewState["IsNewRecord"];
              if (isNewRecord != null && isNewRecord.Length > 0)
              {
                  // Boolean.Parse accepts the "True" or "False" text that bool.ToString writes in
                  // SaveViewState.
                  this.IsNewRecord = Boolean.Parse(isNewRecord);
              }
              string checkSum = (string)ViewState["CheckSum"];
              if (checkSum != null && checkSum.Length > 0)
              {
                  this.CheckSum = checkSum;
              }
              
          }

          /// <summary>
          /// The entries are written before base.SaveViewState, so they are part of the state it
          /// returns.
          /// </summary>
          protected override object SaveViewState()
          {
              ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
              ViewState["CheckSum"] = this.CheckSum;
              return (base.SaveViewState());
          }

          #endregion

          #region "Event Handlers"

          /// <summary>
          /// Handles a confirmed delete without touching the database: an existing row's key goes
          /// to the parent table's deleted list, and the row is hidden. A row that was never saved
          /// is just hidden, and on a page refresh nothing is done.
          /// </summary>
          public virtual void EducationRowDeleteButton_Click(Object sender, ImageClickEventArgs args)
          {
              try
              {
                  DbUtils.StartTransaction();


                  if (!this.Page.IsPageRefresh)
                  {
                      // The parent table is found by walking up from this row; if none is found,
                      // the row stays visible and nothing is queued.
                      EducationTableControl parentControl = (EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"));
                      if (parentControl != null)
                      {
                          if (!this.IsNewRecord)
                          {
                              parentControl.AddToDeletedRecordIds((EducationTableControlRow)this);
                          }
                          this.Visible = false;
                      }
                  }

                  // On failure, the transaction is rolled back, and ErrorOnPage is set so
                  // PreRender skips rebinding; the message is shown as a browser alert.
                  this.Page.CommitTransaction(sender);
              }
              catch (Exception ex)
              {
                  this.Page.RollBackTransaction(sender);
                  this.Page.ErrorOnPage = true;
  
                  MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
              finally
              {
                  DbUtils.EndTransaction();
              }
          }
    
      
        /// <summary>
        /// TextChanged hooks wired in Control_Load; override one to react when that box's posted
        /// text changed.
        /// </summary>
        protected virtual void AttendedFrom_TextChanged(object sender, EventArgs args)
        {
        }
      
        protected virtual void AttendedTo_TextChanged(object sender, EventArgs args)
        {
        }
      
        protected virtual void CreditHoursCompleted_TextChanged(object sender, EventArgs args)
        {
        }
      
        protected virtual void Graduate_TextChanged(object sender, EventArgs args)
        {
        }
      
        protected virtual void Major_TextChanged(object sender, EventArgs args)
        {
        }
      
        protected virtual void Minor_TextChanged(object sender, EventArgs args)
        {
        }
      
        protected virtual void SchoolLocation_TextChanged(object sender, EventArgs args)
        {
        }
      
        protected virtual void SchoolName_TextChanged(object sender, EventArgs args)
        {
        }
      

#endregion
      
        #region "Helper Properties"
      
        /// <summary>
        /// Earlier input keyed by box ID that the Set methods prefer over the record; it starts
        /// empty, so by default the record or column default is shown.
        /// </summary>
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
        /// <summary>
        /// True until DataBind sees a stored record; it is kept across posts through view state,
        /// and Delete and the delete button use it to tell rows that were never saved.
        /// </summary>
        public virtual bool IsNewRecord
        {
            get
            {
                return this._IsNewRecord;
            }
            set
            {
                this._IsNewRecord = value;
            }
        }

        private bool _IsNewRecord = true;
        /// <summary>
        /// DataChanged and ResetData are plain fields, not kept in view state, so they last one
        /// request; setting either makes PreRender reload and rebind.
        /// </summary>
        public virtual bool DataChanged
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

        private bool _DataChanged = false;
        public virtual bool ResetData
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

        private bool _ResetData = false;

        /// <summary>
        /// Key of the stored record as an XML string, kept in view state under a fixed name so it
        /// survives postbacks; null or empty makes LoadData start a new record.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return (string)this.ViewState["BaseEducationTableControlRow_Rec"];
            }
            set
            {
                this.ViewState["BaseEducationTableControlRow_Rec"] = value;
            }
        }
  
        public EducationRecord DataSource
        {
          get
          {
            return (EducationRecord)_DataSource;
          }
          set
          {
            _DataSource = value;
          }
        }

        private EducationRecord _DataSource = null;
        /// <summary>
        /// Stored and restored through view state by SaveViewState and LoadViewState; no other code
        /// in this class assigns it.
        /// </summary>
        public virtual string CheckSum
        {
            get
            {
                return this._checkSum;
            }
            set
            {
                this._checkSum = value;
            }
        }

        private string _checkSum = "";
        public virtual int TotalPages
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

        /// <summary>
        /// Both TotalPages and PageIndex start at -1.
        /// </summary>
        private int _TotalPages = -1;

        public virtual int PageIndex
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

        private int _PageIndex = -1;

        public virtual bool DisplayLastPage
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

        private bool _DisplayLastPage = true;

        private KeyValue selectedParentKeyValue;

        public KeyValue SelectedParentKeyValue
        {
            get
            {
                return selectedParentKeyValue;
            }
            set
            {
                this.selectedParentKeyValue = value;
            }
        }
        
        
      
        // Properties for all of the controls on the Panel
      
        public TextBox AttendedFrom
        {
            // Each control property searches this row's control tree by ID on every read and casts
            // the result, so a control with that ID of another type makes the cast throw.
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "AttendedFrom");
            }
        }
      
        public TextBox AttendedTo
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "AttendedTo");
            }
        }
      
        public TextBox CreditHoursCompleted
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "CreditHoursCompleted");
            }
        }
      
        public CheckBox EducationRecordRowSelection
        {
            get
            {
                return (CheckBox)MiscUtils.FindControlRecursively(this, "EducationRecordRowSelection");
            }
        }
      
        public ImageButton EducationRowDeleteButton
        {
            get
            {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationRowDeleteButton");
            }
        }
      
        public TextBox Graduate
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Graduate");
            }
        }
      
        public TextBox Major
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Major");
            }
        }
      
        public TextBox Minor
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Minor");
            }
        }
      
        public TextBox SchoolLocation
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "SchoolLocation");
            }
        }
      
        public TextBox SchoolName
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "SchoolName");
            }
        }
     
      #endregion
      
    #region "Helper Functions"
    /// <summary>
    /// Expands expressions in a redirect URL through the page, passing this row so its record can
    /// supply the values.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    /// <summary>
    /// Gets the record, and any exception while loading it is treated as no record. With no record,
    /// a URL containing '{' raises the Err:RecDataSrcNotInitialized error; otherwise, the URL is
    /// expanded with the record, which can be null when the URL has no braces.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      EducationRecord rec = null;
      
      try
      {
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }
      
      if (rec == null)
      {
        if (url.IndexOf("{") >= 0)
        {
          throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }
      }
      
      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    
    /// <summary>
    /// Prefers the record already in DataSource, then fetches by the view-state key without storing
    /// the result in DataSource; returns null when neither is available.
    /// </summary>
    public virtual EducationRecord GetRecord()
    {
      if (this.DataSource != null)
      {
        return this.DataSource;
      }
      if (this.RecordUniqueId != null)
      {
        return BaseEducationTable.GetRecord(this.RecordUniqueId, true);
      }
      
      return null;
    }
    
    #endregion

      /// <summary>
      /// Hides Control.Page with the application's page type, so GetResourceValue, ErrorOnPage and
      /// the transaction calls need no casts; the cast throws if the control sits on another page
      /// type.
      /// </summary>
      public new JobApplication.UI.BaseApplicationPage Page
      {
        get
        {
          return ((JobApplication.UI.BaseApplicationPage)base.Page);
        }
      }
    }
}
