/*
 * Shows one education record as a row of read-only table cells and lets the user delete that row.
 * The constructor wires Init, Load and PreRender. Load attaches the delete confirmation and click
 * handler. PreRender, inside a database transaction, calls LoadData and then DataBind whenever a
 * refresh or change flag is set. DataBind fills each literal with formatted, HTML-encoded text and
 * stores the record key in view state as RecordUniqueId; LoadData, Delete and GetRecord later read
 * it back. SaveData ties the record to the ApplicationsRecordControl on the page and saves only
 * changed values. Saving or deleting flags the enclosing EducationTableControl so it rebinds.
 */
namespace JobApplication.UI.Controls.SelectApplications
{

  
/// <summary>
/// Base row control whose members are all virtual or plain properties, so the derived
/// EducationTableControlRow can override behaviour. Per-request state lives in fields, and the
/// record key, IsNewRecord and CheckSum are carried across postbacks in view state.
/// </summary>
public class BaseEducationTableControlRow : BaseApplicationRecordControl
{
        

        /// <summary>
        /// Registers the lifecycle handlers once per instance, so they fire in ASP.NET page order:
        /// Init, then Load, then PreRender after any postback events have run.
        /// </summary>
        public BaseEducationTableControlRow()
        {
                this.Init += new System.EventHandler(this.Control_Init);
                this.Load += new System.EventHandler(this.Control_Load);

                
        
                this.PreRender += new System.EventHandler(this.Control_PreRender);
        }

        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// Runs on every request, because event handlers are not kept between postbacks; the Click
        /// handler must be attached before ASP.NET raises postback events, which happens after
        /// Load.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
                this.Page.LoadFocusScripts(this);
                // The client-side handler returns the result of confirm(), so cancelling the
                // dialog stops the postback and EducationRowDeleteButton_Click is never reached.
                // The message comes from the "DeleteRecordConfirm" resource of "JobApplication".
                this.EducationRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
                this.EducationRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(this.EducationRowDeleteButton_Click);
        
        }

