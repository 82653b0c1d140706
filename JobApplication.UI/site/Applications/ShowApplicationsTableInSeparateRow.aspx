<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.ShowApplicationsTableInSeparateRow" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow" Assembly="JobApplication.UI" %>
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
      <th><asp:LinkButton ID="FirstNameLabel" runat="server" Text="First Name" /></th>
      <th><asp:LinkButton ID="LastNameLabel" runat="server" Text="Last Name" /></th>
      <th><asp:LinkButton ID="AddressLabel" runat="server" Text="Address" /></th>
      <th><asp:LinkButton ID="CityLabel1" runat="server" Text="City" /></th>
      <th><asp:LinkButton ID="StateLabel1" runat="server" Text="State" /></th>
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
            <td>
              <asp:ImageButton ID="ApplicationsRowExpandCollapseRowButton" runat="server" AlternateText="Expand/Collapse" />
              <asp:ImageButton ID="ApplicationsRowViewButton" runat="server" AlternateText="View" />
              <asp:ImageButton ID="ApplicationsRowEditButton" runat="server" AlternateText="Edit" />
              <asp:ImageButton ID="ApplicationsRowCopyButton" runat="server" AlternateText="Copy" />
              <asp:ImageButton ID="ApplicationsRowDeleteButton" runat="server" AlternateText="Delete" />
            </td>
            <td><asp:Literal ID="OpenTag" runat="server" /><asp:Literal ID="FirstName" runat="server" /><asp:Literal ID="CloseTag" runat="server" /></td>
            <td><asp:Literal ID="LastName" runat="server" /></td>
            <td><asp:Literal ID="Address" runat="server" /></td>
            <td><asp:Literal ID="City" runat="server" /></td>
            <td><asp:Literal ID="State" runat="server" /></td>
            <td><asp:Literal ID="ZIP" runat="server" /></td>
            <td><asp:Literal ID="EmailAddress" runat="server" /></td>
            <td><asp:Literal ID="HomePhone" runat="server" /></td>
            <td><asp:Literal ID="WorkPhone" runat="server" /></td>
            <td><asp:Literal ID="SSN" runat="server" /></td>
            <td><asp:Image ID="Image" runat="server" AlternateText="Image" /></td>
            <td><asp:Literal ID="AvaliableToStart" runat="server" /></td>
            <td><asp:Literal ID="JobOpeningID" runat="server" /></td>
          </tr>
          <asp:PlaceHolder ID="ApplicationsTableControlAltRow" runat="server">
          <tr>
            <td></td>
            <td colspan="14">
              <JobApplication:EducationTableControl ID="EducationTableControl" runat="server">
                <h4>Education</h4>
                <table>
                  <tr>
                    <th><asp:LinkButton ID="SchoolNameLabel1" runat="server" Text="School Name" /></th>
                    <th><asp:LinkButton ID="SchoolLocationLabel1" runat="server" Text="School Location" /></th>
                    <th><asp:LinkButton ID="AttendedFromLabel" runat="server" Text="Attended From" /></th>
                    <th><asp:LinkButton ID="AttendedToLabel" runat="server" Text="Attended To" /></th>
                    <th><asp:LinkButton ID="CreditHoursCompletedLabel" runat="server" Text="Credit Hours Completed" /></th>
                    <th><asp:LinkButton ID="GraduateLabel" runat="server" Text="Graduate" /></th>
                    <th><asp:LinkButton ID="MajorLabel" runat="server" Text="Major" /></th>
                    <th><asp:LinkButton ID="MinorLabel" runat="server" Text="Minor" /></th>
                  </tr>
                  <asp:Repeater ID="EducationTableControlRepeater" runat="server">
                    <ItemTemplate>
                      <JobApplication:EducationTableControlRow ID="EducationTableControlRow" runat="server">
                        <tr>
                          <td><asp:Literal ID="SchoolName" runat="server" /></td>
                          <td><asp:Literal ID="SchoolLocation" runat="server" /></td>
                          <td><asp:Literal ID="AttendedFrom" runat="server" /></td>
                          <td><asp:Literal ID="AttendedTo" runat="server" /></td>
                          <td><asp:Literal ID="CreditHoursCompleted" runat="server" /></td>
                          <td><asp:Literal ID="Graduate" runat="server" /></td>
                          <td><asp:Literal ID="Major" runat="server" /></td>
                          <td><asp:Literal ID="Minor" runat="server" /></td>
                        </tr>
                      </JobApplication:EducationTableControlRow>
                    </ItemTemplate>
                  </asp:Repeater>
                </table>
              </JobApplication:EducationTableControl>
              <JobApplication:EmploymentHistoryTableControl ID="EmploymentHistoryTableControl" runat="server">
                <h4>Employment History</h4>
                <table>
                  <tr>
                    <th><asp:LinkButton ID="EmployerNameLabel1" runat="server" Text="Employer Name" /></th>
                    <th><asp:LinkButton ID="EmployerLocationLabel1" runat="server" Text="Employer Location" /></th>
                    <th><asp:LinkButton ID="JobTitleLabel" runat="server" Text="Job Title" /></th>
                    <th><asp:LinkButton ID="DateStartedLabel" runat="server" Text="Date Started" /></th>
                    <th><asp:LinkButton ID="DateLeftLabel" runat="server" Text="Date Left" /></th>
                  </tr>
                  <asp:Repeater ID="EmploymentHistoryTableControlRepeater" runat="server">
                    <ItemTemplate>
                      <JobApplication:EmploymentHistoryTableControlRow ID="EmploymentHistoryTableControlRow" runat="server">
                        <tr>
                          <td><asp:Literal ID="EmployerName" runat="server" /></td>
                          <td><asp:Literal ID="EmployerLocation" runat="server" /></td>
                          <td><asp:Literal ID="JobTitle" runat="server" /></td>
                          <td><asp:Literal ID="DateStarted" runat="server" /></td>
                          <td><asp:Literal ID="DateLeft" runat="server" /></td>
                        </tr>
                      </JobApplication:EmploymentHistoryTableControlRow>
                    </ItemTemplate>
                  </asp:Repeater>
                </table>
              </JobApplication:EmploymentHistoryTableControl>
            </td>
          </tr>
          </asp:PlaceHolder>
        </JobApplication:ApplicationsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="ApplicationsPagination" runat="server" />
</JobApplication:ApplicationsTableControl>
</asp:Content>
