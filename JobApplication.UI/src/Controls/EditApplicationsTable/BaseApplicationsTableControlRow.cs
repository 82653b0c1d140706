/*
 * Binds one editable application row of the applications grid to an ApplicationsRecord and writes
 * it back. In PreRender, after a page refresh or when DataChanged or ResetData is set and no error
 * is on the page, LoadData rereads the stored record by the key kept in ViewState, or starts a new
 * one. DataBind then fills the text boxes and the JobOpeningID and State drop-downs, and records
 * whether the record exists and what its key is. SaveData and Delete write or remove the record
 * through ApplicationsTable and set the parent ApplicationsTableControl's DataChanged and
 * ResetData so the grid rebuilds. RecordUniqueId and IsNewRecord survive postbacks in ViewState,
 * while DataSource is filled again on each request.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.EditApplicationsTable
{
/// <summary>
/// One editable application in the grid. Shown values come from PreviousUIData (what the user had
/// entered before the table was rebuilt), then the stored record, then the column defaults.
/// </summary>
public class BaseApplicationsTableControlRow : BaseApplicationRecordControl
{
        // The states a UsaStateColumn offers, as their postal codes.
        private const string UsaStates = "AL,AK,AZ,AR,CA,CO,CT,DE,DC,FL,GA,HI,ID,IL,IN,IA,KS,KY,LA,ME,MD,MA,MI,MN,MS,MO,MT,NE,NV,NH,NJ,NM,NY,NC,ND,OH,OK,OR,PA,RI,SC,SD,TN,TX,UT,VT,VA,WA,WV,WI,WY";

        /// <summary>
        /// Subclasses change load and pre-render work by overriding Control_Load and
        /// Control_PreRender, which these two handlers are bound to.
        /// </summary>
        public BaseApplicationsTableControlRow()
        {
            this.Load += new EventHandler(Control_Load);
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // To customize, override this method in ApplicationsTableControlRow.
        protected virtual void Control_Load(object sender, System.EventArgs e)
        {
            // Setup the pagestate
            this.Page.LoadFocusScripts(this);
        }

    // To customize, override this method in ApplicationsTableControlRow.
    public virtual void LoadData()
    {
        // A row bound earlier to a stored record keeps its key in ViewState, so on a postback its
        // record is read again from the database rather than carried over.
        if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
            this.DataSource = ApplicationsTable.GetRecord(this.RecordUniqueId, true);
            return;
        }

        // With no key the row is a new, unsaved application, and DataBind fills it from
        // PreviousUIData or the column defaults.
        this.DataSource = new ApplicationsRecord();
    }

    // Populate the UI controls using the DataSource
    public override void DataBind()
    {
        // The base binding runs before any field is set.
        base.DataBind();

        // A null DataSource leaves the controls and IsNewRecord as they were.
        if (this.DataSource == null) {
            return;
        }

        SetAddress();
        SetAvaliableToStart();
        SetCity();
        SetEmailAddress();
        SetFirstName();
        SetHomePhone();
        SetImage();
        SetJobOpeningID();
        SetLastName();
        SetSSN();
        SetState();
        SetWorkPhone();
        SetZIP();

        // Get this record's primary key
        this._IsNewRecord = true;
        // Only a record that exists in the database gets a key. Its key, as XML, becomes
        // RecordUniqueId so that the next postback's LoadData and Delete can find it. A new row
        // keeps IsNewRecord true and has no key.
        if (this.DataSource.IsCreated) {
          this._IsNewRecord = false;
          this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
        }
    }

        // Each text box shows the value kept from before a rebuild, else the stored value, else
        // the column default.
        protected virtual void SetTextBox(TextBox box, BaseColumn column) {
          // PreviousUIData is keyed by control ID, so each box looks up its own ID. A kept value
          // wins even over a stored one.
          if (this.PreviousUIData.ContainsKey(box.ID)) {
            box.Text = this.PreviousUIData[box.ID].ToString();
          } else if (!this.DataSource.GetValue(column).IsNull) {
            box.Text = this.DataSource.Format(column);
          } else {
            box.Text = column.Format(column.DefaultValue);
          }
        }

        public virtual void SetAddress() { SetTextBox(this.Address, ApplicationsTable.Address); }
        public virtual void SetAvaliableToStart() { SetTextBox(this.AvaliableToStart, ApplicationsTable.AvaliableToStart); }
        public virtual void SetCity() { SetTextBox(this.City, ApplicationsTable.City); }
        public virtual void SetEmailAddress() { SetTextBox(this.EmailAddress, ApplicationsTable.EmailAddress); }
        public virtual void SetFirstName() { SetTextBox(this.FirstName, ApplicationsTable.FirstName); }
        public virtual void SetHomePhone() { SetTextBox(this.HomePhone, ApplicationsTable.HomePhone); }
        public virtual void SetImage() { SetTextBox(this.Image, ApplicationsTable.Image); }
        public virtual void SetLastName() { SetTextBox(this.LastName, ApplicationsTable.LastName); }
        public virtual void SetSSN() { SetTextBox(this.SSN, ApplicationsTable.SSN); }
        public virtual void SetWorkPhone() { SetTextBox(this.WorkPhone, ApplicationsTable.WorkPhone); }
        public virtual void SetZIP() { SetTextBox(this.ZIP, ApplicationsTable.ZIP); }

        /// <summary>
        /// Uses the same precedence as SetTextBox: the kept UI value, then the stored JobOpeningID,
        /// then the column default.
        /// </summary>
        public virtual void SetJobOpeningID() {
          if (this.PreviousUIData.ContainsKey(this.JobOpeningID.ID)) {
            this.PopulateJobOpeningIDDropDownList((string)this.PreviousUIData[this.JobOpeningID.ID], 100);
          } else if (this.DataSource.JobOpeningIDSpecified) {
            this.PopulateJobOpeningIDDropDownList(this.DataSource.JobOpeningID.ToString(), 100);
          } else {
            this.PopulateJobOpeningIDDropDownList(ApplicationsTable.JobOpeningID.DefaultValue, 100);
          }
        }

        /// <summary>
        /// The list is rebuilt on every bind: the placeholder first, then the 51 codes of UsaStates
        /// in their listed order.
        /// </summary>
        public virtual void SetState() {
          this.State.Items.Clear();
          this.State.Items.Add(new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));
          foreach (string state in UsaStates.Split(',')) {
            this.State.Items.Add(new ListItem(state, state));
          }
          // The kept UI value wins over the stored one. The stored value is taken as formatted
          // text and selects an item only when it matches a code exactly.
          string selectedValue = this.PreviousUIData.ContainsKey(this.State.ID) ? (string)this.PreviousUIData[this.State.ID] : this.DataSource.Format(ApplicationsTable.State);
          // A stored value outside the list is added, so that it still shows.
          if (MiscUtils.IsValueSelected(selectedValue) && !MiscUtils.SetSelectedValue(this.State, selectedValue)) {
            // For example, a stored "PR" is not among the codes, so SetSelectedValue fails; "PR"
            // is appended after WY and then selected.
            this.State.Items.Add(new ListItem(selectedValue, selectedValue));
            MiscUtils.SetSelectedValue(this.State, selectedValue);
          }
        }

    protected virtual void PopulateJobOpeningIDDropDownList(string selectedValue, int maxItems)
    {
        // Clearing first keeps repeated binds from piling up duplicate items.
        this.JobOpeningID.Items.Clear();
        // The placeholder comes first with a sentinel value. Leaving it selected means no job
        // opening is chosen.
        this.JobOpeningID.Items.Add(new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));

        // Openings are sorted by JobPosition ascending, and only the first maxItems of that order
        // are listed. With 100 allowed and 150 openings, the last 50 by position are absent.
        // Unlike SetState, a selected value missing from the list is not added.
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);

        // Each job opening shows as the applications' foreign key displays it: its position.
        foreach (JobOpeningsRecord itemValue in JobOpeningsTable.GetRecords(new WhereClause(), orderBy, 0, maxItems))
        {
            // Openings without an ID0 are skipped, since they have no value the application could
            // store.
            if (itemValue.ID0Specified) {
              string itemVal = itemValue.ID0.ToString();
              string itemDisplay = itemValue.Format(JobOpeningsTable.JobPosition);
              // A blank position shows the job opening's ID instead.
              if (itemDisplay == null || itemDisplay.Trim() == "") {
                  itemDisplay = itemVal;
              }
              this.JobOpeningID.Items.Add(new ListItem(itemDisplay, itemVal));
            }
        }

        // A null or blank value makes no selection call at all.
        if (selectedValue != null && selectedValue.Trim() != "") {
          MiscUtils.SetSelectedValue(this.JobOpeningID, selectedValue);
        }
    }

    /// <summary>
    /// Reloads the record so fields not on the row keep their stored values, copies the UI values
    /// and writes only if something changed.
    /// </summary>
    public virtual void SaveData() {
      // LoadData rereads the stored record when a key exists, and otherwise makes a new record, so
      // a new row is inserted on save. Validate runs before GetUIData, so an override sees the
      // loaded record rather than the user's values.
      this.LoadData();

      // Validate the data before saving
      this.Validate();

      // Populate all of the columns
      this.GetUIData();
        // The record is written only when a parsed value differs, and only then is the parent grid
        // flagged to rebuild. The row's own flags are set either way, so its PreRender reloads and
        // rebinds it.
        if (this.DataSource.IsAnyValueChanged) {
            this.DataSource.Save();

            // The parent grid is found through MiscUtils.GetParentControlObject by the name
            // ApplicationsTableControl.
            ApplicationsTableControl theControl = (ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl");
            theControl.DataChanged = true;
            theControl.ResetData = true;
        }

        // Mark the control as having its data changed.
        this.DataChanged = true;
        this.ResetData = true;
    }

        /// <summary>
        /// Copies each control's value into DataSource. Parse converts it to the column's type and
        /// throws for a value that does not fit (a bad date).
        /// </summary>
        public virtual void GetUIData() {
          // Fields are read in the same order as DataBind. If one Parse throws, the later fields
          // are not read, and the exception leaves SaveData before Save, so nothing is written by
          // that call.
          GetAddress();
          GetAvaliableToStart();
          GetCity();
          GetEmailAddress();
          GetFirstName();
          GetHomePhone();
          GetImage();
          GetJobOpeningID();
          GetLastName();
          GetSSN();
          GetState();
          GetWorkPhone();
          GetZIP();
        }

        public virtual void GetAddress() { DataSource.Parse(this.Address.Text, ApplicationsTable.Address); }
        public virtual void GetAvaliableToStart() { DataSource.Parse(this.AvaliableToStart.Text, ApplicationsTable.AvaliableToStart); }
        public virtual void GetCity() { DataSource.Parse(this.City.Text, ApplicationsTable.City); }
        public virtual void GetEmailAddress() { DataSource.Parse(this.EmailAddress.Text, ApplicationsTable.EmailAddress); }
        public virtual void GetFirstName() { DataSource.Parse(this.FirstName.Text, ApplicationsTable.FirstName); }
        public virtual void GetHomePhone() { DataSource.Parse(this.HomePhone.Text, ApplicationsTable.HomePhone); }
        public virtual void GetImage() { DataSource.Parse(this.Image.Text, ApplicationsTable.Image); }
        public virtual void GetLastName() { DataSource.Parse(this.LastName.Text, ApplicationsTable.LastName); }
        public virtual void GetSSN() { DataSource.Parse(this.SSN.Text, ApplicationsTable.SSN); }
        public virtual void GetWorkPhone() { DataSource.Parse(this.WorkPhone.Text, ApplicationsTable.WorkPhone); }
        public virtual void GetZIP() { DataSource.Parse(this.ZIP.Text, ApplicationsTable.ZIP); }

        // The placeholder choice leaves the field empty.
        public virtual void GetJobOpeningID() {
          DataSource.Parse(MiscUtils.IsValueSelected(this.JobOpeningID) ? this.JobOpeningID.SelectedItem.Value : "", ApplicationsTable.JobOpeningID);
        }

        /// <summary>
        /// Follows the same rule as GetJobOpeningID: when no state is chosen, State is parsed from
        /// an empty string.
        /// </summary>
        public virtual void GetState() {
          DataSource.Parse(MiscUtils.IsValueSelected(this.State) ? this.State.SelectedItem.Value : "", ApplicationsTable.State);
        }

        // To customize, override this method in ApplicationsTableControlRow.
        public virtual void Validate() {
        }

        public virtual void Delete() {
          // A row never saved has no key to delete, so Delete does nothing for it and the grid is
          // not flagged.
          if (this.IsNewRecord) {
            return;
          }

          // RecordUniqueId holds the XML key set in DataBind, and it is turned back into a
          // KeyValue for the delete.
          KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
          ApplicationsTable.DeleteRecord(pk);

          // Flagging the parent makes the grid reload without the deleted row.
          ApplicationsTableControl theControl = (ApplicationsTableControl)MiscUtils.GetParentControlObject(this, "ApplicationsTableControl");
          theControl.DataChanged = true;
          theControl.ResetData = true;
        }

        // Event Handler for Pre-render to set the UI display for a new record
        protected virtual void Control_PreRender(object sender, System.EventArgs e) {
          // The transaction opened here is ended in finally whether the reload succeeds or throws.
          // An exception's message is shown to the user as a script alert instead of failing the
          // page.
          try {
            DbUtils.StartTransaction();

            // No reload after an error, so the page keeps what the user typed.
            if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
              // The record must be loaded before DataBind can fill the controls from it.
              this.LoadData();
              this.DataBind();
            }
          } catch (Exception ex) {
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
        }

        protected override void LoadViewState(object savedState) {
            base.LoadViewState(savedState);
            // Reads the text SaveViewState stored; Boolean.Parse accepts the "True" or "False"
            // that bool.ToString produces. An absent or empty entry keeps the default of true.
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
                this._IsNewRecord = Boolean.Parse(isNewRecord);
        }

        protected override object SaveViewState() {
            // IsNewRecord lives in a field that resets on each request, so it is carried across
            // postbacks in ViewState.
            this.ViewState["IsNewRecord"] = this._IsNewRecord.ToString();
            return base.SaveViewState();
        }

#region IsNewRecord
/// <summary>
/// Defaults to true, so a row that is neither bound nor restored counts as new and Delete ignores
/// it.
/// </summary>
private bool _IsNewRecord = true;
public virtual bool IsNewRecord {
    get {
        return this._IsNewRecord;
    }
    set {
        this._IsNewRecord = value;
    }
}
#endregion

#region DataChanged
/// <summary>
/// DataChanged and ResetData are plain fields, not kept in ViewState. SaveData and Delete set them
/// so that PreRender in the same request reloads and rebinds.
/// </summary>
public virtual bool DataChanged {
    get {
        return this._DataChanged;
    }
    set {
        this._DataChanged = value;
    }
}
bool _DataChanged = false;
#endregion

#region ResetData
public virtual bool ResetData {
    get {
        return this._ResetData;
    }
    set {
        this._ResetData = value;
    }
}
bool _ResetData = false;
#endregion

        // RecordUniqueId property
        public string RecordUniqueId {
            get {
                // Kept in ViewState so the key survives postbacks. It stays null until DataBind
                // sees a created record.
                return (string)this.ViewState["BaseApplicationsTableControlRow_Rec"];
            }
            set {
                this.ViewState["BaseApplicationsTableControlRow_Rec"] = value;
            }
        }

#region DataSource
/// <summary>
/// DataSource is an ordinary field that is not kept across postbacks, and LoadData fills it again
/// before each bind or save.
/// </summary>
public ApplicationsRecord DataSource {
    get {
        return this._DataSource;
    }
    set {
        this._DataSource = value;
    }
}
ApplicationsRecord _DataSource = null;
#endregion

        #region Bindable Properties

        public TextBox Address {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Address");
            }
        }
        public CheckBox ApplicationsRecordRowSelection {
            get {
                return (CheckBox)MiscUtils.FindControlRecursively(this, "ApplicationsRecordRowSelection");
            }
        }
        public TextBox AvaliableToStart {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "AvaliableToStart");
            }
        }
        public TextBox City {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "City");
            }
        }
        public TextBox EmailAddress {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "EmailAddress");
            }
        }
        public TextBox FirstName {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "FirstName");
            }
        }
        public TextBox HomePhone {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "HomePhone");
            }
        }
        public TextBox Image {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Image");
            }
        }
        public DropDownList JobOpeningID {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "JobOpeningID");
            }
        }
        public TextBox LastName {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "LastName");
            }
        }
        public TextBox SSN {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "SSN");
            }
        }
        public DropDownList State {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "State");
            }
        }
        public TextBox WorkPhone {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "WorkPhone");
            }
        }
        public TextBox ZIP {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "ZIP");
            }
        }
        #endregion

        /// <summary>
        /// Hides Control.Page with the application page type.
        /// </summary>
        public new BaseApplicationPage Page {
            // The cast assumes the hosting page derives from BaseApplicationPage.
            get {
                return ((BaseApplicationPage)base.Page);
            }
        }

    public virtual ApplicationsRecord GetRecord()
    {
        // Returns the bound record first, and otherwise rereads it by key. A new row that has not
        // been bound in this request has neither and gets null.
        if (this.DataSource != null) {
            return this.DataSource;
        } else if (RecordUniqueId != null) {
            return ApplicationsTable.GetRecord(this.RecordUniqueId, true);
        }

        return null;
    }
}

}
