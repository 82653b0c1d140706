/*
 * Declares an empty subclass of BaseJobOpeningsRecordControl, which PositionsRecordControl looks
 * up by ID to get its parent record.
 */
namespace JobApplication.UI.Controls.SelectJobOpenings
{
  #region Section 1: Place your customizations here

    
public class JobOpeningsRecordControl : BaseJobOpeningsRecordControl
{
        
}
  

  #endregion
}
