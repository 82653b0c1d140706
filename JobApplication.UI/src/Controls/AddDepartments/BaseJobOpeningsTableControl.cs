/*
 * Shows, pages, sorts, adds and deletes the job openings that belong to the department record
 * shown elsewhere on the same page, and formats type-ahead suggestion text for searches over them.
 * Init restores the sort order, page size and page index from session, Load wires the pager, sort
 * and button handlers, and those handlers only set flags such as DataChanged, DisplayLastPage,
 * AddNewRecord and ResetData. PreRender then reacts to those flags inside a database transaction
 * by calling LoadData and then DataBind. LoadData builds the department filter, counts matching
 * rows, clamps the page index and fills DataSource, with unsaved new rows put in front of it. Sort
 * order, page index, page size and pending deletions travel between postbacks through ViewState,
 * and also through session under the "Order_By", "Page_Index", "Page_Size" and "DeletedRecordIds"
 * keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Resources;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClasses.Utils;
using BaseClasses.Data.SqlProvider;
using JobApplication.Business;
using JobApplication.UI;
using BaseClasses.Data;
using BaseClasses;
using JobApplication.Data;



namespace JobApplication.UI.Controls.AddDepartments
{
// Base class for the JobOpeningsTableControl control on the AddDepartments page.
// Do not modify this class. Instead override any method in JobOpeningsTableControl.
public class BaseJobOpeningsTableControl : BaseApplicationTableControl
{
        
    /// <summary>
    /// The three handlers are attached here so that each request first restores state (Init), then
    /// wires child events (Load), and finally reloads and rebinds (PreRender), in that lifecycle
    /// order.
    /// </summary>
    public BaseJobOpeningsTableControl()
    {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }

#region Class Properties

    protected string parentSelectedKeyValue;
    
    public string ParentSelectedKeyValue
    {
      get { return parentSelectedKeyValue; }
      set { parentSelectedKeyValue = value; }
    }


    // To customize, override this method in JobOpeningsTableControl.
    public virtual WhereClause CreateWhereClause()
    {
      // Create a where clause to filter result. 
      WhereClause wc = new WhereClause();
      // Clears any inner filter left on the shared table instance before this query's where clause
      // is built.
      JobOpeningsTable.Instance.InnerFilter = null;
      KeyValue keyValue = new KeyValue();
      
      // Add filters for parent table controls
      DepartmentsRecordControl parentControl;
      // The parent is searched for by ID across the whole Page, not just inside this control,
      // because the department record control is a sibling rather than a child.
      parentControl = MiscUtils.FindControlRecursively(Page, "DepartmentsRecordControl") as DepartmentsRecordControl;
      // With no parent record there is no department to filter on, so RunQuery is set to false.
      // LoadData sees that flag, skips the database and shows an empty table, still running
      // AddNewRecords so that blank rows can appear.
      if (parentControl != null && parentControl.GetRecord() != null)
      {
        // Restricts the openings to the parent department by comparing DepartmentID with the
        // parent record's ID0 value, passed in as text.
        wc.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, 
             parentControl.GetRecord().ID0.ToString());
        keyValue.AddElement(JobOpeningsTable.DepartmentID.InternalName, parentControl.GetRecord().ID0.ToString());
      }
      else
      {
        wc.RunQuery = false;
        return wc;
      }
      
      // Stores the department filter as an XML key in session so that the search overload of
      // CreateWhereClause can rebuild the same filter later. This is only written when a parent
      // record exists, so otherwise the value from an earlier call stays in place.
      System.Web.HttpContext.Current.Session["JobOpeningsTableControlWhereClause"] = 
        keyValue.ToXmlString();
      	  
      return wc;
    }
    
    
    // To customize, override this method in JobOpeningsTableControl.
    
    public virtual WhereClause CreateWhereClause(string searchText, string 
      fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
      // Create a where clause to filter result.
      JobOpeningsTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();

	  string theSessionState = (string)System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"];
      
      string keyString = System.Web.HttpContext.Current.Session[
        "JobOpeningsTableControlWhereClause"] as string;
      // If the session entry is missing or is not an XML key, the returned where clause has no
      // conditions, so any search built on it is not limited to a department.
      if (keyString != null && KeyValue.IsXmlKey(keyString))
      {
        KeyValue keyValue = KeyValue.XmlToKey(keyString);

        if (keyValue != null && keyValue.ContainsColumn(JobOpeningsTable.DepartmentID))
        {
          // Merging where clauses from other tables onto this one...
          wc.iAND(JobOpeningsTable.DepartmentID, BaseFilter.ComparisonOperator.EqualsTo, 
                 keyValue.GetColumnValue(JobOpeningsTable.DepartmentID).ToString());
          
        }
      }
      
      return wc;
    }
    
    
    // To customize, override this method in JobOpeningsTableControl.
    
    public virtual bool FormatSuggestions(string prefixText, string resultItem, 
                    int columnLength, string AutoTypeAheadDisplayFoundText, 
					string autoTypeAheadSearch, string AutoTypeAheadWordSeparators,
					ArrayList resultList)
    {
      // Finds the prefix case-insensitively under the current culture, giving -1 when it is
      // absent. For example, prefix "dev" in "Senior Developer" gives 7.
      int columnIndex = resultItem.ToUpper(
                      System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(
                      prefixText.ToUpper(
                      System.Threading.Thread.CurrentThread.CurrentCulture));
      string beautifiedResultItem = null;
      bool anyMatchesFound = false;
      bool foundInsideWord = false;
	  
	  // In words-starting mode, a match that is not at position 0 only counts if it follows a word
	  // separator. The separator pattern is prepended to the escaped prefix for this search.
	  if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring")
	      && columnIndex != 0)
	  {
        // AutoTypeAheadWordSeparators and prefixText are joined into a regex pattern. The separators
        // are read with regex syntax and prefixText is matched literally.
        Regex r1 = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (r1.IsMatch(resultItem))
        {
          // The match index points at the start of the separator match, not at the prefix itself,
          // and foundInsideWord lets the result pass the filter below.
          columnIndex = r1.Match(resultItem).Index;
          foundInsideWord = true;
        }
		
        // When the character at that index is not a space, r2 uses \S* to extend the match back to
        // the start of the run of non-space characters before the separator.
        if (resultItem[columnIndex].ToString() != " ")
		{
          Regex r2 = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (r2.IsMatch(resultItem))
          {
            columnIndex = r2.Match(resultItem).Index;
            foundInsideWord = true;
          }
		}
      }

      // A result is formatted only if the prefix is at the very start, was found after a
      // separator, or the mode is anywhere-in-string. Otherwise beautifiedResultItem stays null,
      // nothing is added and the method returns false.
      if (columnIndex == 0 || foundInsideWord 
          || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {  
          // Display mode that starts the shown text at the match, trimming it to columnLength
          // characters and marking each cut end with "...".
          if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
          {
            // In anywhere mode, r0 moves columnIndex back to the start of the word that contains
            // the match, so the shown text never begins in the middle of a word.
            Regex r0 = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring")
	            && r0.IsMatch(resultItem))
            {
              columnIndex = r0.Match(resultItem).Index;
              foundInsideWord = true;
            }
            // The tail from the match fits, so it is shown whole. For example, with columnLength
            // 20 and "Senior Developer" matched at 7, the tail is 16 - 7 = 9 characters long and
            // the result is "...Developer".
            if ((resultItem.Length - columnIndex) <= columnLength)
            {
              if (columnIndex == 0)
              {
                beautifiedResultItem = resultItem;
              }
              else
              {
                beautifiedResultItem = "..." + resultItem.Substring(columnIndex, resultItem.Length - columnIndex);
              }
            }
            else if (columnIndex == 0)
            {
              // The match is at the start but the text is too long, so the first columnLength - 3
              // characters are kept and "..." is added, giving exactly columnLength characters.
              // For example, with columnLength 10 this keeps 7 characters.
              beautifiedResultItem = resultItem.Substring(columnIndex, columnLength - 3) + "...";
            }
            else
            {
              // Both ends are cut, so six characters are left for the two markers and columnLength
              // - 6 characters are taken from the match onward.
              beautifiedResultItem = "..." + resultItem.Substring(columnIndex, columnLength - 6) + "...";
            }  
          }
          else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
          {
            // Display mode that shows a window of columnLength characters around the match.
            // midLength is half the window, so columnLength 10 gives 5.
            int midLength = columnLength / 2;
            if (resultItem.Length <= columnLength)
            {
              beautifiedResultItem = resultItem;
            }
            else if (columnIndex + prefixText.Length == columnLength)
            {
              beautifiedResultItem = resultItem.Substring(0, columnLength) + "...";
            }
            else if (resultItem.Length - columnIndex < midLength)
            {
              beautifiedResultItem = "..." + 
                      resultItem.Substring(resultItem.Length - columnLength, columnLength);
            }
            else if (columnIndex <= midLength)
            {
              // The match lies within the first half-window, so the window starts at position 0.
              beautifiedResultItem = resultItem.Substring(0, columnLength) + "...";
            }
            else
            {
              // Otherwise the window starts midLength characters before the match. For example,
              // columnIndex 20 and columnLength 10 give Substring(15, 10).
              beautifiedResultItem = "..." + resultItem.Substring(columnIndex - midLength, columnLength) + "...";
            }
          }
          else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
          {
            // Moves the cut to the first whitespace after the match, which is the end of the
            // matched word. For "Senior Developer" matched at 0, the cut is at 6, giving
            // "Senior...".
            Regex r = new Regex(@"\s", RegexOptions.IgnoreCase);
            // matchEnd is the position just after the prefix when it is found at or after
            // columnIndex, and columnIndex + 1 when it is not. Math.Max keeps the start index from
            // going negative when columnIndex is -1.
            int matchEnd = resultItem.IndexOf(prefixText, Math.Max(columnIndex, 0), StringComparison.CurrentCultureIgnoreCase);
            matchEnd = (matchEnd < 0) ? columnIndex + 1 : matchEnd + prefixText.Length;
            if (r.IsMatch(resultItem, matchEnd))
            {
              columnIndex = r.Match(resultItem, matchEnd).Index;
            }
            else
            {
              // No whitespace follows the match, so the cut is placed at the end of the string.
              columnIndex = resultItem.Length;
            }
            if (columnIndex > resultItem.Length)
            {
              columnIndex = resultItem.Length;
            }
            // The cut point fits in the column, so the text is shown from its start to the cut,
            // with "..." added only when characters were actually dropped.
            if (columnIndex <= columnLength)
            {
              if (columnIndex == resultItem.Length)
              {
                beautifiedResultItem = resultItem.Substring(0, columnIndex);
              }
              else
              {
                beautifiedResultItem = resultItem.Substring(0, columnIndex) + "...";
              }
            }
            else if (columnIndex == resultItem.Length)
            {
              // The cut is at the end but too far in, so the last columnLength - 3 characters are
              // shown. For example, a 40-character item with columnLength 20 gives "..." plus
              // Substring(23, 17).
              beautifiedResultItem = "..." + resultItem.Substring(columnIndex - (columnLength - 3),
                      columnLength - 3);
            }
            else
            {
              beautifiedResultItem = "..." + resultItem.Substring(columnIndex - (columnLength - 6),
                      columnLength - 6) + "...";
            }
          }

          // Finds the prefix again inside the shortened text so that the newline trimming below is
          // measured from the match and not from the original string.
          int newColumnIndex = beautifiedResultItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
          
		  Regex regexStart = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
          int startMatch = -1;
          // The first line break at or after the match ends the shown text. A trailing "..." is
          // kept when the text already had one.
          if (regexStart.IsMatch(beautifiedResultItem, newColumnIndex))
          {
            startMatch = regexStart.Match(beautifiedResultItem, newColumnIndex).Index;
          }
          
          if (startMatch > -1)
          {
            if (beautifiedResultItem.EndsWith("..."))
            {
              beautifiedResultItem =  beautifiedResultItem.Substring(0, startMatch) + "...";
            }
            else
            {
              beautifiedResultItem =  beautifiedResultItem.Substring(0, startMatch);
            }
          }
          
          // RightToLeft searches backward from the match for the last line break before it, and
          // everything up to and including that break is dropped. A leading "..." is kept when the
          // text already had one.
          Regex regexEnd = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
          int endMatch = -1;
          if (regexEnd.IsMatch(beautifiedResultItem, newColumnIndex))
          {
            endMatch = regexEnd.Match(beautifiedResultItem, newColumnIndex).Index;
          }

          if (endMatch > -1)
          {
            if (beautifiedResultItem.StartsWith("..."))
            {
              // Adding the match length skips the whole break, so a "\r\n" pair removes two
              // characters.
              beautifiedResultItem =  "..." + beautifiedResultItem.Substring(endMatch + regexEnd.Match(beautifiedResultItem, newColumnIndex).Length);
            }
            else
            {
              beautifiedResultItem =  beautifiedResultItem.Substring(endMatch + regexEnd.Match(beautifiedResultItem, newColumnIndex).Length);
            }
          }
          
      if (beautifiedResultItem != null)
      {
        // Suggestions are stored wrapped in double quotes and duplicates are skipped.
        // anyMatchesFound is true only when this call added a new entry, so a duplicate result
        // returns false.
        if (!resultList.Contains("\"" + beautifiedResultItem + "\""))
        {
          resultList.Add("\"" + beautifiedResultItem + "\"");
          anyMatchesFound = true;
        }
      }

      }
      
		    return anyMatchesFound;
                
    }
    

    // To customize, override this method in JobOpeningsTableControl.
    public virtual OrderBy CreateOrderBy()
    {
      // The order comes from CurrentSortOrder, which Init, ResetControl, the reset button and the
      // column-header clicks keep up to date.
      return CurrentSortOrder; 
    }
    
    protected int _PageSize;
    public int PageSize
    {
      get { return _PageSize; }
      set { _PageSize = value; }
    }

    protected int _PageIndex;
    public int PageIndex
    {
      get { return _PageIndex; }
      set { _PageIndex = value; }
    }

    protected int _TotalRecords;
    public int TotalRecords
    {
      get { return _TotalRecords; }
      set 
      {
        // Setting TotalRecords also derives TotalPages, so PageSize must be set first. For
        // example, 25 records with PageSize 10 give Ceiling(2.5) = 3 pages. When PageSize is 0,
        // TotalPages keeps its old value.
        if (PageSize > 0)
          TotalPages = 
            Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(PageSize)));

        _TotalRecords = value; 
      }
    }
    
    protected int _TotalPages;
    public int TotalPages
    {
      get { return _TotalPages; }
      set { _TotalPages = value; }
    }
    
    /// <summary>
    /// Set by the last-page button, because the last page index is only known after LoadData has
    /// counted the records.
    /// </summary>
    protected bool _DisplayLastPage;
    public bool DisplayLastPage
    {
      get { return _DisplayLastPage; }
      set { _DisplayLastPage = value; }
    }

    /// <summary>
    /// When true, PreRender reloads and rebinds the table. Pager, sort, add, reset and
    /// immediate-delete actions set it.
    /// </summary>
    protected bool _DataChanged = false;
    public bool DataChanged
    {
      get { return _DataChanged; }
      set { _DataChanged = value; }
    }
    
    /// <summary>
    /// Set after SaveData or an immediate delete. AddNewRecords then stops carrying unsaved new
    /// rows into the rebuilt data.
    /// </summary>
    protected bool _ResetData = false;
    public bool ResetData
    {
      get { return _ResetData; }
      set { _ResetData = value; }
    }
        
    /// <summary>
    /// The number of blank rows that AddNewRecords puts at the top on the next load. AddNewRecords
    /// resets it to 0.
    /// </summary>
    protected int _AddNewRecord = 0;
    public int AddNewRecord
    {
      get { return _AddNewRecord; }
      set { _AddNewRecord = value; }
    }

    /// <summary>
    /// Comma-separated "[id]" entries for rows that are hidden but not yet deleted, such as
    /// "[3],[7]". These rows are deleted when SaveData runs.
    /// </summary>
    protected string _DeletedRecordIds;
    public string DeletedRecordIds
    {
      get { return _DeletedRecordIds; }
      set { _DeletedRecordIds = value; }
    }

    protected OrderBy _CurrentSortOrder = null;
    public OrderBy CurrentSortOrder
    {
      get { return _CurrentSortOrder; }
      set { _CurrentSortOrder = value; }
    }
   
    /// <summary>
    /// Preserved per-row UI values, kept in the same order as DataSource. DataBind gives entry i to
    /// row i as its PreviousUIData.
    /// </summary>
    protected List<Hashtable> _UIData = new List<Hashtable>();
    public List<Hashtable> UIData
    {
      get { return _UIData; }
      set { _UIData = value; }
    }

    protected JobApplication.Business.JobOpeningsRecord[] _DataSource = null;
    public  JobApplication.Business.JobOpeningsRecord[] DataSource
    {
      get { return _DataSource; }
      set { _DataSource = value; }
    }
    
    /// <summary>
    /// Each of these accessors searches the child control tree by ID on every access; the result is
    /// not cached.
    /// </summary>
    public Literal DescriptionLabel
    {
      get
      {
        return (Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
      }
    }
      
       
    public LinkButton ExpirationDateLabel
    {
      get
      {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "ExpirationDateLabel");
      }
    }
      
       
    public ImageButton JobOpeningsAddButton
    {
      get
      {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsAddButton");
      }
    }
      
    public ImageButton JobOpeningsDeleteButton
    {
      get
      {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsDeleteButton");
      }
    }
      
     /// <summary>
     /// The pager is reached through IPagination, which exposes the buttons and text boxes that
     /// BindPaginationControls and the pager handlers use.
     /// </summary>
     public IPagination JobOpeningsPagination
     {
       get
       {
         return (IPagination)MiscUtils.FindControlRecursively(this, "JobOpeningsPagination");
       }
     } 
    
    public ImageButton JobOpeningsResetButton
    {
      get
      {
        return (ImageButton)MiscUtils.FindControlRecursively(this, "JobOpeningsResetButton");
      }
    }
      
    public CheckBox JobOpeningsToggleAll
    {
      get
      {
        return (CheckBox)MiscUtils.FindControlRecursively(this, "JobOpeningsToggleAll");
      }
    }
      
    public LinkButton JobPositionLabel1
    {
      get
      {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "JobPositionLabel1");
      }
    }
      
    public LinkButton OpenDateLabel1
    {
      get
      {
        return (LinkButton)MiscUtils.FindControlRecursively(this, "OpenDateLabel1");
      }
    }
      
#endregion

#region Events
  
  /// <summary>
  /// Hides the base Page with a cast to BaseApplicationPage so that the application's page helpers
  /// can be called directly.
  /// </summary>
  public BaseApplicationPage Page { get { return ((BaseApplicationPage)base.Page); } }
    protected virtual void Control_Init(object sender, System.EventArgs e)
    {
     
        // Restores the sort order, page size (default 10) and page index (default 0) from session,
        // then clears those entries so they are applied only once. On a postback, LoadViewState
        // runs after Init and replaces these values with the ones held in ViewState.
        if (InSession(this, "Order_By"))
          CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null)); 
        else
          CurrentSortOrder = new OrderBy(true, true);

        // Convert.ToInt32 throws if the stored session text is not a number.
        PageSize = Convert.ToInt32(GetFromSession(this, "Page_Size", "10"));
        PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));

      ClearControlsFromSession();
    }

    protected void SaveControlsToSession_Ajax()
    {
      // Records the page's app-relative path in session on every Load.
      System.Web.HttpContext.Current.Session["AppRelativeVirtualPath"] = 
        this.Page.AppRelativeVirtualPath;
    }
    protected virtual void Control_Load(object sender, System.EventArgs e)
    {
        // Show confirmation message on Click
        this.SaveControlsToSession_Ajax();
        // The delete button asks the browser for confirmation using the "DeleteConfirm" resource
        // text. Cancelling returns false and stops the postback.
        this.JobOpeningsDeleteButton.Attributes.Add("onClick", "return (confirm('" + 
          Page.GetResourceValue("DeleteConfirm", "JobApplication") + "'));");  
       
        // Handlers are attached on every Load because delegates are not kept between requests.
        // Load runs before postback events are raised, so the clicks still reach these handlers.
        this.JobOpeningsPagination.FirstPage.Click += new ImageClickEventHandler(JobOpeningsPagination_FirstPage_Click);
        this.JobOpeningsPagination.LastPage.Click += new ImageClickEventHandler(JobOpeningsPagination_LastPage_Click);
        this.JobOpeningsPagination.NextPage.Click += new ImageClickEventHandler(JobOpeningsPagination_NextPage_Click);
        this.JobOpeningsPagination.PageSizeButton.Click += new EventHandler(JobOpeningsPagination_PageSizeButton_Click);
        this.JobOpeningsPagination.PreviousPage.Click += new ImageClickEventHandler(JobOpeningsPagination_PreviousPage_Click);

        this.ExpirationDateLabel.Click += new EventHandler(ExpirationDateLabel_Click);
        this.JobPositionLabel1.Click += new EventHandler(JobPositionLabel1_Click);
        this.OpenDateLabel1.Click += new EventHandler(OpenDateLabel1_Click);
        this.JobOpeningsAddButton.Click += new ImageClickEventHandler(JobOpeningsAddButton_Click);
        this.JobOpeningsDeleteButton.Click += new ImageClickEventHandler(JobOpeningsDeleteButton_Click);
        this.JobOpeningsResetButton.Click += new ImageClickEventHandler(JobOpeningsResetButton_Click);

    }
    
    
    public virtual void LoadData()
    {
      try
      {
        // Create the where clause and the order by clause. We will pass these to the select records method.
        WhereClause wc = CreateWhereClause();
        // With RunQuery false, the table is emptied but AddNewRecords still runs, so the add
        // button works even without a parent department.
        if (wc != null && !(wc.RunQuery)) {
          DataSource = new JobApplication.Business.JobOpeningsRecord[0];
          // We still need to call AddNewRecords() to add pagecontrol-level and databound controls to the Repeater.
          AddNewRecords();
          return;

        }

        OrderBy orderBy = CreateOrderBy();

        // Get the total number of records (to be used by the pagination controls)
        GetPageSize();
        // This counts the rows that match the filter and also sets TotalPages through the
        // TotalRecords setter.
        this.TotalRecords = JobOpeningsTable.GetRecordCount(wc);
        
        // Clamps the page index. For example, with TotalPages 3, a PageIndex of 5 or a
        // DisplayLastPage request becomes 2, and with TotalPages 0 the index becomes 0.
        if (this.TotalPages <= 0 || this.PageIndex < 0)
        {
          this.PageIndex = 0;
        }
        else  if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
          this.PageIndex = this.TotalPages - 1;
        }
    
        if (this.TotalRecords <= 0) 
        {
          // There are no records.
          DataSource = new JobApplication.Business.JobOpeningsRecord[0];
        }
        else 
        if (this.AddNewRecord > 0)
        {
          // Insert new records.
          // Create an ArrayList of all the control replicas. As we call GetRecord on
          // each of them, add them to ArrayList.
          ArrayList recList = new ArrayList(0);
          foreach (JobOpeningsTableControlRow ctl in GetRecordControls())
          {
            // New rows are skipped here because AddNewRecords rebuilds them from their form fields
            // and puts them in front.
            if (!ctl.IsNewRecord) {
              ctl.DataSource = ctl.GetRecord();
              ctl.GetUIData();
              recList.Add(ctl.DataSource);
              this.UIData.Add(ctl.PreservedUIData());
            }
          }

          DataSource = (JobApplication.Business.JobOpeningsRecord[]) recList.ToArray(typeof(JobApplication.Business.JobOpeningsRecord));
        }
        else
        {
          // The following code will select records from database.
          DataSource = JobOpeningsTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }
      // Insert blank records, if needed to make up totals.
      this.AddNewRecords();
      // The select-all checkbox is cleared because the rows have been rebuilt.
      this.JobOpeningsToggleAll.Checked = false; 
      }
      catch (Exception ex)
      {
        // The rethrown exception carries the outer message joined with the inner one, and passes
        // on the original inner exception.
        string error = ex.Message;
        if(ex.InnerException != null)
        {
           error = error + " InnerException: " + ex.InnerException.Message;
        }
        throw new Exception(error, ex.InnerException);
      }
    }

    public override void DataBind()
    {
      // base.DataBind runs first. Without a DataSource, nothing below is bound.
      base.DataBind();

      // Make sure that the DataSource is loaded.
      if (this.DataSource == null)
        return;

      // Pre-Fetch any Lookup (foreign keys) for the current user page. More LookUps may be fetched as the 
      // individual records are displayed.
      this.PreFetchForeignKeyValues();
      
      // The pager is refreshed before the rows so it reflects the counts and page index that
      // LoadData set.
      this.BindPaginationControls();

      Repeater JobOpeningsTableControlRepeater =
        ((Repeater)FindControl("JobOpeningsTableControlRepeater"));
      
         
      // Setup the repeater control.
      if (JobOpeningsTableControlRepeater == null)
        return;
      // The repeater creates one item per record, and the loop then matches items to DataSource by
      // position, which relies on both having the same order.
      JobOpeningsTableControlRepeater.DataSource = this.DataSource;
      JobOpeningsTableControlRepeater.DataBind();
      int index = 0;
      foreach (RepeaterItem JobOpeningsTableControlItem in JobOpeningsTableControlRepeater.Items)
      {
        // Loop through all rows in the table, set its DataSource and call DataBind().
        JobOpeningsTableControlRow JobOpeningsTableControl = 
          (JobOpeningsTableControlRow)(JobOpeningsTableControlItem.FindControl("JobOpeningsTableControlRow"));
        
        JobOpeningsTableControl.DataSource = this.DataSource[index];
        // Earlier UI values are passed on only when an entry exists for this row index.
        if(UIData.Count > index)
          JobOpeningsTableControl.PreviousUIData = UIData[index];
        JobOpeningsTableControl.DataBind();

        // Rows whose IDs are listed in DeletedRecordIds stay hidden after a rebind, so pending
        // deletions remain invisible until they are saved.
        JobOpeningsTableControl.Visible = !InDeletedRecordIds(JobOpeningsTableControl);
        index++;
      }

      // The following code creates appropriate format for labels based on their contents.
      
        
            SetDescriptionLabel();
               
          
            // These label hooks and SetFormulaControls have empty bodies here. A subclass can
            // override them to format labels or evaluate formulas after binding.
            SetExpirationDateLabel();
               
          
            SetJobPositionLabel1();
               
          
            SetOpenDateLabel1();
                      
      
      // Perform the formula evaluations.
      SetFormulaControls();
    }
    
    
    
    public virtual void SetFormulaControls()
    {
    }
    

    public void PreFetchForeignKeyValues()
    {
      if (this.DataSource == null)
        return;
      
      // Loads the JobPosition lookup records for every record on the page in one step, before each
      // row is displayed.
      Page.PregetDfkaRecords(JobOpeningsTable.JobPosition, this.DataSource);
    }
  
    public virtual void RegisterPostback() {}
    
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
    {
      // The formula runs against the given record, with this control as its caller. A null result
      // becomes "", a non-null format goes through BaseFormulaUtils.Format, and otherwise ToString
      // is used.
      FormulaEvaluator evaluator = new FormulaEvaluator();
      evaluator.DataSource = dataSourceForEvaluate;
      evaluator.CallingControl = this;
      object result = evaluator.Evaluate(formula);
      if (result == null)
        return "";
      if (format != null)
        return JobApplication.Data.BaseFormulaUtils.Format(result, format);

      return result.ToString();
    }

    public virtual string EvaluateFormula(string formula)
    {
      // This overload and the next pass null for the record and/or the format, so those parts are
      // left out of the evaluation.
      return EvaluateFormula(formula, null, null);
    }

    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }

    protected virtual void BindPaginationControls()
    {
      // Setup the pagination buttons.
      this.JobOpeningsPagination.FirstPage.Enabled = (this.PageIndex != 0);
      // With TotalPages 0, the test PageIndex != -1 would be true, so the last-page and next
      // buttons are disabled explicitly in that case.
      this.JobOpeningsPagination.LastPage.Enabled = (this.PageIndex != (this.TotalPages - 1));
      if (this.TotalPages == 0)
        this.JobOpeningsPagination.LastPage.Enabled = false;
      this.JobOpeningsPagination.NextPage.Enabled = (this.PageIndex != (TotalPages - 1));
      if (this.TotalPages == 0)
        this.JobOpeningsPagination.NextPage.Enabled = false;
      this.JobOpeningsPagination.PreviousPage.Enabled = (this.PageIndex != 0);

      // Display status
      if (this.TotalPages > 0)
        this.JobOpeningsPagination.CurrentPage.Text = (this.PageIndex + 1).ToString();
      else
        this.JobOpeningsPagination.CurrentPage.Text = "0";
      this.JobOpeningsPagination.PageSize.Text = this.PageSize.ToString();
      
      this.JobOpeningsPagination.TotalItems.Text = this.TotalRecords.ToString();
      this.JobOpeningsPagination.TotalPages.Text = this.TotalPages.ToString();
    }

    /// <summary>
    /// Resets the current sort order, then replaces it with the session copy or a new default. The
    /// page index is also returned to 0.
    /// </summary>
    public virtual void ResetControl()
    {
      // This will reset relevant view state for this control so that all it looks
      // fresh the next time the table is brought it.
      this.CurrentSortOrder.Reset();

      if (InSession(this, "Order_By"))
        CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null)); 
      else
        CurrentSortOrder = new OrderBy(true, true);

      // Setup the pagination controls.
      this.PageIndex = 0;
    }

    public virtual void SaveData()
    {
      // Rows listed for deletion are deleted now. Other visible rows are saved, and hidden rows
      // that are not listed are skipped.
      foreach (JobOpeningsTableControlRow JobOpeningsTableControl in GetRecordControls())
      {
        if (InDeletedRecordIds(JobOpeningsTableControl))
        {
          JobOpeningsTableControl.Delete(); 
         }
        else if (JobOpeningsTableControl.Visible)
        {
          JobOpeningsTableControl.SaveData();
        }
      }
      
      // Forces a reload on PreRender and stops AddNewRecords from carrying old new rows forward.
      // Every row is then marked as no longer new.
      this.DataChanged = true;
      this.ResetData = true;
      foreach (JobOpeningsTableControlRow JobOpeningsTableControl in GetRecordControls())
      {
        JobOpeningsTableControl.IsNewRecord = false;
      }

      // The pending deletions have been applied, so the list is cleared.
      this.DeletedRecordIds = null;
    }

    protected virtual void GetPageSize()
    {
      if (this.JobOpeningsPagination.PageSize.Text.Length > 0)
      {
      }
    }

    /// <summary>
    /// Rebuilds unsaved new rows from their input fields so they survive a reload, then puts
    /// AddNewRecord blank records in front. The final order is: blank rows, then carried-over new
    /// rows, then the loaded records. UIData is prepended in the same order so it stays aligned
    /// with DataSource.
    /// </summary>
    protected virtual void AddNewRecords()
    {
      ArrayList newRecordList = new ArrayList();
      List<Hashtable> newUIDataList = new System.Collections.Generic.List<Hashtable>();

      // The following code takes care of the new rows added to the 
      // table (via the AddNew link). We need to evaluate whether
      // the new records be accepted (when the user clicks the Save button).

      if (!this.ResetData)
      {
        // loop thru all the rows in the table
        Repeater JobOpeningsTableControlRepeater =
          ((Repeater)FindControl("JobOpeningsTableControlRepeater"));
        if (JobOpeningsTableControlRepeater == null) 
          return;
        foreach (RepeaterItem JobOpeningsTableControlItem in JobOpeningsTableControlRepeater.Items)
        {
          JobOpeningsTableControlRow JobOpeningsTableControl = 
          (JobOpeningsTableControlRow)(JobOpeningsTableControlItem.FindControl("JobOpeningsTableControlRow"));
          // find new rows and set to the repeater control.
          if (JobOpeningsTableControl.Visible && JobOpeningsTableControl.IsNewRecord)
          {
            JobApplication.Business.JobOpeningsRecord rec = new JobApplication.Business.JobOpeningsRecord();
              { 
        
                // Empty fields are not parsed, so those columns keep the defaults of a fresh
                // record.
                if (JobOpeningsTableControl.Description.Value != "")
                {
            
                    rec.Parse(JobOpeningsTableControl.Description.Value, JobOpeningsTable.Description);
                }
              }
                
              { 
        
                if (JobOpeningsTableControl.ExpirationDate.Text != "")
                {
            
                    rec.Parse(JobOpeningsTableControl.ExpirationDate.Text, JobOpeningsTable.ExpirationDate);
                }
              }
                
              { 
        
                // The position is only parsed when the dropdown has a value selected.
                if (MiscUtils.IsValueSelected(JobOpeningsTableControl.JobPosition))
                {
  				
                    rec.Parse(JobOpeningsTableControl.JobPosition.SelectedItem.Value, JobOpeningsTable.JobPosition);
                }
              }
                
              { 
        
                if (JobOpeningsTableControl.OpenDate.Text != "")
                {
            
                    rec.Parse(JobOpeningsTableControl.OpenDate.Text, JobOpeningsTable.OpenDate);
                }
              }
            // Keeps the row's UI state next to its rebuilt record, so DataBind can restore what
            // the user entered.
            newUIDataList.Add(JobOpeningsTableControl.PreservedUIData());
   
            newRecordList.Add(rec);

            
          }
        }
      }
      
      // Add any new record to the list.
      for (int i = 1; i <= this.AddNewRecord; i++)
      {
        // Each blank record is inserted at index 0. For example, AddNewRecord 1, one carried-over
        // row and 10 loaded rows give 12 rows with the blank row first.
        newRecordList.Insert(0, new JobApplication.Business.JobOpeningsRecord());
        newUIDataList.Insert(0, new System.Collections.Hashtable());
      }
      // Reset so the same blank rows are not added again on the next load.
      this.AddNewRecord = 0;
  
      // Finally , add any new records to the DataSource.
      if (newRecordList.Count > 0)
      {
        // The new records are placed in front of the records that LoadData already set.
        ArrayList finalList = new ArrayList(this.DataSource);
        finalList.InsertRange(0, newRecordList);

        this.DataSource = (JobApplication.Business.JobOpeningsRecord[])(finalList.ToArray(typeof(JobApplication.Business.JobOpeningsRecord)));
      }

      if (newUIDataList.Count > 0)
      {
        this.UIData.InsertRange(0, newUIDataList);
      }

    }

    public void AddToDeletedRecordIds(JobOpeningsTableControlRow rec)
    {
      // New rows have no stored record, so they are only hidden and never listed for deletion.
      if (rec.IsNewRecord)
      {
        return;
      }

      if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
      {
        this.DeletedRecordIds += ",";
      }

      // Each ID is wrapped in brackets and separated by commas. For example, adding 5 and then 9
      // gives "[5],[9]".
      this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
    }

    protected virtual bool InDeletedRecordIds(JobOpeningsTableControlRow rec)
    {
      if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
      {
        return false;
      }

      // The brackets stop partial matches. For example, "[1]" is not found in "[12]".
      return -1 != this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]");
    }

    // This is called for every row, when the data is databound.
    // Depending on the control, it sets the text to the appropriate value.

        
    public virtual void SetDescriptionLabel()
    {
    }

        
    public virtual void SetExpirationDateLabel()
    {
    }

        
    public virtual void SetJobPositionLabel1()
    {
    }

        
    public virtual void SetOpenDateLabel1()
    {
    }

        

    // Event handler for the PreRender event.
    // Here, we perform the following tasks:
    // - Call RegisterPostback() in case any child controls needs it.
    // - If data has changed because of any user actions, or if Page.IsPageRefresh is true
    //   (user has refreshed the page), then call LoadData() and DataBind() to refresh with
    //   current data.
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
    {
      try {
        // The reload runs inside a transaction that is always ended in the finally block. Errors
        // are shown as a script alert instead of being thrown.
        DbUtils.StartTransaction();
        this.RegisterPostback();
        // A reload happens only when no handler has flagged an error, so the user's input stays on
        // screen after a failure.
        if (!Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
          // This is captured before LoadData because AddNewRecords resets AddNewRecord to 0.
          bool needToScroll = (this.AddNewRecord > 0);
          this.LoadData();
          this.DataBind();
          if (needToScroll) {
            this.SetFocusToAddedRow();
          }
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
    /// Finds the first new row and focuses its first visible, editable child control. Focus scripts
    /// are loaded for each item visited up to that row.
    /// </summary>
    protected virtual void SetFocusToAddedRow()
    {
      Repeater JobOpeningsTableControlRepeater =
        ((Repeater)FindControl("JobOpeningsTableControlRepeater"));
      if (JobOpeningsTableControlRepeater == null || JobOpeningsTableControlRepeater.Items.Count == 0)
          return;
      
     foreach (RepeaterItem JobOpeningsTableControlItem in JobOpeningsTableControlRepeater.Items)
      {
        Page.LoadFocusScripts(JobOpeningsTableControlItem);
        JobOpeningsTableControlRow JobOpeningsTableControl = 
          (JobOpeningsTableControlRow)(JobOpeningsTableControlItem.FindControl("JobOpeningsTableControlRow"));
      
        if (JobOpeningsTableControl.IsNewRecord)
        {
          foreach (Control ctl in JobOpeningsTableControl.Controls)
          {
            if (ctl.Visible && Page.IsControlEditable(ctl, false))
            {
              ctl.Focus();
              
              // Invoke scriptmanager to register the script.							
              UpdatePanel myPanel = (UpdatePanel) Page.FindControlRecursively("UpdatePanel1");							
              if( myPanel != null)
              {								
                myPanel.Update();							
              }							
					  						
              break;
            }
          }
          break;
        }
      }
    }

    /// <summary>
    /// Writes the sort order, page index, page size and pending deletions to session, where Init
    /// reads them back the next time the control is created.
    /// </summary>
    protected override void SaveControlsToSession()
    {
      // Call the base class to save the standard controls.
      base.SaveControlsToSession();

      // Save session information for all sub controls.
      if (this.CurrentSortOrder != null)
      {
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }

      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
      this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
    }

    /// <summary>
    /// Removes the same session entries that SaveControlsToSession writes, so stale values cannot
    /// be applied a second time.
    /// </summary>
    protected override void ClearControlsFromSession()
    {
      // Clear the base class to save the standard controls.
      base.ClearControlsFromSession();

      // Clear session information for all sub controls.
      RemoveFromSession(this, "Order_By");
      RemoveFromSession(this, "Page_Index");
      RemoveFromSession(this, "Page_Size");
      
      RemoveFromSession(this, "DeletedRecordIds");
    }

    // Load ViewState into the CurrentSortOrder and saved DeletedRecordIds collection
    // to be restored on a post back.
    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(savedState);
      // The sort order comes from ViewState, or a new default when none is stored. Page index and
      // size are changed only when stored, but DeletedRecordIds is always assigned and becomes
      // null when absent.
      string orderByStr = (string)ViewState["JobOpeningsTableControl_OrderBy"];
      
      if (orderByStr != null && orderByStr.Length > 0)
      {
          CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
      }
      else
      {
          CurrentSortOrder = new OrderBy(true, true);
      }

      
      if (this.ViewState["Page_Index"] != null)
        this.PageIndex = (int)this.ViewState["Page_Index"];
      if (this.ViewState["Page_Size"] != null)
        this.PageSize = (int)this.ViewState["Page_Size"];
      this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
    }

    // Save the CurrentSortOrder collection to ViewState.
    protected override object SaveViewState()
    {
      
      // Values are written to ViewState before base.SaveViewState is called, so they are included
      // in the state that is saved.
      if (this.CurrentSortOrder != null)
      {
          this.ViewState["JobOpeningsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      

      this.ViewState["Page_Index"] = this.PageIndex;
      this.ViewState["Page_Size"] = this.PageSize;
      this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      return (base.SaveViewState());
    }

        // Generate the event handling functions for pagination events.

        // event handler for FirstPage
        public virtual void JobOpeningsPagination_FirstPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Each pager handler only changes the page state and sets DataChanged. The actual
                // reload happens later, in PreRender.
                this.PageIndex = 0;
                DataChanged = true;
            }
        
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
        
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
      
        // event handler for LastPage
        public virtual void JobOpeningsPagination_LastPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // Sets a flag instead of an index, because LoadData jumps to TotalPages - 1 only
                // after counting the records.
                this.DisplayLastPage = true;
                DataChanged = true;
            }
        
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
        
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
      
        // event handler for NextPage
        public virtual void JobOpeningsPagination_NextPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // No upper bound is checked here. LoadData clamps the index, so moving from index
                // 2 of 3 pages gives 3, which then becomes 2.
                this.PageIndex = this.PageIndex + 1;
                DataChanged = true;
            }
        
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
        
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
      
        // event handler for PageSizeButton
        public virtual void JobOpeningsPagination_PageSizeButton_Click(object sender, EventArgs args)
        {
            try
            {
                DataChanged = true;
                // Reads the page size and the 1-based page number from the pager text boxes.
                // Non-numeric input throws, and the catch block sets ErrorOnPage, which stops the
                // PreRender reload.
                this.PageSize = Convert.ToInt32(this.JobOpeningsPagination.PageSize.Text);
                this.PageIndex = Convert.ToInt32(this.JobOpeningsPagination.CurrentPage.Text) - 1;
            }
        
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
        
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
      
        // event handler for PreviousPage
        public virtual void JobOpeningsPagination_PreviousPage_Click(object sender, ImageClickEventArgs args)
        {
            try
            {
                // On the first page nothing changes and no reload is requested.
                if (this.PageIndex > 0)
                {
                    this.PageIndex = this.PageIndex - 1;
                    DataChanged = true;
                }
            }
        
            catch (Exception ex)
            {
                Page.ErrorOnPage = true;
        
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
        }
      
  // event handler for FieldSort
    public virtual void ExpirationDateLabel_Click(object sender, EventArgs args)
    {
      
    // A column that is not in the current sort replaces the whole sort with that column ascending,
    // while clicking the column again reverses its direction. For example, with the table sorted
    // by OpenDate, clicking ExpirationDate sorts by ExpirationDate ascending, and a second click
    // sorts it descending.
    OrderByItem sd = CurrentSortOrder.Find(JobOpeningsTable.ExpirationDate);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(JobOpeningsTable.ExpirationDate, OrderByItem.OrderDir.Asc);
   
    } else {
      sd.Reverse();
    }
    DataChanged = true;
   }
      
  // event handler for FieldSort
    public virtual void JobPositionLabel1_Click(object sender, EventArgs args)
    {
      
    // The same sort toggle as above, applied to the JobPosition column.
    OrderByItem sd = CurrentSortOrder.Find(JobOpeningsTable.JobPosition);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);
   
    } else {
      sd.Reverse();
    }
    DataChanged = true;
   }
      
  // event handler for FieldSort
    public virtual void OpenDateLabel1_Click(object sender, EventArgs args)
    {
      
    // The same sort toggle as above, applied to the OpenDate column.
    OrderByItem sd = CurrentSortOrder.Find(JobOpeningsTable.OpenDate);
    if (sd == null) {
      this.CurrentSortOrder.Reset();
      this.CurrentSortOrder.Add(JobOpeningsTable.OpenDate, OrderByItem.OrderDir.Asc);
   
    } else {
      sd.Reverse();
    }
    DataChanged = true;
   }
      
    // Generate the event handling functions for button events.
      
    // event handler for ImageButton
    public virtual void JobOpeningsAddButton_Click(object sender, ImageClickEventArgs args)
    {
      try {
        DbUtils.StartTransaction();
        
          // Requests a single blank row. AddNewRecords inserts it during the PreRender reload, and
          // SetFocusToAddedRow then moves the cursor into it.
          this.AddNewRecord = 1;
        
        this.DataChanged = true;
      
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
      
    // event handler for ImageButton
    public virtual void JobOpeningsDeleteButton_Click(object sender, ImageClickEventArgs args)
    {
      try {
        DbUtils.StartTransaction();
        
        // Skipped on a page refresh so that reposting does not act again. Deletion is deferred:
        // rows are hidden and their IDs recorded until SaveData runs.
        if (!Page.IsPageRefresh) {
        this.DeleteSelectedRecords(true);
        }

      
        Page.CommitTransaction(sender);
      }
      catch (Exception ex)
      {
        Page.RollBackTransaction(sender);
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
      finally
      {
        DbUtils.EndTransaction();
      }
    }
      
    // event handler for ImageButton
    public virtual void JobOpeningsResetButton_Click(object sender, ImageClickEventArgs args)
    {
      try {
        
        // Restores only the sort order, from session or a default, and leaves the page index
        // unchanged, unlike ResetControl.
        this.CurrentSortOrder.Reset();

      
        if (InSession(this, "Order_By"))
          CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null)); 
        else
          CurrentSortOrder = new OrderBy(true, true);

      
        DataChanged = true;
      }
      catch (Exception ex)
      {
        Page.ErrorOnPage = true;
        
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      }
    }
      
#endregion
        
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    // URL expressions are resolved by the page, with this control passed as the source for them.
    return Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }

  // This function takes the input url, and evaluate any expressions that it might have. Formats supported are:
  // [SelectedRecord.path]: this returns the specific criteria from the selected record.
  // [Param.param_name]: this parameters as passed to the page (either via Query String or Session).
  
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    // Only URLs with parameters for this control are evaluated. The first selected row supplies
    // the record. With no selection, a URL containing "{" throws, and otherwise a null record is
    // passed on.
    bool bHasExpressions = this.AreAnyUrlParametersForMe(url, arg);
    if (bHasExpressions) {
      JobOpeningsTableControlRow selectedRecord = this.GetSelectedRecordControl();
      if (selectedRecord == null && url.IndexOf("{") >= 0)
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      JobApplication.Business.JobOpeningsRecord rec = null;  
      if (selectedRecord != null) {
        rec = selectedRecord.GetRecord();
      } 
      return this.EvaluateExpressions(url, arg, rec, bEncrypt); 
    } 
    return (url);
  }
  
    // Get the record control containing the selected record. 
    public virtual int GetSelectedRecordIndex() {
      // Returns the position of the first checked row among the repeater rows, or -1 when none is
      // checked.
      int counter = 0;
      foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.JobOpeningsRecordRowSelection.Checked) 
        {
          return counter;
        }
        counter += 1;
      }
      return -1;
    }
    
    public virtual JobOpeningsTableControlRow GetSelectedRecordControl() {
      // Returns the first selected row control, or null when no row is checked.
      JobOpeningsTableControlRow[] selectedList = this.GetSelectedRecordControls();
      if (selectedList.Length == 0)
      {
        // No Item is selected
        return null;
      }
      return selectedList[0];
    }
    
    // Return an array of all the selected Record controls. 
    public virtual JobOpeningsTableControlRow[] GetSelectedRecordControls() {
      // Loop thru all the controls and find all selected items..
      ArrayList selectedList = new ArrayList(25);
      // Collects every row whose selection checkbox is checked, in repeater order.
      foreach (JobOpeningsTableControlRow recControl in this.GetRecordControls())
      {
        if (recControl.JobOpeningsRecordRowSelection.Checked) 
        {
          selectedList.Add(recControl);
        }    
      }
      return (JobOpeningsTableControlRow[])(selectedList.ToArray(typeof(JobOpeningsTableControlRow)));
    }
  
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    { 
      JobOpeningsTableControlRow[] recList = this.GetSelectedRecordControls();
      // Throws with the "Err:NoRecSelected" resource message when no row is checked.
      if (recList.Length == 0)
      {
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }
    
      foreach(JobOpeningsTableControlRow recCtl in recList)
      {
        // Deferred mode hides and unchecks each row and records its ID for SaveData. Immediate
        // mode deletes it now and flags a full reload.
        if (deferDeletion) {
          if (!recCtl.IsNewRecord) { 
            this.AddToDeletedRecordIds(recCtl);
          }
          recCtl.Visible = false;
          recCtl.JobOpeningsRecordRowSelection.Checked = false;
        } else {
          recCtl.Delete();
          this.DataChanged = true;
          this.ResetData = true;
        }			
      }
    }
    
    public JobOpeningsTableControlRow[] GetRecordControls()
    {
      ArrayList recList = new ArrayList();
      Repeater JobOpeningsTableControlRepeater =
        ((Repeater)FindControl("JobOpeningsTableControlRepeater"));
      
      // Returns null when the repeater is missing. Otherwise it returns one row control per
      // repeater item, in the same order as the items.
      if (JobOpeningsTableControlRepeater == null)
        return null;

      foreach (RepeaterItem JobOpeningsTableControlItem in JobOpeningsTableControlRepeater.Items)
      {
        JobOpeningsTableControlRow JobOpeningsTableControl = 
          (JobOpeningsTableControlRow)(JobOpeningsTableControlItem.FindControl("JobOpeningsTableControlRow"));
      
        recList.Add(JobOpeningsTableControl);
      }

      return (JobOpeningsTableControlRow[])recList.ToArray(typeof(JobOpeningsTableControlRow));
    }
    }
}
