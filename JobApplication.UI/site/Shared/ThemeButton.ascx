<%@ Control Language="C#" Inherits="JobApplication.UI.ThemeButton" %>
<asp:LinkButton ID="_Button" runat="server" />
