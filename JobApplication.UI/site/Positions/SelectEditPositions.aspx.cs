using JobApplication.UI.Controls.SelectEditPositions;

namespace JobApplication.UI
{
    // Pages through all positions (?Positions=<key> opens one) and edits the one shown: its Title
    // and its job openings, saved together by the record's Save button.
    public class SelectEditPositions : BaseApplicationPage
    {
        protected override void LoadData()
        {
            PositionsRecordControl record = (PositionsRecordControl)FindControlRecursively("PositionsRecordControl");
            record.LoadData();
            record.DataBind();
        }

        // The search box's type-ahead: the values that match what the user typed.
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string[] GetAutoCompletionList_PositionsSearch(string prefixText, int count)
        {
            return new PositionsRecordControl().GetAutoCompletionList_PositionsSearch(prefixText, count);
        }
    }
}
