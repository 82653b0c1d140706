/*
 * Shows one Departments record, the department of the job opening in the enclosing
 * JobOpeningsTableControlRow, as a read-only Name literal. CreateWhereClause builds an ID0 filter
 * from the parent row's DepartmentID and saves that key in session, and LoadData runs the filter
 * and hides DepartmentsRecordControlPanel when nothing matches. DataBind fills Name and works out
 * whether the record exists. IsNewRecord, CheckSum and RecordUniqueId are carried across postbacks
 * in view state. PreRender reloads and rebinds inside a transaction on page refresh or when
 * DataChanged or ResetData is set, and SaveData sets both flags.
 */
#region "Using"

using System;
using System.Data.Common;
using System.Configuration;
using System.Collections;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.ShowJobOpeningsRecordInTable
{
// Base class for the DepartmentsRecordControl control on the ShowJobOpeningsRecordInTable.aspx page.
// Do not modify this class. Instead override any method in DepartmentsRecordControl.
public class BaseDepartmentsRecordControl : BaseApplicationRecordControl
{
    /// <summary>
    /// SaveData sets _DataChanged and _ResetData, and either one makes Control_PreRender reload and
    /// rebind.
    /// </summary>
    private bool _DataChanged;
    private bool _ResetData;
    private JobApplication.Business.DepartmentsRecord _DataSource;
    private string _checkSum;
    /// <summary>
    /// The paging fields are plain storage, except that setting TotalRecords also derives
    /// TotalPages.
    /// </summary>
    private int _TotalPages;
    private int _PageIndex;
    private int _PageSize;
    private int _TotalRecords;
    private bool _DisplayLastPage;
    private KeyValue selectedParentKeyValue;
    private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    /// <summary>
    /// Starts true and is cleared by DataBind only when the bound record IsCreated; Delete does
    /// nothing while it is true.
    /// </summary>
    private bool _IsNewRecord = true;

    /// <summary>
    /// Wires the page lifecycle events to virtual handlers, so a subclass can override a handler
    /// without subscribing again.
    /// </summary>
    public BaseDepartmentsRecordControl()
    {
        this.Init += new EventHandler(Control_Init);
        this.Load += new EventHandler(Control_Load);
        this.PreRender += new EventHandler(Control_PreRender);
    }

    /// <summary>
    /// Empty hooks for subclasses; the loading and binding in this class happen in
    /// Control_PreRender.
    /// </summary>
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
    }

    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
    } 
    
    /// <summary>
    /// The panel is made visible first so that an earlier hide does not carry over, and it is
    /// hidden again on the no-query and no-match paths.
    /// </summary>
    public virtual void LoadData()
    {
        // get the WhereClause for loading data into this control. 
        WhereClause wc = this.CreateWhereClause();

        // get the panel that will be made visible/invisible in the event no records are found
        Panel recInfoPanel = (Panel)MiscUtils.FindControlRecursively(this, "DepartmentsRecordControlPanel");
        
        if (recInfoPanel != null)
            recInfoPanel.Visible = true;

        // A null clause, or RunQuery false because no parent row record exists, leaves an empty,
        // uncreated record as DataSource, so DataBind shows the default Name and IsNewRecord stays
        // true.
        if (wc == null || !wc.RunQuery)
        {        
            // Initialize an empty record object if the wehereclause is empty
            this.DataSource = new JobApplication.Business.DepartmentsRecord();

            if (recInfoPanel != null)
                recInfoPanel.Visible = false;

            return;
        }

        // Retrive two records using the wehereclause. If more than one record is found, 
        // it means we are not getting the 1 to Many relationship right. Some master detail pages do use the 1 to 1 Relationship
        DepartmentsRecord[] rda = JobApplication.Business.BaseDepartmentsTable.GetRecords(wc, null, 0, 2);

        // At most two rows are fetched (start 0, size 2) and only the first is used. When there
        // are none, RunQuery is switched off and DataSource is left as it was.
        if (rda.Length == 0)
        {
            wc.RunQuery = false;

            if (recInfoPanel != null)
                recInfoPanel.Visible = false;

            return;
        }
        
        // The first match is read again by the XML form of its ID instead of using the row from
        // the list.
        this.DataSource = JobApplication.Business.BaseDepartmentsTable.GetRecord(rda[0].GetID().ToXmlString(), true);
      
    }

    /// <summary>
    /// Returns before touching Name when DataSource is null. For an existing record, its ID goes
    /// into RecordUniqueId in view state, so GetRecord and Delete can find it on a later postback.
    /// </summary>
    public override void DataBind()
    {
        base.DataBind();

        // Make sure that the DataSource is initialized.
        if (this.DataSource == null)
        {
			return;
        }
                   
        this.SetName();

		// Make sure that the record is not new
		IsNewRecord = true;
		if (this.DataSource.IsCreated)
		{
            IsNewRecord = false;

			RecordUniqueId = this.DataSource.GetID().ToXmlString();
		}    
    }

    
    /// <summary>
    /// The Name of DataSource is formatted, then HTML-encoded. When DataSource is null or has no
    /// Name, the column's formatted default value is shown instead.
    /// </summary>
    public virtual void SetName()
    {
        if (this.DataSource != null && this.DataSource.NameSpecified)
        {            
            string formattedValue = this.DataSource.Format(JobApplication.Business.DepartmentsTable.Name);
            formattedValue = System.Web.HttpUtility.HtmlEncode(formattedValue);
                            
            this.Name.Text = formattedValue;            
        }
        else
        {    
            this.Name.Text = JobApplication.Business.DepartmentsTable.Name.Format(JobApplication.Business.DepartmentsTable.Name.DefaultValue);
        }          
                       
        // Setting the Text Property to Blank, will cause the Viewstate to be disabled for this control.
        // Rather than setting the text to blank, we are setting it to &nbsp; which is Html Space.
        if (this.Name.Text == null || this.Name.Text.Trim().Length == 0)
        {
            this.Name.Text = "&nbsp;";
        }     
        
    }  

    /// <summary>
    /// Evaluates formula against the given record, or against DataSource when that is null, with
    /// this control as the calling control. A null result gives an empty string; a non-null format
    /// goes through BaseFormulaUtils.Format, otherwise ToString is used.
    /// </summary>
    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
    {
        FormulaEvaluator oEvaluator = new FormulaEvaluator();

        // use the currently loaded record if we don't have a data source explicitly specified
        if (dataSourceForEvaluate == null){         
            oEvaluator.DataSource = this.DataSource;
        }else{         
            oEvaluator.DataSource = dataSourceForEvaluate;
        }  

        oEvaluator.CallingControl = this;

        object result = oEvaluator.Evaluate(formula);

        if (result == null) { return ""; }

        if (format != null)
        { 
                return BaseFormulaUtils.Format(result, format);
        }
        else
        {
            return result.ToString();
        }
    }

    /// <summary>
    /// Passes DataSource explicitly, which works the same as passing null to the three-argument
    /// overload.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {        
        return EvaluateFormula(formula, this.DataSource, null);
    }

    public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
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
    /// Reloads the record from the parent row's key before writing. The panel check stops the save
    /// when LoadData hid the panel because no department matched.
    /// </summary>
    public virtual void SaveData()
    {      
        this.LoadData();

        // Get the panel that contains the detail information
        // and check of the Panel is not visible (Exists on the page,
        // but Not Loaded and Populated)
        // then we do not want to save the data.
        Panel detailPanel = (Panel)MiscUtils.FindControlRecursively(this, "DepartmentsRecordControlPanel");

        // && binds tighter than ||, so this returns when the panel exists and is hidden, or when
        // DataSource is null whatever the panel's state.
        if ((detailPanel != null) && (!detailPanel.Visible) || 
            this.DataSource == null)
            return;

        // Get the Master Control that contains the Current Control
        JobOpeningsTableControlRow parentControl = 
            (JobOpeningsTableControlRow)MiscUtils.GetParentControlObject(this, "JobOpeningsTableControlRow");

        // Make sure that the Master Control is properly initalized.
        if (parentControl != null && parentControl.DataSource == null)
            parentControl.LoadData();
        
        // check if the Foreign Key on the Master Control has valid value.
        if (parentControl == null || parentControl.DataSource == null)
        {
            // Reached when there is no enclosing JobOpeningsTableControlRow, or when it still has
            // no record after its LoadData; the message is the page resource Err:NoParentRecId.
            throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
        }
   
        // perform all the actual validation logic - using the validators on the page
        this.Validate();

        // load the data into the control from the UI
        this.GetUIData();

        // Save runs only when a value changed, but both flags are set either way, so PreRender
        // reloads and rebinds after every SaveData that does not throw.
        if (this.DataSource.IsAnyValueChanged)
        {
            this.DataSource.Save();
        }

        this.DataChanged = true;
        this.ResetData = true;      
    }

   
    public virtual void GetUIData()
    {        
       this.GetName();
    }
   
    /// <summary>
    /// Name is display-only here, so GetName copies nothing back and GetUIData leaves DataSource
    /// unchanged unless a subclass overrides GetName.
    /// </summary>
    public virtual void GetName()
    { 
    }

    /// <summary>
    /// Builds an EqualsTo filter on DepartmentsTable.ID0 from the parent row record's DepartmentID;
    /// for example, DepartmentID 3 gives ID0 = "3". InnerFilter on the shared table instance is
    /// cleared first to drop joins left by earlier queries.
    /// </summary>
    public virtual BaseClasses.Data.WhereClause CreateWhereClause()
    {
    // Remove any joins that may have been added to the inner filter
    JobApplication.Business.DepartmentsTable.Instance.InnerFilter = null;
	

        WhereClause wc = new WhereClause();
  
        // get the keys that can be used to uniquely identify a record in the UI
        KeyValue pkValue = new KeyValue();

       
        // Retrieve the foreign keys from the "Relationship Name" which is 
        // the Parent Control that created Current Control.
        JobOpeningsTableControlRow parentControl= 
           (
             MiscUtils.GetParentControlObject(this, "JobOpeningsTableControlRow") 
           ) as JobOpeningsTableControlRow;
            
        // Validate that we found a valid Parent Control.
        if (parentControl != null && parentControl.GetRecord() != null)
        {
            wc.iAND(JobApplication.Business.DepartmentsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, 
                    parentControl.GetRecord().DepartmentID.ToString());
            // The same key goes into pkValue, and its XML form is saved in session so that the
            // search overload of CreateWhereClause can rebuild this filter.
            pkValue.AddElement(JobApplication.Business.DepartmentsTable.ID0.InternalName, parentControl.GetRecord().DepartmentID.ToString());
        }
        else
        {
            // With no parent row or parent record, the clause returns with RunQuery false and the
            // session key is not touched.
            wc.RunQuery = false;
            return wc;
        }
       
        // save the keys which can uniquely identify the record which is displayed on the page for later use
        HttpContext.Current.Session["DepartmentsRecordControlWhereClause"] = pkValue.ToXmlString();

        return wc;
    }
    
    /// <summary>
    /// Rebuilds the ID0 filter from the session key written by the parameterless overload and
    /// ignores its search arguments. With no valid key, or no ID0 column in it, no condition is
    /// added.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, 
         string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
         // Remove any joins that may have been added to the inner filter
         JobApplication.Business.DepartmentsTable.Instance.InnerFilter = null;
   
      
        WhereClause wc = new WhereClause();
        
        string sWhereClause = HttpContext.Current.Session["DepartmentsRecordControlWhereClause"] as string;

        if (sWhereClause != null && KeyValue.IsXmlKey(sWhereClause))
        {
            KeyValue pkValue = KeyValue.XmlToKey(sWhereClause);
            
            if (pkValue != null && pkValue.ContainsColumn(JobApplication.Business.DepartmentsTable.ID0))
            {
                wc.iAND(JobApplication.Business.DepartmentsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, 
                    pkValue.GetColumnValue(JobApplication.Business.DepartmentsTable.ID0).ToString());
            }

        }
       

        return wc;
    }

    
    /// <summary>
    /// Trims resultItem to about columnLength characters around the typed prefixText, marking cut
    /// ends with "...". The result is added to resultList unless it is already there, and the
    /// method returns true only when it was added.
    /// </summary>
    public virtual bool FormatSuggestions(string prefixText, string resultItem, 
                                int columnLength, string AutoTypeAheadDisplayFoundText, 
                                string autoTypeAheadSearch, 
                                string AutoTypeAheadWordSeparators, ArrayList resultList)
    {
        

                
	    // Case-insensitive position of the prefix under the current culture: 0 when resultItem
	    // starts with it, -1 when it is absent.
	    int matchIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
	    
	    string searchResultItem = null;
        bool resultItemAdded = false;
        bool bMatchFound = false;
 
	    // In words-starting mode, a match that is not at the start is moved to a place where
	    // prefixText follows a separator; AutoTypeAheadWordSeparators is used as a regex fragment.
	    if(StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && matchIndex != 0)
	    {
		    Regex reg;
		    Regex reg1;
		    reg = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
		    if (reg.IsMatch(resultItem)) 
            {
			    matchIndex = reg.Match(resultItem).Index;
                bMatchFound = true;
		    }		
		    // When the separator match is not a space, the \S* prefix moves the index back to the
		    // start of the word that contains the separator.
		    if (resultItem[matchIndex].ToString() != " ")
		    {			
                reg1 = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
			    if (reg1.IsMatch(resultItem))
			    {						
				    matchIndex = reg1.Match(resultItem).Index;
                    bMatchFound = true;
			    }
		    }
	    }

	    // A suggestion is built only for a match at index 0, a word-boundary match found above, or
	    // anywhere-in-string mode.
	    if (matchIndex == 0 || bMatchFound || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
	    {		 
		    // Starts the text at the word holding the match; for example, "Human Resources" with
		    // prefix "res", anywhere mode and columnLength 10 gives match index 6, 15-6=9 is at
		    // most 10, so the result is "...Resources".
		    if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
		    {
					Regex reggwords;
					reggwords = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && reggwords.IsMatch(resultItem))
					{
						matchIndex = reggwords.Match(resultItem).Index;
						bMatchFound = true;
					}

					if ((resultItem.Length - matchIndex) <= columnLength)
					{
                        if(matchIndex == 0)
							searchResultItem = resultItem;
						else
						    searchResultItem = "..." + resultItem.Substring(matchIndex, (resultItem.Length - matchIndex));
					}
					else
					{
                        // The cut keeps columnLength-3 or columnLength-6 characters, so that with
                        // the added "..." markers the text is exactly columnLength long.
                        if(matchIndex == 0)
							searchResultItem = resultItem.Substring(matchIndex, (columnLength - 3)) + "...";
						else
						    searchResultItem = "..." + resultItem.Substring(matchIndex, (columnLength - 6)) + "...";
					}
		    }
			
		    // Centres a window on the match, with startIndex half of columnLength; for example,
		    // columnLength 10, a 3-letter match at 20 and a 40-character item give "..." +
		    // Substring(15, 10) + "...".
		    if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
		    {
				int startIndex = columnLength / 2;
				
				if (resultItem.Length <= columnLength)
				    searchResultItem = resultItem;
				else if ((matchIndex + prefixText.Length) == columnLength)                //When Typed value index and SearchPhrase Length is equal to columnLength then miss "..."
					searchResultItem = resultItem.Substring(0, columnLength);
				else if((resultItem.Length - matchIndex) < startIndex)
				    searchResultItem = "..." + resultItem.Substring((resultItem.Length-columnLength), columnLength);
				else if(matchIndex <= startIndex)
				    searchResultItem = resultItem.Substring(0, (columnLength)) + "...";
				else
				    searchResultItem = "..." + resultItem.Substring((matchIndex - startIndex), columnLength) + "...";
			}	

			if(StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
			{
				Regex reg = new Regex("\\s", RegexOptions.IgnoreCase);
				// Moves the end to the first whitespace after the match, so the text ends
				// with the matched word. For example, "Human Resources" matched at 0 becomes
				// "Human..." when columnLength is at least 5.
				int matchEnd = resultItem.IndexOf(prefixText, Math.Max(matchIndex, 0), StringComparison.CurrentCultureIgnoreCase);
				// matchEnd is just after the first occurrence of prefixText at or after
				// matchIndex, clamped at 0. When none is found it falls back to one past
				// matchIndex.
				matchEnd = (matchEnd < 0) ? matchIndex + 1 : matchEnd + prefixText.Length;
				if(reg.IsMatch(resultItem, matchEnd))
				{
					matchIndex = reg.Match(resultItem, matchEnd).Index;
				}
				else
				{
					matchIndex = resultItem.Length;
				}
				if(matchIndex > resultItem.Length)
				{
					matchIndex = resultItem.Length;
				}

				// When the word end lies within columnLength, the text runs from the start of the
				// item; otherwise the last columnLength-3 or columnLength-6 characters before the
				// word end are kept, after a leading "...".
				if ( matchIndex <= columnLength )
				{
				    if(matchIndex == resultItem.Length)
					    searchResultItem = resultItem.Substring(0, matchIndex);
					else
					    searchResultItem = resultItem.Substring(0, matchIndex) + "...";
				}
				else
				{
				    if(matchIndex == resultItem.Length)
					    searchResultItem = "..." + resultItem.Substring((matchIndex-(columnLength-3)), (columnLength-3));
					else
				        searchResultItem = "..." + resultItem.Substring((matchIndex-(columnLength-6)), (columnLength-6)) + "...";
				}
			}

			// Both newline passes work from the typed text's position in the shortened string, and
			// this first one cuts at the next line break while keeping a trailing "...".
			int typedValueIndex = searchResultItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
			Regex reg1 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
			int endIndex = -1;
			if(reg1.IsMatch(searchResultItem, typedValueIndex))
			{
				endIndex = reg1.Match(searchResultItem, typedValueIndex).Index;
			}

			if (endIndex > -1)
			{ 
				if(searchResultItem.EndsWith("..."))
				    searchResultItem = searchResultItem.Substring(0,endIndex) + "...";
				else
				    searchResultItem = searchResultItem.Substring(0,endIndex);
			}
			// RightToLeft finds the last line break before the typed text; everything up to and
			// including it is dropped, and a leading "..." is kept.
			Regex reg2 = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
			int startIndex1 = -1;
			if(reg2.IsMatch(searchResultItem, typedValueIndex))
			{
				startIndex1 = reg2.Match(searchResultItem, typedValueIndex).Index;
			}

			if (startIndex1 > -1)
			{
			    if(searchResultItem.StartsWith("..."))
				    searchResultItem = "..." + searchResultItem.Substring(startIndex1 + reg2.Match(searchResultItem, typedValueIndex).Length);
				else
				    searchResultItem = searchResultItem.Substring(startIndex1 + reg2.Match(searchResultItem, typedValueIndex).Length);
			}
			
			// Duplicates are skipped, so a display text appears only once in resultList and a
			// repeat returns false.
			if (searchResultItem != null && !resultList.Contains(searchResultItem)) 
			{
				resultList.Add(searchResultItem);
				resultItemAdded = true;
			}        
	    }
        
        return resultItemAdded;
    }
    
    /// <summary>
    /// Empty here, so the validation step in SaveData checks nothing unless a subclass overrides
    /// it.
    /// </summary>
    public virtual void Validate()
    {
        
    }
    
	
	/// <summary>
	/// Deletes by the key that DataBind saved in RecordUniqueId; nothing happens while IsNewRecord
	/// is true, including when no existing record was bound.
	/// </summary>
	public virtual void Delete()
	{
          
		if (IsNewRecord) { return; }
	
		KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
		JobApplication.Business.DepartmentsTable.DeleteRecord(pk);
	}

	
    /// <summary>
    /// The transaction is ended in finally on every path. Any exception is shown as a script alert
    /// under BUTTON_CLICK_MESSAGE instead of being thrown further, and no reload happens when the
    /// page reports an error.
    /// </summary>
    protected virtual void Control_PreRender(object sender, EventArgs e)
    {
        try
        {
            DbUtils.StartTransaction();

            this.RegisterPostback();

            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                this.DataChanged || 
                this.ResetData)) 
            {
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
    /// Restores IsNewRecord and CheckSum from the strings SaveViewState wrote; a missing or empty
    /// entry keeps the field's current value, for IsNewRecord true by default.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
      
        string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
        {
            this.IsNewRecord = Boolean.Parse(isNewRecord);
        }

        string chkSum = (string)ViewState["CheckSum"];
        if (chkSum != null && chkSum.Length > 0)
        {
            this.CheckSum = chkSum;
        }		
        
    }
    
    /// <summary>
    /// Both values are written before base.SaveViewState so that they are part of the state it
    /// returns.
    /// </summary>
    protected override object SaveViewState()
    {
        ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
        ViewState["CheckSum"] = this.CheckSum;
        return base.SaveViewState();
     }
   
    public virtual System.Collections.Hashtable PreviousUIData
    {
        get {return this._PreviousUIData;}
        set {this._PreviousUIData = value;}
    }
    
    public virtual bool IsNewRecord
    {
        get {return this._IsNewRecord;}
        set {this._IsNewRecord = value;}
    }
     
    public virtual bool DataChanged
    {
        get {return this._DataChanged;}
        set {this._DataChanged = value;}
    }
    
    public virtual bool ResetData
    {
        get {return this._ResetData;}
        set {this._ResetData = value;}
    }
    
    /// <summary>
    /// Kept in view state, unlike DataSource, so it lasts across postbacks and lets GetRecord read
    /// the record again.
    /// </summary>
    public string RecordUniqueId
    {
        get{return (string)this.ViewState["BaseDepartmentsRecordControl_Rec"];}
        set{this.ViewState["BaseDepartmentsRecordControl_Rec"] = value;}
    }

    public JobApplication.Business.DepartmentsRecord DataSource
    {
        get {return (JobApplication.Business.DepartmentsRecord)this._DataSource;}
        set {this._DataSource = value;}
    }

    public virtual string CheckSum
    {
        get {return this._checkSum;}
        set {this._checkSum = value;}
    }


	public virtual int TotalPages
	{
		get {return this._TotalPages;}
		set{this._TotalPages = value;}
	}
    
	public virtual int PageIndex
	{
		get {return this._PageIndex;}
		set{this._PageIndex = value;}
	}

    public int PageSize
    {   
        get {return this._PageSize; }
        set {this._PageSize = value;}
    }

    /// <summary>
    /// Setting this recomputes TotalPages by ceiling division when PageSize is positive, so
    /// PageSize has to be set first; for example, 25 records with PageSize 10 give 3 pages.
    /// </summary>
    public int TotalRecords
    {
        get { return this._TotalRecords; }
        set
        {
            if (this.PageSize > 0)
                this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
            this._TotalRecords = value;
        }
    }

    public virtual bool DisplayLastPage
    {
        get { return _DisplayLastPage; }
        set { _DisplayLastPage = value; }
    }
    public KeyValue SelectedParentKeyValue {
        get {
            return this.selectedParentKeyValue;
        }
        set {
            this.selectedParentKeyValue = value;
        }
    }
  
    /// <summary>
    /// Looked up by ID on each access instead of being held in a field.
    /// </summary>
    public System.Web.UI.WebControls.Literal Name
    {
        get
        {
            return ((System.Web.UI.WebControls.Literal)(MiscUtils.FindControlRecursively(this, "Name")));
        }
    }

    
    /// <summary>
    /// Hands the work to the page, passing this control so that record expressions resolve against
    /// it.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    /// <summary>
    /// Failures in GetRecord are swallowed and treated as no record, which becomes an error only
    /// when the URL contains a { expression to fill.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
        // Get the Current Record. Record can be null if no record is
        // currently selected.        
        DepartmentsRecord rec = null;
        
        try
        {
            rec = this.GetRecord();
        }
        catch (Exception)
        {
        }

        if (rec == null && 
            url.IndexOf("{") >= 0)
        {
            // Typically this will happen when a Master-Detai relationship
            // has two Many-to-Many relationshps/datagrids.
            throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }        
        
        // Evaluate the expressions
        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the loaded DataSource. Otherwise it reads the record again by RecordUniqueId, and it
    /// returns null when neither is set.
    /// </summary>
    public virtual JobApplication.Business.DepartmentsRecord GetRecord()
    {
		if (this.DataSource != null) 
		{
			return (JobApplication.Business.DepartmentsRecord)DataSource;
		}

		if (RecordUniqueId != null)
		{
			return JobApplication.Business.BaseDepartmentsTable.GetRecord(RecordUniqueId, true);
		}
		
        return null;
    }
    /// <summary>
    /// Hides Control.Page with the application page type so that its resource and expression
    /// helpers can be called.
    /// </summary>
    new public JobApplication.UI.BaseApplicationPage Page
    {
        get
        {
            return ((BaseApplicationPage)base.Page);
        }
    }
}
}
