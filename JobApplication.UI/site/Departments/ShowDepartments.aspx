<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.ShowDepartments" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.ShowDepartments" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:DepartmentsRecordControl ID="DepartmentsRecordControl" runat="server">
  <h2><asp:Literal ID="DepartmentsTitle" runat="server" Text="Department" /></h2>
  <asp:ImageButton ID="DepartmentsDialogEditButton" runat="server" AlternateText="Edit" />
  <div><asp:Literal ID="NameLabel" runat="server" Text="Name" />: <asp:Literal ID="Name" runat="server" /></div>
</JobApplication:DepartmentsRecordControl>
<JobApplication:JobOpeningsTableControl ID="JobOpeningsTableControl" runat="server">
  <h3>Job Openings</h3>
  <div>
    <asp:ImageButton ID="JobOpeningsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="JobOpeningsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="JobOpeningsResetButton" runat="server" AlternateText="Reset" />
    <asp:ImageButton ID="JobOpeningsExportCSVButton" runat="server" AlternateText="Export CSV" />
    <asp:ImageButton ID="JobOpeningsExportExcelButton" runat="server" AlternateText="Export Excel" />
    <asp:ImageButton ID="JobOpeningsPDFButton" runat="server" AlternateText="PDF" />
    <asp:ImageButton ID="JobOpeningsWordButton" runat="server" AlternateText="Word" />
    <asp:ImageButton ID="JobOpeningsImportButton" runat="server" AlternateText="Import" />
  </div>
  <table>
    <tr>
      <th><asp:CheckBox ID="JobOpeningsToggleAll" runat="server" /></th>
      <th></th>
      <th><asp:LinkButton ID="JobPositionLabel1" runat="server" Text="Job Position" /></th>
      <th><asp:LinkButton ID="OpenDateLabel1" runat="server" Text="Open Date" /></th>
      <th><asp:LinkButton ID="ExpirationDateLabel" runat="server" Text="Expiration Date" /></th>
      <th><asp:Literal ID="DescriptionLabel" runat="server" Text="Description" /></th>
    </tr>
    <asp:Repeater ID="JobOpeningsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:JobOpeningsTableControlRow ID="JobOpeningsTableControlRow" runat="server">
          <tr>
            <td><asp:CheckBox ID="JobOpeningsRecordRowSelection" runat="server" /></td>
            <td><asp:ImageButton ID="JobOpeningsRowDeleteButton" runat="server" AlternateText="Delete" /></td>
            <td><asp:Literal ID="JobPosition" runat="server" /></td>
            <td><asp:Literal ID="OpenDate" runat="server" /></td>
            <td><asp:Literal ID="ExpirationDate" runat="server" /></td>
            <td><asp:Literal ID="Description" runat="server" /></td>
          </tr>
        </JobApplication:JobOpeningsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="JobOpeningsPagination" runat="server" />
</JobApplication:JobOpeningsTableControl>
</asp:Content>
