<%@ Control Language="C#" Inherits="JobApplication.UI.Pagination" %>
<div>
  <asp:ImageButton ID="_FirstPage" runat="server" AlternateText="|&lt;" />
  <asp:ImageButton ID="_PreviousPage" runat="server" AlternateText="&lt;" />
  Page <asp:TextBox ID="_CurrentPage" runat="server" Columns="3" /> of <asp:Label ID="_TotalPages" runat="server" />
  <asp:ImageButton ID="_NextPage" runat="server" AlternateText="&gt;" />
  <asp:ImageButton ID="_LastPage" runat="server" AlternateText="&gt;|" />
  Page size <asp:TextBox ID="_PageSize" runat="server" Columns="3" />
  <asp:LinkButton ID="_PageSizeButton" runat="server" Text="Go" />
  Items: <asp:Label ID="_TotalItems" runat="server" />
</div>
