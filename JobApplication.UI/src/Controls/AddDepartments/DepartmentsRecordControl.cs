using System;
using System.Web.UI.WebControls;
using BaseClasses.Utils;
using JobApplication.Business;

namespace JobApplication.UI.Controls.AddDepartments
{
/// <summary>
/// The new department of the AddDepartments page. Its job openings are entered in the
/// JobOpeningsTableControl of the page and saved after it, with its ID.
/// </summary>
public class DepartmentsRecordControl : BaseApplicationRecordControl
{
        // A new record: nothing is read from the database.
        public virtual void LoadData()
        {
            this.DataSource = new DepartmentsRecord();
        }

        // Shows the column's default Name, then loads and binds the job openings table, which
        // holds only the rows the user adds.
        public override void DataBind()
        {
            base.DataBind();
            this.Name.Text = DepartmentsTable.Name.Format(DepartmentsTable.Name.DefaultValue);

            JobOpeningsTableControl JobOpeningsTableControlControl = (JobOpeningsTableControl)MiscUtils.FindControlRecursively(this.Page, "JobOpeningsTableControl");
            JobOpeningsTableControlControl.LoadData();
            JobOpeningsTableControlControl.DataBind();
        }

        // Creates the department, then the job openings, which take its ID from DataSource.
        public virtual void SaveData()
        {
            this.LoadData();
            this.DataSource.Parse(this.Name.Text, DepartmentsTable.Name);
            this.DataSource.Save();

            JobOpeningsTableControl JobOpeningsTableControlControl = (JobOpeningsTableControl)MiscUtils.FindControlRecursively(this.Page, "JobOpeningsTableControl");
            JobOpeningsTableControlControl.SaveData();
        }

        public virtual DepartmentsRecord GetRecord()
        {
            return this.DataSource;
        }

        public DepartmentsRecord DataSource { get; set; }

        public TextBox Name
        {
            get
            {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Name");
            }
        }
}

}
