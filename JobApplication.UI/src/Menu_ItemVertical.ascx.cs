/*
 * Code-behind for a vertical menu item control whose link button is found by its id. The
 * constructor hooks up Init and Load. Init attaches the click handler, and Load binds data on the
 * first request or when a child window posts back. LoadData wraps DataBind in a transaction on the
 * first request and reports failures as a script alert. Two static web methods return six-element
 * arrays for AjaxManager popups. One holds a field's HTML-encoded text, the other an image tag
 * pointing at an export page. Most public methods just call a matching _Base method.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JobApplication;
using JobApplication.UI;
using JobApplication.Data;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;



namespace JobApplication.UI
{
	public class Menu_ItemVertical : BaseApplicationUserControl, IMenu_ItemVertical
	{
        
        public Menu_ItemVertical()
        {
            // Handlers are attached in the constructor so they are in place before the Init and
            // Load events fire.
            Initialize();
        }

		#region Event Handlers

      

		private void Initialize()
		{

            
            this.Init += new EventHandler(this.Page_InitializeEventHandlers);
			this.Load += new EventHandler(this.Page_Load);
		}

        
        protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e) {
        
	
			// Requires a LinkButton with id "_Button" somewhere inside this control; if the lookup
			// finds nothing, Button is null and this line throws.
			Button.Click += new EventHandler(this.Button_Click);


		}

        private void Base_RegisterPostback() {
        
        }
  
		protected virtual void Page_Load(object sender, EventArgs e)
        {

            // Note: event handlers are attached to events at the top of this file. The choice of overriding or using event handlers is a developer choice.
            
            bool isParentPostBack = IsPostBack;
            // A postback whose __EVENTTARGET is "ChildWindowPostBack" reloads data just as a first
            // request does, while other postbacks skip loading.
            if (isParentPostBack == false || Request["__EVENTTARGET"] == "ChildWindowPostBack") {
                LoadData();
            }
        }

        #endregion

        #region Ajax Update Methods

        /// <summary>
        /// This method handles Web Methods for AjaxManager
        /// it supports retrieving a record field
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object[] GetRecordFieldValue(string contextName, string tableName, string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
            return GetRecordFieldValue_Base(contextName, tableName, recordID, columnName, fieldName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }
        public static object[] GetRecordFieldValue_Base(string contextName, string tableName, string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {

            // A non-empty record id is URL-decoded before the lookup, and an empty one is passed
            // on as is.
            if (recordID != "") {
                recordID = HttpUtility.UrlDecode(recordID);
            }

            string newText = BaseClasses.Utils.MiscUtils.GetFieldData(tableName, recordID, columnName);
            // The raw field value is HTML-encoded so it can be shown as text in the popup.
            newText = BaseClasses.Utils.NetUtils.EncodeStringForHtmlDisplay(newText);

            // Slots are title, text, persist flag, width, height and scrollbar flag, with width
            // placed before height although the parameters list height first.
            object[] retVal = new object[6];
            retVal[0] = title;
            retVal[1] = newText;
            retVal[2] = persist;
            retVal[3] = popupWindowWidth;
            retVal[4] = popupWindowHeight;
            retVal[5] = popupWindowScrollBar;

            return retVal;
        }


        /// <summary>
        /// This method handles Web Methods for AjaxManager
        /// it supports retrieving an image from a FileImage column
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object[] GetImage(string contextName, string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
            return GetImage_Base(contextName, tableName, recordID, columnName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }
        public static object[] GetImage_Base(string contextName, string tableName, string recordID, string columnName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar) {
            string newText = null;

            string imageUrl = null;
            // A null context or the literal string "NULL" leaves the Context parameter out of the
            // URL. The other values are appended as given, and the whole URL is then
            // attribute-encoded for the src attribute.
            if (contextName != null && contextName != "NULL") {
                imageUrl = "../Shared/ExportFieldValue.aspx?Context=" + contextName + "&Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID;
            } else {
                imageUrl = "../Shared/ExportFieldValue.aspx?Table=" + tableName + "&Field=" + columnName + "&Record=" + recordID;
            }
            newText = "<IMG src =\"" + HttpUtility.HtmlAttributeEncode(imageUrl) + "\"/>";

            object[] retVal = new object[6];
            retVal[0] = title;
            retVal[1] = newText;
            retVal[2] = persist;
            retVal[3] = popupWindowWidth;
            retVal[4] = popupWindowHeight;
            retVal[5] = popupWindowScrollBar;


            return retVal;
        }

        #endregion

        #region Methods

        public void LoadData()
        {
            LoadData_Base();
        }

		public void LoadData_Base()
		{
			try
			{
                // The transaction starts only on a first request, and the finally block ends it
                // under the same test, so every start is paired with an end. A child-window
                // postback therefore binds data without a transaction.
                if (this.IsPostBack == false)	BaseClasses.Utils.DbUtils.StartTransaction();

                    this.DataBind();

			} // try
			catch (Exception ex)
            {
                // The exception is not rethrown; its message is shown to the user as a JavaScript
                // alert registered under this key.
                BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
			} // catch
			finally
			{
                if (this.IsPostBack == false)	BaseClasses.Utils.DbUtils.EndTransaction();
			} // finally
		}

        public string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
        {
            return EvaluateFormula_Base(formula, dataSourceForEvaluate);
        }
        
        private string EvaluateFormula_Base(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate) {
            // The evaluator sees the given record and this control, and a null result becomes an
            // empty string instead of failing in ToString.
            FormulaEvaluator evaluator = new FormulaEvaluator();
            evaluator.DataSource = dataSourceForEvaluate;
            evaluator.CallingControl = this;
            object returnResult = evaluator.Evaluate(formula);
            if (returnResult == null)
              return "";
            return returnResult.ToString();
        }


        public void Button_Click(object sender, EventArgs args)
        {
            Button_Click_Base(sender, args);
        }

		public void Button_Click_Base(object sender, EventArgs args)
		{
        }


        #endregion Methods

		#region Properties


        [Category("Behavior")]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DefaultValue("")]
        [Bindable(true)]
		public LinkButton Button {
			get
            {
                // Searches the whole control tree under this control. The result is null if no
                // control has the id, and the cast throws if the control found is not a
                // LinkButton.
                return (LinkButton)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "_Button");
  
			}
        }
        
        
        public override bool Visible {
            get { return base.Visible; }
            set { base.Visible = value; }
        
        }


        
		/// <summary>
		/// Hides the base Page with a cast, so it throws if the control is hosted on a page that is
		/// not a BaseApplicationPage.
		/// </summary>
		public BaseApplicationPage Page
		{
			get
			{
				return (BaseApplicationPage)base.Page;
			}
		}


		#endregion
	}
}
