/*
 * Contract for a vertical menu item: a read-only LinkButton and a Visible flag callers can set.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    public interface IMenu_ItemVertical
    {
        LinkButton Button { get; }
        
        bool Visible { get; set; }
		
    }
}
