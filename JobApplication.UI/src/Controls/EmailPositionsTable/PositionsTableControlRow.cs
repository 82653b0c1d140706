/*
 * Derives the positions row control with no overrides, so loading, binding, saving and deleting
 * all run through BasePositionsTableControlRow.
 */
namespace JobApplication.UI.Controls.EmailPositionsTable
{
  using System.Data.SqlClient;
  using System.Security.Cryptography;
  using System.Web;
  using System.Web.Configuration;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using BaseClasses;
  using BaseClasses.Data;
  using BaseClasses.Utils;
  
  using JobApplication.Business;
  using JobApplication.UI;

#region Section 1: Place your customizations here.

public class PositionsTableControlRow: BasePositionsTableControlRow
{
  /// <summary>
  /// The empty constructor still runs the base constructor, which wires the Init, Load and
  /// PreRender handlers.
  /// </summary>
  public PositionsTableControlRow() {
  }
}


#endregion


  
} // end of namespace JobApplication.UI.Controls.EmailPositionsTable
