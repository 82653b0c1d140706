<%@ Control Language="C#" Inherits="JobApplication.UI.Footer" %>
<div><asp:Literal ID="_Copyright" runat="server" /></div>
