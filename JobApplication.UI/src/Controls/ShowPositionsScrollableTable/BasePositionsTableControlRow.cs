/*
 * One row of the Positions list, tied to a stored record by a key kept in view state. DataBind
 * shows the Title and, for a stored record, marks the row as not new and stores its key. SaveData
 * and Delete later work from that key alone. Delete removes the record and makes the parent
 * PositionsTableControl requery. IsNewRecord survives postbacks as a string in view state.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using JobApplication.UI;
using JobApplication.Business;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace JobApplication.UI.Controls.ShowPositionsScrollableTable
{
/// <summary>
/// One row of the scrollable Positions list: it shows the Title and carries the selection check
/// box; the key of its record is kept in view state for the delete of the table.
/// </summary>
public class BasePositionsTableControlRow : BaseApplicationRecordControl
{
        private PositionsRecord _DataSource;
        /// <summary>
        /// Starts as true, so a row with no saved flag counts as new and Delete does nothing for
        /// it.
        /// </summary>
        private bool _IsNewRecord = true;

        // Reads the row's record by its stored key; a row without a key gets a new record.
        public virtual void LoadData()
        {
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
                this.DataSource = PositionsTable.GetRecord(this.RecordUniqueId, true);
            else
                this.DataSource = new PositionsRecord();
        }

        public override void DataBind()
        {
            base.DataBind();
            if (this.DataSource == null)
                return;

            this.SetTitle();

            // A stored record writes its key back, so Delete finds it on the next postback.
            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        public virtual void SetTitle()
        {
            if (this.DataSource != null && this.DataSource.TitleSpecified)
                this.Title.Text = System.Web.HttpUtility.HtmlEncode(this.DataSource.Format(BasePositionsTable.Title));
            else
                this.Title.Text = BasePositionsTable.Title.Format(BasePositionsTable.Title.DefaultValue);
            // A blank or whitespace-only title becomes the non-breaking space entity.
            if (this.Title.Text == null || this.Title.Text.Trim().Length == 0)
                this.Title.Text = "&nbsp;";
        }

        public virtual void SaveData()
        {
            // The record is read again by its key, replacing the DataSource set in DataBind, so a
            // save happens only if GetUIData changed a value.
            this.LoadData();
            this.GetUIData();
            if (this.DataSource.IsAnyValueChanged)
                this.DataSource.Save();
        }

        // The Title is shown read-only, so the row has nothing to read back.
        public virtual void GetUIData()
        {
        }

        public virtual void Delete()
        {
            if (this.IsNewRecord)
                return;
            PositionsTable.DeleteRecord(KeyValue.XmlToKey(this.RecordUniqueId));
            PositionsTableControl table = (PositionsTableControl)MiscUtils.GetParentControlObject(this, "PositionsTableControl");
            // Setting both flags makes the table reload from the database in its PreRender
            // handler.
            table.DataChanged = true;
            table.ResetData = true;
        }

        public virtual PositionsRecord GetRecord()
        {
            if (this.DataSource != null)
                return this.DataSource;
            // The bound DataSource comes first; without it the record is read by key, and with
            // neither an error is thrown.
            if (this.RecordUniqueId != null)
                return PositionsTable.GetRecord(this.RecordUniqueId, true);
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            // SaveViewState stores the flag as "True" or "False"; a missing entry keeps the
            // current value.
            if (isNewRecord != null && isNewRecord.Length > 0)
                this.IsNewRecord = Boolean.Parse(isNewRecord);
        }

        protected override object SaveViewState()
        {
            // Written before base.SaveViewState so the entry is included in the saved state.
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            return base.SaveViewState();
        }

        public virtual bool IsNewRecord
        {
            get { return this._IsNewRecord; }
            set { this._IsNewRecord = value; }
        }

        public string RecordUniqueId
        {
            // Holds the XML key from GetID().ToXmlString(); Delete turns it back with
            // KeyValue.XmlToKey.
            get { return (string)this.ViewState["BasePositionsTableControlRow_Rec"]; }
            set { this.ViewState["BasePositionsTableControlRow_Rec"] = value; }
        }

        public PositionsRecord DataSource
        {
            get { return this._DataSource; }
            set { this._DataSource = value; }
        }

        public CheckBox PositionsRecordRowSelection
        {
            get { return (CheckBox)MiscUtils.FindControlRecursively(this, "PositionsRecordRowSelection"); }
        }

        public Literal Title
        {
            get { return (Literal)MiscUtils.FindControlRecursively(this, "Title"); }
        }

        public new BaseApplicationPage Page
        {
            get { return (BaseApplicationPage)base.Page; }
        }
}
}
