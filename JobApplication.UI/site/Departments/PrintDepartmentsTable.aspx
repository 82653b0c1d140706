<%@ Page Language="C#" Inherits="JobApplication.UI.PrintDepartmentsTable" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.PrintDepartmentsTable" Assembly="JobApplication.UI" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Departments</title>
</head>
<body>
  <form id="Form1" runat="server">
<JobApplication:DepartmentsTableControl ID="DepartmentsTableControl" runat="server">
  <h2><asp:Literal ID="DepartmentsTitle" runat="server" Text="Departments" /></h2>
  <table>
    <tr>
      <th><asp:Literal ID="NameLabel1" runat="server" Text="Name" /></th>
    </tr>
    <asp:Repeater ID="DepartmentsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:DepartmentsTableControlRow ID="DepartmentsTableControlRow" runat="server">
          <tr>
            <td><asp:Literal ID="Name" runat="server" /></td>
          </tr>
        </JobApplication:DepartmentsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
</JobApplication:DepartmentsTableControl>
  </form>
</body>
</html>
