using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Threading;
using BaseClasses.Utils;
using BaseClasses.Data;
using JobApplication.Business;
using JobApplication;
using JobApplication.Data;
using JobApplication.UI;

namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
// Base class for the EmploymentHistoryTableControl control on the ShowApplications page.
// Do not modify this class. Instead override any method in EmploymentHistoryTableControl.
public class BaseEmploymentHistoryTableControl : BaseApplicationTableControl
{
        
// To customize, override this method in EmploymentHistoryTableControl.
public BaseEmploymentHistoryTableControl()
{
  this.Init += new EventHandler(Control_Init);
  this.Load += new EventHandler(Control_Load);
  this.PreRender += new EventHandler(Control_PreRender);
}


// Read data from database. To customize, override this method in EmploymentHistoryTableControl.
public virtual void  LoadData()
{
  try {
    // With no parent application row, CreateWhereClause sets RunQuery to false, so the table shows
    // no stored rows and only any pending new rows, and the database is not queried.
    WhereClause wc = CreateWhereClause();
    if (wc != null && ! wc.RunQuery) {
      // Initialize an empty array of records
      ArrayList alist = new ArrayList(0);
      Type myType = typeof(EmploymentHistoryRecord);
      this.DataSource = (EmploymentHistoryRecord[])(alist.ToArray(myType));
      AddNewRecords();
      return;
    }

    OrderBy orderByClause = CreateOrderBy();

    // This must run before TotalRecords is set, because that setter works out TotalPages only when
    // PageSize is above zero. Otherwise TotalPages keeps its old value.
    GetPageSize();

    this.TotalRecords = BaseEmploymentHistoryTable.GetRecordCount(wc);

    // Adjust the current page index if needed depending on the total number of records that met the filter if any.
    if (this.TotalPages <= 0 || this.PageIndex < 0) {
      this.PageIndex = 0;
    } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
      this.PageIndex = this.TotalPages - 1;
    }

    if (this.TotalRecords <= 0) {
      // Initialize an empty array of records
      ArrayList alist = new ArrayList(0);
      Type myType = typeof(EmploymentHistoryRecord);
      this.DataSource = (EmploymentHistoryRecord[])(alist.ToArray(myType));
    } else if (this.AddNewRecord > 0) {
      
      // The re-query is suppressed when appending new records
      ArrayList alist = new ArrayList(0);
      foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
      {
        // New rows are skipped here because AddNewRecords adds them back at the front.
        if (! recControl.IsNewRecord) {
          
          recControl.DataSource = recControl.GetRecord();
          recControl.GetUIData();
          alist.Add(recControl.DataSource);
          this.UIData.Add(recControl.PreservedUIData());
        }
      }
      Type myType = typeof(EmploymentHistoryRecord);
      this.DataSource = (EmploymentHistoryRecord[])(alist.ToArray(myType));
    } else {

      // If there are records to show then retrieve them
      this.DataSource = BaseEmploymentHistoryTable.GetRecords(wc, orderByClause, this.PageIndex, this.PageSize);
    }
    // This also runs after a normal query, so pending new rows and requested blank rows sit above
    // the stored rows.
    AddNewRecords();
  } catch (Exception ex) {
    // The inner exception's message is appended to the outer one, and the inner exception is kept
    // as the cause of the new exception.
    string errorMessage = ex.Message;

    if (ex.InnerException != null) {
      errorMessage += " InnerException: " + ex.InnerException.Message;
    }
    throw new Exception(errorMessage, ex.InnerException);
  }
}
// Populate the UI controls using the DataSource
public override void  DataBind()
{
  base.DataBind();
  if (this.DataSource == null)
    return;
  BindPaginationControls();
  Repeater detailRepeater = ((Repeater)(this.FindControl("EmploymentHistoryTableControlRepeater")));

  if (detailRepeater == null)
    return;

  // Populate the repeater control with the Databound DataSource
  detailRepeater.DataSource = this.DataSource;
  detailRepeater.DataBind();
  int index = 0;
  foreach (RepeaterItem recordItem in detailRepeater.Items)
  {
    // Loop through all rows in the table, set its DataSource and call DataBind().
    EmploymentHistoryTableControlRow recControl = ((EmploymentHistoryTableControlRow)(recordItem.FindControl("EmploymentHistoryTableControlRow")));
    // DataSource, the repeater items and UIData share indexes. AddNewRecords and LoadData insert
    // into DataSource and UIData at matching positions so that this pairing holds.
    recControl.DataSource = this.DataSource[index];
    if (this.UIData.Count > index)
      recControl.PreviousUIData = this.UIData[index];
    recControl.DataBind();
    // A row marked for deferred deletion stays bound but is hidden until SaveData deletes it.
    recControl.Visible = !InDeletedRecordIds(recControl); 
    index += 1;
  }
  SetDateLeftLabel();
  SetDateStartedLabel();
  SetEmployerLocationLabel1();
  SetEmployerNameLabel1();
  SetJobTitleLabel();
  SetFormulaControls();
}
public virtual void SetFormulaControls()
{
}
public virtual void RegisterPostback()
{
}
public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format) 
{
  FormulaEvaluator formulaEval = new FormulaEvaluator();
  formulaEval.DataSource = dataSourceForEvaluate;
	formulaEval.CallingControl = this;
  object evalResult = formulaEval.Evaluate(formula);

  // A null result gives an empty string. When format is null, the result's ToString is returned
  // unformatted.
  if (evalResult == null)
    return "";
	
  if (format != null) {
	  return BaseFormulaUtils.Format(evalResult, format);
	}

  return evalResult.ToString();
}

