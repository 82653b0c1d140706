using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace JobApplication.UI
{
    // *********************************************************************
    //  BaseApplicationPage
    //
    //  This class is the "Base" class for all of the pages of the web site.
    //  It holds what the record and table controls ask of their page: the
    //  request's error flag and transaction, the site's texts, the URL
    //  expressions over all the page's controls, the pop-up window helpers
    //  and the encryption of URL parameters.
    //
    // **********************************************************************

    public class BaseApplicationPage : System.Web.UI.Page
    {
        private const string TicketField = "__PAGETICKET";
        private const string UsedTicketsKey = "BaseApplicationPage.UsedTickets";

        // The key of the URL parameter encryption, made once for the running site.
        private static readonly byte[] EncryptionKey = NewKey();

        private bool? _isPageRefresh;

        // Set by a control when an action failed, for this request only: the controls then keep
        // the user's input on screen instead of reloading it.
        public bool ErrorOnPage { get; set; }

        // Set before a redirect or a closed window, for this request only: the controls then save
        // their search and paging state to the session.
        public bool ShouldSaveControlsToSession { get; set; }

        public PageSecurity CurrentSecurity
        {
            get { return new PageSecurity(); }
        }

        #region Page life cycle

        protected override void OnLoad(EventArgs e)
        {
            // Marks this form's ticket as posted, so that a second post of it reads as a refresh.
            bool refresh = IsPageRefresh;
            if (!IsPostBack && Request.UrlReferrer != null) ViewState["ReturnUrl"] = Request.UrlReferrer.ToString();
            base.OnLoad(e);
            if (!IsPostBack || Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                try
                {
                    DbUtils.StartTransaction();
                    LoadData();
                    CommitTransaction(this);
                }
                catch (Exception ex)
                {
                    RollBackTransaction(this);
                    ErrorOnPage = true;
                    MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", ex.Message);
                }
                finally
                {
                    DbUtils.EndTransaction();
                }
            }
        }

        // Loads and binds the page's root record and table controls; the page classes say which.
        protected virtual void LoadData()
        {
        }

        // The Save button of an Add or Edit page: runs the save (the root record control's SaveData,
        // which saves its child tables) in one transaction, then returns to the page the user came
        // from. When the save fails, the message is shown and the user's input stays on the page.
        protected void SaveAndReturn(object sender, Action save, string listUrl)
        {
            if (Save(sender, save)) ReturnToPreviousPage(listUrl);
        }

        // The save of SaveAndReturn without the return (a pop-up closes instead); true when saved.
        protected bool Save(object sender, Action save)
        {
            bool saved = false;
            try
            {
                DbUtils.StartTransaction();
                if (!IsPageRefresh) save();
                CommitTransaction(sender);
                saved = true;
            }
            catch (Exception ex)
            {
                RollBackTransaction(sender);
                ErrorOnPage = true;
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
            return saved;
        }

        // The Cancel button: back to the page the user came from (else the list page), unsaved.
        protected void ReturnToPreviousPage(string listUrl)
        {
            string url = ViewState["ReturnUrl"] as string;
            ShouldSaveControlsToSession = true;
            Response.Redirect(string.IsNullOrEmpty(url) ? listUrl : url);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ClientScript.RegisterHiddenField(TicketField, Guid.NewGuid().ToString("N"));
            string lastFocus = Request.Form["__LASTFOCUS"];
            if (IsPostBack && !string.IsNullOrEmpty(lastFocus))
            {
                ClientScript.RegisterStartupScript(typeof(BaseApplicationPage), "Focus",
                    "var f = document.getElementById('" + HttpUtility.JavaScriptStringEncode(lastFocus) + "'); if (f) f.focus();", true);
            }
        }

        // A file sent in place of the page (an export) leaves the form on screen, so its ticket
        // stays good for the user's next action.
        protected override void OnUnload(EventArgs e)
        {
            base.OnUnload(e);
            if (IsPostBack && !IsPageRefresh && Response.ContentType != "text/html")
                ((HashSet<string>)Session[UsedTicketsKey]).Remove(Request.Form[TicketField]);
        }

        // True when the browser sends a form again that it has already posted (a refresh of the
        // page after a postback): each rendered form carries a ticket that is good for one post.
        public bool IsPageRefresh
        {
            get
            {
                if (_isPageRefresh == null)
                {
                    string ticket = Request.Form[TicketField];
                    HashSet<string> used = Session[UsedTicketsKey] as HashSet<string>;
                    if (used == null) Session[UsedTicketsKey] = used = new HashSet<string>();
                    _isPageRefresh = IsPostBack && ticket != null && !used.Add(ticket);
                }
                return _isPageRefresh.Value;
            }
        }

        #endregion

        #region Page methods

        // The pop-up of a long text in a row: the whole value of one field of one record.
        [System.Web.Services.WebMethod]
        public static object[] GetRecordFieldValue(string contextName, string tableName, string recordID, string columnName, string fieldName, string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
        {
            return JobApplication.UI.Header.GetRecordFieldValue_Base(contextName, tableName, recordID, columnName, fieldName, title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
        }

        #endregion

        #region Transactions

        public void CommitTransaction(object sender)
        {
            DbUtils.CommitTransaction();
        }

        public void RollBackTransaction(object sender)
        {
            DbUtils.RollBackTransaction();
        }

        #endregion

        #region Resources

        // Reads a text of the site's global resource file (App_GlobalResources/<appName>.resx);
        // the key itself when there is no such text.
        public string GetResourceValue(string key, string appName)
        {
            return GetResourceText(key, appName);
        }

        public static string GetResourceText(string key, string appName)
        {
            string text = HttpContext.GetGlobalResourceObject(appName, key) as string;
            return text ?? key;
        }

        // Replaces each {Key} in the text by the resource text of Key.
        public string ExpandResourceValue(string text)
        {
            StringBuilder result = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                int open = text.IndexOf('{', i);
                int close = open < 0 ? -1 : text.IndexOf('}', open);
                if (close < 0)
                {
                    result.Append(text.Substring(i));
                    break;
                }
                result.Append(text, i, open - i).Append(GetResourceValue(text.Substring(open + 1, close - open - 1), "JobApplication"));
                i = close + 1;
            }
            return result.ToString();
        }

        #endregion

        #region URL expressions

        // Fills a URL's expressions with the given control's record (or selected row).
        public string EvaluateExpressions(string url, string arg, bool bEncrypt, Control target)
        {
            BaseApplicationTableControl control = target as BaseApplicationTableControl;
            return control == null ? url : control.EvaluateExpressions(url, arg, bEncrypt);
        }

        // Fills the expressions that the control before left in the URL: each {ControlID:...}
        // is evaluated by the record or table control of the page with that ID.
        public string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
        {
            int start = 0;
            while (url != null && (start = url.IndexOf('{', start)) >= 0)
            {
                int colon = url.IndexOf(':', start);
                int close = url.IndexOf('}', start);
                if (close < 0) break;
                if (colon > start && colon < close)
                {
                    string prefix = url.Substring(start + 1, colon - start - 1);
                    BaseApplicationTableControl control = BaseRecord.IsKnownExpressionPrefix(prefix) ? null
                        : (FindControlRecursively(prefix) ?? FindControlRecursively("_" + prefix)) as BaseApplicationTableControl;
                    if (control != null)
                    {
                        string evaluated = control.EvaluateExpressions(url, arg, bEncrypt);
                        if (evaluated != url)
                        {
                            url = evaluated;
                            continue;
                        }
                    }
                }
                start = close + 1;
            }
            return url;
        }

        #endregion

        #region Tables

        // The table of this name ("Departments") or of this class ("JobApplication.Business.DepartmentsTable, JobApplication.Business").
        public static BaseTable GetTable(string tableName)
        {
            string className = tableName.Contains(",") ? tableName : "JobApplication.Business." + tableName + "Table, JobApplication.Business";
            return (BaseTable)Type.GetType(className, true).GetField("Instance").GetValue(null);
        }

        #endregion

        #region Controls

        public Control FindControlRecursively(string id)
        {
            return MiscUtils.FindControlRecursively(this, id);
        }

        // Makes the control (an export button) post the whole page, so that the file it writes
        // reaches the browser.
        public void RegisterPostBackTrigger(Control control)
        {
            ScriptManager manager = ScriptManager.GetCurrent(this);
            if (manager != null && control != null) manager.RegisterPostBackControl(control);
        }

        // Remembers which input of the container had the focus, so that it gets it back after
        // the postback.
        public void LoadFocusScripts(Control container)
        {
            foreach (Control c in container.Controls)
            {
                WebControl input = c as WebControl;
                if (input != null && IsControlEditable(input, true))
                    input.Attributes["onfocus"] = "var f = document.getElementById('__LASTFOCUS'); if (f) f.value = this.id;";
                else if (!(c is BaseApplicationTableControl)) LoadFocusScripts(c);
            }
            ClientScript.RegisterHiddenField("__LASTFOCUS", "");
        }

        // True for an enabled input the user can type in or choose from.
        public bool IsControlEditable(Control control, bool includeCheckBox)
        {
            WebControl input = control as WebControl;
            if (input == null || !input.Enabled) return false;
            if (control is TextBox) return !((TextBox)control).ReadOnly;
            if (control is CheckBox) return includeCheckBox;
            return control is ListControl;
        }

        // Record.Format reads each foreign key's parent record when the row is shown, so nothing
        // needs to be fetched ahead of the rows.
        public void PregetDfkaRecords(BaseColumn column, BaseRecord[] records)
        {
        }

        public void PregetDfkaRecords(BaseColumn column, string[] values)
        {
        }

        // Closes this pop-up window; when reloadOpener is set the window that opened it posts
        // back to reload its data.
        public void CloseWindow(bool reloadOpener)
        {
            string script = reloadOpener
                ? "if (window.opener && !window.opener.closed && window.opener.__doPostBack) window.opener.__doPostBack('ChildWindowPostBack', '');"
                : "";
            ClientScript.RegisterStartupScript(typeof(BaseApplicationPage), "CloseWindow", script + " window.close();", true);
        }

        #endregion

        #region Encryption

        private static byte[] NewKey()
        {
            using (Aes aes = Aes.Create()) return aes.Key;
        }

        // Encrypts a text for a URL; Decrypt gives it back.
        public string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = EncryptionKey;
                aes.GenerateIV();
                MemoryStream stream = new MemoryStream();
                stream.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(stream.ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public string Decrypt(string text)
        {
            string base64 = text.Replace('-', '+').Replace('_', '/');
            byte[] data = Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
            using (Aes aes = Aes.Create())
            {
                aes.Key = EncryptionKey;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
            }
        }

        // Encrypts the values of the URL's query string.
        public string EncryptUrlParameter(string url)
        {
            int query = url.IndexOf('?');
            if (query < 0) return url;
            string[] pairs = url.Substring(query + 1).Split('&');
            for (int i = 0; i < pairs.Length; i++)
            {
                int equals = pairs[i].IndexOf('=');
                if (equals >= 0) pairs[i] = pairs[i].Substring(0, equals + 1) + Encrypt(pairs[i].Substring(equals + 1));
            }
            return url.Substring(0, query + 1) + string.Join("&", pairs);
        }

        #endregion
    }

    // What the page knows of the signed-in user.
    public class PageSecurity
    {
        // The signed-in user's name; empty when nobody is signed in.
        public string GetUserStatus()
        {
            HttpContext context = HttpContext.Current;
            return context == null || context.User == null ? "" : context.User.Identity.Name;
        }
    }
}
