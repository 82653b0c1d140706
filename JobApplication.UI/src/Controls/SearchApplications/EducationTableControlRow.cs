namespace JobApplication.UI.Controls.SearchApplications
{

  
/// <summary>
/// Override the virtual members of BaseEducationTableControlRow here to change how a row behaves.
/// </summary>
public class EducationTableControlRow : BaseEducationTableControlRow
{
        // The BaseEducationTableControlRow implements the code for a ROW within the
  // EducationTableControl control.
  //
  // This is the ONLY file you are allowed to edit within this class.  
  // All other changes made into this class will be overwritten
  // when the application generates this files again.
}
  
}
