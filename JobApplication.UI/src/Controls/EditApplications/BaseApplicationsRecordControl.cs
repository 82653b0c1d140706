using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

using JobApplication.Business;
using JobApplication.Data;

namespace JobApplication.UI.Controls.EditApplications
{
// Base class for the editable ApplicationsRecordControl of the EditApplications, AddApplications
// and SearchEditApplications pages; each page's ApplicationsRecordControl derives from it. The
// Education and EmploymentHistory tables inside it take their parent from it; the page loads and
// saves them with it.
public class BaseApplicationsRecordControl : BaseApplicationRecordControl
{
        public BaseApplicationsRecordControl()
        {
            this.PreRender += new EventHandler(Control_PreRender);
        }

        // Read data from database. To customize, override this method in ApplicationsRecordControl.
        public virtual void LoadData()
        {
			// A key already held in view state takes priority over the query string, and the
			// record is reread from the database by that key.
			if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
			{
				this.DataSource = ApplicationsTable.GetRecord(this.RecordUniqueId, true);
				return;
			}

			WhereClause wc = CreateWhereClause();

			// Get the panel for this record and set the visiblity to true
			Panel recordPanel = (Panel)MiscUtils.FindControlRecursively(this, "ApplicationsRecordControlPanel");
			if (recordPanel != null) recordPanel.Visible = true;

			// With no runnable filter, an empty record is bound and the panel is hidden, so
			// nothing from the database is shown.
			if (wc == null || wc.RunQuery == false)
			{
				this.DataSource = new ApplicationsRecord();
				if (recordPanel != null) recordPanel.Visible = false;
				return;
			}

			ApplicationsRecord[] recList = ApplicationsTable.GetRecords(wc, null, 0, 2);

			if (recList.Length == 0)
			{
				// No records were returned by the search
				wc.RunQuery = false;
				if (recordPanel != null) recordPanel.Visible = false;
				return;
			}

			this.DataSource = ApplicationsTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }

        // Populate the UI controls using the DataSource. To customize, override this method in ApplicationsRecordControl.
        public override void DataBind()
        {
            base.DataBind();

			// Make sure that the DataSource is initialized.
			if (this.DataSource == null)	return;

			this.SetAddress();
			this.SetAvaliableToStart();
			this.SetCity();
			this.SetEmailAddress();
			this.SetFirstName();
			this.SetHomePhone();
			this.SetImage();
			this.SetJobOpeningID();
			this.SetLastName();
			this.SetSSN();
			this.SetState();
			this.SetWorkPhone();
			this.SetZIP();

			// Set this field to true, to indicate that this is a new record not yet in the database.
			this.IsNewRecord = true;

			// If the record already exists, remember its key.
			if (this.DataSource.IsCreated)
			{
				this.IsNewRecord = false;
				this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
			}
        }

