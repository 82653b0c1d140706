using System;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;

namespace JobApplication.UI.Controls.SelectJobOpenings
{
  #region Class JobApplication.UI.Controls.SelectJobOpenings.BasePositionsRecordControl

  
/// <summary>
/// Shows one PositionsRecord, chosen by the JobPosition key of the parent job opening record.
/// </summary>
public class BasePositionsRecordControl : BaseApplicationRecordControl
{
#region "Class Constructor"
  

  public BasePositionsRecordControl()
  {
    // The handlers are virtual, so subclasses override them instead of subscribing again.
    Init += new EventHandler(Control_Init);
    Load += new EventHandler(Control_Load);
    PreRender += new EventHandler(Control_PreRender);
  }
#endregion

#region "Event Handlers"
  

  protected virtual void Control_Init(object sender, System.EventArgs e){}
  

  protected virtual void Control_Load(object sender, System.EventArgs e){}
  
#endregion

#region "Methods"
  

  public virtual void LoadData()
  {
    // Prepare the WHERE and the ORDER BY clauses.
    // These are created as separate methods so they can be
    // overriden by the user if needed.

    WhereClause wc = CreateWhereClause();
    Panel recPanel = (Panel)MiscUtils.FindControlRecursively(this, "PositionsRecordControlPanel");
    if (recPanel != null)
      recPanel.Visible = true;
    // An empty record is bound even when the query is skipped, so DataBind and SetTitle still run
    // and the Title literal gets its default.
    if (wc == null || !wc.RunQuery) {
      // Initialize an empty instance of PositionsRecord class to make the page data-bound even if there is no
      // data to show.
      this.DataSource = new JobApplication.Business.PositionsRecord();
      if (recPanel != null)
        recPanel.Visible = false;
      return;  // Do not execute the query.
    }

    // Retrieve the records and set the table DataSource.
    PositionsRecord[] recList = BasePositionsTable.GetRecords(wc, null, 0, 2);

    // At most two rows are fetched (page 0, size 2). Only the first is used, and it is re-read by
    // its ID.
    int recCount = recList.Length;
    // With zero rows, RunQuery is cleared and the panel hidden. DataSource keeps whatever it held
    // before.
    if (recCount == 0) {
      // No records were retrieved.
      wc.RunQuery = false;
      if (recPanel != null)
        recPanel.Visible = false;
      return;
    }
    // Set the DataSource.
    this.DataSource = BasePositionsTable.GetRecord(recList[0].GetID().ToXmlString(), true);
  }

  public override void DataBind() {
    base.DataBind();

    // Make sure that the DataSource is initialized.
    if (this.DataSource == null) {
      return;
    }

    // Set Panel visibility and header text.
    this.SetTitle();
    this.SetTitleLabel();

    this.IsNewRecord = true;
    // The empty placeholder record is not IsCreated, so it counts as new and RecordUniqueId keeps
    // its previous value.
    if (this.DataSource.IsCreated)
    {
      this.IsNewRecord = false;
      // The key is kept in ViewState so that Delete and GetRecord can find the row on a later
      // postback.
      this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
    }
  }
  

  public virtual void SetTitle()
  {
    // Set Record Title.
    if (this.DataSource != null && this.DataSource.TitleSpecified) 
    {
      string tmpStr = this.DataSource.Format(BasePositionsTable.Title);
      // A Literal renders its text as markup, so the stored title is HTML-encoded first.
      tmpStr = System.Web.HttpUtility.HtmlEncode(tmpStr);
      Title.Text = tmpStr;
    }
    else 
    {
      Title.Text = BasePositionsTable.Title.Format(BasePositionsTable.Title.DefaultValue);
    }

    if ((Title.Text == null) || (Title.Text.Trim().Length == 0)) 
    {
      // A blank title becomes a non-breaking space, so the Literal does not render empty.
      Title.Text = "&nbsp;";
    }

  }
  

  public virtual void SetTitleLabel()
  {
  }
  

  // The default value for the format parameter is null. 
  public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
  {
    FormulaEvaluator evaluator = new FormulaEvaluator();
    // A null dataSourceForEvaluate falls back to this control's DataSource. A null result gives
    // "". A null format uses ToString.
    if (dataSourceForEvaluate == null)
      evaluator.DataSource = this.DataSource;
    else
      evaluator.DataSource = dataSourceForEvaluate;

    evaluator.CallingControl = this;
    object obj = evaluator.Evaluate(formula);
    if (obj == null) 
      return "";
    if (format != null)
      return JobApplication.Data.BaseFormulaUtils.Format(obj, format);
    return obj.ToString();
  }
  

