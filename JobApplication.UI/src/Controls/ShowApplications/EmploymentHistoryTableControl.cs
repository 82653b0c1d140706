/*
 * Binds the employment history table by binding pagination, feeding the same data source to the
 * row repeater and binding each row with its record and any earlier UI data. Rows whose ids are in
 * the deleted-record list are hidden, and the header labels and total work experience are set
 * last.
 */
namespace JobApplication.UI.Controls.ShowApplications {
    /// <summary>
    /// Controller class for EmploymentHistoryTableControl
    /// </summary>
    public class EmploymentHistoryTableControl : BaseEmploymentHistoryTableControl {
        public override void DataBind() {
            base.DataBind();
            // With no data source, pagination, rows, labels and the total are all left unbound.
            if (this.DataSource == null) {
                return;
            }
            this.BindPaginationControls();
            // Make sure the child table DataBind() is called
            System.Web.UI.WebControls.Repeater row = ((System.Web.UI.WebControls.Repeater)(this.FindControl("EmploymentHistoryTableControlRepeater")));
            // A missing repeater also skips the label and total setup below.
            if ((row == null)) {
                return;
            }
            row.DataSource = this.DataSource;
            row.DataBind();
            int index = 0;
            foreach (System.Web.UI.WebControls.RepeaterItem repeaterItem in row.Items) {
                EmploymentHistoryTableControlRow rowControl = ((EmploymentHistoryTableControlRow)(repeaterItem.FindControl("EmploymentHistoryTableControlRow")));
                // The repeater items come from this same data source, so the running index pairs
                // each row with its record.
                rowControl.DataSource = this.DataSource[index];
                // UIData may hold fewer entries than there are rows, and later rows then get no
                // PreviousUIData.
                if ((this.UIData.Count > index)) {
                    rowControl.PreviousUIData = this.UIData[index];
                }
                rowControl.DataBind();
                // Deleted rows are still bound but are hidden.
                rowControl.Visible = !this.InDeletedRecordIds(rowControl);
                index = (index + 1);
            }
            this.SetDateLeftLabel();
            this.SetDateStartedLabel();
            this.SetEmployerLocationLabel1();
            this.SetEmployerNameLabel1();
            this.SetJobTitleLabel();
            this.SetTotalWorkExperienceLabel();
            this.SetWorkExperienceLabel();
            this.SetTotalWorkExperience();
        }

        public EmploymentHistoryTableControl() {
        }
    }
}
