/*
 * Declares a concrete table control that adds nothing to its base class.
 */
namespace JobApplication.UI.Controls.SearchEditPositions
{
	/// <summary>
	/// With an empty body, every member comes from BaseJobOpeningsTableControl.
	/// </summary>
	public class JobOpeningsTableControl: BaseJobOpeningsTableControl
	{
	}
}
