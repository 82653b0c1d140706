namespace JobApplication.UI.Controls.ShowJobOpeningsRecordInTable
{
/// <summary>
/// Adds nothing to BasePositionsRecordControl; put overrides here so the base class stays
/// unchanged, as its header asks.
/// </summary>
public class PositionsRecordControl : BasePositionsRecordControl
{
}
}
