/*
 * Shows one education record as a read-only row of an applications table, with a per-row delete
 * button. LoadData fetches the record named by RecordUniqueId, which is kept in ViewState, or
 * creates an empty one, and DataBind copies each field into a Literal through the Set methods.
 * Control_PreRender reloads and rebinds inside a transaction when the page is refreshed or when
 * DataChanged or ResetData was raised, and SaveData and Delete raise those flags. Delete and
 * SaveData also flag the enclosing EducationTableControl so it reloads. IsNewRecord and CheckSum
 * are written to ViewState and restored on the next postback.
 */
#region "Using statements"    

using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using JobApplication.Business;
using JobApplication.Data;
#endregion

namespace JobApplication.UI.Controls.ShowApplications
{
/// <summary>
/// Row control for a single education record; the field Literals and the delete button are found by
/// ID inside this control's markup.
/// </summary>
public class BaseEducationTableControlRow : BaseApplicationRecordControl
{
        #region "Private Properties"

        /// <summary>
        /// Starts as an empty table rather than null, so code using PreviousUIData can add entries
        /// without a null check.
        /// </summary>
        private Hashtable _PreviousUIData = new Hashtable();

        /// <summary>
        /// True until DataBind sees a record that already exists in the database. Delete does
        /// nothing while it is true, and its value survives postbacks through ViewState.
        /// </summary>
        private bool _IsNewRecord = true;
        /// <summary>
        /// Set by SaveData. When true, Control_PreRender reloads and rebinds this row.
        /// </summary>
        private bool _DataChanged = false;
        /// <summary>
        /// Set together with DataChanged and also makes Control_PreRender reload this row.
        /// </summary>
        private bool _ResetData = false;

        // This is the "Business" component. We will dispatch work to it when we are asked to save or
        // read data from the database. It contains the "bulk" of the record, which is the data
        // that comes from the database table.
        private EducationRecord _DataSource;



        /// <summary>
        /// Round-trips through ViewState in SaveViewState and LoadViewState.
        /// </summary>
        private string _checkSum;

        /// <summary>
        /// Paging values are only stored here; nothing in this class reads them.
        /// </summary>
        private int _TotalPages;
        private int _PageIndex;
        private bool _DisplayLastPage;


        /// <summary>
        /// Backing field for SelectedParentKeyValue, which is null until a caller sets it.
        /// </summary>
        private BaseClasses.Data.KeyValue selectedParentKeyValue = null;
        #endregion

      
  #region "Event Handlers"

  /// <summary>
  /// Registers the page-cycle handlers. Load runs before postback events are raised, so the delete
  /// Click handler added in Control_Load is attached in time for the click on the same request.
  /// </summary>
  public BaseEducationTableControlRow()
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
    
      // The browser confirm returns false on Cancel, which stops the postback, so Delete runs only
      // after the user agrees.
      this.EducationRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
      this.EducationRowDeleteButton.Click += new ImageClickEventHandler(this.EducationRowDeleteButton_Click);
      
  }

#region Update,Reset,and Delete Methods

  /* Data access methods for BaseEducationTableControlRow */

  public virtual void LoadData()
  {
    // A null or empty ID gives a new, unsaved record, so DataBind then shows default values and
    // leaves IsNewRecord true.
    if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
    {
      this.DataSource = BaseEducationTable.GetRecord(this.RecordUniqueId, true);
    }
    else
    {
      this.DataSource = new EducationRecord();
    }
  }

