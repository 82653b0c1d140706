/*
 * Declares an employment history table control that adds no members of its own, so all its
 * behaviour comes from BaseEmploymentHistoryTableControl.
 */
#region

using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.EditApplications
{
    public class EmploymentHistoryTableControl : BaseEmploymentHistoryTableControl
    {
        #region Members

        #endregion Members

        #region Constructors

        /// <summary>
        /// Does no work itself; the base class's parameterless constructor runs implicitly first.
        /// </summary>
        public EmploymentHistoryTableControl()
        {
        }

        #endregion Constructors

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
