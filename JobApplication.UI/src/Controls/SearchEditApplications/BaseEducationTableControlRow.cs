/*
 * Binds one education record to eight text boxes and a delete button, as one row of the education
 * table. On PreRender the row reloads through LoadData and DataBind when the page is refreshed or
 * DataChanged or ResetData is set. DataBind fills the boxes and works out IsNewRecord and
 * RecordUniqueId, and both are carried across postbacks in ViewState. SaveData and Delete write to
 * the database and then set DataChanged and ResetData on the parent EducationTableControl so it
 * reloads. The delete button only hides the row and queues it on that parent. SaveData needs an
 * ApplicationsRecordControl somewhere on the page to supply the parent key.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.SearchEditApplications
{
/// <summary>
/// Edits one education entry of the application found. Shown values come from PreviousUIData,
/// then the stored record, then the column defaults. Saving writes the text boxes into a freshly
/// loaded record linked to the page's application.
/// </summary>
public class BaseEducationTableControlRow : BaseApplicationRecordControl
{
        public BaseEducationTableControlRow()
        {
            // The handlers are wired in the constructor, so overrides of these virtual methods in
            // a subclass are what run.
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            // Setup the pagestate of the page
            Page.LoadFocusScripts(this);

            // The script returns the confirm result, so choosing Cancel stops the postback and the
            // Click handler never runs.
            this.EducationRowDeleteButton.Attributes.Add("onClick", "return (confirm('" + Page.GetResourceValue("DeleteRecordConfirm", "JobApplication") + "'));");
            this.EducationRowDeleteButton.Click += new ImageClickEventHandler(EducationRowDeleteButton_Click);
        }

        /// <summary>
        /// A non-empty RecordUniqueId means the row points at a stored entry. Otherwise a blank
        /// EducationRecord is created, which DataBind then treats as new.
        /// </summary>
        public virtual void LoadData()
        {
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                // The stored record is found by the key string that DataBind saved in
                // RecordUniqueId.
                this.DataSource = EducationTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            this.DataSource = new EducationRecord();
        }

        public override void DataBind()
        {
          // The base binding runs first, before the text boxes are filled from DataSource.
          base.DataBind();

          // Make sure that the DataSource has been set.
          if (this.DataSource == null)
          {
            return;
          }

          this.SetAttendedFrom();
          this.SetAttendedTo();
          this.SetCreditHoursCompleted();
          this.SetGraduate();
          this.SetMajor();
          this.SetMinor();
          this.SetSchoolLocation();
          this.SetSchoolName();

          // IsNewRecord is worked out again on every bind. For a created record, its key is
          // written back to RecordUniqueId so the next postback can reload the same record.
          this.IsNewRecord = true;
          if (this.DataSource.IsCreated)
          {
            this.IsNewRecord = false;
            this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
          }
        }

        // A value kept in PreviousUIData wins over the stored value, which wins over the column
        // default.
        protected virtual void SetTextBox(TextBox box, BaseColumn column)
        {
          // PreviousUIData is keyed by the text box ID, so the box IDs must match the keys the
          // table stored.
          if (this.PreviousUIData.ContainsKey(box.ID))
            box.Text = this.PreviousUIData[box.ID].ToString();
          else if (!this.DataSource.GetValue(column).IsNull)
            box.Text = this.DataSource.Format(column);
          else
            box.Text = column.Format(column.DefaultValue);
        }

        /// <summary>
        /// Each setter pairs one text box with its column, so a subclass can override a single
        /// field's display.
        /// </summary>
        public virtual void SetAttendedFrom() { SetTextBox(this.AttendedFrom, EducationTable.AttendedFrom); }
        public virtual void SetAttendedTo() { SetTextBox(this.AttendedTo, EducationTable.AttendedTo); }
        public virtual void SetCreditHoursCompleted() { SetTextBox(this.CreditHoursCompleted, EducationTable.CreditHoursCompleted); }
        public virtual void SetGraduate() { SetTextBox(this.Graduate, EducationTable.Graduate); }
        public virtual void SetMajor() { SetTextBox(this.Major, EducationTable.Major); }
        public virtual void SetMinor() { SetTextBox(this.Minor, EducationTable.Minor); }
        public virtual void SetSchoolLocation() { SetTextBox(this.SchoolLocation, EducationTable.SchoolLocation); }
        public virtual void SetSchoolName() { SetTextBox(this.SchoolName, EducationTable.SchoolName); }

        public virtual void SaveData()
        {
            // Reloading first replaces any earlier DataSource with the stored record, or a blank
            // one for a new row, so only the fields parsed below can change what is saved.
            this.LoadData();
            // The parent is searched for by ID across the whole page. If it has no DataSource yet,
            // it is loaded here on demand.
            ApplicationsRecordControl appRec = (ApplicationsRecordControl)(Page.FindControlRecursively("ApplicationsRecordControl"));
            if (appRec != null && appRec.DataSource == null)
            {
              appRec.LoadData();
            }
            // Saving without a parent application is refused.
            if (appRec == null || appRec.DataSource == null)
            {
              // An exception is thrown rather than saving a row with no application key.
              throw new Exception(Page.GetResourceValue("Err:NoParentRecId", "JobApplication"));
            }
            // Set the parent record of the new record
            this.DataSource.ApplicationID = appRec.DataSource.ID0;

            // Validate runs before parsing. It is empty here, so a subclass override can reject
            // the row before any value is copied.
            this.Validate();
            this.GetUIData();
            // A write happens only when parsing changed some value, and only then is the parent
            // table told to reload.
            if (this.DataSource.IsAnyValueChanged)
            {
              this.DataSource.Save();
              ((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).DataChanged = true;
              ((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).ResetData = true;
            }
            // This row's own flags are set even when nothing was written, so its PreRender reloads
            // it from the database.
            this.DataChanged = true;
            this.ResetData = true;
        }

        // Parse converts each text to the column's type and throws for one that does not fit (a
        // bad date or number).
        public virtual void GetUIData()
        {
            // Every box is parsed, empty ones included, so an empty box also replaces the stored
            // value.
            this.DataSource.Parse(AttendedFrom.Text, EducationTable.AttendedFrom);
            this.DataSource.Parse(AttendedTo.Text, EducationTable.AttendedTo);
            this.DataSource.Parse(CreditHoursCompleted.Text, EducationTable.CreditHoursCompleted);
            this.DataSource.Parse(Graduate.Text, EducationTable.Graduate);
            this.DataSource.Parse(Major.Text, EducationTable.Major);
            this.DataSource.Parse(Minor.Text, EducationTable.Minor);
            this.DataSource.Parse(SchoolLocation.Text, EducationTable.SchoolLocation);
            this.DataSource.Parse(SchoolName.Text, EducationTable.SchoolName);
        }

        public virtual void Validate()
        {
        }

        /// <summary>
        /// A new row has no stored key, so there is nothing to delete.
        /// </summary>
        public virtual void Delete()
        {
            if (this.IsNewRecord)
            {
                return;
            }

            // The key is rebuilt from the XML string that DataBind stored in RecordUniqueId.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            EducationTable.DeleteRecord(pk);
            ((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).DataChanged = true;
            ((EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"))).ResetData = true;
        }

          protected virtual void Control_PreRender(object sender, EventArgs e)
          {
              try
              {
                  // EndTransaction in finally closes the transaction whether the reload succeeds
                  // or throws.
                  DbUtils.StartTransaction();
                  // No reload after an error, so a failed save leaves the typed values on screen.
                  if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                  this.LoadData();
                  this.DataBind();
                  }
              }
              catch (Exception ex)
              {
                // A failure is shown as a browser alert instead of being raised, so the page still
                // renders.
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
              // SaveViewState stores the flag as the text of a bool, and Boolean.Parse reads it
              // back. With no stored entry, the default of true remains.
              string isNewRecord = (string)ViewState["IsNewRecord"];
              if (isNewRecord != null && isNewRecord.Length > 0)
              {
                  this.IsNewRecord = Boolean.Parse(isNewRecord);
              }
          }

          protected override object SaveViewState()
          {
              // This is written before base.SaveViewState so it is part of the returned state.
              ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
              return (base.SaveViewState());
          }

          /// <summary>
          /// Removing a row only hides it. A stored row is also queued on the parent table, which
          /// deletes it on Save.
          /// </summary>
          public virtual void EducationRowDeleteButton_Click(Object sender, ImageClickEventArgs args)
          {
              try
              {
                  DbUtils.StartTransaction();
                  // A browser refresh resubmits the last postback. Skipping here avoids queuing
                  // the same row a second time.
                  if (!this.Page.IsPageRefresh)
                  {
                      EducationTableControl parentControl = (EducationTableControl)(MiscUtils.GetParentControlObject(this, "EducationTableControl"));
                      if (parentControl != null)
                      {
                          if (!this.IsNewRecord)
                          {
                              // The parent's list takes the derived row type, so the row on the
                              // page must be an EducationTableControlRow or this cast throws.
                              parentControl.AddToDeletedRecordIds((EducationTableControlRow)this);
                          }
                          this.Visible = false;
                      }
                  }
                  // Commit on success. On failure the catch rolls back and sets ErrorOnPage, which
                  // stops this request's PreRender reload so the posted values stay.
                  this.Page.CommitTransaction(sender);
              }
              catch (Exception ex)
              {
                  this.Page.RollBackTransaction(sender);
                  this.Page.ErrorOnPage = true;
                  MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
              }
              finally
              {
                  DbUtils.EndTransaction();
              }
          }

        /// <summary>
        /// A row counts as new until DataBind sees a created record or view state says otherwise.
        /// </summary>
        private bool _IsNewRecord = true;
        public virtual bool IsNewRecord
        {
          get { return this._IsNewRecord; }
          set { this._IsNewRecord = value; }
        }

        private bool _DataChanged = false;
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

        public virtual string RecordUniqueId
        {
          // The key lives in ViewState so it survives postbacks. It is null until a created record
          // has been bound.
          get { return (string)this.ViewState["BaseEducationTableControlRow_Rec"]; }
          set { this.ViewState["BaseEducationTableControlRow_Rec"] = value; }
        }

        private EducationRecord _DataSource;
        public EducationRecord DataSource
        {
          get { return this._DataSource; }
          set { this._DataSource = value; }
        }

        public TextBox AttendedFrom
        {
          // Each accessor looks the control up by ID every time it is read. Nothing is cached.
          get { return (TextBox)MiscUtils.FindControlRecursively(this, "AttendedFrom"); }
        }

        public TextBox AttendedTo
        {
          get { return (TextBox)MiscUtils.FindControlRecursively(this, "AttendedTo"); }
        }

        public TextBox CreditHoursCompleted
        {
          get { return (TextBox)MiscUtils.FindControlRecursively(this, "CreditHoursCompleted"); }
        }

        public CheckBox EducationRecordRowSelection
        {
          get { return (CheckBox)MiscUtils.FindControlRecursively(this, "EducationRecordRowSelection"); }
        }

        public ImageButton EducationRowDeleteButton
        {
          get { return (ImageButton)MiscUtils.FindControlRecursively(this, "EducationRowDeleteButton"); }
        }

        public TextBox Graduate
        {
          get { return (TextBox)MiscUtils.FindControlRecursively(this, "Graduate"); }
        }

        public TextBox Major
        {
          get { return (TextBox)MiscUtils.FindControlRecursively(this, "Major"); }
        }

        public TextBox Minor
        {
          get { return (TextBox)MiscUtils.FindControlRecursively(this, "Minor"); }
        }

        public TextBox SchoolLocation
        {
          get { return (TextBox)MiscUtils.FindControlRecursively(this, "SchoolLocation"); }
        }

        public TextBox SchoolName
        {
          get { return (TextBox)MiscUtils.FindControlRecursively(this, "SchoolName"); }
        }

        /// <summary>
        /// The bound record is preferred. Without one, the record is read by the stored key, and
        /// null is returned when neither exists.
        /// </summary>
        public virtual EducationRecord GetRecord()
        {
          if (this.DataSource != null)
            return this.DataSource;
          if (this.RecordUniqueId != null)
            return EducationTable.GetRecord(this.RecordUniqueId, true);
          return null;
        }

        /// <summary>
        /// This hides the base Page property. The cast throws if the host page does not derive from
        /// BaseApplicationPage.
        /// </summary>
        public new BaseApplicationPage Page
        {
          get { return (BaseApplicationPage)base.Page; }
        }
}
}
