/*
 * Contract for a highlighted vertical menu item: a read-only LinkButton and a settable Visible
 * flag.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    public interface IMenu_Item_HighlightedVertical
    {
        LinkButton Button { get; }
        
        bool Visible { get; set; }
        
    }
}
