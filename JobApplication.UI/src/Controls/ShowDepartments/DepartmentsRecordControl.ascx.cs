using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;

namespace JobApplication.UI.Controls.ShowDepartments
{
#region "Class BaseDepartmentsRecordControl"

  /// <summary>
  /// Record control for one department. It loads the record by key, shows its name, and binds and
  /// saves the related job openings table.
  /// </summary>
  public class BaseDepartmentsRecordControl : BaseApplicationRecordControl
  {
        public BaseDepartmentsRecordControl()
        {
      // Handlers are wired in the constructor so they are attached before the page raises Init.
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }
 
#region "Event Handlers"

    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
    }

    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
    // The click handler is attached on every Load because event wiring is not kept across
    // postbacks.
    this.DepartmentsDialogEditButton.Click += new ImageClickEventHandler(this.DepartmentsDialogEditButton_Click);
    }

    /// <summary>
    /// A stored RecordUniqueId takes precedence. The Departments URL parameter is queried only when
    /// that key is empty.
    /// </summary>
    public virtual void LoadData()
    {
      if( this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
      // if the RecordUniqueId is specified in the querystring, use it to load the record.  In other words, if we are in Edit mode, use the specified RecordUniqueId to load the record from the database. 
      // Load the record based on the record id specified in the URL
      {
        this.DataSource = DepartmentsTable.GetRecord(this.RecordUniqueId, true);
        return;
      }

      // create the where clause on which to query the database in order to retrieve the record.
      WhereClause wc = this.CreateWhereClause();

      // show the record panel unless there turns out to be nothing to display
      Panel recPanel = (Panel)(MiscUtils.FindControlRecursively(this, "DepartmentsRecordControlPanel"));
      if (recPanel != null) {
        recPanel.Visible = true;
      }

      // since no records were found, process the case when there is no data to load
      if (wc == null || wc.RunQuery == false) {
        // create new record
        this.DataSource = new DepartmentsRecord();
        if (recPanel != null) {
          recPanel.Visible = false;
        }
        return;
      }

      // Retrieve the records and set the table DataSource		
      DepartmentsRecord[] recList = DepartmentsTable.GetRecords(wc, null, 0, 2);
      // With no match, the panel is hidden and DataSource is left unchanged, so DataBind may
      // return early.
      if (recList.Length == 0) {
        wc.RunQuery = false;
        if (recPanel != null) {
          recPanel.Visible = false;
        }
        return;
      }
      // create an instance of the DataSource
      this.DataSource = DepartmentsTable.GetRecord(recList[0].GetID().ToXmlString(), true);
    }

    /// <summary>
    /// Binding needs DataSource. With none, it stops after the base bind, and the job openings
    /// table is not bound either.
    /// </summary>
    public override void DataBind()
    {
      base.DataBind();
      if (this.DataSource == null)
        return;
      
      // Set Header Text
      this.SetName();
      this.SetNameLabel();
      // IsNewRecord is true by default.  We set it to false when we find a record to populate the table.
      this.IsNewRecord = true;
      if (this.DataSource.IsCreated) {
        this.IsNewRecord = false;
        // Keeping the key here means later LoadData calls on postback use it instead of the URL.
        this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
      }

      // databind the JobOpeningsTableControl with related data.
      bool foundTable = false;
      // Looked up from the whole page, not this control. The page must contain a control with this
      // ID for the calls below.
      JobOpeningsTableControl JobOpeningsTableControl = (JobOpeningsTableControl)(MiscUtils.FindControlRecursively(this.Page, "JobOpeningsTableControl"));

      // Check the postback flag to determine if the table is being redirected
      if (foundTable || this.Page.IsPageRefresh)
      {
        JobOpeningsTableControl.ResetControl();
      }
      // LoadData must run before DataBind so the table binds freshly loaded rows.
      JobOpeningsTableControl.LoadData();
      JobOpeningsTableControl.DataBind();

    }

    // To customize, override this method in DepartmentsRecordControl.ascx.cs
    public virtual void SetName()
    {
      if (this.DataSource != null && this.DataSource.NameSpecified) {
        string nameValue = this.DataSource.Format(DepartmentsTable.Name);
        // Encoded because a Literal writes its text into the page as is.
        nameValue = HttpUtility.HtmlEncode(nameValue);
        Name.Text = nameValue;
      } else {
        Name.Text = DepartmentsTable.Name.Format(DepartmentsTable.Name.DefaultValue);
      }
      // An empty value is written as &nbsp; so the Literal still renders content.
      if (Name.Text == null || Name.Text.Trim().Length == 0)
        Name.Text = "&nbsp;";
    }

    // To customize, override this method in DepartmentsRecordControl.ascx.cs
    public virtual void SetNameLabel()
    {
    }

    /// <summary>
    /// Falls back to this control's DataSource when none is given. A null result becomes an empty
    /// string, and a non-null format goes through BaseFormulaUtils.Format.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      FormulaEvaluator fe = new FormulaEvaluator();
      // parse the expression specified in the formula
      if (dataSourceForEvaluate == null)
        fe.DataSource = this.DataSource;
      else
        fe.DataSource = dataSourceForEvaluate;
      fe.CallingControl = this;
      object o = fe.Evaluate(formula);
      if (o == null)
        return "";
      else if (format != null)
        return BaseFormulaUtils.Format(o, format);
      else 
        return o.ToString();
    }

    public virtual string EvaluateFormula(string formula)
    {
      return EvaluateFormula(formula, this.DataSource, null);
    }

    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

    public virtual void ResetControl()
    {
    }

    public virtual void RegisterPostback()
    {
    }
    
    /// <summary>
    /// Reloads first so that GetUIData writes onto a freshly loaded record.
    /// </summary>
    public virtual void SaveData()
    {
      // Since we may be saving the record based on information in the query string, we would need to load the record.
      this.LoadData();

      // the record panel is hidden when there is no record to save
      Panel recPanel = (Panel)(MiscUtils.FindControlRecursively(this, "DepartmentsRecordControlPanel"));
      // A hidden panel means no record was found. Then neither the department nor the job openings
      // table is saved.
      if ((recPanel != null && !recPanel.Visible) || this.DataSource == null)
        return;
      
      // Validate the data before saving
      this.Validate();
      this.GetUIData();
      
      // Only a changed record is written, but the flags below are set either way.
      if (this.DataSource.IsAnyValueChanged)
        this.DataSource.Save();

      // Indicate that data has been changed by saves, so controls that retrieve data can do it again, as needed
      this.DataChanged = true;
      this.ResetData = true;  // Ignore those cached and view state stored values on the subsequent read
      
      // databind the JobOpeningsTableControl with related data.
      JobOpeningsTableControl JobOpeningsTableControl = (JobOpeningsTableControl)(MiscUtils.FindControlRecursively(this.Page, "JobOpeningsTableControl"));
      // The related table is saved after the department record, in the same call.
      JobOpeningsTableControl.SaveData();

    }
    
    public virtual void GetUIData()
    {
      this.GetName();
    }

    public virtual void GetName()
    {
    }

    // to customize, create a ctor in a partial class of DepartmentsTable and call this ctor using this syntax:
    // WhereClause wc = new DepartmentsTable().CreateWhereClause();

    // Create the where clause for a query on this table.  This WhereClause can be used in an application-wide query or to run a query that returns just one record.
    public virtual WhereClause CreateWhereClause()
    {
        // Clears any filter left on the shared table instance before the clause is built.
        DepartmentsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        // The record to show is passed in the Departments parameter of the URL.
        string configValue = this.Page.Request.QueryString["Departments"];
		// A missing or empty Departments parameter throws with the localized UrlParamMissing
		// message.
		if (configValue == null || configValue.Length == 0)
				throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "JobApplication").Replace("{URL}", "Departments"));

		// save the value in the session to be used subsequently
        HttpContext.Current.Session["QueryString in ShowDepartments"] = configValue;

        // Accepts either an XML key or a raw ID value; both compare on ID0.
        if (KeyValue.IsXmlKey(configValue))
        {
            KeyValue pkValue = KeyValue.XmlToKey(configValue);
            wc.iAND(DepartmentsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(DepartmentsTable.ID0).ToString());
        }
        else
        {
            
            wc.iAND(DepartmentsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, configValue);
            
        }
        return wc;
    }

    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      // to customize, create a ctor in a partial class of DepartmentsTable and call this ctor using this syntax:
      // WhereClause wc = new DepartmentsTable().CreateWhereClause(searchText, fromSearchControl);
      
        DepartmentsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();

        string appRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];

      return wc;
   }

    /// <summary>
    /// Cuts resultItem to about columnLength characters around the match of prefixText, marks cut
    /// ends with "...", and adds the result to resultList. Returns true only when a new entry was
    /// added.
    /// </summary>
    public virtual bool FormatSuggestions(String prefixText, String resultItem,
      int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators,
      ArrayList resultList)
    {
      String tmpResultItem = null;

      // Case-insensitive by upper-casing both strings with the current culture; -1 when not found.
      int firstFound = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
      int lastFound = -1;
      bool MatchFound = false;
      bool DuplicateFound = false;

      // Mode names are compared lower-cased, so configured values may use any case.
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
      {
        if (firstFound != 0)
        {
          // AutoTypeAheadWordSeparators becomes part of the pattern, so it must be valid regex
          // text, such as a character class.
          Regex regex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (regex.IsMatch(resultItem))
          {
            firstFound = regex.Match(resultItem).Index;
            MatchFound = true;
          }
          if (firstFound >= 0 && resultItem[firstFound].ToString() != " " )
          {
            // The leading \S* moves the start back to the beginning of the run of non-space
            // characters before the separator.
            Regex regex2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (regex2.IsMatch(resultItem))
            {
              firstFound = regex2.Match(resultItem).Index;
              MatchFound = true;
            }
          }
        }
      }

      // An item is shown only if it matches at its start, at a word, or anywhere in
      // anywhereinstring mode.
      if (firstFound == 0 || MatchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          Regex regex = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
          {
            if (regex.IsMatch(resultItem))
            {
              firstFound = regex.Match(resultItem).Index;
              MatchFound = true;
            }
          }

          // Example: with columnLength 20 and a match at 30 in a 100-character item, 70 characters
          // remain. The result is "..." plus 14 characters plus "...", 20 in all.
          if (resultItem.Length - firstFound <= columnLength)
          {
            if (firstFound == 0)
              tmpResultItem = resultItem;
            else
              tmpResultItem = "..." + resultItem.Substring(firstFound, resultItem.Length - firstFound);
          }
          else if (firstFound == 0)
            tmpResultItem = resultItem.Substring(firstFound, columnLength - 3) + "...";
          else
            tmpResultItem = "..." + resultItem.Substring(firstFound, columnLength - 6) + "...";
        }

        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          // The window is centred on the match. For example, columnLength 20 gives offset 10.
          int offset = columnLength / 2;
          if (resultItem.Length <= columnLength)
            tmpResultItem = resultItem;
          else if (firstFound + prefixText.Length == columnLength)
            tmpResultItem = resultItem.Substring(0, columnLength) + "...";
          else if (resultItem.Length - firstFound < offset)
            tmpResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          else if (firstFound <= offset)
            tmpResultItem = resultItem.Substring(0, columnLength) + "...";
          else
            tmpResultItem = "..." + resultItem.Substring(firstFound - offset, columnLength) + "...";
        }

        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          // Extends the cut to the next whitespace after the match, or to the end of the item.
          Regex regex = new Regex(@"\s", RegexOptions.IgnoreCase);
          int matchEnd = resultItem.IndexOf(prefixText, Math.Max(firstFound, 0), StringComparison.CurrentCultureIgnoreCase);
          matchEnd = (matchEnd < 0) ? firstFound + 1 : matchEnd + prefixText.Length;
          if (regex.IsMatch(resultItem, matchEnd))
            firstFound = regex.Match(resultItem, matchEnd).Index;
          else
            firstFound = resultItem.Length;
          if (firstFound > resultItem.Length)
            firstFound = resultItem.Length;
          if (firstFound <= columnLength)
          {
            if (firstFound == resultItem.Length)
              tmpResultItem = resultItem.Substring(0, firstFound);
            else
              tmpResultItem = resultItem.Substring(0, firstFound) + "...";
          }
          else if (firstFound == resultItem.Length)
            tmpResultItem = "..." + resultItem.Substring(firstFound - (columnLength - 3), columnLength - 3);
          else
            tmpResultItem = "..." + resultItem.Substring(firstFound - (columnLength - 6), columnLength - 6) + "...";
        }

        // The shown text is then cut at the first line break after the match and at the last one
        // before it, so only the matched line remains.
        int searchTextLoc = tmpResultItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
        Regex regex1 = new Regex(@"(" + Environment.NewLine + "|\n)", RegexOptions.IgnoreCase);
        lastFound = -1;
        if (regex1.IsMatch(tmpResultItem, searchTextLoc))
          lastFound = regex1.Match(tmpResultItem, searchTextLoc).Index;
        if (lastFound > -1)
        {
          if (tmpResultItem.EndsWith("..."))
            tmpResultItem = tmpResultItem.Substring(0, lastFound) + "...";
          else
            tmpResultItem = tmpResultItem.Substring(0, lastFound);
        }

        // RightToLeft searches back from searchTextLoc for the line start.
        Regex regex2 = new Regex(@"(" + Environment.NewLine + "|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        firstFound = -1;
        if (regex2.IsMatch(tmpResultItem, searchTextLoc))
          firstFound = regex2.Match(tmpResultItem, searchTextLoc).Index;
        if (firstFound > -1)
        {
          if (tmpResultItem.StartsWith("..."))
            tmpResultItem = "..." + tmpResultItem.Substring(firstFound + regex2.Match(tmpResultItem, searchTextLoc).Length);
          else
            tmpResultItem = tmpResultItem.Substring(firstFound + regex2.Match(tmpResultItem, searchTextLoc).Length);
        }

        // Entries already in resultList are not added again, and the return value stays false.
        if (tmpResultItem != null &&
            !resultList.Contains(tmpResultItem))
        {
          resultList.Add(tmpResultItem);
          DuplicateFound = true;
        }
      }
      
      return DuplicateFound;
    }

    public virtual void Validate()
    {
      // to customize, please override this method in DepartmentsRecordControl.ascx.cs
    }

    /// <summary>
    /// A new record has no stored key, so nothing is deleted.
    /// </summary>
    public virtual void Delete()
    {
      // Delete the current record
      if (this.IsNewRecord) {
           return;
      }

      // RecordUniqueId must hold a key in the form ToXmlString produces.
      KeyValue pkValue = KeyValue.XmlToKey(this.RecordUniqueId);
		  DepartmentsTable.DeleteRecord(pkValue);

    }
    
    /// <summary>
    /// Rebinds only after a refresh, a save or a reset, and never when an error is already on the
    /// page. Exceptions become a script alert, and the transaction always ends.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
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
      catch(Exception ex)
      {
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }


