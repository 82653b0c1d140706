<%@ Control Language="C#" Inherits="JobApplication.UI.Header" %>
<div>
  <asp:HyperLink ID="_SkipNavigationLinks" runat="server" NavigateUrl="#StartOfPageContent" Text="Skip navigation links" />
  <asp:Image ID="_LeftImage" runat="server" Visible="false" />
  <asp:Image ID="_Logo" runat="server" AlternateText="Job Application" />
  <asp:Image ID="_RightImage" runat="server" Visible="false" />
  <asp:Label ID="_UserStatusLbl" runat="server" />
  <asp:Image ID="_Divider0" runat="server" Visible="false" />
  <asp:DropDownList ID="ThemeSelector" runat="server" />
  <asp:Image ID="_Divider1" runat="server" Visible="false" />
  <asp:DropDownList ID="LanguageSelector" runat="server" />
  <asp:Image ID="_Divider2" runat="server" Visible="false" />
  <asp:Image ID="_SignInBarPrintButton" runat="server" AlternateText="Print" />
  <asp:ImageButton ID="_SIOImage" runat="server" />
  <asp:LinkButton ID="_SignIn" runat="server" />
</div>