  /// <summary>
  /// Fills every Literal from DataSource. With no DataSource it returns after base.DataBind,
  /// leaving the Literals and IsNewRecord as they were.
  /// </summary>
  public override void DataBind()
  {
    base.DataBind();
    if(DataSource==null)
      return;
    SetAttendedFrom();
    SetAttendedTo();
    SetCreditHoursCompleted();
    SetGraduate();
    SetMajor();
    SetMinor();
    SetSchoolLocation();
    SetSchoolName();
    // Reset first so that a row rebound to an unsaved record loses any earlier false value.
    this.IsNewRecord = true;

    if (this.DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      // Stores the key as XML so that LoadData can fetch the record again on later postbacks and
      // Delete can parse it back with KeyValue.XmlToKey.
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }


  /// <summary>
  /// A value that is present is formatted by the record and HTML-encoded. Otherwise the column
  /// default is formatted without encoding. A blank result becomes a non-breaking space so the cell
  /// is never empty.
  /// </summary>
  public virtual void SetAttendedFrom()
  {
    if(DataSource != null && DataSource.AttendedFromSpecified){
          string formattedValue = this.DataSource.Format(BaseEducationTable.AttendedFrom);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          this.AttendedFrom.Text = formattedValue;
      } else {
        // The default value comes from the column definition, not from the record, and is not
        // HTML-encoded.
        this.AttendedFrom.Text = BaseEducationTable.AttendedFrom.Format(BaseEducationTable.AttendedFrom.DefaultValue);
      }
      if(this.AttendedFrom.Text == null || this.AttendedFrom.Text.Trim().Length == 0)
              this.AttendedFrom.Text = "&nbsp;";
  }

  /// <summary>
  /// Same pattern as SetAttendedFrom for the AttendedTo column.
  /// </summary>
  public virtual void SetAttendedTo()
  {
    if(DataSource != null && DataSource.AttendedToSpecified){
          string formattedValue = this.DataSource.Format(BaseEducationTable.AttendedTo);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          this.AttendedTo.Text = formattedValue;
      } else {
        this.AttendedTo.Text = BaseEducationTable.AttendedTo.Format(BaseEducationTable.AttendedTo.DefaultValue);
      }
      if(this.AttendedTo.Text == null || this.AttendedTo.Text.Trim().Length == 0)
              this.AttendedTo.Text = "&nbsp;";
  }

  /// <summary>
  /// Same pattern for CreditHoursCompleted; the record's Format decides how the number is shown.
  /// </summary>
  public virtual void SetCreditHoursCompleted()
  {
    if(DataSource != null && DataSource.CreditHoursCompletedSpecified){
          string formattedValue = this.DataSource.Format(BaseEducationTable.CreditHoursCompleted);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          this.CreditHoursCompleted.Text = formattedValue;
      } else {
        this.CreditHoursCompleted.Text = BaseEducationTable.CreditHoursCompleted.Format(BaseEducationTable.CreditHoursCompleted.DefaultValue);
      }
      if(this.CreditHoursCompleted.Text == null || this.CreditHoursCompleted.Text.Trim().Length == 0)
              this.CreditHoursCompleted.Text = "&nbsp;";
  }

  /// <summary>
  /// Same pattern for Graduate. The text shown is whatever the record's Format returns for that
  /// column.
  /// </summary>
  public virtual void SetGraduate()
  {
    if(DataSource != null && DataSource.GraduateSpecified){
          string formattedValue = this.DataSource.Format(BaseEducationTable.Graduate);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          this.Graduate.Text = formattedValue;
      } else {
        this.Graduate.Text = BaseEducationTable.Graduate.Format(BaseEducationTable.Graduate.DefaultValue);
      }
      if(this.Graduate.Text == null || this.Graduate.Text.Trim().Length == 0)
              this.Graduate.Text = "&nbsp;";
  }

  /// <summary>
  /// Same pattern for Major.
  /// </summary>
  public virtual void SetMajor()
  {
    if(DataSource != null && DataSource.MajorSpecified){
          string formattedValue = this.DataSource.Format(BaseEducationTable.Major);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          this.Major.Text = formattedValue;
      } else {
        this.Major.Text = BaseEducationTable.Major.Format(BaseEducationTable.Major.DefaultValue);
      }
      if(this.Major.Text == null || this.Major.Text.Trim().Length == 0)
              this.Major.Text = "&nbsp;";
  }

  /// <summary>
  /// Same pattern for Minor.
  /// </summary>
  public virtual void SetMinor()
  {
    if(DataSource != null && DataSource.MinorSpecified){
          string formattedValue = this.DataSource.Format(BaseEducationTable.Minor);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
          this.Minor.Text = formattedValue;
      } else {
        this.Minor.Text = BaseEducationTable.Minor.Format(BaseEducationTable.Minor.DefaultValue);
      }
      if(this.Minor.Text == null || this.Minor.Text.Trim().Length == 0)
              this.Minor.Text = "&nbsp;";
  }

  /// <summary>
  /// Like the other Set methods, but long values are cut short and wrapped in a rollover link that
  /// loads the full value.
  /// </summary>
  public virtual void SetSchoolLocation()
  {
    if(DataSource != null && DataSource.SchoolLocationSpecified){
          string formattedValue = this.DataSource.Format(BaseEducationTable.SchoolLocation);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      
      // HtmlEncode can return null, so the truncation logic is skipped in that case and the null
      // falls through to the &nbsp; check below.
      if(formattedValue != null){
          // chr is the length at which a value counts as long, and chr2 is how many characters are
          // kept, capped at 100.
          int chr = 100;
          int chr2 = formattedValue.Length;
          if(chr2 > 100)
            chr2 = 100;

        // Values of 100 or more characters, counted after HTML encoding, show only their first 100
        // characters plus "..." inside a link. Hovering the link opens a popup 500 ms later that
        // fetches the full value by record ID. For example, a 150-character location shows 100
        // characters and "...". An "&" counts as five characters because it is already "&amp;".
        if (formattedValue.Length >= chr) { 
            // The record ID is URL-encoded, and then each backslash is replaced by four because
            // the ID sits in a JavaScript string that is itself inside another quoted string
            // passed to delayRolloverPopup. The popup asks PageMethods.GetRecordFieldValue for the
            // SchoolLocation column of this record.
            formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); " +
            "delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EducationTable, JobApplication.Business\\\",\\\"" + 
            System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"SchoolLocation\\\", \\\"SchoolLocation\\\", " +
             "\\\"School Location\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, chr2));
          if (chr2 == 100)
            formattedValue = formattedValue + "...</a>";
          else
            formattedValue = formattedValue + "</a>";
        } else if (chr2 == 100) {
            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, chr2));
            formattedValue = formattedValue + "...";
          }
          
        }
          // The Literal writes this text into the page as it is, so the link markup renders as
          // HTML while the field value itself was encoded above.
          this.SchoolLocation.Text = formattedValue;
      } else {
        this.SchoolLocation.Text = BaseEducationTable.SchoolLocation.Format(BaseEducationTable.SchoolLocation.DefaultValue);
      }
      if(this.SchoolLocation.Text == null || this.SchoolLocation.Text.Trim().Length == 0)
              this.SchoolLocation.Text = "&nbsp;";
  }

  /// <summary>
  /// Same truncation and rollover-link handling as SetSchoolLocation, but the popup fetches the
  /// SchoolName column and is titled School Name.
  /// </summary>
  public virtual void SetSchoolName()
  {
    if(DataSource != null && DataSource.SchoolNameSpecified){
          string formattedValue = this.DataSource.Format(BaseEducationTable.SchoolName);
      formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
      
      if(formattedValue != null){
          int chr = 100;
          int chr2 = formattedValue.Length;
          if(chr2 > 100)
            chr2 = 100;

        // The same 100-character threshold applies here; a name of 99 characters is shown whole,
        // with no link.
        if (formattedValue.Length >= chr) { 
            formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); " +
            "delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.EducationTable, JobApplication.Business\\\",\\\"" + 
            System.Web.HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"SchoolName\\\", \\\"SchoolName\\\", " +
             "\\\"School Name\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, chr2));
          if (chr2 == 100)
            formattedValue = formattedValue + "...</a>";
          else
            formattedValue = formattedValue + "</a>";
        } else if (chr2 == 100) {
            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, chr2));
            formattedValue = formattedValue + "...";
          }
          
        }
          this.SchoolName.Text = formattedValue;
      } else {
        this.SchoolName.Text = BaseEducationTable.SchoolName.Format(BaseEducationTable.SchoolName.DefaultValue);
      }
      if(this.SchoolName.Text == null || this.SchoolName.Text.Trim().Length == 0)
              this.SchoolName.Text = "&nbsp;";
  }


  

  /// <summary>
  /// Builds a fresh FormulaEvaluator for each call and falls back to this row's DataSource when
  /// none is passed. A null result gives an empty string. When format is given, the value goes
  /// through BaseFormulaUtils.Format; otherwise it is converted with ToString.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
  {
    FormulaEvaluator evaluator = new FormulaEvaluator();
    if (dataSourceForEvaluate == null)
      evaluator.DataSource = this.DataSource;
    else 
      evaluator.DataSource = dataSourceForEvaluate;
    evaluator.CallingControl = this;
    object value = evaluator.Evaluate(formula);
    if (value == null)
    {
      return "";
    }
    if (format != null)
    {
      return BaseFormulaUtils.Format(value, format);
    }
    return value.ToString();
  }

  /// <summary>
  /// Evaluates against this row's record with no format.
  /// </summary>
  public virtual string EvaluateFormula(string formula)
  {
    return this.EvaluateFormula(formula, this.DataSource, null);
  }

  /// <summary>
  /// Evaluates against the given record with no format; a null record falls back to DataSource.
  /// </summary>
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
  {
    return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
  }

  /// <summary>
  /// Empty hook that Control_PreRender calls on each request before any reload.
  /// </summary>
  public virtual void RegisterPostback()
  {
    
  }

  /// <summary>
  /// LoadData runs first, so DataSource is refetched from the database, or newly created, rather
  /// than taken from an earlier bind. The enclosing ApplicationsRecordControl is looked up anywhere
  /// on the page and loaded if needed, and without it an error from the resources is thrown. After
  /// that the row is linked to the application, validated, filled from the UI and saved only if a
  /// value changed.
  /// </summary>
  public virtual void SaveData()
  {
    LoadData();
    JobApplication.UI.Controls.ShowApplications.ApplicationsRecordControl parentControl = (JobApplication.UI.Controls.ShowApplications.ApplicationsRecordControl)Page.FindControlRecursively("ApplicationsRecordControl");

    if (parentControl != null && parentControl.DataSource == null)
        parentControl.LoadData();

    if (parentControl == null || parentControl.DataSource == null)
    {
      throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
    }
    
    // Links the education row to its application through the parent record's ID0; this has to
    // happen before the change check below.
    this.DataSource.ApplicationID = parentControl.DataSource.ID0;

    // Validate the data before saving
    Validate();

    GetUIData();

      // Save runs, and the parent table is flagged, only when something changed. The row's own
      // flags below are set either way, so this row is always reloaded at PreRender.
      if (this.DataSource.IsAnyValueChanged)
      {
        this.DataSource.Save();
        ((JobApplication.UI.Controls.ShowApplications.EducationTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl")).DataChanged = true;
        ((JobApplication.UI.Controls.ShowApplications.EducationTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl")).ResetData = true;
      }
      this.DataChanged = true;
      this.ResetData = true;
      
  }

  /// <summary>
  /// Calls every Get method in a fixed order. Each one is empty in this class, so nothing is read
  /// from the UI unless a subclass overrides them.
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
  /// Returns null here; the row adds no filter of its own.
  /// </summary>
  public virtual BaseClasses.Data.WhereClause CreateWhereClause()
  {
    return null;
  }

  
    /// <summary>
    /// Empty here. SaveData calls it before GetUIData, so an override sees the record before the UI
    /// values are copied in.
    /// </summary>
    public virtual void Validate()
    {
    }
  

    /// <summary>
    /// Rows that were never saved return at once. Otherwise the record is deleted by its key and
    /// the parent table is flagged to reload.
    /// </summary>
    public virtual void Delete()
    {
      if (this.IsNewRecord)
      {
        return;
      }

      // Parses the XML key that DataBind stored in RecordUniqueId.
      BaseClasses.Data.KeyValue pkValue = BaseClasses.Data.KeyValue.XmlToKey(this.RecordUniqueId);
      BaseEducationTable.DeleteRecord(pkValue);
      
      ((JobApplication.UI.Controls.ShowApplications.EducationTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl")).DataChanged = true;
      ((JobApplication.UI.Controls.ShowApplications.EducationTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "EducationTableControl")).ResetData = true;
    }

  /// <summary>
  /// Runs the hook and any reload inside one transaction that is always ended in finally. The
  /// reload is skipped when ErrorOnPage is set, so a failed action is not replaced by fresh data.
  /// Errors are shown to the user as a script alert instead of being rethrown.
  /// </summary>
  protected virtual void Control_PreRender(object sender, System.EventArgs e)
  {
    
    try
    {
      DbUtils.StartTransaction();

      RegisterPostback();

            if(! this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
              
              LoadData();
              DataBind();
            }
          
    }
    catch(Exception ex)
    {
      BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
      DbUtils.EndTransaction();
    }
  }
        /// <summary>
        /// Reads back what SaveViewState wrote. An entry that is missing or empty leaves the field
        /// at its current value. IsNewRecord was stored with ToString, so Boolean.Parse receives
        /// "True" or "False".
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }

            string shouldBeType;
            shouldBeType = (string)ViewState["CheckSum"];       
            if(shouldBeType != null && shouldBeType.Length > 0) 
                this.CheckSum = shouldBeType;
        }

        /// <summary>
        /// The values are put into ViewState before base.SaveViewState serializes it; written after
        /// that call, they would be lost.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        /// <summary>
        /// Skips the delete on a page refresh, so a repeated post does not delete again, but still
        /// commits. On failure it rolls back and sets ErrorOnPage, which also stops
        /// Control_PreRender from rebinding.
        /// </summary>
        public virtual void EducationRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
        {
            try
            {
                DbUtils.StartTransaction();

                // Postback is caused due to page refresh. Do not perform the operation.
                if (!this.Page.IsPageRefresh)
                {
                      Delete();
                }

                this.Page.CommitTransaction(sender);
            }
            catch(Exception ex)
            {
                this.Page.RollBackTransaction(sender);
                this.Page.ErrorOnPage = true;

                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }
#endregion

#endregion

    
  public virtual Hashtable PreviousUIData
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

  /// <summary>
  /// Kept in ViewState so the record key survives postbacks. It is null until DataBind sees a saved
  /// record or a caller sets it.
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

  /// <summary>
  /// Not kept in ViewState, so it is null at the start of each request until LoadData or a caller
  /// sets it.
  /// </summary>
  public EducationRecord DataSource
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
      return this._checkSum;
    }
    set
    {
      _checkSum = value;
    }
  }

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

  public BaseClasses.Data.KeyValue SelectedParentKeyValue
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

  /// <summary>
  /// Each of these control properties searches the control tree again on every access and returns
  /// the control found under that ID, cast to its type.
  /// </summary>
  public System.Web.UI.WebControls.Literal AttendedFrom {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AttendedFrom");
    }
  }

  public System.Web.UI.WebControls.Literal AttendedTo {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AttendedTo");
    }
  }

  public System.Web.UI.WebControls.Literal CreditHoursCompleted {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "CreditHoursCompleted");
    }
  }

  /// <summary>
  /// Same recursive lookup, for the row's selection checkbox.
  /// </summary>
  public System.Web.UI.WebControls.CheckBox EducationRecordRowSelection {
    get {
      return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "EducationRecordRowSelection");
    }
  }

  public System.Web.UI.WebControls.ImageButton EducationRowDeleteButton {
    get {
      return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "EducationRowDeleteButton");
    }
  }

  public System.Web.UI.WebControls.Literal Graduate {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Graduate");
    }
  }

  public System.Web.UI.WebControls.Literal Major {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Major");
    }
  }

  public System.Web.UI.WebControls.Literal Minor {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Minor");
    }
  }

  public System.Web.UI.WebControls.Literal SchoolLocation {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "SchoolLocation");
    }
  }

  public System.Web.UI.WebControls.Literal SchoolName {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "SchoolName");
    }
  }


  
  /// <summary>
  /// Lets the page expand the URL, with this row passed in as the source of record values.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  /// <summary>
  /// A failure in GetRecord is swallowed and treated as no record. A URL containing "{" needs
  /// record values, so that case throws; any other URL is passed on, even with a null record.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    EducationRecord rec = null;

    try 
    {
      rec = this.GetRecord();
    }
    catch(Exception)
    {
    }

    if(rec == null && ((url.IndexOf("{") >= 0))) 
          throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));

    return this.EvaluateExpressions(url, arg, (BaseClasses.IRecord)rec, bEncrypt);
  }

  /// <summary>
  /// Prefers the record already in memory and only fetches by RecordUniqueId when there is none.
  /// Returns null when neither exists, for example on a row that was never bound.
  /// </summary>
  public virtual EducationRecord GetRecord()
  {
    if (this.DataSource != null)
      return this.DataSource;
    if (this.RecordUniqueId != null)
      return BaseEducationTable.GetRecord(this.RecordUniqueId, true);
    return null;
  }


  /// <summary>
  /// Hides Control.Page with the application page type, so the cast fails if the row is placed on
  /// any other kind of page.
  /// </summary>
  new public BaseApplicationPage Page
  {
    get
    {
      return (BaseApplicationPage)base.Page;
    }
  }
}
  
/// <summary>
/// Adds nothing of its own; all behavior comes from BaseEducationTableControlRow, and overrides can
/// be placed here.
/// </summary>
public class EducationTableControlRow : BaseEducationTableControlRow
{
  public EducationTableControlRow()
  {
  }
}
  
}