#endregion
  
#region "Helper Properties"
    /// <summary>
    /// IsNewRecord and CheckSum are restored from view state. An empty stored value keeps the field
    /// default.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
	  		base.LoadViewState(savedState);
	  		string IsNewRecord = (string)ViewState["IsNewRecord"];
        if (IsNewRecord != null && IsNewRecord.Length > 0)
          this.IsNewRecord = Boolean.Parse(IsNewRecord);
	  		string sCheckSum = (string)ViewState["CheckSum"];
        if (sCheckSum != null && sCheckSum.Length > 0)
          this.CheckSum = sCheckSum;
    }
   
	  // To customize, override this method in DepartmentsRecordControl.ascx.cs
  	protected override object SaveViewState()
    {
	        // Written before base.SaveViewState so they are included in the state it returns.
	        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
	        ViewState["CheckSum"] = this.CheckSum;

	  		return base.SaveViewState();
    }

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
      return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    /// <summary>
    /// Lookup errors are swallowed. They only matter when the url contains a "{" expression that
    /// needs record data.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
      DepartmentsRecord rec = null;
      
      try
      {
        rec = this.GetRecord();
      }
      catch (Exception)
      {
      }
      if (rec == null && url.IndexOf("{") >= 0)
        throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
      return this.EvaluateExpressions(url, arg, rec, bEncrypt);

    }

    /// <summary>
    /// Prefers the bound record, then a reload by key. With neither, it throws.
    /// </summary>
    public virtual DepartmentsRecord GetRecord()
    {
      if (this.DataSource != null)
        return this.DataSource;
      if (this.RecordUniqueId != null)
      { 
        return DepartmentsTable.GetRecord(this.RecordUniqueId, true); 
      }
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
    }