  // Use this syntax to call the function using the Data Source of this control.
  // If a different Data Source is needed, use the overloaded EvaluateFormula function instead.
  public virtual string EvaluateFormula(string formula)
  {
    return EvaluateFormula(formula, this.DataSource, null);
  }
  

  // Use this syntax to call the function with a specific Data Source, which is specified in "dataSourceForEvaluate".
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
  

  // Reload the Data Source and update the user interface of the control 
  //   with the most recent data.
  
  public virtual void SaveData()
  {
    // Reload the Data Source using its original filter.
    LoadData();
    
    // If the PositionsRecord record has not been loaded, there is nothing more to do.
    Panel recPanel = (Panel)MiscUtils.FindControlRecursively(this, "PositionsRecordControlPanel");
    // LoadData runs first, so a hidden panel or a null DataSource means no position was found, and
    // nothing is saved.
    if ((recPanel != null && !recPanel.Visible) || this.DataSource == null) 
    {
      return;
    }

    // The following code is necessary when the record panel was
    // initially hidden and the user, after pressing some update
    // buttons, decides to display it and starts filling these
    // controls. In a normal workflow the Load function is not 
    // called in such cases and the Data Source remains null.
    JobOpeningsRecordControl parentControl = (JobOpeningsRecordControl)this.Page.FindControlRecursively("JobOpeningsRecordControl");
    if (parentControl != null && parentControl.DataSource == null)
    {
      // The parent is loaded on demand when its Load step has not filled it.
      parentControl.LoadData();
    }
    // The parent record is required and the user interface is meaningless
    // without it.
    if (parentControl == null || parentControl.DataSource == null)
    {
      // Saving is refused without a parent record; the message comes from the "Err:NoParentRecId"
      // resource.
      throw new System.Exception(this.Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
    }

    // validate the data before we save them
    this.Validate();

    // Read data from UI into the DataSource record instance.
    this.GetUIData();

    // Save runs only when some value changed. The flags below are set either way, so PreRender
    // reloads and rebinds.
    if (this.DataSource.IsAnyValueChanged)
    {
      this.DataSource.Save();
    }

    this.DataChanged = true;
    this.ResetData = true;
  }
  

  // Fill the DataSource record instance with the data provided
  //  by the corresponding UI controls of the Data Container.
  // Called by SaveData.
  
  public virtual void GetUIData()
  {
    this.GetTitle();
  }
  

  public virtual void GetTitle()
  {
  }
  

  public virtual WhereClause CreateWhereClause()
  {
    // The filter on the shared PositionsTable.Instance is cleared before building, so no earlier
    // InnerFilter narrows this query.
    PositionsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

    KeyValue filterKeyValue = new KeyValue();
    // Create a custom where clause for all columns that 
    //   include unprocessed filter parameters

    JobOpeningsRecordControl parentControl = MiscUtils.FindControlRecursively(this.Page, "JobOpeningsRecordControl") as JobOpeningsRecordControl;
    if (parentControl != null && parentControl.GetRecord() != null)
    {
      wc.iAND(BasePositionsTable.ID0,BaseFilter.ComparisonOperator.EqualsTo,parentControl.GetRecord().JobPosition.ToString());
      filterKeyValue.AddElement(BasePositionsTable.ID0.InternalName, parentControl.GetRecord().JobPosition.ToString());
    }
    else
    {
      // A cleared RunQuery makes LoadData bind an empty PositionsRecord and hide the panel.
      wc.RunQuery = false;
      return wc;
    }
    // The key is stored in Session only when a parent record exists, so the search overload
    // rebuilds the same ID0 filter from it. Otherwise the earlier value stays.
    System.Web.HttpContext.Current.Session["PositionsRecordControlWhereClause"] = filterKeyValue.ToXmlString();
    return wc;
  }
  

  /// <summary>
  /// The search arguments are not used here. The filter comes only from the Session key. If that
  /// key is missing or not key XML, the clause has no condition.
  /// </summary>
  public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
  {
PositionsTable.Instance.InnerFilter = null;
    WhereClause wc = new WhereClause();

    // Create a custom where clause for all columns that 
    //   include unprocessed filter parameters

  string prevWC = System.Web.HttpContext.Current.Session["PositionsRecordControlWhereClause"] as string;
  if (prevWC != null && KeyValue.IsXmlKey(prevWC)) 
  {
      KeyValue kv = KeyValue.XmlToKey(prevWC);
      if (kv != null && kv.ContainsColumn(BasePositionsTable.ID0))
        wc.iAND(BasePositionsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(BasePositionsTable.ID0).ToString());
  }
    return wc;
  }
  

  // called for every suggested result
  public virtual bool FormatSuggestions(string prefixText, string resultItem, 
    int columnLength, string AutoTypeAheadDisplayFoundText,
    string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList) {
    
    // Case-insensitive position of prefixText under the current culture, or -1 if absent. Without
    // a match, only the "anywhereinstring" mode can still add the item.
    int resultIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(
      prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
    string tmpResultItem = null;    // string containing the formatted result-item
    // boolean variables used to indicate that prefixText must be found on other positions of a string, if it has not been found on the 1. position (of a string "startswith").
    bool resultFoundInWordSeperator = false;
    bool resultWasAdded = false;    // boolean variable used to indicate that at least result item was added to the list of suggestions
    
    // special case: if all words starting with "prefixText" shall be displayed (prefixText = beginning of a word)
    if ( StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") &&
      resultIndex != 0)
   {
    
    // behind each WordSeperator (" ", ",", ";") the prefixText shall be first on the string
    // so we search the 1. occurrence (this is not necessarily "resultItem".IndexOf("*pre")
    // because prefixText "prefoo" will return " prefoo"

      System.Text.RegularExpressions.Regex normalMatch = new System.Text.RegularExpressions.Regex(AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // AutoTypeAheadWordSeparators is placed directly before prefixText in the pattern, so it
        // must be valid regex syntax.
        if (normalMatch.IsMatch(resultItem))
        {
          //search position of a " " (or other worsSeperator) immediately on left of prefixText
          resultIndex = normalMatch.Match(resultItem).Index;
          resultFoundInWordSeperator = true;
        }
      
      // check if the prefixText is in the middle of a word
      // e.g. "," or " " is contained in the searchstring
      if (resultIndex < 0 || resultItem[resultIndex].ToString() != " ")
      {
        // all strings until (and without) the 1. word seperator
        System.Text.RegularExpressions.Regex wordSeperatorMatch = 
          new System.Text.RegularExpressions.Regex("\\S*" + AutoTypeAheadWordSeparators + System.Text.RegularExpressions.Regex.Escape(prefixText),
          System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (wordSeperatorMatch.IsMatch(resultItem)) 
        {
          // _resultIndex now points to the worsSeperator after the _resultIndex
          resultIndex = wordSeperatorMatch.Match(resultItem).Index;
          resultFoundInWordSeperator = true;
        }

      }
      
    }

    // special format for each string
    if (resultIndex == 0 || resultFoundInWordSeperator || 
         StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")
      )
    {
    // search the 1. occurence of prefixText (ignoring upper/lower case) in resultItem
      if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
      {
        // find all characters until (and without) the 1. " " (or other word seperators) before prefixText
        // so eg prefixText = "foo" searching in "A foobar bar foobar" will result in tmpResultItem = "... foobar bar foobar"
        System.Text.RegularExpressions.Regex findAllCharUntilWordSeporator = 
          new System.Text.RegularExpressions.Regex("\\S*" + System.Text.RegularExpressions.Regex.Escape(prefixText),
          System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        // In "anywhereinstring" mode the index moves back to the start of the word holding the
        // match. For example, prefix "foo" in "A barfoo" gives index 2.
        if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && 
          findAllCharUntilWordSeporator.IsMatch(resultItem))
        {
          resultIndex = findAllCharUntilWordSeporator.Match(resultItem).Index;
          resultFoundInWordSeperator = true;
        }

        // length of resultItem shorter than column width ?
        if ((resultItem.Length - resultIndex) <= columnLength)
        {
          // found string is at the beginning of resultItem ?
          if (resultIndex == 0)
          {
            // Worked numbers with columnLength 20 and a 30-character item. At index 0 the output
            // is the first 17 characters plus "...". At index 5 it is "..." plus 14 characters
            // plus "...". Both come to 20 characters.
            tmpResultItem = resultItem;
          }
          else
          {    
            // result is showed in columnLength beginning with after prefixText until End of String 
            tmpResultItem = "..." + resultItem.Substring(resultIndex, (resultItem.Length - resultIndex));
          }
        }    
        // !!! result to long for TextBox (takes it from prefixText to the last character)
        else if (resultIndex == 0)
        {
          // result in this case starts with prefixText, because of te lack of space to display more
          tmpResultItem = resultItem.Substring(resultIndex, columnLength - 3) + "...";
        }
        
        // !!! result to long for TextBox (takes it from prefixText to the last character)
        else
        {
          // result in this case includes prefixText as middle of the string it shows
          // because of lack of space for additional '...'
          tmpResultItem = "..." + resultItem.Substring(resultIndex, columnLength - 6) + "...";
        }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
      {
        // max of prefixText to be displayed in the middle, so it is possible to first show "inform..." at the beginning
        int maxMiddlePartLength = columnLength / 2;

        // special cases, where the prefixText must not shown in the middle:
        if (resultItem.Length <= columnLength)
        {
          // string is shorter than displayed => no conversion
          tmpResultItem = resultItem;
        }
        else if ((resultIndex + prefixText.Length) == columnLength)
        {
          // prefixText is on the end of the string
          tmpResultItem = resultItem.Substring(0, columnLength) + "...";
        }
        else if ((resultItem.Length - resultIndex) < maxMiddlePartLength)
        {
          // prefixText is near to the end of the string
          tmpResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength);
        }
        else if (resultIndex <= maxMiddlePartLength)
        {
          // prefixText is near to the beginning of the string, so the middle automatically displays the beginning of the string
          tmpResultItem = resultItem.Substring(0, columnLength) + "...";
        }
        else
        {
          // prefixText is somewhere in the middle of the String so display ... | to prefix of prefixText | prefixText | postfix of prefixText | ...
          tmpResultItem = "..." + resultItem.Substring(resultIndex - maxMiddlePartLength, columnLength) + "...";
        }
      }
      else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
      {
        // positions the pointer on the 1. occurrence of a word seperator (" ", ",", ";") before prefixText
        System.Text.RegularExpressions.Regex wordSeperatorMatch = 
          new System.Text.RegularExpressions.Regex("\\s", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // The cut point moves to the first whitespace after the match, or to the end of the
        // string if there is none.
        int matchEnd = resultItem.IndexOf(prefixText, Math.Max(resultIndex, 0), StringComparison.CurrentCultureIgnoreCase);
        matchEnd = (matchEnd < 0) ? resultIndex + 1 : matchEnd + prefixText.Length;
        if (wordSeperatorMatch.IsMatch(resultItem, matchEnd)) 
        {
          // position set on the wordSeperator after the prefixText
          resultIndex = wordSeperatorMatch.Match(resultItem, matchEnd).Index;
        } 
        else 
        {
          // if no word Seperator is after the prefixText (prefixText may be at the end of the string), set _resultIndex = max.length of resultItem
          resultIndex = resultItem.Length;
        }
        // this logical bug may happen at the end
        if (resultIndex > resultItem.Length)
        {
          resultIndex = resultItem.Length;
        }

        // possibilities for displaying the tmpResultItem
        if (resultIndex <= columnLength)
        {
          if (resultIndex == resultItem.Length)
          {
            // if position of next resultSeperator is outside and also full string is shorter than display
            tmpResultItem = resultItem.Substring(0, resultIndex);
          }
          else 
          {
            // else (prefix+prefixText+postfix) shorter than columnLength: displaying from 0 to the next word seperator
            tmpResultItem = resultItem.Substring(0, resultIndex) + "...";
          }
        }
        // !!! result to long for TextBox (takes it from prefixText to the next resultItem)
        else if (resultIndex == resultItem.Length)
        {
          // Show just the last part of string, as is no more characters after the end of '__prefixTextupfi'
          tmpResultItem = "..." + resultItem.Substring
            (resultIndex - (columnLength - 3), columnLength - 3);
        }
        else
        {
          // With columnLength 20 and whitespace at 30, this gives "..." plus characters 16 to 29
          // plus "...", which is 20 characters.
          tmpResultItem = "..." + resultItem.Substring
            (resultIndex - (columnLength - 6), columnLength - 6) + "...";
        }
      }
    
      // check if there is a \n in resultItem and cut the next sentence after it
      System.Text.RegularExpressions.Regex lineMatch = new System.Text.RegularExpressions.Regex("(\r\n|\n)",
        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      int posNewLine = -1, posPrefixText = -1;
      // From here on, tmpResultItem is trimmed to the line that holds prefixText. Text after the
      // next line break goes, and a trailing "..." is kept.
      posPrefixText = tmpResultItem.IndexOf(prefixText, System.StringComparison.CurrentCultureIgnoreCase);
      if (lineMatch.IsMatch(tmpResultItem, posPrefixText))
      {
        posNewLine = lineMatch.Match(tmpResultItem, posPrefixText).Index;
      }
      if (posNewLine > -1)
      {
        if (tmpResultItem.EndsWith("..."))
        {
          tmpResultItem = tmpResultItem.Substring(0, posNewLine) + "...";
        } 
        else 
        {
          tmpResultItem = tmpResultItem.Substring(0, posNewLine);
        }
      }
    
      // check if there is a \r in resultItem and cut the sentence before it
      System.Text.RegularExpressions.Regex crMatch = new System.Text.RegularExpressions.Regex("(\r\n|\n)",
        System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
      // The right-to-left search finds the last line break before prefixText. Everything up to and
      // including that break is dropped, and a leading "..." is kept.
      int posNewCrPage = -1;
      if (crMatch.IsMatch(tmpResultItem, posPrefixText))
      {
        posNewCrPage = crMatch.Match(tmpResultItem, posPrefixText).Index;
      }
      if (posNewCrPage > -1)
      {
        if (tmpResultItem.StartsWith("..."))
        {
          tmpResultItem = "..." + tmpResultItem.Substring(posNewCrPage + crMatch.Match(tmpResultItem, posPrefixText).Length);
        }
        else
        {
          tmpResultItem = tmpResultItem.Substring(posNewCrPage + crMatch.Match(tmpResultItem, posPrefixText).Length);
        }
      }
   
      // adding the result to resultList
      if (tmpResultItem != null && !resultList.Contains(tmpResultItem))
      {
        // Duplicates are not added; the method then returns false for this item.
        resultList.Add(tmpResultItem);
        resultWasAdded = true;
      }
    }

    return resultWasAdded;   //were there some formatted results added ? 
  }
  

// state variable indicating new record
  private bool _IsNewRecord = true;
  

  // state variable indicating if data changed
  private bool _DataChanged = false;
  private bool _ResetData = false;

  // hashtable to store information about the data from ui
  // this will tell if the data has really changed during postback
  private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();

  // Record level methods


  public virtual void Validate()
  {}
  

  public virtual void Delete()
  {
    // A record never saved has no key, so there is nothing to delete.
    if (this.IsNewRecord)
    {
      return;
    }

    // RecordUniqueId is the key XML written by DataBind and carried in ViewState.
    KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
    BasePositionsTable.DeleteRecord(pk);
  }
  

  protected virtual void Control_PreRender(object sender, EventArgs e)
  {
    try {
      // The transaction is ended in finally, so it also closes on the early return and on
      // exceptions.
      DbUtils.StartTransaction();
      // Call the registering as early as possible in the page load so that other controls can use the 
      // Script Manager sooner

      RegisterPostback();

      // Reload is skipped when the page has errors or nothing asked for it (no refresh, change or
      // reset). The bound values then stay as they are.
      if (this.Page.ErrorOnPage || !(this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
        return;

      this.LoadData();
      this.DataBind();

    }
    catch (Exception ex) {
      // Exceptions are shown to the user as a script alert and are not rethrown.
      MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally {
      DbUtils.EndTransaction();
    }
  }
  

  protected override void LoadViewState(object savedState) {
    base.LoadViewState(savedState);
    // IsNewRecord travels as the text "True" or "False". A missing or empty value leaves the
    // current flag.
    string isNewRecord = (string)this.ViewState["IsNewRecord"];
    if (isNewRecord != null && isNewRecord.Length > 0)
      this.IsNewRecord = Boolean.Parse(isNewRecord);
    string checkSum = (string)this.ViewState["CheckSum"];
    // CheckSum is restored only when non-empty, so a null or empty value keeps the current one.
    if (checkSum != null && checkSum.Length > 0)
      this.CheckSum = checkSum;
  }
  

  protected override object SaveViewState() {
    this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString(); 
    this.ViewState["CheckSum"] = this.CheckSum; 

    return base.SaveViewState();
  }
  
#endregion

#region Public Properties

  public virtual System.Collections.Hashtable PreviousUIData
  {
    get {
      return _PreviousUIData;
    }
    set {
      _PreviousUIData = value;
    }
  }
  
  
  public virtual bool IsNewRecord {
    get {
      return _IsNewRecord;
    }
    set {
      _IsNewRecord = value;
    }
  }
  

  public virtual bool DataChanged {
    get {
      return _DataChanged;
    }
    set {
      _DataChanged = value;
    }
  }
  
  public virtual bool ResetData {
    get {
      return _ResetData;
    }
    set {
      _ResetData = value;
    }
  }

  public string RecordUniqueId {
    get {
      return (string)this.ViewState["BasePositionsRecordControl_Rec"];
    }
    set {
      this.ViewState["BasePositionsRecordControl_Rec"] = value;
    }
  }

  public PositionsRecord DataSource {
    get {
      return (PositionsRecord)_DataSource;
    }
    set {
      _DataSource = value;
    }
  }

  // To customize, override this method in PositionsRecordControl.
  public virtual string CheckSum {
    get {
      return _checkSum;
    }
    set {
      _checkSum = value;
    }
  }

  // Used only for grids with "page" navigation mode.
  public virtual int TotalPages {
    get {
      return _TotalPages;
    }
    set {
      _TotalPages = value;
    }
  }

  // Typed accessor to PageIndex property.
  // Used only for grids with "page" navigation mode.
  public virtual int PageIndex {
    get {
      return _PageIndex;
    }
    set {
      _PageIndex = value;
    }
  }

  // PageSize property declaration
  public int PageSize {
    get {
      return _PageSize;
    }
    set {
      _PageSize = value;
    }
  }

  // TotalRecords property declaration
  // If it does not contain the total records count, set it so
  // that TotalPages is also computed.
  // Used only for grids with "page" navigation mode.
  public int TotalRecords {
    get {
      return _TotalRecords;
    }
    set {
      if(PageSize > 0) 
      {
        // TotalPages is the ceiling of records divided by page size. For example, 45 records with
        // PageSize 20 give 3. It is computed only when PageSize is above zero, so PageSize must be
        // set first.
        TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(PageSize)));
      }
      _TotalRecords = value;
    }
  }

  // Used only for grids with "page" navigation mode.
  public virtual bool DisplayLastPage {
    get {
      return _DisplayLastPage;
    }
    set {
      _DisplayLastPage = value;
    }
  }

  public KeyValue SelectedParentKeyValue 
  {
    get { return selectedParentKeyValue; }
    set { selectedParentKeyValue = value; }
  }
  
  // Typed accessor to Web Control 'Title'
  public System.Web.UI.WebControls.Literal Title {
    get {
      // The control tree is searched on every access; the result is not cached.
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Title");
    }
  }
  

  // Typed accessor to Web Control 'TitleLabel'
  public System.Web.UI.WebControls.Literal TitleLabel {
    get {
      return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "TitleLabel");
    }
  }
  
#endregion

#region Declarations

  private PositionsRecord _DataSource;
  private string _checkSum;
  private int _TotalPages;
  private int _PageIndex;
  private int _PageSize;
  private int _TotalRecords;
  private bool _DisplayLastPage;
  private KeyValue selectedParentKeyValue;
  
#endregion

#region "Helper Properties"
  
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }
  

  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    PositionsRecord rec = null; 
    try {
      rec = this.GetRecord();
    }
    catch {}
    // Failures reading the record are ignored here. Only a URL holding a "{" placeholder needs the
    // record, and without one it throws.
    if (rec == null && url.IndexOf("{") >= 0) 
      throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
    return this.EvaluateExpressions(url, arg, rec, bEncrypt);
  }
  

  public virtual PositionsRecord GetRecord()
  {
    // Lookup order: the bound DataSource, then a reload by the ViewState key, else null.
    if (this.DataSource != null)
      return (PositionsRecord)this.DataSource;
    
    if (this.RecordUniqueId != null)
      return BasePositionsTable.GetRecord(this.RecordUniqueId, true);
    
    return null;
  }

  public new JobApplication.UI.BaseApplicationPage Page {
    get { 
      // The cast throws InvalidCastException if the hosting page is not a BaseApplicationPage.
      return ((JobApplication.UI.BaseApplicationPage)(base.Page));
}
  }
  
#endregion

}
  

  #endregion

  

  #region Class JobApplication.UI.Controls.SelectJobOpenings.PositionsRecordControl

  
/// <summary>
/// Empty subclass; overrides of the base behaviour go here.
/// </summary>
public class PositionsRecordControl : BasePositionsRecordControl
{
        
}
  

  #endregion

}
