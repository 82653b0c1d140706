using BaseClasses.Data;

namespace JobApplication.UI.Controls.ShowJobOpeningsRecordInTable
{
  	/// <summary>
	/// Derive from this class, and set JobOpeningsTableControlRow tag's Inherit to the name of the derived class in the ASPX file.
	/// </summary>
	/// <example>
	/// public partial class ShowJobOpeningsRecordInTable : JobOpeningsTableControlRow {}
	/// </example>
    public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
    {
    }

}
