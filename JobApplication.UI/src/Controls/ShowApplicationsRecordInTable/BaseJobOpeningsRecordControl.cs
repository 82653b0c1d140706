/*
 * Shows the job opening linked to a row of an applications table as a read-only record with
 * description, expiration date and open date. LoadData builds a where clause from the parent
 * ApplicationsTableControlRow's JobOpeningID, loads the matching record into DataSource and hides
 * the panel when nothing matches, and DataBind then writes the formatted fields into literals.
 * PreRender drives the cycle: inside a database transaction it reloads and rebinds after a refresh
 * or when a save or reset set the flags, and turns any exception into a script alert. Saving,
 * deleting, formula evaluation and URL expression evaluation work from DataSource or from the key
 * kept in view state through RecordUniqueId.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;  
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses;
using BaseClasses.Data.SqlProvider;
using JobApplication.Data;
using JobApplication.Business;

namespace JobApplication.UI.Controls.ShowApplicationsRecordInTable
{
public partial class BaseJobOpeningsRecordControl : BaseApplicationRecordControl
{
        #region "Event Handlers"

        public BaseJobOpeningsRecordControl()
        {
            // Wires the page life-cycle events to the virtual handlers below. Init and Load do
            // nothing here, so loading and binding happen only in Control_PreRender.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }
        
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }
        
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Fills DataSource for the current request. It shows the panel first and hides it again
        /// when there is no parent key or no matching opening, so SaveData can read panel
        /// visibility as "a record was found".
        /// </summary>
        public virtual void LoadData()
        {
            WhereClause wc = CreateWhereClause();
            
        // generate SQL only when where clause is valid
            Panel panel = (Panel)MiscUtils.FindControlRecursively(this, "JobOpeningsRecordControlPanel");
            if (panel != null)
                panel.Visible = true;
            if (wc != null && wc.RunQuery)
            {
                // Only the first returned record is used; an empty result turns the query off,
                // hides the panel and leaves DataSource as it was.
                JobOpeningsRecord[] recList = JobOpeningsTable.GetRecords(wc, null, 0, 2);
                if (recList.Length == 0)
                {
                    wc.RunQuery = false;
                    if (panel != null)
                        panel.Visible = false;
                    return;
                }
                // The record is read again by its own ID in XML key form, so DataSource holds the
                // record as GetRecord returns it rather than the element from the list query.
                DataSource = JobOpeningsTable.GetRecord(recList[0].GetID().ToXmlString(), true);
              

            }




            else
            {
                // Initialize an empty record
                DataSource = new JobOpeningsRecord();
                if (panel != null)
                    panel.Visible = false;



            }
    }

      

        
        /// <summary>
        /// Binds only when LoadData left a DataSource; the field setters run before IsNewRecord is
        /// decided, and the label setters are empty hooks here.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Make sure that DataSource is initialized.
            if (this.DataSource == null)
                return;

    
            SetDescription();
            SetDescriptionLabel();
            SetExpirationDate();
            SetExpirationDateLabel();
            SetOpenDate();
            SetOpenDateLabel();

            // A record counts as existing only when DataSource.IsCreated is true; its ID in XML
            // form then goes into view state through RecordUniqueId, which Delete and GetRecord
            // later read.
            IsNewRecord = true;
            if (DataSource.IsCreated)
            {
                IsNewRecord = false;
                
                    RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
            
        }
        
      
      /// <summary>
      /// Renders Description either as HTML-encoded text in a one-cell table or, for long text, as
      /// a link whose mouse-over opens a pop-up with the full field value, fetched by record ID.
      /// When the field is not specified, the column default is formatted instead.
      /// </summary>
      public virtual void SetDescription()
      {
      
            if (DataSource != null && DataSource.DescriptionSpecified)
            {
                        
                string formattedValue = this.DataSource.Format(JobOpeningsTable.Description);
                if (formattedValue != null)
                {
                    // Example: a 250-character description gets fieldlength 100, takes the pop-up
                    // branch and shows its first 100 encoded characters followed by "...".
                    int maxlength = 100;
                    int fieldlength = formattedValue.Length;
                    // Only text longer than 100 characters is cut to 100 here. A
                    // 100-character value keeps fieldlength 100 too, so it also takes the pop-up
                    // branch and gets "..." appended. Shorter text is wrapped in a one-cell table
                    // instead.
                    if (fieldlength > 100)
                    {
                        fieldlength = 100;
                    }
                    if (formattedValue.Length >= maxlength)
                    {
                        // The record ID is URL-encoded and its backslashes are escaped so it
                        // survives inside the nested quoted script string of the onmouseover
                        // attribute.
                        formattedValue = @"<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(""PageMethods.GetRecordFieldValue(\""NULL\"", \""JobApplication.Business.JobOpeningsTable, JobApplication.Business\"",\""" + HttpUtility.UrlEncode(DataSource.GetID().ToString()).Replace(@"\", @"\\\\") + @"\"", \""Description\"", \""Description\"", \""Description\"", false, 200, 300, true, PopupDisplayWindowCallBackWith20);"", 500);'>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, fieldlength));
                        if (fieldlength == maxlength)
                        {
                            formattedValue += @"...</a>";
                        }
                        else
                        {
                            formattedValue += @"</a>";
                            formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
                        }
                    }
                    else
                    {
                        if (fieldlength == maxlength)
                        {
                            formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, fieldlength));
                            formattedValue += @"...";
                        }
                        else
                        {
                            formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + NetUtils.EncodeStringForHtmlDisplay(formattedValue) + "</td></tr></table>";
                        }
                    }
                }

                this.Description.Text = formattedValue;
            }
            else
            {
                    // The default-value text is assigned without the HTML encoding used in the
                    // specified branch.
                    this.Description.Text = JobOpeningsTable.Description.Format(JobOpeningsTable.Description.DefaultValue);
            }

            // Check if the control contains no text, and then insert &nbsp;
            if (this.Description.Text == null || this.Description.Text.Trim().Length == 0)
                this.Description.Text = "&nbsp;";
        }
      
      /// <summary>
      /// Shows the expiration date HTML-encoded, or the formatted column default when the record
      /// has no value; blank output becomes a non-breaking space.
      /// </summary>
      public virtual void SetExpirationDate()
      {
      
            if (DataSource != null && DataSource.ExpirationDateSpecified)
            {
                        
                string formattedValue = this.DataSource.Format(JobOpeningsTable.ExpirationDate);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                this.ExpirationDate.Text = formattedValue;
            }
            else
            {
                    this.ExpirationDate.Text = JobOpeningsTable.ExpirationDate.Format(JobOpeningsTable.ExpirationDate.DefaultValue);
            }

            // Check if the control contains no text, and then insert &nbsp;
            if (this.ExpirationDate.Text == null || this.ExpirationDate.Text.Trim().Length == 0)
                this.ExpirationDate.Text = "&nbsp;";
        }
      
      /// <summary>
      /// Works the same way as SetExpirationDate, for the open date.
      /// </summary>
      public virtual void SetOpenDate()
      {
      
            if (DataSource != null && DataSource.OpenDateSpecified)
            {
                        
                string formattedValue = this.DataSource.Format(JobOpeningsTable.OpenDate);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                this.OpenDate.Text = formattedValue;
            }
            else
            {
                    this.OpenDate.Text = JobOpeningsTable.OpenDate.Format(JobOpeningsTable.OpenDate.DefaultValue);
            }

            // Check if the control contains no text, and then insert &nbsp;
            if (this.OpenDate.Text == null || this.OpenDate.Text.Trim().Length == 0)
                this.OpenDate.Text = "&nbsp;";
        }
      

      

        /// <summary>
        /// Empty hooks that DataBind calls; the labels keep whatever text the markup gives them
        /// unless a subclass overrides these.
        /// </summary>
        public virtual void SetDescriptionLabel()
        {
        }
        
        public virtual void SetExpirationDateLabel()
        {
        }
        
        public virtual void SetOpenDateLabel()
        {
        }
        
        /// <summary>
        /// Evaluates a formula against a record; a null record falls back to this control's
        /// DataSource, a null result gives an empty string, and a non-null format is applied
        /// through BaseFormulaUtils.Format instead of ToString.
        /// </summary>
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
        {
            FormulaEvaluator evaluator = new FormulaEvaluator();

            if (dataSourceForEvaluate == null)
                evaluator.DataSource = this.DataSource;
            else
                evaluator.DataSource = dataSourceForEvaluate;

            // CallingControl gives the evaluator this control as its context.
            evaluator.CallingControl = this;
	            object result = evaluator.Evaluate(formula);
            if (result == null)
            {
                return "";
            }
            else
            {
                if (format != null)
                    return JobApplication.Data.BaseFormulaUtils.Format(result, format);
                else
                    return result.ToString();
            }
        }

        /// <summary>
        /// Uses the bound record with no format.
        /// </summary>
        public virtual string EvaluateFormula(string formula)
        {
            return this.EvaluateFormula(formula, this.DataSource, null);
        }

        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
        {
            return this.EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

         /// <summary>
         /// Empty hooks kept for subclasses; Control_PreRender calls RegisterPostback on every
         /// pass.
         /// </summary>
         public virtual void ResetControl()
        {
            
          }
        
        public virtual void RegisterPostback()
        {
      
      }

      #endregion

      #region "Aggregate Methods"

      

      #endregion 

      #region "Save, Delete, and GetUIData Methods"

        /// <summary>
        /// Saves the opening for the current parent row. It reloads first, so a hidden panel (no
        /// matching record) ends the save without error.
        /// </summary>
        public virtual void SaveData()
        {
            LoadData();

            Panel panel = (Panel)MiscUtils.FindControlRecursively(this, "JobOpeningsRecordControlPanel");
            if (panel != null && !panel.Visible)
                return;
            
            if(DataSource == null)
                return;
            
                    
	            // Get the control objects
	            ApplicationsTableControlRow tableControlRow = (ApplicationsTableControlRow)MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow"); 
                // The parent row may not have loaded yet; loading it here lets a row that has a
                // record pass the check below, while a missing row or record throws a localized
                // error.
                if(tableControlRow != null && tableControlRow.DataSource == null)
                    tableControlRow.LoadData();

                if(tableControlRow == null || tableControlRow.DataSource == null)
                {
                    throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
                }
                
                
            // Validate and the Get methods are empty hooks here, so with no overrides
            // IsAnyValueChanged decides whether a database write happens.
            Validate();
            GetUIData();
            if (this.DataSource.IsAnyValueChanged) 
            { 
                this.DataSource.Save(); 
            }
	       
	       
            // Both flags are set even when nothing was saved, which makes Control_PreRender reload
            // and rebind on this request.
            DataChanged = true;
            ResetData = true;
        }

      
      /// <summary>
      /// Copies UI values back into DataSource one field at a time; each getter below is empty
      /// because the fields are displayed only.
      /// </summary>
      public virtual void GetUIData()
      {
      
            GetDescription();
            GetExpirationDate();
            GetOpenDate();
        }
      
      public virtual void GetDescription(){
      }
      public virtual void GetExpirationDate(){
      }
      public virtual void GetOpenDate(){
      }
      
    /// <summary>
    /// Builds the filter for LoadData: ID0 must equal the parent row's JobOpeningID. Without a
    /// parent row or record it returns a clause with RunQuery off, which LoadData treats as "show
    /// an empty record".
    /// </summary>
    public virtual WhereClause CreateWhereClause()
    {
        // The table's inner filter is cleared first so no filter left over from an earlier query
        // is combined with this one.
        JobOpeningsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        KeyValue pkValue = new KeyValue();
        

        // Try to get the parent control object, and then get its record.
        ApplicationsTableControlRow parentRow = MiscUtils.GetParentControlObject(this, "ApplicationsTableControlRow") as ApplicationsTableControlRow; 
      
        if (parentRow != null && parentRow.GetRecord() != null)
        {
	           wc.iAND(JobOpeningsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, parentRow.GetRecord().JobOpeningID.ToString());
	           // The same ID is also kept as a KeyValue, whose XML form is stored in session for
	           // the overload below.
	           pkValue.AddElement(JobOpeningsTable.ID0.InternalName, parentRow.GetRecord().JobOpeningID.ToString());
        }
        else
        {
            wc.RunQuery = false;
            return wc;
        }
        
      
        // serialize and save the key into session 
        string formattedValue;
        formattedValue = pkValue.ToXmlString();

        // The session key is shared by every instance of this control in the session, so the last
        // one to build its clause wins.
        System.Web.HttpContext.Current.Session["JobOpeningsRecordControlWhereClause"] = formattedValue; 
      
        // User can override the WhereClause returned by this function in this user control's code file.
        return wc;
    }
    
    /// <summary>
    /// The search overload ignores its arguments and rebuilds the ID0 filter from the key XML that
    /// the parameterless overload left in session; with no valid key it returns an empty clause.
    /// </summary>
    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
    {
        JobOpeningsTable.Instance.InnerFilter = null;
        WhereClause wc = new WhereClause();
        
        // Retrieve the whereclause stored in the session.
        string whereClauseXml = System.Web.HttpContext.Current.Session["JobOpeningsRecordControlWhereClause"] as string;
        // if there is a valid where clause in the session, create a new where clause.
        if (whereClauseXml != null && KeyValue.IsXmlKey(whereClauseXml))
	      {
		        KeyValue keyValue = KeyValue.XmlToKey(whereClauseXml);
		        if (keyValue != null)
		        {
		            
			        // Only the ID0 column is read from the stored key; other columns in it are
			        // ignored.
			        if (keyValue.ContainsColumn(JobOpeningsTable.ID0))
				        wc.iAND(JobOpeningsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, keyValue.GetColumnValue(JobOpeningsTable.ID0).ToString());
		        }
	      }
        
        return wc;
    }
    
    
      /// <summary>
      /// Turns one matching result into a display string for a type-ahead list: it finds where
      /// prefixText occurs, cuts the item to columnLength around that point according to the
      /// display mode, trims it to the line holding the match, and adds it to resultList. Returns
      /// true only when a new entry was added, so a duplicate or a non-match gives false.
      /// </summary>
      public virtual bool FormatSuggestions(string prefixText, string resultItem,
          int columnLength, string AutoTypeAheadDisplayFoundText, 
           string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
      {
          
          string textItem = null;
          bool modified = false;
          bool isMatchingResult = false;

          // Find the index of the matching text (case in-sensitve)
          int textMatchIndex = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));
          
          // Start: Match each word separator
           if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring"))
             {
                  // In "words starting with" mode a match not at position 0 is searched again at a
                  // word boundary, using AutoTypeAheadWordSeparators as a raw regex fragment
                  // before the escaped prefix.
                  if (textMatchIndex != 0)
                  {
                      Regex findText = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                      if (findText.IsMatch(resultItem))
                      {
                          textMatchIndex = findText.Match(resultItem).Index;
                          modified = true;
                      }
                      // When the boundary match did not start at a space, the search widens
                      // backwards over the non-space run before the separator, so textMatchIndex
                      // moves to the start of that word.
                      if (resultItem[textMatchIndex] != ' ')
                      {
                          Regex findText1 = new Regex(@"\S" + "*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                          if (findText1.IsMatch(resultItem))
                          {
                              textMatchIndex = findText1.Match(resultItem).Index;
                              modified = true;
                          }
                      }
                  }
             }
          // End: Word Seperator code.

          if (textMatchIndex == 0 || modified || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
          {
            // Start of processing for Display of match text in result list.
              if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring")) {
                  // In "anywhere" mode the match index moves back to the start of the word
                  // containing the prefix, so the shown text begins at a word start.
                  Regex findText1 = new Regex(@"\S" + "*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                  if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && findText1.IsMatch(resultItem))
                  {
                    textMatchIndex = findText1.Match(resultItem).Index;
                    modified = true;
                  }
                  // Example: columnLength 20, match at 5 in a 40-character item leaves 35
                  // characters, more than 20, so the result is "..." plus 14 characters plus
                  // "...", 20 characters in all; the ellipses are counted in the width.
                  if (resultItem.Length - textMatchIndex <= columnLength)
                  {
                      if (textMatchIndex == 0)
                          textItem = resultItem;
                      else
                          textItem = @"..." + resultItem.Substring(textMatchIndex, resultItem.Length - textMatchIndex);

                  }
                  else
                  {
                      if (textMatchIndex == 0)
                          textItem = resultItem.Substring(textMatchIndex, columnLength - 3) + @"...";
                      else
                          textItem = @"..." + resultItem.Substring(textMatchIndex, columnLength - 6) + @"...";

                  }
              }
              else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
              {
                  // Centres the match in the window. Example: columnLength 20 gives middle 10; for
                  // a 50-character item matched at 30, 50 - 30 = 20 is not below 10 and 30 is
                  // above 10, so characters 20 to 39 are shown with "..." on both sides and the
                  // match starts 10 characters in.
                  int middleOfColumnLength = columnLength / 2;
                  if (resultItem.Length <= columnLength)
                  {
                      textItem = resultItem;
                  }
                  else if (textMatchIndex + prefixText.Length == columnLength)
                  {
                      textItem = resultItem.Substring(0, columnLength) + @"...";

                  }
                  else if (resultItem.Length - textMatchIndex < middleOfColumnLength)
                  {
                      // When the match lies in the last half-width of the item, the last
                      // columnLength characters are shown.
                      textItem = @"..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);

                  }
                  else if (textMatchIndex <= middleOfColumnLength)
                  {
                      textItem = resultItem.Substring(0, columnLength) + @"...";

                  }
                  else
                  {
                      textItem = @"..." + resultItem.Substring(textMatchIndex - middleOfColumnLength, columnLength) + @"...";

                  }
              }
               else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
              {
                  // The end of the match is moved to the next whitespace after the match, or
                  // to the end of the item. The shown text then ends there.
                  Regex findText1 = new Regex(@"\s", RegexOptions.IgnoreCase);
                  // The search restarts at the current index, clamped to 0 so a not-found index of
                  // -1 is still a valid start; the match end is the position just past the prefix.
                  int matchEnd = resultItem.IndexOf(prefixText, Math.Max(textMatchIndex, 0), StringComparison.CurrentCultureIgnoreCase);
                  // Example: item "alpha beta gamma", prefix "be", index 6 gives match end 8; the
                  // next whitespace is at 10, so with columnLength 20 the result is "alpha
                  // beta...".
                  matchEnd = (matchEnd < 0) ? textMatchIndex + 1 : matchEnd + prefixText.Length;
                  if (findText1.IsMatch(resultItem, matchEnd))
                  {
                      textMatchIndex = findText1.Match(resultItem, matchEnd).Index;
                  }
                  else
                  {
                      textMatchIndex = resultItem.Length;
                  }
                  if (textMatchIndex > resultItem.Length)
                      textMatchIndex = resultItem.Length;
                  // An end that fits in the column shows the item from its start; otherwise a
                  // window of columnLength - 3 or columnLength - 6 characters ending at that point
                  // is shown, leaving room for the ellipses.
                  if (textMatchIndex <= columnLength)
                  {
                      if (textMatchIndex == resultItem.Length)
                          textItem = resultItem.Substring(0, textMatchIndex);
                      else
                          textItem = resultItem.Substring(0, textMatchIndex) + @"...";

                  }
                  else
                  {
                      if (textMatchIndex == resultItem.Length)
                          textItem = "..." + resultItem.Substring(textMatchIndex - (columnLength - 3), columnLength - 3);
                      else
                          textItem = "..." + resultItem.Substring(textMatchIndex - (columnLength - 6), columnLength - 6) + @"...";
                  }

              }
                // The match is located again inside the cut text, because the newline trimming
                // below works on positions in textItem rather than in resultItem.
                textMatchIndex = textItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);
                // Remove all text after first new line character.
                Regex findNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase);
                int firstNewLineIndex = -1;
                // Everything from the first line break after the match is dropped, keeping a
                // trailing "..." if the text had one.
                if (findNewLine.IsMatch(textItem, textMatchIndex))
                {
                    firstNewLineIndex = findNewLine.Match(textItem, textMatchIndex).Index;
                }
                if (firstNewLineIndex > -1)
                {
                    if (textItem.EndsWith(@"..."))
                        textItem = textItem.Substring(0, firstNewLineIndex) + @"...";
                    else
                        textItem = textItem.Substring(0, firstNewLineIndex);
                }
                // Remove all text up to the last new line character.
                Regex findLastNewLine = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int lastNewLineIndex = -1;
                if (findLastNewLine.IsMatch(textItem, textMatchIndex))
                {
                    lastNewLineIndex = findLastNewLine.Match(textItem, textMatchIndex).Index;
                }
                if (lastNewLineIndex > -1)
                {
                    // Text up to and including that line break is removed; a leading "..." is put
                    // back so the cut still shows.
                    if (textItem.StartsWith(@"..."))
                        textItem = @"..." + textItem.Substring(lastNewLineIndex + findLastNewLine.Match(textItem, textMatchIndex).Length);
                    else
                        textItem = textItem.Substring(lastNewLineIndex + findLastNewLine.Match(textItem,textMatchIndex).Length);
                }
                // Adding only unseen strings keeps the suggestion list free of duplicates when
                // several items reduce to the same display text.
                if (textItem != null && !resultList.Contains(textItem))
                {
                    resultList.Add(textItem);
                    isMatchingResult = true;
                }
            }
            return isMatchingResult;
      }
      

    public virtual void Validate()
    {
    }

    /// <summary>
    /// Deletes the bound opening by the key stored in RecordUniqueId; records not marked as
    /// existing by DataBind are skipped.
    /// </summary>
    public virtual void Delete()
    {
        // if this record is new, then return without doing anything
        if (IsNewRecord)
              return;

        KeyValue pkValue =  KeyValue.XmlToKey(RecordUniqueId);
         
        
        JobOpeningsTable.DeleteRecord(pkValue);
    
    }
    #endregion

    

    #region "Helper Methods"

    /// <summary>
    /// Runs on each request: reloads and rebinds only when the page has no error and it is a
    /// refresh or a save or reset set DataChanged or ResetData.
    /// </summary>
    protected virtual void Control_PreRender(object sender, System.EventArgs e)
	    {
        try
        {

        // The transaction wraps loading and binding, and the finally block ends it even when an
        // exception is shown to the user as an alert.
        DbUtils.StartTransaction();
        this.RegisterPostback();
        
	        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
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
    /// Restores the new-record flag and checksum written by SaveViewState; missing or empty entries
    /// leave the defaults in place.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        base.LoadViewState(savedState);
        
        string isNewRecord = (string)ViewState["IsNewRecord"];
        if (isNewRecord != null && isNewRecord.Length > 0)
            IsNewRecord = Boolean.Parse(isNewRecord);
            
        string checkSum = (string)ViewState["CheckSum"];
        if (checkSum != null && checkSum.Length > 0)
            CheckSum = checkSum;
        
    }

    /// <summary>
    /// Writes the flags into ViewState before the base call so they are part of the state it saves.
    /// </summary>
    protected override object SaveViewState()
    {
        ViewState["IsNewRecord"] = IsNewRecord.ToString();
        ViewState["CheckSum"] = CheckSum;
      
        
        return (base.SaveViewState());
    }
    

#endregion
    private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();
    public virtual System.Collections.Hashtable PreviousUIData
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
    private bool _IsNewRecord = true;
    /// <summary>
    /// Defaults to true and becomes false only when DataBind sees a created record or view state
    /// restores it.
    /// </summary>
    public virtual bool IsNewRecord
        {
            get { return this._IsNewRecord; }
            set { this._IsNewRecord = value; }
        }
    
    private bool _DataChanged = false;
        /// <summary>
        /// Set by SaveData; with ResetData it asks Control_PreRender to reload on this request.
        /// </summary>
        public virtual bool DataChanged
        {
            get { return this._DataChanged; }
            set { this._DataChanged = value; }
        }
    
    private bool _ResetData = false;
        public virtual bool ResetData
        {
            get { return this._ResetData; }
            set { this._ResetData = value; }
        }
    
        /// <summary>
        /// Holds the record key in XML form in view state, so it survives postbacks even though
        /// DataSource does not.
        /// </summary>
        public string RecordUniqueId
        {
            get
            {
                return ((string)(this.ViewState["BaseJobOpeningsRecordControl_Rec"]));
            }
            set
            {
                this.ViewState["BaseJobOpeningsRecordControl_Rec"] = value;
            }
        }
      
    
    private JobOpeningsRecord _DataSource;
        /// <summary>
        /// The bound record; LoadData sets it on each load, and GetRecord prefers it over a
        /// database read.
        /// </summary>
        public JobOpeningsRecord DataSource
        {
            get { return (this._DataSource); }
            set { this._DataSource = value; }
        }
        
    private string _checkSum="";
        public virtual string CheckSum
        {
            get { return this._checkSum; }
            set { this._checkSum = value; }
        }
    
    private int _TotalPages = 0;
        public virtual int TotalPages
        {
            get { return this._TotalPages; }
            set { this._TotalPages = value; }
        }
    
    private int _PageIndex = 0;
        public virtual int PageIndex
        {
            get { return this._PageIndex; }
            set { this._PageIndex = value; }
        }
    
    
    private int _PageSize = 0;
        public int PageSize
        {
            get { return this._PageSize; }
            set { this._PageSize = value; }
        }

    /// <summary>
    /// Setting the count also recomputes TotalPages when PageSize is positive. Example: 25 records
    /// with PageSize 10 give 2.5, rounded up to 3 pages; with PageSize 0 TotalPages keeps its old
    /// value.
    /// </summary>
    private int _TotalRecords = 0;
        public int TotalRecords
        {
            get { return _TotalRecords; }
            set
            {
                if (this.PageSize > 0)
                    this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }

    
    private bool _DisplayLastPage = false;
        public virtual bool DisplayLastPage
        {
            get { return this._DisplayLastPage; }
            set { this._DisplayLastPage = value; }
        }
    
    
    
        
    private KeyValue selectedParentKeyValue = null;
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
    
    #region "Methods"

      /// <summary>
      /// Each access searches the child control tree again for the control with this ID and casts
      /// it to the expected type.
      /// </summary>
      public Literal Description
      {
        get
        {
            return (Literal)MiscUtils.FindControlRecursively(this, "Description");
        }
      }

      public Label DescriptionLabel
      {
        get
        {
            return (Label)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
        }
      }

      public Literal ExpirationDate
      {
        get
        {
            return (Literal)MiscUtils.FindControlRecursively(this, "ExpirationDate");
        }
      }

      public Label ExpirationDateLabel
      {
        get
        {
            return (Label)MiscUtils.FindControlRecursively(this, "ExpirationDateLabel");
        }
      }

      public Literal OpenDate
      {
        get
        {
            return (Literal)MiscUtils.FindControlRecursively(this, "OpenDate");
        }
      }

      public Label OpenDateLabel
      {
        get
        {
            return (Label)MiscUtils.FindControlRecursively(this, "OpenDateLabel");
        }
      }
    #endregion

    
    
    /// <summary>
    /// Hands URL expression evaluation to the page, passing this control along with the URL,
    /// argument and encryption flag.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    /// <summary>
    /// Gets the record to fill URL placeholders; a failure while getting it is ignored, but a URL
    /// that still contains "{" with no record throws a localized error.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
            JobOpeningsRecord rec = null;
            try 
            {
               rec = GetRecord();
             }
             catch (Exception)
             {
            }
            if (rec == null && url.IndexOf("{") >= 0)
                throw new Exception(this.Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
            return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Returns DataSource when set; otherwise it reads the record from the database by
    /// RecordUniqueId, and it returns null when neither is available.
    /// </summary>
    public virtual JobOpeningsRecord GetRecord()
    {
    
            if (this.DataSource != null)
            {
                    return this.DataSource;
            }
            
            if (this.RecordUniqueId != null)
            {
                return JobOpeningsTable.GetRecord(this.RecordUniqueId, true);
            }
            
            
       
            
            return null;
        }

    
    /// <summary>
    /// Exposes the hosting page as BaseApplicationPage so resource lookups and expression
    /// evaluation can call its members.
    /// </summary>
    public BaseApplicationPage Page
    {
        get
        {
	        return ((BaseApplicationPage)base.Page);
        }
    }

  }
  

    
}
