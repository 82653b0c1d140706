<%@ Page Language="C#" Inherits="JobApplication.UI.EmailPositionsTable" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.EmailPositionsTable" Assembly="JobApplication.UI" %>
<!DOCTYPE html>
<html>
<head>
  <title>Positions</title>
</head>
<body>
<JobApplication:PositionsTableControl ID="PositionsTableControl" runat="server">
  <h2><asp:Literal ID="PositionsTitle" runat="server" Text="Positions" /></h2>
  <table border="1" cellpadding="4" cellspacing="0">
    <tr>
      <th><asp:Literal ID="TitleLabel1" runat="server" Text="Title" /></th>
    </tr>
    <asp:Repeater ID="PositionsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:PositionsTableControlRow ID="PositionsTableControlRow" runat="server">
          <tr>
            <td><asp:Literal ID="Title" runat="server" /></td>
          </tr>
        </JobApplication:PositionsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
</JobApplication:PositionsTableControl>
</body>
</html>