#endregion
    
#region "Helper Functions"
    
    public virtual System.Collections.Hashtable PreviousUIData
    {
      get {
		      return _PreviousUIData;
      }
      set {
        _PreviousUIData = value;
      }
    }
    
    private System.Collections.Hashtable _PreviousUIData = new Hashtable();

    public virtual bool IsNewRecord
    {
      get {
		      return _IsNewRecord;
      }
      set {
        _IsNewRecord =  value;
      }
    }

    public virtual bool DataChanged
    {
      get {
        return _DataChanged;
      }
      set {
        _DataChanged = value;
      }
    }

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
    /// Kept in view state so the key survives postbacks. DataChanged and ResetData are plain fields
    /// and hold only for one request.
    /// </summary>
    public string RecordUniqueId
    {
      get {
		      return (string)ViewState["BaseDepartmentsRecordControl_Rec"];
      }
      set {
        ViewState["BaseDepartmentsRecordControl_Rec"] = value;
      }
    }

    public DepartmentsRecord DataSource
    {
      get {
        return (DepartmentsRecord)_DataSource;
      }
      set {
        _DataSource = (DepartmentsRecord)value;
      }
    }

    private bool _DataChanged = false;
    private bool _ResetData = false;
    private bool _IsNewRecord = true;
    // Variable to hold the actual data member
    private DepartmentsRecord _DataSource = null;

    // Variable to hold the actual data member for CheckSum
    private string _checkSum;

    // control which holds the CheckSum value for the DataSource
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

	// Property for keeping pagination state of table JobOpenings
    public virtual int TotalPages
    {
      get {
		      return _TotalPages;
      }
      set {
        _TotalPages = value;
      }
    }
  
    private int _TotalPages;

    public virtual int PageIndex
    {
      get {
		      return _PageIndex;
      }
      set {
        _PageIndex = value;
      }
    }
    
    private int _PageIndex;

    public int PageSize
    {
      get {
		      return _PageSize;
      }
      set {
        _PageSize = value;
      }
    }
    
    private int _PageSize;

    public int TotalRecords
    {
      get {
		      return _TotalRecords;
      }
      set {
        
        // Pages round up: 45 records at PageSize 20 give 3 pages. With PageSize 0 or less,
        // TotalPages keeps its previous value.
        if (this.PageSize > 0)
          this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
        _TotalRecords = value;
      }
    }
    
    private int _TotalRecords;

    public virtual bool DisplayLastPage
    {
      get {
		      return _DisplayLastPage;
      }
      set {
        _DisplayLastPage = value;
      }
    }
    
    private bool _DisplayLastPage;
    
    private KeyValue selectedParentKeyValue; 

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

