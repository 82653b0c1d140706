<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.SearchJobOpenings" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.SearchJobOpenings" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="PaginationShort" Src="../Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:JobOpeningsRecordControl ID="JobOpeningsRecordControl" runat="server">
  <h2><asp:Literal ID="JobOpeningsTitle" runat="server" Text="Search Job Openings" /></h2>
  <table>
    <tr>
      <td><asp:Literal ID="DepartmentIDLabel" runat="server" Text="Department" /></td>
      <td><asp:ListBox ID="DepartmentIDFilter" runat="server" SelectionMode="Multiple" /></td>
      <td><asp:Literal ID="JobPositionLabel" runat="server" Text="Position" /></td>
      <td><asp:ListBox ID="JobPositionFilter" runat="server" SelectionMode="Multiple" /></td>
    </tr>
    <tr>
      <td><asp:Literal ID="OpenDateLabel" runat="server" Text="Open Date" /></td>
      <td colspan="3">from <asp:TextBox ID="OpenDateFromFilter" runat="server" /> to <asp:TextBox ID="OpenDateToFilter" runat="server" /></td>
    </tr>
  </table>
  <JobApplication:ThemeButton ID="JobOpeningsFilterButton" runat="server" Button-Text="Filter" />
  <div>
    <asp:ImageButton ID="JobOpeningsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="JobOpeningsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="JobOpeningsResetButton" runat="server" AlternateText="Reset" />
  </div>
  <table>
    <tr><td><asp:Literal ID="DepartmentIDLabel1" runat="server" Text="Department" /></td><td><asp:LinkButton ID="DepartmentID" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="JobPositionLabel1" runat="server" Text="Position" /></td><td><asp:Literal ID="JobPosition" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="OpenDateLabel1" runat="server" Text="Open Date" /></td><td><asp:Literal ID="OpenDate" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="ExpirationDateLabel" runat="server" Text="Expiration Date" /></td><td><asp:Literal ID="ExpirationDate" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="DescriptionLabel" runat="server" Text="Description" /></td><td><asp:Literal ID="Description" runat="server" /></td></tr>
  </table>
  <JobApplication:PaginationShort ID="JobOpeningsPagination" runat="server" />
  <JobApplication:ApplicationsTableControl ID="ApplicationsTableControl" runat="server">
    <h3>Applications</h3>
    <table>
      <tr>
        <th></th><th></th><th>First Name</th><th>Last Name</th><th>Address</th><th>City</th><th>State</th><th>ZIP</th>
        <th>Email Address</th><th>Home Phone</th><th>Work Phone</th><th>SSN</th><th>Image</th><th>Available To Start</th>
      </tr>
      <asp:Repeater ID="ApplicationsTableControlRepeater" runat="server">
        <ItemTemplate>
          <JobApplication:ApplicationsTableControlRow ID="ApplicationsTableControlRow" runat="server">
            <tr>
              <td><asp:CheckBox ID="ApplicationsRecordRowSelection" runat="server" /></td>
              <td>
                <asp:ImageButton ID="ApplicationsRowCopyButton" runat="server" AlternateText="Copy" />
                <asp:ImageButton ID="ApplicationsRowEditButton" runat="server" AlternateText="Edit" />
                <asp:ImageButton ID="ApplicationsRowViewButton" runat="server" AlternateText="View" />
                <asp:ImageButton ID="ApplicationsRowDeleteButton" runat="server" AlternateText="Delete" />
              </td>
              <td><asp:Literal ID="FirstName" runat="server" /></td>
              <td><asp:Literal ID="LastName" runat="server" /></td>
              <td><asp:Literal ID="Address" runat="server" /></td>
              <td><asp:Literal ID="City" runat="server" /></td>
              <td><asp:Literal ID="State" runat="server" /></td>
              <td><asp:Literal ID="ZIP" runat="server" /></td>
              <td><asp:Literal ID="EmailAddress" runat="server" /></td>
              <td><asp:Literal ID="HomePhone" runat="server" /></td>
              <td><asp:Literal ID="WorkPhone" runat="server" /></td>
              <td><asp:Literal ID="SSN" runat="server" /></td>
              <td><asp:Literal ID="Image" runat="server" /></td>
              <td><asp:Literal ID="AvaliableToStart" runat="server" /></td>
            </tr>
          </JobApplication:ApplicationsTableControlRow>
        </ItemTemplate>
      </asp:Repeater>
    </table>
  </JobApplication:ApplicationsTableControl>
</JobApplication:JobOpeningsRecordControl>
</asp:Content>
