<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.SelectJobOpenings" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.SelectJobOpenings" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="PaginationShort" Src="../Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:JobOpeningsRecordControl ID="JobOpeningsRecordControl" runat="server">
  <h2><asp:Literal ID="JobOpeningsTitle" runat="server" Text="Job Opening" /></h2>
  <table>
    <tr>
      <td><asp:Literal ID="DepartmentIDLabel" runat="server" Text="Department" /></td>
      <td><asp:ListBox ID="DepartmentIDFilter" runat="server" SelectionMode="Multiple" /></td>
      <td><asp:Literal ID="JobPositionLabel" runat="server" Text="Position" /></td>
      <td><asp:ListBox ID="JobPositionFilter" runat="server" SelectionMode="Multiple" /></td>
      <td><JobApplication:ThemeButton ID="JobOpeningsFilterButton" runat="server" Button-Text="Filter" /></td>
    </tr>
  </table>
  <div>
    <asp:ImageButton ID="JobOpeningsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="JobOpeningsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="JobOpeningsResetButton" runat="server" AlternateText="Reset" />
  </div>
  <asp:Panel ID="JobOpeningsRecordControlPanel" runat="server">
  <table>
    <tr><td>Department</td><td><JobApplication:DepartmentsRecordControl ID="DepartmentsRecordControl" runat="server"><asp:Literal ID="Name" runat="server" /></JobApplication:DepartmentsRecordControl></td></tr>
    <tr><JobApplication:PositionsRecordControl ID="PositionsRecordControl" runat="server"><td><asp:Literal ID="TitleLabel" runat="server" Text="Position" /></td><td><asp:Panel ID="PositionsRecordControlPanel" runat="server"><asp:Literal ID="Title" runat="server" /></asp:Panel></td></JobApplication:PositionsRecordControl></tr>
    <tr><td><asp:Literal ID="OpenDateLabel" runat="server" Text="Open Date" /></td><td><asp:Literal ID="OpenDate" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="ExpirationDateLabel" runat="server" Text="Expiration Date" /></td><td><asp:Literal ID="ExpirationDate" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="DescriptionLabel" runat="server" Text="Description" /></td><td><asp:Literal ID="Description" runat="server" /></td></tr>
  </table>
  </asp:Panel>
  <JobApplication:PaginationShort ID="JobOpeningsPagination" runat="server" />
</JobApplication:JobOpeningsRecordControl>
</asp:Content>
