/*
 * EducationTableControlRow derives from BaseEducationTableControlRow unchanged, so all row
 * behaviour comes from that base class and its virtual hooks.
 */
namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
using JobApplication.Data;
using JobApplication.Business;



public class EducationTableControlRow : JobApplication.UI.Controls.ShowApplicationsTableInTable.BaseEducationTableControlRow
{
        public EducationTableControlRow()
        {



        }














}

  
}
