<%@ Control Language="C#" Inherits="JobApplication.UI.Menu_ItemVertical" %>
<div><asp:LinkButton ID="_Button" runat="server" /></div>
