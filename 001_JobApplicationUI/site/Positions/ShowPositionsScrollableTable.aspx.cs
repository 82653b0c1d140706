using JobApplication.UI.Controls.ShowPositionsScrollableTable;

namespace JobApplication.UI
{
    // The list of positions in a scrollable grid, 50 a page: search,
    // filter, sort, page, delete and export them.
    public class ShowPositionsScrollableTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            PositionsTableControl table = (PositionsTableControl)FindControlRecursively("PositionsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
