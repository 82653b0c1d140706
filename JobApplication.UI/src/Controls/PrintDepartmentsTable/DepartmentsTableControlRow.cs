/*
 * Binds one department record to a read-only row. LoadData fetches the record by the key kept in
 * view state, or makes an empty one when there is no key. DataBind writes the encoded Name into
 * the Literal and notes whether the record exists yet. SaveData, Delete and GetRecord reuse that
 * key, so they depend on DataBind having stored it on an earlier request.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;

namespace JobApplication.UI.Controls.PrintDepartmentsTable
{
/// <summary>
/// A row of the printer-friendly departments list: its Name as text.
/// </summary>
public class BaseDepartmentsTableControlRow : BaseApplicationRecordControl
{
        /// <summary>
        /// Stays true until DataBind binds a record that already exists in the database; Delete
        /// does nothing while it is true.
        /// </summary>
        private bool _IsNewRecord = true;
        public virtual bool IsNewRecord { get { return _IsNewRecord; } set { _IsNewRecord = value; } }

        /// <summary>
        /// Holds the record's key as XML. DataBind writes it, and later requests read it back
        /// through KeyValue.XmlToKey or GetRecord.
        /// </summary>
        public string RecordUniqueId
        {
            get { return (string)this.ViewState["BaseDepartmentsTableControlRow_Rec"]; }
            set { this.ViewState["BaseDepartmentsTableControlRow_Rec"] = value; }
        }

        public DepartmentsRecord DataSource { get; set; }

        public Literal Name
        {
            get { return (Literal)MiscUtils.FindControlRecursively(this, "Name"); }
        }

        public virtual void LoadData()
        {
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0)
            {
                this.DataSource = DepartmentsTable.GetRecord(this.RecordUniqueId, true);
                return;
            }
            this.DataSource = new DepartmentsRecord();
        }

        public override void DataBind()
        {
            base.DataBind();
            if (this.DataSource == null) return;

            // A Literal writes its text as it is, so the Name is encoded.
            this.Name.Text = HttpUtility.HtmlEncode(this.DataSource.Format(DepartmentsTable.Name));

            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        // The Name is shown, not edited: there is nothing to read back.
        public virtual void GetUIData()
        {
        }

        public virtual void SaveData()
        {
            this.LoadData();
            this.GetUIData();
            if (this.DataSource.IsAnyValueChanged) this.DataSource.Save();
        }

        public virtual void Delete()
        {
            // A record that was never saved has no key to delete by, so the call returns without
            // touching the database.
            if (this.IsNewRecord) return;
            DepartmentsTable.DeleteRecord(KeyValue.XmlToKey(this.RecordUniqueId));
        }

        public virtual DepartmentsRecord GetRecord()
        {
            if (this.DataSource != null) return this.DataSource;
            // Without a bound record, falls back to the stored key; with neither, it throws an
            // error whose message comes from the page's resources.
            if (this.RecordUniqueId != null) return DepartmentsTable.GetRecord(this.RecordUniqueId, true);
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
        }

        public new BaseApplicationPage Page
        {
            get { return (BaseApplicationPage)base.Page; }
        }
}

public class DepartmentsTableControlRow : BaseDepartmentsTableControlRow
{
}

}
