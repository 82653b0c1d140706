<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.SelectEditPositions" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.SelectEditPositions" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="PaginationShort" Src="../Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:PositionsRecordControl ID="PositionsRecordControl" runat="server">
  <h2><asp:Literal ID="PositionsTitle" runat="server" Text="Positions" /></h2>
  <asp:TextBox ID="PositionsSearch" runat="server" />
  <JobApplication:ThemeButton ID="PositionsSearchButton" runat="server" Button-Text="Search" />
  <asp:Literal ID="TitleLabel" runat="server" Text="Title" />
  <asp:ListBox ID="TitleFilter" runat="server" SelectionMode="Multiple" />
  <JobApplication:ThemeButton ID="PositionsFilterButton" runat="server" Button-Text="Filter" />
  <asp:ImageButton ID="PositionsResetButton" runat="server" AlternateText="Reset" />
  <asp:Panel ID="PositionsRecordControlPanel" runat="server">
    <div>
      <asp:ImageButton ID="PositionsSaveButton" runat="server" AlternateText="Save" />
      <asp:ImageButton ID="PositionsDeleteButton" runat="server" AlternateText="Delete" />
      <asp:ImageButton ID="PositionsRefreshButton" runat="server" AlternateText="Refresh" />
    </div>
    <asp:Literal ID="TitleLabel1" runat="server" Text="Title" />
    <asp:TextBox ID="Title" runat="server" />
    <JobApplication:PaginationShort ID="PositionsPagination" runat="server" />
    <JobApplication:JobOpeningsTableControl ID="JobOpeningsTableControl" runat="server">
      <h3>Job openings</h3>
      <div>
        <asp:ImageButton ID="JobOpeningsAddButton" runat="server" AlternateText="Add" />
        <asp:ImageButton ID="JobOpeningsDeleteButton" runat="server" AlternateText="Delete" />
        <asp:ImageButton ID="JobOpeningsResetButton" runat="server" AlternateText="Reset" />
      </div>
      <table>
        <tr>
          <th><asp:CheckBox ID="JobOpeningsToggleAll" runat="server" /></th>
          <th></th>
          <th><asp:LinkButton ID="DepartmentIDLabel1" runat="server" Text="Department" /></th>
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
                <td>
                  <asp:DropDownList ID="DepartmentID" runat="server" />
                  <asp:ImageButton ID="DepartmentIDAddRecordLink" runat="server" AlternateText="Add department" />
                </td>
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
  </asp:Panel>
</JobApplication:PositionsRecordControl>
</asp:Content>
