using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.EditDepartments
{
// Base class for the DepartmentsRecordControl control on the EditDepartments page.
// Do not modify this class. Instead override any method in DepartmentsRecordControl.
public class BaseDepartmentsRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Handlers are wired in the constructor, and the handler methods are virtual, so overrides
        /// in DepartmentsRecordControl run in the page lifecycle without any rewiring.
        /// </summary>
        public BaseDepartmentsRecordControl()
        {
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in DepartmentsRecordControl.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
            
        }

        // To customize, override this method in DepartmentsRecordControl.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Register the event handlers.
            this.Name.TextChanged += new EventHandler(Name_TextChanged);
        }
        
        // Read data from database. To customize, override this method in DepartmentsRecordControl.
        public virtual void LoadData()
        {
			// A key already held in view state takes priority over the query string, and the
			// record is reread from the database by that key.
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
			{				
				this.DataSource = DepartmentsTable.GetRecord(this.RecordUniqueId, true);
				return;
			}

			// Since this is a row in the data table, perform any necessary filtering:
					// Use SelectParameters and SelectFormat properties to filter this row.
										
			WhereClause wc = CreateWhereClause();

			// Get the panel for this record and set the visiblity to true
			Panel recordPanel = (Panel)MiscUtils.FindControlRecursively(this, "DepartmentsRecordControlPanel");
			if (recordPanel != null) recordPanel.Visible = true;

			// With no runnable filter, an empty record is bound and the panel is hidden, so
			// nothing from the database is shown.
			if (wc == null || wc.RunQuery == false)
			{
				// No search was conducted
				this.DataSource = new DepartmentsRecord();
				//set the panel visibility to false
				if (recordPanel != null) recordPanel.Visible = false;
				return;
			}
						
			// Only the first returned row is used, and it is reread below by its own key.
			DepartmentsRecord[] recList = DepartmentsTable.GetRecords(wc, null, 0, 2);

			// When nothing matches, RunQuery is cleared and the panel hidden; DataSource keeps
			// whatever value it had before.
			if (recList.Length == 0) 
			{
				// No records were returned by the search
				wc.RunQuery = false;
				//set the panel visibility to false
				if (recordPanel != null) recordPanel.Visible = false;
				return;
			} 
				
			this.DataSource = DepartmentsTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }

        // Populate the UI controls using the DataSource. To customize, override this method in DepartmentsRecordControl.
        public override void DataBind()
        {
            // base.DataBind runs first. If DataSource is null the method returns here, so the job
            // openings table is not rebound either.
            base.DataBind();
            
			// Make sure that the DataSource is initialized.
			if (this.DataSource == null)	return;


			
					// For each field, check to see if a value is specified.  If a value is specified,
					// then format the value for display.  If no value is specified, use the default value (formatted).

					
					this.SetName();

				
			this.SetNameLabel();
			
			
			// Set this field to true, to indicate that this is a new record not yet in the database.
			this.IsNewRecord = true;

			// If the record already exists, remember its key.
			if (this.DataSource.IsCreated)
			{
				// Storing the key in view state makes later LoadData calls on postback load by key
				// instead of from the query string.
				this.IsNewRecord = false;
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}

			// This flag is always false here, so only a page refresh resets the job openings
			// table.
			bool dataBindForSearchPanels = false;
		
			
					// If this is a search then one of the databind is for the search panel. 
					// Then we need to signal the grid to reset the current index
					JobOpeningsTableControl JobOpeningsTableControlControl = (JobOpeningsTableControl)MiscUtils.FindControlRecursively(this.Page, "JobOpeningsTableControl");
					// On a refresh, the table is reset before it reloads, so the reload starts
					// from the reset state.
					if (dataBindForSearchPanels || this.Page.IsPageRefresh)
					{
						JobOpeningsTableControlControl.ResetControl();
					}
					// The job openings table is reloaded and rebound every time this record binds.
					JobOpeningsTableControlControl.LoadData();
					JobOpeningsTableControlControl.DataBind();

				

        }
        
		public virtual void SetName() 
		{
					
			// When the field is not specified, as on an empty new record, the column's formatted
			// default value is shown instead.
			if (this.DataSource != null && this.DataSource.NameSpecified)
			{
				string formattedValue = this.DataSource.Format(DepartmentsTable.Name);
				Name.Text = formattedValue;
								
				return;
			}
					
			Name.Text = DepartmentsTable.Name.Format(DepartmentsTable.Name.DefaultValue);
			
		}
		
		
					
		// Label
		public virtual void SetNameLabel() {
		}
		
		
		
		/// <summary>
		/// A null data source falls back to this control's DataSource. A null result gives "", and
		/// format is applied only when it is not null.
		/// </summary>
		public virtual string EvaluateFormula(string formula, BaseRecord dataSourceForEvaluate, string format)
		{
		    FormulaEvaluator eval = new FormulaEvaluator();

		    if (dataSourceForEvaluate == null) {
			eval.DataSource = this.DataSource;
		    }
		    else {
			eval.DataSource = dataSourceForEvaluate;
		    }

		    eval.CallingControl = this;
		    object result = eval.Evaluate(formula);

			if (result == null) {
				return "";
			}

			if (!(format == null)) {
				return JobApplication.Data.BaseFormulaUtils.Format(result, format);
			} 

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
		

		// To customize, override this method in DepartmentsRecordControl.
		public virtual void ResetControl()
		{
		}

		
				// To customize, override this method in DepartmentsRecordControl.
				public virtual void RegisterPostback()
				{

				}

		// Write the UI data to database. To customize, override this method in DepartmentsRecordControl.
		public virtual void SaveData()
		{
			// Currently, the record is loaded when the page was originally loaded.
			// However, there is a subtle chance that other threads have made 
			// concurrent changes to the database.  For example, another thread 
			// could have deleted this record!
			// Therefore, we need to reload to record and do the update here insted of 
			// calling LoadData() at the beginning of SaveData().
			// The major negative effect of this approach is that the ChangeLog will
			// contain the update, but not the original insert.

			LoadData();
			
			// A hidden panel means LoadData found no record. Nothing is saved, and the job
			// openings table is not saved either.
			Panel recordControlPanel = (Panel)MiscUtils.FindControlRecursively(this, "DepartmentsRecordControlPanel");
			if (recordControlPanel != null &&  recordControlPanel.Visible == false) return;
            if (this.DataSource == null) return;
			
			// Validation runs before the UI values are copied into the record, so an override can
			// stop the save by throwing.
			Validate();

			GetUIData();
			
			// The record is written only when a parsed value differs from the loaded one.
			if (this.DataSource.IsAnyValueChanged) this.DataSource.Save();

			// These flags make Control_PreRender reload and rebind from the database after the
			// save.
			this.DataChanged = true;
			this.ResetData = true;

			// The job openings are saved after the department record, in the same request.
			JobOpeningsTableControl JobOpeningsTableControlControl = (JobOpeningsTableControl)MiscUtils.FindControlRecursively(this.Page, "JobOpeningsTableControl");
			JobOpeningsTableControlControl.SaveData();
        }
		
		// Move data from the UI controls to the record. To customize, override this method in DepartmentsRecordControl.
		public virtual void GetUIData()
		{
			
            			this.GetName();
			
		}
		
				public virtual void GetName()
				{
					
					this.DataSource.Parse(Name.Text, DepartmentsTable.Name);
					
				}
			
		
		// Create a where clause for the datasource.  To customize, override this method in DepartmentsRecordControl.
		public virtual WhereClause CreateWhereClause()
		{
			// Clearing InnerFilter keeps an earlier filter on DepartmentsTable.Instance from
			// narrowing this lookup.
			DepartmentsTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
			// Compose the WHERE clause consiting of:
			// 1. Static clause defined at design time.
			// 2. User selected search criteria.
			// 3. User selected tabs.
			// 4. Paging clause.
			// 5. Sorting clause.

			
			string searchStr__ID = Page.Request.QueryString["Departments"];

			// The Departments query parameter is required; when it is missing or empty, a
			// localized error naming it is thrown.
			if (searchStr__ID == null || searchStr__ID.Length == 0)
			{
				throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "JobApplication").Replace("{URL}", "Departments"));
			}
			else
			{
				HttpContext.Current.Session["QueryString in EditDepartments"] = searchStr__ID;
				// The parameter may be an XML key or a plain ID. Either form becomes the same ID0
				// equality filter.
				if (BaseClasses.Data.KeyValue.IsXmlKey(searchStr__ID))
				{
					BaseClasses.Data.KeyValue kv = BaseClasses.Data.KeyValue.XmlToKey(searchStr__ID);
					wc.iAND(DepartmentsTable.ID0,  BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(DepartmentsTable.ID0).ToString());
				}
				else
					
				{
					wc.iAND(DepartmentsTable.ID0,  BaseFilter.ComparisonOperator.EqualsTo, searchStr__ID);
				}
			}
			
			return wc;
		}

		// Create a where clause for the given search text and field. To customize, override this method in DepartmentsRecordControl.
		public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
		{
			// Returns an empty clause whatever the arguments are; only the InnerFilter reset has
			// an effect.
			DepartmentsTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();
			string AppRelativeVirtualPath = (string)HttpContext.Current.Session["AppRelativeVirtualPath"];
		
			return wc;
		}

		/// <summary>
		/// Finds prefixText in resultItem (case-insensitive, current culture) and trims the item to
		/// about columnLength around the match with "..." markers. It then cuts at line breaks and
		/// adds the result to resultList. Returns true only when a new entry was added.
		/// </summary>
		public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
		{
			int prefixTextPosition = resultItem.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture).IndexOf(prefixText.ToUpper(System.Threading.Thread.CurrentThread.CurrentCulture));

			string formattedResultItem = null;
			bool match = false;
			bool added = false;

			// In word-start mode, a match not at position 0 is searched again after a separator.
			// AutoTypeAheadWordSeparators is used as regex pattern text joined with prefixText.
			if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && prefixTextPosition != 0)
			{
				Regex WordseprsRegex = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
				if (WordseprsRegex.IsMatch(resultItem) == true)
				{
					prefixTextPosition = WordseprsRegex.Match(resultItem).Index;
					match = true;
				}
				if (resultItem[prefixTextPosition].ToString() != " ")
				{
					Regex noneWordseprsRegex = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if (noneWordseprsRegex.IsMatch(resultItem) == true)
					{
						prefixTextPosition = noneWordseprsRegex.Match(resultItem).Index;
						match = true;
					}
				}
			}

			// Only a match at position 0, a separator match, or anywhere mode produces a
			// suggestion; otherwise the method returns false.
			if (prefixTextPosition == 0 || match == true || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
			{
				if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
				{
					Regex noneWordseprsRegex= new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
					if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") && noneWordseprsRegex.IsMatch(resultItem) == true) // it displays the match from first word
					{
						prefixTextPosition = noneWordseprsRegex.Match(resultItem).Index;
						match = true;
					}
					// text length is less than columnLength
					if (resultItem.Length - prefixTextPosition <= columnLength)
					{
						if (prefixTextPosition == 0)
							formattedResultItem = resultItem;
						else
							formattedResultItem = "..." + resultItem.Substring(prefixTextPosition, resultItem.Length - prefixTextPosition);
					}
					else
					{
						if (prefixTextPosition == 0)
							formattedResultItem = resultItem.Substring(prefixTextPosition, columnLength - 3) + "...";
						else
							formattedResultItem = "..." + resultItem.Substring(prefixTextPosition, columnLength - 6) + "...";
					}
				}
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
				{
					// Centers the match. Example: columnLength 20 and a match at 25 in a 60-char
					// item keep chars 15 to 34, with "..." on both sides.
					int halfLengthofColumn = columnLength/2;
					if (resultItem.Length <= columnLength)
						formattedResultItem = resultItem;
					else if (prefixTextPosition + prefixText.Length == columnLength)
						formattedResultItem = resultItem.Substring(0, columnLength) + "...";
					else if (resultItem.Length - prefixTextPosition < halfLengthofColumn)
						formattedResultItem = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
					else if (prefixTextPosition <= halfLengthofColumn)
						formattedResultItem = resultItem.Substring(0, columnLength) + "...";
					else
						formattedResultItem = "..." + resultItem.Substring(prefixTextPosition - halfLengthofColumn, columnLength) + "...";
				}
				else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
				{
					// Extends the cut to the first whitespace after the match, so the whole
					// matched word is shown.
					Regex WhitespaceRegex = new Regex(@"\s", RegexOptions.IgnoreCase);
					int matchEnd = resultItem.IndexOf(prefixText, Math.Max(prefixTextPosition, 0), StringComparison.CurrentCultureIgnoreCase);
					matchEnd = (matchEnd < 0) ? prefixTextPosition + 1 : matchEnd + prefixText.Length;
					if (WhitespaceRegex.IsMatch(resultItem, matchEnd) == true)
					{
						prefixTextPosition = WhitespaceRegex.Match(resultItem, matchEnd).Index;
					}
					else
						prefixTextPosition = resultItem.Length;
					if (prefixTextPosition > resultItem.Length)
						prefixTextPosition = resultItem.Length;
					if (prefixTextPosition <= columnLength)
					{
						if (prefixTextPosition == resultItem.Length)
							formattedResultItem = resultItem.Substring(0, prefixTextPosition);
						else
							formattedResultItem = resultItem.Substring(0, prefixTextPosition) + "...";
					}
					else
					{
						if (prefixTextPosition == resultItem.Length)
							formattedResultItem = "..." + resultItem.Substring(prefixTextPosition - (columnLength - 3), columnLength - 3);
						else
							formattedResultItem = "..." + resultItem.Substring(prefixTextPosition - (columnLength - 6), columnLength - 6) + "...";
					}
				}
				// The match is searched again in the trimmed text, so the line-break searches
				// start from it.
				int prefixTextPostion = formattedResultItem.IndexOf(prefixText, StringComparison.CurrentCultureIgnoreCase);

				Regex newlineRegex = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);
				int newlineStartPosition = -1;
				// Text after the first line break following the match is dropped; a trailing "..."
				// is kept.
				if (newlineRegex.IsMatch(formattedResultItem, prefixTextPostion) == true)
				{
					newlineStartPosition = newlineRegex.Match(formattedResultItem, prefixTextPostion).Index;
				}
				if (newlineStartPosition > -1)
				{
					if (formattedResultItem.EndsWith("..."))
						formattedResultItem = formattedResultItem.Substring(0, newlineStartPosition) + "...";
					else
						formattedResultItem = formattedResultItem.Substring(0, newlineStartPosition);
				}

				Regex newlineLeftRegex = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
				int newlineLeftPosition = -1;

				// Text before the last line break preceding the match is dropped; a leading "..."
				// is kept.
				if (newlineLeftRegex.IsMatch(formattedResultItem, prefixTextPostion) == true)
				{
					newlineLeftPosition = newlineLeftRegex.Match(formattedResultItem, prefixTextPostion).Index;
				}
				if (newlineLeftPosition > -1)
				{
					if (formattedResultItem.StartsWith("..."))
						formattedResultItem = "..." + formattedResultItem.Substring(newlineLeftPosition + newlineLeftRegex.Match(formattedResultItem, prefixTextPostion).Length);
					else
						formattedResultItem = formattedResultItem.Substring(newlineLeftPosition + newlineLeftRegex.Match(formattedResultItem, prefixTextPostion).Length);
				}

				// Duplicates are skipped, so each formatted string appears in resultList only
				// once.
				if (formattedResultItem != null && resultList.Contains(formattedResultItem) == false)
				{
					resultList.Add(formattedResultItem);
					added = true;
				}
			}
			return added;
		}

		// Validates the data. To customize, override this method in DepartmentsRecordControl.
		public virtual void Validate()
		{
			// Override this method to perform custom record validation.
		}

		// Delete the record.
		public virtual void Delete()
		{
			// Check to see if this record is already deleted.
			// This condition could arise when the user clicks the browser's back button after
			// having already deleted the record.
			if (this.IsNewRecord) return;

			// The key comes from RecordUniqueId in view state, not from the query string.
			KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
			DepartmentsTable.DeleteRecord(pk);

		}
		
		protected virtual void Control_PreRender(object sender, EventArgs e)
		{
		    try
		    {
		        // The reload and rebind run inside a transaction. Any exception becomes a
		        // JavaScript alert instead of propagating, and the transaction is always ended.
		        DbUtils.StartTransaction();
		        this.RegisterPostback();
		        // Skipped when the page already has an error, so the user's entered values are not
		        // overwritten by a reload.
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

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            // IsNewRecord and CheckSum travel as strings. A missing or empty entry keeps the
            // defaults, true and "".
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
			string myCheckSum = (string)(this.ViewState["CheckSum"]);
			if (myCheckSum != null && myCheckSum.Length > 0) {
				this.CheckSum = myCheckSum;
			}
        }
        
		protected override object SaveViewState()
		{


			// These are written before base.SaveViewState, so they are included in the saved
			// state.
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
			ViewState["CheckSum"] = this.CheckSum;
		    return base.SaveViewState();
		}	
        
		protected virtual void Name_TextChanged(object sender, System.EventArgs args)
        {
            // To customize, override this method in DepartmentsRecordControl.
        }
		private Hashtable _PreviousUIData = new Hashtable();
        public virtual Hashtable PreviousUIData {
		    get {
		        return _PreviousUIData;
		    }
		    set {
		        _PreviousUIData = value;
		    }
		}

		private bool _IsNewRecord = true;
        public virtual bool IsNewRecord {
		    get {
		        return _IsNewRecord;
		    }
		    set {
		        _IsNewRecord = value;
		    }
		}

		private bool _DataChanged = false;
        public virtual bool DataChanged {
		    get {
		        return _DataChanged;
		    }
		    set {
		        _DataChanged = value;
		    }
		}

		private bool _ResetData = false;
        public virtual bool ResetData {
		    get {
		        return _ResetData;
		    }
		    set {
		        _ResetData = value;
		    }
		}

        // Properties

        
		public string RecordUniqueId
		{
			get
			{
				// Kept in view state so it survives postbacks. It is null until DataBind sees a
				// created record or a caller sets it.
				return (string)this.ViewState["BaseDepartmentsRecordControl_Rec"];
			}

			set
			{
				this.ViewState["BaseDepartmentsRecordControl_Rec"] = value;
			}
		}

        
        protected JobApplication.Business.DepartmentsRecord _DataSource = null;
        public JobApplication.Business.DepartmentsRecord DataSource {
            get {
                    return this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }

        // CheckSum
		private string _checkSum = "";
        public virtual string CheckSum {
		    get {
		        return this._checkSum;
		    }
		    set {
		        this._checkSum = value;
		    }
		}

        // To enable paging, set PageSize to the number of rows per page.
        private int _TotalPages = 0;
        public virtual int TotalPages {
            get {
                return this._TotalPages;
            }
            set {
                this._TotalPages = value;
            }
        }
        private int _PageIndex = 0;
        public virtual int PageIndex {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }
        private int _PageSize = 2;
        public int PageSize {
            get {
                return this._PageSize;
            }
            set {
                this._PageSize = value;
            }
        }

        private int _TotalRecords = 0;
        public int TotalRecords {
            get {
                return this._TotalRecords;
            }
            set {
                // A PageSize of 0 leaves TotalPages unchanged. Example: 5 records with PageSize 2
                // give ceiling(2.5), which is 3 pages.
                if (this.PageSize > 0)
                    this.TotalPages =
                        Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value)/Convert.ToDouble(this.PageSize)));
                this._TotalRecords = value;
            }
        }
        private bool _DisplayLastPage = true;
        public virtual bool DisplayLastPage {
            get {
                return this._DisplayLastPage;
            }
            set {
                this._DisplayLastPage = value;
            }
        }
        // Formatted data selected parent KeyValue object
        private BaseClasses.Data.KeyValue selectedParentKeyValue = null;
        public BaseClasses.Data.KeyValue SelectedParentKeyValue {
            get {
                return this.selectedParentKeyValue;
            }
            set {
                this.selectedParentKeyValue = value;
            }
        }

        // Properties for Controls

        public Literal DepartmentsTitle {
            get {
                return ((Literal)(MiscUtils.FindControlRecursively(this, "DepartmentsTitle")));
            }
        }

        
		/// <summary>
		/// Looked up by ID on every access; returns null when no control has that ID.
		/// </summary>
		public TextBox Name {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "Name")));
			}
		}
						
		public Literal NameLabel {
			get {
				return ((Literal)(MiscUtils.FindControlRecursively(this, "NameLabel")));
			}
		}
		

        public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            return this.Page.EvaluateExpressions(url, arg, bEncrypt, this);
        }
        public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
        {
            DepartmentsRecord rec = null;

            // Failures from GetRecord are ignored here. The record is only required when the url
            // contains "{".
            try
            {
                rec = this.GetRecord();
            }
            catch (Exception)
            {
            }

            if (rec == null && url.IndexOf("{") >= 0) {
                // Localization.
                 throw new Exception( Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
            }
            return this.EvaluateExpressions(url, arg, rec, bEncrypt);
        }

        public virtual DepartmentsRecord GetRecord()
        {

            // Prefers the bound DataSource, then rereads by RecordUniqueId; with neither, it
            // throws a localized error.
            if (this.DataSource != null) {
                return this.DataSource;
            }

            if (this.RecordUniqueId != null) {
                return DepartmentsTable.GetRecord(this.RecordUniqueId, true);
            }

            // Localization.
            throw new Exception( Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
        }


        
          /// <summary>
          /// Hides Control.Page with a typed cast, which throws if the host page is not a
          /// BaseApplicationPage.
          /// </summary>
          public new BaseApplicationPage Page
          {
            get {
              return ((BaseApplicationPage)base.Page);
            }
          }
        
}
  
}