		// Each text box shows the stored value; when the field is not specified, as on an empty
		// new record, the column's formatted default value.
		protected virtual void SetTextBox(TextBox box, BaseColumn column)
		{
			if (!this.DataSource.GetValue(column).IsNull)
				box.Text = this.DataSource.Format(column);
			else
				box.Text = column.Format(column.DefaultValue);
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
		public virtual void SetState() { SetTextBox(this.State, ApplicationsTable.State); }
		public virtual void SetWorkPhone() { SetTextBox(this.WorkPhone, ApplicationsTable.WorkPhone); }
		public virtual void SetZIP() { SetTextBox(this.ZIP, ApplicationsTable.ZIP); }

		public virtual void SetJobOpeningID()
		{
			if (this.DataSource.JobOpeningIDSpecified)
				this.PopulateJobOpeningIDDropDownList(this.DataSource.JobOpeningID.ToString(), 100);
			else
				this.PopulateJobOpeningIDDropDownList(ApplicationsTable.JobOpeningID.DefaultValue, 100);
		}

		protected virtual void PopulateJobOpeningIDDropDownList(string selectedValue, int maxItems)
		{
			this.JobOpeningID.Items.Clear();
			// The placeholder comes first with a sentinel value. Leaving it selected means no job
			// opening is chosen.
			this.JobOpeningID.Items.Add(new ListItem(Page.ExpandResourceValue("{Txt:PleaseSelect}"), "--PLEASE_SELECT--"));

			OrderBy orderBy = new OrderBy(false, true);
			orderBy.Add(JobOpeningsTable.JobPosition, OrderByItem.OrderDir.Asc);

			// Each job opening shows as the application's foreign key displays it: its position.
			foreach (JobOpeningsRecord itemValue in JobOpeningsTable.GetRecords(new WhereClause(), orderBy, 0, maxItems))
			{
				if (itemValue.ID0Specified)
				{
					string itemVal = itemValue.ID0.ToString();
					string itemDisplay = itemValue.Format(JobOpeningsTable.JobPosition);
					// A blank position shows the job opening's ID instead.
					if (itemDisplay == null || itemDisplay.Trim() == "") itemDisplay = itemVal;
					this.JobOpeningID.Items.Add(new ListItem(itemDisplay, itemVal));
				}
			}

			if (selectedValue != null && selectedValue.Trim() != "")
				MiscUtils.SetSelectedValue(this.JobOpeningID, selectedValue);
		}

		// Write the UI data to database. To customize, override this method in ApplicationsRecordControl.
		public virtual void SaveData()
		{
			// The record is reloaded (a new record on an Add page) and the UI values are copied
			// into it, so fields not on the page keep their stored values.
			LoadData();

			// A hidden panel means LoadData found no record. Nothing is saved.
			Panel recordControlPanel = (Panel)MiscUtils.FindControlRecursively(this, "ApplicationsRecordControlPanel");
			if (recordControlPanel != null &&  recordControlPanel.Visible == false) return;
            if (this.DataSource == null) return;

			// Validation runs before the UI values are copied into the record, so an override can
			// stop the save by throwing.
			Validate();

			GetUIData();

			// The record is written only when a parsed value differs from the loaded one; a new
			// record is inserted and gets its ID0, which the child rows then take.
			if (this.DataSource.IsAnyValueChanged) this.DataSource.Save();

			// These flags make Control_PreRender reload and rebind from the database after the
			// save.
			this.DataChanged = true;
			this.ResetData = true;
        }

		// Move data from the UI controls to the record. A value that does not fit its column (a
		// bad date) throws with the column's message.
		public virtual void GetUIData()
		{
			this.GetAddress();
			this.GetAvaliableToStart();
			this.GetCity();
			this.GetEmailAddress();
			this.GetFirstName();
			this.GetHomePhone();
			this.GetImage();
			this.GetJobOpeningID();
			this.GetLastName();
			this.GetSSN();
			this.GetState();
			this.GetWorkPhone();
			this.GetZIP();
		}

		public virtual void GetAddress() { this.DataSource.Parse(this.Address.Text, ApplicationsTable.Address); }
		public virtual void GetAvaliableToStart() { this.DataSource.Parse(this.AvaliableToStart.Text, ApplicationsTable.AvaliableToStart); }
		public virtual void GetCity() { this.DataSource.Parse(this.City.Text, ApplicationsTable.City); }
		public virtual void GetEmailAddress() { this.DataSource.Parse(this.EmailAddress.Text, ApplicationsTable.EmailAddress); }
		public virtual void GetFirstName() { this.DataSource.Parse(this.FirstName.Text, ApplicationsTable.FirstName); }
		public virtual void GetHomePhone() { this.DataSource.Parse(this.HomePhone.Text, ApplicationsTable.HomePhone); }
		public virtual void GetImage() { this.DataSource.Parse(this.Image.Text, ApplicationsTable.Image); }
		public virtual void GetLastName() { this.DataSource.Parse(this.LastName.Text, ApplicationsTable.LastName); }
		public virtual void GetSSN() { this.DataSource.Parse(this.SSN.Text, ApplicationsTable.SSN); }
		public virtual void GetState() { this.DataSource.Parse(this.State.Text, ApplicationsTable.State); }
		public virtual void GetWorkPhone() { this.DataSource.Parse(this.WorkPhone.Text, ApplicationsTable.WorkPhone); }
		public virtual void GetZIP() { this.DataSource.Parse(this.ZIP.Text, ApplicationsTable.ZIP); }

		// The placeholder choice leaves the field empty.
		public virtual void GetJobOpeningID()
		{
			this.DataSource.Parse(MiscUtils.IsValueSelected(this.JobOpeningID) ? this.JobOpeningID.SelectedItem.Value : "", ApplicationsTable.JobOpeningID);
		}

		// Create a where clause for the datasource.  To customize, override this method in ApplicationsRecordControl.
		public virtual WhereClause CreateWhereClause()
		{
			// Clearing InnerFilter keeps an earlier filter on ApplicationsTable.Instance from
			// narrowing this lookup.
			ApplicationsTable.Instance.InnerFilter = null;
			WhereClause wc = new WhereClause();

			string searchStr__ID = Page.Request.QueryString["Applications"];

			// The Applications query parameter is required; when it is missing or empty, a
			// localized error naming it is thrown.
			if (searchStr__ID == null || searchStr__ID.Length == 0)
			{
				throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "JobApplication").Replace("{URL}", "Applications"));
			}
			// The parameter may be an XML key or a plain ID. Either form becomes the same ID0
			// equality filter.
			if (BaseClasses.Data.KeyValue.IsXmlKey(searchStr__ID))
			{
				BaseClasses.Data.KeyValue kv = BaseClasses.Data.KeyValue.XmlToKey(searchStr__ID);
				wc.iAND(ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, kv.GetColumnValue(ApplicationsTable.ID0).ToString());
			}
			else
			{
				wc.iAND(ApplicationsTable.ID0, BaseFilter.ComparisonOperator.EqualsTo, searchStr__ID);
			}

