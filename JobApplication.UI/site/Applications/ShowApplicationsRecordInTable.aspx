<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.ShowApplicationsRecordInTable" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.ShowApplicationsRecordInTable" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:ApplicationsTableControl ID="ApplicationsTableControl" runat="server">
  <h2><asp:Literal ID="ApplicationsTitle" runat="server" Text="Applications" /></h2>
  <asp:TextBox ID="ApplicationsSearch" runat="server" />
  <JobApplication:ThemeButton ID="ApplicationsSearchButton" runat="server" Button-Text="Search" />
  <div>
    <asp:Literal ID="AvaliableToStartLabel1" runat="server" Text="Available To Start" />
    <asp:TextBox ID="AvaliableToStartFromFilter" runat="server" Columns="10" /> -
    <asp:TextBox ID="AvaliableToStartToFilter" runat="server" Columns="10" />
    <asp:Literal ID="CityLabel" runat="server" Text="City" />
    <asp:DropDownList ID="CityFilter" runat="server" AutoPostBack="true" />
    <asp:Literal ID="StateLabel" runat="server" Text="State" />
    <asp:DropDownList ID="StateFilter" runat="server" AutoPostBack="true" />
    <JobApplication:ThemeButton ID="ApplicationsFilterButton" runat="server" Button-Text="Filter" />
  </div>
  <div>
    <asp:ImageButton ID="ApplicationsNewButton" runat="server" AlternateText="New" />
    <asp:ImageButton ID="ApplicationsCopyButton" runat="server" AlternateText="Copy" />
    <asp:ImageButton ID="ApplicationsEditButton" runat="server" AlternateText="Edit" />
    <asp:ImageButton ID="ApplicationsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="ApplicationsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="ApplicationsResetButton" runat="server" AlternateText="Reset" />
    <asp:ImageButton ID="ApplicationsExportCSVButton" runat="server" AlternateText="Export CSV" />
    <asp:ImageButton ID="ApplicationsExportExcelButton" runat="server" AlternateText="Export Excel" />
    <asp:ImageButton ID="ApplicationsPDFButton" runat="server" AlternateText="PDF" />
    <asp:ImageButton ID="ApplicationsWordButton" runat="server" AlternateText="Word" />
    <asp:ImageButton ID="ApplicationsImportButton" runat="server" AlternateText="Import" />
  </div>
  <table>
    <tr>
      <th><asp:CheckBox ID="ApplicationsToggleAll" runat="server" /></th>
      <th></th>
      <th><asp:Label ID="NameLabel" runat="server" Text="Name" /></th>
      <th><asp:LinkButton ID="AddressLabel" runat="server" Text="Address" /></th>
      <th><asp:Label ID="ContactLabel" runat="server" Text="Contact" /></th>
      <th><asp:LinkButton ID="SSNLabel" runat="server" Text="SSN" /></th>
      <th><asp:LinkButton ID="ImageLabel" runat="server" Text="Image" /></th>
      <th><asp:LinkButton ID="AvaliableToStartLabel" runat="server" Text="Available To Start" /></th>
      <th><asp:Literal ID="JobOpeningsRecordControlLabel" runat="server" Text="Job Opening" /></th>
    </tr>
    <asp:Repeater ID="ApplicationsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:ApplicationsTableControlRow ID="ApplicationsTableControlRow" runat="server">
          <tr>
            <td><asp:CheckBox ID="ApplicationsRecordRowSelection" runat="server" /></td>
            <td>
              <asp:ImageButton ID="ApplicationsRowViewButton" runat="server" AlternateText="View" />
              <asp:ImageButton ID="ApplicationsRowEditButton" runat="server" AlternateText="Edit" />
              <asp:ImageButton ID="ApplicationsRowCopyButton" runat="server" AlternateText="Copy" />
              <asp:ImageButton ID="ApplicationsRowDeleteButton" runat="server" AlternateText="Delete" />
            </td>
            <td><asp:Literal ID="FirstName" runat="server" /> <asp:Literal ID="LastName" runat="server" /></td>
            <td><asp:Literal ID="Address" runat="server" /><br /><asp:Literal ID="City" runat="server" /><asp:Label ID="CommaLabel" runat="server" Text="," /> <asp:Literal ID="State" runat="server" /> <asp:Literal ID="ZIP" runat="server" /></td>
            <td>
              <asp:Literal ID="EmailAddress" runat="server" />
              <asp:Label ID="HomePhoneLabel" runat="server" Text="Home:" /> <asp:Literal ID="HomePhone" runat="server" />
              <asp:Label ID="WorkPhoneLabel" runat="server" Text="Work:" /> <asp:Literal ID="WorkPhone" runat="server" />
            </td>
            <td><asp:Literal ID="SSN" runat="server" /></td>
            <td><asp:Literal ID="Image" runat="server" /></td>
            <td><asp:Literal ID="AvaliableToStart" runat="server" /></td>
            <td>
              <JobApplication:JobOpeningsRecordControl ID="JobOpeningsRecordControl" runat="server">
                <asp:Label ID="DescriptionLabel" runat="server" Text="Description:" /> <asp:Literal ID="Description" runat="server" /><br />
                <asp:Label ID="OpenDateLabel" runat="server" Text="Open Date:" /> <asp:Literal ID="OpenDate" runat="server" /><br />
                <asp:Label ID="ExpirationDateLabel" runat="server" Text="Expiration Date:" /> <asp:Literal ID="ExpirationDate" runat="server" />
              </JobApplication:JobOpeningsRecordControl>
            </td>
          </tr>
        </JobApplication:ApplicationsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="ApplicationsPagination" runat="server" />
</JobApplication:ApplicationsTableControl>
</asp:Content>
