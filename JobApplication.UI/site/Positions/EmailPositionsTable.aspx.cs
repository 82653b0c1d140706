using JobApplication.UI.Controls.EmailPositionsTable;

namespace JobApplication.UI
{
    // The list of positions laid out for an e-mail: read only, without menu or buttons.
    public class EmailPositionsTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            PositionsTableControl table = (PositionsTableControl)FindControlRecursively("PositionsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