#endregion
    
#region "Helper Properties"
    
    public ImageButton DepartmentsDialogEditButton { 
      get { 
        return ((ImageButton)MiscUtils.FindControlRecursively(this, "DepartmentsDialogEditButton"));
      }
    }

    public Literal DepartmentsTitle { 
      get { 
        return ((Literal)MiscUtils.FindControlRecursively(this, "DepartmentsTitle"));
      }
    }
    
    public Literal Name { 
      get { 
        return ((Literal)MiscUtils.FindControlRecursively(this, "Name"));
      }
    }

    public Literal NameLabel { 
      get { 
        return ((Literal)MiscUtils.FindControlRecursively(this, "NameLabel"));
      }
    }

    // A strong type reference to the Page.
    public new BaseApplicationPage Page
    {
      get
      {
        return (BaseApplicationPage)base.Page;
      }
    }

  
#endregion
    

    // event handler for ImageButton
    
    public virtual void DepartmentsDialogEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
      // {PK} is replaced with this record's key by ModifyRedirectUrl.
      string url = "../Departments/EditDepartments.aspx?Departments={PK}";
      bool success = true;
      
      // Override this method in DepartmentsRecordControl.ascx.cs to provide custom action handler

      string navigateUrl = null;
      navigateUrl = null;
      try {
        DbUtils.StartTransaction();
        url = this.ModifyRedirectUrl(url, "", false);
        url = this.Page.ModifyRedirectUrl(url, "", false);
        this.Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        this.Page.RollBackTransaction(sender);
        success = false;
        this.Page.ErrorOnPage = true;

        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally {
        DbUtils.EndTransaction();
      }
      // The redirect runs only after the transaction has ended.
      if (success) {
      this.Page.ShouldSaveControlsToSession = true;
      // Outside the try, so the thread abort from Response.Redirect does not reach the catch
      // above.
      this.Page.Response.Redirect(url);
      } else if (navigateUrl != null)
      {
        this.Page.ShouldSaveControlsToSession = true;
        this.Page.CloseWindow(true);
      }
    }




  } // End of Control Class

#endregion

#region "Derived Control Class"

  /// <summary>
  /// Derived class with no members of its own; all behaviour is inherited from the base class.
  /// </summary>
  public class DepartmentsRecordControl : BaseDepartmentsRecordControl
  {
        // The methods and properties in this class will not be overwritten by the generator.
  } // End of Control class

#endregion


} // End of namespace
