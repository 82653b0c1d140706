using System;
using System.Web;
using JobApplication.Business;
using JobApplication.UI.Controls.AddDepartments;

namespace JobApplication.UI
{
    // A new department with its job openings. Opened as a pop-up from a job opening's department
    // list (?Target=<the list's client id>&DFKA=Name), Save adds the new department to that list,
    // chooses it there and closes the window.
    public class AddDepartments : BaseApplicationPage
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
            string target = Request.QueryString["Target"];
            if (string.IsNullOrEmpty(target))
            {
                SaveAndReturn(sender, () => Record.SaveData(), "ShowDepartmentsTable.aspx");
            }
            else if (Save(sender, () => Record.SaveData()))
            {
                DepartmentsRecord department = Record.DataSource;
                ClientScript.RegisterStartupScript(typeof(AddDepartments), "Target",
                    "var w = window.opener, l = w && !w.closed ? w.document.getElementById('" + HttpUtility.JavaScriptStringEncode(target) + "') : null;"
                    + " if (l) { l.options.add(new w.Option('" + HttpUtility.JavaScriptStringEncode(department.Format(DepartmentsTable.Name))
                    + "', '" + department.ID0 + "')); l.value = '" + department.ID0 + "'; }", true);
                CloseWindow(false);
            }
        }

        protected void CancelButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Request.QueryString["Target"])) ReturnToPreviousPage("ShowDepartmentsTable.aspx");
            else CloseWindow(false);
        }
    }
}
