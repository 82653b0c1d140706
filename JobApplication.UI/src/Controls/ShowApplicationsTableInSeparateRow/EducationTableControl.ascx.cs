namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
  

public partial class EducationTableControl : BaseEducationTableControl
{
} // end of EducationTableControl
  
} // end of namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
