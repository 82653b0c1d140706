/*
 * Subclasses BasePositionsRecordControl with only an empty constructor, so all behavior comes from
 * that base class.
 */
namespace JobApplication.UI.Controls.SearchEditPositions
{
  
#region Section 1: Place your customizations here.

public class PositionsRecordControl: BasePositionsRecordControl
{
  public PositionsRecordControl() {
  }
}


#endregion


  
} // end of namespace JobApplication.UI.Controls.SearchEditPositions
