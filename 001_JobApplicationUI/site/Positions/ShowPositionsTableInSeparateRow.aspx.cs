using JobApplication.UI.Controls.ShowPositionsTableInSeparateRow;

namespace JobApplication.UI
{
    // The list of positions, each row opening into a separate row with its job openings: search,
    // filter, sort, page, delete and export them.
    public class ShowPositionsTableInSeparateRow : BaseApplicationPage
    {
        protected override void LoadData()
        {
            PositionsTableControl table = (PositionsTableControl)FindControlRecursively("PositionsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
