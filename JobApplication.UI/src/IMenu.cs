/*
 * Contract for a menu control: a read-only multi-level Menu and a Visible flag callers can set.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    public interface IMenu
    {
        Menu MultiLevelMenu { get; }
        
        bool Visible { get; set; }
        
    }
}
