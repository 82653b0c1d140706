<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.EditApplicationsTable" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.EditApplicationsTable" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:ApplicationsTableControl ID="ApplicationsTableControl" runat="server">
  <h2><asp:Literal ID="ApplicationsTitle" runat="server" Text="Applications" /></h2>
  <asp:TextBox ID="ApplicationsSearch" runat="server" />
  <JobApplication:ThemeButton ID="ApplicationsSearchButton" runat="server" Button-Text="Search" />
  <asp:Literal ID="FirstNameLabel" runat="server" Text="First Name" />
  <asp:DropDownList ID="FirstNameFilter" runat="server" AutoPostBack="true" />
  <asp:Literal ID="JobOpeningIDLabel" runat="server" Text="Job Opening" />
  <asp:DropDownList ID="JobOpeningIDFilter" runat="server" AutoPostBack="true" />
  <div>
    <asp:ImageButton ID="ApplicationsAddButton" runat="server" AlternateText="Add" />
    <asp:ImageButton ID="ApplicationsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="ApplicationsEditButton" runat="server" AlternateText="Edit" />
    <asp:ImageButton ID="ApplicationsSaveButton" runat="server" AlternateText="Save" />
    <asp:ImageButton ID="ApplicationsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="ApplicationsResetButton" runat="server" AlternateText="Reset" />
  </div>
  <table>
    <tr>
      <th><asp:CheckBox ID="ApplicationsToggleAll" runat="server" /></th>
      <th><asp:LinkButton ID="FirstNameLabel1" runat="server" Text="First Name" /></th>
      <th><asp:LinkButton ID="LastNameLabel" runat="server" Text="Last Name" /></th>
      <th><asp:LinkButton ID="AddressLabel" runat="server" Text="Address" /></th>
      <th><asp:LinkButton ID="CityLabel" runat="server" Text="City" /></th>
      <th><asp:LinkButton ID="StateLabel" runat="server" Text="State" /></th>
      <th><asp:LinkButton ID="ZIPLabel" runat="server" Text="ZIP" /></th>
      <th><asp:LinkButton ID="EmailAddressLabel" runat="server" Text="Email Address" /></th>
      <th><asp:LinkButton ID="HomePhoneLabel" runat="server" Text="Home Phone" /></th>
      <th><asp:LinkButton ID="WorkPhoneLabel" runat="server" Text="Work Phone" /></th>
      <th><asp:LinkButton ID="SSNLabel" runat="server" Text="SSN" /></th>
      <th><asp:LinkButton ID="ImageLabel" runat="server" Text="Image" /></th>
      <th><asp:LinkButton ID="AvaliableToStartLabel" runat="server" Text="Available To Start" /></th>
      <th><asp:LinkButton ID="JobOpeningIDLabel1" runat="server" Text="Job Opening" /></th>
    </tr>
    <asp:Repeater ID="ApplicationsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:ApplicationsTableControlRow ID="ApplicationsTableControlRow" runat="server">
          <tr>
            <td><asp:CheckBox ID="ApplicationsRecordRowSelection" runat="server" /></td>
            <td><asp:TextBox ID="FirstName" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="LastName" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="Address" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="City" runat="server" Columns="10" /></td>
            <td><asp:DropDownList ID="State" runat="server" /></td>
            <td><asp:TextBox ID="ZIP" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="EmailAddress" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="HomePhone" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="WorkPhone" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="SSN" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="Image" runat="server" Columns="10" /></td>
            <td><asp:TextBox ID="AvaliableToStart" runat="server" Columns="10" /></td>
            <td><asp:DropDownList ID="JobOpeningID" runat="server" /></td>
          </tr>
        </JobApplication:ApplicationsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="ApplicationsPagination" runat="server" />
</JobApplication:ApplicationsTableControl>
</asp:Content>