public virtual string EvaluateFormula(string formula) 
{
  return this.EvaluateFormula(formula, null, null);
}

public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate) 
{
  return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
}

private   List<Hashtable> _UIData = new List<Hashtable>();
public virtual List<Hashtable> UIData
{
  get
  {
    return this._UIData;
  }
  set
  {
    this._UIData = value;
  }
}
// To customize the control's default behavior, override this method in the EmploymentHistoryTableControl class.
public virtual void ResetControl()
{
  // Default sort order is reset to original setting.
  CurrentSortOrder.Reset();
  // The sort order comes back from the session when it was saved there; otherwise a fresh default
  // order is used. The page always returns to the first page.
  if (this.InSession(this, "Order_By"))
    this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
  else 
    this.CurrentSortOrder = new OrderBy(true, true);
  
  this.PageIndex = 0;
}
protected virtual void BindPaginationControls()
{
}
// Provide the base implementation for saving data.  
// To customize the default behavior, override the method in the subclass in EmploymentHistoryTableControl.  
public virtual void SaveData()
{
  // Rows marked for deferred deletion are deleted here. Other hidden rows, such as new rows
  // removed before they were saved, are neither saved nor deleted.
  foreach (EmploymentHistoryTableControlRow recControl in this.GetRecordControls())
  {
    // Once new record is saved we treat as an existing record.  That way if the panel is
    // re-checked for data multi times we don't end up adding more than one new record
    if (InDeletedRecordIds(recControl))
      recControl.Delete();
    else if (recControl.Visible)
      recControl.SaveData();
  }

  // set DataChanged to True to make sure the following query
  // will go against database to get the updated result
  this.DataChanged = true;
  //We want to go to database after a save to make sure the new/edited/deleted records show correctly...
  this.ResetData = true;
  // Once every row is saved, it counts as existing, so a later AddNewRecords pass will not carry
  // it over as a new record again.
  foreach (EmploymentHistoryTableControlRow recCtrl in this.GetRecordControls())
  {
    recCtrl.IsNewRecord = false;
  }
  // The pending deletions are done, so the list is emptied to keep those ids from hiding or
  // deleting rows again.
  this.DeletedRecordIds = null;
}

// Create the order by clause based on the current sort order. Override this method to sort by a different clause
public virtual OrderBy CreateOrderBy()
{
  return this.CurrentSortOrder;
}
private string   parentSelectedKeyValue = null;
public string ParentSelectedKeyValue
{
  get
  {
    return parentSelectedKeyValue;
  }
  set
  {
    this.parentSelectedKeyValue = value;
  }
}

