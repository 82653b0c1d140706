using BaseClasses.Data;
using JobApplication.Business;

namespace JobApplication.UI.Controls.AddApplications
{
  /// <summary>
  /// The new application of the AddApplications page. Editing and saving come from the
  /// EditApplications page's BaseApplicationsRecordControl; only the record it starts from differs.
  /// </summary>
  public class ApplicationsRecordControl : JobApplication.UI.Controls.EditApplications.BaseApplicationsRecordControl
  {
        // A new application; with ?Applications=<key> (the Copy links of other pages) a new one
        // holding a copy of that application's fields.
        public override void LoadData()
        {
            if (this.Page.Request.QueryString["Applications"] == null)
            {
                this.DataSource = new ApplicationsRecord();
                return;
            }
            base.LoadData();
            ApplicationsRecord copy = new ApplicationsRecord();
            foreach (BaseColumn column in ApplicationsTable.Instance.TableDefinition.ColumnList)
            {
                if (column != ApplicationsTable.ID0) copy.SetValue(this.DataSource.GetValue(column), column);
            }
            this.DataSource = copy;
        }
  }
}
