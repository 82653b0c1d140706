<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.ShowPositionsScrollableTable" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.ShowPositionsScrollableTable" Assembly="JobApplication.UI" %>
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
  <div style="height: 400px; overflow: auto">
  <table>
    <tr>
      <th><asp:CheckBox ID="PositionsToggleAll" runat="server" /></th>
      <th><asp:LinkButton ID="TitleLabel1" runat="server" Text="Title" /></th>
    </tr>
    <asp:Repeater ID="PositionsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:PositionsTableControlRow ID="PositionsTableControlRow" runat="server">
          <tr>
            <td><asp:CheckBox ID="PositionsRecordRowSelection" runat="server" /></td>
            <td><asp:Literal ID="Title" runat="server" /></td>
          </tr>
        </JobApplication:PositionsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  </div>
  <JobApplication:Pagination ID="PositionsPagination" runat="server" />
</JobApplication:PositionsTableControl>
</asp:Content>
