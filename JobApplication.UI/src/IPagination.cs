using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JobApplication.UI
{
    /// <summary>
    /// The pager of a table control: first, previous, next and last page buttons, the current page
    /// and page size boxes with the button that applies them, and the totals.
    /// </summary>
    public interface IPagination
    {
        ImageButton FirstPage { get; }
        ImageButton PreviousPage { get; }
        ImageButton NextPage { get; }
        ImageButton LastPage { get; }
        TextBox CurrentPage { get; }
        TextBox PageSize { get; }
        LinkButton PageSizeButton { get; }
        Label TotalItems { get; }
        Label TotalPages { get; }
        
        bool Visible { get; set; }
    }
}
