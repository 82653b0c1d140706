using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
namespace JobApplication.UI {
    // *********************************************************************
    //  BaseApplicationTableControl
    //
    //  This class is the "Base" class for all of the TableControls used in
    //  the web site.  It is not required that all TableControls used on the site
    //  extend the BaseApplicationTableControl class, but you are free
    //  to add any functionality (properties, methods, etc.) that
    //  you need, in order to make your app work.  
    //
    // **********************************************************************
    
    public class BaseApplicationTableControl : System.Web.UI.Control {


        // Constructor
        public BaseApplicationTableControl() {
            // Register the event handlers.
            
            
            this.PreRender += new System.EventHandler(this.Control_ClearControls_PreRender);
            // PreRender clears the saved values, and Unload saves them again later in the same
            // request. So session state reflects the controls at the end of the request, and only
            // when the page asks for it.
            this.Unload += new EventHandler(this.Control_SaveControls_Unload);
        }

        public virtual string RowName {
            get {
                // GetBaseRecordControls looks up rows and the repeater by these names. For
                // example, ID "Jobs" gives "JobsRow" and "JobsRepeater".
                return this.ID + "Row";
            }
        }
    
        public virtual string RepeaterName {
            get {
                return this.ID + "Repeater";
            }
        }
    
        
        // *********************************************************************
        //Public members
        //*********************************************************************
    
        // Shorthand for url parameter modification, where a value of the second parameter
        // is calculated by the Expressions Language engine.  
        public virtual string ModifyRedirectUrl(string redirectUrl, string redirectArgument) {
            // These overloads always throw, so a subclass that uses them must override them.
            throw new Exception("This function should be implemented by inherited table control class.");
        }   
    
        public virtual string ModifyRedirectUrl(string redirectUrl, string redirectArgument, bool bEncrypt) {
            throw new Exception("This function should be implemented by inherited table control class.");
        }   

        public virtual string EvaluateExpressions(string redirectUrl, string redirectArgument, bool bEncrypt) {
            throw new Exception("This function should be implemented by inherited table control class.");
        }

        public virtual string ModifyRedirectUrl(string redirectUrl, string redirectArgument, BaseClasses.IRecord rec) {
            return EvaluateExpressions(redirectUrl, redirectArgument, rec, false);
        }
        
        public virtual string ModifyRedirectUrl(string redirectUrl, string redirectArgument, BaseClasses.IRecord rec, bool bEncrypt) {
            return EvaluateExpressions(redirectUrl, redirectArgument, rec, bEncrypt);
        }
        
        public virtual string EvaluateExpressions(string redirectUrl, string redirectArgument, BaseClasses.IRecord rec, bool bEncrypt) {
        
            string url = redirectUrl;
            string args = redirectArgument;

            // A null or blank url is returned as given, and so is a url with no '{'. No evaluation
            // happens in either case.
            if( url == null || String.IsNullOrEmpty(url.Trim()) ) {
                return url;
            }

            if( url.IndexOf('{') < 0 ) {
                return url;
            }

            // Handle backwards compatibility.
            if (args.Length > 0)		{
                string[] urlArgs = args.Split(',');
                for (int i = 0; i <= urlArgs.Length - 1; i++) {
                    url = url.Replace("{" + i.ToString() + "}", "{" + urlArgs[i] + "}");
                }
                args = "";
            }
		    
            // Parse any expressions in the URL. 
            string s = url;
            // The loop scans s, a shrinking copy that drops everything through the first '}' each
            // pass, while the replacements are made in url. It stops as soon as a '}' comes before
            // the next '{'.
            while(s.IndexOf('{') >= 0 && s.IndexOf('}') > 0 && s.IndexOf('{') < s.IndexOf('}')) {

                int i = s.IndexOf('{');
                int j = s.IndexOf('}');

                string formula = s.Substring(i+1,j-i-1);
                // urlToken keeps the full text between the braces, prefix included, so the
                // replacement finds the token exactly as written in the url.
                string urlToken = formula;
                s = s.Substring(j+1);

                bool bExpressionIsForForeignID = false;
                bool bUnqualified = false;
                string prefix = null;
                if(formula.IndexOf(":") > 0) {
                    prefix = formula.Substring(0, formula.IndexOf(":"));
                }
                // A prefix that is not a known expression prefix is taken as a control ID. Tokens
                // naming another control are left in the url untouched.
                if(prefix != null && prefix.Length > 0 && StringUtils.InvariantLCase(prefix) != StringUtils.InvariantLCase("NoUrlEncode:") && !BaseRecord.IsKnownExpressionPrefix(prefix)) {
                
                    string tableControlID = ID;
                
                    // remove leading underscore added to support involved field control id:  _controlID
                    if (tableControlID.StartsWith("_")) {
                        tableControlID = tableControlID.Remove(0, 1);
                    }
                    
                    // The prefix matches this control's ID only after one leading underscore is
                    // removed from the ID. For example, ID "_Jobs" matches "{Jobs:Title}", and the
                    // formula becomes "Title".
                    if(prefix == tableControlID) {
                        bUnqualified = true;
                        formula = formula.Substring(formula.IndexOf(":") + 1);
                    } else {
                        bExpressionIsForForeignID = true;
                    }
                }
                
                if(!bExpressionIsForForeignID) {
                
                    bool bEncodeValue = true;
                    // The NoUrlEncode: marker is matched case-insensitively and removed before the
                    // formula is evaluated.
                    if(StringUtils.InvariantLCase(formula).StartsWith(StringUtils.InvariantLCase("NoUrlEncode:"))) {
                        bEncodeValue = false;
                        formula = formula.Substring("NoUrlEncode:".Length);
                    }
                
                    object val = null;
                    // Any evaluation error is swallowed and leaves val null, which is then handled
                    // like a missing value.
                    try {
                        if(rec != null){
                            val = rec.EvaluateExpression(formula);
                        }
                    } catch (Exception) { // ignore exceptions
                    }

                    if(val != null){
                        val = val.ToString();
                    }
                    
                    // An unresolved expression without this control's prefix ends the whole call,
                    // returning the url with this token and every later one still in braces,
                    // though earlier tokens are already filled in. A prefixed one becomes an empty
                    // string instead.
                    if (val == null) {
                        if (!bUnqualified) {
                            return url;
                        } else {
                            val = String.Empty;
                        }
                    }
                    
                    if(bEncodeValue) {
                        val = HttpUtility.UrlEncode((string)val);
                        
                        // UrlEncode gives null for null input, so this keeps the later cast and
                        // Replace working on a string.
                        if(val == null) {
                            val = String.Empty;
                        }
                    }

                    // Encryption runs after URL encoding. This needs the page to be a
                    // BaseApplicationPage, or the cast throws.
                    if(bEncrypt && val != null) {
                        val = ((BaseApplicationPage)this.Page).Encrypt((string)val);
                    }
                    
                    // Replace changes every occurrence of the same token at once.
                    url=url.Replace("{"+urlToken+"}", (string)val);
                }
            }

            return url;
        }

