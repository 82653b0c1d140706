using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    public interface IFooter
    {
        Literal Copyright { get; }
        
        bool Visible { get; set; }
		
    }
}
