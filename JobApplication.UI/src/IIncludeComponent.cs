/*
 * Contract for an included component that can be shown or hidden and asked to save its data.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    public interface IIncludeComponent
    {
        bool Visible { get; set; }
		
		void SaveData();
    }
}
