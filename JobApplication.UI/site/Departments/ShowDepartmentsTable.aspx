<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.ShowDepartmentsTable" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.ShowDepartmentsTable" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:DepartmentsTableControl ID="DepartmentsTableControl" runat="server">
  <h2><asp:Literal ID="DepartmentsTitle" runat="server" Text="Departments" /></h2>
  <asp:TextBox ID="DepartmentsSearch" runat="server" />
  <JobApplication:ThemeButton ID="DepartmentsSearchButton" runat="server" Button-Text="Search" />
  <asp:Literal ID="NameLabel" runat="server" Text="Name" />
  <asp:DropDownList ID="NameFilter" runat="server" AutoPostBack="true" />
  <div>
    <asp:ImageButton ID="DepartmentsNewButton" runat="server" AlternateText="New" />
    <asp:ImageButton ID="DepartmentsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="DepartmentsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="DepartmentsResetButton" runat="server" AlternateText="Reset" />
    <asp:ImageButton ID="DepartmentsExportCSVButton" runat="server" AlternateText="Export CSV" />
    <asp:ImageButton ID="DepartmentsExportExcelButton" runat="server" AlternateText="Export Excel" />
    <asp:ImageButton ID="DepartmentsPDFButton" runat="server" AlternateText="PDF" />
    <asp:ImageButton ID="DepartmentsWordButton" runat="server" AlternateText="Word" />
    <asp:ImageButton ID="DepartmentsImportButton" runat="server" AlternateText="Import" />
  </div>
  <table>
    <tr>
      <th><asp:CheckBox ID="DepartmentsToggleAll" runat="server" /></th>
      <th></th>
      <th><asp:LinkButton ID="NameLabel1" runat="server" Text="Name" /></th>
    </tr>
    <asp:Repeater ID="DepartmentsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:DepartmentsTableControlRow ID="DepartmentsTableControlRow" runat="server">
          <tr>
            <td><asp:CheckBox ID="DepartmentsRecordRowSelection" runat="server" /></td>
            <td>
              <asp:ImageButton ID="DepartmentsRowEditButton" runat="server" AlternateText="Edit" />
              <asp:ImageButton ID="DepartmentsRowDeleteButton" runat="server" AlternateText="Delete" />
            </td>
            <td><asp:Literal ID="Name" runat="server" /></td>
          </tr>
        </JobApplication:DepartmentsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="DepartmentsPagination" runat="server" />
</JobApplication:DepartmentsTableControl>
</asp:Content>
