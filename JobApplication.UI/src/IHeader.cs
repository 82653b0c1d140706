using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    /// <summary>
    /// Page header contract: a logo image and visibility, like IPrintHeader.
    /// </summary>
    public interface IHeader
    {
        Image Logo { get; }
        
        bool Visible { get; set; }
        
    }
}
