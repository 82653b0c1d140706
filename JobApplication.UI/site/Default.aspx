<%@ Page Language="C#" %>
<script runat="server">
  // The site opens on its main list.
  protected void Page_Load(object sender, EventArgs e)
  {
    Response.Redirect("~/Applications/ShowApplicationsTable.aspx");
  }
</script>
