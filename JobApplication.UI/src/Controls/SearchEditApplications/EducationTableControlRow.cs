namespace JobApplication.UI.Controls.SearchEditApplications
{
// Code for the EducationTableControlRow Table Control
public class EducationTableControlRow : BaseEducationTableControlRow
{
}

}
