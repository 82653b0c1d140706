using System;
using System.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using JobApplication.Business;

namespace JobApplication.UI.Controls.EditDepartmentsTable
{
/// <summary>
/// A row of the editable departments grid: its Name in a text box and its selection check box.
/// The table control adds, saves and deletes the rows.
/// </summary>
public class BaseDepartmentsTableControlRow : BaseApplicationRecordControl
{
        private bool _IsNewRecord = true;
        public virtual bool IsNewRecord { get { return _IsNewRecord; } set { _IsNewRecord = value; } }

        // The key of the shown record, kept in view state so that the row finds its record on the
        // next postback.
        public string RecordUniqueId
        {
            get { return (string)this.ViewState["BaseDepartmentsTableControlRow_Rec"]; }
            set { this.ViewState["BaseDepartmentsTableControlRow_Rec"] = value; }
        }

        public DepartmentsRecord DataSource { get; set; }

        public CheckBox DepartmentsRecordRowSelection
        {
            get { return (CheckBox)MiscUtils.FindControlRecursively(this, "DepartmentsRecordRowSelection"); }
        }

        public TextBox Name
        {
            get { return (TextBox)MiscUtils.FindControlRecursively(this, "Name"); }
        }

        // A row with a key reloads its record; a new row gets an empty one.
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

            this.SetName();

            this.IsNewRecord = true;
            if (this.DataSource.IsCreated)
            {
                this.IsNewRecord = false;
                this.RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        // Shows what the user had entered before the table was rebuilt, else the record's Name,
        // else the column's default.
        public virtual void SetName()
        {
            if (this.PreviousUIData.ContainsKey(this.Name.ID))
                this.Name.Text = this.PreviousUIData[this.Name.ID].ToString();
            else if (this.DataSource.NameSpecified)
                this.Name.Text = this.DataSource.Format(DepartmentsTable.Name);
            else
                this.Name.Text = DepartmentsTable.Name.Format(DepartmentsTable.Name.DefaultValue);
        }

        // Reloads the record, copies the Name into it and saves it when it changed.
        public virtual void SaveData()
        {
            this.LoadData();
            this.GetUIData();
            if (this.DataSource.IsAnyValueChanged) this.DataSource.Save();
        }

        public virtual void GetUIData()
        {
            this.DataSource.Parse(this.Name.Text, DepartmentsTable.Name);
        }

        public virtual void Delete()
        {
            if (this.IsNewRecord) return;
            DepartmentsTable.DeleteRecord(KeyValue.XmlToKey(this.RecordUniqueId));
        }

        public virtual DepartmentsRecord GetRecord()
        {
            if (this.DataSource != null) return this.DataSource;
            if (this.RecordUniqueId != null) return DepartmentsTable.GetRecord(this.RecordUniqueId, true);
            throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "JobApplication"));
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string isNewRecord = (string)this.ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) this.IsNewRecord = Boolean.Parse(isNewRecord);
        }

        protected override object SaveViewState()
        {
            this.ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            return base.SaveViewState();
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
