using JobApplication.UI.Controls.ShowDepartments;

namespace JobApplication.UI
{
    // One department (?Departments=<key>) with its job openings below: delete and export them.
    public class ShowDepartments : BaseApplicationPage
    {
        protected override void LoadData()
        {
            DepartmentsRecordControl record = (DepartmentsRecordControl)FindControlRecursively("DepartmentsRecordControl");
            record.LoadData();
            record.DataBind();
            // The job openings table is a root control too (the record binds it as well): loaded
            // after the record, it takes the department from it.
            JobOpeningsTableControl table = (JobOpeningsTableControl)FindControlRecursively("JobOpeningsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