			return wc;
		}

		// Validates the data. To customize, override this method in ApplicationsRecordControl.
		public virtual void Validate()
		{
		}

		protected virtual void Control_PreRender(object sender, EventArgs e)
		{
		    try
		    {
		        DbUtils.StartTransaction();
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
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0)
            {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }
        }

		protected override object SaveViewState()
		{
			ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
		    return base.SaveViewState();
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

		public string RecordUniqueId
		{
			get
			{
				// Kept in view state so it survives postbacks. It is null until DataBind sees a
				// created record or a caller sets it.
				return (string)this.ViewState["BaseApplicationsRecordControl_Rec"];
			}

			set
			{
				this.ViewState["BaseApplicationsRecordControl_Rec"] = value;
			}
		}

        protected ApplicationsRecord _DataSource = null;
        public ApplicationsRecord DataSource {
            get {
                    return this._DataSource;
            }
            set {
                this._DataSource = value;
            }
        }

        // Properties for Controls

		public TextBox Address {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "Address")));
			}
		}

		public TextBox AvaliableToStart {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "AvaliableToStart")));
			}
		}

		public TextBox City {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "City")));
			}
		}

		public TextBox EmailAddress {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "EmailAddress")));
			}
		}

		public TextBox FirstName {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "FirstName")));
			}
		}

		public TextBox HomePhone {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "HomePhone")));
			}
		}

		public TextBox Image {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "Image")));
			}
		}

		public DropDownList JobOpeningID {
			get {
				return ((DropDownList)(MiscUtils.FindControlRecursively(this, "JobOpeningID")));
			}
		}

		public TextBox LastName {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "LastName")));
			}
		}

		public TextBox SSN {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "SSN")));
			}
		}

		public TextBox State {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "State")));
			}
		}

		public TextBox WorkPhone {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "WorkPhone")));
			}
		}

		public TextBox ZIP {
			get {
				return ((TextBox)(MiscUtils.FindControlRecursively(this, "ZIP")));
			}
		}

        public virtual ApplicationsRecord GetRecord()
        {
            // Prefers the bound DataSource, then rereads by RecordUniqueId; with neither (a new
            // application not yet bound in this request) it returns null, and the child tables
            // then show only their new rows.
            if (this.DataSource != null) {
                return this.DataSource;
            }

            if (this.RecordUniqueId != null) {
                return ApplicationsTable.GetRecord(this.RecordUniqueId, true);
            }

            return null;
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
