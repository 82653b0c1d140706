/*
 * Concrete positions table control adding nothing to its base, BasePositionsTableControl.
 */
namespace JobApplication.UI.Controls.ShowPositionsTableInSeparateRow
{
  

public class PositionsTableControl : BasePositionsTableControl
{
}
}