// Create the Where Clause based on the filter criteria. Override to provide custom filtering
public virtual WhereClause CreateWhereClause()
{
  // Setup the WhereClause based on the magnitude and range searches.
  EmploymentHistoryTable.Instance.InnerFilter = null;
  WhereClause wc = new WhereClause();
// Create a where clause to filter based on the parent key
  // This section will only applythe filter if this control is created on a parent control
  // which passes the foreign key values as parameters.
  KeyValue PK = new KeyValue();

  ApplicationsTableControlRow parentRow = MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow") as ApplicationsTableControlRow;
  if (parentRow != null && parentRow.GetRecord() != null)
  {
    // Only employment rows whose ApplicantID equals the ID0 of the enclosing application row are
    // loaded.
    wc.iAND(BaseEmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, ((BaseApplicationsRecord)parentRow.GetRecord()).ID0.ToString());
    PK.AddElement(BaseEmploymentHistoryTable.ApplicantID.InternalName, ((BaseApplicationsRecord)parentRow.GetRecord()).ID0.ToString());
  }
  else
  {
    wc.RunQuery = false;
    return wc;
  }
  
  Context.Session["EmploymentHistoryTableControlWhereClause"] = PK.ToXmlString();
  
  return wc;
}

// Create the Where Clause based on the filter criteria. Override to provide custom filtering
public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
{
  EmploymentHistoryTable.Instance.InnerFilter = null;
  WhereClause wc = new WhereClause();

	String appRelativeVirtualPath = (String)(Context.Session["AppRelativeVirtualPath"]);
	
  // Create a where clause to filter based on the parent key
  // This section will only applythe filter if this control is created on a parent control
  // which passes the foreign key values as parameters.
  string whereKey = Context.Session["EmploymentHistoryTableControlWhereClause"] as string;
	if (whereKey != null && KeyValue.IsXmlKey(whereKey))
	{
	  KeyValue PK = KeyValue.XmlToKey(whereKey);
	
		if (PK != null && PK.ContainsColumn(BaseEmploymentHistoryTable.ApplicantID))
		{
			wc.iAND(BaseEmploymentHistoryTable.ApplicantID, BaseFilter.ComparisonOperator.EqualsTo, PK.GetColumnValue(BaseEmploymentHistoryTable.ApplicantID).ToString());
		}
	}
return wc;
}

	

	

