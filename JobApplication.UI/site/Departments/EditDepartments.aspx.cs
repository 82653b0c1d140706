using System;
using JobApplication.UI.Controls.EditDepartments;

namespace JobApplication.UI
{
    // One department (?Departments=<key>) with its job openings: edit, add and delete them, then Save.
    public class EditDepartments : BaseApplicationPage
    {
        private DepartmentsRecordControl Record
        {
            get { return (DepartmentsRecordControl)FindControlRecursively("DepartmentsRecordControl"); }
        }

        protected override void LoadData()
        {
            Record.LoadData();
            Record.DataBind();
            // The job openings table is a root control too (the record binds it as well): loaded
            // after the record, it takes the department from it.
            JobOpeningsTableControl table = (JobOpeningsTableControl)FindControlRecursively("JobOpeningsTableControl");
            table.LoadData();
            table.DataBind();
        }

        protected void SaveButton_Click(object sender, EventArgs e)
        {
            SaveAndReturn(sender, () => Record.SaveData(), "ShowDepartmentsTable.aspx");
        }

        protected void CancelButton_Click(object sender, EventArgs e)
        {
            ReturnToPreviousPage("ShowDepartmentsTable.aspx");
        }
    }
}
