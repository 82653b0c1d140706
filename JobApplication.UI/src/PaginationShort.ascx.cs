using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Utils;

namespace JobApplication.UI
{
  // The short pager of a record control (Shared/PaginationShort.ascx), one record a page: the
  // pager's buttons and boxes without the page size and item count, which its markup leaves out.
  public class PaginationShort : Pagination, IPaginationShort
  {
  }
}
