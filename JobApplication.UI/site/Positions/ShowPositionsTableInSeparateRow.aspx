<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.ShowPositionsTableInSeparateRow" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.ShowPositionsTableInSeparateRow" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:PositionsTableControl ID="PositionsTableControl" runat="server">
  <h2><asp:Literal ID="PositionsTitle" runat="server" Text="Positions" /></h2>
  <asp:TextBox ID="PositionsSearch" runat="server" />
  <JobApplication:ThemeButton ID="PositionsSearchButton" runat="server" Button-Text="Search" />
  <asp:Literal ID="TitleLabel" runat="server" Text="Title" />
  <asp:DropDownList ID="TitleFilter" runat="server" AutoPostBack="true" />
  <div>
    <asp:ImageButton ID="PositionsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="PositionsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="PositionsResetButton" runat="server" AlternateText="Reset" />
    <asp:ImageButton ID="PositionsExportCSVButton" runat="server" AlternateText="Export CSV" />
    <asp:ImageButton ID="PositionsExportExcelButton" runat="server" AlternateText="Export Excel" />
    <asp:ImageButton ID="PositionsPDFButton" runat="server" AlternateText="PDF" />
    <asp:ImageButton ID="PositionsWordButton" runat="server" AlternateText="Word" />
    <asp:ImageButton ID="PositionsImportButton" runat="server" AlternateText="Import" />
  </div>
  <table>
    <tr>
      <th><asp:CheckBox ID="PositionsToggleAll" runat="server" /></th>
      <th></th>
      <th><asp:LinkButton ID="TitleLabel1" runat="server" Text="Title" /></th>
    </tr>
    <asp:Repeater ID="PositionsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:PositionsTableControlRow ID="PositionsTableControlRow" runat="server">
          <tr>
            <td><asp:CheckBox ID="PositionsRecordRowSelection" runat="server" /></td>
            <td>
              <asp:ImageButton ID="PositionsRowExpandCollapseRowButton" runat="server" AlternateText="Expand/Collapse" />
              <asp:ImageButton ID="PositionsRowDeleteButton" runat="server" AlternateText="Delete" />
            </td>
            <td><asp:Literal ID="Title" runat="server" /></td>
          </tr>
          <asp:PlaceHolder ID="PositionsTableControlAltRow" runat="server">
          <tr>
            <td></td>
            <td colspan="2">
              <JobApplication:JobOpeningsTableControl ID="JobOpeningsTableControl" runat="server">
                <table>
                  <tr>
                    <th><asp:LinkButton ID="DepartmentIDLabel1" runat="server" Text="Department" /></th>
                    <th><asp:LinkButton ID="OpenDateLabel1" runat="server" Text="Open Date" /></th>
                    <th><asp:LinkButton ID="ExpirationDateLabel" runat="server" Text="Expiration Date" /></th>
                    <th><asp:Literal ID="DescriptionLabel" runat="server" Text="Description" /></th>
                  </tr>
                  <asp:Repeater ID="JobOpeningsTableControlRepeater" runat="server">
                    <ItemTemplate>
                      <JobApplication:JobOpeningsTableControlRow ID="JobOpeningsTableControlRow" runat="server">
                        <tr>
                          <td><asp:LinkButton ID="DepartmentID" runat="server" /></td>
                          <td><asp:Literal ID="OpenDate" runat="server" /></td>
                          <td><asp:Literal ID="ExpirationDate" runat="server" /></td>
                          <td><asp:Literal ID="Description" runat="server" /></td>
                        </tr>
                      </JobApplication:JobOpeningsTableControlRow>
                    </ItemTemplate>
                  </asp:Repeater>
                </table>
              </JobApplication:JobOpeningsTableControl>
            </td>
          </tr>
          </asp:PlaceHolder>
        </JobApplication:PositionsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="PositionsPagination" runat="server" />
</JobApplication:PositionsTableControl>
</asp:Content>
