#region "Imports"

using System;
using System.Web.UI;
using System.Data.SqlClient;
using System.Collections;
using WebControls = System.Web.UI.WebControls;
using JobApplication.UI;
using JobApplication.Data;
using JobApplication.Business;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses;

#endregion

namespace JobApplication.UI.Controls.ShowPositionsTable
{
  public class BasePositionsTableControlRow : BaseApplicationRecordControl
  {

		#region "Member variables"

    private bool _DataChanged = false;
    private bool _ResetData = false;
    private JobApplication.Business.PositionsRecord _DataSource = null;
    private string _checkSum;
    private int _TotalPages;
    private int _PageIndex;
    private bool _DisplayLastPage;
    private BaseClasses.Data.KeyValue selectedParentKeyValue;
    private Hashtable _PreviousUIData = new Hashtable();
    private bool _IsNewRecord = true;
    #endregion
		#region Event Handlers

    public BasePositionsTableControlRow()
    {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }


    /// <summary>
    /// This event method initializes the Record Control
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// This event method performs the tasks associated with
    /// the initialization of a web page.
    /// </summary>
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
      Page.LoadFocusScripts(this);

      // Clicking Cancel in the confirm dialog makes the handler return false, which stops the
      // postback, so the delete handler only runs after the user confirms.
      this.PositionsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");

      this.PositionsRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(PositionsRowDeleteButton_Click);
    }

    /// <summary>
    /// This method will populate this control with the specified db record.
    /// </summary>
    public virtual void LoadData()
    {
      // A null or empty key means the row has no stored record, so a blank record is used.
      if ((RecordUniqueId != null) && (RecordUniqueId.Length > 0))
      {
        DataSource = JobApplication.Business.PositionsTable.GetRecord(RecordUniqueId, true);
      }
      else
      {
        DataSource = new JobApplication.Business.PositionsRecord();
      }
    }

    /// <summary>
    /// This method is called by the DataBind() implicitly when
    /// when the containing page's DataBind() method is called.
    /// </summary>
    public override void DataBind()
    {
      base.DataBind();
      // DataSource is null when no record matched the key; the title is then left as it is.
      if (DataSource == null)
      {
        // If no record was found with the key, exit
        return;
      }

      SetTitle();
      
      // Only a record that already exists in the database clears IsNewRecord, and its key is
      // written back to RecordUniqueId so Delete and later postbacks can find it.
      IsNewRecord = true;
      if (DataSource.IsCreated)
      {
        IsNewRecord = false;
        RecordUniqueId = DataSource.GetID().ToXmlString();
      }
    }

    #region "SetTitle Function"