public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, System.Collections.ArrayList resultList)
{
  // The match is case-insensitive under the current culture. A result of -1 means the prefix was
  // not found.
  int matchedIndex = resultItem.ToUpper(Thread.CurrentThread.CurrentCulture).IndexOf((prefixText).ToUpper(Thread.CurrentThread.CurrentCulture));
	string substrResult = null;
  
	bool prefixMatchedWithSeparator = false;
	bool suggestionsFormatted = false;
  

	// In word-start mode, a match in mid-word does not count. The match must follow one of the
	// word separators.
	if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(@"wordsstartingwithsearchstring") && matchedIndex != 0)
	{
	   //Value at the character matching the searchText
		Regex regExp = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
	  
		//Case where value word starts with search text by using only one space as Word separator 
		if (regExp.IsMatch(resultItem))
		{
		    matchedIndex = regExp.Match(resultItem).Index;
		    prefixMatchedWithSeparator = true;
		}

		//Case where value word starts with search text by using multiple spaces as Word separator
		if (resultItem[matchedIndex].ToString() != " ")
		{
		    Regex regExp1 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

			if (regExp1.IsMatch(resultItem))
			{
				matchedIndex = regExp1.Match(resultItem).Index;
				prefixMatchedWithSeparator = true;
			}
		}
	}

	if (matchedIndex == 0 || prefixMatchedWithSeparator == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(@"anywhereinstring"))
	{
		    if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(@"atbeginningofmatchedstring"))
		    {
			  Regex regExp = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);

			  if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(@"anywhereinstring") && regExp.IsMatch(resultItem))
			  {
			      matchedIndex = regExp.Match(resultItem).Index;
			      prefixMatchedWithSeparator = true;
			  }
			
			  // In this mode the shown text starts at the match. For example, with columnLength 10
			  // and a 20-character item matched at 0, the first 7 characters plus "..." fill
			  // exactly 10. A match further in reserves 6 characters, for an ellipsis on both
			  // sides.
			  if ((resultItem.Length - matchedIndex) <= columnLength)
			  {
			      if (matchedIndex == 0)
				      substrResult = resultItem;
			      else
				      substrResult = "..." + resultItem.Substring(matchedIndex, resultItem.Length - matchedIndex);
			  }
			  else 
			  {
				  if (matchedIndex == 0)
					  substrResult = resultItem.Substring(matchedIndex, (columnLength - 3)) + "...";
				  else
					  substrResult = "..." + resultItem.Substring(matchedIndex, (columnLength - 6)) + "...";
			  }
		   }
		   else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(@"inmiddleofmatchedstring"))
		   {
		   	
			    // The match is centred by taking about half the column width of context before it.
			    // For example, with columnLength 20, 10 characters come before the match.
			    int addLength = (columnLength / 2); //Additional number of characters to show

					if ((resultItem.Length) <= columnLength)
						substrResult = resultItem;
					else if (((matchedIndex + prefixText.Length) == columnLength))
						substrResult = resultItem.Substring(0, columnLength) + "...";	  
			    else if ((resultItem.Length - matchedIndex) < addLength)
					substrResult = "..." + resultItem.Substring((resultItem.Length - columnLength), columnLength);
					else if (matchedIndex <= (addLength))
				    substrResult = resultItem.Substring(0, columnLength) +"...";
			    else
				    substrResult = "..." + resultItem.Substring((matchedIndex - addLength), columnLength) +"...";		  
		   }
		   else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals(@"atendofmatchedstring"))
		   { 
				//Test the string to find the next space. If the space is found the text should stop with the found word. 
				//If the next space is not found then the text should stop with the whole matched string.
		   	 
				Regex regExp = new Regex(@"\s", RegexOptions.IgnoreCase);

				// The text is extended to the end of the word containing the match, or to the end
				// of the item when no whitespace follows.
				int matchEnd = resultItem.IndexOf(prefixText, Math.Max(matchedIndex, 0), StringComparison.CurrentCultureIgnoreCase);
				matchEnd = (matchEnd < 0) ? matchedIndex + 1 : matchEnd + prefixText.Length;
				if (regExp.IsMatch(resultItem, matchEnd))
				{
						matchedIndex = regExp.Match(resultItem, matchEnd).Index;
				}
				else
				{
						matchedIndex = resultItem.Length;
				}

				if (matchedIndex > resultItem.Length)
					matchedIndex = resultItem.Length;
				
				if (matchedIndex <= columnLength)
				{
					if (matchedIndex == resultItem.Length)
						substrResult = resultItem.Substring(0, matchedIndex);
					else
						substrResult = resultItem.Substring(0, matchedIndex) + "...";
				}
				else
				{
				  if (matchedIndex == resultItem.Length)
						substrResult = "..." + resultItem.Substring((matchedIndex - (columnLength -3)), (columnLength -3));
				  else
						substrResult = "..." + resultItem.Substring((matchedIndex - (columnLength -6)), (columnLength -6)) + "...";
				}
		  }
		    
		  // Text is then cut at the nearest line break after the match and at the nearest one
		  // before it, so a suggestion never spans lines.
		  int matchedSubStringIndex = substrResult.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);

		  //Case where line breaks are present in the beginning of the resultset
		  Regex patternFwd = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
			int lineBreakFwdIndex = -1; 
							if (patternFwd.IsMatch(substrResult, matchedSubStringIndex))
							   lineBreakFwdIndex = patternFwd.Match(substrResult, matchedSubStringIndex).Index;

			if (lineBreakFwdIndex > -1)
			{
				if (substrResult.EndsWith("..."))
					substrResult = substrResult.Substring(0, lineBreakFwdIndex) + "...";
				else
					substrResult = substrResult.Substring(0, lineBreakFwdIndex);
			}

		  //Case where line breaks are present at the end of the resultset
		  Regex patternRev = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
			int lineBreakRevIndex = -1;
						  if (patternRev.IsMatch(substrResult, matchedSubStringIndex))
							   lineBreakRevIndex = patternRev.Match(substrResult, matchedSubStringIndex).Index;
						  if (lineBreakRevIndex > -1)
							  {
								  if (substrResult.StartsWith("..."))
									   substrResult = "..." + substrResult.Substring(lineBreakRevIndex + patternRev.Match(substrResult, matchedSubStringIndex).Length);
								  else
									   substrResult = substrResult.Substring(lineBreakRevIndex + patternRev.Match(substrResult, matchedSubStringIndex).Length);

							  }

		 if (substrResult != null) 
		 {
		    if (resultList.Contains("\"" + substrResult + "\"") == false)
		    {
			    // Each added suggestion is wrapped in double quotes.
			    resultList.Add("\"" + substrResult + "\"");
			    suggestionsFormatted = true;
		    }
	     }
}
 return suggestionsFormatted;
}
protected virtual void GetPageSize()
{
}
protected virtual void AddNewRecords()
{
  ArrayList newRecordList = new ArrayList();
  List<Hashtable> uiDataList = new List<Hashtable>();
  // Add any new record to the array list.
  if (!this.ResetData)
  {
    Repeater rep = ((Repeater)(this.FindControl("EmploymentHistoryTableControlRepeater")));

    if (rep == null)
      return;

    foreach (RepeaterItem repItem in rep.Items)
    {
      EmploymentHistoryTableControlRow recControl = ((EmploymentHistoryTableControlRow)(repItem.FindControl("EmploymentHistoryTableControlRow")));
      // Loop through all rows in the table, set its DataSource and call DataBind().
      if (recControl.Visible && recControl.IsNewRecord) {
        EmploymentHistoryRecord rec = new EmploymentHistoryRecord();

      // Only fields the user filled in are parsed, so empty inputs leave the record's defaults.
      if (recControl.DateLeft.Text != "")
        rec.Parse(recControl.DateLeft.Text, BaseEmploymentHistoryTable.DateLeft);
      if (recControl.DateStarted.Text != "")
        rec.Parse(recControl.DateStarted.Text, BaseEmploymentHistoryTable.DateStarted);
      if (recControl.EmployerLocation.Text != "")
        rec.Parse(recControl.EmployerLocation.Text, BaseEmploymentHistoryTable.EmployerLocation);
      if (recControl.EmployerName.Text != "")
        rec.Parse(recControl.EmployerName.Text, BaseEmploymentHistoryTable.EmployerName);
      if (recControl.JobTitle.Text != "")
        rec.Parse(recControl.JobTitle.Text, BaseEmploymentHistoryTable.JobTitle);

        uiDataList.Add(recControl.PreservedUIData());
        newRecordList.Add(rec);
        
      }
    }
  }

  // Each blank row is inserted at index 0, so the requested blank rows end up above the
  // carried-over new rows.
  for (int ctr = 1; ctr <= this.AddNewRecord; ctr++) {
    newRecordList.Insert(0, new EmploymentHistoryRecord());
    uiDataList.Insert(0, new Hashtable());
  }
	// This is reset so that the blank rows are added only once, not again on the next load.
	this.AddNewRecord = 0;
  if(newRecordList.Count > 0) {
    // Add records to the existing list.
    ArrayList alist = new ArrayList(this.DataSource);
    alist.InsertRange(0, newRecordList);
    Type myType = typeof(EmploymentHistoryRecord);
    this.DataSource = (EmploymentHistoryRecord[])(alist.ToArray(myType));
  }
  if (uiDataList.Count > 0)
    this.UIData.InsertRange(0, uiDataList);
}




