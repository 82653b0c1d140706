/*
 * Contract for a themed button: a read-only LinkButton and a Visible flag callers can set.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    public interface IThemeButton
    {
		
        LinkButton Button { get; }
        bool Visible { get; set; }
    }
}
