<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.EditDepartments" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.EditDepartments" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:DepartmentsRecordControl ID="DepartmentsRecordControl" runat="server">
  <h2><asp:Literal ID="DepartmentsTitle" runat="server" Text="Edit Department" /></h2>
  <asp:Literal ID="NameLabel" runat="server" Text="Name" /> <asp:TextBox ID="Name" runat="server" />
</JobApplication:DepartmentsRecordControl>
<JobApplication:JobOpeningsTableControl ID="JobOpeningsTableControl" runat="server">
  <h3>Job Openings</h3>
  <div>
    <asp:ImageButton ID="JobOpeningsAddButton" runat="server" AlternateText="Add" />
    <asp:ImageButton ID="JobOpeningsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="JobOpeningsResetButton" runat="server" AlternateText="Reset" />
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
            <td><asp:DropDownList ID="JobPosition" runat="server" /></td>
            <td><asp:TextBox ID="OpenDate" runat="server" /></td>
            <td><asp:TextBox ID="ExpirationDate" runat="server" /></td>
            <td><FCKeditorV2:FCKeditor ID="Description" runat="server" /></td>
          </tr>
        </JobApplication:JobOpeningsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="JobOpeningsPagination" runat="server" />
</JobApplication:JobOpeningsTableControl>
<asp:Button ID="SaveButton" runat="server" Text="Save" OnClick="SaveButton_Click" />
<asp:Button ID="CancelButton" runat="server" Text="Cancel" OnClick="CancelButton_Click" />
</asp:Content>
