/*
 * Empty subclass; all table behavior comes from BasePositionsTableControl unchanged.
 */
namespace JobApplication.UI.Controls.ShowPositionsScrollableTable
{

  #region Section 1: Class Declaration and Event Handlers

  
  public class PositionsTableControl : BasePositionsTableControl { }    
  #endregion
}