    /// <summary>
    /// This function gets the 'Title' field value for the current record and sets it in the appropriate control
    /// </summary>
    public virtual void SetTitle()
    {
      if ((DataSource != null) && (DataSource.TitleSpecified))
      {
        string formattedValue = DataSource.Format( BasePositionsTable.Title );
        // The Literal writes its text as raw HTML, so the field value is encoded first.
        formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
        this.Title.Text = formattedValue;
      }
      else
      {
        this.Title.Text = BasePositionsTable.Title.Format(BasePositionsTable.Title.DefaultValue);
      }
      // An empty cell gets a non-breaking space so the table cell still renders.
      if ((this.Title.Text == null) || (this.Title.Text.Trim().Length == 0)) {this.Title.Text = "&nbsp;";}
    }
    #endregion

    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      FormulaEvaluator myFormulaEvaluator = new FormulaEvaluator();
      // A null record falls back to this row's own DataSource.
      if (dataSourceForEvaluate == null)
      {
        myFormulaEvaluator.DataSource = (PositionsRecord)DataSource;
      }
      else
      {
        myFormulaEvaluator.DataSource = dataSourceForEvaluate;
      }
      myFormulaEvaluator.CallingControl = this;
      object returnValue = myFormulaEvaluator.Evaluate(formula);
      // A formula that yields null becomes an empty string, not "null" text.
      if (returnValue == null) { return ""; }
      if (format != null)
      {
        return BaseFormulaUtils.Format(returnValue, format);
      }
      return returnValue.ToString();
    }

    public virtual string EvaluateFormula(string formula)
    {
      return EvaluateFormula(formula, DataSource, null);
    }
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

    public virtual void RegisterPostback()
    {
    }
    /// <summary>
    /// This method will save the current row record into the database.
    /// </summary>
    public virtual void SaveData()
    {
      // The record is reloaded from its stored key first, because DataSource is held in a field
      // and does not survive a postback.
      LoadData();
      
      Validate();

      GetUIData();
      // Save runs only when a field value changed; the parent table is flagged so it rebinds after
      // the save.
      if (DataSource.IsAnyValueChanged)
      {
        DataSource.Save();
        ((JobApplication.UI.Controls.ShowPositionsTable.PositionsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).DataChanged = true;
        ((JobApplication.UI.Controls.ShowPositionsTable.PositionsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).ResetData = true;
      }
      // The row is flagged even when nothing was saved, so PreRender reloads it.
      DataChanged = true;
      ResetData = true;
    }
    /// <summary>
    /// This method will get the data for this row from Rows collection.
    /// </summary>
    public virtual void GetUIData()
    {
      GetTitle();
    }

    public virtual void GetTitle()
    {
    }

    #region "CreateWhereClause Function"

    public virtual BaseClasses.Data.WhereClause CreateWhereClause()
    {
      return null;
    }
    #endregion

    /// <summary>
    /// This function checks for the validity of the data in each field of the row
    /// </summary>
    public virtual void Validate()
    {
    }

    /// <summary>
    /// This function deletes the current record from the database
    /// </summary>
    public virtual void Delete()
    {
      // A row that was never saved has no key, so there is nothing to delete.
      if (IsNewRecord)
      {
        return;
      }
      // The key travels in view state as XML and is turned back into a KeyValue here.
      KeyValue pkValue = KeyValue.XmlToKey(RecordUniqueId);
      JobApplication.Business.PositionsTable.DeleteRecord(pkValue);
      ((JobApplication.UI.Controls.ShowPositionsTable.PositionsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).DataChanged = true;
      ((JobApplication.UI.Controls.ShowPositionsTable.PositionsTableControl)BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "PositionsTableControl")).ResetData = true;
    }
    /// <summary>
    /// This event method performs the tasks associated with
    /// prior to the rendering of a web page.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      try
      {
        DbUtils.StartTransaction();
        

        RegisterPostback();
        // Rebinds only when there is no error and the page was refreshed or data was flagged as
        // changed; otherwise the row keeps the values already rendered.
        if (!Page.ErrorOnPage && (Page.IsPageRefresh || DataChanged || ResetData))
        {
          LoadData();
          DataBind();
        }
      }
      catch (Exception ex)
      {
        // Errors are reported as an alert and not rethrown, so rendering continues.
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
      // IsNewRecord is stored as "True" or "False"; a missing or empty entry keeps the default of
      // true.
      string orderByStr = (string)ViewState["IsNewRecord"];
      if (((orderByStr != null) && (orderByStr.Length > 0)))
      {
        this.IsNewRecord = Boolean.Parse(orderByStr);
      }

      string tempStr;

      tempStr = (string)ViewState["CheckSum"];
      if ((tempStr != null) && (tempStr.Length > 0))
        this.CheckSum = tempStr;

    }

    /// <summary>
    /// This function retrieves the object state just before the HTML is rendered.
    /// </summary>
    protected override object SaveViewState()
    {
      // These values are written before base.SaveViewState so they are included in the saved
      // state.
      ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
      ViewState["CheckSum"] = this.CheckSum;
      return (base.SaveViewState());
    }

    /// <summary>
    /// Event handler for the delete image button.
    /// </summary>
    public virtual void PositionsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        
        // On a page refresh the delete is skipped, so resubmitting the same post does not delete
        // again; the transaction is still committed.
        if (!Page.IsPageRefresh)
        {
          
          Delete();
        }
        Page.CommitTransaction(sender); 
      }
      catch (Exception ex)
      {
        // Any failure undoes the delete and sets ErrorOnPage, which makes PreRender skip rebinding
        // the row; the message is shown as a browser alert instead of being rethrown.
        Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        // Runs on success and on failure, so every StartTransaction is matched by an
        // EndTransaction.
        DbUtils.EndTransaction();
      }
    }

		#endregion
    #region "Properties"

    public virtual Hashtable PreviousUIData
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

    /// <summary>
    /// Kept in view state so the key survives postbacks, unlike DataSource.
    /// </summary>
    public string RecordUniqueId
    {
      get
      {
        return (string)ViewState["BasePositionsTableControlRow_Rec"];
      }
      set
      {
        ViewState["BasePositionsTableControlRow_Rec"] = value;
      }
    }

    public JobApplication.Business.PositionsRecord DataSource
    {
      get
      {
        return (JobApplication.Business.PositionsRecord)_DataSource;
      }
      set
      {
        _DataSource = value;
      }
    }
    // To preserve the state of the row.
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
    /// Each access searches the child controls again; the result is null if no control has that ID.
    /// </summary>
    public WebControls.CheckBox PositionsRecordRowSelection
    {
      get
      {
        return ((WebControls.CheckBox)(MiscUtils.FindControlRecursively(this, "PositionsRecordRowSelection")));
      }
    }
    public WebControls.ImageButton PositionsRowDeleteButton
    {
      get
      {
        return ((WebControls.ImageButton)(MiscUtils.FindControlRecursively(this, "PositionsRowDeleteButton")));
      }
    }
    public WebControls.Literal Title
    {
      get
      {
        return ((WebControls.Literal)(MiscUtils.FindControlRecursively(this, "Title")));
      }
    }
    #endregion

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      PositionsRecord rec = null;
      // A lookup failure is ignored here; it only matters when the URL contains "{" placeholders
      // that need record data.
      try
      {
        rec = GetRecord();
      }
      catch (Exception) { }

      if ((rec == null) && (url.IndexOf("{") >= 0))
      {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
      }

      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Order: the loaded record, then a fetch by key, and an exception when neither is available.
    /// </summary>
    public virtual PositionsRecord GetRecord()
    {
      if (DataSource != null )
      {
        return DataSource;
      }
      
      if (RecordUniqueId != null)
      {
        return PositionsTable.GetRecord(RecordUniqueId, true);
      }
      
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
    }
      /// <summary>
      /// Assumes the row is hosted on a BaseApplicationPage; any other page causes an invalid cast.
      /// </summary>
      public new BaseApplicationPage Page
  {
    get
    {
      return ((BaseApplicationPage)base.Page);
    }
  }


  }

  #region "Section 2"

  #region "Class PositionsTableControlRow"

  /// <summary>
  /// Class JobApplication.UI.Controls.ShowPositionsTable.PositionsTableControlRow.
  /// One instance of this class will be created per row of
  /// the database table Positions.
  /// </summary>
  /// <remarks>
  /// This class encapsulates all the functionality and routines
  /// required to interact with one row of database table Positions.
  /// Note that this class has no visual elements,
  /// but is instantiated for each row.
  /// </remarks>
  public class PositionsTableControlRow : BasePositionsTableControlRow
  {
  }
  #endregion
#endregion
}
