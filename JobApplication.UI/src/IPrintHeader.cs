/*
 * Contract for a print header control: a read-only Logo image and a Visible flag callers can set.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    public interface IPrintHeader
    {
        Image Logo { get; }
        
        bool Visible { get; set; }
        
    }
}