private   int _PageSize;
public   int PageSize
{
  get
  {
    return _PageSize;
  }
  set
  {
    this._PageSize = value;
  }

}

private   int _PageIndex;

public   int PageIndex
{
  get
  {
    return _PageIndex;
  }
  set
  {
    this._PageIndex = value;
  }
}
private   int _TotalRecords;
public   int TotalRecords
{
  get
  {
    return _TotalRecords;
  }
  set
  {
    // The page count is rounded up. For example, 21 records at 10 per page give 3 pages. When
    // PageSize is zero or below, TotalPages is left unchanged.
    if(this.PageSize > 0)
      this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
    this._TotalRecords = value;
  }

}

private   int _TotalPages;
public   int TotalPages
{
  get
  {
    return _TotalPages;
  }
  set
  {
    this._TotalPages = value;
  }

}

private   bool _DisplayLastPage;
public   bool DisplayLastPage
{
  get
  {
    return _DisplayLastPage;
  }
  set
  {
    this._DisplayLastPage = value;
  }
}

private   bool _DataChanged = false;

public   bool DataChanged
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

private   bool _ResetData = false;
public   bool ResetData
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

private   int _AddNewRecord = 0;
public   int AddNewRecord
{
  get
  {
    return this._AddNewRecord;
  }
  set
  {
    this._AddNewRecord = value;
  }
}