        // For a given urlToEvaluate, this function checks to see
        // if it contains any expressions, that are supposed to be
        // evaluated by this object here (and nto by a containing record control
        // or by the page itself).  This function is useful for deciding whether
        // cached content on this control can be used or not.  For example
        //   urlToEvaluate = "mypage.aspx?id={mytablecontrol:ProjectID}"
        // will return true or false, depending on whether arg is "ProjectID" and
        // the ID (example MytableControl) is the ID of this control.
        public bool AreAnyUrlParametersForMe(string url, string arg) {
            string s = url;
            bool bResult = false;
            
            // Handle backwards compatibility.
            if (arg != null &&  arg.Length > 0) {
                string[] urlArgs = arg.Split(',');
                for (int i = 0; i <= urlArgs.Length - 1; i++) {
                    s = s.Replace("{" + i.ToString() + "}", "{" + urlArgs[i] + "}");
                }
                arg = "";
            }
		
            // Parse any expressions in the URL. 
            while(s.IndexOf('{') > 0 && s.IndexOf('}') > 0 && s.IndexOf('{') < s.IndexOf('}')) {

                int i = s.IndexOf('{');
                int j = s.IndexOf('}');

                string formula = s.Substring(i+1,j-i-1);
                s = s.Substring(j+1);

                string prefix = null;
                if(formula.IndexOf(":") > 0) {
                    prefix = formula.Substring(0, formula.IndexOf(":"));
                }
            
                if(prefix != null && prefix.Length > 0 && StringUtils.InvariantLCase(prefix) != StringUtils.InvariantLCase("NoUrlEncode:") && !BaseRecord.IsKnownExpressionPrefix(prefix)) {
                
                    // A token with this control's exact ID ends the scan with a true result, even
                    // if tokens for other controls came first. Unlike EvaluateExpressions, the ID
                    // is not stripped of a leading underscore here.
                    if (prefix == this.ID) {
                        bResult = false;
                        break;
                    } else {
                        bResult = true;
                    }
                }
            }

            // The result is false only when a token names another control and none names this one.
            if(bResult) { // we found a url param for another control, so return false
                return false;
            }
            return true; // either there weren't any, or all expressions were for actions
        }
        // Control framework events, called at various times

        protected void Control_SaveControls_Unload(object sender, System.EventArgs e) {
            // The page must be a BaseApplicationPage, or the cast throws.
            if (((BaseApplicationPage)this.Page).ShouldSaveControlsToSession) {
                SaveControlsToSession();
            }
        }

        /// <summary>
        /// Empty hooks that subclasses override to store and clear their own controls.
        /// </summary>
        protected virtual void SaveControlsToSession() {}
        
        protected void Control_ClearControls_PreRender(object sender, System.EventArgs e) {
            ClearControlsFromSession();
        }