        /// <summary>
        /// Builds DataSource from the key kept in view state. A null or empty RecordUniqueId takes
        /// the second branch and produces a fresh EducationRecord, so on that path DataSource is
        /// never null afterwards.
        /// </summary>
        public virtual void LoadData()
        {
                if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0){
                        this.DataSource = JobApplication.Business.BaseEducationTable.GetRecord(this.RecordUniqueId, true);
                        return; 
                }
                this.DataSource = new JobApplication.Business.EducationRecord();
        }

        private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
        public virtual System.Collections.Hashtable PreviousUIData
        {
                get {
                        return _PreviousUIData;
                }
                set {
                        _PreviousUIData = value;
                }
        }

        /// <summary>
        /// Starts true and is only cleared by DataBind for a created record; Delete returns early
        /// while it is true, and the value survives postbacks through SaveViewState and
        /// LoadViewState.
        /// </summary>
        private bool _IsNewRecord = true;  
        public virtual bool IsNewRecord
        {
                get {
                        return _IsNewRecord;
                }
                set {
                        _IsNewRecord = value;
                }
        }

        /// <summary>
        /// Together with ResetData and IsPageRefresh, this decides in Control_PreRender whether the
        /// row reloads and rebinds. SaveData sets both to true.
        /// </summary>
        private bool _DataChanged = false;
        public virtual bool DataChanged
        {
                get {
                        return _DataChanged;
                }
                set {
                        _DataChanged = value;
                }
        }

        private bool _ResetData = false;
        public virtual bool ResetData
        {
                get {
                        return _ResetData;
                }
                set {
                        _ResetData = value;
                }
        }

        /// <summary>
        /// Stored in view state under "BaseEducationTableControlRow_Rec", so it outlives the
        /// request while DataSource does not. It holds the XML string from GetID().ToXmlString() in
        /// DataBind and is parsed back by KeyValue.XmlToKey in Delete. It is null before the first
        /// bind.
        /// </summary>
        public string RecordUniqueId
        {
                get {
                        return (string)this.ViewState["BaseEducationTableControlRow_Rec"];
                }
                set {
                        this.ViewState["BaseEducationTableControlRow_Rec"] = value;
                }
        }

        /// <summary>
        /// A plain field, so it is null at the start of every request until LoadData, DataBind
        /// callers or GetRecord supply a record.
        /// </summary>
        private JobApplication.Business.EducationRecord _DataSource;
        public JobApplication.Business.EducationRecord DataSource
        {
                get {
                        return _DataSource;
                }
                set {
                        _DataSource = value;
                }
        }

        /// <summary>
        /// Not computed in this class; it is only carried across postbacks through the "CheckSum"
        /// view state entry.
        /// </summary>
        private string _checkSum;
        public virtual string CheckSum
        {
                get {
                        return _checkSum;
                }
                set {
                        _checkSum = value;
                }
        }

        /// <summary>
        /// The base binding runs first, and a null DataSource stops here with the literals left
        /// untouched. The Set calls are independent, each writing one literal.
        /// </summary>
        public override void DataBind()
        {
                base.DataBind();
                                if(this.DataSource == null)
                        return;

                this.SetAttendedFrom();
                this.SetAttendedTo();
                this.SetCreditHoursCompleted();
                this.SetGraduate();
                this.SetMajor();
                this.SetMinor();
                this.SetSchoolLocation();
                this.SetSchoolName();
                                
                // IsNewRecord is reset to true before the IsCreated test. This way a rebind with
                // an uncreated record marks the row new even if view state said otherwise, and
                // only a created record stores its key for later Delete or LoadData calls.
                IsNewRecord = true;
                if(((BaseClasses.Data.BaseRecord)(this.DataSource)).IsCreated) {
                        IsNewRecord = false;
                        RecordUniqueId = ((BaseClasses.Data.PrimaryKeyRecord)(this.DataSource)).GetID().ToXmlString();
                }
        }

        /// <summary>
        /// Two paths. When the record says AttendedFrom is specified, the record's own Format
        /// output is HTML-encoded. Otherwise the column's DefaultValue is formatted through the
        /// column and assigned without encoding. Whichever path runs, a null, empty or
        /// whitespace-only result becomes "&amp;nbsp;". For example, "   " becomes "&amp;nbsp;",
        /// which keeps the table cell from rendering empty.
        /// </summary>
        public virtual void SetAttendedFrom()
        {
                if(this.DataSource !=  null && ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).AttendedFromSpecified) {
                        string formattedValue = ((BaseClasses.Data.BaseRecord)(this.DataSource)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.AttendedFrom)));
                        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                        this.AttendedFrom.Text = formattedValue;
                } else {
                        this.AttendedFrom.Text = ((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.AttendedFrom)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.AttendedFrom)).DefaultValue);
                }
                // Trim() only affects the test. A non-blank value such as " x " is kept with its
                // spaces.
                if(this.AttendedFrom.Text == null ||  this.AttendedFrom.Text.Trim().Length == 0){
                        this.AttendedFrom.Text = "&nbsp;";
                }
        }
        /// <summary>
        /// Same two-path pattern as SetAttendedFrom, applied to the AttendedTo column and literal.
        /// </summary>
        public virtual void SetAttendedTo()
        {
                if(this.DataSource !=  null && ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).AttendedToSpecified) {
                        string formattedValue = ((BaseClasses.Data.BaseRecord)(this.DataSource)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.AttendedTo)));
                        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                        this.AttendedTo.Text = formattedValue;
                } else {
                        this.AttendedTo.Text = ((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.AttendedTo)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.AttendedTo)).DefaultValue);
                }
                if(this.AttendedTo.Text == null ||  this.AttendedTo.Text.Trim().Length == 0){
                        this.AttendedTo.Text = "&nbsp;";
                }
        }
        /// <summary>
        /// Same two-path pattern as SetAttendedFrom, applied to CreditHoursCompleted; the number's
        /// text comes from the record's Format, not from ToString.
        /// </summary>
        public virtual void SetCreditHoursCompleted()
        {
                if(this.DataSource !=  null && ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).CreditHoursCompletedSpecified) {
                        string formattedValue = ((BaseClasses.Data.BaseRecord)(this.DataSource)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.CreditHoursCompleted)));
                        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                        this.CreditHoursCompleted.Text = formattedValue;
                } else {
                        this.CreditHoursCompleted.Text = ((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.CreditHoursCompleted)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.CreditHoursCompleted)).DefaultValue);
                }
                if(this.CreditHoursCompleted.Text == null ||  this.CreditHoursCompleted.Text.Trim().Length == 0){
                        this.CreditHoursCompleted.Text = "&nbsp;";
                }
        }
        /// <summary>
        /// Same two-path pattern as SetAttendedFrom, applied to the Graduate column and literal.
        /// </summary>
        public virtual void SetGraduate()
        {
                if(this.DataSource !=  null && ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).GraduateSpecified) {
                        string formattedValue = ((BaseClasses.Data.BaseRecord)(this.DataSource)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Graduate)));
                        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                        this.Graduate.Text = formattedValue;
                } else {
                        this.Graduate.Text = ((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Graduate)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Graduate)).DefaultValue);
                }
                if(this.Graduate.Text == null ||  this.Graduate.Text.Trim().Length == 0){
                        this.Graduate.Text = "&nbsp;";
                }
        }
        /// <summary>
        /// Same two-path pattern as SetAttendedFrom, applied to the Major column and literal.
        /// </summary>
        public virtual void SetMajor()
        {
                if(this.DataSource !=  null && ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).MajorSpecified) {
                        string formattedValue = ((BaseClasses.Data.BaseRecord)(this.DataSource)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Major)));
                        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                        this.Major.Text = formattedValue;
                } else {
                        this.Major.Text = ((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Major)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Major)).DefaultValue);
                }
                if(this.Major.Text == null ||  this.Major.Text.Trim().Length == 0){
                        this.Major.Text = "&nbsp;";
                }
        }
        /// <summary>
        /// Same two-path pattern as SetAttendedFrom, applied to the Minor column and literal.
        /// </summary>
        public virtual void SetMinor()
        {
                if(this.DataSource !=  null && ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).MinorSpecified) {
                        string formattedValue = ((BaseClasses.Data.BaseRecord)(this.DataSource)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Minor)));
                        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                        this.Minor.Text = formattedValue;
                } else {
                        this.Minor.Text = ((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Minor)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.Minor)).DefaultValue);
                }
                if(this.Minor.Text == null ||  this.Minor.Text.Trim().Length == 0){
                        this.Minor.Text = "&nbsp;";
                }
        }
        /// <summary>
        /// Follows the SetAttendedFrom pattern but shortens long text. The length is measured after
        /// HtmlEncode, so a character such as "&amp;" counts as the five characters of "&amp;amp;".
        /// </summary>
        public virtual void SetSchoolLocation()
        {
                if(this.DataSource !=  null && ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).SchoolLocationSpecified) {
                        string formattedValue = ((BaseClasses.Data.BaseRecord)(this.DataSource)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.SchoolLocation)));
                        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                        	if(formattedValue != null){
                                		// StrLength is the encoded length capped at 100. For an
                                		// encoded length of 150, StrLength is 100, and the cell
                                		// shows a link whose text is the first 100 characters
                                		// followed by "...". For a length of 40, StrLength is 40,
                                		// neither branch runs, and the encoded text is shown as
                                		// is.
                                		int WinLength = 100;
                                		int StrLength = formattedValue.Length;
                                		if(StrLength > 100) StrLength = 100;                                                       
                                		if(formattedValue.Length >= WinLength){                                                         
                                        		// The link opens a rollover popup that fetches the
                                        		// full SchoolLocation through
                                        		// PageMethods.GetRecordFieldValue for this record's
                                        		// key. The key is URL-encoded, and each backslash is
                                        		// replaced by four so it survives the nested
                                        		// JavaScript string quoting. Clicking sets gPersist,
                                        		// and mouseout closes the popup.
                                        		formattedValue = "<a onclick=\'gPersist=true;\' onmouseout=\'detailRolloverPopupClose();\' onmouseover=\'SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EducationTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(((BaseClasses.Data.PrimaryKeyRecord)(this.DataSource)).GetID().ToString()).Replace("\\","\\\\\\\\") + "\\\", \\\"SchoolLocation\\\", \\\"SchoolLocation\\\", \\\"School Location\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);\'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, StrLength));
                                        		if(StrLength == 100) { 
                                                		formattedValue += "...</a>";
                                        		}else{
                                                		formattedValue += "</a>";
                                        		} 
                                		} else if (StrLength == 100) {
                                        		formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, StrLength));
                                        		formattedValue += "...";       
                                		}
                        	}
                        	// Because the "&nbsp;" check runs after this assignment, it also
                        	// applies to shortened values.
                        	this.SchoolLocation.Text = formattedValue;
                } else {
                        this.SchoolLocation.Text = ((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.SchoolLocation)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.SchoolLocation)).DefaultValue);
                }
                if(this.SchoolLocation.Text == null ||  this.SchoolLocation.Text.Trim().Length == 0){
                        this.SchoolLocation.Text = "&nbsp;";
                }
        }
        /// <summary>
        /// Same truncation and rollover-link logic as SetSchoolLocation, using the SchoolName
        /// column and the "School Name" caption in the popup call.
        /// </summary>
        public virtual void SetSchoolName()
        {
                if(this.DataSource !=  null && ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).SchoolNameSpecified) {
                        string formattedValue = ((BaseClasses.Data.BaseRecord)(this.DataSource)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.SchoolName)));
                        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                        	if(formattedValue != null){
                                		int WinLength = 100;
                                		int StrLength = formattedValue.Length;
                                		if(StrLength > 100) StrLength = 100;                                                       
                                		if(formattedValue.Length >= WinLength){                                                         
                                        		// Identical link construction to SetSchoolLocation;
                                        		// only the field name and caption passed to
                                        		// GetRecordFieldValue differ.
                                        		formattedValue = "<a onclick=\'gPersist=true;\' onmouseout=\'detailRolloverPopupClose();\' onmouseover=\'SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EducationTable, JobApplication.Business\\\",\\\"" + System.Web.HttpUtility.UrlEncode(((BaseClasses.Data.PrimaryKeyRecord)(this.DataSource)).GetID().ToString()).Replace("\\","\\\\\\\\")  + "\\\", \\\"SchoolName\\\", \\\"SchoolName\\\", \\\"School Name\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);\'>" + BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, StrLength));
                                        		if(StrLength == 100) { 
                                                		formattedValue += "...</a>";
                                        		}else{
                                                		formattedValue += "</a>";
                                        		} 
                                		} else if (StrLength == 100) {
                                        		formattedValue = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, StrLength));
                                        		formattedValue += "...";       
                                		}
                        	}
                        	this.SchoolName.Text = formattedValue;
                } else {
                        this.SchoolName.Text = ((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.SchoolName)).Format(((BaseClasses.Data.BaseColumn)(JobApplication.Business.BaseEducationTable.SchoolName)).DefaultValue);
                }
                if(this.SchoolName.Text == null ||  this.SchoolName.Text.Trim().Length == 0){
                        this.SchoolName.Text = "&nbsp;";
                }
        }
        
        /// <summary>
        /// A new FormulaEvaluator is created for each call. A null dataSourceForEvaluate falls back
        /// to this row's DataSource, and CallingControl lets the formula see this row. A null
        /// result yields "", a non-null format goes through BaseFormulaUtils.Format, and otherwise
        /// the result's ToString() is returned.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format){
                FormulaEvaluator eval = new FormulaEvaluator();
                if(dataSourceForEvaluate == null){
                        eval.DataSource = (JobApplication.Business.BaseEducationRecord)DataSource;
                } else {
                        eval.DataSource = dataSourceForEvaluate;
                }
                eval.CallingControl = this;
                object result = eval.Evaluate(formula);
                if(result == null)
                        return "";
                if(format != null)
                        return JobApplication.Data.BaseFormulaUtils.Format(result, format);
                return result.ToString();
        }
        
        /// <summary>
        /// Evaluates against this row's record with no format.
        /// </summary>
        public virtual string EvaluateFormula(string formula){
                return EvaluateFormula(formula, (BaseClasses.Data.BaseRecord)(DataSource), null);
        }
        
        /// <summary>
        /// Evaluates against the given record with no format; passing null falls back to
        /// DataSource.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate){
                return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }
        
        
        /// <summary>
        /// Empty hook, called at the start of Control_PreRender inside its transaction.
        /// </summary>
        public virtual void RegisterPostback(){
        
        }
        
        /// <summary>
        /// The order matters. LoadData first rebuilds DataSource from the view-state key, or
        /// creates a new record. The parent ApplicationsRecordControl is found by ID on the page
        /// and loaded if it has no record yet. If it is still missing, an exception carrying the
        /// "Err:NoParentRecId" resource text is thrown before anything is changed. The record's
        /// ApplicationID is then set to the parent's ID0.
        /// </summary>
        public virtual void SaveData()
        {
                this.LoadData();
                
                JobApplication.UI.Controls.SelectApplications.ApplicationsRecordControl ctrlApplicationsRecordControl = (JobApplication.UI.Controls.SelectApplications.ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");

                if(ctrlApplicationsRecordControl != null && ctrlApplicationsRecordControl.DataSource == null){
                                ctrlApplicationsRecordControl.LoadData();
                }
                
                if(ctrlApplicationsRecordControl == null || ctrlApplicationsRecordControl.DataSource == null){
                        throw new System.Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
                }

                ((JobApplication.Business.BaseEducationRecord)(this.DataSource)).ApplicationID=((JobApplication.Business.BaseApplicationsRecord)(ctrlApplicationsRecordControl.DataSource)).ID0;

                
                // Validate and GetUIData are both empty in this class, so no user input is copied
                // into the record here; a subclass that overrides them runs after the parent link
                // is assigned.
                this.Validate();
                this.GetUIData();
                
        
                // The record is saved and the enclosing EducationTableControl is flagged only when
                // IsAnyValueChanged reports a change. An unchanged record causes no database
                // write.
                if (((BaseClasses.Data.BaseRecord)(this.DataSource)).IsAnyValueChanged){
                        ((BaseClasses.Data.BaseRecord)(this.DataSource)).Save();
                        ((JobApplication.UI.Controls.SelectApplications.EducationTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl"))).DataChanged = true;
                  ((JobApplication.UI.Controls.SelectApplications.EducationTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl"))).ResetData = true;
       
                }
        
                // These flags are set even when nothing was saved, so Control_PreRender reloads
                // and rebinds this row in either case.
                this.DataChanged = true;
                this.ResetData = true;
        }
        
        
        /// <summary>
        /// Calls one Get hook per displayed column in a fixed order. Every hook is empty here
        /// because the columns are shown in read-only Literal controls.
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
        public virtual void GetAttendedFrom()
        {
            
        }
        public virtual void GetAttendedTo()
        {
            
        }
        public virtual void GetCreditHoursCompleted()
        {
            
        }
        public virtual void GetGraduate()
        {
            
        }
        public virtual void GetMajor()
        {
            
        }
        public virtual void GetMinor()
        {
            
        }
        public virtual void GetSchoolLocation()
        {
            
        }
        public virtual void GetSchoolName()
        {
            
        }
        
        /// <summary>
        /// Returns null; this row builds no query filter of its own.
        /// </summary>
        public virtual BaseClasses.Data.WhereClause CreateWhereClause()
        {
              return null;
        }

             
        /// <summary>
        /// Each access runs a fresh recursive search for the child with ID "AttendedFrom" and casts
        /// it to Literal; nothing is cached. The other control properties below follow the same
        /// pattern with their own IDs and types.
        /// </summary>
        public System.Web.UI.WebControls.Literal AttendedFrom
        {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AttendedFrom")));
                }
        }
                
        public System.Web.UI.WebControls.Literal AttendedTo
        {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "AttendedTo")));
                }
        }
                
        public System.Web.UI.WebControls.Literal CreditHoursCompleted
        {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "CreditHoursCompleted")));
                }
        }
                
        public System.Web.UI.WebControls.CheckBox EducationRecordRowSelection
        {
                get {
                        return ((System.Web.UI.WebControls.CheckBox)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationRecordRowSelection")));
                }
        }
                
        /// <summary>
        /// Looked up by ID on every access. Control_Load uses it twice, once to add the confirm
        /// attribute and once to attach the Click handler.
        /// </summary>
        public System.Web.UI.WebControls.ImageButton EducationRowDeleteButton
        {
                get {
                        return ((System.Web.UI.WebControls.ImageButton)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "EducationRowDeleteButton")));
                }
        }
                
        public System.Web.UI.WebControls.Literal Graduate
        {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Graduate")));
                }
        }
                
        public System.Web.UI.WebControls.Literal Major
        {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Major")));
                }
        }
                
        public System.Web.UI.WebControls.Literal Minor
        {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "Minor")));
                }
        }
                
        public System.Web.UI.WebControls.Literal SchoolLocation
        {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SchoolLocation")));
                }
        }
                
        public System.Web.UI.WebControls.Literal SchoolName
        {
                get {
                        return ((System.Web.UI.WebControls.Literal)(BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "SchoolName")));
                }
        }
                

        /// <summary>
        /// Empty hook that SaveData calls before GetUIData; any exception thrown by an override
        /// would abort SaveData before the save.
        /// </summary>
        public virtual void Validate()
        {

                

    }
        
        /// <summary>
        /// A row still marked new has no stored key, so it returns without touching the database.
        /// Otherwise the XML key from DataBind is parsed back into a KeyValue, that record is
        /// deleted, and the enclosing EducationTableControl is flagged to reload and rebind.
        /// </summary>
        public virtual void Delete()
        {
                if (IsNewRecord)
                        return;

                BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
                JobApplication.Business.BaseEducationTable.DeleteRecord(pkValue);
                ((JobApplication.UI.Controls.SelectApplications.EducationTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl"))).DataChanged = true;
                ((JobApplication.UI.Controls.SelectApplications.EducationTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl"))).ResetData = true;
        }

        private int _TotalPages;
        public virtual int TotalPages
        {
                get {
                        return _TotalPages;
                }
                set {
                        _TotalPages = value;
                }
        }

        private int _PageIndex;
        public virtual int PageIndex
        {
                get {
                        return _PageIndex;
                }
                set {
                        _PageIndex = value;
                }
        }

        private bool _DisplayLastPage = true;
        public virtual bool DisplayLastPage
        {
                get {
                        return _DisplayLastPage;
                }
                set {
                        _DisplayLastPage = value;
                }
        }

        private BaseClasses.Data.KeyValue selectedParentKeyValue;
        public BaseClasses.Data.KeyValue SelectedParentKeyValue
        {
                get {
                        return selectedParentKeyValue;
                }
                set {
                        selectedParentKeyValue = value;
                }
        }

        

        /// <summary>
        /// Starts a transaction so that LoadData's read shares one scope that EndTransaction always
        /// closes. Reloading is skipped when ErrorOnPage is set, as the delete handler does on
        /// failure, so the row is not rebuilt after an error. Any exception is shown to the user as
        /// a script alert rather than propagated.
        /// </summary>
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
                try{
                        BaseClasses.Utils.DbUtils.StartTransaction();

                        this.RegisterPostback();

                        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                                this.LoadData();
                                this.DataBind();
                        }
                }

                catch(System.Exception ex){
                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }
                finally{
                        BaseClasses.Utils.DbUtils.EndTransaction();
                }
        }
        
        /// <summary>
        /// Runs after base.LoadViewState has filled ViewState. Missing or empty entries leave the
        /// field defaults in place, such as IsNewRecord = true. A stored "False" parses back to
        /// false, so a row bound to a created record stays deletable after a postback.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
                base.LoadViewState(savedState);

                string isNewRecord = (string)this.ViewState["IsNewRecord"];
                if(isNewRecord != null && isNewRecord.Length > 0)
                        this.IsNewRecord = bool.Parse(isNewRecord);

                string checkSum = (string)this.ViewState["CheckSum"];
                if(checkSum != null && checkSum.Length > 0)
                        this.CheckSum = checkSum;
        }

        /// <summary>
        /// The values are written before base.SaveViewState() runs so that they are included in the
        /// state it returns. bool.ToString() yields "True" or "False", which bool.Parse in
        /// LoadViewState accepts.
        /// </summary>
        protected override object SaveViewState()
        {
                this.ViewState["IsNewRecord"] = IsNewRecord.ToString();
                this.ViewState["CheckSum"] = this.CheckSum;

                return base.SaveViewState();
        }
        /// <summary>
        /// When IsPageRefresh is true the delete is skipped, but the transaction is still
        /// committed. A failure rolls back, sets ErrorOnPage so Control_PreRender does not rebind,
        /// and shows the exception message as an alert. EndTransaction runs in every case.
        /// </summary>
        public virtual void EducationRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
                try{        
                        BaseClasses.Utils.DbUtils.StartTransaction();
                        
                        if(!this.Page.IsPageRefresh){
                                this.Delete();
                        }
                        this.Page.CommitTransaction(sender);
                }catch(System.Exception ex){
                        this.Page.RollBackTransaction(sender);
                        this.Page.ErrorOnPage = true;
                        
                        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
                }finally{
                        BaseClasses.Utils.DbUtils.EndTransaction();
                }
        }
        /// <summary>
        /// Hands the URL to the page's expression evaluator, passing this row so its record can
        /// fill the placeholders.
        /// </summary>
        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
                return Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }

        /// <summary>
        /// Any exception from GetRecord is swallowed and leaves rec null. The call fails only when
        /// the URL contains "{", which marks a placeholder that needs a record; a URL without
        /// braces is evaluated with a null record.
        /// </summary>
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
                JobApplication.Business.EducationRecord rec = null;

                try{
                        rec = this.GetRecord();
                }catch(System.Exception){
                                }

                if(rec == null && url.IndexOf("{") >= 0){
                        throw new System.Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));      
                }

                return EvaluateExpressions(url, arg, rec, bEncrypt);
        }    

        /// <summary>
        /// Returns the already-bound DataSource when there is one. Otherwise it fetches the record
        /// by the view-state key, and returns null when no key is stored. This method never assigns
        /// DataSource.
        /// </summary>
        public virtual JobApplication.Business.EducationRecord GetRecord()
        {
                if (this.DataSource != null) {
                        return this.DataSource;
                }

                if (this.RecordUniqueId != null) {
                        return JobApplication.Business.BaseEducationTable.GetRecord(this.RecordUniqueId, true);
                }

                return null; 
        }
        /// <summary>
        /// Hides the base Page property with a cast, so hosting this control on a page that is not
        /// a BaseApplicationPage raises InvalidCastException on first access.
        /// </summary>
        public new BaseApplicationPage Page {
                get {
                        return ((BaseApplicationPage)(base.Page));
                }
        }
}




/// <summary>
/// Inherits all behaviour of BaseEducationTableControlRow unchanged and adds only a parameterless
/// constructor.
/// </summary>
public class EducationTableControlRow : BaseEducationTableControlRow
{
        

        public EducationTableControlRow()
        {
        }
}
}