private   OrderBy _CurrentSortOrder;
public   OrderBy CurrentSortOrder
{
  get
  {
    return _CurrentSortOrder;
  }
  set
  {
    _CurrentSortOrder = value;
  }
}

private   EmploymentHistoryRecord[] _DataSource = null;
public   EmploymentHistoryRecord[] DataSource
{
  get
  {
    return _DataSource;
  }
  set
  {
    this._DataSource = value;
  }
}

public   LinkButton DateLeftLabel
{
  get
  {
    return (LinkButton)MiscUtils.FindControlRecursively(this, "DateLeftLabel");
  }
}

public   LinkButton DateStartedLabel
{
  get
  {
    return (LinkButton)MiscUtils.FindControlRecursively(this, "DateStartedLabel");
  }
}

public   LinkButton EmployerLocationLabel1
{
  get
  {
    return (LinkButton)MiscUtils.FindControlRecursively(this, "EmployerLocationLabel1");
  }
}

public   LinkButton EmployerNameLabel1
{
  get
  {
    return (LinkButton)MiscUtils.FindControlRecursively(this, "EmployerNameLabel1");
  }
}

public   LinkButton JobTitleLabel
{
  get
  {
    return (LinkButton)MiscUtils.FindControlRecursively(this, "JobTitleLabel");
  }
}






        private string   _DeletedRecordIds = null;
public string DeletedRecordIds
{
  get { 
    return _DeletedRecordIds;
  }
  set {
    this._DeletedRecordIds = value;
  }
}

public void AddToDeletedRecordIds(EmploymentHistoryTableControlRow rec)
{
  // New rows have no stored record to delete, so they are never listed.
  if (rec.IsNewRecord) {
    return;
  }
  
  // Ids are stored as "[id]" joined by commas. The brackets stop id 1 from matching inside [12].
  if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
  {
    this.DeletedRecordIds += ",";
  }

  this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
}

protected virtual bool InDeletedRecordIds(EmploymentHistoryTableControlRow rec)
{
  if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
    return false;

  return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
}




public virtual void SetDateLeftLabel()
{
}

public virtual void SetDateStartedLabel()
{
}

public virtual void SetEmployerLocationLabel1()
{
}

public virtual void SetEmployerNameLabel1()
{
}

public virtual void SetJobTitleLabel()
{
}





