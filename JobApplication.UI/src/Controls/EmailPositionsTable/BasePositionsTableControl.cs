/*
 * Shows PositionsRecord rows in a repeater-based table with paging, sorting, new blank rows and
 * deferred deletion. On Init it reads the sort order, page size and page index from session,
 * defaulting to OrderBy(true, true), 500 and 0, and then clears those entries. On PreRender,
 * inside a database transaction, it calls LoadData and DataBind when the page is refreshed or the
 * data changed or was reset. LoadData counts the records, clamps the page index, fills DataSource
 * and puts new blank records at the front; DataBind then gives each row control its record and any
 * preserved UI state by index. Sort, paging and the deferred-deletion id list also round-trip
 * through view state, and FormatSuggestions builds quoted, trimmed type-ahead strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using JobApplication.Data;
using JobApplication.Business;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

namespace JobApplication.UI.Controls.EmailPositionsTable
{
  

/// <summary>
/// SetFormulaControls, RegisterPostback, BindPaginationControls, GetPageSize and SetTitleLabel1 are
/// empty here. GetSelectedRecordControl returns null and GetSelectedRecordControls returns an empty
/// array, so selection-based actions have no rows to work on unless a subclass overrides them.
/// </summary>
public class BasePositionsTableControl : BaseApplicationTableControl
{
        /// <summary>
        /// Only stored and returned by ParentSelectedKeyValue; nothing else in this class reads it.
        /// </summary>
        private string parentSelectedKeyValue;

        /// <summary>
        /// Hooks three lifecycle handlers: state is restored at Init, the page path is stored for
        /// type-ahead at Load, and the conditional reload happens at PreRender.
        /// </summary>
        public BasePositionsTableControl()
        {
            this.Init += new EventHandler(Control_Init);
			this.Load += new System.EventHandler(this.Control_Load);
			this.PreRender += new System.EventHandler(this.Control_PreRender);
        }

        /// <summary>
        /// The session values are removed right after being read, so they apply to a single
        /// request. On a postback, LoadViewState runs after Init and replaces the sort order and
        /// deleted ids, and replaces page index and size when they are present.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            // Read the sort order
            if (InSession(this, "Order_By"))
              CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            else
                CurrentSortOrder = new OrderBy(true, true);

            // Read the page size
              PageSize  = Convert.ToInt32(GetFromSession(this, "Page_Size", "500"));

            // Read the page index
              PageIndex = Convert.ToInt32(GetFromSession(this, "Page_Index", "0"));
ClearControlsFromSession();
        }

        /// <summary>
        /// Only stores the page's app-relative path in session; the four-argument CreateWhereClause
        /// overload reads it back.
        /// </summary>
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            this.SaveControlsToSession_Ajax();
        }

        /// <summary>
        /// Must run before DataBind, because DataBind takes DataSource and UIData as LoadData
        /// leaves them.
        /// </summary>
        public virtual void LoadData()
        {
            try
            {
                // Create a 'where clause' that will filter data for all tables.
                  WhereClause wc = CreateWhereClause();
                  // A clause whose RunQuery is false means no query should run: the source becomes
                  // an empty array, and only the new blank rows are added.
                  if (wc != null && ! wc.RunQuery)
                  {
                    // no records:
                    DataSource = (PositionsRecord[]) (new System.Collections.ArrayList(0).ToArray(typeof (PositionsRecord)));
                    AddNewRecords();
                    return;
                  }
                  
                  OrderBy orderBy = CreateOrderBy();

                                    // Get the pagesize from the pagesize control.
                  GetPageSize();
                  
                  
                  // Get the total number of records to be displayed
                 TotalRecords = PositionsTable.GetRecordCount(wc);

                  
                  // With 1200 records and PageSize 500, TotalPages is 3, so a PageIndex of 5
                  // becomes 2 and -1 becomes 0. With no records TotalPages is 0 and the index is
                  // 0. DisplayLastPage always moves to the last page.
                  if (TotalPages <= 0 || PageIndex < 0)
                    PageIndex = 0;
                  else if (this.DisplayLastPage || PageIndex >= TotalPages)
                    PageIndex = TotalPages - 1;
                  
                      
            
  
  
                  // Three cases: no records gives an empty source, pending blank rows keep the
                  // rows already shown, and otherwise one page is fetched with the clause and the
                  // order.
                  if (TotalRecords <= 0)
                  {
                    // no records
                    DataSource = (PositionsRecord[]) (new System.Collections.ArrayList(0).ToArray(typeof (PositionsRecord)));
                  }
                   else if (AddNewRecord > 0)
                    {
                    // copy existing records into new array
                  System.Collections.ArrayList _DataSource = new System.Collections.ArrayList(0);
                
                    // For each existing row, the record is re-read with GetRecord, GetUIData is
                    // called, and its PreservedUIData is appended. The record and its state are
                    // added in step, so DataSource and UIData keep matching indexes. New rows are
                    // skipped here because AddNewRecords puts them back at the front.
                    foreach (PositionsTableControlRow recControl in this.GetRecordControls())
                    {
                      if (! recControl.IsNewRecord)
                      {
                        recControl.DataSource = recControl.GetRecord();
                        recControl.GetUIData();
                        _DataSource.Add(recControl.DataSource);
                        UIData.Add(recControl.PreservedUIData());
                      }
                      
                      
                    }
                    DataSource = (PositionsRecord[]) (_DataSource.ToArray(typeof (PositionsRecord)));
                  }
                  else
                  {
                // get the real data
                
                  DataSource = PositionsTable.GetRecords(wc, orderBy, PageIndex, PageSize);
                }
                // Add new empty records to the records.
                AddNewRecords();
            }
            catch (Exception ex)
            {
                // The new exception joins both messages, for example "X InnerException: Y", and
                // wraps the inner exception.
                string msg = ex.Message;
                if (ex.InnerException != null)
                    msg += " InnerException: " + ex.InnerException.Message;
                throw new Exception(msg, ex.InnerException);
            }
        }

        public override void DataBind()
        {
            //Bind data
            base.DataBind();
            
            if (DataSource == null)
                return;
               

            // Setup the pagination controls.
            BindPaginationControls();

            // Without the repeater, no rows are bound and the title and formula hooks are not
            // called.
            Repeater rep = (Repeater) this.FindControl("PositionsTableControlRepeater");
            if (rep == null)
                return;
                
            rep.DataSource = this.DataSource;
            rep.DataBind();
            int index = 0;


 // Repeater items line up with DataSource, because the repeater was just bound to the same array,
 // so one counter indexes both.
 foreach (RepeaterItem repItem in rep.Items)
            {
                PositionsTableControlRow recControl = (PositionsTableControlRow) repItem.FindControl("PositionsTableControlRow");
                recControl.DataSource = this.DataSource[index];
                // UIData can be shorter than DataSource, for example after a plain page fetch, so
                // preserved state is applied only where an entry exists at that index.
                if (UIData.Count > index)
                    recControl.PreviousUIData = UIData[index];
                recControl.DataBind();
                // Rows queued for deferred deletion stay bound but hidden, so they remain out of
                // view across postbacks until SaveData deletes them.
                recControl.Visible = ! InDeletedRecordIds(recControl);
                index++;
            }
            // Setup the titles, labels, and OnClientClick
            SetTitleLabel1();

            // Setup all Totals controls
         SetFormulaControls();
        }

        public virtual void SetFormulaControls()
        {
            }

        public virtual void RegisterPostback() {
        }

 /// <summary>
 /// A null result gives an empty string. A non-null format goes through BaseFormulaUtils.Format;
 /// otherwise ToString is used.
 /// </summary>
 public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
  {
    FormulaEvaluator evaluator = new FormulaEvaluator();
    evaluator.DataSource = dataSourceForEvaluate;
    evaluator.CallingControl = this;
    object o = evaluator.Evaluate(formula);
    
    if (o == null) {
      return "";
    }
    if (format != null) {
      return BaseFormulaUtils.Format(o, format);
    }
    return o.ToString();
    }

  
        
    /// <summary>
    /// Evaluates with no record and no format.
    /// </summary>
    public virtual string EvaluateFormula(string formula)
    {
      return EvaluateFormula(formula, null, null);
    }
    public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate)
    {
      return EvaluateFormula(formula, dataSourceForEvaluate, null);
    }
    /// <summary>
    /// Resets the current order, then replaces it with the session copy if one exists or a new
    /// default, and returns to the first page. Page size and the deleted ids are left unchanged.
    /// </summary>
    public virtual void ResetControl()
    {
     CurrentSortOrder.Reset();
      if (InSession(this, "Order_By"))
              CurrentSortOrder = OrderBy.FromXmlString(GetFromSession(this, "Order_By", null));
            else
                CurrentSortOrder = new OrderBy(true, true);

     PageIndex = 0;

    }
    protected virtual void BindPaginationControls()
    {
        }


    /*
     * Save all of the records on the control
     */
    public virtual void SaveData()
    {
       // Rows in the deferred list are deleted. Other rows are saved only if visible, so a hidden
       // row that is not in the list, such as a new row hidden by deferred deletion, is neither
       // saved nor deleted.
       foreach (PositionsTableControlRow recCtl in this.GetRecordControls())
      {
        if (InDeletedRecordIds(recCtl))
            recCtl.Delete();
        else
        {
          if (recCtl.Visible) {
          	recCtl.SaveData();
          }
        }
      }
      
      // Both flags make Control_PreRender reload. ResetData also stops AddNewRecords from carrying
      // the repeater's blank rows forward.
      DataChanged = true;
      ResetData = true;	
	    // Every row is marked as not new and the deletion list is cleared, so a second SaveData
	    // does not delete the same records again.
	    foreach (PositionsTableControlRow recCtl in this.GetRecordControls())
		{
	      recCtl.IsNewRecord = false;
		}

	    DeletedRecordIds = null;	

    }

    public virtual OrderBy CreateOrderBy()
    {
     return this.CurrentSortOrder;
    }
    

  public string ParentSelectedKeyValue {
    set {
      this.parentSelectedKeyValue = value;
    }
    get {
      return this.parentSelectedKeyValue;
    }
  }

        /// <summary>
        /// Clears the table's InnerFilter and returns an empty clause, so LoadData counts and
        /// fetches every position.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
          PositionsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();

          return wc;
        }

        
   /// <summary>
   /// Returns the same empty clause as the parameterless overload, whatever the search arguments
   /// are.
   /// </summary>
   public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, 
   	string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
   {
     	  String appTypeAheadSearch = "";
      PositionsTable.Instance.InnerFilter = null;
          WhereClause wc = new WhereClause();
 		  appTypeAheadSearch = (string ) HttpContext.Current.Session["AppRelativeVirtualPath"];

          return wc;
        }


      /// <summary>
      /// Finds prefixText in resultItem without regard to case and picks the match start according
      /// to the search mode. It trims the text to about columnLength characters with "..." markers
      /// according to the display mode, then keeps only the line that holds the match. Returns true
      /// only when a new quoted string was added to resultList.
      /// </summary>
      public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, 
      	string autoTypeAheadSearch, string AutoTypeAheadWordSeparators,
      	System.Collections.ArrayList resultList )
      {
      	    // The comparison uses the current culture on both sides; the result is -1 when the
      	    // prefix does not occur.
      	    int targetPosition = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(
      	    	prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
      	    string resultString = null;
            bool bResultIs_NOT_StartingString = false;
            bool addResult = false;

           // AutoTypeAheadWordSeparators goes into the pattern without escaping, so it acts as
           // regex syntax in front of the escaped prefix, which finds the prefix at the start of a
           // later word.
           if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(
      	    "wordsstartingwithsearchstring") && targetPosition != 0)
      	    {
      	      Regex WordStartsWithString = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText),
      	       RegexOptions.IgnoreCase);
      	   		if (WordStartsWithString.IsMatch(resultItem))
      	         { 
          	       targetPosition = WordStartsWithString.Match(resultItem).Index;
          	       bResultIs_NOT_StartingString = true;
      	         } //if result character is not a space, then it may be the start of the 1st word
                   //ex: "2016, 1996, 1999"
                   if (resultItem[targetPosition].ToString() != " ")
                   {
                   	Regex FirstWordStartsWithString = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
      	   			if ( FirstWordStartsWithString.IsMatch(resultItem))
      	         	{ 
          	           targetPosition = FirstWordStartsWithString.Match(resultItem).Index;
          	           bResultIs_NOT_StartingString = true;
      	           }
      	           }
      	    }//end of Search: Words Starting ...

           //if matching text found at beginning of result string.
      	if (targetPosition == 0  || bResultIs_NOT_StartingString  || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals(
      	    		"anywhereinstring"))
      	{          	
           if (StringUtils.InvariantLCase(
      	    AutoTypeAheadDisplayFoundText).Equals(
      	    "atbeginningofmatchedstring"))
          {
            // In anywhere mode the pattern moves the start back to the beginning of the word that
            // contains the match.
            Regex AnywhereInstring = new Regex(@"\S*" + Regex.Escape(prefixText),
       RegexOptions.IgnoreCase);
            if (StringUtils.InvariantLCase(
      	    		autoTypeAheadSearch).Equals(
      	    		"anywhereinstring" ) && AnywhereInstring.IsMatch(resultItem))
      	    {
      	    	//if user searching anywhere in the string, then need to get actual index of match
          	       targetPosition = AnywhereInstring.Match(resultItem).Index;
          	       bResultIs_NOT_StartingString = true;
      	    }
              // With columnLength 20, an item of 50 characters and the match at 10, 40 characters
              // remain, more than 20, so the result is "..." plus 14 characters plus "...", which
              // is 20 in all. With the match at 0 it is the first 17 characters plus "...".
              if (resultItem.Length - targetPosition <= columnLength)
              {
                if (targetPosition == 0)
                    resultString = resultItem;
                else
                    resultString = "..." + 
                    resultItem.Substring(targetPosition, (resultItem.Length - targetPosition));

              }
              else
              {
                if (targetPosition == 0)
                    resultString =
                    resultItem.Substring(targetPosition, (columnLength - 3)) +
                    "...";
                else
                    resultString = "..." +
                    		resultItem.Substring(targetPosition, (columnLength - 6)) + "...";
              }
          }
          else if (StringUtils.InvariantLCase(
      	    AutoTypeAheadDisplayFoundText).Equals(
      	    "inmiddleofmatchedstring"))
          {
           // With columnLength 20, so halfLength 10, an item of 50 characters and the match at 25:
           // 25 characters remain, not under 10, and 25 is past 10, so the result is "..." plus
           // characters 15 to 34 plus "...".
           int halfLength = columnLength / 2;
           if (resultItem.Length <= columnLength )
           {
             resultString = resultItem;
             }
           else if ((targetPosition + prefixText.Length) == columnLength )
            { 
            resultString =
                resultItem.Substring(0, columnLength) + "...";                        
           }
          else if ((resultItem.Length - targetPosition) <
                 (halfLength))
                {
                resultString = "..." +
                resultItem.Substring(
                    (resultItem.Length - columnLength),
                     columnLength);
            }
          else if (targetPosition <= halfLength)
          {
          resultString = 
          resultItem.Substring(0, columnLength) + "...";
          }
          else
          {
          resultString = "..." +
              resultItem.Substring(
              (targetPosition - halfLength), columnLength) + "...";
          }
          }
          else if (StringUtils.InvariantLCase(
      	    AutoTypeAheadDisplayFoundText).Equals(
      	    "atendofmatchedstring"))
          {
          // The shown text ends at the first whitespace after the matched prefix, or at the end of
          // the item. With columnLength 20 and that point at 22 inside a 40-character item, the
          // result is "..." plus characters 8 to 21 plus "...".
          Regex EndOfWord = new Regex(@"\s", RegexOptions.IgnoreCase);
          int matchEnd = resultItem.IndexOf(prefixText, Math.Max(targetPosition, 0), StringComparison.CurrentCultureIgnoreCase);
          // If the prefix is not found from targetPosition onward, the end falls back to one past
          // targetPosition.
          matchEnd = (matchEnd < 0) ? targetPosition + 1 : matchEnd + prefixText.Length;
          if (EndOfWord.IsMatch(resultItem, matchEnd))
            targetPosition = EndOfWord.Match(resultItem,
               matchEnd).Index;
            else
                targetPosition = resultItem.Length;
            if (targetPosition > resultItem.Length)
                targetPosition = resultItem.Length;
          if (targetPosition <= columnLength)
          {
          if (targetPosition == resultItem.Length)
          resultString = 
          resultItem.Substring(0, targetPosition);
          else
          resultString = 
          resultItem.Substring(0, targetPosition) + "...";
          }
          else
          {
          if (targetPosition == resultItem.Length)
          resultString = "..." +
              resultItem.Substring(
              (targetPosition - (columnLength - 3)), columnLength - 3);
          else
          resultString = "..." +
              resultItem.Substring(
              (targetPosition - (columnLength - 6)), columnLength - 6) + "...";
          }
          }
     
      // Cuts at the first line break after the match and drops everything up to the last line
      // break before it, keeping the "..." markers, so a multi-line value shows only the matching
      // line.
      int index = resultString.IndexOf(
      prefixText, StringComparison.CurrentCultureIgnoreCase);
       Regex startOfString = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
      int startindex = -1;
      if (startOfString.IsMatch(resultString, index ) )
      	startindex = startOfString.Match(resultString, index ).Index;
	      if (startindex > -1)
      	{
		  if (resultString.EndsWith("..."))
	           resultString = resultString.Substring(0, startindex) + "...";
		    else 
      	       resultString = resultString.Substring(0, startindex);
          }
      Regex endOfString = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
      int endindex = -1;
      if (endOfString.IsMatch(resultString, index ) )
      	endindex = endOfString.Match(resultString, index ).Index;
      if (endindex > -1)
      {
		  if (resultString.StartsWith("..."))
	    	   resultString = "..." + resultString.Substring(endindex + endOfString.Match(resultString, index ).Length);
		  else
      	    	   resultString = resultString.Substring(endindex + endOfString.Match(resultString, index ).Length);
 	  }
  					      
			// The list stores quoted text, so the check looks for the quoted text.
			if (resultString != null && !resultList.Contains("\"" + resultString + "\""))
			{
		  	  resultList.Add("\"" + resultString + "\"");
		  	  addResult = true;
			}
			}
         
		return addResult;
	}

        /// <summary>
        /// Empty here, so PageSize stays at the value restored from session or view state.
        /// </summary>
        protected virtual void GetPageSize() 
        {
        }
        
    /// <summary>
    /// Unless ResetData is set, rows that are still new and visible are rebuilt as fresh records
    /// with their preserved UI state. Then AddNewRecord blank records go in front and the counter
    /// is reset to 0. For example, 2 pending rows and AddNewRecord 1 give a blank record, the 2
    /// rebuilt ones, then the loaded records, with UIData prefixed to match.
    /// </summary>
    protected virtual void AddNewRecords()
    {
      System.Collections.ArrayList newRecordList = new System.Collections.ArrayList();
      List<Hashtable> newRecordUIDataList =  new List<Hashtable>() ;
      // add the new records to the data source before binding
      if (! ResetData)
      {

      Repeater rep = (Repeater) this.FindControl("PositionsTableControlRepeater");
      if (rep == null)
          return;
          
      foreach (RepeaterItem repItem in rep.Items)
      {
        PositionsTableControlRow recControl = (PositionsTableControlRow) repItem.FindControl("PositionsTableControlRow");
             if (recControl.Visible && recControl.IsNewRecord)
          {
            PositionsRecord rec = new PositionsRecord();

    // Only the Title text is copied into the rebuilt record; an empty box leaves the field
    // unparsed.
    if (recControl.Title.Text != "") {
    rec.Parse(recControl.Title.Text, PositionsTable.Title);
    }


      newRecordUIDataList.Add(recControl.PreservedUIData());
      newRecordList.Add(rec);
          }
      }
      } 
      for (int i = 1; i <= this.AddNewRecord; i++)
      {
        newRecordList.Insert(0, new PositionsRecord());
        newRecordUIDataList.Insert(0, new Hashtable());

      }
      this.AddNewRecord = 0;      
      if (newRecordList.Count > 0)
      {
        // add the new records to the data source.
        System.Collections.ArrayList _DataSource = new System.Collections.ArrayList(DataSource);
        _DataSource.InsertRange(0, newRecordList);
        DataSource = (PositionsRecord[]) (_DataSource.ToArray(typeof (PositionsRecord)));
      }
      
      if (newRecordUIDataList.Count > 0)
      {
          UIData.InsertRange(0, newRecordUIDataList);
          
      }
    }

        




    /// <summary>
    /// New rows have no stored record, so they are skipped. Ids are added as bracketed,
    /// comma-separated entries, for example "[12],[15]".
    /// </summary>
    public void AddToDeletedRecordIds(PositionsTableControlRow rec)
    {
        if (rec.IsNewRecord) {
            return;
        }

        if (DeletedRecordIds != null && DeletedRecordIds.Length > 0)
        {
            DeletedRecordIds += ",";
        }

        DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
    }

    protected virtual bool InDeletedRecordIds(PositionsTableControlRow rec)
    {
        if (DeletedRecordIds== null || DeletedRecordIds.Length == 0)
            return false;

        // The brackets make the lookup match whole ids, so "[1]" is not found inside "[12]".
        return (DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }
    

  private string _DeletedRecordIds;


  public string DeletedRecordIds {
    get {
      return (this._DeletedRecordIds);
    }
    set {
      this._DeletedRecordIds = value;
    }
  }

  public virtual void SetTitleLabel1()
  {
  }

    
      /// <summary>
      /// The reload runs inside a transaction that is always ended in finally. Errors appear as a
      /// script alert instead of propagating, and the reload is skipped when the page already has
      /// an error.
      /// </summary>
      protected virtual void Control_PreRender(object sender, System.EventArgs e) {
        try {
          DbUtils.StartTransaction();
          this.RegisterPostback();
          if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
            this.LoadData();
            this.DataBind();
          }
        } catch (Exception ex) {
          BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        } finally {
          DbUtils.EndTransaction();
        }
      }

      /// <summary>
      /// Writes the sort order, paging and deferred deletions for the next request's Control_Init,
      /// which reads them once.
      /// </summary>
      protected override void SaveControlsToSession() {
        base.SaveControlsToSession();
          
        if (this.CurrentSortOrder != null) {
          this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
        }
        this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
        this.SaveToSession(this, "Page_Size", this.PageSize.ToString());
        this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
      }

      protected void SaveControlsToSession_Ajax() {
        HttpContext.Current.Session["AppRelativeVirtualPath"] = this.Page.AppRelativeVirtualPath;
      }

      protected override void ClearControlsFromSession() {
        base.ClearControlsFromSession();
        
        this.RemoveFromSession(this, "Order_By");
        this.RemoveFromSession(this, "Page_Index");
        this.RemoveFromSession(this, "Page_Size");
        this.RemoveFromSession(this, "DeletedRecordIds");
        
      }

      /// <summary>
      /// The sort key is specific to this control; when it is missing or empty the default order is
      /// used. Page index and size are restored only if present, while the deleted ids are always
      /// replaced and may become null.
      /// </summary>
      protected override void LoadViewState(object savedState) {
        base.LoadViewState(savedState);
        string orderByStr = (string) ViewState["PositionsTableControl_OrderBy"];
        if (orderByStr != null && orderByStr.Length > 0) {
          this.CurrentSortOrder = BaseClasses.Data.OrderBy.FromXmlString(orderByStr);
        }
        else {
          this.CurrentSortOrder = new BaseClasses.Data.OrderBy(true, true);
        }
        if (ViewState["Page_Index"] != null)
          this.PageIndex = (int) ViewState["Page_Index"];
        if (ViewState["Page_Size"] != null)
          this.PageSize = (int) ViewState["Page_Size"];
        this.DeletedRecordIds = (string) ViewState["DeletedRecordIds"];
      }

      /// <summary>
      /// The values go into ViewState before base.SaveViewState runs, so they are part of the state
      /// it returns.
      /// </summary>
      protected override object SaveViewState() {
        if (this.CurrentSortOrder != null) {
          ViewState["PositionsTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
        }
        ViewState["Page_Index"] = this.PageIndex;
        ViewState["Page_Size"] = this.PageSize;
        ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
        return base.SaveViewState();
      }


      /// <summary>
      /// Preserved per-row UI state; LoadData and AddNewRecords keep its entries at the same
      /// indexes as DataSource.
      /// </summary>
      private List<Hashtable> _UIData =  new List<Hashtable>() ;
      public List<Hashtable> UIData
      {
          get { return this._UIData; }
          set { this._UIData = value; }
      }
      
  private int _PageSize;
  public int PageSize {
    get {
      return (this._PageSize);
    }
    set {
      this._PageSize = value;
    }
  }
      
  private int _PageIndex;
  public int PageIndex {
    get {
      return (this._PageIndex);
    }
    set {
      this._PageIndex = value;
    }
  }
  private int _TotalRecords;
  public int TotalRecords
  {
    get {
      return (this._TotalRecords);
    }
    set {
      // TotalPages is recomputed only when PageSize is positive, so PageSize must be set first.
      // For example, 1001 records with PageSize 500 gives 3 pages; with PageSize 0, TotalPages
      // keeps its earlier value.
      if (this.PageSize > 0)
        this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize))) ;
      this._TotalRecords = value;
    }
  }


  private int _TotalPages;
  public int TotalPages {
    get {
      return (this._TotalPages);
    }
    set {
      this._TotalPages = value;
    }
  }

  
  private bool _DisplayLastPage;
  public  bool DisplayLastPage {
    get {
      return (this._DisplayLastPage);
    }
    set {
      this._DisplayLastPage = value;
    }
  }

  
  private bool _DataChanged;
  public  bool DataChanged {
    get {
      return (this._DataChanged);
    }
    set {
      this._DataChanged = value;
    }
  }

  
  private bool _ResetData;
  public  bool ResetData {
    get {
      return (this._ResetData);
    }
    set {
      this._ResetData = value;
    }
  }
  
  /// <summary>
  /// Number of blank rows for the next LoadData to add; AddNewRecords resets it to 0.
  /// </summary>
  private int _AddNewRecord ;
  public int AddNewRecord {
    get {
      return (this._AddNewRecord);
    }
    set {
      this._AddNewRecord = value;
    }
  }
  

  private OrderBy _CurrentSortOrder;
  public OrderBy CurrentSortOrder {
    get {
      return (this._CurrentSortOrder);
    }
    set {
      this._CurrentSortOrder = value;
    }
  }
  

  private PositionsRecord[] _DataSource;
  public  PositionsRecord[] DataSource {
    get {
      return (this._DataSource);
    }
    set {
      this._DataSource = value;
    }
  }
  
  // Get FindControl(s)
  
  
  public System.Web.UI.WebControls.Literal PositionsTitle {
    get {
      return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "PositionsTitle");
    }
  }

  public System.Web.UI.WebControls.Literal TitleLabel1 {
    get {
      return (System.Web.UI.WebControls.Literal) BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "TitleLabel1");
    }
  }


  /// <summary>
  /// Passes the URL to the page's expression evaluation, with this control as the context.
  /// </summary>
  public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
  {
    return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
  }


  /// <summary>
  /// A URL is processed only when its parameters target this control. If it contains "{", a
  /// selected row is required, and without one the localized no-selection error is thrown;
  /// otherwise the selected record, or null, is passed on.
  /// </summary>
  public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
  {
    bool needToProcess = AreAnyUrlParametersForMe(url, arg);

    if (needToProcess)
    {
      PositionsTableControlRow recCtl = this.GetSelectedRecordControl();
      if (recCtl == null && url.IndexOf("{") >= 0)
      {
        // Localization.
        throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
      }

      PositionsRecord rec = null;
      if (recCtl != null){
        rec = recCtl.GetRecord();
      }
      return EvaluateExpressions(url, arg, rec, bEncrypt);
    }
    return url;
  }


  public virtual PositionsTableControlRow GetSelectedRecordControl()
  {
    return null;
  }

  public virtual PositionsTableControlRow[] GetSelectedRecordControls()
  {
    return (new System.Collections.ArrayList()).ToArray(typeof (PositionsTableControlRow)) as PositionsTableControlRow[];
  }

  /// <summary>
  /// With deferred deletion, existing rows are queued and hidden and new rows are only hidden.
  /// Otherwise each row is deleted at once and both flags are set so PreRender reloads.
  /// </summary>
  public virtual void DeleteSelectedRecords(bool deferDeletion)
  {
    PositionsTableControlRow[] recList = this.GetSelectedRecordControls();
    if (recList.Length == 0){
      // Localization.
      throw new Exception(Page.GetResourceValue("Err:NoRecSelected", "JobApplication"));
    }

    foreach (PositionsTableControlRow recCtl in recList)
    {
      if (deferDeletion) {
        if (!recCtl.IsNewRecord){
          AddToDeletedRecordIds(recCtl);
        }
        recCtl.Visible = false;
      } else {
        recCtl.Delete();
        this.DataChanged = true;
        this.ResetData = true;
        
      }
    }
  }

  /// <summary>
  /// Returns null when the repeater is missing; otherwise one row control for each repeater item,
  /// in order.
  /// </summary>
  public PositionsTableControlRow[] GetRecordControls()
  {
    ArrayList recList = new ArrayList();
    Repeater rep = (Repeater) this.FindControl("PositionsTableControlRepeater");

    if (rep == null){
      return null;
    }
    foreach (RepeaterItem repItem in rep.Items)
    {            
      PositionsTableControlRow recControl = (PositionsTableControlRow) repItem.FindControl("PositionsTableControlRow");  
      recList.Add(recControl);
    }
    return (PositionsTableControlRow[]) recList.ToArray(typeof (PositionsTableControlRow));
  }

  /// <summary>
  /// Casting the base page throws InvalidCastException when the hosting page is not a
  /// BaseApplicationPage.
  /// </summary>
  public BaseApplicationPage Page {
    get {
      return ((BaseApplicationPage) base.Page);
    }
  }

}
  
}
