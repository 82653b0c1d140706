<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.JobOpeningsWebReport" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.JobOpeningsWebReport" Assembly="JobApplication.UI" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:JobOpeningsTableControl ID="JobOpeningsTableControl" runat="server">
  <h2><asp:Literal ID="JobOpeningsTitle" runat="server" Text="Job Openings Report" /></h2>
  <table>
    <tr>
      <th><asp:Literal ID="DepartmentIDLabel1" runat="server" Text="Department" /></th>
      <th><asp:Literal ID="JobPositionLabel1" runat="server" Text="Position" /></th>
      <th><asp:Literal ID="OpenDateLabel" runat="server" Text="Open Date" /></th>
      <th><asp:Literal ID="ExpirationDateLabel" runat="server" Text="Expiration Date" /></th>
      <th><asp:Literal ID="DescriptionLabel" runat="server" Text="Description" /></th>
      <th><asp:Label ID="NumberOfApplicationsLabel" runat="server" Text="Applications" /></th>
      <th><asp:Label ID="StatusLabel" runat="server" Text="Status" /></th>
    </tr>
    <asp:Repeater ID="JobOpeningsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:JobOpeningsTableControlRow ID="JobOpeningsTableControlRow" runat="server">
          <tr>
            <td><asp:Literal ID="DepartmentID" runat="server" /></td>
            <td><asp:Literal ID="JobPosition" runat="server" /></td>
            <td><asp:Literal ID="OpenDate" runat="server" /></td>
            <td><asp:Literal ID="ExpirationDate" runat="server" /></td>
            <td><asp:Literal ID="Description" runat="server" /></td>
            <td><asp:Literal ID="NumberOfApplications" runat="server" /></td>
            <td><asp:Literal ID="Status" runat="server" /></td>
          </tr>
        </JobApplication:JobOpeningsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
</JobApplication:JobOpeningsTableControl>
</asp:Content>