// Read the database and refresh the row's UI. To customize the behavior, override this method in EmploymentHistoryTableControl.
protected   virtual void Control_PreRender(object sender, EventArgs e)
{
  try {
    BaseClasses.Utils.DbUtils.StartTransaction();
    RegisterPostback();
    // The data is reloaded only on a refresh, after a sort, save or delete, or when a reset is
    // requested, and never when the page already shows an error.
    if (!Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
    {
      this.LoadData();
      this.DataBind();
    }
  } catch (Exception ex) {
    // Errors while loading are shown to the user as a script alert instead of being thrown. The
    // transaction is ended in either case.
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
  } finally {
    BaseClasses.Utils.DbUtils.EndTransaction();
  }
}


        




        // Save filter crtieria to session.
protected   override void SaveControlsToSession()
{
  base.SaveControlsToSession();

  // Save filter controls to values to session.
  if (this.CurrentSortOrder != null)
    SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
  SaveToSession(this, "Page_Index", this.PageIndex.ToString());
  SaveToSession(this, "Page_Size", this.PageSize.ToString());
    // Deferred deletions are kept with the sort and paging state, so they survive until SaveData
    // runs.
    SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
}
protected void SaveControlsToSession_Ajax()
{
	this.Context.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
}
// Clear filter controls values from session.
protected   override void ClearControlsFromSession()
{
  base.ClearControlsFromSession();
  
  // Clear filter controls values from session.
  RemoveFromSession(this, "Order_By");
  RemoveFromSession(this, "Page_Index");
  RemoveFromSession(this, "Page_Size");
  RemoveFromSession(this, "DeletedRecordIds");
}
// Load view state for sorting and pagination
protected   override void LoadViewState(object savedState)
{
  base.LoadViewState(savedState);
  // These view state keys must match the ones written in SaveViewState.
  string orderByStr = ((string)(ViewState["EmploymentHistoryTableControl_OrderBy"]));

  if (orderByStr != null && orderByStr.Length > 0)
  {
    CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
  } 
  else 
  {
    CurrentSortOrder = new OrderBy(true, true);
  }
  if (ViewState["Page_Index"] != null)
    this.PageIndex = ((int)(ViewState["Page_Index"]));

  if (ViewState["Page_Size"] != null)
    this.PageSize = ((int)(ViewState["Page_Size"]));

  // A missing entry gives null, which means there are no pending deletions.
  this.DeletedRecordIds = ((string)(ViewState["DeletedRecordIds"]));
}
protected   override object SaveViewState()
{
  // Save the sort order and total page count
  if (this.CurrentSortOrder != null) {
    ViewState["EmploymentHistoryTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
  }
  ViewState["Page_Index"] = this.PageIndex;
  ViewState["Page_Size"] = this.PageSize;
  ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
  return base.SaveViewState();
}
  
  
  
  

  
  
// Sort the control based on the SortExpression
public   virtual void DateLeftLabel_Click(Object sender, EventArgs args)
{
  // Clicking a new column replaces the whole sort with that column ascending. Clicking the current
  // sort column reverses its direction.
  OrderByItem sd = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.DateLeft);
  if (sd == null) {
    this.CurrentSortOrder.Reset();
    this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.DateLeft, OrderByItem.OrderDir.Asc);
    
  } else {
    sd.Reverse();
  }

  // This makes Control_PreRender reload the data in the new order.
  this.DataChanged = true;
}
  
  
// Sort the control based on the SortExpression
public   virtual void DateStartedLabel_Click(Object sender, EventArgs args)
{
  OrderByItem sd = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.DateStarted);
  if (sd == null) {
    this.CurrentSortOrder.Reset();
    this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.DateStarted, OrderByItem.OrderDir.Asc);
    
  } else {
    sd.Reverse();
  }

  this.DataChanged = true;
}
  
  
// Sort the control based on the SortExpression
public   virtual void EmployerLocationLabel1_Click(Object sender, EventArgs args)
{
  OrderByItem sd = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.EmployerLocation);
  if (sd == null) {
    this.CurrentSortOrder.Reset();
    this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.EmployerLocation, OrderByItem.OrderDir.Asc);
    
  } else {
    sd.Reverse();
  }

  this.DataChanged = true;
}
  
  
// Sort the control based on the SortExpression
public   virtual void EmployerNameLabel1_Click(Object sender, EventArgs args)
{
  OrderByItem sd = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.EmployerName);
  if (sd == null) {
    this.CurrentSortOrder.Reset();
    this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.EmployerName, OrderByItem.OrderDir.Asc);
    
  } else {
    sd.Reverse();
  }

  this.DataChanged = true;
}
  
  
// Sort the control based on the SortExpression
public   virtual void JobTitleLabel_Click(Object sender, EventArgs args)
{
  OrderByItem sd = this.CurrentSortOrder.Find(BaseEmploymentHistoryTable.JobTitle);
  if (sd == null) {
    this.CurrentSortOrder.Reset();
    this.CurrentSortOrder.Add(BaseEmploymentHistoryTable.JobTitle, OrderByItem.OrderDir.Asc);
    
  } else {
    sd.Reverse();
  }

  this.DataChanged = true;
}

  

