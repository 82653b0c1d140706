<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.EditDepartmentsTable" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.EditDepartmentsTable" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:DepartmentsTableControl ID="DepartmentsTableControl" runat="server">
  <h2><asp:Literal ID="DepartmentsTitle" runat="server" Text="Edit Departments" /></h2>
  <asp:TextBox ID="DepartmentsSearch" runat="server" />
  <JobApplication:ThemeButton ID="DepartmentsSearchButton" runat="server" Button-Text="Search" />
  <asp:Literal ID="NameLabel" runat="server" Text="Name" />
  <asp:DropDownList ID="NameFilter" runat="server" AutoPostBack="true" />
  <div>
    <asp:ImageButton ID="DepartmentsAddButton" runat="server" AlternateText="Add" />
    <asp:ImageButton ID="DepartmentsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="DepartmentsSaveButton" runat="server" AlternateText="Save" />
    <asp:ImageButton ID="DepartmentsEditButton" runat="server" AlternateText="Edit" />
    <asp:ImageButton ID="DepartmentsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="DepartmentsResetButton" runat="server" AlternateText="Reset" />
  </div>
  <table>
    <tr>
      <th><asp:CheckBox ID="DepartmentsToggleAll" runat="server" /></th>
      <th><asp:LinkButton ID="NameLabel1" runat="server" Text="Name" /></th>
    </tr>
    <asp:Repeater ID="DepartmentsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:DepartmentsTableControlRow ID="DepartmentsTableControlRow" runat="server">
          <tr>
            <td><asp:CheckBox ID="DepartmentsRecordRowSelection" runat="server" /></td>
            <td><asp:TextBox ID="Name" runat="server" /></td>
          </tr>
        </JobApplication:DepartmentsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="DepartmentsPagination" runat="server" />
</JobApplication:DepartmentsTableControl>
</asp:Content>
