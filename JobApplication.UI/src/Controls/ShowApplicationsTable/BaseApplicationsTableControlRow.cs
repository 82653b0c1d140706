/*
 * Renders one row of a job-applications table in an ASP.NET Web Forms page, with copy, edit, view
 * and delete buttons for the row's record. The row keeps its record key as an XML string in view
 * state. LoadData turns that key into an ApplicationsRecord held in DataSource, and DataBind
 * copies each field into its Literal through a Set method that HTML-encodes the value and falls
 * back to the column default or a non-breaking space. Child controls are looked up by ID on each
 * property access rather than held in fields. The copy, edit and view handlers redirect to a URL
 * template containing {PK}, evaluated against the row, while delete removes the record and flags
 * the parent ApplicationsTableControl to reload. On PreRender the row reloads and rebinds itself
 * when the page is refreshed or its DataChanged or ResetData flag is set.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

using JobApplication.UI;
using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.ShowApplicationsTable
{
#region "Section 1: Place your customizations here."

    
public class BaseApplicationsTableControlRow : BaseApplicationRecordControl
{
        // To customize, override this method in ApplicationsTableControlRow.
        public BaseApplicationsTableControlRow()
        {
            // Wires the page-lifecycle events to virtual handlers, so a subclass changes behaviour
            // by overriding the handler rather than re-subscribing.
            this.Init += new EventHandler(Control_Init);
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in ApplicationsTableControlRow.
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
        }

        // To customize, override this method in ApplicationsTableControlRow.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            Page.LoadFocusScripts(this);

                // The client-side onClick returns the result of a confirm dialog, so choosing
                // Cancel stops the image button from posting back and the delete handler never
                // runs; the prompt text comes from the DeleteRecordConfirm resource.
                this.ApplicationsRowDeleteButton.Attributes["onClick"] = "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));";
            // Register the event handlers.
                        this.ApplicationsRowCopyButton.Click += new ImageClickEventHandler(this.ApplicationsRowCopyButton_Click);
                // Handlers are attached on every Load because control instances, and their event
                // subscriptions, are rebuilt on each request; a click is only dispatched if its
                // handler is attached before the postback events fire.
                this.ApplicationsRowDeleteButton.Click += new ImageClickEventHandler(this.ApplicationsRowDeleteButton_Click);
                this.ApplicationsRowEditButton.Click += new ImageClickEventHandler(this.ApplicationsRowEditButton_Click);
                this.ApplicationsRowViewButton.Click += new ImageClickEventHandler(this.ApplicationsRowViewButton_Click);

        }

        // Read data from database. To customize, override this method in ApplicationsTableControlRow.
        public virtual void LoadData()
        {
            // A key that is null or empty means the row has no stored record; only a non-empty key
            // triggers a database read through BaseApplicationsTable.GetRecord.
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
                this.DataSource = BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
            else
                this.DataSource = new ApplicationsRecord();
        }

        // Populate the UI controls.
        public override void DataBind()
        {
            // The base binding runs before the null check, so it happens even when there is no
            // record to show.
            base.DataBind();

            // With no record, none of the Set methods run and IsNewRecord and RecordUniqueId keep
            // their previous values.
            if (this.DataSource == null)
                return;

                   // Each Set method reads DataSource and writes one child control; they are
                   // independent, so their order here does not matter.
                   this.SetAddress();
                this.SetAvaliableToStart();
                this.SetCity();
                this.SetEmailAddress();
                this.SetFirstName();
                this.SetHomePhone();
                this.SetHomePhoneLabel();
                this.SetImage();
                this.SetJobOpeningID();
                this.SetLastName();
                this.SetSSN();
                this.SetState();
                this.SetWorkPhone();
                this.SetWorkPhoneLabel();
                this.SetZIP();

                    // Assumed new until the record says otherwise, so a record that does not
                    // report IsCreated leaves the row in add mode.
                    this.IsNewRecord = true;
            // A created record also refreshes RecordUniqueId from its own ID, so the key kept in
            // view state matches the record that was just bound.
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                // ToXmlString is the same key format that LoadData passes to GetRecord and that
                // Delete parses back with KeyValue.XmlToKey.
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }
                /// <summary>
                /// Shows the address: a specified value is formatted by the record, HTML-encoded
                /// and put in the Literal; otherwise the column formats its own default value.
                /// Blank output is replaced with a non-breaking space. The other text Set methods
                /// follow the same steps.
                /// </summary>
                public virtual void SetAddress()
        {
            // The Specified flag separates a stored value from an absent one, so an unset field
            // shows the column default rather than an empty formatted value.
            if (this.DataSource != null && this.DataSource.AddressSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.Address);
                    // A Literal writes its Text straight into the page, so encoding is what makes
                    // characters such as < or & in the data display as text instead of markup.
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.Address.Text = formattedValue;
                            }
            else
            {
                // Without a record value, the column object formats its DefaultValue, which keeps
                // the display format consistent with real values.
                this.Address.Text = ApplicationsTable.Address.Format(ApplicationsTable.Address.DefaultValue);
            }
                      // Whitespace-only text counts as empty here because of the Trim.
                      if (this.Address.Text == null || this.Address.Text.Trim().Length == 0)
            {
               // The entity is a non-breaking space; it gives the table cell visible content so
               // the row keeps its layout when the field is empty.
               this.Address.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to the AvaliableToStart field and control.
                /// </summary>
                public virtual void SetAvaliableToStart()
        {
            if (this.DataSource != null && this.DataSource.AvaliableToStartSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.AvaliableToStart);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.AvaliableToStart.Text = formattedValue;
                            }
            else
            {
                this.AvaliableToStart.Text = ApplicationsTable.AvaliableToStart.Format(ApplicationsTable.AvaliableToStart.DefaultValue);
            }
                      if (this.AvaliableToStart.Text == null || this.AvaliableToStart.Text.Trim().Length == 0)
            {
               this.AvaliableToStart.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to City.
                /// </summary>
                public virtual void SetCity()
        {
            if (this.DataSource != null && this.DataSource.CitySpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.City);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.City.Text = formattedValue;
                            }
            else
            {
                this.City.Text = ApplicationsTable.City.Format(ApplicationsTable.City.DefaultValue);
            }
                      if (this.City.Text == null || this.City.Text.Trim().Length == 0)
            {
               this.City.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Renders the email address as a mailto link. For long addresses it switches to a
                /// rollover popup that fetches the full value. The choice rests on the length of
                /// the encoded address, with 100 characters as the limit.
                /// </summary>
                public virtual void SetEmailAddress()
        {
            // This branch is chosen by IsCreated rather than by a Specified flag, so any record
            // that exists takes the link path, and only a record that does not yet exist shows the
            // column default.
            if (this.DataSource != null && this.DataSource.IsCreated)
            {
                // The address is encoded once and that same encoded string goes into both the href
                // and the link text.
                string emailAddress = HttpUtility.HtmlEncode(this.DataSource.Format(ApplicationsTable.EmailAddress));
                string formattedValue = "<a href='mailto:" + emailAddress + "'>" + emailAddress + "</a>";
                    if (formattedValue != null) {
                            int tooltipWidth = 100;
                            // Lengths are measured on the encoded string, so characters that
                            // expand under encoding, such as &, count as more than one character.
                            int fullTextLength = emailAddress.Length;
                            int maxLength = fullTextLength;
                            // The length is that of the encoded address. One over 100 characters
                            // is cut to 100 characters for display.
                            if (fullTextLength > 100) {
                              maxLength = 100;
                              // Past 100 characters, the anchor markup built above is itself
                              // encoded. The rollover branch below then replaces it, because every
                              // address longer than 100 is also at least 100 long.
                              formattedValue = HttpUtility.HtmlEncode(formattedValue);
                            }
                            // Trace for a 120-character address: maxLength is 100, and the
                            // rollover anchor shows the first 100 characters followed by an
                            // ellipsis. A 100-character address keeps maxLength at 100 and takes
                            // the same path, ellipsis included.
                            if (emailAddress.Length >= tooltipWidth) {
                              // On mouseover the anchor asks the page method GetRecordFieldValue
                              // for the EmailAddress field of this record and shows it in a popup.
                              // Each backslash in the URL-encoded record ID becomes four, because
                              // the ID sits inside string literals nested within the attribute's
                              // script.
                              formattedValue = "<a onclick='gPersist=true;' onmouseout='detailRolloverPopupClose();' onmouseover='SaveMousePosition(event); delayRolloverPopup(\"PageMethods.GetRecordFieldValue(\\\"NULL\\\", \\\"JobApplication.Business.ApplicationsTable, JobApplication.Business\\\",\\\"" + HttpUtility.UrlEncode(this.DataSource.GetID().ToString()).Replace("\\", "\\\\\\\\") + "\\\", \\\"EmailAddress\\\", \\\"EmailAddress\\\", \\\"Email Address\\\", false, 200, 300, true, PopupDisplayWindowCallBackWith20);\", 500);'>" +NetUtils.EncodeStringForHtmlDisplay(emailAddress.Substring(0, maxLength));
                              // A maxLength of 100 here marks a value that reached the display
                              // limit, so the shown text is closed with an ellipsis.
                              if (maxLength == 100) {
                                 formattedValue += "...</a>";
                              }
                              else {
                                 // For a short enough address, the closed anchor is wrapped in a
                                 // single-cell borderless table.
                                 formattedValue +=  "</a>";
                                 formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
                              }
                            }
                            else if (maxLength == 100) {
                              formattedValue = NetUtils.EncodeStringForHtmlDisplay(formattedValue.Substring(0, maxLength));
                              formattedValue += "...";
                            }
                            else {
                              // Typical path for addresses under 100 characters: the plain mailto
                              // link built above, wrapped in a single-cell borderless table.
                              formattedValue = "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>" + formattedValue + "</td></tr></table>";
                            }
                    }
                    // The Literal receives markup built here, not raw record text, which is why
                    // the address was encoded before being placed in it.
                    this.EmailAddress.Text = formattedValue;
                            }
            else
            {
                // A record that does not report IsCreated shows the column's formatted default,
                // not a link.
                this.EmailAddress.Text = ApplicationsTable.EmailAddress.Format(ApplicationsTable.EmailAddress.DefaultValue);
            }
                      if (this.EmailAddress.Text == null || this.EmailAddress.Text.Trim().Length == 0)
            {
               this.EmailAddress.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to FirstName.
                /// </summary>
                public virtual void SetFirstName()
        {
            if (this.DataSource != null && this.DataSource.FirstNameSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.FirstName);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.FirstName.Text = formattedValue;
                            }
            else
            {
                this.FirstName.Text = ApplicationsTable.FirstName.Format(ApplicationsTable.FirstName.DefaultValue);
            }
                      if (this.FirstName.Text == null || this.FirstName.Text.Trim().Length == 0)
            {
               this.FirstName.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to HomePhone.
                /// </summary>
                public virtual void SetHomePhone()
        {
            if (this.DataSource != null && this.DataSource.HomePhoneSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.HomePhone);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.HomePhone.Text = formattedValue;
                            }
            else
            {
                this.HomePhone.Text = ApplicationsTable.HomePhone.Format(ApplicationsTable.HomePhone.DefaultValue);
            }
                      if (this.HomePhone.Text == null || this.HomePhone.Text.Trim().Length == 0)
            {
               this.HomePhone.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Shows the record's image through a URL built from encrypted table, field and key
                /// values, and adds a mouseover popup that shows the same image. The control is
                /// hidden when no image is stored.
                /// </summary>
                public virtual void SetImage()
        {
            if (this.DataSource != null && this.DataSource.ImageSpecified)
            {
            // The table name, field name and XML record key are each passed through Page.Encrypt
            // before they go into the URL.
            string url = this.DataSource.FormatImageUrl(ApplicationsTable.Image, Page.Encrypt("Applications"), Page.Encrypt("Image"), Page.Encrypt(this.DataSource.GetID().ToXmlString()));
              // Sets gPersist on click, which is the same assignment the email rollover link
              // makes.
              this.Image.Attributes.Add("onclick", "gPersist=true;");
              this.Image.Attributes.Add("onmouseout", "detailRolloverPopupClose();");
              // Delays the popup call by 500 and embeds the image URL in an IMG tag inside nested
              // script strings; each backslash in the URL becomes four to survive that nesting.
              this.Image.Attributes.Add("onmouseover", "SaveMousePosition(event);delayRolloverPopup(\"detailRolloverPopup('Image', '<IMG src = \\\"" +  url.Replace("\\","\\\\\\\\") + "\\\" />', false, 300, 200, true);\",500)");
              // The displayed image URL is built with the same arguments as the popup URL above,
              // so both show the same picture.
              this.Image.ImageUrl = this.DataSource.FormatImageUrl(ApplicationsTable.Image, Page.Encrypt("Applications"), Page.Encrypt("Image"), Page.Encrypt(this.DataSource.GetID().ToXmlString()));
              this.Image.Visible = true;
            }
            else
            {
              // Hiding the control, instead of showing a placeholder, means a record without an
              // image renders nothing in this cell.
              this.Image.Visible = false;
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to JobOpeningID.
                /// </summary>
                public virtual void SetJobOpeningID()
        {
            if (this.DataSource != null && this.DataSource.JobOpeningIDSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.JobOpeningID);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.JobOpeningID.Text = formattedValue;
                            }
            else
            {
                this.JobOpeningID.Text = ApplicationsTable.JobOpeningID.Format(ApplicationsTable.JobOpeningID.DefaultValue);
            }
                      if (this.JobOpeningID.Text == null || this.JobOpeningID.Text.Trim().Length == 0)
            {
               this.JobOpeningID.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to LastName.
                /// </summary>
                public virtual void SetLastName()
        {
            if (this.DataSource != null && this.DataSource.LastNameSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.LastName);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.LastName.Text = formattedValue;
                            }
            else
            {
                this.LastName.Text = ApplicationsTable.LastName.Format(ApplicationsTable.LastName.DefaultValue);
            }
                      if (this.LastName.Text == null || this.LastName.Text.Trim().Length == 0)
            {
               this.LastName.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to SSN.
                /// </summary>
                public virtual void SetSSN()
        {
            if (this.DataSource != null && this.DataSource.SSNSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.SSN);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.SSN.Text = formattedValue;
                            }
            else
            {
                this.SSN.Text = ApplicationsTable.SSN.Format(ApplicationsTable.SSN.DefaultValue);
            }
                      if (this.SSN.Text == null || this.SSN.Text.Trim().Length == 0)
            {
               this.SSN.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to State.
                /// </summary>
                public virtual void SetState()
        {
            if (this.DataSource != null && this.DataSource.StateSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.State);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.State.Text = formattedValue;
                            }
            else
            {
                this.State.Text = ApplicationsTable.State.Format(ApplicationsTable.State.DefaultValue);
            }
                      if (this.State.Text == null || this.State.Text.Trim().Length == 0)
            {
               this.State.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to WorkPhone.
                /// </summary>
                public virtual void SetWorkPhone()
        {
            if (this.DataSource != null && this.DataSource.WorkPhoneSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.WorkPhone);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.WorkPhone.Text = formattedValue;
                            }
            else
            {
                this.WorkPhone.Text = ApplicationsTable.WorkPhone.Format(ApplicationsTable.WorkPhone.DefaultValue);
            }
                      if (this.WorkPhone.Text == null || this.WorkPhone.Text.Trim().Length == 0)
            {
               this.WorkPhone.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// Same steps as SetAddress, applied to ZIP.
                /// </summary>
                public virtual void SetZIP()
        {
            if (this.DataSource != null && this.DataSource.ZIPSpecified)
            {
                string formattedValue = this.DataSource.Format(ApplicationsTable.ZIP);
                    formattedValue = HttpUtility.HtmlEncode(formattedValue);
                    this.ZIP.Text = formattedValue;
                            }
            else
            {
                this.ZIP.Text = ApplicationsTable.ZIP.Format(ApplicationsTable.ZIP.DefaultValue);
            }
                      if (this.ZIP.Text == null || this.ZIP.Text.Trim().Length == 0)
            {
               this.ZIP.Text = "&nbsp;";
            }
        }
                /// <summary>
                /// DataBind calls this, but it does nothing here, so HomePhoneLabel keeps whatever
                /// text it already has unless an override sets it.
                /// </summary>
                public virtual void SetHomePhoneLabel()
        {
                }
                /// <summary>
                /// DataBind calls this, but it does nothing here, so WorkPhoneLabel keeps whatever
                /// text it already has unless an override sets it.
                /// </summary>
                public virtual void SetWorkPhoneLabel()
        {
                }
        

                // To customize, override this method in ApplicationsTableControlRow.
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate, string format)
        {
            // A new evaluator is made on each call, so no data source or calling control carries
            // over from one evaluation to the next.
            FormulaEvaluator f = new FormulaEvaluator();
            // Passing null evaluates against this row's current record.
            if (dataSourceForEvaluate == null)
                f.DataSource = this.DataSource;
            else
                f.DataSource = dataSourceForEvaluate;
            // The calling control is set to this row, so the evaluator has a reference to the row
            // it is evaluating for.
            f.CallingControl = this;
            object obj = f.Evaluate(formula);

            // A null result turns into an empty string, so callers always get a string back.
            if (obj == null)
                return "";

            // With a format string, the value goes through BaseFormulaUtils.Format; without one,
            // its ToString is used. For example, a format of null returns obj.ToString().
            if (format != null)
                return BaseFormulaUtils.Format(obj, format);
            else
                return obj.ToString();
        }

        // To customize, override this method in ApplicationsTableControlRow.
        public virtual string EvaluateFormula(string formula)
        {
            // Shortcut that evaluates against the current record with no format.
            return EvaluateFormula(formula, this.DataSource, null);
        }

        // To customize, override this method in ApplicationsTableControlRow.
        public virtual string EvaluateFormula(string formula, BaseClasses.Data.BaseRecord dataSourceForEvaluate)
        {
            // Shortcut that evaluates against the given record with no format; a null record still
            // falls back to DataSource in the full overload.
            return EvaluateFormula(formula, dataSourceForEvaluate, null);
        }

        
        /// <summary>
        /// PreRender calls this inside its transaction before any reload; it does nothing here.
        /// </summary>
        public virtual void RegisterPostback()
        {
        }
        // To customize saving of data, modify the following methods, optionally calling
        // them from your method:
        // SaveData
        // GetUIData
        //   GetUIData methods (one per column).
        // CreateWhereClause
        // Validate
        
        // Read data from page controls and save to database. To customize, override this method in ApplicationsTableControlRow.
        public virtual void SaveData()
        {
            // 1. Load the existing record from the database. Since we save the entire record, this ensures 
            // that fields that are not displayed also properly initialized.
            this.LoadData();

            // 2. Validate the data.  Override in ApplicationsTableControlRow to add custom validation.
            this.Validate();

            // 3. Set the values in the record with data from UI controls.  Override in ApplicationsTableControlRow to set additional fields.
            this.GetUIData();

            // 4. Save in the database.
            // We should not save the record if the data did not change. This
            // will save a database hit and avoid triggering any database triggers.
            if (this.DataSource.IsAnyValueChanged)
            {
                // Save record to database but do not commit.
                this.DataSource.Save();

                // Reset any cached information related to this record.
                ((ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).DataChanged = true;
                ((ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).ResetData = true;
            }
                    // The row's own flags are set even when nothing was saved, so the next
                    // PreRender always reloads and rebinds this row after SaveData.
                    this.DataChanged = true;
            this.ResetData = true;
        }

                // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetUIData()
        {
            // One Get method per column, called after LoadData and Validate in SaveData. Each is
            // empty in this class, so UI values reach the record only through overrides.
            this.GetAddress();
            this.GetAvaliableToStart();
            this.GetCity();
            this.GetEmailAddress();
            this.GetFirstName();
            this.GetHomePhone();
            this.GetJobOpeningID();
            this.GetLastName();
            this.GetSSN();
            this.GetState();
            this.GetWorkPhone();
            this.GetZIP();
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetAddress()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetAvaliableToStart()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetCity()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetEmailAddress()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetFirstName()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetHomePhone()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetJobOpeningID()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetLastName()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetSSN()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetState()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetWorkPhone()
        {
        }
              // To customize, override this method in ApplicationsTableControlRow.
        public virtual void GetZIP()
        {
        }
        


        // Create a where clause for the primary key for loading the record.  To customize, override this method in ApplicationsTableControlRow.
        public virtual WhereClause CreateWhereClause()
        {
            // No primary-key filter is produced here; a caller that receives null gets no where
            // clause from this row.
            return null;
        }

        // To customize, override this method in ApplicationsTableControlRow.
        public virtual void Validate()
        {
        }

        // Delete the current record
        public virtual void Delete()
        {
            // A row still in add mode has no stored record, so there is nothing to delete and the
            // parent is not flagged.
            if (this.IsNewRecord) {
                return;
            }

            // RecordUniqueId holds the XML key written by DataBind; it is parsed back into a
            // KeyValue for the delete.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);

            // The delete runs inside whatever transaction the caller opened; the delete button's
            // handler commits it.
            BaseApplicationsTable.DeleteRecord(pk);

                ((ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).DataChanged = true;
                ((ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl")).ResetData = true;
                    }

        // Reload and rebind the data if it changed. To customize, override this method in ApplicationsTableControlRow.
        protected virtual void Control_PreRender(object sender, System.EventArgs e)
        {
            // Rebinding may read the database, so it runs inside a transaction that the finally
            // block always ends.
            try
            {
                DbUtils.StartTransaction();

                // Called before the reload check, so an override can register postback behaviour
                // whether or not data is rebound.
                this.RegisterPostback();

                // Skipping the reload when the page has an error keeps the state that produced the
                // error on screen. Otherwise a page refresh, or a DataChanged or ResetData flag
                // set by SaveData or Delete, forces a fresh read.
                if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData))
                {
                    // LoadData must run before DataBind, because DataBind binds whatever
                    // DataSource holds and returns early if it is null.
                    this.LoadData();
                    this.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Errors during rebinding are shown to the user as a script alert instead of being
                // rethrown.
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            }
            finally
            {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Restores the flags that SaveViewState stored. Missing or empty entries leave the
        /// defaults in place: IsNewRecord true and CheckSum empty.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                // Boolean.Parse reads the True or False text written by bool.ToString in
                // SaveViewState.
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
            string myCheckSum = (string)ViewState["CheckSum"];
            if (myCheckSum != null && myCheckSum.Length > 0)
            {
                this.CheckSum = myCheckSum;
            }
        }

        /// <summary>
        /// Writes the flags into ViewState before the base class serialises it, so both are
        /// included in the saved state.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return base.SaveViewState();
        }

        
          // Event handler for ImageButton ApplicationsRowCopyButton
    public virtual void ApplicationsRowCopyButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        // The {PK} placeholder is resolved against this row's record by ModifyRedirectUrl, which
        // is why a row without a record cannot build this URL.
        string url = "../Applications/AddApplications.aspx?Applications={PK}";
        // A failure inside the try block clears this flag, so the redirect only happens when the
        // URL was built and the transaction committed.
        bool shouldRedirect = true;
        string errorMessage = null;
        try
        {
            DbUtils.StartTransaction();

            
      // The row's version evaluates expressions against this row's record; the page's version then
      // applies page-level expressions to the result.
      url = this.ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      // Committing before the redirect matters, because Response.Redirect ends the response and
      // the code after it does not run.
      Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            // On failure the transaction is rolled back and ErrorOnPage is set, which also makes
            // PreRender skip its reload for this request.
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            Page.ErrorOnPage = true;
            
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if (shouldRedirect)
        {
          // Set before Response.Redirect, since the redirect ends processing of the current
          // request.
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        }
        else if (errorMessage != null && !shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
    }
      // Event handler for ImageButton ApplicationsRowDeleteButton
    public virtual void ApplicationsRowDeleteButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        
    // Unlike the redirect buttons, delete stays on the page; the flags set by Delete make the
    // parent table reload during PreRender.
    try
    {
      DbUtils.StartTransaction();
            
      // On a page refresh the same postback arrives again, and skipping the delete keeps a
      // resubmission from deleting a second time.
      if(!Page.IsPageRefresh)
      {
        this.Delete();
      }
      // Commits the delete on success; any exception goes to the catch, which rolls back instead.
      Page.CommitTransaction(sender);
    }
    catch (Exception ex)
    {
      // The rollback undoes the delete, and the message is shown as a script alert while the user
      // stays on the page.
      Page.RollBackTransaction(sender);
      
        Page.ErrorOnPage= true;
    
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
    }
    finally
    {
        DbUtils.EndTransaction();
    }
  }
      // Event handler for ImageButton ApplicationsRowEditButton
    public virtual void ApplicationsRowEditButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        // Same flow as the copy handler, but the target is the edit page for this row's record.
        string url = "../Applications/EditApplications.aspx?Applications={PK}";
        bool shouldRedirect = true;
        string errorMessage = null;
        try
        {
            DbUtils.StartTransaction();

            
      url = this.ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            Page.ErrorOnPage = true;
            
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        }
        else if (errorMessage != null && !shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
    }
      // Event handler for ImageButton ApplicationsRowViewButton
    public virtual void ApplicationsRowViewButton_Click(object sender, System.Web.UI.ImageClickEventArgs args)
    {
        // Same flow as the copy handler, but the target is the read-only display page for this
        // row's record.
        string url = "../Applications/ShowApplications.aspx?Applications={PK}";
        bool shouldRedirect = true;
        string errorMessage = null;
        try
        {
            DbUtils.StartTransaction();

            
      url = this.ModifyRedirectUrl(url, "", false);
      url = Page.ModifyRedirectUrl(url, "", false);
      Page.CommitTransaction(sender);
        }
        catch (Exception ex)
        {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            Page.ErrorOnPage = true;
            
    MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
        if (shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.Response.Redirect(url);
        }
        else if (errorMessage != null && !shouldRedirect)
        {
          Page.ShouldSaveControlsToSession = true;
          Page.CloseWindow(true);
        }
    }
  
#endregion
  
    public virtual System.Collections.Hashtable PreviousUIData {
        get {
            return this._PreviousUIData;
        }
        set {
            this._PreviousUIData = value;
        }
    }
    private System.Collections.Hashtable _PreviousUIData = new System.Collections.Hashtable();

    /// <summary>
    /// Tells Delete whether a stored record exists. DataBind sets it, and SaveViewState and
    /// LoadViewState carry it across postbacks.
    /// </summary>
    public virtual bool IsNewRecord {
        get {
            return this._IsNewRecord;
        }
        set {
            this._IsNewRecord = value;
        }
    }

    // To eliminate the round trip to the server for Add operations, a flag is specified to denote the state
    // of the record, add or update.
    private bool _IsNewRecord = true;

    
    /// <summary>
    /// Set by SaveData to request a reload. It is a plain field, so it lasts only for the current
    /// request.
    /// </summary>
    public virtual bool DataChanged {
        get {
            return this._DataChanged;
        }
        set {
            this._DataChanged = value;
        }
    }
    private bool _DataChanged = false;

    /// <summary>
    /// Set by SaveData alongside DataChanged; either one makes PreRender reload and rebind.
    /// </summary>
    public virtual bool ResetData {
        get {
            return this._ResetData;
        }
        set {
            this._ResetData = value;
        }
    }
    private bool _ResetData = false;
    
    /// <summary>
    /// Kept in ViewState, unlike DataSource, so the record key survives postbacks and lets LoadData
    /// and GetRecord fetch the record again.
    /// </summary>
    public string RecordUniqueId {
        get {
            return (string)this.ViewState["BaseApplicationsTableControlRow_Rec"];
        }
        set {
            this.ViewState["BaseApplicationsTableControlRow_Rec"] = value;
        }
    }

    /// <summary>
    /// A plain field that is empty on each new request until LoadData or a parent control sets it.
    /// </summary>
    public ApplicationsRecord DataSource {
        get {
            return (ApplicationsRecord)this._DataSource;
        }
        set {
            this._DataSource = (ApplicationsRecord)value;
        }
    }
    private ApplicationsRecord _DataSource = null;

    
    /// <summary>
    /// Kept across postbacks by the view-state methods above.
    /// </summary>
    public virtual string CheckSum {
        get {
            return this._checkSum;
        }
        set {
            this._checkSum = value;
        }
    }
    private string _checkSum = "";

    
    #region "Helper Properties"
    
          /// <summary>
          /// Each helper property searches this row's control tree for the ID on every access and
          /// casts the result. A control found with that ID but of another type makes the direct
          /// cast throw InvalidCastException.
          /// </summary>
          public System.Web.UI.WebControls.Literal Address {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "Address");
            }
        }
      
          public System.Web.UI.WebControls.CheckBox ApplicationsRecordRowSelection {
            get {
                return (System.Web.UI.WebControls.CheckBox)MiscUtils.FindControlRecursively(this, "ApplicationsRecordRowSelection");
            }
        }
      
          public System.Web.UI.WebControls.ImageButton ApplicationsRowCopyButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsRowCopyButton");
            }
        }
      
          public System.Web.UI.WebControls.ImageButton ApplicationsRowDeleteButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsRowDeleteButton");
            }
        }
      
          public System.Web.UI.WebControls.ImageButton ApplicationsRowEditButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsRowEditButton");
            }
        }
      
          public System.Web.UI.WebControls.ImageButton ApplicationsRowViewButton {
            get {
                return (System.Web.UI.WebControls.ImageButton)MiscUtils.FindControlRecursively(this, "ApplicationsRowViewButton");
            }
        }
      
          public System.Web.UI.WebControls.Literal AvaliableToStart {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "AvaliableToStart");
            }
        }
      
          public System.Web.UI.WebControls.Literal City {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "City");
            }
        }
      
          public System.Web.UI.WebControls.Literal EmailAddress {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "EmailAddress");
            }
        }
      
          public System.Web.UI.WebControls.Literal FirstName {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "FirstName");
            }
        }
      
          public System.Web.UI.WebControls.Literal HomePhone {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "HomePhone");
            }
        }
      
          public System.Web.UI.WebControls.Label HomePhoneLabel {
            get {
                return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "HomePhoneLabel");
            }
        }
      
          /// <summary>
          /// The Image control that SetImage either fills with a URL or hides.
          /// </summary>
          public System.Web.UI.WebControls.Image Image {
            get {
                return (System.Web.UI.WebControls.Image)MiscUtils.FindControlRecursively(this, "Image");
            }
        }
      
          public System.Web.UI.WebControls.Literal JobOpeningID {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "JobOpeningID");
            }
        }
      
          public System.Web.UI.WebControls.Literal LastName {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "LastName");
            }
        }
      
          public System.Web.UI.WebControls.Literal SSN {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "SSN");
            }
        }
      
          public System.Web.UI.WebControls.Literal State {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "State");
            }
        }
      
          public System.Web.UI.WebControls.Literal WorkPhone {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "WorkPhone");
            }
        }
      
          public System.Web.UI.WebControls.Label WorkPhoneLabel {
            get {
                return (System.Web.UI.WebControls.Label)MiscUtils.FindControlRecursively(this, "WorkPhoneLabel");
            }
        }
      
          public System.Web.UI.WebControls.Literal ZIP {
            get {
                return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "ZIP");
            }
        }
      
          // Pagination Support
          public virtual int TotalPages {
            get {
              return this._TotalPages;
            }
  
            set {
              this._TotalPages = value;
            }
          }
          private int _TotalPages = 0;
  
          public virtual int PageIndex {
            get {
              return this._PageIndex;
            }
  
            set {
              this._PageIndex = value;
            }
          }
          private int _PageIndex = 0;
  
          // Post-Backs Support
          public virtual bool DisplayLastPage {
            get {
              return this._DisplayLastPage;
            }
            set {
              this._DisplayLastPage = value;
            }
          }
          private bool _DisplayLastPage = false;
    #endregion
  
  #region "Helper Functions"
  
    /// <summary>
    /// Hands the URL to the page's expression evaluator, passing this row as the context control.
    /// </summary>
    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt)
    {
        return Page.EvaluateExpressions(url, arg, bEncrypt, this);
    }

    /// <summary>
    /// Resolves placeholders in a URL against this row's record. Errors from GetRecord are
    /// swallowed here, and a missing record only matters when the URL contains a brace placeholder.
    /// </summary>
    public override string EvaluateExpressions(string url, string arg, bool bEncrypt)
    {
        ApplicationsRecord rec = null;
        try
        {
            // GetRecord throws when there is neither a DataSource nor a key; that case is turned
            // into a null record here.
            rec = this.GetRecord();
        }
        catch (Exception)
        {
        }
        // For example, the edit URL with {PK} and no record throws the not-initialized error,
        // while a URL with no brace passes through with a null record.
        if (rec == null && url.IndexOf("{") >= 0)
        {
          throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "JobApplication"));
        }
        // Calls the four-argument overload with the record, which is not shown here.
        return this.EvaluateExpressions(url, arg, rec, bEncrypt);
    }

    /// <summary>
    /// Prefers the record already loaded in DataSource. It next fetches by the key kept in view
    /// state, and throws only when neither is available.
    /// </summary>
    public virtual ApplicationsRecord GetRecord()
    {
  
      // Returning the loaded record avoids a database read and keeps unsaved changes on it visible
      // to callers.
      if (this.DataSource != null)
      {
        return this.DataSource;
      }
  
      // Only a null key is rejected here; the key's content is passed on to GetRecord as it is.
      if (this.RecordUniqueId != null)
      {
        return BaseApplicationsTable.GetRecord(this.RecordUniqueId, true);
      }
  
      // The error text comes from the Err:RetrieveRec resource.
      throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
    }
  
    public KeyValue SelectedParentKeyValue {
      get
      {
        return this.selectedParentKeyValue;
      }
  
      set
      {
        this.selectedParentKeyValue = value;
      }
    }
    private KeyValue selectedParentKeyValue;


    
    /// <summary>
    /// Hides the base Page property with a version cast to BaseApplicationPage, so members such as
    /// ErrorOnPage and Encrypt can be called directly; the direct cast throws if the page is of
    /// another type.
    /// </summary>
    public BaseApplicationPage Page {
        get {
            return ((BaseApplicationPage)base.Page);
        }
    }
    #endregion
}
  
}