        protected virtual void ClearControlsFromSession() {}

        // Finds a control with this ID inside this control; null when there is none.
        public Control FindControlRecursively(string id) {
            return MiscUtils.FindControlRecursively(this, id);
        }

        // Session Helper functions       
        public void SaveToSession(Control control, string value) {
            this.SaveToSession(control.UniqueID, value);
        }

        public string GetFromSession(Control control, string defaultValue) {
            return this.GetFromSession(control.UniqueID, defaultValue);
        }

        public string GetFromSession(Control control) {
            return this.GetFromSession(control.UniqueID, null);
        }

        public void RemoveFromSession(Control control) {
            this.RemoveFromSession(control.UniqueID);
        }

        public bool InSession(Control control) {
            return this.InSession(control.UniqueID);
        }

        public void SaveToSession(Control control, string variable, string value) {
            // The variable is appended to UniqueID with no separator.
            this.SaveToSession(control.UniqueID + variable, value);
        }

        public string GetFromSession(Control control, string variable, string defaultValue) {
            return this.GetFromSession(control.UniqueID + variable, defaultValue);
        }

        public void RemoveFromSession(Control control, string variable) {
            this.RemoveFromSession(control.UniqueID + variable);
        }

        public bool InSession(Control control, string variable) {
            return this.InSession(control.UniqueID + variable);
        }
        public void SaveToSession(String name, String value) {
            this.Page.Session[GetValueKey(name)] = value;
        }

        public string GetFromSession(String name, String defaultValue) {
            string result = (string)(this.Page.Session[GetValueKey(name)]);
            // A stored empty string reads back as defaultValue, yet InSession still reports it as
            // present.
            if(result == null || result.Length == 0) {
                result = defaultValue;
            }
            return result;
        }

        // Same thing here.
        public string GetFromSession(String name) {
            return GetFromSession(name, null);
        }

        // Removes the value with the specified name from the session.
        public void RemoveFromSession(String name) {
            this.Page.Session.Remove(GetValueKey(name));
        }

        // Checks to see if the value is contained in the session
        public bool InSession(String name) {
            return !(this.Page.Session[GetValueKey(name)] == null);
        }

        // Helper function to give uniqueness to the session variables for this control.
        // We need to serialize access to the session based on the URL.   Thus if they open
        // multiple windows with different URLs, the controls need to have their state
        // restored to the appropriate one for the URL.
        public string GetValueKey(string name) {
            // The key joins the session ID, the app-relative page path and the name, for example
            // SessionID + "~/Jobs.aspx" + "Sort". The query string is not part of it, so the same
            // page shares one set of values.
            return this.Page.Session.SessionID + this.Page.AppRelativeVirtualPath + name;
        }
        
        // Methods for Total functions
        
        //*********************************************************************
        public BaseApplicationRecordControl[] GetBaseRecordControls() {
            ArrayList resultAL = new ArrayList();
            
            // If a control with the repeater's name is not a Repeater, the cast throws.
            Repeater repeaterControl = (Repeater)this.FindControl(this.RepeaterName);
                        
            // Returns null when the repeater is absent, but an empty array when it has no items.
            // Items without a row control are skipped.
            if(repeaterControl == null || repeaterControl.Items == null) {
                return null;
            }
            
            foreach(RepeaterItem ri in repeaterControl.Items) {
                BaseApplicationRecordControl brc = (BaseApplicationRecordControl)ri.FindControl(this.RowName);
                if(brc != null) {
                    resultAL.Add(brc);
                }
            }
            
            return (BaseApplicationRecordControl[])resultAL.ToArray(typeof(BaseApplicationRecordControl));
        }
        
        /// <summary>
        ///  This method returns the sum for the values on the specified control.
        /// </summary>
        public decimal Sum(String controlName) {
            return FormulaUtils.Sum(this, controlName);
        }
        
        // Returns the total sum for this page.
        public decimal Total(String controlName) {
            return FormulaUtils.Total(this, controlName);
        }
        
        public decimal Max(String controlName) {
            return FormulaUtils.Max(this, controlName);
        }
        
        public decimal Min(String controlName) {
            return FormulaUtils.Min(this, controlName);
        }

        public decimal Count(String controlName) {
            // The count is converted to decimal so that all the total functions return the same
            // type.
            return (decimal)FormulaUtils.Count(this, controlName);
        }
        
        public decimal CountA(String controlName) {
            return (decimal)FormulaUtils.CountA(this, controlName);
        }
        
        public decimal Mean(String controlName) {
            return FormulaUtils.Mean(this, controlName);
        }

        public decimal Average(String controlName) {
            return FormulaUtils.Average(this, controlName);
        }

        public decimal Mode(String controlName) {
            return FormulaUtils.Mode(this, controlName);
        }

        public decimal Median(String controlName) {
            return FormulaUtils.Median(this, controlName);
        }

        public decimal Range(String controlName) {
            return FormulaUtils.Range(this, controlName);
        }
    }
}
