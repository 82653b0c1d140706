namespace JobApplication.UI.Controls.SearchEditApplications
{
  using System;
  using System.Web.UI.WebControls;
  using BaseClasses.Data;
  using BaseClasses.Utils;
  using JobApplication.Business;
  using BaseApplicationsRecordControl = JobApplication.UI.Controls.EditApplications.BaseApplicationsRecordControl;


  /// <summary>
  /// ApplicationsRecordControl Record based user control.
  /// The application found by the search box (first or last name), else the one of
  /// ?Applications=<key>.
  /// </summary>
  
  public class ApplicationsRecordControl : BaseApplicationsRecordControl
  {
        // The BaseApplicationsRecordControl implements the LoadData, DataBind and other
        // methods to load and display the data in the record control.

        public ApplicationsRecordControl()
        {
            this.Load += new EventHandler(Control_Load);
        }

        protected virtual void Control_Load(object sender, EventArgs e)
        {
            this.ApplicationsSearchButton.Button.Click += new EventHandler(ApplicationsSearchButton_Click);
        }

        // A new search: the record is looked up again, and the child tables reload for it.
        public virtual void ApplicationsSearchButton_Click(object sender, EventArgs args)
        {
            this.RecordUniqueId = null;
            this.DataChanged = true;
            ((EducationTableControl)this.Page.FindControlRecursively("EducationTableControl")).ResetData = true;
            ((EmploymentHistoryTableControl)this.Page.FindControlRecursively("EmploymentHistoryTableControl")).ResetData = true;
        }

        public override WhereClause CreateWhereClause()
        {
            if (!MiscUtils.IsValueSelected(this.ApplicationsSearch))
            {
                if (this.Page.Request.QueryString["Applications"] != null) return base.CreateWhereClause();
                // Nothing to find yet: no record is shown.
                WhereClause none = new WhereClause();
                none.RunQuery = false;
                return none;
            }
            ApplicationsTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            WhereClause search_WhereClause = new WhereClause();
            search_WhereClause.iOR(ApplicationsTable.FirstName, BaseFilter.ComparisonOperator.Contains, this.ApplicationsSearch.Text, true, false);
            search_WhereClause.iOR(ApplicationsTable.LastName, BaseFilter.ComparisonOperator.Contains, this.ApplicationsSearch.Text, true, false);
            wc.iAND(search_WhereClause);
            return wc;
        }

        public TextBox ApplicationsSearch
        {
            get { return (TextBox)MiscUtils.FindControlRecursively(this, "ApplicationsSearch"); }
        }

        public JobApplication.UI.IThemeButton ApplicationsSearchButton
        {
            get { return (JobApplication.UI.IThemeButton)MiscUtils.FindControlRecursively(this, "ApplicationsSearchButton"); }
        }
  }
}
