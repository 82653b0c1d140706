/*
 * Concrete education row control that takes all its behavior unchanged from
 * BaseEducationTableControlRow.
 */
namespace JobApplication.UI.Controls.EditApplications
{
  

public class EducationTableControlRow : BaseEducationTableControlRow
{
}
}