// Standard Init event. Read state from the view state. To customize the behavior, override this method in EmploymentHistoryTableControl.
protected   virtual void Control_Init(object sender, System.EventArgs e)
{
  // Read the sort order from session/viewstate
  if (this.InSession(this, "Order_By"))
    this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
  else
    this.CurrentSortOrder = new OrderBy(true, true);
  // Defaults of 10 rows per page and page 0 apply when the session holds nothing.
  this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
  this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
  // The values in session are read once, then removed, so they restore state only for the next
  // load after they were saved.
  this.ClearControlsFromSession();
}
  
  
// Standard Load event. Register event handlers. Add any custom event handlers here. To customize the behavior, override this method in EmploymentHistoryTableControl.
protected   virtual void Control_Load(object sender, System.EventArgs e)
{
  this.SaveControlsToSession_Ajax();
  // Click handlers are not kept between requests, so they are attached on every load.
  this.DateLeftLabel.Click += new EventHandler(this.DateLeftLabel_Click);
  this.DateStartedLabel.Click += new EventHandler(this.DateStartedLabel_Click);
  this.EmployerLocationLabel1.Click += new EventHandler(this.EmployerLocationLabel1_Click);
  this.EmployerNameLabel1.Click += new EventHandler(this.EmployerNameLabel1_Click);
  this.JobTitleLabel.Click += new EventHandler(this.JobTitleLabel_Click);
}

        // Generate URLs with parameters for other pages.
public   override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
{
  return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
}
  
  
// We use this override to evaluate the expressions for the data relevant
// for this particular control
public   override string EvaluateExpressions(string url, string arg, bool bEncrypt)
{
  bool urlUsesMe = this.AreAnyUrlParametersForMe(url, arg);
  
  if (urlUsesMe)
  {
    EmploymentHistoryTableControlRow rec = (EmploymentHistoryTableControlRow)this.GetSelectedRecordControl();
    // A URL with parameters needs a selected row. With none, an error is thrown instead of
    // building a link without values.
    if ((rec == null) && (url.IndexOf("{") >= 0))
    {
      // Since the URL contains some parameters, user probably clicked the link without selecting a row.
      // More than likely javascript validation has failed that's why even this button's click event got called.
      // So there is no need to show any JS alert here.
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }
    EmploymentHistoryRecord record = null;
    if (rec != null)
    {
      record = rec.GetRecord();
    }
    return this.EvaluateExpressions(url, arg, record, bEncrypt);
  }
  return url;
}
  
  
public virtual EmploymentHistoryTableControlRow GetSelectedRecordControl()
{
  return null;
}

public virtual EmploymentHistoryTableControlRow[] GetSelectedRecordControls()
{

  return (new System.Collections.ArrayList()).ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInTable.EmploymentHistoryTableControlRow"))  as EmploymentHistoryTableControlRow[];
}



public virtual void DeleteSelectedRecords(bool deferDeletion)
{
  EmploymentHistoryTableControlRow[] recList = this.GetSelectedRecordControls();
  // If no records are checked we shouldn't be here
  if (recList.Length == 0) {
    // Localization.
    // Throw error message.
    throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
  }

  foreach (EmploymentHistoryTableControlRow recCtl in recList)
  {
    // Deferred deletion only hides the row and records its id; the database change happens in
    // SaveData.
    if (deferDeletion) {
      if (!recCtl.IsNewRecord) {
        this.AddToDeletedRecordIds(recCtl);
      }
      recCtl.Visible = false;
    } else {
      recCtl.Delete();
        // This is needed to get the table to reload after delete
		DataChanged = true;
		ResetData = true;
    }
  }
}
  
  
public   EmploymentHistoryTableControlRow[] GetRecordControls()
{
  ArrayList recList = new ArrayList();

  Repeater rep = ((Repeater)(this.FindControl("EmploymentHistoryTableControlRepeater")));

  // Callers get null, not an empty array, when the repeater is missing.
  if (rep == null)
     return null;

  foreach (RepeaterItem repItem in rep.Items)
  {
    EmploymentHistoryTableControlRow recControl = ((EmploymentHistoryTableControlRow)(repItem.FindControl("EmploymentHistoryTableControlRow")));
    recList.Add(recControl);
  }

  return (EmploymentHistoryTableControlRow[])(recList.ToArray(System.Type.GetType("JobApplication.UI.Controls.ShowApplicationsTableInTable.EmploymentHistoryTableControlRow")));
}
  
  
public   BaseApplicationPage Page
{
  get
  {
    return ((BaseApplicationPage)base.Page);
  }
}
}

}
