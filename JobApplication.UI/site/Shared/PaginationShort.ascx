<%@ Control Language="C#" Inherits="JobApplication.UI.PaginationShort" %>
<div>
  <asp:ImageButton ID="_FirstPage" runat="server" AlternateText="|&lt;" />
  <asp:ImageButton ID="_PreviousPage" runat="server" AlternateText="&lt;" />
  <asp:TextBox ID="_CurrentPage" runat="server" Columns="3" /> of <asp:Label ID="_TotalPages" runat="server" />
  <asp:LinkButton ID="_PageSizeButton" runat="server" Text="Go" />
  <asp:ImageButton ID="_NextPage" runat="server" AlternateText="&gt;" />
  <asp:ImageButton ID="_LastPage" runat="server" AlternateText="&gt;|" />
</div>
