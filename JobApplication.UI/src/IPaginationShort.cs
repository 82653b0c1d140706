using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    /// <summary>
    /// The short pager of a record control, one record a page: the four page buttons, the current
    /// page box with its button, and the page count.
    /// </summary>
    public interface IPaginationShort
    {
        ImageButton FirstPage { get; }
        ImageButton PreviousPage { get; }
        ImageButton NextPage { get; }
        ImageButton LastPage { get; }
        TextBox CurrentPage { get; }
        LinkButton PageSizeButton { get; }
        Label TotalPages { get; }
        
        bool Visible { get; set; }
    }
}
