/*
 * Binds one job-openings record to a table row of editable controls and writes the edits back. The
 * row holds a department drop-down, a rich-text description editor and two date text boxes. The
 * constructor wires Init, Load and PreRender, and Load adds client scripts and handlers. At
 * PreRender the row reloads and rebinds when the page was refreshed or a flag was set. When
 * binding, each field takes the value kept in PreviousUIData first, then the record's value, then
 * the column default. SaveData links the row to the page's PositionsRecordControl record before
 * saving, while the delete button only hides the row and queues its id with the parent table.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using JobApplication.Data;
using JobApplication.Business;

namespace JobApplication.UI.Controls.SearchEditPositions
{
#region "BaseJobOpeningsTableControlRow Class"

/// <summary>
/// BaseJobOpeningsTableControlRow class 
/// </summary>
public class BaseJobOpeningsTableControlRow: BaseApplicationRecordControl
{
	#region "Declarations"

	/// <summary>
	/// Starts true, so a row counts as unsaved until DataBind sees a created record; it round-trips
	/// through view state.
	/// </summary>
	bool _IsNewRecord = true;
    /// <summary>
    /// Keyed by child control ID; when a key is present, the Set methods show the kept value
    /// instead of the record's.
    /// </summary>
    Hashtable _PreviousUIData = new Hashtable();
	/// <summary>
	/// Either this flag or ResetData makes PreRender reload the record and rebind.
	/// </summary>
	bool _DataChanged = false;
	bool _ResetData = false;
    /// <summary>
    /// The record bound to this row; GetRecord returns it before trying to fetch by RecordUniqueId.
    /// </summary>
    JobOpeningsRecord _DataSource;
    /// <summary>
    /// Kept across postbacks through SaveViewState and LoadViewState.
    /// </summary>
    private string _checkSum;
	int _TotalPages;
	int _PageIndex;
	bool _DisplayLastPage;
    private BaseClasses.Data.KeyValue selectedParentKeyValue;

#endregion


#region "Constructor"

	/// <summary>
	/// The handlers are attached here, so every instance gets them, including the empty subclass
	/// JobOpeningsTableControlRow.
	/// </summary>
	public BaseJobOpeningsTableControlRow()
	{
			this.Init += new System.EventHandler(this.Control_Init);
			this.Load += new System.EventHandler(this.Control_Load);
			this.PreRender += new System.EventHandler(this.Control_PreRender);
	} // Constructor
	
#endregion

#region "Event Handlers"

	protected virtual void Control_Init(object sender, System.EventArgs e)
	{
	}
	
	protected virtual void Control_Load(object sender, System.EventArgs e)
	{
		this.Page.LoadFocusScripts(this);
		// The client confirm returns false when the user cancels, which stops the postback and the
		// server-side Click handler.
		this.JobOpeningsRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");

		// Runs the FCKUpdateLinkedField client function with this editor's client ID each time the
		// form is submitted.
		this.Page.ClientScript.RegisterOnSubmitStatement(this.Description.GetType(), "Description", "FCKUpdateLinkedField('" + this.Description.ClientID + "');");

		// Set the onclick property of the DepartmentID add record link using client script

		this.DepartmentIDAddRecordLink.PostBackUrl = "../Departments/AddDepartments.aspx?Target=" + DepartmentID.ClientID + "&DFKA=Name";
		// Returning false keeps the image button from posting back; the page opens in a new window
		// instead, and the drop-down's client ID travels in the Target query value.
		this.DepartmentIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.DepartmentIDAddRecordLink.PostBackUrl + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";

		// Handlers are attached on every Load because event subscriptions are not kept between
		// requests.
		this.JobOpeningsRowDeleteButton.Click += new System.Web.UI.ImageClickEventHandler(JobOpeningsRowDeleteButton_Click);
		this.DepartmentID.SelectedIndexChanged += new System.EventHandler(DepartmentID_SelectedIndexChanged);
		this.ExpirationDate.TextChanged += new System.EventHandler(ExpirationDate_TextChanged);
		this.OpenDate.TextChanged += new System.EventHandler(OpenDate_TextChanged);
	}

#endregion

#region "Helper Properties"
	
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
	/// Held in view state, so the row keeps its record identity across postbacks; DataBind sets it
	/// to the key's XML string.
	/// </summary>
	public String RecordUniqueId
	{
		get
		{
			return (string)ViewState["BaseJobOpeningsTableControlRow_Rec"];
		}
		set
		{
			ViewState["BaseJobOpeningsTableControlRow_Rec"] = value;
		}
	}

    public JobOpeningsRecord DataSource
	{
		get
		{
			return (JobOpeningsRecord)this._DataSource;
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
            this._checkSum = value;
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

#endregion

#region "Helper Properties"
	
	/// <summary>
	/// Each control property looks its child up by ID on every access rather than caching it.
	/// </summary>
	public System.Web.UI.WebControls.DropDownList DepartmentID {
		get {
			return ((System.Web.UI.WebControls.DropDownList)(this.FindControlRecursively("DepartmentID")));
		}
	}

	public System.Web.UI.WebControls.ImageButton DepartmentIDAddRecordLink {
		get {
			return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("DepartmentIDAddRecordLink")));
		}
	}

	public FredCK.FCKeditorV2.FCKeditor Description {
		get {
			return ((FredCK.FCKeditorV2.FCKeditor)(this.FindControlRecursively("Description")));
		}
	}

	public System.Web.UI.WebControls.TextBox ExpirationDate {
		get {
			return ((System.Web.UI.WebControls.TextBox)(this.FindControlRecursively("ExpirationDate")));
		}
	}

	public System.Web.UI.WebControls.CheckBox JobOpeningsRecordRowSelection {
		get {
			return ((System.Web.UI.WebControls.CheckBox)(this.FindControlRecursively("JobOpeningsRecordRowSelection")));
		}
	}

	public System.Web.UI.WebControls.ImageButton JobOpeningsRowDeleteButton {
		get {
			return ((System.Web.UI.WebControls.ImageButton)(this.FindControlRecursively("JobOpeningsRowDeleteButton")));
		}
	}

	public System.Web.UI.WebControls.TextBox OpenDate {
		get {
			return ((System.Web.UI.WebControls.TextBox)(this.FindControlRecursively("OpenDate")));
		}
	}
#endregion
	
#region "Helper Functions"


    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        // Hands the expansion to the page and passes this row as the context.
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    /// <summary>
    /// A failure in GetRecord is swallowed, and a missing record is an error only when the url
    /// contains "{". For example, "Edit.aspx" with no braces is still expanded with a null record.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
        JobOpeningsRecord rec = null;

        try {
            rec = this.GetRecord();
        }
        catch (Exception ) {}

        if (rec == null && url.IndexOf("{") >= 0) {
            // Localization.
            throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }

        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }
	
	
	/// <summary>
	/// Does not store a record it fetched, so each call without a DataSource reads the table again.
	/// </summary>
	public virtual JobOpeningsRecord GetRecord()
	{

		if (this.DataSource != null) {
			return this.DataSource;
		}
		
		if (this.RecordUniqueId != null) {
			return BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
		}

		return null;
	}

	public new BaseApplicationPage Page {
		get {
			return ((BaseApplicationPage)base.Page);
		}
	}

	/// <summary>
	/// A non-empty id always refetches, replacing any DataSource assigned earlier; a null or empty
	/// id gives a fresh unsaved record.
	/// </summary>
	public virtual void LoadData()
	{
		if(this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
		{
			this.DataSource = BaseJobOpeningsTable.GetRecord(this.RecordUniqueId, true);
		}
		else
		{
			this.DataSource = new JobOpeningsRecord();
		}
	}
	
	/// <summary>
	/// The fields are filled before IsNewRecord is reset to true, and it turns false only for a
	/// created record. The id is not cleared for a new record.
	/// </summary>
	public override void DataBind()
	{
		base.DataBind();
	
		// Make sure that the DataSource is initialized.
		if (this.DataSource == null) {
			return;
		}

		this.SetDepartmentID();
		this.SetDescription();
		this.SetExpirationDate();
		this.SetOpenDate();

		// Make sure that the record is not new.
		IsNewRecord = true;		

		if (this.DataSource.IsCreated)
		{
			IsNewRecord = false;
			RecordUniqueId = this.DataSource.GetID().ToXmlString();

		}
	}
		
	/// <summary>
	/// A kept null in PreviousUIData means no selection, as does a saved record without a
	/// department; only an unsaved record gets the column default. The list is capped at 100 items.
	/// </summary>
	public virtual void SetDepartmentID()
	{
		if (this.PreviousUIData.ContainsKey(DepartmentID.ID)) {
			if (this.PreviousUIData[this.DepartmentID.ID]!= null){
				this.PopulateDepartmentIDDropDownList(this.PreviousUIData[DepartmentID.ID].ToString(), 100);
			}
			else {
				this.PopulateDepartmentIDDropDownList(null, 100);
			}
		}
		else if (this.DataSource != null && this.DataSource.DepartmentIDSpecified) {
			this.PopulateDepartmentIDDropDownList(this.DataSource.DepartmentID.ToString(), 100);
		}
		else if (this.DataSource != null && this.DataSource.IsCreated) {
			this.PopulateDepartmentIDDropDownList(null, 100);
		}
		else {
			this.PopulateDepartmentIDDropDownList(BaseJobOpeningsTable.DepartmentID.DefaultValue, 100);
		}
	}

	/// <summary>
	/// DefaultLanguage is set to the current UI culture in every branch. A kept value must not be
	/// null, because ToString is called on it.
	/// </summary>
	public virtual void SetDescription()
	{
		if (this.PreviousUIData.ContainsKey(this.Description.ID)) {
			this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			this.Description.Value = this.PreviousUIData[this.Description.ID].ToString();
		}
		else if (this.DataSource != null && this.DataSource.DescriptionSpecified) {
			string dataValue = this.DataSource.Format(BaseJobOpeningsTable.Description);
			this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			this.Description.Value = dataValue;
		}
		else {
			this.Description.DefaultLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			this.Description.Value = BaseJobOpeningsTable.Description.Format(BaseJobOpeningsTable.Description.DefaultValue);
		}
	}

	/// <summary>
	/// Same order as SetDescription: kept value, then the formatted record value, then the
	/// formatted column default.
	/// </summary>
	public virtual void SetExpirationDate()
	{
		if (this.PreviousUIData.ContainsKey(this.ExpirationDate.ID)) {
			this.ExpirationDate.Text = this.PreviousUIData[this.ExpirationDate.ID].ToString();
		}
		else if (this.DataSource != null && this.DataSource.ExpirationDateSpecified) {
			string dataValue = this.DataSource.Format(BaseJobOpeningsTable.ExpirationDate);
			this.ExpirationDate.Text = dataValue;
		}
		else {
			this.ExpirationDate.Text = BaseJobOpeningsTable.ExpirationDate.Format(BaseJobOpeningsTable.ExpirationDate.DefaultValue);
		}
	}

	/// <summary>
	/// Same order as SetExpirationDate, applied to the open date.
	/// </summary>
	public virtual void SetOpenDate()
	{
		if (this.PreviousUIData.ContainsKey(this.OpenDate.ID)) {
			this.OpenDate.Text = this.PreviousUIData[this.OpenDate.ID].ToString();
		}
		else if (this.DataSource != null && this.DataSource.OpenDateSpecified) {
			string dataValue = this.DataSource.Format(BaseJobOpeningsTable.OpenDate);
			this.OpenDate.Text = dataValue;
		}
		else {
			this.OpenDate.Text = BaseJobOpeningsTable.OpenDate.Format(BaseJobOpeningsTable.OpenDate.DefaultValue);
		}
	}

	/// <summary>
	/// Falls back to the row's DataSource when no record is given. A null result gives "", and the
	/// format is applied only when it is not null.
	/// </summary>
	public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
	{
		FormulaEvaluator fe = new FormulaEvaluator();
		if (dataSourceForEvaluate == null) {
			fe.DataSource = this.DataSource;
		}
		else {
			fe.DataSource = dataSourceForEvaluate;
		}
		fe.CallingControl = this;

		object result = fe.Evaluate(formula);
		if (result == null)
			return "";

		if(format != null)
			return BaseFormulaUtils.Format(result, format);
		else
			return result.ToString();
			
	}
	
	public virtual string EvaluateFormula(string formula)
	{
		return EvaluateFormula(formula, this.DataSource, null);
	}
	
	public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
	{
		return EvaluateFormula(formula, dataSourceForEvaluate, null);
	}
	public virtual void RegisterPostback()
	{
	}
	
	/// <summary>
	/// LoadData refetches first, so any assigned DataSource is replaced before the UI values are
	/// parsed into it. The row flags are set even when nothing changed, so PreRender always
	/// rebinds.
	/// </summary>
	public virtual void SaveData()
	{
		this.LoadData();

        PositionsRecordControl parentControl = (PositionsRecordControl)this.Page.FindControlRecursively("PositionsRecordControl");
        
		// Loads the parent record once if it was not loaded yet; a missing parent or record throws
		// below.
		if (parentControl != null && parentControl.DataSource == null) { 
            parentControl.LoadData();
        }

        if (parentControl == null || parentControl.DataSource == null) {
			// Localization.
			throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
		}
		
		// The link to the parent position is set before the UI values are read.
		this.DataSource.JobPosition = parentControl.DataSource.ID0;
		
		this.Validate();
		this.GetUIData();
		// Saves and flags the parent table only when parsing changed some value.
		if (this.DataSource.IsAnyValueChanged) {
			this.DataSource.Save();
			((JobOpeningsTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).DataChanged = true;
			((JobOpeningsTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).ResetData = true;
		}
		this.DataChanged = true;
		this.ResetData = true;
	}

	/// <summary>
	/// Copies each edited control into DataSource, which must already be set; SaveData calls
	/// LoadData first.
	/// </summary>
	public virtual void GetUIData()
	{
	    this.GetDepartmentID();
        this.GetDescription();
        this.GetExpirationDate();
        this.GetOpenDate();
	}


    public virtual void GetDepartmentID()
    {

		// The column's Parse converts the text that the helper returns for the drop-down.
		this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.DepartmentID), BaseJobOpeningsTable.DepartmentID);
    }

    public virtual void GetDescription()
    {
		this.DataSource.Parse(this.Description.Value, BaseJobOpeningsTable.Description);
    }

    public virtual void GetExpirationDate()
    {
		this.DataSource.Parse(this.ExpirationDate.Text, BaseJobOpeningsTable.ExpirationDate);
    }

    public virtual void GetOpenDate()
    {
		this.DataSource.Parse(this.OpenDate.Text, BaseJobOpeningsTable.OpenDate);
    }

	/// <summary>
	/// Returns null, so this row applies no filter of its own.
	/// </summary>
	public virtual BaseClasses.Data.WhereClause CreateWhereClause()
	{
		return null;
	}
	
	public virtual void Validate()
	{
	}

	/// <summary>
	/// An unsaved row has nothing stored and returns at once. Otherwise the key is rebuilt from the
	/// RecordUniqueId XML, the record is deleted, and the parent table is flagged to reload.
	/// </summary>
	public virtual void Delete()
	{
		if (this.IsNewRecord) {
			return;
		}

		KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
		BaseJobOpeningsTable.DeleteRecord(pk);

		((JobOpeningsTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).DataChanged = true;
		((JobOpeningsTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl"))).ResetData = true;
	}
	
	/// <summary>
	/// Runs inside a transaction. An error is shown as an alert and not rethrown, and ErrorOnPage
	/// blocks the rebind, so the user's input stays on screen.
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
		catch (Exception ex)
		{
			MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
		}
		finally
		{
			DbUtils.EndTransaction();
		}
	}

	/// <summary>
	/// Restores IsNewRecord and CheckSum; missing or empty strings leave the current values as they
	/// are.
	/// </summary>
	protected override void LoadViewState(object savedState)
	{
		base.LoadViewState(savedState);
		string isNewRecord = (string)ViewState["IsNewRecord"];
		if (isNewRecord != null && isNewRecord.Length >0)
		{
			 this.IsNewRecord = Boolean.Parse(isNewRecord);
		}
		
		string checkSum = (string)ViewState["CheckSum"];
		if (checkSum != null && checkSum.Length > 0)
		{
			this.CheckSum = checkSum;
		}
		


	}

	/// <summary>
	/// The values must be written into ViewState before base.SaveViewState runs, or they would not
	/// be saved.
	/// </summary>
	protected override object SaveViewState()
	{
		ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
		
		ViewState["CheckSum"] = this.CheckSum;
		


		return base.SaveViewState();
	}
		

	/// <summary>
	/// Returns an empty clause, so every department is listed; override it to filter the list.
	/// </summary>
	public virtual WhereClause CreateWhereClause_DepartmentIDDropDownList()
	{
		WhereClause wc = new WhereClause();
		return wc;
	}
    
    /// <summary>
    /// Clears the list, adds the please-select item with value "--PLEASE_SELECT--", then reads
    /// departments by name in pages of maxItems. Departments without ID0 are skipped. For example,
    /// with maxItems 100: a first page of 100 departments all having ID0 gives itemCount 100 and
    /// stops. If 3 of them lack ID0, itemCount is 97 and page 1 is fetched, where at most 3 more
    /// are added.
    /// </summary>
    protected virtual void PopulateDepartmentIDDropDownList(string selectedValue, int maxItems)
    {
            this.DepartmentID.Items.Clear();
            this.DepartmentID.Items.Add(new ListItem(this.Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));
        
            WhereClause wc = CreateWhereClause_DepartmentIDDropDownList();

            OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(BaseDepartmentsTable.Name, OrderByItem.OrderDir.Asc);
            
            DepartmentsRecord[] itemValues = null;

		    if(wc.RunQuery)
		    {
			    int itemCount = 0;
			    int pageCount = 0;

			    do 
			    {
                    itemValues = BaseDepartmentsTable.GetRecords(wc, orderBy, pageCount, maxItems);
                    foreach (DepartmentsRecord itemValue in itemValues)
                    {
                        string aValue="";
                        string aText="";
                        if (itemValue.ID0Specified) {
                            aValue = itemValue.ID0.ToString().ToString();
                            aText = itemValue.Format(BaseDepartmentsTable.Name);
                        
                            // A blank name shows the ID as the item's text.
                            if (aText == null || aText.Trim().Length == 0)
                            {
                                aText = aValue;
                            }

                            ListItem aListItem = new ListItem(aText,aValue);
                            if (itemCount < maxItems) {
                                // ListItem equality compares both text and value, so exact
                                // duplicates are skipped.
                                if (!this.DepartmentID.Items.Contains(aListItem)) {
                                    this.DepartmentID.Items.Add(aListItem);
                                }
                            }
                            itemCount += 1 ;
                        }
                    }
                    pageCount += 1;
                } while (itemValues.Length == maxItems && itemCount < maxItems);
		    }

            // A value that matches no loaded item by value or text, such as a department beyond
            // the first 100, is fetched by ID0. If exactly one record comes back, it is added and
            // selected; on an exception the list is left without a selection.
            if (selectedValue != null && selectedValue.Trim().Length > 0 && !MiscUtils.SetSelectedValue(this.DepartmentID, selectedValue) && !MiscUtils.SetSelectedDisplayText(this.DepartmentID, selectedValue))
                {
                    CompoundFilter selFilter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
                    WhereClause selWhere = new WhereClause();
                    selFilter.AddFilter(new ColumnValueFilter(BaseDepartmentsTable.ID0, selectedValue, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, false));
                    selWhere.AddFilter(selFilter, CompoundFilter.CompoundingOperators.And);
                    try {
                        DepartmentsRecord[] selItemValues = BaseDepartmentsTable.GetRecords(selWhere, new OrderBy(false, false), 0, 1);
                        if (selItemValues != null && selItemValues.Length == 1) {
                            // The text comes from the job opening's DepartmentID column format,
                            // not from the department record.
                            string aText = BaseJobOpeningsTable.DepartmentID.Format(selectedValue);
                            ListItem aListItem = new ListItem(aText, selectedValue);
                            aListItem.Selected = true;
                            this.DepartmentID.Items.Add(aListItem);
                        }
                    }
                    catch {
                    }
                }
    }

#endregion

#region "Event Handlers"

	/// <summary>
	/// Nothing is deleted here: a saved row is queued with the parent table, and the row is then
	/// hidden. A page refresh skips both steps. On error the transaction is rolled back,
	/// ErrorOnPage is set and an alert is shown.
	/// </summary>
	public virtual void JobOpeningsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
	{
		try
		{
			DbUtils.StartTransaction();

			if(!this.Page.IsPageRefresh)
			{
				JobOpeningsTableControl parentContainer = 
					((JobOpeningsTableControl)(BaseClasses.Utils.MiscUtils.GetParentControlObject(this, "JobOpeningsTableControl")));

				if (parentContainer != null) {
				
					// Check if this record is newly added and not yet saved.
					if (!this.IsNewRecord) {
						// A new row has no stored record, so it is only hidden.
						parentContainer.AddToDeletedRecordIds((JobOpeningsTableControlRow)this);
					}

					this.Visible = false;

				}
			}
			
			
			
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

	
	protected virtual void DepartmentID_SelectedIndexChanged(object sender, System.EventArgs args)
	{
        // Runs only when the list holds more than the please-select item; it then restores a
        // selection missing from the list the same way PopulateDepartmentIDDropDownList does.
        if (DepartmentID.Items.Count > 1) {
            string selectedValue = MiscUtils.GetValueSelectedPageRequest(DepartmentID);
        
            if (selectedValue != null && selectedValue.Trim().Length > 0 && !MiscUtils.SetSelectedValue(this.DepartmentID, selectedValue) && !MiscUtils.SetSelectedDisplayText(this.DepartmentID, selectedValue))
            {
                CompoundFilter selFilter = new CompoundFilter(CompoundFilter.CompoundingOperators.And, null);
                WhereClause selWhere = new WhereClause();
                selFilter.AddFilter(new ColumnValueFilter(BaseDepartmentsTable.ID0, selectedValue, BaseClasses.Data.BaseFilter.ComparisonOperator.EqualsTo, false));
                selWhere.AddFilter(selFilter, CompoundFilter.CompoundingOperators.And);
                try {
                    DepartmentsRecord[] itemValues = BaseDepartmentsTable.GetRecords(selWhere, new OrderBy(false, false), 0, 1);
                    if (itemValues != null && itemValues.Length == 1) {
                        string aText = BaseJobOpeningsTable.DepartmentID.Format(selectedValue);
                        ListItem aListItem = new ListItem(aText, selectedValue);
                        aListItem.Selected = true;
                        this.DepartmentID.Items.Add(aListItem);
                    }
                }
                catch {
                }
            }
        }
	}
	
	
	/// <summary>
	/// Unlike the two date handlers, this one is not attached in Control_Load.
	/// </summary>
	protected virtual void Description_TextChanged(object sender, System.EventArgs args)
	{
	}
	
	protected virtual void ExpirationDate_TextChanged(object sender, System.EventArgs args)
	{
	}
	
	protected virtual void OpenDate_TextChanged(object sender, System.EventArgs args)
	{
	}
#endregion

}
		
#endregion
	

	
	
#region "JobOpeningsTableControlRow Class"

/// <summary>
/// Represents the JobOpeningsTableControlRow class.
/// </summary>
public class JobOpeningsTableControlRow: BaseJobOpeningsTableControlRow
{
}

#endregion

}
