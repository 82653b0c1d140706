<%@ Control Language="C#" Inherits="JobApplication.UI.Menu_Item" %>
<asp:LinkButton ID="_Button" runat="server" Font-Bold="true" />
